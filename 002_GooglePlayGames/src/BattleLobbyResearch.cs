/*
 * Closes the user battle lobby on click: plays a menu sound, destroys the lobby scroll and resets
 * the inner scroll.
 */
using UnityEngine;

public class BattleLobbyResearch : MonoBehaviour 
{
    void OnClick()
    {
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, 
			Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		
        Total_Scroll_Manager.instance.Destroy_User_Battle_Lobby();
        Game_Ui_Controller.instance.In_ScrollReset();
    }
}
