/*
 * Leaves a finished battle toward the story world. Friend, stage, PVP, stage-event and hero
 * battles set the story-world view and reset the adventurer popup. In the unlimited tower, a first
 * click reveals the story button frame in place of the reset frame. A click while that frame is
 * showing clears item counts, opens the tower menu, marks the move to the next tower and ends the
 * battle. Any other type sets the story-world view and runs the end-battle coroutine.
 */
using UnityEngine;

public class Battle_Out_Go_Story : MonoBehaviour 
{
	void OnClick()
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay( Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL );
		AndroidBackBtnManager.instance.SetBattleFlag( true );
		
		//	STAGE
		if( BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND 			||
			BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE 			||
			BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP	||
			BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT	  	||
			BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE	)
		
		{
			GameLoopManager.instance.SetViewStoryWorld( true );
			WinLose_Controller.instance.Set_Init_Adventuror_Popup();
		}
		else if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER)
		{
			if( WinLose_Controller.instance.m_Battle_Story_Button_Frame.gameObject.activeSelf == false )
			{
				WinLose_Controller.instance.m_Battle_Story_Button_Frame.gameObject.SetActive( true );
				WinLose_Controller.instance.m_Battle_Reset_Frame.gameObject.SetActive( false );
			}
			else
			{
				ModuleManager.instance.ClearItemCount();
				ModuleManager.instance.SetInfinityTowerMenu( true );
				GameLoopManager.instance.SetNextTower( true );
				AndroidBackBtnManager.instance.SetBattleStartFlag( false );
				StartCoroutine( GameLoopManager.instance.EndBattleScheduleLoop(  ) );
			}
		}	
		else
		{
		
			GameLoopManager.instance.SetViewStoryWorld( true );

			AndroidBackBtnManager.instance.SetBattleStartFlag( false );
			StartCoroutine( GameLoopManager.instance.EndBattleScheduleLoop(  ) );
		}	
	}
}
