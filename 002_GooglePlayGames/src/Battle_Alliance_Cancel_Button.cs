using UnityEngine;

/// <summary>
/// "No" of the invitation to take the battle's ally as a friend (and the close of its answer):
/// the battle ends and the game goes back to where it came from.
/// </summary>
public class Battle_Alliance_Cancel_Button : MonoBehaviour
{
	public void OnClick()
	{
		AndroidBackBtnManager.instance.SetBtnIdxInit();
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		AndroidBackBtnManager.instance.SetBattleStartFlag(false);
		StartCoroutine(GameLoopManager.instance.EndBattleScheduleLoop());
	}
}
