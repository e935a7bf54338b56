/*
 * Exercises the option popup and the back key in the idle town. Push toggling reaches the server
 * account, and the credits open and close inside the options. A reset sends the account back to
 * level 1 and plays the intro story, while a low level blocks the reset. The back key closes one
 * layer at a time or asks to quit.
 */
using UnityEngine.StandIn;
using Xunit;

public class OptionTests
{
	[Fact]
	public void TheOptionPopupTurnsPushOffOnTheServerAndShowsTheCredits()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			host.Click("Option_Button");
			// Waiting for "Gift push: on" makes sure the popup is open with push enabled before
			// the toggle.
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("Gift push: on")));

			host.Click("AllPushOnOff_Button");
			Assert.Contains("Gift push: off", Player.Screen.Render());
			// The screen changes at once, but the server's gift and other push flags are checked
			// with a wait.
			Assert.True(host.RunUntil(() => !host.Account.bGiftPush && !host.Account.bEtcPush));

			host.Click("Credit_Button");
			Assert.Contains("m_Popup_Credit(Clone)", Player.Screen.Render());
			host.Click("Credit_Out_Button");
			// Closing the credits returns to the option popup, still showing push off.
			Assert.Contains("Gift push: off", Player.Screen.Render());
			host.Click("Option_Out_Button");
			Assert.DoesNotContain("m_Popup_Option", Player.Screen.Render());
			Assert.Equal(GameStateManager.GAME_STATE.NORMAL, GameStateManager.instance.GetGameState());
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void AResetStartsTheAccountOverAndTheIntroStoryPlays()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			host.Click("Option_Button");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_Popup_Option(Clone)")));
			host.Click("Reset_Button");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("Reset_Success(Clone)")));
			// The reset brings the server account back to level 1; leaving the success popup
			// starts the intro story.
			Assert.Equal(1, host.Account.user.iUserLevel);

			host.Click("Reset_Out_Button");
			Assert.True(host.RunUntil(() => StoryManager.instance.GetStoryPlay()));
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void BelowTheResetLevelTheResetButtonOnlyTellsTheLevel()
	{
		using (GameHost host = new GameHost())
		{
			// Account 900 is edited under the state lock before start-up; the final check reads
			// the same level from host.Account, so it is the account that logs in.
			lock (host.Server.State) host.Server.State.FindAccount(900).user.iUserLevel = SettingManager.instance.m_iResetOpen - 1;
			host.StartToIdleTown();
			host.Click("Option_Button");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_Popup_Option(Clone)")));
			host.Click("Reset_Button");
			// The reset button then only shows the opening level, and the account level stays
			// unchanged.
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("Reset opens at level " + SettingManager.instance.m_iResetOpen)));
			Assert.Equal(SettingManager.instance.m_iResetOpen - 1, host.Account.user.iUserLevel);
		}
	}

	[Fact]
	public void TheBackKeyInTheIdleTownAsksToQuitAndCancelStays()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			// In the idle town the back key opens the exit popup; NO closes it without a quit
			// request, and a second back followed by OK sets Engine.QuitRequested.
			host.Back();
			Assert.Contains("Option_EXIT(Clone)", Player.Screen.Render());
			host.Click("Popup_NO_Button");
			Assert.Equal(GameStateManager.GAME_STATE.NORMAL, GameStateManager.instance.GetGameState());
			Assert.DoesNotContain("Option_EXIT", Player.Screen.Render());
			Assert.False(Engine.QuitRequested);

			host.Back();
			host.Click("Popup_OK_Button");
			Assert.True(Engine.QuitRequested);
		}
	}

	[Fact]
	public void TheBackKeyClosesTheSubBarsAMenuTheCreditsAndTheOptions()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			host.Click("MenuTouch");
			// Each back press closes only the top layer: the sub bars, then the build menu with
			// its main frame, then the credits while the options stay, then the options.
			host.Back();
			Assert.Equal(GameStateManager.GAME_STATE.NORMAL, GameStateManager.instance.GetGameState());

			host.Click("Build_Button");
			host.Back();
			Assert.Equal(GameStateManager.GAME_STATE.NORMAL, GameStateManager.instance.GetGameState());
			Assert.False(Game_Ui_Controller.instance.m_N_In_Main_Frame.activeSelf);

			host.Click("Option_Button");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_Popup_Option(Clone)")));
			host.Click("Credit_Button");
			host.Back();
			Assert.DoesNotContain("m_Popup_Credit", Player.Screen.Render());
			Assert.Contains("m_Popup_Option(Clone)", Player.Screen.Render());
			host.Back();
			Assert.True(host.RunUntil(() => !Player.Screen.Render().Contains("m_Popup_Option")));
			Assert.Equal(GameStateManager.GAME_STATE.NORMAL, GameStateManager.instance.GetGameState());
			Assert.Empty(Engine.Exceptions);
		}
	}
}
