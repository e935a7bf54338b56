// Stand-in for the game server's account store: each account's state in memory, seeded from
// seed.json (the starter account every new login gets a copy of, the other users to meet, and the
// shop catalog), and the record types the replies carry, with the client's wire names.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public class UserDto
	{
		public string szNickname;
		public int iUserLevel;
		public int iUserExp;
		public int iUserCoin;
		public int iUserGem;
		public int iUserEnergy;
		public long iNextToAddTurnTime;
		public int iManaCrystalBuildingCount;
		public int iFarmBuildingCount;
		public int iBusinessBuildingCount;
		public int iPopulBuildingCount;
		public int iTotalUnitsNumber;
		public int iMaxUnitsNumber;
		public int iTrophy;
		public int iFriendshipPoint;
		public int iFriendSlotNumber;
		public int iCoupon;
		public int iBonusEnhanceSuccessRate;
		public bool isAbleToSetSkill;
		public int iUserStatus;
		public long iUserStatusEndTime;
		public int iUserExpansionCount;
		public long iBattleBoostEndTime;
		public long iExpUpEndTime;
		public int iBirthStoneNumber;
		public int iBirthStoneMonth;
	}

	public class ItemDto
	{
		public int iItemId;
		public int iStaticItemId;
		public int iItemNumber;
		public int iItemMastery;
		public bool bItemEquip;
		public bool bLock;
		public List<int> iEnchantStaticItemIdList = new List<int>();
		public List<int> iHiddenEnchantStaticItemIdList = new List<int>();
	}

	public class UnitDto
	{
		public long iUnitId;
		public int iStaticUnitId;
		public int iUnitNumber;
		public int iUnitMastery;
		public bool bLock;
		public int iUnitAddAtt;
		public int iUnitAddHp;
		public int iUnitAddSpd;
		public int iUnitAddSpell;
	}

	public class EquipUnitSlotDto
	{
		public long iUnitId;
		public int iStaticUnitId;
	}

	public class SkillDto
	{
		public int iStaticSkillId;
		public int iSkillPoint;
		public int iAddSkillEffect;
	}

	public class EquipSkillSlotDto
	{
		public int iStaticSkillId;
		public int iSkillEquipSlotIdx;
	}

	public class BuildingDto
	{
		public long iBuildingId;
		public int iStaticBuildingId;
		public int iPosX;
		public int iPosY;
		public int iProduceStaticId;
		public int iProduceNumber;
		public long iProduceStartTime;
		public long iProduceEndTime;
	}

	public class QuestDto
	{
		public int iStaticQuestId;
		public int iQuestCategory;
		public int iQuestStep;
		public int iCount;
		public bool bSpecial;
		public int iRewardCoin;
		public int iRewardStaticItemId;
	}

	public class QuestProductDto
	{
		public int iStaticQuestId;
		public bool bSpecial;
		public int iRewardCoin;
		public int iRewardStaticItemId;
	}

	public class ScenarioDto
	{
		public int iStaticStageId;
		public int iStageStatus;
	}

	public class RewardDto
	{
		public int iRewardType;
		public int iCoin;
		public int iGem;
		public int iMana;
		public int iExp;
		public int iCoupon;
		public int iFriendshipPoint;
		public int iTrophy;
		public int iBirthstoneNumber;
		public int iBirthstoneMonth;
		public ItemDto item = new ItemDto();
		public UnitDto unit = new UnitDto();
	}

	public class MailDto
	{
		public long iMailId;
		public int iMailType;
		public long iFromUserId;
		public long iFromUserHubUid;
		public int iFromUserInflowType;
		public string szFromUserCountry = string.Empty;
		public string szNickname = string.Empty;
		public long iReceiveTime;
		public string szParam = string.Empty;
		public RewardDto reward = new RewardDto();
	}

	public class TowerStageDto
	{
		public int iStaticTowerId;
		public int iStaticStageTowerId;
		public int iStar;
		public int iScore;
		public int iStatus;
		public int iRound;
	}

	public class UserArenaRanking
	{
		public int iArenaId;
		public int iRank;
		public int iTotalRanker;
		public int iWinCount;
		public int iRankPoint;
	}

	public class BattleSocialPointDto
	{
		public int iFriendBattleCount;
		public int iFriendBattleWinCount;
		public int iFriendBattleLoseCount;
		public int iUsedCount;
		public int iFriendshipPoint;
		public int iTrophy;
	}

	public class InviteFriendDto
	{
		public string iInviteType;
		public string szInviteFriendUid;
		public long iInviteOffExpireDate;
	}

	public class CashProductDto
	{
		public int iStaticCashProductId;
		public int iStaticItemId;
		public int iGoodsTap;
		public int iEventType;
		public string szPid = string.Empty;
		public float fPrice;
		public int iRealBuyGem;
		public int iRealGiveGem;
		public int iRealGiveCoin;
		public int iRealGiveMana;
		public int iRealGiveCoupon;
		public int iRealGiveBoost;
		public int iRealGiveFriendSlot;
		public bool bInstant;
		public int iInstant;
	}

	public class TrophyProductDto
	{
		public int iStaticTrophyProductId;
		public int iStaticItemId;
		public int iTrophyPrice;
		public int iCategory;
	}

	public class RankRewardDto
	{
		public int iArenaId;
		public int iRankFrom;
		public int iRankTo;
		public string szReward = string.Empty;
	}

	/// <summary>A material of strengthen, evolve and the enchant center (UnitUpgradeManager.MaterialDto).</summary>
	public class MaterialDto
	{
		public long iMaterialObjId;
		public int iMaterialObjNumber;
		public int iMaterialType;
	}

	/// <summary>A lock change of set_lock_item_unit (ItemLockPacket.LockInfoDto).</summary>
	public class LockInfoDto
	{
		public int iObjType;
		public long iObjectId;
		public bool bLock;
	}

	/// <summary>One mail action of mail_function (MailManager.MailFunction).</summary>
	public class MailFunctionDto
	{
		public int iMailFunctionType;
		public long iMailId;
	}

	/// <summary>An invite count and what reaching it pays (seed inviteRewards).</summary>
	public class InviteRewardStep
	{
		public int iInviteCount;
		public string szReward = string.Empty;
	}

	/// <summary>The battle an account has started and not yet reported: what its result pays.</summary>
	public class PendingBattle
	{
		public int iBattleType;
		public int iStageId;
		public int iManaCost;
		public long lEnemyUserId;
		public int iArenaId;
		public List<List<RewardDto>> rewardListForEachWave = new List<List<RewardDto>>();
		public List<long> allies = new List<long>();
		public bool bReported;
		public bool bWon;
		public List<RewardDto> trickReward_list = new List<RewardDto>();
		public List<int> takenChoices = new List<int>();
	}

	/// <summary>
	/// One account: the state the replies are made from. Fields not sent to the client (login ids,
	/// hero exp, flags) live here beside the records.
	/// </summary>
	public class Account
	{
		public long iAccountId;
		public string szLoginKey = string.Empty;
		public string szUDID;
		public long lHubUid;
		public long lGuestUid;
		public int iInflowType;
		public string szCountry = "US";
		public long iLastLoginTime;

		public UserDto user = new UserDto();
		public int iItemSlotNumber;
		public List<ItemDto> items = new List<ItemDto>();
		public int iUnitSlotNumber;
		public List<UnitDto> units = new List<UnitDto>();
		public List<EquipUnitSlotDto> equipUnitSlots = new List<EquipUnitSlotDto>();
		/// <summary>Exp each hero has gathered in the upgrade center, by unit id.</summary>
		public Dictionary<long, int> heroExp = new Dictionary<long, int>();
		public int iMaterialSlotNumber;
		public List<SkillDto> skills = new List<SkillDto>();
		public List<EquipSkillSlotDto> equipSkillSlots = new List<EquipSkillSlotDto>();
		public List<BuildingDto> buildings = new List<BuildingDto>();
		public List<QuestDto> quests = new List<QuestDto>();
		public List<QuestProductDto> questProducts = new List<QuestProductDto>();
		public ScenarioDto scenario = new ScenarioDto();
		public List<int> rewardedStages = new List<int>();
		public List<MailDto> mails = new List<MailDto>();
		public List<long> friends = new List<long>();
		/// <summary>Friend id to the time this account may send that friend a present again.</summary>
		public Dictionary<long, long> giftOffExpire = new Dictionary<long, long>();
		public bool bAcceptPresent = true;
		public bool bGiftPush = true, bBattlePush = true, bFriendPush = true, bEtcPush = true;
		public bool bReviewRewarded;
		public List<TowerStageDto> towerStages = new List<TowerStageDto>();
		public List<UserArenaRanking> rankings = new List<UserArenaRanking>();
		public int iStraightVictoriesInArena;
		public int iWinCountInArena;
		public int iLoseCountInArena;
		public int iHighestWinningPointInArena;
		public int iFreeBattleCoupon;
		/// <summary>The arena whose opponents were searched last, where a PvP battle is fought.</summary>
		public int iSearchArenaId;
		/// <summary>Last week's arena and rank whose reward waits, 0 when none.</summary>
		public int iRankRewardArenaId;
		public int iRankRewardRank;
		public BattleSocialPointDto socialPoint = new BattleSocialPointDto();
		/// <summary>Every hero and troop kind the account has owned, for the collections.</summary>
		public List<int> ownedUnitIds = new List<int>();
		public List<int> collectionRewards = new List<int>();
		public bool bNewCollectionUnit;
		public List<InviteFriendDto> invites = new List<InviteFriendDto>();
		public string szFacebookId = string.Empty;
		public Dictionary<int, int> tutorialStatus = new Dictionary<int, int>();
		public List<int> openCashOrders = new List<int>();
		public List<string> usedReceipts = new List<string>();
		public PendingBattle battle;
		public long lNextObjectId = 1;

		public long NewId() { return lNextObjectId++; }

		public int MaxEnergy(Tables tables)
		{
			Tables.Row level = tables.Level(user.iUserLevel);
			return level == null ? user.iUserEnergy : level.Int(3);
		}

		/// <summary>
		/// Energy comes back one point every RECOVERY_SECONDS (SettingManager.m_iRecoveryEnergyTime)
		/// up to the level's iMaxEnergy; iNextToAddTurnTime is the time of the next point, 0 when full.
		/// </summary>
		public const int RECOVERY_SECONDS = 300;

		public void Regen(Tables tables, long lNow)
		{
			int iMax = MaxEnergy(tables);
			if (user.iUserEnergy >= iMax) { user.iNextToAddTurnTime = 0; return; }
			if (user.iNextToAddTurnTime == 0) user.iNextToAddTurnTime = lNow + RECOVERY_SECONDS;
			while (user.iUserEnergy < iMax && lNow >= user.iNextToAddTurnTime)
			{
				user.iUserEnergy++;
				user.iNextToAddTurnTime += RECOVERY_SECONDS;
			}
			if (user.iUserEnergy >= iMax) user.iNextToAddTurnTime = 0;
		}

		public void SpendEnergy(int iAmount, long lNow)
		{
			user.iUserEnergy -= iAmount;
			if (user.iNextToAddTurnTime == 0) user.iNextToAddTurnTime = lNow + RECOVERY_SECONDS;
		}

		/// <summary>
		/// The user record with its counts made from the town and the army: buildings by tb_building
		/// type (2 house, 3 business, 4 farm, 7 mana crystal), troops owned, and the room for troops
		/// (the level's iPopupMax plus each building's iPH_Popul).
		/// </summary>
		public UserDto UserView(Tables tables, long lNow)
		{
			Regen(tables, lNow);
			user.iPopulBuildingCount = CountBuildings(tables, 2);
			user.iBusinessBuildingCount = CountBuildings(tables, 3);
			user.iFarmBuildingCount = CountBuildings(tables, 4);
			user.iManaCrystalBuildingCount = CountBuildings(tables, 7);
			user.iTotalUnitsNumber = units.Where(u => !tables.IsHero(u.iStaticUnitId)).Sum(u => u.iUnitNumber);
			Tables.Row level = tables.Level(user.iUserLevel);
			user.iMaxUnitsNumber = (level == null ? 0 : level.Int(8)) + buildings.Sum(b => { Tables.Row row = tables.Building(b.iStaticBuildingId); return row == null ? 0 : row.Int(26); });
			return user;
		}

		int CountBuildings(Tables tables, int iBuildingType)
		{
			return buildings.Count(b => { Tables.Row row = tables.Building(b.iStaticBuildingId); return row != null && row.Int(6) == iBuildingType; });
		}

		public ItemDto FindItem(long lItemId) { return items.FirstOrDefault(i => i.iItemId == lItemId); }
		public UnitDto FindUnit(long lUnitId) { return units.FirstOrDefault(u => u.iUnitId == lUnitId); }
		public BuildingDto FindBuilding(long lBuildingId) { return buildings.FirstOrDefault(b => b.iBuildingId == lBuildingId); }

		/// <summary>Adds an item: a use item joins a stack of its kind below tb_useitem iStack, gear is one new piece.</summary>
		public ItemDto AddItem(Tables tables, int iStaticItemId, int iNumber)
		{
			if (!tables.IsEquipment(iStaticItemId))
			{
				Tables.Row row = tables.UseItem(iStaticItemId);
				int iStack = row == null ? 1 : Math.Max(1, row.Int(9));
				ItemDto stack = items.FirstOrDefault(i => i.iStaticItemId == iStaticItemId && i.iItemNumber + iNumber <= iStack);
				if (stack != null) { stack.iItemNumber += iNumber; return stack; }
			}
			ItemDto item = new ItemDto { iItemId = (int)NewId(), iStaticItemId = iStaticItemId, iItemNumber = iNumber, iItemMastery = 0 };
			items.Add(item);
			return item;
		}

		/// <summary>Adds a unit: a hero is one new card at level 1, troops join the stack of their kind.</summary>
		public UnitDto AddUnit(Tables tables, int iStaticUnitId, int iNumber)
		{
			if (!ownedUnitIds.Contains(iStaticUnitId))
			{
				ownedUnitIds.Add(iStaticUnitId);
				bNewCollectionUnit = true;
			}
			if (!tables.IsHero(iStaticUnitId))
			{
				UnitDto stack = units.FirstOrDefault(u => u.iStaticUnitId == iStaticUnitId);
				if (stack != null) { stack.iUnitNumber += iNumber; return stack; }
			}
			UnitDto unit = new UnitDto { iUnitId = NewId(), iStaticUnitId = iStaticUnitId, iUnitNumber = tables.IsHero(iStaticUnitId) ? 1 : iNumber, iUnitMastery = 1 };
			units.Add(unit);
			return unit;
		}

		public void RemoveUnit(UnitDto unit)
		{
			units.Remove(unit);
			heroExp.Remove(unit.iUnitId);
			equipUnitSlots.RemoveAll(s => s.iUnitId == unit.iUnitId);
		}

		/// <summary>Gives a reward: its currency into the user record, its item or unit into the inventories.</summary>
		public void Give(Tables tables, RewardDto reward)
		{
			user.iUserCoin += reward.iCoin;
			user.iUserGem += reward.iGem;
			user.iUserEnergy += reward.iMana;
			user.iUserExp += reward.iExp;
			user.iCoupon += reward.iCoupon;
			user.iFriendshipPoint += reward.iFriendshipPoint;
			user.iTrophy += reward.iTrophy;
			if (reward.iBirthstoneNumber > 0)
			{
				user.iBirthStoneNumber += reward.iBirthstoneNumber;
				user.iBirthStoneMonth = reward.iBirthstoneMonth;
			}
			if (reward.iRewardType == Tables.REWARD_ITEM && reward.item.iStaticItemId > 0)
			{
				ItemDto item = AddItem(tables, reward.item.iStaticItemId, Math.Max(1, reward.item.iItemNumber));
				reward.item.iItemId = item.iItemId;
			}
			if (reward.iRewardType == Tables.REWARD_UNIT && reward.unit.iStaticUnitId > 0)
			{
				UnitDto unit = AddUnit(tables, reward.unit.iStaticUnitId, Math.Max(1, reward.unit.iUnitNumber));
				reward.unit.iUnitId = unit.iUnitId;
				reward.unit.iUnitMastery = unit.iUnitMastery;
			}
		}

		public void Give(Tables tables, IEnumerable<RewardDto> rewards)
		{
			foreach (RewardDto reward in rewards) Give(tables, reward);
		}

		public int UnreadMailCount() { return mails.Count; }
	}

	/// <summary>
	/// Every account, the seed they start from, and the catalog of the shops. Handlers run one at a
	/// time under the lock the server holds on this object.
	/// </summary>
	public class GameState
	{
		public readonly Tables tables;
		readonly JObject m_Seed;
		readonly Dictionary<long, Account> m_dicAccount = new Dictionary<long, Account>();
		long m_lNextAccountId = 10001;
		readonly Random m_Random = new Random();

		public readonly List<CashProductDto> cashProducts;
		public readonly List<TrophyProductDto> trophyProducts;
		public readonly List<string> notices;
		public readonly List<RankRewardDto> rankRewards;
		public readonly List<InviteRewardStep> inviteRewards;
		public readonly string szFTPURL;

		public GameState(Tables tables, string seedJson)
		{
			this.tables = tables;
			m_Seed = JObject.Parse(seedJson);
			foreach (JToken user in m_Seed["users"] ?? new JArray())
			{
				Account other = user.ToObject<Account>();
				m_dicAccount.Add(other.iAccountId, other);
			}
			cashProducts = (m_Seed["cashProducts"] ?? new JArray()).ToObject<List<CashProductDto>>();
			trophyProducts = (m_Seed["trophyProducts"] ?? new JArray()).ToObject<List<TrophyProductDto>>();
			notices = (m_Seed["notices"] ?? new JArray()).ToObject<List<string>>();
			rankRewards = (m_Seed["rankRewards"] ?? new JArray()).ToObject<List<RankRewardDto>>();
			inviteRewards = (m_Seed["inviteRewards"] ?? new JArray()).ToObject<List<InviteRewardStep>>();
			szFTPURL = (string)m_Seed["szFTPURL"] ?? string.Empty;
		}

		/// <summary>Server time: Unix seconds, the clock of iServerTime and every time field.</summary>
		public static long Now() { return Clock(); }

		/// <summary>The wall clock; a host that runs the game on a clock of its own (the tests) keeps
		/// the server on that clock too.</summary>
		public static Func<long> Clock = () => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

		public Random Random { get { return m_Random; } }

		public Account FindAccount(long lAccountId)
		{
			Account acc;
			return m_dicAccount.TryGetValue(lAccountId, out acc) ? acc : null;
		}

		public IEnumerable<Account> Accounts { get { return m_dicAccount.Values; } }

		/// <summary>The account the predicate finds, else a new copy of the seed's starter.</summary>
		public Account FindOrCreate(Func<Account, bool> match, Action<Account> init)
		{
			Account acc = m_dicAccount.Values.FirstOrDefault(match);
			if (acc != null) return acc;
			acc = m_Seed["starter"].ToObject<Account>();
			acc.iAccountId = m_lNextAccountId++;
			init(acc);
			if (string.IsNullOrEmpty(acc.user.szNickname) || acc.user.szNickname == "Starter")
				acc.user.szNickname = "Player" + acc.iAccountId;
			m_dicAccount.Add(acc.iAccountId, acc);
			// The starter's friends know the new account too.
			foreach (long lFriend in acc.friends)
			{
				Account friend = FindAccount(lFriend);
				if (friend != null && !friend.friends.Contains(acc.iAccountId)) friend.friends.Add(acc.iAccountId);
			}
			return acc;
		}

		/// <summary>Puts the account back to the seed's starter, keeping its id, login and nickname.</summary>
		public void Reset(Account acc)
		{
			Account fresh = m_Seed["starter"].ToObject<Account>();
			fresh.iAccountId = acc.iAccountId;
			fresh.szLoginKey = acc.szLoginKey;
			fresh.szUDID = acc.szUDID;
			fresh.lHubUid = acc.lHubUid;
			fresh.lGuestUid = acc.lGuestUid;
			fresh.iInflowType = acc.iInflowType;
			fresh.user.szNickname = acc.user.szNickname;
			foreach (Account other in m_dicAccount.Values) other.friends.Remove(acc.iAccountId);
			JsonConvert.PopulateObject(JsonConvert.SerializeObject(fresh), acc, new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
			foreach (long lFriend in acc.friends)
			{
				Account friend = FindAccount(lFriend);
				if (friend != null && !friend.friends.Contains(acc.iAccountId)) friend.friends.Add(acc.iAccountId);
			}
		}

		/// <summary>A new random login key (hex, safe in the query string unescaped).</summary>
		public string NewLoginKey()
		{
			byte[] bytes = new byte[16];
			m_Random.NextBytes(bytes);
			return Convert.ToHexString(bytes).ToLowerInvariant();
		}
	}
}
