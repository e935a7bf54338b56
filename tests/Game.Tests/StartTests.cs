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
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_Popup_First_Frame")));
			host.Click("bt_Cancel");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_N_Coin_Text")));

			GameServer.UserDto user = host.Account.user;
			string screen = Player.Screen.Render();
			Assert.Contains("m_N_Coin_Text: " + user.iUserCoin, screen);
			Assert.Contains("m_N_Gem_Text: " + user.iUserGem, screen);
			Assert.Contains("m_N_Level_Text: " + user.iUserLevel, screen);
			Assert.Contains("m_N_Exp_Text: " + user.iUserExp + "/", screen);
			Assert.Contains("m_N_Mana_Text: " + user.iUserEnergy + "/", screen);
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void ANewDeviceUserSignsInAsAHubGuestAndTheIntroStoryPlays()
	{
		using (GameHost host = new GameHost(hub: true))
		{
			host.StartToTown();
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
			host.Server.Dispose();
			UserInfoPacket.instance.UserInfoPacketSendMessage();

			Assert.True(host.RunUntil(() => SysComManager.instance.m_AlertFrame.activeSelf, 30));
			Assert.Contains("error_code: 3000", Player.Screen.Render());
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("error_code: 3001"), 30));
			host.Click("OK_Button");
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

	static int Owned(GameServer.Account account)
	{
		int iCount = 0;
		foreach (GameServer.UnitDto unit in account.units) iCount += unit.iUnitNumber;
		foreach (GameServer.ItemDto item in account.items) iCount += item.iItemNumber;
		return iCount;
	}
}
