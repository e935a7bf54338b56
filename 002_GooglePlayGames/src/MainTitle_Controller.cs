using UnityEngine;
using System.Collections;

/// <summary>
/// The title. With the HUB2 switch on it signs in to the hub and then to the game server (hub2
/// login or hub2 guest login); otherwise the test login runs later in GameLoopManager. Once signed
/// in, a touch starts the game: the game tables load and GameLoopManager starts its login / sync
/// loop and loads the loading scene.
/// </summary>
public class MainTitle_Controller : MonoBehaviour
{
	#region Singleton:MainTitle_Controller
	private static MainTitle_Controller s_Instance = null;
	public static MainTitle_Controller instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(MainTitle_Controller)) as MainTitle_Controller;
				if(s_Instance == null)
				{
					GameObject obj = new GameObject("MainTitle_Controller");
					s_Instance = obj.AddComponent(typeof(MainTitle_Controller)) as MainTitle_Controller;
				}
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	#endregion

	public GameObject	m_objTouchStart;
	public GameObject	m_objLoginSelect;

	private bool	m_bLoginReady;
	private bool	m_bGameStart;
	private bool	m_bExitPopup;

	void Start()
	{
		SysComManager.instance.HideDelayFrame("MainTitle_Controller.Start()", false);
		GameLoopManager.instance.SetGameState(GameLoopManager.INIT_STEP.GAME_START_WAIT);

		StartLogin();
	}

	private void StartLogin()
	{
		m_bLoginReady = false;
		m_objTouchStart.SetActive(false);
		m_objLoginSelect.SetActive(false);

		if(SettingManager.instance.m_eDRATADEXHub == SettingManager.SWITCH.ON)
		{
			SysComManager.instance.ViewDelayFrame("MainTitle_Controller.StartLogin()", false);
			DRATADEXHub2Manager.instance.InitDRATADEXHubModule();
			DRATADEXHub2Manager.instance.CheckRegistDevice();
		}
		else
		{
			SetLoginReady();
		}
	}

	private void SetLoginReady()
	{
		m_bLoginReady = true;
		m_objTouchStart.SetActive(true);
		AndroidBackBtnManager.instance.SetBtnIdxInit();
	}

	/// <summary>
	/// The hub has signed the user in (a hub account or a guest): the game server login follows.
	/// </summary>
	public void Login_Success(string strUserId)
	{
		StartCoroutine("ServerLoginSchedule");
	}

	IEnumerator ServerLoginSchedule()
	{
		if(DRATADEXHub2Manager.instance.IsGuest())
		{
			Hub2GuestLoginPacket.instance.Hub2GuestLoginPacketSendMessage();
			while(Hub2GuestLoginPacket.instance.GetReceiveSuccessFlag() == false)
				yield return null;
		}
		else
		{
			Hub2LoginPacket.instance.Hub2LoginPacketSendMessage(false);
			while(Hub2LoginPacket.instance.GetReceiveSuccessFlag() == false)
				yield return null;
		}

		SysComManager.instance.HideDelayFrame("MainTitle_Controller.ServerLoginSchedule()", false);
		SetLoginReady();
	}

	/// <summary>
	/// The hub sign-in failed or the user signed out: the login choice shows, and a touch signs in
	/// again.
	/// </summary>
	public void LoginSelect()
	{
		StopCoroutine("ServerLoginSchedule");
		SysComManager.instance.HideDelayFrame("MainTitle_Controller.LoginSelect()", false);

		m_bLoginReady = false;
		m_objTouchStart.SetActive(false);
		m_objLoginSelect.SetActive(true);
		AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.LOGINSELECT);
	}

	public void GameExitPopup()
	{
		m_bExitPopup = true;
		AndroidBackBtnManager.instance.SetTitleExit(true);
		SysComManager.instance.ViewAlertFrame(0, SysComManager.ALERTPOPUP_TYPE.ALERTTWOBUTTON, SysComManager.ALERTERROR_TYPE.GAMEEXIT);
	}

	public void DestoryGameExitPopup()
	{
		m_bExitPopup = false;
		SysComManager.instance.HideAlertFrame();
	}

	/// <summary>
	/// Touch on the title: start the game when signed in, sign in again from the login choice.
	/// </summary>
	public void OnClick()
	{
		if(m_bExitPopup || m_bGameStart)	return;

		if(m_bLoginReady == false)
		{
			if(m_objLoginSelect.activeSelf)	StartLogin();
			return;
		}

		m_bGameStart = true;
		SysComManager.instance.ViewDelayFrame("MainTitle_Controller.OnClick()", false);

		if(TableManager.instance.GetGameTableLoadComplete() == false)
		{
			TableManager.instance.LoadGameTable();
		}

		GameLoopManager.instance.StartGame();
		GameLoopManager.instance.GameStart();
	}
}
