/*
 * Leaves a finished battle toward the PVP view. It plays the cancel sound, sets the battle flag,
 * turns the PVP viewport on and clears the lost state. Friend, stage, PVP, stage-event and hero
 * battles only reset the adventurer popup. Every other battle type clears the start flag and runs
 * the end-battle coroutine on this component.
 */
using UnityEngine;

public class Battle_Out_Go_Battle : MonoBehaviour 
{
	void OnClick()
	{
		AndroidBackBtnManager.instance.SetBattleFlag( true );
		Sound_Effect_Manager_fix.instance.SetEffectandPlay( Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL );
		
		/// 뷰포트 설정
		GameLoopManager.instance.SetViewPVP( true ); 		/// PVP 뷰포트
		GameLoopManager.instance.SetBattleLost( false );
		
		//	STAGE
		if( BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND 			||
			BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE 			||
			BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP	||
			BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT		||
			BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE	)
		{
			WinLose_Controller.instance.Set_Init_Adventuror_Popup();
		}
		else
		{
			AndroidBackBtnManager.instance.SetBattleStartFlag( false );
			StartCoroutine( GameLoopManager.instance.EndBattleScheduleLoop(  ) );
		}
	}
}
