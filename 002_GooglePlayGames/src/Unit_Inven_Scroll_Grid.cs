using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The troop list of the army inventory: every unit that is not a hero, the ones in the team
/// marked as equipped.
/// </summary>
public class Unit_Inven_Scroll_Grid : Card_Scroll_Grid
{
	List<ArmyManager.UnitDto> m_UnitList = new List<ArmyManager.UnitDto>();
	List<Total_Scroll_Manager.EquipUnitSlot> m_Unit_Equip_Info = new List<Total_Scroll_Manager.EquipUnitSlot>();

	/// <summary>
	/// Copies the troop slots; the marks of the cards follow this copy until the next call.
	/// </summary>
	public void EquipSetting()
	{
		m_Unit_Equip_Info = new List<Total_Scroll_Manager.EquipUnitSlot>(Total_Scroll_Manager.instance.GetUnitEquipList());
	}

	public void UnitSetting()
	{
		m_UnitList.Clear();
		foreach (ArmyManager.UnitDto UnitInfo in ArmyManager.instance.GetArmyUnitList())
		{
			if (TableManager.instance.GetUnitTableOnStaticId(UnitInfo.iStaticUnitId).bHero == 0)
				m_UnitList.Add(UnitInfo);
		}
		m_UnitList.Sort(SortingManager.instance.HeroSort);
	}

	protected override int GetEntryCount()
	{
		return m_UnitList.Count;
	}

	/// <summary>
	/// A card of a troop in the team cannot be equipped again, only taken off.
	/// </summary>
	protected override void SetCardEntry(GameObject objCard, int iEntry)
	{
		ArmyManager.UnitDto UnitInfo = m_UnitList[iEntry];
		bool bEquip = false;
		foreach (Total_Scroll_Manager.EquipUnitSlot Slot in m_Unit_Equip_Info)
		{
			if (IsSlotUnit(Slot, UnitInfo))
				bEquip = true;
		}

		objCard.GetComponent<Setting_Unit_Card>().SetSettingUnitInfo(UnitInfo, bEquip);
		objCard.GetComponent<Setting_Unit_Card>().SetUnitEquipSetting(bEquip);
		objCard.GetComponent<Soldier_Select_Controller>().Setting_UnitInfo(UnitInfo);
		objCard.GetComponent<Soldier_Select_Controller>().Setting_Equip_Flag(!bEquip);
	}
}
