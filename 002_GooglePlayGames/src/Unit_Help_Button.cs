/*
 * Opens army help on click. It plays the list-click sound, sets the Android back state to
 * ARMYHELP, builds the HELP_UNIT_TYPE frame, then sets the back state again, this time to
 * UNITHELP.
 */
using UnityEngine;

public class Unit_Help_Button : MonoBehaviour {
	
	private void OnClick() {
		// 사운드
		Sound_Effect_Manager_fix.instance.SetEffectandPlay (Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK,
			Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

        // Back 키 관련
        AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.ARMYHELP);

        // 병력 도움말
		Total_Scroll_Manager.instance.Create_Help_Scroll_Frame (Total_Scroll_Manager.HELP_TYPE.HELP_UNIT_TYPE);
        AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.UNITHELP);
	}
}
