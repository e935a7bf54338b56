using UnityEngine;

/// <summary>
/// Leaves the upgrade center for the town; the hero and materials picked there are dropped.
/// </summary>
public class UpGrade_Back_Button : MonoBehaviour
{
	public void OnClick()
	{
		AndroidBackBtnManager.instance.SetBtnIdxInit();
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		Ui_Link.instance.Destroy_Card();
		Total_Scroll_Manager.instance.Destroy_Card();
		UnitUpgradeManager.instance.UpGrade_Data_Clear();
		Ui_Link.instance.m_UpgradeCenter_Frame.SetActive(false);

		Game_Ui_Controller.instance.MainBar_Up_Button();
		Game_Ui_Controller.instance.TopBar_Down_Button();
		Game_Ui_Controller.instance.LMainBar_View();
		GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
	}
}
