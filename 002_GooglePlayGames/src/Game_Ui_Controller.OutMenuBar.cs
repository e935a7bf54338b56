/*
 * Opens the "out" menu bar for one scroll type and target index, then sets up whichever sub-bar
 * that type uses. Set_Open_Out_Menu_Bar first compares the request with the stored m_N_Scroll_Type
 * and m_N_Scroll_Index to tell a repeat opening from a new one. A repeat build or make-soldier
 * opening can hand off to Scroll_Continue and return early. Otherwise it hides the main bar, shows
 * the main frame with all sub-bars off, and sets the "_title" label. It then switches on the type:
 * it turns child objects on or off by name, fills labels from the table, story and popup managers,
 * and stores battle parameters on the BattleItemClick button. The soldier-setting sub-bar is
 * shared by four cases and keeps whatever state it was last given, so each case must set every
 * child it relies on.
 */
using UnityEngine;

public partial class Game_Ui_Controller : MonoBehaviour {
	//Out Menu Active
	public bool Set_Open_Out_Menu_Bar(int Type, long Index, ArmyManager.EnemyDto stEnemyDto = null)
	{
        // Index arrives as a long and is narrowed to int here and in every later (int)Index cast;
        // in C#'s default unchecked context a value outside the int range keeps only its low 32
        // bits. The method returns false only on the early continue path below and true on every
        // other path. stEnemyDto is optional and is only read by the soldier-setting and arena
        // cases.
        int iIndex = (int)Index;

        // A request counts as a repeat only when both the type and the index match the stored
        // selection. The first call after a different menu always takes the else branch and
        // records the new pair.
        if (m_N_Scroll_Type == (SCROLL_TYPE)Type && m_N_Scroll_Index == (int)Index)
        {
            // A repeat opening resets the scroll with false and a new selection resets it with
            // true. A repeat that is not a continuing build or make-soldier request falls through
            // and rebuilds the whole bar as if it were new.
            Out_ScrollReset(false);

            // A repeat of the same build menu while m_Continue_Flag is set hands control to
            // Scroll_Continue instead of reopening the bar.
            if (Type == (int)Game_Ui_Controller.SCROLL_TYPE.MENU_BUILD)
            {
                if (m_Continue_Flag)
                {
                    Scroll_Continue((SCROLL_TYPE)Type);
                    // The continue timer is cleared before the early return so it restarts from
                    // zero. Returning false tells the caller that no bar was laid out on this
                    // call.
                    m_Continue_Time = 0;
                    return false;
                }
            }
            else if (Type == (int)Game_Ui_Controller.SCROLL_TYPE.MENU_MAKESOLDIER)
            {
                // Make-soldier takes the same continue path as the build menu, with the same timer
                // reset and false result.
                if (m_Continue_Flag)
                {
                    Scroll_Continue((SCROLL_TYPE)Type);
                    m_Continue_Time = 0;
                    return false;
                }
            }
        }
        else
        {
            // The new selection is stored before the reset so the next call can spot a repeat of
            // this exact type and index.
            m_N_Scroll_Index = iIndex;
            m_N_Scroll_Type = (SCROLL_TYPE)Type;
            Out_ScrollReset(true);
        }

        // Only the stamina gauge type leaves the main bar where it is; every other type lowers it
        // and hides it first.
        if (Type != (int)SCROLL_TYPE.MENU_SOLDIER_STAMINA_GAUGE)
        {
            MainBar_Down_Button();
            LMainBar_Hide();
        }
        

        // Every path that reaches this point clears the push menu bar state before the out bar is
        // shown.
        SetPushMenuBar(false);

        // The main frame is turned on and all four sub-bars are turned off, so each case below
        // only has to turn on the sub-bar it uses.
        m_N_Out_Main_Frame.gameObject.SetActive(true);
        m_N_Out_Corp_Bar.gameObject.SetActive(false);
        m_N_Out_Quest_Bar.gameObject.SetActive(false);
        m_N_Out_MakeSoldier_Bar.gameObject.SetActive(false);
        m_N_Out_Soldier_Setting_Bar.gameObject.SetActive(false);

        // The menu bar and its back bar start visible; the make-soldier, soldier-setting, tower,
        // arena and story cases turn the menu bar off again.
        m_N_Out_Menu_Bar.gameObject.SetActive(true);
		m_N_Out_Menu_Back_Bar.gameObject.SetActive(true);

		// GetComponentsInChildren with true also returns inactive children and the frame's own
		// transform, so hidden "_title" objects are found. Types other than build, make-soldier
		// and quest leave the title text as it was.
		Transform[] Ntransform =  m_N_Out_Main_Frame.GetComponentsInChildren<Transform>(true);
		foreach( Transform child in Ntransform )
		{ 			
			if( child.name == "_title" )
			{
				// For these two types Index is a building static id, and the title is that
				// building's name from the build table.
				if( Type == (int)SCROLL_TYPE.MENU_BUILD || Type == (int)SCROLL_TYPE.MENU_MAKESOLDIER )
				{
					// The font is re-applied after the text is set, so the label is drawn in the
					// localized font for the table name.
					child.GetComponent<UILabel>().text = TableManager.instance.GetBuildTableOnStaticId((int)Index).szName;
					LocalizeManager.instance.SetLaocalizeFont(child.gameObject);
				}
				else if ( Type == (int)SCROLL_TYPE.MENU_QUEST )
				{
					// Quest titles use a localization key rather than a table name, so
					// LocalizeManager fills in the text.
					LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_MENU_QUEST_BUY );
				}
			}
		}


		// MENU_BUILD and the stamina gauge type have no case here, so for them the result is just
		// the main frame, the menu bar, the back bar and the title set above.
		switch ( (SCROLL_TYPE)Type )
		{
		case SCROLL_TYPE.MENU_COPR: 
			// The corp sub-bar is shown before its scroll frame is created. The game state then
			// moves to the farm produce selection view.
			m_N_Out_Corp_Bar.gameObject.SetActive(true);
			Total_Scroll_Manager.instance.Create_Corp_Scroll_Frame();
			GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_FARM_PRODUCE_SELECT);
			break;
		case SCROLL_TYPE.MENU_MAKESOLDIER:
			// Make-soldier shows its own sub-bar in place of the generic menu bar, which is hidden
			// again just below.
			m_N_Out_MakeSoldier_Bar.gameObject.SetActive(true);
			
