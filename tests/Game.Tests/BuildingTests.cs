/*
 * Drives the town's build menu, map extension, farm crops and barracks through clicks on the
 * rendered screen, then checks the client account, the coin label and the placed objects against
 * the expected costs. Each test starts a fresh GameHost, brings it to the idle town and ends by
 * asserting that no engine exceptions were recorded. Tests that need a poorer, fuller or
 * stage-limited account change the Veteran's server account before StartToIdleTown, so the login
 * loads the changed data.
 */
using System.Linq;
using UnityEngine.StandIn;
using Xunit;

public class BuildingTests
{
	/// <summary>
	/// Static ids as the account lists hold them: FARM and CHAPEL in iStaticBuildingId, and ARCHER
	/// in iStaticUnitId and iProduceStaticId.
	/// </summary>
	const int FARM = 401, CHAPEL = 604, ARCHER = 2002;

	/// <summary>The Veteran's account on the server, before the login.</summary>
	static GameServer.Account Veteran(GameHost host)
	{
		// The lookup runs under the lock on the server state, so it does not overlap other holders
		// of that lock; First throws if no account has the VETERAN device id.
		lock (host.Server.State) return host.Server.State.Accounts.First(a => a.szUDID == GameHost.VETERAN);
	}

	static bool Shows(GameHost host, string text)
	{
		// Polls the host until the rendered screen contains the text and returns whether it did,
		// for labels that change only after a server reply.
		return host.RunUntil(() => Player.Screen.Render().Contains(text));
	}

	[Fact]
	public void ABuildingFromTheBuildMenuIsPlacedInTheTownAndKeptByTheServer()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			// These counts are taken before any click, so the checks below measure the change from
			// this one placement.
			int iFarms = host.Account.buildings.Count(b => b.iStaticBuildingId == FARM);
			int iCoin = host.Account.user.iUserCoin;

			host.Click("Build_Button");
			// The build menu shows the farms held against a cap of 10.
			Assert.Contains("_count: " + iFarms + "/10", Player.Screen.Render());
			host.Click("r_Build_Scroll_Item");
			host.Click("bt_OK");
			Assert.Equal(GameStateManager.GAME_STATE.BUILDING, GameStateManager.instance.GetGameState());
			// Choosing the item put the game in BUILDING mode; the BaseBuild click drops the farm,
			// and the wait holds until the state is back to NORMAL.
			host.Click("BaseBuild");
			Assert.True(host.RunUntil(() => GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL));

			Assert.Equal(iFarms + 1, host.Account.buildings.Count(b => b.iStaticBuildingId == FARM));
			// A farm costs 100 coins; the account, the coin label and the count of FarmObject
			// children under the world object must all agree.
			Assert.Equal(iCoin - 100, host.Account.user.iUserCoin);
			Assert.True(Shows(host, "m_N_Coin_Text: " + (iCoin - 100)));
			Assert.Equal(iFarms + 1, BuildResourceManager.instance.m_objWorldBuild.GetComponentsInChildren<FarmObject>().Length);

			// A building whose cap is 1 goes into the hand and is placed; then its popup offers no OK.
			host.Click("Build_Button");
			host.Click("Build_Tab_Army");
			// The army tab's item at 4 is the one that lands as CHAPEL; a non-null GetBuildObject
			// shows it is in hand before BaseBuild places it.
			host.Click("r_Build_Scroll_Item", 4);
			host.Click("bt_OK");
			Assert.NotNull(BuildingManager.instance.GetBuildObject());
			host.Click("BaseBuild");
			Assert.True(host.RunUntil(() => host.Account.buildings.Any(b => b.iStaticBuildingId == CHAPEL)));
			// The chapel costs 4000 on top of the farm's 100, so the label reads iCoin - 4100.
			Assert.True(Shows(host, "m_N_Coin_Text: " + (iCoin - 100 - 4000)));
			host.Click("Build_Button");
			host.Click("Build_Tab_Army");
			host.Click("r_Build_Scroll_Item", 4);
			// With one chapel placed, its count reads 1/1 in red ([FF0000]) and the popup has no
			// OK label, so a second cannot be bought.
			Assert.Contains("_count: [FF0000]1/1", Player.Screen.Render());
			Assert.DoesNotContain("_OK_text", Player.Screen.Render());
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void TheMapGrowsOneStepForItsCoinCost()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			int iCoin = host.Account.user.iUserCoin;

