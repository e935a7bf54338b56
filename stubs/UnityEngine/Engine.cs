// Stand-in for the Unity 4 engine (UnityEngine.dll): the player loop that the host drives. The host
// (the Player, or a test) registers the scene table, loads scene 0 and calls Step once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
	public static class Engine
	{
		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<int, bool>> s_LevelLoads = new List<KeyValuePair<int, bool>>();
		static readonly Dictionary<int, Type[]> s_Scenes = new Dictionary<int, Type[]>();
		static readonly List<string[]> s_UnityMessages = new List<string[]>();
		static readonly List<Object> s_Clicks = new List<Object>();
		static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
		static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
		static readonly HashSet<string> s_Printed = new HashSet<string>();

		/// <summary>Every exception a script threw; the engine logs it and goes on, as Unity does.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();
		public static int FrameCount { get; private set; }
		public static bool QuitRequested { get; internal set; }

		internal static void Register(GameObject go) { s_Objects.Add(go); }

		/// <summary>A snapshot of the live scene objects, in creation order.</summary>
		public static GameObject[] SceneObjects() { return s_Objects.ToArray(); }

		public static void RegisterScene(int index, params Type[] roots) { s_Scenes[index] = roots; }

		/// <summary>Loads a scene at once (the first scene, before the first frame).</summary>
		public static void LoadScene(int index) { DoLoadLevel(index, false); }

		internal static void RequestLoadLevel(int index, bool additive) { s_LevelLoads.Add(new KeyValuePair<int, bool>(index, additive)); }

		/// <summary>Queues a message from a plugin (UnityPlayer.UnitySendMessage); it arrives next frame.</summary>
		public static void UnitySendMessage(string objectName, string methodName, string message)
		{
			lock (s_UnityMessages) s_UnityMessages.Add(new[] { objectName, methodName, message });
		}

		/// <summary>One frame: messages, Start, Update, coroutines, LateUpdate, then destroys and level loads.</summary>
		public static void Step(float deltaTime)
		{
			FrameCount++;
			Time.Advance(deltaTime);
			Input.BeginFrame();
			string[][] messages;
			lock (s_UnityMessages) { messages = s_UnityMessages.ToArray(); s_UnityMessages.Clear(); }
			foreach (string[] m in messages)
			{
				GameObject go = Find(m[0]);
				if ((object)go != null) go.SendMessage(m[1], m[2]);
			}
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (!mb.m_bStarted && mb.m_bAwoken && Runs(mb))
				{
					mb.m_bStarted = true;
					object result = Invoke(mb, "Start", null);
					if (result is IEnumerator) StartCoroutine(mb, (IEnumerator)result, null);
				}
			}
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.m_bStarted && Runs(mb)) Invoke(mb, "Update", null);
			foreach (Coroutine c in s_Coroutines.ToArray())
				if (!c.m_bDone && c.Ready()) c.Resume();
			s_Coroutines.RemoveAll(c => c.m_bDone);
			Object[] clicks = s_Clicks.ToArray();
			s_Clicks.Clear();
			foreach (Object clicked in clicks)
			{
				if (clicked is GameObject) ((GameObject)clicked).SendMessage("OnClick");
				else if (!clicked.m_bDestroyed) Invoke((Component)clicked, "OnClick", null);
			}
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.m_bStarted && Runs(mb)) Invoke(mb, "LateUpdate", null);
			EndOfFrame();
			Input.EndFrame();
		}

		static bool Runs(MonoBehaviour mb) { return !mb.m_bDestroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in s_Objects.ToArray())
				foreach (Component c in go.m_Components.ToArray())
					if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		static void EndOfFrame()
		{
			foreach (KeyValuePair<Object, float> d in s_Destroys.ToArray())
			{
				if (d.Value > Time.time) continue;
				s_Destroys.Remove(d);
				DestroyNow(d.Key);
			}
			KeyValuePair<int, bool>[] loads = s_LevelLoads.ToArray();
			s_LevelLoads.Clear();
			foreach (KeyValuePair<int, bool> l in loads) DoLoadLevel(l.Key, l.Value);
		}

		/// <summary>OnApplicationQuit to every script (the host's quit; PlayerPrefs are saved).</summary>
		public static void Quit()
		{
			foreach (MonoBehaviour mb in Behaviours()) Invoke(mb, "OnApplicationQuit", null);
			PlayerPrefs.Save();
		}

		public static void ApplicationPause(bool pause)
		{
			foreach (MonoBehaviour mb in Behaviours()) Invoke(mb, "OnApplicationPause", pause);
		}

		/// <summary>Between tests: OnApplicationQuit to everything, then every object and state is gone.</summary>
		public static void Reset()
		{
			foreach (MonoBehaviour mb in Behaviours()) Invoke(mb, "OnApplicationQuit", null);
			foreach (GameObject go in s_Objects.ToArray()) DestroyNow(go);
			s_Objects.Clear();
			s_Destroys.Clear();
			s_Coroutines.Clear();
			s_LevelLoads.Clear();
			s_Scenes.Clear();
			lock (s_UnityMessages) s_UnityMessages.Clear();
			s_Clicks.Clear();
			Exceptions.Clear();
			s_Printed.Clear();
			FrameCount = 0;
			QuitRequested = false;
			Application.s_iLoadedLevel = 0;
			Time.Reset();
			Input.EndFrame();
			PlayerPrefs.Clear();
			Resources.ClearCache();
			Random.InitState(0);
		}

		/// <summary>The active object of that name (a clone also answers to its template's name), or
		/// failing that the one holding a component of that class; the newest wins, as the topmost popup
		/// would.</summary>
		public static GameObject Find(string nameOrComponent)
		{
			GameObject found = null;
			foreach (GameObject go in s_Objects)
				if ((go.name == nameOrComponent || go.name == nameOrComponent + "(Clone)") && go.activeInHierarchy) found = go;
			if ((object)found != null) return found;
			foreach (GameObject go in s_Objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.m_Components)
						if (c.GetType().Name == nameOrComponent) found = go;
			return found;
		}

		/// <summary>A tap on the active object of that name (OnClick to its scripts), else on the active
		/// component of that name (OnClick to it alone): mouse button 0 is down for the next frame, and
		/// the OnClick comes in that frame after Update, as NGUI sends it on the release that follows the
		/// press. Of several, the last made, or the nth (from 1) in the order they were made (a list's
		/// cards in list order). False when nothing answers to the name.</summary>
		public static bool Click(string nameOrComponent, int nth = 0)
		{
			List<GameObject> targets = new List<GameObject>();
			foreach (GameObject go in s_Objects)
				if ((go.name == nameOrComponent || go.name == nameOrComponent + "(Clone)") && go.activeInHierarchy) targets.Add(go);
			List<Component> components = new List<Component>();
			if (targets.Count == 0)
				foreach (GameObject go in s_Objects)
					if (go.activeInHierarchy)
						foreach (Component c in go.m_Components)
							if (c.GetType().Name == nameOrComponent) components.Add(c);
			int count = Math.Max(targets.Count, components.Count);
			if (count == 0 || nth > count) return false;
			int index = nth > 0 ? nth - 1 : count - 1;
			Input.PressMouseButton(0);
			Input.Touch(targets.Count > 0 ? targets[index] : components[index].gameObject);
			s_Clicks.Add(targets.Count > 0 ? (Object)targets[index] : components[index]);
			return true;
		}

		/// <summary>Logs a script's exception; one that repeats (same place, same message) is printed once.</summary>
		public static void LogException(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Exceptions.Add(e);
			if (s_Printed.Add(e.GetType().Name + e.Message + e.StackTrace)) Console.WriteLine("Exception: " + e);
		}

		// ---- objects and components ----

		internal static Component AddComponentNoAwake(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = go;
			go.m_Components.Add(c);
			return c;
		}

		/// <summary>Awake for every script of a scene object that is active and has not had it yet.</summary>
		internal static void AwakeHierarchy(GameObject root)
		{
			if (root.m_bAsset || !root.activeInHierarchy) return;
			foreach (MonoBehaviour mb in root.GetComponentsInChildren<MonoBehaviour>(false))
			{
				if (mb.m_bAwoken || mb.m_bDestroyed) continue;
				mb.m_bAwoken = true;
				Invoke(mb, "Awake", null);
			}
		}

		internal static void OnActiveChanged(GameObject go)
		{
			if (go.activeInHierarchy) AwakeHierarchy(go);
			else
				foreach (Coroutine c in s_Coroutines)
					if (!c.m_Owner.gameObject.activeInHierarchy) c.m_bDone = true;
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			GameObject go = obj as GameObject;
			if ((object)go != null && go.m_bAsset) return;
			s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void DestroyNow(Object obj)
		{
			if (obj.m_bDestroyed) return;
			GameObject go = obj as GameObject;
			if ((object)go == null)
			{
				Component c = obj as Component;
				if ((object)c != null && !(c is Transform)) c.m_GameObject.m_Components.Remove(c);
				Dispose(obj);
				return;
			}
			foreach (Transform child in go.transform.m_Children.ToArray()) DestroyNow(child.gameObject);
			go.transform.parent = null;
			foreach (Component c in go.m_Components) Dispose(c);
			s_Objects.Remove(go);
			go.m_bDestroyed = true;
		}

		static void Dispose(Object obj)
		{
			obj.m_bDestroyed = true;
			foreach (Coroutine c in s_Coroutines)
				if ((object)c.m_Owner == obj) c.m_bDone = true;
		}

		// ---- scenes ----

		static void DoLoadLevel(int index, bool additive)
		{
			if (!additive)
			{
				foreach (GameObject go in s_Objects.ToArray())
					if ((object)go.transform.parent == null && !go.m_bKeepOnLoad) DestroyNow(go);
				Application.s_iLoadedLevel = index;
			}
			Type[] roots;
			if (!s_Scenes.TryGetValue(index, out roots)) return;
			List<GameObject> made = new List<GameObject>();
			foreach (Type type in roots)
			{
				GameObject view = Resources.Load("Scene/" + type.Name, typeof(GameObject)) as GameObject;
				GameObject go = (object)view != null ? Cloner.CloneHierarchy(view, false) : new GameObject(type.Name);
				go.name = type.Name;
				made.Add(go);
			}
			for (int i = 0; i < roots.Length; i++)
			{
				if ((object)made[i].GetComponent(roots[i]) != null) continue;
				AddComponentNoAwake(made[i], roots[i]);
				Binder.BindHierarchy(made[i], made.ToArray());
			}
			foreach (GameObject go in made) AwakeHierarchy(go);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.gameObject.activeInHierarchy || owner.gameObject.m_bAsset)
			{
				Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(owner, routine, name);
			s_Coroutines.Add(c);
			c.Resume();
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine c in s_Coroutines)
				if ((object)c.m_Owner == owner && (name == null || c.m_szName == name)) c.m_bDone = true;
		}

		// ---- reflection ----

		/// <summary>Calls a method by name, public or not, declared on the type or a base type; a
		/// missing method is ignored. Exceptions are logged.</summary>
		internal static object Invoke(Component target, string methodName, object value)
		{
			MethodInfo m = FindMethod(target.GetType(), methodName);
			if (m == null) return null;
			try
			{
				return m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (Exception e)
			{
				LogException(e);
				return null;
			}
		}

		static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo found;
			if (s_Methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) { found = m; break; }
			s_Methods[key] = found;
			return found;
		}

		/// <summary>A component class by its name, from every loaded assembly.</summary>
		public static Type FindComponentType(string name)
		{
			Type found;
			if (s_Types.TryGetValue(name, out found)) return found;
			foreach (string file in System.IO.Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
				try { Assembly.Load(AssemblyName.GetAssemblyName(file)); } catch (Exception) { }
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type t in types)
					if (t != null && t.Name == name && typeof(Component).IsAssignableFrom(t) && (found == null || t.Namespace == null)) found = t;
			}
			if (found != null) s_Types[name] = found;
			return found;
		}
	}
}
