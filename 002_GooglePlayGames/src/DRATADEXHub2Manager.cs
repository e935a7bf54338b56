/*
 * Runs the game's login, account-binding and friend flows against the DRATADEXHub plugin as a
 * single persistent scene object. Each multi-step flow is a coroutine that clears the shared
 * m_bHubCallbackFuncSuccess flag, fires one plugin request with this GameObject and a callback
 * method name, then yields every frame until that callback sets the flag. Callbacks parse the JSON
 * reply, store uids, session key and profile fields, and fill the friend lists that other managers
 * read through the getters. Startup begins at CheckRegistDevice, whose reply chooses bound login,
 * guest creation or guest login. Because one flag serves every flow, only one waiting schedule
 * should be in flight at a time.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;
using EvneRen;

/// <summary>
/// Singleton component; every plugin callback is routed back to the GameObject this sits on, so the
/// object survives scene loads.
/// </summary>
public class DRATADEXHub2Manager : MonoBehaviour
{
	/// <summary>
	/// Backing field for instance; cleared on quit and claimed by the first Awake.
	/// </summary>
	static private DRATADEXHub2Manager s_Instance = null;
	/// <summary>
	/// Returns the existing manager, otherwise searches the scene, otherwise creates a new
	/// GameObject and adds the component. Any caller can therefore use it before one has been
	/// placed in the scene.
	/// </summary>
	static public DRATADEXHub2Manager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (DRATADEXHub2Manager)) as DRATADEXHub2Manager;

				if (s_Instance == null)
				{
					GameObject obj = new GameObject("DRATADEXHub2Manager");
					s_Instance = obj.AddComponent(typeof(DRATADEXHub2Manager)) as DRATADEXHub2Manager;
				}
			}
			return s_Instance;
		}
	}

	/// <summary>
	/// GUEST means the device uses a guest uid (m_strGuestUid); BINDED means a real hub account is
	/// active (m_strHubUid, m_strUserId).
	/// </summary>
	public enum State
	{
		GUEST,
		BINDED,
	}

	bool m_bLoggedin = false;

	State m_eState;
	/// <summary>
	/// Starts as "0" so Convert.ToInt64 yields 0 before a hub login fills it.
	/// </summary>
	string m_strHubUid = "0";

	string m_strDid;
	/// <summary>
	/// Also defaults to "0"; after a guest create it is saved to PlayerPrefs so later launches can
	/// log in as the same guest.
	/// </summary>
	string m_strGuestUid = "0";

	/// <summary>
	/// Only set by HubLoginCallback and GuestBindCallback, so it stays null for guest sessions.
	/// </summary>
	string m_strSessionKey;

	// 접속국가 코드
	string m_strCountry = string.Empty;

	/// <summary>
	/// Filled by RequestUidCallback during ChangeRealHubAccountSchedule and passed to GuestBind;
	/// null until then, which GetCandidateUid converts to 0.
	/// </summary>
	string m_strCandidateUid;
	string m_strUserId;

	string m_strPictureURL;
	string m_strFBId;

	public enum FriendType
	{
		NONE = 0
		, C2SHUB
		, FACKBOOK
	}

	string m_strRequestUserPicURL;

	/// <summary>
	/// Handshake flag shared by every schedule: each one sets it false, sends a request and waits
	/// for a callback to set it true. Error branches that leave it false also leave the waiting
	/// schedule parked at its wait.
	/// </summary>
	bool m_bHubCallbackFuncSuccess = false;

	public class FriendDataInfo
	{
		public string strSocialUID;
		public string strGameID;
		public string strFacePic;
		public string strNation;

		public FriendType eFriendType;
	}
	/// <summary>
	/// Hub uids of in-game friends, replaced by GetHubGameFriendCallback only when the reply holds
	/// at least one entry.
	/// </summary>
	List<long> m_listFriendUID = new List<long>();
	/// <summary>
	/// Combined list of invitable or received friends; the other-friend and Facebook callbacks
	/// append to it, so callers clear it before a new query.
	/// </summary>
	List<FriendDataInfo> m_listQueryFriendInfo = new List<FriendDataInfo>();

	/// <summary>
	/// Maps a hub uid to the UI object waiting for that user's picture; the entry is removed once a
	/// downloaded or default texture has been applied.
	/// </summary>
	Dictionary<long, GameObject> m_objFaceImage = new Dictionary<long, GameObject>();

	long m_lRequestFriendUID = 0;
	long m_lAcceptFriendUID = 0;

	/// <summary>
	/// While true, ChangeRealHubAccountSchedule pauses before sending the bind packet; it is set
	/// from outside through SetOpenExistCandidateUI.
	/// </summary>
	bool m_bOpenExistCandidateUI = false;

	bool m_bBindFaceboolReward = false;

	/// <summary>
	/// Passed to BindHub2Packet to tell the server whether to keep the guest uid's data; defaults
	/// to true and is reset in Start.
	/// </summary>
	bool m_bSelectBindGuestUID = true;

	void OnApplicationQuit()
	{
		// Drops the static reference so the instance getter does not hand out a destroyed object
		// during shutdown.
		s_Instance = null;
	}

	void Awake()
	{
		// The first instance claims the singleton and persists across scenes.
		if (s_Instance == null)
		{
			s_Instance = this;
			DontDestroyOnLoad(gameObject);		
		}
		else if(s_Instance != this )
		{
			// A duplicate removes only this component, not its GameObject.
			Destroy(this);
		}
	}

	// Use this for initialization
	void Start ()
	{
		// Start runs after Awake, so flags set through the setters before the first frame are
		// reset here.
		m_bLoggedin = false;

		m_bOpenExistCandidateUI = false;

		m_bBindFaceboolReward = false;

		m_bSelectBindGuestUID = true;

		m_strCountry = string.Empty;
	}

	public void InitDRATADEXHubModule()
	{
		DRATADEXHub.plugin.Initialize();
	}

	public void ClearFaceImageObjectList()
	{
		m_objFaceImage.Clear();
	}

	public void SetBindFacebookReward(bool bFlag) { m_bBindFaceboolReward = bFlag; }

	public void SetSelectBindGuestUID(bool bFlag) { m_bSelectBindGuestUID = bFlag; }

	public void SetOpenExistCandidateUI(bool bFlag) { m_bOpenExistCandidateUI = bFlag; }

	public string GetFBId()
	{
		return m_strFBId;
	}

	/// <summary>
	/// Convert.ToInt64 returns 0 for a null string, which is the value before any candidate uid has
	/// arrived.
	/// </summary>
	public long GetCandidateUid()
	{
		long lCandidateUid = System.Convert.ToInt64(m_strCandidateUid);
		return lCandidateUid;
	}

	public string GetSessionKey()
	{
		return m_strSessionKey;
	}

	/// <summary>
	/// Chooses the uid sent with game network packets. With the hub switched on it is the guest or
	/// hub uid, depending on state. With the hub off and no pass id it is the negated test UDID,
	/// for example "123" becomes -123. With a pass id it is the configured uid at that enum's
	/// index.
	/// </summary>
	public long GetHubUIDForNetProcess()
	{
		long lHubUid = 0;

		if( SettingManager.instance.m_eDRATADEXHub == SettingManager.SWITCH.ON )
		{
			if( IsGuest() == true )
			{
				lHubUid = System.Convert.ToInt64( m_strGuestUid );
			}
			else
			{
				lHubUid = System.Convert.ToInt64( m_strHubUid );
			}
		}
		else
		{
			// 허브 Pass미사용 서비스인지 체크.
			if( SettingManager.instance.m_eDRATADEXPassID == SettingManager.C2SHUB_PASS_ID.NONE )
			{
				// 허브 Pass 미사용 서비스.

				lHubUid = -System.Convert.ToInt64( SettingManager.instance.m_strTestUDID );
			}
			else
			{
				// 허브 Pass 사용 서비스.

				lHubUid = SettingManager.instance.m_lHubUid[(int)SettingManager.instance.m_eDRATADEXPassID];
			}
		}

		return lHubUid;
	}

	/// <summary>
	/// Guests have no hub profile, so their guest uid serves as the display id; bound users get the
	/// id from user/me.
	/// </summary>
	public string GetHubUserID()
	{
		if (IsGuest() == true)
		{
			return m_strGuestUid;
		}
		else
		{
			return m_strUserId;
		}
	}

	public long GetHubUID()
	{
		long lHubUid = System.Convert.ToInt64(m_strHubUid);
		return lHubUid;
	}

	public long GetGuestUID()
	{
		long lHubUid = System.Convert.ToInt64(m_strGuestUid);
		return lHubUid;
	}

	public long GetDID()
	{
		long nDid = System.Convert.ToInt64(m_strDid);
		return nDid;
	}
	
	public bool GetHubLoggedIn()
	{
		return m_bLoggedin;
	}

	public void SaveGuestuid(string strGuestuid)
	{
		// Read back in DeviceRegisterdCallback; a missing key yields an empty string there, which
		// triggers guest creation.
		PlayerPrefs.SetString("Hub20_guestuid", strGuestuid);
	}

	public bool IsGuest()
	{
		return m_eState == State.GUEST;
	}

	public bool IsFacebookLinked()
	{
		return false;
	}

	/// <summary>
	/// Lets external code mark the account bound without going through a login reply.
	/// </summary>
	public void SetStateBinded()
	{
		m_eState = State.BINDED;
	}

	public List<long> GetListHudGameFriendUID()
	{
		// Returns the live list, not a copy, so later friend queries change what callers hold.
		return m_listFriendUID;
	}

	public List<FriendDataInfo> GetListQueryFriendInfo()
	{
		return m_listQueryFriendInfo;
	}

	/// <summary>
	/// Entry point of the login flow: shows the delay frame and asks the hub whether this device is
	/// registered. The reply arrives in DeviceRegisterdCallback.
	/// </summary>
	public void CheckRegistDevice()
	{
		SysComManager.instance.ViewDelayFrame("DRATADEXHubManager.CheckRegistDevice", false);
		DRATADEXHub.plugin.AsyncRequest("device/registered", null, gameObject, "DeviceRegisterdCallback");
	}

	/// <summary>
	/// A registered device goes straight to HubUserLogin. An unregistered one becomes a guest,
	/// either created anew when no guest uid is saved or logged in with the saved one. Codes 1400
	/// and 1401 show the denied error; any other error shows the device-register error.
	/// </summary>
	public void DeviceRegisterdCallback(string strJSON)
	{
		JSONObject jsonResult = new JSONObject(strJSON, false);
		JSONObject jsonErrorCode = jsonResult.GetField("error_code");

		if (jsonErrorCode != null && (int)jsonErrorCode.n == 0)
		{
			if (jsonResult.GetField("is_registered").b == true)
			{
				m_eState = State.BINDED;
				HubUserLogin();
			}
			else
			{
				m_eState = State.GUEST;
				m_strGuestUid = PlayerPrefs.GetString("Hub20_guestuid");

				if (m_strGuestUid == string.Empty)
				{
					StartCoroutine("CreateGuestUserSchedule");
				}
				else
				{
					StartCoroutine("GuestUserLoginSchedule");
				}
			}
		}
		else if ((int)jsonErrorCode.n == 1400 || (int)jsonErrorCode.n == 1401)
		{
			SysComManager.instance.HideDelayFrame("DeviceRegisterdCallback", false);
			SysComManager.instance.ViewErrorCheck((int)SysComManager.SYSTEM_ERROR.CLIENT_HUB_DENIED);
		}
		else
		{
			SysComManager.instance.HideDelayFrame("DeviceRegisterdCallback", false);
			SysComManager.instance.ViewErrorCheck((int)SysComManager.SYSTEM_ERROR.CLIENT_HUB_DEVICEREGISTERD_ERROR);
		}
	}

	/// <summary>
	/// Success releases HubLogoutSchedule. Failure keeps the logged-in state and stops that
	/// schedule by name, which works because HubLogOut starts it with the string overload.
	/// </summary>
	void LogoutCallback(string strJSON)
	{
		JSONObject jsonResult = new JSONObject(strJSON, false);
		JSONObject jsonErrorCode = jsonResult.GetField("error_code");

		if (jsonErrorCode != null && (int)jsonErrorCode.n == 0)
		{
			m_bLoggedin = false;
			m_bHubCallbackFuncSuccess = true;
		}
		else
		{
			m_bLoggedin = true;
			StopCoroutine("HubLogoutSchedule");
			SysComManager.instance.HideDelayFrame("Error!!! DRATADEXHub2Manager.LogoutCallback", false);
			SysComManager.instance.ViewErrorCheck((int)SysComManager.SYSTEM_ERROR.CLIENT_HUB_LOGOUTCALLBACK_ERROR);
		}
	}

	/// <summary>
	/// On error code 2001 it re-checks the profile through CheckFacebookLinkedSchedule; code 0 does
	/// nothing, and other codes show an error.
	/// </summary>
	void FacekbookBindHubWebCallback(string strJSON)
	{
		JSONObject jsonResult = new JSONObject(strJSON, false);
		JSONObject jsonErrorCode = jsonResult.GetField("error_code");

		if (jsonErrorCode != null && (int)jsonErrorCode.n == 0)
		{
		}
		else if ((int)jsonErrorCode.n == 2001)
		{
			SysComManager.instance.HideDelayFrame("DRATADEXHub2Manager.FacekbookBindHubWebCallback DIALOG_CLOSE", false);
			StartCoroutine(CheckFacebookLinkedSchedule());
		}
		else
		{
			SysComManager.instance.HideDelayFrame("Error!!! DRATADEXHub2Manager.FacekbookBindHubWebCallback", false);
			SysComManager.instance.ViewErrorCheck((int)SysComManager.SYSTEM_ERROR.CLIENT_HUB_FACEKBOOKBINDHUBWEBCALLBACK_ERROR);
		}
	}

	/// <summary>
	/// Code 2001 clears the more-games check in ModuleManager; other codes are ignored.
	/// </summary>
	void MoreGamesCallback(string strJSON)
	{
		JSONObject jsonResult = new JSONObject(strJSON, false);
		JSONObject jsonErrorCode = jsonResult.GetField("error_code");

		if (jsonErrorCode != null && (int)jsonErrorCode.n == 0)
		{
		}
		else if ((int)jsonErrorCode.n == 2001)
		{
			ModuleManager.instance.SetMoreGameCheck(false);
		}
	}

	/// <summary>
	/// Code 2001 re-reads user/me so profile fields shown by the game follow edits made in the hub
	/// page.
	/// </summary>
	void HubBasePageCallback(string strJSON)
	{
		JSONObject jsonResult = new JSONObject(strJSON, false);
		JSONObject jsonErrorCode = jsonResult.GetField("error_code");

		if (jsonErrorCode != null && (int)jsonErrorCode.n == 0)
		{
		}
		else if ((int)jsonErrorCode.n == 2001)
		{
			DRATADEXHub.plugin.AsyncRequest("user/me", string.Empty, gameObject, "GetHubUserInfoCallback");
		}
	}

	public void HubLogOut()
	{
		StartCoroutine("HubLogoutSchedule");
	}

	/// <summary>
	/// The title screen's login selection is shown only after LogoutCallback confirms success.
	/// </summary>
	IEnumerator HubLogoutSchedule()
	{
		SysComManager.instance.ViewDelayFrame("DRATADEXHub2Manager.HubLogout()", false);

		m_bHubCallbackFuncSuccess = false;
		DRATADEXHub.plugin.Logout(gameObject, "LogoutCallback");
		while (m_bHubCallbackFuncSuccess == false)
			yield return null;

		MainTitle_Controller.instance.LoginSelect();

		SysComManager.instance.HideDelayFrame("DRATADEXHub2Manager.HubLogout()", false);
	}

	/// <summary>
	/// Stores the new guest uid and device id; CreateGuestUserSchedule then persists the uid and
	/// reports the login.
	/// </summary>
	void CreateGuestCallback(string strJSON)
	{
		JSONObject jsonResult = new JSONObject(strJSON, false);
		JSONObject jsonErrorCode = jsonResult.GetField("error_code");

		if (jsonErrorCode != null && (int)jsonErrorCode.n == 0)
		{
			m_strGuestUid = jsonResult.GetField("guest_uid").str;
			m_strDid = jsonResult.GetField("did").str;
			m_bLoggedin = true;
			m_bHubCallbackFuncSuccess = true;
		}
		else if ((int)jsonErrorCode.n == 1400 || (int)jsonErrorCode.n == 1401)
		{
			SysComManager.instance.HideDelayFrame("CreateGuestCallback", false);
			SysComManager.instance.ViewErrorCheck((int)SysComManager.SYSTEM_ERROR.CLIENT_HUB_DENIED);
		}
		else
		{
			SysComManager.instance.HideDelayFrame("CreateGuestCallback ", false);
			SysComManager.instance.ViewErrorCheck((int)SysComManager.SYSTEM_ERROR.CLIENT_HUB_CREATEGUEST_ERROR);
		}
	}

	void GuestLoginCallback(string strJSON)
	{
		JSONObject jsonResult = new JSONObject(strJSON, false);
		JSONObject jsonErrorCode = jsonResult.GetField("error_code");

		if (jsonErrorCode != null && (int)jsonErrorCode.n == 0)
		{
			m_strDid = jsonResult.GetField("did").str;
			m_bLoggedin = true;
			m_bHubCallbackFuncSuccess = true;
		}
		else if ((int)jsonErrorCode.n == 1400 || (int)jsonErrorCode.n == 1401)
		{
			SysComManager.instance.HideDelayFrame("GuestLoginCallback", false);
			SysComManager.instance.ViewErrorCheck((int)SysComManager.SYSTEM_ERROR.CLIENT_HUB_DENIED);
		}
		else
		{
			SysComManager.instance.HideDelayFrame("GuestLoginCallback", false);
			SysComManager.instance.ViewErrorCheck((int)SysComManager.SYSTEM_ERROR.CLIENT_HUB_GUESTLOGIN_ERROR);
		}
	}

	/// <summary>
	/// Stores the candidate real-account uid. Code 2001 stops ChangeRealHubAccountSchedule without
	/// an error popup; other codes show the request-uid error.
	/// </summary>
	void RequestUidCallback(string strJSON)
	{
		JSONObject jsonResult = new JSONObject(strJSON, false);
		JSONObject jsonErrorCode = jsonResult.GetField("error_code");

		if (jsonErrorCode != null && (int)jsonErrorCode.n == 0)
		{
			m_strCandidateUid = jsonResult.GetField("uid").str;
			m_bHubCallbackFuncSuccess = true;
			SysComManager.instance.HideDelayFrame("DRATADEXHub2Manager.RequestUidCallback Success", false);
		}
		else if ((int)jsonErrorCode.n == 2001)
		{
			StopCoroutine("ChangeRealHubAccountSchedule");
			SysComManager.instance.HideDelayFrame("DRATADEXHub2Manager.RequestUidCallback DIALOG_CLOSE", false);
		}
		else
		{
			SysComManager.instance.HideDelayFrame("RequestUidCallback", false);
			SysComManager.instance.ViewErrorCheck((int)SysComManager.SYSTEM_ERROR.CLIENT_HUB_REQUESTUID_ERROR);
		}
	}

	/// <summary>
	/// Success switches to BINDED and stores the real uid, device id and session key that replace
	/// the guest identity. Any error stops ChangeRealHubAccountSchedule.
	/// </summary>
	void GuestBindCallback(string strJSON)
	{
		JSONObject jsonResult = new JSONObject(strJSON, false);
		JSONObject jsonErrorCode = jsonResult.GetField("error_code");

		if (jsonErrorCode != null && (int)jsonErrorCode.n == 0)
		{
			m_eState = State.BINDED;
			m_bLoggedin = true;
			m_strDid = jsonResult.GetField("did").str;
			m_strHubUid = jsonResult.GetField("uid").str;
			m_strSessionKey = jsonResult.GetField("sessionkey").str;
			m_bHubCallbackFuncSuccess = true;
		}
		else if ((int)jsonErrorCode.n == 2001)
		{
			StopCoroutine("ChangeRealHubAccountSchedule");
		}
		else
		{
			StopCoroutine("ChangeRealHubAccountSchedule");
			SysComManager.instance.HideDelayFrame("DRATADEXHub2Manager.GuestBindCallback Error", false);
		}
	}

	/// <summary>
	/// On failure it stops the login schedule and sends the player back to login selection instead
	/// of showing an error code.
	/// </summary>
	void HubLoginCallback(string strJSON)
	{
		JSONObject jsonResult = new JSONObject(strJSON, false);
		JSONObject jsonErrorCode = jsonResult.GetField("error_code");

		if (jsonErrorCode != null && (int)jsonErrorCode.n == 0)
		{
			m_eState = State.BINDED;
			m_bLoggedin = true;
			m_strHubUid = jsonResult.GetField("uid").str;
			m_strDid = jsonResult.GetField("did").str;
			m_strSessionKey = jsonResult.GetField("sessionkey").str;
			m_bHubCallbackFuncSuccess = true;
		}
		else
		{
			StopCoroutine("HubUserLoginSchedule");
			MainTitle_Controller.instance.LoginSelect();
			SysComManager.instance.HideDelayFrame("Error!!! HubLoginCallback", false);
		}
	}

	/// <summary>
	/// Loads country, user id, picture URL and Facebook id, which the flag and face image downloads
	/// and GetHubUserID rely on. It also resets the hub error counter in SysComManager.
	/// </summary>
	void GetHubUserInfoCallback(string strJSON)
	{
		JSONObject jsonResult = new JSONObject(strJSON, false);
		JSONObject jsonErrorCode = jsonResult.GetField("error_code");

		if (jsonErrorCode != null && (int)jsonErrorCode.n == 0)
		{
			m_strCountry = jsonResult.GetField("country").str;
			m_strUserId = jsonResult.GetField("id").str;
			m_strPictureURL = jsonResult.GetField("picture").str;
			m_strFBId = jsonResult.GetField("fbid").str;

			SysComManager.instance.InitHubErrorCount();

			m_bHubCallbackFuncSuccess = true;
		}
		else
		{
			SysComManager.instance.HideDelayFrame("Error!!! GetHubUserInfoCallback", false);
			SysComManager.instance.ViewErrorCheck((int)SysComManager.SYSTEM_ERROR.CLIENT_HUB_GETHUBUSERINFO_ERROR);
		}
	}

	void GetHubGameFriendCallback(string strJSON)
	{
		JSONObject jsonResult = new JSONObject(strJSON, false);
		JSONObject jsonErrorCode = jsonResult.GetField("error_code");

		if (jsonErrorCode != null && (int)jsonErrorCode.n == 0)
		{
			// An empty friend_list leaves the previous m_listFriendUID contents in place, because
			// the clear only happens inside the count check.
			JSONObject jsonFriendList = jsonResult.GetField("friend_list");

			if (jsonFriendList.list.Count > 0)
			{
				m_listFriendUID.Clear();

				for (int i = 0; i < jsonFriendList.list.Count; i++)
				{
					JSONObject jsonFriend = jsonFriendList[i];
					long lFriendUID = System.Convert.ToInt64(jsonFriend.GetField("uid").str);
					m_listFriendUID.Add(lFriendUID);
				}
			}

			m_bHubCallbackFuncSuccess = true;
		}
		else
		{
			SysComManager.instance.HideDelayFrame("Error!!! GetHubGameFriendCallback", false);
			SysComManager.instance.ViewErrorCheck((int)SysComManager.SYSTEM_ERROR.CLIENT_HUB_GETHUBGAMEFRIEND_ERROR);
		}
	}

	/// <summary>
	/// Appends hub friends tagged C2SHUB without clearing, so it adds to anything
	/// FBInvitationListCallback has just added.
	/// </summary>
	void GetHubOtherFriendCallback(string strJSON)
	{
		JSONObject jsonResult = new JSONObject(strJSON, false);
		JSONObject jsonErrorCode = jsonResult.GetField("error_code");

		if (jsonErrorCode != null && (int)jsonErrorCode.n == 0)
		{
			JSONObject jsonFriendList = jsonResult.GetField("friend_list");

			for (int i = 0; i < jsonFriendList.list.Count; i++)
			{
				FriendDataInfo stFriendInfo = new FriendDataInfo();
				JSONObject jsonFriend = jsonFriendList[i];

				stFriendInfo.strSocialUID = jsonFriend.GetField("uid").str;
				stFriendInfo.strGameID = jsonFriend.GetField("id").str;
				stFriendInfo.strFacePic = jsonFriend.GetField("picture").str;
				stFriendInfo.strNation = jsonFriend.GetField("country").str;
				stFriendInfo.eFriendType = FriendType.C2SHUB;

				m_listQueryFriendInfo.Add(stFriendInfo);
			}

			m_bHubCallbackFuncSuccess = true;
		}
		else
		{
			SysComManager.instance.HideDelayFrame("Error!!! GetHubOtherFriendCallback", false);
			SysComManager.instance.ViewErrorCheck((int)SysComManager.SYSTEM_ERROR.CLIENT_HUB_GETHUBOTHERFRIENDCALLBACK_ERROR);
		}
	}

	/// <summary>
	/// Appends Facebook users tagged FACKBOOK, using the name as the game id. The error branch also
	/// sets the flag, so the calling schedule continues after the error popup.
	/// </summary>
	void FBInvitationListCallback(string strJSON)
	{
		JSONObject jsonResult = new JSONObject(strJSON, false);
		JSONObject jsonErrorCode = jsonResult.GetField("error_code");

		if (jsonErrorCode != null && (int)jsonErrorCode.n == 0)
		{
			JSONObject jsonUserList = jsonResult.GetField("users");

			for (int i = 0; i < jsonUserList.list.Count; i++)
			{
				FriendDataInfo stFriendInfo = new FriendDataInfo();
				JSONObject jsonUser = jsonUserList[i];

				stFriendInfo.strSocialUID = jsonUser.GetField("uid").str;
				stFriendInfo.strGameID = jsonUser.GetField("name").str;
				stFriendInfo.strFacePic = jsonUser.GetField("picture").str;
				stFriendInfo.strNation = jsonUser.GetField("country").str;
				stFriendInfo.eFriendType = FriendType.FACKBOOK;

				m_listQueryFriendInfo.Add(stFriendInfo);
			}

			m_bHubCallbackFuncSuccess = true;
		}
		else
		{
			m_bHubCallbackFuncSuccess = true;
			SysComManager.instance.HideDelayFrame("Error!!! FBInvitationListCallback", false);
			SysComManager.instance.ViewErrorCheck((int)SysComManager.SYSTEM_ERROR.CLIENT_HUB_FBINVITATIONLISTCALLBACK_ERROR);
		}
	}

	void SendHubInviteMsgCallback(string strJSON)
	{
		JSONObject jsonResult = new JSONObject(strJSON, false);
		JSONObject jsonErrorCode = jsonResult.GetField("error_code");

		if (jsonErrorCode != null && (int)jsonErrorCode.n == 0)
		{
			m_bHubCallbackFuncSuccess = true;
		}
		else
		{
			SysComManager.instance.HideDelayFrame("Error!!! SendHubInviteMsgCallback", false);
			SysComManager.instance.ViewErrorCheck((int)SysComManager.SYSTEM_ERROR.CLIENT_HUB_HUBAPPINVITATIONCALLBACK_ERROR);
		}
	}

	/// <summary>
	/// Any error, or a reply with no receivers, stops both invite schedules by name and hides the
	/// delay frame. The flag is set only when at least one receiver came back.
	/// </summary>
	void FBAppInvitationCallback(string strJSON)
	{
		JSONObject jsonResult = new JSONObject(strJSON, false);
		JSONObject jsonErrorCode = jsonResult.GetField("error_code");

		if (jsonErrorCode != null && (int)jsonErrorCode.n == 0)
		{
			JSONObject jsonReceivers = jsonResult.GetField("receivers");

			if (jsonReceivers.list.Count > 0)
			{
				m_bHubCallbackFuncSuccess = true;
			}
			else
			{
				m_bHubCallbackFuncSuccess = false;
				StopCoroutine("SendInviteGameMsgFacebookUserSchedule");
				StopCoroutine("SendInviteGameMsgAllUserSchedule");
				SysComManager.instance.HideDelayFrame("DRATADEXHub2Manager.FBAppInvitationCallback()", false);
			}
		}
		else
		{
			m_bHubCallbackFuncSuccess = false;
			StopCoroutine("SendInviteGameMsgFacebookUserSchedule");
			StopCoroutine("SendInviteGameMsgAllUserSchedule");
			SysComManager.instance.HideDelayFrame("Error!!! DRATADEXHub2Manager.FBAppInvitationCallback", false);
		}
	}

	void RequestHubFriendCallback(string strJSON)
	{
		JSONObject jsonResult = new JSONObject(strJSON, false);
		JSONObject jsonErrorCode = jsonResult.GetField("error_code");

		if (jsonErrorCode != null && (int)jsonErrorCode.n == 0)
		{
			m_bHubCallbackFuncSuccess = true;
		}
		else
		{
			SysComManager.instance.HideDelayFrame("Error!!! RequestHubFriendCallback", false);
			SysComManager.instance.ViewErrorCheck((int)SysComManager.SYSTEM_ERROR.CLIENT_HUB_REQUESTHUBFRIENDCALLBACK_ERROR);
		}
	}

	void AcceptHubFriendCallback(string strJSON)
	{
		JSONObject jsonResult = new JSONObject(strJSON, false);
		JSONObject jsonErrorCode = jsonResult.GetField("error_code");

		if (jsonErrorCode != null && (int)jsonErrorCode.n == 0)
		{
			m_bHubCallbackFuncSuccess = true;
		}
		else
		{
			SysComManager.instance.HideDelayFrame("Error!!! AcceptHubFriendCallback", false);
			SysComManager.instance.ViewErrorCheck((int)SysComManager.SYSTEM_ERROR.CLIENT_HUB_ACCEPTHUBFRIENDCALLBACK_ERROR);
		}
	}

	/// <summary>
	/// Replaces m_listQueryFriendInfo only when receive_list is non-empty; entries keep the default
	/// FriendType.NONE. No branch handles errors, so a failed reply leaves the flag unset.
	/// </summary>
	void GetReceiveFriendListCallback(string strJSON)
	{
		JSONObject jsonResult = new JSONObject(strJSON, false);
		JSONObject jsonErrorCode = jsonResult.GetField("error_code");

		if (jsonErrorCode != null && (int)jsonErrorCode.n == 0)
		{
			JSONObject jsonReceiveList = jsonResult.GetField("receive_list");

			if (jsonReceiveList.list.Count > 0)
			{
				m_listQueryFriendInfo.Clear();

				for (int i = 0; i < jsonReceiveList.list.Count; i++)
				{
					FriendDataInfo stFriendInfo = new FriendDataInfo();
					JSONObject jsonFriend = jsonReceiveList[i];

					stFriendInfo.strSocialUID = jsonFriend.GetField("uid").str;
					stFriendInfo.strGameID = jsonFriend.GetField("id").str;
					stFriendInfo.strFacePic = jsonFriend.GetField("picture").str;
					stFriendInfo.strNation = jsonFriend.GetField("country").str;

					m_listQueryFriendInfo.Add(stFriendInfo);
				}
			}

			m_bHubCallbackFuncSuccess = true;
		}
	}

	public string GetRequestUserPicURL()
	{
		return m_strRequestUserPicURL;
	}

	/// <summary>
	/// The guest uid is saved only after CreateGuestCallback succeeds, so a failed create never
	/// overwrites the stored uid.
	/// </summary>
	IEnumerator CreateGuestUserSchedule()
	{
		SysComManager.instance.ViewDelayFrame("DRATADEXHub2Manager.CreateGuestUser()", false);

		m_bHubCallbackFuncSuccess = false;
		DRATADEXHub.plugin.AsyncRequest("guest/create", string.Empty, gameObject, "CreateGuestCallback");
		while (m_bHubCallbackFuncSuccess == false)
			yield return null;

		SaveGuestuid(m_strGuestUid);

		MainTitle_Controller.instance.Login_Success(m_strGuestUid);

		SysComManager.instance.HideDelayFrame("DRATADEXHub2Manager.CreateGuestUser()", false);
	}

	IEnumerator GuestUserLoginSchedule()
	{
		SysComManager.instance.ViewDelayFrame("DRATADEXHub2Manager.GuestUserLogin()", false);

		m_bHubCallbackFuncSuccess = false;
		// The uid is inserted unquoted as a JSON number, for example "12345" gives
		// {"guest_uid":12345}.
		DRATADEXHub.plugin.AsyncRequest("guest/auth", "{\"guest_uid\":" + m_strGuestUid + "}", gameObject, "GuestLoginCallback");
		while (m_bHubCallbackFuncSuccess == false)
			yield return null;

		MainTitle_Controller.instance.Login_Success(m_strGuestUid);

		SysComManager.instance.HideDelayFrame("DRATADEXHub2Manager.GuestUserLogin()", false);
	}

	public void HubUserLogin()
	{
		StartCoroutine("HubUserLoginSchedule");
	}

	/// <summary>
	/// Bound-user login in strict order: authenticate, then user/me (needed for m_strUserId), then
	/// report success, then fetch game friends, then download the flag and face images. Each step
	/// waits on the shared flag before the next starts.
	/// </summary>
	IEnumerator HubUserLoginSchedule()
	{
		SysComManager.instance.ViewDelayFrame("DRATADEXHub2Manager.HubUserLogin()", false);

		m_bHubCallbackFuncSuccess = false;
		DRATADEXHub.plugin.Auth(gameObject, "HubLoginCallback");
		while (m_bHubCallbackFuncSuccess == false)
			yield return null;

		m_bHubCallbackFuncSuccess = false;
		DRATADEXHub.plugin.AsyncRequest("user/me", string.Empty, gameObject, "GetHubUserInfoCallback");
		while (m_bHubCallbackFuncSuccess == false)
			yield return null;

		MainTitle_Controller.instance.Login_Success(m_strUserId);

		m_bHubCallbackFuncSuccess = false;
		DRATADEXHub.plugin.AsyncRequest("friends/game", string.Empty, gameObject, "GetHubGameFriendCallback");
		while (m_bHubCallbackFuncSuccess == false)
			yield return null;

		yield return StartCoroutine(ImageStreamManager.instance.SetMyFlagImageSchedule(m_strCountry));
		yield return StartCoroutine(ImageStreamManager.instance.SetMyFaceImageSchedule(m_strHubUid, m_strPictureURL));

		SysComManager.instance.HideDelayFrame("DRATADEXHub2Manager.HubUserLogin()", false);
	}

	/// <summary>
	/// Started by name so RequestUidCallback, GuestBindCallback and
	/// CancelChangeRealHubAccountSchedule can stop it.
	/// </summary>
	public void ChangeRealHubAccount()
	{
		StartCoroutine("ChangeRealHubAccountSchedule");
	}

	public void CancelChangeRealHubAccountSchedule()
	{
		StopCoroutine("ChangeRealHubAccountSchedule");
	}

	/// <summary>
	/// Guest-to-real upgrade. It gets a candidate uid, lets the server check it, waits while the
	/// existing-account UI is open, and sends the bind choice. It then binds the guest to the
	/// candidate and reloads profile, friends and images. Finally it shows the success popup and
	/// waits for Hub2LoginPacket.
	/// </summary>
	IEnumerator ChangeRealHubAccountSchedule()
	{
		SysComManager.instance.ViewDelayFrame("DRATADEXHub2Manager.ChangRealHubAccount() : 1", false);

		m_bHubCallbackFuncSuccess = false;
		DRATADEXHub.plugin.GuestAcquireUid(gameObject, "RequestUidCallback");
		while (m_bHubCallbackFuncSuccess == false)
			yield return null;

		CheckBindHub2Packet.instance.CheckBindHub2PacketSendMessage();
		while (CheckBindHub2Packet.instance.GetReceiveSuccessFlag() == false)
			yield return null;

		// The existing-candidate UI sets this flag and clears it once the player has chosen, which
		// also fixes m_bSelectBindGuestUID before the bind packet is built.
		while (m_bOpenExistCandidateUI == true)
			yield return null;

		BindHub2Packet.instance.BindHub2PacketSendMessage(m_bSelectBindGuestUID);
		while (BindHub2Packet.instance.GetReceiveSuccessFlag() == false)
			yield return null;

		SysComManager.instance.ViewDelayFrame("DRATADEXHub2Manager.ChangRealHubAccount() : 2", false);

		m_bHubCallbackFuncSuccess = false;
		DRATADEXHub.plugin.GuestBind(m_strGuestUid, m_strCandidateUid, gameObject, "GuestBindCallback");
		while (m_bHubCallbackFuncSuccess == false)
			yield return null;

		m_bHubCallbackFuncSuccess = false;
		DRATADEXHub.plugin.AsyncRequest("user/me", string.Empty, gameObject, "GetHubUserInfoCallback");
		while (m_bHubCallbackFuncSuccess == false)
			yield return null;

		m_bHubCallbackFuncSuccess = false;
		DRATADEXHub.plugin.AsyncRequest("friends/game", string.Empty, gameObject, "GetHubGameFriendCallback");
		while (m_bHubCallbackFuncSuccess == false)
			yield return null;

		yield return StartCoroutine(ImageStreamManager.instance.SetMyFlagImageSchedule(m_strCountry));
		yield return StartCoroutine(ImageStreamManager.instance.SetMyFaceImageSchedule(m_strHubUid, m_strPictureURL));

		SysComManager.instance.HideDelayFrame("DRATADEXHub2Manager.ChangRealHubAccount()", false);

		Ui_Link.instance.Destroy_Popup_Card();
		Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.HUB_LOGIN_SUCCESS, 0);

		while (Hub2LoginPacket.instance.GetReceiveSuccessFlag() == false)
			yield return null;
	}

	/// <summary>
	/// Builds the invite screen: refresh the profile, set the Facebook reward UI, clear the query
	/// list, gather Facebook invitees when linked and then other hub friends, and finally rebuild
	/// the scroll cards.
	/// </summary>
	public IEnumerator GetAllOtherFriendListSchedule()
	{
		SysComManager.instance.ViewDelayFrame("DRATADEXHub2Manager.GetAllOtherFriendListSchedule()", false);

		m_bHubCallbackFuncSuccess = false;
		DRATADEXHub.plugin.AsyncRequest("user/me", string.Empty, gameObject, "GetHubUserInfoCallback");
		while (m_bHubCallbackFuncSuccess == false)
			yield return null;

		FriendManager.instance.SetFaceBookRewardUI(m_bBindFaceboolReward);

		m_listQueryFriendInfo.Clear();

		if (IsFacebookLinked() == true)
		{
			m_bHubCallbackFuncSuccess = false;
			DRATADEXHub.plugin.SocialRequest("facebook", "social/request_invitation_list", null, gameObject, "FBInvitationListCallback");
			while (m_bHubCallbackFuncSuccess == false)
				yield return null;
		}

		m_bHubCallbackFuncSuccess = false;
		DRATADEXHub.plugin.AsyncRequest("friends/other", string.Empty, gameObject, "GetHubOtherFriendCallback");
		while (m_bHubCallbackFuncSuccess == false)
			yield return null;

		Total_Scroll_Manager.instance.Destroy_Card();
		Total_Scroll_Manager.instance.Create_Friend_Invite_Scroll_Frame();

		SysComManager.instance.HideDelayFrame("DRATADEXHub2Manager.GetAllOtherFriendListSchedule()", false);
	}

	/// <summary>
	/// Joins invite uids with ", ", for example 11, 22, 33 gives "11, 22, 33". An empty list
	/// returns null.
	/// </summary>
	string MakeInviteUidList(List<InvFriendPacket.InviteInfo> listInviteInfo)
	{
		string strFriendUidList = null;

		for (int i = 0; i < listInviteInfo.Count; i++)
		{
			if (i < listInviteInfo.Count - 1)
			{
				strFriendUidList = strFriendUidList + listInviteInfo[i].szInviteFriendUid + ", ";
			}
			else
			{
				strFriendUidList += listInviteInfo[i].szInviteFriendUid;
			}
		}

		return strFriendUidList;
	}

	/// <summary>
	/// The post table's description is used as a format string with the hub user id as {0}; without
	/// a table a fixed English text is used.
	/// </summary>
	string MakeInviteBodyMessage()
	{
		SocialPostTable tempSocialPostTable = SocialPostManager.instance.GetHubAndFacebookSocialPostTable();

		if (tempSocialPostTable != null)
		{
			return SocialPostMessage(tempSocialPostTable.szDescription, GetHubUserID());
		}

		return "Become the magician you've always dreamed of in Wizcraft!";
	}

	IEnumerator SendInviteGameMsgHubUserSchedule(List<InvFriendPacket.InviteInfo> listInviteInfo)
	{
		string strFriendUidList = MakeInviteUidList(listInviteInfo);
		string BodyMessage = MakeInviteBodyMessage();

		// The uid field holds the comma-joined list as one string; push and invite are sent as
		// true.
		string strSendMessage = "{ \"uid\":\"" + strFriendUidList + "\",\"text\":\"" + BodyMessage + "\", \"push\":true, \"invite\":true }";

		m_bHubCallbackFuncSuccess = false;
		DRATADEXHub.plugin.AsyncRequest("message/write", strSendMessage, gameObject, "SendHubInviteMsgCallback");
		while (m_bHubCallbackFuncSuccess == false)
			yield return null;
	}

	IEnumerator SendInviteGameMsgFacebookUserSchedule(List<InvFriendPacket.InviteInfo> listInviteInfo)
	{
		string strFriendUidList = MakeInviteUidList(listInviteInfo);
		string BodyMessage = MakeInviteBodyMessage();

		string strSendMessage = "{ \"message\": \"" + BodyMessage + "\", \"to\": \"" + strFriendUidList + "\" }";

		m_bHubCallbackFuncSuccess = false;
		DRATADEXHub.plugin.SocialRequest("facebook", "social/send_app_invitation", strSendMessage, gameObject, "FBAppInvitationCallback");
		while (m_bHubCallbackFuncSuccess == false)
			yield return null;
	}

	public void SendInviteGameMsgAllUser(List<InvFriendPacket.InviteInfo> listInviteInfo)
	{
		StartCoroutine("SendInviteGameMsgAllUserSchedule", listInviteInfo);
	}

	/// <summary>
	/// Splits the invites by type, sends the platform messages, then reports the full original list
	/// to the game server with InvFriendPacket. The Facebook send runs only when its list has
	/// entries.
	/// </summary>
	IEnumerator SendInviteGameMsgAllUserSchedule(List<InvFriendPacket.InviteInfo> listInviteInfo)
	{
		SysComManager.instance.ViewDelayFrame("DRATADEXHub2Manager.SendInviteGameMsgAllUserSchedule()", false);

		List<InvFriendPacket.InviteInfo> listHubInviteInfo = new List<InvFriendPacket.InviteInfo>();
		List<InvFriendPacket.InviteInfo> listFacebookInviteInfo = new List<InvFriendPacket.InviteInfo>();

		foreach (InvFriendPacket.InviteInfo stInviteInfo in listInviteInfo)
		{
			if (stInviteInfo.iInviteType == FriendManager.InviteType.hub)
			{
				listHubInviteInfo.Add(stInviteInfo);
			}
		}

		if (listFacebookInviteInfo.Count > 0)
		{
			yield return StartCoroutine("SendInviteGameMsgFacebookUserSchedule", listFacebookInviteInfo);
		}

		if (listHubInviteInfo.Count > 0)
		{
			yield return StartCoroutine("SendInviteGameMsgHubUserSchedule", listHubInviteInfo);
		}

		InvFriendPacket.instance.InvFriendPacketSendMessage(listInviteInfo);
		while (InvFriendPacket.instance.GetReceiveSuccessFlag() == false)
			yield return null;

		SysComManager.instance.HideDelayFrame("DRATADEXHub2Manager.SendInviteGameMsgAllUserSchedule()", false);
	}

	public string GetRequestFriendUID()
	{
		return m_lRequestFriendUID.ToString();
	}

	/// <summary>
	/// Keeps the uid so GetRequestFriendUID can report it after the request; the request body is
	/// the bare uid text.
	/// </summary>
	public void RequestHubFriend(long lRequestFriendUID)
	{
		m_lRequestFriendUID = lRequestFriendUID;
		DRATADEXHub.plugin.AsyncRequest("friends/request", lRequestFriendUID.ToString(), gameObject, "RequestHubFriendCallback");
	}

	public string GetAcceptFriendUID()
	{
		return m_lAcceptFriendUID.ToString();
	}

	/// <summary>
	/// Stores the uid for GetAcceptFriendUID and sends it as the bare request body.
	/// </summary>
	public void AcceptHubFriend(long lAcceptFriendUID)
	{
		m_lAcceptFriendUID = lAcceptFriendUID;
		DRATADEXHub.plugin.AsyncRequest("friends/request", lAcceptFriendUID.ToString(), gameObject, "AcceptHubFriendCallback");
	}

	/// <summary>
	/// Opens the hub's Facebook edit page; the result arrives in FacekbookBindHubWebCallback.
	/// </summary>
	public void FacekbookBindHubWeb()
	{
		DRATADEXHub.plugin.ShowDialog("edit/facebook", gameObject, "FacekbookBindHubWebCallback");
	}

	public void ShowBaseHubWeb()
	{
		DRATADEXHub.plugin.ShowDialog("home", gameObject, "HubBasePageCallback");
	}

	public void ShowCafeHubWeb()
	{
		DRATADEXHub.plugin.ShowDialog("cafe", gameObject, "HubBasePageCallback");
	}

	public void ShowMoreGames()
	{
		DRATADEXHub.plugin.ShowDialog("game", gameObject, "MoreGamesCallback");
	}

	/// <summary>
	/// After the Facebook page closes, it refreshes the profile. If the account is now linked, it
	/// reports the bind to the server, rebuilds the invite list from Facebook and hub friends,
	/// turns on the reward UI and rebuilds the cards.
	/// </summary>
	IEnumerator CheckFacebookLinkedSchedule()
	{
		SysComManager.instance.ViewDelayFrame("DRATADEXHub2Manager.CheckFacebookLinkedSchedule()", false);

		m_bHubCallbackFuncSuccess = false;
		DRATADEXHub.plugin.AsyncRequest("user/me", string.Empty, gameObject, "GetHubUserInfoCallback");
		while (m_bHubCallbackFuncSuccess == false)
			yield return null;

		if (IsFacebookLinked() == true)
		{
			BindFBPacket.instance.BindFBPacketSendMessage();
			while (BindFBPacket.instance.GetReceiveSuccessFlag() == false)
				yield return null;

			m_listQueryFriendInfo.Clear();

			m_bHubCallbackFuncSuccess = false;
			DRATADEXHub.plugin.SocialRequest("facebook", "social/request_invitation_list", null, gameObject, "FBInvitationListCallback");
			while (m_bHubCallbackFuncSuccess == false)
				yield return null;

			m_bHubCallbackFuncSuccess = false;
			DRATADEXHub.plugin.AsyncRequest("friends/other", string.Empty, gameObject, "GetHubOtherFriendCallback");
			while (m_bHubCallbackFuncSuccess == false)
				yield return null;

			FriendManager.instance.SetFaceBookRewardUI(true);

			Total_Scroll_Manager.instance.Destroy_Card();
			Total_Scroll_Manager.instance.Create_Friend_Invite_Scroll_Frame();
		}

		SysComManager.instance.HideDelayFrame("DRATADEXHub2Manager.CheckFacebookLinkedSchedule()", false);
	}

	void GetReceiveFriendList()
	{
		DRATADEXHub.plugin.AsyncRequest("friends/receive_list", string.Empty, gameObject, "GetReceiveFriendListCallback");
	}

	/// <summary>
	/// Registers the target image only once per uid, but still sends a request on every call. The
	/// reply comes back through GetUserPicInfoCallback and is matched by uid.
	/// </summary>
	public void GetUserPicInfo(long lHubUID, GameObject objFriendImg)
	{
		if (m_objFaceImage.ContainsKey(lHubUID) == false)
		{
			m_objFaceImage.Add(lHubUID, objFriendImg);
		}

		DRATADEXHub.plugin.AsyncRequest("user/" + lHubUID.ToString(), string.Empty, gameObject, "GetUserPicInfoCallback");
	}

	/// <summary>
	/// Applies the default face texture and forgets the entry, so a later reply for the same uid
	/// finds no target.
	/// </summary>
	void SetDefaultFaceImage(long lHubUid)
	{
		if (m_objFaceImage.ContainsKey(lHubUid) == true)
		{
			ImageStreamManager.instance.ChangeTexture(m_objFaceImage[lHubUid], ImageStreamManager.instance.GetDefaultFaceTexture());
			m_objFaceImage.Remove(lHubUid);
		}
	}

	/// <summary>
	/// On a successful download it applies the texture to any waiting object and always caches it
	/// in ImageStreamManager under the uid; a failed download falls back to the default face.
	/// </summary>
	IEnumerator SetDownFaceImage(long lHubUid, string strFaceURL)
	{
		WWW www = new WWW(strFaceURL);
		yield return www;

		if (www.error == null)
		{
			if (m_objFaceImage.ContainsKey(lHubUid) == true)
			{
				ImageStreamManager.instance.ChangeTexture(m_objFaceImage[lHubUid], www.texture);
				m_objFaceImage.Remove(lHubUid);
			}

			ImageStreamManager.instance.AddFaceImage(lHubUid, www.texture);
		}
		else
		{
			SetDefaultFaceImage(lHubUid);
		}
	}

	/// <summary>
	/// An empty object reply is ignored. On success the picture URL has its backslashes removed, so
	/// "\/" becomes "/".
	/// </summary>
	void GetUserPicInfoCallback(string strJSON)
	{
		if (strJSON == "{}")
			return;

		JSONObject jsonResult = new JSONObject(strJSON, false);
		JSONObject jsonErrorCode = jsonResult.GetField("error_code");

		if (jsonErrorCode != null && (int)jsonErrorCode.n == 0)
		{
			long lHubUid = System.Convert.ToInt64(jsonResult.GetField("uid").str);

			m_strRequestUserPicURL = jsonResult.GetField("picture").str;
			m_strRequestUserPicURL = m_strRequestUserPicURL.Replace("\\", string.Empty);

			StartCoroutine(SetDownFaceImage(lHubUid, m_strRequestUserPicURL));
		}
		else
		{
			// Error replies carry the uid only in the request path, so "user", backslashes and
			// slashes are stripped, for example "user/42" gives 42.
			string strType = jsonResult.GetField("type").str;
			strType = strType.Replace("user", string.Empty);
			strType = strType.Replace("\\", string.Empty);
			strType = strType.Replace("/", string.Empty);

			long lHubUid = System.Convert.ToInt64(strType);

			SetDefaultFaceImage(lHubUid);
		}
	}

	/// <summary>
	/// Builds the Facebook share JSON. The name is the caption formatted with the user id, the link
	/// is the market link, and the picture is the FTP base URL plus the table's picture path. The
	/// delay frame opened here is closed in FBShareAppCallback.
	/// </summary>
	public void SocialShareMessage(SocialPostTable stPostTable, string bodyMessage)
	{
		SysComManager.instance.ViewDelayFrame("DRATADEXHub2Manager.FBShareAppCallback()", false);

		string strShareMessage = "{\"name\": \"" + SocialPostMessage(stPostTable.szCaption, GetHubUserID())
			+ "\",\"link\": \"" + SocialPostManager.instance.GetMarketLink()
			+ "\",\"description\": \"" + bodyMessage
			+ "\",\"picture\": \"" + CheckVerPacket.instance.GetFTPURL() + stPostTable.uLinkPicture + "\"}";

		DRATADEXHub.plugin.SocialRequest("facebook", "social/share_app_activity", strShareMessage, gameObject, "FBShareAppCallback");
	}

	/// <summary>
	/// Plain string.Format, for example body "Join {0}" with "abc" gives "Join abc".
	/// </summary>
	public string SocialPostMessage(string body, params object[] Msg)
	{
		return string.Format(body, Msg);
	}

	/// <summary>
	/// Only closes the delay frame opened by SocialShareMessage, whatever the reply holds.
	/// </summary>
	void FBShareAppCallback(string strJSON)
	{
		SysComManager.instance.HideDelayFrame("DRATADEXHub2Manager.FBShareAppCallback()", false);
	}
}
