// Stand-in for the Unity 4 engine (UnityEngine.dll): Resources and the asset classes. Resources.Load
// reads 002_GooglePlayGames/Resources (copied beside the program): .csv/.txt/.bytes give a
// TextAsset, a .prefab (a view, see ViewLoader) gives a GameObject. Art that has no file is a blank
// placeholder named after the path; a missing TextAsset is null, as in Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
		static readonly string[] s_TextExtensions = { ".csv", ".txt", ".bytes" };

		/// <summary>Host side: the folder Resources.Load reads.</summary>
		public static string Root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

		internal static void ClearCache() { s_Cache.Clear(); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset = LoadFile(path);
			if ((object)asset != null) return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
			return Placeholder(path, systemTypeInstance);
		}

		/// <summary>Every asset of the type in the folder and below it, in name order.</summary>
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			List<Object> list = new List<Object>();
			string dir = Path.Combine(Root, path);
			if (!Directory.Exists(dir)) return list.ToArray();
			List<string> files = new List<string>(Directory.GetFiles(dir, "*", SearchOption.AllDirectories));
			files.Sort(StringComparer.Ordinal);
			foreach (string file in files)
			{
				string rel = Path.GetRelativePath(Root, file);
				Object asset = LoadFile(Path.ChangeExtension(rel, null).Replace('\\', '/'));
				if ((object)asset != null && systemTypeInstance.IsInstanceOfType(asset)) list.Add(asset);
			}
			return list.ToArray();
		}

		/// <summary>The view or text at that path, or null when there is no such file.</summary>
		internal static Object LoadFile(string path)
		{
			Object asset;
			if (s_Cache.TryGetValue(path, out asset)) return asset;
			string file = Path.Combine(Root, path);
			if (File.Exists(file + ".prefab"))
				asset = StandIn.ViewLoader.Load(File.ReadAllLines(file + ".prefab"), Path.GetFileName(path));
			else
				foreach (string ext in s_TextExtensions)
					if (File.Exists(file + ext)) { asset = new TextAsset(Path.GetFileName(path), File.ReadAllBytes(file + ext)); break; }
			if ((object)asset != null) s_Cache[path] = asset;
			return asset;
		}

		internal static Object Placeholder(string path, Type type)
		{
			if (type == typeof(Object)) type = typeof(GameObject);
			string key = path + "|" + type.Name;
			Object asset;
			if (s_Cache.TryGetValue(key, out asset)) return asset;
			string name = Path.GetFileName(path);
			if (type == typeof(GameObject)) asset = new GameObject(name, true);
			else if (type == typeof(Texture2D) || type == typeof(Texture)) asset = new Texture2D(1, 1);
			else if (type == typeof(AudioClip)) asset = new AudioClip();
			else if (type == typeof(Material)) asset = new Material((Shader)null);
			else return null;
			asset.name = name;
			s_Cache[key] = asset;
			return asset;
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;

		internal TextAsset(string name, byte[] bytes)
		{
			this.name = name;
			m_Bytes = bytes;
		}

		public byte[] bytes { get { return m_Bytes; } }

		public string text
		{
			get
			{
				string s = Encoding.UTF8.GetString(m_Bytes);
				return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
			}
		}
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	/// <summary>Holds its size and the bytes it was made from; nothing is drawn.</summary>
	public class Texture2D : Texture
	{
		public byte[] m_Data;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { Shader s = new Shader(); s.name = name; return s; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();

		public Shader shader;

		public Material(Shader shader) { this.shader = shader; }

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public void SetTexture(string propertyName, Texture texture) { m_Textures[propertyName] = texture; }

		public Texture GetTexture(string propertyName)
		{
			Texture t;
			return m_Textures.TryGetValue(propertyName, out t) ? t : null;
		}
	}

	public class AudioClip : Object { }
}
