// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform,
// MonoBehaviour) and, in Host, the engine's side: it loads a scene that the host built in code,
// sends the messages and runs the frames. It is not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return !a || !b ? !a && !b : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		/// <summary>
		/// Copies the object with its children and components. Serialized fields (public ones: values,
		/// arrays, lists, [Serializable] classes) are copied; references into the original's hierarchy
		/// point at the copy's counterparts. The copy is a live scene object and gets Awake.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>();
			GameObject copy = Clone(src, null, map);
			copy.name = src.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var pair in map.ToList())
				if (!(pair.Key is Transform) && pair.Key is Component) CopyFields(pair.Key, pair.Value, typeof(Component), map);
			Host.Wake(copy);
			return (Object)map[original];
		}

		static GameObject Clone(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, self = src.self };
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.position = src.transform.position;
			go.transform.rotation = src.transform.rotation;
			go.transform.localScale = src.transform.localScale;
			go.transform.parent = parent;
			foreach (var c in src.components.Skip(1))
			{
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = go;
				go.components.Add(n);
				map[c] = n;
			}
			foreach (var child in src.transform.children) Clone(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(object from, object to, Type stop, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != stop && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					if (!f.IsNotSerialized && !f.IsInitOnly && Serialized(f.FieldType))
						f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		internal static bool Serialized(Type t)
		{
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsArray
				|| (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				|| (t.IsClass && t.IsSerializable && t.Assembly != typeof(object).Assembly);
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			object mapped;
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
			if (v is Array a)
			{
				var n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
				return n;
			}
			if (v is IList l)
			{
				var n = (IList)Activator.CreateInstance(v.GetType());
				foreach (var e in l) n.Add(CopyValue(e, map));
				return n;
			}
			object o = RuntimeHelpers.GetUninitializedObject(v.GetType());
			CopyFields(v, o, typeof(object), map);
			return o;
		}

		/// <summary>Removes the object at the end of the frame; OnDestroy is sent then.</summary>
		public static void Destroy(Object obj)
		{
			if (obj && !Host.dying.Contains(obj)) Host.dying.Add(obj);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool self = true;
		internal bool asset;
		internal List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Host.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy { get { return self && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }
		internal bool live { get { return !destroyed && (transform.parent is null ? !asset : transform.parent.gameObject.live); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public void SetActive(bool value)
		{
			self = value;
			if (value) Host.Wake(this);
		}

		public T GetComponent<T>()
		{
			foreach (var c in components) if (c is T t) return t;
			return default(T);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			Defaults(c);
			c.gameObject = this;
			components.Add(c);
			Host.Wake(this);
			return c;
		}

		/// <summary>
		/// As the engine loads a script: empty arrays, lists and strings, and an instance of each
		/// [Serializable] class field, where the field is null.
		/// </summary>
		static void Defaults(object o)
		{
			foreach (var f in o.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				Type t = f.FieldType;
				if (f.GetValue(o) != null || typeof(Object).IsAssignableFrom(t) || !Serialized(t) || t.IsValueType) continue;
				object v = t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : t == typeof(string) ? "" : Activator.CreateInstance(t, true);
				f.SetValue(o, v);
				if (!t.IsArray && !(v is IList) && !(v is string)) Defaults(v);
			}
		}

		/// <summary>Calls the named method, private ones included, on every script of an active object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			if (live && activeInHierarchy)
				foreach (var b in components.OfType<MonoBehaviour>().ToList()) Host.Send(b, methodName, value);
		}

		/// <summary>Finds an active scene object by name, or by a path "A/B/C" of names.</summary>
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			foreach (var go in Host.Live())
			{
				if (go.name != path[0]) continue;
				Transform t = go.transform;
				for (int i = 1; t != null && i < path.Length; i++)
					t = t.children.Find(c => c.gameObject.name == path[i] && c.gameObject.activeSelf);
				if (t != null) return t.gameObject;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Host.Live().FirstOrDefault(go => go.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public bool active { get { return gameObject.activeSelf; } set { gameObject.SetActive(value); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
	}

	public class Transform : Component
	{
		Vector3 pos;
		Transform up;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		/// <summary>Moving a transform moves its children with it.</summary>
		public Vector3 position
		{
			get { return pos; }
			set { Vector3 d = value - pos; pos = value; foreach (var c in children) c.position += d; }
		}

		public Transform parent
		{
			get { return up; }
			set { if (up is object) up.children.Remove(this); up = value; if (value is object) value.children.Add(this); }
		}

		public void Rotate(Vector3 axis, float angle) { rotation = rotation * Quaternion.AngleAxis(angle, axis); }

		public Transform FindChild(string name) { return children.Find(c => c.gameObject.name == name); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
	}

	/// <summary>
	/// The engine's side, driven by the host program (example/) and the tests: the scene is built in
	/// code while loading, Play sends Awake, Step runs one frame.
	/// </summary>
	public static class Host
	{
		public const float Frame = 0.02f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> dying = new List<Object>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool loading = true;
		static double clock, fixedClock;

		/// <summary>Every exception a message threw, logged as the engine logs them.</summary>
		public static List<Exception> Errors = new List<Exception>();

		/// <summary>Forgets the scene without messages and starts a new one at time 0, still loading.</summary>
		public static void Reset()
		{
			objects.Clear();
			dying.Clear();
			Errors.Clear();
			loading = true;
			clock = fixedClock = 0;
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
			Input.Clear();
			Physics.touching.Clear();
			Gizmos.spheres.Clear();
		}

		/// <summary>Makes an object an asset outside the scene: no messages, Find does not see it.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.asset = true;
			return go;
		}

		/// <summary>Ends loading: Awake goes to every active object of the scene.</summary>
		public static void Play()
		{
			loading = false;
			foreach (var go in objects.ToList()) Wake(go);
		}

		internal static void Wake(GameObject go)
		{
			if (loading || !go.live || !go.activeInHierarchy) return;
			foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
				if (!b.awoken) { b.awoken = true; Send(b, "Awake", null); }
			foreach (var c in go.transform.children.ToList()) Wake(c.gameObject);
		}

		internal static List<GameObject> Live()
		{
			return objects.Where(go => go.live && go.activeInHierarchy).ToList();
		}

		static List<MonoBehaviour> Scripts()
		{
			return Live().SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => b.enabled && b.awoken).ToList();
		}

		internal static void Broadcast(string method)
		{
			foreach (var b in Scripts()) if (b) Send(b, method, null);
		}

		internal static void Send(MonoBehaviour b, string method, object value)
		{
			MethodInfo m;
			var key = (b.GetType(), method);
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
				methods[key] = m;
			}
			if (m == null) return;
			try
			{
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Errors.Add(e.InnerException);
				Debug.LogError(e.InnerException);
			}
		}

		/// <summary>
		/// One frame: Start for new scripts, the fixed steps the scaled time allows (FixedUpdate, then
		/// triggers), OnMouseDown, Update, then the objects destroyed in the frame are removed.
		/// </summary>
		public static void Step()
		{
			Time.deltaTime = Frame * Time.timeScale;
			clock += Time.deltaTime;
			Time.time = (float)clock;
			foreach (var b in Scripts())
				if (!b.started && b) { b.started = true; Send(b, "Start", null); }
			while (fixedClock + Time.fixedDeltaTime <= clock + 1e-9)
			{
				fixedClock += Time.fixedDeltaTime;
				Broadcast("FixedUpdate");
				Physics.Triggers();
			}
			RaycastHit hit;
			if (Input.mouseDown && Camera.main && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, float.MaxValue))
				hit.collider.SendMessage("OnMouseDown");
			Broadcast("Update");
			Flush();
			Input.Clear();
		}

		/// <summary>Runs frames for the given seconds of real (unscaled) time.</summary>
		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / Frame); i++) Step();
		}

		static void Flush()
		{
			while (dying.Count > 0)
			{
				Object o = dying[0];
				dying.RemoveAt(0);
				Remove(o);
			}
		}

		static void Remove(Object o)
		{
			if (o.destroyed) return;
			var go = o as GameObject;
			var scripts = go != null ? go.components.OfType<MonoBehaviour>().ToList() : new List<MonoBehaviour>();
			if (o is MonoBehaviour mb) scripts.Add(mb);
			foreach (var b in scripts) if (b.awoken) Send(b, "OnDestroy", null);
			o.destroyed = true;
			if (go is null)
			{
				((Component)o).gameObject.components.Remove((Component)o);
				return;
			}
			foreach (var c in go.transform.children.ToList()) Remove(c.gameObject);
			foreach (var c in go.components) c.destroyed = true;
			go.transform.parent = null;
			objects.Remove(go);
		}

		/// <summary>Destroys every object of the scene now, as leaving a scene does.</summary>
		internal static void EndScene()
		{
			foreach (var go in objects.Where(go => go.live && go.transform.parent is null).ToList()) Remove(go);
		}
	}
}
