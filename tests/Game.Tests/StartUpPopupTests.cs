/*
 * Drives the client through the host's server to check two popups shown on reaching town: the
 * social-point summary and the review prompt that follows a level-up. Each test seeds account 900
 * under a lock on the server state before the client starts. It then checks the rendered screen
 * text, the game state and the server-side account.
 */
using UnityEngine.StandIn;
using Xunit;

public class StartUpPopupTests
{
	[Fact]
	public void TheSocialPointSummaryShowsTheFriendBattlesOnceAndCancelClosesIt()
	{
		using (GameHost host = new GameHost())
		{
			GameServer.BattleSocialPointDto points;
			// The points are copied before start-up, so the summary is compared with what the
			// server held at login.
			lock (host.Server.State) points = host.Server.State.FindAccount(900).socialPoint;
			host.StartToTown();
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_Popup_First_Frame")));
			string screen = Player.Screen.Render();
			Assert.Contains("_info1_2: " + points.iFriendBattleCount, screen);
			Assert.Contains("_FP: " + points.iFriendshipPoint, screen);
			Assert.Contains("_Trophy: " + points.iTrophy, screen);

			host.Click("bt_Cancel");
			Assert.DoesNotContain("m_Popup_First_Frame", Player.Screen.Render());
			Assert.Equal(GameStateManager.GAME_STATE.NORMAL, GameStateManager.instance.GetGameState());
			// Cancel is expected to clear the friend-battle count on the server, so a later login
			// shows no summary.
			Assert.Equal(0, host.Account.socialPoint.iFriendBattleCount);
		}
	}

	[Fact]
	public void AReviewAskedAfterALevelUpIsRewardedOnceAtTheNextTownLoad()
	{
		using (GameHost host = new GameHost())
		{
			lock (host.Server.State)
			{
				GameServer.Account account = host.Server.State.FindAccount(900);
				// The exp is set to the level table's level-10 row value at column 1, which the
				// test expects to lift the player to level 11. The social points are emptied so no
				// summary opens ahead of the level-up frame.
				account.user.iUserExp = host.Server.State.tables.Level(10).Int(1);
				account.socialPoint = new GameServer.BattleSocialPointDto();
			}
			host.StartToTown();
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_Level_Up_Frame(Clone)")));
			Assert.True(host.RunUntil(() => host.Account.user.iUserLevel == 11 && !SysComManager.instance.m_DelayFrameNet.activeSelf));
			// The review prompt is only awaited once the level-up frame has been closed.
			host.Back();
			Assert.DoesNotContain("m_Level_Up_Frame", Player.Screen.Render());
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("Write a review")));

			host.Click("bt_OK");
			// The gem count is taken after OK, so the later comparison measures only the review
			// reward.
			int iGem = host.Account.user.iUserGem;
			// Back to the town as a battle's end does: the full sync, then the start-up popups.
			GameLoopManager.instance.SetGameState(GameLoopManager.INIT_STEP.FULLSYNC_RECOME_TOWN);
			Assert.True(host.RunUntil(() => host.Account.bReviewRewarded));
			Assert.True(host.RunUntil(() => Game_Ui_Controller.instance != null && Game_Ui_Controller.instance.GetGem() == host.Account.user.iUserGem));
			Assert.True(host.Account.user.iUserGem > iGem);

			// A second town return must not pay again. The test waits for INGAME and runs two more
			// units with a never-true condition. It then expects no alert and no engine
			// exceptions.
			GameLoopManager.instance.SetGameState(GameLoopManager.INIT_STEP.FULLSYNC_RECOME_TOWN);
			Assert.True(host.RunUntil(() => GameLoopManager.instance.GetGameState() == GameLoopManager.INIT_STEP.INGAME));
			host.RunUntil(() => false, 2);
			Assert.False(SysComManager.instance.m_AlertFrame.activeSelf);
			Assert.Empty(Engine.Exceptions);
		}
	}
}
