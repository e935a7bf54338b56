using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The ally list of the story team setting: friends and adventurers, the one held as the sub hero
/// marked as chosen.
/// </summary>
public class Setting_Friend_Scroll_Grid : Card_Scroll_Grid
{
	protected List<FriendManager.TotalFriendHeroInfo> m_FriendList = new List<FriendManager.TotalFriendHeroInfo>();
	Total_Scroll_Manager.EquipUnitSlot m_Sub_Hero_Equip_Info = new Total_Scroll_Manager.EquipUnitSlot();

	/// <summary>
	/// Copies the sub hero slot; the chosen marks of the cards follow this copy until the next call.
	/// </summary>
	public void EquipSetting()
	{
		m_Sub_Hero_Equip_Info = Total_Scroll_Manager.instance.GetSubHeroEquipInfo();
	}

	public void FriendSetting()
	{
		m_FriendList = FriendManager.instance.GetTotalFriendHeroList();
	}

	protected override int GetEntryCount()
	{
		return m_FriendList.Count;
	}

	protected override void SetCardEntry(GameObject objCard, int iEntry)
	{
		objCard.GetComponent<Card_Resize>().GetCardFrame().GetComponent<Hero_Card>().SetSettingFriendInfo(m_FriendList[iEntry], FriendEquipCheck(m_FriendList[iEntry]));
	}

	/// <summary>
	/// Chosen when the sub hero holds the same hero of the same owner.
	/// </summary>
	protected bool FriendEquipCheck(FriendManager.TotalFriendHeroInfo FriendInfo)
	{
		if (FriendInfo.m_Unit_Type == ArmyManager.UNIT_ALLY_TYPE.FRIEND)
		{
			return m_Sub_Hero_Equip_Info.UnitInfo.iStaticUnitId == FriendInfo.m_FriendList.unit.iStaticUnitId &&
				m_Sub_Hero_Equip_Info.lAllies_User_Id == FriendInfo.m_FriendList.iUserId;
		}

		return m_Sub_Hero_Equip_Info.UnitInfo.iStaticUnitId == FriendInfo.m_AdventurerList.unit.iStaticUnitId &&
			m_Sub_Hero_Equip_Info.lAllies_User_Id == FriendInfo.m_AdventurerList.iUserId;
	}
}
