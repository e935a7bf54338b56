/*
 * Second-hero setting card that chooses its popup style from the current game state: the hero
 * arena unit setting gets SETTING_ARENA_HERO_INFO and the second hero arena setting gets
 * SETTING_ARENA_SECOND_HERO_INFO. A static id of 0 is ignored.
 */
using UnityEngine;

public class Setting_Second_Hero_Info_Controller : MonoBehaviour {

	private ArmyManager.UnitDto m_UnitInfo = new ArmyManager.UnitDto();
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
		if(GameStateManager.instance.GetGameState () == GameStateManager.GAME_STATE.VIEW_HERO_ARENA_UNIT_SETTTING)
		{
			Popup_UI_Controller.instance.Set_Unit_Popup (m_Card_Frame, 
				Popup_UI_Controller.Popup_Mode_Style.SETTING_ARENA_HERO_INFO, m_UnitInfo, 0);
		}
		// The two state checks are independent. In any other state no popup is opened, yet the
		// frame is still shrunk below.
		if(GameStateManager.instance.GetGameState () == GameStateManager.GAME_STATE.VIEW_SECOND_HERO_ARENA_SETTING)
		{
			Popup_UI_Controller.instance.Set_Unit_Popup (m_Card_Frame,
			Popup_UI_Controller.Popup_Mode_Style.SETTING_ARENA_SECOND_HERO_INFO, m_UnitInfo, 0);
		}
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
