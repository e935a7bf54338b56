using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The asset bundles the game reads tables and art from: those CDNManager downloaded, else the
/// bundles shipped with the game under Resources/AssetBundle.
/// </summary>
public class AssetManager : MonoBehaviour
{
	private Dictionary<string, AssetBundle> m_dicAssetBundle = new Dictionary<string, AssetBundle>();

	//-------------------------싱글톤--------------------
	private static AssetManager s_Instance = null;
	public static AssetManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(AssetManager)) as AssetManager;

				if (s_Instance == null)
				{
					GameObject obj = new GameObject("AssetManager");
					s_Instance = obj.AddComponent(typeof(AssetManager)) as AssetManager;
				}
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		s_Instance = null;
	}

	void Awake()
	{
		DontDestroyOnLoad(this);
	}

	public void SetAssetBundle(string strBundleName, AssetBundle assetBundle)
	{
		m_dicAssetBundle[strBundleName] = assetBundle;
	}

	public AssetBundle GetAssetBundle(string strBundleName)
	{
		if (m_dicAssetBundle.ContainsKey(strBundleName) == false)
		{
			m_dicAssetBundle.Add(strBundleName, AssetBundle.CreateFromFile("AssetBundle/" + strBundleName));
		}

		return m_dicAssetBundle[strBundleName];
	}
}
