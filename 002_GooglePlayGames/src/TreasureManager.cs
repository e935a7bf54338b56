using UnityEngine;

/// <summary>
/// Singleton for rewards: the reward record the server sends, the reward tags of the quest and
/// stage tables ("c500;e20"), and the reward boxes the result, quest and shop screens show.
/// </summary>
public class TreasureManager : MonoBehaviour
{
	/// <summary>
	/// A reward's iRewardType. The tables write it as one letter before the amount or id: c coin,
	/// g gem, m mana, e exp, p coupon, f friendship point, h trophy, i item, u unit.
	/// </summary>
	public enum REWARDTYPE
	{
		REWARD_COIN				= 1,
		REWARD_GEM				= 2,
		REWARD_MANA				= 3,
		REWARD_EXP				= 4,
		REWARD_COUPON			= 10,
		REWARD_FRIENDSHIP_POINT	= 11,
		REWARD_TROPHY_POINT		= 12,
		REWARD_ITEM				= 20,
		REWARD_UNIT				= 21,
	}

	/// <summary>
	/// iRewardType of a disassembly reward. The kinds it shares with REWARDTYPE have its values.
	/// </summary>
	public enum REWARD_TYPE
	{
		GOLD			= 1,
		DIAMOND			= 2,
		STAMINA			= 3,
		EXP				= 4,
		USERLV			= 5,
		SKILLPOINT		= 6,
		USE_ITEM_ARMOR	= 7,
		USE_ITEM_WEAPON	= 8,
		USE_ITEM_RING	= 9,
		COSTUME_ITEM	= 13,
		ITEM			= 20,
	}

