/*
 * Handles the re-battle choice after a battle. Friend, stage, PVP, stage-event and hero battles
 * set the story re-battle view and reset the adventurer popup. Any type not handled by name sets
 * that view and ends the battle. In the unlimited tower the restart is gated: going over the item
 * or unit limit shows alert 4013, too little energy for the stage's mana cost opens the
 * mana-shortage popup, and otherwise the cost is deducted before the tower battle restarts.
 */
using UnityEngine;

public class Battle_Out_Go_Story_ReBattle : MonoBehaviour 
{
	void OnClick()
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay( Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL );
		AndroidBackBtnManager.instance.SetBattleFlag( true );

		//	STAGE
		if( BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND 			||
			BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE 			||
			BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP	||
			BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT		||
			BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE	)
		{
			GameLoopManager.instance.SetViewStoryReBattle( true );
			WinLose_Controller.instance.Set_Init_Adventuror_Popup();
		}
		else if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER)
		{
			ModuleManager.instance.InitItemMaxCheck();
            ModuleManager.instance.InfinityTowerMaxCheck();
			if( ModuleManager.instance.CheckItemMax() == true||	ModuleManager.instance.CheckUnitMax() == true   ) 
			{   /// 아이템 or 용병의 사용 횟수를 넘은 경우
				SysComManager.instance.ViewAlertFrame( 4013, SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON, SysComManager.ALERTERROR_TYPE.DEFAULT );
			}
			else if ( TableManager.instance.GetArenaTableOnStaticID( BattleManager.instance.GetReStartBattleInfo().iStaticStageId ).iManaCost > UserManager.instance.UserInfoValue.iUserEnergy )
			{
				WinLose_Controller.instance.Set_Mana_Short();
			}
			else
			{
				// With energy 30 and an iManaCost of 10, energy becomes 20 before
				// TowerBattleRestartProcess runs.
				UserManager.instance.UserInfoValue.iUserEnergy = UserManager.instance.UserInfoValue.iUserEnergy - TableManager.instance.GetArenaTableOnStaticID( BattleManager.instance.GetReStartBattleInfo().iStaticStageId ).iManaCost;
				BattlePlayerManager.instance.TowerBattleRestartProcess();
			}
		}	
		else
		{
			GameLoopManager.instance.SetViewStoryReBattle( true );

			AndroidBackBtnManager.instance.SetBattleStartFlag( false );
			StartCoroutine( GameLoopManager.instance.EndBattleScheduleLoop(  ) );
		}
	}
}
