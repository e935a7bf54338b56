// Stand-in for the Unity 4 engine (UnityEngine.dll): the object model. Objects, GameObjects and
// components behave as the game's scripts rely on them: Unity null after Destroy, Destroy deferred
// to the end of the frame, Awake at AddComponent, deep-clone Instantiate, SendMessage by name.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class Object
	{
		static int s_iNextId;
		internal int m_iInstanceId = ++s_iNextId;
		internal bool m_bDestroyed;
		string m_szName = string.Empty;

		public virtual string name { get { return m_szName; } set { m_szName = value; } }

		public int GetInstanceID() { return m_iInstanceId; }

		static bool IsNull(Object o) { return (object)o == null || o.m_bDestroyed; }

		public static bool operator ==(Object x, Object y)
		{
			if (IsNull(x) || IsNull(y)) return IsNull(x) && IsNull(y);
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (other != null && o == null) return false;
			return this == o;
		}

		public override int GetHashCode() { return m_iInstanceId; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		internal Object CopyAsNew()
		{
			Object copy = (Object)MemberwiseClone();
			copy.m_iInstanceId = ++s_iNextId;
			copy.name = name + "(Clone)";
			return copy;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Engine.ScheduleDestroy(obj, t);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component) go = ((Component)target).gameObject;
			if ((object)go != null) go.transform.root.gameObject.m_bKeepOnLoad = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) return go;
				Component c = go.GetComponent(type);
				if ((object)c != null) return c;
			}
			return null;
		}

		public static Object Instantiate(Object original)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			return Cloner.Clone(original);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object clone = Instantiate(original);
			Transform t = clone is GameObject ? ((GameObject)clone).transform : clone is Component ? ((Component)clone).transform : null;
			if ((object)t != null)
			{
				t.localPosition = position;
				t.localRotation = rotation;
			}
			return clone;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_bActiveSelf = true;
		internal bool m_bAsset;
		internal bool m_bKeepOnLoad;
		internal readonly List<string> m_Aliases = new List<string>();
		/// <summary>A view's <c>field=Name</c> for an object-typed field of a component here: the
		/// component's type, the field, and the name of the object it binds to.</summary>
		internal readonly List<KeyValuePair<System.Reflection.FieldInfo, string>> m_FieldRefs = new List<KeyValuePair<System.Reflection.FieldInfo, string>>();
		Transform m_Transform;

		/// <summary>
		/// Any string is accepted here, whereas Unity throws when a tag not defined in the tag
		/// manager is assigned.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			m_bAsset = asset;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			if (!asset) Engine.Register(this);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_bActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; (object)t != null; t = t.parent)
					if (!t.gameObject.m_bActiveSelf) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (m_bActiveSelf == value) return;
			m_bActiveSelf = value;
			Engine.OnActiveChanged(this);
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (Transform t in GetComponentsInChildren<Transform>(true))
				t.gameObject.m_bActiveSelf = state;
			Engine.OnActiveChanged(this);
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>() where T : class
		{
			List<T> list = new List<T>();
			foreach (Component c in m_Components)
				if (c is T) list.Add(c as T);
			return list.ToArray();
		}

		public T[] GetComponentsInChildren<T>() where T : class { return GetComponentsInChildren<T>(false); }

		/// <summary>Depth first, the object itself first; inactive objects only when asked.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class
		{
			List<T> list = new List<T>();
			if (includeInactive || activeInHierarchy) Collect(m_Transform, includeInactive, list);
			return list.ToArray();
		}

		static void Collect<T>(Transform t, bool includeInactive, List<T> list) where T : class
		{
			foreach (Component c in t.gameObject.m_Components)
				if (c is T) list.Add(c as T);
			foreach (Transform child in t.m_Children)
				if (includeInactive || child.gameObject.m_bActiveSelf) Collect(child, includeInactive, list);
		}

		public T AddComponent<T>() where T : Component { return AddComponent(typeof(T)) as T; }

		public Component AddComponent(Type componentType)
		{
			Component c = Engine.AddComponentNoAwake(this, componentType);
			Engine.AwakeHierarchy(this);
			return c;
		}

		/// <summary>Unity 4's AddComponent by class name.</summary>
		public Component AddComponent(string className)
		{
			Type type = Engine.FindComponentType(className);
			if (type == null) { Debug.Log("AddComponent: no class named " + className); return null; }
			return AddComponent(type);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		/// <summary>Calls the method by name, public or not, on every script of this object.</summary>
		public void SendMessage(string methodName, object value)
		{
			// A name that no script answers is ignored silently, whereas Unity's default
			// SendMessage logs an error that the message has no receiver.
			foreach (Component c in m_Components.ToArray())
				if (c is MonoBehaviour && !c.m_bDestroyed) Engine.Invoke(c, methodName, value);
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
		public Animation animation { get { return m_GameObject.animation; } }
		public Collider collider { get { return m_GameObject.collider; } }

		public T GetComponent<T>() where T : class { return m_GameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public T[] GetComponents<T>() where T : class { return m_GameObject.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return m_GameObject.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
	}

	public class Transform : Component, System.Collections.IEnumerable
	{
		internal readonly List<Transform> m_Children = new List<Transform>();
		Transform m_Parent;

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>
		/// This is always the local rotation, even under a rotated parent, unlike Unity's rotation,
		/// which is in world space.
		/// </summary>
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
		public int childCount { get { return m_Children.Count; } }
		public Transform GetChild(int index) { return m_Children[index]; }

		public Transform root
		{
			get
			{
				Transform t = this;
				while ((object)t.m_Parent != null) t = t.m_Parent;
				return t;
			}
		}

		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				// Local position, rotation and scale stay as they were, whereas Unity's parent
				// setter adjusts them so that the world pose is kept.
				SetParentQuietly(value);
				Engine.OnActiveChanged(gameObject);
			}
		}

		internal void SetParentQuietly(Transform value)
		{
			if ((object)value == (object)m_Parent) return;
			if ((object)m_Parent != null) m_Parent.m_Children.Remove(this);
			m_Parent = value;
			if ((object)value != null) value.m_Children.Add(this);
		}

		public System.Collections.IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }
	}

	public class Behaviour : Component
	{
		bool m_bEnabled = true;
		public bool enabled { get { return m_bEnabled; } set { m_bEnabled = value; } }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	/// <summary>Legacy animation: plays nothing, remembers the last clip asked for.</summary>
	public class Animation : Behaviour
	{
		public string m_szPlaying;
		/// <summary>
		/// This stays true until Stop, since nothing plays out, whereas in Unity it turns false
		/// once the clip has finished.
		/// </summary>
		public bool isPlaying { get { return m_szPlaying != null; } }
		public bool Play() { m_szPlaying = string.Empty; return true; }
		/// <summary>
		/// This always returns true, while Unity returns false when the animation has no clip of
		/// that name.
		/// </summary>
		public bool Play(string animation) { m_szPlaying = animation; return true; }
		public void Stop() { m_szPlaying = null; }
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// Any camera on an active object is found, in creation order and regardless of tag,
		/// whereas Unity's main is the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return FindObjectOfType(typeof(Camera)) as Camera; } }
		/// <summary>
		/// The screen point itself becomes the origin and the direction is fixed forward, whereas
		/// Unity projects the point through the camera.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(position, new Vector3(0, 0, 1)); }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_bAwoken;
		internal bool m_bStarted;

		public Coroutine StartCoroutine(System.Collections.IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			System.Collections.IEnumerator routine = Engine.Invoke(this, methodName, value) as System.Collections.IEnumerator;
			if (routine == null) { Debug.Log("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Engine.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }
		public void StopAllCoroutines() { Engine.StopCoroutines(this, null); }

		public static void print(object message) { Debug.Log(message); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}
