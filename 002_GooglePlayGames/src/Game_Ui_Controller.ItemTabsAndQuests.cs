  /*
   * Drives part of the game UI: the item tab bar, the trophy shop tab bar, several bar toggles,
   * quest rewards and the quest icon slots. The tab setters search a bar's whole child hierarchy
   * by GameObject name, inactive children included, switch selection markers on or off and write
   * localization keys, so they depend on the prefab names matching the literals used here.
   * QuestReward reads a quest's reward string from a table, parses each amount and passes it to
   * the SetPlus methods. RefreshQuest rebuilds the quest icons from QuestManager data. It destroys
   * the clones it tracked in m_Quest_Image on the previous call, spawns new ones into the slot
   * objects, and keeps that list for the next call to clean up.
   */
  using UnityEngine;

using System.Collections.Generic;
public partial class Game_Ui_Controller : MonoBehaviour
{
    /// <summary>
    /// Opens the item bar and marks the given tab as selected. Each tab maps to one marker: ALL to
    /// Select_00, WEAPON to Select_01, HEAD to Select_02, ARMOR to Select_03, FOOTWEAR to
    /// Select_04, RING to Select_05 and USEITEM to Select_06. That marker is turned on, the other
    /// six are turned off, and Name_02 gets the tab's title key. A tab value outside these seven
    /// leaves the markers and Name_02 as they were, but Name_01 and the count label are still
    /// refreshed.
    /// </summary>
    public void Set_Item_Button_Setting(ITEM_TAB TapType)
    {
        m_N_In_Item_Bar.gameObject.SetActive(true);

        // Capacity shown as the second number of the count label. The method only displays it and
        // never compares it with the item count.
        int SlotCount = SettingManager.instance.m_iNowMaxItemSlot;

        // Passing true makes GetComponentsInChildren include inactive objects and the bar's own
        // transform, so markers hidden by an earlier call are still found and can be switched back
        // on. Matching is by name alone, so every descendant with a matching name is changed, at
        // any depth.
        Transform[] all_child_transform = m_N_In_Item_Bar.GetComponentsInChildren<Transform>(true);
        foreach(Transform child in all_child_transform)
        {
            if (child.name == "Name_01")
            {
                // Name_01 gets the same header key on every call, whatever the tab.
                LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_SUB_ITEMS);
            }

            if (child.name == "_slot_count")
            {
                // The count comes from the full item list and is not filtered by the selected tab.
                // For example, 12 items and 30 slots give the text "12/30"; the text is written as
                // it is even when the first number is larger.
                int ItemCount = ItemManager.instance.m_AllItemInfoList.Count;
                child.GetComponent<UILabel>().text = ItemCount + "/" + SlotCount;
            }

            // ALL is tested by a standalone if, and the WEAPON test below starts a separate
            // if/else chain. Because the tab values are distinct, at most one block runs for each
            // child.
            if (TapType == ITEM_TAB.ITEM_TAB_ALL)
            {
                if (child.name == "Select_00")
                {
                    child.gameObject.SetActive(true);
                }

                if (child.name == "Select_01")
                {
                    child.gameObject.SetActive(false);
                }

                if (child.name == "Select_02")
                {
                    child.gameObject.SetActive(false);
                }

                if (child.name == "Select_03")
                {
                    child.gameObject.SetActive(false);
                }

                if (child.name == "Select_04")
                {
                    child.gameObject.SetActive(false);
                }

                if (child.name == "Select_05")
                {
                    child.gameObject.SetActive(false);
                }

                if (child.name == "Select_06")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_MENU_ITEM_ALL);
                }
            }

            if (TapType == ITEM_TAB.ITEM_TAB_WEAPON)
            {
                if (child.name == "Select_00")
                {
                    child.gameObject.SetActive(false);
                }

                if (child.name == "Select_01")
                {
                    child.gameObject.SetActive(true);
                }

                if (child.name == "Select_02")
                {
                    child.gameObject.SetActive(false);
                }

                if (child.name == "Select_03")
                {
                    child.gameObject.SetActive(false);
                }

                if (child.name == "Select_04")
                {
                    child.gameObject.SetActive(false);
                }

                if (child.name == "Select_05")
                {
                    child.gameObject.SetActive(false);
                }

                if (child.name == "Select_06")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_MENU_ITEM_WEAPON);
                }
            }
            else if (TapType == ITEM_TAB.ITEM_TAB_HEAD)
            {
                if (child.name == "Select_00")
                {
                    child.gameObject.SetActive(false);
                }

                if (child.name == "Select_01")
                {
                    child.gameObject.SetActive(false);
                }

                if (child.name == "Select_02")
                {
                    child.gameObject.SetActive(true);
                }

                if (child.name == "Select_03")
                {
                    child.gameObject.SetActive(false);
                }

                if (child.name == "Select_04")
                {
                    child.gameObject.SetActive(false);
                }

                if (child.name == "Select_05")
                {
                    child.gameObject.SetActive(false);
                }

                if (child.name == "Select_06")
                {
                    child.gameObject.SetActive(false);
                }

                if (child.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_MENU_ITEM_HELM);
                }
            }
            else if (TapType == ITEM_TAB.ITEM_TAB_ARMOR)
            {
                if (child.name == "Select_00")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Select_01")
                {
                    child.gameObject.SetActive(false);
                }

                if (child.name == "Select_02")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Select_03")
                {
                    child.gameObject.SetActive(true);
                }
                if (child.name == "Select_04")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Select_05")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Select_06")
                {
                    child.gameObject.SetActive(false);
                }

                if (child.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_MENU_ITEM_ARMOR);
                }
            }
            else if (TapType == ITEM_TAB.ITEM_TAB_FOOTWEAR)
            {
                if (child.name == "Select_00")
                {
                    child.gameObject.SetActive(false);
                }

                if (child.name == "Select_01")
                {
                    child.gameObject.SetActive(false);
                }

                if (child.name == "Select_02")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Select_03")
                {
                    child.gameObject.SetActive(false);
                }

                if (child.name == "Select_04")
                {
                    child.gameObject.SetActive(true);
                }

                if (child.name == "Select_05")
                {
                    child.gameObject.SetActive(false);
                }

                if (child.name == "Select_06")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_MENU_ITEM_SHOES);
                }
            }
            else if (TapType == ITEM_TAB.ITEM_TAB_RING)
            {
                if (child.name == "Select_00")
                {
                    child.gameObject.SetActive(false);
                }

                if (child.name == "Select_01")
                {
                    child.gameObject.SetActive(false);
                }

                if (child.name == "Select_02")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Select_03")
                {
                    child.gameObject.SetActive(false);
                }

                if (child.name == "Select_04")
                {
                    child.gameObject.SetActive(false);
                }

                if (child.name == "Select_05")
                {
                    child.gameObject.SetActive(true);
                }

                if (child.name == "Select_06")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_MENU_ITEM_ACCESSORIES);
                }
            }
            else if (TapType == ITEM_TAB.ITEM_TAB_USEITEM)
            {
                if (child.name == "Select_00")
                {
                    child.gameObject.SetActive(false);
                }

                if (child.name == "Select_01")
                {
                    child.gameObject.SetActive(false);
                }

                if (child.name == "Select_02")
                {
                    child.gameObject.SetActive(false);
                }
                if (child.name == "Select_03")
                {
                    child.gameObject.SetActive(false);
                }

                if (child.name == "Select_04")
                {
                    child.gameObject.SetActive(false);
                }

                if (child.name == "Select_05")
                {
                    child.gameObject.SetActive(false);
                }

                if (child.name == "Select_06")
                {
                    child.gameObject.SetActive(true);
                }
                if (child.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_MENU_ITEM_SPEND);
                }
            }
        }
    }

	/// <summary>
	/// Opens the trophy shop bar and resets its five scroll panels. Every panel is moved back to
	/// its local origin, has its scroll X set to zero and is then hidden. Only TROPHY_TAB shows a
	/// panel again (panel 1) and lights Select_Mark_01, with marks 02 to 05 turned off. Any other
	/// tab value leaves all five panels hidden and the marks unchanged.
	/// </summary>
	public void Set_TrophyShop_Button_Setting(TROPHY_TAB TapType)
	{
	
		m_N_In_Honor_Shop_Bar.gameObject.SetActive(true);

    	// Position and scroll offset are reset before the SetActive(false) calls below, so
    	// whichever panel is shown afterwards starts from a zero offset.
    	Ui_Link.instance.m_Honor_1_Scroll_Panel.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
 		Ui_Link.instance.m_Honor_1_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_X(0.0f);
		
    	Ui_Link.instance.m_Honor_2_Scroll_Panel.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
 		Ui_Link.instance.m_Honor_2_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_X(0.0f);
		
    	Ui_Link.instance.m_Honor_3_Scroll_Panel.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
 		Ui_Link.instance.m_Honor_3_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_X(0.0f);
		
    	Ui_Link.instance.m_Honor_4_Scroll_Panel.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
 		Ui_Link.instance.m_Honor_4_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_X(0.0f);
		
    	Ui_Link.instance.m_Honor_5_Scroll_Panel.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
 		Ui_Link.instance.m_Honor_5_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_X(0.0f);
		
		Ui_Link.instance.m_Honor_1_Scroll_Panel.SetActive(false);
		Ui_Link.instance.m_Honor_2_Scroll_Panel.SetActive(false);
		Ui_Link.instance.m_Honor_3_Scroll_Panel.SetActive(false);
		Ui_Link.instance.m_Honor_4_Scroll_Panel.SetActive(false);
		Ui_Link.instance.m_Honor_5_Scroll_Panel.SetActive(false);
		
		if(TapType == TROPHY_TAB.TROPHY_TAB)
		{
			Ui_Link.instance.m_Honor_1_Scroll_Panel.SetActive(true);
		}
	
			// Inactive children are included, so a mark hidden by a previous call can be enabled
			// again.
			Transform[] all_child_transform = m_N_In_Honor_Shop_Bar.GetComponentsInChildren<Transform>(true);
		    foreach(Transform child in all_child_transform)
		    {
				// The tab is tested inside the loop, so for any other tab value the loop visits
				// every child and changes nothing.
				if(TapType == TROPHY_TAB.TROPHY_TAB)
				{
				     if (child.name == "Select_Mark_01")
				     {
				         child.gameObject.SetActive(true);
				     }
			
				     if (child.name == "Select_Mark_02")
				     {
				         child.gameObject.SetActive(false);
				     }
			
				     if (child.name == "Select_Mark_03")
				     {
				         child.gameObject.SetActive(false);
				     }
			
				     if (child.name == "Select_Mark_04")
				     {
				         child.gameObject.SetActive(false);
				     }
			
				     if (child.name == "Select_Mark_05")
				     {
				         child.gameObject.SetActive(false);
				     }
				}
	 		}
	}

    /// <summary>
    /// Returns the label held in m_N_No_Have_Text so other code can reach it.
    /// </summary>
    public UILabel GetComponet_NotHave_Label()
    {
        return m_N_No_Have_Text;
    }

    /// <summary>
    /// Shows or hides the quest bar object only; the icons that RefreshQuest places inside it are
    /// left as they are.
    /// </summary>
    public void SetBarView(bool flag)
    {
        m_Quest_Bar.gameObject.SetActive(flag);
    }

    /// <summary>
    /// Shows or hides the post bar object.
    /// </summary>
    public void SetPostBarView(bool flag)
    {
        m_Post_Bar.gameObject.SetActive(flag);
    }

	/// <summary>
	/// Shows or hides the scenario frame held by Ui_Link. The localization keys for the home button
	/// and the three top tabs are applied again only when the frame is shown; hiding it leaves
	/// their text as it is.
	/// </summary>
	public void SetStoryBackBarView(bool flag)
	{
		GameObject senarioUI=Ui_Link.instance.m_Scenario_Main_Frame;
		senarioUI.gameObject.SetActive(flag);
		if(flag)
		{
			LocalizeManager.instance.SetLocalTextKey(Ui_Link.instance.m_GoHome_btn.gameObject , String_Define.T_String.TB_HOME_GO);
			LocalizeManager.instance.SetLocalTextKey(Ui_Link.instance.m_SenarioTop_Story.gameObject , String_Define.T_String.TB_SENARIO_STORY);
			LocalizeManager.instance.SetLocalTextKey(Ui_Link.instance.m_SenarioTop_Hero.gameObject , String_Define.T_String.TB_SENARIO_HERO);
			LocalizeManager.instance.SetLocalTextKey(Ui_Link.instance.m_SenarioTop_Event.gameObject , String_Define.T_String.TB_SENARIO_EVENT);
		}
	}
    
        
    /// <summary>
    /// Grants the rewards of a quest. The category selects the source: main and level quests are
    /// read from TableManager by static ID, and SUB_01 quests come from QuestManager's sub quest
    /// cache. Any other category grants nothing. All three branches then run the same parsing loop
    /// on the iReward string.
    /// </summary>
    public void QuestReward(int Quest_ID, int Quest_Catagory)
    {
        if (Quest_Catagory == (int)QuestManager.QuestCategory.QUEST_CATEGORY_MAIN)
        {
            QuestMainTable l_QuestMainTable = TableManager.instance.GetQuestMainTableOnStaticID(Quest_ID);

            string Reward = l_QuestMainTable.iReward;

            // iReward is a list of tokens separated by ';'. Every token must have at least one
            // character after the first. Split keeps empty entries, so an empty iReward or a
            // trailing ';' gives a token for which Substring(1, -1) throws an exception.
            string[] split_string_arr = Reward.Split(';');

            for (int i = 0; i < split_string_arr.Length; i++)
            {
                // TreasureManager decides the type from the whole array and the index, not from
                // this token alone.
                TreasureManager.REWARDTYPE _type = TreasureManager.instance.GetRewardType(split_string_arr, i);
                int _value_size = split_string_arr[i].ToString().Length;
                // The amount is everything after the first character. For example, a
                // four-character token ending in 250 gives Substring(1, 3), which is "250", and so
                // 250. Convert.ToInt32 throws FormatException if those characters are not a
                // decimal integer and OverflowException if the value does not fit in an int.
                int _value = System.Convert.ToInt32(split_string_arr[i].ToString().Substring(1, _value_size - 1));

                // The four checks are independent ifs. A type other than coin, exp, mana or gem
                // grants nothing for that token, and mana is paid through SetPlusEnergy.
                if (_type == TreasureManager.REWARDTYPE.REWARD_COIN)
                {
                    SetPlusCoin(_value);
                }
                if (_type == TreasureManager.REWARDTYPE.REWARD_EXP)
                {
                    SetPlusExp(_value);
                }

                if (_type == TreasureManager.REWARDTYPE.REWARD_MANA)
                {
                    SetPlusEnergy(_value);
                }

                if (_type == TreasureManager.REWARDTYPE.REWARD_GEM)
                {
                    SetPlusGem(_value);
                }
            }
        }
        else if (Quest_Catagory == (int)QuestManager.QuestCategory.QUEST_CATEGORY_SUB_01)
        {
            // Unlike the other two categories, sub quests are looked up in QuestManager's cache
            // and not in TableManager.
            QuestSubTable l_QuestSubTable = QuestManager.instance.FindQuestSubCacheInfo(Quest_ID);

            string Reward = l_QuestSubTable.iReward;

            string[] split_string_arr = Reward.Split(';');

            for (int i = 0; i < split_string_arr.Length; i++)
            {
                TreasureManager.REWARDTYPE _type = TreasureManager.instance.GetRewardType(split_string_arr, i);
                int _value_size = split_string_arr[i].ToString().Length;
                // Same token rule as the main quest loop: the first character is skipped and the
                // rest is parsed as an int.
                int _value = System.Convert.ToInt32(split_string_arr[i].ToString().Substring(1, _value_size - 1));

                if (_type == TreasureManager.REWARDTYPE.REWARD_COIN)
                {
                    SetPlusCoin(_value);
                }
                if (_type == TreasureManager.REWARDTYPE.REWARD_EXP)
                {
                    SetPlusExp(_value);
                }

                if (_type == TreasureManager.REWARDTYPE.REWARD_MANA)
                {
                    SetPlusEnergy(_value);
                }

                if (_type == TreasureManager.REWARDTYPE.REWARD_GEM)
                {
                    SetPlusGem(_value);
                }
            }
        }
        else if (Quest_Catagory == (int)QuestManager.QuestCategory.QUEST_CATEGORY_LEVEL)
        {
            // Level quest rewards come from TableManager's level table by static ID and are parsed
            // with the same token rule.
            QuestLevelTable l_QuestLevelTable = TableManager.instance.GetQuestLevelTableOnStaticID(Quest_ID);

            string Reward = l_QuestLevelTable.iReward;

            string[] split_string_arr = Reward.Split(';');

            for (int i = 0; i < split_string_arr.Length; i++)
            {
                TreasureManager.REWARDTYPE _type = TreasureManager.instance.GetRewardType(split_string_arr, i);
                int _value_size = split_string_arr[i].ToString().Length;
                int _value = System.Convert.ToInt32(split_string_arr[i].ToString().Substring(1, _value_size - 1));

                if (_type == TreasureManager.REWARDTYPE.REWARD_COIN)
                {
                    SetPlusCoin(_value);
                }
                if (_type == TreasureManager.REWARDTYPE.REWARD_EXP)
                {
                    SetPlusExp(_value);
                }

                if (_type == TreasureManager.REWARDTYPE.REWARD_MANA)
                {
                    SetPlusEnergy(_value);
                }

                if (_type == TreasureManager.REWARDTYPE.REWARD_GEM)
                {
                    SetPlusGem(_value);
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the quest icon slots from QuestManager.GetQuestInfo. The first loop only decides
    /// whether an active main quest exists (main category with a static ID above -1), and that flag
    /// selects one of two layouts for the second loop. QuestNumber counts the level and sub quests
    /// placed so far and picks the slot for each sub quest, so the order of the list decides which
    /// slot a quest lands in. At the end, slot visibility is adjusted from QuestNumber, finished
    /// quests may be checked, and NetProcManager is told whether any icon exists.
    /// </summary>
    public void RefreshQuest()
    {
        int QuestNumber = 0;

        // Every clone from the previous call is destroyed before the list is cleared; clearing
        // first would leave them in the scene with no reference. Unity delays Destroy until after
        // the current update, so old and new icons exist together for the rest of this frame.
        foreach (GameObject Obj in m_Quest_Image)
        {
            Destroy(Obj);
        }
        m_Quest_Image.Clear();

        List<QuestManager.QuestDto> questInform = QuestManager.instance.GetQuestInfo();
        // A main quest with ID -1 does not count, so such an entry falls back to the layout
        // without a main quest.
        bool exist_Main_Quest = false;

        for (int i = 0; i < questInform.Count; i++)
        {
            if (questInform[i].iQuestCategory == (int)QuestManager.QuestCategory.QUEST_CATEGORY_MAIN &&
                questInform[i].iStaticQuestId > -1)
            {
                exist_Main_Quest = true;
            }
        }

        for (int i = 0; i < questInform.Count; i++)
        {
            if (exist_Main_Quest)
            {
                if (questInform[i].iQuestCategory == (int)QuestManager.QuestCategory.QUEST_CATEGORY_MAIN &&
                    questInform[i].iStaticQuestId > -1)
                {
                    // A finished main quest is deleted through QuestManager and gets no icon in
                    // this pass.
                    if (questInform[i].iQuestStep == (int)QuestManager.QuestStep.QUEST_STEP_FINISH)
                    {
                        QuestManager.instance.DeleteMainQuest();
                    }
                    else
                    {
                        // Main quest data is read from TableManager by the entry's static ID.
                        QuestMainTable l_QuestMain = TableManager.instance.GetQuestMainTableOnStaticID(questInform[i].iStaticQuestId);

                        // Icon prefabs are loaded from Resources under Prefab/UI/Quest/ using the
                        // table's szQuestIcon. The NEW badge below comes from a fixed path.
                        GameObject Icon = Resources.Load("Prefab/UI/Quest/" + l_QuestMain.szQuestIcon) as GameObject;

                        // Setting transform.parent keeps the world position that Instantiate gave,
                        // so the prefab's local position and scale are copied afterwards to place
                        // the icon inside the slot as the prefab defines it.
                        GameObject obj = Instantiate(Icon, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
                        // The main quest icon always goes to m_Quest_Main. This branch neither
                        // activates that slot nor counts toward QuestNumber.
                        obj.transform.parent = m_Quest_Main.transform;
                        obj.transform.localPosition = Icon.transform.localPosition;
                        obj.transform.localScale = Icon.transform.localScale;

                        m_Quest_Image.Add(obj);

                        // A NEW quest gets a second clone, the badge, in the same slot. It is
                        // tracked in m_Quest_Image so the next refresh destroys it too.
                        if (questInform[i].iQuestStep == (int)QuestManager.QuestStep.QUEST_STEP_NEW)
                        {
                            GameObject New_Icon = Resources.Load("Prefab/UI_Prefrb/02_Quest/quest_new") as GameObject;

                            GameObject New_Obj = Instantiate(New_Icon, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
                            New_Obj.transform.parent = m_Quest_Main.transform;
                            New_Obj.transform.localPosition = New_Icon.transform.localPosition;
                            New_Obj.transform.localScale = New_Icon.transform.localScale;

                            m_Quest_Image.Add(New_Obj);
                        }
                    }
                }

                // With a main quest present, a level quest always goes to m_Quest_Level whatever
                // QuestNumber is, and it counts unless it is finished and deleted. Because this is
                // an if/else chain, a level entry never reaches the sub branch.
                if (questInform[i].iQuestCategory == (int)QuestManager.QuestCategory.QUEST_CATEGORY_LEVEL)
                {
                    if (questInform[i].iStaticQuestId > -1)
                    {
                        if (questInform[i].iQuestStep == (int)QuestManager.QuestStep.QUEST_STEP_FINISH)
                        {
                            QuestManager.instance.DeleteLevelQuest();
                        }
                        else
                        {
                            QuestLevelTable l_QuestLevel = TableManager.instance.GetQuestLevelTableOnStaticID(questInform[i].iStaticQuestId);


                            GameObject Icon = Resources.Load("Prefab/UI/Quest/" + l_QuestLevel.szQuestIcon) as GameObject;

                            GameObject obj = Instantiate(Icon, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
                            // The level slot is activated here because the final visibility pass
                            // of an earlier refresh may have hidden it.
                            m_Quest_Level.gameObject.SetActive(true);
                            obj.transform.parent = m_Quest_Level.transform;
                            obj.transform.localPosition = Icon.transform.localPosition;
                            obj.transform.localScale = Icon.transform.localScale;

                            m_Quest_Image.Add(obj);

                            if (questInform[i].iQuestStep == (int)QuestManager.QuestStep.QUEST_STEP_NEW)
                            {
                                GameObject New_Icon = Resources.Load("Prefab/UI_Prefrb/02_Quest/quest_new") as GameObject;

                                GameObject New_Obj = Instantiate(New_Icon, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
                                New_Obj.transform.parent = m_Quest_Level.transform;
                                New_Obj.transform.localPosition = New_Icon.transform.localPosition;
                                New_Obj.transform.localScale = New_Icon.transform.localScale;

                                m_Quest_Image.Add(New_Obj);
                            }
                            // Only a displayed level quest increments the count; a finished one is
                            // deleted without counting.
                            QuestNumber++;
                        }
                    }
                }
                else if (questInform[i].iQuestCategory == (int)QuestManager.QuestCategory.QUEST_CATEGORY_SUB_01 &&
                         questInform[i].iStaticQuestId > -1)
                {
                    // Sub quests take the slot at index QuestNumber: 0 is m_Quest_Level, 1 is
                    // m_Quest_Sub_01, 2 is m_Quest_Sub_02 and 3 is m_Quest_Sub_03. For example,
                    // the list order main, level, sub, sub puts the level quest in m_Quest_Level
                    // (count 0 to 1) and the subs in m_Quest_Sub_01 and m_Quest_Sub_02, ending at
                    // 3. If a sub comes before the level quest, both land under m_Quest_Level. Sub
                    // quests are not checked for the finished step.
                    QuestSubTable l_QuestSub = QuestManager.instance.FindQuestSubCacheInfo(questInform[i].iStaticQuestId);

                    GameObject Icon = Resources.Load("Prefab/UI/Quest/" + l_QuestSub.szQuestIcon) as GameObject;
                    GameObject obj = Instantiate(Icon, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;

                    // From QuestNumber 4 upward no branch matches, so the clone gets no slot
                    // parent but is still positioned from the prefab and tracked for cleanup.
                    if (QuestNumber == 0)
                    {
                        m_Quest_Level.gameObject.SetActive(true);
                        obj.transform.parent = m_Quest_Level.transform;
                    }
                    else if (QuestNumber == 1)
                    {
                        m_Quest_Sub_01.gameObject.SetActive(true);
                        obj.transform.parent = m_Quest_Sub_01.transform;
                    }
                    else if (QuestNumber == 2)
                    {
                        m_Quest_Sub_02.gameObject.SetActive(true);
                        obj.transform.parent = m_Quest_Sub_02.transform;
                    }
                    else if (QuestNumber == 3)
                    {
                        m_Quest_Sub_03.gameObject.SetActive(true);
                        obj.transform.parent = m_Quest_Sub_03.transform;
                    }

                    obj.transform.localPosition = Icon.transform.localPosition;
                    obj.transform.localScale = Icon.transform.localScale;

                    m_Quest_Image.Add(obj);

                    if (questInform[i].iQuestStep == (int)QuestManager.QuestStep.QUEST_STEP_NEW)
                    {
                        GameObject New_Icon = Resources.Load("Prefab/UI_Prefrb/02_Quest/quest_new") as GameObject;

                        GameObject New_Obj = Instantiate(New_Icon, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;

                        // The badge follows the same slot choice as its icon, because QuestNumber
                        // is read before the increment below.
                        if (QuestNumber == 0)
                        {
                            New_Obj.transform.parent = m_Quest_Level.transform;
                        }
                        else if (QuestNumber == 1)
                        {
                            New_Obj.transform.parent = m_Quest_Sub_01.transform;
                        }
                        else if (QuestNumber == 2)
                        {
                            New_Obj.transform.parent = m_Quest_Sub_02.transform;
                        }
                        else if (QuestNumber == 3)
                        {
                            New_Obj.transform.parent = m_Quest_Sub_03.transform;
                        }

                        New_Obj.transform.localPosition = New_Icon.transform.localPosition;
                        New_Obj.transform.localScale = New_Icon.transform.localScale;

                        m_Quest_Image.Add(New_Obj);
                    }
                    QuestNumber++;
                }
            }
            else
            {
                // Without a main quest, level quests are shown even in the finished step, since no
                // deletion check is made here. They still go to m_Quest_Level and count toward
                // QuestNumber.
                if (questInform[i].iQuestCategory == (int)QuestManager.QuestCategory.QUEST_CATEGORY_LEVEL &&
                    questInform[i].iStaticQuestId > -1)
                {
                    QuestLevelTable l_QuestLevel = TableManager.instance.GetQuestLevelTableOnStaticID(questInform[i].iStaticQuestId);

                    GameObject Icon = Resources.Load("Prefab/UI/Quest/" + l_QuestLevel.szQuestIcon) as GameObject;

                    GameObject obj = Instantiate(Icon, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
                    m_Quest_Level.gameObject.SetActive(true);
                    obj.transform.parent = m_Quest_Level.transform;
                    obj.transform.localPosition = Icon.transform.localPosition;
                    obj.transform.localScale = Icon.transform.localScale;

                    m_Quest_Image.Add(obj);

                    if (questInform[i].iQuestStep == (int)QuestManager.QuestStep.QUEST_STEP_NEW)
                    {
                        GameObject New_Icon = Resources.Load("Prefab/UI_Prefrb/02_Quest/quest_new") as GameObject;

                        GameObject New_Obj = Instantiate(New_Icon, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
                        New_Obj.transform.parent = m_Quest_Level.transform;
                        New_Obj.transform.localPosition = New_Icon.transform.localPosition;
                        New_Obj.transform.localScale = New_Icon.transform.localScale;

                        m_Quest_Image.Add(New_Obj);
                    }
                    QuestNumber++;
                }

                // Without a main quest the sub slot order shifts: index 0 is m_Quest_Main instead
                // of m_Quest_Level, and 1 to 3 are the same Sub slots. For example, the list
                // level, sub puts the level quest in m_Quest_Level (0 to 1) and the sub in
                // m_Quest_Sub_01. The list sub, level puts the sub in m_Quest_Main and the level
                // quest in m_Quest_Level.
                if (questInform[i].iQuestCategory == (int)QuestManager.QuestCategory.QUEST_CATEGORY_SUB_01 &&
                    questInform[i].iStaticQuestId > -1)
                {
                    QuestSubTable l_QuestSub = QuestManager.instance.FindQuestSubCacheInfo(questInform[i].iStaticQuestId);

                    GameObject Icon = Resources.Load("Prefab/UI/Quest/" + l_QuestSub.szQuestIcon) as GameObject;

                    GameObject obj = Instantiate(Icon, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;

                    if (QuestNumber == 0)
                    {
                        m_Quest_Main.gameObject.SetActive(true);
                        obj.transform.parent = m_Quest_Main.transform;
                    }
                    else if (QuestNumber == 1)
                    {
                        m_Quest_Sub_01.gameObject.SetActive(true);
                        obj.transform.parent = m_Quest_Sub_01.transform;
                    }
                    else if (QuestNumber == 2)
                    {
                        m_Quest_Sub_02.gameObject.SetActive(true);
                        obj.transform.parent = m_Quest_Sub_02.transform;
                    }
                    else if (QuestNumber == 3)
                    {
                        m_Quest_Sub_03.gameObject.SetActive(true);
                        obj.transform.parent = m_Quest_Sub_03.transform;
                    }

                    obj.transform.localPosition = Icon.transform.localPosition;
                    obj.transform.localScale = Icon.transform.localScale;

                    m_Quest_Image.Add(obj);

                    if (questInform[i].iQuestStep == (int)QuestManager.QuestStep.QUEST_STEP_NEW)
                    {
                        GameObject New_Icon = Resources.Load("Prefab/UI_Prefrb/02_Quest/quest_new") as GameObject;

                        GameObject New_Obj = Instantiate(New_Icon, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;

                        if (QuestNumber == 0)
                        {
                            New_Obj.transform.parent = m_Quest_Main.transform;
                        }
                        else if (QuestNumber == 1)
                        {
                            New_Obj.transform.parent = m_Quest_Sub_01.transform;
                        }
                        else if (QuestNumber == 2)
                        {
                            New_Obj.transform.parent = m_Quest_Sub_02.transform;
                        }
                        else if (QuestNumber == 3)
                        {
                            New_Obj.transform.parent = m_Quest_Sub_03.transform;
                        }

                        New_Obj.transform.localPosition = New_Icon.transform.localPosition;
                        New_Obj.transform.localScale = New_Icon.transform.localScale;

                        m_Quest_Image.Add(New_Obj);
                    }
                    QuestNumber++;
                }
            }
        }

        // Slots are never reset at the start of this method, only activated as they are filled, so
        // this pass decides which ones stay visible. With a main quest and fewer than 3 counted
        // quests, m_Quest_Level and m_Quest_Sub_01 stay on as far as QuestNumber reaches and the
        // others are turned off; QuestNumber 1, for example, leaves only m_Quest_Level on. At 3 or
        // more nothing is changed here.
        if (exist_Main_Quest)
        {
            if (QuestNumber < 3)
            {
                if (QuestNumber == 0)
                {
                    m_Quest_Level.gameObject.SetActive(false);
                    m_Quest_Sub_01.gameObject.SetActive(false);
                    m_Quest_Sub_02.gameObject.SetActive(false);
                    m_Quest_Sub_03.gameObject.SetActive(false);
                }
                else if (QuestNumber == 1)
                {
                    m_Quest_Level.gameObject.SetActive(true);
                    m_Quest_Sub_01.gameObject.SetActive(false);
                    m_Quest_Sub_02.gameObject.SetActive(false);
                    m_Quest_Sub_03.gameObject.SetActive(false);
                }
                else if (QuestNumber == 2)
                {
                    m_Quest_Level.gameObject.SetActive(true);
                    m_Quest_Sub_01.gameObject.SetActive(true);
                    m_Quest_Sub_02.gameObject.SetActive(false);
                    m_Quest_Sub_03.gameObject.SetActive(false);
                }
                else if (QuestNumber == 3)
                {
                    m_Quest_Level.gameObject.SetActive(true);
                    m_Quest_Sub_01.gameObject.SetActive(true);
                    m_Quest_Sub_02.gameObject.SetActive(true);
                    m_Quest_Sub_03.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            // Without a main quest nothing is switched off. The slot at index QuestNumber in the
            // sub order (m_Quest_Main, m_Quest_Sub_01, m_Quest_Sub_02) is switched on, so with 0
            // counted quests m_Quest_Main is shown even though it holds no icon. Slots turned on
            // by an earlier refresh stay on.
            if (QuestNumber < 3)
            {
                if (QuestNumber == 0)
                {
                    m_Quest_Main.gameObject.SetActive(true);
                }
                else if (QuestNumber == 1)
                {
                    m_Quest_Sub_01.gameObject.SetActive(true);
                }
                else if (QuestNumber == 2)
                {
                    m_Quest_Sub_02.gameObject.SetActive(true);
                }
            }
        }

        // Finished quests are checked here only while the town is idle (NORMAL).
        if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL)
        {
            CheckFinishQuest();
        }

        // The count includes NEW badges, so the flag is true whenever at least one icon or badge
        // was spawned in this pass. Finished quests deleted above spawn nothing and do not count.
        if (m_Quest_Image.Count > 0)
        {
            NetProcManager.instance.QuestRunStateValue = true;
        }
        else
        {
            NetProcManager.instance.QuestRunStateValue = false;
        }
    }
}
