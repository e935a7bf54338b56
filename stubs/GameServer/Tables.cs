// Stand-in for the game server's static tables: it reads the same CSV sheets the client ships
// (Resources/AssetBundle/script/*.csv, the "en" ones) for the numbers a reply carries that the
// client cannot know: prices, rewards, drops, level caps. Column numbers are the ones the client's
// loaders (TableManager, ItemManager, QuestManager) read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace GameServer
{
	public class Tables
	{
		/// <summary>TreasureManager.REWARDTYPE values.</summary>
		public const int REWARD_COIN = 1, REWARD_GEM = 2, REWARD_MANA = 3, REWARD_EXP = 4, REWARD_COUPON = 10,
			REWARD_FRIENDSHIP_POINT = 11, REWARD_TROPHY = 12, REWARD_ITEM = 20, REWARD_UNIT = 21;
		/// <summary>SettingManager.m_ItemCutNumber: static ids above it are gear (tb_item pages), the rest use items.</summary>
		public const int ITEM_CUT_NUMBER = 4000000;

		/// <summary>One sheet line; cells past the end read as empty.</summary>
		public class Row
		{
			readonly string[] m_Cells;
			public Row(string[] cells) { m_Cells = cells; }
			public string Str(int iCol) { return iCol < m_Cells.Length ? m_Cells[iCol] : string.Empty; }
			public int Int(int iCol)
			{
				int i;
				return int.TryParse(Str(iCol).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : 0;
			}
			public int Id { get { return Int(0); } }
		}

		readonly string m_szFolder;
		readonly Dictionary<string, List<Row>> m_dicSheet = new Dictionary<string, List<Row>>();

		public Tables(string scriptFolder) { m_szFolder = scriptFolder; }

		/// <summary>The rows of a sheet (file name without ".csv"), read once; a missing sheet has none.</summary>
		public List<Row> Sheet(string name)
		{
			List<Row> rows;
			if (m_dicSheet.TryGetValue(name, out rows)) return rows;
			rows = new List<Row>();
			string file = Path.Combine(m_szFolder, name + ".csv");
			if (File.Exists(file))
				foreach (string line in File.ReadAllText(file, Encoding.UTF8).Split('\n'))
				{
					string text = line.TrimEnd('\r');
					if (text.Trim().Length > 0) rows.Add(new Row(SplitLine(text)));
				}
			m_dicSheet[name] = rows;
			return rows;
		}

		/// <summary>CSVManager's rule: commas separate cells, "..." quotes a cell, "" inside quotes is a quote.</summary>
		static string[] SplitLine(string line)
		{
			List<string> cells = new List<string>();
			StringBuilder cell = new StringBuilder();
			bool bQuoted = false;
			for (int i = 0; i < line.Length; i++)
			{
				char c = line[i];
				if (bQuoted)
				{
					if (c == '"' && i + 1 < line.Length && line[i + 1] == '"') { cell.Append('"'); i++; }
					else if (c == '"') bQuoted = false;
					else cell.Append(c);
				}
				else if (c == '"') bQuoted = true;
				else if (c == ',') { cells.Add(cell.ToString()); cell.Clear(); }
				else cell.Append(c);
			}
			cells.Add(cell.ToString());
			return cells.ToArray();
		}

		Row ById(string sheet, int iId) { return Sheet(sheet).FirstOrDefault(r => r.Id == iId); }

		public Row Unit(int iId) { return ById("tb_unit_csv_en", iId); }
		public bool IsHero(int iStaticUnitId) { Row row = Unit(iStaticUnitId); return row != null && row.Int(30) == 1; }
		public Row UseItem(int iId) { return ById("tb_useitem_csv_en", iId); }
		public bool IsEquipment(int iStaticItemId) { return iStaticItemId > ITEM_CUT_NUMBER; }

		/// <summary>Gear rows: tb_item_csv_en_N holds ids 4000000 + (N-1)*10000 and up (ItemManager's paging).</summary>
		public Row Equipment(int iId)
		{
			if (!IsEquipment(iId)) return null;
			return ById("tb_item_csv_en_" + ((iId - ITEM_CUT_NUMBER) / 10000 + 1).ToString(CultureInfo.InvariantCulture), iId);
		}

		public bool ItemExists(int iId) { return IsEquipment(iId) ? Equipment(iId) != null : UseItem(iId) != null; }

		/// <summary>What the item sells for: tb_item iSellCoin (col 12) or tb_useitem iSellCoin (col 11).</summary>
		public int ItemSellCoin(int iStaticItemId)
		{
			Row row = IsEquipment(iStaticItemId) ? Equipment(iStaticItemId) : UseItem(iStaticItemId);
			if (row == null) return 0;
			return IsEquipment(iStaticItemId) ? row.Int(12) : row.Int(11);
		}

		public Row Level(int iLevel) { return ById("tb_levelup_csv_en", iLevel); }
		public int MaxLevel() { return Sheet("tb_levelup_csv_en").Select(r => r.Id).DefaultIfEmpty(1).Max(); }
		public Row Building(int iId) { return ById("tb_building_csv_en", iId); }
		public Row Grain(int iId) { return ById("tb_grain_csv_en", iId); }
		public Row MapCost(int iExpansion) { return Sheet("tb_mapcost_csv").FirstOrDefault(r => r.Int(1) == iExpansion); }
		public Row QuestMain(int iId) { return ById("tb_questmain_csv_en", iId); }
		public Row QuestSub(int iId) { return ById("tb_questsub_csv_en", iId); }
		public Row QuestLevel(int iId) { return ById("tb_questlevel_csv_en", iId); }
		public Row Stage(int iId) { return ById("tb_stage_csv_en", iId); }
		public Row StageEvent(int iId) { return ById("tb_stage_event_csv_en", iId); }
		public Row StageTower(int iId) { return ById("tb_stage_tower_csv_en", iId); }
		public Row Arena(int iId) { return ById("tb_arena_csv_en", iId); }
		public Row Node(int iId) { return ById("tb_node_csv_en", iId); }
		public Row Collection(int iId) { return ById("tb_collection_csv_en", iId); }
		public Row UpgradeCenterSlot(int iIdx) { return ById("tb_upgradecenterslot_csv", iIdx); }
		public Row HeroGrowth(int iUnitId) { return ById("tb_herogrowth_csv", iUnitId); }
		public Row UserSkill(int iId) { return ById("tb_userskill_csv_en", iId); }
		public Row TutorialReward(int iId) { return ById("tb_tutorial_reward_csv", iId); }
		public Row Manage() { return Sheet("tb_manage_csv").FirstOrDefault(); }
		public List<Row> HeroExp(int iType) { return Sheet("tb_heroexp_csv_" + iType.ToString(CultureInfo.InvariantCulture)); }

		/// <summary>
		/// A reward list in the sheets' text form, "c200;e20;i4010101;u1001": a tag letter (TreasureManager.
		/// GetRewardType) and the amount, or the static id for an item (i) or a unit (u).
		/// </summary>
		public List<RewardDto> ParseRewards(string text)
		{
			List<RewardDto> rewards = new List<RewardDto>();
			foreach (string part in (text ?? string.Empty).Split(';'))
			{
				string entry = part.Trim();
				if (entry.Length < 2) continue;
				int iValue;
				if (!int.TryParse(entry.Substring(1), NumberStyles.Integer, CultureInfo.InvariantCulture, out iValue)) continue;
				RewardDto reward = new RewardDto();
				switch (char.ToLowerInvariant(entry[0]))
				{
					case 'c': reward.iRewardType = REWARD_COIN; reward.iCoin = iValue; break;
					case 'g': reward.iRewardType = REWARD_GEM; reward.iGem = iValue; break;
					case 'm': reward.iRewardType = REWARD_MANA; reward.iMana = iValue; break;
					case 'e': reward.iRewardType = REWARD_EXP; reward.iExp = iValue; break;
					case 'p': reward.iRewardType = REWARD_COUPON; reward.iCoupon = iValue; break;
					case 'f': reward.iRewardType = REWARD_FRIENDSHIP_POINT; reward.iFriendshipPoint = iValue; break;
					case 'h': reward.iRewardType = REWARD_TROPHY; reward.iTrophy = iValue; break;
					case 'i': reward.iRewardType = REWARD_ITEM; reward.item.iStaticItemId = iValue; reward.item.iItemNumber = 1; break;
					case 'u': reward.iRewardType = REWARD_UNIT; reward.unit.iStaticUnitId = iValue; reward.unit.iUnitNumber = 1; break;
					default: continue;
				}
				rewards.Add(reward);
			}
			return rewards;
		}

		/// <summary>
		/// One draw from drop rows of one key: a row by its rate (the rates of the key's rows are
		/// weights), then one entry of that row's list, all entries alike.
		/// </summary>
		public RewardDto Draw(IEnumerable<Row> rows, int iRateCol, int iListCol, Random random)
		{
			List<Row> list = rows.ToList();
			int iTotal = list.Sum(r => Math.Max(0, r.Int(iRateCol)));
			if (iTotal <= 0) return null;
			int iPick = random.Next(iTotal);
			foreach (Row row in list)
			{
				iPick -= Math.Max(0, row.Int(iRateCol));
				if (iPick >= 0) continue;
				List<RewardDto> entries = ParseRewards(row.Str(iListCol));
				return entries.Count == 0 ? null : entries[random.Next(entries.Count)];
			}
			return null;
		}

		/// <summary>A draw from tb_droplist (col 0 id, 1 rate, 2 list) or tb_droplist_event.</summary>
		public RewardDto DropListDraw(int iDropId, Random random)
		{
			IEnumerable<Row> rows = Sheet("tb_droplist_csv").Where(r => r.Id == iDropId);
			if (!rows.Any()) rows = Sheet("tb_droplist_event_csv").Where(r => r.Id == iDropId);
			return Draw(rows, 1, 2, random);
		}
	}
}
