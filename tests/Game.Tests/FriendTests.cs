/*
 * Exercises the alliance screen, the post box, friend slot purchases, hub account binding and
 * presents, clicking through the client and then checking both the rendered text and the server's
 * account data. Server accounts are looked up by id under the lock on the server state: 900 is the
 * veteran player of the non-hub tests, 901 Aria, 902 Borin, 903 Cass and 905 Elka. The helpers
 * chain: OpenFriendScreen and OpenPostRequests start from the idle town, GuestToInviteTab runs
 * GuestToTown first, and BindToHub expects the invite tab's hub login popup to follow. The hub
 * tests build GameHost with hub: true, and their player starts as a new guest.
 */
using UnityEngine.StandIn;
using Xunit;

public class FriendTests
{
	static GameServer.Account Other(GameHost host, long lId)
	{
		// FindAccount runs under the lock; a caller that already holds it, as GiftsFrom does,
		// takes it again, which C#'s lock allows on the same thread.
		lock (host.Server.State) return host.Server.State.FindAccount(lId);
	}

	/// <summary>From the idle town: the post box on its friend request tab.</summary>
	static void OpenPostRequests(GameHost host)
	{
		host.Click("Post_Button");
		// The tab is clicked only once the post frame exists; Tab_Message holds the friend
		// requests.
		Assert.True(host.RunUntil(() => MailManager.instance.GetPostFrame() != null));
		host.Click("Tab_Message");
	}

	static void OpenFriendScreen(GameHost host)
	{
		host.StartToIdleTown();
		host.Click("Friend_Button");
		// Borin's card shows that the friend list has loaded, not just that the state has changed.
		Assert.True(host.RunUntil(() => GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND && Player.Screen.Render().Contains("m_Friend_Name: Borin")));
	}

	[Fact]
	public void TheFriendButtonListsTheFriendsTheTabsSwitchAndBackLeaves()
	{
		using (GameHost host = new GameHost())
		{
			OpenFriendScreen(host);
			GameServer.Account aria = Other(host, 901);
			string screen = Player.Screen.Render();
			Assert.Contains("m_Friend_Name: " + host.Account.user.szNickname, screen);
			// Replace drops carriage returns, so the expected lines, joined by a newline and ten
			// spaces of indent, match the render whatever line ending it uses.
			Assert.Contains("m_Friend_Name: Aria\n          m_Friend_Level: @" + aria.user.iUserLevel + "\n          m_Friend_Trophy: " + aria.user.iTrophy, screen.Replace("\r", ""));
			// The alliance counter shows the friends held over the slots owned.
			Assert.Contains("_text(Alliance): " + host.Account.friends.Count + "/" + host.Account.user.iFriendSlotNumber, screen);

			host.Click("Tab_Find_Friend");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("Search_id: Cass")));
			// The find tab lists recommended players such as Cass and shows no friend cards.
			Assert.DoesNotContain("m_Friend_Name", Player.Screen.Render());
			host.Click("Tab_My_Friend");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_Friend_Name: Aria")));

			host.Click("Friend_Back_Button");
			Assert.True(host.RunUntil(() => GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL));
			Assert.DoesNotContain("m_Friend_Frame_New", Player.Screen.Render());
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void ThePostBoxTakesOnePresentThenAllAndTheBadgeFalls()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			int iCoin = host.Account.user.iUserCoin, iGem = host.Account.user.iUserGem, iPoint = host.Account.user.iFriendshipPoint;
			host.Click("Post_Button");
			// The present tab opens first and lists Aria's gift of +500 coins and +20 gems; Cass's
			// friend request sits on the other tab.
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_Post_Present_Coin_Text: +500")));
			string screen = Player.Screen.Render();
			Assert.Contains("m_Post_Present_Gem_Text: +20", screen);
			Assert.Contains("m_Log: Aria sent you a gift.", screen);
			Assert.DoesNotContain("wants to be your friend", screen);

