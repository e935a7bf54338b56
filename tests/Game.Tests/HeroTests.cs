/*
 * Tests the hero menu, hero locking, disassembly and sale, hero slot purchases, the upgrade center
 * and the troop tab through GameHost. Each test boots to the idle town, clicks named objects and
 * compares three things: the rendered screen text, the client managers' state and the server
 * account. Server values are changed under a lock on Server.State. Account objects kept in locals
 * show the server's later changes, because the server updates those same objects. Card isolates
 * one hero card's lines, and the other helpers classify units, count item stacks, open the upgrade
 * center and pick its first hero.
 */
using System.Linq;
using UnityEngine.StandIn;
using Xunit;

public class HeroTests
{
	static bool IsHero(int iStaticUnitId)
	{
		// A unit is a hero when its static id's unit-table row has bHero equal to 1.
		return TableManager.instance.GetUnitTableOnStaticId(iStaticUnitId).bHero == 1;
	}

	[Fact]
	public void TheHeroMenuListsTheHeroesAndTheLeaderAndTeamChosenThereAreKeptOnLeaving()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			host.Click("Hero_Button");
			// The list is drawn within the single frame that Click steps, so no wait is needed
			// before reading the screen.
			string screen = Player.Screen.Render();
			foreach (GameServer.UnitDto unit in host.Account.units.Where(u => IsHero(u.iStaticUnitId)))
			{
				UnitTable table = TableManager.instance.GetUnitTableOnStaticId(unit.iStaticUnitId);
				// The trailing newline keeps a name from matching a longer name it is a prefix of.
				Assert.Contains("m_Hero_Name: " + table.szName + "\n", screen);
			}
			// The label counts hero entries, not stacked copies, out of the account's hero slot
			// count.
			Assert.Contains("m_Add_Item_Count: " + host.Account.units.Count(u => IsHero(u.iStaticUnitId)) + "/" + host.Account.iUnitSlotNumber, screen);

			host.Click("m_Info_Inven_Hero");
			Assert.Contains("Hero skill", Player.Screen.Render());
			host.Click("bt_Cancel");
			// Cancel closes only the info popup; the menu stays in the army inventory state.
			Assert.Equal(GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY, GameStateManager.instance.GetGameState());

			// The last hero card's hero leads; the first troop leaves the team.
			host.Click("m_Script_Inven_Hero");
			long lLeader = Total_Scroll_Manager.instance.GetHeroEquipInfo().UnitInfo.iUnitId;
			Assert.NotEqual(host.Account.equipUnitSlots[0].iUnitId, lLeader);
			long lTroop = Total_Scroll_Manager.instance.GetUnitEquipList()[0].UnitInfo.iUnitId;
			host.Click("_slot_2");
			host.Click("Menu_Bar_Back_Button");
			// Leaving the menu sends the team; the wait ends when the client's equip list leads
			// with the new hero.
			Assert.True(host.RunUntil(() => ArmyManager.instance.GetUnitInfoEquipList()[0].iUnitId == lLeader));
			Assert.Equal(lLeader, host.Account.equipUnitSlots[0].iUnitId);
			Assert.DoesNotContain(host.Account.equipUnitSlots, s => s.iUnitId == lTroop);
			Assert.Equal(GameStateManager.GAME_STATE.NORMAL, GameStateManager.instance.GetGameState());
			// The hero list is gone, so the menu has closed.
			Assert.DoesNotContain("m_Hero_Name", Player.Screen.Render());

