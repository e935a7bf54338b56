/*
 * Handles the cancel button of the shared alert popup. It plays a click sound and then picks a
 * cancel action by the error type stored in SysComManager, but only when SysComManager records a
 * two-button alert; the actions include resetting the Android back-button index, returning to
 * login selection and opening the honor shop. It then hides the alert frame and puts the popup
 * type, error type and back style in SysComManager back to their defaults.
 */
using UnityEngine;

public class Popup_AlertCancel : MonoBehaviour 
{
	public GameObject	m_AlertFrame;		

	public void OnClick() {	
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);	
		// With no frame assigned, the method stops after the sound and leaves the shared popup
		// state as it was.
		if (null == m_AlertFrame)	return;
		if (SysComManager.instance.m_PopupType == SysComManager.ALERTPOPUP_TYPE.ALERTTWOBUTTON) {
			switch (SysComManager.instance.m_ErrorType) {
			case (SysComManager.ALERTERROR_TYPE.INAPPERROR):
				AndroidBackBtnManager.instance.SetBtnIdxInit();
				break;
			case (SysComManager.ALERTERROR_TYPE.REVIEWTYPE):
				ModuleManager.instance.CallDRATADEXRevieRepeatCheck(1);
				AndroidBackBtnManager.instance.SetBtnIdxInit();
				break;
			case (SysComManager.ALERTERROR_TYPE.GAMEEXIT):			
				if(AndroidBackBtnManager.instance.GetAndroidBackState() == AndroidBackBtnManager.ANDROIDBACKINDEX.LOGINSELECT)	{
					MainTitle_Controller.instance.LoginSelect();
				} else {	
					AndroidBackBtnManager.instance.SetBtnIdxInit();
				}
				AndroidBackBtnManager.instance.SetTitleExit(false);
				MainTitle_Controller.instance.DestoryGameExitPopup();
				break;
			case (SysComManager.ALERTERROR_TYPE.RANKSHOP):
				AndroidBackBtnManager.instance.SetBtnIdxInit();
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_HONOR_SHOP);
				break;
			case  (SysComManager.ALERTERROR_TYPE.FRIENDMAXSLOT):
				// Only alert code 6611 opens the friend-full notice; other friend-slot codes just
				// close the popup.
				if (SysComManager.instance.GetAlertErrorCode() == 6611) {
					Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.FRIEND_FULL, 0L);
				}
				break;
			}
		}
		m_AlertFrame.SetActive(false);

		SysComManager.instance.m_PopupType = SysComManager.ALERTPOPUP_TYPE.ALERTPOPUPINIT;
		SysComManager.instance.m_ErrorType = SysComManager.ALERTERROR_TYPE.DEFAULT;
		SysComManager.instance.SetPopupBackStyle(SysComManager.POPUPBACKSTYLE.NONE);
	}
}
