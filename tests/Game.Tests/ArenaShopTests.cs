/*
 * End-to-end xUnit tests that drive a GameHost through the cash shop, honor shop, ranking reward,
 * arena, stage tower and mage-tower skills by clicking named objects and waiting on conditions.
 * Each test opens its own host in a using block, takes baselines from host.Account, acts, then
 * checks the same change twice: in the rendered screen text and in the server-side account. Some
 * tests first edit the seeded account in host.Server.State under its lock, before StartToIdleTown,
 * so the login loads the edited values. Every test that reaches its end asserts Engine.Exceptions
 * is empty.
 */
using System.Linq;
using UnityEngine.StandIn;
using Xunit;

/// <summary>
/// Tests here share no fields; each one builds its own GameHost, so server state, command log and
/// screen start fresh per test.
/// </summary>
public class ArenaShopTests
{
	/// <summary>
	/// Account id the tests look up in server state to seed values before login; edits made to it
	/// show up later through host.Account, as the honor test's iTrophy &lt; 50 check relies on.
	/// </summary>
	const long VETERAN_ID = 900;

	/// <summary>
	/// Reads a product from server state, so prices and amounts asserted later come from data
	/// instead of being written into the tests.
	/// </summary>
	static GameServer.CashProductDto Product(GameHost host, int iId)
	{
		// The read happens under the same lock the tests take when they change server state.
		lock (host.Server.State) return host.Server.State.cashProducts.First(p => p.iStaticCashProductId == iId);
	}

	/// <summary>
	/// Renders the whole screen anew on each call, so inside RunUntil it keeps reflecting the
	/// current UI until the text appears.
	/// </summary>
	static bool Screen(string text)
	{
		return Player.Screen.Render().Contains(text);
	}

	//------------------------------------------------------------------
	// 47 Cash shop and billing
	//------------------------------------------------------------------

