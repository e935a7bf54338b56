/*
 * Keeps one persistent component that owns the active-user plugin object and turns its replies
 * into game start. InitActiveUser must run before StartAU or callCSActiveUserShowUserAgree, since
 * both use the object it creates. The plugin answers through UserAgreeCallback and
 * ActiveUserCallback by this GameObject's name, and a reply of 0 leads to StartGame, either
 * directly or through the CDN path.
 */
using UnityEngine;

public class ActiveUserManager : MonoBehaviour
{
	private DRATADEXActiveUserPlugin				m_ActiveUser;
	
	//Singleton------------------------
	private static ActiveUserManager		s_Instance = null;
	/// <summary>
	/// Returns the scene's existing instance, or creates a GameObject named ActiveUser that carries
	/// one when none is found.
	/// </summary>
	public static ActiveUserManager			instance
	{
		get
		{
			if ( s_Instance == null )
			{
				s_Instance = FindObjectOfType( typeof( ActiveUserManager ) ) as ActiveUserManager;
				
				if ( s_Instance == null )
				{
					GameObject	tGameObject;

					tGameObject = new GameObject ("ActiveUser");

					s_Instance = tGameObject.AddComponent( typeof( ActiveUserManager ) ) as ActiveUserManager;
				}
			}

			return s_Instance;
		}
	}
	
	void OnApplicationQuit ()
	{
		s_Instance = null;
	}

	/// <summary>
	/// Passes pause and resume on to the plugin; does nothing until InitActiveUser has run.
	/// </summary>
	void OnApplicationPause(bool isPause)
	{
		if ( isPause )
		{
			if ( m_ActiveUser != null )
				m_ActiveUser.onApplicationPaused ();
		}
		else
		{
			if ( m_ActiveUser != null )
				m_ActiveUser.onApplicationResumed ();
		}
	}

	void Awake ()
	{
		Debug.Log ( "@@@ Intro_Controller : Awake :: " );
		
		DontDestroyOnLoad(this);
	}

	void Start () 
	{
		Debug.Log ( "@@@ Intro_Controller : Start :: " );
	}

	public void InitActiveUser()
	{
		m_ActiveUser = new DRATADEXActiveUserPlugin();
		
		// The plugin calls back by object name and method name, so renaming the GameObject or
		// these private methods cuts the link.
		m_ActiveUser.setUserAgreeCallback(gameObject.name, "UserAgreeCallback");
		m_ActiveUser.setActiveUserCallback(gameObject.name, "ActiveUserCallback");
		
		// 약관 메뉴 보여질지 유무(1:보임, 0:안보임)
		if(Application.systemLanguage.ToString().Equals("Korean"))
		{
			m_ActiveUser.setEnableUserAgreeUI(0);
		}
	}
	
	public void StartAU()
	{
		m_ActiveUser.start();
	}
	
	// 유저에이전트약관 설정 - activeuser시작시 화면에 보이지 않고 게임에서 따로 버튼을 누렀을 때 약관을 띄울때 사용한다.
	public void callCSActiveUserShowUserAgree()
	{
		m_ActiveUser.showUserAgreeTerms();
	}
	
	
	//액티브유저 콜백 처리
	void ActiveUserCallback(string msg)
	{
	}
	
	
	//유저에이전트콜백 처리
	void UserAgreeCallback(string msg)
	{
		Debug.Log ( "@@@ Intro_Controller : UserAgreeCallback :: " + msg );
		
		// msg must parse as an integer; only 0 moves on to game start, and other values are
		// ignored here.
		if(System.Convert.ToInt32(msg) == 0)
		{
			// CDN 미실시
			if(SettingManager.instance.m_eAllowCDN == SettingManager.CURRENT_CDN_TYPE.NONE)
			{
				StartGame();
			}
			else
			{
				CDNManager.instance.StartCDNGame();
			}
		}
	}
	
	public void StartGame()
	{
		Debug.Log ( "Intro_Controller : Game Start!!!" );
		SysComManager.instance.ViewDelayFrame("Intro_Controller.Start()",false);
		
		LocalizeManager.instance.LoadLocalizationTextAsset();
		LocalizeManager.instance.LoadFontResource();
			
		// Localization is loaded first so text is ready when the title scene, build index 2, is
		// added on top of the current scenes.
		Application.LoadLevelAdditive(2);	//go to main title
	}
}
