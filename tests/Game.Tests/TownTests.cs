/*
 * Checks the town's top bar, menus and popups against account 900 on the host's server. Some tests
 * seed server values under the state lock before StartToTown or StartToIdleTown. Each test then
 * clicks named objects and checks the game state, the panels that are active, the rendered text
 * and the server account.
 */
using UnityEngine.StandIn;
using Xunit;

public class TownTests
{
	[Fact]
	public void TheMenuButtonOpensTheSubBarsAndAMenuOpensAndClosesOverTheTownsBars()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			GameServer.Account account = host.Account;
			string screen = Player.Screen.Render();
			// The unit count is shown as total/max, and the mail count as the size of the server's
			// mail list.
			Assert.Contains("m_N_Human_Text: " + account.user.iTotalUnitsNumber + "/" + account.user.iMaxUnitsNumber, screen);
			Assert.Contains("m_Mail_Count_Text: " + account.mails.Count, screen);
			Assert.True(Game_Ui_Controller.instance.m_Quest_Main.transform.childCount > 0);

			host.Click("MenuTouch");
			Assert.Equal(GameStateManager.GAME_STATE.SUB_MENU, GameStateManager.instance.GetGameState());
			// Opening the sub menu is expected to play the sub bar's SM_UP animation.
			Assert.Equal("SM_UP", Game_Ui_Controller.instance.m_Sub_Bar.animation.m_szPlaying);
			host.Click("MenuTouch");
			Assert.Equal(GameStateManager.GAME_STATE.NORMAL, GameStateManager.instance.GetGameState());

			host.Click("Build_Button");
			Assert.Equal(GameStateManager.GAME_STATE.VIEW_BUILD_PRODUCE_SELECT, GameStateManager.instance.GetGameState());
			Assert.True(Game_Ui_Controller.instance.m_N_In_Building_Bar.activeInHierarchy);
			host.Click("Menu_Bar_Back_Button");
			Assert.Equal(GameStateManager.GAME_STATE.NORMAL, GameStateManager.instance.GetGameState());
			// Backing out of the build menu hides the main in-frame.
			Assert.False(Game_Ui_Controller.instance.m_N_In_Main_Frame.activeSelf);

