/*
 * Closes the event box popup: resets the back-button index, plays the cancel sound, ends in-app
 * handling, destroys the event popup and returns popups to normal mode.
 */
using UnityEngine;

public class Event_ComplexBox_Back_Button : MonoBehaviour {

	public void OnClick()
	{
		AndroidBackBtnManager.instance.SetBtnIdxInit();
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		ModuleManager.instance.CallDRATADEXInAppEnd();
		ModuleManager.instance.CallDRATADEXDestroyEventPopUp();
		
		Popup_UI_Controller.instance.SetModeStyle( Popup_UI_Controller.Popup_Mode_Style.POPUP_NORMAL );
	}

}
