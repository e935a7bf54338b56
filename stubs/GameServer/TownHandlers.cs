// Stand-in for the game server's town commands: placing, moving and selling buildings, the map
// expansion, productions (crops, business, mana, troops), energy and level-up. Costs and gains come
// from tb_building, tb_grain, tb_unit, tb_mapcost and tb_levelup.
using System;
using System.Linq;

namespace GameServer
{
	static class TownHandlers
	{
		/// <summary>tb_building iBuildingType values that produce.</summary>
		const int TYPE_BUSINESS = 3, TYPE_FARM = 4, TYPE_BARRACKS = 6, TYPE_MANA_CRYSTAL = 7;
		/// <summary>A production counts as done this many seconds before its end, for the clocks' drift.</summary>
		const int FINISH_SLACK_SECONDS = 5;

		/// <summary>
		/// Places a building (tb_building: iBuildLevel col 8, iBuildMaxCount col 9, iBuildCoin col 11,
		/// iBuildGem col 12). Buildings are complete as placed.
		/// </summary>
		[Command("build")]
		static void Build(Call c)
		{
			int iStaticId = c.Int("iStaticBuildingId");
			Tables.Row row = c.tables.Building(iStaticId);
			if (row == null) { c.Fail(Err.SERVER_NOT_EXIST_STATIC_BUILDING); return; }
			UserDto user = c.acc.user;
			if (user.iUserLevel < row.Int(8)) { c.Fail(Err.SERVER_LIMIT_USER_LEVEL); return; }
			if (c.acc.buildings.Count(b => b.iStaticBuildingId == iStaticId) >= Math.Max(1, row.Int(9))) { c.Fail(Err.SERVER_ALREADY_EXIST_BUILDING); return; }
			if (user.iUserCoin < row.Int(11)) { c.Fail(Err.SERVER_LACK_COIN); return; }
			if (user.iUserGem < row.Int(12)) { c.Fail(Err.SERVER_LACK_GEM); return; }
			user.iUserCoin -= row.Int(11);
			user.iUserGem -= row.Int(12);
			BuildingDto building = new BuildingDto { iBuildingId = c.acc.NewId(), iStaticBuildingId = iStaticId, iPosX = c.Int("iPosX"), iPosY = c.Int("iPosY") };
			c.acc.buildings.Add(building);
			QuestHandlers.Progress(c, QuestHandlers.TYPE_BUILD, iStaticId, 1);
			c.Put("building", building);
			c.PutUser();
			c.PutQuests();
		}

		/// <summary>Buildings here are complete when placed, so there is no step left to take.</summary>
		[Command("next_build_step")]
		static void NextBuildStep(Call c)
		{
			if (c.acc.FindBuilding(c.Long("iBuildingId")) == null) { c.Fail(Err.SERVER_NOT_EXIST_BUILDING); return; }
			c.PutUser();
			c.PutQuests();
		}

		[Command("move_building")]
		static void MoveBuilding(Call c)
		{
			BuildingDto building = c.acc.FindBuilding(c.Long("iBuildingId"));
			if (building == null) { c.Fail(Err.SERVER_NOT_EXIST_BUILDING); return; }
			Tables.Row row = c.tables.Building(building.iStaticBuildingId);
			if (row == null || row.Int(3) != 1) { c.Fail(Err.SERVER_IMPOSSIBLE_BUILDING_MOVE); return; }
			building.iPosX = c.Int("iPosX");
			building.iPosY = c.Int("iPosY");
			c.PutQuests();
		}

		/// <summary>Sells for tb_building iSellCost (col 19) when bSellable (col 18).</summary>
		[Command("sell_building")]
		static void SellBuilding(Call c)
		{
			BuildingDto building = c.acc.FindBuilding(c.Long("iBuildingId"));
			if (building == null) { c.Fail(Err.SERVER_NOT_EXIST_BUILDING); return; }
			Tables.Row row = c.tables.Building(building.iStaticBuildingId);
			if (row == null || row.Int(18) != 1) { c.Fail(Err.SERVER_IMPOSSIBLE_BUIDING_SELL); return; }
			c.acc.buildings.Remove(building);
			c.acc.user.iUserCoin += row.Int(19);
			c.PutUser();
			c.PutQuests();
		}

