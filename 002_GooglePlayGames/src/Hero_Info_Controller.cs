using UnityEngine;
using JsonFx.Json;
using String_Define;
/// <summary>
/// Hero card click handler that opens the hero info popup.
/// </summary>
public class Hero_Info_Controller : MonoBehaviour {

	private ArmyManager.UnitDto m_UnitInfo = new ArmyManager.UnitDto();
	private GameObject m_Card_Frame = null;
	
	void OnClick() {
		// The slot card (a unit of the add-slot mastery) asks to buy hero slots.
		if (m_UnitInfo.iUnitMastery == SettingManager.instance.m_iAddSlotNumber)
		{
			Popup_UI_Controller.instance.Set_Popup_Other(Popup_UI_Controller.Popup_Mode_Style.HERO_SLOT_PLUS, 0);
			return;
		}
        // A static id of 0 marks a card never filled by Setting_UnitInfo; clicks on it do nothing.
        if (m_UnitInfo.iStaticUnitId == 0)
        {
            // 초기 상태
            return;
        }
		// 사운드
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT,
			Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		// Game 상태 변화
        GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.PUSH_MODE);

        // 팝업 셋팅
		Popup_UI_Controller.instance.Set_Unit_Popup (m_Card_Frame, 
			Popup_UI_Controller.Popup_Mode_Style.HERO_INFO, m_UnitInfo, 0);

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
