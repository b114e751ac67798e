// Stand-in for the Unity engine (UnityEngine): objects, components, behaviours, the transform
// hierarchy and coroutines. Plain: written from Unity's documented behaviour; it renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type t) { } }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }

	public class Object {
		internal bool destroyed, asset;
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) { bool an = IsNull(a), bn = IsNull(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && IsNull(this); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		/// <summary>
		/// The ID is the runtime hash code, which two live objects may share; Unity, by contrast,
		/// gives every object an instance ID that no other object has.
		/// </summary>
		public int GetInstanceID() { return GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object o) { Host.Destroy(o, 0); }
		public static void Destroy(Object o, float t) { Host.Destroy(o, t); }
		public static void DestroyImmediate(Object o) { Host.DestroyNow(o); }
		public static void DontDestroyOnLoad(Object o) { GameObject go = o is Component ? ((Component)o).gameObject : o as GameObject; if (go) go.transform.root.gameObject.keep = true; }
		public static Object Instantiate(Object original) { return Host.Copy(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Host.Copy(original, position, rotation); }
		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
		/// <summary>
		/// Only the components of live, active objects are searched, so
		/// FindObjectsOfType&lt;GameObject&gt;() finds nothing in this stub, unlike Unity, which
		/// returns the active GameObjects.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Object { return Host.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray(); }
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool keep, selfActive = true;
		public Transform transform { get; private set; }
		public string tag = "Untagged";
		public int layer;
		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components) {
			this.name = name;
			transform = new Transform();
			Host.Attach(this, transform);
			Host.Register(this);
			foreach (Type t in components) AddComponent(t);
		}
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy { get { return selfActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value) {
			if (value == selfActive) return;
			bool was = activeInHierarchy;
			selfActive = value;
			if (was != activeInHierarchy) Host.ActiveChanged(this, !was);
		}
		public bool CompareTag(string t) { return tag == t; }

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type t) { return components.FirstOrDefault(c => t.IsInstanceOfType(c)); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			var list = new List<T>();
			if (includeInactive || activeInHierarchy) list.AddRange(components.OfType<T>());
			foreach (Transform c in transform.children) list.AddRange(c.gameObject.GetComponentsInChildren<T>(includeInactive));
			return list.ToArray();
		}
		public T GetComponentInParent<T>() {
			for (Transform t = transform; t != null; t = t.parent) { T c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
			return default(T);
		}
		public Component GetComponentInParent(Type t) { return GetComponentsInParent(t).FirstOrDefault(); }
		IEnumerable<Component> GetComponentsInParent(Type t) { for (Transform p = transform; p != null; p = p.parent) { Component c = p.gameObject.GetComponent(t); if (c != null) yield return c; } }
		public Component[] GetComponentsInChildren(Type t) { return GetComponentsInChildren<Component>().Where(c => t.IsInstanceOfType(c)).ToArray(); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type t) {
			// As in Unity, an object holds one renderer: adding a second fails and answers null.
			if (typeof(Renderer).IsAssignableFrom(t) && GetComponent<Renderer>() != null) { Debug.LogError("Can't add component '" + t.Name + "' to " + name + " because it conflicts with the existing '" + GetComponent<Renderer>().GetType().Name + "' derived component!"); return null; }
			Component c = (Component)Activator.CreateInstance(t);
			Host.Attach(this, c);
			Host.Added(c);
			return c;
		}
		public void SendMessage(string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, SendMessageOptions options) { SendMessage(method, null, options); }
		public void SendMessage(string method, object value, SendMessageOptions options) {
			if (!Host.Send(this, method, value) && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		public static GameObject Find(string name) {
			string[] path = name.Split('/');
			bool rooted = name.StartsWith("/");
			return Host.Live().FirstOrDefault(g => g.activeInHierarchy && g.MatchesPath(path, rooted));
		}
		bool MatchesPath(string[] path, bool rooted) {
			Transform t = transform;
			for (int i = path.Length - 1; i >= 0; i--) {
				if (path[i] == "" && i == 0) return t == null;
				if (t == null || t.name != path[i]) return false;
				t = t.parent;
			}
			return !rooted || t == null;
		}
		/// <summary>
		/// A tag that was never defined gives an empty array in this stub, unlike Unity, which
		/// throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.Live().Where(g => g.activeInHierarchy && g.tag == tag).ToArray(); }
	}

	public class Component : Object {
		internal GameObject owner;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public bool CompareTag(string t) { return owner.tag == t; }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public Component GetComponent(Type t) { return owner.GetComponent(t); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
		public Component GetComponentInParent(Type t) { return owner.GetComponentInParent(t); }
		public Component[] GetComponentsInChildren(Type t) { return owner.GetComponentsInChildren(t); }
		public void SendMessage(string method) { owner.SendMessage(method); }
		public void SendMessage(string method, object value) { owner.SendMessage(method, value); }
		public void SendMessage(string method, object value, SendMessageOptions options) { owner.SendMessage(method, value, options); }
		public void SendMessage(string method, SendMessageOptions options) { owner.SendMessage(method, null, options); }
	}

	public class Behaviour : Component {
		bool on = true;
		public bool enabled { get { return on; } set { if (on == value) return; on = value; Host.EnabledChanged(this); } }
		public bool isActiveAndEnabled { get { return on && owner.activeInHierarchy; } }
		internal virtual void Woken() { }
		internal virtual void Slept() { }
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		internal readonly List<Coroutine> routines = new List<Coroutine>();
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartRoutine(this, routine, null); }
		public Coroutine StartCoroutine(string method) { return StartCoroutine(method, null); }
		public Coroutine StartCoroutine(string method, object value) {
			MethodInfo m = Host.Method(GetType(), method);
			return Host.StartRoutine(this, (IEnumerator)m.Invoke(this, m.GetParameters().Length > 0 ? new[] { value } : null), method);
		}
		public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in routines.Where(c => c.routine == routine)) c.done = true; }
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
		public void StopCoroutine(string method) { foreach (Coroutine c in routines.Where(c => c.method == method)) c.done = true; }
		public void StopAllCoroutines() { foreach (Coroutine c in routines) c.done = true; }
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal bool done;
		internal object waitFor;
	}
	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component, IEnumerable {
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }
		public void SetParent(Transform p, bool worldPositionStays) {
			Vector3 pos = position; Quaternion rot = rotation;
			bool was = owner.activeInHierarchy;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays) { position = pos; rotation = rot; }
			if (was != owner.activeInHierarchy) Host.ActiveChanged(owner, !was);
		}
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
		public Transform Find(string path) {
			Transform t = this;
			foreach (string part in path.Split('/')) { t = t.children.FirstOrDefault(c => c.name == part); if (t == null) return null; }
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }
		public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.parentTransform) if (t == p) return true; return false; }

		public Matrix4x4 localToWorldMatrix { get { Matrix4x4 m = Matrix4x4.TRS(localPosition, localRotation, localScale); return parentTransform == null ? m : parentTransform.localToWorldMatrix * m; } }
		public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }
		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}
		public Vector3 lossyScale { get { Vector3 s = parentTransform == null ? Vector3.one : parentTransform.lossyScale; return Vector3.Scale(s, localScale); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 TransformPoint(Vector3 p) { return localToWorldMatrix.MultiplyPoint3x4(p); }
		public Vector3 InverseTransformPoint(Vector3 p) { return worldToLocalMatrix.MultiplyPoint3x4(p); }
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 TransformDirection(float x, float y, float z) { return TransformDirection(new Vector3(x, y, z)); }
		public void Translate(Vector3 t) { Translate(t, Space.Self); }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
		public void Translate(Vector3 t, Space relativeTo) { position += relativeTo == Space.Self ? TransformDirection(t) : t; }
		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt(Vector3 target) { LookAt(target, Vector3.up); }
		public void LookAt(Vector3 target, Vector3 worldUp) { if (target != position) rotation = Quaternion.LookRotation(target - position, worldUp); }
	}
}
