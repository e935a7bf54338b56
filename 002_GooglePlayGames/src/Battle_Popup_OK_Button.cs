/*
 * Handles OK on the battle result popup. It first disables the box-open button's collider, sets
 * the battle flag and plays the cancel sound, then branches on battle type. Stage, stage-event and
 * hero battles start SetRewardResult with OK, PVP and friend battles reset the adventurer popup,
 * the unlimited tower swaps the hidden-item frame for a refilled reset frame, and any other type
 * ends the battle. Every branch finishes by resetting the back-key button index.
 */
using UnityEngine;

public class Battle_Popup_OK_Button : MonoBehaviour 
{
	public void OnClick()
	{
		WinLose_Controller.instance.m_Battle_Box_Open_Button.gameObject.collider.enabled = false;

		AndroidBackBtnManager.instance.SetBattleFlag( true );
		Sound_Effect_Manager_fix.instance.SetEffectandPlay( Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL );
		
		if( BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE 				||
			BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT	||
			BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE		)
		{
			// From the BATTLEWIN back state, the battle flag is cleared and the back state returns
			// to INIT. From any other state, only the battle start flag is cleared. Both paths
			// then start the same reward coroutine.
			if( AndroidBackBtnManager.instance.GetAndroidBackState() == AndroidBackBtnManager.ANDROIDBACKINDEX.BATTLEWIN )
			{
				AndroidBackBtnManager.instance.SetBattleFlag( false );
				AndroidBackBtnManager.instance.SetAndroidBackState( AndroidBackBtnManager.ANDROIDBACKINDEX.INIT );
				StartCoroutine( WinLose_Controller.instance.SetRewardResult( (int)WinLose_Controller.SETREWARD.OK ) );
			}
			else
			{
				AndroidBackBtnManager.instance.SetBattleStartFlag( false );
				StartCoroutine( WinLose_Controller.instance.SetRewardResult( (int)WinLose_Controller.SETREWARD.OK ) );
			}
		}
		else if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP ||
				BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND )
		{
			WinLose_Controller.instance.Set_Init_Adventuror_Popup();
		}
		else if( BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER )	/// 무한의 탑, 보상 받기
		{	
			WinLose_Controller.instance.m_Battle_Hidden_Item_Frame.gameObject.SetActive( false );
			WinLose_Controller.instance.m_Battle_Reset_Frame.gameObject.SetActive( true );
			
			// Passing true includes inactive children, so the reward box clones are still found
			// although the frame was just hidden. Destroy removes each clone at the end of the
			// frame, not immediately.
			Transform[] trChildList = WinLose_Controller.instance.m_Battle_Hidden_Item_Frame.GetComponentsInChildren<Transform>( true );
			
			foreach( Transform pChild in trChildList )
			{
				if( pChild.name == "Box_Reward(Clone)" )
				{
					Destroy( pChild.gameObject );
				}
			}	
			
			Transform[] trChildList2 = WinLose_Controller.instance.m_Battle_Reset_Frame.GetComponentsInChildren<Transform>( true );
			
			foreach( Transform pChild in trChildList2 )
			{
				if( pChild.name == "text_gem" )
				{
					// The gem label shows "*" followed by iBonusDrawCost, so a cost of 50 reads
					// "*50". The second info text is given the user's current gem count as its
					// argument.
					pChild.GetComponent<UILabel>().text = "*" + TableManager.instance.GetManageTable().iBonusDrawCost.ToString();
				}
				
				if( pChild.name == "_text_(info)1" )
				{
					LocalizeManager.instance.SetLocalTextKey( pChild.gameObject, String_Define.T_String.TB_TOWER_PLUS_REWARD );
				}
				
				if( pChild.name == "_text_(info)2" )
				{
					LocalizeManager.instance.SetLocalTextKey( pChild.gameObject, String_Define.T_String.TB_TOWER_PLUS_REWARD_TEXT, UserManager.instance.UserInfoValue.iUserGem );	
				}
			}				
		}
		else	/// PVP
		{	
			AndroidBackBtnManager.instance.SetBattleStartFlag( false );	
			StartCoroutine( GameLoopManager.instance.EndBattleScheduleLoop(  ) );	
		}
		
		AndroidBackBtnManager.instance.SetBtnIdxInit();
	}
}