		/// <summary>The next map size of tb_mapcost (iExpansion col 1): level col 2, coins col 3 or gems col 4.</summary>
		[Command("expansion_field")]
		static void ExpansionField(Call c)
		{
			UserDto user = c.acc.user;
			int iNext = c.Int("iNextExpansion");
			if (iNext != user.iUserExpansionCount + 1) { c.Fail(Err.SERVER_INGAME_ILLEGAL_ARGUMENT); return; }
			Tables.Row row = c.tables.MapCost(iNext);
			if (row == null) { c.Fail(Err.SERVER_NOT_EXIST_STATIC_MAP_COST); return; }
			if (user.iUserLevel < row.Int(2)) { c.Fail(Err.SERVER_LIMIT_USER_LEVEL); return; }
			bool bUseGem = c.Bool("bUseGem");
			if (bUseGem ? user.iUserGem < row.Int(4) : user.iUserCoin < row.Int(3)) { c.Fail(bUseGem ? Err.SERVER_LACK_GEM : Err.SERVER_LACK_COIN); return; }
			if (bUseGem) user.iUserGem -= row.Int(4); else user.iUserCoin -= row.Int(3);
			user.iUserExpansionCount = iNext;
			QuestHandlers.Progress(c, QuestHandlers.TYPE_EXPAND, 0, 1);
			c.PutUser();
			c.PutQuests();
		}

		/// <summary>
		/// Starts a production: a farm grows a tb_grain crop (time col 5, cost iInvestCoin col 6); a
		/// business or mana crystal runs its own tb_building iProduceTime (col 22); a barracks trains
		/// troops of its listGenUnitInfo (col 25) at tb_unit iProduceCoin (col 26) and iProduceTime
		/// (col 27) each.
		/// </summary>
		[Command("begin_produce")]
		static void BeginProduce(Call c)
		{
			BuildingDto building = c.acc.FindBuilding(c.Long("iBuildingId"));
			if (building == null) { c.Fail(Err.SERVER_NOT_EXIST_BUILDING); return; }
			if (building.iProduceStaticId != 0) { c.Fail(Err.SERVER_ILLEGAL_BUILDING_STATUS); return; }
			Tables.Row row = c.tables.Building(building.iStaticBuildingId);
			int iProduceId = c.Int("iProduceStaticId"), iNumber = Math.Max(1, c.Int("iProduceNumber"));
			int iCost, iSeconds;
			switch (row == null ? 0 : row.Int(6))
			{
				case TYPE_FARM:
				{
					Tables.Row grain = c.tables.Grain(iProduceId);
					if (grain == null) { c.Fail(Err.SERVER_NOT_EXIST_STATIC_GRAIN); return; }
					if (c.acc.user.iUserLevel < grain.Int(4)) { c.Fail(Err.SERVER_LIMIT_USER_LEVEL); return; }
					iNumber = 1;
					iCost = grain.Int(6);
					iSeconds = grain.Int(5);
					break;
				}
				case TYPE_BUSINESS:
				case TYPE_MANA_CRYSTAL:
					iProduceId = building.iStaticBuildingId;
					iNumber = 1;
					iCost = 0;
					iSeconds = row.Int(22);
					break;
				case TYPE_BARRACKS:
				{
					Tables.Row unit = c.tables.Unit(iProduceId);
					bool bListed = row.Str(25).Split('/').Any(entry => entry.Split(';')[0].Trim() == iProduceId.ToString());
					if (unit == null || !bListed) { c.Fail(Err.SERVER_ILLEGAL_PRODUCT); return; }
					iCost = unit.Int(26) * iNumber;
					iSeconds = unit.Int(27) * iNumber;
					break;
				}
				default:
					c.Fail(Err.SERVER_IMPOSSIBLE_PRODUCTION);
					return;
			}
			if (c.acc.user.iUserCoin < iCost) { c.Fail(Err.SERVER_LACK_COIN); return; }
			c.acc.user.iUserCoin -= iCost;
			building.iProduceStaticId = iProduceId;
			building.iProduceNumber = iNumber;
			building.iProduceStartTime = c.lNow;
			building.iProduceEndTime = c.lNow + iSeconds;
			c.PutUser();
			c.PutQuests();
		}

