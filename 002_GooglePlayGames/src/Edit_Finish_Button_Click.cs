using UnityEngine;

/// <summary>
/// Ends the team edit mode: the team is saved to the server and the screen the edit started from
/// comes back, without going back to the town.
/// </summary>
public class Edit_Finish_Button_Click : MonoBehaviour
{
	public void OnClick()
	{
		AndroidBackBtnManager.instance.SetBtnIdxInit();
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONOK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		EquipUnitPacket.instance.EquipUnitPacketSendMessage(ArmyManager.instance.GetEquipList());
		GameStateManager.instance.SetGameState(GameStateManager.instance.GetBeforeGameState());
	}
}
