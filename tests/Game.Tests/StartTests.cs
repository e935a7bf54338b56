/*
 * Boots the game through a GameHost under different settings and server states and checks where
 * start-up ends. Cases cover the town with the account's values on the bars, hub logins, and a
 * test level applied before the full sync. Others cover sheets from CDN bundles with a retry after
 * a failed download, the intro story for new users, and the alerts for a lost server or an error
 * code. Server-side checks read host.Server.CommandLog for the order of commands and host.Account
 * for the result.
 */
using UnityEngine.StandIn;
using Xunit;

public class StartTests
{
	[Fact]
	public void TheEditorsLoginReachesTheTownWithTheAccountOnTheBars()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToTown();
			// The first popup is cancelled before the bars are read.
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_Popup_First_Frame")));
			host.Click("bt_Cancel");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_N_Coin_Text")));

			GameServer.UserDto user = host.Account.user;
			string screen = Player.Screen.Render();
			Assert.Contains("m_N_Coin_Text: " + user.iUserCoin, screen);
			Assert.Contains("m_N_Gem_Text: " + user.iUserGem, screen);
			Assert.Contains("m_N_Level_Text: " + user.iUserLevel, screen);
			// Experience and mana are followed by "/" and a maximum, so only the current value is
			// matched.
			Assert.Contains("m_N_Exp_Text: " + user.iUserExp + "/", screen);
			Assert.Contains("m_N_Mana_Text: " + user.iUserEnergy + "/", screen);
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void ThePassHubSettingLogsInAsItsHubUser()
	{
		using (GameHost host = new GameHost(udid: "3000030"))
		{
			// The pass setting is chosen before start-up; the hub login must show in the command
			// log, and the account takes the hub uid at index 1 of m_lHubUid.
			SettingManager.instance.m_eDRATADEXPassID = SettingManager.C2SHUB_PASS_ID.PASS_1;
			host.StartToIdleTown();
			Assert.Contains("pass_hub_login", host.Server.CommandLog);
			Assert.Equal(SettingManager.instance.m_lHubUid[1], host.Account.lHubUid);
			Assert.Contains("m_N_Level_Text: " + host.Account.user.iUserLevel, Player.Screen.Render());
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void TheTestLevelChangesTheAccountBeforeTheSync()
	{
		using (GameHost host = new GameHost())
		{
			SettingManager.instance.m_eLevelTest = SettingManager.SWITCH.ON;
			SettingManager.instance.m_iTestLevel = 12;
			host.StartToIdleTown();
			// The test-mode command must appear and come before full_synchronize; if the sync were
			// missing, IndexOf would give -1 and fail the comparison.
			int iTestMode = host.Server.CommandLog.IndexOf("ts_mod_user_info");
			Assert.True(iTestMode >= 0 && iTestMode < host.Server.CommandLog.IndexOf("full_synchronize"));
			GameServer.UserDto user = host.Account.user;
			Assert.Equal(12, user.iUserLevel);
			// Gems, coins and mana then come from the setting values.
			Assert.Equal(SettingManager.instance.m_iUserGem, user.iUserGem);
			string screen = Player.Screen.Render();
			Assert.Contains("m_N_Level_Text: 12", screen);
			Assert.Contains("m_N_Coin_Text: " + SettingManager.instance.m_iUserCoin, screen);
			Assert.Contains("m_N_Mana_Text: " + SettingManager.instance.m_iUserTurn + "/", screen);
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void WithTheCDNTheSheetsComeFromItsBundlesAndADownloadThatFailsShowsItsErrorWhoseConfirmRetries()
	{
		using (GameHost host = new GameHost())
		{
			SettingManager.instance.m_eAllowCDN = SettingManager.CURRENT_CDN_TYPE.CDN;
			string szCDN = SettingManager.instance.m_strCDNURL;
			// The CDN URL is saved and replaced by one the download cannot reach, so the first
			// start-up shows CLIENT_CDN_DOWN_ERROR.
			SettingManager.instance.m_strCDNURL = "http://127.0.0.1:1/cdn/";
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("error_code: " + (int)SysComManager.SYSTEM_ERROR.CLIENT_CDN_DOWN_ERROR)));

			// Restoring the URL before confirming lets the retry download the bundles; the unit
			// sheet must then load from the script bundle.
			SettingManager.instance.m_strCDNURL = szCDN;
			host.Click("Not_Button");
			host.StartToIdleTown();
			Assert.NotNull(AssetManager.instance.GetAssetBundle("script").Load("tb_unit_csv_en", typeof(UnityEngine.TextAsset)));
			host.Click("Hero_Button");
			Assert.Contains("m_Hero_Name: ", Player.Screen.Render());
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void ANewDeviceUserSignsInAsAHubGuestAndTheIntroStoryPlays()
	{
		using (GameHost host = new GameHost(hub: true))
		{
			host.StartToTown();
			// A hub start-up on a new device creates a guest uid above 0 and starts the story.
			Assert.True(host.Account.lGuestUid > 0);
			Assert.True(StoryManager.instance.GetStoryPlay());
			Assert.Contains("Story: ", Player.Screen.Render());
		}
	}

	[Fact]
	public void WithTheServerGoneTheResendsEndInAnAlertThatReturnsToTheStart()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToTown();
			// Once the server is disposed the user-info send gets no reply; it must end in alert
			// 3000 and later 3001, with waits of up to 30 each.
			host.Server.Dispose();
			UserInfoPacket.instance.UserInfoPacketSendMessage();

			Assert.True(host.RunUntil(() => SysComManager.instance.m_AlertFrame.activeSelf, 30));
			Assert.Contains("error_code: 3000", Player.Screen.Render());
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("error_code: 3001"), 30));
			host.Click("OK_Button");
			// The casts to object make the null checks plain reference comparisons that skip the
			// == overload on the engine's Object type; the wait needs scene 0 without the touch
			// label or the town controller, and then the title controller.
			Assert.True(host.RunUntil(() => UnityEngine.Application.loadedLevel == 0 && (object)Engine.Find("Touch to start") == null && (object)UnityEngine.Object.FindObjectOfType(typeof(Game_Ui_Controller)) == null));
			Assert.True(host.RunUntil(() => (object)UnityEngine.Object.FindObjectOfType(typeof(MainTitle_Controller)) != null));
		}
	}