			host.Click("Hero_Button");
			// Reopening the menu shows the kept leader.
			Assert.Equal(lLeader, Total_Scroll_Manager.instance.GetHeroEquipInfo().UnitInfo.iUnitId);
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void LeavingTheHeroMenuTakesTheServersUserValuesAndItemsAgain()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			host.Click("Hero_Button");
			lock (host.Server.State)
			{
				// The server values change while the menu is open, so only a fetch on leaving can
				// bring them to the client.
				host.Account.user.iUserCoin += 1234;
				host.Account.user.iUserGem -= 7;
				host.Account.items[0].iItemNumber += 4;
			}
			GameServer.Account account = host.Account;
			host.Click("Menu_Bar_Back_Button");
			// The trailing newline makes the match exact: 1234 would otherwise also match 12345.
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_N_Coin_Text: " + account.user.iUserCoin + "\n")));
			Assert.Contains("m_N_Gem_Text: " + account.user.iUserGem + "\n", Player.Screen.Render());
			// The client's item list carries the server's new stack size.
			Assert.Equal(account.items[0].iItemNumber, ItemManager.instance.m_AllItemInfoList.First(i => i.iItemId == account.items[0].iItemId).iItemNumber);
			Assert.Empty(Engine.Exceptions);
		}
	}

	/// <summary>The screen's lines of the hero card that shows this hero's name.</summary>
	static string Card(string szScreen, string szName)
	{
		// Finds this hero's name line; a missing name fails the test here, so Card also serves as
		// an existence check.
		int iStart = szScreen.IndexOf("m_Hero_Name: " + szName + "\n");
		Assert.True(iStart >= 0, szName + " has no card");
		int iEnd = szScreen.IndexOf("m_Card_Resize(Clone)", iStart);
		// Returns the text up to the next card's clone marker, or up to the end of the screen for
		// the last card. For example, a start at 100 and a next marker at 250 give 150 characters.
		return szScreen.Substring(iStart, (iEnd < 0 ? szScreen.Length : iEnd) - iStart);
	}

	[Fact]
	public void ALockedHeroShowsItsLockAndNoDisassembleButtonAndTheServerKeepsTheLockFromLeaving()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			host.Click("Hero_Button");
			host.Click("m_Hero_Lock_Button");
			host.Click("Menu_Bar_Back_Button");
			// The lock reaches the server only on leaving the menu; the client's lock-info list is
			// empty again once it has been sent.
			Assert.True(host.RunUntil(() => host.Account.units.Any(u => u.bLock) && ArmyManager.instance.GetHeroLockInfo().Count == 0));
			// Single fails if any other unit is locked, so the seed must hold no locked units.
			GameServer.UnitDto locked = host.Account.units.Single(u => u.bLock);

			host.Click("Hero_Button");
			string szName = TableManager.instance.GetUnitTableOnStaticId(locked.iStaticUnitId).szName;
			string card = Card(Player.Screen.Render(), szName);
			Assert.Contains("Locked", card);
			Assert.DoesNotContain("Disassemble", card);

			// The same button unlocks it; the disassemble button is back.
			host.Click("m_Hero_Lock_Button");
			card = Card(Player.Screen.Render(), szName);
			Assert.DoesNotContain("Locked", card);
			Assert.Contains("Disassemble", card);
			host.Click("Menu_Bar_Back_Button");
			Assert.True(host.RunUntil(() => !host.Account.FindUnit(locked.iUnitId).bLock));
			Assert.Empty(Engine.Exceptions);
		}
	}

	/// <summary>The reward of a disassembled hero (ArmyHandlers: Mithril Ore).</summary>
	const int MITHRIL_ORE = 3000402;

	static int ItemCount(GameServer.Account account, int iStaticItemId)
	{
		// Sums every stack of that item; no stack gives 0.
		return account.items.Where(i => i.iStaticItemId == iStaticItemId).Sum(i => i.iItemNumber);
	}

	[Fact]
	public void ADisassembledHeroLeavesTheListAndTheAccountAndItsRewardIsShownAndKept()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			int iOre = ItemCount(host.Account, MITHRIL_ORE);
			int iHeroes = host.Account.units.Count(u => IsHero(u.iStaticUnitId));
			host.Click("Hero_Button");
			host.Click("m_Hero_Sell_Button");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_Popup_Break_Frame(Clone)")));
			host.Click("m_ObjDisassembleBtn");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_ObjDisassembleSellBtn")));
			Assert.Contains("m_LabelDisassembleName: " + TableManager.instance.GetUseItemTableOnStaticId(MITHRIL_ORE).szName + "\n", Player.Screen.Render());
			Assert.Equal(iHeroes - 1, host.Account.units.Count(u => IsHero(u.iStaticUnitId)));
			Assert.True(ItemCount(host.Account, MITHRIL_ORE) > iOre);

			host.Click("m_ObjDisassembleOkBtn");
			string screen = Player.Screen.Render();
			Assert.DoesNotContain("m_Popup_Break_Frame", screen);
			Assert.Equal(iHeroes - 1, ArmyManager.instance.GetHeroCount());
			foreach (GameServer.UnitDto unit in host.Account.units.Where(u => IsHero(u.iStaticUnitId)))
				Card(screen, TableManager.instance.GetUnitTableOnStaticId(unit.iStaticUnitId).szName);
			// The heroes left and the slot card.
			Assert.Equal(iHeroes, screen.Split("m_Card_Resize(Clone)").Length - 1);
			Assert.Equal(GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY, GameStateManager.instance.GetGameState());
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void CancellingADisassemblyKeepsTheHeroAndSellingTheRewardAtOnceGivesItsCoins()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			GameServer.Account account = host.Account;
			int iUnits = account.units.Count, iCoins = account.user.iUserCoin, iOre = ItemCount(account, MITHRIL_ORE);
			host.Click("Hero_Button");
			host.Click("m_Hero_Sell_Button");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_Popup_Break_Frame(Clone)")));
			// Zback cancels the disassembly, and the unit count shows the hero is still on the
			// server.
			host.Click("m_ObjDisassembleZback");
			Assert.DoesNotContain("m_Popup_Break_Frame", Player.Screen.Render());
			Assert.Equal(iUnits, account.units.Count);
			Assert.Equal(GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY, GameStateManager.instance.GetGameState());

			host.Click("m_Hero_Sell_Button");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_Popup_Break_Frame(Clone)")));
			host.Click("m_ObjDisassembleBtn");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_ObjDisassembleSellBtn")));
			// The reward is the ore that the disassembly added.
			int iReward = ItemCount(account, MITHRIL_ORE) - iOre;
			host.Click("m_ObjDisassembleSellBtn");
			// The sale popup shows the price of one ore.
			Assert.Contains("m_LabelSellItemCost: " + TableManager.instance.GetUseItemTableOnStaticId(MITHRIL_ORE).iSellCoin + "\n", Player.Screen.Render());
			host.Click("m_ObjDisassembleSellOk");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_Popup_Notice_Frame(Clone)")));
			// All of the reward is sold: for example, 2 ore at 50 coins each adds 100 coins, and
			// the ore count returns to what it was before the disassembly.
			Assert.Equal(iCoins + iReward * TableManager.instance.GetUseItemTableOnStaticId(MITHRIL_ORE).iSellCoin, account.user.iUserCoin);
			Assert.Equal(iOre, ItemCount(account, MITHRIL_ORE));
			Assert.Equal(iUnits - 1, account.units.Count);
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_N_Coin_Text: " + account.user.iUserCoin + "\n")));
			host.Click("Popup_OK_Button");
			// No "popups:" section remains on the screen, so the notice was the last popup.
			Assert.DoesNotContain("popups:", Player.Screen.Render());
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void BuyingHeroSlotsTakesTheGemsAndRedrawsTheListAndWithoutTheGemsShowsTheShortage()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			GameServer.Account account = host.Account;
			int iSlots = account.iUnitSlotNumber, iGems = account.user.iUserGem, iHeroes = account.units.Count(u => IsHero(u.iStaticUnitId));
			host.Click("Hero_Button");
			host.Click("m_Slot_Add");
			// The purchase popup shows the configured gem price per purchase.
			Assert.Contains("text_Gem: " + SettingManager.instance.m_iAddSlotGem + "\n", Player.Screen.Render());
			host.Click("Popup_OK_Button");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_Popup_Notice_Frame(Clone)")));
			// One purchase adds m_iAddSlotCnt slots and takes m_iAddSlotGem gems.
			Assert.Equal(iSlots + SettingManager.instance.m_iAddSlotCnt, account.iUnitSlotNumber);
			Assert.Equal(iGems - SettingManager.instance.m_iAddSlotGem, account.user.iUserGem);
			host.Click("Popup_OK_Button");
			string screen = Player.Screen.Render();
			Assert.Contains("m_Add_Item_Count: " + iHeroes + "/" + account.iUnitSlotNumber + "\n", screen);
			Assert.Contains("m_N_Gem_Text: " + account.user.iUserGem + "\n", screen);

			// Not enough gems: the server refuses and the shortage popup shows; nothing changes.
			lock (host.Server.State) account.user.iUserGem = SettingManager.instance.m_iAddSlotGem - 1;
			host.Click("m_Slot_Add");
			host.Click("Popup_OK_Button");
			// The expected text comes from the localization table, so the check holds in any
			// language.
			string szShortage = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_POPUP_GEM_SHORTAGE_CONTENTS);
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains(szShortage)));
			Assert.Equal(iSlots + SettingManager.instance.m_iAddSlotCnt, account.iUnitSlotNumber);
			Assert.Equal(SettingManager.instance.m_iAddSlotGem - 1, account.user.iUserGem);
			Assert.Empty(Engine.Exceptions);
		}
	}

	/// <summary>The idle town, then the upgrade center drawn from the server's slots and units.</summary>
	static void OpenUpgradeCenter(GameHost host)
	{
		host.Click("UpgradeCenter_Button");
		// The first hero card appears once the center has been drawn from the server's data.
		Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("Upgrade_Hero_Card_1")));
		Assert.Equal(GameStateManager.GAME_STATE.VIEW_UPGRADE_CENTER, GameStateManager.instance.GetGameState());
	}

	/// <summary>The hero of the first hero card (the server's first hero).</summary>
	static GameServer.UnitDto FirstHero(GameHost host)
	{
		// The server's first hero in list order; the test relies on it being the hero of the first
		// card.
		return host.Account.units.First(u => IsHero(u.iStaticUnitId));
	}

	[Fact]
	public void AnUpgradeCenterSlotOpensForGemsAndTheMaterialsFeedTheHeroWhoseLevelRisesByTheHeroExpSheet()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			GameServer.Account account = host.Account;
			GameServer.UnitDto hero = FirstHero(host);
			int iSlots = account.iMaterialSlotNumber, iGems = account.user.iUserGem;
			// heroExp holds each hero's experience, keyed by unit id.
			int iLevel = hero.iUnitMastery, iCoins = account.user.iUserCoin, iExp = account.heroExp[hero.iUnitId];
			// The slot-table row keyed by the current slot count gives the price of the next slot.
			UpgradeCenterSlotTable slot = TableManager.instance.GetUpgradeCenterSlotTableStaticID(iSlots);
			OpenUpgradeCenter(host);
			Assert.Contains("_slot_gem: " + slot.iOpenSlotGem + "\n", Player.Screen.Render());
			host.Click("Upgrade_Slot_Open");
			host.Click("Popup_OK_Button");
			Assert.True(host.RunUntil(() => UnitUpgradeManager.instance.GetMaterialSlotNumber() == iSlots + 1));
			Assert.Equal(iSlots + 1, account.iMaterialSlotNumber);
			Assert.Equal(iGems - slot.iOpenSlotGem, account.user.iUserGem);
			// The next slot opens at a level the account has not reached: it is not offered.
			Assert.True(TableManager.instance.GetUpgradeCenterSlotTableStaticID(iSlots + 1).iOpenSlotLv > account.user.iUserLevel);
			// Once the label is gone, no further slot is offered.
			Assert.True(host.RunUntil(() => !Player.Screen.Render().Contains("_slot_gem")));

			host.Click("Upgrade_Hero_Card_1");
			host.Click("Upgrade_Material_Card_1");
			host.Click("Upgrade_Material_Card_2");
			// The label shows the chosen materials over the slot count.
			Assert.Contains("_material_count: 2/" + (iSlots + 1) + "\n", Player.Screen.Render());
			long[] alMaterial = UnitUpgradeManager.instance.GetUpgradeMaterialList().Select(m => m.iMaterialObjId).ToArray();
			UnitTable heroTable = TableManager.instance.GetUnitTableOnStaticId(hero.iStaticUnitId);
			// The sheet's cost at the hero's current level, counted once for each of the two
			// materials chosen; a sheet cost of 100 gives 200.
			int iCost = TableManager.instance.FindHeroExpCSVTable(heroTable.iHeroExpType, iLevel).iCost * 2;
			// New exp is the hero's exp plus each material's unit-table iUnitExp.
			int iNewExp = iExp + alMaterial.Sum(l => TableManager.instance.GetUnitTableOnStaticId(account.FindUnit(l).iStaticUnitId).iUnitExp);
			string szCost = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_UPGRADECENTER_COST) + " " + iCost + "\n";
			Assert.Contains("_cost: " + szCost, Player.Screen.Render());

			host.Click("Upgrade_Strength");
			Assert.Contains("_Title_Contents2: " + szCost, Player.Screen.Render());
			host.Click("Popup_OK_Button");
			// The materials are consumed, so the chosen count drops back to 0.
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("_material_count: 0/")));

			// The level the sheet gives the hero's exp with the materials'.
			int iNewLevel = 1;
			// Rises while the current level's cumulative threshold is at most the new exp, capped
			// at iMaxLv. For example, thresholds of 100 at level 1 and 250 at level 2 with an exp
			// of 260 give level 3.
			while (iNewLevel < heroTable.iMaxLv && TableManager.instance.FindHeroExpCSVTable(heroTable.iHeroExpType, iNewLevel).iLVupEXPSum <= iNewExp)
				iNewLevel++;
			// This guards the premise: the materials must really raise the level.
			Assert.True(iNewLevel > iLevel);
			Assert.Equal(iNewLevel, account.FindUnit(hero.iUnitId).iUnitMastery);
			// Every material unit has left the server account.
			Assert.All(alMaterial, l => Assert.Null(account.FindUnit(l)));
			Assert.Equal(iCoins - iCost, account.user.iUserCoin);
			Assert.Contains("_hero_level: " + iNewLevel + "/" + heroTable.iMaxLv + "\n", Player.Screen.Render());

			host.Click("UpGrade_Back_Button");
			Assert.Equal(GameStateManager.GAME_STATE.NORMAL, GameStateManager.instance.GetGameState());
			Assert.DoesNotContain("Upgrade_Hero_Card", Player.Screen.Render());
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void AHeroEvolvesOnlyAtItsTopLevelWithTheUnitsAndCoinsOfItsGrowth()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			GameServer.Account account = host.Account;
			GameServer.UnitDto hero = FirstHero(host);
			// The growth row keyed by the hero's static id gives the evolved unit, its cost and
			// the troops it needs.
			HeroGrowthTable growth = TableManager.instance.GetHeroGrowthTableStaticID(hero.iStaticUnitId);
			OpenUpgradeCenter(host);
			host.Click("Upgrade_Hero_Card_1");
			host.Click("Upgrade_Evolve");
			// Below the top level, Evolve shows only the low-level popup, and the hero keeps its
			// static id.
			Assert.Contains(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_UC_EVOLVE_LOW_LEVEL), Player.Screen.Render());
			host.Click("Popup_OK_Button");
			Assert.Equal(hero.iStaticUnitId, account.FindUnit(hero.iUnitId).iStaticUnitId);
			host.Click("UpGrade_Back_Button");

			// At its top level, with the growth's units in the team: their stacks give them, the team keeps the rest.
			lock (host.Server.State) hero.iUnitMastery = TableManager.instance.GetUnitTableOnStaticId(hero.iStaticUnitId).iMaxLv;
			int iTeam = account.equipUnitSlots.Count;
			int iCoins = account.user.iUserCoin;
			int iUnits = account.units.Where(u => !IsHero(u.iStaticUnitId)).Sum(u => u.iUnitNumber);
			// iNum is a ';' list of troop counts; "2;3" needs 5 copies.
			int iNeed = growth.iNum.Split(';').Sum(int.Parse);
			OpenUpgradeCenter(host);
			host.Click("Upgrade_Hero_Card_1");
			host.Click("Upgrade_Evolve");
			// The wait ends when the server's unit has become the evolved static id.
			Assert.True(host.RunUntil(() => account.FindUnit(hero.iUnitId).iStaticUnitId == growth.iGrowthUnitID));
			Assert.Equal(iCoins - growth.iCost, account.user.iUserCoin);
			Assert.Equal(iUnits - iNeed, account.units.Where(u => !IsHero(u.iStaticUnitId)).Sum(u => u.iUnitNumber));
			Assert.Equal(iTeam, account.equipUnitSlots.Count);
			UnitTable evolved = TableManager.instance.GetUnitTableOnStaticId(growth.iGrowthUnitID);
			Assert.True(evolved.iHeroGrade > TableManager.instance.GetUnitTableOnStaticId(growth.iUnitID).iHeroGrade);
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("_hero_name: " + evolved.szName + "\n")));
			Assert.Contains("_hero_grade: " + evolved.iHeroGrade + "/" + evolved.iHeroGradeMax + "\n", Player.Screen.Render());
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void WithoutTheGemsOfTheNextSlotOrTheCoinsOfAnUpgradeTheShortagePopupsShowAndNothingIsSent()
	{
		using (GameHost host = new GameHost())
		{
			GameServer.Account account;
			lock (host.Server.State)
			{
				// Picks the account whose nickname is "Veteran"; no gems and only 1 coin make both
				// payments fail.
				account = host.Server.State.Accounts.Single(a => a.user.szNickname == "Veteran");
				account.user.iUserGem = 0;
				account.user.iUserCoin = 1;
			}
			host.StartToIdleTown();
			int iSlots = account.iMaterialSlotNumber;
			OpenUpgradeCenter(host);
			host.Click("Upgrade_Slot_Open");
			host.Click("Popup_OK_Button");
			// The gem shortage popup shows on the click's own frame, so no wait is needed.
			Assert.Contains(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_POPUP_GEM_SHORTAGE_CONTENTS), Player.Screen.Render());
			host.Click("Popup_NO_Button");

			int iLevel = FirstHero(host).iUnitMastery;
			host.Click("Upgrade_Hero_Card_1");
			host.Click("Upgrade_Material_Card_1");
			host.Click("Upgrade_Strength");
			Assert.Contains(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_POPUP_COIN_SHORTAGE_CONTENTS), Player.Screen.Render());
			host.Click("Popup_NO_Button");
			// Thirty frames pass so that any request that was sent would have landed before the
			// checks.
			host.RunUntil(() => false, 1f);
			Assert.Equal(iSlots, account.iMaterialSlotNumber);
			Assert.Equal(iLevel, FirstHero(host).iUnitMastery);
			Assert.Equal(GameStateManager.GAME_STATE.VIEW_UPGRADE_CENTER, GameStateManager.instance.GetGameState());
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void TheTroopTabEquipsATroopOutOfTheTeamAndSellsOneThatIsNotInIt()
	{
		using (GameHost host = new GameHost())
		{
			// The archers (2002) leave the team on the screen only: the sale sends the new team first.
			host.StartToIdleTown();
			host.Click("Hero_Button");
			// _slot_3 takes the archers out of the team on the screen only.
			host.Click("_slot_3");
			host.Click("Unit_Tab_Unit");
			Assert.Contains("m_Unit_Name: Archer", Player.Screen.Render());

			host.Click("m_Unit_Sell");
			host.Click("bt_OK");
			// The sale succeeds on the server, without an alert, because the new team is sent
			// first.
			Assert.True(host.RunUntil(() => !host.Account.units.Any(u => u.iStaticUnitId == 2002)));
			Assert.True(host.RunUntil(() => !Player.Screen.Render().Contains("m_Unit_Name: Archer")));
			Assert.False(SysComManager.instance.m_AlertFrame.activeSelf);
			Assert.Contains("m_Unit_Name: Footman", Player.Screen.Render());

			// The footmen leave the team from the bar and come back from their card.
			host.Click("_slot_2");
			// The footmen's card equips them again, and bt_OK confirms.
			host.Click("r_Unit_Scroll_Item");
			host.Click("bt_OK");
			host.Click("Menu_Bar_Back_Button");
			// The command log is read under the same lock as the state, until an equip_unit
			// command has arrived.
			Assert.True(host.RunUntil(() => { lock (host.Server.State) return host.Server.CommandLog.Contains("equip_unit"); }));
			// The footmen (2001) are back in the server's team.
			Assert.Contains(host.Account.equipUnitSlots, s => s.iStaticUnitId == 2001);
			Assert.Empty(Engine.Exceptions);
		}
	}
}
