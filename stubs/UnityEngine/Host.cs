// Stand-in for the Unity engine: the host side. It does Unity's part: holds the scene list, builds
// scenes, runs fixed 0.02 s frames (Awake/OnEnable/Start, FixedUpdate, triggers, Update, coroutines,
// animations, LateUpdate, OnGUI), holds input, and records what a player would see and hear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		public const float FrameTime = 0.02f;
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<Object, int>> doomed = new List<KeyValuePair<Object, int>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int building;
		static readonly List<Component> unawoken = new List<Component>();
		internal static int frame, pendingLevel = -1;
		internal static double clock, levelLoadClock;
		internal static AsyncOperation pendingAsync;
		public static readonly List<KeyValuePair<string, Action>> Scenes = new List<KeyValuePair<string, Action>>();

		/// <summary>What was drawn by OnGUI in the last frame, one line an item, back to front: Box "text" at (x,y,w,h), with its colour and alpha when not plain.</summary>
		public static List<string> Drawn = new List<string>();
		/// <summary>Everything printed so far (logs, errors, sounds, analytics), in order.</summary>
		public static readonly List<string> Log = new List<string>();
		/// <summary>Sounds started so far: "object: clip".</summary>
		public static readonly List<string> Sounds = new List<string>();
		/// <summary>Animations started so far: "object: clip".</summary>
		public static readonly List<string> Animations = new List<string>();
		public static bool Echo = true;
		public static bool QuitRequested;

		/// <summary>Empties the world: no objects, time 0, no input, PlayerPrefs read again from their file, the nine scene names of the build with nothing in them.</summary>
		public static void Reset() {
			// The old world's objects are gone: references kept in static fields compare equal to null.
			foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			objects.Clear(); doomed.Clear(); unawoken.Clear(); Drawn.Clear(); Log.Clear(); Sounds.Clear(); Animations.Clear();
			frame = 0; clock = levelLoadClock = 0; pendingLevel = -1; pendingAsync = null; building = 0; QuitRequested = false;
			Time.timeScale = 1;
			Input.Clear();
			Physics.Clear();
			PlayerPrefs.Reload();
			AudioListener.volume = 1;
			Application.loadedLevel = 0; Application.loadedLevelName = "";
			Scenes.Clear();
			foreach (string n in new[] { "Title", "Main", "Dungeon", "End", "Credits", "Intro", "Continue", "Limbo", "ThankYou" }) Scenes.Add(new KeyValuePair<string, Action>(n, () => { }));
		}
		/// <summary>Gives the code that builds the named scene's objects.</summary>
		public static void Scene(string name, Action build) {
			int i = Scenes.FindIndex(s => s.Key == name);
			Scenes[i] = new KeyValuePair<string, Action>(name, build);
		}
		/// <summary>Loads a scene now, as Application.LoadLevel does at the end of a frame.</summary>
		public static void Load(int index) {
			foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.root().keep).ToList()) DestroyNow(g);
			Application.loadedLevel = index;
			Application.loadedLevelName = Scenes[index].Key;
			levelLoadClock = clock;
			Print("[scene] loaded " + index + " " + Scenes[index].Key);
			Build(Scenes[index].Value);
			foreach (GameObject g in Live().ToList()) Send(g, "OnLevelWasLoaded", index);
		}
		/// <summary>Runs code that creates objects the way a scene holds them: Awake and OnEnable come after all of it, so fields set in it are in place.</summary>
		public static void Build(Action build) {
			building++;
			try { build(); } finally { building--; }
			if (building > 0) return;
			var list = unawoken.ToList(); unawoken.Clear();
			foreach (Component c in list) if (!c.destroyed && c.owner.activeInHierarchy) Wake(c);
		}
		/// <summary>Makes an object tree a prefab: kept out of the scene, copied by Instantiate.</summary>
		public static GameObject Prefab(GameObject go) {
			foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) { t.gameObject.asset = true; objects.Remove(t.gameObject); }
			return go;
		}

		public static void Step(int frames = 1) { for (int i = 0; i < frames; i++) Frame(); }
		public static void Run(float seconds) { Step(Mathf.RoundToInt(seconds / FrameTime)); }
		/// <summary>Runs frames until the condition holds, at most the given seconds; says whether it held.</summary>
		public static bool RunUntil(Func<bool> condition, float seconds) {
			for (int i = 0; i < Mathf.RoundToInt(seconds / FrameTime); i++) { if (condition()) return true; Frame(); }
			return condition();
		}

		static void Frame() {
			Starts();
			// As in Unity, a paused game (timeScale 0) runs no FixedUpdate and no physics step.
			if (Time.timeScale > 0) { Each("FixedUpdate"); Physics.Simulate(); }
			Flush();
			Starts();
			Each("Update");
			Flush();
			var running = Behaviours(false);
			foreach (MonoBehaviour b in running) foreach (Coroutine c in b.routines.ToList()) Resume(c);
			foreach (MonoBehaviour b in running) b.routines.RemoveAll(c => c.done);
			Flush();
			foreach (Animation a in Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Animation>().ToList()) a.Advance(Time.deltaTime);
			Each("LateUpdate");
			Flush();
			GUI.Begin();
			foreach (MonoBehaviour b in Behaviours(true)) { GUI.depth = 0; GUI.color = Color.white; Call(b, "OnGUI"); }
			Drawn = GUI.End();
			Flush();
			frame++;
			clock += Time.deltaTime;
			Input.EndFrame();
			if (pendingAsync != null && pendingAsync.allowSceneActivation) { pendingLevel = pendingAsync.level; pendingAsync.isDone = true; pendingAsync = null; }
			if (pendingLevel >= 0) { int l = pendingLevel; pendingLevel = -1; Load(l); }
		}

		internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed); }
		internal static GameObject root(this GameObject g) { return g.transform.root.gameObject; }
		static List<MonoBehaviour> Behaviours(bool enabledOnly) {
			return objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>()
				.Where(b => !b.destroyed && b.awoken && (!enabledOnly || b.enabled)).ToList();
		}
		static void Each(string message) {
			foreach (MonoBehaviour b in Behaviours(true)) if (!b.destroyed && b.enabled && b.owner.activeInHierarchy) Call(b, message);
		}
		static void Starts() {
			for (int pass = 0; pass < 4; pass++) {
				var list = Behaviours(true).Where(b => !b.started).ToList();
				if (list.Count == 0) return;
				foreach (MonoBehaviour b in list) { if (b.started || !b.enabled || !b.owner.activeInHierarchy) continue; b.started = true; Call(b, "Start"); }
			}
		}

		// Messages
		internal static MethodInfo Method(Type t, string name) {
			string key = t.FullName + ":" + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				for (Type s = t; s != null && m == null; s = s.BaseType)
					m = s.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[key] = m;
			}
			return m;
		}
		/// <summary>Calls a message on a component the way Unity does; an exception is printed and the frame goes on. Says whether the component had it.</summary>
		internal static bool Call(Component c, string message, object arg = null) {
			MethodInfo m = Method(c.GetType(), message);
			if (m == null) return false;
			try {
				object r = m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null);
				if (r is IEnumerator && c is MonoBehaviour) StartRoutine((MonoBehaviour)c, (IEnumerator)r, null);
			} catch (TargetInvocationException e) { PrintException(e.InnerException); }
			return true;
		}
		internal static void PrintException(Exception e) {
			string where = (e.StackTrace ?? "").Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.Length > 0) ?? "";
			Print(e.GetType().FullName + ": " + e.Message + "\n  " + where);
		}
		/// <summary>SendMessage: the method on every MonoBehaviour of the object.</summary>
		internal static bool Send(GameObject g, string method, object arg) {
			bool any = false;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) if (!b.destroyed) any |= Call(b, method, arg);
			return any;
		}
		public static void Print(string line) { Log.Add(line); if (Echo) Console.WriteLine(line); }

		// Life cycle
		internal static void Register(GameObject g) { objects.Add(g); }
		internal static void Attach(GameObject g, Component c) {
			c.owner = g;
			g.components.Add(c);
			if (!(c is MonoBehaviour)) return;
			// Unity's serializer gives a script's serialized fields their values: never a null list, array, string or style.
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				if (f.DeclaringType.Assembly == typeof(Host).Assembly && !f.DeclaringType.IsSubclassOf(typeof(MonoBehaviour)) || f.GetValue(c) != null) continue;
				if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
				Type t = f.FieldType;
				if (t == typeof(string)) f.SetValue(c, "");
				else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
				else if (!typeof(Object).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract && (t.IsSerializable || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) || t == typeof(GUIStyle)) && t.GetConstructor(Type.EmptyTypes) != null)
					f.SetValue(c, Activator.CreateInstance(t));
			}
		}
		internal static void Added(Component c) {
			if (c.owner.asset) return;
			if (building > 0 || !c.owner.activeInHierarchy) { unawoken.Add(c); return; }
			Wake(c);
		}
		static void Wake(Component c) {
			MonoBehaviour b = c as MonoBehaviour;
			if (c is Behaviour && !(c is MonoBehaviour)) ((Behaviour)c).Woken();
			if (b == null || b.awoken) return;
			b.awoken = true;
			Call(b, "Awake");
			if (b.enabled && !b.destroyed && b.owner.activeInHierarchy) Call(b, "OnEnable");
		}
		internal static void ActiveChanged(GameObject g, bool nowActive) {
			var comps = g.GetComponentsInChildren<Component>(true).Where(c => c.owner.activeInHierarchy == nowActive).ToList();
			foreach (Component c in comps) {
				MonoBehaviour b = c as MonoBehaviour;
				if (nowActive) {
					unawoken.Remove(c);
					if (b == null) { if (c is Behaviour) ((Behaviour)c).Woken(); continue; }
					if (!b.awoken) { if (building == 0) Wake(b); else if (!unawoken.Contains(b)) unawoken.Add(b); }
					else if (b.enabled) Call(b, "OnEnable");
				} else if (b != null && b.awoken) {
					if (b.enabled) Call(b, "OnDisable");
					b.routines.Clear();
				} else if (c is Behaviour) ((Behaviour)c).Slept();
			}
		}
		internal static void EnabledChanged(Behaviour c) {
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null) { if (c.owner.activeInHierarchy) { if (c.enabled) c.Woken(); else c.Slept(); } return; }
			if (!b.awoken || !b.owner.activeInHierarchy) return;
			Call(b, b.enabled ? "OnEnable" : "OnDisable");
		}
		internal static void Destroy(Object o, float t) { if ((object)o != null) doomed.Add(new KeyValuePair<Object, int>(o, frame + Mathf.RoundToInt(t / FrameTime))); }
		static void Flush() {
			var now = doomed.Where(d => d.Value <= frame).ToList();
			foreach (var d in now) { doomed.Remove(d); DestroyNow(d.Key); }
		}
		internal static void DestroyNow(Object o) {
			if ((object)o == null || o.destroyed) return;
			GameObject g = o as GameObject;
			if (o is Transform) return;
			if (g != null) {
				foreach (Transform c in g.transform.children.ToList()) DestroyNow(c.gameObject);
				foreach (Component c in g.components.ToList()) { Unload(c); c.destroyed = true; }
				if (g.transform.parentTransform != null) g.transform.parentTransform.children.Remove(g.transform);
				g.destroyed = true;
				objects.Remove(g);
			} else if (o is Component) {
				Component c = (Component)o;
				Unload(c);
				c.destroyed = true;
				c.owner.components.Remove(c);
			} else o.destroyed = true;
		}
		static void Unload(Component c) {
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null) { if (c is Behaviour) ((Behaviour)c).Slept(); return; }
			if (!b.awoken) return;
			if (b.enabled && b.owner.activeInHierarchy) Call(b, "OnDisable");
			Call(b, "OnDestroy");
			b.routines.Clear();
		}

		// Instantiate: a copy of the whole tree; references into the original tree point into the copy.
		internal static Object Copy(Object original, Vector3? position, Quaternion? rotation) {
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			var map = new Dictionary<object, object>();
			GameObject copy = null;
			Build(() => {
				copy = Clone(source, null, map);
				copy.name = source.name + "(Clone)";
				if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation.Value; }
				foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList()) CopyFields(pair.Key, pair.Value, map);
			});
			return original is Component ? (Object)map[original] : copy;
		}
		static GameObject Clone(GameObject source, Transform parent, Dictionary<object, object> map) {
			GameObject g = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			g.selfActive = source.selfActive;
			map[source] = g; map[source.transform] = g.transform;
			g.transform.parentTransform = parent;
			if (parent != null) parent.children.Add(g.transform);
			g.transform.localPosition = source.transform.localPosition;
			g.transform.localRotation = source.transform.localRotation;
			g.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform))) {
				Component n = (Component)Activator.CreateInstance(c.GetType());
				Attach(g, n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children) Clone(child.gameObject, g.transform, map);
			foreach (Component c in g.components.Where(c => !(c is Transform))) Added(c);
			return g;
		}
		static void CopyFields(object from, object to, Dictionary<object, object> map) {
			if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(to, Remap(f.GetValue(from), map));
		}
		static object Remap(object v, Dictionary<object, object> map) {
			object m;
			if (v is Object && map.TryGetValue(v, out m)) return m;
			if (v is Array) {
				Array a = (Array)((Array)v).Clone();
				for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
				return a;
			}
			if (v is IList && v.GetType().IsGenericType) {
				IList l = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in (IList)v) l.Add(Remap(x, map));
				return l;
			}
			if (v is Material) return new Material((Material)v);
			if (v is GUIStyle) return new GUIStyle((GUIStyle)v);
			if (v is AnimationState) return ((AnimationState)v).Copy(); // each copy plays its own clips
			return v;
		}

		// Coroutines
		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string method) {
			Coroutine c = new Coroutine { owner = owner, routine = routine, method = method };
			owner.routines.Add(c);
			Advance(c);
			return c;
		}
		static void Resume(Coroutine c) {
			if (c.done || c.owner.destroyed || !c.owner.owner.activeInHierarchy) return;
			object w = c.waitFor;
			if (w is float && Time.time < (float)w) return;
			if (w is Coroutine && !((Coroutine)w).done) return;
			if (w is AsyncOperation && !((AsyncOperation)w).isDone) return;
			Advance(c);
		}
		static void Advance(Coroutine c) {
			c.waitFor = null;
			bool more;
			try { more = c.routine.MoveNext(); } catch (Exception e) { PrintException(e); more = false; }
			if (!more) { c.done = true; return; }
			object y = c.routine.Current;
			if (y is WaitForSeconds) c.waitFor = Time.time + ((WaitForSeconds)y).seconds - 0.0001f;
			else if (y is IEnumerator) c.waitFor = StartRoutine(c.owner, (IEnumerator)y, null);
			else c.waitFor = y;
		}
	}
}
