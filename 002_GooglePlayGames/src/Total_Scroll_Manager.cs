/*
 * Builds the hero-picking scroll lists for the friend-arena and tower setting screens, and records
 * the heroes the player picks into shared equip-slot state. Each Create_ method calls Hide_Panel,
 * shows one frame, builds a filtered unit list and instantiates up to nine card wrappers 270 units
 * apart. Each wrapper holds a hero scroll item inside its scale frame, flagged when it matches the
 * current selection and appended to m_Card_Array. That array then goes to the frame's grid
 * component, and dragging is enabled only when the card count exceeds m_iScroll_Drag_Enable_Count.
 * The Set_ methods write m_Hero_Equip_Info, m_Sub_Hero_Equip_Info or m_Arena_Hero_Equip_InfoList,
 * then by game state refresh a grid, destroy the equip images and rebuild an equip frame. The
 * tower lists read those same fields to choose which heroes to hide, order first or flag, so a
 * selection shows up in a list only if it is written before the list is rebuilt.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using JsonFx.Json;

public partial class Total_Scroll_Manager : MonoBehaviour {

    /// <summary>
    /// Fills the friend-arena frame with every entry from FriendManager's combined friend and
    /// adventurer hero list, up to nine cards. It flags the one card that matches the current
    /// sub-hero slot.
    /// </summary>
    public void Create_Setting_Arena_Friend_Scroll_Frame()
    {
        Hide_Panel();
        m_obj_Setting_Friend_Arena_Frame.gameObject.SetActive(true);

        // No filtering is applied here, so list order decides which nine heroes are shown when
        // there are more.
        List<FriendManager.TotalFriendHeroInfo> Friend_Hero_List = FriendManager.instance.GetTotalFriendHeroList();
        int CardCount = Friend_Hero_List.Count;

        // Caps the card count at nine. For example, 14 friend heroes give 9 cards at local x
        // positions 0, 270, … 2160, and the last five heroes are not shown.
        if (CardCount > 9)
        {

            CardCount = 9;

        }

        // Counts the cards actually built. After the loop it equals CardCount, and the drag check
        // at the end reads it.
        int ArrayInt = 0;

        for (int i = 0; i < CardCount; ++i)
        {
            // Each card sits one 270-unit step to the right of the previous one, e.g. i = 3 gives
            // x = 810 relative to the grid.
            Vector3 pos = new Vector3(i * 270, 0, 0);

            GameObject m_Heroobject = Ui_Link.instance.m_Card_Resize;


            // The wrapper is cloned from the Card_Resize template held by Ui_Link. The world
            // position and rotation passed here are overwritten below by local values once the
            // clone is parented.
            GameObject CardList = (GameObject)Instantiate(m_Heroobject, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f));

            // The clone is parented first so that the localPosition, localScale and localRotation
            // that follow are measured in the grid's space.
            CardList.transform.parent = m_obj_Setting_Friend_Arena_Grid.transform;


            CardList.transform.localPosition = pos;
            // Copies the template's own local scale and rotation, because reparenting keeps world
            // values and would otherwise leave the clone scaled by the grid.
            CardList.transform.localScale = m_Heroobject.gameObject.transform.localScale;
            CardList.transform.localRotation = m_Heroobject.gameObject.transform.localRotation;

            // The hero item is nested under the wrapper's scale frame, so resizing done by
            // Card_Resize also scales the hero card.
            GameObject ScaleObject = CardList.GetComponent<Card_Resize>().GetScaleFrame();



            // The hero item is cloned from r_Hero_Scroll_Item and given that template's local
            // transform after parenting, in the same pattern as the wrapper.
            GameObject HeroScrollItemObject = (GameObject)Instantiate(r_Hero_Scroll_Item, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f));

            HeroScrollItemObject.transform.parent = ScaleObject.transform;


            HeroScrollItemObject.transform.localPosition = r_Hero_Scroll_Item.gameObject.transform.localPosition;
            HeroScrollItemObject.transform.localScale = r_Hero_Scroll_Item.gameObject.transform.localScale;
            HeroScrollItemObject.transform.localRotation = r_Hero_Scroll_Item.gameObject.transform.localRotation;
            // Wrapper and item are linked both ways: the wrapper learns its item here, and the
            // item learns its wrapper through Hero_Card.SetCardFrame below.
            CardList.GetComponent<Card_Resize>().SetCardFrame(HeroScrollItemObject);



            // Info_Change marks the card of the hero already chosen as sub-hero. Both the static
            // unit id and the lending user's id must match, so the same hero type lent by two
            // different users produces only one flagged card.
            bool Info_Change = false;

            // FRIEND entries read their unit and user id from m_FriendList. Every other unit type
            // reads them from m_AdventurerList.
            if (Friend_Hero_List[i].m_Unit_Type == ArmyManager.UNIT_ALLY_TYPE.FRIEND)
            {
                if (m_Sub_Hero_Equip_Info.UnitInfo.iStaticUnitId == Friend_Hero_List[i].m_FriendList.unit.iStaticUnitId &&
                    m_Sub_Hero_Equip_Info.lAllies_User_Id == Friend_Hero_List[i].m_FriendList.iUserId)
                {
                    Info_Change = true;
                }
            }
            else
            {
                if (m_Sub_Hero_Equip_Info.UnitInfo.iStaticUnitId == Friend_Hero_List[i].m_AdventurerList.unit.iStaticUnitId &&
                    m_Sub_Hero_Equip_Info.lAllies_User_Id == Friend_Hero_List[i].m_AdventurerList.iUserId)
                {
                    Info_Change = true;
                }

            }


            // Points the drag contents of the card's arena-friend mesh at this frame's UIPanel, so
            // dragging on a card scrolls this panel rather than another one.
            GameObject MeshObject = HeroScrollItemObject.GetComponent<Hero_Card>().m_Script_Setting_Arena_Friend;
            MeshObject.GetComponent<UIDragPanelContents>().panel = m_obj_Setting_Friend_Arena_Frame.GetComponent<UIPanel>();
            HeroScrollItemObject.GetComponent<Hero_Card>().SetCardFrame(CardList);
            HeroScrollItemObject.GetComponent<Hero_Card>().SetSettingArenaFriendInfo(Friend_Hero_List[i], Info_Change);



            // Incremented once per card, in step with the loop counter.
            ArrayInt++;

            m_Card_Array.Add(CardList);


        }

        // Runs after all cards exist: the grid first refreshes its equip display, then receives
        // the full m_Card_Array, then applies its friend setup.
        m_obj_Setting_Friend_Arena_Grid.GetComponent<Setting_Friend_Arena_Scroll_Grid>().EquipSetting();
        m_obj_Setting_Friend_Arena_Grid.GetComponent<Setting_Friend_Arena_Scroll_Grid>().SetArray(m_Card_Array);
        m_obj_Setting_Friend_Arena_Grid.GetComponent<Setting_Friend_Arena_Scroll_Grid>().FriendSetting();

        // Dragging is turned on only when more cards exist than m_iScroll_Drag_Enable_Count. With
        // a threshold of 4, nine cards enable it, while exactly four cards leave it disabled.
        if (ArrayInt > m_iScroll_Drag_Enable_Count)
        {

            m_obj_Setting_Friend_Arena_Frame.GetComponent<UIDraggablePanel>().enabled = true;

        }
        else
        {
            m_obj_Setting_Friend_Arena_Frame.GetComponent<UIDraggablePanel>().enabled = false;

        }


    }

    /// <summary>
    /// Lists heroes for the tower main-hero slot. The hero already in that slot goes first,
    /// followed by every other hero that is neither the main hero nor in
    /// m_Arena_Hero_Equip_InfoList, in HeroSort order.
    /// </summary>
    public void Create_Setting_Tower_Hero_Scroll_Frame()
    {
        Hide_Panel();
        m_obj_Setting_Tower_01_Frame.gameObject.SetActive(true);

        // Army_List is the display list and is filled in two passes over the sorted army.
        List<ArmyManager.UnitDto> Army_List = new List<ArmyManager.UnitDto>();


        List<ArmyManager.UnitDto> TotalArmyList = ArmyManager.instance.GetArmyUnitList();
        // Sorts the list returned by GetArmyUnitList in place with HeroSort, so both passes walk
        // the same order.
        TotalArmyList.Sort(SortingManager.instance.HeroSort);

        for (int i = 0; i < TotalArmyList.Count; i++)
        {
            UnitTable Info = TableManager.instance.GetUnitTableOnStaticId(TotalArmyList[i].iStaticUnitId);

            // Units whose table entry has bHero other than 1 are skipped in both passes, so only
            // heroes ever reach the list.
            if (Info.bHero == 1)
            {
                // The first pass adds just the current main hero, matched on both static and unit
                // id. If no army unit matches, nothing is added and the list starts with the
                // second pass.
                if (m_Hero_Equip_Info.UnitInfo.iStaticUnitId == TotalArmyList[i].iStaticUnitId
                   && m_Hero_Equip_Info.UnitInfo.iUnitId == TotalArmyList[i].iUnitId)
                {
                    Army_List.Add(TotalArmyList[i]);
                }

            }

        }


        // The second pass adds the remaining heroes. Excluding the main hero's unit id here keeps
        // the hero from the first pass from appearing twice.
        for (int i = 0; i < TotalArmyList.Count; i++)
        {
            UnitTable Info = TableManager.instance.GetUnitTableOnStaticId(TotalArmyList[i].iStaticUnitId);

            if (Info.bHero == 1)
            {
                bool Change = false;


                // Heroes already placed in the second-hero list are left out, so one hero cannot
                // fill two tower slots.
                for (int j = 0; j < m_Arena_Hero_Equip_InfoList.Count; j++)
                {

                    if (m_Arena_Hero_Equip_InfoList[j].UnitInfo.iUnitId == TotalArmyList[i].iUnitId)
                    {

                        Change = true;

                    }
                    
                }

                if (m_Hero_Equip_Info.UnitInfo.iUnitId == TotalArmyList[i].iUnitId)
                {
                    Change = true;
                }


                // Example: sorted heroes A, B, C, D with B as main hero and C in the second-hero
                // list give Army_List = [B, A, D].
                if (!Change)
                {

                    Army_List.Add(TotalArmyList[i]);


                }




            }

        }



        // The cap is applied after ordering, so a main hero placed first always stays within the
        // nine shown.
        int CardCount = Army_List.Count;

        if (CardCount > 9)
        {

            CardCount = 9;

        }



        for (int i = 0; i < CardCount; ++i)
        {
            Vector3 pos = new Vector3(i * 270, 0, 0);

            GameObject m_Heroobject = Ui_Link.instance.m_Card_Resize;


            GameObject CardList = (GameObject)Instantiate(m_Heroobject, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f));

            // Cards go under the tower-01 grid rather than the friend-arena grid, with the same
            // transform steps as above.
            CardList.transform.parent = m_obj_Setting_Tower_01_Grid.transform;


            CardList.transform.localPosition = pos;
            CardList.transform.localScale = m_Heroobject.gameObject.transform.localScale;
            CardList.transform.localRotation = m_Heroobject.gameObject.transform.localRotation;

            GameObject ScaleObject = CardList.GetComponent<Card_Resize>().GetScaleFrame();



            GameObject HeroScrollItemObject = (GameObject)Instantiate(r_Hero_Scroll_Item, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f));

            HeroScrollItemObject.transform.parent = ScaleObject.transform;


            HeroScrollItemObject.transform.localPosition = r_Hero_Scroll_Item.gameObject.transform.localPosition;
            HeroScrollItemObject.transform.localScale = r_Hero_Scroll_Item.gameObject.transform.localScale;
            HeroScrollItemObject.transform.localRotation = r_Hero_Scroll_Item.gameObject.transform.localRotation;
            CardList.GetComponent<Card_Resize>().SetCardFrame(HeroScrollItemObject);

            bool Info_Change = false;

            // Only the current main hero is flagged. Because the first pass put it first, the flag
            // can only land on index 0.
            if (m_Hero_Equip_Info.UnitInfo.iStaticUnitId == Army_List[i].iStaticUnitId
               && m_Hero_Equip_Info.UnitInfo.iUnitId == Army_List[i].iUnitId)
            {

                Info_Change = true;

            }




            // Uses Hero_Card's tower-hero mesh object and binds it to the tower-01 frame's
            // UIPanel.
            GameObject MeshObject = HeroScrollItemObject.GetComponent<Hero_Card>().m_Script_Setting_Tower_Hero;
            MeshObject.GetComponent<UIDragPanelContents>().panel = m_obj_Setting_Tower_01_Frame.GetComponent<UIPanel>();
            HeroScrollItemObject.GetComponent<Hero_Card>().SetCardFrame(CardList);
            HeroScrollItemObject.GetComponent<Hero_Card>().SetSettingStageTowerHero(Army_List[i], Info_Change);



            m_Card_Array.Add(CardList);


        }

        // Same order as the friend list: equip refresh, array hand-off, then the grid's hero
        // setup.
        m_obj_Setting_Tower_01_Grid.GetComponent<Setting_Tower_Hero_Scroll_Grid>().EquipSetting();
        m_obj_Setting_Tower_01_Grid.GetComponent<Setting_Tower_Hero_Scroll_Grid>().SetArray(m_Card_Array);
        m_obj_Setting_Tower_01_Grid.GetComponent<Setting_Tower_Hero_Scroll_Grid>().HeroSetting();

        // Here the drag check compares the capped CardCount directly, since no separate counter is
        // kept.
        if (CardCount > m_iScroll_Drag_Enable_Count)
        {

            m_obj_Setting_Tower_01_Frame.GetComponent<UIDraggablePanel>().enabled = true;

        }
        else
        {
            m_obj_Setting_Tower_01_Frame.GetComponent<UIDraggablePanel>().enabled = false;

        }


    }




    /// <summary>
    /// Lists heroes for the tower second-hero slots: every hero except the main hero, in HeroSort
    /// order, flagging those already in m_Arena_Hero_Equip_InfoList.
    /// </summary>
    public void Create_Setting_Tower_Second_Hero_Scroll_Frame()
    {
        Hide_Panel();
        m_obj_Setting_Tower_03_Frame.gameObject.SetActive(true);

        List<ArmyManager.UnitDto> Army_List = new List<ArmyManager.UnitDto>();


        List<ArmyManager.UnitDto> TotalArmyList = ArmyManager.instance.GetArmyUnitList();
        TotalArmyList.Sort(SortingManager.instance.HeroSort);

        for (int i = 0; i < TotalArmyList.Count; i++)
        {
            UnitTable Info = TableManager.instance.GetUnitTableOnStaticId(TotalArmyList[i].iStaticUnitId);

            if (Info.bHero == 1)
            {
                // Only the main hero is excluded. Heroes already chosen as second heroes stay in
                // the list so they can be shown as selected.
                bool Change = false;

              

                if (m_Hero_Equip_Info.UnitInfo.iUnitId == TotalArmyList[i].iUnitId)
                {
                    Change = true;
                }


                if (!Change)
                {

                    Army_List.Add(TotalArmyList[i]);


                }
                

            }


        }



        // There is no first pass here, so chosen second heroes keep their sorted position. One
        // sorting past index 8 is cut off with the rest.
        int CardCount = Army_List.Count;

        if (CardCount > 9)
        {

            CardCount = 9;

        }



        for (int i = 0; i < CardCount; ++i)
        {
            Vector3 pos = new Vector3(i * 270, 0, 0);

            GameObject m_Heroobject = Ui_Link.instance.m_Card_Resize;


            GameObject CardList = (GameObject)Instantiate(m_Heroobject, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f));

            CardList.transform.parent = m_obj_Setting_Tower_03_Grid.transform;


            CardList.transform.localPosition = pos;
            CardList.transform.localScale = m_Heroobject.gameObject.transform.localScale;
            CardList.transform.localRotation = m_Heroobject.gameObject.transform.localRotation;

            GameObject ScaleObject = CardList.GetComponent<Card_Resize>().GetScaleFrame();



            GameObject HeroScrollItemObject = (GameObject)Instantiate(r_Hero_Scroll_Item, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f));

            HeroScrollItemObject.transform.parent = ScaleObject.transform;


            HeroScrollItemObject.transform.localPosition = r_Hero_Scroll_Item.gameObject.transform.localPosition;
            HeroScrollItemObject.transform.localScale = r_Hero_Scroll_Item.gameObject.transform.localScale;
            HeroScrollItemObject.transform.localRotation = r_Hero_Scroll_Item.gameObject.transform.localRotation;
            CardList.GetComponent<Card_Resize>().SetCardFrame(HeroScrollItemObject);



            bool Info_Change = false;

            // A card is flagged when any entry of the second-hero list matches both its static and
            // unit id.
            for (int j = 0; j < m_Arena_Hero_Equip_InfoList.Count; j++)
            {
                if (m_Arena_Hero_Equip_InfoList[j].UnitInfo.iStaticUnitId == Army_List[i].iStaticUnitId
                    && m_Arena_Hero_Equip_InfoList[j].UnitInfo.iUnitId == Army_List[i].iUnitId)
                {
                    Info_Change = true;

                }
                
            }


            // Binds the second-hero mesh object to the tower-03 frame's UIPanel.
            GameObject MeshObject = HeroScrollItemObject.GetComponent<Hero_Card>().m_Script_Setting_Tower_Second_Hero;
            MeshObject.GetComponent<UIDragPanelContents>().panel = m_obj_Setting_Tower_03_Frame.GetComponent<UIPanel>();
            HeroScrollItemObject.GetComponent<Hero_Card>().SetCardFrame(CardList);
            HeroScrollItemObject.GetComponent<Hero_Card>().SetSettingStageTowerSecondHero(Army_List[i], Info_Change);



            m_Card_Array.Add(CardList);


        }

        // The tower-03 grid receives the array and applies its hero setup, in the same order as
        // the other lists.
        m_obj_Setting_Tower_03_Grid.GetComponent<Setting_Tower_Second_Hero_Scroll_Grid>().EquipSetting();
        m_obj_Setting_Tower_03_Grid.GetComponent<Setting_Tower_Second_Hero_Scroll_Grid>().SetArray(m_Card_Array);
        m_obj_Setting_Tower_03_Grid.GetComponent<Setting_Tower_Second_Hero_Scroll_Grid>().HeroSetting();

        if (CardCount > m_iScroll_Drag_Enable_Count)
        {

            m_obj_Setting_Tower_03_Frame.GetComponent<UIDraggablePanel>().enabled = true;

        }
        else
        {
            m_obj_Setting_Tower_03_Frame.GetComponent<UIDraggablePanel>().enabled = false;

        }


    }

   


    /// <summary>
    /// Lists heroes for the tower sub-hero slot. The current sub-hero goes first, followed by
    /// heroes that are not the main hero, not the sub-hero and not in the second-hero list.
    /// </summary>
    public void Create_Setting_Tower_Sub_Hero_Scroll_Frame()
    {
        Hide_Panel();
        m_obj_Setting_Tower_02_Frame.gameObject.SetActive(true);

        List<ArmyManager.UnitDto> Army_List = new List<ArmyManager.UnitDto>();


        List<ArmyManager.UnitDto> TotalArmyList = ArmyManager.instance.GetArmyUnitList();
        TotalArmyList.Sort(SortingManager.instance.HeroSort);

        for (int i = 0; i < TotalArmyList.Count; i++)
        {
            UnitTable Info = TableManager.instance.GetUnitTableOnStaticId(TotalArmyList[i].iStaticUnitId);

            if (Info.bHero == 1)
            {
                // The first pass matches the sub-hero slot on both static and unit id and places
                // that hero at the front.
                if (m_Sub_Hero_Equip_Info.UnitInfo.iStaticUnitId == TotalArmyList[i].iStaticUnitId
                   && m_Sub_Hero_Equip_Info.UnitInfo.iUnitId == TotalArmyList[i].iUnitId)
                {
                    Army_List.Add(TotalArmyList[i]);
                }

            }

        }

        for (int i = 0; i < TotalArmyList.Count; i++)
        {
            UnitTable Info = TableManager.instance.GetUnitTableOnStaticId(TotalArmyList[i].iStaticUnitId);

            if (Info.bHero == 1)
            {
                bool Change = false;


                // Excludes heroes already used as second heroes.
                for (int j = 0; j < m_Arena_Hero_Equip_InfoList.Count; j++)
                {

                    if (m_Arena_Hero_Equip_InfoList[j].UnitInfo.iUnitId == TotalArmyList[i].iUnitId)
                    {

                        Change = true;

                    }

                }

                // Excludes the main hero, so the same unit cannot be both main hero and sub-hero.
                if (m_Hero_Equip_Info.UnitInfo.iUnitId == TotalArmyList[i].iUnitId)
                {
                    Change = true;
                }

                // Excludes the sub-hero itself, because the first pass already added it.
                if (m_Sub_Hero_Equip_Info.UnitInfo.iUnitId == TotalArmyList[i].iUnitId)
                {
                    Change = true;
                }


                if (!Change)
                {

                    Army_List.Add(TotalArmyList[i]);


                }




            }

        }



        // Capped at nine after ordering, so the current sub-hero stays visible.
        int CardCount = Army_List.Count;

        if (CardCount > 9)
        {

            CardCount = 9;

        }



        for (int i = 0; i < CardCount; ++i)
        {
            Vector3 pos = new Vector3(i * 270, 0, 0);

            GameObject m_Heroobject = Ui_Link.instance.m_Card_Resize;


            GameObject CardList = (GameObject)Instantiate(m_Heroobject, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f));

            CardList.transform.parent = m_obj_Setting_Tower_02_Grid.transform;


            CardList.transform.localPosition = pos;
            CardList.transform.localScale = m_Heroobject.gameObject.transform.localScale;
            CardList.transform.localRotation = m_Heroobject.gameObject.transform.localRotation;

            GameObject ScaleObject = CardList.GetComponent<Card_Resize>().GetScaleFrame();



            GameObject HeroScrollItemObject = (GameObject)Instantiate(r_Hero_Scroll_Item, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f));

            HeroScrollItemObject.transform.parent = ScaleObject.transform;


            HeroScrollItemObject.transform.localPosition = r_Hero_Scroll_Item.gameObject.transform.localPosition;
            HeroScrollItemObject.transform.localScale = r_Hero_Scroll_Item.gameObject.transform.localScale;
            HeroScrollItemObject.transform.localRotation = r_Hero_Scroll_Item.gameObject.transform.localRotation;
            CardList.GetComponent<Card_Resize>().SetCardFrame(HeroScrollItemObject);

            bool Info_Change = false;

            // Flags only the current sub-hero, which the first pass placed at index 0.
            if (m_Sub_Hero_Equip_Info.UnitInfo.iStaticUnitId == Army_List[i].iStaticUnitId
               && m_Sub_Hero_Equip_Info.UnitInfo.iUnitId == Army_List[i].iUnitId)
            {

                Info_Change = true;

            }





            // Binds the sub-hero mesh object to the tower-02 frame's UIPanel.
            GameObject MeshObject = HeroScrollItemObject.GetComponent<Hero_Card>().m_Script_Setting_Tower_Sub_Hero;
            MeshObject.GetComponent<UIDragPanelContents>().panel = m_obj_Setting_Tower_02_Frame.GetComponent<UIPanel>();
            HeroScrollItemObject.GetComponent<Hero_Card>().SetCardFrame(CardList);
            HeroScrollItemObject.GetComponent<Hero_Card>().SetSettingStageTowerSubHero(Army_List[i], Info_Change);



            m_Card_Array.Add(CardList);


        }

        // The tower-02 grid refreshes its equip display, receives the array, then applies its hero
        // setup.
        m_obj_Setting_Tower_02_Grid.GetComponent<Setting_Tower_Sub_Hero_Scroll_Grid>().EquipSetting();
        m_obj_Setting_Tower_02_Grid.GetComponent<Setting_Tower_Sub_Hero_Scroll_Grid>().SetArray(m_Card_Array);
        m_obj_Setting_Tower_02_Grid.GetComponent<Setting_Tower_Sub_Hero_Scroll_Grid>().HeroSetting();

        if (CardCount > m_iScroll_Drag_Enable_Count)
        {

            m_obj_Setting_Tower_02_Frame.GetComponent<UIDraggablePanel>().enabled = true;

        }
        else
        {
            m_obj_Setting_Tower_02_Frame.GetComponent<UIDraggablePanel>().enabled = false;

        }
  

    }



    /// <summary>
    /// Puts the chosen unit in the main-hero slot as the player's own hero: slot index 0, not an
    /// ally, user id 0, user type 0. It then refreshes whichever screen the current game state
    /// shows.
    /// </summary>
    public void Set_Setting_Hero( ArmyManager.UnitDto UnitInfo)
    {
        m_Hero_Equip_Info.UnitInfo = UnitInfo;
        m_Hero_Equip_Info.iUnitEquipSlotIdx = 0;

        m_Hero_Equip_Info.bAllies = false;
        m_Hero_Equip_Info.lAllies_User_Id = 0;
        m_Hero_Equip_Info.iAlliesUserType = 0;


        // Builds the hero card's equip view with false as the second argument, before any grid
        // refresh.
        Create_HeroCard_Equip_Setting(UnitInfo,false);

        // The game state chooses which grid to refresh and which equip frame to build. The story
        // and arena unit settings share the Setting_Hero grid, tower setting uses tower-01, and
        // any other state uses the inventory hero grid.
        if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_HERO_UNIT_SETTING)
        {
            m_obj_Setting_Hero_Grid.GetComponent<Setting_Hero_Scroll_Grid>().EquipSetting();
            // Old equip images are destroyed before the new frame is built, so two sets are never
            // shown at once.
            Destroy_Unit_Setting_EquipImage();
            Create_Unit_Setting_Equip_Frame(5);
        }
        else if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_HERO_ARENA_UNIT_SETTTING)
        {
            m_obj_Setting_Hero_Grid.GetComponent<Setting_Hero_Scroll_Grid>().EquipSetting();
            Destroy_Unit_Setting_EquipImage();
            // The arena frame takes its argument from Popup_UI_Controller's second static number,
            // where the other branches pass a fixed value.
            Create_Arena_Setting_Equip_Frame(Popup_UI_Controller.instance.GetSecondStaticNumber());
        }
        else if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_HERO_TOWER_SETTING)
        {
            m_obj_Setting_Tower_01_Grid.GetComponent<Setting_Tower_Hero_Scroll_Grid>().EquipSetting();
            Destroy_Unit_Setting_EquipImage();
            Create_Tower_Setting_Equip_Frame(5);
        }
        else
        {
            m_obj_Hero_In_Scroll_Grid.GetComponent<Hero_Scroll_Grid>().EquipSetting();
            Destroy_Unit_Setting_EquipImage();
            Create_Inven_Unit_Setting_Equip_Frame(4);
        }
    }

    /// <summary>
    /// Puts the chosen unit in the sub-hero slot as the player's own hero, with user type 1. The
    /// screen is refreshed only in VIEW_SUB_HERO_TOWER_SETTING; in other states only the slot and
    /// hero card are updated.
    /// </summary>
    public void Set_Setting_Sub_Hero(ArmyManager.UnitDto UnitInfo)
    {
        m_Sub_Hero_Equip_Info.UnitInfo = UnitInfo;
        m_Sub_Hero_Equip_Info.iUnitEquipSlotIdx = 0;

        m_Sub_Hero_Equip_Info.bAllies = false;
        m_Sub_Hero_Equip_Info.lAllies_User_Id = 0;
        m_Sub_Hero_Equip_Info.iAlliesUserType = 1;

        Create_HeroCard_Equip_Setting(UnitInfo, false);

        if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_SUB_HERO_TOWER_SETTING)
        {
            m_obj_Setting_Tower_02_Grid.GetComponent<Setting_Tower_Sub_Hero_Scroll_Grid>().EquipSetting();
            Destroy_Unit_Setting_EquipImage();
            Create_Tower_Setting_Equip_Frame(5);
        }
    }

    /// <summary>
    /// Adds a hero to m_Arena_Hero_Equip_InfoList when Hero_Equip is true, or removes it when
    /// false, then refreshes the arena or tower second-hero screen. bStageTower switches to the
    /// tower capacity and slot numbering.
    /// </summary>
    public void Set_Setting_Second_Hero(ArmyManager.UnitDto UnitInfo,bool Hero_Equip , bool bStageTower = false)
    {

        // Capacity is derived from the popup's second static number, e.g. 5 gives 3. For tower
        // setting it is fixed at 4.
        int Child_Count = Popup_UI_Controller.instance.GetSecondStaticNumber() - 2;



        if (bStageTower)
        {
            Child_Count = 4;

        }


        if (Hero_Equip)
        {

            // Size counts entries whose static unit id is above -1.
            int Size = 0;

            for (int i = 0; i < m_Arena_Hero_Equip_InfoList.Count; i++)
            {
                if (m_Arena_Hero_Equip_InfoList[i].UnitInfo.iStaticUnitId > -1)
                {
                    Size++;
                }

            }


            // In a tower the add is refused once Size reaches 4. Outside a tower, capacity is
            // checked only when Child_Count is 3, so other counts skip this check.
            if (bStageTower)
            {
                if (Size >= Child_Count)
                {
                    return;
                }

            }
            else
            {
                if (Child_Count == 3)
                {
                    if (Size >= Child_Count)
                    {
                        return;
                    }

                }

            }



        }
        



        if (Hero_Equip)
        {

            // With a capacity of one, the list is replaced rather than appended. The slot index is
            // computed before Clear, so an empty list gives 2 and a list holding one entry gives
            // 3.
            if (Child_Count == 1)
            {

                EquipUnitSlot SubHeroSlot = new EquipUnitSlot();
                SubHeroSlot.UnitInfo = UnitInfo;

                SubHeroSlot.iUnitEquipSlotIdx = m_Arena_Hero_Equip_InfoList.Count + 2;


                SubHeroSlot.iAlliesUserType = 1;

                SubHeroSlot.bAllies = false;
                SubHeroSlot.lAllies_User_Id = 0;

                m_Arena_Hero_Equip_InfoList.Clear();
                m_Arena_Hero_Equip_InfoList.Add(SubHeroSlot);

            }
            else
            {
                EquipUnitSlot SubHeroSlot = new EquipUnitSlot();
                SubHeroSlot.UnitInfo = UnitInfo;

                // Otherwise the new slot index follows the list size: with two entries it is 4 in
                // a tower and 3 in the arena.
                if (bStageTower)
                {
                    SubHeroSlot.iUnitEquipSlotIdx = m_Arena_Hero_Equip_InfoList.Count + 2;
                }
                else
                {
                    SubHeroSlot.iUnitEquipSlotIdx = m_Arena_Hero_Equip_InfoList.Count + 1;
                }


                SubHeroSlot.iAlliesUserType = 1;

                SubHeroSlot.bAllies = false;
                SubHeroSlot.lAllies_User_Id = 0;

                m_Arena_Hero_Equip_InfoList.Add(SubHeroSlot);


            }


            // The two game-state checks are independent. In any other state the list changes but
            // nothing on screen is rebuilt.
            if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_SECOND_HERO_ARENA_SETTING)
            {
                Create_HeroCard_Equip_Setting(UnitInfo, Hero_Equip);
                m_obj_Setting_Second_Hero_Arena_Grid.GetComponent<Setting_Second_Hero_Arena_Scroll_Grid>().EquipSetting();
                Destroy_Unit_Setting_EquipImage();
                // A story hero battle's setting (the same state) keeps the story's formation.
                if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
                    Create_Unit_Setting_Equip_Frame(5);
                else
                    Create_Arena_Setting_Equip_Frame(5);
            }

            if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_SUB_HERO_TOWER_SETTING)
            {
                // The tower branch refreshes the tower-03 grid and rebuilds the tower equip frame.
                Create_HeroCard_Equip_Setting(UnitInfo, Hero_Equip);
                m_obj_Setting_Tower_03_Grid.GetComponent<Setting_Tower_Second_Hero_Scroll_Grid>().EquipSetting();
                Destroy_Unit_Setting_EquipImage();
                Create_Tower_Setting_Equip_Frame(5);
            }



        }
        else
        {

            // Removal looks up the hero by unit id only. If several entries share that id, the
            // loop leaves Info_Move on the last one.
            int Info_Move = 0;

            for (int i = 0; i < m_Arena_Hero_Equip_InfoList.Count; i++)
            {

                if (m_Arena_Hero_Equip_InfoList[i].UnitInfo.iUnitId == UnitInfo.iUnitId)
                {
                    Info_Move = i;
                }


            }

            // Entries after the removed one keep the slot indexes they were given when added.
            m_Arena_Hero_Equip_InfoList.RemoveAt(Info_Move);


            // After removal the same screen refresh as for an add runs, with Hero_Equip passed as
            // false to the hero card.
            if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_SECOND_HERO_ARENA_SETTING)
            {
                Create_HeroCard_Equip_Setting(UnitInfo, Hero_Equip);
                m_obj_Setting_Second_Hero_Arena_Grid.GetComponent<Setting_Second_Hero_Arena_Scroll_Grid>().EquipSetting();
                Destroy_Unit_Setting_EquipImage();
                // A story hero battle's setting (the same state) keeps the story's formation.
                if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
                    Create_Unit_Setting_Equip_Frame(5);
                else
                    Create_Arena_Setting_Equip_Frame(5);
            }

            if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_SUB_HERO_TOWER_SETTING)
            {
                Create_HeroCard_Equip_Setting(UnitInfo, Hero_Equip);
                m_obj_Setting_Tower_03_Grid.GetComponent<Setting_Tower_Second_Hero_Scroll_Grid>().EquipSetting();
                Destroy_Unit_Setting_EquipImage();
                Create_Tower_Setting_Equip_Frame(5);
            }


        }

    }

    /// <summary>
    /// Puts a lent hero in the sub-hero slot at slot index 4, marked as an ally with the lender's
    /// user id. Friends get user type 2 and adventurers type 4. The friend grid and unit equip
    /// frame are then refreshed whatever the game state.
    /// </summary>
    public void Set_Setting_Friend(FriendManager.TotalFriendHeroInfo FriendHeroInfo)
    {

        // Unit types other than FRIEND and ADVENTURER leave the slot unchanged, but the refresh
        // below still runs.
        if (FriendHeroInfo.m_Unit_Type == ArmyManager.UNIT_ALLY_TYPE.FRIEND)
        {
            m_Sub_Hero_Equip_Info.UnitInfo = FriendHeroInfo.m_FriendList.unit;
            m_Sub_Hero_Equip_Info.iUnitEquipSlotIdx = 4;

            m_Sub_Hero_Equip_Info.bAllies = true;
            m_Sub_Hero_Equip_Info.lAllies_User_Id = FriendHeroInfo.m_FriendList.iUserId;
            m_Sub_Hero_Equip_Info.iAlliesUserType = 2;

            Create_Friend_Equip_Setting(FriendHeroInfo, false);
        }
        else if (FriendHeroInfo.m_Unit_Type == ArmyManager.UNIT_ALLY_TYPE.ADVENTURE)
        {
            m_Sub_Hero_Equip_Info.UnitInfo = FriendHeroInfo.m_AdventurerList.unit;
            m_Sub_Hero_Equip_Info.iUnitEquipSlotIdx = 4;

            m_Sub_Hero_Equip_Info.bAllies = true;
            m_Sub_Hero_Equip_Info.lAllies_User_Id = FriendHeroInfo.m_AdventurerList.iUserId;
            m_Sub_Hero_Equip_Info.iAlliesUserType = 4;

            Create_Friend_Equip_Setting(FriendHeroInfo, false);

        }



        // Unlike the other setters, this refresh has no game-state check.
        m_obj_Setting_Friend_Grid.GetComponent<Setting_Friend_Scroll_Grid>().EquipSetting();
        Destroy_Unit_Setting_EquipImage();
        Create_Unit_Setting_Equip_Frame(5);
    }

    /// <summary>
    /// Resets the sub-hero slot by zeroing the ids and bonus stats of its current UnitInfo and the
    /// slot's ally data, rather than assigning a new unit. No screen is refreshed here.
    /// </summary>
    public void Set_Alliance_Clear()
    {

        m_Sub_Hero_Equip_Info.UnitInfo.iUnitId = 0;
        m_Sub_Hero_Equip_Info.UnitInfo.iStaticUnitId = 0;
        m_Sub_Hero_Equip_Info.UnitInfo.iUnitNumber = 0;
        m_Sub_Hero_Equip_Info.UnitInfo.iUnitMastery = 0;
        m_Sub_Hero_Equip_Info.UnitInfo.iUnitAddAtt = 0;
        m_Sub_Hero_Equip_Info.UnitInfo.iUnitAddHp = 0;
        m_Sub_Hero_Equip_Info.UnitInfo.iUnitAddSpd = 0;
        m_Sub_Hero_Equip_Info.UnitInfo.iUnitAddSpell = 0;

        m_Sub_Hero_Equip_Info.iUnitEquipSlotIdx = 0;

        m_Sub_Hero_Equip_Info.lAllies_User_Id = 0;
        m_Sub_Hero_Equip_Info.bAllies = false;

        // User type returns to 0, which is not the 1 that Set_Setting_Sub_Hero writes.
        m_Sub_Hero_Equip_Info.iAlliesUserType = 0;

    }

    /// <summary>
    /// Empties the second-hero list. The next arena add then gets slot index 1, and a tower add
    /// gets 2.
    /// </summary>
    public void Set_Second_Hero_Clear()
    {

        m_Arena_Hero_Equip_InfoList.Clear();

    }




}
