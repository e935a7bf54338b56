/*
 * After the list-click sound, shows two-button alert 8011 with the friend slot max gem cost and
 * item name if FriendManager says buying slot max is possible, otherwise the friend-full notice
 * popup.
 */
using UnityEngine;

public class Friend_Slot_Max_Add : MonoBehaviour {

	void OnClick () {
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK , Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		if(FriendManager.instance.CheckBuySlotMaxPossible())
		{	
			SysComManager.instance.ViewAlertFrame(8011,SysComManager.ALERTPOPUP_TYPE.ALERTTWOBUTTON,SysComManager.ALERTERROR_TYPE.FRIENDMAXSLOT,FriendManager.instance.GetFriendSlotMaxGemCost().ToString(),FriendManager.instance.GetFriendSlotMaxItemName());			
		}
		else
		{
			Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.FRIEND_FULL);
		}
	}
}
