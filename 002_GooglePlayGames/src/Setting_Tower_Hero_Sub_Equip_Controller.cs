/*
 * Tower sub-hero entry that stores a unit set through Setting_UnitInfo. Each click plays the
 * object sound and passes that unit to Total_Scroll_Manager.Set_Setting_Sub_Hero.
 */
using UnityEngine;

public class Setting_Tower_Hero_Sub_Equip_Controller : MonoBehaviour {

	private ArmyManager.UnitDto m_UnitInfo = new ArmyManager.UnitDto();
	
	public void Setting_UnitInfo(ArmyManager.UnitDto UnitInfo)
	{
		m_UnitInfo = UnitInfo;
	}
	public ArmyManager.UnitDto Get_UnitInfo()
	{
		return m_UnitInfo;
	}
	private bool bSoldier_Equip = false;
	public void Setting_Equip_Flag(bool flag)
	{
		bSoldier_Equip = flag;
	}
	void OnClick() {
		// 사운드
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT,
			Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		Total_Scroll_Manager.instance.Set_Setting_Sub_Hero(m_UnitInfo);

	}
}
