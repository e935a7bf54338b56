using System.Linq;
using UnityEngine.StandIn;
using Xunit;

/// <summary>Quests, the main tutorial, the story map and its stages, the team setting.</summary>
public class StoryTests
{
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
			int iCoin = host.Account.user.iUserCoin;

			host.Click("m_Quest_Level");
			string screen = Player.Screen.Render();
			Assert.Contains("_Title: Wider Lands", screen);
			Assert.Contains("_Count: 1 / 1", screen);
			host.Click("Popup_Quest_Finish_Button");
			Assert.True(host.RunUntil(() => Quest(host, 2).iStaticQuestId == 1004));
			Assert.Equal(iCoin + 800, host.Account.user.iUserCoin);
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_N_Coin_Text: " + (iCoin + 800))));

			host.Click("m_Quest_Level");
			Assert.Contains("_Title: Veteran", Player.Screen.Render());
			host.Click("Popup_OK_Button");
			Assert.True(host.RunUntil(() => Quest(host, 2).iQuestStep == 2));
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
			host.Click("Popup_Quest_Delete_Button");
			Assert.True(host.RunUntil(() => Quest(host, 1).iStaticQuestId == -1));
			Assert.Equal(GameStateManager.GAME_STATE.NORMAL, GameStateManager.instance.GetGameState());

			int iCoin = host.Account.user.iUserCoin, iGem = host.Account.user.iUserGem;
			host.Click("Quest_Shop_Button");
			Assert.Contains("_title: Drill Sergeant", Player.Screen.Render());
			host.Click("r_Quest_Scroll_Item");
			host.Click("Popup_OK_Button");
			Assert.True(host.RunUntil(() => host.Account.user.iUserCoin < iCoin));
			Assert.Contains("Quest bought.", Player.Screen.Render());
			host.Click("Popup_OK_Button");

			host.Click("Sub_Quest_Refresh_Button");
			Assert.Contains("text_Gem: 5", Player.Screen.Render());
			host.Click("Popup_OK_Button");
			Assert.True(host.RunUntil(() => host.Account.user.iUserGem == iGem - 5));
			int[] products;
			lock (host.Server.State) products = host.Account.questProducts.Select(p => p.iStaticQuestId).ToArray();
			Assert.NotEmpty(products);
			foreach (int iProduct in products)
				Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("_title: " + QuestManager.instance.FindQuestSubCacheInfo(iProduct).szTitle)));
			Assert.Empty(Engine.Exceptions);
		}
	}
}
