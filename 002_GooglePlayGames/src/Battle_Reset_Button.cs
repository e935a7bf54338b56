/*
 * Spends gems at the battle-end reset offer or sends the player toward buying them. In the
 * unlimited tower, gems are compared with m_iTowerBonusDrawCost; if there are enough, the
 * second-open position is shown, the reset frame is hidden and a take-reward packet is sent. Other
 * battle types compare gems with m_iReviveGem; if there are enough, the back state is reset, the
 * revival sound plays and BattleEndOKBtnProcess runs. Both tests use >=, so a balance exactly
 * equal to the cost passes.
 */
using UnityEngine;

public class Battle_Reset_Button : MonoBehaviour 
{
	void OnClick()
	{
		if( BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER )
		{			
			if( UserManager.instance.UserInfoValue.iUserGem >= SettingManager.instance.m_iTowerBonusDrawCost )
			{
                WinLose_Controller.instance.m_Battle_Tower_2nd_Open_Pos.gameObject.SetActive( true );
				WinLose_Controller.instance.m_Battle_Reset_Frame.gameObject.SetActive( false );
				TakeTowerBattleRewardPacket.instance.TakeTowerBattleRewardPacketSendMessage();
			}
			else
			{
				// With too few gems, the purchase path runs only if CallDRATADEXMarketCheck
				// returns false. A guest on the LEBI market then gets alert 8020, and anyone else
				// triggers a cash product search for BATTLE_PACK. If the check returns true,
				// nothing more happens here.
				if( !ModuleManager.instance.CallDRATADEXMarketCheck( CashManager.CASH_TAB.BATTLE_PACK, ModuleManager.LEBICALLINDEX.BATTLEGEM, -1 ) ) /// 레비
				{
                    if (DRATADEXHub2Manager.instance.IsGuest() == true && ModuleManager.instance.m_InAppMarketID == (int)ModuleManager.MARKET_ID.LEBI)
                    {
                        SysComManager.instance.ViewAlertFrame(8020, SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON, SysComManager.ALERTERROR_TYPE.INAPPERROR);
                    }
                    else
                    {
					    SearchCashPodPacket.instance.SearchCashPodSendMessage( CashManager.CASH_TAB.BATTLE_PACK );
                    }
				}
			}
		}
		else
		{
			if( UserManager.instance.UserInfoValue.iUserGem >= SettingManager.instance.m_iReviveGem )
			{
				AndroidBackBtnManager.instance.SetAndroidBackState( AndroidBackBtnManager.ANDROIDBACKINDEX.INIT );
				Sound_Effect_Manager_fix.instance.SetEffectandPlay( Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.BATTLE_REVIVAL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL );
				BattlePlayerManager.instance.BattleEndOKBtnProcess();
			}
			else
			{
				// Same short-of-gems handling as the tower branch, applied to the revive cost.
				if( !ModuleManager.instance.CallDRATADEXMarketCheck( CashManager.CASH_TAB.BATTLE_PACK, ModuleManager.LEBICALLINDEX.BATTLEGEM, -1 ) ) /// 레비
				{	
                    if (DRATADEXHub2Manager.instance.IsGuest() == true && ModuleManager.instance.m_InAppMarketID == (int)ModuleManager.MARKET_ID.LEBI)
                    {
                        SysComManager.instance.ViewAlertFrame(8020, SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON, SysComManager.ALERTERROR_TYPE.INAPPERROR);
                    }
                    else
                    {
					    SearchCashPodPacket.instance.SearchCashPodSendMessage( CashManager.CASH_TAB.BATTLE_PACK );                   
                    }
				}				
			}	
		}
	}
}
