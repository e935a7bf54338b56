// The start of the game as the Unity player makes it: the scene table, then scene 0. The Player and
// the tests boot the game through here.
using UnityEngine;
using UnityEngine.StandIn;

namespace Player
{
	public static class Boot
	{
		/// <summary>The game server's URL, from --server; null keeps the settings' own.</summary>
		public static string ServerUrl { get; private set; }

		/// <summary>Each scene's roots: the scripts whose own Awake/Start begin that scene's work.</summary>
		public static void RegisterScenes()
		{
			Engine.RegisterScene((int)GameLoopManager.GAME_SCENE.SPLASH, typeof(SysComManager), typeof(TableManager), typeof(IntroManager));
			Engine.RegisterScene((int)GameLoopManager.GAME_SCENE.MODULES, typeof(MainTitle_Controller));
			Engine.RegisterScene((int)GameLoopManager.GAME_SCENE.GAME_INGAME, typeof(WorldManager), typeof(BuildResourceManager), typeof(StoryMapManager));
			Engine.RegisterScene((int)GameLoopManager.GAME_SCENE.GAME_INGAME_UI, typeof(Ui_Link), typeof(Game_Ui_Controller), typeof(Popup_UI_Controller), typeof(Total_Scroll_Manager));
			Engine.RegisterScene((int)GameLoopManager.GAME_SCENE.BATTLE, typeof(BattlePlayerManager), typeof(WinLose_Controller), typeof(BattleFieldNumberManager));
			Engine.RegisterScene((int)GameLoopManager.GAME_SCENE.COLLECTION, typeof(HeroCollectionManager));
		}

		/// <summary>prefsFile: where PlayerPrefs live between runs (the Player's); null in tests.</summary>
		public static void Start(string serverUrl, bool editor, string prefsFile = null)
		{
			Engine.Reset();
			ServerUrl = serverUrl;
			Application.isEditor = editor;
			PlayerPrefs.FilePath = prefsFile;
			PlayerPrefs.Load();
			Android.JavaClasses.Register();
			RegisterScenes();
			if (serverUrl != null)
			{
				SettingManager.instance.m_strConnectURL = serverUrl;
				SettingManager.instance.m_strCDNURL = new System.Uri(new System.Uri(serverUrl), "/cdn/").ToString();
			}
			Engine.LoadScene(0);
		}
	}
}
