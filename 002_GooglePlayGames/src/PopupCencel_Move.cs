using UnityEngine;

/// <summary>
/// Cancel of the moving card popup (the card copy with its info scroll): the popup closes, the
/// card it was opened from shows again and the screen it was opened from comes back.
/// </summary>
public class PopupCencel_Move : MonoBehaviour
{
	/// <summary>
	/// The moving case to close; the back key sets it to the case it registered.
	/// </summary>
	public GameObject GameParentObj;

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

		if (GameParentObj != null)
			Destroy(GameParentObj);
		Ui_Link.instance.Destroy_Popup_Card();
		Card_Resize.Show_Hidden_Cards();

		if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.PUSH_MODE)
			GameStateManager.instance.SetGameState(GameStateManager.instance.GetBeforeGameState());

		Popup_UI_Controller.instance.SetModeStyle(Popup_UI_Controller.Popup_Mode_Style.POPUP_NORMAL);
		Popup_UI_Controller.instance.SetPopupBackStyle(Popup_UI_Controller.POPUPBACKSTYLE.NONE);
		AndroidBackBtnManager.instance.SetParentObj(null);
		AndroidBackBtnManager.instance.SetBtnIdxInit();
	}

	/// <summary>
	/// While false, clicks on this button only play the warning sound.
	/// </summary>
	public void SetPushSetting(bool Flag)
	{
		m_bPush = Flag;
	}
}
