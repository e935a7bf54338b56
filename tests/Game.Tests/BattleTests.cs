/*
 * Drives the game end to end through a GameHost. Each test starts a host, reaches the idle town,
 * clicks objects by name and runs the host until a condition holds. It then checks the rendered
 * screen text, engine state, and the server's account and command log. ToBattle, Result and
 * DeclineAllyToTown carry the shared path from town into a battle, to its result frame and back to
 * town; OnlyTheLeader trims the team first so that stage 102 is lost. Server state is read or
 * written under a lock on host.Server.State, and every write there is paired with the same write
 * on UserManager so client and server agree.
 */
using System.Linq;
using UnityEngine.StandIn;
using Xunit;

/// <summary>The battle: its start, the waves, speed and boost, items and drops, the result and the way back.</summary>
public class BattleTests
{
	/// <summary>
	/// The exp a won Stage_102 is expected to give on the result screen and the account; with the
	/// exp boost the tests expect STAGE_EXP * 3 / 2, which is 20 * 3 / 2 = 30 in integer
	/// arithmetic.
	/// </summary>
	const int STAGE_EXP = 20;

	/// <summary>From the idle town through the story map (or its tab) and the team setting, with the
	/// last ally taken, into the battle scene.</summary>
	static void ToBattle(GameHost host, string szStage, string szTab = null)
	{
		// The clicks must come in this order because each one opens the screen that holds the next
		// button.
		host.Click("Story_Button");
		host.Click("Node_Balloon_1");
		// Only when the stage sits on another tab is that tab clicked, and the run then waits
		// until the stage's object exists, since clicking it earlier would find nothing.
		if (szTab != null)
		{
			host.Click(szTab);
			Assert.True(host.RunUntil(() => Engine.Find(szStage) != null));
		}
		host.Click(szStage);
		host.Click("bt_OK");
		// The team setting screen is recognised by the hero name it renders; the ally is picked
		// only once it is up.
		Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_Hero_Name: Aria")));
		host.Click("m_Script_Setting_Friend");
		host.Click("bt_battle");
		// Returns as soon as the battle scene index is loaded, before the battle plays, so callers
		// still wait for the battle's own objects.
		Assert.True(host.RunUntil(() => UnityEngine.Application.loadedLevel == (int)GameLoopManager.GAME_SCENE.BATTLE));
	}

	static bool Result(GameHost host)
	{
		// Passes a bound of 300 rather than the one RunUntil uses when none is given, because the
		// whole battle plays out before the result frame turns active; false means it never did,
		// and every caller asserts on it.
		return host.RunUntil(() => WinLose_Controller.instance.m_Battle_Result_Frame.activeSelf, 300);
	}

	/// <summary>The ally invitation after the battle declined: the town loads with its full sync.</summary>
	static void DeclineAllyToTown(GameHost host)
	{
		// The invitation appears only after a result screen button is clicked; waiting for
		// Join_Cancel_Button keeps the click from landing before the popup exists.
		Assert.True(host.RunUntil(() => Engine.Find("Join_Cancel_Button") != null, 20));
		host.Click("Join_Cancel_Button");
		// Both conditions must hold: the battle scene has been left and the game loop is back at
		// INGAME, so the town is loaded before the test reads its screen.
		Assert.True(host.RunUntil(() => UnityEngine.Application.loadedLevel != (int)GameLoopManager.GAME_SCENE.BATTLE
			&& GameLoopManager.instance.GetGameState() == GameLoopManager.INIT_STEP.INGAME, 60));
	}

	/// <summary>The team without its troops (the hero list's team bar): the leader and the ally lose stage 102.</summary>
	static void OnlyTheLeader(GameHost host)
	{
		host.Click("Hero_Button");
		// The same slot is clicked twice; the wait below confirms the result on the server side as
		// a single equipped unit slot.
		host.Click("_slot_2");
		host.Click("_slot_2");
		host.Click("Menu_Bar_Back_Button");
		Assert.True(host.RunUntil(() => host.Account.equipUnitSlots.Count == 1));
	}

