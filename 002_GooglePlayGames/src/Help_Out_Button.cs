using UnityEngine;

/// <summary>
/// Closes a help panel and reactivates the list panel that was hidden for the current screen.
/// </summary>
public class Help_Out_Button : MonoBehaviour {

	/// <summary>
	/// Back-key index is reset first so the Android back key no longer targets the closed help
	/// panel.
	/// </summary>
	public void OnClick() {
        // Back 키인덱스 초기화
        AndroidBackBtnManager.instance.SetBtnIdxInit();

		// 사운드
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL,
			Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		// 도움말 카드 파괴
		Total_Scroll_Manager.instance.Destroy_Temp_Card ();


        // Each check reads the state afresh; only the panel matching the current state is shown
        // again.
        if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_ITEM_INVENTORY)
        {
            //아이템 인벤토리 스크롤 활성화
            Ui_Link.instance.m_Item_Scroll_Panel.gameObject.SetActive(true);
        }

        if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BATTLE_LOBBY)
        {
            //필드전 스크롤 활성화
            Ui_Link.instance.m_Arena_Scroll_Panel.gameObject.SetActive(true);
            // The battle lobby keeps the tower scroll hidden next to the arena panel.
            Total_Scroll_Manager.instance.ShowTowerScroll(false);
        }

        if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BATTLE_LOBBY_TOWER)
        {
            //태서타워 스크롤 활성화
            Ui_Link.instance.m_Tower_Scroll_Panel.gameObject.SetActive(true);
        }

        if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY)
        {
            // The army inventory restores the hero or unit list by the selected tab; any other tab
            // leaves both hidden.
            if (Game_Ui_Controller.instance.Get_Unit_Hero_Tab() == Game_Ui_Controller.UNIT_TAB.HERO_6_TAB)
            {
                //영웅 스크롤 활성화
                Ui_Link.instance.m_Hero_Scroll_Panel.gameObject.SetActive(true);
            }

            if (Game_Ui_Controller.instance.Get_Unit_Hero_Tab() == Game_Ui_Controller.UNIT_TAB.UNIT_7_TAB)
            {
                //병사 스크롤 활성화
                Ui_Link.instance.m_Unit_Scroll_Panel.gameObject.SetActive(true);
            }
        }

	}

}
