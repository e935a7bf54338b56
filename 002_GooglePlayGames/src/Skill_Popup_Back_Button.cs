/*
 * On click, resets the back-key button index and plays the cancel sound, then removes the popup
 * card.
 */
using UnityEngine;

/// <summary>
/// Closes the skill learning popup; the skill screen stays.
/// </summary>
public class Skill_Popup_Back_Button : MonoBehaviour
{
	public void OnClick()
	{
		AndroidBackBtnManager.instance.SetBtnIdxInit();
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		Ui_Link.instance.Destroy_Popup_Card();
		// Once the card is gone, the popup controller returns to no back style and normal mode.
		Popup_UI_Controller.instance.SetPopupBackStyle(Popup_UI_Controller.POPUPBACKSTYLE.NONE);
		Popup_UI_Controller.instance.SetModeStyle(Popup_UI_Controller.Popup_Mode_Style.POPUP_NORMAL);
	}
}
