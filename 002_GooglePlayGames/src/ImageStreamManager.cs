using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Face and flag images of the user and of other players. Faces are downloaded from the picture
/// URL the hub gives and kept by uid; flags and the default face come from Resources.
/// </summary>
public class ImageStreamManager : MonoBehaviour
{
	private Dictionary<long, Texture2D> m_dicFaceImage = new Dictionary<long, Texture2D>();
	private Dictionary<string, Texture2D> m_dicSocialFaceImage = new Dictionary<string, Texture2D>();

	//-------------------------싱글톤--------------------
	private static ImageStreamManager s_Instance = null;
	public static ImageStreamManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(ImageStreamManager)) as ImageStreamManager;

				if (s_Instance == null)
				{
					GameObject obj = new GameObject("ImageStreamManager");
					s_Instance = obj.AddComponent(typeof(ImageStreamManager)) as ImageStreamManager;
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
	/// Puts the texture on the object's UITexture.
	/// </summary>
	public void ChangeTexture(GameObject objImage, Texture texImage)
	{
		Material material = new Material(Shader.Find("Unlit/Transparent Colored"));
		material.SetTexture("_MainTex", texImage);
		objImage.GetComponent<UITexture>().material = material;
	}

	public Texture2D GetDefaultFaceTexture()
	{
		return Resources.Load("ImageStream/face_default", typeof(Texture2D)) as Texture2D;
	}

	Texture2D GetFlagTexture(string szCountry)
	{
		return Resources.Load("ImageStream/flag_" + szCountry.ToLower(), typeof(Texture2D)) as Texture2D;
	}

	public void AddFaceImage(long lHubUid, Texture2D texFace)
	{
		m_dicFaceImage[lHubUid] = texFace;
	}

	public void SetFlagImage(GameObject objFlag, string szCountry)
	{
		ChangeTexture(objFlag, GetFlagTexture(szCountry));
	}

	/// <summary>
	/// A player's face by hub uid: the kept one, else a hub user's picture asked of the hub, else
	/// the default face.
	/// </summary>
	public void SetFriendImage(GameObject objFace, long lHubUid, int iInflowType)
	{
		if (m_dicFaceImage.ContainsKey(lHubUid))
		{
			ChangeTexture(objFace, m_dicFaceImage[lHubUid]);
		}
		else if (iInflowType == (int)NetProcManager.INFLOW_TYPE.INFLOW_TYPE_GALRAREX_HUB
			&& SettingManager.instance.m_eDRATADEXHub == SettingManager.SWITCH.ON)
		{
			DRATADEXHub2Manager.instance.GetUserPicInfo(lHubUid, objFace);
		}
		else
		{
			ChangeTexture(objFace, GetDefaultFaceTexture());
		}
	}

	public IEnumerator SetMyFlagImageSchedule(string szCountry)
	{
		UserManager.instance.SetFlagIamage(GetFlagTexture(szCountry));
		yield break;
	}

	public IEnumerator SetMyFaceImageSchedule(string strHubUid, string strPictureURL)
	{
		long lHubUid = System.Convert.ToInt64(strHubUid);
		Texture2D texFace = GetDefaultFaceTexture();

		if (string.IsNullOrEmpty(strPictureURL) == false)
		{
			WWW www = new WWW(strPictureURL);
			yield return www;

			if (www.error == null)
			{
				texFace = www.texture;
				AddFaceImage(lHubUid, texFace);
			}
		}

		UserManager.instance.SetAvataImage(texFace);
	}

	/// <summary>
	/// A hub friend's face from its picture URL, kept by uid.
	/// </summary>
	public IEnumerator SetFriendImageSocialSchedule(GameObject objFace, long lHubUid, string strPictureURL)
	{
		return SetFaceImageSchedule(objFace, m_dicFaceImage, lHubUid, strPictureURL);
	}

	/// <summary>
	/// A social network friend's face from its picture URL, kept by the network's uid.
	/// </summary>
	public IEnumerator SetFBFriendImageSocialSchedule(GameObject objFace, string strSocialUid, string strPictureURL)
	{
		return SetFaceImageSchedule(objFace, m_dicSocialFaceImage, strSocialUid, strPictureURL);
	}

	/// <summary>
	/// The kept face of that key, else the picture downloaded and kept, else the default face.
	/// </summary>
	IEnumerator SetFaceImageSchedule<T>(GameObject objFace, Dictionary<T, Texture2D> dicFaceImage, T key, string strPictureURL)
	{
		if (dicFaceImage.ContainsKey(key))
		{
			ChangeTexture(objFace, dicFaceImage[key]);
			yield break;
		}

		if (string.IsNullOrEmpty(strPictureURL))
		{
			ChangeTexture(objFace, GetDefaultFaceTexture());
			yield break;
		}

		// The hub may send the URL with escaped slashes.
		WWW www = new WWW(strPictureURL.Replace("\\", string.Empty));
		yield return www;

		if (www.error != null)
		{
			ChangeTexture(objFace, GetDefaultFaceTexture());
			yield break;
		}

		Texture2D texFace = www.texture;
		dicFaceImage[key] = texFace;
		ChangeTexture(objFace, texFace);
	}
}
