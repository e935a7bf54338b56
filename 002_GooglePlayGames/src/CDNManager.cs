using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Downloads the asset bundles from the CDN, then starts the game. The CDN at
/// SettingManager.m_strCDNURL serves "bundles.txt", the bundle names one a line, and each bundle
/// as "&lt;name&gt;.zip".
/// </summary>
public class CDNManager : MonoBehaviour
{
	public const string BUNDLE_LIST_FILE = "bundles.txt";

	private List<string> m_listBundleName = new List<string>();
	// The next bundle to download; a retry goes on from here.
	private int m_iDownIndex = 0;

	//-------------------------싱글톤--------------------
	private static CDNManager s_Instance = null;
	public static CDNManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(CDNManager)) as CDNManager;

				if (s_Instance == null)
				{
					GameObject obj = new GameObject("CDNManager");
					s_Instance = obj.AddComponent(typeof(CDNManager)) as CDNManager;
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

	/// <summary>
	/// Reads the bundle list and downloads every bundle. A failed list ends in CLIENT_CDN_DOWN_ERROR,
	/// a failed bundle in CLIENT_CDN_ASSETDOWN_ERROR; confirming them calls this again or
	/// RetryDownAssetStartGame.
	/// </summary>
	public void StartCDNGame()
	{
		StopAllCoroutines();
		StartCoroutine(DownBundleListSchedule());
	}

	public void RetryDownAssetStartGame()
	{
		StopAllCoroutines();
		StartCoroutine(DownAssetStartGameSchedule());
	}

	IEnumerator DownBundleListSchedule()
	{
		SysComManager.instance.ViewDelayFrame("CDNManager.StartCDNGame", false);

		WWW www = new WWW(SettingManager.instance.m_strCDNURL + BUNDLE_LIST_FILE);
		yield return www;

		if (www.error != null)
		{
			SysComManager.instance.HideDelayFrame("CDNManager.StartCDNGame", false);
			SysComManager.instance.ViewErrorCheck((int)SysComManager.SYSTEM_ERROR.CLIENT_CDN_DOWN_ERROR);
			yield break;
		}

		m_listBundleName.Clear();
		foreach (string strLine in www.text.Split('\n'))
		{
			if (strLine.Trim().Length > 0)
				m_listBundleName.Add(strLine.Trim());
		}
		m_iDownIndex = 0;

		yield return StartCoroutine(DownAssetStartGameSchedule());
	}

	IEnumerator DownAssetStartGameSchedule()
	{
		SysComManager.instance.ViewDelayFrame("CDNManager.DownAsset", false);

		while (m_iDownIndex < m_listBundleName.Count)
		{
			string strBundleName = m_listBundleName[m_iDownIndex];

			WWW www = new WWW(SettingManager.instance.m_strCDNURL + strBundleName + ".zip");
			yield return www;

			if (www.error != null)
			{
				SysComManager.instance.HideDelayFrame("CDNManager.DownAsset", false);
				SysComManager.instance.ViewErrorCheck((int)SysComManager.SYSTEM_ERROR.CLIENT_CDN_ASSETDOWN_ERROR);
				yield break;
			}

			AssetManager.instance.SetAssetBundle(strBundleName, AssetBundle.CreateFromMemoryImmediate(www.bytes));
			m_iDownIndex++;
		}

		ActiveUserManager.instance.StartGame();
	}
}
