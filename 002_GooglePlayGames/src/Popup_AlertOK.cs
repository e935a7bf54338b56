/*
 * Handles the confirm button of the same shared alert popup. It reads the popup kind (one, two or
 * no buttons) and the error type from SysComManager, often checks the numeric alert code too, and
 * runs the matching follow-up, such as leaving a battle, closing or refreshing the cash shop,
 * entering the arena, re-sending unit equipment, jumping to a story stage or exiting the game.
 * Afterwards it hides the frame unless the branch must keep it, clears the shared popup state and
 * resets the back-button index.
 */
using UnityEngine;

public class Popup_AlertOK : MonoBehaviour 
{
	public GameObject	m_AlertFrame;		

	public void OnClick() {
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);		
		// Without a frame, the method returns right after the sound, so neither the follow-up
		// action nor the state reset at the end runs.
		if (null == m_AlertFrame)	return;
		if (SysComManager.instance.m_PopupType == SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON) {
			switch (SysComManager.instance.m_ErrorType) {
			case (SysComManager.ALERTERROR_TYPE.INAPPERROR):// 인앱 구매 처리 
				// During stage, stage event, hero battle or unlimited tower battles, an in-app
				// error is acted on only for code 8020; other codes go straight to the common
				// cleanup.
				if ((BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE) ||
				    (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT) ||
				    (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE) ||
				    (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER)) {
					// The flag set here is read again at the end and keeps the alert frame
					// visible; a Battle_Out_Go_Home component is added to this object at runtime
					// only to run its OnClick.
					if (SysComManager.instance.GetAlertErrorCode() == 8020) {
						ModuleManager.instance.SetLebiGuestToHubVillage(true);
						Battle_Out_Go_Home battleOutGoHome = gameObject.AddComponent< Battle_Out_Go_Home >();
						battleOutGoHome.OnClick();
					}
				} else {
					// Outside those battles, the shop is torn down or refreshed only while the
					// goods-produce selection view is open; the event package checks further down
					// run in any view.
					if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_GOODS_PRODUCE_SELECT) {
						// Code 8004 closes the shop view: cards destroyed, inner menu bar hidden,
						// main and top bars restored and game state set back to NORMAL.
						if (SysComManager.instance.GetAlertErrorCode() == 8004) {
							GameObject oRubyBar = Ui_Link.instance.m_In_Menu_Bar;

							Total_Scroll_Manager.instance.Destroy_Card();

							// 내부 메뉴바 
							oRubyBar.gameObject.SetActive(false);
							ModuleManager.instance.CallDRATADEXMopubHiddenSize();

							Game_Ui_Controller.instance.MainBar_Up_Button();
							Game_Ui_Controller.instance.TopBar_Down_Button();
							Game_Ui_Controller.instance.LMainBar_View();
							GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);

						} else if(SysComManager.instance.GetAlertErrorCode() == 8021) {
							// Code 8021 keeps the shop open, showing prices again and refreshing
							// the list with no tab filter.
							Total_Scroll_Manager.instance.Show_Cash_Scroll_Price();	
							ModuleManager.instance.CallDRATADEXMopubShowSize();

							Total_Scroll_Manager.instance.RefreshCashShop(CashManager.CASH_TAB.NONE);
						} else { 
							Total_Scroll_Manager.instance.Show_Cash_Scroll_Price();	
							ModuleManager.instance.CallDRATADEXMopubShowSize();

							// Other codes refresh the shop only when an instant purchase is
							// pending, checked in order: cash pod item, gem pod item, then event
							// instant item value 5; the first two also clear their pending flag.
							if(BuyCashPodPacket.instance.GetInstantItem()) {	//	 즉시 구매 확인
								Total_Scroll_Manager.instance.RefreshCashShop(CashManager.CASH_TAB.NONE);
								BuyCashPodPacket.instance.InitInstantItem();

							} else if(BuyGemPodPacket.instance.GetInstantItem()) {
								Total_Scroll_Manager.instance.RefreshCashShop(CashManager.CASH_TAB.NONE);
								BuyGemPodPacket.instance.InitInstantItem();
							} else if(BuyCashPodPacket.instance.GetEventInstantItem() == 5) {							
								Total_Scroll_Manager.instance.RefreshCashShop(CashManager.CASH_TAB.NONE);	
							}
						}
					}				

					if (Popup_UI_Controller.instance.GetModeStyle() == Popup_UI_Controller.Popup_Mode_Style.EVENT_COMPLEXBOX_PURCHASE)
					{
						// In restore mode, the stored event item id is sent in a new search and
						// then cleared, the view moves to NORMAL_POPUP with the main bars hidden,
						// and restore mode is turned off.
						if(BuyCashPodPacket.instance.GetRestorProcess())
						{
							SearchCashPodPacket.instance.SearchCashPodSendMessage(CashManager.CASH_TAB.EVENT_HOT_ITEM_PACK, ModuleManager.instance.CallDRATADEXEventItemID());
							ModuleManager.instance.CallDRATADEXInitEventItemID();
							
							GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);					
							
							Game_Ui_Controller.instance.MainBar_Down_Button();
							Game_Ui_Controller.instance.LMainBar_Hide();
							BuyCashPodPacket.instance.SetRestoreProcess(false);
						}
					} 

