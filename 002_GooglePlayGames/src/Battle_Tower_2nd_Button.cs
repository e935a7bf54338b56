/*
 * Sets the battle flag and plays the cancel sound, then closes the hidden-item frame and shows the
 * story button frame.
 */
using UnityEngine;

public class Battle_Tower_2nd_Button : MonoBehaviour 
{
	void OnClick()
	{
		AndroidBackBtnManager.instance.SetBattleFlag( true );
		Sound_Effect_Manager_fix.instance.SetEffectandPlay( Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL );
		
		WinLose_Controller.instance.m_Battle_Hidden_Item_Frame.gameObject.SetActive( false );
		WinLose_Controller.instance.m_Battle_Story_Button_Frame.gameObject.SetActive( true );
	}
}
