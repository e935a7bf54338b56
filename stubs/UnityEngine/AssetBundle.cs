// Stand-in for the Unity 4 engine (UnityEngine.dll): AssetBundle. A bundle here is a folder of
// assets laid out as under Resources: either a zip of such a folder (what the CDN serves, made with
// CreateFromMemoryImmediate) or, through CreateFromFile, a folder under the Resources folder (the
// bundles shipped with the game; the path is taken relative to Resources.Root). Load(name, type)
// answers as Resources.Load does for the same files: text files give a TextAsset, a .prefab a view,
// and art without a file is a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		static readonly string[] s_TextExtensions = { ".csv", ".txt", ".bytes" };

		readonly string m_szFolder;
		readonly Dictionary<string, KeyValuePair<string, byte[]>> m_Files = new Dictionary<string, KeyValuePair<string, byte[]>>();
		readonly Dictionary<string, Object> m_Loaded = new Dictionary<string, Object>();

		AssetBundle(string folder) { m_szFolder = folder; name = folder; }

		/// <summary>A bundle from the bytes of a zip whose entries are the bundle's files.</summary>
		public static AssetBundle CreateFromMemoryImmediate(byte[] binary)
		{
			AssetBundle bundle = new AssetBundle(null);
			using (ZipArchive zip = new ZipArchive(new MemoryStream(binary), ZipArchiveMode.Read))
				foreach (ZipArchiveEntry entry in zip.Entries)
				{
					if (entry.FullName.EndsWith("/")) continue;
					MemoryStream data = new MemoryStream();
					using (Stream s = entry.Open()) s.CopyTo(data);
					string path = entry.FullName.Replace('\\', '/');
					bundle.m_Files[Path.ChangeExtension(path, null)] = new KeyValuePair<string, byte[]>(Path.GetExtension(path), data.ToArray());
				}
			return bundle;
		}

		/// <summary>The bundle folder at that path under the Resources folder.</summary>
		public static AssetBundle CreateFromFile(string path)
		{
			return new AssetBundle(path.TrimEnd('/'));
		}

		public Object Load(string name) { return Load(name, typeof(Object)); }

		public Object Load(string name, Type type)
		{
			if (m_szFolder != null) return Resources.Load(m_szFolder + "/" + name, type);
			Object asset;
			if (!m_Loaded.TryGetValue(name, out asset))
			{
				KeyValuePair<string, byte[]> file;
				if (m_Files.TryGetValue(name, out file))
				{
					if (file.Key == ".prefab")
						asset = StandIn.ViewLoader.Load(Encoding.UTF8.GetString(file.Value).Split('\n'), Path.GetFileName(name));
					else if (Array.IndexOf(s_TextExtensions, file.Key) >= 0)
						asset = new TextAsset(Path.GetFileName(name), file.Value);
				}
				if ((object)asset != null) m_Loaded[name] = asset;
			}
			if ((object)asset != null) return type.IsInstanceOfType(asset) ? asset : null;
			return Resources.Placeholder("AssetBundle/" + name, type);
		}
	}
}