			m_N_Out_Menu_Bar.gameObject.SetActive(false);
			
			// Index is a building static id. The build table gives the id of the unit that
			// building produces, and that unit's iSpeciesType picks which icon and harvest menu to
			// show.
			int GenunitId = TableManager.instance.GetBuildTableOnStaticId_GenUnitFrom((int)Index);
			UnitTable sUnitTable = TableManager.instance.GetUnitTableOnStaticId(GenunitId);
			Transform[] NtransformMake =  m_N_Out_MakeSoldier_Bar.GetComponentsInChildren<Transform>(true);
			// The first pass hides all five attribute icons and all five harvest menus, so nothing
			// from an earlier opening stays visible.
			foreach( Transform child in NtransformMake )
			{ 			
				if(child.name == "icon_attribute0")
				{
					child.gameObject.SetActive(false);
				}
				if(child.name == "icon_attribute1")
				{
					child.gameObject.SetActive(false);
				}
				if(child.name == "icon_attribute2")
				{
					child.gameObject.SetActive(false);
				}
				if(child.name == "icon_attribute3")
				{
					child.gameObject.SetActive(false);
				}
				if(child.name == "icon_attribute4")
				{
					child.gameObject.SetActive(false);
				}	
				if(child.name == "harvest_menu_0")
				{
					child.gameObject.SetActive(false);
				}
				if(child.name == "harvest_menu_1")
				{
					child.gameObject.SetActive(false);
				}
				if(child.name == "harvest_menu_2")
				{
					child.gameObject.SetActive(false);
				}
				if(child.name == "harvest_menu_3")
				{
					child.gameObject.SetActive(false);
				}
				if(child.name == "harvest_menu_4")
				{
					child.gameObject.SetActive(false);
				}
			}
			
			Transform[] NtransformMake2 =  m_N_Out_MakeSoldier_Bar.GetComponentsInChildren<Transform>(true);
			// The second pass turns on only the pair that matches the species, because the first
			// pass has already hidden the others.
			foreach( Transform child in NtransformMake2 )
			{ 			
				// The species number is one higher than the child suffix. For example,
				// iSpeciesType 3 shows icon_attribute2 and harvest_menu_2. A species outside 1 to
				// 5 leaves all ten children hidden.
				if(sUnitTable.iSpeciesType == 1)
				{
					if(child.name == "icon_attribute0")
					{
						child.gameObject.SetActive(true);
					}
					if(child.name == "harvest_menu_0")
					{
						child.gameObject.SetActive(true);
					}
				}
				else if(sUnitTable.iSpeciesType == 2)
				{
					if(child.name == "icon_attribute1")
					{
						child.gameObject.SetActive(true);
					}
					if(child.name == "harvest_menu_1")
					{
						child.gameObject.SetActive(true);
					}
				}
				else if(sUnitTable.iSpeciesType == 3)
				{
					if(child.name == "icon_attribute2")
					{
						child.gameObject.SetActive(true);
					}
					if(child.name == "harvest_menu_2")
					{
						child.gameObject.SetActive(true);
					}
				}
				else if(sUnitTable.iSpeciesType == 4)
				{
					if(child.name == "icon_attribute3")
					{
						child.gameObject.SetActive(true);
					}
					if(child.name == "harvest_menu_3")
					{
						child.gameObject.SetActive(true);
					}
				}
				else if(sUnitTable.iSpeciesType == 5)
				{
					if(child.name == "icon_attribute4")
					{
						child.gameObject.SetActive(true);
					}
					if(child.name == "harvest_menu_4")
					{
						child.gameObject.SetActive(true);
					}
				}	
				
				// The "color" child follows the army's unit sort flag: it is shown when
				// GetUnitSortFlag returns true and hidden when it returns false.
				if( child.name == "color")
				{
					if(ArmyManager.instance.GetUnitSortFlag())
					{
						child.gameObject.SetActive(true);
					}
					else
					{
						child.gameObject.SetActive(false);
					}
				}
			}
			
			break;
		// The general soldier setting uses the shared setting bar with the menu bar off. It shows
		// the sort button, the attribute info, the sub slot, the hero and unit tabs and the friend
		// mark, and hides the tower, arena and temp children.
		case SCROLL_TYPE.MENU_SOLDIER_SETTING:
			
			m_N_Out_Menu_Bar.gameObject.SetActive(false);
			m_N_Out_Soldier_Setting_Bar.gameObject.SetActive(true);
			
