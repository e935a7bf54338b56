using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The main hero list of the story and arena team settings: the main hero first, then every hero
/// not already in the team.
/// </summary>
public class Setting_Hero_Scroll_Grid : Card_Scroll_Grid
{
	List<ArmyManager.UnitDto> m_HeroList = new List<ArmyManager.UnitDto>();
	Total_Scroll_Manager.EquipUnitSlot m_Hero_Equip_Info = new Total_Scroll_Manager.EquipUnitSlot();
	Total_Scroll_Manager.EquipUnitSlot m_Sub_Hero_Equip_Info = new Total_Scroll_Manager.EquipUnitSlot();

	/// <summary>
	/// Copies the main and sub hero slots; HeroSetting and the marks of the cards use this copy
	/// until the next call.
	/// </summary>
	public void EquipSetting()
	{
		m_Hero_Equip_Info = Total_Scroll_Manager.instance.GetHeroEquipInfo();
		m_Sub_Hero_Equip_Info = Total_Scroll_Manager.instance.GetSubHeroEquipInfo();
	}

	/// <summary>
	/// Second heroes and the sub hero are left out, so one unit cannot fill two places.
	/// </summary>
	public void HeroSetting()
	{
		m_HeroList.Clear();
		List<ArmyManager.UnitDto> HeroList = GetHeroList();
		List<Total_Scroll_Manager.EquipUnitSlot> SecondList = Total_Scroll_Manager.instance.GetArenaSecondHeroEquipList();

		foreach (ArmyManager.UnitDto UnitInfo in HeroList)
		{
			if (IsSlotUnit(m_Hero_Equip_Info, UnitInfo))
				m_HeroList.Add(UnitInfo);
		}
		foreach (ArmyManager.UnitDto UnitInfo in HeroList)
		{
			bool bUsed = IsSlotUnit(m_Hero_Equip_Info, UnitInfo) || IsSlotUnit(m_Sub_Hero_Equip_Info, UnitInfo);
			foreach (Total_Scroll_Manager.EquipUnitSlot Slot in SecondList)
			{
				if (IsSlotUnit(Slot, UnitInfo))
					bUsed = true;
			}
			if (!bUsed)
				m_HeroList.Add(UnitInfo);
		}
	}

	protected override int GetEntryCount()
	{
		return m_HeroList.Count;
	}

	/// <summary>
	/// The arena setting uses the card's arena script, the story setting its plain one.
	/// </summary>
	protected override void SetCardEntry(GameObject objCard, int iEntry)
	{
		Hero_Card HeroCard = objCard.GetComponent<Card_Resize>().GetCardFrame().GetComponent<Hero_Card>();
		bool bEquip = IsSlotUnit(m_Hero_Equip_Info, m_HeroList[iEntry]);

		if (HeroCard.m_Script_Setting_Arena_Hero.activeSelf)
			HeroCard.SetSettingArenaHeroInfo(m_HeroList[iEntry], bEquip);
		else
			HeroCard.SetSettingHeroInfo(m_HeroList[iEntry], bEquip);
	}
}
