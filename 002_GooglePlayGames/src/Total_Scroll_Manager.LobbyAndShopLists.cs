/*
 * Builds the lobby and shop scroll lists: arena cards, opponent cards for the battle lobby, stage
 * tower cards, and map-extension cards, plus helpers for the cash shop. Each Create method first
 * calls Hide_Panel and activates one scroll frame. It then instantiates a card prefab per
 * qualifying entry under that frame's grid, spaced along X. Every card is also appended to the
 * shared m_Card_Array, which Destroy_Card and the stage tower grid rely on. Cards are configured
 * by walking their child transforms and matching GameObject names, so renaming a child in a prefab
 * silently disables its setup branch.
 */
using UnityEngine;
using System.Collections;

public partial class Total_Scroll_Manager : MonoBehaviour {

	/// <summary>
	/// Lays out one card per arena table entry, sorted by display order, and fills each card's
	/// labels and sprites from the player's ranking for that arena.
	/// </summary>
	public void Create_Battle_Arena_Scroll_Frame() {
		Hide_Panel ();
		m_obj_PVP_Scroll_Frame.gameObject.SetActive (true);

        // Entries are fetched by static ID 1 through Count, so this expects arena IDs to run
        // contiguously from 1; a gap would put whatever GetArenaTableOnStaticID returns for the
        // missing ID into the list.
        System.Collections.Generic.List<ArenaTable> list = new System.Collections.Generic.List<ArenaTable>();
        for (int i = 0; i < TableManager.instance.GetArenaTableMap().Count; i++)
        {
            ArenaTable arenaTable = TableManager.instance.GetArenaTableOnStaticID(i + 1);//New_BattleArena_Renewal NowBattleArena->Static
            list.Add(arenaTable);

        }

        // Sorting by iOrderValue decides the left-to-right order; the loop position i, not the
        // arena ID, then sets each card's X offset.
        list.Sort(delegate(ArenaTable m1, ArenaTable m2)
        {
            return m1.iOrderValue.CompareTo(m2.iOrderValue);
        });

        for (int i = 0; i < list.Count; i++)
        {
            // May be null when the player has no ranking for this arena; several branches below
            // depend on that null check.
            RankingManager.UserArenaRanking userArena = RankingManager.instance.GetComeInBattleArenaInfo(list[i].iID);//New_BattleArena_Renewal NowBattleArena->Static

            // Cards are 330 units apart, so the third sorted arena (i = 2) sits at x = 660 inside
            // the grid.
            Vector3 Pos = new Vector3 (i * 330, 0f, 0f);
			// The card is created near the world origin and only positioned after reparenting, so
			// its final place comes from localPosition relative to the grid.
			GameObject Hero_Battle_Item = Instantiate (r_PVP_Scroll_Item, new Vector3 (0f, 0f, 0.0001f), Quaternion.Euler (0f, 0f, 0.0001f)) as GameObject;
			Hero_Battle_Item.transform.parent = m_obj_PVP_Scroll_Grid.transform;
			Hero_Battle_Item.transform.localPosition = Pos;
			Hero_Battle_Item.transform.localScale = new Vector3 (1f, 1f, 1f);
			// Binding the drag component to this frame's UIPanel lets dragging a card scroll the
			// list.
			Hero_Battle_Item.GetComponent<UIDragPanelContents> ().panel = m_obj_PVP_Scroll_Frame.GetComponent<UIPanel> ();
            Hero_Battle_Item.GetComponent<Hero_Battle_Card>().SetArenaInfo(list[i]);

            // Inactive children are included (true) because some of the named parts below start
            // hidden and are switched on here.
            Transform[] ti = Hero_Battle_Item.GetComponentsInChildren<Transform>(true);
			foreach( Transform item in ti )
			{
				// The "info", "_info" and "floor" children appear only on stage tower arenas and
				// are hidden on every other arena type.
				if (item.name == "info")
                {
                    if (list[i].iWarType == (int)ARENA_TYPE.STAGE_TOWER)
                    {
                        item.gameObject.SetActive(true);
                    }
                    else 
                    {
                        item.gameObject.SetActive(false);
                    }
                }

                
                if (item.name == "_info") //StageTower
                {
                    if (list[i].iWarType == (int)ARENA_TYPE.STAGE_TOWER)
                    {
                        item.gameObject.SetActive(true);
                    }
                    else
                    {
                        item.gameObject.SetActive(false);
                    }
                    // The "_info" label always shows the number of stage tower table entries, even
                    // on cards where it is hidden.
                    item.GetComponent<UILabel>().text = TableManager.instance.GetStageTowerTableMap().Count.ToString();
                }



                if (item.name == "floor")
                {
                    if (list[i].iWarType == (int)ARENA_TYPE.STAGE_TOWER)
                    {
                        item.gameObject.SetActive(true);
                    }
                    else
                    {
                        item.gameObject.SetActive(false);
                    }
                }  

				// The child whose name equals the arena's main image name is switched on; it is
				// greyed (0.39 RGB) when the arena is released but requires a higher level than
				// the player has.
				if (item.name == list [i].szArenaImageMain) {
                    item.gameObject.SetActive(true);
                    if (list[i].bRelease == 1 && list[i].iLv > Game_Ui_Controller.instance.GetLevel())
                    {
                        item.GetComponent<UISprite>().color = new Color(0.39f, 0.39f, 0.39f);//잠금
                    }
				}
				// Arena ID 4 shows a floor rather than a rank. For other arenas a missing ranking
				// shows "-", and a ranking whose own arena ID is 4 leaves the label's text
				// unchanged.
				if (item.name == "ranking") 
                {
                    if (list[i].iID != 4)
                    { 
                        if (userArena != null)
                        {
                            if (userArena.iArenaId != 4)
                            { 
                    item.GetComponent<UILabel>().text = userArena.iRank.ToString();
                    }
                        }
                        else
                        {
                             item.GetComponent<UILabel>().text = "-";
                        }
                    }

                    else if (RankingManager.instance.GetTowerInfo(list[i].iID) != null)
                    {
                        // Only the last three digits of the last stage are shown as the floor: a
                        // last stage of 1012 gives 1012 % 1000 = 12, displayed as "12F".
                        item.GetComponent<UILabel>().text = ((RankingManager.instance.GetTowerInfoLastStage(list[i].iID)) % 1000).ToString() + "F";
                    }
                    else
                    {
                        // Without tower info for this arena the card shows the first floor, "1F".
                        item.GetComponent<UILabel>().text = 1 + "F";
                    }
				}

                if (item.name == "rankingtext")
                {
                    // The rank suffix text is applied only when the localized string is not "0"
                    // and the player has a ranking here; otherwise the label is emptied.
                    if (LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_RANK_BACK) != "0" && userArena != null)
                    {
                        LocalizeManager.instance.SetLocalTextKey(item.gameObject, String_Define.T_String.TB_RANK_BACK);
                    }
                    else
                    {
                        item.GetComponent<UILabel>().text = string.Empty;
                    }
                }

                // The title has three states: released and level met shows war type and arena name
                // on two lines, released but level too low shows the level requirement in red, and
                // unreleased shows the open-waiting text.
                if (item.name == "_title_1")
                {
                    if (list[i].bRelease == 1)
                    {
                        if (list[i].iLv <= Game_Ui_Controller.instance.GetLevel())
                        {
                            item.GetComponent<UILabel>().text = list[i].szWarType + "\n" + list[i].szArenaName;
                            LocalizeManager.instance.SetLaocalizeFont(item.gameObject);
                        }
                        else
                        {
                            LocalizeManager.instance.SetLocalTextKey(item.gameObject, string.Empty, String_Define.T_String.TB_POPUP_ITEM_LEVEL_NO_EQUIP_SUBJECT, list[i].iLv.ToString());
                            item.GetComponent<UILabel>().color = Color.red;
                        }
                    }
                    else
                    {
                        LocalizeManager.instance.SetLocalTextKey(item.gameObject, String_Define.T_String.TB_OPEN_WAITING);
                    }
                }
				// Arena 4 hides its class mark, whether it is known from the ranking's arena ID or
				// from the table ID when there is no ranking.
				if (item.name == "class") { 

                    //0823 랭킹정보 없는 경우에도 등급 마크(브론즈)는 보여주기로
                    if (userArena != null)
                    {
                        if (userArena.iArenaId != 4)
                        {
                            RankingManager.instance.ViewArenaClass(item.gameObject, userArena.iRank, userArena.iTotalRanker);
                        }
                        else if (userArena.iArenaId == 4)
                        {
                            item.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        if (list[i].iID != 4)
                        {
                            RankingManager.instance.ViewArenaClass(item.gameObject,0,0);
                        }
                        else
                        {
                            item.gameObject.SetActive(false);
                        }
                    }

                    
				}
				
			}
            // Tracking the card in m_Card_Array lets Destroy_Card remove it when the list is
            // rebuilt.
            m_Card_Array.Add(Hero_Battle_Item);
        }
	}