			// Accepting one present adds its 500 coins at once and removes it from the list.
			host.Click("m_Accept_Button");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("Received: Coins +500")));
			Assert.Equal(iCoin + 500, host.Account.user.iUserCoin);
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_N_Coin_Text: " + (iCoin + 500))));
			Assert.DoesNotContain("m_Post_Present_Coin_Text", Player.Screen.Render());
			host.Click("Popup_OK_Button");

			host.Click("Tab_Message");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_Post_Log: Cass wants to be your friend.")));
			host.Click("Tab_Present");
			// bt_get_all takes the rest: 20 gems and 10 friendship points.
			host.Click("bt_get_all");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("All gifts received")));
			Assert.Equal(iGem + 20, host.Account.user.iUserGem);
			Assert.Equal(iPoint + 10, host.Account.user.iFriendshipPoint);
			Assert.DoesNotContain("m_Post_Present", Player.Screen.Render());
			host.Click("Popup_OK_Button");

			host.Click("Friend_Back_Button");
			// Cass's request is still in the mailbox, so the badge reads 1 and the account holds
			// one mail.
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_Mail_Count_Text: 1")));
			Assert.Single(host.Account.mails);

			// The request rejected, the post box is empty and the badge goes.
			OpenPostRequests(host);
			host.Click("m_Post_Bt_NO");
			// Rejecting removes the last mail without adding Cass (903) as a friend.
			Assert.True(host.RunUntil(() => host.Account.mails.Count == 0 && !Player.Screen.Render().Contains("m_Post_Log")));
			Assert.DoesNotContain(903L, host.Account.friends);
			host.Click("Friend_Back_Button");
			Assert.True(host.RunUntil(() => GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL));
			// A short fixed run lets the badge refresh before its absence is checked.
			host.RunUntil(() => false, 0.2f);
			Assert.DoesNotContain("m_Mail_Count_Text", Player.Screen.Render());
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void ARecommendedPlayerGetsARequestAnAcceptedRequestMakesFriendsAndGemsBuySlots()
	{
		using (GameHost host = new GameHost())
		{
			OpenFriendScreen(host);
			host.Click("Tab_Find_Friend");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("Search_id: Elka")));
			host.Click("r_Recom_Friend_Scroll_Item");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("Friend request sent to Elka.")));
			// The request lands in Elka's (905) mailbox as mail type 1, carrying the sender's id
			// and nickname.
			lock (host.Server.State)
				Assert.Contains(Other(host, 905).mails, m => m.iMailType == 1 && m.iFromUserId == host.Account.iAccountId && m.szParam == host.Account.user.szNickname);
			host.Click("Popup_OK_Button");

			// Read after the request, so the slot purchase below is measured on its own.
			int iGem = host.Account.user.iUserGem, iSlot = host.Account.user.iFriendSlotNumber;
			host.Click("Tab_My_Friend");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_Friend_Name: Aria")));
			host.Click("bt_add_friend");
			// Slots are sold at 20 gems for 5 more; the counter then reads 2 friends over the
			// raised total.
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("Add friend slots for 20 gems")));
			host.Click("bt_OK");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("Purchase complete.")));
			Assert.Equal(iGem - 20, host.Account.user.iUserGem);
			Assert.Equal(iSlot + 5, host.Account.user.iFriendSlotNumber);
			Assert.Contains("_text(Alliance): 2/" + (iSlot + 5), Player.Screen.Render());
			host.Click("OK_Button");

			host.Click("Friend_Back_Button");
			Assert.True(host.RunUntil(() => GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL));
			OpenPostRequests(host);
			// Accepting Cass's request adds each account to the other's friend list and adds Cass
			// to the client's list.
			host.Click("m_Post_Bt_YES");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("Cass accepted your invitation.")));
			Assert.Contains(903L, host.Account.friends);
			Assert.Contains(host.Account.iAccountId, Other(host, 903).friends);
			Assert.Contains(FriendManager.instance.GetFriendList(), f => f.szNickname == "Cass");
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void TooFewGemsForFriendSlotsShowTheShortageAndAFullListRefusesARequest()
	{
		using (GameHost host = new GameHost())
		{
			lock (host.Server.State)
			{
				GameServer.Account veteran = host.Server.State.FindAccount(900);
				// Setting the slots equal to the friend count fills the list, and 19 gems is one
				// short of the 20-gem price.
				veteran.user.iFriendSlotNumber = veteran.friends.Count;
				veteran.user.iUserGem = 19;
			}
			OpenFriendScreen(host);
			host.Click("bt_add_friend");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("Add friend slots for 20 gems")));
			host.Click("bt_OK");
			Assert.True(host.RunUntil(() => Popup_UI_Controller.instance.GetModeStyle() == Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE));
			// The purchase stops at the gem shortage, so the slot count stays at 2, the veteran's
			// friend count.
			Assert.Equal(2, host.Account.user.iFriendSlotNumber);

			host.Click("Friend_Back_Button");
			Assert.True(host.RunUntil(() => GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL));
			OpenPostRequests(host);
			host.Click("m_Post_Bt_YES");
			// With no free slot the accept fails with error code 12800, and neither the friends
			// nor the gems change.
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("error_code: 12800")));
			Assert.DoesNotContain(903L, host.Account.friends);
			Assert.Equal(19, host.Account.user.iUserGem);
		}
	}

	[Fact]
	public void AFriendsInfoShowsTheRecordAndItsDeleteEndsTheFriendshipOnBothSides()
	{
		using (GameHost host = new GameHost())
		{
			OpenFriendScreen(host);
			GameServer.Account borin = Other(host, 902);
			host.Click("m_Friend_Info");
			// The info button on the first card opens Borin's record: level, arena wins and
			// losses, and a remove option in place of an add option.
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("ObjHubID: Borin")));
			string screen = Player.Screen.Render();
			Assert.Contains("ObjLevel: " + borin.user.iUserLevel, screen);
			Assert.Contains("ObjTotalWinLose: " + borin.iWinCountInArena + " wins / " + borin.iLoseCountInArena + " losses", screen);
			Assert.Contains("ObjDeleteText: Remove friend", screen);
			Assert.DoesNotContain("ObjAddText", screen);
			Hero_Card card = UnityEngine.Object.FindObjectOfType(typeof(Hero_Card)) as Hero_Card;
			// The hero card shown in the record has neither its sell button nor its lock button
			// active.
			Assert.False(card.m_Hero_Sell_Button.activeSelf || card.m_Hero_Lock_Button.activeSelf);

			// Removing ends the friendship on both sides and drops the counter to one friend.
			host.Click("ObjDeletFriend");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("Label(info)2: Borin leaves your alliance.")));
			host.Click("Popup_OK_Button");
			Assert.True(host.RunUntil(() => !Player.Screen.Render().Contains("m_Friend_Name: Borin")));
			Assert.DoesNotContain(902L, host.Account.friends);
			Assert.DoesNotContain(host.Account.iAccountId, borin.friends);
			Assert.Contains("_text(Alliance): 1/", Player.Screen.Render());
			Assert.Empty(Engine.Exceptions);
		}
	}

	/// <summary>A new device's HUB2 guest, through the intro story to the idle town.</summary>
	internal static void GuestToTown(GameHost host)
	{
		// StartToTown leaves a new guest at the intro story; three Story_Scene clicks reach the
		// booster summon.
		host.StartToTown();
		for (int i = 0; i < 3; i++)
			host.Click("Story_Scene");
		Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("text_Summons_booster")));
		host.Click("bt_call_booster");
		// The summon must play out before the town is idle, so this wait is given 30.
		Assert.True(host.RunUntil(() => !StoryManager.instance.GetStoryPlay() && GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL, 30));
	}

	/// <summary>The guest's friend screen, on its invite tab.</summary>
	static void GuestToInviteTab(GameHost host)
	{
		GuestToTown(host);
		host.Click("Friend_Button");
		Assert.True(host.RunUntil(() => GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND));
		// For a guest, the invite tab leads to the hub login popup that BindToHub waits for.
		host.Click("Tab_Invite_Friend");
	}

	/// <summary>The hub login popup's OK: the sign-in stand-in's account, whose game data the guest's replaces.</summary>
	static void BindToHub(GameHost host)
	{
		// Three popups come in turn: the hub login, the keep-guest-data question and the login
		// notice, each confirmed with OK; the bind is done once the login packet reports success.
		Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_Popup_Hub_Login_Frame")));
		host.Click("Popup_OK_Button");
		Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("_Title_Contents2: Keep playing with the guest data?")));
		host.Click("Popup_OK_Button");
		Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("_info: Logged in with your hub account.")));
		host.Click("Popup_OK_Button");
		Assert.True(host.RunUntil(() => Hub2LoginPacket.instance.GetReceiveSuccessFlag()));
	}

	[Fact]
	public void AGuestBindsToTheHubAccountAndKeepsItsGameData()
	{
		using (GameHost host = new GameHost(hub: true))
		{
			GuestToInviteTab(host);
			long lGuestAccount = host.Account.iAccountId;
			int iGem = host.Account.user.iUserGem;
			// The player starts unbound, as a guest.
			Assert.True(DRATADEXHub2Manager.instance.IsGuest());

			// Cancel on the guest-data question cancels the change: the town is back, the guest unbound.
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_Popup_Hub_Login_Frame")));
			host.Click("Popup_OK_Button");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("Keep playing with the guest data?")));
			// NO on the guest-data question backs out: after two more seconds no popups remain,
			// the account is still a guest and its lHubUid is 0.
			host.Click("Popup_NO_Button");
			Assert.True(host.RunUntil(() => GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL));
			host.RunUntil(() => false, 2f);
			Assert.DoesNotContain("popups:", Player.Screen.Render());
			Assert.True(DRATADEXHub2Manager.instance.IsGuest());
			Assert.Equal(0, host.Account.lHubUid);
			host.Click("Friend_Button");
			Assert.True(host.RunUntil(() => GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND));
			host.Click("Tab_Invite_Friend");
			// Reopening the invite tab brings the login popup back for the second attempt.
			BindToHub(host);
			Assert.False(DRATADEXHub2Manager.instance.IsGuest());
			// Binding keeps the guest's account key, sets its lHubUid to the hub plugin's HUB_UID,
			// leaves account 900 unbound and pays the hub login bonus in gems.
			Assert.Equal(lGuestAccount, UserManager.instance.GetAccountKey());
			Assert.Equal(long.Parse(Android.Hub2Plugin.HUB_UID), host.Account.lHubUid);
			Assert.Equal(0, Other(host, 900).lHubUid);
			Assert.Equal(iGem + SettingManager.instance.m_iHubLoginBonus, host.Account.user.iUserGem);
			Assert.Equal(GameStateManager.GAME_STATE.NORMAL, GameStateManager.instance.GetGameState());
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void TheInviteTabSendsAGuestToTheHubLoginAndListsTheHubFriendsToTick()
	{
		using (GameHost host = new GameHost(hub: true))
		{
			GuestToInviteTab(host);
			BindToHub(host);
			host.Click("Friend_Button");
			Assert.True(host.RunUntil(() => GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND));
			host.Click("Tab_Invite_Friend");
			// Once bound, the invite tab lists the hub friends juno and hana, none of them ticked,
			// with 0 invited so far.
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_Slot1_Friend_Name: juno")));
			string screen = Player.Screen.Render();
			Assert.Contains("m_Slot2_Friend_Name: hana", screen);
			Assert.Contains("_info_invite: 0", screen);
			Assert.Contains("m_Reward_Text: Invite 1 friends", screen);
			Assert.DoesNotContain("Checked", screen);

			// A click on a slot ticks it and puts juno in the check list; a second click unticks
			// it.
			host.Click("m_Friend_Slot1");
			Assert.Contains("Checked", Player.Screen.Render());
			Assert.Single(FriendManager.instance.GetAddCheckFriendList(), f => f.strGameID == "juno");
			host.Click("m_Friend_Slot1");
			Assert.DoesNotContain("Checked", Player.Screen.Render());

			// The SMS button's result shows as the alert frame.
			host.Click("Friend_SMS_Button");
			Assert.True(host.RunUntil(() => SysComManager.instance.m_AlertFrame.activeSelf));
			Assert.Empty(Engine.Exceptions);
		}
	}

	static int GiftsFrom(GameHost host, long lTo)
	{
		// Counts the gift mails (type 2) from this player in the given friend's mailbox.
		lock (host.Server.State) return Other(host, lTo).mails.FindAll(m => m.iMailType == 2 && m.iFromUserId == host.Account.iAccountId).Count;
	}

	[Fact]
	public void APresentReachesTheFriendsMailboxAndItsCardCountsDownTheCooldown()
	{
		using (GameHost host = new GameHost())
		{
			OpenFriendScreen(host);
			// The first card's present button sends only to Borin (902), leaving Aria (901)
			// without a gift.
			host.Click("m_Friend_Present");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("Gift sent.")));
			Assert.Equal(1, GiftsFrom(host, 902));
			Assert.Equal(0, GiftsFrom(host, 901));
			Assert.Contains("m_Friend_Name: Borin\n          m_Friend_Level: @9\n          m_Friend_Trophy: 135\n          m_Friend_Time: ", Player.Screen.Render().Replace("\r", ""));
			// A day's cooldown, give or take the second between the server's clock and the phone's.
			Assert.Matches("m_Friend_Present_Time_Text: (24:0|23:5)", Player.Screen.Render());
			host.Click("Popup_OK_Button");

			// Inside the cooldown the card's button sends nothing; the send to all takes the others only.
			host.Click("m_Friend_Present");
			// Runs for a fixed second, so any present the cooling-down button might send would
			// reach Borin before the counts are checked.
			host.RunUntil(() => false, 1f);
			// Send to all skips Borin, who is still in the cooldown, and gifts Aria; afterwards
			// two cards show the near-24-hour cooldown.
			host.Click("m_Friend_Present_All_Send");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("Gift sent.")));
			Assert.Equal(1, GiftsFrom(host, 902));
			Assert.Equal(1, GiftsFrom(host, 901));
			Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(Player.Screen.Render(), "m_Friend_Present_Time_Text: (24:0|23:5)").Count);
			Assert.Empty(Engine.Exceptions);
		}
	}
}