			// The battle menu's bottom bar goes with the menu.
			host.Click("Battle_Button");
			Assert.True(Game_Ui_Controller.instance.m_N_In_Bottom_Battle_Menu.activeInHierarchy);
			host.Click("Menu_Bar_Back_Button");
			Assert.False(Game_Ui_Controller.instance.m_N_In_Bottom_Battle_Menu.activeInHierarchy);
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void APlayerWhoHasNotStartedTheFirstQuestGetsTheBarsAtLogin()
	{
		using (GameHost host = new GameHost())
		{
			lock (host.Server.State)
			{
				GameServer.Account account = host.Server.State.FindAccount(900);
				GameServer.QuestDto main = account.quests.Find(q => q.iQuestCategory == 0);
				// Main quest 1 at step 0 is the case where the first quest has not been started.
				// The social points are emptied so no summary covers the bars.
				main.iStaticQuestId = 1;
				main.iQuestStep = 0;
				account.socialPoint = new GameServer.BattleSocialPointDto();
			}
			host.StartToTown();
			Assert.True(host.RunUntil(() => Ui_Link.instance.m_Top_Frame.activeSelf && Player.Screen.Render().Contains("m_N_Coin_Text")));
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void WhenTheRefillTimerRunsOutTheEnergyRisesByOneHereAndOnTheServer()
	{
		using (GameHost host = new GameHost())
		{
			// 25 of 30 energy starts the refill timer.
			lock (host.Server.State) host.Server.State.FindAccount(900).user.iUserEnergy = 25;
			host.StartToIdleTown();
			Assert.Contains("m_N_Mana_Text: 25/30", Player.Screen.Render());
			Assert.Contains("m_N_Energy_Time_Text: 0", Player.Screen.Render());

			// Waits up to the refill interval plus 5 units for the energy to reach 26.
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_N_Mana_Text: 26/30"), SettingManager.instance.m_iRecoveryEnergyTime + 5));
			// The client must also have sent add_turn, and the server then holds 26.
			Assert.True(host.RunUntil(() => { lock (host.Server.State) return host.Server.CommandLog.Contains("add_turn"); }));
			Assert.Equal(26, host.Account.user.iUserEnergy);
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void ExpPastTheMarkLevelsUpOnTheServerAndTheShortcutOpensTheMenuTheLevelNames()
	{
		using (GameHost host = new GameHost())
		{
			// Level 14 to 15: tb_levelup's row of level 15 names the build menu (8) as its shortcut.
			// No social points wait, so no summary opens over the town.
			lock (host.Server.State)
			{
				GameServer.Account account = host.Server.State.FindAccount(900);
				account.user.iUserLevel = 14;
				// Exp is set 5 above the level-14 row's column-1 value. The test expects level 15
				// with 5 exp left over.
				account.user.iUserExp = host.Server.State.tables.Level(14).Int(1) + 5;
				account.socialPoint = new GameServer.BattleSocialPointDto();
			}
			host.StartToTown();
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_Level_Up_Frame(Clone)")));
			string screen = Player.Screen.Render();
			Assert.Contains("_num: 15", screen);
			// Row index 14 is the 15th user-level row, whose gem gift the frame shows.
			Assert.Contains("text_gem: +" + TableManager.instance.GetUserLevelTableList()[14].iGiftGemNum, screen);
			Assert.True(host.RunUntil(() => host.Account.user.iUserLevel == 15));
			Assert.Equal(5, host.Account.user.iUserExp);
			// The start-up's social-point reply, computed before the level-up, leaves the new level.
			Assert.True(host.RunUntil(() => { lock (host.Server.State) return host.Server.CommandLog.Contains("take_battle_social_point"); }));
			// Runs one more unit so a late social-point reply would already have redrawn the level
			// text.
			host.RunUntil(() => false, 1);
			Assert.Contains("m_N_Level_Text: 15", Player.Screen.Render());
			Assert.Contains("m_N_Gem_Text: " + host.Account.user.iUserGem, Player.Screen.Render());

			// The level's shortcut closes the frame and opens the build menu.
			host.Click("ShortCut");
			Assert.DoesNotContain("m_Level_Up_Frame", Player.Screen.Render());
			Assert.Equal(GameStateManager.GAME_STATE.VIEW_BUILD_PRODUCE_SELECT, GameStateManager.instance.GetGameState());
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void TheHelpPanelShowsTheHelpSheetOverTheItemListAndItsCloseOrTheBackKeyBringsTheListBack()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			host.Click("Item_Button");
			Assert.True(Ui_Link.instance.m_Item_Scroll_Panel.activeInHierarchy);
			// The help sheet replaces the item list while it is open.
			host.Click("Item_Help_Button");
			Assert.Contains("objHelpItemGradeTitle: Grades", Player.Screen.Render());
			Assert.False(Ui_Link.instance.m_Item_Scroll_Panel.activeInHierarchy);

			host.Click("Help_Out_Button");
			Assert.DoesNotContain("objHelpItemGradeTitle", Player.Screen.Render());
			Assert.True(Ui_Link.instance.m_Item_Scroll_Panel.activeInHierarchy);

			host.Click("Item_Help_Button");
			// The back key closes only the help sheet and stays in the item inventory.
			host.Back();
			Assert.DoesNotContain("objHelpItemGradeTitle", Player.Screen.Render());
			Assert.Equal(GameStateManager.GAME_STATE.VIEW_ITEM_INVENTORY, GameStateManager.instance.GetGameState());
			Assert.Empty(Engine.Exceptions);
		}
	}
}
