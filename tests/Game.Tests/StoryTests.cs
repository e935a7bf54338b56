/*
 * Each test seeds account 900, or a new player's udid, on the host's server under its lock. It
 * walks the town by clicking named objects, then checks both the rendered screen and the
 * server-side account. The tests use quest category 0 for the main quest, 1 for sub quests and 2
 * for the level quest. A static quest id of -1 marks an empty slot. Pointed and Formation read the
 * tutorial pointer and the formation panel from the rendered screen text.
 */
using System.Linq;
using UnityEngine.StandIn;
using Xunit;

/// <summary>Quests, the main tutorial, the story map and its stages, the team setting.</summary>
public class StoryTests
{
	/// <summary>
	/// Returns the first quest of the category, read under the server state lock. First throws if
	/// the account has none of that category, which fails the test.
	/// </summary>
	static GameServer.QuestDto Quest(GameHost host, int iCategory)
	{
		lock (host.Server.State) return host.Account.quests.First(q => q.iQuestCategory == iCategory);
	}

	[Fact]
	public void AFinishedQuestPaysItsRewardAndTheNextQuestOpensFromTheQuestBar()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			// Coins are noted first, so the 800-coin reward is measured as a difference.
			int iCoin = host.Account.user.iUserCoin;

			host.Click("m_Quest_Level");
			string screen = Player.Screen.Render();
			Assert.Contains("_Title: Wider Lands", screen);
			Assert.Contains("_Count: 1 / 1", screen);
			host.Click("Popup_Quest_Finish_Button");
			// Finishing the level quest moves the category-2 slot to static quest 1004. The
			// screen's coin text is then awaited, because the top bar updates after the account
			// does.
			Assert.True(host.RunUntil(() => Quest(host, 2).iStaticQuestId == 1004));
			Assert.Equal(iCoin + 800, host.Account.user.iUserCoin);
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_N_Coin_Text: " + (iCoin + 800))));

			host.Click("m_Quest_Level");
			Assert.Contains("_Title: Veteran", Player.Screen.Render());
			host.Click("Popup_OK_Button");
			// OK on the new level quest is expected to set its server step to 2.
			Assert.True(host.RunUntil(() => Quest(host, 2).iQuestStep == 2));

