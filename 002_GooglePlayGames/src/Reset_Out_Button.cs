using UnityEngine;

/// <summary>
/// Closes the reset result popup. After a successful reset the town is loaded again from the
/// server (the account is a new one now); after a failed one the town just comes back.
/// </summary>
public class Reset_Out_Button : MonoBehaviour
{
	public void OnClick()
	{
		AndroidBackBtnManager.instance.SetBtnIdxInit();
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		Ui_Link.instance.Destroy_Popup_Card();
		Popup_UI_Controller.instance.SetPopupBackStyle(Popup_UI_Controller.POPUPBACKSTYLE.NONE);

		if (Ui_Link.instance.m_Popup_Reset.GetComponent<ResetInfo>().GetResetType() == ResetInfo.RESETTYPE.SUCCESS)
		{
			SysComManager.instance.ViewDelayFrame("Reset_Out_Button.OnClick()", false);
			ArmyManager.instance.ClearUnitImage();
			GameLoopManager.instance.SetGameState(GameLoopManager.INIT_STEP.FULLSYNC_RECOME_TOWN);
			return;
		}

		GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
	}
}
