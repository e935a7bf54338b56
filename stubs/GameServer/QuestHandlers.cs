// Stand-in for the game server's quests: the main, level and sub quest slots (tb_questmain,
// tb_questlevel, tb_questsub), their progress from what the other commands do, completion with the
// table reward, and the sub-quest shop.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	static class QuestHandlers
	{
		/// <summary>QuestManager.QuestCategory.</summary>
		public const int CATEGORY_MAIN = 0, CATEGORY_SUB = 1, CATEGORY_LEVEL = 2;
		/// <summary>Quest steps: 0 new, 1 started, 2 count reached (completable).</summary>
		public const int STEP_NEW = 0, STEP_STARTED = 1, STEP_DONE = 2;
		/// <summary>The sheets' iType: what a quest counts.</summary>
		public const int TYPE_BUILD = 1, TYPE_HARVEST = 2, TYPE_TRAIN = 3, TYPE_CLEAR = 4, TYPE_LEVEL = 5, TYPE_EXPAND = 6;
		const int EMPTY_QUEST_ID = -1;
		public const int SUB_QUEST_MAX = 3;
		/// <summary>SettingManager.m_iSubQuestRefreshGem: gems for new sub-quest products.</summary>
		const int SUB_QUEST_REFRESH_GEMS = 5;
		/// <summary>How many sub quests the shop offers.</summary>
		const int QUEST_PRODUCT_COUNT = 3;

		/// <summary>The quest's row fields the server needs, from whichever sheet its category reads.</summary>
		class QuestRow
		{
			public int iType, iCount, iKey, iNext, iLevel, iPrice;
			public string szReward;
		}

		static QuestRow Row(Tables tables, int iCategory, int iId)
		{
			Tables.Row r;
			switch (iCategory)
			{
				case CATEGORY_MAIN:
					r = tables.QuestMain(iId);
					return r == null ? null : new QuestRow { iLevel = r.Int(2), iNext = r.Int(3), iType = r.Int(4), iCount = r.Int(6), iKey = Key(r.Int(4), r.Int(7), r.Int(8), r.Int(9), r.Int(12)), szReward = r.Str(13) };
				case CATEGORY_LEVEL:
					r = tables.QuestLevel(iId);
					return r == null ? null : new QuestRow { iLevel = r.Int(2), iNext = r.Int(3), iType = r.Int(4), iCount = r.Int(6), iKey = Key(r.Int(4), r.Int(7), r.Int(8), r.Int(9), r.Int(11)), szReward = r.Str(12) };
				case CATEGORY_SUB:
					r = tables.QuestSub(iId);
					return r == null ? null : new QuestRow { iLevel = r.Int(2), iType = r.Int(3), iCount = r.Int(5), iKey = Key(r.Int(3), r.Int(6), r.Int(7), r.Int(8), r.Int(10)), szReward = r.Str(11), iPrice = r.Int(13) };
			}
			return null;
		}

		static int Key(int iType, int iBuilding, int iGrain, int iUnit, int iStage)
		{
			switch (iType)
			{
				case TYPE_BUILD: return iBuilding;
				case TYPE_HARVEST: return iGrain;
				case TYPE_TRAIN: return iUnit;
				case TYPE_CLEAR: return iStage;
			}
			return 0;
		}

		/// <summary>
		/// Counts something done toward the quests that count it (its building, crop, unit or stage;
		/// level quests take the user level as their count). A quest whose count is reached moves to
		/// step 2, where it can be completed.
		/// </summary>
		public static void Progress(Call c, int iType, int iKey, int iAmount)
		{
			foreach (QuestDto quest in c.acc.quests)
			{
				if (quest.iStaticQuestId <= 0 || quest.iQuestStep >= STEP_DONE) continue;
				QuestRow row = Row(c.tables, quest.iQuestCategory, quest.iStaticQuestId);
				if (row == null || row.iType != iType || (row.iKey != 0 && row.iKey != iKey)) continue;
				quest.iCount = iType == TYPE_LEVEL ? c.acc.user.iUserLevel : quest.iCount + iAmount;
				if (quest.iCount >= row.iCount) quest.iQuestStep = STEP_DONE;
			}
		}

		[Command("quests_info")]
		static void QuestsInfo(Call c)
		{
			c.PutQuests();
			c.Put("questProduct_list", c.acc.questProducts);
		}

		/// <summary>iQuestType: 1 main, 2 sub, 3 level (StartQuest.QUESTTYPE). A new quest is started.</summary>
		[Command("start_quest")]
		static void Start(Call c)
		{
			int iCategory = c.Int("iQuestType") - 1;
			QuestDto quest = c.acc.quests.FirstOrDefault(q => q.iQuestCategory == iCategory && q.iStaticQuestId == c.Int("iStaticQuestId"));
			if (quest == null) { c.Fail(Err.SERVER_NOT_EXIST_QUEST); return; }
			if (quest.iQuestStep == STEP_NEW)
			{
				quest.iQuestStep = STEP_STARTED;
				QuestRow row = Row(c.tables, quest.iQuestCategory, quest.iStaticQuestId);
				if (row != null && row.iType == TYPE_LEVEL) quest.iCount = c.acc.user.iUserLevel;
				if (row != null && quest.iCount >= row.iCount) quest.iQuestStep = STEP_DONE;
			}
			c.PutQuests();
		}

		/// <summary>
		/// Pays the quest's table reward (its iReward text), then the main and level slots take the
		/// quest's iNextQuest (empty when 0) and a sub quest's slot is emptied.
		/// </summary>
		[Command("complete_quest")]
		static void Complete(Call c)
		{
			int iCategory = c.Int("iQuestCategory");
			QuestDto quest = c.acc.quests.FirstOrDefault(q => q.iQuestCategory == iCategory && q.iStaticQuestId == c.Int("iStaticQuestId"));
			if (quest == null) { c.Fail(Err.SERVER_NOT_EXIST_QUEST); return; }
			QuestRow row = Row(c.tables, iCategory, quest.iStaticQuestId);
			if (row == null) { c.Fail(Err.SERVER_NOT_EXIST_STATIC_QUEST); return; }
			if (quest.iQuestStep != STEP_DONE) { c.Fail(Err.SERVER_ERROR_UNCOMPLETE_QUEST); return; }
			c.acc.Give(c.tables, c.tables.ParseRewards(row.szReward));
			if (iCategory == CATEGORY_SUB)
			{
				c.acc.user.iUserCoin += quest.iRewardCoin;
				if (quest.iRewardStaticItemId > 0) c.acc.AddItem(c.tables, quest.iRewardStaticItemId, 1);
			}
			int iNext = iCategory == CATEGORY_SUB ? 0 : row.iNext;
			quest.iStaticQuestId = iNext > 0 ? iNext : EMPTY_QUEST_ID;
			quest.iQuestStep = STEP_NEW;
			quest.iCount = 0;
			quest.bSpecial = false;
			quest.iRewardCoin = 0;
			quest.iRewardStaticItemId = 0;
			c.PutQuests();
		}

		[Command("cancel_sub_quest")]
		static void CancelSub(Call c)
		{
			QuestDto quest = c.acc.quests.FirstOrDefault(q => q.iQuestCategory == CATEGORY_SUB && q.iStaticQuestId == c.Int("iStaticQuestId"));
			if (quest == null) { c.Fail(Err.SERVER_NOT_EXIST_QUEST); return; }
			quest.iStaticQuestId = EMPTY_QUEST_ID;
			quest.iQuestStep = STEP_NEW;
			quest.iCount = 0;
			c.PutQuests();
		}

		/// <summary>Buys a product of the sub-quest shop for its tb_questsub iQuestPrice (col 13) coins.</summary>
		[Command("buy_sub_quest")]
		static void BuySub(Call c)
		{
			int iId = c.Int("iStaticQuestId");
			QuestProductDto product = c.acc.questProducts.FirstOrDefault(p => p.iStaticQuestId == iId);
			if (product == null) { c.Fail(Err.SERVER_ERROR_NOT_EXIST_IN_QUEST_PRODUCT_LIST); return; }
			QuestRow row = Row(c.tables, CATEGORY_SUB, iId);
			if (row == null) { c.Fail(Err.SERVER_NOT_EXIST_STATIC_QUEST); return; }
			if (c.acc.quests.Any(q => q.iQuestCategory == CATEGORY_SUB && q.iStaticQuestId == iId)) { c.Fail(Err.SERVER_ERROR_ALREADY_EXIST_SUB_QUEST); return; }
			if (c.acc.quests.Count(q => q.iQuestCategory == CATEGORY_SUB && q.iStaticQuestId > 0) >= SUB_QUEST_MAX) { c.Fail(Err.SERVER_ERROR_LIMIT_OVER_SUBQUEST_MAX_COUNT); return; }
			if (c.acc.user.iUserCoin < row.iPrice) { c.Fail(Err.SERVER_LACK_COIN); return; }
			c.acc.user.iUserCoin -= row.iPrice;
			QuestDto slot = c.acc.quests.FirstOrDefault(q => q.iQuestCategory == CATEGORY_SUB && q.iStaticQuestId <= 0);
			if (slot == null)
			{
				slot = new QuestDto { iQuestCategory = CATEGORY_SUB };
				c.acc.quests.Add(slot);
			}
			slot.iStaticQuestId = iId;
			slot.iQuestStep = STEP_NEW;
			slot.iCount = 0;
			slot.bSpecial = product.bSpecial;
			slot.iRewardCoin = product.iRewardCoin;
			slot.iRewardStaticItemId = product.iRewardStaticItemId;
			c.acc.questProducts.Remove(product);
			c.PutQuests();
		}

		/// <summary>
		/// The sub-quest shop. bRefresh (for SUB_QUEST_REFRESH_GEMS gems) rolls new products: sub quests
		/// of tb_questsub up to the user's level that are not running, a random few; every third one is
		/// special, with a bonus of half its price in coins.
		/// </summary>
		[Command("search_sub_quest_product")]
		static void SearchSubProducts(Call c)
		{
			if (c.Bool("bRefresh"))
			{
				if (c.acc.user.iUserGem < SUB_QUEST_REFRESH_GEMS) { c.Fail(Err.SERVER_LACK_GEM); return; }
				c.acc.user.iUserGem -= SUB_QUEST_REFRESH_GEMS;
				c.acc.questProducts = RollProducts(c);
			}
			c.PutUser();
			c.Put("questProduct_list", c.acc.questProducts);
		}

		static List<QuestProductDto> RollProducts(Call c)
		{
			List<Tables.Row> open = c.tables.Sheet("tb_questsub_csv_en")
				.Where(r => r.Int(2) <= c.acc.user.iUserLevel && r.Int(15) == 1 && !c.acc.quests.Any(q => q.iQuestCategory == CATEGORY_SUB && q.iStaticQuestId == r.Id))
				.OrderBy(r => c.state.Random.Next()).Take(QUEST_PRODUCT_COUNT).ToList();
			List<QuestProductDto> products = new List<QuestProductDto>();
			for (int i = 0; i < open.Count; i++)
			{
				bool bSpecial = i == 2;
				products.Add(new QuestProductDto { iStaticQuestId = open[i].Id, bSpecial = bSpecial, iRewardCoin = bSpecial ? open[i].Int(13) / 2 : 0 });
			}
			return products;
		}
	}
}