	/// <summary>
	/// Lists opponents for the battle lobby and passes the chosen ArenaID through to each card.
	/// </summary>
	public void Create_User_Battle_Lobby_Scroll_Frame( int ArenaID = 0 ) 
	{
		Hide_Panel ();
		m_obj_Battle_Hero_Scroll_Frame.gameObject.SetActive (true);


        System.Collections.Generic.List<ArmyManager.Battle_Enemy_Info> task = ArmyManager.instance.Get_Battle_Enemy_List();
        // i counts only cards actually shown, so skipped opponents leave no gaps in the row.
        int i = 0;
        foreach (ArmyManager.Battle_Enemy_Info item in task)
		{
            // An opponent is shown when it has a positive user ID or an inflow type of 1; entries
            // failing both are skipped.
            if (item.EnemyInfo.iEnemyUserId > 0 || item.EnemyInfo.iInflowType == 1)
            {

                Vector3 Pos = new Vector3(i * In_Scroll_Distance, 0f, 0f);
                GameObject User_Item = Instantiate(r_Battle_Lobby_Scroll_Item, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
                User_Item.transform.parent = m_obj_Battle_Hero_Scroll_Grid.transform;
                User_Item.transform.localPosition = Pos;
                User_Item.transform.localScale = new Vector3(1f, 1f, 1f);
                User_Item.GetComponent<UIDragPanelContents>().panel = m_obj_Battle_Hero_Scroll_Frame.GetComponent<UIPanel>();
                User_Item.GetComponent<Battle_User_Card>().Set_Battle_User_Card(item, ArenaID);
                m_Card_Array.Add(User_Item);
                i++;
            }
			
		}
	}

    /// <summary>
    /// Builds the stage tower row, capped at nine visible cards, then scrolls the panel to the
    /// floor the player last viewed.
    /// </summary>
    public void Create_Stage_Tower_Scroll_Frame() //New_battle_Lobby
    {
        Hide_Panel();
        m_obj_Stage_Tower_Scroll_Frame.gameObject.SetActive(true);
        
        // The panel is reset to x = 0 before cards are added so the new cards are laid out from a
        // known scroll origin.
        m_obj_Stage_Tower_Scroll_Frame.GetComponent<UIPanel>().transform.localPosition = new Vector3(0f,0f,0f); 
        m_obj_Stage_Tower_Scroll_Frame.GetComponent<UIPanel>().Set_Scroll_Pos_X(0f);

        System.Collections.Generic.List<StageTowerTable> table = new System.Collections.Generic.List<StageTowerTable>();
        // The restore offset uses 342 per floor, while the cards themselves are placed at
        // In_Scroll_Distance spacing.
        int scroll_Distance = 342;
        int i = 0;
        foreach (StageTowerTable item in TableManager.instance.GetStageTowerTableMap().Values)
        {
            // Only the first nine tables get a card, but every table is still added to the list
            // handed to the grid below.
            if (i < 9)//Max
            {
                Vector3 Pos = new Vector3(i * In_Scroll_Distance, 0f, 0f);
                GameObject User_Item = Instantiate(r_Stage_Tower_Scroll_Item, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
                User_Item.transform.parent = m_obj_Stage_Tower_Scroll_Grid.transform;
                User_Item.transform.localPosition = Pos;
                User_Item.transform.localScale = new Vector3(1f, 1f, 1f);
                User_Item.GetComponent<UIDragPanelContents>().panel = m_obj_Stage_Tower_Scroll_Frame.GetComponent<UIPanel>();
                User_Item.GetComponent<Stage_Tower_Card>().SetStageTower(item.iID);
                m_Card_Array.Add(User_Item);
                i++;
            }
            table.Add(item);
        }

        // The last viewed floor index is stored per user under the user key plus
        // "InfinityTowerLastFloor" and defaults to 0.
        int indexCount = PlayerPrefs.GetInt(UserManager.instance.GetUserKey() + "InfinityTowerLastFloor",0);
        // The panel moves left by index × 342 and the scroll value is set to the same positive
        // amount; for index 3 that is x = -1026 with Set_Scroll_Pos_X(1026).
        m_obj_Stage_Tower_Scroll_Frame.GetComponent<UIPanel>().transform.localPosition = new Vector3((indexCount*scroll_Distance) * (-1), 0f, 0f);

        m_obj_Stage_Tower_Scroll_Frame.GetComponent<UIPanel>().Set_Scroll_Pos_X(indexCount * scroll_Distance);
        // The grid receives every stage tower table together with the shared card array, so it
        // sees all cards currently tracked in m_Card_Array.
        m_obj_Stage_Tower_Scroll_Grid.GetComponent<Stage_Tower_Scroll_Grid>().SetStageTower(table);
        m_obj_Stage_Tower_Scroll_Grid.GetComponent<Stage_Tower_Scroll_Grid>().SetArray(m_Card_Array);
        
    }

    /// <summary>
    /// Removes the cards and then empties the three hidden-user collections, so the lobby's
    /// hidden-user data is discarded together with its UI.
    /// </summary>
    public void Destroy_User_Battle_Lobby()//UI Destory
    {
        Destroy_Card();

        m_UserHiddenInfo.Clear();
        m_HiddenUserUnitSlot.Clear();
        m_HiddenUserUnitInfoList.Clear();
    }

    /// <summary>
    /// Returns the field itself, so a caller holding it sees later additions and the Clear in
    /// Destroy_User_Battle_Lobby.
    /// </summary>
    public System.Collections.ArrayList GetHiddenUserInfo()//New_battle_Lobby
    {
        return m_UserHiddenInfo;
    }
	
	/// <summary>
	/// Adds a card for each map extension the player has not yet completed, showing its coin cost
	/// and whether the level and previous-extension requirements are met.
	/// </summary>
	public void Create_Map_Extend_Scroll_Frame() {
		Hide_Panel ();
		m_obj_In_Frame.gameObject.SetActive (true);
		int In_Num = 0;
        int Money = Game_Ui_Controller.instance.GetCoin();
        int UserLevel = Game_Ui_Controller.instance.GetLevel();
        // The loop starts at index 1, so the first entry of the map cost list never produces a
        // card.
        for (int i = 1; i < TableManager.instance.GetMapCostTableList().Count; i++)
        {
            MapCostTable costTable = TableManager.instance.GetMapCostTableList()[i];
            int extendID = costTable.iID;
            int MaxExtend = costTable.iExpansion;
            int NeedLevel = costTable.iMinimumUserLevel;

            int ExtendNow = Game_Ui_Controller.instance.GetMapExtendLevel();

            // Only extensions above the current extension level get a card; In_Num, not i, sets
            // their X position so completed entries leave no gaps.
            if (ExtendNow < MaxExtend)//확장 완료 체크
            {
				Vector3 Pos = new Vector3 (In_Num * In_Scroll_Distance, 0f, 0f);
				GameObject Map_Item = Instantiate (r_Map_Scroll_Item, new Vector3 (0f, 0f, 0.0001f), Quaternion.Euler (0f, 0f, 0.0001f)) as GameObject;
				Map_Item.transform.parent = m_obj_In_Grid.transform;
				Map_Item.transform.localPosition = Pos;
				Map_Item.transform.localScale = new Vector3 (1f, 1f, 1f);
                Map_Item.GetComponent<Map_Controller>().SetStaticMapNumber(extendID);
                Map_Item.GetComponent<UIDragPanelContents>().panel = m_obj_In_Frame.GetComponent<UIPanel>();
				Transform[] ti = Map_Item.GetComponentsInChildren<Transform>();
                foreach (Transform item in ti)
                {
                    if (item.name == "Label(Name)")
                    {
                        LocalizeManager.instance.SetLocalTextKey(item.gameObject, String_Define.T_String.TB_POPUP_MAP_EXTEND_SUBJECT);
                    }
                    if (item.name == "Label(Money)")
                    {

                        // The "[FF0000]" prefix is an NGUI color tag that shows the cost in red
                        // when the player's coins fall short.
                        if (Money >= costTable.iCoinCost)
                        {
                            item.GetComponent<UILabel>().text = costTable.iCoinCost.ToString();
                        }
                        else
                        {
                            item.GetComponent<UILabel>().text = "[FF0000]" + costTable.iCoinCost.ToString();
                        }

                    }
                    if (item.name == "Gem")
                    {

                        // The gem child is always removed because extensions here are priced only
                        // in coins.
                        Destroy(item.gameObject);

                    }
                    if (item.name == "Label(info)")
                    {
                        // When this entry is not the immediate next step (for example current
                        // level 2 and this entry's expansion 5), the info label warns that an
                        // earlier extension is needed; with expansion 3 it is the next step and
                        // the level check applies.
                        if (ExtendNow + 1 < MaxExtend)
                        {
                            LocalizeManager.instance.SetLocalTextKey(item.gameObject, "[FF0000]", String_Define.T_String.TB_BUILD_MAP_NOT_BEFORE_EXTEND, string.Empty);

                        }
                        else if (UserLevel < costTable.iMinimumUserLevel)
                        {
                            // For the next extension, the info label is removed if the level is
                            // too low, leaving the red level label to explain why.
                            Destroy(item.gameObject);
                        }
                        else
                        {
                            item.GetComponent<UILabel>().text = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_MAP_NEXT_EXTEND, costTable.iExpansion.ToString());
                            LocalizeManager.instance.SetLaocalizeFont(item.gameObject);
                        }
                    }
                    // The level label shows the red minimum-level requirement whenever the
                    // player's level is below it and is removed otherwise, for both next and later
                    // extensions.
                    if (item.name == "Label(level)")
                    {
                        if (ExtendNow + 1 < MaxExtend)
                        {
                            if (UserLevel < costTable.iMinimumUserLevel)
                            {
                                item.GetComponent<UILabel>().text = "[FF0000]" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_MAP_NEED_LEVEL) + " " + costTable.iMinimumUserLevel.ToString();
                                LocalizeManager.instance.SetLaocalizeFont(item.gameObject);
                            }
                            else
                            {
                                Destroy(item.gameObject);
                            }

                        }
                        else if (UserLevel < costTable.iMinimumUserLevel)
                        {
                            item.GetComponent<UILabel>().text = "[FF0000]" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_MAP_NEED_LEVEL) + " " + costTable.iMinimumUserLevel.ToString();
                            LocalizeManager.instance.SetLaocalizeFont(item.gameObject);
                        }
                        else
                        {
                            Destroy(item.gameObject);
                        }

                    }


					// The price child is removed while the player is below the required level, so
					// an unreachable extension shows no price.
					if ( UserLevel < costTable.iMinimumUserLevel && item.name == "price")
					{
						Destroy(item.gameObject);
					}

                }

				Transform[] ti_icon = Map_Item.GetComponentsInChildren<Transform>();
				foreach( Transform item in ti_icon )
				{
					if( item.name == "_icon" )
					{
						// The extension icon comes from a Resources prefab and is parented under
						// "_icon" with the prefab's local offset.
						GameObject target = Resources.Load("Prefab/UI/Card_object/0000_menu_extend") as GameObject;
						GameObject TargetObj = Instantiate(target, new Vector3 (0f, 0f, 0.0001f), Quaternion.Euler (0f, 0f, 0.0001f)) as GameObject;
						TargetObj.transform.parent = item.transform;
						TargetObj.transform.localPosition = target.GetComponent<UISprite>().gameObject.transform.localPosition;
						// Scale is set to the atlas sprite's outer width and height, so the icon
						// is sized in sprite pixels rather than left at unit scale.
						TargetObj.transform.localScale = new Vector3 ( target.GetComponent<UISprite>().GetAtlasSprite().outer.width, target.GetComponent<UISprite>().GetAtlasSprite().outer.height, target.GetComponent<UISprite>().gameObject.transform.localScale.z);
					}
				}

                // A shared card back is attached with the source prefab's local position, scale
                // and rotation.
                GameObject Back = Ui_Link.instance.m_Card_Back;
                GameObject Back_Item = Instantiate(Back, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
                Back_Item.transform.parent = Map_Item.transform;
                Back_Item.transform.localPosition = Back.gameObject.transform.localPosition;
                Back_Item.transform.localScale = Back.gameObject.transform.localScale;
                Back_Item.transform.localRotation = Back.gameObject.transform.localRotation;

                Transform[] tData = Back_Item.GetComponentsInChildren<Transform>();
                // Unit and equipment parts of the shared card back are removed because a map card
                // has none of them.
                foreach (Transform item in tData)
                {
                    if (item.name == "line_unit")
                        Destroy(item.gameObject);
                    if (item.name == "equip_line_unit")
                        Destroy(item.gameObject);
                    if (item.name == "equip_line_0")
                        Destroy(item.gameObject);
                    if (item.name == "equip_line_1")
                        Destroy(item.gameObject);
                    if (item.name == "equip_line_2")
                        Destroy(item.gameObject);
                    if (item.name == "equip_line_3")
                        Destroy(item.gameObject);
                    if (item.name == "equip_Item")
                        Destroy(item.gameObject);
                    if (item.name == "line_1")
                        Destroy(item.gameObject);
                    if (item.name == "line_2")
                        Destroy(item.gameObject);
                    if (item.name == "line_3")
                        Destroy(item.gameObject);
                    if (item.name == "list_back_unit")
                        Destroy(item.gameObject);
                }

				In_Num++;
				m_Card_Array.Add (Map_Item);
			}
            
		}
        // Dragging is enabled only when more cards were made than m_iScroll_Drag_Enable_Count;
        // with fewer, the row stays fixed.
        if ( In_Num > m_iScroll_Drag_Enable_Count )
        {			
			m_obj_In_Frame.GetComponent<UIDraggablePanel> ().enabled = true;
		}else{
            
            m_obj_In_Frame.GetComponent<UIDraggablePanel>().enabled = false;
            
		}
	}