	/// <summary>
	/// One reward; iRewardType says which field holds it.
	/// </summary>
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
		public ItemManager.ItemDto item = new ItemManager.ItemDto();
		public ArmyManager.UnitDto unit = new ArmyManager.UnitDto();
	}

	const int REWARD_BOX_GRADE_MAX = 6;

	// The kind groups of Box_Reward; only the reward's own group stays on.
	static readonly string[] m_szRewardGroup = { "0_FP", "0_WP", "0_coupon", "0_gem", "0_mana", "0_Trophy", "1_coin", "2_EXP", "3_item", "4_unit", "3_item_N", "4_unit_N" };

	#region Singleton:TreasureManager
	private static TreasureManager s_Instance=null;
	public static TreasureManager instance{get{
			if(TreasureManager.s_Instance==null){
				TreasureManager.s_Instance=FindObjectOfType(typeof(TreasureManager)) as TreasureManager;
				if (TreasureManager.s_Instance==null)
				{
					GameObject obj = new GameObject("TreasureManager");
					TreasureManager.s_Instance=obj.AddComponent(typeof(TreasureManager)) as TreasureManager;
				}
			}
			return TreasureManager.s_Instance;
		}}
	void OnApplicationQuit(){
		TreasureManager.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// The kind of a table reward tag from its first letter (either case); an unknown letter gives
	/// 0, which is no kind.
	/// </summary>
	public REWARDTYPE GetRewardType(string szReward)
	{
		switch (char.ToLower(szReward[0]))
		{
			case 'c':	return REWARDTYPE.REWARD_COIN;
			case 'g':	return REWARDTYPE.REWARD_GEM;
			case 'm':	return REWARDTYPE.REWARD_MANA;
			case 'e':	return REWARDTYPE.REWARD_EXP;
			case 'p':	return REWARDTYPE.REWARD_COUPON;
			case 'f':	return REWARDTYPE.REWARD_FRIENDSHIP_POINT;
			case 'h':	return REWARDTYPE.REWARD_TROPHY_POINT;
			case 'i':	return REWARDTYPE.REWARD_ITEM;
			case 'u':	return REWARDTYPE.REWARD_UNIT;
		}
		return 0;
	}

	public REWARDTYPE GetRewardType(string[] szRewardArray, int iIndex)
	{
		return GetRewardType(szRewardArray[iIndex]);
	}

	/// <summary>
	/// The closed box shown before a reward is opened, by the reward's grade: the item rank, the
	/// unit's frame colour, 1 for the rest (Prefab/UI/Other/Box_Reward_Close_1 to 6).
	/// </summary>
	public GameObject Get_Reward_Box_Img(RewardDto stReward)
	{
		int iGrade = 1;
		if (stReward.iRewardType == (int)REWARDTYPE.REWARD_ITEM)
		{
			if (stReward.item.iStaticItemId > SettingManager.instance.m_ItemCutNumber)
				iGrade = ItemManager.instance.FindDropItemCacheInfo(stReward.item.iStaticItemId).iItemRank;
			else
				iGrade = TableManager.instance.GetUseItemTableOnStaticId(stReward.item.iStaticItemId).iItemRank;
		}
		else if (stReward.iRewardType == (int)REWARDTYPE.REWARD_UNIT)
		{
			iGrade = TableManager.instance.GetUnitTableOnStaticId(stReward.unit.iStaticUnitId).iFrameColor;
		}
		iGrade = Mathf.Clamp(iGrade, 1, REWARD_BOX_GRADE_MAX);

		return Resources.Load("Prefab/UI/Other/Box_Reward_Close_" + iGrade.ToString()) as GameObject;
	}

	/// <summary>
	/// Adds the reward box (Prefab/UI/Other/Box_Reward) under the object and shows only the group
	/// of the reward's kind with its amount, item case or unit case. A Pos_z of 0 keeps the box's
	/// own z.
	/// </summary>
	public GameObject SetRewardBox(GameObject objParent, RewardDto stReward, int Pos_z = 0)
	{
		GameObject objBoxSource = Resources.Load("Prefab/UI/Other/Box_Reward") as GameObject;
		GameObject objBox = Instantiate(objBoxSource, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
		objBox.transform.parent = objParent.transform;
		if (Pos_z != 0)
			objBox.transform.localPosition = new Vector3(objBoxSource.transform.localPosition.x, objBoxSource.transform.localPosition.y, Pos_z);
		else
			objBox.transform.localPosition = objBoxSource.transform.localPosition;
		objBox.transform.localScale = objBoxSource.transform.localScale;

		string strGroup = string.Empty;
		string strLabel = string.Empty;
		int iAmount = 0;
		switch ((REWARDTYPE)stReward.iRewardType)
		{
			case REWARDTYPE.REWARD_COIN:				strGroup = "1_coin";	strLabel = "text(coin)";	iAmount = stReward.iCoin;				break;
			case REWARDTYPE.REWARD_EXP:					strGroup = "2_EXP";		strLabel = "text(EXP)";		iAmount = stReward.iExp;				break;
			case REWARDTYPE.REWARD_GEM:					strGroup = "0_gem";		strLabel = "text(gem)";		iAmount = stReward.iGem;				break;
			case REWARDTYPE.REWARD_MANA:				strGroup = "0_mana";	strLabel = "text(mana)";	iAmount = stReward.iMana;				break;
			case REWARDTYPE.REWARD_COUPON:				strGroup = "0_coupon";	strLabel = "text(coupon)";	iAmount = stReward.iCoupon;				break;
			case REWARDTYPE.REWARD_FRIENDSHIP_POINT:	strGroup = "0_FP";		strLabel = "text(FP)";		iAmount = stReward.iFriendshipPoint;	break;
			case REWARDTYPE.REWARD_TROPHY_POINT:		strGroup = "0_Trophy";	strLabel = "_Trophy";		iAmount = stReward.iTrophy;				break;
			case REWARDTYPE.REWARD_ITEM:				strGroup = "3_item";	break;
			case REWARDTYPE.REWARD_UNIT:				strGroup = "4_unit";	break;
		}

		foreach (Transform group in objBox.GetComponentsInChildren<Transform>(true))
		{
			if (System.Array.IndexOf(m_szRewardGroup, group.name) < 0)
				continue;

			group.gameObject.SetActive(group.name == strGroup);
			if (group.name != strGroup)
				continue;

			foreach (Transform child in group.GetComponentsInChildren<Transform>(true))
			{
				if (strLabel.Length > 0 && child.name == strLabel)
				{
					child.GetComponent<UILabel>().text = "+" + iAmount.ToString();
				}
				if (child.name == "icon")
				{
					if (stReward.iRewardType == (int)REWARDTYPE.REWARD_ITEM)
						ItemManager.instance.SetItemCaseImage(child.gameObject, stReward.item, 0, false, 0);
					else if (stReward.iRewardType == (int)REWARDTYPE.REWARD_UNIT)
						ArmyManager.instance.Set_Unit_Equip_Case_Setting(child.gameObject, stReward.unit, false, true, false);
				}
			}
		}
		return objBox;
	}
}
