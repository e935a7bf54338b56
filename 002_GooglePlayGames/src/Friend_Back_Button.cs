using UnityEngine;

/// <summary>
/// Leaves the friend or post screen for the town: the lists, the picks and the mail are dropped,
/// the bars come back and info pack 7 is asked for.
/// </summary>
public class Friend_Back_Button : MonoBehaviour
{
	public void OnClick()
	{
		AndroidBackBtnManager.instance.SetBtnIdxInit();
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		Ui_Link.instance.Destroy_Card();
		Total_Scroll_Manager.instance.Destroy_Card();
		Game_Ui_Controller.instance.Set_Close_Out_Menu_Bar();
		Game_Ui_Controller.instance.TopBar_Down_Button();
		Game_Ui_Controller.instance.MainBar_Up_Button();
		Game_Ui_Controller.instance.LMainBar_View();
		Game_Ui_Controller.instance.Alpha_BackGround_Button(false);
		Game_Ui_Controller.instance.SetPushMenuBar(false);
		FriendManager.instance.SetFriendListClear();
		FriendManager.instance.ClearCheckFriendList();
		MailManager.instance.MailClear();
		GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
		InfoPackPacket.instance.InfoPackPacketSendMessage(7);
	}
}
