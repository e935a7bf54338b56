using UnityEngine;

/// <summary>
/// Cancel of the two-button popups. The popup closes and what it was shown over comes back: the
/// bundle offer under its purchase question, the town bars hidden for a popup or for the hub
/// login question (and its guest-data question), the screen a card popup was opened from.
/// </summary>
public class PopupCancel : MonoBehaviour
{
	/// <summary>
	/// Starts true. While false, a click only plays the warning sound.
	/// </summary>
	private bool m_bPush = true;

	public void OnClick()
	{
		if (!m_bPush)
		{
			Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_WARNING, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
			return;
		}

		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		Popup_UI_Controller.instance.SetPopupBackStyle(Popup_UI_Controller.POPUPBACKSTYLE.NONE);
		AndroidBackBtnManager.instance.SetBtnIdxInit();

		Popup_UI_Controller.Popup_Mode_Style eMode = Popup_UI_Controller.instance.GetModeStyle();
		if (eMode == Popup_UI_Controller.Popup_Mode_Style.EVENT_COMPLEXBOX_PURCHASE)
		{
			// The purchase question is the last popup card (its back frame holds it); the offer
			// under it stays open.
			Ui_Link.instance.Desytory_Popup_Card_Last();
			Popup_UI_Controller.instance.SetModeStyle(Popup_UI_Controller.Popup_Mode_Style.EVENT_COMPLEXBOX);
			return;
		}

		Ui_Link.instance.Destroy_Popup_Card();
		Popup_UI_Controller.instance.SetModeStyle(Popup_UI_Controller.Popup_Mode_Style.POPUP_NORMAL);

		if (eMode == Popup_UI_Controller.Popup_Mode_Style.GUESTLOGIN_SELECT_NOW_DATA)
		{
			// The hub sign-in waits on this choice: cancelling it cancels the change and the guest stays.
			DRATADEXHub2Manager.instance.CancelChangeRealHubAccountSchedule();
			DRATADEXHub2Manager.instance.SetOpenExistCandidateUI(false);
		}
		bool bHubLogin = eMode == Popup_UI_Controller.Popup_Mode_Style.HUB_LOGIN_POPUP || eMode == Popup_UI_Controller.Popup_Mode_Style.GUESTLOGIN_SELECT_NOW_DATA;
		if (bHubLogin)
		{
			Game_Ui_Controller.instance.SetPostBarView(true);
			Game_Ui_Controller.instance.SetBarView(true);
		}

		GameStateManager.GAME_STATE eState = GameStateManager.instance.GetGameState();
		if (eState == GameStateManager.GAME_STATE.NORMAL_POPUP || bHubLogin)
		{
			Game_Ui_Controller.instance.MainBar_Up_Button();
			Game_Ui_Controller.instance.TopBar_Down_Button();
			Game_Ui_Controller.instance.LMainBar_View();
			GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
		}
		else if (eState == GameStateManager.GAME_STATE.PUSH_MODE)
		{
			GameStateManager.instance.SetGameState(GameStateManager.instance.GetBeforeGameState());
		}
	}

	/// <summary>
	/// While false, clicks on this button only play the warning sound.
	/// </summary>
	public void SetPushSetting(bool Flag)
	{
		m_bPush = Flag;
	}
}
