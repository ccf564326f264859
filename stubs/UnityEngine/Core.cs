// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour): written for this project's host, with Unity's null rules, cloning and messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		static int nextId;
		readonly int id = ++nextId;

		public virtual string name { get; set; }
		public HideFlags hideFlags { get; set; }

		public int GetInstanceID()
		{
			return id;
		}

		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if(aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object o)
		{
			return o is Object other ? this == other : o == null && !this;
		}

		public override int GetHashCode()
		{
			return id;
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		public static Object Instantiate(Object original)
		{
			return Cloner.Clone(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Clone(original, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Cloner.Clone(original, null, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Cloner.Clone(original, position, rotation);
		}

		public static void Destroy(Object o)
		{
			Engine.QueueDestroy(o, 0f);
		}

		public static void Destroy(Object o, float t)
		{
			Engine.QueueDestroy(o, t);
		}

		public static void DestroyImmediate(Object o)
		{
			Engine.DestroyNow(o);
		}

		public static void DestroyObject(Object o)
		{
			Destroy(o);
		}

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o is Component c ? c.gameObject : o as GameObject;
			if(go)
				go.transform.root.gameObject.keptOnLoad = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach(Object o in FindObjectsOfType(type))
				return o;
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach(GameObject go in Engine.SceneObjects())
			{
				if(!go.activeInHierarchy)
					continue;
				if(type.IsInstanceOfType(go))
					found.Add(go);
				foreach(Component c in go.components)
					if(type.IsInstanceOfType(c) && !c.destroyed)
						found.Add(c);
			}
			return found.ToArray();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool keptOnLoad;
		internal bool isTemplate;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, new Type[0])
		{
		}

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			var t = new Transform();
			t.gameObject = this;
			components.Add(t);
			Engine.Register(this);
			foreach(Type type in types)
				AddComponent(type);
		}

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return activeSelfFlag; }
		}

		/// <summary>
		/// True when this object and all its parents are active and it sits in the scene, not in a template.
		/// </summary>
		public bool activeInHierarchy
		{
			get
			{
				for(Transform t = transform; t != null; t = t.parentTransform)
				{
					if(!t.gameObject.activeSelfFlag || t.gameObject.destroyed)
						return false;
					if(t.parentTransform == null && t.gameObject.isTemplate)
						return false;
				}
				return true;
			}
		}

		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			if(activeSelfFlag == value)
				return;
			if(!value)
				Engine.Disable(this);
			activeSelfFlag = value;
			if(value)
				Engine.Awaken(this);
		}

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			foreach(RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if(GetComponent(r.m_Type0) == null)
					AddComponent(r.m_Type0);
			if(activeInHierarchy)
				Engine.Awaken(c);
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach(Component c in components)
				if(type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			return null;
		}

		public T GetComponent<T>()
		{
			foreach(Component c in components)
				if(c is T t && !c.destroyed)
					return t;
			return default(T);
		}

		public Component GetComponent(string type)
		{
			foreach(Component c in components)
				if(c.GetType().Name == type && !c.destroyed)
					return c;
			return null;
		}

		public Component[] GetComponents(Type type)
		{
			return components.FindAll(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray();
		}

		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach(Component c in components)
				if(c is T t && !c.destroyed)
					list.Add(t);
			return list.ToArray();
		}

		public Component GetComponentInChildren(Type type)
		{
			Component[] all = GetComponentsInChildren(type);
			return all.Length > 0 ? all[0] : null;
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			var list = new List<Component>();
			Collect(this, includeInactive, go => list.AddRange(go.GetComponents(type)));
			return list.ToArray();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			Collect(this, includeInactive, go => list.AddRange(go.GetComponents<T>()));
			return list.ToArray();
		}

		static void Collect(GameObject go, bool includeInactive, Action<GameObject> action)
		{
			if(!includeInactive && !go.activeSelfFlag)
				return;
			action(go);
			foreach(Transform child in go.transform.children.ToArray())
				Collect(child.gameObject, includeInactive, action);
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = Messages.Send(this, methodName, value, true);
			if(!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void BroadcastMessage(string methodName)
		{
			BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void BroadcastMessage(string methodName, object value)
		{
			BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			Collect(this, false, go => received |= Messages.Send(go, methodName, value, true));
			if(!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			for(Transform t = transform; t != null; t = t.parentTransform)
				received |= Messages.Send(t.gameObject, methodName, value, true);
			if(!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessageUpwards " + methodName + " has no receiver!");
		}

		public bool CompareTag(string t)
		{
			return tag == t;
		}

		public static GameObject Find(string name)
		{
			if(name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split('/');
				foreach(GameObject root in Engine.SceneObjects())
				{
					if(root.transform.parentTransform != null || root.name != parts[0])
						continue;
					Transform t = root.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
					if(parts.Length == 1)
						t = root.transform;
					if(t != null && t.gameObject.activeInHierarchy)
						return t.gameObject;
				}
				return null;
			}
			foreach(GameObject go in Engine.SceneObjects())
				if(go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			// Any tag string is compared as is, so a tag that is not defined just finds nothing
			// here, while Unity throws for it.
			foreach(GameObject go in Engine.SceneObjects())
				if(go.tag == tag && go.activeInHierarchy)
					return go;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindWithTag(tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var list = new List<GameObject>();
			foreach(GameObject go in Engine.SceneObjects())
				if(go.tag == tag && go.activeInHierarchy)
					list.Add(go);
			return list.ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public bool CompareTag(string t)
		{
			return gameObject.tag == t;
		}

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public Component[] GetComponents(Type type) { return gameObject.GetComponents(type); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public Component GetComponentInChildren(Type type) { return gameObject.GetComponentInChildren(type); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return gameObject.GetComponentsInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { gameObject.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object value) { gameObject.BroadcastMessage(methodName, value); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { gameObject.BroadcastMessage(methodName, value, options); }
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.SendMessageUpwards(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		bool enabledFlag = true;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if(enabledFlag == value)
					return;
				enabledFlag = value;
				if(gameObject != null && gameObject.activeInHierarchy && !destroyed)
					Messages.Call(this, value ? "OnEnable" : "OnDisable", null);
			}
		}

		public bool isActiveAndEnabled
		{
			get { return enabledFlag && !destroyed && gameObject.activeInHierarchy; }
		}
	}

	public class Coroutine : YieldInstruction
	{
		internal bool done;
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public bool useGUILayout = true;

		public void Invoke(string methodName, float time)
		{
			Engine.AddInvoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke()
		{
			Engine.CancelInvoke(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			Engine.CancelInvoke(this, methodName);
		}

		public bool IsInvoking(string methodName)
		{
			return Engine.IsInvoking(this, methodName);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			var routine = Messages.Call(this, methodName, value) as IEnumerator;
			return routine == null ? null : Engine.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			Engine.StopCoroutines(this, methodName);
		}

		public void StopAllCoroutines()
		{
			Engine.StopCoroutines(this, null);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	/// <summary>
	/// Finds and calls message methods (Awake, Update, SendMessage targets) by name, public or not.
	/// </summary>
	internal static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

		internal static MethodInfo[] Find(Type type, string name)
		{
			if(cache.TryGetValue((type, name), out MethodInfo[] found))
				return found;
			var list = new List<MethodInfo>();
			for(Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach(MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if(m.Name == name && m.GetParameters().Length <= 1 && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
						list.Add(m);
			found = list.ToArray();
			cache[(type, name)] = found;
			return found;
		}

		internal static bool Has(Component c, string name)
		{
			return Find(c.GetType(), name).Length > 0;
		}

		/// <summary>
		/// Calls the method with the value when it takes one argument of a fitting type, else with none.
		/// </summary>
		internal static object Call(Component c, string name, object value)
		{
			Invoke(c, name, value, out object result);
			return result;
		}

		static bool Invoke(Component c, string name, object value, out object result)
		{
			result = null;
			MethodInfo chosen = null;
			foreach(MethodInfo m in Find(c.GetType(), name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if(ps.Length == 1 && value != null && ps[0].ParameterType.IsInstanceOfType(value))
				{
					chosen = m;
					break;
				}
				if(ps.Length == 0 && chosen == null)
					chosen = m;
			}
			if(chosen == null)
				return false;
			try
			{
				result = chosen.Invoke(c, chosen.GetParameters().Length == 1 ? new[] { value } : null);
			}
			catch(TargetInvocationException e)
			{
				Engine.Report(e.InnerException);
			}
			return true;
		}

		internal static bool Send(GameObject go, string name, object value, bool toDisabled)
		{
			bool received = false;
			foreach(Component c in go.components.ToArray())
				if(c is MonoBehaviour mb && !c.destroyed && (toDisabled || mb.enabled))
					received |= Invoke(c, name, value, out object _);
			return received;
		}
	}

	/// <summary>
	/// Clones an object tree as Unity's Instantiate does: fields copied, references inside the tree
	/// pointed at the clones.
	/// </summary>
	internal static class Cloner
	{
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original is Component comp ? comp.gameObject : original as GameObject;
			// Anything that is neither a GameObject nor a Component, such as a GUISkin, is
			// returned as is rather than copied, whereas Unity's Instantiate makes a new copy of
			// any Object.
			if(source == null)
				return original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			if(position.HasValue)
				copy.transform.position = position.Value;
			if(rotation.HasValue)
				copy.transform.rotation = rotation.Value;
			foreach(KeyValuePair<Object, Object> pair in map)
				if(pair.Key is Component c && !(c is Transform))
					CopyFields(c, (Component)pair.Value, map);
			if(copy.activeInHierarchy)
				Engine.Awaken(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			// The root of the clone is always made active, even when the source root is inactive.
			// Unity gives the clone the same active state as the original, so an inactive prefab
			// yields an inactive copy.
			copy.activeSelfFlag = source.activeSelfFlag || parent == null;
			map[source] = copy;
			Transform st = source.transform, ct = copy.transform;
			map[st] = ct;
			if(parent != null)
			{
				ct.parentTransform = parent;
				parent.children.Add(ct);
			}
			ct.localPosition = st.localPosition;
			ct.localRotation = st.localRotation;
			ct.localScale = st.localScale;
			foreach(Component c in source.components)
			{
				if(c is Transform || c.destroyed)
					continue;
				var cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach(Transform child in st.children)
				CopyTree(child.gameObject, ct, map);
			return copy;
		}

		static readonly Assembly engineAssembly = typeof(Object).Assembly;

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for(Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
			{
				foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = f.IsPublic || t.Assembly == engineAssembly || f.IsDefined(typeof(SerializeField), false);
					if(!serialized || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
						continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if(value is Object o)
				return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if(value is Array array && !(value is string))
			{
				var copy = (Array)array.Clone();
				for(int i = 0; i < copy.Length; i++)
					copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if(value is IList list && value.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach(object item in list)
					copy.Add(Remap(item, map));
				return copy;
			}
			// Any other reference, such as an instance of a serializable class or a dictionary, is
			// shared by original and clone. Unity copies such fields through serialization, so a
			// clone gets its own instance of a serializable class and does not copy dictionaries
			// at all.
			return value;
		}
	}
}
