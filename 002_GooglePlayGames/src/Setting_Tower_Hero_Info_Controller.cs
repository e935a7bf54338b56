/*
 * Tower hero setting card that opens a SETTING_TOWER_HERO_INFO unit popup on click. The unit and
 * frame come from Setting_UnitInfo and Set_Card_Frame, and a static id of 0 ends the click early.
 */
using UnityEngine;

public class Setting_Tower_Hero_Info_Controller : MonoBehaviour {

	private ArmyManager.UnitDto m_UnitInfo = new ArmyManager.UnitDto();
	/// <summary>
	/// Given to the popup, then scaled to 0.0001 on x and y; it needs to be set before a valid
	/// click.
	/// </summary>
	private GameObject m_Card_Frame = null;
	
	void OnClick() {
        if (m_UnitInfo.iStaticUnitId == 0)
        {
            // 초기 상태
            return;
        }

		// 사운드
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT,
			Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

        // 팝업 셋팅
		Popup_UI_Controller.instance.Set_Unit_Popup (m_Card_Frame, 
			Popup_UI_Controller.Popup_Mode_Style.SETTING_TOWER_HERO_INFO, m_UnitInfo, 0);

		// 사이즈 초기화
		m_Card_Frame.transform.localScale = new Vector3(0.0001f, 0.0001f, 1.0f);
	}
	
	public void Setting_UnitInfo(ArmyManager.UnitDto UnitInfo)
	{
		m_UnitInfo = UnitInfo;
	}
	public void Set_Card_Frame(GameObject obj)
	{
		m_Card_Frame = obj;
	}
}
