// Stand-in for the game server's remaining commands: push options, the review reward, the hero
// collections (tb_collection) and the test cheats (ts_mod_*) that overwrite an account's values.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	static class MiscHandlers
	{
		/// <summary>Gems the review reward pays, once.</summary>
		const int REVIEW_REWARD_GEMS = 10;

		[Command("change_option")]
		static void ChangeOption(Call c)
		{
			c.acc.bGiftPush = c.Bool("bGiftPush");
			c.acc.bBattlePush = c.Bool("bBattlePush");
			c.acc.bFriendPush = c.Bool("bFriendPush");
			c.acc.bEtcPush = c.Bool("bEtcPush");
		}

		/// <summary>bInitOption first turns every option on.</summary>
		[Command("push_option_info")]
		static void PushOptionInfo(Call c)
		{
			if (c.Bool("bInitOption")) c.acc.bGiftPush = c.acc.bBattlePush = c.acc.bFriendPush = c.acc.bEtcPush = true;
			c.Put("bGiftPush", c.acc.bGiftPush);
			c.Put("bBattlePush", c.acc.bBattlePush);
			c.Put("bFriendPush", c.acc.bFriendPush);
			c.Put("bEtcPush", c.acc.bEtcPush);
		}

		[Command("complete_review")]
		static void CompleteReview(Call c)
		{
			if (c.acc.bReviewRewarded) { c.Fail(Err.SERVER_ERROR_ALREADY_MARKET_REVIEW); return; }
			c.acc.bReviewRewarded = true;
			c.acc.user.iUserGem += REVIEW_REWARD_GEMS;
			c.PutUser();
		}

		//------------------------------------------------------------------
		// Collections
		//------------------------------------------------------------------

		/// <summary>The released collections (iRelease col 8) with the heroes of their iUnitID list (col 4) the account has owned.</summary>
		static IEnumerable<KeyValuePair<Tables.Row, List<int>>> Collections(Call c)
		{
			foreach (Tables.Row row in c.tables.Sheet("tb_collection_csv_en").Where(r => r.Int(8) == 1))
			{
				List<int> owned = row.Str(4).Split(';').Select(s => { int i; return int.TryParse(s.Trim(), out i) ? i : 0; }).Where(id => c.acc.ownedUnitIds.Contains(id)).ToList();
				yield return new KeyValuePair<Tables.Row, List<int>>(row, owned);
			}
		}

		static bool Complete(KeyValuePair<Tables.Row, List<int>> collection)
		{
			return collection.Value.Count >= collection.Key.Int(5);
		}

		/// <summary>Whether a complete collection's reward waits.</summary>
		public static bool HasCompleteCollection(Call c)
		{
			return Collections(c).Any(col => Complete(col) && !c.acc.collectionRewards.Contains(col.Key.Id));
		}

		/// <summary>The collections; seeing them clears the mark of a newly owned unit.</summary>
		[Command("come_in_collection")]
		static void ComeInCollection(Call c)
		{
			c.Put("collection_list", Collections(c).Select(col => new { iStaticCollectionId = col.Key.Id, iStaticUnitId_list = col.Value, bTakeReward = c.acc.collectionRewards.Contains(col.Key.Id) }).ToList());
			c.acc.bNewCollectionUnit = false;
			c.Put("bCompleteCollection", HasCompleteCollection(c));
			c.Put("bNewCollectionUnit", c.acc.bNewCollectionUnit);
		}

		/// <summary>A complete collection's iReward (col 6), once.</summary>
		[Command("take_collection_reward")]
		static void TakeCollectionReward(Call c)
		{
			int iId = c.Int("iStaticCollectionId");
			KeyValuePair<Tables.Row, List<int>> collection = Collections(c).FirstOrDefault(col => col.Key.Id == iId);
			if (collection.Key == null) { c.Fail(Err.SERVER_NOT_EXIST_STATIC_UNIT_COLLECTION); return; }
			if (!Complete(collection) || c.acc.collectionRewards.Contains(iId)) { c.Fail(Err.SERVER_INGAME_ILLEGAL_STATE); return; }
			c.acc.collectionRewards.Add(iId);
			c.acc.Give(c.tables, c.tables.ParseRewards(collection.Key.Str(6)));
			c.PutUser();
			c.Put("bCompleteCollection", HasCompleteCollection(c));
			c.Put("bNewCollectionUnit", c.acc.bNewCollectionUnit);
		}

		//------------------------------------------------------------------
		// Test cheats
		//------------------------------------------------------------------

		/// <summary>
		/// The test level's values: level, coins, gems, energy, coupons, friendship points, trophies,
		/// the main and level quest (new, when the id is a quest of its sheet), the story stage (begun),
		/// the arena rank points (iUserMatchPoint) and, with bInitPresentRecord, no present cooldowns.
		/// </summary>
		[Command("ts_mod_user_info")]
		static void ModUserInfo(Call c)
		{
			int iLevel = c.Int("iUserLevel"), iQuest = c.Int("iStaticQuestId"), iLevelQuest = c.Int("iStaticLevelQuestId"), iStage = c.Int("iStaticStageId");
			if (c.tables.Level(iLevel) == null) { c.Fail(Err.SERVER_NOT_EXIST_STATIC_LEVEL); return; }
			if ((iQuest != 0 && c.tables.QuestMain(iQuest) == null) || (iLevelQuest != 0 && c.tables.QuestLevel(iLevelQuest) == null)) { c.Fail(Err.SERVER_NOT_EXIST_STATIC_QUEST); return; }
			if (iStage != 0 && c.tables.Stage(iStage) == null) { c.Fail(Err.SERVER_NOT_EXIST_STATIC_STAGE); return; }
			UserDto user = c.acc.user;
			user.iUserLevel = iLevel;
			user.iUserCoin = c.Int("iUserCoin");
			user.iUserGem = c.Int("iUserGem");
			user.iUserEnergy = c.Int("iUserTurn");
			user.iCoupon = c.Int("iUserCoupon");
			user.iFriendshipPoint = c.Int("iUserFriendShipPoint");
			user.iTrophy = c.Int("iUserTrophyPoint");
			if (iQuest != 0) SetQuest(c, QuestHandlers.CATEGORY_MAIN, iQuest);
			if (iLevelQuest != 0) SetQuest(c, QuestHandlers.CATEGORY_LEVEL, iLevelQuest);
			if (iStage != 0) c.acc.scenario = new ScenarioDto { iStaticStageId = iStage, iStageStatus = 1 };
			foreach (UserArenaRanking rank in c.acc.rankings) rank.iRankPoint = c.Int("iUserMatchPoint");
			if (c.Bool("bInitPresentRecord")) c.acc.giftOffExpire.Clear();
		}

		static void SetQuest(Call c, int iCategory, int iId)
		{
			QuestDto quest = c.acc.quests.FirstOrDefault(q => q.iQuestCategory == iCategory);
			if (quest == null) { quest = new QuestDto { iQuestCategory = iCategory }; c.acc.quests.Add(quest); }
			quest.iStaticQuestId = iId;
			quest.iQuestStep = QuestHandlers.STEP_NEW;
			quest.iCount = 0;
		}

		/// <summary>Replaces the items; an item without an id gets a new one.</summary>
		[Command("ts_mod_item")]
		static void ModItem(Call c)
		{
			List<ItemDto> items = c.List<ItemDto>("item_list");
			if (items.Any(i => !c.tables.ItemExists(i.iStaticItemId))) { c.Fail(Err.SERVER_NOT_EXIST_STATIC_ITEM); return; }
			foreach (ItemDto item in items.Where(i => i.iItemId <= 0)) item.iItemId = (int)c.acc.NewId();
			c.acc.items = items;
		}

		/// <summary>Replaces the units; a unit without an id gets a new one.</summary>
		[Command("ts_mod_unit")]
		static void ModUnit(Call c)
		{
			List<UnitDto> units = c.List<UnitDto>("unit_list");
			if (units.Any(u => c.tables.Unit(u.iStaticUnitId) == null)) { c.Fail(Err.SERVER_NOT_EXIST_STATIC_UNIT); return; }
			foreach (UnitDto unit in units.Where(u => u.iUnitId <= 0)) unit.iUnitId = c.acc.NewId();
			c.acc.units = units;
			c.acc.equipUnitSlots.RemoveAll(s => c.acc.FindUnit(s.iUnitId) == null);
			foreach (UnitDto unit in units) if (!c.acc.ownedUnitIds.Contains(unit.iStaticUnitId)) c.acc.ownedUnitIds.Add(unit.iStaticUnitId);
		}

		[Command("ts_mod_skill")]
		static void ModSkill(Call c)
		{
			List<SkillDto> skills = c.List<SkillDto>("skill_list");
			if (skills.Any(s => c.tables.UserSkill(s.iStaticSkillId) == null)) { c.Fail(Err.SERVER_NOT_EXIST_STATIC_SKILL); return; }
			c.acc.skills = skills;
			c.acc.equipSkillSlots.RemoveAll(s => s.iStaticSkillId != -1 && !skills.Any(k => k.iStaticSkillId == s.iStaticSkillId));
		}

		/// <summary>Puts the tower at a floor: the floors below it cleared, that one open.</summary>
		[Command("ts_mod_tower")]
		static void ModTower(Call c)
		{
			int iFloor = c.Int("iStaticStageTowerId");
			if (c.tables.StageTower(iFloor) == null) { c.Fail(Err.SERVER_NOT_EXIST_STATIC_STAGE); return; }
			c.acc.towerStages = c.tables.Sheet("tb_stage_tower_csv_en").Where(r => r.Id <= iFloor).OrderBy(r => r.Id)
				.Select(r => new TowerStageDto { iStaticTowerId = c.Int("iStaticTowerId"), iStaticStageTowerId = r.Id, iStatus = r.Id == iFloor ? 1 : 2 }).ToList();
		}
	}
}
