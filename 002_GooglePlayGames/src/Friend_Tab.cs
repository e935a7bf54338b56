/*
 * Switches the friend screen to this component's tab. Choosing the invite tab while the hub switch
 * is ON and the hub user is a guest instead destroys the cards, clears the friend list, mail and
 * friend check list, opens the hub login popup and enters HUB_POPUP_FRIEND_MODE.
 */
using UnityEngine;

public class Friend_Tab : MonoBehaviour {

	public FriendManager.FRIEND_TAB_NEW m_Friend_Tab;
	void OnClick()
	{
        if(m_Friend_Tab == FriendManager.FRIEND_TAB_NEW.TAB_2_INVITE_FRIEND && SettingManager.instance.m_eDRATADEXHub == SettingManager.SWITCH.ON && DRATADEXHub2Manager.instance.IsGuest())
        {
            Ui_Link.instance.Destroy_Card();
            Total_Scroll_Manager.instance.Destroy_Card();
            
            FriendManager.instance.SetFriendListClear();
            MailManager.instance.MailClear();
            FriendManager.instance.ClearCheckFriendList();

            Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.HUB_LOGIN_POPUP);
            GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.HUB_POPUP_FRIEND_MODE);
        }
        else
        {
            // Every other case plays the category sound, clears FriendManager.m_bLoading and shows
            // the friend scroll for the chosen tab.
            Sound_Effect_Manager_fix.instance.SetEffectandPlay (Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_CATEGORYCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
            FriendManager.instance.m_bLoading = false;
		    FriendManager.instance.ViewFriend_Scroll(m_Friend_Tab);
        }
	}
}