    /// <summary>
    /// Hides the price label on every cash goods card in the shop grid, found by its instantiated
    /// clone name.
    /// </summary>
    public void Hide_Cash_Scroll_Price()
    {
        GameObject obj_Grid = Ui_Link.instance.m_In_Scroll_Grid;
        Transform[] ti = obj_Grid.GetComponentsInChildren<Transform>();
        foreach (Transform item in ti)
        {
            if (item.name == "[Card]41_Goods(Clone)")
            {
                item.GetComponent<CashItemInfo>().m_LabelPrice.SetActive(false);
            }
        }        
    }
    /// <summary>
    /// Shows the price labels again on the same cards that Hide_Cash_Scroll_Price hides.
    /// </summary>
    public void Show_Cash_Scroll_Price()
    {
        GameObject obj_Grid = Ui_Link.instance.m_In_Scroll_Grid;
        Transform[] ti = obj_Grid.GetComponentsInChildren<Transform>();
        foreach (Transform item in ti)
        {
            if (item.name == "[Card]41_Goods(Clone)")
            {
                item.GetComponent<CashItemInfo>().m_LabelPrice.SetActive(true);
            }
        }        
    }

    /// <summary>
    /// Clears the shop cards and scroll position, then requests the goods list again, either for
    /// the current tab (NowCashTap) or for the tab passed in.
    /// </summary>
    public void RefreshCashShop(CashManager.CASH_TAB TabIdx = CashManager.CASH_TAB.NONE) 
    {
        if (TabIdx == CashManager.CASH_TAB.NONE)
        {
            instance.Destroy_Card();
            Game_Ui_Controller.instance.In_ScrollReset();
            SearchCashPodPacket.instance.SearchCashPodSendMessage(NowCashTap);
        }
        else//월정액 정보 다시 받기할때.. 유료탭에서 다시 받아야돼서..
        {
            instance.Destroy_Card();
            Game_Ui_Controller.instance.In_ScrollReset();
            SearchCashPodPacket.instance.SearchCashPodSendMessage(TabIdx);
        }
    }

