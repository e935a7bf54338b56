/*
 * Drives the game's item menu and enchant center through a GameHost and checks both the rendered
 * screen text and the server's account afterwards. Card, OpenItems, OpenEnchant and EnterEnchant
 * are shared helpers. Each test opens a screen, clicks named objects (by a 1-based index where
 * several share a name) and waits with RunUntil for the screen or state to change. It then
 * compares the server's account with values read before the action. Each edit to the account is
 * made under a lock on host.Server.State, and every test ends by asserting that Engine.Exceptions
 * is empty, so a recorded exception fails a flow that otherwise looked right.
 */
using System;
using System.Linq;
using UnityEngine.StandIn;
using Xunit;

public class ItemTests
{
	/// <summary>The nth item card of the list (from 1) as the screen shows it.</summary>
	static string Card(int n)
	{
		// Splitting the rendered screen on each card's clone name leaves the text before the first
		// card at index 0, so index n holds the nth card's text up to the next card.
		string[] cards = Player.Screen.Render().Split("r_Item_Scroll_Item(Clone)");
		// Past the last card an empty string comes back instead of an exception, so a Contains
		// check on a missing card fails as an assertion; e.g. with three cards Split gives four
		// parts and Card(4) is empty.
		return n < cards.Length ? cards[n] : string.Empty;
	}

	/// <summary>The idle town, then the item menu: a card for each item and the slot card.</summary>
	static void OpenItems(GameHost host)
	{
		host.StartToIdleTown();
		host.Click("MenuTouch");
		host.Click("Item_Button");
		// The wait ends once the first card shows an item name, meaning the list has been filled;
		// the callers' Card checks depend on that.
		Assert.True(host.RunUntil(() => Card(1).Contains("m_Item_Name")));
	}

	/// <summary>The idle town, then a tap on the enchant center (the Upgrade Center, one of the town's
	/// BaseBuild objects): the enchant screen. The account's enchant and jewel tutorials are done
	/// unless asked otherwise.</summary>
	static void OpenEnchant(GameHost host, bool bTutorialsDone = true)
	{
		host.StartToIdleTown();
		// Setting tutorial flags 1 and 2 under the server's state lock keeps the tutorial popups
		// from opening over the enchant screen; the first-visit test passes false to see them.
		if (bTutorialsDone)
			lock (host.Server.State) { host.Account.tutorialStatus[1] = 1; host.Account.tutorialStatus[2] = 1; }
		EnterEnchant(host);
	}

	static void EnterEnchant(GameHost host)
	{
		UnityEngine.GameObject objCenter = WorldManager.instance.GetBuildObjectOnType(WorldManager.BUILD_TYPE_ENCHANT);
		UnityEngine.GameObject[] buildings = Engine.SceneObjects().Where(go => go.name == "BaseBuild(Clone)" && go.activeInHierarchy).ToArray();
		// Click counts same-named objects from 1, so the enchant building's 0-based position among
		// the active BaseBuild(Clone) objects gets 1 added; e.g. third in the list (index 2), it
		// is clicked as BaseBuild 3. This relies on Click numbering the objects in the order
		// Engine.SceneObjects returns them.
		host.Click("BaseBuild", System.Array.IndexOf(buildings, objCenter) + 1);
		Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_LableItemEnchantTitleText")));
	}

	static string Screen() { return Player.Screen.Render(); }

