using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The second hero list of the arena and hero battle settings: every hero but the main hero, the
/// ones already chosen as second heroes marked.
/// </summary>
public class Setting_Second_Hero_Arena_Scroll_Grid : Card_Scroll_Grid
{
	List<ArmyManager.UnitDto> m_HeroList = new List<ArmyManager.UnitDto>();
	Total_Scroll_Manager.EquipUnitSlot m_Hero_Equip_Info = new Total_Scroll_Manager.EquipUnitSlot();
	List<Total_Scroll_Manager.EquipUnitSlot> m_Second_Hero_Equip_List = new List<Total_Scroll_Manager.EquipUnitSlot>();

	/// <summary>
	/// Copies the main hero slot and the second hero slots; HeroSetting and the marks of the cards
	/// use this copy until the next call.
	/// </summary>
	public void EquipSetting()
	{
		m_Hero_Equip_Info = Total_Scroll_Manager.instance.GetHeroEquipInfo();
		m_Second_Hero_Equip_List = new List<Total_Scroll_Manager.EquipUnitSlot>(Total_Scroll_Manager.instance.GetArenaSecondHeroEquipList());
	}

	public void HeroSetting()
	{
		m_HeroList.Clear();
		foreach (ArmyManager.UnitDto UnitInfo in GetHeroList())
		{
			if (!IsSlotUnit(m_Hero_Equip_Info, UnitInfo))
				m_HeroList.Add(UnitInfo);
		}
	}

	protected override int GetEntryCount()
	{
		return m_HeroList.Count;
	}

	protected override void SetCardEntry(GameObject objCard, int iEntry)
	{
		bool bEquip = false;
		foreach (Total_Scroll_Manager.EquipUnitSlot Slot in m_Second_Hero_Equip_List)
		{
			if (IsSlotUnit(Slot, m_HeroList[iEntry]))
				bEquip = true;
		}
		objCard.GetComponent<Card_Resize>().GetCardFrame().GetComponent<Hero_Card>().SetSettingArenaSecondHeroInfo(m_HeroList[iEntry], bEquip);
	}
}