    /// <summary>
    /// Builds a one-line-per-pair summary of what a cash product gives: gems, coins, mana and
    /// coupons with positive amounts, then the infinity boost entry.
    /// </summary>
    public string CashItemMutiSummary(CashManager.CashProductDto findCashInfo)
    {
        // backChk counts how many parts are already in the text and chooses the joiner: none for
        // the first part, a newline before the third part, and ", " otherwise.
        int backChk = 0;
        string tempSales = string.Empty;
        if (findCashInfo.iRealGiveGem > 0)//젬
        {
            if (backChk == 0)
            {
                tempSales = findCashInfo.iRealGiveGem.ToString() + " " + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_GEM);
            }
            else if (backChk == 2)
            {
                tempSales = tempSales + "\n" + findCashInfo.iRealGiveGem.ToString() + " " + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_GEM);
            }
            else
            {
                tempSales = tempSales + ", " + findCashInfo.iRealGiveGem.ToString() + " " + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_GEM);
            }
            // With gems, coins, mana and coupons all positive the result reads "G gems, C coins",
            // a line break, then "M mana, K coupons".
            backChk++;
        }


        if (findCashInfo.iRealGiveCoin > 0)//코인
        {
            if (backChk == 0)
            {
                tempSales = findCashInfo.iRealGiveCoin.ToString() + " " + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_COIN);
            }
            else if (backChk == 2)
            {
                tempSales = tempSales + "\n" + findCashInfo.iRealGiveCoin.ToString() + " " + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_COIN);
            }
            else
            {
                tempSales = tempSales + ", " + findCashInfo.iRealGiveCoin.ToString() + " " + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_COIN);
            }
            backChk++;
        }

        if (findCashInfo.iRealGiveMana > 0)//마나
        {
            if (backChk == 0)
            {
                tempSales = findCashInfo.iRealGiveMana.ToString() + " " + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_MANA);
            }
            else if (backChk == 2)
            {
                tempSales = tempSales + "\n" + findCashInfo.iRealGiveMana.ToString() + " " + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_MANA);
            }
            else
            {
                tempSales = tempSales + ", " + findCashInfo.iRealGiveMana.ToString() + " " + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_MANA);
            }
            backChk++;
        }

        if (findCashInfo.iRealGiveCoupon > 0)//젬 쿠폰
        {
            if (backChk == 0)
            {
                tempSales = findCashInfo.iRealGiveCoupon.ToString() + " " + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MONTH_JEWEL_COUPON);
            }
            else if (backChk == 2)
            {
                tempSales = tempSales + "\n" +findCashInfo.iRealGiveCoupon.ToString() + " " + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MONTH_JEWEL_COUPON);
            }
            else
            {
                tempSales = tempSales + ", " + findCashInfo.iRealGiveCoupon.ToString() + " " + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MONTH_JEWEL_COUPON);
            }
            backChk++;
        }

        // The infinity boost line is added for goods on the infinity battle tab whose boost amount
        // is 0; as the fifth part it would follow a ", ".
        if (findCashInfo.iRealGiveBoost == 0 && findCashInfo.iGoodsTap == (int)CashManager.CASH_TAB.INFINITY_BATTLE)
        {
            if (backChk == 0)
            {
                tempSales = string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BATTLE_BOOST_INFINITY_SUMMARY),LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BATTLE_BOOST_INFINITY));
            }
            else if (backChk == 2)
            {
                tempSales = tempSales + "\n" + string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BATTLE_BOOST_INFINITY_SUMMARY), LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BATTLE_BOOST_INFINITY));
            }
            else
            {
                tempSales = tempSales + ", " +string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BATTLE_BOOST_INFINITY_SUMMARY), LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BATTLE_BOOST_INFINITY));
            }
            backChk++;
        }

        // A product with no positive amounts and no infinity boost line returns an empty string.
        return tempSales;
    }
}
