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

	/// <summary>post: POST with SecretManager's encryption, else GET; hub: the HUB2 sign-in on the
	/// title, else the editor's emulator login.</summary>
	public GameHost(bool post = true, bool hub = false)
	{
		Server = GameServer.Server.Start("http://127.0.0.1:0/game/");
		Player.Boot.Start(Server.Url, !hub);
		SettingManager.instance.m_ePostUse = post ? SettingManager.SWITCH.ON : SettingManager.SWITCH.OFF;
		SettingManager.instance.m_eDRATADEXHub = hub ? SettingManager.SWITCH.ON : SettingManager.SWITCH.OFF;
	}

	public GameServer.Account Account
	{
		get { lock (Server.State) return Server.State.FindAccount(UserManager.instance.GetAccountKey()); }
	}

	/// <summary>Runs frames until done answers true, for at most that many game seconds.</summary>
	public bool RunUntil(Func<bool> done, float seconds = 20f)
	{
		for (int i = 0; i < seconds * 30; i++)
		{
			if (done()) return true;
			Engine.Step(1f / 30f);
			Thread.Sleep(1);
		}
		return done();
	}

	public void Dispose()
	{
		Engine.Reset();
		Server.Dispose();
	}
}