			// The last level quest done, the bar's icons and the list's slots still agree.
			Assert.True(host.RunUntil(() => QuestManager.instance.GetLevelQusetInfoStaticId(1004).iQuestStep == 2));
			host.Click("m_Quest_Level");
			host.Click("Popup_Quest_Finish_Button");
			// -1 means the level slot is now empty.
			Assert.True(host.RunUntil(() => Quest(host, 2).iStaticQuestId == -1));
			host.Click("Quest_Shop_Button");
			// Buys two sub quests. Each round clicks scroll row 1, confirms, waits for the bought
			// message and closes it.
			for (int i = 0; i < 2; i++)
			{
				host.Click("r_Quest_Scroll_Item", 1);
				host.Click("Popup_OK_Button");
				Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("Quest bought.")));
				host.Click("Popup_OK_Button");
			}
			host.Click("Menu_Bar_Back_Button");
			// The second sub icon only exists once the bar has been refilled, so the test waits
			// for it before clicking.
			Assert.True(host.RunUntil(() => Engine.Find("m_Quest_Sub_02") != null));
			host.Click("m_Quest_Sub_01");
			Assert.Contains("_Title: Drill Sergeant", Player.Screen.Render());
			host.Click("Popup_OK_Button");
			host.Click("m_Quest_Sub_02");
			Assert.Contains("_Title: Goblin Hunt", Player.Screen.Render());
			host.Click("Popup_OK_Button");
			host.Click("m_Quest_Level");
			// With the level slot empty, the level icon is expected to open Bread for All.
			Assert.Contains("_Title: Bread for All", Player.Screen.Render());
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void WithNoMainOrLevelQuestEachQuestBarIconOpensTheSubQuestItShows()
	{
		using (GameHost host = new GameHost())
		{
			lock (host.Server.State)
			{
				// Empties every slot outside category 1 and puts quest 2002 at step 1 into any
				// empty sub slot, so only sub quests fill the bar.
				foreach (GameServer.QuestDto quest in host.Server.State.FindAccount(900).quests)
				{
					if (quest.iQuestCategory != 1) quest.iStaticQuestId = -1;
					else if (quest.iStaticQuestId == -1) { quest.iStaticQuestId = 2002; quest.iQuestStep = 1; }
				}
			}
			host.StartToIdleTown();
			// The empty slot the bar turns on after its last icon opens nothing.
			host.Click("m_Quest_Sub_02");
			Assert.DoesNotContain("m_Popup_Quest_Frame", Player.Screen.Render());
			host.Click("m_Quest_Sub_01");
			Assert.Contains("_Title: Drill Sergeant", Player.Screen.Render());
			host.Back();
			// With no main quest, the main icon is expected to show the other sub quest.
			host.Click("m_Quest_Main");
			Assert.Contains("_Title: Bread for All", Player.Screen.Render());
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void ARunningSubQuestIsDeletedAndTheShopSellsAndRefreshesSubQuests()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			host.Click("m_Quest_Sub_01");
			Assert.Contains("_Title: Bread for All", Player.Screen.Render());
			// Deleting empties the sub slot on the server and returns the game state to NORMAL.
			host.Click("Popup_Quest_Delete_Button");
			Assert.True(host.RunUntil(() => Quest(host, 1).iStaticQuestId == -1));
			Assert.Equal(GameStateManager.GAME_STATE.NORMAL, GameStateManager.instance.GetGameState());

			// Both currencies are noted so the purchase and the refresh can each be seen in the
			// account.
			int iCoin = host.Account.user.iUserCoin, iGem = host.Account.user.iUserGem;
			host.Click("Quest_Shop_Button");
			Assert.Contains("_title: Drill Sergeant", Player.Screen.Render());
			host.Click("r_Quest_Scroll_Item", 1);
			// The sub quest on offer starts at a count of 0 out of 10.
			Assert.Contains("_Count: 0 / 10", Player.Screen.Render());
			host.Click("Popup_OK_Button");
			Assert.True(host.RunUntil(() => host.Account.user.iUserCoin < iCoin));
			Assert.Contains("Quest bought.", Player.Screen.Render());
			Assert.Equal(2002, Quest(host, 1).iStaticQuestId);
			host.Click("Popup_OK_Button");

			// The refresh confirm shows a 5-gem cost, and exactly 5 gems must leave the server
			// account.
			host.Click("Sub_Quest_Refresh_Button");
			Assert.Contains("text_Gem: 5", Player.Screen.Render());
			host.Click("Popup_OK_Button");
			Assert.True(host.RunUntil(() => host.Account.user.iUserGem == iGem - 5));
			int[] products;
			// The refreshed products are copied under the lock. Each product's title is looked up
			// in the client's sub-quest cache and must appear in the shop.
			lock (host.Server.State) products = host.Account.questProducts.Select(p => p.iStaticQuestId).ToArray();
			Assert.NotEmpty(products);
			foreach (int iProduct in products)
				Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("_title: " + QuestManager.instance.FindQuestSubCacheInfo(iProduct).szTitle)));
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void TheStoryMapShowsItsNodesStagesAndTabsAndItsHomeButtonLeaves()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			host.Click("Story_Button");
			Assert.Equal(GameStateManager.GAME_STATE.VIEW_STORYMAP_MODE, GameStateManager.instance.GetGameState());
			string screen = Player.Screen.Render();
			Assert.Contains("_name: Greenwood", screen);
			Assert.Contains("_name: Stonebridge", screen);

			// Opening node 1 lists its stages. The \r characters are stripped so the indented
			// multi-line matches hold with either line ending.
			host.Click("Node_Balloon_1");
			screen = Player.Screen.Render();
			// Stage 101 is expected to show as cleared and stage 103 as locked, each costing 2
			// mana.
			Assert.Contains("Stage_101\n          _title: Forest Edge\n          _Mana: *2\n          clear", screen.Replace("\r", ""));
			Assert.Contains("Stage_103\n          _title: Old Mill\n          _Mana: *2\n          lock", screen.Replace("\r", ""));
			host.Click("bt_Info");
			Assert.Contains("_name: 1-5  Orc Camp", Player.Screen.Render());
			Assert.Contains("text(EXP): +35", Player.Screen.Render());
			host.Click("bt_Back");
			// bt_Back closes the stage info and returns to the stage scroll, not to the node map.
			Assert.Equal(GameStateManager.GAME_STATE.VIEW_STORYMAP_SCROLL_MODE, GameStateManager.instance.GetGameState());

			host.Click("Event_Tab");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("_title: Gold Rush")));
			host.Click("Hero_Tab");
			Assert.Contains("_title: Hero Gauntlet", Player.Screen.Render());

			// The home button leaves the map for NORMAL and turns the world buildings back on.
			host.Click("m_Scenario_Back_Button");
			Assert.Equal(GameStateManager.GAME_STATE.NORMAL, GameStateManager.instance.GetGameState());
			Assert.True(BuildResourceManager.instance.m_objWorldBuild.activeSelf);
			Assert.DoesNotContain("Stage_101", Player.Screen.Render());
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void AStagesTeamSettingTakesTheChosenAllyIntoTheBattleRequest()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			// Energy is noted so the stage's 2-energy cost can be checked after the battle
			// request.
			int iEnergy = host.Account.user.iUserEnergy;
			host.Click("Story_Button");
			host.Click("Node_Balloon_1");
			host.Click("Stage_102");
			host.Click("bt_OK");
			Assert.Equal(GameStateManager.GAME_STATE.VIEW_FRIEND_UNIT_SETTING, GameStateManager.instance.GetGameState());
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_Hero_Name: Aria")));
			string screen = Player.Screen.Render();
			Assert.Contains("_name: 1-2  Goblin Trail", screen);
			Assert.Contains("_Level: +3", screen);

			// A troop slot's tap redraws the formation; the tabs choose the troops and the leader.
			host.Click("_slot_2");
			Assert.DoesNotContain("_Level: 12&", Player.Screen.Render());
			Assert.Contains("_Text_(Att)_data: 255", Player.Screen.Render());
			host.Click("Tab_Unit");
			host.Click("r_Unit_Scroll_Item", 1);
			Assert.Contains("_Level: 12&", Player.Screen.Render());
			host.Click("Tab_Hero");
			host.Click("m_Script_Setting_Hero", 2);
			Assert.Contains("_Text_(skill): Hero skill : Spell +5% (Elemental)", Player.Screen.Render());
			// The chosen leader's unit id is kept so the server's equip slots can be checked for
			// it.
			long lLeader = Total_Scroll_Manager.instance.GetHeroEquipInfo().UnitInfo.iUnitId;
			host.Click("Tab_Friend");

			UnityEngine.GameObject ally = Engine.Find("m_Script_Setting_Friend");
			// The ally's user id is read from its controller before equipping, for comparison with
			// the battle request.
			long lAlly = ally.GetComponent<Friend_Equip_Controller>().GetTotalFriendHeroInfo().m_AdventurerList.iUserId;
			host.Click("m_Script_Setting_Friend");
			Assert.Contains("_equip: Equipped", Player.Screen.Render());
			host.Click("bt_battle");
			Assert.True(host.RunUntil(() => host.Account.battle != null));
			Assert.Equal(102, host.Account.battle.iStageId);
			// The request must carry only the chosen ally.
			Assert.Equal(new[] { lAlly }, host.Account.battle.allies);
			Assert.Equal(iEnergy - 2, host.Account.user.iUserEnergy);
			Assert.Contains(host.Account.equipUnitSlots, s => s.iUnitId == lLeader);
		}
	}

	/// <summary>
	/// True when the rendered line for the named object is followed directly by a
	/// tutorial_point(Clone) line, with an optional \r and any indent between them. The name is
	/// used as a regex pattern as it stands, so it should hold no pattern characters.
	/// </summary>
	static bool Pointed(string szButton)
	{
		return System.Text.RegularExpressions.Regex.IsMatch(Player.Screen.Render(), szButton + @"\r?\n *tutorial_point\(Clone\)");
	}

	[Fact]
	public void ANewPlayersIntroPlaysOnceAndTheTutorialPointsAtTheBuildButtonUntilItIsPressed()
	{
		// Udid 3000020 logs in as a player whose intro story plays.
		using (GameHost host = new GameHost(udid: "3000020"))
		{
			host.StartToTown();
			// Three clicks step through the intro scenes up to the summon screen.
			for (int i = 0; i < 3; i++)
				host.Click("Story_Scene");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("text_Summons_booster")));
			host.Click("bt_call_booster");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_N_Coin_Text"), 30));
			Assert.True(host.RunUntil(() => UserManager.instance.GetNowNodeIdx() == 1));
			// The new player's scenario must start at stage 101 on node 1.
			lock (host.Server.State) Assert.Equal(101, host.Account.scenario.iStaticStageId);

			host.Click("m_Quest_Main");
			Assert.Contains("Story: Every town needs food. Build a farm!", Player.Screen.Render());
			host.Click("Story_Touch");
			Assert.Contains("_Title: A New Home", Player.Screen.Render());
			host.Click("Popup_OK_Button");
			Assert.True(host.RunUntil(() => Quest(host, 0).iQuestStep == 1));
			Assert.True(host.RunUntil(() => Pointed("Build_Button")));

			// The menu is opened first, so Build_Button can be pressed. Pressing it ends both the
			// pointer and tutorial mode.
			host.Click("MenuTouch");
			host.Click("Build_Button");
			Assert.False(Pointed("Build_Button"));
			Assert.False(Tutorial.instance.Tutorial_Mode_Flag());
			Assert.Empty(Engine.Exceptions);

			// Resets the engine and boots again against the same server with the same udid. The
			// intro must not play a second time.
			Engine.Reset();
			Player.Boot.Start(host.Server.Url, true);
			SettingManager.instance.m_strTestUDID = "3000020";
			host.StartToTown();
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_N_Coin_Text")));
			Assert.False(StoryManager.instance.GetStoryPlay());
		}
	}

	[Fact]
	public void TheFourthMainQuestsTutorialPointsAtTheStoryButtonAndOpeningTheStoryMapTakesTheStep()
	{
		using (GameHost host = new GameHost())
		{
			lock (host.Server.State)
			{
				// Main quest 4 at step 0 has not been accepted yet, so no pointer shows at first.
				GameServer.QuestDto main = host.Server.State.FindAccount(900).quests.First(q => q.iQuestCategory == 0);
				main.iStaticQuestId = 4;
				main.iQuestStep = 0;
			}
			host.StartToIdleTown();
			Assert.False(Pointed("Story_Button"));
			host.Click("m_Quest_Main");
			host.Click("Story_Touch");
			host.Click("Popup_OK_Button");
			Assert.True(host.RunUntil(() => Pointed("Story_Button")));
			// Opening the build menu must leave the pointer on Story_Button. Only opening the
			// story map takes the tutorial step.
			host.Click("Build_Button");
			Assert.True(Pointed("Story_Button"));
			host.Click("Menu_Bar_Back_Button");

			host.Click("Story_Button");
			Assert.False(Pointed("Story_Button"));
			Assert.False(Tutorial.instance.Tutorial_Mode_Flag());
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void TheQuestShopShowsTheShortagePopupsAndBuysNoFourthSubQuest()
	{
		using (GameHost host = new GameHost())
		{
			lock (host.Server.State)
			{
				GameServer.Account veteran = host.Server.State.FindAccount(900);
				// With 4 gems the 5-gem refresh cannot be paid, and with 250 coins the first row
				// cannot be bought, so each attempt raises a shortage popup.
				veteran.user.iUserGem = 4;
				veteran.user.iUserCoin = 250;
			}
			host.StartToIdleTown();
			host.Click("Quest_Shop_Button");
			host.Click("Sub_Quest_Refresh_Button");
			Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE, Popup_UI_Controller.instance.GetModeStyle());
			Assert.Contains("m_Popup_Normal_Frame(Clone)", Player.Screen.Render());
			// The shortage popup leaves the game state at QUEST_BUY.
			Assert.Equal(GameStateManager.GAME_STATE.QUEST_BUY, GameStateManager.instance.GetGameState());
			host.Click("Popup_NO_Button");

			host.Click("r_Quest_Scroll_Item");
			Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE, Popup_UI_Controller.instance.GetModeStyle());
			host.Click("Popup_NO_Button");

			// Adds two sub quests and 1,000 coins through the client's managers. The coin check
			// then passes, and the sub-quest limit is what refuses the buy.
			QuestManager.instance.AddSubQuest(2003, false, 0, 0);
			QuestManager.instance.AddSubQuest(2005, false, 0, 0);
			Game_Ui_Controller.instance.SetPlusCoin(1000);
			host.Click("r_Quest_Scroll_Item");
			Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.SUB_QUEST_NO_BUY, Popup_UI_Controller.instance.GetModeStyle());
			// The server account still holds 4 gems and 250 coins, so none of the refused buys
			// reached it.
			Assert.Equal(4, host.Account.user.iUserGem);
			Assert.Equal(250, host.Account.user.iUserCoin);
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void LockedNodesAndStagesAndATeamWithoutAllyOrEnergyShowTheirPopupsAndStartNoBattle()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			host.Click("Story_Button");
			// Node 2 and stage 103 are locked, and each shows the same notice popup.
			host.Click("Node_Balloon_2");
			Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.NOT_OPEN_STAGE_NODE, Popup_UI_Controller.instance.GetModeStyle());
			Assert.Contains("m_Popup_Notice_Frame(Clone)", Player.Screen.Render());
			host.Click("Popup_OK_Button");
			Assert.Equal(GameStateManager.GAME_STATE.VIEW_STORYMAP_MODE, GameStateManager.instance.GetGameState());

			host.Click("Node_Balloon_1");
			host.Click("Stage_103");
			Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.NOT_OPEN_STAGE_NODE, Popup_UI_Controller.instance.GetModeStyle());
			host.Click("Popup_OK_Button");
			// The event list must load before the Hero tab can show stage 9102.
			Assert.True(host.RunUntil(() => StoryManager.instance.GetStageEventList().Count > 0));
			host.Click("Hero_Tab");
			host.Click("Stage_9102");
			// Hero stage 9102 is refused for level, with a popup.
			Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.STORY_HERO_BATTLE_LOW_LEVEL, Popup_UI_Controller.instance.GetModeStyle());
			host.Click("Popup_OK_Button");

			host.Click("Story_Tab");
			host.Click("Stage_102");
			host.Click("bt_OK");
			// Battling without an equipped ally is refused with its own popup, and the team screen
			// is then redrawn.
			host.Click("bt_battle");
			Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.BATTLE_NO_EQUIP_ALLIANCE, Popup_UI_Controller.instance.GetModeStyle());
			host.Click("Popup_OK_Button");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_Hero_Name: Aria")));
			host.Click("m_Script_Setting_Friend");
			// Client energy is set to 1, below stage 102's cost of 2.
			UserManager.instance.UserInfoValue.iUserEnergy = 1;
			host.Click("bt_battle");
			Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.ENERGY_SHORTAGE, Popup_UI_Controller.instance.GetModeStyle());
			// The test waits until no request is pending, so a stray battle request would already
			// be on the server.
			Assert.True(host.RunUntil(() => UnityEngine.WWW.pendingCount == 0));
			Assert.Null(host.Account.battle);
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void AFinishedMainQuestPlaysTheStorySceneThatFollowsIt()
	{
		using (GameHost host = new GameHost())
		{
			lock (host.Server.State)
			{
				GameServer.QuestDto main = host.Server.State.FindAccount(900).quests.First(q => q.iQuestCategory == 0);
				// Step 2 with a count of 1 lets the main quest be finished at once.
				main.iQuestStep = 2;
				main.iCount = 1;
			}
			host.StartToIdleTown();
			int iCoin = host.Account.user.iUserCoin;
			host.Click("m_Quest_Main");
			host.Click("Popup_Quest_Finish_Button");
			// Finishing starts the following story scene right away. The reward of 1,500 coins
			// reaches the server while the scene plays.
			Assert.True(StoryManager.instance.GetStoryPlay());
			Assert.Contains("Story: With the Orc Chief gone, the town can grow in peace.", Player.Screen.Render());
			Assert.True(host.RunUntil(() => Quest(host, 0).iStaticQuestId == -1));
			Assert.Equal(iCoin + 1500, host.Account.user.iUserCoin);

			// Closing the scene returns the game to NORMAL, and only then is the new coin total
			// shown.
			host.Click("Story_Scene");
			Assert.False(StoryManager.instance.GetStoryPlay());
			Assert.Equal(GameStateManager.GAME_STATE.NORMAL, GameStateManager.instance.GetGameState());
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_N_Coin_Text: " + (iCoin + 1500))));
			Assert.Empty(Engine.Exceptions);
		}
	}

	/// <summary>
	/// Cuts the render from the formation bar's name up to the next mana data line. If either
	/// marker is missing, IndexOf returns -1 and the substring call throws, which fails the test.
	/// </summary>
	static string Formation()
	{
		string screen = Player.Screen.Render();
		int iStart = screen.IndexOf("m_N_Out_Soldier_Setting_Bar");
		return screen.Substring(iStart, screen.IndexOf("_Text_(Mana)_data", iStart) - iStart);
	}

	[Fact]
	public void AHeroBattleWantsItsThreeHeroesChosenOnItsTabAndPlaysWithThem()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			host.Click("Story_Button");
			host.Click("Node_Balloon_1");
			Assert.True(host.RunUntil(() => StoryManager.instance.GetStageEventList().Count > 0));
			host.Click("Hero_Tab");
			// Hero stage 9101 has no heroes chosen at first. Battle is refused and no request
			// reaches the server.
			host.Click("Stage_9101");
			host.Click("bt_OK");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_Hero_Name: Aria")));
			host.Click("m_Script_Setting_Friend");
			host.Click("bt_battle");
			Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.BATTLE_NO_EQUIP_HERO, Popup_UI_Controller.instance.GetModeStyle());
			Assert.True(host.RunUntil(() => UnityEngine.WWW.pendingCount == 0));
			Assert.Null(host.Account.battle);
			host.Click("Popup_OK_Button");

			// The formation stays as the story drew it while heroes are chosen and taken out.
			string szFormation = Formation();
			Assert.Contains("_Text_(HP)_data: ", szFormation);
			host.Click("Tab_Hero_Battle");
			// Equips heroes 1 to 3. Clicking hero 2 takes it out, leaving two equipped, and
			// clicking it again restores three.
			for (int i = 1; i <= 3; i++)
				host.Click("m_Script_Setting_Second_Arena_Hero", i);
			Assert.Equal(szFormation, Formation());
			host.Click("m_Script_Setting_Second_Arena_Hero", 2);
			Assert.Equal(szFormation, Formation());
			Assert.Equal(2, Player.Screen.Render().Split("_equip: Equipped").Length - 1);
			host.Click("m_Script_Setting_Second_Arena_Hero", 2);
			Assert.Equal(3, Total_Scroll_Manager.instance.GetArenaSecondHeroEquipList().Count);
			host.Click("bt_battle");
			// Waits up to 30 units for the battle cards, then up to 300 for the result frame. The
			// battle must be reported to the server.
			Assert.True(host.RunUntil(() => Engine.Find("MeCard4") != null, 30));
			Assert.Equal(9101, host.Account.battle.iStageId);
			Assert.True(host.RunUntil(() => WinLose_Controller.instance.m_Battle_Result_Frame.activeSelf, 300));
			Assert.True(host.RunUntil(() => host.Account.battle.bReported));
			Assert.Empty(Engine.Exceptions);
		}
	}
}