	[Fact]
	public void TheItemMenuEquipsAnItemInPlaceOfTheWornOneOfItsKindAndTakesOneOff()
	{
		using (GameHost host = new GameHost())
		{
			OpenItems(host);
			// At the start the first card is the worn Plain Sword and the second the unworn Rare
			// Sword; the equip and unequip steps below depend on that order.
			Assert.Contains("Plain Sword", Card(1));
			Assert.Contains("m_Item_Equip: Equipped", Card(1));
			Assert.Contains("Rare Sword", Card(2));
			Assert.DoesNotContain("Equipped", Card(2));

			// The second card's popup offers Equip because its item is not worn; confirming must
			// also move the Equipped mark off the first card.
			host.Click("r_Item_Scroll_Item", 2);
			Assert.Contains("_OK_text: Equip", Player.Screen.Render());
			host.Click("bt_OK");
			Assert.True(host.RunUntil(() => Card(2).Contains("Equipped") && !Card(1).Contains("Equipped")));

			// The fourth card is a worn Plain Helm, so its popup offers Unequip, and after
			// confirming the helm keeps that card position without the mark.
			host.Click("r_Item_Scroll_Item", 4);
			Assert.Contains("_OK_text: Unequip", Player.Screen.Render());
			host.Click("bt_OK");
			Assert.True(host.RunUntil(() => Card(4).Contains("Plain Helm") && !Card(4).Contains("Equipped")));

			host.Click("Menu_Bar_Back_Button");
			// The wait also needs the items packet's success flag, so the server account is read
			// only after its reply, not just after the NORMAL state returns.
			Assert.True(host.RunUntil(() => GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL && ItemsInfoPacket.instance.GetReceiveSuccessFlag()));
			// Exactly one worn item, id 5, must remain on the server; a leftover sword or helm
			// would show here as a second id.
			Assert.Equal(new long[] { 5 }, host.Account.items.Where(i => i.bItemEquip).Select(i => (long)i.iItemId).ToArray());
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void AnItemIsSoldOrLockedOrBrokenDownAndItsMaterialsSoldAtOnce()
	{
		using (GameHost host = new GameHost())
		{
			OpenItems(host);
			// The coin total is read before any sale so that each credit below can be checked as a
			// difference.
			int iCoin = host.Account.user.iUserCoin;
			// The sell buttons shown: Rare Sword, Heroic Sword II, Plain Mail, then the sellable use items.
			host.Click("Item_Delete_Button", 3);
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("_OK_text")));
			Assert.Contains("Plain Mail", Player.Screen.Render());
			// The pattern ends the OK label right after "Sell", so a longer label starting with
			// Sell would not match; \r?\n accepts either line ending.
			Assert.Matches("_OK_text: Sell\r?\n", Player.Screen.Render());
			host.Click("bt_OK");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_Popup_Notice_Frame")));
			host.Click("Popup_OK_Button");
			Assert.DoesNotContain("Plain Mail", Player.Screen.Render());
			// Selling Plain Mail credits 100 coins, checked both on the coin bar and in the server
			// account.
			Assert.Contains("m_N_Coin_Text: " + (iCoin + 100), Player.Screen.Render());
			Assert.Equal(iCoin + 100, host.Account.user.iUserCoin);

			// The second lock button belongs to the third card, so lock buttons and cards are
			// numbered separately; a locked card loses its Sell text.
			host.Click("Item_Lock_Button", 2);
			Assert.Contains("m_Item_LockOn: Locked", Card(3));
			Assert.DoesNotContain("Sell", Card(3));

			// The first disassemble button is the Rare Sword's; its OK shows the Iron Ore it
			// yields, and that is then sold from the same popup.
			host.Click("Disassemble_Button", 1);
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_LabelDisassembleName: Rare Sword")));
			host.Click("Disassemble_OK_Button");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_LabelDisassembleName: Iron Ore")));
			host.Click("Disassemble_Sell_Button");
			Assert.Contains("m_LabelSellItemCost: 5", Player.Screen.Render());
			host.Click("Disassemble_SellOk_Button");
			// After that sale the coins stand 115 above the start: the 100 from the mail plus 15
			// more, while the sell popup showed a cost of 5.
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_N_Coin_Text: " + (iCoin + 115))));
			Assert.DoesNotContain("Rare Sword", Player.Screen.Render());
			// The server must hold 10 of static item 3000401 after the sale.
			Assert.Equal(10, host.Account.items.Single(i => i.iStaticItemId == 3000401).iItemNumber);
			// The reward's own card went with its sale: the list holds the ore left.
			string screen = Player.Screen.Render().Replace("\r", "");
			// Carriage returns were stripped so that this two-line pattern matches with either
			// line ending; its indentation must match the rendered layout exactly.
			Assert.Contains("Iron Ore[-]\n            m_Item_Info_Text: Owned 10", screen);
			// Iron Ore must appear exactly once on the screen, so no separate card for the sold
			// reward may remain.
			Assert.Single(System.Text.RegularExpressions.Regex.Matches(screen, "Iron Ore"));

			host.Click("Menu_Bar_Back_Button");
			// The lock is checked on item id 3 only after leaving the menu, waiting until the
			// server's copy shows it.
			Assert.True(host.RunUntil(() => host.Account.items.Single(i => i.iItemId == 3).bLock));
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void SellingAUseItemCreditsItsTablePriceForEachOneHeld()
	{
		using (GameHost host = new GameHost())
		{
			OpenItems(host);
			int iCoin = host.Account.user.iUserCoin;
			// Item id 6 is taken as the held use item; its whole stack is expected to be sold by
			// one button.
			GameServer.ItemDto potion = host.Account.items.Single(i => i.iItemId == 6);
			// The expected credit is the table's per-unit sell price times the count held; e.g. a
			// price of 20 with 3 held expects "_use_coin: 60".
			int iPrice = TableManager.instance.GetUseItemTableOnStaticId(potion.iStaticItemId).iSellCoin * potion.iItemNumber;
			// The fourth sell button shown, after the three of the gear not worn.
			host.Click("Item_Delete_Button", 4);
			// The rendered screen is passed as the failure message so a mismatch shows what was on
			// screen.
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("_use_coin: " + iPrice)), Player.Screen.Render());
			host.Click("bt_OK");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_Popup_Notice_Frame")));
			Assert.Contains("m_N_Coin_Text: " + (iCoin + iPrice), Player.Screen.Render());
			Assert.Equal(iCoin + iPrice, host.Account.user.iUserCoin);
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void TheSlotCardBuysMoreItemSlotsForGems()
	{
		using (GameHost host = new GameHost())
		{
			OpenItems(host);
			// Gem and slot counts are read before the purchase to compare afterwards.
			int iGem = host.Account.user.iUserGem, iSlots = host.Account.iItemSlotNumber;
			// The last card is the slot card.
			host.Click("r_Item_Scroll_Item");
			// The popup shows the price from m_iAddSlotGem; its OK buys, and the next OK closes
			// the notice.
			Assert.Contains("text_Gem: " + SettingManager.instance.m_iAddSlotGem, Player.Screen.Render());
			host.Click("Popup_OK_Button");
			Assert.True(host.RunUntil(() => Player.Screen.Render().Contains("m_Popup_Notice_Frame")));
			host.Click("Popup_OK_Button");
			// One purchase adds 5 slots; the label pairs 10 with the new capacity.
			Assert.Contains("m_Add_Item_Count: 10/" + (iSlots + 5), Player.Screen.Render());
			Assert.Equal(iSlots + 5, host.Account.iItemSlotNumber);
			Assert.Equal(iGem - SettingManager.instance.m_iAddSlotGem, host.Account.user.iUserGem);
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void WithTooFewGemsTheSlotCardShowsTheGemShortage()
	{
		using (GameHost host = new GameHost())
		{
			OpenItems(host);
			// Gems are set one below the slot price, under the server's state lock, so the
			// purchase has to be refused.
			lock (host.Server.State) host.Account.user.iUserGem = SettingManager.instance.m_iAddSlotGem - 1;
			int iSlots = host.Account.iItemSlotNumber;
			host.Click("r_Item_Scroll_Item");
			host.Click("Popup_OK_Button");
			// A GEM_SHORTAGE popup in the normal frame opens instead of a notice, and the slot
			// count stays as it was.
			Assert.True(host.RunUntil(() => Popup_UI_Controller.instance.GetModeStyle() == Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE));
			Assert.Contains("m_Popup_Normal_Frame", Player.Screen.Render());
			Assert.Equal(iSlots, host.Account.iItemSlotNumber);
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void TheEnchantCenterEnhancesAWornItemWithMaterialsForCoins()
	{
		using (GameHost host = new GameHost())
		{
			OpenEnchant(host);
			int iCoin = host.Account.user.iUserCoin;
			// Tapping the weapon slot selects the worn sword as the item to enhance.
			host.Click("m_ObjWeapon");
			// The material list: Heroic Sword II, Rare Sword, Plain Mail (gear not worn, by rank).
			host.Click("MeterialItemInfo", 3);
			Assert.Contains("m_ObjMeterialSlot1_Case", Screen());
			// With Plain Mail as the material the preview shows the sword going to +3 at a price
			// of 600 coins.
			Assert.Contains("m_LabelNextItemInfo: +3 Plain Sword", Screen());
			Assert.Contains("m_ObjUpgradeSlot_EnchantCoin: 600", Screen());
			host.Click("ItemEnchant_NormalBtn_Click");
			Assert.True(host.RunUntil(() => Screen().Contains("_Title_Contents: +3 Plain Sword[-] was enhanced!")));
			Assert.Contains("m_LableUserCoin: " + (iCoin - 600), Screen());
			host.Click("Popup_OK_Button");
			// The wait for the effect to end comes before reading the refreshed info, which then
			// shows +3 and Attack 8.
			Assert.True(host.RunUntil(() => !ItemEnchantManager.instance.GetEffect()));
			Assert.Contains("m_LabelNextItemInfo: +3 Plain Sword[-] / Attack : 8", Screen());
			Assert.Equal(3, host.Account.items.Single(i => i.iItemId == 1).iItemMastery);
			// Item 1's mastery goes from 2 to 3, and item id 4 must be gone from the server
			// account, as the material is used up.
			Assert.Null(host.Account.items.FirstOrDefault(i => i.iItemId == 4));
			Assert.Equal(iCoin - 600, host.Account.user.iUserCoin);

			host.Click("ItemEnchantBackBtn");
			// Leaving returns to the NORMAL state, and the enchant frame is no longer rendered.
			Assert.True(host.RunUntil(() => GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL));
			Assert.DoesNotContain("m_ItemEnchant_Frame", Screen());
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void AGemEnhanceWarnsOfAHighGradeMaterialAndOfTheGemsThenPaysThem()
	{
		using (GameHost host = new GameHost())
		{
			OpenEnchant(host);
			int iGem = host.Account.user.iUserGem, iCoin = host.Account.user.iUserCoin;
			host.Click("m_ObjWeapon");
			host.Click("MeterialItemInfo", 1);
			// The expected gem cost, iDoubleupGem, is read once the weapon and the first material,
			// Heroic Sword II, are selected.
			int iGemCost = ItemEnchantManager.instance.GetSelectedItemUserGrowthTable().iDoubleupGem;
			host.Click("ItemEnchant_GemBtn_Click");
			// A high-grade material brings a warning popup first; its OK leads to the gem-cost
			// confirmation, whose OK pays.
			Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.ITEMENCHANT_HIGH_ITEM_GEM_WARN, Popup_UI_Controller.instance.GetModeStyle());
			host.Click("Popup_OK_Button");
			Assert.Contains("m_LabelPopupCostText: *" + iGemCost, Screen());
			host.Click("Popup_OK_Button");
			Assert.True(host.RunUntil(() => Screen().Contains("m_Popup_Notice_Frame")));
			Assert.Contains("m_LableUserGem: " + (iGem - iGemCost), Screen());
			Assert.Equal(iGem - iGemCost, host.Account.user.iUserGem);
			// Coins must stay unchanged, since the gem enhance charges only gems, and item 3, the
			// material, must be used up.
			Assert.Equal(iCoin, host.Account.user.iUserCoin);
			Assert.Null(host.Account.items.FirstOrDefault(i => i.iItemId == 3));
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void WithTooFewCoinsTheEnhanceShowsTheCoinShortage()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			// Coins are set to 100, below the 600 that the +3 enhance costs, and both tutorial
			// flags are set as OpenEnchant would set them.
			lock (host.Server.State) { host.Account.tutorialStatus[1] = 1; host.Account.tutorialStatus[2] = 1; host.Account.user.iUserCoin = 100; }
			EnterEnchant(host);
			host.Click("m_ObjWeapon");
			host.Click("MeterialItemInfo", 3);
			host.Click("ItemEnchant_NormalBtn_Click");
			// The refusal needs no wait: the COIN_SHORTAGE popup is already open, and item 1's
			// mastery stays at 2.
			Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE, Popup_UI_Controller.instance.GetModeStyle());
			Assert.Contains("m_Popup_Normal_Frame", Screen());
			Assert.Equal(2, host.Account.items.Single(i => i.iItemId == 1).iItemMastery);
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void AJewelSetIntoAMasteredItemGivesItsOptionAndAResetTakesItOutForGems()
	{
		using (GameHost host = new GameHost())
		{
			OpenEnchant(host);
			int iCoin = host.Account.user.iUserCoin, iGem = host.Account.user.iUserGem;
			// Heroic Sword II is at its mastery maximum: the jewel screen opens with the jewel list.
			host.Click("MeterialItemInfo", 1);
			Assert.Contains("m_ObjSelectedItemName: Heroic Sword II", Screen());
			// The second tap on the first entry picks the first jewel in the list, whose option
			// the preview then shows.
			host.Click("MeterialItemInfo", 1);
			Assert.Contains("m_LabelNextItemInfo: [FFA500]Jewel options[-] / Attack +2%", Screen());
			// The jewel button raises a warning; its OK sets the jewel and charges the gold from
			// GetJewelEnchantGold.
			host.Click("m_ObjJewelBtn");
			Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.ITEMENCHANT_JEWEL_WARN, Popup_UI_Controller.instance.GetModeStyle());
			host.Click("Popup_OK_Button");
			Assert.True(host.RunUntil(() => Screen().Contains("m_ObjJewelEnchantInfo01: Attack +2%")));
			Assert.Contains("m_ObjJewelEnchantText: Jewel enchant succeeded!", Screen());
			// The item's enchant list must then hold exactly that one jewel id.
			Assert.Equal(new[] { 3000701 }, host.Account.items.Single(i => i.iItemId == 3).iEnchantStaticItemIdList.ToArray());
			Assert.Equal(iCoin - ItemEnchantManager.instance.GetJewelEnchantManager().GetJewelEnchantGold(), host.Account.user.iUserCoin);
			host.Click("JewelEnchantSuccess_Btn");
			Assert.Contains("m_LabelRightBtn_Text: Reset slots", Screen());

			// After the success popup the right button reads Reset slots; the reset asks again,
			// empties the jewel list and costs m_iSlotResetGem gems.
			host.Click("m_ObjRightBtn");
			Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.ITEMENCHANT_JEWEL_RESET_WARN, Popup_UI_Controller.instance.GetModeStyle());
			host.Click("Popup_OK_Button");
			Assert.True(host.RunUntil(() => Screen().Contains("_Title_Contents: The jewel slots were reset.")));
			Assert.Empty(host.Account.items.Single(i => i.iItemId == 3).iEnchantStaticItemIdList);
			Assert.Equal(iGem - SettingManager.instance.m_iSlotResetGem, host.Account.user.iUserGem);
			Assert.Contains("m_LableUserGem: " + (iGem - SettingManager.instance.m_iSlotResetGem), Screen());
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void BelowTheJewelLevelAMasteredItemShowsTheJewelLevelNotice()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			// Only tutorial flag 1 is set, and the level is one below m_iJewelOpenLevel.
			lock (host.Server.State) { host.Account.tutorialStatus[1] = 1; host.Account.user.iUserLevel = SettingManager.instance.m_iJewelOpenLevel - 1; }
			EnterEnchant(host);
			host.Click("MeterialItemInfo", 1);
			// Below the jewel level the screen offers the jewel enchant on its left button.
			host.Click("m_ObjLeftBtn");
			// The tap gives a JEWELENHANT_NOT_OPEN_LEVEL notice, and no jewel is set on item 3.
			Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.JEWELENHANT_NOT_OPEN_LEVEL, Popup_UI_Controller.instance.GetModeStyle());
			Assert.Contains("m_Popup_Notice_Frame", Screen());
			Assert.Empty(host.Account.items.Single(i => i.iItemId == 3).iEnchantStaticItemIdList);
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void AFirstVisitRunsTheEnchantTutorialToItsRewardAndTheAccountRemembersIt()
	{
		using (GameHost host = new GameHost())
		{
			// Passing false leaves the tutorial flags as the account has them, so the enchant
			// tutorial popup opens at once.
			OpenEnchant(host, false);
			Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.ITEM_ENCHANT_TUTORIAL_POPUP, Popup_UI_Controller.instance.GetModeStyle());
			Assert.Contains("m_LabelPopupTitle: Enhance tutorial", Screen());
			// The ore count is read before the tutorial so its reward can be checked as one more.
			int iOre = host.Account.items.Single(i => i.iStaticItemId == 3000401).iItemNumber;
			host.Click("Popup_OK_Button");
			Func<bool> ended = () => Popup_UI_Controller.instance.GetModeStyle() == Popup_UI_Controller.Popup_Mode_Style.ITEM_ENCHANT_TUTORIAL_END;
			// Each round taps the quick-click target when present and waits up to 4 for the end
			// popup, for at most 30 rounds; a step needing no tap just uses its wait.
			for (int i = 0; i < 30 && !ended(); i++)
			{
				if (Engine.Find("Tutorial_Quick_Click") != null) host.Click("Tutorial_Quick_Click");
				host.RunUntil(ended, 4);
			}
			Assert.Contains("_Title_Contents: Tutorial complete!", Screen());
			// Flag 1 is now 1 on the server, and two items of static id 4020101 exist.
			Assert.Equal(1, host.Account.tutorialStatus[1]);
			Assert.Equal(iOre + 1, host.Account.items.Single(i => i.iStaticItemId == 3000401).iItemNumber);
			Assert.Equal(2, host.Account.items.Count(i => i.iStaticItemId == 4020101));
			host.Click("Popup_OK_Button");
			Assert.True(host.RunUntil(() => Screen().Contains("m_LabelNormalEchant_Step_TipText: Select an item to enhance.")));

			host.Click("ItemEnchantBackBtn");
			Assert.True(host.RunUntil(() => GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL));
			// On entering again the enchant tutorial does not run; the jewel tutorial popup opens
			// instead.
			EnterEnchant(host);
			Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.JEWEL_ENCHANT_TUTORIAL_POPUP, Popup_UI_Controller.instance.GetModeStyle());
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void TheItemTabsListOnlyTheirKindAndAnEmptyKindShowsTheNoCardText()
	{
		using (GameHost host = new GameHost())
		{
			host.StartToIdleTown();
			// Item_Button is clicked without first opening the menu bar, unlike in OpenItems.
			host.Click("Item_Button");
			// The All tab's card count is the reference that the other tabs are compared with.
			int iAll = Total_Scroll_Manager.instance.m_Card_Array.Count;

			host.Click("Item_Tab_UseItem");
			int iUse = Total_Scroll_Manager.instance.m_Card_Array.Count;
			// The use-item tab must list at least 2 cards and fewer than All, and it must hide the
			// no-card text.
			Assert.InRange(iUse, 2, iAll - 1);
			Assert.False(Game_Ui_Controller.instance.m_N_No_Have_Text.gameObject.activeSelf);

			host.Click("Item_Tab_Ring");
			// The ring tab has no cards, so the no-card text shows; activeInHierarchy also
			// requires its parents to be active.
			Assert.True(Game_Ui_Controller.instance.m_N_No_Have_Text.gameObject.activeInHierarchy);

			host.Click("Item_Tab_All");
			// Returning to All restores the full count.
			Assert.Equal(iAll, Total_Scroll_Manager.instance.m_Card_Array.Count);
			Assert.Empty(Engine.Exceptions);
		}
	}
}
