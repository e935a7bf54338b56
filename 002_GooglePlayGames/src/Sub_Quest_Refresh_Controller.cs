/*
 * Handles the sub-quest refresh button while the quest-buy screen is active. It plays a menu sound
 * and opens either the refresh confirmation popup or a gem-shortage popup, depending on the
 * player's gems.
 */
using UnityEngine;

public class Sub_Quest_Refresh_Controller : MonoBehaviour
{
	private void OnClick()
	{
		if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.QUEST_BUY)
		{
			// The state is held at PUSH_MODE while the popup is built, then set back to QUEST_BUY
			// below, so the click leaves the state where it started.
			GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.PUSH_MODE);

			Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

			int iGem = Game_Ui_Controller.instance.GetGem();

			// Gems at or above the configured refresh cost open the confirmation popup and reset
			// the scroll; any lower amount shows GEM_SHORTAGE.
			if(iGem >= SettingManager.instance.m_iSubQuestRefreshGem)
			{
				Popup_UI_Controller.instance.Set_Popup_Other(Popup_UI_Controller.Popup_Mode_Style.SUB_QUEST_REFRESH, 0 , 0);
				Game_Ui_Controller.instance.Out_ScrollReset(true);
			}
			else
				Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE, 0);

			GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.QUEST_BUY);
		}
	}
}
