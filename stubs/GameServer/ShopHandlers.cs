// Stand-in for the game server's shops: the cash shop (catalog from seed.json; bought with gems, or
// at the market, where billing stays unpaid: a cash product is given only for an order this server
// opened and a receipt the market reported paid, which outside a test never happens), the honor
// (trophy) shop and the summons (gacha), drawn from tb_droplist_gacha.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	static class ShopHandlers
	{
		/// <summary>GaChaManager.GACHA_PAYTYPE.</summary>
		const int PAY_FRIEND_POINT = 0, PAY_COUPON = 1, PAY_GEM = 2, PAY_NONE = 3;
		/// <summary>GaChaManager.GACHA_TYPE of the story's free summons.</summary>
		const int GACHA_STORY_MODE = 3, GACHA_START_STORY_MODE = 4;
		/// <summary>GaChaManager.GACHA_DROP_TYPE: the ten-summons (3, 13) draw ten.</summary>
		const int DROP_ITEM_TEN = 3, DROP_HERO_TEN = 13;
		/// <summary>tb_droplist_gacha iLV (col 0) of the story's summons.</summary>
		const int STORY_GACHA_LEVEL = 1000;
		/// <summary>An hour of battle boost per iRealGiveBoost of a cash product.</summary>
		const int BOOST_SECONDS = 3600;

		static CashProductDto Product(Call c, int iId) { return c.state.cashProducts.FirstOrDefault(p => p.iStaticCashProductId == iId); }

		/// <summary>Gives what a cash product holds: gems, coins, energy, coupons, friend slots, boost hours; its
		/// item (iStaticItemId, the tb_useitem row that names the pack) only for a product that gives
		/// none of these, whose item is what it sells. The exp boost item is not kept: it starts (or
		/// lengthens) the user's iExpUpEndTime by its row's iFirstparam02 (col 17) seconds.</summary>
		static void GiveProduct(Call c, CashProductDto product)
		{
			UserDto user = c.acc.user;
			Tables.Row expUp = product.iStaticItemId == BattleHandlers.EXP_BOOST_ITEM ? c.tables.UseItem(product.iStaticItemId) : null;
			if (expUp != null) { user.iExpUpEndTime = Math.Max(user.iExpUpEndTime, c.lNow) + expUp.Int(17); return; }
			user.iUserGem += product.iRealGiveGem;
			user.iUserCoin += product.iRealGiveCoin;
			user.iUserEnergy += product.iRealGiveMana;
			user.iCoupon += product.iRealGiveCoupon;
			user.iFriendSlotNumber += product.iRealGiveFriendSlot;
			if (product.iRealGiveBoost > 0) user.iBattleBoostEndTime = Math.Max(user.iBattleBoostEndTime, c.lNow) + product.iRealGiveBoost * BOOST_SECONDS;
			bool bGivesOther = product.iRealGiveGem + product.iRealGiveCoin + product.iRealGiveMana + product.iRealGiveCoupon + product.iRealGiveFriendSlot + product.iRealGiveBoost > 0;
			if (!bGivesOther && product.iStaticItemId > 0 && c.tables.ItemExists(product.iStaticItemId)) c.acc.AddItem(c.tables, product.iStaticItemId, 1);
		}

		/// <summary>The catalog, or the one product asked for by iStaticCashProductId.</summary>
		[Command("search_cash_product")]
		static void SearchCashProduct(Call c)
		{
			int iId = c.Int("iStaticCashProductId");
			c.Put("cashProduct_list", iId == 0 ? c.state.cashProducts : c.state.cashProducts.Where(p => p.iStaticCashProductId == iId).ToList());
		}

		[Command("search_single_cash_product")]
		static void SearchSingleCashProduct(Call c)
		{
			CashProductDto product = Product(c, c.Int("iStaticCashProductId"));
			if (product == null) { c.Fail(Err.SERVER_NOT_EXIST_STATIC_CASH_PRODUCT); return; }
			c.Put("cashProduct", product);
		}

		/// <summary>Opens an order for a market product; nothing is given here.</summary>
		[Command("ready_buy_cash_product")]
		static void ReadyBuyCashProduct(Call c)
		{
			CashProductDto product = Product(c, c.Int("iStaticCashProductId"));
			if (product == null) { c.Fail(Err.SERVER_NOT_EXIST_STATIC_CASH_PRODUCT); return; }
			if (!c.acc.openCashOrders.Contains(product.iStaticCashProductId)) c.acc.openCashOrders.Add(product.iStaticCashProductId);
			c.Put("iStaticCashProductId", product.iStaticCashProductId);
			c.Put("szPid", product.szPid);
		}

		/// <summary>Gives a market product only for an open order with a receipt not used before.</summary>
		[Command("buy_cash_product")]
		static void BuyCashProduct(Call c)
		{
			CashProductDto product = Product(c, c.Int("iStaticCashProductId"));
			if (product == null) { c.Fail(Err.SERVER_NOT_EXIST_STATIC_CASH_PRODUCT); return; }
			string receipt = c.Str("szReceipt");
			if (receipt.Length == 0) { c.Fail(Err.SERVER_ERROR_NOT_EXIST_RECEIPT); return; }
			if (!c.acc.openCashOrders.Contains(product.iStaticCashProductId)) { c.Fail(Err.SERVER_ERROR_RECEIPT_VERIFY_FAILED); return; }
			if (c.state.Accounts.Any(a => a.usedReceipts.Contains(receipt))) { c.Fail(Err.SERVER_ERROR_DUPLICATE_RECEIPT); return; }
			c.acc.openCashOrders.Remove(product.iStaticCashProductId);
			c.acc.usedReceipts.Add(receipt);
			GiveProduct(c, product);
			c.Put("iStaticCashProductId", product.iStaticCashProductId);
			c.PutUser();
			c.PutItems();
		}

		/// <summary>A product priced in gems (iRealBuyGem); another price is SERVER_INGAME_ILLEGAL_ARGUMENT.</summary>
		[Command("buy_gem_product")]
		static void BuyGemProduct(Call c)
		{
			CashProductDto product = Product(c, c.Int("iStaticCashProductId"));
			if (product == null) { c.Fail(Err.SERVER_NOT_EXIST_STATIC_CASH_PRODUCT); return; }
			int iGems = c.Int("iGemCost");
			if (product.iRealBuyGem <= 0 || iGems != product.iRealBuyGem) { c.Fail(Err.SERVER_INGAME_ILLEGAL_ARGUMENT); return; }
			if (c.acc.user.iUserGem < iGems) { c.Fail(Err.SERVER_LACK_GEM); return; }
			c.acc.user.iUserGem -= iGems;
			GiveProduct(c, product);
			c.Put("iStaticCashProductId", product.iStaticCashProductId);
			c.PutUser();
		}

		[Command("search_trophy_product")]
		static void SearchTrophyProduct(Call c)
		{
			c.Put("trophyProduct_list", c.state.trophyProducts);
			c.Put("rankingTimer", BattleHandlers.RankingTimer(c.lNow));
		}

		/// <summary>A product of the honor shop for its trophies: a hero or troop when its id is a tb_unit row, else an item.</summary>
		[Command("buy_trophy_product")]
		static void BuyTrophyProduct(Call c)
		{
			TrophyProductDto product = c.state.trophyProducts.FirstOrDefault(p => p.iStaticTrophyProductId == c.Int("iStaticTrophyProductId"));
			if (product == null) { c.Fail(Err.SERVER_NOT_EXIST_STATIC_HONOR_PRODUCT); return; }
			if (c.Int("iTrophyPrice") != product.iTrophyPrice) { c.Fail(Err.SERVER_INGAME_ILLEGAL_ARGUMENT); return; }
			if (c.acc.user.iTrophy < product.iTrophyPrice) { c.Fail(Err.SERVER_LACK_TROPHY); return; }
			c.acc.user.iTrophy -= product.iTrophyPrice;
			if (c.tables.Unit(product.iStaticItemId) != null) c.acc.AddUnit(c.tables, product.iStaticItemId, 1);
			else c.acc.AddItem(c.tables, product.iStaticItemId, 1);
			c.PutUser();
			c.PutItems();
			c.PutUnits();
		}

		/// <summary>The summon screen: the user record and the first seed notice.</summary>
		[Command("come_in_gacha")]
		static void ComeInGacha(Call c)
		{
			c.PutUser();
			c.Put("notice", c.state.notices.Count == 0 ? null : new { szMessage = c.state.notices[0] });
		}

		/// <summary>
		/// One summon. The price: friendship points tb_manage iFriendshipGachaCost (col 2), gems
		/// iGemGachaCost (col 3) or, for ten, iStraightGachaCost (col 4), one coupon a summon; the
		/// story's summons are free. The draws: tb_droplist_gacha rows of the drop type (a coupon,
		/// ten or event summon draws from its kind's normal type: 2 items, 12 heroes) and of the highest
		/// iLV (col 0) up to the user's level (the story's: iLV 1000), by iMaxRate (col 2), then one
		/// entry of the row (col 3). As the start-up summary's way checks (PopupOK: CheckItemMax, then
		/// CheckUnitMax), a summon other than the story's is refused while the items or the heroes fill
		/// their slots, and nothing is drawn.
		/// </summary>
		[Command("gacha")]
		static void Gacha(Call c)
		{
			int iGachaType = c.Int("iGachaType"), iDropType = c.Int("iDropType"), iPayType = c.Int("iPayType"), iPayValue = c.Int("iPayValue");
			bool bStory = iGachaType == GACHA_STORY_MODE || iGachaType == GACHA_START_STORY_MODE;
			int iDraws = iDropType == DROP_ITEM_TEN || iDropType == DROP_HERO_TEN ? 10 : 1;
			int iTableType = iDropType == 0 ? 0 : iDropType < 10 ? 2 : 12;
			Tables.Row manage = c.tables.Manage();
			UserDto user = c.acc.user;
			int iPrice;
			switch (bStory ? PAY_NONE : iPayType)
			{
				case PAY_FRIEND_POINT: iPrice = manage == null ? iPayValue : manage.Int(2); break;
				case PAY_GEM: iPrice = manage == null ? iPayValue : manage.Int(iDraws == 10 ? 4 : 3); break;
				case PAY_COUPON: iPrice = iDraws; break;
				case PAY_NONE:
					if (!bStory) { c.Fail(Err.SERVER_ERROR_ILLEGAL_PAY_TYPE); return; }
					iPrice = 0;
					break;
				default: c.Fail(Err.SERVER_ERROR_ILLEGAL_PAY_TYPE); return;
			}
			if (!bStory && iPayValue != iPrice) { c.Fail(Err.SERVER_ERROR_ILLEGAL_PAY_PRICE); return; }
			if (!bStory && c.acc.items.Count >= c.acc.iItemSlotNumber) { c.Fail(Err.SERVER_INVENTORY_ITEM_LIMIT_SLOT); return; }
			if (!bStory && c.acc.units.Count(u => c.tables.IsHero(u.iStaticUnitId)) >= c.acc.iUnitSlotNumber) { c.Fail(Err.SERVER_ERROR_LIMIT_OVER_UNIT_SLOT_MAX_COUNT); return; }
			if (!bStory && iPayType == PAY_FRIEND_POINT && user.iFriendshipPoint < iPrice) { c.Fail(Err.SERVER_LACK_FP); return; }
			if (!bStory && iPayType == PAY_GEM && user.iUserGem < iPrice) { c.Fail(Err.SERVER_LACK_GEM); return; }
			if (!bStory && iPayType == PAY_COUPON && user.iCoupon < iPrice) { c.Fail(Err.SERVER_LACK_COUPON); return; }
			int iLevel = bStory ? STORY_GACHA_LEVEL : c.tables.Sheet("tb_droplist_gacha_csv").Where(r => r.Int(1) == iTableType && r.Int(0) <= user.iUserLevel).Select(r => r.Int(0)).DefaultIfEmpty(-1).Max();
			List<Tables.Row> rows = c.tables.Sheet("tb_droplist_gacha_csv").Where(r => r.Int(0) == iLevel && (bStory || r.Int(1) == iTableType)).ToList();
			if (rows.Count == 0) { c.Fail(Err.SERVER_NOT_EXIST_STATIC_DROP_GACHA); return; }
			if (!bStory)
			{
				if (iPayType == PAY_FRIEND_POINT) user.iFriendshipPoint -= iPrice;
				if (iPayType == PAY_GEM) user.iUserGem -= iPrice;
				if (iPayType == PAY_COUPON) user.iCoupon -= iPrice;
			}
			List<RewardDto> rewards = new List<RewardDto>();
			for (int i = 0; i < iDraws; i++)
			{
				RewardDto reward = c.tables.Draw(rows, 2, 3, c.state.Random);
				if (reward != null) rewards.Add(reward);
			}
			c.acc.Give(c.tables, rewards);
			c.PutUser();
			c.Put("reward_list", rewards);
			c.PutItems();
			c.PutUnits();
			c.PutQuests();
		}
	}
}
