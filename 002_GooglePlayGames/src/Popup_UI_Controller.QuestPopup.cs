/*
 * Builds and shows a quest popup for one quest, chosen by a mode value and a quest static id.
 * Set_Popup_Quest clones three frame prefabs held by Ui_Link under the shared popup frame, stores
 * the id in m_Static_Number and applies the mode. It then picks one of three quest families (sub,
 * main or level) from the mode. Each family reads the quest's definition for the title, text and
 * target count, reads the player's QuestDto for current progress, writes these into labels found
 * by object name and fills the reward area. A per-mode block then sets the count text, hides one
 * of two title images, and picks the buttons and back style; finish modes also clone a completion
 * frame and queue a completion sound.
 */
using UnityEngine;


/// <summary>
/// PopupDataTable을 이용한 특정 팝업 출력
/// </summary>
public partial class Popup_UI_Controller : MonoBehaviour
{
    #region quest popup view

    /// <summary>
    /// 퀘스트 팝업 창 출력
    /// </summary>
    public void Set_Popup_Quest(Popup_UI_Controller.Popup_Mode_Style Popup_Mode, int Static_Number)
    {
        // The open sound plays first, for every mode. This includes a mode that matches none of
        // the branches below, which still gets the sound, the three frames, the stored id and the
        // applied mode.
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(
            Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_QUESTOPEN,
            Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

        // All cloned frames in this method are parented to this one object, so they are siblings
        // in the popup hierarchy.
        GameObject MainFrame = Ui_Link.instance.m_Popup_Frame;

        // 틀 카드(수행 중인 퀘스트 혹은 끝난 퀘스트와 보상 함께 표시)를 동적 생성
        GameObject pGameObject_Popup_Card_Info_Frame = Ui_Link.instance.m_Popup_Quest_Frame;
        // The card frame is the only clone whose children receive the title, contents, count and
        // reward. The position passed here does not last, because parenting and the localPosition
        // copy below replace it.
        GameObject pGameObject_Popup_Card_Frame = Instantiate(pGameObject_Popup_Card_Info_Frame,
                                        new Vector3(0, 0, 0.0001f),
                                        Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
        // Setting transform.parent keeps the clone's world position and scale, so its local values
        // change. The next two lines copy the prefab's own local position and scale back, so the
        // clone sits where the prefab was laid out inside its parent.
        pGameObject_Popup_Card_Frame.transform.parent = MainFrame.transform;
        pGameObject_Popup_Card_Frame.transform.localPosition = pGameObject_Popup_Card_Info_Frame.gameObject.transform.localPosition;
        pGameObject_Popup_Card_Frame.transform.localScale = pGameObject_Popup_Card_Info_Frame.gameObject.transform.localScale;

        // The back frame and the quest back frame are cloned and placed the same way as the card.
        // After they are registered below, nothing else in this method touches them.
        GameObject pGameObject_Popup_Card_Back_Info_Frame = Ui_Link.instance.m_Popup_Back_Frame;
        GameObject pGameObject_Popup_Card_Back_Frame = Instantiate(pGameObject_Popup_Card_Back_Info_Frame,
                                        new Vector3(0, 0, 0.0001f),
                                        Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
        pGameObject_Popup_Card_Back_Frame.transform.parent = MainFrame.transform;
        pGameObject_Popup_Card_Back_Frame.transform.localPosition = pGameObject_Popup_Card_Back_Info_Frame.gameObject.transform.localPosition;
        pGameObject_Popup_Card_Back_Frame.transform.localScale = pGameObject_Popup_Card_Back_Info_Frame.gameObject.transform.localScale;

        GameObject pGameObject_Popup_Card_Quest_Back_Info_Frame = Ui_Link.instance.m_Popup_Quest_Back_Frame;
        GameObject pGameObject_Popup_Card_Quest_Back_Frame = Instantiate(pGameObject_Popup_Card_Quest_Back_Info_Frame,
                                        new Vector3(0, 0, 0.0001f),
                                        Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
        pGameObject_Popup_Card_Quest_Back_Frame.transform.parent = MainFrame.transform;
        pGameObject_Popup_Card_Quest_Back_Frame.transform.localPosition = pGameObject_Popup_Card_Quest_Back_Info_Frame.gameObject.transform.localPosition;
        pGameObject_Popup_Card_Quest_Back_Frame.transform.localScale = pGameObject_Popup_Card_Quest_Back_Info_Frame.gameObject.transform.localScale;

        // Each clone is passed to Ui_Link.instance.Set_Popup_Card in creation order: card, back,
        // then quest back. Finish modes pass a fourth clone, the complete frame, later in the
        // method.
        Ui_Link.instance.Set_Popup_Card(pGameObject_Popup_Card_Frame);
        Ui_Link.instance.Set_Popup_Card(pGameObject_Popup_Card_Back_Frame);
        Ui_Link.instance.Set_Popup_Card(pGameObject_Popup_Card_Quest_Back_Frame);

        // The id is stored before the mode is applied and before any lookup, so it is set even
        // when the mode matches no branch.
        m_Static_Number = Static_Number;

        // The incoming mode is applied once here. Among the quest modes, only QUEST_SUB_ING later
        // replaces it, with QUEST_DELETE.
        SetModeStyle(Popup_Mode);
        //=== 아래의 sub quest에 해당되는 모드일 경우
        if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_SUB_BUY ||
            Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_SUB_START ||
            Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_SUB_ING ||
            Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_SUB_FINISH)
        {
            // Sub quests read their definition from the quest manager's cache. Main and level
            // quests below read theirs from TableManager instead. Fields of both lookups are read
            // with no checks, so Static_Number must name an existing sub quest.
            QuestSubTable pInfo = QuestManager.instance.FindQuestSubCacheInfo(Static_Number);// Static_Number에 대한 m_pQuestDataInfo.m_QuestSubCacheList를 검색해서 해당 QuestSubTable을 가져옴
            // pQuestDto.iCount is the player's progress, shown on the left of the count label.
            // pInfo.iCount is the target, shown on the right.
            QuestManager.QuestDto pQuestDto = QuestManager.instance.GetSubQuestInfoStaticId(Static_Number);

            // GetComponentsInChildren<Transform>() returns the root and its active descendants, so
            // a name match reaches only objects that are active now. Every object with a matching
            // name is updated, not just the first one found.
            Transform[] pPopupAtrributeInfoByteFrameContentChilds = pGameObject_Popup_Card_Frame.GetComponentsInChildren<Transform>();
            foreach (Transform fPopupAtrributeInfoByteFrameContentChild in pPopupAtrributeInfoByteFrameContentChilds)
            {
                #region quest 제목 및 content
                // Title and contents get raw text from the definition, and then their font is set
                // for the current language. "Label(info)" instead gets a localisation key, so its
                // text comes from the string table.
                if (fPopupAtrributeInfoByteFrameContentChild.name == "_Title")
                {
                    fPopupAtrributeInfoByteFrameContentChild.GetComponent<UILabel>().text = pInfo.szTitle;
                    LocalizeManager.instance.SetLaocalizeFont(fPopupAtrributeInfoByteFrameContentChild.gameObject);
                }
                if (fPopupAtrributeInfoByteFrameContentChild.name == "_Contents")
                {
                    fPopupAtrributeInfoByteFrameContentChild.GetComponent<UILabel>().text = pInfo.szQuestContent;
                    LocalizeManager.instance.SetLaocalizeFont(fPopupAtrributeInfoByteFrameContentChild.gameObject);
                }
                #endregion

                if (fPopupAtrributeInfoByteFrameContentChild.name == "Label(info)")
                {
                    LocalizeManager.instance.SetLocalTextKey(fPopupAtrributeInfoByteFrameContentChild.gameObject, String_Define.T_String.TB_QUEST_REWARD);
                }
            }

            // Fills the card's reward area for this sub quest. The main and level families make
            // the same call with their own QUEST_MODE value.
            SetQuestRewardImage(pGameObject_Popup_Card_Frame, Popup_UI_Controller.QUEST_MODE.SUB_QUEST, Static_Number);

            #region QUEST_SUB_START
            // The four sub-mode blocks are separate if statements, not else-ifs. The outer test
            // admits only these four values and each block checks a different one, so exactly one
            // block runs.
            if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_SUB_START)
            {
                // The children are fetched again instead of reusing the first array. The first
                // loop deactivates nothing, so both arrays hold the same objects.
                Transform[] pPopupAtrributeInfoByteFrameContentChilds2 = pGameObject_Popup_Card_Frame.GetComponentsInChildren<Transform>();
                foreach (Transform fPopupAtrributeInfoByteFrameContentChild in pPopupAtrributeInfoByteFrameContentChilds2)
                {
                    #region quest count 정보
                    if (fPopupAtrributeInfoByteFrameContentChild.name == "_Count")
                    {
                        // Shows raw progress over target: progress 3 with target 10 gives "3 /
                        // 10". Sub quest modes never cap the left number, unlike the main and
                        // level finish blocks.
                        fPopupAtrributeInfoByteFrameContentChild.GetComponent<UILabel>().text = pQuestDto.iCount + " / " + pInfo.iCount;//(사용자가 현재 수행 중인 퀘스트 정보 / maxCount)
                    }
                    #endregion

                    #region complete image 제거
                    // Start, buy and in-progress modes hide the completion title image. Finish
                    // modes hide "_Main_title_quest" instead, so each mode leaves only one of the
                    // two titles showing.
                    if (fPopupAtrributeInfoByteFrameContentChild.name == "_Main_title_complete")
                    {
                        fPopupAtrributeInfoByteFrameContentChild.gameObject.SetActiveRecursively(false);
                    }
                    #endregion
                    if (fPopupAtrributeInfoByteFrameContentChild.name == "Label(info)")
                    {
                        LocalizeManager.instance.SetLocalTextKey(fPopupAtrributeInfoByteFrameContentChild.gameObject, String_Define.T_String.TB_QUEST_REWARD);
                    }
                }
                // One OK button is paired with the one-button back style. Every block sets the
                // button mode and the back style together, so the button count and the back match.
                SetViewButtonMode(Popup_UI_Controller.Button_Mode.ONE_BUTTON_OK);

                SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);
            }
            #endregion

            #region QUEST_SUB_BUY
            // Buy is the only quest mode with two buttons, OK and cancel, and the only one that
            // uses the two-button back style.
            if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_SUB_BUY)
            {
                Transform[] pPopupAtrributeInfoByteFrameContentChilds2 = pGameObject_Popup_Card_Frame.GetComponentsInChildren<Transform>();
                foreach (Transform fPopupAtrributeInfoByteFrameContentChild in pPopupAtrributeInfoByteFrameContentChilds2)
                {
                    #region quest count 정보
                    if (fPopupAtrributeInfoByteFrameContentChild.name == "_Count")
                    {
                        fPopupAtrributeInfoByteFrameContentChild.GetComponent<UILabel>().text = pQuestDto.iCount + " / " + pInfo.iCount; //(사용자가 현재 수행 중인 퀘스트 정보 / maxCount)
                    }
                    #endregion

                    #region complete image 제거
                    if (fPopupAtrributeInfoByteFrameContentChild.name == "_Main_title_complete")
                    {
                        fPopupAtrributeInfoByteFrameContentChild.gameObject.SetActiveRecursively(false);
                    }
                    #endregion
                    if (fPopupAtrributeInfoByteFrameContentChild.name == "Label(info)")
                    {
                        LocalizeManager.instance.SetLocalTextKey(fPopupAtrributeInfoByteFrameContentChild.gameObject, String_Define.T_String.TB_QUEST_REWARD);
                    }
                }
                SetViewButtonMode(Popup_UI_Controller.Button_Mode.TWO_BUTTON_OK_CANCEL);

                SetPopupBackStyle(POPUPBACKSTYLE.TWOBUTTON);
            }
            #endregion

            #region QUEST_SUB_ING
            // The in-progress sub quest fills its labels the same way as start and buy. It differs
            // only in its button and its stored mode.
            if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_SUB_ING)
            {
                Transform[] pPopupAtrributeInfoByteFrameContentChilds2 = pGameObject_Popup_Card_Frame.GetComponentsInChildren<Transform>();
                foreach (Transform fPopupAtrributeInfoByteFrameContentChild in pPopupAtrributeInfoByteFrameContentChilds2)
                {
                    #region quest count 정보
                    if (fPopupAtrributeInfoByteFrameContentChild.name == "_Count")
                    {
                        fPopupAtrributeInfoByteFrameContentChild.GetComponent<UILabel>().text = pQuestDto.iCount + " / " + pInfo.iCount; //(사용자가 현재 수행 중인 퀘스트 정보 / maxCount)
                    }
                    #endregion

                    #region complete image 제거
                    if (fPopupAtrributeInfoByteFrameContentChild.name == "_Main_title_complete")
                    {
                        fPopupAtrributeInfoByteFrameContentChild.gameObject.SetActiveRecursively(false);
                    }
                    #endregion
                    if (fPopupAtrributeInfoByteFrameContentChild.name == "Label(info)")
                    {
                        LocalizeManager.instance.SetLocalTextKey(fPopupAtrributeInfoByteFrameContentChild.gameObject, String_Define.T_String.TB_QUEST_REWARD);
                    }
                }
                // The delete-button layout is set first. The next line then switches the stored
                // mode from QUEST_SUB_ING, applied at the top of the method, to QUEST_DELETE.
                SetViewButtonMode(Popup_UI_Controller.Button_Mode.QUEST_DELETE_BUTTON);
                // Its one button deletes the quest: the mode PopupOK cancels it under.
                SetModeStyle(Popup_Mode_Style.QUEST_DELETE);

                SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);
            }
            #endregion

