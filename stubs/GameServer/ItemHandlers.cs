// Stand-in for the game server's item commands: equipping, selling and breaking down items, item
// slots, the enchant center (enhance with a roll, jewel enchant, reset) and its tutorial rewards.
// Numbers come from tb_item_N, tb_useitem, tb_manage and tb_tutorial_reward.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	static class ItemHandlers
	{
		/// <summary>ItemInvenFuncPacket.INSTALL_STATE.</summary>
		const int INSTALL = 0, UNINSTALL = 1, SELL = 2;
		/// <summary>Gear breaks down into Iron Ore (tb_useitem 3000401), as many as its tb_item iItemRank (col 3),
		/// a stack of its own: the reward the client may sell at once by its id.</summary>
		const int ITEM_ANALYZE_ITEM = 3000401;
		/// <summary>tb_useitem iType (col 7) of jewels.</summary>
		const int USEITEM_TYPE_JEWEL = 20;
		/// <summary>A failed enhance adds this to the user's iBonusEnhanceSuccessRate; a success clears it.</summary>
		const int FAIL_BONUS_RATE = 10;
		/// <summary>No sale or probability event runs: the event values the enchant center gets and must send back
		/// (a sale is a percent off, the probability event a multiplier of the success chance, so 0 and 1).</summary>
		const int SALE_EVENT = 0, PROBABILITY_EVENT = 1;

		static bool Sellable(Call c, ItemDto item)
		{
			if (item.bLock || item.bItemEquip) return false;
			Tables.Row use = c.tables.IsEquipment(item.iStaticItemId) ? null : c.tables.UseItem(item.iStaticItemId);
			return use == null || use.Int(10) == 1;
		}

		/// <summary>0 equips the item (and takes off the gear of its tb_item iCategory, col 5, that was on),
		/// 1 takes it off, 2 sells it (as sell_item).</summary>
		[Command("item_inventory_function")]
		static void InventoryFunction(Call c)
		{
			ItemDto item = c.acc.FindItem(c.Long("iItemId"));
			if (item == null) { c.Fail(Err.SERVER_NOT_EXIST_ITEM); return; }
			switch (c.Int("iItemInventoryFunction"))
			{
				case INSTALL:
					if (!c.tables.IsEquipment(item.iStaticItemId)) { c.Fail(Err.SERVER_INVENTORY_ITEM_CAN_NOT_EQUIP); return; }
					int iCategory = c.tables.Equipment(item.iStaticItemId).Int(5);
					foreach (ItemDto worn in c.acc.items)
						if (worn.bItemEquip && c.tables.IsEquipment(worn.iStaticItemId) && c.tables.Equipment(worn.iStaticItemId).Int(5) == iCategory) worn.bItemEquip = false;
					item.bItemEquip = true;
					break;
				case UNINSTALL:
					item.bItemEquip = false;
					break;
				case SELL:
					if (!Sellable(c, item)) { c.Fail(Err.SERVER_ERROR_ITEM_IS_NOT_ABLE_TO_SELL); return; }
					c.acc.user.iUserCoin += c.tables.ItemSellCoin(item.iStaticItemId) * item.iItemNumber;
					c.acc.items.Remove(item);
					break;
				default:
					c.Fail(Err.SERVER_UNDEFINED_TYPE);
					return;
			}
			c.Put("item", item);
			c.PutQuests();
		}

		/// <summary>Sells iItemNumber of the item for its iSellCoin each.</summary>
		[Command("sell_item")]
		static void SellItem(Call c)
		{
			ItemDto item = c.acc.FindItem(c.Long("iItemId"));
			if (item == null) { c.Fail(Err.SERVER_NOT_EXIST_ITEM); return; }
			int iNumber = Math.Max(1, c.Int("iItemNumber"));
			if (iNumber > item.iItemNumber || !Sellable(c, item)) { c.Fail(Err.SERVER_ERROR_ITEM_IS_NOT_ABLE_TO_SELL); return; }
			c.acc.user.iUserCoin += c.tables.ItemSellCoin(item.iStaticItemId) * iNumber;
			item.iItemNumber -= iNumber;
			if (item.iItemNumber <= 0) c.acc.items.Remove(item);
			c.PutUser();
			c.PutItems();
		}

		[Command("expansion_item_slot")]
		static void ExpansionItemSlot(Call c)
		{
			if (c.Int("iNextItemSlotNumber") != c.acc.iItemSlotNumber + ArmyHandlers.ADD_SLOT_COUNT) { c.Fail(Err.SERVER_ERROR_ILLEGAL_NEXT_ITEM_SLOT_NUMBER); return; }
			if (c.acc.user.iUserGem < ArmyHandlers.ADD_SLOT_GEMS) { c.Fail(Err.SERVER_LACK_GEM); return; }
			c.acc.user.iUserGem -= ArmyHandlers.ADD_SLOT_GEMS;
			c.acc.iItemSlotNumber += ArmyHandlers.ADD_SLOT_COUNT;
		}

		/// <summary>A tutorial is done once take_tutorial_reward reported it (TUTORIAL_STATUS CLEAR 1 or SKIP 2).</summary>
		[Command("come_in_enchant_item")]
		static void ComeInEnchant(Call c)
		{
			c.Put("iSaleEventValue", SALE_EVENT);
			c.Put("iProbabilityEventValue", PROBABILITY_EVENT);
			c.Put("bAlreadyExecuteEnhanceTutorial", TutorialStatus(c, c.Int("iEnhanceStaticTutorialId")) >= 1);
			c.Put("bAlreadyExecuteEnchantTutorial", TutorialStatus(c, c.Int("iEnchantStaticTutorialId")) >= 1);
			c.PutUser();
			c.PutItems();
		}

		static int TutorialStatus(Call c, int iTutorialId)
		{
			int iStatus;
			return c.acc.tutorialStatus.TryGetValue(iTutorialId, out iStatus) ? iStatus : 0;
		}

		/// <summary>The first report of a tutorial pays its tb_tutorial_reward items (szRewardID col 1).</summary>
		[Command("take_tutorial_reward")]
		static void TakeTutorialReward(Call c)
		{
			int iId = c.Int("iStaticTutorialId");
			Tables.Row row = c.tables.TutorialReward(iId);
			if (row == null) { c.Fail(Err.SERVER_INGAME_ILLEGAL_ARGUMENT); return; }
			if (!c.acc.tutorialStatus.ContainsKey(iId)) c.acc.Give(c.tables, c.tables.ParseRewards(row.Str(1)));
			c.acc.tutorialStatus[iId] = Math.Max(TutorialStatus(c, iId), c.Int("iTutorialStatus"));
		}

		static void PutEnchantReply(Call c, ItemDto target)
		{
			c.Put("iSaleEventValue", SALE_EVENT);
			c.Put("iProbabilityEventValue", PROBABILITY_EVENT);
			c.PutUser();
			c.PutItems();
			c.Put("targetItem", target);
		}

		/// <summary>
		/// Enhances gear by one mastery up to tb_item iMasteryMax (col 24). The roll succeeds below the
		/// sent iEnhanceSuccessRate plus the user's bonus rate. On a failure the bonus rate grows, and
		/// gear at tb_manage iMasteryDownLevel (col 11) or more loses one mastery with iDownPercent (col
		/// 12) chance. The materials are used up either way.
		/// </summary>
		[Command("enhance_item")]
		static void Enhance(Call c)
		{
			ItemDto target = c.acc.FindItem(c.Long("iTargetItemId"));
			if (target == null) { c.Fail(Err.SERVER_NOT_EXIST_ITEM); return; }
			Tables.Row row = c.tables.Equipment(target.iStaticItemId);
			if (row == null) { c.Fail(Err.SERVER_ERROR_ITEM_IS_NOT_ABLE_TO_ENHANCE); return; }
			if (target.iItemMastery >= row.Int(24)) { c.Fail(Err.SERVER_ERROR_ENHANCE_ITEM_IS_MAX_MASTERY); return; }
			if (c.Int("iSaleEventValue") != SALE_EVENT) { c.Fail(Err.SERVER_ERROR_ENHANCE_DIFFERENT_SALE_EVENT); return; }
			if (c.Int("iProbabilityEventValue") != PROBABILITY_EVENT) { c.Fail(Err.SERVER_ERROR_ENHANCE_DIFFERENT_PROBABILITY_EVENT); return; }
			List<ArmyHandlers.Material> materials = ArmyHandlers.Materials(c, target.iItemId);
			if (materials == null || materials.Any(m => m.item == null)) { c.Fail(Err.SERVER_ERROR_ENHANCE_ILLEGAL_MATERIAL_OBJECT); return; }
			if (materials.Any(m => m.item.bItemEquip || m.item.bLock)) { c.Fail(Err.SERVER_ERROR_ENHANCE_ILLEGAL_MATERIAL_OBJECT); return; }
			bool bUseGem = c.Bool("bUseGem");
			int iCoins = bUseGem ? 0 : Math.Max(0, c.Int("iCoinCost")), iGems = bUseGem ? Math.Max(0, c.Int("iGemCost")) : 0;
			if (c.acc.user.iUserCoin < iCoins) { c.Fail(Err.SERVER_LACK_COIN); return; }
			if (c.acc.user.iUserGem < iGems) { c.Fail(Err.SERVER_LACK_GEM); return; }
			c.acc.user.iUserCoin -= iCoins;
			c.acc.user.iUserGem -= iGems;
			ArmyHandlers.UseUp(c, materials);
			int iRate = Math.Min(100, Math.Max(0, c.Int("iEnhanceSuccessRate")) + c.acc.user.iBonusEnhanceSuccessRate);
			if (c.state.Random.Next(100) < iRate)
			{
				target.iItemMastery++;
				c.acc.user.iBonusEnhanceSuccessRate = 0;
			}
			else
			{
				c.acc.user.iBonusEnhanceSuccessRate += FAIL_BONUS_RATE;
				Tables.Row manage = c.tables.Manage();
				if (manage != null && target.iItemMastery >= manage.Int(11) && c.state.Random.Next(100) < manage.Int(12))
					target.iItemMastery--;
			}
			PutEnchantReply(c, target);
		}

		/// <summary>
		/// Sets jewels (tb_useitem iType 20) into gear at its iMasteryMax, up to its tb_item
		/// iJewelSlotCnt (col 34); each jewel's static id joins iEnchantStaticItemIdList.
		/// </summary>
		[Command("enchant_item")]
		static void Enchant(Call c)
		{
			ItemDto target = c.acc.FindItem(c.Long("iTargetItemId"));
			if (target == null) { c.Fail(Err.SERVER_NOT_EXIST_ITEM); return; }
			Tables.Row row = c.tables.Equipment(target.iStaticItemId);
			if (row == null || target.iItemMastery < row.Int(24)) { c.Fail(Err.SERVER_ERROR_ENCHANT_ITEM_IS_NOT_MAX_MASTERY); return; }
			List<ArmyHandlers.Material> materials = ArmyHandlers.Materials(c, target.iItemId);
			if (materials == null || materials.Count == 0 || materials.Any(m => m.item == null || c.tables.UseItem(m.item.iStaticItemId) == null || c.tables.UseItem(m.item.iStaticItemId).Int(7) != USEITEM_TYPE_JEWEL))
			{
				c.Fail(Err.SERVER_ERROR_ENHANCE_ILLEGAL_MATERIAL_OBJECT);
				return;
			}
			if (target.iEnchantStaticItemIdList.Count(i => i > 0) + materials.Sum(m => m.iNumber) > row.Int(34)) { c.Fail(Err.SERVER_ERROR_ENCHANT_ITEM_IS_ALREADY_ENCHANTED); return; }
			int iCoins = Math.Max(0, c.Int("iCoinCost"));
			if (c.acc.user.iUserCoin < iCoins) { c.Fail(Err.SERVER_LACK_COIN); return; }
			c.acc.user.iUserCoin -= iCoins;
			foreach (ArmyHandlers.Material m in materials)
				for (int i = 0; i < m.iNumber; i++) target.iEnchantStaticItemIdList.Add(m.item.iStaticItemId);
			ArmyHandlers.UseUp(c, materials);
			PutEnchantReply(c, target);
		}

		/// <summary>Takes the jewels out of gear for tb_manage iSlotResetGem (col 9) gems.</summary>
		[Command("reset_enchant_item")]
		static void ResetEnchant(Call c)
		{
			ItemDto target = c.acc.FindItem(c.Long("iTargetItemId"));
			if (target == null) { c.Fail(Err.SERVER_NOT_EXIST_ITEM); return; }
			if (target.iEnchantStaticItemIdList.Count(i => i > 0) == 0) { c.Fail(Err.SERVER_ERROR_ITEM_IS_NOT_ABLE_TO_RESET_ENCHANT); return; }
			Tables.Row manage = c.tables.Manage();
			int iGems = manage == null ? c.Int("iGemCost") : manage.Int(9);
			if (c.Int("iGemCost") != iGems) { c.Fail(Err.SERVER_ERROR_ENHANCE_DIFFERENT_GEM_COST); return; }
			if (c.acc.user.iUserGem < iGems) { c.Fail(Err.SERVER_LACK_GEM); return; }
			c.acc.user.iUserGem -= iGems;
			target.iEnchantStaticItemIdList.Clear();
			target.iHiddenEnchantStaticItemIdList.Clear();
			PutEnchantReply(c, target);
		}

		[Command("analyze_item")]
		static void AnalyzeItem(Call c)
		{
			ItemDto item = c.acc.FindItem(c.Long("iTargetItemId"));
			if (item == null) { c.Fail(Err.SERVER_NOT_EXIST_ITEM); return; }
			Tables.Row row = c.tables.Equipment(item.iStaticItemId);
			if (row == null || item.bLock || item.bItemEquip) { c.Fail(Err.SERVER_ERROR_ERROR_ITEM_IS_NOT_ABLE_TO_ANALYZE); return; }
			int iNumber = Math.Max(1, row.Int(3));
			c.acc.items.Remove(item);
			ItemDto ore = new ItemDto { iItemId = (int)c.acc.NewId(), iStaticItemId = ITEM_ANALYZE_ITEM, iItemNumber = iNumber };
			c.acc.items.Add(ore);
			c.PutItems();
			c.Put("item", item);
			c.Put("reward", new RewardDto { iRewardType = Tables.REWARD_ITEM, item = ore });
		}
	}
}