	[Fact]
	public void AnErrorCodeInAReplyShowsItsMessageAndConfirmingQuits()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToTown();
			// A stale login key makes the server reply with error 5; the alert shows the
			// NETWORKDISCONNECT message, and its OK requests a quit.
			UserManager.instance.SetLoginKey("stale");
			UserInfoPacket.instance.UserInfoPacketSendMessage();

			Assert.True(host.RunUntil(() => SysComManager.instance.m_AlertFrame.activeSelf));
			string screen = Player.Screen.Render();
			Assert.Contains("error_code: 5", screen);
			Assert.Contains("_Title_Contents: " + TableManager.instance.GetSystemMessageTableOnStaticId((int)SysComManager.SYSTEM_ERROR_MESSAGE.NETWORKDISCONNECT), screen);
			host.Click("OK_Button");
			Assert.True(Engine.QuitRequested);
		}
	}

	[Fact]
	public void ANewPlayersIntroStorySummonsAHeroAndBringsTheBarsBack()
	{
		using (GameHost host = new GameHost(udid: "3000001"))
		{
			host.StartToTown();
			int iOwned = Owned(host.Account);
			// Three taps advance the story to the booster summon; after it the bars return and
			// Owned must rise.
			for (int i = 0; i < 3; i++)
				host.Click("Story_Scene");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("text_Summons_booster")));
			host.Click("bt_call_booster");

			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_N_Coin_Text"), 30));
			Assert.False(StoryManager.instance.GetStoryPlay());
			Assert.True(Owned(host.Account) > iOwned);
			Assert.Empty(UnityEngine.StandIn.Engine.Exceptions);
		}
	}

	/// <summary>
	/// Sums the unit and item stack counts, so a summon that raises any of them shows up; e.g. two
	/// units of 1 and an item stack of 3 give 5.
	/// </summary>
	static int Owned(GameServer.Account account)
	{
		int iCount = 0;
		foreach (GameServer.UnitDto unit in account.units) iCount += unit.iUnitNumber;
		foreach (GameServer.ItemDto item in account.items) iCount += item.iItemNumber;
		return iCount;
	}
}
