// Stand-in for the game server's battles: the arena lobby and opponents, the start of a battle (its
// enemy waves and what each wave drops), its result (rewards, story progress, arena points, tower
// floors), the story map, event stages, the endless tower and the weekly arena ranks. Numbers come
// from tb_stage, tb_stage_event, tb_stage_tower, tb_arena, tb_unit, tb_droplist and tb_manage.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	static class BattleHandlers
	{
		/// <summary>BattleManager.BATTLE_TYPE.</summary>
		const int BATTLE_PVP = 0, BATTLE_ARENA = 1, BATTLE_STAGE = 2, BATTLE_FRIEND = 3, BATTLE_STAGE_EVENT = 4, BATTLE_TOWER = 5;
		/// <summary>StoryManager.STAGE_STATE.</summary>
		const int STAGE_BEGIN = 1, STAGE_END = 2;
		/// <summary>TowerStageDto.iStatus: 1 open, 2 cleared.</summary>
		const int TOWER_OPEN = 1, TOWER_CLEARED = 2;
		/// <summary>The endless tower's arena id (tb_arena row 4).</summary>
		const int TOWER_ID = 4;
		/// <summary>SettingManager.m_iReviveGem.</summary>
		const int REVIVE_GEMS = 10;
		/// <summary>tb_unit iBattleType (col 12) of monsters.</summary>
		const int BATTLE_TYPE_MONSTER = 3;
		const int MAX_WAVE_UNITS = 5;
		/// <summary>SettingManager.m_iOpenUserCoin.</summary>
		const int PEEK_COINS_PER_LEVEL = 100;
		/// <summary>From STREAK_BONUS_FROM arena wins in a row on, each win pays tb_arena iTrophyStreak (col 11)
		/// trophies more; the result's iCntOfAddBonusStraightVictories is this mark (WinLose_Controller
		/// shows the bonus while the streak reaches it).</summary>
		const int STREAK_BONUS_FROM = 10;
		/// <summary>The exp boost (tb_useitem): while the user's iExpUpEndTime lasts, a won stage's exp is
		/// raised by its iFirstParam01 (col 16) percent.</summary>
		public const int EXP_BOOST_ITEM = 3000301;

		//------------------------------------------------------------------
		// Shared pieces of the replies
		//------------------------------------------------------------------

		/// <summary>The weekly ranking window: from Monday 00:00 UTC for seven days; the honor shop sells all week.</summary>
		public static object RankingTimer(long lNow)
		{
			DateTime now = DateTimeOffset.FromUnixTimeSeconds(lNow).UtcDateTime;
			DateTime monday = now.Date.AddDays(-(((int)now.DayOfWeek + 6) % 7));
			int iFrom = (int)new DateTimeOffset(monday, TimeSpan.Zero).ToUnixTimeSeconds();
			return new { iRankingDateFrom = iFrom, iRankingDateTo = iFrom + 7 * 24 * 3600, iSaleDateFrom = iFrom };
		}

		/// <summary>The arenas that rank (tb_arena iWarType col 4 of 1 to 3).</summary>
		static IEnumerable<int> RankedArenas(Call c)
		{
			return c.tables.Sheet("tb_arena_csv_en").Where(r => r.Int(4) >= 1 && r.Int(4) <= 3).Select(r => r.Id);
		}

		/// <summary>
		/// An account's rank in each ranked arena: by iRankPoint among the accounts that fought there
		/// (iRank 0 before its first fight).
		/// </summary>
		public static List<UserArenaRanking> Rankings(Call c, Account a)
		{
			List<UserArenaRanking> list = new List<UserArenaRanking>();
			foreach (int iArena in RankedArenas(c))
			{
				List<UserArenaRanking> all = c.state.Accounts.Select(x => x.rankings.FirstOrDefault(r => r.iArenaId == iArena)).Where(r => r != null).ToList();
				UserArenaRanking mine = a.rankings.FirstOrDefault(r => r.iArenaId == iArena);
				list.Add(new UserArenaRanking
				{
					iArenaId = iArena,
					iRank = mine == null ? 0 : 1 + all.Count(r => r.iRankPoint > mine.iRankPoint),
					iTotalRanker = all.Count,
					iWinCount = mine == null ? 0 : mine.iWinCount,
					iRankPoint = mine == null ? 0 : mine.iRankPoint,
				});
			}
			return list;
		}

		public static List<object> EquippedItems(Account a)
		{
			return a.items.Where(i => i.bItemEquip).Select(i => (object)new { i.iStaticItemId, i.iEnchantStaticItemIdList, i.iHiddenEnchantStaticItemIdList, i.iItemMastery }).ToList();
		}

		static object EnemyDto(Account a)
		{
			return new { iEnemyUserId = a.iAccountId, iInflowType = a.iInflowType, hub_uid = a.lHubUid, szNickname = a.user.szNickname, iUserLevel = a.user.iUserLevel };
		}

		static List<UnitDto> Team(Call c, Account a)
		{
			List<UnitDto> team = a.equipUnitSlots.Select(s => a.FindUnit(s.iUnitId)).Where(u => u != null).Take(MAX_WAVE_UNITS).ToList();
			return team.Count > 0 ? team : a.units.Where(u => c.tables.IsHero(u.iStaticUnitId)).Take(MAX_WAVE_UNITS).ToList();
		}

		static int TowerFloor(Account a)
		{
			return a.towerStages.Where(t => t.iStatus >= TOWER_OPEN).Select(t => t.iStaticStageTowerId).DefaultIfEmpty(0).Max();
		}

		static void OpenFirstFloor(Call c)
		{
			if (c.acc.towerStages.Count > 0) return;
			Tables.Row first = c.tables.Sheet("tb_stage_tower_csv_en").OrderBy(r => r.Id).FirstOrDefault();
			if (first != null) c.acc.towerStages.Add(new TowerStageDto { iStaticTowerId = TOWER_ID, iStaticStageTowerId = first.Id, iStatus = TOWER_OPEN });
		}

		//------------------------------------------------------------------
		// Arena lobby
		//------------------------------------------------------------------

		/// <summary>The arena lobby; no arena attack or HP bonus is given here.</summary>
		[Command("come_in_battle")]
		static void ComeInBattle(Call c)
		{
			OpenFirstFloor(c);
			c.Put("iStraightVictoriesInArena", c.acc.iStraightVictoriesInArena);
			c.Put("iAtt", 0);
			c.Put("iHp", 0);
			c.Put("iFreeBattleCoupon", c.acc.iFreeBattleCoupon);
			c.Put("bExistRankReward", c.acc.iRankRewardArenaId > 0);
			c.Put("userRanking_list", Rankings(c, c.acc));
			c.PutUser();
			c.Put("rankingTimer", RankingTimer(c.lNow));
			c.Put("towerInfo_list", new[] { new { iStaticTowerId = TOWER_ID, iStaticStageTowerId = TowerFloor(c.acc) } });
		}

		[Command("ranking")]
		static void Ranking(Call c)
		{
			c.Put("userRanking_list", Rankings(c, c.acc));
		}

		/// <summary>Opponents for an arena: the other users nearest in level, iEnemyNumber of them. The arena
		/// is kept: a PvP battle (its battleGround names no arena) is fought in it.</summary>
		[Command("search_battle_enemys")]
		static void SearchBattleEnemys(Call c)
		{
			Tables.Row arena = c.tables.Arena(c.Int("iArenaId"));
			if (arena == null || arena.Int(23) != 1) { c.Fail(Err.SERVER_ERROR_NOT_RELEASED_ARENA); return; }
			if (c.acc.user.iUserLevel < arena.Int(2)) { c.Fail(Err.SERVER_LIMIT_USER_LEVEL); return; }
			c.acc.iSearchArenaId = arena.Id;
			int iCount = Math.Max(1, c.Int("iEnemyNumber"));
			c.Put("enemy_list", c.state.Accounts.Where(a => a != c.acc).OrderBy(a => Math.Abs(a.user.iUserLevel - c.acc.user.iUserLevel)).ThenBy(a => a.iAccountId).Take(iCount).Select(EnemyDto).ToList());
		}

		/// <summary>
		/// An opponent's power and HP: the sums of tb_unit iPower (col 24) and iHP (col 21) plus added
		/// HP over its team. The peek costs PEEK_COINS_PER_LEVEL coins a level of the user, the price
		/// its popup shows (SettingManager.m_iOpenUserCoin).
		/// </summary>
		[Command("hidden_enemy_info")]
		static void HiddenEnemyInfo(Call c)
		{
			Account enemy = c.state.FindAccount(c.Long("iEnemyUserId"));
			if (enemy == null) { c.Fail(Err.SERVER_ERROR_NOT_EXIST_ENEMY); return; }
			int iPrice = c.acc.user.iUserLevel * PEEK_COINS_PER_LEVEL;
			if (c.acc.user.iUserCoin < iPrice) { c.Fail(Err.SERVER_LACK_COIN); return; }
			c.acc.user.iUserCoin -= iPrice;
			List<UnitDto> team = Team(c, enemy);
			c.Put("iPower", team.Sum(u => { Tables.Row r = c.tables.Unit(u.iStaticUnitId); return r == null ? 0 : r.Int(24) * Math.Max(1, u.iUnitNumber); }));
			c.Put("iHp", team.Sum(u => { Tables.Row r = c.tables.Unit(u.iStaticUnitId); return (r == null ? 0 : r.Int(21)) * Math.Max(1, u.iUnitNumber) + u.iUnitAddHp; }));
		}

		//------------------------------------------------------------------
		// Battles
		//------------------------------------------------------------------

		/// <summary>
		/// The enemy waves of a story, event or tower stage from its iEnemyTip "species;level": wave w
		/// (from 0) holds 2 + w (at most 5) monsters (tb_unit iBattleType 3) of that species (iSpeciesType
		/// col 10), weakest grade first, the last wave led by the strongest, all at that level.
		/// </summary>
		static List<object> MonsterWaves(Call c, string tip, int iWaves)
		{
			string[] parts = tip.Split(';');
			int iSpecies = parts.Length > 0 ? ParseInt(parts[0]) : 0, iLevel = Math.Max(1, parts.Length > 1 ? ParseInt(parts[1]) : 1);
			List<Tables.Row> monsters = c.tables.Sheet("tb_unit_csv_en").Where(r => r.Int(12) == BATTLE_TYPE_MONSTER && r.Int(10) == iSpecies).OrderBy(r => r.Int(5)).ThenBy(r => r.Id).ToList();
			if (monsters.Count == 0) monsters = c.tables.Sheet("tb_unit_csv_en").Where(r => r.Int(12) == BATTLE_TYPE_MONSTER).OrderBy(r => r.Int(5)).ThenBy(r => r.Id).ToList();
			List<object> waves = new List<object>();
			for (int w = 0; w < Math.Max(1, iWaves); w++)
			{
				List<object> units = new List<object>();
				int iCount = Math.Min(MAX_WAVE_UNITS, 2 + w);
				for (int i = 0; i < iCount && monsters.Count > 0; i++)
				{
					Tables.Row monster = (w == iWaves - 1 && i == 0) ? monsters[monsters.Count - 1] : monsters[i % monsters.Count];
					units.Add(new { unit = new UnitDto { iUnitId = -(w * 10 + i + 1), iStaticUnitId = monster.Id, iUnitNumber = 1, iUnitMastery = iLevel } });
				}
				waves.Add(new { enemyUnit_list = units, enemySkillInventory = new { skill_list = new object[0], equipSkillSlot_list = new object[0] }, enemyItem_list = new object[0] });
			}
			return waves;
		}

		static int ParseInt(string text)
		{
			int i;
			return int.TryParse(text.Trim(), out i) ? i : 0;
		}

		/// <summary>An opponent's team as one wave, with its skills and equipped gear.</summary>
		static List<object> UserWave(Call c, Account enemy)
		{
			return new List<object>
			{
				new
				{
					enemyUnit_list = Team(c, enemy).Select(u => new { unit = u }).ToList(),
					enemySkillInventory = new { skill_list = enemy.skills, equipSkillSlot_list = enemy.equipSkillSlots },
					enemyItem_list = EquippedItems(enemy),
				}
			};
		}

		/// <summary>Each of the last iDrops waves drops one draw of the drop list.</summary>
		static List<List<RewardDto>> WaveDrops(Call c, int iWaves, int iDropId, int iDrops)
		{
			List<List<RewardDto>> drops = new List<List<RewardDto>>();
			for (int w = 0; w < iWaves; w++)
			{
				List<RewardDto> wave = new List<RewardDto>();
				if (w >= iWaves - iDrops)
				{
					RewardDto reward = c.tables.DropListDraw(iDropId, c.state.Random);
					if (reward != null) wave.Add(reward);
				}
				drops.Add(wave);
			}
			return drops;
		}

		static bool StageReachable(Call c, int iStageId)
		{
			int iFrontier = c.acc.scenario.iStaticStageId;
			if (iFrontier == 0) return iStageId == c.tables.Sheet("tb_stage_csv_en").Where(r => r.Int(17) == 1).Select(r => r.Id).DefaultIfEmpty(0).Min();
			return iStageId <= iFrontier;
		}

		/// <summary>An event stage is open when released (col 23) and today lies in its start and end month/date (cols 5, 6, 8, 9); event type 2 (col 3) also needs the weekday iDay (col 4, 0 Sunday).</summary>
		static bool EventOpen(Tables.Row row, long lNow)
		{
			if (row.Int(23) != 1) return false;
			DateTime now = DateTimeOffset.FromUnixTimeSeconds(lNow).UtcDateTime;
			int iToday = now.Month * 100 + now.Day;
			if (iToday < row.Int(5) * 100 + row.Int(6) || iToday > row.Int(8) * 100 + row.Int(9)) return false;
			return row.Int(3) != 2 || (int)now.DayOfWeek == row.Int(4);
		}

		[Command("stage_event_info")]
		static void StageEventInfo(Call c)
		{
			c.Put("stageEvent_list", c.tables.Sheet("tb_stage_event_csv_en").Where(r => EventOpen(r, c.lNow)).Select(r => new
			{
				iStaticStageEventId = r.Id, iCategory = r.Int(2), szTitle = r.Str(1), iEnemyTip = r.Str(13), szStageImage = r.Str(18),
				szBgImage = r.Str(19), iManaCost = r.Int(21), iStageLevel = r.Int(22),
			}).ToList());
		}

		/// <summary>
		/// Starts a battle of iBattleType: it costs the energy of the stage (tb_stage iManaCost col 16,
		/// tb_stage_event col 21) or the arena (tb_arena col 5; the tower uses arena 4), and answers the
		/// enemy, its waves and, for story and event stages, what each wave drops (tb_stage iDroplistID
		/// col 11 and iDroplistNum col 12; the tower's waves draw from its droplists, cols 9 to 11).
		/// An arena or PvP battle is paid with a free battle coupon while the player holds one (the
		/// lobby then shows the coupon as its price, ViewArenaLobby_Manager), else with the energy.
		/// </summary>
		[Command("battle_start")]
		static void BattleStart(Call c)
		{
			int iType = c.Int("iBattleType");
			PendingBattle battle = new PendingBattle { iBattleType = iType };
			object enemy = new { iEnemyUserId = 0L, iInflowType = 0, hub_uid = 0L, szNickname = string.Empty, iUserLevel = 0 };
			List<object> waves;
			object resBattleScenario = new { rewardListForEachWave = new object[0] }, resBattleStageEvent = resBattleScenario;
			object resBattleStageTower = new { iScore = 0, iStar = 0, iRound = 0, iStatus = 0, stageOption_list = new object[0] };
			JObject info;
			bool bPve = iType == BATTLE_STAGE || iType == BATTLE_STAGE_EVENT || iType == BATTLE_TOWER;
			if (bPve && c.acc.items.Count >= c.acc.iItemSlotNumber) { c.Fail(Err.SERVER_INVENTORY_ITEM_LIMIT_SLOT); return; }
			if (bPve && c.acc.units.Count(u => c.tables.IsHero(u.iStaticUnitId)) >= c.acc.iUnitSlotNumber) { c.Fail(Err.SERVER_ERROR_LIMIT_OVER_UNIT_SLOT_MAX_COUNT); return; }
			if (c.Bool("bBattleBoostEnable") && c.acc.user.iBattleBoostEndTime <= c.lNow) { c.Fail(Err.SERVER_ERROR_TIMEOUT_BATTLE_BOOST); return; }
			switch (iType)
			{
				case BATTLE_STAGE:
				{
					info = c.data["battleScenario"] as JObject;
					int iStageId = info == null ? 0 : (int)info["iStaticStageId"];
					Tables.Row row = c.tables.Stage(iStageId);
					if (row == null) { c.Fail(Err.SERVER_NOT_EXIST_STATIC_STAGE); return; }
					if (row.Int(17) != 1 || !StageReachable(c, iStageId)) { c.Fail(Err.SERVER_ERROR_NOT_RELEASED_SCENARIO_STAGE_ID); return; }
					battle.iStageId = iStageId;
					battle.iManaCost = row.Int(16);
					enemy = new { iEnemyUserId = 0L, iInflowType = 0, hub_uid = 0L, szNickname = row.Str(9), iUserLevel = ParseInt(row.Str(8).Split(';').Last()) };
					waves = MonsterWaves(c, row.Str(8), row.Int(10));
					battle.rewardListForEachWave = WaveDrops(c, waves.Count, row.Int(11), row.Int(12));
					resBattleScenario = new { rewardListForEachWave = battle.rewardListForEachWave };
					break;
				}
				case BATTLE_STAGE_EVENT:
				{
					info = c.data["battleStageEvent"] as JObject;
					int iEventId = info == null ? 0 : (int)info["iStaticStageEventId"];
					Tables.Row row = c.tables.StageEvent(iEventId);
					if (row == null) { c.Fail(Err.SERVER_NOT_EXIST_STATIC_STAGE_EVENT); return; }
					if (!EventOpen(row, c.lNow)) { c.Fail(row.Int(23) == 1 ? Err.SERVER_ERROR_TIMEOUT_STAGE_EVENT_ID : Err.SERVER_ERROR_NOT_RELEASED_STAGE_EVENT_ID); return; }
					battle.iStageId = iEventId;
					battle.iManaCost = row.Int(21);
					enemy = new { iEnemyUserId = 0L, iInflowType = 0, hub_uid = 0L, szNickname = row.Str(14), iUserLevel = row.Int(22) };
					waves = MonsterWaves(c, row.Str(13), row.Int(15));
					battle.rewardListForEachWave = WaveDrops(c, waves.Count, row.Int(16), row.Int(17));
					resBattleStageEvent = new { rewardListForEachWave = battle.rewardListForEachWave };
					break;
				}
				case BATTLE_TOWER:
				{
					info = c.data["battleStageTower"] as JObject;
					int iFloor = info == null ? 0 : (int)info["iStaticStageTowerId"];
					Tables.Row row = c.tables.StageTower(iFloor);
					if (row == null) { c.Fail(Err.SERVER_NOT_EXIST_STATIC_STAGE); return; }
					OpenFirstFloor(c);
					TowerStageDto floor = c.acc.towerStages.FirstOrDefault(t => t.iStaticStageTowerId == iFloor);
					if (floor == null || floor.iStatus < TOWER_OPEN || row.Int(26) != 1) { c.Fail(Err.SERVER_INGAME_ILLEGAL_STATE); return; }
					Tables.Row arena = c.tables.Arena(TOWER_ID);
					battle.iStageId = iFloor;
					battle.iManaCost = arena == null ? 0 : arena.Int(5);
					enemy = new { iEnemyUserId = 0L, iInflowType = 0, hub_uid = 0L, szNickname = row.Str(7), iUserLevel = row.Int(22) };
					waves = MonsterWaves(c, row.Str(6), row.Int(8));
					for (int w = 0; w < waves.Count; w++)
					{
						RewardDto reward = c.tables.DropListDraw(row.Int(9 + Math.Min(w, 2)), c.state.Random);
						battle.rewardListForEachWave.Add(reward == null ? new List<RewardDto>() : new List<RewardDto> { reward });
					}
					List<object> options = new List<object>();
					for (int i = 0; i < 3; i++)
						if (row.Int(16 + i * 2) != 0) options.Add(new { iStageOption = row.Int(16 + i * 2), iOptionParam = row.Int(17 + i * 2) });
					resBattleStageTower = new { floor.iScore, floor.iStar, floor.iRound, floor.iStatus, stageOption_list = options };
					break;
				}
				case BATTLE_ARENA:
				case BATTLE_PVP:
				case BATTLE_FRIEND:
				{
					string field = iType == BATTLE_ARENA ? "battleArena" : iType == BATTLE_PVP ? "battleGround" : "battleFriend";
					info = c.data[field] as JObject;
					long lEnemyId = info == null ? 0 : (long)info[iType == BATTLE_FRIEND ? "iFriendUserId" : "iEnemyUserId"];
					Account other = c.state.FindAccount(lEnemyId);
					if (other == null || other == c.acc) { c.Fail(Err.SERVER_ERROR_NOT_EXIST_ENEMY); return; }
					if (iType == BATTLE_FRIEND && !c.acc.friends.Contains(lEnemyId)) { c.Fail(Err.SERVER_ERROR_NOT_EXIST_FRIEND); return; }
					if (iType != BATTLE_FRIEND)
					{
						Tables.Row arena = c.tables.Arena(iType == BATTLE_ARENA ? (int)info["iArenaId"] : c.acc.iSearchArenaId);
						if (arena == null || arena.Int(23) != 1) { c.Fail(Err.SERVER_ERROR_NOT_RELEASED_ARENA); return; }
						battle.iArenaId = arena.Id;
						battle.iManaCost = arena.Int(5);
					}
					battle.lEnemyUserId = lEnemyId;
					enemy = EnemyDto(other);
					waves = UserWave(c, other);
					break;
				}
				default:
					c.Fail(Err.SERVER_UNDEFINED_TYPE);
					return;
			}
			bool bCoupon = battle.iArenaId > 0 && c.acc.iFreeBattleCoupon > 0;
			if (!bCoupon && c.acc.user.iUserEnergy < battle.iManaCost) { c.Fail(Err.SERVER_LACK_TURN); return; }
			if (info != null && info["alliesUnit_map"] is JObject allies)
				foreach (var ally in allies.Properties())
				{
					long lFriend = ally.Value["iFriendUserId"] == null ? 0 : (long)ally.Value["iFriendUserId"];
					if (lFriend != 0 && lFriend != c.acc.iAccountId && !battle.allies.Contains(lFriend)) battle.allies.Add(lFriend);
				}
			List<EquipUnitSlotDto> team = c.List<EquipUnitSlotDto>("equipUnitSlot_list");
			if (team.Count > 0 && team.All(s => s.iUnitId == 0 || c.acc.FindUnit(s.iUnitId) != null)) c.acc.equipUnitSlots = team;
			if (bCoupon) c.acc.iFreeBattleCoupon--;
			else c.acc.SpendEnergy(battle.iManaCost, c.lNow);
			c.acc.battle = battle;
			c.Put("enemy", enemy);
			c.Put("wave_list", waves);
			c.Put("resBattleScenario", resBattleScenario);
			c.Put("resBattleStageEvent", resBattleStageEvent);
			c.Put("resBattleStageTower", resBattleStageTower);
		}

		/// <summary>
		/// The result of the battle started last. A won story or event stage pays its wave drops
		/// (battleReward_list) and its iRewardExp (tb_stage col 15, tb_stage_event col 20); a won story
		/// stage at the frontier moves the story to its iNextID (col 1), or marks the last stage ended.
		/// An arena or PvP battle pays its tb_arena iTrophyWin (col 9) or iTrophyLose (col 10) trophies
		/// and a rank point change drawn from iDownRankPointWin..iTopRankPointWin (cols 17-18) or minus
		/// iDownRankPointLose..iTopRankPointLose (cols 19-20). A friend battle pays tb_manage
		/// iFriendshipPoint (col 0) on a win; the friend and every ally lent earn iGiveHonorPointAlliance
		/// (col 1) friendship points, collected with take_battle_social_point. A won tower floor pays
		/// its iClearRewardID (col 14) and one pick (iChoiceIdx) of its iShowDroplist (col 15), and opens
		/// the next floor. While an exp boost lasts, a won stage's exp is raised (EXP_BOOST_ITEM).
		/// </summary>
		[Command("battle_result")]
		static void BattleResult(Call c)
		{
			PendingBattle battle = c.acc.battle;
			if (battle == null || battle.bReported) { c.Fail(Err.SERVER_NOT_EXIST_BATTLE_STEP); return; }
			bool bWin = c.Bool("bWin");
			battle.bReported = true;
			battle.bWon = bWin;
			List<RewardDto> battleRewards = new List<RewardDto>(), resultRewards = new List<RewardDto>();
			int iRankPoint = 0, iChoice = 0;
			List<RewardDto> trick = new List<RewardDto>();
			Tables.Row manage = c.tables.Manage();
			int iHonor = manage == null ? 0 : manage.Int(1);
			foreach (long lAlly in battle.allies)
			{
				Account ally = c.state.FindAccount(lAlly);
				if (ally == null) continue;
				ally.socialPoint.iUsedCount++;
				ally.socialPoint.iFriendshipPoint += iHonor;
			}
			switch (battle.iBattleType)
			{
				case BATTLE_STAGE:
				case BATTLE_STAGE_EVENT:
				{
					if (!bWin) break;
					battleRewards = battle.rewardListForEachWave.SelectMany(w => w).ToList();
					Tables.Row row = battle.iBattleType == BATTLE_STAGE ? c.tables.Stage(battle.iStageId) : c.tables.StageEvent(battle.iStageId);
					int iExp = row == null ? 0 : row.Int(battle.iBattleType == BATTLE_STAGE ? 15 : 20);
					Tables.Row boost = c.tables.UseItem(EXP_BOOST_ITEM);
					if (c.acc.user.iExpUpEndTime > c.lNow && boost != null) iExp += iExp * boost.Int(16) / 100;
					resultRewards.Add(new RewardDto { iRewardType = Tables.REWARD_EXP, iExp = iExp });
					if (battle.iBattleType == BATTLE_STAGE)
					{
						AdvanceStory(c, battle.iStageId, row);
						QuestHandlers.Progress(c, QuestHandlers.TYPE_CLEAR, battle.iStageId, 1);
					}
					break;
				}
				case BATTLE_ARENA:
				case BATTLE_PVP:
				{
					Tables.Row arena = c.tables.Arena(battle.iArenaId);
					UserArenaRanking rank = c.acc.rankings.FirstOrDefault(r => r.iArenaId == battle.iArenaId);
					if (rank == null && arena != null) { rank = new UserArenaRanking { iArenaId = battle.iArenaId }; c.acc.rankings.Add(rank); }
					int iTrophy = arena == null ? 0 : arena.Int(bWin ? 9 : 10);
					if (arena != null) iRankPoint = bWin ? c.state.Random.Next(arena.Int(17), arena.Int(18) + 1) : -c.state.Random.Next(arena.Int(19), arena.Int(20) + 1);
					if (bWin)
					{
						c.acc.iWinCountInArena++;
						c.acc.iStraightVictoriesInArena++;
						c.acc.iHighestWinningPointInArena = Math.Max(c.acc.iHighestWinningPointInArena, c.acc.iStraightVictoriesInArena);
						if (c.acc.iStraightVictoriesInArena >= STREAK_BONUS_FROM && arena != null) iTrophy += arena.Int(11);
					}
					else
					{
						c.acc.iLoseCountInArena++;
						c.acc.iStraightVictoriesInArena = 0;
					}
					if (rank != null)
					{
						if (bWin) rank.iWinCount++;
						iRankPoint = Math.Max(-rank.iRankPoint, iRankPoint);
						rank.iRankPoint += iRankPoint;
					}
					resultRewards.Add(new RewardDto { iRewardType = Tables.REWARD_TROPHY, iTrophy = iTrophy });
					break;
				}
				case BATTLE_FRIEND:
				{
					Account friend = c.state.FindAccount(battle.lEnemyUserId);
					if (friend != null)
					{
						friend.socialPoint.iFriendBattleCount++;
						if (bWin) friend.socialPoint.iFriendBattleLoseCount++; else friend.socialPoint.iFriendBattleWinCount++;
						friend.socialPoint.iFriendshipPoint += iHonor;
					}
					if (bWin) resultRewards.Add(new RewardDto { iRewardType = Tables.REWARD_FRIENDSHIP_POINT, iFriendshipPoint = manage == null ? 0 : manage.Int(0) });
					break;
				}
				case BATTLE_TOWER:
				{
					if (!bWin) break;
					Tables.Row row = c.tables.StageTower(battle.iStageId);
					JToken score = c.data["battleStageTower"];
					TowerStageDto floor = c.acc.towerStages.First(t => t.iStaticStageTowerId == battle.iStageId);
					if (score != null)
					{
						floor.iScore = Math.Max(floor.iScore, (int)score["iScore"]);
						floor.iStar = Math.Max(floor.iStar, (int)score["iStar"]);
						floor.iRound = (int)score["iRound"];
					}
					floor.iStatus = TOWER_CLEARED;
					int iNext = row == null ? 0 : row.Int(1);
					if (iNext > 0 && c.tables.StageTower(iNext) != null && !c.acc.towerStages.Any(t => t.iStaticStageTowerId == iNext))
						c.acc.towerStages.Add(new TowerStageDto { iStaticTowerId = TOWER_ID, iStaticStageTowerId = iNext, iStatus = TOWER_OPEN });
					if (row != null)
					{
						battleRewards.AddRange(c.tables.ParseRewards(row.Str(14)));
						trick = c.tables.ParseRewards(row.Str(15));
					}
					if (trick.Count > 0)
					{
						iChoice = c.state.Random.Next(trick.Count);
						battle.takenChoices.Add(iChoice);
						battleRewards.Add(trick[iChoice]);
					}
					battle.trickReward_list = trick;
					break;
				}
			}
			c.acc.Give(c.tables, battleRewards);
			c.acc.Give(c.tables, resultRewards);
			c.Put("iRewardRankPoint", iRankPoint);
			c.Put("iStraightVictoriesInArena", bWin ? c.acc.iStraightVictoriesInArena : 0);
			c.Put("iCntOfAddBonusStraightVictories", STREAK_BONUS_FROM);
			c.Put("battleReward_list", battle.iBattleType == BATTLE_TOWER ? new List<RewardDto>() : battleRewards);
			c.Put("resultReward_list", resultRewards);
			c.Put("adventurerUserId_list", battle.allies);
			c.Put("resBattleStageTower", new { iChoiceIdx = iChoice, trickReward_list = trick });
		}

		static void AdvanceStory(Call c, int iStageId, Tables.Row row)
		{
			ScenarioDto story = c.acc.scenario;
			if (story.iStaticStageId != 0 && iStageId < story.iStaticStageId) return;
			int iNext = row == null ? 0 : row.Int(1);
			Tables.Row next = c.tables.Stage(iNext);
			if (next != null && next.Int(17) == 1) { story.iStaticStageId = iNext; story.iStageStatus = STAGE_BEGIN; }
			else { story.iStaticStageId = iStageId; story.iStageStatus = STAGE_END; }
		}

		/// <summary>The second pick of a won tower floor's rewards, for tb_manage iBonusDrawCost (col 23) gems.</summary>
		[Command("take_tower_battle_reward")]
		static void TakeTowerBattleReward(Call c)
		{
			PendingBattle battle = c.acc.battle;
			if (battle == null || battle.iBattleType != BATTLE_TOWER || !battle.bWon) { c.Fail(Err.SERVER_NOT_EXIST_BATTLE_STEP); return; }
			List<int> left = Enumerable.Range(0, battle.trickReward_list.Count).Where(i => !battle.takenChoices.Contains(i)).ToList();
			if (battle.takenChoices.Count != 1 || left.Count == 0) { c.Fail(Err.SERVER_ERROR_LIMIT_OVER_TAKE_BONUS); return; }
			Tables.Row manage = c.tables.Manage();
			int iGems = manage == null ? 0 : manage.Int(23);
			if (c.acc.user.iUserGem < iGems) { c.Fail(Err.SERVER_LACK_GEM); return; }
			c.acc.user.iUserGem -= iGems;
			int iChoice = left[c.state.Random.Next(left.Count)];
			battle.takenChoices.Add(iChoice);
			c.acc.Give(c.tables, battle.trickReward_list[iChoice]);
			c.Put("iChoiceIdx", iChoice);
			c.Put("trickReward_list", battle.trickReward_list);
		}

		/// <summary>A lost battle goes on for REVIVE_GEMS gems; the revived fight reports its own result.</summary>
		[Command("scenario_battle_continue")]
		static void ScenarioBattleContinue(Call c)
		{
			PendingBattle battle = c.acc.battle;
			if (battle == null || !battle.bReported || battle.bWon) { c.Fail(Err.SERVER_NOT_EXIST_BATTLE_STEP); return; }
			if (c.Int("iGemCost") != REVIVE_GEMS) { c.Fail(Err.SERVER_INGAME_ILLEGAL_ARGUMENT); return; }
			if (c.acc.user.iUserGem < REVIVE_GEMS) { c.Fail(Err.SERVER_LACK_GEM); return; }
			c.acc.user.iUserGem -= REVIVE_GEMS;
			battle.bReported = false;
			c.PutUser();
		}

		//------------------------------------------------------------------
		// Story map
		//------------------------------------------------------------------

		/// <summary>Entering a released tb_node (bRelease col 5); a new player's story starts at the node's first stage.</summary>
		[Command("enter_node")]
		static void EnterNode(Call c)
		{
			int iNode = c.Int("iStaticNodeId");
			Tables.Row node = c.tables.Node(iNode);
			if (node == null || node.Int(5) != 1) { c.Fail(Err.SERVER_INGAME_ILLEGAL_ARGUMENT); return; }
			if (c.acc.scenario.iStaticStageId == 0)
			{
				Tables.Row first = c.tables.Sheet("tb_stage_csv_en").Where(r => r.Int(4) == iNode && r.Int(17) == 1).OrderBy(r => r.Id).FirstOrDefault();
				if (first != null) c.acc.scenario = new ScenarioDto { iStaticStageId = first.Id, iStageStatus = STAGE_BEGIN };
			}
			c.Put("scenario", c.acc.scenario);
		}

		[Command("scenario_info")]
		static void ScenarioInfo(Call c)
		{
			c.Put("scenario", c.acc.scenario);
		}

		/// <summary>A cleared story stage's reward, once: one draw of its drop list (tb_stage iDroplistID col 11).</summary>
		[Command("take_reward_stage_mission")]
		static void TakeRewardStageMission(Call c)
		{
			int iStageId = c.Int("iStaticStageId");
			Tables.Row row = c.tables.Stage(iStageId);
			if (row == null) { c.Fail(Err.SERVER_NOT_EXIST_STATIC_STAGE); return; }
			ScenarioDto story = c.acc.scenario;
			bool bCleared = iStageId < story.iStaticStageId || (iStageId == story.iStaticStageId && story.iStageStatus == STAGE_END);
			if (!bCleared || c.acc.rewardedStages.Contains(iStageId)) { c.Fail(Err.SERVER_ERROR_SCENARIO_STAGE_STATUS_IS_NOT_REWARD); return; }
			c.acc.rewardedStages.Add(iStageId);
			RewardDto reward = c.tables.DropListDraw(row.Int(11), c.state.Random);
			if (reward != null) c.acc.Give(c.tables, reward);
			c.PutUser();
			c.Put("scenario", story);
		}

		//------------------------------------------------------------------
		// Endless tower and weekly ranks
		//------------------------------------------------------------------

		/// <summary>The tower's floors; iAtt and iHp (percent bonuses) are one each per star won.</summary>
		[Command("come_in_tower")]
		static void ComeInTower(Call c)
		{
			OpenFirstFloor(c);
			int iStars = c.acc.towerStages.Sum(t => t.iStar);
			c.Put("iSumStar", iStars);
			c.Put("iAtt", iStars);
			c.Put("iHp", iStars);
			c.Put("towerStage_list", c.acc.towerStages);
		}

		static List<object> RankRewards(Call c)
		{
			return c.state.rankRewards.Select(r => (object)new { r.iArenaId, r.iRankFrom, r.iRankTo, reward_list = c.tables.ParseRewards(r.szReward) }).ToList();
		}

		[Command("come_in_rank_reward")]
		static void ComeInRankReward(Call c)
		{
			c.Put("rankReward_list", RankRewards(c));
			c.Put("bExistRankReward", c.acc.iRankRewardArenaId > 0);
			c.Put("iRewardArenaId", c.acc.iRankRewardArenaId);
			c.Put("iRewardRank", c.acc.iRankRewardRank);
		}

		/// <summary>Last week's rank reward of the arena, once: the seed's rankRewards row its rank falls in.</summary>
		[Command("take_rank_reward")]
		static void TakeRankReward(Call c)
		{
			int iArena = c.Int("iArenaId");
			if (iArena == 0 || iArena != c.acc.iRankRewardArenaId) { c.Fail(Err.SERVER_ERROR_IMPOSSIBLE_TAKE_RANK_REWARD); return; }
			int iRank = c.acc.iRankRewardRank;
			RankRewardDto step = c.state.rankRewards.FirstOrDefault(r => r.iArenaId == iArena && iRank >= r.iRankFrom && iRank <= r.iRankTo);
			if (step != null) c.acc.Give(c.tables, c.tables.ParseRewards(step.szReward));
			c.acc.iRankRewardArenaId = 0;
			c.acc.iRankRewardRank = 0;
			c.Put("iRank", iRank);
			c.PutUser();
		}
	}
}
