using UnityEngine;

/// <summary>
/// Closes the stage reward popup of the story map; the map stays as it is.
/// </summary>
public class StoryRewardOutButton : MonoBehaviour
{
	public void OnClick()
	{
		AndroidBackBtnManager.instance.SetBtnIdxInit();
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		Ui_Link.instance.Destroy_Popup_Card();
		Popup_UI_Controller.instance.SetPopupBackStyle(Popup_UI_Controller.POPUPBACKSTYLE.NONE);
		Popup_UI_Controller.instance.SetModeStyle(Popup_UI_Controller.Popup_Mode_Style.POPUP_NORMAL);
	}
}
