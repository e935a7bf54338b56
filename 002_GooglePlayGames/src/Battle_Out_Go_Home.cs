/*
 * Returns from a finished battle with the story-world, PVP and story re-battle viewports all
 * turned off. It first plays the cancel sound and resets the back-key button index and battle
 * flag. Friend, stage, PVP, stage-event and hero battles only reset the adventurer popup. In the
 * unlimited tower, the first click swaps the reset frame for the story button frame. A click while
 * that frame is showing clears the lost state and item counts, marks the tower exit and runs the
 * end-battle coroutine.
 */
using UnityEngine;

public class Battle_Out_Go_Home : MonoBehaviour 
{	
	public void OnClick() 
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay( Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL );

        /// 안드로이드 백키 관련 처리 
        AndroidBackBtnManager.instance.SetBtnIdxInit();
		AndroidBackBtnManager.instance.SetBattleFlag( true );
		
		/// 뷰포트 설정
		GameLoopManager.instance.SetViewStoryWorld( false ); 	/// 스토리 뷰포트
		GameLoopManager.instance.SetViewPVP( false ); 		/// PVP 뷰포트
		GameLoopManager.instance.SetViewStoryReBattle( false ); /// 스토리 뷰포트.

		//	STAGE
		if( BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND				||
			BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE				||
			BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP	||
			BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT	  ||
			BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE )
		{
			WinLose_Controller.instance.Set_Init_Adventuror_Popup();
		}
		else if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER)
		{
			// Two-step exit: while the story button frame is hidden, this click only reveals it
			// and hides the reset frame.
			if( WinLose_Controller.instance.m_Battle_Story_Button_Frame.gameObject.activeSelf == false )
			{
				WinLose_Controller.instance.m_Battle_Story_Button_Frame.gameObject.SetActive( true );
				WinLose_Controller.instance.m_Battle_Reset_Frame.gameObject.SetActive( false );
			}
			else
			{
			    GameLoopManager.instance.SetBattleLost( false );
				ModuleManager.instance.ClearItemCount();
				GameLoopManager.instance.SetOutTower( true );
				AndroidBackBtnManager.instance.SetBattleStartFlag( false );
				StartCoroutine( GameLoopManager.instance.EndBattleScheduleLoop(  ) );
			}
		}
		else
		{			
			// Same ending as the tower exit, but without clearing the lost state, item counts or
			// tower flag.
			AndroidBackBtnManager.instance.SetBattleStartFlag( false );
			StartCoroutine( GameLoopManager.instance.EndBattleScheduleLoop(  ) );
		}
	}
}
