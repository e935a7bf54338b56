/*
 * Builds the special sub-quest popup and the reward icons used in quest popups.
 * Set_Popup_Quest_Special clones three popup prefabs under the shared popup frame and registers
 * them. It then records the quest ID and mode, fills the title, content and progress labels, and
 * picks the button and back layouts from the mode; its reward slots are filled by
 * SetQuestRewardImage_Spaical. SetQuestRewardImage reads a ';'-separated reward string from main,
 * sub or level quest data and hands each token to Quest_Reward_Setting. That method clones a
 * reward box into a named slot and leaves only the icon group for that reward type visible.
 * Children are found by exact name throughout, so a renamed prefab child is simply skipped.
 */
using UnityEngine;

public partial class Popup_UI_Controller : MonoBehaviour
{
    /// <summary>
    /// Opens a sub-quest popup whose rewards come from RewardCoin and RewardItemid rather than from
    /// the quest's reward string. Popup_Mode decides the progress text, which title child is hidden
    /// and which buttons appear. Modes outside the four QUEST_SUB_* values only get the empty
    /// frames and the mode style.
    /// </summary>
    public void Set_Popup_Quest_Special(Popup_Mode_Style Popup_Mode, int QuestID,int RewardCoin,int RewardItemid)
    {
        //연출추가 
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_QUESTOPEN, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

        // sTopFrame is the parent that all three clones are attached to; sTopObj is the quest
        // frame prefab that holds the title, content, count and reward children.
        GameObject sTopFrame = Ui_Link.instance.m_Popup_Frame;
        GameObject sTopObj = Ui_Link.instance.m_Popup_Quest_Frame;

        // The world position and rotation given here are replaced right after parenting, when the
        // prefab's local position is copied over.
        GameObject sOb = Instantiate(sTopObj, new Vector3(0.0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
        // Setting transform.parent keeps the clone's world position and scale, so the next two
        // lines copy the prefab's local values to put the clone where the prefab sits inside the
        // frame.
        sOb.transform.parent = sTopFrame.transform;
        sOb.transform.localPosition = sTopObj.gameObject.transform.localPosition;
        sOb.transform.localScale = sTopObj.gameObject.transform.localScale;

        // The back frame is cloned with the same parent-then-reset steps as the quest frame.
        GameObject BackObj = Ui_Link.instance.m_Popup_Back_Frame;       
        GameObject BackOb = Instantiate(BackObj, new Vector3(0.0f, 0f, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
        BackOb.transform.parent = sTopFrame.transform;
        BackOb.transform.localPosition = BackObj.gameObject.transform.localPosition;
        BackOb.transform.localScale = BackObj.gameObject.transform.localScale;

        // A third clone, the quest back frame, follows the same steps; all three end up as
        // siblings under sTopFrame.
        GameObject sTopQuestBack = Ui_Link.instance.m_Popup_Quest_Back_Frame;
        GameObject sobab = Instantiate(sTopQuestBack, new Vector3(0.0f, 0f, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
        sobab.transform.parent = sTopFrame.transform;
        sobab.transform.localPosition = sTopQuestBack.gameObject.transform.localPosition;
        sobab.transform.localScale = sTopQuestBack.gameObject.transform.localScale;


        // Each of the three clones is handed to Set_Popup_Card in the order they were created.
        Ui_Link.instance.Set_Popup_Card(sOb);
        Ui_Link.instance.Set_Popup_Card(BackOb);
        Ui_Link.instance.Set_Popup_Card(sobab);

        // The quest ID is kept in the class field m_Static_Number, so other members of this class
        // can read it after this method returns.
        m_Static_Number = QuestID;
        // This sets the style for every mode; the QUEST_SUB_ING branch below replaces it with
        // QUEST_DELETE.
        SetModeStyle(Popup_Mode);
        
        // Only these four modes fill in text and choose buttons; any other mode leaves the frame
        // as cloned and the button mode unchanged.
        if (Popup_Mode == Popup_Mode_Style.QUEST_SUB_BUY || Popup_Mode == Popup_Mode_Style.QUEST_SUB_START || Popup_Mode == Popup_Mode_Style.QUEST_SUB_ING || Popup_Mode == Popup_Mode_Style.QUEST_SUB_FINISH)
        {
            // NowQuest supplies the title, content and target count and is used by all four sub
            // modes. CheckQuest supplies current progress and is read only in the ING and FINISH
            // branches, so both lookups must find QuestID for those modes.
            QuestSubTable NowQuest = QuestManager.instance.FindQuestSubCacheInfo(QuestID);
            QuestManager.QuestDto CheckQuest = QuestManager.instance.GetSubQuestInfoStaticId(QuestID);
            // GetComponentsInChildren without includeInactive skips inactive children, so _Title
            // and _Contents must be active in the prefab to receive text.
            Transform[] tChil = sOb.GetComponentsInChildren<Transform>();
            foreach (Transform obj in tChil)
            {
                if (obj.name == "_Title")
                {
                    obj.GetComponent<UILabel>().text = NowQuest.szTitle;
                }
                if (obj.name == "_Contents")
                {
                    obj.GetComponent<UILabel>().text = NowQuest.szQuestContent;
                }
            }      
            // Reward slots are built from the RewardCoin and RewardItemid parameters, not from
            // NowQuest.iReward.
            SetQuestRewardImage_Spaical(sOb,RewardCoin,RewardItemid );            
            // Buying or starting a quest means no progress yet, so the count is shown as zero
            // against the target.
            if (Popup_Mode == Popup_Mode_Style.QUEST_SUB_BUY || Popup_Mode == Popup_Mode_Style.QUEST_SUB_START)
            {
                // The children are gathered again here and in the later branches; this search
                // again leaves out inactive children.
                Transform[] tChVow = sOb.GetComponentsInChildren<Transform>();
                foreach (Transform obj in tChVow)
                {
                    if ( obj.name == "_Count" )
                    {
                        // With a target iCount of 5 the label reads "0 / 5".
                        obj.GetComponent<UILabel>().text = "0"+" / "+ NowQuest.iCount;
                    }
                    if (obj.name == "_Main_title_complete")
                    {
                        // Before completion, the completion heading and everything under it are
                        // hidden.
                        obj.gameObject.SetActiveRecursively(false);
                    }
                }      
                // BUY and START use two buttons (OK and cancel) with the matching two-button back
                // style.
                SetViewButtonMode(Button_Mode.TWO_BUTTON_OK_CANCEL);       
                SetPopupBackStyle(POPUPBACKSTYLE.TWOBUTTON);
            }
            // An in-progress quest shows its real progress and a single delete button.
            if (Popup_Mode == Popup_Mode_Style.QUEST_SUB_ING)
            {
                Transform[] tChVow = sOb.GetComponentsInChildren<Transform>();
                foreach (Transform obj in tChVow)
                {
                    if ( obj.name == "_Count" )
                    {
                        // With 3 of 5 done the label reads "3 / 5"; CheckQuest.iCount is the
                        // progress value, NowQuest.iCount the target.
                        obj.GetComponent<UILabel>().text = CheckQuest.iCount +" / "+NowQuest.iCount;
                    }
                    if (obj.name == "_Main_title_complete")
                    {
                        obj.gameObject.SetActiveRecursively(false);
                    }
                }
                // The button mode is set before the style is switched to QUEST_DELETE.
                SetViewButtonMode(Button_Mode.QUEST_DELETE_BUTTON);
                // Its one button deletes the quest: the mode PopupOK cancels it under.
                SetModeStyle(Popup_Mode_Style.QUEST_DELETE);
                SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);
            }
            // A finished quest also shows real progress, but hides the quest heading so the
            // completion heading stays visible, the reverse of the other branches.
            if (Popup_Mode == Popup_Mode_Style.QUEST_SUB_FINISH)
            {
                Transform[] tChVow = sOb.GetComponentsInChildren<Transform>();
                foreach (Transform obj in tChVow)
                {
                    if ( obj.name == "_Count" )
                    {
                        obj.GetComponent<UILabel>().text = CheckQuest.iCount +" / "+NowQuest.iCount;
                    }
                    if (obj.name == "_Main_title_quest")
                    {
                        obj.gameObject.SetActiveRecursively(false);
                    }
                }
                // FINISH gets a single quest-finish button with the one-button back style.
                SetViewButtonMode(Button_Mode.ONE_BUTTON_QUEST_FINISH);
                SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);
            }
        }
        
        
        // Runs for every mode, including the ones that skipped the content block.
        Game_Ui_Controller.instance.MainBar_Down_Button();
	}
    
    /// <summary>
    /// Fills a popup's reward slots from a quest's reward string. Quest_Mode picks the source: main
    /// quest table, sub-quest cache, or for any other mode the level quest table. The string is
    /// split on ';' and its element count picks which slot names are filled.
    /// </summary>
    void SetQuestRewardImage(GameObject obj, QUEST_MODE Quest_Mode, int Static_Number)
    {
        // Each element is one reward token: a leading character read by GetRewardType, followed by
        // the amount or ID.
        string[] szSplitString;
        if (Quest_Mode == QUEST_MODE.MAIN_QUEST)
        {
            QuestMainTable tQuestMainTable = TableManager.instance.GetQuestMainTableOnStaticID( Static_Number );
            string tString = tQuestMainTable.iReward;
            szSplitString = tString.Split(new char[] { ';' });
        }
        else if (Quest_Mode == QUEST_MODE.SUB_QUEST)
        {
            QuestSubTable tQuestSub = QuestManager.instance.FindQuestSubCacheInfo(Static_Number);            
            string tString = tQuestSub.iReward;
            szSplitString = tString.Split(new char[] { ';' });
        }
        else
        {
            // Any Quest_Mode other than MAIN_QUEST and SUB_QUEST ends up here.
            QuestLevelTable tQuestLevelTable = TableManager.instance.GetQuestLevelTableOnStaticID( Static_Number );
            string tString = tQuestLevelTable.iReward;
            szSplitString = tString.Split(new char[] { ';' });
        }

        // Split always returns at least one element, so the smallest count is 1. Counts of 4 or
        // more match no branch and no reward is drawn. Empty elements, such as one after a
        // trailing ';', still add to the count.
        if (szSplitString.Length == 1)
        {
            // Passing true includes inactive children, so slots hidden in the prefab are still
            // found and filled.
            Transform[] sChildren = obj.GetComponentsInChildren<Transform>(true);
            foreach (Transform TempObj in sChildren)
            {
                // A single reward goes in Reward1_02, the slot that the three-reward layout uses
                // second.
                if (TempObj.name == "Reward1_02")
                {
                    // GetRewardType is given the whole token array plus the index of the token to
                    // read.
                    TreasureManager.REWARDTYPE mTreReard = TreasureManager.instance.GetRewardType(szSplitString,0);

                    // nCount is the token length, and Substring(1, nCount - 1) takes every
                    // character after the first. For a five-character token whose last four
                    // characters are 1200, nIex is 1200. That remainder must parse as an integer,
                    // or Convert.ToInt32 throws.
                    int nCount = (szSplitString[0]).ToString().Length;
                    int nIex = System.Convert.ToInt32((szSplitString[0].ToString()).Substring(1, nCount - 1));
                    // For currency types nIex is the amount shown; for items and units it is the
                    // static ID.
                    Quest_Reward_Setting(TempObj.gameObject, mTreReard, nIex);
                }
            }
        }
        else if (szSplitString.Length == 2)
        {
            // Two rewards use a separate pair of slots, Reward2_01 and Reward2_02, in token order.
            Transform[] sChildren = obj.GetComponentsInChildren<Transform>(true);
            foreach (Transform TempObj in sChildren)
            {
                if (TempObj.name == "Reward2_01")
                {
                    TreasureManager.REWARDTYPE mTreReard = TreasureManager.instance.GetRewardType(szSplitString,0);

                    int nCount = (szSplitString[0]).ToString().Length;
                    int nIex = System.Convert.ToInt32((szSplitString[0].ToString()).Substring(1, nCount - 1));
                    Quest_Reward_Setting(TempObj.gameObject, mTreReard, nIex);
                }
                if (TempObj.name == "Reward2_02")
                {
                    // The second slot reads token 1 with the same first-character-dropped parse.
                    TreasureManager.REWARDTYPE mTreReard = TreasureManager.instance.GetRewardType(szSplitString,1);
                    
                    int nCount = (szSplitString[1]).ToString().Length;
                    int nIex = System.Convert.ToInt32((szSplitString[1].ToString()).Substring(1, nCount - 1));
                    Quest_Reward_Setting(TempObj.gameObject, mTreReard, nIex);
                }
            }
        }
        else if (szSplitString.Length == 3)
        {
            // Three rewards fill Reward1_01, Reward1_02 and Reward1_03 with tokens 0, 1 and 2,
            // reusing the slot set of the single-reward case.
            Transform[] sChildren = obj.GetComponentsInChildren<Transform>(true);
            foreach (Transform TempObj in sChildren)
            {
                if (TempObj.name == "Reward1_01")
                {
                    TreasureManager.REWARDTYPE mTreReard = TreasureManager.instance.GetRewardType(szSplitString,0);
                    
                    int nCount = (szSplitString[0]).ToString().Length;
                    int nIex = System.Convert.ToInt32((szSplitString[0].ToString()).Substring(1, nCount - 1));
                    Quest_Reward_Setting(TempObj.gameObject, mTreReard, nIex);
                }
                if (TempObj.name == "Reward1_02")
                {
                     TreasureManager.REWARDTYPE mTreReard = TreasureManager.instance.GetRewardType(szSplitString,1);
                    
                    int nCount = (szSplitString[1]).ToString().Length;
                    int nIex = System.Convert.ToInt32((szSplitString[1].ToString()).Substring(1, nCount - 1));
                    Quest_Reward_Setting(TempObj.gameObject, mTreReard, nIex);
                }
                if (TempObj.name == "Reward1_03")
                {
                    // The third slot reads token 2 with the same parse.
                    TreasureManager.REWARDTYPE mTreReard = TreasureManager.instance.GetRewardType(szSplitString,2);

                    int nCount = (szSplitString[2]).ToString().Length;
                    int nIex = System.Convert.ToInt32((szSplitString[2].ToString()).Substring(1, nCount - 1));
                    Quest_Reward_Setting(TempObj.gameObject, mTreReard, nIex);
                }
            }
        }

    }

    /// <summary>
    /// Clones the Box_Reward prefab under obj and makes it show one reward. Every icon group except
    /// the one for Type is hidden, and the kept group gets "+Index" on its label, or an item or
    /// unit icon built from Index. A type not matched by a named branch falls into the last branch
    /// and is shown as a unit.
    /// </summary>
    public void Quest_Reward_Setting(GameObject obj,TreasureManager.REWARDTYPE Type, int Index)
    {
        // The prefab is loaded from Resources on every call, and one new box is cloned each time,
        // so calling twice on the same slot leaves two boxes.
        GameObject pResourceBundle = (GameObject)Resources.Load("Prefab/UI/Other/Box_Reward");
        GameObject boxreward = (GameObject)Instantiate(pResourceBundle, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f));
        // As with the popup frames, parenting keeps the world transform, so the prefab's local
        // position and scale are copied back afterwards.
        boxreward.transform.parent = obj.gameObject.transform;
        boxreward.transform.localPosition = pResourceBundle.gameObject.transform.localPosition;
        boxreward.transform.localScale = pResourceBundle.gameObject.transform.localScale;

        // The child list is taken once, including inactive children, before any are hidden;
        // turning a child off in the loop doesn't change what is visited.
        Transform[] Children = boxreward.GetComponentsInChildren<Transform>(true);
        foreach (Transform TempObj in Children)
        {
            // The type test is repeated for each child; a child whose name appears in none of the
            // tests is left as it is.
            if (Type == TreasureManager.REWARDTYPE.REWARD_COIN)
            {
                // Each branch hides all 11 group names other than its own, so the 0_WP group and
                // both _N groups end up hidden for every reward type.
                if (TempObj.name == "0_FP")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "0_WP")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "0_coupon")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "0_gem")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "0_mana")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "0_Trophy")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "2_EXP")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "3_item")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "4_unit")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "3_item_N")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "4_unit_N")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "1_coin")
                {
                    // This inner search excludes inactive children and the coin group is not
                    // turned on here, so text(coin) is filled only if it is active in the prefab.
                    // The other currency branches behave the same way.
                    Transform[] TempChVow = TempObj.gameObject.GetComponentsInChildren<Transform>();
                    foreach (Transform Vow in TempChVow)
                    {
                        if (Vow.name == "text(coin)")
                        {
                            // An Index of 150 shows "+150".
                            Vow.GetComponent<UILabel>().text = "+" + Index.ToString();
                        }
                    }
                }
            }
            else if (Type == TreasureManager.REWARDTYPE.REWARD_EXP)
            {
                // EXP hides coin among the others and keeps 2_EXP.
                if (TempObj.name == "0_FP")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "0_WP")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "0_coupon")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "0_gem")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "0_mana")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "0_Trophy")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "1_coin")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "3_item")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "4_unit")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "3_item_N")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "4_unit_N")
                    TempObj.gameObject.SetActive(false);

                if (TempObj.name == "2_EXP")
                {
                    Transform[] TempChVow = TempObj.gameObject.GetComponentsInChildren<Transform>();
                    foreach (Transform Vow in TempChVow)
                    {
                        if (Vow.name == "text(EXP)")
                        {
                            // The EXP amount is written as "+" followed by Index, like the coin
                            // label.
                            Vow.GetComponent<UILabel>().text = "+" + Index.ToString();
                        }
                    }
                }                
            }
            else if (Type == TreasureManager.REWARDTYPE.REWARD_GEM)
            {
                // Gem keeps 0_gem and hides the rest.
                if (TempObj.name == "0_FP")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "0_WP")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "0_coupon")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "0_mana")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "0_Trophy")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "2_EXP")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "1_coin")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "3_item")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "4_unit")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "3_item_N")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "4_unit_N")
                    TempObj.gameObject.SetActive(false);

                if (TempObj.name == "0_gem")
                {
                    Transform[] TempChVow = TempObj.gameObject.GetComponentsInChildren<Transform>();
                    foreach (Transform Vow in TempChVow)
                    {
                        if (Vow.name == "text(gem)")
                        {
                            // The gem label takes the same "+Index" text.
                            Vow.GetComponent<UILabel>().text = "+" + Index.ToString();
                        }
                    }
                }
            }
            else if (Type == TreasureManager.REWARDTYPE.REWARD_MANA)
            {
                // Mana keeps 0_mana and hides the rest.
                if (TempObj.name == "0_FP")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "0_WP")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "0_coupon")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "0_Trophy")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "0_gem")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "2_EXP")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "1_coin")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "3_item")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "4_unit")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "3_item_N")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "4_unit_N")
                    TempObj.gameObject.SetActive(false);
                
                if (TempObj.name == "0_mana")
                {
                    Transform[] TempChVow = TempObj.gameObject.GetComponentsInChildren<Transform>();
                    foreach (Transform Vow in TempChVow)
                    {
                        if (Vow.name == "text(mana)")
                        {
                            // The mana label takes the same "+Index" text.
                            Vow.GetComponent<UILabel>().text = "+" + Index.ToString();
                        }
                    }
                }   
            }
            else if (Type == TreasureManager.REWARDTYPE.REWARD_FRIENDSHIP_POINT)
            {
                //FP
                if (TempObj.name == "0_WP")
                    TempObj.gameObject.SetActive(false);
                // Friendship point keeps 0_FP; the other names are hidden.
                if (TempObj.name == "0_coupon")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "0_Trophy")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "0_gem")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "2_EXP")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "1_coin")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "3_item")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "4_unit")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "3_item_N")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "4_unit_N")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "0_mana")
                    TempObj.gameObject.SetActive(false);

                if( TempObj.name == "0_FP")
                {
                    Transform[] TempChVow = TempObj.gameObject.GetComponentsInChildren<Transform>();
                    foreach (Transform Vow in TempChVow)
                    {
                        if (Vow.name == "text(FP)")
                        {
                            // The FP label takes the same "+Index" text.
                            Vow.GetComponent<UILabel>().text = "+" + Index.ToString();
                        }
                    }
                }
            }
            else if (Type == TreasureManager.REWARDTYPE.REWARD_COUPON)
            {
                //쿠폰
                if (TempObj.name == "0_WP")
                    TempObj.gameObject.SetActive(false);
                // Coupon keeps 0_coupon; the other names are hidden.
                if (TempObj.name == "0_FP")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "0_Trophy")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "0_gem")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "2_EXP")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "1_coin")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "3_item")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "4_unit")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "3_item_N")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "4_unit_N")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "0_mana")
                    TempObj.gameObject.SetActive(false);

                if (TempObj.name == "0_coupon")
                {
                    Transform[] TempChVow = TempObj.gameObject.GetComponentsInChildren<Transform>();
                    foreach (Transform Vow in TempChVow)
                    {
                        if (Vow.name == "text(coupon)")
                        {
                            // The coupon label takes the same "+Index" text.
                            Vow.GetComponent<UILabel>().text = "+" + Index.ToString();
                        }
                    }
                }
            }
            else if (Type == TreasureManager.REWARDTYPE.REWARD_TROPHY_POINT)
            {
                // Trophy point keeps 0_Trophy and hides the rest.
                if (TempObj.name == "0_WP")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "0_FP")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "0_coupon")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "0_gem")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "2_EXP")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "1_coin")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "3_item")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "4_unit")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "3_item_N")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "4_unit_N")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "0_mana")        
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "0_Trophy")
                {
                    Transform[] TempChVow = TempObj.gameObject.GetComponentsInChildren<Transform>();
                    foreach (Transform Vow in TempChVow)
                    {
                        // The trophy label is found under the name _Trophy, not the text(...)
                        // pattern the other currencies use.
                        if (Vow.name == "_Trophy")
                        {
                            Vow.GetComponent<UILabel>().text = "+" + Index.ToString();
                        }
                    }
                }        
            }
            else if (Type == TreasureManager.REWARDTYPE.REWARD_ITEM)
            {
                // For an item, Index is a static item ID rather than an amount, and the group
                // shows an icon instead of a "+" label.
                if (TempObj.name == "0_FP")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "0_WP")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "0_coupon")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "0_Trophy")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "0_gem")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "0_mana")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "1_coin")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "2_EXP")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "4_unit")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "4_unit_N")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "3_item_N")
                    TempObj.gameObject.SetActive(false);

                if (TempObj.name == "3_item")
                {
                    // Unlike the currency groups, the item group is turned on here, so the icon
                    // search below can reach its active children even if the group was inactive in
                    // the prefab.
                    TempObj.gameObject.SetActive(true);
                    int eItemRank = 0;
                    int nLevel = 0;
                    string sName;

                    // IDs above SettingManager's m_ItemCutNumber are looked up in the drop item
                    // cache; IDs at or below it come from the use-item table. An ID equal to the
                    // cut number goes to the table.
                    if (Index > SettingManager.instance.m_ItemCutNumber)
                    {
                        // The cache is looked up three times with the same Index, once for each
                        // field.
                        eItemRank = ItemManager.instance.FindDropItemCacheInfo(Index).iItemRank;
                        sName = ItemManager.instance.FindDropItemCacheInfo(Index).szName;
                        nLevel = ItemManager.instance.FindDropItemCacheInfo(Index).iLevel;
                    }
                    else
                    {
                        ItemTable NowItem = TableManager.instance.GetUseItemTableOnStaticId(Index);
                        eItemRank = NowItem.iItemRank;
                        sName = NowItem.szName;
                        nLevel = NowItem.iLevel;
                    }

                    // This search runs after the group was turned on, but still skips children
                    // that are themselves inactive.
                    Transform[] TempChVow = TempObj.gameObject.GetComponentsInChildren<Transform>();
                    foreach (Transform Vow in TempChVow)
                    {
                        if (Vow.name == "icon")
                        {                                                       
                            // The icon is drawn from a fresh ItemDto that carries only the static
                            // ID; its other fields keep their defaults.
                            ItemManager.ItemDto ValueSetting = new ItemManager.ItemDto();
                            ValueSetting.iStaticItemId = Index;
                            ItemManager.instance.SetItemCaseImage(Vow.gameObject, ValueSetting, 0, false, 0);
                        }
                    }
                }
            }
            else
            {
                // Reached by REWARD_UNIT-style types and by any type not matched above; the group
                // kept visible is 4_unit.
                if (TempObj.name == "0_FP")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "0_WP")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "0_coupon")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "0_gem")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "0_Trophy")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "0_mana")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "1_coin")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "3_item")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "3_item_N")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "2_EXP")
                    TempObj.gameObject.SetActive(false);
                if (TempObj.name == "4_unit_N")
                    TempObj.gameObject.SetActive(false);

                if (TempObj.name == "4_unit")
                {
                    // The unit group is also turned on before its icon is searched for.
                    TempObj.gameObject.SetActive(true);
                    // The unit table is looked up with Index and a null second argument.
                    UnitTable NowUnit = TableManager.instance.GetUnitTableOnStaticId(Index,null);
                    
                    Transform[] TempChVow = TempObj.gameObject.gameObject.GetComponentsInChildren<Transform>();
                    foreach (Transform Vow in TempChVow)
                    {
                        if (Vow.name == "icon")
                        {
                            // The icon comes from a fresh UnitDto with mastery and count fixed at
                            // 1, so the box shows a single base unit whatever the reward grants.
                            ArmyManager.UnitDto EquipSetting = new ArmyManager.UnitDto();
                            EquipSetting.iStaticUnitId = Index;
                            EquipSetting.iUnitMastery = 1;
                            EquipSetting.iUnitNumber = 1;
                            GameObject temp = ArmyManager.instance.Set_Unit_Equip_Case_Setting(Vow.gameObject, EquipSetting, false, true, false);
                        }
                    }
                }
            }
        }
    }

}
