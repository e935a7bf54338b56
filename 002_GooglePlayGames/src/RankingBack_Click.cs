using UnityEngine;

/// <summary>
/// Closes the weekly rank reward frame and goes straight back to the screen it was opened over,
/// with no popup.
/// </summary>
public class RankingBack_Click : MonoBehaviour
{
	public void OnClick()
	{
		AndroidBackBtnManager.instance.SetBtnIdxInit();
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		RankingManager.instance.DestroyRankRewardList_Taren();
		Game_Ui_Controller.instance.m_N_In_Rank_Frame.SetActive(false);
		GameStateManager.instance.SetGameState(GameStateManager.instance.GetBeforeGameState());
	}
}