		/// <summary>Finishing now costs one gem per started minute left (Total_Scroll_Manager.QuickGemCount).</summary>
		[Command("accelerate_produce")]
		static void AccelerateProduce(Call c)
		{
			BuildingDto building = c.acc.FindBuilding(c.Long("iBuildingId"));
			if (building == null) { c.Fail(Err.SERVER_NOT_EXIST_BUILDING); return; }
			if (building.iProduceStaticId == 0) { c.Fail(Err.SERVER_ILLEGAL_BUILDING_STATUS); return; }
			long lLeft = Math.Max(0, building.iProduceEndTime - c.lNow);
			int iGems = (int)((lLeft + 59) / 60);
			if (c.acc.user.iUserGem < iGems) { c.Fail(Err.SERVER_LACK_GEM); return; }
			c.acc.user.iUserGem -= iGems;
			building.iProduceStartTime -= lLeft;
			building.iProduceEndTime = c.lNow;
			c.PutUser();
		}

		/// <summary>
		/// Takes a finished production in: a crop pays tb_grain iGetCoin (col 7), a business tb_building
		/// iGetCoin (col 20), a mana crystal iGetMana (col 21) energy, a barracks its troops.
		/// </summary>
		[Command("end_produce")]
		static void EndProduce(Call c)
		{
			BuildingDto building = c.acc.FindBuilding(c.Long("iBuildingId"));
			if (building == null) { c.Fail(Err.SERVER_NOT_EXIST_BUILDING); return; }
			if (building.iProduceStaticId == 0) { c.Fail(Err.SERVER_ILLEGAL_BUILDING_STATUS); return; }
			if (c.lNow + FINISH_SLACK_SECONDS < building.iProduceEndTime) { c.Fail(Err.SERVER_FAIL_COMPLETE_TIME); return; }
			Tables.Row row = c.tables.Building(building.iStaticBuildingId);
			bool bUnits = false;
			switch (row == null ? 0 : row.Int(6))
			{
				case TYPE_FARM:
					Tables.Row grain = c.tables.Grain(building.iProduceStaticId);
					c.acc.user.iUserCoin += grain == null ? 0 : grain.Int(7);
					QuestHandlers.Progress(c, QuestHandlers.TYPE_HARVEST, building.iProduceStaticId, 1);
					break;
				case TYPE_BUSINESS:
					c.acc.user.iUserCoin += row.Int(20);
					break;
				case TYPE_MANA_CRYSTAL:
					c.acc.user.iUserEnergy += row.Int(21);
					break;
				case TYPE_BARRACKS:
					c.acc.AddUnit(c.tables, building.iProduceStaticId, building.iProduceNumber);
					QuestHandlers.Progress(c, QuestHandlers.TYPE_TRAIN, building.iProduceStaticId, building.iProduceNumber);
					bUnits = true;
					break;
			}
			building.iProduceStaticId = 0;
			building.iProduceNumber = 0;
			building.iProduceStartTime = 0;
			building.iProduceEndTime = 0;
			c.PutUser();
			if (bUnits) c.PutUnits();
			c.PutQuests();
		}

		/// <summary>The energy timer's point: the energy the clock gave back is in the user record.</summary>
		[Command("add_turn")]
		static void AddTurn(Call c)
		{
			c.PutUser();
		}

		/// <summary>
		/// The next level, as the town applies it (Game_Ui_Controller's level-up): the exp of the
		/// current level's tb_levelup iNeedExp (col 1) is used up, the new level's iGiftGemNum (col 2)
		/// gems are paid and energy is filled to the current level's iMaxEnergy (col 3).
		/// </summary>
		[Command("level_up")]
		static void LevelUp(Call c)
		{
			UserDto user = c.acc.user;
			int iLevel = c.Int("iUserLevel");
			if (iLevel <= user.iUserLevel) return;
			Tables.Row current = c.tables.Level(user.iUserLevel), next = c.tables.Level(iLevel);
			if (iLevel != user.iUserLevel + 1 || next == null || current == null) { c.Fail(Err.SERVER_NOT_EXIST_STATIC_LEVEL); return; }
			user.iUserExp = Math.Max(0, user.iUserExp - current.Int(1));
			user.iUserEnergy = Math.Max(user.iUserEnergy, current.Int(3));
			user.iUserGem += next.Int(2);
			user.iUserLevel = iLevel;
			QuestHandlers.Progress(c, QuestHandlers.TYPE_LEVEL, 0, 0);
		}
	}
}
