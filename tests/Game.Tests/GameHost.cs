// Boots the game as the Player does, against the server stand-in started in-process on a free
// loopback port, and steps frames with a fixed clock (1/30 s a frame).
using System;
using System.Threading;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class GameHost : IDisposable
{
	public readonly GameServer.Server Server;

	/// <summary>The seed's player well into the game (emulator UDID).</summary>
	public const string VETERAN = "2000001";

	/// <summary>post: POST with SecretManager's encryption, else GET; hub: the HUB2 sign-in on the
	/// title (the device), else the editor's emulator login with that UDID.</summary>
	public GameHost(bool post = true, bool hub = false, string udid = VETERAN)
	{
		Server = GameServer.Server.Start("http://127.0.0.1:0/game/");
		Player.Boot.Start(Server.Url, !hub);
		// The server's clock runs with the game's, as both run with the wall clock on a phone.
		long lStart = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		GameServer.GameState.Clock = () => lStart + (long)UnityEngine.Time.realtimeSinceStartup;
		SettingManager.instance.m_ePostUse = post ? SettingManager.SWITCH.ON : SettingManager.SWITCH.OFF;
		SettingManager.instance.m_strTestUDID = udid;
	}

	/// <summary>A tap, as the Player's click: mouse button 0 this frame and OnClick to the object (of
	/// several, the last made, or the nth from 1).</summary>
	public void Click(string name, int nth = 0)
	{
		Assert.True(Engine.Click(name, nth), "nothing active named " + name);
		Engine.Step(1f / 30f);
	}

	/// <summary>The phone's back key, pressed for one frame, half a real second after the last (the
	/// game ignores quicker presses by the wall clock).</summary>
	public void Back()
	{
		Thread.Sleep(510);
		UnityEngine.Input.Press(UnityEngine.KeyCode.Escape);
		Engine.Step(1f / 30f);
	}

	/// <summary>From the start to the town: the title, a touch, login, sync, the town scenes.</summary>
	public void StartToTown()
	{
		Assert.True(RunUntil(() =>
		{
			MainTitle_Controller title = UnityEngine.Object.FindObjectOfType(typeof(MainTitle_Controller)) as MainTitle_Controller;
			return title != null && title.m_objTouchStart.activeSelf;
		}));
		Click("MainTitle_Controller");
		Assert.True(RunUntil(() => GameLoopManager.instance.GetGameState() == GameLoopManager.INIT_STEP.INGAME), GameLoopManager.instance.GetGameState() + " " + string.Join(" | ", Engine.Exceptions));
	}

	/// <summary>StartToTown, then the start-up social-point summary closed: the idle town.</summary>
	public void StartToIdleTown()
	{
		StartToTown();
		Assert.True(RunUntil(() => Player.Screen.Render().Contains("m_Popup_First_Frame")));
		Click("bt_Cancel");
		Assert.True(RunUntil(() => GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL && Ui_Link.instance.m_Top_Frame.activeSelf));
	}

	public GameServer.Account Account
	{
		get { lock (Server.State) return Server.State.FindAccount(UserManager.instance.GetAccountKey()); }
	}

	/// <summary>Runs frames until done answers true, for at most that many game seconds. The game's
	/// clock waits while a request is on its way, as on a fast phone with a fast network.</summary>
	public bool RunUntil(Func<bool> done, float seconds = 20f)
	{
		for (int i = 0; i < seconds * 30; i++)
		{
			if (done()) return true;
			for (int ms = 0; UnityEngine.WWW.pendingCount > 0 && ms < 10000; ms++) Thread.Sleep(1);
			Engine.Step(1f / 30f);
		}
		return done();
	}

	public void Dispose()
	{
		GameServer.GameState.Clock = () => DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		Engine.Reset();
		Server.Dispose();
	}
}