            #region QUEST_SUB_FINISH
            // Finish is the only sub mode that adds a fourth frame and a second sound.
            if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_SUB_FINISH)
            {
                // Queues the completion mark sound through SoundDelay, passing
                // m_fQuestCompleteMarkDelay. This is separate from the open sound that played at
                // the start.
                Sound_Effect_Manager_fix.instance.SoundDelay(Sound_Effect_Manager_fix.instance.m_fQuestCompleteMarkDelay,
                    Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_QUESTCOMPLETEMARK,
                    Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);



                // The complete frame is cloned, parented, placed and registered like the first
                // three frames. It is a sibling of the card frame, so the child search below does
                // not reach its objects.
                GameObject pGameObject_Popup_Card_Complete_Info_Frame = Ui_Link.instance.m_Popup_Complete_Frame;
                GameObject pGameObject_Popup_Card_Complete_Frame = Instantiate(pGameObject_Popup_Card_Complete_Info_Frame,
                                                new Vector3(0, 0, 0.0001f),
                                                Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
                pGameObject_Popup_Card_Complete_Frame.transform.parent = MainFrame.transform;
                pGameObject_Popup_Card_Complete_Frame.transform.localPosition = pGameObject_Popup_Card_Complete_Info_Frame.gameObject.transform.localPosition;
                pGameObject_Popup_Card_Complete_Frame.transform.localScale = pGameObject_Popup_Card_Complete_Info_Frame.gameObject.transform.localScale;
                Ui_Link.instance.Set_Popup_Card(pGameObject_Popup_Card_Complete_Frame);

                Transform[] pPopupAtrributeInfoByteFrameContentChilds2 = pGameObject_Popup_Card_Frame.GetComponentsInChildren<Transform>();
                foreach (Transform fPopupAtrributeInfoByteFrameContentChild in pPopupAtrributeInfoByteFrameContentChilds2)
                {
                    #region quest count 정보
                    // Sub finish shows progress uncapped: progress 12 with target 10 shows "12 /
                    // 10".
                    if (fPopupAtrributeInfoByteFrameContentChild.name == "_Count")
                    {
                        fPopupAtrributeInfoByteFrameContentChild.GetComponent<UILabel>().text = pQuestDto.iCount + " / " + pInfo.iCount; //(현재 사용자의 진행도 / 최종 진행도)
                    }
                    #endregion

                    #region complete image 제거
                    // Hiding the quest title leaves "_Main_title_complete" showing, the reverse of
                    // the other sub modes.
                    if (fPopupAtrributeInfoByteFrameContentChild.name == "_Main_title_quest")
                    {
                        fPopupAtrributeInfoByteFrameContentChild.gameObject.SetActiveRecursively(false);
                    }
                    #endregion
                    if (fPopupAtrributeInfoByteFrameContentChild.name == "Label(info)")
                    {
                        LocalizeManager.instance.SetLocalTextKey(fPopupAtrributeInfoByteFrameContentChild.gameObject, String_Define.T_String.TB_QUEST_REWARD);
                    }
                }
                // All three finish modes, sub, main and level, end with this button layout and the
                // one-button back style.
                SetViewButtonMode(Popup_UI_Controller.Button_Mode.ONE_BUTTON_QUEST_FINISH);

                SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);
            }
            #endregion

        }
            #region == main quest : main, level 퀘스트는 일단 메인 퀘스트로 통합하고 추후 필요에 따라 팝업 출력
        else if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_MAIN_START ||
         Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_MAIN_ING ||
         Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_MAIN_FINISH)
        {
            // Main quests take their definition from TableManager by static id and their progress
            // from GetMainQuestInfoStaticId. The same fields (szTitle, szQuestContent, iCount) are
            // read as on the sub path, and again with no checks.
            QuestMainTable pInfo = TableManager.instance.GetQuestMainTableOnStaticID(Static_Number);
            QuestManager.QuestDto pQuestDto = QuestManager.instance.GetMainQuestInfoStaticId(Static_Number);

            Transform[] pPopupAtrributeInfoByteFrameContentChilds = pGameObject_Popup_Card_Frame.GetComponentsInChildren<Transform>();
            foreach (Transform fPopupAtrributeInfoByteFrameContentChild in pPopupAtrributeInfoByteFrameContentChilds)
            {
                #region quest 제목 및 content
                if (fPopupAtrributeInfoByteFrameContentChild.name == "_Title")
                {
                    fPopupAtrributeInfoByteFrameContentChild.GetComponent<UILabel>().text = pInfo.szTitle;
                    LocalizeManager.instance.SetLaocalizeFont(fPopupAtrributeInfoByteFrameContentChild.gameObject);
                }
                if (fPopupAtrributeInfoByteFrameContentChild.name == "_Contents")
                {
                    fPopupAtrributeInfoByteFrameContentChild.GetComponent<UILabel>().text = pInfo.szQuestContent;
                    LocalizeManager.instance.SetLaocalizeFont(fPopupAtrributeInfoByteFrameContentChild.gameObject);
                }
                #endregion

                if (fPopupAtrributeInfoByteFrameContentChild.name == "Label(info)")
                {
                    LocalizeManager.instance.SetLocalTextKey(fPopupAtrributeInfoByteFrameContentChild.gameObject, String_Define.T_String.TB_QUEST_REWARD);
                }
            }

            // Main quests pass QUEST_MODE.MAIN_QUEST to the reward fill.
            SetQuestRewardImage(pGameObject_Popup_Card_Frame, Popup_UI_Controller.QUEST_MODE.MAIN_QUEST, Static_Number);

            #region QUEST_MAIN_START
            // Here the second loop sets only the count and hides the complete title. "Label(info)"
            // keeps the key set by the first loop.
            if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_MAIN_START)
            {
                Transform[] pPopupAtrributeInfoByteFrameContentChilds2 = pGameObject_Popup_Card_Frame.GetComponentsInChildren<Transform>();
                foreach (Transform fPopupAtrributeInfoByteFrameContentChild in pPopupAtrributeInfoByteFrameContentChilds2)
                {
                    #region quest count 정보
                    if (fPopupAtrributeInfoByteFrameContentChild.name == "_Count")
                    {
                        fPopupAtrributeInfoByteFrameContentChild.GetComponent<UILabel>().text = pQuestDto.iCount + " / " + pInfo.iCount;
                    }
                    #endregion

                    #region complete image 제거
                    if (fPopupAtrributeInfoByteFrameContentChild.name == "_Main_title_complete")
                    {
                        fPopupAtrributeInfoByteFrameContentChild.gameObject.SetActiveRecursively(false);
                    }
                    #endregion
                }
                SetViewButtonMode(Popup_UI_Controller.Button_Mode.ONE_BUTTON_OK);

                SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);
            }
            #endregion

            #region QUEST_MAIN_ING
            // Main in-progress shows the same count and title as main start and uses the same one
            // OK button. Unlike start, it sets the "Label(info)" key a second time.
            if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_MAIN_ING)
            {
                Transform[] pPopupAtrributeInfoByteFrameContentChilds2 = pGameObject_Popup_Card_Frame.GetComponentsInChildren<Transform>();
                foreach (Transform fPopupAtrributeInfoByteFrameContentChild in pPopupAtrributeInfoByteFrameContentChilds2)
                {
                    #region quest count 정보
                    if (fPopupAtrributeInfoByteFrameContentChild.name == "_Count")
                    {
                        fPopupAtrributeInfoByteFrameContentChild.GetComponent<UILabel>().text = pQuestDto.iCount + " / " + pInfo.iCount;
                    }
                    #endregion

                    #region complete image 제거
                    if (fPopupAtrributeInfoByteFrameContentChild.name == "_Main_title_complete")
                    {
                        fPopupAtrributeInfoByteFrameContentChild.gameObject.SetActiveRecursively(false);
                    }
                    #endregion
                    if (fPopupAtrributeInfoByteFrameContentChild.name == "Label(info)")
                    {
                        LocalizeManager.instance.SetLocalTextKey(fPopupAtrributeInfoByteFrameContentChild.gameObject, String_Define.T_String.TB_QUEST_REWARD);
                    }
                }
                SetViewButtonMode(Popup_UI_Controller.Button_Mode.ONE_BUTTON_OK);

                SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);
            }
            #endregion

            #region QUEST_MAIN_FINISH
            // Main finish adds the complete frame and the delayed sound in the same way as sub
            // finish.
            if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_MAIN_FINISH)
            {
                Sound_Effect_Manager_fix.instance.SoundDelay(Sound_Effect_Manager_fix.instance.m_fQuestCompleteMarkDelay,
                    Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_QUESTCOMPLETEMARK,
                    Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);



                // Cloned, placed and registered as the fourth card, in the same order of steps as
                // the three frames at the top.
                GameObject pGameObject_Popup_Card_Complete_Info_Frame = Ui_Link.instance.m_Popup_Complete_Frame;
                GameObject pGameObject_Popup_Card_Complete_Frame = Instantiate(pGameObject_Popup_Card_Complete_Info_Frame,
                                                new Vector3(0, 0, 0.0001f),
                                                Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
                pGameObject_Popup_Card_Complete_Frame.transform.parent = MainFrame.transform;
                pGameObject_Popup_Card_Complete_Frame.transform.localPosition = pGameObject_Popup_Card_Complete_Info_Frame.gameObject.transform.localPosition;
                pGameObject_Popup_Card_Complete_Frame.transform.localScale = pGameObject_Popup_Card_Complete_Info_Frame.gameObject.transform.localScale;
                Ui_Link.instance.Set_Popup_Card(pGameObject_Popup_Card_Complete_Frame);

                Transform[] pPopupAtrributeInfoByteFrameContentChilds2 = pGameObject_Popup_Card_Frame.GetComponentsInChildren<Transform>();
                foreach (Transform fPopupAtrributeInfoByteFrameContentChild in pPopupAtrributeInfoByteFrameContentChilds2)
                {
                    #region quest count 정보
                    if (fPopupAtrributeInfoByteFrameContentChild.name == "_Count")
                    {
                        // Main finish caps shown progress at the target: progress 12 with target
                        // 10 gives "10 / 10", and progress 7 gives "7 / 10". Equal values take the
                        // else branch and print the same text.
                        if (pQuestDto.iCount > pInfo.iCount)
                        {
                            fPopupAtrributeInfoByteFrameContentChild.GetComponent<UILabel>().text = pInfo.iCount + " / " + pInfo.iCount;
                        }
                        else
                        {
                            fPopupAtrributeInfoByteFrameContentChild.GetComponent<UILabel>().text = pQuestDto.iCount + " / " + pInfo.iCount;
                        }
                    }
                    #endregion

                    #region complete image 제거
                    // Hides the quest title so the completion title stays visible.
                    if (fPopupAtrributeInfoByteFrameContentChild.name == "_Main_title_quest")
                    {
                        fPopupAtrributeInfoByteFrameContentChild.gameObject.SetActiveRecursively(false);
                    }
                    #endregion
                }
                // In this block "Label(info)" is not set again, so it keeps the key from the first
                // loop.
                SetViewButtonMode(Popup_UI_Controller.Button_Mode.ONE_BUTTON_QUEST_FINISH);

                SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);
            }
            #endregion
        }

        #endregion== main quest : main, level 퀘스트는 일단 메인 퀘스트로 통합하고 추후 필요에 따라 팝업 출력
        #region == level quest : main, level 퀘스트는 일단 메인 퀘스트로 통합하고 추후 필요에 따라 팝업 출력
        else if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_LEVEL_START ||
         Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_LEVEL_ING ||
         Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_LEVEL_FINISH)
        {
            // Level quests look up the id only in the level table and in
            // GetLevelQusetInfoStaticId. The label filling is the same as for the other two
            // families.
            QuestLevelTable pInfo = TableManager.instance.GetQuestLevelTableOnStaticID(Static_Number);
            QuestManager.QuestDto pQuestDto = QuestManager.instance.GetLevelQusetInfoStaticId(Static_Number);

            Transform[] pPopupAtrributeInfoByteFrameContentChilds = pGameObject_Popup_Card_Frame.GetComponentsInChildren<Transform>();
            foreach (Transform fPopupAtrributeInfoByteFrameContentChild in pPopupAtrributeInfoByteFrameContentChilds)
            {
                #region quest 제목 및 content
                if (fPopupAtrributeInfoByteFrameContentChild.name == "_Title")
                {
                    fPopupAtrributeInfoByteFrameContentChild.GetComponent<UILabel>().text = pInfo.szTitle;
                    LocalizeManager.instance.SetLaocalizeFont(fPopupAtrributeInfoByteFrameContentChild.gameObject);
                }
                if (fPopupAtrributeInfoByteFrameContentChild.name == "_Contents")
                {
                    fPopupAtrributeInfoByteFrameContentChild.GetComponent<UILabel>().text = pInfo.szQuestContent;
                    LocalizeManager.instance.SetLaocalizeFont(fPopupAtrributeInfoByteFrameContentChild.gameObject);
                }
                #endregion

                if (fPopupAtrributeInfoByteFrameContentChild.name == "Label(info)")
                {
                    LocalizeManager.instance.SetLocalTextKey(fPopupAtrributeInfoByteFrameContentChild.gameObject, String_Define.T_String.TB_QUEST_REWARD);
                }
            }

            // The reward fill for level quests is called with QUEST_MODE.EVENT_QUEST.
            SetQuestRewardImage(pGameObject_Popup_Card_Frame, Popup_UI_Controller.QUEST_MODE.EVENT_QUEST, Static_Number);

            #region QUEST_LEVEL_START
            // Level start and level in-progress fill the count, hide the complete title, set the
            // info key again and use the single OK button.
            if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_LEVEL_START)
            {
                Transform[] pPopupAtrributeInfoByteFrameContentChilds2 = pGameObject_Popup_Card_Frame.GetComponentsInChildren<Transform>();
                foreach (Transform fPopupAtrributeInfoByteFrameContentChild in pPopupAtrributeInfoByteFrameContentChilds2)
                {
                    #region quest count 정보
                    if (fPopupAtrributeInfoByteFrameContentChild.name == "_Count")
                    {
                        fPopupAtrributeInfoByteFrameContentChild.GetComponent<UILabel>().text = pQuestDto.iCount + " / " + pInfo.iCount;
                    }
                    #endregion

                    #region complete image 제거
                    if (fPopupAtrributeInfoByteFrameContentChild.name == "_Main_title_complete")
                    {
                        fPopupAtrributeInfoByteFrameContentChild.gameObject.SetActiveRecursively(false);
                    }
                    #endregion
                    if (fPopupAtrributeInfoByteFrameContentChild.name == "Label(info)")
                    {
                        LocalizeManager.instance.SetLocalTextKey(fPopupAtrributeInfoByteFrameContentChild.gameObject, String_Define.T_String.TB_QUEST_REWARD);
                    }
                }
                SetViewButtonMode(Popup_UI_Controller.Button_Mode.ONE_BUTTON_OK);

                SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);
            }
            #endregion

            #region QUEST_LEVEL_ING
            if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_LEVEL_ING)
            {
                Transform[] pPopupAtrributeInfoByteFrameContentChilds2 = pGameObject_Popup_Card_Frame.GetComponentsInChildren<Transform>();
                foreach (Transform fPopupAtrributeInfoByteFrameContentChild in pPopupAtrributeInfoByteFrameContentChilds2)
                {
                    #region quest count 정보
                    if (fPopupAtrributeInfoByteFrameContentChild.name == "_Count")
                    {
                        fPopupAtrributeInfoByteFrameContentChild.GetComponent<UILabel>().text = pQuestDto.iCount + " / " + pInfo.iCount;
                    }
                    #endregion

                    #region complete image 제거
                    if (fPopupAtrributeInfoByteFrameContentChild.name == "_Main_title_complete")
                    {
                        fPopupAtrributeInfoByteFrameContentChild.gameObject.SetActiveRecursively(false);
                    }
                    #endregion
                    if (fPopupAtrributeInfoByteFrameContentChild.name == "Label(info)")
                    {
                        LocalizeManager.instance.SetLocalTextKey(fPopupAtrributeInfoByteFrameContentChild.gameObject, String_Define.T_String.TB_QUEST_REWARD);
                    }
                }
                SetViewButtonMode(Popup_UI_Controller.Button_Mode.ONE_BUTTON_OK);

                SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);
            }
            #endregion

            #region QUEST_LEVEL_FINISH
            // Level finish follows the main finish steps and also sets the info key again in its
            // loop.
            if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_LEVEL_FINISH)
            {
                Sound_Effect_Manager_fix.instance.SoundDelay(Sound_Effect_Manager_fix.instance.m_fQuestCompleteMarkDelay,
                    Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_QUESTCOMPLETEMARK,
                    Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);



                // The fourth card is cloned and registered the same way as in the other finish
                // modes.
                GameObject pGameObject_Popup_Card_Complete_Info_Frame = Ui_Link.instance.m_Popup_Complete_Frame;
                GameObject pGameObject_Popup_Card_Complete_Frame = Instantiate(pGameObject_Popup_Card_Complete_Info_Frame,
                                                new Vector3(0, 0, 0.0001f),
                                                Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
                pGameObject_Popup_Card_Complete_Frame.transform.parent = MainFrame.transform;
                pGameObject_Popup_Card_Complete_Frame.transform.localPosition = pGameObject_Popup_Card_Complete_Info_Frame.gameObject.transform.localPosition;
                pGameObject_Popup_Card_Complete_Frame.transform.localScale = pGameObject_Popup_Card_Complete_Info_Frame.gameObject.transform.localScale;
                Ui_Link.instance.Set_Popup_Card(pGameObject_Popup_Card_Complete_Frame);

                Transform[] pPopupAtrributeInfoByteFrameContentChilds2 = pGameObject_Popup_Card_Frame.GetComponentsInChildren<Transform>();
                foreach (Transform fPopupAtrributeInfoByteFrameContentChild in pPopupAtrributeInfoByteFrameContentChilds2)
                {
                    #region quest count 정보
                    // The same cap as main finish: progress above the target shows as target over
                    // target, e.g. 15 with target 10 gives "10 / 10".
                    if (fPopupAtrributeInfoByteFrameContentChild.name == "_Count")
                    {
                        if (pQuestDto.iCount > pInfo.iCount)
                        {
                            fPopupAtrributeInfoByteFrameContentChild.GetComponent<UILabel>().text = pInfo.iCount + " / " + pInfo.iCount;
                        }
                        else
                        {
                            fPopupAtrributeInfoByteFrameContentChild.GetComponent<UILabel>().text = pQuestDto.iCount + " / " + pInfo.iCount;
                        }
                    }
                    #endregion

                    #region complete image 제거
                    // Hides the quest title, leaving the completion title showing.
                    if (fPopupAtrributeInfoByteFrameContentChild.name == "_Main_title_quest")
                    {
                        fPopupAtrributeInfoByteFrameContentChild.gameObject.SetActiveRecursively(false);
                    }
                    #endregion
                    if (fPopupAtrributeInfoByteFrameContentChild.name == "Label(info)")
                    {
                        LocalizeManager.instance.SetLocalTextKey(fPopupAtrributeInfoByteFrameContentChild.gameObject, String_Define.T_String.TB_QUEST_REWARD);
                    }
                }
                // The finish button and one-button back style close the level finish block. No
                // mode change follows, so the mode applied at the top of the method stays in
                // effect.
                SetViewButtonMode(Popup_UI_Controller.Button_Mode.ONE_BUTTON_QUEST_FINISH);

                SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);

            }
            #endregion
        }
        #endregion
    }
    #endregion
}
