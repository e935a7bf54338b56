/*
 * Opens and closes the in-game menu screens and fills their panels for the menu type the caller
 * passes in. Set_Open_In_Menu_Bar moves the surrounding bars aside and hides every sub-panel. It
 * then calls Menu_Bar_Option_Setting to fill the bottom bar, and after that its own switch turns
 * on the one panel the type needs and sets the game state. Most panel parts are found by walking
 * child transforms and comparing GameObject names, so a renamed scene object is skipped without
 * any error. ItemEquipSetting owns m_N_Item_Equip_List: each call destroys the icons the previous
 * call created before building new ones. The upgrade, gacha and friend openers send a server
 * packet after showing their frames.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;


public partial class Game_Ui_Controller : MonoBehaviour
{
    // 메뉴 문을 닫는다.
    public void Set_Close_Out_Menu_Bar()
    {
        // Only the outer frame is hidden; the bars, the game state and the inner frame are left as
        // they are.
        m_N_Out_Main_Frame.gameObject.SetActive(false);
    }

    // 메뉴 문을 연다.
    public void Set_Open_In_Menu_Bar(int Type)
    {
        // The int is cast without a range check, so a value outside SCROLL_TYPE is stored as is
        // and matches no case in either switch below.
        m_N_Scroll_Type = (SCROLL_TYPE)Type;
        In_ScrollReset();

        // For these three types the bars stay where they are; every other type moves some bars out
        // of the way before the panel opens.
        if (Type == (int)SCROLL_TYPE.MENU_SKILL || Type == (int)SCROLL_TYPE.MENU_HONOR_SHOP || Type == (int)SCROLL_TYPE.MENU_STORY_FADE)
        {
            //메인바를 항상 보이게 변경요청
        }
        else
        {
            // Tower, arena and battle move only the top bar, left main bar and main bar, and leave
            // the sub bars alone. All other types also push down both sub bars and the moving main
            // bar.
            if (Type == (int)SCROLL_TYPE.MENU_STAGE_TOWER || Type == (int)SCROLL_TYPE.MENU_ARENA || Type == (int)SCROLL_TYPE.MENU_HONOR_SHOP || Type == (int)SCROLL_TYPE.MENU_BATTLE)
            {
                TopBar_Up_Button();
                LMainBar_Hide();
                MainBar_Down_Button();
            }
            else
            {

                SubBar_Down_Button();
                SubBar_Right_Down_Button();
                TopBar_Up_Button();

                LMainBar_Hide();
                Main_Move_Bar_Down_Button();
                MainBar_Down_Button();
            }
        }



        // The background and push-bar states are set before the inner frame is shown, so the frame
        // never appears with them still on.
        Alpha_BackGround_Button(false);

        SetPushMenuBar(false);
        m_N_In_Main_Frame.gameObject.SetActive(true);

        // Every type-specific panel is turned off here so that each case below only has to turn on
        // its own; without this a panel from the previously opened menu would stay visible.
        m_N_In_Main_Menu.gameObject.SetActive(true);
        m_N_In_Battle_Arena.gameObject.SetActive(false);
        m_N_In_BattleWait_Bar.gameObject.SetActive(false);
        m_N_In_Building_Bar.gameObject.SetActive(false);
        m_N_In_Goods_Bar.gameObject.SetActive(false);
        m_N_In_Item_Bar.gameObject.SetActive(false);
        m_N_In_Honor_Shop_Bar.gameObject.SetActive(false);
        m_N_In_Solider_Bar.gameObject.SetActive(false);
        m_N_In_Scenario_Bar.gameObject.SetActive(false);
        m_N_In_PVP_Menu.gameObject.SetActive(false);

        // The "no have" text starts hidden; only the item case turns it back on, when the
        // inventory is empty.
        m_N_No_Have_Text.gameObject.SetActive(false);

        m_N_In_Skill_Menu.gameObject.SetActive(false);
        m_N_In_Skill_Main_Menu.gameObject.SetActive(false);

        // The bottom bar is filled before the switch below, so the item menu's equipped-slot icons
        // already exist when the item list is built.
        Menu_Bar_Option_Setting(Type);

        switch ((SCROLL_TYPE)Type)
        {
            case SCROLL_TYPE.MENU_SKILL:
                m_N_In_Skill_Menu.gameObject.SetActive(true);
                m_N_In_Skill_Main_Menu.gameObject.SetActive(true);

                

                // The magic tab is selected, then the equip list is saved, then the skill system
                // is built for that same tab, in this order.
                Set_Skill_Button_Setting(SKILL_TAB.SKILL_TAB_MAGIC);
                SkillTreeManager.instance.Setting_Save_EquipList();
                SkillTreeManager.instance.Create_Skill_System(SKILL_TAB.SKILL_TAB_MAGIC);

                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_SKILL_PRODUCE_SELECT);
                break;

            case SCROLL_TYPE.MENU_STORY_STAGE:
                m_N_In_Scenario_Bar.gameObject.SetActive(true);
                // The node number comes from StoryMapManager, and its table row must exist,
                // because StoryInfo is used below without a null check.
                StoryNodeTable StoryInfo = TableManager.instance.GetStoryNodeTableOnStaticId(StoryMapManager.instance.GetNodeNumber());

                // Without the includeInactive argument, Unity returns only active children, so an
                // inactive name label is not updated.
                Transform[] tm_Data = m_N_In_Scenario_Bar.GetComponentsInChildren<Transform>();

                foreach (Transform tm in tm_Data)
                {
                    // Both labels get the same node name; a child matching neither name is left
                    // untouched.
                    if (tm.name == "Label(Node_Name)_1")
                    {
                        tm.GetComponent<UILabel>().text = StoryInfo.szNodeName;
                        LocalizeManager.instance.SetLaocalizeFont(tm.gameObject);
                    }

                    if (tm.name == "Label(Node_Name)_2")
                    {
                        tm.GetComponent<UILabel>().text = StoryInfo.szNodeName;
                        LocalizeManager.instance.SetLaocalizeFont(tm.gameObject);
                    }
                }

                break;

			case SCROLL_TYPE.MENU_STORY:
				// The inner frame is closed again right after being opened, because the story map
				// takes over the screen instead of a menu panel.
				MainBar_Down_Button ();
				m_N_In_Main_Frame.gameObject.SetActive( false );
				Reset_Story_Scroll ();
                
                // The battle type and story stage type are set before EnterStoryMapMode, so the
                // map opens in stage/story mode.
                BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE;
                StoryMapManager.instance.SetStoryStageType(StoryMapManager.STORY_STAGE_TYPE.STORY_MODE);
                StoryMapManager.instance.SetGameTip(true);

                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_STORYMAP_MODE);
                StoryMapManager.instance.EnterStoryMapMode();

                // The tutorial step is pushed only while tutorial mode is on.
                if (Tutorial.instance.Tutorial_Mode_Flag() == true)
                {
                    Tutorial.instance.Push_Button(Tutorial.TUTORIAL_TYPE.STORY);                    
                }

                
				StageEventPacket.instance.StageEventPacketSendMessage ( false );
				break;

			case SCROLL_TYPE.MENU_STORY_END_VIEW:
				
				m_N_In_Main_Frame.gameObject.SetActive( false );

                
                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_STORYMAP_MODE);
                StoryMapManager.instance.EnterStoryMapMode();
                
                // The map mode follows the battle that is being restarted. Stage maps to story
                // mode, stage event to event mode and hero battle to hero mode; any other battle
                // type leaves the stage type and button as they were.
                if (BattleManager.instance.GetReStartBattleInfo().m_BattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE)
                { StoryMapManager.instance.SetStoryStageType(StoryMapManager.STORY_STAGE_TYPE.STORY_MODE); StoryMapManager.instance.SetStoryButton(StoryMapManager.STORY_STAGE_TYPE.STORY_MODE); }
                if (BattleManager.instance.GetReStartBattleInfo().m_BattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT)
                { StoryMapManager.instance.SetStoryStageType(StoryMapManager.STORY_STAGE_TYPE.EVENT_MODE); StoryMapManager.instance.SetStoryButton(StoryMapManager.STORY_STAGE_TYPE.EVENT_MODE); }
                if (BattleManager.instance.GetReStartBattleInfo().m_BattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
                { StoryMapManager.instance.SetStoryStageType(StoryMapManager.STORY_STAGE_TYPE.HERO_MODE); StoryMapManager.instance.SetStoryButton(StoryMapManager.STORY_STAGE_TYPE.HERO_MODE); }

                break;

			case SCROLL_TYPE.MENU_STORY_END_REBATTLE:
                // The re-battle flag is raised before the map is entered, and this path always
                // uses story mode whatever the last battle was.
                StoryMapManager.instance.ReBattleValue = true;
				m_N_In_Main_Frame.gameObject.SetActive( false );
                StoryMapManager.instance.SetStoryStageType(StoryMapManager.STORY_STAGE_TYPE.STORY_MODE);

                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_STORYMAP_MODE);
                StoryMapManager.instance.EnterStoryMapMode();
                
                break;

			case SCROLL_TYPE.MENU_ARENA:
				// The arena swaps the general main menu for the PVP menu.
				m_N_In_Main_Menu.gameObject.SetActive(false);
				m_N_In_PVP_Menu.gameObject.SetActive(true);

				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_BATTLE_ARENA);
				break;

            case SCROLL_TYPE.MENU_BATTLE:
				// When offline, the game loop jumps straight to battle init without showing the
				// wait bar. When online, the wait bar and lobby state are shown instead.
				if (SettingManager.instance.m_eSetNetState == SettingManager.NETWORK.OFF_LINE) {
					GameLoopManager.instance.SetGameState(GameLoopManager.INIT_STEP.INIT_BATTLE);
				}else
				{
	                m_N_In_BattleWait_Bar.gameObject.SetActive(true);
	                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_BATTLE_LOBBY);
				}

                // The friend battle type is set on both paths, after the state change.
                BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND;
                break;

            case SCROLL_TYPE.MENU_COIN:
                m_N_In_Goods_Bar.gameObject.SetActive(true);
                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_GOODS_PRODUCE_SELECT);
                ModuleManager.instance.CallDRATADEXMopubShowSize();
                break;

            case SCROLL_TYPE.MENU_ITEM:
                m_N_In_Item_Bar.gameObject.SetActive(true);
                // The return value is used only as a count test: zero or less shows the "no card"
                // text, and anything above zero hides it.
                int Item_Have_Flag = Total_Scroll_Manager.instance.Create_Inven_Item_Scroll_Frame((int)ITEM_TAB.ITEM_TAB_ALL);
                Reset_Item_Scroll();

                if (Item_Have_Flag <= 0)
                {
                    m_N_No_Have_Text.gameObject.SetActive(true);
                    LocalizeManager.instance.SetLocalTextKey(m_N_No_Have_Text.gameObject, String_Define.T_String.TB_NO_CARD);
                }
                else
                {
                    m_N_No_Have_Text.gameObject.SetActive(false);
                }

                // The ALL tab is marked pushed after the list is built for that same tab, so the
                // tab and the list agree.
                Set_Item_Tab_Push_Number((int)ITEM_TAB.ITEM_TAB_ALL);    
                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_ITEM_INVENTORY);
                break;

            case SCROLL_TYPE.MENU_HONOR_SHOP:
                m_N_In_Honor_Shop_Bar.gameObject.SetActive(true);
                
                // The "new" badge mirrors GetRankShopReward on every opening, so it also hides
                // again once that returns false.
                if (RankingShopManager.instance.GetRankShopReward() == true)
                {
                    m_HonorRankRewardNew.SetActive(true);
                }
                else
                {
                    m_HonorRankRewardNew.SetActive(false);
                }
                

                LocalizeManager.instance.SetLocalTextKey(m_N_HonorShopTitle_Text.gameObject, String_Define.T_String.TB_RANKSHOP_RANKSHOP_TITLE);
                LocalizeManager.instance.SetLocalTextKey(m_N_HonorShopWinShop_Text.gameObject, String_Define.T_String.TB_WINNER_RWARD);
                LocalizeManager.instance.SetLocalTextKey(m_N_HonorShopRewardShop_Text.gameObject, String_Define.T_String.TB_RANKING_REWARD);

                // Only the font is set on the timer label; its text is driven by the timer that
                // Set_HonorShopTimer attaches.
                LocalizeManager.instance.SetLaocalizeFont(m_N_HonorShopTimer_Text.gameObject);
                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_HONOR_SHOP);

                break;

            case SCROLL_TYPE.MENU_SOILDER:
                m_N_In_Solider_Bar.gameObject.SetActive(true);
                // The soldier menu sets the battle type to PVP as soon as it opens.
                BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP;

                // includeInactive is true here, so Hero_Select is found and activated even while
                // it is inactive.
                Transform[] tm_data = m_N_In_Solider_Bar.GetComponentsInChildren<Transform>(true);


                foreach (Transform tm in tm_data)
                {
                    if (tm.name == "Hero_Select")
                    {
                        tm.gameObject.SetActive(true);
                    }

                    if (tm.name == "Unit_Select")
                    {
                        tm.gameObject.SetActive(false);
                    }
                }

                // The hero list and the team bar, as the item menu builds its list above.
                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY);
                // The hero tab is chosen and the equip list is handed over before the equip and
                // hero frames are built from them.
                Set_Unit_Hero_Tab(UNIT_TAB.HERO_6_TAB);
                Set_Unit_Button_Setting(UNIT_TAB.HERO_6_TAB);
                Total_Scroll_Manager.instance.Setting_Unit_EquipList(ArmyManager.instance.GetUnitInfoEquipList());
                Total_Scroll_Manager.instance.Create_Inven_Unit_Setting_Equip_Frame(4);
                Total_Scroll_Manager.instance.Create_Hero_Scroll_Frame(UNIT_TAB.HERO_6_TAB);
                Reset_Hero_Scroll();
                break;

            // Both build types share the same panel and state.
            case SCROLL_TYPE.MENU_BUILD:
			case SCROLL_TYPE.MENU_POWER_UP_BUILD:
                m_N_In_Building_Bar.gameObject.SetActive(true);
                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_BUILD_PRODUCE_SELECT);
                ModuleManager.instance.CallDRATADEXMopubShowSize();
                break;
        }
    }

    // 메뉴 문을 닫는다.
    public void Set_Close_In_Menu_Bar()
    {
        // Only the inner frame is hidden; bars moved aside on opening are not restored here.
        m_N_In_Main_Frame.gameObject.SetActive(false);
    }

    
    public void Set_HonorShopTimer(int SaleToDate)
    {
        // Any earlier temporary timer object is destroyed first, then a limit timer is started
        // from SaleToDate, and its display is pointed at the honor shop timer label.
        TimerManager.instance.DestroyTempTimerObj();
        TimerManager.instance.InitLimitTimer(SaleToDate);

        TimerManager.instance.SetTimerDisplayObj(m_N_HonorShopTimer_Text.gameObject);

        
    }
    //메뉴바로 들어갈때 세팅하는 정보
    public void Menu_Bar_Option_Setting(int Type)
    {

        // All seven bottom bars are hidden first, so at most the ones a case turns on are visible.
        // Types without a case, such as the story types, end with no bottom bar.
        m_N_In_Bottom_Normal_Menu.gameObject.SetActive(false);        //아이템/건물/뽑기
        m_N_In_Bottom_Item_Menu.gameObject.SetActive(false);          //아이템
        m_N_In_Bottom_Unit_Menu.gameObject.SetActive(false);         //유닛
        m_N_In_Bottom_Skill_Menu.gameObject.SetActive(false);         //스킬
        m_N_In_Bottom_Honor_Menu.gameObject.SetActive(false);       //명예상점
        m_N_In_Bottom_Battle_Menu.gameObject.SetActive(false);      //시련/거점/잡기/스토리/전투장
        m_N_In_Bottom_Hornor_Rank_Menu.gameObject.SetActive(false);      //명예랭킹

        switch ((SCROLL_TYPE)Type)
        {
            // Battle and stage tower share one bottom bar, which shows the user's name, level,
            // energy, arena attack and HP, RP for the viewed arena, trophies and avatar. Only the
            // trophy/star block differs between the two types.
            case SCROLL_TYPE.MENU_BATTLE:
            case SCROLL_TYPE.MENU_STAGE_TOWER:
                m_N_In_Bottom_Battle_Menu.gameObject.SetActive(true);
                             
                // includeInactive is true, so the trophy and star blocks are found even when they
                // are hidden and can be switched either way.
                Transform[] data1 = m_N_In_Bottom_Battle_Menu.GetComponentsInChildren<Transform>(true);

                foreach (Transform tr in data1)
                {
                    if (tr.name == "_Text_(level)")
                    {
                        tr.GetComponent<UILabel>().text = "@";                        
                    }

                    if (tr.name == "Battle_Text_(name)")
                    {
                        tr.GetComponent<UILabel>().text = UserManager.instance.UserInfoValue.szNickname;
                    }

                    if (tr.name == "Battle_Text_(level)")
                    {
                        tr.GetComponent<UILabel>().text = UserManager.instance.UserInfoValue.iUserLevel.ToString();
                    }

                    if (tr.name == "Battle_Text_(Mana)")
                    {
                        tr.GetComponent<UILabel>().text = UserManager.instance.UserInfoValue.iUserEnergy.ToString();
                    }

                    if (tr.name == "_Text_(Att)_data")
                    {

                        tr.GetComponent<UILabel>().text = RankingManager.instance.GetArenaInfo().iUserAttack.ToString();
                    }

                    if (tr.name == "_Text_(HP)_data")
                    {
                        tr.GetComponent<UILabel>().text = RankingManager.instance.GetArenaInfo().iUserHP.ToString();
                    }

                    if (tr.name == "_Text_(RP)_data")
                    {
                        tr.GetComponent<UILabel>().text = RankingManager.instance.GetArenaRP(RankingManager.instance.GetViewArenaID()).ToString();
                    }

                    if (tr.name == "_Text_(TROPHY)_data")
                    {
                        tr.GetComponent<UILabel>().text = UserManager.instance.UserInfoValue.iTrophy.ToString();
                    }

                    if (tr.name == "User")
                    {
                        ImageStreamManager.instance.ChangeTexture(tr.gameObject, UserManager.instance.GetAvataImage());
                    }
                    
                    // These type checks run for every child visited, so only the children named
                    // "4_TROPHY" and "4_Star" are affected. Battle shows trophies and hides stars.
                    if (Type == (int)SCROLL_TYPE.MENU_BATTLE)
                    {
						if (tr.name == "4_TROPHY")
						{
							tr.gameObject.SetActive(true);
						}

						if (tr.name == "4_Star")
						{
							tr.gameObject.SetActive(false);
						}
                    }


                    // Stage tower does the reverse and also writes the star sum into the star
                    // label.
                    if (Type == (int)SCROLL_TYPE.MENU_STAGE_TOWER)
                    {
						if (tr.name == "4_TROPHY")
						{
							tr.gameObject.SetActive(false);
						}
						
						if (tr.name == "4_Star")
						{
							tr.gameObject.SetActive(true);
						}

						if (tr.name == "_Text_(Star)_data")
						{
							tr.GetComponent<UILabel>().text = StageTowerManager.instance.GetSumStar().ToString();
						}
                    }
                }
                break;

            case SCROLL_TYPE.MENU_COIN:
                m_N_In_Bottom_Normal_Menu.gameObject.SetActive(true);
                break;

            case SCROLL_TYPE.MENU_ITEM:
                m_N_In_Bottom_Item_Menu.gameObject.SetActive(true);
                ItemEquipSetting();
                break;

            case SCROLL_TYPE.MENU_SOILDER:
                m_N_In_Bottom_Unit_Menu.gameObject.SetActive(true);
                break;

            case SCROLL_TYPE.MENU_BUILD:
			case SCROLL_TYPE.MENU_POWER_UP_BUILD:
                m_N_In_Bottom_Normal_Menu.gameObject.SetActive(true);
                break;

            case SCROLL_TYPE.MENU_SKILL:
                m_N_In_Bottom_Skill_Menu.gameObject.SetActive(true);

                Transform[] skill_data = m_N_In_Bottom_Skill_Menu.GetComponentsInChildren<Transform>();

                foreach (Transform tr in skill_data)
                {
                    // The skill bottom bar shows the skill tree, hides the "sprit" part and
                    // localizes the point-reset label.
                    if (tr.name == "skill_tree")
                    {
                        tr.gameObject.SetActive(true);
                    }

                    if (tr.name == "sprit")
                    {
                        tr.gameObject.SetActive(false);
                    }

                    if (tr.name == "_text_point_reset")
                    {
                        LocalizeManager.instance.SetLocalTextKey(tr.gameObject, String_Define.T_String.TB_SKILL_RESET_MENU);
                    }


                }

                break;

            case SCROLL_TYPE.MENU_HONOR_SHOP:
                // The honor shop is the only type that turns on two bottom bars: the honor bar and
                // the honor rank bar.
                m_N_In_Bottom_Honor_Menu.gameObject.SetActive(true);
                m_N_In_Bottom_Hornor_Rank_Menu.gameObject.SetActive(true);

       
                // Only the four caption labels are localized in this loop; the user's name,
                // trophies and avatar are written directly to fields after the rank scroll is
                // built.
                Transform[] Honor_Trans = m_N_In_Bottom_Honor_Menu.GetComponentsInChildren<Transform>();

                foreach (Transform tm in Honor_Trans)
                {
                    if (tm.name == "_Text_(grade)")
                    {
                        LocalizeManager.instance.SetLocalTextKey(tm.gameObject, String_Define.T_String.TB_USER_BATTLE_CLASS);
                    }

                    if (tm.name == "_Text_(WinPoint)")
                    {
                        LocalizeManager.instance.SetLocalTextKey(tm.gameObject, String_Define.T_String.TB_ARENAPOINT);
                    }

                    if (tm.name == "_Text_(Rank)")
                    {
                        LocalizeManager.instance.SetLocalTextKey(tm.gameObject, String_Define.T_String.TB_WORLD_RANK);
                    }

                    if (tm.name == "_Text_(point)")
                    {
                        LocalizeManager.instance.SetLocalTextKey(tm.gameObject, String_Define.T_String.TB_HONOR_POINT);
                    }
                }

                Total_Scroll_Manager.instance.CreateHonorMenuBotRankScroll();

                m_N_Menu_Arena_Name_Text.text = UserManager.instance.UserInfoValue.szNickname;
                m_N_Menu_Arena_Trophy_Text.text = UserManager.instance.UserInfoValue.iTrophy.ToString();

               ImageStreamManager.instance.ChangeTexture(m_N_Menu_Arena_UserImage.gameObject, UserManager.instance.GetAvataImage());
                
                break;

            case SCROLL_TYPE.MENU_ARENA:
                // The arena reuses the battle bottom bar, but its captions depend on the battle
                // tab.
                m_N_In_Bottom_Battle_Menu.gameObject.SetActive(true);

                Transform[] arena_Data = m_N_In_Bottom_Battle_Menu.GetComponentsInChildren<Transform>();
                
                foreach (Transform tm in arena_Data)
                {
                    // The tab is re-read for every child, so all captions follow the tab as it is
                    // at the moment this loop runs.
                    if (BattleManager.instance.GetBattleTab() == BattleManager.BATTLE_TAB.ARNEA_BATTLE)
                    {
                        if (tm.name == "_Text_(grade)")
                        {
                            LocalizeManager.instance.SetLocalTextKey(tm.gameObject, String_Define.T_String.TB_USER_BATTLE_CLASS);
                        }

                        if (tm.name == "_Text_(WinPoint)")
                        {
                            LocalizeManager.instance.SetLocalTextKey(tm.gameObject, String_Define.T_String.TB_ARENAPOINT);
                        }

                        if (tm.name == "_Text_(Rank)")
                        {
                            LocalizeManager.instance.SetLocalTextKey(tm.gameObject, String_Define.T_String.TB_WORLD_RANK);
                        }

                        if (tm.name == "_Text_(point)")
                        {
                            LocalizeManager.instance.SetLocalTextKey(tm.gameObject, String_Define.T_String.TB_HONOR_POINT);
                        }
                    }
                    else
                    {
                        // On any tab other than the arena battle tab, the captions become attack,
                        // HP and win/lose count, and the point label shows the user's birth stone
                        // name.
                        if (tm.name == "_Text_(grade)")
                        {
                            LocalizeManager.instance.SetLocalTextKey(tm.gameObject, String_Define.T_String.TB_ARMY_ATTACK);
                        }

                        if (tm.name == "_Text_(WinPoint)")
                        {
                            LocalizeManager.instance.SetLocalTextKey(tm.gameObject, String_Define.T_String.TB_ITEM_OPTION_HP);
                        }

                        if (tm.name == "_Text_(Rank)")
                        {
                            LocalizeManager.instance.SetLocalTextKey(tm.gameObject, String_Define.T_String.TB_BATTLE_WIN_LOSE_COUNT);
                        }

                        if (tm.name == "_Text_(point)")
                        {
                            // Every table row is checked without stopping early. If several rows
                            // share the user's month, the last one's name stays; if none match,
                            // the label keeps its earlier text.
                            for (int i = 0; i < TableManager.instance.GetBirthStoneTableMap().Count; i++)
                            {
                                BirthStoneTable table_data = TableManager.instance.GetBirthStoneTableMap()[i];

                                if (table_data.iMonth == UserManager.instance.UserInfoValue.iBirthStoneMonth)
                                {
                                    tm.GetComponent<UILabel>().text = table_data.szName;
                                    LocalizeManager.instance.SetLaocalizeFont(tm.gameObject);
                                }
                            }
                        }

                        if (tm.name == "jewel")
                        {         
                            // Any icon left from an earlier opening is removed first, so repeated
                            // openings leave one icon. Unity names instances "<prefab
                            // name>(Clone)", which is what the name test relies on.
                            GameObject jewel_icon = Resources.Load("Prefab/UI/Icon_jewel") as GameObject;
                            foreach (Transform old_icon in tm)
                            {
                                if (old_icon.name == jewel_icon.name + "(Clone)")
                                {
                                    // Unity's Destroy takes effect after the current frame, so
                                    // removing children while enumerating them here does not
                                    // disturb the loop.
                                    Destroy(old_icon.gameObject);
                                }
                            }
                            // The world position and rotation given here are replaced right after
                            // parenting by the prefab's own local position, rotation and scale.
                            GameObject jewel_obje = Instantiate(jewel_icon, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;

                            jewel_obje.transform.parent = tm.transform;
                            jewel_obje.transform.localPosition = jewel_icon.transform.localPosition;
                            jewel_obje.transform.localRotation = jewel_icon.transform.localRotation;
                            jewel_obje.transform.localScale = jewel_icon.transform.localScale;

                            // Each month from 1 to 12 gives a child name via "d2" formatting, for
                            // example 3 gives "jewel_03". Every jewel whose month differs from the
                            // user's is hidden; with a birth stone month of 3, only jewel_03 stays
                            // active.
                            for (int i = 0; i < 12; i++)
                            {
                                // Children are re-read on each pass, and inactive ones are left
                                // out by default, so jewels hidden in earlier passes are not
                                // visited again.
                                Transform[] jewel_transform = jewel_obje.GetComponentsInChildren<Transform>();

                                foreach (Transform tr in jewel_transform)
                                {

                                    if (tr.name == "jewel_" + (i + 1).ToString("d2") && i + 1 != UserManager.instance.UserInfoValue.iBirthStoneMonth)
                                    {
                                        tr.gameObject.SetActive(false);
                                    }
                                }
                            }

                            Ui_Link.instance.Set_Popup_Card(jewel_obje);
                        }
                    }
                }
                break;
        }

    }

    public void Set_Open_UpgradeCenter()
    {
        // The bars make way as for a menu; UpGrade_Back_Button brings them back. The hero and
        // materials of an earlier visit are dropped, and the server's slots and units draw the
        // screen (ComeInStrengthPacket).
        SubBar_Down_Button();
        SubBar_Right_Down_Button();
        TopBar_Up_Button();
        LMainBar_Hide();
        Main_Move_Bar_Down_Button();
        MainBar_Down_Button();

        UnitUpgradeManager.instance.UpGrade_Data_Clear();
        Ui_Link.instance.m_UpgradeCenter_Frame.SetActive(true);
        Reset_Upgrade_Scroll();
        GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_UPGRADE_CENTER);
        ComeInStrengthPacket.instance.ComeInStrengthPacketSendMessage();
    }

    /// <summary>
    /// The gacha frame is shown first, then the packet is sent with the GACHABUTTON process.
    /// </summary>
    public void Set_Open_GaCha_Menu_Bar()
    {
        m_N_GaCha_Frame.gameObject.SetActive(true);
        ComeInGachaPacket.instance.ComeInGachaPacketSendMessage(ComeInGachaPacket.GACHPROCESS.GACHABUTTON);
    }

    // 메뉴 문을 닫는다.
    public void Set_Close_GaCha_Menu_Bar()
    {
        m_N_GaCha_Frame.gameObject.SetActive(false);
    }

    // Opens the friend screen: the friend list, then the friend-slot product, whose reply opens the screen.
    public void Set_Open_Friend_Menu_Bar()
    {
        // In any game state other than NORMAL the call does nothing, so neither packet is sent.
        if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL)
        {
            FriendListPacket.instance.FriendListPacketSendMessage(false);
            SearchSingleCashProduct.instance.SearchSingleCashSendMessage(SearchSingleCashProduct.SEARCHSINGLECASHTYPE.FRIENDADDSLOT, SearchSingleCashProduct.SEARCHVIEWTYPE.SOCIAL);
        }
    }




    
    public void ItemEquipSetting()
    {
        // Icons created by the previous call are destroyed, and the list is cleared so it holds no
        // references to destroyed objects.
        foreach (GameObject go in m_N_Item_Equip_List)
        {
            Destroy(go);
        }

        m_N_Item_Equip_List.Clear();

        // Only items from GetInstallItemInfo are considered; each of the five slots below takes
        // those that are equipped and whose cached category matches that slot.
        List<ItemManager.ItemDto> UserItem = ItemManager.instance.GetInstallItemInfo();

        

        // includeInactive is true, so slots are filled even while the item bottom bar or a slot is
        // inactive.
        Transform[] data = m_N_In_Bottom_Item_Menu.GetComponentsInChildren<Transform>(true);

        foreach (Transform tr in data)
        {
            if (tr.name == "_slot_1")
            {
                for (int i = 0; i < UserItem.Count; i++)
                {
                    // Items whose static id is at or below m_ItemCutNumber are skipped before any
                    // cache lookup.
                    if (UserItem[i].iStaticItemId > SettingManager.instance.m_ItemCutNumber)
                    {
                        ItemManager.DropItemTable CacheInfo = ItemManager.instance.FindDropItemCacheInfo(UserItem[i].iStaticItemId);
                        // Each slot takes one category: _slot_1 takes 31 and so on up to _slot_5
                        // taking 35. An equipped item of category 33 lands only in _slot_3. The
                        // cache entry must exist, since CacheInfo is read without a null check.
                        if (UserItem[i].bItemEquip && CacheInfo.iCategory == 31)
                        {
                            // The returned objects are kept in m_N_Item_Equip_List so the next
                            // call can destroy them.
                            m_N_Item_Equip_List.AddRange(ItemManager.instance.SetItemCaseImage(tr.gameObject, UserItem[i], 0, false));
                        }
                    }
                }
            }

            if (tr.name == "_slot_2")
            {
                for (int i = 0; i < UserItem.Count; i++)
                {
                    if (UserItem[i].iStaticItemId > SettingManager.instance.m_ItemCutNumber)
                    {
                        ItemManager.DropItemTable CacheInfo = ItemManager.instance.FindDropItemCacheInfo(UserItem[i].iStaticItemId);
                        if (UserItem[i].bItemEquip && CacheInfo.iCategory == 32)
                        {
                            m_N_Item_Equip_List.AddRange(ItemManager.instance.SetItemCaseImage(tr.gameObject, UserItem[i], 0, false));
                        }
                    }
                }
            }

            if (tr.name == "_slot_3")
            {
                for (int i = 0; i < UserItem.Count; i++)
                {
                    if (UserItem[i].iStaticItemId > SettingManager.instance.m_ItemCutNumber)
                    {
                        ItemManager.DropItemTable CacheInfo = ItemManager.instance.FindDropItemCacheInfo(UserItem[i].iStaticItemId);
                        if (UserItem[i].bItemEquip && CacheInfo.iCategory == 33)
                        {
                            m_N_Item_Equip_List.AddRange(ItemManager.instance.SetItemCaseImage(tr.gameObject, UserItem[i], 0, false));
                        }
                    }
                }
            }

            if (tr.name == "_slot_4")
            {
                for (int i = 0; i < UserItem.Count; i++)
                {
                    if (UserItem[i].iStaticItemId > SettingManager.instance.m_ItemCutNumber)
                    {
                        ItemManager.DropItemTable CacheInfo = ItemManager.instance.FindDropItemCacheInfo(UserItem[i].iStaticItemId);
                        if (UserItem[i].bItemEquip && CacheInfo.iCategory == 34)
                        {
                            m_N_Item_Equip_List.AddRange(ItemManager.instance.SetItemCaseImage(tr.gameObject, UserItem[i], 0, false));
                        }
                    }
                }
            }

            if (tr.name == "_slot_5")
            {
                for (int i = 0; i < UserItem.Count; i++)
                {
                    if (UserItem[i].iStaticItemId > SettingManager.instance.m_ItemCutNumber)
                    {
                        ItemManager.DropItemTable CacheInfo = ItemManager.instance.FindDropItemCacheInfo(UserItem[i].iStaticItemId);
                        if (UserItem[i].bItemEquip && CacheInfo.iCategory == 35)
                        {
                            m_N_Item_Equip_List.AddRange(ItemManager.instance.SetItemCaseImage(tr.gameObject, UserItem[i], 0, false));
                        }
                    }
                }
            }
        }
    }

}
