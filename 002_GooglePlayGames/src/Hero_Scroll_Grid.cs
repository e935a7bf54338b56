using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The hero list of the army inventory: every hero, the main hero marked, and last the slot
/// expansion card.
/// </summary>
public class Hero_Scroll_Grid : Card_Scroll_Grid
{
	List<ArmyManager.UnitDto> m_HeroList = new List<ArmyManager.UnitDto>();
	Total_Scroll_Manager.EquipUnitSlot m_Hero_Equip_Info = new Total_Scroll_Manager.EquipUnitSlot();

	/// <summary>
	/// Copies the main hero slot; the marks of the cards follow this copy until the next call.
	/// </summary>
	public void EquipSetting()
	{
		m_Hero_Equip_Info = Total_Scroll_Manager.instance.GetHeroEquipInfo();
	}

	public void HeroSetting()
	{
		m_HeroList = GetHeroList();

		// Hero_Card shows a unit of this mastery as the slot expansion card.
		ArmyManager.UnitDto AddSlot = new ArmyManager.UnitDto();
		AddSlot.iUnitMastery = SettingManager.instance.m_iAddSlotNumber;
		m_HeroList.Add(AddSlot);
	}

	protected override int GetEntryCount()
	{
		return m_HeroList.Count;
	}

	protected override void SetCardEntry(GameObject objCard, int iEntry)
	{
		objCard.GetComponent<Card_Resize>().GetCardFrame().GetComponent<Hero_Card>().SetInvenHeroInfo(m_HeroList[iEntry], IsSlotUnit(m_Hero_Equip_Info, m_HeroList[iEntry]));
	}
}