			host.Click("Build_Button");
			host.Click("Build_Tab_Map");
			// A fresh account has one extension, so the tab offers step 2.
			Assert.Contains("Label(info): Next extension: 2", Player.Screen.Render());
			host.Click("r_Map_Scroll_Item");
			host.Click("bt_OK");
			Assert.True(host.RunUntil(() => host.Account.user.iUserExpansionCount == 2));

			// One step costs 3000 coins; afterwards both iUserExpansionCount and WorldManager's
			// map level read 2, and the tab moves on to step 3.
			Assert.Equal(iCoin - 3000, host.Account.user.iUserCoin);
			Assert.True(Shows(host, "m_N_Coin_Text: " + (iCoin - 3000)));
			Assert.Equal(2, WorldManager.instance.GetMapLevel());
			host.Click("Build_Button");
			host.Click("Build_Tab_Map");
			Assert.Contains("Label(info): Next extension: 3", Player.Screen.Render());
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void ACropSownInAFarmIsFinishedWithGemsAndHarvested()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			int iCoin = host.Account.user.iUserCoin, iGem = host.Account.user.iUserGem;

			// Clicking the farm with nothing growing opens the crop list, whose first entry is
			// Grapes.
			host.Click("FarmObject");
			Assert.Contains("_name: Grapes", Player.Screen.Render());
			host.Click("r_Corp_Scroll_Item");
			host.Click("bt_OK");
			// Sowing shows in the account as a building with iProduceStaticId 4 and costs 400
			// coins; the timer reads 01:59 just after sowing.
			Assert.True(host.RunUntil(() => host.Account.buildings.Any(b => b.iProduceStaticId == 4)));
			Assert.True(Shows(host, "_text_time: 01:59:"));
			Assert.Equal(iCoin - 400, host.Account.user.iUserCoin);

			host.Click("FarmObject");
			// A second click on the growing farm offers to finish it for 120 gems; a third click,
			// once it is finished, harvests.
			Assert.Contains("text_Gem: 120", Player.Screen.Render());
			host.Click("Popup_OK_Button");
			Assert.True(host.RunUntil(() => host.Account.user.iUserGem == iGem - 120));
			host.Click("FarmObject");
			// The harvest pays 1400, so the net is iCoin - 400 + 1400 = iCoin + 1000, and the
			// timer label is gone.
			Assert.True(host.RunUntil(() => host.Account.user.iUserCoin == iCoin - 400 + 1400));
			Assert.True(Shows(host, "m_N_Coin_Text: " + (iCoin + 1000)));
			Assert.DoesNotContain("_text_time", Player.Screen.Render());
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void TroopsTrainedInTheBarracksJoinTheArmy()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			// Archers held before training; First throws if the account has no archer entry.
			int iArchers = host.Account.units.First(u => u.iStaticUnitId == ARCHER).iUnitNumber;