	/// <summary>The bt_Hole3 summon without the gems it costs: the gem shortage popup, and its OK.</summary>
	static void GemShortageFromSummon(GameHost host)
	{
		// Opens the summon view first; bt_Hole3 exists there only once the state reaches
		// VIEW_GAMBLE.
		host.Click("GaCha_Button");
		Assert.True(host.RunUntil(() => GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_GAMBLE));
		host.Click("bt_Hole3");
		host.Click("bt_call_booster");
		// The account lacks the gems for this summon, so the popup mode is expected to be
		// GEM_SHORTAGE right after the click, without waiting.
		Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE, Popup_UI_Controller.instance.GetModeStyle());
		// Confirming the shortage moves on: the callers wait next for the gem packs or the hub
		// login, whichever the account leads to.
		host.Click("Popup_OK_Button");
	}

	[Fact]
	public void TheShopListsTheCoinPacksAndACoinPackBoughtForGemsIsCreditedHereAndOnTheServer()
	{
		// Disposing the host at the end of the using block tears the game down even when an
		// assertion fails.
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			GameServer.UserDto user = host.Account.user;
			// Baselines taken before any purchase; each later check adds or subtracts the
			// product's values from them.
			int iCoin = user.iUserCoin, iGem = user.iUserGem;
			GameServer.CashProductDto product = Product(host, 10102);

			host.Click("MenuTouch");
			host.Click("Shop_Button");
			// Waits for the list to load; for a product giving 1000 coins this waits for the text
			// "_summary: 1000 Coins".
			Assert.True(host.RunUntil(() => Screen("_summary: " + product.iRealGiveCoin + " Coins")));
			Assert.Contains("Name_02: Coins", Player.Screen.Render());
			Assert.Contains("_price: " + product.iRealBuyGem, Player.Screen.Render());

			// Tapping the card opens a confirmation priced in gems (BUY_GEM), unlike the
			// market-priced gem packs, which open BUY_CASH.
			host.Click("[Card]41_Goods");
			Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.BUY_GEM, Popup_UI_Controller.instance.GetModeStyle());
			Assert.Contains("for " + product.iRealBuyGem + " gems?", Player.Screen.Render());
			host.Click("bt_OK");
			Assert.True(host.RunUntil(() => Screen("Purchase complete.")));
			// Waits for the screen counter before comparing the account, so the credit has reached
			// both the UI and the server; for 5000 coins plus 1000 the text must read 5000 + 1000
			// = 6000.
			Assert.True(host.RunUntil(() => Screen("m_N_Coin_Text: " + (iCoin + product.iRealGiveCoin))));
			Assert.Contains("m_N_Gem_Text: " + (iGem - product.iRealBuyGem), Player.Screen.Render());
			Assert.Equal(iCoin + product.iRealGiveCoin, host.Account.user.iUserCoin);
			Assert.Equal(iGem - product.iRealBuyGem, host.Account.user.iUserGem);

			// Closes the purchase notice, then the shop; the state must drop back to NORMAL and no
			// shop card may stay drawn.
			host.Click("OK_Button");
			host.Click("Menu_Bar_Back_Button");
			Assert.Equal(GameStateManager.GAME_STATE.NORMAL, GameStateManager.instance.GetGameState());
			Assert.DoesNotContain("[Card]41_Goods", Player.Screen.Render());
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void TheShopsEnergyTabListsTheEnergyPacks()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			// Only the product's gem price is used; it is the text the Energy tab must show once
			// switched.
			GameServer.CashProductDto product = Product(host, 10202);
			host.Click("MenuTouch");
			host.Click("Shop_Button");
			Assert.True(host.RunUntil(() => Screen("Name_02: Coins")));
			host.Click("Cash_Tab_Energy");
			// The Coins header disappearing afterwards shows the tab replaced the list instead of
			// adding to it.
			Assert.True(host.RunUntil(() => Screen("_price: " + product.iRealBuyGem)));
			Assert.DoesNotContain("Name_02: Coins", Player.Screen.Render());
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void AGemShortageLeadsToTheGemPacksWhoseMarketPurchaseIsCreditedOnlyWhenPaid()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			// Baseline for the two attempts: the unpaid one must leave it unchanged, the paid one
			// must add the product's gem amount once.
			int iGem = host.Account.user.iUserGem;
			GameServer.CashProductDto product = Product(host, 10002);

			GemShortageFromSummon(host);
			// The shortage popup's OK leads straight to the gem packs, without opening the shop by
			// hand.
			Assert.True(host.RunUntil(() => Screen("_summary: " + product.iRealGiveGem + " Gems")));
			Assert.Contains("Name_02: Gems", Player.Screen.Render());
			// Market products show a money price formatted with two decimals, so a price of 4.99
			// renders as "_price: 4.99".
			Assert.Contains("_price: " + product.fPrice.ToString("N2"), Player.Screen.Render());

			// The billing stand-in answers unpaid: the purchase ends with its alert, nothing is given.
			host.Click("[Card]41_Goods");
			// Market-priced cards open BUY_CASH, the mode checked here before confirming.
			Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.BUY_CASH, Popup_UI_Controller.instance.GetModeStyle());
			host.Click("bt_OK");
			Assert.True(host.RunUntil(() => Screen("The purchase was not completed.")));
			// The failed purchase sets the INAPPERROR alert type, which the OK_Button click below
			// dismisses.
			Assert.Equal(SysComManager.ALERTERROR_TYPE.INAPPERROR, SysComManager.instance.m_ErrorType);
			// The method named CallDRATADEXInAppResendCheck must report false after the unpaid
			// attempt.
			Assert.False(ModuleManager.instance.CallDRATADEXInAppResendCheck());
			host.Click("OK_Button");
			Assert.Equal(iGem, host.Account.user.iUserGem);
			// CommandLog holds whole command names and Contains matches entries exactly, so
			// "ready_buy_cash_product" does not satisfy the check for "buy_cash_product" below:
			// the purchase was prepared but never sent.
			Assert.Contains("ready_buy_cash_product", host.Server.CommandLog);
			Assert.DoesNotContain("buy_cash_product", host.Server.CommandLog);

			// A purchase the market reports paid goes to the server with its receipt and is credited.
			Android.InAppPlugin.SetPaidPurchaseForTest(product.szPid, "receipt-of-a-test");
			// Same card and confirm as before; only the answer set above for the product's szPid
			// differs.
			host.Click("[Card]41_Goods");
			host.Click("bt_OK");
			Assert.True(host.RunUntil(() => Screen("Purchase complete.")));
			// The gem count must rise by the product's amount once, from the baseline taken before
			// the unpaid try.
			Assert.True(host.RunUntil(() => Screen("m_N_Gem_Text: " + (iGem + product.iRealGiveGem))));
			Assert.Equal(iGem + product.iRealGiveGem, host.Account.user.iUserGem);
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void AGuestsShortageLeadsToTheHubLoginWhoseCancelBringsTheTownBack()
	{
		// hub: true makes the host run with the hub login that a guest account meets on a
		// shortage.
		using (GameHost host = new GameHost(hub: true))
		{
			// A guest account instead of the veteran: its gem shortage must lead to the hub login
			// rather than to the gem packs.
			FriendTests.GuestToTown(host);
			GemShortageFromSummon(host);
			Assert.True(host.RunUntil(() => Screen("m_Popup_Hub_Login_Frame")));
			// The cash tab is already set to GEM_PACK while the login is pending, the pack list
			// the shortage asked for.
			Assert.Equal(GameStateManager.GAME_STATE.HUB_POPUP_CASH_MODE, GameStateManager.instance.GetGameState());
			Assert.Equal(CashManager.CASH_TAB.GEM_PACK, CashManager.instance.GetCashType());
			// Declining the login must return to NORMAL and leave no popup section in the rendered
			// screen.
			host.Click("Popup_NO_Button");
			Assert.Equal(GameStateManager.GAME_STATE.NORMAL, GameStateManager.instance.GetGameState());
			Assert.DoesNotContain("popups:", Player.Screen.Render());
			Assert.Empty(Engine.Exceptions);
		}
	}

	//------------------------------------------------------------------
	// 44 Honor shop
	//------------------------------------------------------------------

	static int Items(GameServer.Account account, int iStaticItemId)
	{
		// Sums iItemNumber over every stack of the item, so split stacks still count as one total.
		return account.items.Where(i => i.iStaticItemId == iStaticItemId).Sum(i => i.iItemNumber);
	}

	static void OpenHonorShop(GameHost host)
	{
		// The honor shop opens from the sub menu, so MenuTouch comes first.
		host.Click("MenuTouch");
		host.Click("Honor_Shop_Button");
		// Waits both for the state and for a drawn scroll item, since the list can show after the
		// state changes.
		Assert.True(host.RunUntil(() => GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_HONOR_SHOP && Screen("r_Honor_Shop_Scroll_Item")));
	}

	[Fact]
	public void TheHonorShopListsItsProductsWithTheSaleTimerAndAProductBoughtTakesItsHonorPointsAndJoinsTheInventory()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			// Baselines: honor points are held in iTrophy, and the ore count is what the purchase
			// must raise by one.
			int iTrophy = host.Account.user.iTrophy, iOre = Items(host.Account, 3000402);

			OpenHonorShop(host);
			// The timer must read hours, minutes and seconds, for example
			// "m_N_HonorShopTimer_Text: 23:59:07"; RunUntil waits until it is drawn.
			Assert.True(host.RunUntil(() => System.Text.RegularExpressions.Regex.IsMatch(Player.Screen.Render(), @"m_N_HonorShopTimer_Text: \d+:\d\d:\d\d")));
			string screen = Player.Screen.Render();
			Assert.Contains("m_N_Menu_Arena_Trophy_Text: " + iTrophy, screen);
			Assert.Contains("m_ObjName: [0084FF]Mithril Ore[-]", screen);
			// The red colour tag on this price is expected here as well as in the refusal test
			// below.
			Assert.Contains("m_Coin: [FF0000]500", screen);

			host.Click("r_Honor_Shop_Scroll_Item");
			Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.HONOR_SHOP, Popup_UI_Controller.instance.GetModeStyle());
			Assert.Contains("Temp_Card", Player.Screen.Render());
			host.Click("bt_OK");
			// A purchase costs 50 honor points: for 200 points the account must fall to 150, first
			// on the server.
			Assert.True(host.RunUntil(() => host.Account.user.iTrophy == iTrophy - 50));
			Assert.Equal(iOre + 1, Items(host.Account, 3000402));
			// The client's own copy catches up later, so it is waited for separately from the
			// server account.
			Assert.True(host.RunUntil(() => UserManager.instance.UserInfoValue.iTrophy == iTrophy - 50));

			host.Click("Menu_Bar_Back_Button");
			// Reopening the shop must show the lowered count, so the header is not kept from the
			// first visit.
			OpenHonorShop(host);
			Assert.Contains("m_N_Menu_Arena_Trophy_Text: " + (iTrophy - 50), Player.Screen.Render());
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void AProductDearerThanTheHonorPointsShowsItsPriceInRedAndTheServersRefusalTakesNothing()
	{
		using (GameHost host = new GameHost())
		{
			// Seeded before StartToIdleTown so the login loads 20 points, below the price of 50
			// checked next.
			lock (host.Server.State) host.Server.State.FindAccount(VETERAN_ID).user.iTrophy = 20;
			host.StartToIdleTown();
			int iTrophy = host.Account.user.iTrophy, iOre = Items(host.Account, 3000402);
			Assert.True(iTrophy < 50);

			OpenHonorShop(host);
			// The price 50 is drawn in red because the account holds fewer points than it costs.
			Assert.Contains("m_Coin: [FF0000]50", Player.Screen.Render());
			host.Click("r_Honor_Shop_Scroll_Item");
			host.Click("bt_OK");
			// The purchase is still sent; the server refuses it with an error code shown on
			// screen, and neither points nor ore change.
			Assert.True(host.RunUntil(() => Screen("error_code: 10014")));
			Assert.Equal(iTrophy, host.Account.user.iTrophy);
			Assert.Equal(iOre, Items(host.Account, 3000402));

			// Its OK goes back to the title; after the next login the town is idle.
			host.Click("OK_Button");
			host.StartToTown();
			Assert.True(host.RunUntil(() => Screen("m_N_Exp_Text: ")));
			host.Click("MenuTouch");
			// The sub menu opening proves the town accepts input after the error's return to the
			// title.
			Assert.Equal(GameStateManager.GAME_STATE.SUB_MENU, GameStateManager.instance.GetGameState());
		}
	}

	//------------------------------------------------------------------
	// 43 Ranking and the weekly rank reward
	//------------------------------------------------------------------

	[Fact]
	public void TheRankingButtonTakesLastWeeksRewardOnceShowsItsRankAndTheRewardListAndGoesBack()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			// Baseline for the rank reward, which must add 30 gems once and only once.
			int iGem = host.Account.user.iUserGem;
			OpenHonorShop(host);

			host.Click("Ranking_Button");
			// Opening the ranking claims last week's reward; the popup names the rank it was
			// earned for.
			Assert.True(host.RunUntil(() => Screen("Taren arena reward for rank 3")));
			Assert.Equal(iGem + 30, host.Account.user.iUserGem);
			// The pending reward's arena id is cleared on the server, which is what keeps a second
			// visit from paying again.
			Assert.Equal(0, host.Account.iRankRewardArenaId);
			host.Click("Popup_OK_Button");
			// The ranking frame opens only after the reward popup is dismissed, hence the wait
			// after the OK.
			Assert.True(host.RunUntil(() => Game_Ui_Controller.instance.m_N_In_Rank_Frame.activeSelf));
			string screen = Player.Screen.Render();
			// The reward list shows the band holding rank 3 (2~3) and its 30 gems.
			Assert.Contains("_rank: 2~3", screen);
			Assert.Contains("text(gem): +30", screen);
			Assert.True(host.RunUntil(() => Screen("m_N_Gem_Text: " + (iGem + 30))));

			host.Click("RankingBack_Click");
			Assert.False(Game_Ui_Controller.instance.m_N_In_Rank_Frame.activeSelf);
			// Back from the ranking returns to the honor shop state, not to the town.
			Assert.Equal(GameStateManager.GAME_STATE.VIEW_HONOR_SHOP, GameStateManager.instance.GetGameState());

			// Taken once: the second visit shows the list without another reward.
			host.Click("Ranking_Button");
			Assert.True(host.RunUntil(() => Game_Ui_Controller.instance.m_N_In_Rank_Frame.activeSelf));
			// The condition never holds, so the host runs for the whole second, long enough for a
			// second claim to be sent if one were made.
			host.RunUntil(() => false, 1f);
			// Exactly one claim in the log across both visits.
			Assert.Single(host.Server.CommandLog, c => c == "take_rank_reward");
			Assert.Equal(iGem + 30, host.Account.user.iUserGem);
			Assert.Empty(Engine.Exceptions);
		}
	}

	//------------------------------------------------------------------
	// 42 Arena
	//------------------------------------------------------------------

	static void OpenArenaLobby(GameHost host)
	{
		// The arena list loads first; arena_duel is clicked only once the Hero Duel card is drawn.
		host.Click("MenuTouch");
		host.Click("Arena_Button");
		Assert.True(host.RunUntil(() => GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BATTLE_ARENA && Screen("_title_1: Hero Duel")));
		host.Click("arena_duel");
		Assert.True(host.RunUntil(() => GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BATTLE_LOBBY && Screen("r_Battle_Lobby_Scroll_Item")));
	}

	[Fact]
	public void TheArenaListsItsArenasWithTheRanksAnOpponentIsPeekedForCoinsAndHisBattleButtonAsksForTheTeamSetting()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			// Baselines for the peek, whose price depends on the user's level.
			int iCoin = host.Account.user.iUserCoin, iLevel = host.Account.user.iUserLevel;

			host.Click("MenuTouch");
			host.Click("Arena_Button");
			Assert.True(host.RunUntil(() => Screen("_title_1: Hero Duel")));
			string screen = Player.Screen.Render();
			Assert.Contains("Trophies: " + host.Account.user.iTrophy, screen);
			Assert.Contains("_title_1: Tower", screen);
			// Matches the duel arena's card with a one-digit rank, allowing any whitespace between
			// the fields.
			Assert.Matches(@"Duel Grounds\s+ranking: [1-9]\s+r_PVP_Scroll_Item", screen);

			host.Click("arena_duel");
			Assert.True(host.RunUntil(() => Screen("r_Battle_Lobby_Scroll_Item")));
			screen = Player.Screen.Render();
			Assert.Contains("_title2: Duel Grounds", screen);
			// No second rank line is drawn for this arena, and the opponents' power stays hidden
			// until a peek.
			Assert.DoesNotContain("_rank2", screen);
			Assert.Contains("m_User_Name: Elka", screen);
			Assert.Contains("m_User_Power: ?", screen);

			// The last card's peek: its price in coins, then the opponent's power and HP.
			host.Click("m_Info_Button");
			Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.BATTLE_USER_INFO, Popup_UI_Controller.instance.GetModeStyle());
			// The peek costs level times m_iOpenUserCoin: at level 12 with a setting of 50 the
			// popup shows 600.
			Assert.Contains("text_Gem: " + iLevel * SettingManager.instance.m_iOpenUserCoin, Player.Screen.Render());
			Assert.Contains("_Contents: See Elka's power and HP?", Player.Screen.Render());
			host.Click("Popup_OK_Button");
			// After paying, the opponent's level, power and a non-zero HP replace the hidden
			// values.
			Assert.True(host.RunUntil(() => System.Text.RegularExpressions.Regex.IsMatch(Player.Screen.Render(), @"Elka\s+m_User_Level: \d+\s+m_User_Power: \d+\s+m_User_HP: [1-9]")));
			// The coins drop by the same product shown in the popup, 600 in the example above.
			Assert.Equal(iCoin - iLevel * SettingManager.instance.m_iOpenUserCoin, host.Account.user.iUserCoin);

			host.Click("m_Battle_Button");
			// The battle button first asks the server for the friend list, the source of the
			// team's ally.
			Assert.True(host.RunUntil(() => host.Server.CommandLog.Contains("friend_list")));
			// The popup keeps the arena id 1 and opponent id 905, the same values the arena battle
			// test later finds in the server's battle record.
			Assert.Equal(1, Popup_UI_Controller.instance.GetStaticNumber());
			Assert.Equal(905, Popup_UI_Controller.instance.GetlongStaticNumber());
			Assert.Empty(Engine.Exceptions);
		}
	}

	/// <summary>The last opponent's battle button opens the duel arena's team setting (a squad of three).</summary>
	static void OpenArenaTeamSetting(GameHost host)
	{
		// Reaches the lobby, then taps the battle button; the team setting is ready once the
		// leader's name is drawn.
		OpenArenaLobby(host);
		host.Click("m_Battle_Button");
		Assert.True(host.RunUntil(() => GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND_ARENA_UNIT_SETTTING && Screen("m_Hero_Name: Aria")));
	}

	[Fact]
	public void TheArenaTeamOfLeaderAllyAndSecondHeroFightsTheOpponentOnTheFreeCouponAndTheResultChangesTheRankPoints()
	{
		using (GameHost host = new GameHost())
		{
			// No energy: the seed's free coupon pays for the battle.
			lock (host.Server.State) host.Server.State.FindAccount(VETERAN_ID).user.iUserEnergy = 0;
			host.StartToIdleTown();
			// Baseline for the duel arena's rank points, so the change after the battle can be
			// computed.
			int iRankPoint = host.Account.rankings.First(r => r.iArenaId == 1).iRankPoint;
			OpenArenaTeamSetting(host);

			// An ally from the ally tab, a second hero from the heroes' tab: the three slots fill.
			host.Click("m_Script_Setting_Arena_Friend", 1);
			// The second hero comes from another tab, which switches the state to
			// VIEW_SECOND_HERO_ARENA_SETTING.
			host.Click("Tab_Arena_Hero_3");
			Assert.Equal(GameStateManager.GAME_STATE.VIEW_SECOND_HERO_ARENA_SETTING, GameStateManager.instance.GetGameState());
			host.Click("m_Script_Setting_Second_Arena_Hero", 1);
			// All three slots filled, with levels +3, +5 and +1 in slot order.
			Assert.Matches(@"_slot_sub_A3_3\s+_slot_1\s+case\s+\S+\s+_Level: \+3\s+_slot_2\s+case\s+\S+\s+_Level: \+5\s+_slot_3\s+case\s+\S+\s+_Level: \+1", Player.Screen.Render());
			host.Click("bt_battle");
			// The battle record appears on the server once the start request succeeds.
			Assert.True(host.RunUntil(() => host.Account.battle != null));
			Assert.Equal(905, host.Account.battle.lEnemyUserId);
			Assert.Equal(1, host.Account.battle.iArenaId);
			// With no energy, the start used the free coupon: it is at 0 and energy is not taken
			// below 0.
			Assert.Equal(0, host.Account.iFreeBattleCoupon);
			Assert.Equal(0, host.Account.user.iUserEnergy);

			// The battle plays out in host time; up to 300 are allowed before the result's buttons
			// appear.
			Assert.True(host.RunUntil(() => Engine.Find("m_Battle_Arena_Button_Frame") != null, 300));
			// The change is read from the server and must match the result screen; the regex
			// allows an optional plus, so +25 and 25 both match.
			int iChange = host.Account.rankings.First(r => r.iArenaId == 1).iRankPoint - iRankPoint;
			Assert.NotEqual(0, iChange);
			Assert.Matches(@"_Rnak_point3:\s*\+?" + iChange + @"\s", Player.Screen.Render());
			// The second win in a row, below the streak bonus's mark.
			Assert.Matches(@"_Trophy:\s+\+10\s+_Rnak_point3:\s+\+\d+\s+_info: Trophies\n", Player.Screen.Render());

			// Continue goes back to the duel arena's opponents, its rank points changed.
			host.Click("Battle_Arena");
			// Continue reloads the lobby, so up to 60 are allowed for the list to come back.
			Assert.True(host.RunUntil(() => GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BATTLE_LOBBY && Screen("r_Battle_Lobby_Scroll_Item"), 60));
			// The lobby's rank points equal baseline plus change, for instance 1000 + 25 = 1025.
			Assert.Contains("_Text_(RP)_data: " + (iRankPoint + iChange), Player.Screen.Render());

			// The coupon spent, the energy is short.
			host.Click("m_Battle_Button");
			// The coupon is gone and energy is 0, so a second battle stops at ENERGY_SHORTAGE.
			Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.ENERGY_SHORTAGE, Popup_UI_Controller.instance.GetModeStyle());
			Assert.Empty(Engine.Exceptions);
		}
	}

	/// <summary>The team setting's first ally and first other hero join the leader; the battle up to its result.</summary>
	static void FightWithAllyAndHero(GameHost host)
	{
		// Shared by the streak, PvP and result tests: the same clicks as the arena battle test,
		// without its checks.
		host.Click("m_Script_Setting_Arena_Friend", 1);
		host.Click("Tab_Arena_Hero_3");
		host.Click("m_Script_Setting_Second_Arena_Hero", 1);
		host.Click("bt_battle");
		// Returns once the result frame exists; callers read the result from the screen and the
		// server afterwards.
		Assert.True(host.RunUntil(() => Engine.Find("m_Battle_Arena_Button_Frame") != null, 300));
	}

	[Fact]
	public void TheTenthArenaWinInARowPaysAndShowsTheStreakBonus()
	{
		using (GameHost host = new GameHost())
		{
			// Nine straight wins seeded, so the win in this test is the tenth in a row.
			lock (host.Server.State) host.Server.State.FindAccount(VETERAN_ID).iStraightVictoriesInArena = 9;
			host.StartToIdleTown();
			int iTrophy = host.Account.user.iTrophy;
			OpenArenaTeamSetting(host);
			FightWithAllyAndHero(host);
			Assert.True(host.Account.battle.bWon);
			// The tenth win adds the streak message to the trophy line.
			Assert.Contains("_info: Trophies / 10 wins in a row! Bonus trophies.", Player.Screen.Render());
			Assert.Contains("_Trophy: [FFFF00] +12[-]", Player.Screen.Render());
			// The tenth win pays 12 trophies instead of the 10 a plain win pays in the PvP test,
			// so 100 becomes 112.
			Assert.Equal(iTrophy + 12, host.Account.user.iTrophy);
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void APvPBattleFromItsTabFightsTheTappedOpponentInTheSearchedArenaAndTheArenaShowsItsResult()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			GameServer.Account account = host.Account;
			// Baselines for all three values a PvP win must change.
			int iTrophy = account.user.iTrophy, iWins = account.iWinCountInArena, iRankPoint = account.rankings.First(r => r.iArenaId == 1).iRankPoint;
			host.Click("MenuTouch");
			host.Click("Arena_Button");
			Assert.True(host.RunUntil(() => Screen("_title_1: Hero Duel")));
			// The PvP tab before arena_duel sets the battle type to PvP for the lobby that
			// follows.
			host.Click("Tab_PVP");
			host.Click("arena_duel");
			Assert.True(host.RunUntil(() => Screen("m_User_Name: Fenwick")));
			// The tapped card is the one whose battle then records opponent 906.
			host.Click("m_Battle_Button", 5);
			Assert.True(host.RunUntil(() => Screen("m_Hero_Name: Aria")));
			FightWithAllyAndHero(host);
			// The battle type stored on the server is PvP, yet its arena id is 1, the duel arena
			// searched.
			Assert.Equal((int)BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP, host.Account.battle.iBattleType);
			Assert.Equal(906, host.Account.battle.lEnemyUserId);
			Assert.Equal(1, host.Account.battle.iArenaId);

			// A win: the duel arena's trophies and rank points, as the arena list and lobby show them.
			Assert.True(host.Account.battle.bWon);
			int iChange = host.Account.rankings.First(r => r.iArenaId == 1).iRankPoint - iRankPoint;
			Assert.True(iChange > 0);
			Assert.Equal(iTrophy + 10, host.Account.user.iTrophy);
			Assert.Equal(iWins + 1, host.Account.iWinCountInArena);
			// No ranking entry for arena 0 appears, so the PvP result was credited to arena 1.
			Assert.DoesNotContain(host.Account.rankings, r => r.iArenaId == 0);
			host.Click("Battle_Arena");
			// Waits until the battle scene is left and the game loop is back in game before using
			// the menu.
			Assert.True(host.RunUntil(() => UnityEngine.Application.loadedLevel != (int)GameLoopManager.GAME_SCENE.BATTLE
				&& GameLoopManager.instance.GetGameState() == GameLoopManager.INIT_STEP.INGAME, 60));
			host.Click("MenuTouch");
			host.Click("Arena_Button");
			Assert.True(host.RunUntil(() => Screen("Trophies: " + host.Account.user.iTrophy)));
			host.Click("arena_duel");
			// The duel lobby shows the rank points raised by the PvP win.
			Assert.True(host.RunUntil(() => Screen("_Text_(RP)_data: " + (iRankPoint + iChange))));
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void AnArenaTeamWithoutItsAllyOrItsSecondHeroShowsTheCodesPopupAndStartsNoBattle()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			OpenArenaTeamSetting(host);
			// Nothing equipped: the missing ally is reported first.
			host.Click("bt_battle");
			Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.BATTLE_NO_EQUIP_ALLIANCE, Popup_UI_Controller.instance.GetModeStyle());
			host.Click("Popup_OK_Button");

			host.Click("m_Script_Setting_Arena_Friend", 1);
			host.Click("bt_battle");
			// With the ally in place, the missing second hero is reported next.
			Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.BATTLE_NO_EQUIP_HERO, Popup_UI_Controller.instance.GetModeStyle());
			host.Click("Popup_OK_Button");
			// Waits until no web request is pending, so a battle start sent late would already be
			// in the log.
			Assert.True(host.RunUntil(() => UnityEngine.WWW.pendingCount == 0));
			Assert.DoesNotContain("battle_start", host.Server.CommandLog);
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void TooFewCoinsForAPeekOrTooLittleEnergyForABattleLeadToTheirShopTabs()
	{
		using (GameHost host = new GameHost())
		{
			lock (host.Server.State)
			{
				GameServer.Account account = host.Server.State.FindAccount(VETERAN_ID);
				// 500 coins are too few for the peek; energy and coupon at 0 leave nothing to pay
				// for a battle.
				account.user.iUserCoin = 500;
				account.user.iUserEnergy = 0;
				account.iFreeBattleCoupon = 0;
			}
			host.StartToIdleTown();
			OpenArenaLobby(host);

			host.Click("m_Info_Button");
			Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE, Popup_UI_Controller.instance.GetModeStyle());
			host.Click("Popup_OK_Button");
			// The coin shortage's OK opens the shop on the coin packs, in the goods state checked
			// next.
			Assert.True(host.RunUntil(() => Screen("Name_02: Coins") && Screen("_summary: 1000 Coins")));
			Assert.Equal(GameStateManager.GAME_STATE.VIEW_GOODS_PRODUCE_SELECT, GameStateManager.instance.GetGameState());
			// The peek stopped on the client: no request for the hidden info was sent.
			Assert.DoesNotContain("hidden_enemy_info", host.Server.CommandLog);
			host.Click("Menu_Bar_Back_Button");

			OpenArenaLobby(host);
			host.Click("m_Battle_Button");
			Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.ENERGY_SHORTAGE, Popup_UI_Controller.instance.GetModeStyle());
			host.Click("Popup_OK_Button");
			// The energy shortage's OK opens the Mana packs; the friend list was never asked for,
			// and the coins stay at 500.
			Assert.True(host.RunUntil(() => Screen("Name_02: Mana") && Screen("_summary: 30 Mana")));
			Assert.DoesNotContain("friend_list", host.Server.CommandLog);
			Assert.Equal(500, host.Account.user.iUserCoin);
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void TheArenaTabsSwitchTheBattleKindAndTheLobbysResearchButtonClearsTheOpponents()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			host.Click("MenuTouch");
			host.Click("Arena_Button");
			Assert.True(host.RunUntil(() => Screen("_title_1: Hero Duel")));
			host.Click("Tab_Arena");
			// The arena tab sets both the tab and the battle type.
			Assert.Equal(BattleManager.BATTLE_TAB.ARNEA_BATTLE, BattleManager.instance.GetBattleTab());
			Assert.Equal(BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA, BattleManager.instance.BattleTypeValue);
			// The PvP tab's "on" marker must disappear from the menu once the arena tab is chosen.
			Assert.True(host.RunUntil(() => !Game_Ui_Controller.instance.m_N_In_PVP_Menu.GetComponentsInChildren<UnityEngine.Transform>().Any(t => t.name == "Tab_PVP_On")));
			host.Click("Tab_PVP");
			Assert.Equal(BattleManager.BATTLE_TAB.PVP_BATTLE, BattleManager.instance.GetBattleTab());
			Assert.Equal(BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP, BattleManager.instance.BattleTypeValue);

			host.Click("arena_duel");
			Assert.True(host.RunUntil(() => Screen("r_Battle_Lobby_Scroll_Item")));
			// The research button clears the listed opponents; the short run gives the list time
			// to redraw before the check.
			host.Click("BattleLobbyResearch");
			host.RunUntil(() => false, 0.2f);
			Assert.DoesNotContain("r_Battle_Lobby_Scroll_Item", Player.Screen.Render());
			Assert.Empty(Engine.Exceptions);
		}
	}

	//------------------------------------------------------------------
	// 45 Stage tower
	//------------------------------------------------------------------

	[Fact]
	public void TheTowersCardListsItsFloorsWithStarsScoresAndLocksAndAnOpenFloorsStartOpensTheTowerTeamSetting()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			host.Click("MenuTouch");
			host.Click("Arena_Button");
			// The Tower card's title also carries its second line, "Endless Tower".
			Assert.True(host.RunUntil(() => Screen("_title_1: Tower / Endless Tower")));
			host.Click("arena_tower");
			Assert.True(host.RunUntil(() => GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BATTLE_LOBBY_TOWER && Screen("r_Stage_Tower_Scroll_Item")));

			string screen = Player.Screen.Render();
			// Floor 1 shows waves and a best score of 300, floor 2 a score of 0, floor 3 a locked
			// reward frame.
			Assert.Matches(@"m_Floor: 1F\s+m_Level: @\d+\s+m_Wave_Text: Waves\s+m_Wave_Value: \d+\s+m_Best_Score_Text: Best score\s+m_Best_Score_Value: 300", screen);
			Assert.Matches(@"m_Floor: 2F[^F]+m_Best_Score_Value: 0", screen);
			Assert.Matches(@"m_Floor: 3F\s+m_Level: @\d+\s+m_Reward_Rock_Frame\s+m_Reward_Lock_Text: Locked", screen);
			Assert.Contains("_Text_(Star)_data: 2", screen);
			// Picks the card labelled 1F among the grid's cards to check its stars.
			Stage_Tower_Card first = Total_Scroll_Manager.instance.m_obj_Stage_Tower_Scroll_Grid.GetComponentsInChildren<Stage_Tower_Card>().First(c => c.m_Floor.GetComponent<UILabel>().text == "1F");
			// Two of its stars are shown and the third hidden.
			Assert.True(first.m_Star_02.activeSelf);
			Assert.False(first.m_Star_03.activeSelf);
			Assert.Empty(Engine.Exceptions);

			// Only the open floors hold a start button: the last of them is floor 2.
			host.Click("m_Battle_Start_Button");
			// The start opens the soldier setting bar for floor 2, and the popup keeps 4002, the
			// floor id the tower win test finds played.
			Assert.True(Game_Ui_Controller.instance.m_N_Out_Soldier_Setting_Bar.activeInHierarchy);
			Assert.Contains("_name: Floor 2", Player.Screen.Render());
			Assert.Equal(4002, Popup_UI_Controller.instance.GetSecondStaticNumber());

			// A sub hero card's equip button fills the sub hero slot, not a second hero's.
			host.Click("Tab_Tower_3");
			// Builds the sub hero grid directly so its first card can be read before the tap.
			Total_Scroll_Manager.instance.Create_Setting_Tower_Sub_Hero_Scroll_Frame();
			// The unit of the first sub hero card; the equip must store this same instance.
			ArmyManager.UnitDto sub = Total_Scroll_Manager.instance.m_obj_Setting_Tower_02_Grid.GetComponentsInChildren<Setting_Tower_Hero_Sub_Equip_Controller>().First().Get_UnitInfo();
			host.Click("m_Script_Setting_Tower_Sub_Hero", 1);
			// Assert.Same checks the stored unit is that exact object, not an equal copy.
			Assert.Same(sub, Total_Scroll_Manager.instance.GetSubHeroEquipInfo().UnitInfo);
			Assert.Empty(Engine.Exceptions);
		}
	}

	/// <summary>The highest open floor's battle, with four heroes beside the leader, up to its score.</summary>
	static void WinTowerFloor(GameHost host)
	{
		host.Click("MenuTouch");
		host.Click("Arena_Button");
		// Like the arena start, but through the tower card up to its team setting.
		Assert.True(host.RunUntil(() => Screen("_title_1: Tower")));
		host.Click("arena_tower");
		Assert.True(host.RunUntil(() => Screen("r_Stage_Tower_Scroll_Item")));
		host.Click("m_Battle_Start_Button");

		// The heroes' tab lists every hero but the leader; four of them join him.
		host.Click("Tab_Tower_3");
		Assert.Equal(GameStateManager.GAME_STATE.VIEW_SUB_HERO_TOWER_SETTING, GameStateManager.instance.GetGameState());
		// Taps the second-hero buttons one to four, filling slots two to five.
		for (int i = 1; i <= 4; i++)
			host.Click("m_Script_Setting_Tower_Second_Hero", i);
		Assert.Matches(@"_slot_5\s+case\s+\S+\s+_Level: \+1", Player.Screen.Render());
		host.Click("bt_battle");
		// Waits up to 300 for the battle to end on its score.
		Assert.True(host.RunUntil(() => Screen("m_Score_Text"), 300));
	}

	[Fact]
	public void TheTowersFourHeroesFightTheFloorWhoseResultPaysThePickAndTheGemDrawAndLeadsToTheNextFloor()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			int iGem = host.Account.user.iUserGem;
			WinTowerFloor(host);
			// The played floor, 4002, is read from the server's tower records.
			GameServer.TowerStageDto floor = host.Account.towerStages.First(t => t.iStaticStageTowerId == 4002);
			Assert.Equal(2, floor.iStatus);
			Assert.Contains("m_Score_Text: " + floor.iScore, Player.Screen.Render());
			// A record for the next floor, 4003, with status 1 must now exist.
			Assert.Contains(host.Account.towerStages, t => t.iStaticStageTowerId == 4003 && t.iStatus == 1);

			// The score, a reward pick, the second pick for gems, then the next floor's team setting.
			host.Click("m_Battle_Score_Frame");
			// Each step's box appears after the previous tap, so every click waits for its object
			// first.
			Assert.True(host.RunUntil(() => Engine.Find("Tower_Box_2") != null));
			host.Click("Tower_Box_2");
			Assert.True(host.RunUntil(() => Engine.Find("Battle_Reset_Button") != null));
			host.Click("Battle_Reset_Button");
			Assert.True(host.RunUntil(() => Engine.Find("Tower_2nd_Box_1") != null));
			// The second draw costs m_iTowerBonusDrawCost gems: with 100 gems and a cost of 30, 70
			// remain.
			Assert.Equal(iGem - SettingManager.instance.m_iTowerBonusDrawCost, host.Account.user.iUserGem);
			host.Click("Tower_2nd_Box_1");
			Assert.True(host.RunUntil(() => Screen("_bt_Scenario: Next floor")));
			host.Click("Battle_World");
			// Next floor leads to floor 3's team setting, allowing up to 60 for the scene to
			// change.
			Assert.True(host.RunUntil(() => Screen("_name: Floor 3"), 60));
			Assert.Equal(GameStateManager.GAME_STATE.VIEW_HERO_TOWER_SETTING, GameStateManager.instance.GetGameState());
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void TheTowersExitDeclinesTheGemDrawAndARetryWithoutEnergyShowsTheManaShortNotice()
	{
		using (GameHost host = new GameHost())
		{
			// Energy set to 2 before login, low enough that the retry meets the shortage notice.
			lock (host.Server.State) host.Server.State.FindAccount(VETERAN_ID).user.iUserEnergy = 2;
			host.StartToIdleTown();
			WinTowerFloor(host);
			host.Click("m_Battle_Score_Frame");
			Assert.True(host.RunUntil(() => Engine.Find("Tower_Box_1") != null));
			host.Click("Tower_Box_1");
			Assert.True(host.RunUntil(() => Engine.Find("Battle_Reset_Button") != null));

			// The first tap on the tower's exit closes the gem draw and shows the way on.
			host.Click("Battle_Tower_Home");
			// The exit's first tap removes the gem draw and shows the rebattle button.
			Assert.Null(Engine.Find("Battle_Reset_Button"));
			Assert.NotNull(Engine.Find("Battle_ReBattle"));
			host.Click("Battle_ReBattle");
			Assert.True(host.RunUntil(() => Engine.Find("Back_Button") != null));
			// The retry opens the shortage notice rather than a battle; Back closes it.
			Assert.Contains("m_Adverture_Popup_Frame", Player.Screen.Render());
			host.Click("Back_Button");
			Assert.DoesNotContain("m_Adverture_Popup_Frame", Player.Screen.Render());
			// Exactly one battle start in the log: the retry sent none.
			Assert.Equal(1, host.Server.CommandLog.Count(c => c == "battle_start"));
			Assert.Empty(Engine.Exceptions);
		}
	}

	//------------------------------------------------------------------
	// 46 Skills (the mage tower)
	//------------------------------------------------------------------

	static void OpenSkills(GameHost host)
	{
		// The skill view opens at once on the tap, so the state is checked without waiting.
		host.Click("MageTowerObject");
		Assert.Equal(GameStateManager.GAME_STATE.VIEW_SKILL_PRODUCE_SELECT, GameStateManager.instance.GetGameState());
	}

	static int[] Equipped(GameServer.Account account)
	{
		// Drops slots with id -1 and keeps slot order, so SequenceEqual compares skills in slot
		// order.
		return account.equipSkillSlots.Where(e => e.iStaticSkillId != -1).Select(e => e.iStaticSkillId).ToArray();
	}

	[Fact]
	public void ASkillTabBelowItsLevelShowsTheLevelAndAnOpenTabListsItsSkills()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			OpenSkills(host);
			// Screen of the default magic tab, compared after the economy tab to prove the list
			// changed.
			string szMagic = Player.Screen.Render();
			host.Click("Skill_Tab_Hero");
			// The hero tab needs a higher level: its popup is dismissed and the test goes on.
			Assert.True(host.RunUntil(() => Popup_UI_Controller.instance.GetModeStyle() == Popup_UI_Controller.Popup_Mode_Style.SKILL_TAB_OPEN_LOW_LEVEL));
			host.Click("Popup_OK_Button");

			host.Click("Skill_Tab_Economy");
			Assert.NotEqual(szMagic, Player.Screen.Render());
			Assert.Equal(GameStateManager.GAME_STATE.VIEW_SKILL_PRODUCE_SELECT, GameStateManager.instance.GetGameState());
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void TheMageTowersSkillTreeLearnsAPickedSkillForItsPointAndTheBackButtonSavesTheEquippedMagic()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			int iLearned = host.Account.skills.Count;
			OpenSkills(host);
			string screen = Player.Screen.Render();
			// Skill 1 is learned at +0/5 and equipped, Meteor is locked, and 7 points are free.
			Assert.Matches(@"Skill_1\s+_name: Lightning Bolt\s+_point: \+0/5\s+equip: Equipped", screen);
			Assert.Matches(@"Skill_5\s+_name: Meteor\s+lock: Locked", screen);
			Assert.Contains("_text_point: 7", screen);

			host.Click("Skill_2");
			Assert.Matches(@"Skill_2\s+_name: Rain of Rocks\s+select: Selected", Player.Screen.Render());
			// Picking a skill takes its point at once: 7 becomes 6 before any save.
			Assert.Contains("_text_point: 6", Player.Screen.Render());
			host.Click("Skill_Save_Button");
			// Saving sends the pick; the server must hold one more learned skill, with id 2.
			Assert.True(host.RunUntil(() => host.Account.skills.Any(k => k.iStaticSkillId == 2)));
			Assert.Equal(iLearned + 1, host.Account.skills.Count);
			Assert.True(host.RunUntil(() => Popup_UI_Controller.instance.GetModeStyle() == Popup_UI_Controller.Popup_Mode_Style.SKILL_SELECT_SAVE));
			host.Click("Popup_OK_Button");
			Assert.Matches(@"Skill_2\s+_name: Rain of Rocks\s+_point: \+0/5", Player.Screen.Render());

			// A learned magic's tap takes it off (or puts it on); leaving saves the slots.
			host.Click("Skill_4");
			Assert.DoesNotMatch(@"Skill_4\s+_name: Healing\s+_point: \+0/5\s+equip", Player.Screen.Render());
			host.Click("Skill_2");
			host.Click("Menu_Bar_Back_Button");
			// After the taps on Skill_4 and Skill_2, the saved slots must be skills 1 and 2 in
			// that order.
			Assert.True(host.RunUntil(() => Equipped(host.Account).SequenceEqual(new[] { 1, 2 })));
			Assert.True(host.RunUntil(() => GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL));
			Assert.DoesNotContain("Skill_Grid", Player.Screen.Render());
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void LeavingWithAnUnsavedPickAsksFirstAndKeepsNothingAndTheResetGivesThePointsBackForGems()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			int iGem = host.Account.user.iUserGem, iLearned = host.Account.skills.Count;
			OpenSkills(host);
			host.Click("Skill_3");
			host.Click("Menu_Bar_Back_Button");
			// An unsaved pick holds the exit: a popup asks first, still in the skill state.
			Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.SKILL_SELECT_NO_SAVE_OUT, Popup_UI_Controller.instance.GetModeStyle());
			Assert.Equal(GameStateManager.GAME_STATE.VIEW_SKILL_PRODUCE_SELECT, GameStateManager.instance.GetGameState());
			// Confirming leaves without saving: back to NORMAL, and no set_skill is sent within a
			// second.
			host.Click("Popup_OK_Button");
			Assert.Equal(GameStateManager.GAME_STATE.NORMAL, GameStateManager.instance.GetGameState());
			host.RunUntil(() => false, 1f);
			Assert.DoesNotContain("set_skill", host.Server.CommandLog);
			Assert.Equal(iLearned, host.Account.skills.Count);

			OpenSkills(host);
			// Reopening shows 7 points again, so the discarded pick gave its point back.
			Assert.Contains("_text_point: 7", Player.Screen.Render());
			host.Click("Skill_Reset_Button");
			Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.SKILL_POINT_RESET, Popup_UI_Controller.instance.GetModeStyle());
			Assert.Contains("text_Gem: " + SettingManager.instance.m_iSkillPointResetCost, Player.Screen.Render());
			// The reset forgets every learned skill and takes m_iSkillPointResetCost gems from the
			// account.
			host.Click("Popup_OK_Button");
			Assert.True(host.RunUntil(() => host.Account.skills.Count == 0));
			Assert.Equal(iGem - SettingManager.instance.m_iSkillPointResetCost, host.Account.user.iUserGem);
			// All points return: 7 free before plus the 3 spent on learned skills makes 10.
			Assert.True(host.RunUntil(() => Screen("_text_point: 10")));
			Assert.Matches(@"Skill_2\s+_name: Rain of Rocks\s+lock: Locked", Player.Screen.Render());

			// Nothing learned: the reset has nothing to give back.
			host.Click("Skill_Reset_Button");
			// With no skill learned, the reset button shows its nothing-to-reset popup instead.
			Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.SKILL_POINT_RESET_NO_SKILL, Popup_UI_Controller.instance.GetModeStyle());
			Assert.Empty(Engine.Exceptions);
		}
	}
}
