/*
 * Hero entry that stores a unit record. A click plays the object sound and passes the unit to
 * Total_Scroll_Manager.Set_Setting_Hero.
 */
using UnityEngine;
using String_Define;

public class Hero_Inven_Equip_Controller : MonoBehaviour {

	private ArmyManager.UnitDto m_UnitInfo = new ArmyManager.UnitDto();
	
	public void Setting_UnitInfo(ArmyManager.UnitDto UnitInfo)
	{
		m_UnitInfo = UnitInfo;
	}
	public ArmyManager.UnitDto Get_UnitInfo()
	{
		return m_UnitInfo;
	}
	/// <summary>
	/// Stays false until Setting_Equip_Flag(true) is called; while it is true, a click gives only
	/// the sound.
	/// </summary>
	private bool bSoldier_Equip = false;
	public void Setting_Equip_Flag(bool flag)
	{
		bSoldier_Equip = flag;
	}
	void OnClick() {
		// 사운드
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT,
			Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		if(bSoldier_Equip == false)
		Total_Scroll_Manager.instance.Set_Setting_Hero(m_UnitInfo);
	}
}
