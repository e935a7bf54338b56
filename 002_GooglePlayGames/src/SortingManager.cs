using UnityEngine;

/// <summary>
/// The orders the lists sort in (List.Sort comparisons). Heroes and ally heroes: higher level
/// (mastery) first, then by static id. Enchant items: by rank or by level, higher first.
/// </summary>
public class SortingManager : MonoBehaviour {
	#region Singleton:SortingManager
	private static SortingManager s_Instance=null;
	public static SortingManager instance{get{
			if(SortingManager.s_Instance==null){
				SortingManager.s_Instance=FindObjectOfType(typeof(SortingManager)) as SortingManager;
				if (SortingManager.s_Instance==null)
				{
					GameObject obj = new GameObject("SortingManager");
					SortingManager.s_Instance=obj.AddComponent(typeof(SortingManager)) as SortingManager;
				}
			}
			return SortingManager.s_Instance;
		}}
	void OnApplicationQuit(){
		SortingManager.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	public int HeroSort(ArmyManager.UnitDto a, ArmyManager.UnitDto b)
	{
		if (a.iUnitMastery != b.iUnitMastery)
			return b.iUnitMastery.CompareTo(a.iUnitMastery);
		if (a.iStaticUnitId != b.iStaticUnitId)
			return a.iStaticUnitId.CompareTo(b.iStaticUnitId);
		return a.iUnitId.CompareTo(b.iUnitId);
	}

	/// <summary>
	/// Friends by the hero they lend.
	/// </summary>
	public int FriendSort(FriendManager.FriendDto a, FriendManager.FriendDto b)
	{
		int iResult = HeroSort(a.unit, b.unit);
		return iResult != 0 ? iResult : a.iUserId.CompareTo(b.iUserId);
	}

	/// <summary>
	/// Adventurers by the hero they lend.
	/// </summary>
	public int AdvenFriendSort(ArmyManager.AdventurerDto a, ArmyManager.AdventurerDto b)
	{
		int iResult = HeroSort(a.unit, b.unit);
		return iResult != 0 ? iResult : a.iUserId.CompareTo(b.iUserId);
	}

	/// <summary>
	/// Rank, then level, then enchant level: the order of ItemEnchantManager's enchant key.
	/// </summary>
	public int IE_ItemSortRank(ItemManager.ItemDto a, ItemManager.ItemDto b)
	{
		int iKeyA = ItemEnchantManager.instance.GetItemEnchantKey(a);
		int iKeyB = ItemEnchantManager.instance.GetItemEnchantKey(b);
		if (iKeyA != iKeyB)
			return iKeyB.CompareTo(iKeyA);
		return a.iItemId.CompareTo(b.iItemId);
	}

	/// <summary>
	/// Level, then rank, then enchant level; the level is the middle part of the enchant key.
	/// </summary>
	public int IE_ItemSortLevel(ItemManager.ItemDto a, ItemManager.ItemDto b)
	{
		int iKeyA = ItemEnchantManager.instance.GetItemEnchantKey(a);
		int iKeyB = ItemEnchantManager.instance.GetItemEnchantKey(b);
		int iLevelA = (iKeyA % ItemEnchantManager.m_iRankKey) / ItemEnchantManager.m_iLevelKey;
		int iLevelB = (iKeyB % ItemEnchantManager.m_iRankKey) / ItemEnchantManager.m_iLevelKey;
		if (iLevelA != iLevelB)
			return iLevelB.CompareTo(iLevelA);
		if (iKeyA != iKeyB)
			return iKeyB.CompareTo(iKeyA);
		return a.iItemId.CompareTo(b.iItemId);
	}
}
