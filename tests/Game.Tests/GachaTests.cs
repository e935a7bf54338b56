using System.Linq;
using UnityEngine.StandIn;
using Xunit;

public class GachaTests
{
	const long VETERAN_ID = 900;

	[Fact]
	public void TheTownsGachaButtonOpensTheSummonsAndACouponSummonsAHeroCardIntoTheAccount()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			int iCoupon = host.Account.user.iCoupon;
			int iHeroes = Heroes(host.Account);

			host.Click("GaCha_Button");
			Assert.True(host.RunUntil(() => GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_GAMBLE && Player.Screen.Render().Contains("_Count_2: " + iCoupon)));
			host.Click("bt_Hole3");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("text_Summons_booster")));
			host.Click("bt_call");
			Assert.True(host.RunUntil(() => Summoned(), 30));

			string screen = Player.Screen.Render();
			Assert.Contains("_Count_2: " + (iCoupon - 1), screen);
			Assert.Matches(@"Finish\s+2_Unit\s+\d_Unit_case\(Clone\)\s+_Level: \+1", screen);
			Assert.Equal(iCoupon - 1, host.Account.user.iCoupon);
			Assert.Equal(iHeroes + 1, Heroes(host.Account));

			host.Click("bt_Back");
			host.RunUntil(() => false, 0.1f);
			Assert.True(GaChaManager.instance.Get_Gacha_Popup_Frame() == null);
			host.Click("bt_GaCha_Back");
			Assert.True(host.RunUntil(() => GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL));
			Assert.False(Game_Ui_Controller.instance.m_N_GaCha_Frame.activeSelf);
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void WithTooFewFriendshipPointsOrGemsTheSummonsShowTheirShortagePopupsAndTakeNothing()
	{
		using (GameHost host = new GameHost())
		{
			lock (host.Server.State) host.Server.State.FindAccount(VETERAN_ID).user.iFriendshipPoint = 0;
			host.StartToIdleTown();
			int iPoint = host.Account.user.iFriendshipPoint, iGem = host.Account.user.iUserGem;
			Assert.True(iPoint < SettingManager.instance.m_iFriendshipGachaCost && iGem < SettingManager.instance.m_iStraightGachaCost);
			OpenSummons(host);

			host.Click("bt_Hole1");
			Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.FRIEND_POINT_SHORTAGE, Popup_UI_Controller.instance.GetModeStyle());
			Assert.True(GaChaManager.instance.Get_Gacha_Popup_Frame() == null);
			Assert.Contains("m_Popup_Normal_Frame", Player.Screen.Render());
			host.Click("Popup_OK_Button");

			host.Click("bt_Hole3");
			host.Click("bt_call_booster");
			Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE, Popup_UI_Controller.instance.GetModeStyle());
			Assert.Contains("m_Popup_Normal_Frame", Player.Screen.Render());
			host.RunUntil(() => false, 1f);
			Assert.Equal(iGem, host.Account.user.iUserGem);
			Assert.Equal(iPoint, host.Account.user.iFriendshipPoint);
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void TheSocialPointSummarysFriendCallWithAFullInventoryShowsTheSlotPopupInsteadOfTheSummons()
	{
		using (GameHost host = new GameHost())
		{
			lock (host.Server.State)
			{
				GameServer.Account account = host.Server.State.FindAccount(VETERAN_ID);
				account.iItemSlotNumber = account.items.Count;
			}
			host.StartToTown();
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_Popup_First_Frame")));
			host.Click("bt_FriendCall");
			host.RunUntil(() => false, 1f);
			Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.ITEM_LIMIT_SLOT, Popup_UI_Controller.instance.GetModeStyle());
			Assert.Contains("m_Popup_Normal_Frame", Player.Screen.Render());
			Assert.False(Ui_Link.instance.m_GaCha_Frame.activeSelf);
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void ATenSummonTakesTheTenPriceInGemsAndPutsTenCardsInTheIconSet()
	{
		using (GameHost host = new GameHost())
		{
			lock (host.Server.State) host.Server.State.FindAccount(VETERAN_ID).user.iUserGem = 300;
			host.StartToIdleTown();
			int iHeroes = Heroes(host.Account);
			OpenSummons(host);
			host.Click("bt_Hole3");
			host.Click("bt_call_booster");
			Assert.True(host.RunUntil(() => Summoned(), 30));

			UnityEngine.Transform[] cards = GaChaManager.instance.Get_Gacha_Popup_Frame().GetComponentsInChildren<UnityEngine.Transform>().Where(t => t.name == "Finish").ToArray();
			Assert.Equal(10, cards.Length);
			Assert.All(cards, t => Assert.Matches(@"^\d\d$", t.parent.name));
			Assert.Contains("_Count_3: " + (300 - SettingManager.instance.m_iStraightGachaCost), Player.Screen.Render());
			Assert.Equal(300 - SettingManager.instance.m_iStraightGachaCost, host.Account.user.iUserGem);
			Assert.Equal(iHeroes + 10, Heroes(host.Account));
			Assert.Empty(Engine.Exceptions);
		}
	}

	static void OpenSummons(GameHost host)
	{
		host.Click("GaCha_Button");
		Assert.True(host.RunUntil(() => GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_GAMBLE && Player.Screen.Render().Contains("_Count_1")));
	}

	/// <summary>The summon popup is done when its back button shows again.</summary>
	static bool Summoned()
	{
		UnityEngine.GameObject objPopup = GaChaManager.instance.Get_Gacha_Popup_Frame();
		return objPopup != null && objPopup.GetComponentsInChildren<UnityEngine.Transform>().Any(t => t.name == "Finish")
			&& objPopup.GetComponentsInChildren<UnityEngine.Transform>().Any(t => t.name == "bt_Back");
	}

	static int Heroes(GameServer.Account account)
	{
		return account.units.Where(u => TableManager.instance.GetUnitTableOnStaticId(u.iStaticUnitId).bHero == 1).Sum(u => u.iUnitNumber);
	}
}
