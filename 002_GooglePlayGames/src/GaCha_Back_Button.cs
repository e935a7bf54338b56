/*
 * Closing handler for the gacha frame: sends info pack request 15, hides the frame, destroys cards
 * in both managers, restores the main and top bars and returns the game state to NORMAL.
 */
using UnityEngine;

public class GaCha_Back_Button : MonoBehaviour {

	public GaCha_Back_Button()
	{
	}

	public void OnClick() {
        AndroidBackBtnManager.instance.SetBtnIdxInit();

        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
        InfoPackPacket.instance.InfoPackPacketSendMessage(15);
        Ui_Link.instance.m_GaCha_Frame.gameObject.SetActive(false);
        Ui_Link.instance.Destroy_Card();
        Total_Scroll_Manager.instance.Destroy_Card();
        Game_Ui_Controller.instance.MainBar_Up_Button();
        Game_Ui_Controller.instance.TopBar_Down_Button();
        Game_Ui_Controller.instance.LMainBar_View();
        GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
	}
}
