/*
 * Drives the summon screens and the collection book end to end through GameHost, checking both the
 * rendered screen text and the server account. A test that needs a particular account edits it on
 * the server under a lock on its State before booting, so the client loads those values at login.
 * Each test then reaches the town, clicks objects by name and polls with RunUntil until the
 * screen, the game state or the server shows the expected result. The static helpers open the
 * summon view, detect a finished summon, count hero copies and total a collection's rewards. Every
 * test ends by asserting that Engine.Exceptions is empty.
 */
using System.Linq;
using UnityEngine.StandIn;
using Xunit;

public class GachaTests
{
	/// <summary>
	/// Server account key that the seeding edits target; the tests rely on it being the account
	/// that a default GameHost logs into, since they read the edited values back through
	/// host.Account.
	/// </summary>
	const long VETERAN_ID = 900;

	[Fact]
	public void TheTownsGachaButtonOpensTheSummonsAndACouponSummonsAHeroCardIntoTheAccount()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			// Coupons and hero copies are recorded before summoning so that the later asserts
			// check exact changes of one.
			int iCoupon = host.Account.user.iCoupon;
			int iHeroes = Heroes(host.Account);

			host.Click("GaCha_Button");
			// The summon view shows the coupon count under _Count_2, so the wait needs both the
			// game state and the label.
			Assert.True(host.RunUntil(() => GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_GAMBLE && Player.Screen.Render().Contains("_Count_2: " + iCoupon)));
			// The ten-summon label shows the configured gem price after an asterisk, exactly as
			// rendered.
			Assert.Contains("_text_info_Ten: *" + SettingManager.instance.m_iStraightGachaCost, Player.Screen.Render());
			host.Click("bt_Hole3");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("text_Summons_booster")));
			host.Click("bt_call");
			// The summon animation gets 30 game seconds (900 frames) instead of RunUntil's default
			// of 20.
			Assert.True(host.RunUntil(() => Summoned(), 30));

			string screen = Player.Screen.Render();
			Assert.Contains("_Count_2: " + (iCoupon - 1), screen);
			// In render order, a Finish node is followed by the drawn unit's card clone with a
			// "+1" level label.
			Assert.Matches(@"Finish\s+2_Unit\s+\d_Unit_case\(Clone\)\s+_Level: \+1", screen);
			Assert.Equal(iCoupon - 1, host.Account.user.iCoupon);
			// Heroes sums iUnitNumber over hero units, so one new card counts as one whether it
			// adds an entry or raises a stack.
			Assert.Equal(iHeroes + 1, Heroes(host.Account));

			host.Click("bt_Back");
			// A predicate that is always false turns RunUntil into a plain wait: 0.1 s × 30 gives
			// 3 frames, and the result is ignored.
			host.RunUntil(() => false, 0.1f);
			Assert.True(GaChaManager.instance.Get_Gacha_Popup_Frame() == null);
			host.Click("bt_GaCha_Back");
			Assert.True(host.RunUntil(() => GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL));
			Assert.False(Game_Ui_Controller.instance.m_N_GaCha_Frame.activeSelf);
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void WithTooFewFriendshipPointsOrGemsTheSummonsShowTheirShortagePopupsAndTakeNothing()
	{
		using (GameHost host = new GameHost())
		{
			// Friendship points are zeroed before boot so that the client reads zero at login.
			lock (host.Server.State) host.Server.State.FindAccount(VETERAN_ID).user.iFriendshipPoint = 0;
			host.StartToIdleTown();
			int iPoint = host.Account.user.iFriendshipPoint, iGem = host.Account.user.iUserGem;
			// This guards the premise: if the seed could afford either summon, the popups checked
			// below would not appear.
			Assert.True(iPoint < SettingManager.instance.m_iFriendshipGachaCost && iGem < SettingManager.instance.m_iStraightGachaCost);
			OpenSummons(host);

			// bt_Hole1 is the friendship-point summon; the shortage popup appears on the click's
			// own frame and no summon popup is created.
			host.Click("bt_Hole1");
			Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.FRIEND_POINT_SHORTAGE, Popup_UI_Controller.instance.GetModeStyle());
			Assert.True(GaChaManager.instance.Get_Gacha_Popup_Frame() == null);
			Assert.Contains("m_Popup_Normal_Frame", Player.Screen.Render());
			host.Click("Popup_OK_Button");

			host.Click("bt_Hole3");
			// bt_call_booster is the ten summon, paid in gems (see the ten-summon test).
			host.Click("bt_call_booster");
			Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE, Popup_UI_Controller.instance.GetModeStyle());
			Assert.Contains("m_Popup_Normal_Frame", Player.Screen.Render());
			// Thirty frames pass so that any request that was sent would have landed before the
			// balances are compared.
			host.RunUntil(() => false, 1f);
			Assert.Equal(iGem, host.Account.user.iUserGem);
			Assert.Equal(iPoint, host.Account.user.iFriendshipPoint);
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void TheSocialPointSummarysFriendCallWithAFullInventoryShowsTheSlotPopupInsteadOfTheSummons()
	{
		using (GameHost host = new GameHost())
		{
			lock (host.Server.State)
			{
				GameServer.Account account = host.Server.State.FindAccount(VETERAN_ID);
				// Setting the slot count to the current item count leaves the inventory exactly
				// full.
				account.iItemSlotNumber = account.items.Count;
			}
			// StartToTown rather than StartToIdleTown leaves the start-up social-point summary
			// open, because its bt_FriendCall is the button under test.
			host.StartToTown();
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_Popup_First_Frame")));
			host.Click("bt_FriendCall");
			host.RunUntil(() => false, 1f);
			Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.ITEM_LIMIT_SLOT, Popup_UI_Controller.instance.GetModeStyle());
			Assert.Contains("m_Popup_Normal_Frame", Player.Screen.Render());
			// The summon frame is never activated; the slot popup replaces it.
			Assert.False(Ui_Link.instance.m_GaCha_Frame.activeSelf);
			Assert.Empty(Engine.Exceptions);
		}
	}

	/// <summary>At full item or hero slots the server refuses the summon screen's summon: nothing is drawn or
	/// paid, and the slot popup of the code shows.</summary>
	[Theory]
	[InlineData("bt_Hole2", true)]
	[InlineData("bt_Hole3", false)]
	public void AtFullSlotsTheServerRefusesASummonAndTheSlotPopupShows(string szHole, bool bItems)
	{
		using (GameHost host = new GameHost())
		{
			GameServer.Account account;
			lock (host.Server.State)
			{
				account = host.Server.State.FindAccount(VETERAN_ID);
				// bt_Hole2 is paired with full item slots and bt_Hole3 with full hero slots, so
				// each summon is checked against the limit it fills.
				if (bItems) account.iItemSlotNumber = account.items.Count;
				else account.iUnitSlotNumber = Heroes(account);
			}
			host.StartToIdleTown();
			int iCoupon = account.user.iCoupon, iItems = account.items.Count, iHeroes = Heroes(account);
			OpenSummons(host);
			host.Click(szHole);
			host.Click("bt_call");
			Popup_UI_Controller.Popup_Mode_Style eSlot = bItems ? Popup_UI_Controller.Popup_Mode_Style.ITEM_LIMIT_SLOT : Popup_UI_Controller.Popup_Mode_Style.UNIT_LIMIT_SLOT;
			// The wait covers the round trip: the client sends the summon, and the server's
			// refusal must come back as the matching slot popup.
			Assert.True(host.RunUntil(() => Popup_UI_Controller.instance.GetModeStyle() == eSlot && Player.Screen.Render().Contains("m_Popup_Normal_Frame")));
			Assert.Equal(iCoupon, account.user.iCoupon);
			Assert.Equal(iItems, account.items.Count);
			Assert.Equal(iHeroes, Heroes(account));
			// The refusal appears as the slot popup, not as the generic alert frame.
			Assert.False(SysComManager.instance.m_AlertFrame.activeSelf);
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void ATenSummonTakesTheTenPriceInGemsAndPutsTenCardsInTheIconSet()
	{
		using (GameHost host = new GameHost())
		{
			// 300 gems make the ten summon affordable; the expected balances below are derived
			// from 300.
			lock (host.Server.State) host.Server.State.FindAccount(VETERAN_ID).user.iUserGem = 300;
			host.StartToIdleTown();
			int iHeroes = Heroes(host.Account);
			OpenSummons(host);
			host.Click("bt_Hole3");
			host.Click("bt_call_booster");
			Assert.True(host.RunUntil(() => Summoned(), 30));

			// Each drawn card carries one Finish node, so counting them counts the cards.
			UnityEngine.Transform[] cards = GaChaManager.instance.Get_Gacha_Popup_Frame().GetComponentsInChildren<UnityEngine.Transform>().Where(t => t.name == "Finish").ToArray();
			Assert.Equal(10, cards.Length);
			// The parent of each card is named with two digits.
			Assert.All(cards, t => Assert.Matches(@"^\d\d$", t.parent.name));
			// The gem count shows under _Count_3.
			Assert.Contains("_Count_3: " + (300 - SettingManager.instance.m_iStraightGachaCost), Player.Screen.Render());
			Assert.Equal(300 - SettingManager.instance.m_iStraightGachaCost, host.Account.user.iUserGem);
			Assert.Equal(iHeroes + 10, Heroes(host.Account));
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void TheCollectionBookShowsOwnedAndMissingUnitsAHerosInfoAndCreditsACompleteSetsRewardThenGoesBackToTheTown()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			GameServer.Account account = host.Account;
			int iCoin = account.user.iUserCoin, iGem = account.user.iUserGem;
			Assert.True(Game_Ui_Controller.instance.m_Collection_Count_Frame.activeSelf);

			host.Click("Collection_Button");
			// The delay frame must also be hidden, so the grid's data has arrived before the
			// screen is read.
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_objCollection_Grid") && !SysComManager.instance.m_DelayFrame.activeSelf));
			string screen = Player.Screen.Render();
			int iMissing = 0;
			CollectionTable complete = null;
			foreach (CollectionTable table in TableManager.instance.GetCollectionTableMap().Values)
			{
				// iUnitID is a ';' list of unit ids; "1001;1002;1003", for example, gives three
				// ids.
				int[] units = table.iUnitID.Split(';').Select(int.Parse).ToArray();
				int iOwned = units.Count(id => account.ownedUnitIds.Contains(id));
				iMissing += units.Length - iOwned;
				Assert.Matches("_name: " + table.szName + @"\s+_count: " + iOwned + "/" + table.iUnitCountMax, screen);
				if (iOwned >= table.iUnitCountMax) complete = table;
			}
			Collection_Hero_Info_Button[] slots = HeroCollectionManager.instance.gameObject.GetComponentsInChildren<Collection_Hero_Info_Button>();
			// Missing units are drawn with a tint whose red channel is below 1, so the tinted
			// slots must equal the missing total over all collections.
			Assert.Equal(iMissing, slots.Count(slot => slot.gameObject.GetComponentsInChildren<UITexture>()[0].color.r < 1f));
			Assert.NotNull(complete);

			host.Click("m_objHero_Slot");
			Assert.Matches(@"Collection_Hero_Info\(Clone\)\s+_name: \S", Player.Screen.Render());
			host.Click("bt_Close");
			host.RunUntil(() => false, 0.1f);
			Assert.DoesNotContain("Collection_Hero_Info", Player.Screen.Render());

			host.Click("bt_Reward");
			// Rewards are totalled separately for coins ('c') and gems ('g') from the complete
			// collection's reward string.
			int iRewardCoin = Reward(complete, 'c'), iRewardGem = Reward(complete, 'g');
			// The server credits the reward; the wait ends when the account's coins reach the old
			// value plus the reward.
			Assert.True(host.RunUntil(() => host.Account.user.iUserCoin == iCoin + iRewardCoin));
			Assert.Equal(iGem + iRewardGem, host.Account.user.iUserGem);
			Assert.DoesNotContain("bt_Reward", Player.Screen.Render());

			host.Click("bt_Back");
			// Back returns to the town scene (INGAME), and the coin label must already show the
			// credited total.
			Assert.True(host.RunUntil(() => GameLoopManager.instance.GetGameState() == GameLoopManager.INIT_STEP.INGAME && Player.Screen.Render().Contains("m_N_Coin_Text: " + (iCoin + iRewardCoin))));
			Assert.False(Game_Ui_Controller.instance.m_Collection_Count_Frame.activeSelf);
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void ACompleteCollectionWhoseRewardWasTakenShowsNoRewardButton()
	{
		using (GameHost host = new GameHost())
		{
			// The seed's Veteran has owned every unit of collection 2 (Living Flames, 3 to complete).
			lock (host.Server.State) host.Server.State.FindAccount(VETERAN_ID).collectionRewards.Add(2);
			host.StartToIdleTown();
			// With this collection's reward recorded as taken, the count frame is hidden from the
			// start.
			Assert.False(Game_Ui_Controller.instance.m_Collection_Count_Frame.activeSelf);
			host.Click("Collection_Button");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("_count: 3/3")));
			Assert.DoesNotContain("bt_Reward", Player.Screen.Render());
			Assert.Empty(Engine.Exceptions);
		}
	}

	/// <summary>
	/// iReward is a ';' list of entries, each a kind letter followed by an amount: "c500;g10" gives
	/// 500 for 'c' and 10 for 'g', and a kind that does not appear gives 0. Every entry must be
	/// non-empty because s[0] is read.
	/// </summary>
	static int Reward(CollectionTable table, char cKind)
	{
		return table.iReward.Split(';').Where(s => s[0] == cKind).Sum(s => int.Parse(s.Substring(1)));
	}

	static void OpenSummons(GameHost host)
	{
		host.Click("GaCha_Button");
		// The wait ends once the view's _Count_1 label is drawn, so the caller can click the
		// summon holes at once.
		Assert.True(host.RunUntil(() => GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_GAMBLE && Player.Screen.Render().Contains("_Count_1")));
	}

	/// <summary>The summon popup is done when its back button shows again.</summary>
	static bool Summoned()
	{
		// Until a summon runs, there is no popup and this reference is null.
		UnityEngine.GameObject objPopup = GaChaManager.instance.Get_Gacha_Popup_Frame();
		// Both nodes are required: Finish shows that a card was drawn, and bt_Back shows that the
		// animation is over.
		return objPopup != null && objPopup.GetComponentsInChildren<UnityEngine.Transform>().Any(t => t.name == "Finish")
			&& objPopup.GetComponentsInChildren<UnityEngine.Transform>().Any(t => t.name == "bt_Back");
	}

	static int Heroes(GameServer.Account account)
	{
		// Counts copies rather than entries: each hero unit (unit-table bHero equal to 1)
		// contributes its iUnitNumber.
		return account.units.Where(u => TableManager.instance.GetUnitTableOnStaticId(u.iStaticUnitId).bHero == 1).Sum(u => u.iUnitNumber);
	}
}
