// Stand-in for the Unity engine (UnityEngine): objects, components, transforms, behaviours,
// coroutines and the frame loop that the Unity player runs. Nothing is drawn; only the members
// that the game's scripts and the host call are here, each doing its real work.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		string objectName;
		internal bool destroyed;
		public virtual string name { get { return objectName; } set { objectName = value; } }
		internal virtual bool IsGone { get { return destroyed; } }

		static bool Missing(Object o) { return (object)o == null || o.IsGone; }
		public static implicit operator bool(Object o) { return !Missing(o); }
		public static bool operator ==(Object a, Object b) {
			if (Missing(a) || Missing(b)) return Missing(a) && Missing(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : (o == null && Missing(this)); }
		public override int GetHashCode() { return base.GetHashCode(); }

		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = Engine.CloneTree(source);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (original is GameObject) return copy;
			return copy.GetComponent(original.GetType());
		}
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			return (T)Instantiate((Object)original, position, rotation);
		}
		/// <summary>
		/// Destruction happens at once here, so the object already reads as missing on the next
		/// line. Unity defers Destroy until after the current frame's update loop.
		/// </summary>
		public static void Destroy(Object obj) {
			if (!obj) return;
			if (obj is GameObject go) Engine.DestroyTree(go);
			else if (obj is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
			else obj.destroyed = true;
		}
		/// <summary>
		/// This marks the root of the target's hierarchy, so calling it on a child keeps the whole
		/// tree across loads. Unity applies DontDestroyOnLoad only to root objects and warns
		/// otherwise.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.keptOnLoad = true;
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool keptOnLoad;
		internal bool isAsset;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value) {
			bool received = false;
			foreach (Component c in components.ToArray()) {
				MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m == null) continue;
				received = true;
				object result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
				if (result is IEnumerator routine && c is MonoBehaviour b) b.StartCoroutine(routine);
			}
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) {
			// Only the whole name is matched here. Unity's GameObject.Find also accepts a
			// slash-separated path.
			return Engine.SceneObjects().FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}
		public static GameObject FindWithTag(string tag) {
			return Engine.SceneObjects().FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		}
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.SceneObjects().Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		internal override bool IsGone { get { return destroyed || gameObject == null || gameObject.destroyed; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
	}

	public class Transform : Component {
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position; Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p; rotation = r;
			}
		}
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Vector3 position {
			// Parent scale plays no part in world position here. In Unity, each parent's
			// localScale also scales its children's offsets.
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}
		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Transform Find(string path) {
			Transform t = this;
			foreach (string part in path.Split('/')) {
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public void Rotate(Vector3 eulers) { rotation = rotation * Quaternion.Euler(eulers); }
		public void LookAt(Transform target) {
			Vector3 dir = target.position - position;
			if (dir != Vector3.zero) rotation = Quaternion.LookRotation(dir);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class Coroutine {
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal int resumeFrame;
		internal float resumeTime;
		internal bool done;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		internal List<Coroutine> coroutines = new List<Coroutine>();

		/// <summary>
		/// The coroutine runs even when the object is inactive. Unity refuses to start a coroutine
		/// on an inactive object and logs an error.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine co = new Coroutine();
			co.stack.Push(routine);
			coroutines.Add(co);
			Engine.Step(co);
			return co;
		}
	}

	/// <summary>
	/// The player loop and the scene registry. The host builds scenes, feeds input and calls
	/// Frame; every step takes one fixed frame of 1/30 s of unscaled time.
	/// </summary>
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		public static readonly List<string> Events = new List<string>();
		public static int FrameCount;
		public static int ActiveScene;
		static int pendingScene = -1, pendingFrame;
		public static Action<int> BuildScene;

		public static void Reset(string dataPath) {
			objects.Clear();
			Events.Clear();
			FrameCount = 0;
			ActiveScene = 0;
			pendingScene = -1;
			Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1;
			Screen.width = 1280; Screen.height = 720;
			QualitySettings.level = 0;
			Random.Seed(0);
			Input.Clear();
			GUI.Reset();
			Application.persistentDataPath = dataPath;
			Application.quitting = false;
			PlayerPrefs.Load();
		}

		public static void Record(string what) { Events.Add(what); }

		public static IEnumerable<GameObject> SceneObjects() { return objects.Where(o => !o.isAsset && !o.destroyed).ToList(); }

		/// <summary>Takes a hierarchy out of the scene: a prefab, found by no lookup.</summary>
		public static GameObject MakePrefab(GameObject go) {
			go.isAsset = true;
			foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
			return go;
		}

		internal static GameObject CloneTree(GameObject source) {
			var map = new Dictionary<object, object>();
			GameObject copy = CopyNode(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Value is Component c && !(c is Transform)) RemapFields(c, map);
			return copy;
		}

		static GameObject CopyNode(GameObject source, Transform parent, Dictionary<object, object> map) {
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.active = source.active;
			map[source] = go;
			map[source.transform] = go.transform;
			if (parent != null) go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				// MemberwiseClone copies every field, private and unserialized ones too, and the
				// copy shares lists and nested class instances with the original. Unity's
				// Instantiate copies only serialized fields and gives the clone its own lists and
				// serializable class instances.
				Component cc = (Component)c.ShallowCopy();
				cc.gameObject = go;
				if (cc is MonoBehaviour mb) { mb.started = false; mb.coroutines = new List<Coroutine>(); }
				go.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children) CopyNode(child.gameObject, go.transform, map);
			return go;
		}

		static void RemapFields(Component c, Dictionary<object, object> map) {
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.FieldType == typeof(List<Coroutine>)) continue;
					object v = f.GetValue(c);
					if (v is Array a) {
						Array b = (Array)a.Clone();
						for (int i = 0; i < b.Length; i++) {
							object e = b.GetValue(i);
							if (e != null && map.TryGetValue(e, out object m)) b.SetValue(m, i);
						}
						f.SetValue(c, b);
					}
					else if (v != null && map.TryGetValue(v, out object m)) f.SetValue(c, m);
				}
			}
		}

		internal static void DestroyTree(GameObject go) {
			go.destroyed = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children.ToList()) DestroyTree(child.gameObject);
			if (go.transform.parent != null && !go.transform.parent.gameObject.destroyed) go.transform.parent.children.Remove(go.transform);
		}

		/// <summary>As in the engine, the load is done in the next frame: this one still draws.</summary>
		internal static void LoadScene(int index) { pendingScene = index; pendingFrame = FrameCount + 1; }

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static MethodInfo Method(Type t, string name) {
			if (!methods.TryGetValue((t, name), out MethodInfo m)) {
				m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				methods[(t, name)] = m;
			}
			return m;
		}

		static List<MonoBehaviour> Behaviours() {
			return SceneObjects().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}
		static bool Live(MonoBehaviour b) { return b && b.gameObject.activeInHierarchy; }

		static void Call(MonoBehaviour b, string name) {
			MethodInfo m = Method(b.GetType(), name);
			if (m == null) return;
			try {
				object r = m.Invoke(b, null);
				if (r is IEnumerator routine) b.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Debug.Log(b.GetType().Name + "." + name + ": " + e.InnerException); }
		}

		/// <summary>Start, Update, coroutines, LateUpdate, OnGUI; then a scene load asked for last frame.</summary>
		public static void Frame() {
			FrameCount++;
			Time.deltaTime = (1f / 30f) * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> all = Behaviours();
			foreach (MonoBehaviour b in all)
				if (Live(b) && b.enabled && !b.started) { b.started = true; Call(b, "Start"); }
			foreach (MonoBehaviour b in all)
				if (Live(b) && b.enabled && b.started) Call(b, "Update");
			foreach (MonoBehaviour b in all) {
				foreach (Coroutine co in b.coroutines.ToList()) {
					// When an object is deactivated, its coroutines only pause here and go on once
					// it is active again. Unity stops them for good when the object is
					// deactivated.
					if (!Live(b)) break;
					if (co.resumeFrame <= FrameCount && Time.time >= co.resumeTime) Step(co);
				}
				b.coroutines.RemoveAll(c => c.done);
			}
			foreach (MonoBehaviour b in all)
				if (Live(b) && b.enabled && b.started) Call(b, "LateUpdate");
			GUI.BeginFrame();
			foreach (MonoBehaviour b in all)
				if (Live(b) && b.enabled && b.started) { GUI.BeginCall(); Call(b, "OnGUI"); }
			Input.EndFrame();
			if (pendingScene >= 0 && FrameCount >= pendingFrame) {
				int index = pendingScene;
				pendingScene = -1;
				foreach (GameObject go in SceneObjects().Where(o => o.transform.parent == null && !o.keptOnLoad)) DestroyTree(go);
				ActiveScene = index;
				Record("LoadScene " + index);
				BuildScene?.Invoke(index);
			}
		}

		internal static void Step(Coroutine co) {
			while (co.stack.Count > 0) {
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.Log("Coroutine: " + e); co.done = true; return; }
				if (!more) { co.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				// Any yielded value other than WaitForSeconds or an IEnumerator, a Coroutine
				// included, resumes next frame. Unity waits until a yielded Coroutine has
				// finished.
				co.resumeFrame = FrameCount + 1;
				co.resumeTime = y is WaitForSeconds w ? Time.time + w.seconds : 0;
				return;
			}
			co.done = true;
		}
	}
}
