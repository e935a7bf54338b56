// Stand-in for the Unity 4 engine (UnityEngine.dll): what a scene or prefab file would give. Views
// (.prefab, plain text) build a hierarchy; serialized fields of scripts made by a scene or a view are
// bound as Unity's inspector would have them; Instantiate deep-clones a hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine.StandIn
{
	/// <summary>
	/// A view: one object a line, indented two spaces a level: <c>Name Component Component</c>. A name
	/// with spaces is written in double quotes; a component may set fields, <c>Type(field=value,...)</c>
	/// (a value with spaces or commas in double quotes); <c>(inactive)</c> makes the object start inactive;
	/// <c>=name</c> lets fields of that name bind to this object too. A field of an object type given
	/// as <c>field=Name</c> binds to the object of that name, as the binder finds it.
	/// </summary>
	public static class ViewLoader
	{
		public static GameObject Load(string[] lines, string name)
		{
			List<GameObject> stack = new List<GameObject>();
			GameObject root = null;
			foreach (string raw in lines)
			{
				if (raw.Trim().Length == 0) continue;
				int depth = (raw.Length - raw.TrimStart(' ').Length) / 2;
				List<string> tokens = Tokens(raw.Trim());
				GameObject go = new GameObject(tokens[0], true);
				if (depth == 0) { root = go; stack.Clear(); }
				else
				{
					while (stack.Count > depth) stack.RemoveAt(stack.Count - 1);
					go.transform.SetParentQuietly(stack[stack.Count - 1].transform);
				}
				stack.Add(go);
				for (int i = 1; i < tokens.Count; i++)
				{
					if (tokens[i] == "(inactive)") { go.m_bActiveSelf = false; continue; }
					if (tokens[i].StartsWith("=")) { go.m_Aliases.Add(tokens[i].Substring(1)); continue; }
					AddConfigured(go, tokens[i]);
				}
			}
			if ((object)root == null) root = new GameObject(name, true);
			root.name = name;
			Binder.BindHierarchy(root);
			return root;
		}

		/// <summary>Splits on spaces (or on the separator given) outside double quotes; quotes are dropped.</summary>
		static List<string> Tokens(string line, char separator = ' ')
		{
			List<string> tokens = new List<string>();
			System.Text.StringBuilder token = new System.Text.StringBuilder();
			bool quoted = false, any = false;
			foreach (char c in line)
			{
				if (c == '"') { quoted = !quoted; any = true; continue; }
				if (c == separator && !quoted)
				{
					if (any || token.Length > 0) tokens.Add(token.ToString());
					token.Clear();
					any = false;
					continue;
				}
				token.Append(c);
			}
			if (any || token.Length > 0) tokens.Add(token.ToString());
			return tokens;
		}

		static void AddConfigured(GameObject go, string token)
		{
			int open = token.IndexOf('(');
			string typeName = open < 0 ? token : token.Substring(0, open);
			Type type = Engine.FindComponentType(typeName);
			if (type == null) throw new InvalidOperationException("view names an unknown component: " + typeName);
			Component c = go.GetComponent(type) ?? Engine.AddComponentNoAwake(go, type);
			if (open < 0) return;
			foreach (string pair in Tokens(token.Substring(open + 1, token.Length - open - 2), ','))
			{
				int eq = pair.IndexOf('=');
				FieldInfo f = type.GetField(pair.Substring(0, eq), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (typeof(Object).IsAssignableFrom(f.FieldType)) go.m_FieldRefs.Add(new KeyValuePair<FieldInfo, string>(f, pair.Substring(eq + 1)));
				else f.SetValue(c, Parse(pair.Substring(eq + 1), f.FieldType));
			}
		}

		static object Parse(string text, Type type)
		{
			if (type.IsEnum) return Enum.Parse(type, text);
			if (type == typeof(string)) return text;
			return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}
	}

	/// <summary>Binds the null serialized fields of scripts made by a scene or a view: to the view
	/// Resources/&lt;Class&gt;/&lt;field&gt;.prefab (a template) if there is one, else to the descendant of
	/// that name, else to a new blank child named after the field. Arrays take children field[0], ...</summary>
	internal static class Binder
	{
		static GameObject[] s_SceneRoots = new GameObject[0];

		/// <summary>sceneRoots: the other roots loaded with this one; a scene's objects may be bound
		/// to one another's descendants, as one scene file would have them.</summary>
		internal static void BindHierarchy(GameObject root, params GameObject[] sceneRoots)
		{
			// A template view loaded while these are bound binds itself alone, then these go on.
			GameObject[] outer = s_SceneRoots;
			s_SceneRoots = sceneRoots;
			try
			{
				foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
					foreach (KeyValuePair<FieldInfo, string> r in t.gameObject.m_FieldRefs)
					{
						Component c = t.gameObject.GetComponent(r.Key.DeclaringType);
						GameObject found = (object)c != null && (Object)r.Key.GetValue(c) == null ? Descendant(t.gameObject, root, r.Value) : null;
						if ((object)found != null) r.Key.SetValue(c, As(found, r.Key.FieldType, root, new HashSet<Type>()));
					}
				foreach (MonoBehaviour mb in root.GetComponentsInChildren<MonoBehaviour>(true))
					Bind(mb, root, new HashSet<Type>());
			}
			finally { s_SceneRoots = outer; }
		}

		static bool IsScript(Type t)
		{
			string assembly = t.Assembly.GetName().Name;
			return typeof(MonoBehaviour).IsAssignableFrom(t) && assembly != "UnityEngine" && assembly != "NGUI";
		}

		static void Bind(MonoBehaviour mb, GameObject root, HashSet<Type> chain)
		{
			if (!IsScript(mb.GetType()) || !chain.Add(mb.GetType())) return;
			foreach (FieldInfo f in Cloner.SerializedFields(mb.GetType()))
			{
				Type ft = f.FieldType;
				object value = f.GetValue(mb);
				if (ft.IsArray && typeof(Object).IsAssignableFrom(ft.GetElementType()))
				{
					if (value != null && ((Array)value).Length > 0) continue;
					List<Object> items = new List<Object>();
					for (GameObject child; (object)(child = Descendant(mb.gameObject, root, f.Name + "[" + items.Count + "]")) != null; )
						items.Add(As(child, ft.GetElementType(), root, chain));
					Array array = Array.CreateInstance(ft.GetElementType(), items.Count);
					for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
					f.SetValue(mb, array);
				}
				else if (typeof(Object).IsAssignableFrom(ft) && (Object)value == null)
					f.SetValue(mb, Resolve(mb, f, root, chain));
			}
			chain.Remove(mb.GetType());
		}

		static Object Resolve(MonoBehaviour mb, FieldInfo f, GameObject root, HashSet<Type> chain)
		{
			Type ft = f.FieldType;
			Object template = Resources.LoadFile(mb.GetType().Name + "/" + f.Name);
			if ((object)template == null && f.DeclaringType != mb.GetType()) template = Resources.LoadFile(f.DeclaringType.Name + "/" + f.Name);
			if (template is GameObject) return As((GameObject)template, ft, (GameObject)template, chain);
			if ((object)template != null) return ft.IsInstanceOfType(template) ? template : null;
			GameObject found = Descendant(mb.gameObject, root, f.Name);
			if ((object)found != null) return As(found, ft, root, chain);
			if (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft))
			{
				GameObject child = new GameObject(f.Name, mb.gameObject.m_bAsset);
				child.transform.SetParentQuietly(mb.transform);
				return As(child, ft, root, chain);
			}
			try
			{
				Object blank = (Object)Activator.CreateInstance(ft, true);
				blank.name = f.Name;
				return blank;
			}
			catch (MissingMethodException) { return null; }
		}

		static Object As(GameObject go, Type type, GameObject root, HashSet<Type> chain)
		{
			if (type.IsAssignableFrom(typeof(GameObject))) return go;
			if (!typeof(Component).IsAssignableFrom(type)) return null;
			Component c = go.GetComponent(type);
			if ((object)c != null) return c;
			c = Engine.AddComponentNoAwake(go, type);
			if (c is MonoBehaviour) Bind((MonoBehaviour)c, root, chain);
			return c;
		}

		/// <summary>The first object of that name (or alias) below the script's object, else below the
		/// root, else below the scene's other roots.</summary>
		static GameObject Descendant(GameObject owner, GameObject root, string name)
		{
			List<GameObject> tops = new List<GameObject> { owner, root };
			tops.AddRange(s_SceneRoots);
			foreach (GameObject top in tops)
				foreach (Transform t in top.GetComponentsInChildren<Transform>(true))
					if ((object)t.gameObject != owner && (t.name == name || t.gameObject.m_Aliases.Contains(name))) return t.gameObject;
			return null;
		}
	}

	/// <summary>Instantiate: copies a hierarchy and the serialized fields of its components; references
	/// that point inside the original point to the copy.</summary>
	internal static class Cloner
	{
		static readonly Dictionary<Type, List<FieldInfo>> s_Fields = new Dictionary<Type, List<FieldInfo>>();

		internal static Object Clone(Object original)
		{
			if (original is GameObject)
			{
				GameObject clone = CloneHierarchy((GameObject)original, true);
				return clone;
			}
			if (original is Component)
			{
				Component c = (Component)original;
				GameObject clone = CloneHierarchy(c.gameObject, true);
				return clone.GetComponent(c.GetType());
			}
			return original.CopyAsNew();
		}

		internal static GameObject CloneHierarchy(GameObject original, bool awake)
		{
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> sources = new List<Component>();
			GameObject clone = Copy(original.transform, null, map, sources);
			clone.name = original.name + "(Clone)";
			foreach (Component src in sources)
			{
				Component dst = (Component)map[src];
				if (src is Behaviour) ((Behaviour)dst).enabled = ((Behaviour)src).enabled;
				foreach (FieldInfo f in SerializedFields(src.GetType()))
					f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
			}
			if (awake) Engine.AwakeHierarchy(clone);
			return clone;
		}

		static GameObject Copy(Transform src, Transform parent, Dictionary<object, object> map, List<Component> sources)
		{
			GameObject go = new GameObject(src.name);
			go.m_bActiveSelf = src.gameObject.m_bActiveSelf;
			go.tag = src.gameObject.tag;
			go.m_Aliases.AddRange(src.gameObject.m_Aliases);
			go.m_FieldRefs.AddRange(src.gameObject.m_FieldRefs);
			go.transform.localPosition = src.localPosition;
			go.transform.localScale = src.localScale;
			go.transform.localRotation = src.localRotation;
			if ((object)parent != null) go.transform.SetParentQuietly(parent);
			map[src.gameObject] = go;
			map[src] = go.transform;
			foreach (Component c in src.gameObject.m_Components)
			{
				if (c is Transform) continue;
				map[c] = Engine.AddComponentNoAwake(go, c.GetType());
				sources.Add(c);
			}
			foreach (Transform child in src.m_Children) Copy(child, go.transform, map, sources);
			return go;
		}

		/// <summary>What Unity's serializer keeps: public fields (and [SerializeField] ones) of types it can
		/// store, declared below the engine's own base classes.</summary>
		internal static List<FieldInfo> SerializedFields(Type type)
		{
			List<FieldInfo> list;
			if (s_Fields.TryGetValue(type, out list)) return list;
			list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (((f.IsPublic && (f.Attributes & FieldAttributes.NotSerialized) == 0) || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && Serializable(f.FieldType, true))
						list.Add(f);
			s_Fields[type] = list;
			return list;
		}

		static bool Serializable(Type t, bool allowCollection)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsValueType) return t.Namespace == "UnityEngine";
			if (t.IsArray) return allowCollection && t.GetArrayRank() == 1 && Serializable(t.GetElementType(), false);
			if (t.IsGenericType) return allowCollection && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0], false);
			return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(IEnumerable).IsAssignableFrom(t);
		}

		static object CopyValue(object value, Dictionary<object, object> map, int depth)
		{
			if (value == null) return null;
			object mapped;
			if (value is Object) return map.TryGetValue(value, out mapped) ? mapped : value;
			Type t = value.GetType();
			if (t.IsValueType || t == typeof(string)) return value;
			if (t.IsArray)
			{
				Array src = (Array)value;
				Array dst = Array.CreateInstance(t.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; i++) dst.SetValue(CopyValue(src.GetValue(i), map, depth), i);
				return dst;
			}
			if (value is IList)
			{
				IList dst = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value) dst.Add(CopyValue(item, map, depth));
				return dst;
			}
			if (depth > 7) return null;
			object copy = Activator.CreateInstance(t, true);
			foreach (FieldInfo f in SerializedFields(t)) f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1));
			return copy;
		}
	}
}