					if (Popup_UI_Controller.instance.GetModeStyle() == Popup_UI_Controller.Popup_Mode_Style.EVENT_COMPLEXBOX_PURCHASE) 
					{
						// Code 8005 on the event package popup ends the in-app flow through
						// ModuleManager, independent of the restore check above.
						if(SysComManager.instance.GetAlertErrorCode() == 8005){
							ModuleManager.instance.CallDRATADEXInAppEnd();
						}
					}
				}
				break;
			case (SysComManager.ALERTERROR_TYPE.RANKSHOP):
				// The honor shop state is set for every rank-shop code; 5204 only re-sends the
				// honor shop search.
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_HONOR_SHOP);
				if (SysComManager.instance.GetAlertErrorCode() == 5204) {
					SearchHonorPodPacket.instance.SearchHonorPodPacketSendMessage();
				} else if(SysComManager.instance.GetAlertErrorCode() == 5205) {
					// Code 5205 clears the shop cards, requests item info, hides both main frames,
					// switches to title music and arena mode, then sends the battle entry packet;
					// code 5203 on the two-button popup runs the same sequence.
					Total_Scroll_Manager.instance.Destroy_Card();
					Total_Scroll_Manager.instance.Destroy_Temp_Card();
					ItemsInfoPacket.instance.ItemsInfoPacketSendMessage();

					Game_Ui_Controller.instance.m_N_In_Main_Frame.SetActive(false);
					Game_Ui_Controller.instance.m_N_Out_Main_Frame.SetActive(false);
					
					Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_TITLE, Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);
					Game_Ui_Controller.instance.Set_Arena_Init();
					BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA;
					GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_BATTLE_ARENA);
					ComeInBattlePacket.instance.ComeInBattlePacketSendMessage(0,false);
				}
				break;
			case (SysComManager.ALERTERROR_TYPE.INGAMEERROR):
				if (SysComManager.instance.GetAlertErrorCode() == 5009) {
					// On a unit-setting screen, the current equip list is sent to the server and
					// the setting screen is replaced by the scenario scroll controls before the
					// state change below.
					if ((GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND_UNIT_SETTING) || 
					    (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_SECOND_HERO_ARENA_SETTING) || 
					    (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_UNIT_UNIT_SETTING) || 
					    (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_HERO_UNIT_SETTING) || 
					    (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_HERO_ARENA_UNIT_SETTTING) || 
					    (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND_ARENA_UNIT_SETTTING)) {
						System.Collections.Generic.List<ArmyManager.EquipUnitSlotDto> equipList = ArmyManager.instance.GetEquipList();
						EquipUnitPacket.instance.EquipUnitPacketSendMessage(equipList);
						Total_Scroll_Manager.instance.Set_Alliance_Clear();
						Total_Scroll_Manager.instance.Set_Second_Hero_Clear();
						Total_Scroll_Manager.instance.Destroy_Card();
						Game_Ui_Controller.instance.m_N_Out_Main_Frame.SetActive(false);						
						Ui_Link.instance.m_Scenario_Scroll_Back.gameObject.SetActive(true);						
						Ui_Link.instance.m_Scenario_Back_Button.gameObject.SetActive(true);						
						Ui_Link.instance.m_Scenario_Top_Button.gameObject.SetActive(true);						
						StoryMapManager.instance.SetGameTip(true);
					} 
					// For code 5009, the story map scroll state and the stage event request follow
					// from any screen; the frame is hidden here because the final check skips
					// in-game errors.
					GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_STORYMAP_SCROLL_MODE);
					m_AlertFrame.SetActive(false);
					StageEventPacket.instance.StageEventPacketSendMessage(true);
				} else {
					// Other in-game codes go to SysComManager.ErrorProcess, and this method does
					// not hide the frame for them.
					SysComManager.instance.ErrorProcess();
				}
				break;
			}
		} else if (SysComManager.instance.m_PopupType == SysComManager.ALERTPOPUP_TYPE.ALERTTWOBUTTON) {
			switch (SysComManager.instance.m_ErrorType) {
			case (SysComManager.ALERTERROR_TYPE.INAPPERROR):			
				break;
			case (SysComManager.ALERTERROR_TYPE.REVIEWTYPE):
				ModuleManager.instance.CallDRATADEXReviewCheck(1);
				ModuleManager.instance.CallDRATADEXReviewPage();
				break;
			case (SysComManager.ALERTERROR_TYPE.GAMEEXIT):	
				AndroidBackBtnManager.instance.AndroidGameExit();
				break;
			case (SysComManager.ALERTERROR_TYPE.RANKSHOP):
				if (SysComManager.instance.GetAlertErrorCode() == 5203) {
					Total_Scroll_Manager.instance.Destroy_Card();
					Total_Scroll_Manager.instance.Destroy_Temp_Card();
					ItemsInfoPacket.instance.ItemsInfoPacketSendMessage();

					Game_Ui_Controller.instance.m_N_In_Main_Frame.SetActive(false);
					Game_Ui_Controller.instance.m_N_Out_Main_Frame.SetActive(false);

					Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_TITLE, Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);
					Game_Ui_Controller.instance.Set_Arena_Init();
					BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA;
					GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_BATTLE_ARENA);
					ComeInBattlePacket.instance.ComeInBattlePacketSendMessage(0,false);
				}
				break;
			case (SysComManager.ALERTERROR_TYPE.DEFAULT):
				// Code 3211 looks up the unit by the static id stored with the popup; if no unit
				// matches, nothing happens and the stored id is not cleared.
				if (SysComManager.instance.GetAlertErrorCode() == 3211) {
					UnitTable clickUnit = TableManager.instance.GetUnitTableOnStaticId(SysComManager.instance.GetPopupStaticId());
					if (clickUnit!=null) {
						Total_Scroll_Manager.instance.Hide_Panel();
						StoryMapManager.instance.CameraView();
						
						Game_Ui_Controller.instance.m_N_In_Main_Frame.SetActive(false);
						Game_Ui_Controller.instance.m_N_Out_Main_Frame.SetActive(false);
						Game_Ui_Controller.instance.MainBar_Up_Button();
						Game_Ui_Controller.instance.TopBar_Down_Button();
						Game_Ui_Controller.instance.LMainBar_View();
						GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);					
						Game_Ui_Controller.instance.TopBar_Up_Button();
						Game_Ui_Controller.instance.LMainBar_Hide();
						Game_Ui_Controller.instance.MainBar_Down_Button();
						Game_Ui_Controller.instance.m_N_In_Main_Frame.gameObject.SetActive(false);
						
						Game_Ui_Controller.instance.Reset_Story_Scroll();						
						
						BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE;
						StoryMapManager.instance.SetStoryStageType(StoryMapManager.STORY_STAGE_TYPE.STORY_MODE);
						StoryMapManager.instance.SetGameTip(true);
						GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_STORYMAP_MODE);						
						
						GameLoopManager.instance.SetViewStoryWorld(true);
						
						StoryMapManager.instance.ReBattleValue = true;
						
						// szUnitMap is parsed as the stage number with Convert.ToInt32, so it must
						// hold an integer: "12" restarts and selects stage 12, while non-numeric
						// text throws FormatException.
						BattleManager.instance.SetReStartBattleInfo(BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE, System.Convert.ToInt32(clickUnit.szUnitMap));
						
						StoryMapManager.instance.EnterStoryMapMode();
						StageEventPacket.instance.StageEventPacketSendMessage(false);
						
						BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE;
						StoryMapManager.instance.EnterScenarioScrollSelected(StoryMapManager.STORY_STAGE_TYPE.STORY_MODE, System.Convert.ToInt32(clickUnit.szUnitMap));
						
						SysComManager.instance.SetPopupStaticId(0);
					}
				}
				break;
			case (SysComManager.ALERTERROR_TYPE.FRIENDMAXSLOT):
				FriendManager.instance.BuyFriendSlotMaxItem();
				break;
			}
		} else if (SysComManager.instance.m_PopupType == SysComManager.ALERTPOPUP_TYPE.ALERTNOTBUTTON) {
			switch (SysComManager.instance.m_ErrorType) 
			{
				case (SysComManager.ALERTERROR_TYPE.INAPPERROR):
				
					CashManager.CASH_TAB eCashHot;
					// For a button-less in-app alert, the shop view is closed the same way as for
					// code 8004, unless the last cash search tab is NONE or HOT_ITEM_PACK.
					eCashHot = SearchCashPodPacket.instance.GetSearchCashTap();
					if(eCashHot != CashManager.CASH_TAB.NONE && eCashHot != CashManager.CASH_TAB.HOT_ITEM_PACK) {
						
						GameObject oRubyBar2 = Ui_Link.instance.m_In_Menu_Bar;
						
						Total_Scroll_Manager.instance.Destroy_Card();		
						
						// 내부 메뉴바 
						oRubyBar2.gameObject.SetActive(false);
						ModuleManager.instance.CallDRATADEXMopubHiddenSize();
						
						Game_Ui_Controller.instance.MainBar_Up_Button();
						Game_Ui_Controller.instance.TopBar_Down_Button();
						Game_Ui_Controller.instance.LMainBar_View();
						GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
					}
			
				break;
			}
		}

		// The frame stays visible after in-game errors, after game exit, or when the 8020 flag is
		// set; in-game code 5009 already hid it above.
		if((SysComManager.instance.m_ErrorType != SysComManager.ALERTERROR_TYPE.INGAMEERROR) &&
		   (SysComManager.instance.m_ErrorType != SysComManager.ALERTERROR_TYPE.GAMEEXIT) &&
		   (ModuleManager.instance.GetLebiGuestToHubVillage() == false) ) {
			m_AlertFrame.SetActive(false);
		}
		// These resets run on every path past the null check, whatever branch ran, so the next
		// click sees default values unless a new alert sets them.
		SysComManager.instance.m_PopupType = SysComManager.ALERTPOPUP_TYPE.ALERTPOPUPINIT;
		SysComManager.instance.m_ErrorType = SysComManager.ALERTERROR_TYPE.DEFAULT;
		SysComManager.instance.SetPopupBackStyle(SysComManager.POPUPBACKSTYLE.NONE);
		AndroidBackBtnManager.instance.SetBtnIdxInit();
	}
}
