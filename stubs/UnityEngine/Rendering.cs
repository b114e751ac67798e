// Stand-in for the Unity engine: cameras, renderers, materials, textures, meshes, lights, particles
// and animation. Nothing is drawn; a camera's frustum is real, so visibility is computed from
// positions, and animation clips (added by the host with a length and events) run in time.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class Camera : Behaviour {
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, depth;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor;
		public int cullingMask = -1;
		public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); } }
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public Matrix4x4 projectionMatrix { get { return Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane); } }
		/// <summary>Camera space looks down -z, as in Unity.</summary>
		public Matrix4x4 worldToCameraMatrix { get { return Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, -1)) * transform.worldToLocalMatrix; } }
		public Vector3 WorldToViewportPoint(Vector3 p) {
			Vector3 c = worldToCameraMatrix.MultiplyPoint3x4(p);
			Vector3 v = projectionMatrix.MultiplyPoint(c);
			return new Vector3((v.x + 1) / 2, (v.y + 1) / 2, -c.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v) {
			float h = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2) * v.z;
			return transform.TransformPoint(new Vector3((v.x * 2 - 1) * h * aspect, (v.y * 2 - 1) * h, v.z));
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z)); }
	}

	public class Texture : Object {
		public int width = 1, height = 1;
	}
	public class Texture2D : Texture {
		Color[] pixels;
		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
		public void SetPixel(int x, int y, Color c) { pixels[y * width + x] = c; }
		public Color GetPixel(int x, int y) { return pixels[y * width + x]; }
		public void Apply() { }
	}
	/// <summary>A movie on a material: plays for its length, shows nothing.</summary>
	public class MovieTexture : Texture {
		public float duration = 1;
		public bool loop;
		int start = -1;
		public bool isPlaying { get { return start >= 0 && (loop || (Host.frame - start) * Host.FrameTime < duration); } }
		public void Play() { if (!isPlaying) start = Host.frame; Host.Print("[movie] " + name); }
		public void Stop() { start = -1; }
		/// <summary>
		/// Pause drops the start frame just as Stop does, so the next Play starts over, unlike
		/// Unity, where Play resumes a paused movie from where it stopped.
		/// </summary>
		public void Pause() { start = -1; }
	}
	public class Material : Object {
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		public Material() { }
		public Material(Material source) { name = source.name; properties = new Dictionary<string, object>(source.properties); }
		T Get<T>(string n) { object v; return properties.TryGetValue(n, out v) ? (T)v : default(T); }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Color color { get { return properties.ContainsKey("_Color") ? GetColor("_Color") : Color.white; } set { SetColor("_Color", value); } }
		public Texture GetTexture(string n) { return Get<Texture>(n); }
		public void SetTexture(string n, Texture t) { properties[n] = t; }
		public float GetFloat(string n) { return Get<float>(n); }
		public void SetFloat(string n, float v) { properties[n] = v; }
		public Color GetColor(string n) { return Get<Color>(n); }
		public void SetColor(string n, Color c) { properties[n] = c; }
		public Vector2 GetTextureOffset(string n) { return Get<Vector2>(n + "_ST"); }
		public void SetTextureOffset(string n, Vector2 o) { properties[n + "_ST"] = o; }
	}

	public class Renderer : Behaviour {
		Material instance;
		public Material sharedMaterial = new Material();
		/// <summary>The renderer's own copy, made on first use, as in Unity.</summary>
		public Material material {
			get { if (instance == null) instance = sharedMaterial != null ? new Material(sharedMaterial) : new Material(); return instance; }
			set { instance = value; sharedMaterial = value; }
		}
		/// <summary>
		/// Only one material is kept, and a set keeps just the first element, unlike Unity, where a
		/// renderer holds the whole array.
		/// </summary>
		public Material[] materials { get { return new[] { material }; } set { if (value.Length > 0) material = value[0]; } }
		/// <summary>A unit box scaled by the object, or the mesh's bounds.</summary>
		public Bounds bounds {
			get {
				MeshFilter f = GetComponent<MeshFilter>();
				Bounds local = f != null && f.sharedMesh != null && f.sharedMesh.vertices.Length > 0 ? f.sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.one);
				// The local box is moved and scaled but not rotated, so a rotated object keeps an
				// axis-aligned box of its unrotated size, unlike Unity, whose bounds enclose the
				// rotated box.
				return new Bounds(transform.TransformPoint(local.center), Vector3.Scale(local.size, transform.lossyScale));
			}
		}
		/// <summary>In the view of an enabled camera.</summary>
		public bool isVisible {
			get { return enabled && gameObject.activeInHierarchy && FindObjectsOfType<Camera>().Any(c => c.enabled && GeometryUtility.TestPlanesAABB(GeometryUtility.CalculateFrustumPlanes(c), bounds)); }
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer {
		public Mesh sharedMesh;
		public Transform[] bones;
	}
	public struct BoneWeight {
		public float weight0, weight1, weight2, weight3;
		public int boneIndex0, boneIndex1, boneIndex2, boneIndex3;
	}
	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[0], normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		public BoneWeight[] boneWeights = new BoneWeight[0];
		public Matrix4x4[] bindposes = new Matrix4x4[0];
		public Bounds bounds {
			get {
				if (vertices.Length == 0) return new Bounds();
				Bounds b = new Bounds(vertices[0], Vector3.zero);
				foreach (Vector3 v in vertices) b.Encapsulate(v);
				return b;
			}
		}
	}
	public class MeshFilter : Component {
		public Mesh sharedMesh;
		public Mesh mesh { get { if (sharedMesh == null) sharedMesh = new Mesh(); return sharedMesh; } set { sharedMesh = value; } }
	}

	public class Light : Behaviour {
		public Color color = Color.white;
		public float intensity = 1, range = 10;
	}

	/// <summary>Emits nothing; keeps whether it is playing.</summary>
	public class ParticleSystem : Component {
		public Color startColor = Color.white;
		public float emissionRate = 10;
		public bool enableEmission = true, loop = true;
		/// <summary>A system that does not loop stops once its duration (with its particles' life) has passed, as in Unity.</summary>
		public float duration = 5;
		bool playing;
		int start;
		public bool isPlaying { get { return playing && gameObject.activeInHierarchy && (loop || (Host.frame - start) * Host.FrameTime < duration); } }
		public void Play() { if (!isPlaying) start = Host.frame; playing = true; }
		public void Stop() { playing = false; }
		public void Clear() { }
	}

	public class AnimationEvent {
		public float time;
		public string functionName;
		public object parameter;
	}
	public class AnimationClip : Object {
		public float length = 1;
		public WrapMode wrapMode;
		public readonly List<AnimationEvent> events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent e) { events.Add(e); }
	}
	public class AnimationState {
		internal AnimationClip clip;
		internal bool playing;
		public string name;
		public float speed = 1, time;
		public WrapMode wrapMode;
		public bool enabled { get { return playing; } set { playing = value; } }
		public float length { get { return clip.length; } }
		public float normalizedTime { get { return time / clip.length; } set { time = value * clip.length; } }
		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
	}
	/// <summary>Plays clips that the host added by name: each runs its length and calls its events' methods on the object at their times.</summary>
	public class Animation : Behaviour, System.Collections.IEnumerable {
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		readonly List<AnimationState> states = new List<AnimationState>();
		public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }
		public System.Collections.IEnumerator GetEnumerator() { return states.GetEnumerator(); }
		public void AddClip(AnimationClip c, string name) { states.RemoveAll(s => s.name == name); states.Add(new AnimationState { clip = c, name = name, wrapMode = c.wrapMode }); }
		/// <summary>Host: adds a clip of the given length with events ("time:Method").</summary>
		public AnimationClip AddClip(string name, float length, params string[] events) {
			AnimationClip c = new AnimationClip { name = name, length = length };
			foreach (string e in events) { string[] p = e.Split(':'); c.AddEvent(new AnimationEvent { time = float.Parse(p[0], System.Globalization.CultureInfo.InvariantCulture), functionName = p[1] }); }
			AddClip(c, name);
			return c;
		}
		internal override void Woken() { if (playAutomatically && clip != null && !isPlaying) Play(); }
		public bool isPlaying { get { return states.Any(s => s.playing); } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.playing; }
		public bool Play() { return clip != null && Play(states.Where(s => s.clip == clip).Select(s => s.name).FirstOrDefault() ?? ""); }
		public bool Play(string name) {
			AnimationState s = this[name];
			if (s == null || !isActiveAndEnabled) return false;
			foreach (AnimationState o in states) if (o != s) o.playing = false;
			if (s.playing) return true;
			s.playing = true;
			s.time = s.speed < 0 ? s.length : 0;
			Host.Animations.Add(gameObject.name + ": " + name);
			return true;
		}
		public void Stop() { foreach (AnimationState s in states) s.playing = false; }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) s.playing = false; }
		internal void Advance(float dt) {
			if (!enabled) return;
			foreach (AnimationState s in states.Where(s => s.playing).ToList()) {
				float from = s.time;
				s.time += dt * s.speed;
				float lo = Mathf.Min(from, s.time), hi = Mathf.Max(from, s.time);
				foreach (AnimationEvent e in s.clip.events.Where(e => e.time > lo && e.time <= hi || e.time == 0 && from == lo && lo == 0 && s.speed > 0).ToList())
					if (!Host.Send(gameObject, e.functionName, e.parameter)) Debug.LogError("AnimationEvent '" + e.functionName + "' has no receiver!");
				WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : s.clip.wrapMode != WrapMode.Default ? s.clip.wrapMode : wrapMode;
				// PingPong is treated like Once and stops the state at either end, unlike Unity,
				// which plays such a clip back and forth.
				if (s.time >= s.length || s.time < 0) { if (w == WrapMode.Loop) s.time = s.speed > 0 ? s.time - s.length : s.time + s.length; else if (w == WrapMode.ClampForever) s.time = Mathf.Clamp(s.time, 0, s.length); else s.playing = false; }
			}
		}
	}
	/// <summary>
	/// Only parameters are stored; no state machine runs and nothing plays, unlike Unity's
	/// Animator.
	/// </summary>
	public class Animator : Behaviour {
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public float speed = 1;
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) ? (float)v : 0; }
	}
}

namespace UnityEngine {
	public static partial class GeometryUtility {
		public static Plane[] CalculateFrustumPlanes(Camera camera) { return CalculateFrustumPlanes(camera.projectionMatrix * camera.worldToCameraMatrix); }
	}
}
