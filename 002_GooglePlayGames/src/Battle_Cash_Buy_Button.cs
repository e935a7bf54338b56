/*
 * Starts an in-app gem purchase from the battle popup for the product id set by Cash_Card_ID. A
 * product missing from CashManager raises alert 8003, and a gem pack that would push the user past
 * m_iMaxGem raises alert 8005. Otherwise, when no purchase is pending resend, the gem popup
 * closes, the in-app switch and resend flags are raised, a ready packet is sent and the cash popup
 * frame is hidden.
 */
using UnityEngine;

public class Battle_Cash_Buy_Button : MonoBehaviour 
{
	private int m_Cash_Static_ID;

	void OnClick()
	{
		bool bBuyItemCheck = true;
		/// CASH TABLE CHECK
		CashManager.CashProductDto itemInfo = CashManager.instance.GetCashInfoItemID ( m_Cash_Static_ID );
		if( itemInfo == null )
		{
			/// 상품의 정보가 사전에 없는 상태.
			SysComManager.instance.ViewAlertFrame( 8003, SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON, SysComManager.ALERTERROR_TYPE.INAPPERROR );
		}
		else
		{
			/// USE TABLE CHECK			
			UseItemTable tblUseItem = TableManager.instance.GetUseItemTableOnStaticId( itemInfo.iStaticItemId );

			int UseItemInfoTab = itemInfo.iGoodsTap;

			switch( UseItemInfoTab )
			{
				case (int)CashManager.CASH_TAB.GEM_PACK:			  
				{
					int WillTotalGem = 0;
					// With 950 gems, a 100-gem pack and m_iMaxGem 999, the sum is 1050 > 999, so
					// the purchase is blocked. A total exactly equal to the cap passes.
					WillTotalGem = UserManager.instance.UserInfoValue.iUserGem + itemInfo.iRealGiveGem ;
					if( WillTotalGem > SettingManager.instance.m_iMaxGem ) 
					{
						SysComManager.instance.ViewAlertFrame( 8005, SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON, SysComManager.ALERTERROR_TYPE.INAPPERROR );
						bBuyItemCheck = false;
					} 
				}	
				break;
			}
			/// 레비 check
			if( ModuleManager.instance.CallDRATADEXInAppResendCheck() == false && bBuyItemCheck == true )
			{
				WinLose_Controller.instance.Close_Gem_Popup();
				/// 인앱 결제 시작.
				ModuleManager.instance.CallDRATADEXInAppSwitchProcess( true );                
                ModuleManager.instance.CallDRATADEXInAppResendProcess( true );
                
				/// 진행중인 인앱 결제가 없다.				
				ReadyCashPodPacket.instance.ReadyCashPodPacketSendMessage( m_Cash_Static_ID );

                WinLose_Controller.instance.m_Battle_Cash_Popup_Frame.gameObject.SetActive( false );
			}
		}
	}
	
	public void Cash_Card_ID( int Cash_ID )
	{
		m_Cash_Static_ID = Cash_ID;
	}
}
