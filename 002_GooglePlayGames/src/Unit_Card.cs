using UnityEngine;

/// <summary>
/// A troop card of the team setting's unit list (inside a Card_Resize frame). It is drawn like
/// the inventory's troop card; a click puts the troop into the team, or takes it out when it is
/// in already.
/// </summary>
public class Unit_Card : Setting_Unit_Card
{
	private ArmyManager.UnitDto m_UnitInfo = new ArmyManager.UnitDto();

	public new void SetSettingUnitInfo(ArmyManager.UnitDto UnitInfo, bool EquipFlag)
	{
		m_UnitInfo = UnitInfo;
		base.SetSettingUnitInfo(UnitInfo, EquipFlag);
		SetUnitEquipSetting(EquipFlag);
	}

	void OnClick()
	{
		// A card never given a unit does nothing.
		if (m_UnitInfo.iStaticUnitId == 0)
			return;

		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		Total_Scroll_Manager.instance.Set_Setting_Equip_Unit(m_UnitInfo, !GetEquipFlag());
	}
}
