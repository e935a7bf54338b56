using System.Linq;
using UnityEngine.StandIn;
using Xunit;

public class BuildingTests
{
	const int FARM = 401;

	[Fact]
	public void ABuildingFromTheBuildMenuIsPlacedInTheTownAndKeptByTheServer()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			int iFarms = host.Account.buildings.Count(b => b.iStaticBuildingId == FARM);
			int iCoin = host.Account.user.iUserCoin;

			host.Click("Build_Button");
			Assert.Contains("_count: " + iFarms + "/10", Player.Screen.Render());
			host.Click("r_Build_Scroll_Item");
			host.Click("bt_OK");
			Assert.Equal(GameStateManager.GAME_STATE.BUILDING, GameStateManager.instance.GetGameState());
			host.Click("BaseBuild");
			Assert.True(host.RunUntil(() => GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL));

			Assert.Equal(iFarms + 1, host.Account.buildings.Count(b => b.iStaticBuildingId == FARM));
			Assert.Equal(iCoin - 100, host.Account.user.iUserCoin);
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_N_Coin_Text: " + (iCoin - 100))));
			Assert.Equal(iFarms + 1, BuildResourceManager.instance.m_objWorldBuild.GetComponentsInChildren<FarmObject>().Length);
			Assert.Empty(Engine.Exceptions);
		}
	}
}
