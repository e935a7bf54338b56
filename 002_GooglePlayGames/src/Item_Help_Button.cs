/*
 * Opens item help: plays the list-click sound, sets the Android back state to ITEMHELP, then asks
 * Total_Scroll_Manager to build the HELP_ITEM_TYPE frame.
 */
using UnityEngine;

public class Item_Help_Button : MonoBehaviour {
	
	private void OnClick() {
		// 사운드
		Sound_Effect_Manager_fix.instance.SetEffectandPlay (Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK,
			Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

        // Back 키관련
        AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.ITEMHELP);

        // 아이템 도움말 
		Total_Scroll_Manager.instance.Create_Help_Scroll_Frame (Total_Scroll_Manager.HELP_TYPE.HELP_ITEM_TYPE);
	}
}
