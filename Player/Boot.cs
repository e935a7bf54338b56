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
			Engine.RegisterScene(0);
		}

		/// <summary>prefsFile: where PlayerPrefs live between runs (the Player's); null in tests.</summary>
		public static void Start(string serverUrl, bool editor, string prefsFile = null)
		{
			Engine.Reset();
			ServerUrl = serverUrl;
			Application.isEditor = editor;
			PlayerPrefs.FilePath = prefsFile;
			PlayerPrefs.Load();
			RegisterScenes();
			Engine.LoadScene(0);
		}
	}
}
