/*
 * Declares the integer-backed enums for menu screens and tabs, plus controller methods used after
 * a battle ends and when the build menu checks a building. CheckFinishQuest walks QuestManager's
 * quest list, hangs a completion image on the matching quest panel for each finished quest, and
 * collects every image in m_Quest_Image. SetReBattleSetting and SetOutTowerSetting both read
 * BattleManager's restart info, act on its battle type, and finish by setting GameLoopManager's
 * story-world, PVP and story-rebattle flags to false; SetReBattleSetting reads those flags before
 * clearing them. BuildingLevelMaxCheck combines the player level with per-type checks to say
 * whether a building can still be placed.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class Game_Ui_Controller : MonoBehaviour {

	/// <summary>
	/// Menu identifiers; callers cast them to int for Set_Open_In_Menu_Bar and
	/// Set_Open_Out_Menu_Bar. The numbering has gaps (no 13, 15, 16 or 19), so a value cannot serve
	/// as a dense array index.
	/// </summary>
	public enum SCROLL_TYPE
	{
        MENU_NORMAL                             = 0, 
        MENU_EXIT                               = 1,
        MENU_QUEST                              = 2,
        MENU_STORY                              = 3,
        MENU_BATTLE                             = 4,
        MENU_COIN                               = 5,
        MENU_ITEM                               = 6,
        MENU_SOILDER                            = 7,
        MENU_BUILD                              = 8,
        MENU_COPR                               = 9,
        MENU_MAKESOLDIER                        = 10,
        MENU_SKILL							    = 11,
		MENU_BATTLE_USER_INFO				    = 12,
		MENU_SOLDIER_SETTING					= 14,
		MENU_STORY_STAGE					    = 17,
		MENU_STORY_SOLDIER_SETTING			    = 18,
        MENU_CASH_PRESENT						= 20,
		MENU_ARENA							    = 21,
		MENU_ARENA_SOLDIER_SETTING			    = 22,
		MENU_HONOR_SHOP						    = 23,
		MENU_STORY_END_VIEW					    = 24,
		MENU_OPTION							    = 25,
		MENU_RANKING						    = 26,
		MENU_STORY_END_REBATTLE				    = 27,
		MENU_CASH_SHOP						    = 28,
		MENU_POWER_UP_BUILD					    = 29,
		MENU_STAGE_TOWER					    = 30,
		MENU_SOLDIER_STAMINA_GAUGE			    = 31,
		MENU_STORY_FADE						    = 32,
	};
	
	/// <summary>
	/// The five equipment tabs use 31 to 35, the same numbers ITEM_TAB gives its equipment tabs,
	/// while the two top-level tabs sit at 61 and 62.
	/// </summary>
	public enum TROPHY_TAB
	{
		TROPHY_TAB							        = 61,
		TROPHY_RANK_TAB							    = 62,
		TROPHY_TAB_WEAPON							= 31, 
        TROPHY_TAB_HEAD								= 32, 
        TROPHY_TAB_ARMOR							= 33, 
        TROPHY_TAB_FOOTWEAR							= 34, 
        TROPHY_TAB_RING								= 35, 
	}

    /// <summary>
    /// Build menu tab identifiers, numbered 11 to 16.
    /// </summary>
    public enum BUILD_TAB
    {
        HOUSE_FARM_BUILDING                     = 11,
        BUSINESS_BUILDING                       = 12,
        ARMY_BUILDING                           = 13,
        MAGIC_BUILDING                          = 14,
        DECORATION_BUILDING                     = 15,
        MAP_EXPANSION_BUILDING                  = 16,
    }
    
    public enum UNIT_TAB
    {
        NONE_0_TAB                              = 0,
        HUMAN_1_TAB                             = 1, 
        ELF_2_TAB                               = 2,
        BEAST_3_TAB                             = 3,
        DARK_4_TAB                              = 4,
        ANGLE_5_TAB                             = 5,
        HERO_6_TAB                              = 6,
        UNIT_7_TAB                              = 7,
    }
    public enum ITEM_TAB
    {
        ITEM_TAB_ALL                            = 0,
        ITEM_TAB_WEAPON                         = 31,
        ITEM_TAB_HEAD                           = 32,
        ITEM_TAB_ARMOR                          = 33,
        ITEM_TAB_FOOTWEAR                       = 34,
        ITEM_TAB_RING                           = 35,
        ITEM_TAB_USEITEM                        = 36,
    }
    
    public enum SKILL_TAB
	{
        SKILL_TAB_MAGIC                         = 1,
        SKILL_TAB_HERO                          = 2,
        SKILL_TAB_UNIT_TEAM                     = 3,
        SKILL_TAB_ECONOMY                       = 4,
		SKILL_POPUP								= 5,
	}

	public enum CASH_ITEM_TAPTYPE
	{
		ITEM_TAPJOY                             = 1,
		ITEM_GEM_PACK                           = 41,
		ITEM_COIN_PACK                          = 42,
		ITEM_ENERGY_PACK                        = 43,
		ITEM_BOOST_PACK                         = 44,
    
	}

    /// <summary>
    /// Adds a completion image for each quest whose progress count has reached its target and whose
    /// iQuestStep is 2 or 3. The target comes from a different source per category: category 0 uses
    /// the main quest table, 1 uses QuestManager's sub quest cache, and any other value uses the
    /// level quest table. Quests with a static id of -1 or less are skipped. Images are appended to
    /// m_Quest_Image; this method only adds to that list.
    /// </summary>
    public void CheckFinishQuest()
    {
        // Numbers sub quests (category 1 with a valid id) in list order, starting at 1, to pick
        // which of the three sub quest panels gets the image. It advances for each such quest
        // whether or not it is complete, so the second sub quest in the list maps to
        // m_Quest_Sub_02 even when the first is unfinished.
        int iSubQuestImageIndex = 1;

        List<QuestManager.QuestDto> QuestListInfo = QuestManager.instance.GetQuestInfo();

        for (int i = 0; i < QuestListInfo.Count; i++)
        {
            int iOldquestCount = QuestListInfo[i].iCount;

            if (QuestListInfo[i].iQuestCategory == 0)
            {
                if (QuestListInfo[i].iStaticQuestId > -1)
                {
                    // A count of 5 against a table count of 5 passes; 4 against 5 does not.
                    int iQuestTableCount = TableManager.instance.GetQuestMainTableOnStaticID(QuestListInfo[i].iStaticQuestId).iCount;
                    if (iOldquestCount >= iQuestTableCount)
                    {
                        if (QuestListInfo[i].iQuestStep == 2 || QuestListInfo[i].iQuestStep == 3)
                        {
                            // The prefab is loaded from Resources on each match. The instance is
                            // then reparented and given the prefab's own local position and scale,
                            // so its placement inside the panel comes from the prefab, not from
                            // the position passed to Instantiate.
                            GameObject m_Reward_Image_Inst_Obj_prefab = Resources.Load("Prefab/UI_Prefrb/02_Quest/quest_Complete") as GameObject;
                            GameObject m_Reward_Image_Inst_Obj = Instantiate(m_Reward_Image_Inst_Obj_prefab, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;

                            m_Reward_Image_Inst_Obj.transform.parent = m_Quest_Main.transform;

                            m_Reward_Image_Inst_Obj.transform.localPosition = m_Reward_Image_Inst_Obj_prefab.transform.localPosition;
                            m_Reward_Image_Inst_Obj.transform.localScale = m_Reward_Image_Inst_Obj_prefab.transform.localScale;

                            m_Quest_Image.Add(m_Reward_Image_Inst_Obj);
                        }
                    }
                }
            }
            else if (QuestListInfo[i].iQuestCategory == 1)
            {
                if (QuestListInfo[i].iStaticQuestId > -1)
                {
                    int iQuestSubTableCount = QuestManager.instance.FindQuestSubCacheInfo(QuestListInfo[i].iStaticQuestId).iCount;
                    if (iOldquestCount >= iQuestSubTableCount)
                    {
                        if (QuestListInfo[i].iQuestStep == 2 || QuestListInfo[i].iQuestStep == 3)
                        {
                            GameObject m_Reward_Image_Inst_Obj_prefab = Resources.Load("Prefab/UI_Prefrb/02_Quest/quest_Complete") as GameObject;
                            GameObject m_Reward_Image_Inst_Obj = Instantiate(m_Reward_Image_Inst_Obj_prefab, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
                            // A fourth or later sub quest matches none of the three branches, so
                            // its image stays where Instantiate put it, at the scene root.
                            if (iSubQuestImageIndex == 1)
                            {
                                m_Reward_Image_Inst_Obj.transform.parent = m_Quest_Sub_01.transform;
                            }
                            else if (iSubQuestImageIndex == 2)
                            {
                                m_Reward_Image_Inst_Obj.transform.parent = m_Quest_Sub_02.transform;
                            }
                            else if (iSubQuestImageIndex == 3)
                            {
                                m_Reward_Image_Inst_Obj.transform.parent = m_Quest_Sub_03.transform;
                            }
                            m_Reward_Image_Inst_Obj.transform.localPosition = m_Reward_Image_Inst_Obj_prefab.transform.localPosition;
                            m_Reward_Image_Inst_Obj.transform.localScale = m_Reward_Image_Inst_Obj_prefab.transform.localScale;

                            m_Quest_Image.Add(m_Reward_Image_Inst_Obj);
                        }
                    }
                    iSubQuestImageIndex++;
                }
            }
            else
            {
                if (QuestListInfo[i].iStaticQuestId > -1)
                {
                    int iQuestLevelTableCount = TableManager.instance.GetQuestLevelTableOnStaticID(QuestListInfo[i].iStaticQuestId).iCount;
                    if (iOldquestCount >= iQuestLevelTableCount)
                    {
                        if (QuestListInfo[i].iQuestStep == 2 || QuestListInfo[i].iQuestStep == 3)
                        {
                            GameObject m_Reward_Image_Inst_Obj_prefab = Resources.Load("Prefab/UI_Prefrb/02_Quest/quest_Complete") as GameObject;
                            GameObject m_Reward_Image_Inst_Obj = Instantiate(m_Reward_Image_Inst_Obj_prefab, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;

                            m_Reward_Image_Inst_Obj.transform.parent = m_Quest_Level.transform;

                            m_Reward_Image_Inst_Obj.transform.localPosition = m_Reward_Image_Inst_Obj_prefab.transform.localPosition;
                            m_Reward_Image_Inst_Obj.transform.localScale = m_Reward_Image_Inst_Obj_prefab.transform.localScale;

                            m_Quest_Image.Add(m_Reward_Image_Inst_Obj);
                        }
                    }
                }
            }
        }
	}

	
	/// <summary>
	/// Hides the top bar, the left main bar and the main bar by calling their toggle methods in
	/// this order.
	/// </summary>
	public void SetMainBarHide()
	{
        TopBar_Up_Button();
		LMainBar_Hide();
		MainBar_Down_Button();
			
	}
	
	/// <summary>
	/// Sub menu variant: lowers both sub bars and the main move bar in addition to the top and left
	/// bars.
	/// </summary>
	public void SetSubBarHide()
	{
		SubBar_Down_Button();
		SubBar_Right_Down_Button();
		TopBar_Up_Button();
		LMainBar_Hide();
		Main_Move_Bar_Down_Button();
	}

	/// <summary>
	/// Returns from a battle to the main frame. If the restart info records an unlimited tower
	/// battle, the stage id goes to the popup controller and ComeInBattlePacket is sent with 0 and
	/// false. For every battle type, the method then shows the main frame, hides the no-have text
	/// and the PVP menu, and clears the three view flags.
	/// </summary>
	public void SetOutTowerSetting()
	{
		BattleManager.ReStartBattleInfo tempReStartBattleInfo = BattleManager.instance.GetReStartBattleInfo();

		BattleManager.BATTLE_TYPE szTempBattleType = tempReStartBattleInfo.m_BattleType;

		int iTempStageID = tempReStartBattleInfo.iStaticStageId;

		if(szTempBattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER)
		{
			if(BattleManager.instance.GetReStartBattleInfo().m_BattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER)
			{
				Popup_UI_Controller.instance.SetStaticNumber(iTempStageID);
				ComeInBattlePacket.instance.ComeInBattlePacketSendMessage(0, false);
			}
		}
		
		m_N_In_Main_Frame.SetActive(true);
		m_N_No_Have_Text.gameObject.SetActive(false);
		m_N_In_PVP_Menu.gameObject.SetActive(false);
		
		GameLoopManager.instance.SetViewStoryWorld(false);
		GameLoopManager.instance.SetViewPVP(false);
		GameLoopManager.instance.SetViewStoryReBattle(false);
	}

	/// <summary>
	/// Restores the screen the player came from when a battle is replayed, based on the battle type
	/// stored in BattleManager's restart info. Stage, event stage and hero battles reopen story
	/// menus according to GameLoopManager's view flags, while arena and unlimited tower battles
	/// rebuild their own setting screens. The flags are read before the last three calls reset them
	/// to false, so they reflect the state before this call.
	/// </summary>
	public void SetReBattleSetting()
	{
		BattleManager.ReStartBattleInfo tempReStartBattleInfo = BattleManager.instance.GetReStartBattleInfo();

		BattleManager.BATTLE_TYPE szTempBattleType = tempReStartBattleInfo.m_BattleType;

		int iTempStageID = tempReStartBattleInfo.iStaticStageId;

		if (szTempBattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE || szTempBattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT || szTempBattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
		{
			BattleManager.instance.BattleTypeValue = szTempBattleType;
			
			// The story world flag and the rebattle flag are checked separately, so when both are
			// set, both menus are opened.
			if(GameLoopManager.instance.GetViewStoryWorld() == true)
			{
                 Game_Ui_Controller.instance.Set_Open_In_Menu_Bar((int)Game_Ui_Controller.SCROLL_TYPE.MENU_STORY_END_VIEW);
			}

			if(GameLoopManager.instance.GetViewStoryReBattle() == true)
			{
				Game_Ui_Controller.instance.Set_Open_In_Menu_Bar((int)Game_Ui_Controller.SCROLL_TYPE.MENU_STORY_END_REBATTLE);
				
				// Each stage kind reopens its own entry point with the saved stage id. Normal
				// stages go through the scenario scroll; event stages select the stage and switch
				// to the story stage view; hero battles switch to the hero arena setting view.
				if(szTempBattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE)
				{
					StoryMapManager.instance.EnterScenarioScrollSelected(StoryMapManager.STORY_STAGE_TYPE.STORY_MODE, iTempStageID);
				}
				else if(szTempBattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT)
				{
					StoryManager.instance.SelectStageNumber(iTempStageID);
					
					StoryMapManager.instance.SetStoryStageType(StoryMapManager.STORY_STAGE_TYPE.EVENT_MODE);
					GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.VIEW_STORY_STAGE );
					
					FriendListPacket.instance.FriendListPacketSendMessage(true);
				}
				else if(szTempBattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
				{
					Popup_UI_Controller.instance.SetStaticNumber(5);
					Popup_UI_Controller.instance.SetSecondStaticNumber(5);
					
					StoryManager.instance.SelectStageNumber(iTempStageID);
					StoryMapManager.instance.SetStoryStageType(StoryMapManager.STORY_STAGE_TYPE.HERO_MODE);
					
					GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.VIEW_SECOND_HERO_ARENA_SETTING );
					FriendListPacket.instance.FriendListPacketSendMessage(true);
				}
			}
		}
		else if(szTempBattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA)
		{
			if(BattleManager.instance.GetReStartBattleInfo().m_BattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA)
			{
				// Arena: switches the BGM to the title track, enters the arena view, and sends
				// ComeInBattlePacket with the saved stage id and true. It then shows the main
				// frame with the no-have text and PVP menu hidden.
				Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_TITLE,Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);
				GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.VIEW_BATTLE_ARENA );
				
				ComeInBattlePacket.instance.ComeInBattlePacketSendMessage(iTempStageID, true);
				
				m_N_In_Main_Frame.SetActive(true);
				m_N_No_Have_Text.gameObject.SetActive(false);
				m_N_In_PVP_Menu.gameObject.SetActive(false);
			}
		}
		else if(szTempBattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER)
		{
			if(BattleManager.instance.GetReStartBattleInfo().m_BattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER)
			{
				// Unlimited tower: requests tower data, loads the saved tower unit setup, and
				// removes open cards and menus. It then rebuilds the tower setting screen with its
				// hero and equipment frames and enters the hero tower setting state.
				ComeInTowerPacket.instance.ComeInTowerPacketSendMessage();
				Total_Scroll_Manager.instance.LoadInfinityTowerUnitInfo(ArmyManager.SAVE_STAGE_TYPE.INFINITYTOWER);
				
				Ui_Link.instance.Destroy_Popup_Card();
				Total_Scroll_Manager.instance.Destroy_Card();
				Game_Ui_Controller.instance.Set_Close_In_Menu_Bar();
				
				// The popup gets the stage after the saved one, so a saved iTowerStageId of 1004
				// becomes 1005.
				int iTempTowerStageId = BattleManager.instance.GetReStartBattleInfo().iTowerStageId + 1;
				
				Popup_UI_Controller.instance.SetStaticNumber(BattleManager.instance.GetReStartBattleInfo().iStaticStageId);
				Popup_UI_Controller.instance.SetSecondStaticNumber(iTempTowerStageId);
				
				Total_Scroll_Manager.instance.Setting_Unit_EquipList(ArmyManager.instance.GetUnitInfoEquipList());
				
				Game_Ui_Controller.instance.Set_Open_Out_Menu_Bar((int)Game_Ui_Controller.SCROLL_TYPE.MENU_STAGE_TOWER,BattleManager.instance.GetReStartBattleInfo().iStaticStageId, null);
				
				Game_Ui_Controller.instance.Reset_Setting_Scroll();
				
				Total_Scroll_Manager.instance.Create_Setting_Tower_Hero_Scroll_Frame();
				Total_Scroll_Manager.instance.Destroy_Unit_Setting_EquipImage();
				Total_Scroll_Manager.instance.Create_Tower_Setting_Equip_Frame(5);
				
				BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER;
				
				GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.VIEW_HERO_TOWER_SETTING );
				
				// Stores the last floor per user under the user key plus InfinityTowerLastFloor.
				// The floor is the next stage id modulo 1000, minus 1, capped at the tower table
				// size minus 3. With 50 table entries, stage 1005 gives 4, while stage 1050 gives
				// 49, which exceeds 47 and is stored as 47.
				PlayerPrefs.SetInt(UserManager.instance.GetUserKey()+"InfinityTowerLastFloor",((iTempTowerStageId%1000-1) > TableManager.instance.GetStageTowerTableMap().Count-3) ? TableManager.instance.GetStageTowerTableMap().Count-3:(iTempTowerStageId%1000-1) );
			}
		}

		GameLoopManager.instance.SetViewStoryWorld(false);
		GameLoopManager.instance.SetViewPVP(false);
		GameLoopManager.instance.SetViewStoryReBattle(false);
	}

	
	/// <summary>
	/// Returns true when the building with this static id can still be built. First, the level
	/// required by the build table must not exceed the player's level; otherwise the method returns
	/// false at once. Types 4, 7, 3 and 2 then defer to the farm, circle, business and population
	/// checks, and the last three also call a per-building type check with false. Every other type
	/// compares the number owned with the table's maximum count.
	/// </summary>
	public bool BuildingLevelMaxCheck(int BuildingID)
	{
		BuildTable tempBuildTable = TableManager.instance.GetBuildTableOnStaticId(BuildingID);
		
		int iTempLevel = Game_Ui_Controller.instance.GetLevel();
		int iTempCoin  = Game_Ui_Controller.instance.GetCoin();
		int iTempGem   = Game_Ui_Controller.instance.GetGem();
		
		int iBuildType = tempBuildTable.iBuildingType;
		int build_Level = tempBuildTable.iBuildLevel;
		
		if(build_Level <= iTempLevel)
		{
			if(iBuildType == 4)
			{
				if(Game_Ui_Controller.instance.GetFarmCheck() == true)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else if(iBuildType == 7)
			{
				if(Game_Ui_Controller.instance.GetCircleCheck() == true)
				{
					if(Game_Ui_Controller.instance.GetCircleTypeCheck(BuildingID, false) == true)
					{
						return true;
					}
					else
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			else if(iBuildType == 3)
			{
				if(Game_Ui_Controller.instance.GetBusinessCheck() == true)
				{
					if(Game_Ui_Controller.instance.GetBusinessTypeCheck(BuildingID, false) == true)
					{
						return true;
					}
					else
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			else if(iBuildType == 2)
			{
				if(Game_Ui_Controller.instance.GetPopulCheck() == true)
				{
					if(Game_Ui_Controller.instance.GetPopulTypeCheck(BuildingID, false) == true)
					{
						return true;
					}
					else
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			else
			{
				int iTempMaxCount = tempBuildTable.iBuildMaxCount;
				int iTempOwnCount = Total_Scroll_Manager.instance.Max_Table_Build_Count(BuildingID);
			
				// Owning the maximum or more blocks building: with a maximum of 3, owning 3
				// returns false and owning 2 returns true.
				if(iTempOwnCount >= iTempMaxCount) 
				{
					return false;
				}
				else
				{
					return true;
				}
			}
		}
		else
		{
			return false;
		}
	}
}
