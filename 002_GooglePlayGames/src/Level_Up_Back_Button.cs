/*
 * Closes the level-up frame, restores the main bars and resets game state to NORMAL, then offers
 * at most one follow-up popup.
 */
using UnityEngine;

public class Level_Up_Back_Button : MonoBehaviour {
	
	public GameObject m_LevelUp_Back_Frame;
	
	public void OnClick ()
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		
		Game_Ui_Controller.instance.LMainBar_View ();
		Game_Ui_Controller.instance.MainBar_Up_Button ();

		m_LevelUp_Back_Frame.gameObject.SetActiveRecursively( false );

		AndroidBackBtnManager.instance.SetBtnIdxInit();
		GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.NORMAL );
		ShortCut_Controller.instance.InitShorCutType();

		// When the hub login call accepts this level, the bars are rearranged for the hub login
		// popup and the event and review popups are skipped.
		if( ModuleManager.instance.CallDRATADEXGuestHubLoginPopup(UserManager.instance.UserInfoValue.iUserLevel) == true  )
		{
			Game_Ui_Controller.instance.TopBar_Up_Button();
			Game_Ui_Controller.instance.LMainBar_Hide();
			
			Game_Ui_Controller.instance.SetPostBarView( false );
			Game_Ui_Controller.instance.SetBarView( false );
			
			Game_Ui_Controller.instance.MainBar_Down_Button ();
			
			Popup_UI_Controller.instance.Set_Notice_Info( Popup_UI_Controller.Popup_Mode_Style.HUB_LOGIN_POPUP, 0 );		// Hub 계정 로그인 팝업
			return;
		}

		// The review popup opens only if the event popup call returns false for the user's level.
		if( false == ModuleManager.instance.CallDRATADEXEventPopUpCall(UserManager.instance.UserInfoValue.iUserLevel) )
		{
			ModuleManager.instance.CallDRATADEXReviewPopup();
		}
	}

	
	
	
	
}
