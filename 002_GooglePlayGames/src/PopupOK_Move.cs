using UnityEngine;

/// <summary>
/// OK of the moving card popup. The card it was opened from shows again and the screen it was
/// opened from comes back first, so the action runs on that screen; the action is PopupOK's for
/// the popup's mode, except the honor shop's, which buys the product here.
/// </summary>
public class PopupOK_Move : MonoBehaviour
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

		Card_Resize.Show_Hidden_Cards();
		if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.PUSH_MODE)
			GameStateManager.instance.SetGameState(GameStateManager.instance.GetBeforeGameState());

		if (Popup_UI_Controller.instance.GetModeStyle() == Popup_UI_Controller.Popup_Mode_Style.HONOR_SHOP)
		{
			// Honor_Controller opened the popup with the product as the second number and its
			// price as the long one.
			Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONOK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
			Ui_Link.instance.Destroy_Popup_Card();
			BuyTrophyPodPacket.instance.BuyTrophyPodPacketSendMessage(Popup_UI_Controller.instance.GetSecondStaticNumber(), (int)Popup_UI_Controller.instance.GetlongStaticNumber());
			Popup_UI_Controller.instance.SetModeStyle(Popup_UI_Controller.Popup_Mode_Style.POPUP_NORMAL);
			Popup_UI_Controller.instance.SetPopupBackStyle(Popup_UI_Controller.POPUPBACKSTYLE.NONE);
			AndroidBackBtnManager.instance.SetBtnIdxInit();
			return;
		}

		PopupOK popupOK = GetComponent<PopupOK>();
		if (popupOK == null)
			popupOK = gameObject.AddComponent<PopupOK>();
		popupOK.OnClick();
	}

	/// <summary>
	/// While false, clicks on this button only play the warning sound.
	/// </summary>
	public void SetPushSetting(bool Flag)
	{
		m_bPush = Flag;
	}
}
