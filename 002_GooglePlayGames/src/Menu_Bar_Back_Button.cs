/*
 * Handles the menu bar back button by unwinding whichever screen the current game state names. The
 * state is read once, then one branch tears down that screen's cards, panels or lobby and may send
 * a packet or switch music. Branches that end in return pick their own next state, such as the
 * story map, battle lobby, tower lobby or friend list. All other branches fall through to a shared
 * tail that hides both main frames, restores the bars and sets NORMAL. Any state not listed also
 * reaches that tail.
 */
using UnityEngine;

public class Menu_Bar_Back_Button : MonoBehaviour {
	
	public void OnClick ()
	{
		ModuleManager.instance.CallDRATADEXMopubHiddenSize();
		AndroidBackBtnManager.instance.SetBtnIdxInit();
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		
		
		// GameState keeps the value from before any branch runs, so SetGameState calls inside a
		// branch do not change which branch was chosen.
		GameStateManager.GAME_STATE GameState;
		GameState = GameStateManager.instance.GetGameState ();
		
		// 인앱 진행 중지
		if( GameState == GameStateManager.GAME_STATE.VIEW_GOODS_PRODUCE_SELECT )
		{
			// Goods selection also matches the produce group below, so it ends in-app handling
			// here and then continues through that branch.
			ModuleManager.instance.CallDRATADEXInAppEnd();
		}
		
		// Produce and army inventory screens: during a stage, stage event or hero battle, going
		// back returns to the story map; otherwise the screen is torn down and the story map
		// camera restored before the shared tail.
		if(GameState == GameStateManager.GAME_STATE.VIEW_BUILD_PRODUCE_SELECT ||
		   GameState == GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY ||
		   GameState == GameStateManager.GAME_STATE.VIEW_ARMY_PRODUCE_SELECT ||
		   GameState == GameStateManager.GAME_STATE.VIEW_FARM_PRODUCE_SELECT ||
		   GameState == GameStateManager.GAME_STATE.VIEW_GOODS_PRODUCE_SELECT ){
			if( BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE ||
			    BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT ||
			    BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE ){
				Total_Scroll_Manager.instance.Destroy_Card();
				Game_Ui_Controller.instance.m_N_In_Main_Frame.SetActive( false );
				// Returning skips the shared tail, so the state stays on the story map instead of
				// NORMAL.
				GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.VIEW_STORYMAP_MODE );
				return;
			}

			// Army produce selection only hides its panel, while the other screens in this group
			// destroy their cards and equip images.
			if( GameState == GameStateManager.GAME_STATE.VIEW_ARMY_PRODUCE_SELECT )
			{
				Total_Scroll_Manager.instance.Hide_Panel();
			}
			else
			{
				// Leaving the army inventory sends the hero lock packet before the cards are
				// destroyed.
				if( GameState == GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY )
				{
					//LockPacket 전송
					ItemLockPacket.instance.HeroLockPacketSendMessage( ItemLockPacket.LOCKFUNCTION_TYPE.HERO_BACK );
				}
		
				Total_Scroll_Manager.instance.Destroy_Card ();
				Total_Scroll_Manager.instance.Destroy_Unit_Setting_EquipImage(); // 소분대 초기화  
			}
			
			StoryMapManager.instance.CameraView();
		}
		else if( GameState == GameStateManager.GAME_STATE.VIEW_SKILL_PRODUCE_SELECT )
		{
			// Pending skill upgrades block leaving: the no-save popup opens and the method returns
			// with the state unchanged; with none pending, equipment is saved and the skill frame
			// closed before the shared tail.
			if( SkillTreeManager.instance.Get_Select_Upgrade_Skill_List().Count > 0 )
			{
				Popup_UI_Controller.instance.Set_Popup_Normal( Popup_UI_Controller.Popup_Mode_Style.SKILL_SELECT_NO_SAVE_OUT, 0 );
				return;
			}else{
				SkillTreeManager.instance.Equip_Save();
				SkillTreeManager.instance.Close_Skill_Frame ();
			}
		}
		else if( GameState == GameStateManager.GAME_STATE.VIEW_BATTLE_LOBBY )
		{
			// From a stage-type battle, the lobby is destroyed and the story map shown; from any
			// other battle type, the lobby is destroyed, the main BGM restarts and the shared tail
			// runs.
			if( BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE ||
			    BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT || 
			    BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE){
				Total_Scroll_Manager.instance.Destroy_User_Battle_Lobby();
				Game_Ui_Controller.instance.m_N_In_Main_Frame.SetActive( false );
				GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.VIEW_STORYMAP_MODE );
				return;
			}
			Total_Scroll_Manager.instance.Destroy_User_Battle_Lobby();
			Sound_BGM_Manager_fix.instance.SetBGMandPlay( Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_INFANTASY, Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);
		}
		else if( GameState == GameStateManager.GAME_STATE.VIEW_BATTLE_ARENA )
		{
			Sound_BGM_Manager_fix.instance.SetBGMandPlay( Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_INFANTASY, Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);
			Ui_Link.instance.Destroy_Popup_Card();
		}
		else if( GameState == GameStateManager.GAME_STATE.VIEW_STORY_STAGE )
		{
			// The story stage goes back to story map mode in every case, clearing both sets of
			// scroll cards and the equip images first.
			Ui_Link.instance.Destroy_Card();
			Total_Scroll_Manager.instance.Destroy_Card();
			Total_Scroll_Manager.instance.Destroy_Unit_Setting_EquipImage(); // 소분대 초기화
			Game_Ui_Controller.instance.m_N_In_Main_Frame.SetActive( false );
			GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.VIEW_STORYMAP_MODE );
			return;
		}
		else if( GameState == GameStateManager.GAME_STATE.VIEW_FRIEND_UNIT_SETTING    || GameState == GameStateManager.GAME_STATE.VIEW_HERO_UNIT_SETTING ||
		   GameState == GameStateManager.GAME_STATE.VIEW_UNIT_UNIT_SETTING       || GameState == GameStateManager.GAME_STATE.VIEW_FRIEND_ARENA_UNIT_SETTTING ||
		   GameState == GameStateManager.GAME_STATE.VIEW_HERO_ARENA_UNIT_SETTTING|| GameState == GameStateManager.GAME_STATE.VIEW_SECOND_HERO_ARENA_SETTING ||
		   GameState == GameStateManager.GAME_STATE.VIEW_HERO_TOWER_SETTING      || GameState == GameStateManager.GAME_STATE.VIEW_SUB_HERO_TOWER_SETTING)
		{
			// Every unit setting state first sends the current hero and unit equip list and clears
			// the alliance and second hero, whichever screen it returns to.
			System.Collections.Generic.List<ArmyManager.EquipUnitSlotDto> equipUnitList;
			equipUnitList = ArmyManager.instance.GetEquipList();	// 히로인/유닛 장착 리스트를 가져온다.
			
			//LockPacket 전송
			EquipUnitPacket.instance.EquipUnitPacketSendMessage( equipUnitList );

			Total_Scroll_Manager.instance.Set_Alliance_Clear();
			Total_Scroll_Manager.instance.Set_Second_Hero_Clear ();

			// Destinations are tested in order: a friend screen before this one wins over battle
			// type, then stage types, then PVP or arena, then tower states; for example,
			// VIEW_HERO_TOWER_SETTING with battle type PVP lands in the battle lobby, not the
			// tower lobby.
			if( GameStateManager.instance.GetBeforeGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND || 
			    GameStateManager.instance.GetBeforeGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND_BATTLE ){
				Total_Scroll_Manager.instance.Destroy_Card ();
				Total_Scroll_Manager.instance.Destroy_Unit_Setting_EquipImage ();
				Game_Ui_Controller.instance.m_N_Out_Main_Frame.SetActive( false );
				
				FriendManager.instance.ViewFriendFrame_New();
				FriendManager.instance.ViewFriend_Scroll( FriendManager.FRIEND_TAB_NEW.TAB_1_MY_FRIEND );
            }
			else if( BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE || 
			    BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT || 
			    BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE){
				Total_Scroll_Manager.instance.Destroy_Card ();
				Game_Ui_Controller.instance.m_N_Out_Main_Frame.SetActive( false );
				// Stage battles reopen the stage scroll for their mode (the story scroll at the
				// current node, the event scroll or the hero scroll), then show the scenario back,
				// top and scroll controls.
				GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.VIEW_STORYMAP_SCROLL_MODE );

				if( BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE ){
					StoryMapManager.instance.SetStoryButton( StoryMapManager.STORY_STAGE_TYPE.STORY_MODE);
					Total_Scroll_Manager.instance.Create_Story_Stage_Scroll(StoryMapManager.instance.GetNodeNumber (), true, true);
				}else if( BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT ){
					StoryMapManager.instance.SetStoryButton( StoryMapManager.STORY_STAGE_TYPE.EVENT_MODE);
					Total_Scroll_Manager.instance.Create_Event_Stage_Scroll( true);
				}else if( BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE ){
					StoryMapManager.instance.SetStoryButton( StoryMapManager.STORY_STAGE_TYPE.HERO_MODE);
					Total_Scroll_Manager.instance.Create_Hero_Stage_Scroll();
				}

				Ui_Link.instance.m_Scenario_Scroll_Back.gameObject.SetActive(true);
				Ui_Link.instance.m_Scenario_Back_Button.gameObject.SetActive(true);
				Ui_Link.instance.m_Scenario_Top_Button.gameObject.SetActive(true);
				StoryMapManager.instance.SetGameTip( true );
			}
			else if( BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP ||
			         BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA ){
				// PVP and arena rebuild the battle lobby for the current arena id and set
				// VIEW_BATTLE_LOBBY.
				Game_Ui_Controller.instance.m_N_Out_Main_Frame.SetActive( false );
				Game_Ui_Controller.instance.m_N_In_Main_Frame.SetActive( true );
				Total_Scroll_Manager.instance.Destroy_Card ();
				Game_Ui_Controller.instance.m_N_In_Battle_Arena.gameObject.SetActive(true);
				Game_Ui_Controller.instance.m_N_In_PVP_Menu.gameObject.SetActive(false);
				Game_Ui_Controller.instance.m_N_In_Main_Menu.gameObject.SetActive(true);
				Game_Ui_Controller.instance.Menu_Bar_Option_Setting((int)Game_Ui_Controller.SCROLL_TYPE.MENU_BATTLE);
                Total_Scroll_Manager.instance.Create_User_Battle_Lobby_Scroll_Frame(BattleManager.instance.ArenaIdValue);
				GameStateManager.instance.SetGameState (GameStateManager.GAME_STATE.VIEW_BATTLE_LOBBY);
			}
			else if( GameState == GameStateManager.GAME_STATE.VIEW_HERO_TOWER_SETTING ||
			         GameState == GameStateManager.GAME_STATE.VIEW_SUB_HERO_TOWER_SETTING ){

				// With the infinity tower menu on, the state moves to the tower lobby and a
				// come-in-battle packet is sent; otherwise the tower scroll is rebuilt here and
				// the tower menu bar is set.
				if( ModuleManager.instance.GetInfinityTowerMenu () == true ){
					GameStateManager.instance.SetGameState (GameStateManager.GAME_STATE.VIEW_BATTLE_LOBBY_TOWER );
					ComeInBattlePacket.instance.ComeInBattlePacketSendMessage( 4, true );
				}else{
					Total_Scroll_Manager.instance.Destroy_Card ();
					Total_Scroll_Manager.instance.Destroy_Unit_Setting_EquipImage();
					Game_Ui_Controller.instance.m_N_Out_Main_Frame.SetActive( false );
					Game_Ui_Controller.instance.m_N_In_Main_Frame.SetActive( true );
					Game_Ui_Controller.instance.m_N_No_Have_Text.gameObject.SetActive(false);
					Game_Ui_Controller.instance.m_N_In_Main_Menu.gameObject.SetActive(true);
					Game_Ui_Controller.instance.m_N_In_Battle_Arena.gameObject.SetActive(true);
					Total_Scroll_Manager.instance.Create_Stage_Tower_Scroll_Frame();                
					GameStateManager.instance.SetGameState (GameStateManager.GAME_STATE.VIEW_BATTLE_LOBBY_TOWER );
					Game_Ui_Controller.instance.Menu_Bar_Option_Setting((int)Game_Ui_Controller.SCROLL_TYPE.MENU_STAGE_TOWER);
				}
			}
			else{
				// Any other unit setting case goes back to the town view in NORMAL, with top, main
				// and left bars restored.
				Total_Scroll_Manager.instance.Destroy_Card ();
				Total_Scroll_Manager.instance.Destroy_Unit_Setting_EquipImage();
				Game_Ui_Controller.instance.m_N_Out_Main_Frame.SetActive( false );
				Game_Ui_Controller.instance.TopBar_Down_Button ();				
				Game_Ui_Controller.instance.MainBar_Up_Button ();
				Game_Ui_Controller.instance.LMainBar_View ();
				GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.NORMAL );
			}
			// This whole branch returns, so the shared tail below never runs for unit setting
			// states.
			return;
		}else if( GameState == GameStateManager.GAME_STATE.VIEW_ITEM_INVENTORY ){
			// Item inventory tears down its cards, restores the story map camera and sends the
			// item lock packet with null lists, then reaches the shared tail.
			Total_Scroll_Manager.instance.Destroy_Card ();		
			Total_Scroll_Manager.instance.Destroy_Unit_Setting_EquipImage ();

			StoryMapManager.instance.CameraView();
			
			//LockPacket 전송
			ItemLockPacket.instance.ItemLockPacketSendMessage( ItemLockPacket.LOCKFUNCTION_TYPE.ITEM_BACK, null, null );
		}
		else if( GameState == GameStateManager.GAME_STATE.BATTLE_USER_INFO ){
			// Battle user info goes back to the battle lobby with the battle menu bar open,
			// skipping the shared tail.
			Total_Scroll_Manager.instance.Destroy_Card ();
			Game_Ui_Controller.instance.Set_Open_In_Menu_Bar( (int)Game_Ui_Controller.SCROLL_TYPE.MENU_BATTLE );
			GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.VIEW_BATTLE_LOBBY );			
			Game_Ui_Controller.instance.m_N_In_Main_Frame.SetActive( false );
			return;
		}
		else if( GameState == GameStateManager.GAME_STATE.QUEST_BUY ){
			// Quest buying destroys its cards and turns off search refresh mode before the shared
			// tail.
			Total_Scroll_Manager.instance.Destroy_Card ();
			SearchQuestPacket.instance.RefreshMode(false);
		}
		else if( GameState == GameStateManager.GAME_STATE.VIEW_HONOR_SHOP ){
			// The honor shop destroys both card sets, requests item info again and restarts the
			// main BGM.
			Total_Scroll_Manager.instance.Destroy_Card ();
            Total_Scroll_Manager.instance.Destroy_Temp_Card();
			ItemsInfoPacket.instance.ItemsInfoPacketSendMessage();
			Sound_BGM_Manager_fix.instance.SetBGMandPlay( Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_INFANTASY, Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);
		}

        // Shared tail for every branch that did not return, including states that no branch
        // matches: hides both main frames, restores the bars and sets NORMAL.
        Game_Ui_Controller.instance.m_N_In_Main_Frame.SetActive( false );
		Game_Ui_Controller.instance.m_N_Out_Main_Frame.SetActive( false );
		Game_Ui_Controller.instance.MainBar_Up_Button ();
		Game_Ui_Controller.instance.TopBar_Down_Button ();
		Game_Ui_Controller.instance.LMainBar_View ();
		GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.NORMAL );
	}
	
	
}