	/// <summary>Items and units held, each stack counted by its number.</summary>
	static int Owned(GameHost host)
	{
		// Sums stack sizes, not stack counts: two item stacks of 3 and one unit of 1 give 7. The
		// lock takes items and units from one server state.
		lock (host.Server.State) return host.Account.items.Sum(i => i.iItemNumber) + host.Account.units.Sum(u => u.iUnitNumber);
	}

	static int Count(string szText, string szPart)
	{
		// Counts occurrences by how much the text shrinks once they are removed: three "MeCard" (6
		// chars) shrink it by 18, and 18 / 6 = 3. szPart must not be empty, and Replace is
		// case-sensitive, so "MeCard" is not found inside "EnemyCard".
		return (szText.Length - szText.Replace(szPart, string.Empty).Length) / szPart.Length;
	}

	[Fact]
	public void AStagesBattleTakesTheEnergyAndLoadsBothSidesCardsAsTheReplyGivesThem()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			int iEnergy = host.Account.user.iUserEnergy;
			// The account's energy is read before the battle so that the cost can be checked
			// below.
			ToBattle(host, "Stage_102");
			Assert.True(host.RunUntil(() => Engine.Find("Battle_Start(Clone)") != null));
			string screen = Player.Screen.Render();
			Assert.Contains("m_objMeName: Veteran", screen);
			Assert.Contains("m_objEnemyName: Goblin Band", screen);
			Assert.Contains("m_My_Unit_Info_Text: Alden the Squire LV3", screen);
			// Mine: the team's leader and troops and the ally; the enemy: the reply's first wave.
			Assert.Equal(host.Account.equipUnitSlots.Count + 1, Count(screen, "MeCard"));
			// The enemy side is checked against the first wave of the enemy info the battle reply
			// gave, not against a fixed number.
			Assert.Equal(BattleManager.instance.GetBattleEnemyInfo().listEnemyWave[0].enemyUnit_list.Count, Count(screen, "EnemyCard"));
			// Stage_102 is expected to take 2 energy.
			Assert.Equal(iEnergy - 2, host.Account.user.iUserEnergy);
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void AFullItemInventoryShowsTheSlotLimitPopupAndStartsNoBattle()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			// Setting the maximum slot count to the number of items the ItemManager holds makes
			// the inventory count as full, so bt_battle is refused.
			SettingManager.instance.m_iNowMaxItemSlot = ItemManager.instance.m_AllItemInfoList.Count;
			host.Click("Story_Button");
			host.Click("Node_Balloon_1");
			// The path is clicked by hand instead of through ToBattle, which asserts that the
			// battle scene loads.
			host.Click("Stage_102");
			host.Click("bt_OK");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_Hero_Name: Aria")));
			host.Click("m_Script_Setting_Friend");
			host.Click("bt_battle");
			Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.BATTLE_LIMIT_ITEM_SLOT, Popup_UI_Controller.instance.GetModeStyle());
			Assert.Contains("Stage_102", Player.Screen.Render());
			// Waiting until no request is pending before checking account.battle shows that no
			// battle was started, rather than one whose reply has not arrived yet.
			Assert.True(host.RunUntil(() => UnityEngine.WWW.pendingCount == 0));
			Assert.Null(host.Account.battle);
		}
	}

	[Fact]
	public void ABattlePlaysItsWavesWithDamageNumbersAndAnAliveAfterEachAndTheNumbersDecideTheWin()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			ToBattle(host, "Stage_102");
			// A rendered label starting with a minus is a damage number; 60 bounds the wait for
			// the first hit.
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_LabelNormal: -"), 60));
			Assert.True(Result(host));
			string screen = Player.Screen.Render();
			Assert.Contains("m_Battle_Wind_Title_Text: Victory!", screen);
			Assert.Contains("m_Battle_Scenario_Exp_Text: " + STAGE_EXP, screen);
			// Every enemy card of the last wave is down; the server has the win the numbers gave.
			Assert.All(Enumerable.Range(0, 20).Select(i => Engine.Find("EnemyCard" + i)).Where(c => c != null), c => Assert.True(c.GetComponent<CardAniObject>().GetDead()));
			Assert.True(host.Account.battle.bWon);
			// Three "alive" commands, one after each wave, as the test name expects for this
			// stage.
			Assert.Equal(3, host.Server.CommandLog.Count(c => c == "alive"));
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void TheSpeedButtonStepsThePlaybackAndTheBoostButtonWithoutABoostShowsItsTip()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			ToBattle(host, "Stage_102");
			Assert.True(host.RunUntil(() => Engine.Find("m_Popup_Skip_Button") != null, 30));
			// With no boost the playback starts at 3; the speed button steps it to 4 and back, and
			// the skip button only shows its tip and leaves the scale unchanged.
			Assert.Equal(3f, UnityEngine.Time.timeScale);
			host.Click("m_Popup_Speed_Button");
			Assert.Contains("Speed_number: *2", Player.Screen.Render());
			Assert.Equal(4f, UnityEngine.Time.timeScale);
			host.Click("m_Popup_Skip_Button");
			Assert.Contains("objTipText: Boost items raise your power for the next battle.", Player.Screen.Render());
			Assert.Equal(4f, UnityEngine.Time.timeScale);
			host.Click("m_Popup_Speed_Button");
			Assert.Contains("Speed_number: *1", Player.Screen.Render());
			Assert.Equal(3f, UnityEngine.Time.timeScale);
			// After two clicks of the speed button the stored speed step is back to 0.
			Assert.Equal(0, UnityEngine.PlayerPrefs.GetInt("BattleSpeedStep"));
		}
	}

	[Fact]
	public void WithABoostTheBoostButtonSwitchesTheSkipSpeedOnAndOff()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			// The boost end is set an hour ahead on both the server clock and the client's command
			// time, so both sides see an active boost.
			lock (host.Server.State) host.Account.user.iBattleBoostEndTime = GameServer.GameState.Clock() + 3600;
			UserManager.instance.UserInfoValue.iBattleBoostEndTime = UserManager.instance.GetCommandTime() + 3600;
			ToBattle(host, "Stage_102");
			Assert.True(host.RunUntil(() => Engine.Find("m_Popup_Skip_Button") != null, 30));
			// Speed is stepped first, so that turning the skip off is expected to land on 4, not
			// 3.
			host.Click("m_Popup_Speed_Button");
			host.Click("m_Popup_Skip_Button");
			Assert.Equal(SettingManager.instance.m_fSkipBattleSpeed, UnityEngine.Time.timeScale);
			Assert.DoesNotContain("Boost off", Player.Screen.Render());
			host.Click("m_Popup_Skip_Button");
			Assert.Equal(4f, UnityEngine.Time.timeScale);
			Assert.Contains("_boost: Boost off", Player.Screen.Render());
		}
	}

	[Fact]
	public void TheStartPanelShowsTheWornItemsAndADroppedBoxIsTappedUpIntoTheWaveRewardBar()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			int iCoins = host.Account.user.iUserCoin, iGems = host.Account.user.iUserGem;
			int iWorn = host.Account.items.Count(i => i.bItemEquip);
			// Stage_9001 sits on the Event_Tab, so ToBattle clicks the tab and waits for the
			// stage.
			ToBattle(host, "Stage_9001", "Event_Tab");
			Assert.True(host.RunUntil(() => Engine.Find("Battle_Start(Clone)") != null));
			Assert.Equal(iWorn, Count(Player.Screen.Render(), "_Item_case(Clone)"));
			// The worn items fight: their attack goes onto the leader's card.
			BattleUserManager.BattleUserInfo items = BattleUserManager.instance.GetItemBufferMeInfo();
			Assert.Equal(iWorn, items.listEquipItem.Count(i => i.iStaticItemId > 0));
			CardAniObject leader = Engine.Find("MeCard0").GetComponent<CardAniObject>();
			UnitTable leaderTable = TableManager.instance.GetUnitTableOnStaticId(leader.GetUnitInfo().iID);
			Assert.True(items.fAttack > 0);
			// The check is "at least" the table attack plus the item attack, which leaves room for
			// other bonuses on the card.
			Assert.True(leader.GetUnitInfo().iAttack >= leaderTable.iAttack + (int)items.fAttack);

			Assert.True(host.RunUntil(() => Engine.Find("Battle_Drop_Item") != null, 300));
			BattleAniController box = Engine.Find("Battle_Drop_Item").GetComponent<BattleAniController>();
			// The box's coin and gem are read before the click so that the labels can be compared
			// with them.
			int iCoin = box.GetCoin(), iGem = box.GetGem();
			host.Click("Battle_Drop_Item");
			string screen = Player.Screen.Render();
			// A box is expected to show its coin when it has any, otherwise its gem.
			Assert.Contains((iCoin > 0 ? "_coin: +" + iCoin : "_gem: +" + iGem), screen);
			Assert.Contains("_info_coin: " + iCoin, screen);
			Assert.Contains("_info_box: *1", screen);

			Assert.True(Result(host));
			lock (host.Server.State)
			{
				var drops = host.Account.battle.rewardListForEachWave.SelectMany(w => w).ToList();
				// This stage is expected to drop three rewards across its waves, and the server
				// adds exactly their coins and gems.
				Assert.Equal(3, drops.Count);
				Assert.Equal(iCoins + drops.Sum(r => r.iCoin), host.Account.user.iUserCoin);
				Assert.Equal(iGems + drops.Sum(r => r.iGem), host.Account.user.iUserGem);
			}
		}
	}

	[Fact]
	public void ABoughtExpBoostRaisesAWonStagesExpAndTheResultAndTheTownShowItsTime()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			int iExp = host.Account.user.iUserExp, iGem = host.Account.user.iUserGem, iOwned = Owned(host);
			// The hot item tab's first card, the Exp Boost (tb_useitem: an hour), for its gems.
			host.Click("MenuTouch");
			host.Click("Shop_Button");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("Name_02: Coins")));
			host.Click("Cash_Tab_HotItem");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("Name_02: Hot")));
			host.Click("[Card]41_Goods", 1);
			host.Click("bt_OK");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("Purchase complete.")));
			// The Exp Boost costs 20 gems.
			Assert.Equal(iGem - 20, host.Account.user.iUserGem);
			// The number owned is unchanged: the boost is not held as an item or a unit.
			Assert.Equal(iOwned, Owned(host));
			// The range allows up to ten seconds of clock between the purchase and this check.
			Assert.InRange(host.Account.user.iExpUpEndTime - GameServer.GameState.Clock(), 3590, 3600);
			host.Click("OK_Button");
			host.Click("Menu_Bar_Back_Button");

			ToBattle(host, "Stage_102");
			Assert.True(Result(host));
			// Matches any timer text that begins with 00:5, as an hour bought moments before shows
			// on the result screen.
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("_text_time: 00:5")));
			string screen = Player.Screen.Render();
			Assert.Contains("m_Battle_Scenario_Exp_Text: " + STAGE_EXP * 3 / 2, screen);
			Assert.Contains("Battle_EXP_Boost(Clone)", screen);
			Assert.Equal(iExp + STAGE_EXP * 3 / 2, host.Account.user.iUserExp);
			host.Click("m_Battle_Box_Open_Button");
			Assert.True(host.RunUntil(() => Engine.Find("Battle_Home") != null, 10));
			host.Click("Battle_Home");
			DeclineAllyToTown(host);
			// Carriage returns are removed so the check holds for either line ending; the timer is
			// expected on the line right after ExpUp_Item_Timer.
			Assert.True(host.RunUntil(() => Player.Screen.Render().Replace("\r", "").Contains("ExpUp_Item_Timer\n      _text_time: 00:5")));
		}
	}

	[Fact]
	public void AWonStagesRewardBoxOpensAndHomeGoesBackToTheTownWithTheRewards()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			int iExp = host.Account.user.iUserExp;
			int iOwned = Owned(host);
			ToBattle(host, "Stage_102");
			Assert.True(Result(host));
			Assert.Contains("m_Battle_Scenario_Exp_Text: " + STAGE_EXP, Player.Screen.Render());
			host.Click("m_Battle_Box_Open_Button");
			Assert.True(host.RunUntil(() => Engine.Find("Battle_Home") != null, 10));
			Assert.NotNull(Engine.Find("Box_Reward"));
			Assert.Contains("_ReBattle: *2", Player.Screen.Render());
			host.Click("Battle_Home");
			// Home shows the ally invitation first, before the town loads.
			Assert.Contains("text_1title: Send a friend request to this ally?", Player.Screen.Render());
			DeclineAllyToTown(host);
			// The idle town again: its bars show the synced exp.
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_N_Exp_Text: " + (iExp + STAGE_EXP) + "/")));
			Assert.Equal(GameStateManager.GAME_STATE.NORMAL, GameStateManager.instance.GetGameState());
			Assert.Equal(iExp + STAGE_EXP, host.Account.user.iUserExp);
			// The opened box adds exactly one item or unit.
			Assert.Equal(iOwned + 1, Owned(host));
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void ALostBattleRevivedForGemsGoesOnAndReportsItsNewResult()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			OnlyTheLeader(host);
			ToBattle(host, "Stage_102");
			Assert.True(Result(host));
			string screen = Player.Screen.Render();
			Assert.Contains("_title: Defeat", screen);
			// The revive offer costs 10 gems, which the click below is expected to take.
			Assert.Contains("text_gem: *10", screen);
			Assert.False(host.Account.battle.bWon);
			int iGems = host.Account.user.iUserGem;
			host.Click("Battle_Reset_Button");
			// A second battle_result shows that the revived battle played on and reported again.
			Assert.True(host.RunUntil(() => host.Server.CommandLog.Count(c => c == "battle_result") == 2, 300));
			Assert.Equal(iGems - 10, host.Account.user.iUserGem);
			Assert.True(Result(host));
			// Whichever way the revived battle ends, the screen must match the result the server
			// holds.
			Assert.Equal(host.Account.battle.bWon, Player.Screen.Render().Contains("Victory!"));
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void ADeclinedReviveShowsTheLosePopupAndItsCountdownEndsTheBattle()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			OnlyTheLeader(host);
			int iExp = host.Account.user.iUserExp;
			ToBattle(host, "Stage_102");
			Assert.True(Result(host));
			host.Click("Battle_NoReset_Button");
			Assert.Contains("m_Result_Lose_Frame", Player.Screen.Render());
			// A declined revive gives no exp, checked on the lose popup and again on the account
			// below.
			Assert.Contains("m_Lose_Reward_Exp_text: 0", Player.Screen.Render());
			DeclineAllyToTown(host);
			// The battle was started from the story map, which opens again.
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("Node_Balloon_1")));
			Assert.Equal(iExp, host.Account.user.iUserExp);
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void TooFewGemsToReviveOpenTheBattleGemShopWhoseMarketPurchaseStaysUnpaid()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			OnlyTheLeader(host);
			ToBattle(host, "Stage_102");
			Assert.True(Result(host));
			// Gems are set to 5 on both sides, below the 10 a revive costs.
			lock (host.Server.State) host.Account.user.iUserGem = 5;
			UserManager.instance.UserInfoValue.iUserGem = 5;
			host.Click("Battle_Reset_Button");
			Assert.True(host.RunUntil(() => Engine.Find("Reward_gem") != null));
			Assert.Contains("PriceInfo: 50Gems", Player.Screen.Render());
			// The battle packs (the view's two slots), none of another tab.
			Assert.Contains("PriceInfo: 100Gems", Player.Screen.Render());
			// Exactly two prices are expected: the battle packs only.
			Assert.Equal(2, Count(Player.Screen.Render(), "PriceInfo:"));
			host.Click("Reward_gem", 1);
			Assert.Contains("_text_(info): Buy 50Gems(Gem Pouch) for $0.99?", Player.Screen.Render());
			host.Click("bt_1_Button");
			// The market purchase is only prepared; it is never paid, so the gems stay at 5.
			Assert.True(host.RunUntil(() => host.Server.CommandLog.Contains("ready_buy_cash_product") && UnityEngine.WWW.pendingCount == 0));
			Assert.Equal(5, host.Account.user.iUserGem);
			// DoesNotContain on the log compares whole entries, so "ready_buy_cash_product" does
			// not count as a match.
			Assert.DoesNotContain("buy_cash_product", host.Server.CommandLog);
			host.Click("Battle_Cash_Close");
			Assert.Contains("Battle_Reset_Button", Player.Screen.Render());
			Assert.DoesNotContain("m_Battle_Cash_Frame", Player.Screen.Render());
			// No continue command was sent, so closing the shop leaves the battle unrevived.
			Assert.DoesNotContain("scenario_battle_continue", host.Server.CommandLog);
		}
	}

	[Fact]
	public void TheWorldButtonOpensTheStoryMapInTownAndTheRetryButtonTheStagesNodeWithTheStageChosen()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			ToBattle(host, "Stage_101");
			Assert.True(Result(host));
			host.Click("m_Battle_Box_Open_Button");
			Assert.True(host.RunUntil(() => Engine.Find("Battle_World") != null, 10));
			host.Click("Battle_World");
			DeclineAllyToTown(host);
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("Node_Balloon_1")));
			// Stage_101 not being on screen means the map opened without a stage chosen.
			Assert.DoesNotContain("Stage_101", Player.Screen.Render());
			Assert.Equal(GameStateManager.GAME_STATE.VIEW_STORYMAP_MODE, GameStateManager.instance.GetGameState());

			host.Click("m_Scenario_Back_Button");
			Assert.True(host.RunUntil(() => GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL));
			ToBattle(host, "Stage_101");
			Assert.True(Result(host));
			host.Click("m_Battle_Box_Open_Button");
			Assert.True(host.RunUntil(() => Engine.Find("Battle_ReBattle") != null, 10));
			host.Click("Battle_ReBattle");
			DeclineAllyToTown(host);
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("Stage_101")));
			// Retry opens the stage's node with stage 101 already selected.
			Assert.Equal(101, StoryManager.instance.GetSelectStageNumber());
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void TheAllyInvitationsYesSendsAFriendRequestAndItsAnswersOkGoesHome()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			ToBattle(host, "Stage_102");
			Assert.True(Result(host));
			// The ally's id is read while the battle still holds the ally's info, before leaving
			// the scene.
			long lAlly = BattlePlayerManager.instance.GetAlliesUnitInfo().iFriendUserId;
			host.Click("m_Battle_Box_Open_Button");
			Assert.True(host.RunUntil(() => Engine.Find("Battle_Home") != null, 10));
			host.Click("Battle_Home");
			host.Click("Join_Ok_Button");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("_Title_Contents: Ally joined.")));
			// The friend request is expected as a mail from this account in the ally's server-side
			// mailbox.
			lock (host.Server.State)
				Assert.Contains(host.Server.State.FindAccount(lAlly).mails, m => m.iFromUserId == host.Account.iAccountId);
			host.Click("Join_Close_Button");
			Assert.True(host.RunUntil(() => UnityEngine.Application.loadedLevel != (int)GameLoopManager.GAME_SCENE.BATTLE
				&& GameLoopManager.instance.GetGameState() == GameLoopManager.INIT_STEP.INGAME, 60));
			Assert.Empty(Engine.Exceptions);
		}
	}
}
