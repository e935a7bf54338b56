// Stand-in for the game server's army and skill commands: the team (equip slots), selling and
// breaking down units, training troops, the upgrade center (strengthen, evolve, material slots),
// hero slots, locks, and the mage tower's skills. Numbers come from tb_unit, tb_heroexp_N,
// tb_herogrowth, tb_upgradecenterslot, tb_levelup, tb_userskill and tb_userskilladd.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	static class ArmyHandlers
	{
		/// <summary>SettingManager.m_iAddSlotCnt and m_iAddSlotGem: slots one purchase adds, and its gems.</summary>
		public const int ADD_SLOT_COUNT = 5, ADD_SLOT_GEMS = 10;
		/// <summary>SettingManager.m_iSkillPointResetCost.</summary>
		const int SKILL_RESET_GEMS = 10;
		/// <summary>ItemLockPacket.LOCK_TYPE.</summary>
		const int LOCK_ITEM = 1, LOCK_UNIT = 2;
		/// <summary>A hero breaks down into this many Mithril Ore (tb_useitem 3000402) per tb_unit iHeroGrade.</summary>
		const int HERO_ANALYZE_ITEM = 3000402;
		/// <summary>
		/// Training a troop kind raises its mastery by one up to tb_unit iMaxLv (col 4), for its
		/// iProduceCoin (col 26) times TRAIN_COST_FACTOR times the present mastery in coins, or a
		/// hundredth of that (rounded up) in gems.
		/// </summary>
		const int TRAIN_COST_FACTOR = 10;

		[Command("equip_unit")]
		static void EquipUnit(Call c)
		{
			List<EquipUnitSlotDto> slots = c.List<EquipUnitSlotDto>("equipUnitSlot_list");
			if (slots.Any(s => s.iUnitId != 0 && c.acc.FindUnit(s.iUnitId) == null)) { c.Fail(Err.SERVER_NOT_EXIST_UNIT); return; }
			c.acc.equipUnitSlots = slots;
			c.PutQuests();
		}

		/// <summary>Sells every unit of a kind for tb_unit iSellCoin (col 28) each.</summary>
		[Command("remove_unit")]
		static void RemoveUnit(Call c)
		{
			int iStaticId = c.Int("iStaticUnitId");
			List<UnitDto> kind = c.acc.units.Where(u => u.iStaticUnitId == iStaticId).ToList();
			if (kind.Count == 0) { c.Fail(Err.SERVER_NOT_EXIST_UNIT); return; }
			if (kind.Any(u => c.acc.equipUnitSlots.Any(s => s.iUnitId == u.iUnitId))) { c.Fail(Err.SERVER_ERROR_EQUIPPED_UNIT); return; }
			Tables.Row row = c.tables.Unit(iStaticId);
			foreach (UnitDto unit in kind)
			{
				c.acc.user.iUserCoin += (row == null ? 0 : row.Int(28)) * unit.iUnitNumber;
				c.acc.RemoveUnit(unit);
			}
			c.PutUser();
			c.PutUnits();
			c.PutQuests();
		}

		[Command("sell_unit")]
		static void SellUnit(Call c)
		{
			UnitDto unit = c.acc.FindUnit(c.Long("iUnitId"));
			if (unit == null) { c.Fail(Err.SERVER_NOT_EXIST_UNIT); return; }
			if (unit.bLock || c.acc.equipUnitSlots.Any(s => s.iUnitId == unit.iUnitId)) { c.Fail(Err.SERVER_ERROR_EQUIPPED_UNIT); return; }
			Tables.Row row = c.tables.Unit(unit.iStaticUnitId);
			c.acc.user.iUserCoin += (row == null ? 0 : row.Int(28)) * unit.iUnitNumber;
			c.acc.RemoveUnit(unit);
			c.PutUser();
			c.PutUnits();
		}

		[Command("training_unit")]
		static void TrainingUnit(Call c)
		{
			int iStaticId = c.Int("iStaticUnitId");
			Tables.Row row = c.tables.Unit(iStaticId);
			if (row == null) { c.Fail(Err.SERVER_NOT_EXIST_STATIC_UNIT); return; }
			UnitDto troop = c.acc.units.FirstOrDefault(u => u.iStaticUnitId == iStaticId);
			if (troop == null) { c.Fail(Err.SERVER_NOT_EXIST_UNIT); return; }
			if (c.tables.IsHero(iStaticId)) { c.Fail(Err.IMPOSSIBLE_UNIT_MASTERY_UPGRADE_AT_BUILDING); return; }
			if (troop.iUnitMastery >= row.Int(4)) { c.Fail(Err.SERVER_ERROR_LIMIT_OVER_UNIT_MASTERY); return; }
			int iCoins = row.Int(26) * TRAIN_COST_FACTOR * troop.iUnitMastery;
			bool bUseGem = c.Bool("bUseGem");
			int iGems = (iCoins + 99) / 100;
			if (bUseGem ? c.acc.user.iUserGem < iGems : c.acc.user.iUserCoin < iCoins) { c.Fail(bUseGem ? Err.SERVER_LACK_GEM : Err.SERVER_LACK_COIN); return; }
			if (bUseGem) c.acc.user.iUserGem -= iGems; else c.acc.user.iUserCoin -= iCoins;
			troop.iUnitMastery++;
			c.PutUser();
			c.PutUnits();
			c.PutQuests();
		}

		[Command("come_in_strengthen_unit")]
		static void ComeInStrengthen(Call c)
		{
			c.Put("iMaterialSlotNumber", c.acc.iMaterialSlotNumber);
			c.PutUnits();
		}

		/// <summary>
		/// Opens the next material slot: iMaterialSlotIdx is the tb_upgradecenterslot row (iSlotID)
		/// whose iSlotNum (col 5) is one more than now; its iOpenSlotLv (col 1) and iOpenSlotGem (col 4).
		/// </summary>
		[Command("expansion_material_slot")]
		static void ExpansionMaterialSlot(Call c)
		{
			Tables.Row row = c.tables.UpgradeCenterSlot(c.Int("iMaterialSlotIdx"));
			if (row == null) { c.Fail(Err.SERVER_NOT_EXIST_STATIC_UPGRADE_CENTER_SLOT); return; }
			if (row.Int(5) != c.acc.iMaterialSlotNumber + 1) { c.Fail(Err.SERVER_ERROR_ILLEGAL_EXPANSION_MATERIAL_SLOT_IDX); return; }
			if (c.Int("iGemCost") != row.Int(4)) { c.Fail(Err.SERVER_ERROR_ILLEGAL_EXPANSION_MATERIAL_SLOT_COST); return; }
			if (c.acc.user.iUserLevel < row.Int(1)) { c.Fail(Err.SERVER_LIMIT_USER_LEVEL); return; }
			if (c.acc.user.iUserGem < row.Int(4)) { c.Fail(Err.SERVER_LACK_GEM); return; }
			c.acc.user.iUserGem -= row.Int(4);
			c.acc.iMaterialSlotNumber = row.Int(5);
			c.Put("iMaterialSlotNumber", c.acc.iMaterialSlotNumber);
			c.PutUser();
		}

		[Command("expansion_unit_slot")]
		static void ExpansionUnitSlot(Call c)
		{
			if (c.Int("iNextUnitSlotNumber") != c.acc.iUnitSlotNumber + ADD_SLOT_COUNT) { c.Fail(Err.SERVER_ERROR_ILLEGAL_NEXT_UNIT_SLOT_NUMBER); return; }
			if (c.acc.user.iUserGem < ADD_SLOT_GEMS) { c.Fail(Err.SERVER_LACK_GEM); return; }
			c.acc.user.iUserGem -= ADD_SLOT_GEMS;
			c.acc.iUnitSlotNumber += ADD_SLOT_COUNT;
			c.PutUser();
		}

		/// <summary>The materials of a request: each an item or a unit of the account (by its id), and how many.</summary>
		public class Material
		{
			public ItemDto item;
			public UnitDto unit;
			public int iNumber;
		}

		/// <summary>Finds the materials; null when one is missing, is the target, is short, or stands in the
		/// team (with bTeamTroops a troop of the team may: its stack gives the units, the team keeps the rest).</summary>
		public static List<Material> Materials(Call c, long lTargetId, bool bTeamTroops = false)
		{
			List<Material> list = new List<Material>();
			foreach (var m in c.List<MaterialDto>("material_list"))
			{
				if (m.iMaterialObjId == lTargetId) return null;
				int iNumber = Math.Max(1, m.iMaterialObjNumber);
				ItemDto item = m.iMaterialType == 3 || m.iMaterialType == 4 || c.acc.FindUnit(m.iMaterialObjId) == null ? c.acc.FindItem(m.iMaterialObjId) : null;
				UnitDto unit = item == null ? c.acc.FindUnit(m.iMaterialObjId) : null;
				if (item == null && unit == null) return null;
				int iUsed = list.Where(x => (item != null && x.item == item) || (unit != null && x.unit == unit)).Sum(x => x.iNumber);
				if ((item != null ? item.iItemNumber : unit.iUnitNumber) < iUsed + iNumber) return null;
				if (unit != null && c.acc.equipUnitSlots.Any(s => s.iUnitId == unit.iUnitId) && !(bTeamTroops && !c.tables.IsHero(unit.iStaticUnitId))) return null;
				list.Add(new Material { item = item, unit = unit, iNumber = iNumber });
			}
			return list;
		}

		public static void UseUp(Call c, List<Material> materials)
		{
			foreach (Material m in materials)
			{
				if (m.item != null)
				{
					m.item.iItemNumber -= m.iNumber;
					if (m.item.iItemNumber <= 0) c.acc.items.Remove(m.item);
				}
				else
				{
					m.unit.iUnitNumber -= m.iNumber;
					if (m.unit.iUnitNumber <= 0) c.acc.RemoveUnit(m.unit);
				}
			}
		}

		/// <summary>
		/// Feeds materials to a hero: each gives its exp (tb_unit iUnitExp col 29, tb_item iItemExp
		/// col 4) per piece. The hero's level is 1 plus the tb_heroexp_N rows (N = its iHeroExpType,
		/// col 8) whose iLVupEXPSum (col 3) the exp has reached, at most tb_unit iMaxLv (col 4); the
		/// added stats are the sums of those rows' iAddATT, iAddSpell, iAddHP, iAddSPD (cols 5-8).
		/// </summary>
		[Command("strengthen_unit")]
		static void Strengthen(Call c)
		{
			UnitDto hero = c.acc.FindUnit(c.Long("iUnitId"));
			if (hero == null) { c.Fail(Err.SERVER_NOT_EXIST_UNIT); return; }
			Tables.Row row = c.tables.Unit(hero.iStaticUnitId);
			if (row == null || row.Int(30) != 1) { c.Fail(Err.SERVER_ERROR_IS_NOT_HERO); return; }
			if (hero.iUnitMastery >= row.Int(4)) { c.Fail(Err.SERVER_ERROR_MAX_UNIT_LEVEL); return; }
			List<Material> materials = Materials(c, hero.iUnitId);
			if (materials == null || materials.Count == 0) { c.Fail(Err.SERVER_ERROR_ILLEGAL_MATERIAL_TYPE); return; }
			if (materials.Count > Math.Max(1, c.acc.iMaterialSlotNumber)) { c.Fail(Err.SERVER_ERROR_LIMIT_OVER_MATERIAL_LIST); return; }
			int iCoinCost = c.Int("iCoinCost");
			if (iCoinCost < 0) { c.Fail(Err.SERVER_ERROR_STRENGTHEN_UNIT_COIN_COST); return; }
			if (c.acc.user.iUserCoin < iCoinCost) { c.Fail(Err.SERVER_LACK_COIN); return; }
			int iExp = 0;
			foreach (Material m in materials)
			{
				Tables.Row source = m.unit != null ? c.tables.Unit(m.unit.iStaticUnitId) : c.tables.Equipment(m.item.iStaticItemId);
				iExp += (source == null ? 0 : m.unit != null ? source.Int(29) : source.Int(4)) * m.iNumber;
			}
			c.acc.user.iUserCoin -= iCoinCost;
			UseUp(c, materials);
			int iHeroExp;
			c.acc.heroExp.TryGetValue(hero.iUnitId, out iHeroExp);
			c.acc.heroExp[hero.iUnitId] = iHeroExp + iExp;
			SetHeroLevel(c, hero, row);
			c.PutUser();
			c.Put("unit", hero);
			c.PutUnits();
			c.PutItems();
			c.PutQuests();
		}

		static void SetHeroLevel(Call c, UnitDto hero, Tables.Row unitRow)
		{
			int iExp;
			c.acc.heroExp.TryGetValue(hero.iUnitId, out iExp);
			List<Tables.Row> reached = c.tables.HeroExp(unitRow.Int(8)).Where(r => r.Int(3) <= iExp).OrderBy(r => r.Int(1)).Take(Math.Max(0, unitRow.Int(4) - 1)).ToList();
			hero.iUnitMastery = 1 + reached.Count;
			hero.iUnitAddAtt = reached.Sum(r => r.Int(5));
			hero.iUnitAddSpell = reached.Sum(r => r.Int(6));
			hero.iUnitAddHp = reached.Sum(r => r.Int(7));
			hero.iUnitAddSpd = reached.Sum(r => r.Int(8));
		}

		/// <summary>
		/// Evolves a hero by its tb_herogrowth row: the units of iSlot (col 2) in the numbers of iNum
		/// (col 3) and iCost (col 5) coins make it the iGrowthUnitID hero (col 4), back at level 1. The
		/// troops come from their stacks, the team's too, as the client counts them.
		/// </summary>
		[Command("evolve_unit")]
		static void Evolve(Call c)
		{
			UnitDto hero = c.acc.FindUnit(c.Long("iTargetUnitId"));
			if (hero == null) { c.Fail(Err.SERVER_NOT_EXIST_UNIT); return; }
			Tables.Row growth = c.tables.HeroGrowth(hero.iStaticUnitId);
			if (growth == null || c.tables.Unit(growth.Int(4)) == null) { c.Fail(Err.SERVER_ERROR_IS_NOT_ABLE_TO_EVOLVE); return; }
			List<Material> materials = Materials(c, hero.iUnitId, true);
			if (materials == null) { c.Fail(Err.SERVER_ERROR_MATERIAL_OBJ_ID_ON_EVOLVE_MATERIAL_SLOT); return; }
			string[] kinds = growth.Str(2).Split(';'), numbers = growth.Str(3).Split(';');
			for (int i = 0; i < kinds.Length; i++)
			{
				int iKind = int.Parse(kinds[i]), iNeed = i < numbers.Length ? int.Parse(numbers[i]) : 1;
				if (materials.Where(m => m.unit != null && m.unit.iStaticUnitId == iKind).Sum(m => m.iNumber) < iNeed) { c.Fail(Err.SERVER_ERROR_MATERIAL_OBJ_NUM_ON_EVOLVE_MATERIAL_SLOT); return; }
			}
			if (c.acc.user.iUserCoin < growth.Int(5)) { c.Fail(Err.SERVER_LACK_COIN); return; }
			c.acc.user.iUserCoin -= growth.Int(5);
			UseUp(c, materials);
			hero.iStaticUnitId = growth.Int(4);
			c.acc.heroExp.Remove(hero.iUnitId);
			hero.iUnitMastery = 1;
			hero.iUnitAddAtt = hero.iUnitAddHp = hero.iUnitAddSpd = hero.iUnitAddSpell = 0;
			foreach (EquipUnitSlotDto slot in c.acc.equipUnitSlots.Where(s => s.iUnitId == hero.iUnitId)) slot.iStaticUnitId = hero.iStaticUnitId;
			if (!c.acc.ownedUnitIds.Contains(hero.iStaticUnitId)) { c.acc.ownedUnitIds.Add(hero.iStaticUnitId); c.acc.bNewCollectionUnit = true; }
			c.PutUser();
			c.Put("targetUnit", hero);
			c.PutUnits();
			c.PutItems();
			c.PutQuests();
		}

		[Command("analyze_unit")]
		static void AnalyzeUnit(Call c)
		{
			UnitDto hero = c.acc.FindUnit(c.Long("iTargetUnitId"));
			if (hero == null || hero.iStaticUnitId != c.Int("iStaticUnitId")) { c.Fail(Err.SERVER_NOT_EXIST_UNIT); return; }
			if (!c.tables.IsHero(hero.iStaticUnitId)) { c.Fail(Err.SERVER_ERROR_IS_NOT_HERO); return; }
			if (hero.bLock || c.acc.equipUnitSlots.Any(s => s.iUnitId == hero.iUnitId)) { c.Fail(Err.SERVER_ERROR_EQUIPPED_UNIT); return; }
			int iGrade = Math.Max(1, c.tables.Unit(hero.iStaticUnitId).Int(5));
			c.acc.RemoveUnit(hero);
			ItemDto stack = c.acc.AddItem(c.tables, HERO_ANALYZE_ITEM, iGrade);
			RewardDto reward = new RewardDto { iRewardType = Tables.REWARD_ITEM, item = new ItemDto { iItemId = stack.iItemId, iStaticItemId = HERO_ANALYZE_ITEM, iItemNumber = iGrade } };
			c.PutItems();
			c.Put("reward", reward);
		}

		[Command("set_lock_item_unit")]
		static void SetLock(Call c)
		{
			List<LockInfoDto> locks = c.List<LockInfoDto>("lockInfo_list");
			foreach (LockInfoDto info in locks)
			{
				if (info.iObjType == LOCK_ITEM && c.acc.FindItem(info.iObjectId) == null) { c.Fail(Err.SERVER_NOT_EXIST_ITEM); return; }
				if (info.iObjType == LOCK_UNIT && c.acc.FindUnit(info.iObjectId) == null) { c.Fail(Err.SERVER_NOT_EXIST_UNIT); return; }
				if (info.iObjType != LOCK_ITEM && info.iObjType != LOCK_UNIT) { c.Fail(Err.SERVER_INGAME_ILLEGAL_ARGUMENT); return; }
			}
			foreach (LockInfoDto info in locks)
			{
				if (info.iObjType == LOCK_ITEM) c.acc.FindItem(info.iObjectId).bLock = info.bLock;
				else c.acc.FindUnit(info.iObjectId).bLock = info.bLock;
			}
		}

		//------------------------------------------------------------------
		// Skills (mage tower)
		//------------------------------------------------------------------

		[Command("skill_info")]
		static void SkillInfo(Call c)
		{
			c.PutSkills();
		}

		/// <summary>The skill points the level gives: tb_levelup iUserskillPoint (col 7).</summary>
		static int SkillPoints(Call c)
		{
			Tables.Row level = c.tables.Level(c.acc.user.iUserLevel);
			return level == null ? 0 : level.Int(7);
		}

		/// <summary>
		/// Learns each skill of investStaticSkillId_list, in order, one point each, while points remain
		/// and, as the mage tower checks them, its tb_userskill iOpenConditionSkillID (col 12) is learned
		/// or picked before it and the points put in so far reach its iOpenConditionPoint (col 11); then
		/// stores the equip slots.
		/// </summary>
		[Command("set_skill")]
		static void SetSkill(Call c)
		{
			List<int> invest = c.List<int>("investStaticSkillId_list");
			List<EquipSkillSlotDto> slots = c.List<EquipSkillSlotDto>("equipSkillSlot_list");
			int iSpent = c.acc.skills.Sum(s => s.iSkillPoint);
			if (iSpent + invest.Count > SkillPoints(c)) { c.Fail(Err.SERVER_ERROR_INVEST_SKILL_FAIL_NOT_MEET_SKILL_POINT); return; }
			for (int i = 0; i < invest.Count; i++)
			{
				Tables.Row row = c.tables.UserSkill(invest[i]);
				if (row == null) { c.Fail(Err.SERVER_NOT_EXIST_STATIC_SKILL); return; }
				bool bCondition = row.Int(12) == 0 || c.acc.skills.Any(s => s.iStaticSkillId == row.Int(12)) || invest.Take(i).Contains(row.Int(12));
				if (!bCondition || iSpent + i < row.Int(11)) { c.Fail(Err.SERVER_ERROR_INVEST_SKILL_FAIL_NOT_EXIST_CONDITION_SKILL); return; }
			}
			if (slots.Any(s => s.iStaticSkillId != -1 && !c.acc.skills.Any(k => k.iStaticSkillId == s.iStaticSkillId) && !invest.Contains(s.iStaticSkillId))) { c.Fail(Err.SERVER_ERROR_IS_NOT_ABLE_TO_EQUIP); return; }
			foreach (int iId in invest)
			{
				SkillDto skill = c.acc.skills.FirstOrDefault(s => s.iStaticSkillId == iId);
				if (skill == null) c.acc.skills.Add(new SkillDto { iStaticSkillId = iId, iSkillPoint = 1 });
				else skill.iSkillPoint++;
			}
			c.acc.equipSkillSlots = slots;
			c.PutSkills();
			c.PutQuests();
		}

		[Command("reset_skill_point")]
		static void ResetSkill(Call c)
		{
			if (c.acc.skills.Count == 0) { c.Fail(Err.SERVER_ERROR_RESET_SKILL_EMPTY_SKILL_INVENTORY); return; }
			if (c.acc.user.iUserGem < SKILL_RESET_GEMS) { c.Fail(Err.SERVER_LACK_GEM); return; }
			c.acc.user.iUserGem -= SKILL_RESET_GEMS;
			c.acc.skills.Clear();
			c.acc.equipSkillSlots.Clear();
			c.PutSkills();
			c.PutUser();
		}

		/// <summary>
		/// Raises a learned skill's bonus: iPayType 0 pays tb_userskill iCostFP (col 14) friendship
		/// points, else iCostGem (col 15) gems; a roll of 0-99 picks the tb_userskilladd row (id = the
		/// bonus + 1, iMinRate col 1 to iMaxRate col 2) whose iResult (col 3) is added, up to iAddMax (col 17).
		/// </summary>
		[Command("invest_add_skill_effect")]
		static void InvestSkill(Call c)
		{
			int iId = c.Int("iStaticSkillId");
			Tables.Row row = c.tables.UserSkill(iId);
			if (row == null) { c.Fail(Err.SERVER_NOT_EXIST_STATIC_SKILL); return; }
			SkillDto skill = c.acc.skills.FirstOrDefault(s => s.iStaticSkillId == iId);
			if (skill == null) { c.Fail(Err.SERVER_ERROR_DO_NOT_HAVE_ADD_SKILL_EFFECT); return; }
			if (skill.iAddSkillEffect >= row.Int(17)) { c.Fail(Err.SERVER_ERROR_ALREADY_MAX_ADD_SKILL_EFFECT); return; }
			bool bFriendPoints = c.Int("iPayType") == 0;
			int iCost = bFriendPoints ? row.Int(14) : row.Int(15);
			if (bFriendPoints ? c.acc.user.iFriendshipPoint < iCost : c.acc.user.iUserGem < iCost) { c.Fail(bFriendPoints ? Err.SERVER_LACK_FP : Err.SERVER_LACK_GEM); return; }
			if (bFriendPoints) c.acc.user.iFriendshipPoint -= iCost; else c.acc.user.iUserGem -= iCost;
			List<Tables.Row> rolls = c.tables.Sheet("tb_userskilladd_csv").Where(r => r.Id == skill.iAddSkillEffect + 1).ToList();
			if (rolls.Count == 0) rolls = c.tables.Sheet("tb_userskilladd_csv").Where(r => r.Id == c.tables.Sheet("tb_userskilladd_csv").Max(x => x.Id)).ToList();
			int iRoll = c.state.Random.Next(100);
			Tables.Row hit = rolls.FirstOrDefault(r => iRoll >= r.Int(1) && iRoll <= r.Int(2));
			skill.iAddSkillEffect = Math.Min(row.Int(17), skill.iAddSkillEffect + (hit == null ? 1 : hit.Int(3)));
			c.PutUser();
			c.Put("iAddSkillEffect", skill.iAddSkillEffect);
		}
	}
}
