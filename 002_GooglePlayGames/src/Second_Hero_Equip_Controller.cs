/*
 * Second-hero entry that stores a unit and an equip flag. On click it forwards both to
 * Total_Scroll_Manager.Set_Setting_Second_Hero, with false as the last argument.
 */
using UnityEngine;

public class Second_Hero_Equip_Controller : MonoBehaviour {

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
	    // Only a second static number of 3 (stage 1) requires the equip flag to be true before
	    // forwarding. For example, 5 gives stage 3 and forwards whatever the flag is.
	    int stage = Popup_UI_Controller.instance.GetSecondStaticNumber() - 2;
		if(stage == 1)
		{
			if(bSoldier_Equip == true)
				Total_Scroll_Manager.instance.Set_Setting_Second_Hero(m_UnitInfo, bSoldier_Equip,false);
		}
		else
		Total_Scroll_Manager.instance.Set_Setting_Second_Hero(m_UnitInfo, bSoldier_Equip,false);
	}
}