			host.Click("ArmyObject");
			Assert.Contains("_name: Archer", Player.Screen.Render());
			host.Click("r_MakeSoldier_Scroll_Item");
			// One click on the training item queues 10 archers in a building's production.
			Assert.True(host.RunUntil(() => host.Account.buildings.Any(b => b.iProduceStaticId == ARCHER && b.iProduceNumber == 10)));
			host.Click("ArmyObject");
			// Confirms the popup that the second click opens; the wait then holds until no
			// building's production ends after the server's current time.
			host.Click("Popup_OK_Button");
			Assert.True(host.RunUntil(() => host.Account.buildings.All(b => b.iProduceEndTime <= GameServer.GameState.Now())));
			host.Click("ArmyObject");
			// The third click collects the troops: the archer count grows by 10 and the population
			// label reads 30/40.
			Assert.True(host.RunUntil(() => host.Account.units.First(u => u.iStaticUnitId == ARCHER).iUnitNumber == iArchers + 10));
			Assert.True(Shows(host, "m_N_Human_Text: 30/40"));
			Assert.Empty(Engine.Exceptions);
		}
	}

	/// <summary>Short of coins, the building in hand, the next map step and a crop show the coin
	/// shortage and nothing is sent.</summary>
	[Fact]
	public void ShortOfCoinsTheBuildingTheMapStepAndTheCropShowTheCoinShortage()
	{
		using (GameHost host = new GameHost())
		{
			// 50 coins is under the farm's 100, the map step's 3000 and the crop's 400, so each
			// attempt below stops at the coin popup.
			Veteran(host).user.iUserCoin = 50;
			host.StartToIdleTown();
			int iBuildings = host.Account.buildings.Count;

			host.Click("Build_Button");
			host.Click("r_Build_Scroll_Item");
			host.Click("bt_OK");
			host.Click("BaseBuild");
			Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE, Popup_UI_Controller.instance.GetModeStyle());
			// The building leaves the hand when the shortage shows, and Popup_NO_Button returns
			// the game to NORMAL.
			Assert.Null(BuildingManager.instance.GetBuildObject());
			host.Click("Popup_NO_Button");
			Assert.Equal(GameStateManager.GAME_STATE.NORMAL, GameStateManager.instance.GetGameState());

			host.Click("Build_Button");
			host.Click("Build_Tab_Map");
			host.Click("r_Map_Scroll_Item");
			Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE, Popup_UI_Controller.instance.GetModeStyle());
			host.Click("Popup_NO_Button");
			host.Click("Menu_Bar_Back_Button");

			host.Click("FarmObject");
			host.Click("r_Corp_Scroll_Item");
			Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE, Popup_UI_Controller.instance.GetModeStyle());
			// Runs for a fixed second (the condition never holds), so any request that had been
			// sent would reach the server before the unchanged counts are checked.
			host.RunUntil(() => false, 1f);
			Assert.Equal(iBuildings, host.Account.buildings.Count);
			Assert.Equal(1, host.Account.user.iUserExpansionCount);
			// Sowing would set iProduceStaticId, so all zeros means no crop was sent.
			Assert.All(host.Account.buildings, b => Assert.Equal(0, b.iProduceStaticId));
			Assert.Equal(50, host.Account.user.iUserCoin);
			Assert.Empty(Engine.Exceptions);
		}
	}

	/// <summary>With every place for troops taken, the barracks shows the shortage of people, whose
	/// confirm opens the houses of the build menu.</summary>
	[Fact]
	public void AFullTownShowsTheShortageOfPeopleWhichLeadsToTheHouses()
	{
		using (GameHost host = new GameHost())
		{
			// Adding 20 archers before login fills the town: the training test reaches 30/40 with
			// 10 more, so the base is 20/40, and 20 more make 40/40.
			Veteran(host).units.First(u => u.iStaticUnitId == ARCHER).iUnitNumber += 20;
			host.StartToIdleTown();

			host.Click("ArmyObject");
			Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.HUMAN_SHORTAGE, Popup_UI_Controller.instance.GetModeStyle());
			// The shortage popup's OK opens the build menu on its housing tab, which lists the
			// Cottage.
			host.Click("Popup_OK_Button");
			string screen = Player.Screen.Render();
			Assert.Contains("Name_02: Housing", screen);
			Assert.Contains("_name: Cottage", screen);
			Assert.Empty(Engine.Exceptions);
		}
	}

	/// <summary>A unit the account does not hold yet: before its story stage the notice that it
	/// cannot be made, from its stage on the alert that offers the stage.</summary>
	[Theory]
	[InlineData(101, false)]
	[InlineData(102, true)]
	public void AUnitNotHeldYetCannotBeTrained(int iStage, bool bAlert)
	{
		using (GameHost host = new GameHost())
		{
			GameServer.Account veteran = Veteran(host);
			// Removing the archer from both the unit list and the equipped slots leaves the
			// account holding none.
			veteran.units.RemoveAll(u => u.iStaticUnitId == ARCHER);
			veteran.equipUnitSlots.RemoveAll(s => s.iStaticUnitId == ARCHER);
			// Stage 101 gives the NO_MAKE_UNIT notice; stage 102 raises the alert frame and leaves
			// the popup in POPUP_NORMAL.
			veteran.scenario.iStaticStageId = iStage;
			host.StartToIdleTown();
			int iCoin = host.Account.user.iUserCoin;

			host.Click("ArmyObject");
			host.Click("r_MakeSoldier_Scroll_Item");
			Assert.Equal(bAlert, SysComManager.instance.m_AlertFrame.activeSelf);
			Assert.Equal(bAlert ? Popup_UI_Controller.Popup_Mode_Style.POPUP_NORMAL : Popup_UI_Controller.Popup_Mode_Style.NO_MAKE_UNIT, Popup_UI_Controller.instance.GetModeStyle());
			// Neither case charges coins: the client's coin stays at its value after login.
			Assert.Equal(iCoin, Game_Ui_Controller.instance.GetCoin());
			Assert.Empty(Engine.Exceptions);
		}
	}
}
