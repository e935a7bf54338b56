using UnityEngine;

/// <summary>
/// The town's menu button: opens the sub menu bars, or closes them when they are open (the back
/// key closes them through this too).
/// </summary>
public class MenuTouch : MonoBehaviour
{
	public void OnClick()
	{
		if (Game_Ui_Controller.instance.GetPushMenuBar() || GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.SUB_MENU)
		{
			AndroidBackBtnManager.instance.SetBtnIdxInit();
			Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

			Game_Ui_Controller.instance.SetPushMenuBar(false);
			Game_Ui_Controller.instance.SubBar_Down_Button();
			Game_Ui_Controller.instance.SubBar_Right_Down_Button();
			Game_Ui_Controller.instance.Main_Move_Bar_Down_Button();
			GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
			return;
		}

		// The sub menu opens only over the plain town.
		if (GameStateManager.instance.GetGameState() != GameStateManager.GAME_STATE.NORMAL)
			return;

		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONOK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		Game_Ui_Controller.instance.SetPushMenuBar(true);
		Game_Ui_Controller.instance.SubBar_Up_Button();
		Game_Ui_Controller.instance.SubBar_Right_Up_Button();
		Game_Ui_Controller.instance.Main_Move_Bar_Up_Button();
		GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.SUB_MENU);
	}
}
