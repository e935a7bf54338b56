using UnityEngine;

/// <summary>
/// Closes the stage info of the story map and goes back to the node's stage list.
/// </summary>
public class StoryInfoBack : MonoBehaviour
{
	public void OnClick()
	{
		AndroidBackBtnManager.instance.SetBtnIdxInit();
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		Ui_Link.instance.m_Scenario_Stage_Info_Frame.SetActive(false);
		Ui_Link.instance.m_Scenario_Scroll_Back.SetActive(true);
		Ui_Link.instance.m_Scenario_Back_Button.SetActive(true);
		Ui_Link.instance.m_Scenario_Top_Button.SetActive(true);
		StoryMapManager.instance.SetGameTip(true);
		GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_STORYMAP_SCROLL_MODE);
	}
}