			Transform[]
				NtransformSetting =  m_N_Out_Soldier_Setting_Bar.GetComponentsInChildren<Transform>(true);
			foreach( Transform child in NtransformSetting )
			{
				// The battle button keeps the enemy passed in by the caller, as in the arena's
				// squad setup below.
				if( child.name == "bt_battle" )
				{
					child.GetComponent<BattleItemClick>().SetEnemyUserInfo(stEnemyDto);
				}				
				// Each name test is a separate if, so a child whose name matches no test keeps
				// whatever active state the previous case gave it.
				if( child.name == "bt_Sort" )
				{
					child.gameObject.SetActive(true);
				}
				if( child.name == "info_attribute" )
				{
					child.gameObject.SetActive(true);
				}
				if( child.name == "bt_info" )
				{
					child.gameObject.SetActive(false);
				}
				// "_slot_sub" is the only slot layout turned on here; the 3-slot, 5-slot, tower
				// and temp layouts are hidden.
				if( child.name == "_slot_sub" )
				{
					child.gameObject.SetActive(true);
				}
				if( child.name == "_slot_5_(temp)" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "_slot_(temp)" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "_slot_sub_A3_3" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "_slot_sub_A5_5" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "_slot_tower_A5_5" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "info_(temp)" )
				{
					child.gameObject.SetActive(false);
				}
				
				// Only the hero and unit tabs are left on, so this setting never offers the
				// friend, arena or tower tabs.
				if( child.name == "Tab_Friend" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "Tab_Hero" )
				{
					child.gameObject.SetActive(true);
				}
				if( child.name == "Tab_Unit" )
				{
					child.gameObject.SetActive(true);
				}
				if( child.name == "Tab_Arena_Hero" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "Tab_Arena_Friend_3" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "Tab_Arena_Friend_5" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "Tab_Tower_1" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "Tab_Tower_2" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "Tab_Tower_3" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "Select_Tower_Hero" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "Select_Tower_2" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "Select_Tower_3" )
				{
					child.gameObject.SetActive(false);
				}
				// Select_Mark_Friend is turned on while the hero, unit, arena and friend 3/5 marks
				// are turned off.
				if( child.name == "Select_Mark_Friend" )
				{
					child.gameObject.SetActive(true);
				}
				if( child.name == "Select_Mark_Hero" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "Select_Mark_Unit" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "Select_Mark_Arena_Hero" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "Select_Mark_Friend_3" )
				{
					child.gameObject.SetActive(false);
				}				
				if( child.name == "Select_Mark_Friend_5" )
				{
					child.gameObject.SetActive(false);
				}
				
				
				// Unlike make-soldier, the setting bars show "color" when FriendManager's sorting
				// is false and hide it when it is true.
				if( child.name == "color")
				{
					if(FriendManager.instance.GetFriendSorting() == false)
					{
						child.gameObject.SetActive(true);
					}
					else
					{
						child.gameObject.SetActive(false);
					}
				}
				
				// Stage_info is hidden only for friend battles; for any other battle type it keeps
				// its previous state.
				if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND)
				{
					if( child.name == "Stage_info" )
					{
						child.gameObject.SetActive(false);
					}
				}
			}			
			break;
			
		// The stage tower setting reuses the shared setting bar with the tower slot layout, the
		// tower hero mark and tower tabs 2 and 3. It also fills the stage name, mana and enemy
		// species from the tower table.
		case SCROLL_TYPE.MENU_STAGE_TOWER:
			
			m_N_Out_Menu_Bar.gameObject.SetActive(false);
			m_N_Out_Soldier_Setting_Bar.gameObject.SetActive(true);
			
			Transform[] NtransformStageTower =  m_N_Out_Soldier_Setting_Bar.GetComponentsInChildren<Transform>(true);
			foreach( Transform child in NtransformStageTower )
			{
				// For the tower, Index is passed as the arena number, and the popup's second
				// static number is passed as the story stage number.
				if( child.name == "bt_battle" )
				{
					child.GetComponent<BattleItemClick>().SetArenaNumber((int)Index);
					child.GetComponent<BattleItemClick>().SetStoryStageNumber(Popup_UI_Controller.instance.GetSecondStaticNumber());
				}
				// The info button is shown and handed the tower id, which is the same second
				// static number that keys the tower table lookups below.
				if( child.name == "bt_info" )
				{					
					child.gameObject.SetActive(true);

					child.GetComponent<Tower_Info_Controller>().SetTowerID(Popup_UI_Controller.instance.GetSecondStaticNumber());

				}
				if( child.name == "_slot_5_(temp)" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "_slot_(temp)" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "_slot_sub" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "_slot_sub_A3_3" )
				{
					child.gameObject.SetActive(false);
				}				
				if( child.name == "_slot_sub_A5_5" )
				{
					child.gameObject.SetActive(false);
				}				
				// "_slot_tower_A5_5" is the only slot layout left active for the tower, so the
				// general, arena and temp slot children are hidden.
				if( child.name == "_slot_tower_A5_5" )
				{
					child.gameObject.SetActive(true);
				}
				if( child.name == "Select_Mark_Arena_Hero" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "Select_Mark_Friend_3" )
				{
					child.gameObject.SetActive(false);
				}				
				if( child.name == "Select_Mark_Friend_5" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "Select_Mark_Hero_5" )
				{					
					child.gameObject.SetActive(false);
				}			
				// Select_Tower_Hero is on while Select_Tower_2 and Select_Tower_3 are off, which
				// marks the hero tab as the current choice.
				if( child.name == "Select_Tower_Hero" )
				{
					child.gameObject.SetActive(true);
				}
				if( child.name == "Select_Tower_2" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "Select_Tower_3" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "Tab_Arena_Hero_3" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "Tab_Arena_Hero_5" )
				{					
					child.gameObject.SetActive(false);
				}				
				if( child.name == "Tab_Friend" )
				{
					child.gameObject.SetActive(false);
				}				
				if( child.name == "Tab_Hero" )
				{
					child.gameObject.SetActive(false);
				}				
				if( child.name == "Tab_Unit" )
				{					
					child.gameObject.SetActive(false);
				}	
				if( child.name == "Tab_Arena_Hero" )
				{					
					child.gameObject.SetActive(false);
				}
				if( child.name == "Tab_Arena_Friend_3" )
				{
					child.gameObject.SetActive(false);
				}				
				if( child.name == "Tab_Arena_Friend_5" )
				{
					child.gameObject.SetActive(false);
				}				
				if( child.name == "Tab_Tower_1" )
				{
					child.gameObject.SetActive(false);
				}
				// Tab_Tower_2 and Tab_Tower_3 are shown and Tab_Tower_1 is hidden; the hero, unit,
				// friend and arena tabs are all off.
				if( child.name == "Tab_Tower_2" )
				{
					child.gameObject.SetActive(true);
				}
				if( child.name == "Tab_Tower_3" )
				{
					child.gameObject.SetActive(true);
				}
				if( child.name == "Select_Mark_Friend" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "Select_Mark_Hero" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "Select_Mark_Unit" )
				{					
					child.gameObject.SetActive(false);
				}
				
				if( child.name == "info_attribute" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "bt_Sort" )
				{
					child.gameObject.SetActive(false);
				}
				// "bt_info" was already turned on above; this second test also sets it to true, so
				// the final state is the same.
				if( child.name == "bt_info" )
				{
					child.gameObject.SetActive(true);
				}
				if( child.name == "color")
				{
					if(FriendManager.instance.GetFriendSorting() == false)
					{
						child.gameObject.SetActive(true);
					}
					else
					{
						child.gameObject.SetActive(false);
					}
				}
				// Stage_info is always shown for the tower because the name, mana and species
				// below all live under it.
				if( child.name == "Stage_info" )
				{
					child.gameObject.SetActive(true);
				}
				
				// The name comes from the stage tower table keyed by the popup's second static
				// number.
				if( child.name == "_name" )
				{
					int iStatickeyNumber = Popup_UI_Controller.instance.GetSecondStaticNumber() ;
					child.gameObject.GetComponent<UILabel>().text = TableManager.instance.GetStageTowerTableStaticID(iStatickeyNumber).szName.ToString();
					LocalizeManager.instance.SetLaocalizeFont(child.gameObject);
				}
				
				// Mana uses a different key: the popup's first static number, looked up in the
				// arena table. A cost of 5 is shown as "*5".
				if( child.name == "_Mana" )
				{
					int iSatickeyNumber = Popup_UI_Controller.instance.GetStaticNumber();
					child.GetComponent<UILabel>().text = "*" + TableManager.instance.GetArenaTableOnStaticID(iSatickeyNumber).iManaCost.ToString();
				}
				
				if( child.name == "0_attribute" )
				{					
					int iStatickeyNumber = Popup_UI_Controller.instance.GetSecondStaticNumber() ;
					
					// iEnemyTip is split on ';' and only the first field is read as the species
					// number; for example, a tip of "2;..." gives species 2. A tip whose first
					// field is not numeric makes Convert.ToInt32 throw a FormatException.
					string[] PrintSt =TableManager.instance.GetStageTowerTableStaticID(iStatickeyNumber).iEnemyTip.Split(';');							
					int iSpeciesType = System.Convert.ToInt32(PrintSt[0].ToString()); 
					
					Transform[] NtransformIconAutri =  child.gameObject.GetComponentsInChildren<Transform>(true);
					// Each species branch sets all five icons, one on and four off, so this loop
					// needs no separate hide pass. A species outside 1 to 5 leaves the icons as
					// they were.
					foreach( Transform transform in NtransformIconAutri )
					{
						if( iSpeciesType == 1)
						{
							if(transform.name == "icon_attribute0")
							{								
								transform.gameObject.SetActive(true);
							}							
							if(transform.name == "icon_attribute1")
							{
								transform.gameObject.SetActive(false);
							}
							if(transform.name == "icon_attribute2")
							{								
								transform.gameObject.SetActive(false);
							}
							if(transform.name == "icon_attribute3")
							{
								transform.gameObject.SetActive(false);
							}
							if(transform.name == "icon_attribute4")
							{
								transform.gameObject.SetActive(false);
							}
						}
						else if(iSpeciesType == 2)
						{
							if(transform.name == "icon_attribute0")
							{								
								transform.gameObject.SetActive(false);
							}
							if(transform.name == "icon_attribute1")
							{
								transform.gameObject.SetActive(true);
							}
							if(transform.name == "icon_attribute2")
							{								
								transform.gameObject.SetActive(false);
							}
							if(transform.name == "icon_attribute3")
							{
								transform.gameObject.SetActive(false);
							}
							if(transform.name == "icon_attribute4")
							{
								transform.gameObject.SetActive(false);
							}
						}
						else if(iSpeciesType == 3)
						{
							if(transform.name == "icon_attribute0")
							{								
								transform.gameObject.SetActive(false);
							}
							if(transform.name == "icon_attribute1")
							{
								transform.gameObject.SetActive(false);
							}
							if(transform.name == "icon_attribute2")
							{								
								transform.gameObject.SetActive(true);
							}
							if(transform.name == "icon_attribute3")
							{
								transform.gameObject.SetActive(false);
							}
							if(transform.name == "icon_attribute4")
							{
								transform.gameObject.SetActive(false);
							}
						}
						else if(iSpeciesType == 4)
						{
							if(transform.name == "icon_attribute0")
							{								
								transform.gameObject.SetActive(false);
							}
							if(transform.name == "icon_attribute1")
							{
								transform.gameObject.SetActive(false);
							}
							if(transform.name == "icon_attribute2")
							{								
								transform.gameObject.SetActive(false);
							}
							if(transform.name == "icon_attribute3")
							{
								transform.gameObject.SetActive(true);
							}
							if(transform.name == "icon_attribute4")
							{
								transform.gameObject.SetActive(false);
							}
						}
						else if(iSpeciesType == 5)
						{
							if(transform.name == "icon_attribute0")
							{								
								transform.gameObject.SetActive(false);
							}
							if(transform.name == "icon_attribute1")
							{
								transform.gameObject.SetActive(false);
							}
							if(transform.name == "icon_attribute2")
							{								
								transform.gameObject.SetActive(false);
							}
							if(transform.name == "icon_attribute3")
							{
								transform.gameObject.SetActive(false);
							}
							if(transform.name == "icon_attribute4")
							{
								transform.gameObject.SetActive(true);
							}
						}
					}
				}
			}			
			break;	


			
		// Arena squad setup. Index is the arena number, and the story stage comes from the
		// selected story stage; the battle button keeps the enemy (a PvP battle's target).
		case SCROLL_TYPE.MENU_ARENA_SOLDIER_SETTING:
			
			// The existing comment above covers the arena battle button. The rest lays out the
			// arena hero tab and picks a 3-slot or 5-slot squad from the popup's second static
			// number.
			m_N_Out_Menu_Bar.gameObject.SetActive(false);
			m_N_Out_Soldier_Setting_Bar.gameObject.SetActive(true);
			
			Transform[] NtransformArenaSetting =  m_N_Out_Soldier_Setting_Bar.GetComponentsInChildren<Transform>(true);
			foreach( Transform child in NtransformArenaSetting )
			{
				if( child.name == "bt_battle" )
				{					
					child.GetComponent<BattleItemClick>().SetArenaNumber((int)Index);
					child.GetComponent<BattleItemClick>().SetStoryStageNumber(StoryManager.instance.GetSelectStageNumber());
					child.GetComponent<BattleItemClick>().SetEnemyUserInfo(stEnemyDto);
				}
				
				if( child.name == "info_attribute" )
				{
					child.gameObject.SetActive(true);
				}
				if( child.name == "bt_info" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "bt_Sort" )
				{
					child.gameObject.SetActive(true);
				}
				if( child.name == "_slot_5_(temp)" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "_slot_(temp)" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "_slot_sub" )
				{
					child.gameObject.SetActive(false);
				}
				// A second static number of 3 shows the A3_3 slot, the friend 3 mark and the hero
				// 3 tab; a value of 5 shows the A5_5 counterparts. Any other value leaves all six
				// of these children as they were.
				if( Popup_UI_Controller.instance.GetSecondStaticNumber() == 3)
				{
					if( child.name == "_slot_sub_A5_5" )
					{
						child.gameObject.SetActive(false);
					}	
					if( child.name == "_slot_sub_A3_3" )
					{
						child.gameObject.SetActive(true);
					}
					if( child.name == "Select_Mark_Arena_Hero" )
					{
						child.gameObject.SetActive(false);
					}
					if( child.name == "Select_Mark_Friend_3" )
					{
						child.gameObject.SetActive(true);
					}				
					if( child.name == "Select_Mark_Friend_5" )
					{
						child.gameObject.SetActive(false);
					}							
					if( child.name == "Select_Mark_Hero_3" )
					{					
						child.gameObject.SetActive(false);
					}				
					if( child.name == "Tab_Arena_Hero_3" )
					{
						child.gameObject.SetActive(true);
					}
					if( child.name == "Tab_Arena_Hero_5" )
					{					
						child.gameObject.SetActive(false);
					}					
				}
				else if(Popup_UI_Controller.instance.GetSecondStaticNumber() == 5)
				{
					if( child.name == "_slot_sub_A3_3" )
					{
						child.gameObject.SetActive(false);
					}	
					if( child.name == "_slot_sub_A5_5" )
					{
						child.gameObject.SetActive(true);
					}
					if( child.name == "Select_Mark_Arena_Hero" )
					{
						child.gameObject.SetActive(false);
					}
					if( child.name == "Select_Mark_Friend_3" )
					{
						child.gameObject.SetActive(false);
					}				
					if( child.name == "Select_Mark_Friend_5" )
					{
						child.gameObject.SetActive(true);
					}								
					if( child.name == "Select_Mark_Hero_5" )
					{					
						child.gameObject.SetActive(false);
					}			
					if( child.name == "Tab_Arena_Hero_3" )
					{
						child.gameObject.SetActive(false);
					}
					if( child.name == "Tab_Arena_Hero_5" )
					{					
						child.gameObject.SetActive(true);
					}
				}			
				// These tests run for every child whatever the squad size, so the temp info, the
				// tower slot and the non-arena tabs are always hidden here.
				if( child.name == "info_(temp)" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "_slot_tower_A5_5" )
				{
					child.gameObject.SetActive(false);
				}			
				if( child.name == "Tab_Friend" )
				{
					child.gameObject.SetActive(false);
				}				
				if( child.name == "Tab_Hero" )
				{
					child.gameObject.SetActive(false);
				}				
				if( child.name == "Tab_Unit" )
				{					
					child.gameObject.SetActive(false);
				}	
				// Tab_Arena_Hero is the only tab group turned on outside the 3/5 split; the friend
				// arena tabs stay off.
				if( child.name == "Tab_Arena_Hero" )
				{					
					child.gameObject.SetActive(true);
				}				
				if( child.name == "Tab_Arena_Friend_3" )
				{
					child.gameObject.SetActive(false);
				}				
				if( child.name == "Tab_Arena_Friend_5" )
				{
					child.gameObject.SetActive(false);
				}				
				if( child.name == "Tab_Tower_1" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "Tab_Tower_2" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "Tab_Tower_3" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "Select_Tower_Hero" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "Select_Tower_2" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "Select_Tower_3" )
				{
					child.gameObject.SetActive(false);
				}	
				if( child.name == "Select_Mark_Friend" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "Select_Mark_Hero" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "Select_Mark_Unit" )
				{					
					child.gameObject.SetActive(false);
				}
				
				if( child.name == "color")
				{
					if(FriendManager.instance.GetFriendSorting() == false)
					{
						child.gameObject.SetActive(true);
					}
					else
					{
						child.gameObject.SetActive(false);
					}
				}
				
				// Stage details are only filled in for hero battles and stage events, and both are
				// keyed by the selected stage number in StoryManager rather than by Index.
				if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE || BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT)
				{
					if( child.name == "Stage_info" )
					{
						child.gameObject.SetActive(true);
					}
					
					if( child.name == "_name" )
					{
						int iStaticID = StoryManager.instance.GetSelectStageNumber();
						// For these battles the title shown is the event name string, not a tower
						// or story stage name.
						child.gameObject.GetComponent<UILabel>().text = TableManager.instance.GetEventNameString(iStaticID);
						LocalizeManager.instance.SetLaocalizeFont(child.gameObject);
					}
					
					if( child.name == "_Mana" )
					{
						int iKeyStaticID = StoryManager.instance.GetSelectStageNumber();
						StoryManager.StageEventDto sTable = StoryManager.instance.GetStageEventOnStaticId(iKeyStaticID);
						// The mana cost comes from the stage event entry, with the same "*" prefix
						// as the other cases.
						child.GetComponent<UILabel>().text = "*" + sTable.iManaCost.ToString();
					}
					
					if( child.name == "0_attribute" )
					{
						int iKeyStaticID = StoryManager.instance.GetSelectStageNumber();
						StoryManager.StageEventDto sTable = StoryManager.instance.GetStageEventOnStaticId(iKeyStaticID);
												
						// The same rule as the tower applies: the first ';' field of the event's
						// iEnemyTip is the species, and species n shows icon_attribute(n-1).
						string[] PrintSt =sTable.iEnemyTip.Split(';');							
						int iSpeciesType = System.Convert.ToInt32(PrintSt[0].ToString()); 
						
						Transform[] NtransformIconAutri =  child.gameObject.GetComponentsInChildren<Transform>(true);
						foreach( Transform transform in NtransformIconAutri )
						{
							if( iSpeciesType == 1)
							{
								if(transform.name == "icon_attribute0")
								{
									
									transform.gameObject.SetActive(true);
								}
								
								if(transform.name == "icon_attribute1")
								{
									transform.gameObject.SetActive(false);
								}
								if(transform.name == "icon_attribute2")
								{
									
									transform.gameObject.SetActive(false);
								}
								if(transform.name == "icon_attribute3")
								{
									transform.gameObject.SetActive(false);
								}
								if(transform.name == "icon_attribute4")
								{
									transform.gameObject.SetActive(false);
								}
							}
							else if(iSpeciesType == 2)
							{
								if(transform.name == "icon_attribute0")
								{
									
									transform.gameObject.SetActive(false);
								}
								if(transform.name == "icon_attribute1")
								{
									transform.gameObject.SetActive(true);
								}
								if(transform.name == "icon_attribute2")
								{
									
									transform.gameObject.SetActive(false);
								}
								if(transform.name == "icon_attribute3")
								{
									transform.gameObject.SetActive(false);
								}
								if(transform.name == "icon_attribute4")
								{
									transform.gameObject.SetActive(false);
								}
							}
							else if(iSpeciesType == 3)
							{
								if(transform.name == "icon_attribute0")
								{
									
									transform.gameObject.SetActive(false);
								}
								if(transform.name == "icon_attribute1")
								{
									transform.gameObject.SetActive(false);
								}
								if(transform.name == "icon_attribute2")
								{
									
									transform.gameObject.SetActive(true);
								}
								if(transform.name == "icon_attribute3")
								{
									transform.gameObject.SetActive(false);
								}
								if(transform.name == "icon_attribute4")
								{
									transform.gameObject.SetActive(false);
								}
							}
							else if(iSpeciesType == 4)
							{
								if(transform.name == "icon_attribute0")
								{
									
									transform.gameObject.SetActive(false);
								}
								if(transform.name == "icon_attribute1")
								{
									transform.gameObject.SetActive(false);
								}
								if(transform.name == "icon_attribute2")
								{
									
									transform.gameObject.SetActive(false);
								}
								if(transform.name == "icon_attribute3")
								{
									transform.gameObject.SetActive(true);
								}
								if(transform.name == "icon_attribute4")
								{
									transform.gameObject.SetActive(false);
								}
							}
							else if(iSpeciesType == 5)
							{
								if(transform.name == "icon_attribute0")
								{
									
									transform.gameObject.SetActive(false);
								}
								if(transform.name == "icon_attribute1")
								{
									transform.gameObject.SetActive(false);
								}
								if(transform.name == "icon_attribute2")
								{
									
									transform.gameObject.SetActive(false);
								}
								if(transform.name == "icon_attribute3")
								{
									transform.gameObject.SetActive(false);
								}
								if(transform.name == "icon_attribute4")
								{
									transform.gameObject.SetActive(true);
								}
							}
						}
					}
				}
				else
				{
					// Any other arena battle type hides Stage_info, so name, mana and species are
					// not shown.
					if( child.name == "Stage_info" )
					{
						child.gameObject.SetActive(false);
					}
				}
			}		
			break;	
			
		// The story soldier setting reuses the shared bar with the sub slot and the friend mark.
		// Index is the story stage id and is stored directly as the battle button's story stage
		// number.
		case SCROLL_TYPE.MENU_STORY_SOLDIER_SETTING:
			
			m_N_Out_Menu_Bar.gameObject.SetActive(false);
			m_N_Out_Soldier_Setting_Bar.gameObject.SetActive(true);
			
			Transform[] NtransformStorySetting =  m_N_Out_Soldier_Setting_Bar.GetComponentsInChildren<Transform>(true);
			foreach( Transform child in NtransformStorySetting )
			{
				if( child.name == "bt_battle" )
				{
					// Only the story stage number is set here; the arena number and enemy info on
					// the button keep whatever an earlier case stored.
					child.GetComponent<BattleItemClick>().SetStoryStageNumber((int)Index);
				}						
				if( child.name == "bt_info" )
				{					
					child.gameObject.SetActive(false);
				}
				if( child.name == "bt_Sort" )
				{
					child.gameObject.SetActive(true);
				}
				if( child.name == "info_attribute" )
				{
					child.gameObject.SetActive(true);
				}
				if( child.name == "_slot_sub" )
				{
					child.gameObject.SetActive(true);
				}
				if( child.name == "_slot_sub_A3_3" )
				{
					child.gameObject.SetActive(false);
				}				
				if( child.name == "_slot_sub_A5_5" )
				{
					child.gameObject.SetActive(false);
				}				
				if( child.name == "_slot_tower_A5_5" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "info_(temp)" )
				{					
					child.gameObject.SetActive(false);
				}
				if( child.name == "Tab_Friend" )
				{					
					child.gameObject.SetActive(false);
				}
				if( child.name == "Tab_Hero" )
				{					
					child.gameObject.SetActive(true);
				}
				
				// In hero mode the unit tab is replaced by Tab_Hero_Battle; in any other story
				// stage type the unit tab is shown and Tab_Hero_Battle is hidden.
				if(StoryMapManager.instance.GetStoryStageType() == StoryMapManager.STORY_STAGE_TYPE.HERO_MODE)
				{
					if( child.name == "Tab_Unit" )
					{					
						child.gameObject.SetActive(false);
					}
					if( child.name == "Tab_Hero_Battle" )
					{					
						child.gameObject.SetActive(true);
					}
				}
				else
				{
					if( child.name == "Tab_Unit" )
					{					
						child.gameObject.SetActive(true);
					}
					if( child.name == "Tab_Hero_Battle" )
					{					
						child.gameObject.SetActive(false);
					}
				}
				if( child.name == "Tab_Arena_Hero" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "Tab_Arena_Friend_3" )
				{
					child.gameObject.SetActive(false);
				}				
				if( child.name == "Tab_Arena_Friend_5" )
				{
					child.gameObject.SetActive(false);
				}				
				if( child.name == "Tab_Arena_Hero_3" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "Tab_Arena_Hero_5" )
				{					
					child.gameObject.SetActive(false);
				}
				if( child.name == "Tab_Tower_1" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "Tab_Tower_2" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "Tab_Tower_3" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "Select_Tower_Hero" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "Select_Tower_2" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "Select_Tower_3" )
				{
					child.gameObject.SetActive(false);
				}
				// As in the general setting, the friend mark starts selected and the hero, unit
				// and arena marks are off.
				if( child.name == "Select_Mark_Friend" )
				{
					child.gameObject.SetActive(true);
				}
				if( child.name == "Select_Mark_Hero" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "Select_Mark_Unit" )
				{					
					child.gameObject.SetActive(false);
				}
				if( child.name == "Select_Mark_Arena_Hero" )
				{
					child.gameObject.SetActive(false);
				}
				if( child.name == "Select_Mark_Friend_3" )
				{
					child.gameObject.SetActive(false);
				}				
				if( child.name == "Select_Mark_Friend_5" )
				{					
					child.gameObject.SetActive(false);
				}		
				if( child.name == "color")
				{
					if(FriendManager.instance.GetFriendSorting() == false)
					{
						child.gameObject.SetActive(true);
					}
					else
					{
						child.gameObject.SetActive(false);
					}
				}
				
				// Stage details are written only for plain stage and stage event battles. There is
				// no else branch, so for other battle types Stage_info keeps its previous state.
				if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE
				   ||BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT)
				{					
					if( child.name == "Stage_info" )
					{
						child.gameObject.SetActive(true);						
					}					
					if( child.name == "_name" )
					{
						if(StoryMapManager.instance.GetStoryStageType() == StoryMapManager.STORY_STAGE_TYPE.STORY_MODE)
						{
							// In story mode the title is the table's iNode, a dash, then Index
							// modulo 100 and the stage title. For example, Index 1203 with iNode
							// 12 gives "12-3" followed by two spaces and the title.
							int iStaticId = (int)Index % 100;
							StoryStageTable sTable = TableManager.instance.GetStoryStageTableOnStaticId((int)Index);
							child.GetComponent<UILabel>().text = sTable.iNode.ToString() + "-" + iStaticId.ToString()+ "  " + sTable.szTitle.ToString() ;
							LocalizeManager.instance.SetLaocalizeFont(child.gameObject);
						}
						// The story and event checks are separate ifs rather than an else. Hero
						// mode matches neither, so it leaves the name and mana labels unchanged.
						if(StoryMapManager.instance.GetStoryStageType() == StoryMapManager.STORY_STAGE_TYPE.EVENT_MODE)
						{
							int iKeyStaticID = StoryManager.instance.GetSelectStageNumber();
							child.gameObject.GetComponent<UILabel>().text = TableManager.instance.GetEventNameString(iKeyStaticID) ;
							LocalizeManager.instance.SetLaocalizeFont(child.gameObject);
						}
					}					
					// Story mode reads the mana cost from the story stage table by Index; event
					// mode reads it from the stage event chosen in StoryManager.
					if( child.name == "_Mana" )
					{
						if(StoryMapManager.instance.GetStoryStageType() == StoryMapManager.STORY_STAGE_TYPE.STORY_MODE)
						{
							StoryStageTable sTable = TableManager.instance.GetStoryStageTableOnStaticId((int)Index);
							child.GetComponent<UILabel>().text = "*" + sTable.iManaCost.ToString();
						}
						if(StoryMapManager.instance.GetStoryStageType() == StoryMapManager.STORY_STAGE_TYPE.EVENT_MODE)
						{
							int iKeyStaticID = StoryManager.instance.GetSelectStageNumber();
							StoryManager.StageEventDto sTable = StoryManager.instance.GetStageEventOnStaticId(iKeyStaticID);
							child.GetComponent<UILabel>().text = "*" + sTable.iManaCost.ToString();
						}
					}
					if( child.name == "0_attribute" )
					{
						if(StoryMapManager.instance.GetStoryStageType() == StoryMapManager.STORY_STAGE_TYPE.STORY_MODE)
						{
							int iKeyStaticID = (int)Index ;
							StoryStageTable sTable = TableManager.instance.GetStoryStageTableOnStaticId((int)Index);						
							
							// Story mode takes the species from the first ';' field of the story
							// stage's iEnemyTip, with the same one-higher offset to the icon
							// suffix.
							string[] PrintSt =sTable.iEnemyTip.Split(';');							
							int iSpeciesType = System.Convert.ToInt32(PrintSt[0].ToString()); 
							
							Transform[] NtransformIconAutri =  child.gameObject.GetComponentsInChildren<Transform>(true);
							foreach( Transform transform in NtransformIconAutri )
							{
								if( iSpeciesType == 1)
								{
									if(transform.name == "icon_attribute0")
									{
										
										transform.gameObject.SetActive(true);
									}
									
									if(transform.name == "icon_attribute1")
									{
										transform.gameObject.SetActive(false);
									}
									if(transform.name == "icon_attribute2")
									{
										
										transform.gameObject.SetActive(false);
									}
									if(transform.name == "icon_attribute3")
									{
										transform.gameObject.SetActive(false);
									}
									if(transform.name == "icon_attribute4")
									{
										transform.gameObject.SetActive(false);
									}
								}
								else if(iSpeciesType == 2)
								{
									if(transform.name == "icon_attribute0")
									{
										
										transform.gameObject.SetActive(false);
									}
									if(transform.name == "icon_attribute1")
									{
										transform.gameObject.SetActive(true);
									}
									if(transform.name == "icon_attribute2")
									{
										
										transform.gameObject.SetActive(false);
									}
									if(transform.name == "icon_attribute3")
									{
										transform.gameObject.SetActive(false);
									}
									if(transform.name == "icon_attribute4")
									{
										transform.gameObject.SetActive(false);
									}
								}
								else if(iSpeciesType == 3)
								{
									if(transform.name == "icon_attribute0")
									{
										
										transform.gameObject.SetActive(false);
									}
									if(transform.name == "icon_attribute1")
									{
										transform.gameObject.SetActive(false);
									}
									if(transform.name == "icon_attribute2")
									{
										
										transform.gameObject.SetActive(true);
									}
									if(transform.name == "icon_attribute3")
									{
										transform.gameObject.SetActive(false);
									}
									if(transform.name == "icon_attribute4")
									{
										transform.gameObject.SetActive(false);
									}
								}
								else if(iSpeciesType == 4)
								{
									if(transform.name == "icon_attribute0")
									{
										
										transform.gameObject.SetActive(false);
									}
									if(transform.name == "icon_attribute1")
									{
										transform.gameObject.SetActive(false);
									}
									if(transform.name == "icon_attribute2")
									{
										
										transform.gameObject.SetActive(false);
									}
									if(transform.name == "icon_attribute3")
									{
										transform.gameObject.SetActive(true);
									}
									if(transform.name == "icon_attribute4")
									{
										transform.gameObject.SetActive(false);
									}
								}
								else if(iSpeciesType == 5)
								{
									if(transform.name == "icon_attribute0")
									{
										
										transform.gameObject.SetActive(false);
									}
									if(transform.name == "icon_attribute1")
									{
										transform.gameObject.SetActive(false);
									}
									if(transform.name == "icon_attribute2")
									{
										
										transform.gameObject.SetActive(false);
									}
									if(transform.name == "icon_attribute3")
									{
										transform.gameObject.SetActive(false);
									}
									if(transform.name == "icon_attribute4")
									{
										transform.gameObject.SetActive(true);
									}
								}
							}
						}
						if(StoryMapManager.instance.GetStoryStageType() == StoryMapManager.STORY_STAGE_TYPE.EVENT_MODE)
						{
							int iKeyStaticID = StoryManager.instance.GetSelectStageNumber();
							StoryManager.StageEventDto sTable = StoryManager.instance.GetStageEventOnStaticId(iKeyStaticID);
							
							// Event mode reads the species from the selected stage event instead
							// of the story table. The mapping to icons is the same as in the story
							// mode block above.
							string[] PrintSt =sTable.iEnemyTip.Split(';');							
							int iSpeciesType = System.Convert.ToInt32(PrintSt[0].ToString()); 
							
							Transform[] NtransformIconAutri =  child.gameObject.GetComponentsInChildren<Transform>(true);
							foreach( Transform transform in NtransformIconAutri )
							{
								if( iSpeciesType == 1)
								{
									if(transform.name == "icon_attribute0")
									{
										
										transform.gameObject.SetActive(true);
									}
									
									if(transform.name == "icon_attribute1")
									{
										transform.gameObject.SetActive(false);
									}
									if(transform.name == "icon_attribute2")
									{
										
										transform.gameObject.SetActive(false);
									}
									if(transform.name == "icon_attribute3")
									{
										transform.gameObject.SetActive(false);
									}
									if(transform.name == "icon_attribute4")
									{
										transform.gameObject.SetActive(false);
									}
								}
								else if(iSpeciesType == 2)
								{
									if(transform.name == "icon_attribute0")
									{
										
										transform.gameObject.SetActive(false);
									}
									if(transform.name == "icon_attribute1")
									{
										transform.gameObject.SetActive(true);
									}
									if(transform.name == "icon_attribute2")
									{
										
										transform.gameObject.SetActive(false);
									}
									if(transform.name == "icon_attribute3")
									{
										transform.gameObject.SetActive(false);
									}
									if(transform.name == "icon_attribute4")
									{
										transform.gameObject.SetActive(false);
									}
								}
								else if(iSpeciesType == 3)
								{
									if(transform.name == "icon_attribute0")
									{
										
										transform.gameObject.SetActive(false);
									}
									if(transform.name == "icon_attribute1")
									{
										transform.gameObject.SetActive(false);
									}
									if(transform.name == "icon_attribute2")
									{
										
										transform.gameObject.SetActive(true);
									}
									if(transform.name == "icon_attribute3")
									{
										transform.gameObject.SetActive(false);
									}
									if(transform.name == "icon_attribute4")
									{
										transform.gameObject.SetActive(false);
									}
								}
								else if(iSpeciesType == 4)
								{
									if(transform.name == "icon_attribute0")
									{
										
										transform.gameObject.SetActive(false);
									}
									if(transform.name == "icon_attribute1")
									{
										transform.gameObject.SetActive(false);
									}
									if(transform.name == "icon_attribute2")
									{
										
										transform.gameObject.SetActive(false);
									}
									if(transform.name == "icon_attribute3")
									{
										transform.gameObject.SetActive(true);
									}
									if(transform.name == "icon_attribute4")
									{
										transform.gameObject.SetActive(false);
									}
								}
								else if(iSpeciesType == 5)
								{
									if(transform.name == "icon_attribute0")
									{
										
										transform.gameObject.SetActive(false);
									}
									if(transform.name == "icon_attribute1")
									{
										transform.gameObject.SetActive(false);
									}
									if(transform.name == "icon_attribute2")
									{
										
										transform.gameObject.SetActive(false);
									}
									if(transform.name == "icon_attribute3")
									{
										transform.gameObject.SetActive(false);
									}
									if(transform.name == "icon_attribute4")
									{
										transform.gameObject.SetActive(true);
									}
								}
							}
						}
					}
				}					
			} 
			break;
			
		case SCROLL_TYPE.MENU_QUEST:
			
			// The quest menu first turns off the alpha background button, then builds the quest
			// scroll frame before showing the menu and quest bars.
			Alpha_BackGround_Button(false);
			
			Total_Scroll_Manager.instance.Create_Quest_Scroll_Frame();
			
			m_N_Out_Menu_Bar.gameObject.SetActive(true);
			m_N_Out_Quest_Bar.gameObject.SetActive(true);
			// The quest packet is put into refresh mode while the quest bar opens.
			SearchQuestPacket.instance.RefreshMode(true);
			
			// Besides the localized "_title" set earlier, the "[Out]_Out_Title" label anywhere in
			// the main frame, hidden or not, gets the fixed text "QUEST".
			Transform[] Ntransformcha =  m_N_Out_Main_Frame.GetComponentsInChildren<Transform>(true);
			foreach( Transform child in Ntransformcha )
			{ 			
				if( child.name == "[Out]_Out_Title" )
				{
					child.GetComponent<UILabel>().text = "QUEST";
				}	
			}
			
			// The game state moves to quest buying only after the bar and its title are ready.
			GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.QUEST_BUY);
			break;
			
		case SCROLL_TYPE.MENU_CASH_PRESENT:
			// The present panel is not part of the frame's fixed bars. Each call loads the prefab
			// from Resources and creates a fresh instance.
			GameObject menu_present = Resources.Load("Prefab/UI_Prefrb/[POPUP]Menu_Scroll/Out_Menu_Bar/[Out]_Present") as GameObject;
			GameObject cloneMenupresent = Instantiate(menu_present, new Vector3(0,0,0.0001f), Quaternion.Euler(0,0,0.0001f)) as GameObject;
			// Setting transform.parent keeps the world position, so the prefab's local position
			// and scale are copied back afterwards to place the clone inside the main frame the
			// way the prefab lays it out.
			cloneMenupresent.transform.parent = m_N_Out_Main_Frame.transform;
			cloneMenupresent.transform.localPosition = menu_present.gameObject.transform.localPosition;
			cloneMenupresent.transform.localScale = menu_present.gameObject.transform.localScale;
			// The new panel is handed to Ui_Link as the current card.
			Ui_Link.instance.Set_Card(cloneMenupresent);
			break;
		}
		// Every path that lays out a bar, including types with no case in the switch, ends here
		// and reports true.
		return true;
	}
}	
