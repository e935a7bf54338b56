/*
 * Opens the unit or hero detail popup by instantiating the moving-case prefab under the shared
 * popup frame and placing a copy of the tapped card inside it. It then sets positions, buttons,
 * labels and tooltip text according to the Popup_Mode_Style passed in. The work runs in a fixed
 * order. First it builds and places the case and card. Next it stores the unit data in controller
 * fields and calls SetModeStyle. Last, it walks the finished hierarchy a second time to remove
 * buttons and fill in the info scroll. Every mode branch tests the same Popup_Mode value, so a
 * mode missing from a list keeps whatever the prefab already shows for that part.
 */
using UnityEngine;
using System.Collections.Generic;
using String_Define;

public partial class Popup_UI_Controller : MonoBehaviour {
    /// <summary>
    /// obj is the on-screen card that gets cloned, and it must have a parent transform because the
    /// clone is briefly parented beside it. UnitInfo must not be null, since its iStaticUnitId is
    /// read later with no check. User_ID defaults to 0 and is only stored for later use.
    /// </summary>
    public void Set_Unit_Popup(GameObject obj, Popup_Mode_Style Popup_Mode, ArmyManager.UnitDto UnitInfo, long User_ID = 0)
    {
        GameObject Popup_Frame = Ui_Link.instance.m_Popup_Move_Frame;

        string strMovingCaseInfo = "Prefab/UI_Prefrb/[POPUP]Popup/Popup/[Popup]moving_case/Popup_moving_case_Info";
        // The prefab must exist at this Resources path. Otherwise the load yields null and the
        // Instantiate call below fails.
        GameObject Popup_Case_Info = Resources.Load(strMovingCaseInfo) as GameObject;
        GameObject case_info = Instantiate(Popup_Case_Info, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
        // Setting transform.parent keeps the world position, so the next two lines copy the
        // prefab's own local position and scale back onto it. This places the case inside the
        // frame as it was authored.
        case_info.transform.parent = Popup_Frame.transform;
        case_info.transform.localPosition = Popup_Case_Info.gameObject.transform.localPosition;
        case_info.transform.localScale = Popup_Case_Info.gameObject.transform.localScale;
        // The new case root is passed to AndroidBackBtnManager before any children are changed.
        AndroidBackBtnManager.instance.SetParentObj(case_info);
        SetPopupBackStyle(POPUPBACKSTYLE.MOVINGBUTTON);

        // This is a snapshot of the case's active transforms, including the root, taken before the
        // card clone is added. This loop therefore only handles the case's own nodes.
        Transform[] ui_children = case_info.GetComponentsInChildren<Transform>();

        foreach (Transform ui in ui_children)
        {
            if (ui.name == "PopUp_moving_case")
            {
                // The clone is first parented beside the original card so that copying
                // localPosition puts it exactly on top of the card. Reparenting it to the case
                // node then keeps that world spot, which turns its local position into the card's
                // offset from the case node.
                GameObject Unit_Card = Instantiate(obj, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
                Unit_Card.transform.parent = obj.transform.parent;
                Unit_Card.transform.localPosition = obj.gameObject.transform.localPosition;
                Unit_Card.transform.localScale = new Vector3(1, 1, 1);
                Unit_Card.transform.parent = ui.transform;
                Unit_Card.name = "Temp_Card";


                // Destroy is deferred until the end of the frame, so destroying entries while
                // looping over this snapshot array does not disturb the loop.
                Transform[] Card_child = Unit_Card.GetComponentsInChildren<Transform>();

                foreach (Transform child in Card_child)
                {
                    // Tutorial pointer clones and the info icon are removed from the copy so they
                    // do not show up inside the popup.
                    if (child.name == "tutorial_point(Clone)")
                    {
                        Destroy(child.gameObject);
                    }

                    if (child.name == "tutorial_point_black(Clone)")
                    {
                        Destroy(child.gameObject);
                    }

                    if (child.name == "icon_info")
                    {
                        Destroy(child.gameObject);
                    }

                    // The "_Script" child is deactivated rather than destroyed, so it stays in the
                    // copy but inactive.
                    if (child.name == "_Script")
                    {
                        child.gameObject.SetActive(false);
                    }
                }

                // This must run before the card is moved to the origin below. It reads the card's
                // offset from the case node, which is where the original card sits, and uses it as
                // the tween start so the case appears to slide out of the tapped card. The start
                // keeps the case node's own z.
                ui.gameObject.GetComponent<TweenPosition>().from = new Vector3(Unit_Card.gameObject.transform.localPosition.x, Unit_Card.gameObject.transform.localPosition.y, ui.transform.localPosition.z);

                // In make, setting and equip or unequip modes, the tween's end x is pinned to
                // -305, while the prefab's end y and z are kept. Other modes slide to the prefab's
                // authored end point.
                if (Popup_Mode == Popup_Mode_Style.UNIT_MAKE_INFO ||
                    Popup_Mode == Popup_Mode_Style.NO_HAVE_MAKE_UNIT ||
                    Popup_Mode == Popup_Mode_Style.UNIT_SETTING_INFO || 
                    Popup_Mode == Popup_Mode_Style.ALLIANCE_EQUIP ||
                    Popup_Mode == Popup_Mode_Style.ALLIANCE_UNEQUIP || 
                    Popup_Mode == Popup_Mode_Style.ARENA_ALLIANCE_EQUIP ||
                    Popup_Mode == Popup_Mode_Style.ARENA_ALLIANCE_UNEQUIP || 
                    Popup_Mode == Popup_Mode_Style.ARENA_ADVENTURE_EQUIP ||
                    Popup_Mode == Popup_Mode_Style.ARENA_ADVENTURE_UNEQUIP)
                {
                    Vector3 Temp_To = ui.gameObject.GetComponent<TweenPosition>().to;

                    ui.gameObject.GetComponent<TweenPosition>().to = new Vector3(-305, Temp_To.y, Temp_To.z);
                }

                // With the tween start already captured, the card is reset to the case node's
                // origin at unit scale so it rides along with the tween.
                Unit_Card.transform.localPosition = new Vector3(0, 0, 0);
                Unit_Card.transform.localScale = new Vector3(1f, 1f, 1f);                
            }

            // This moves the info panel to a per-mode x of 135, 140 or 130, each at y 40 and z
            // -200. Modes not listed here, such as the equip modes, keep the prefab position.
            if (ui.name == "Popup_moving_case_Info")
            {
                if (Popup_Mode == Popup_Mode_Style.UNIT_MAKE_INFO ||
                    Popup_Mode == Popup_Mode_Style.NO_HAVE_MAKE_UNIT ||
                    Popup_Mode == Popup_Mode_Style.UNIT_SETTING_INFO)
                {
                    ui.transform.localPosition = new Vector3(135, 40, -200);
                }

                if (Popup_Mode == Popup_Mode_Style.HERO_INFO ||
                    Popup_Mode == Popup_Mode_Style.HERO_DELETE)
                {
                    ui.transform.localPosition = new Vector3(140, 40, -200);
                }

                if (Popup_Mode == Popup_Mode_Style.UNIT_DELETE ||
                    Popup_Mode == Popup_Mode_Style.UNIT_INVEN_INFO ||
                    Popup_Mode == Popup_Mode_Style.SETTING_FRIEND_INFO ||
                    Popup_Mode == Popup_Mode_Style.SETTING_HERO_INFO ||
                    Popup_Mode == Popup_Mode_Style.SETTING_ARENA_INFO ||
                    Popup_Mode == Popup_Mode_Style.SETTING_ARENA_HERO_INFO ||
                    Popup_Mode == Popup_Mode_Style.SETTING_ARENA_SECOND_HERO_INFO ||
                    Popup_Mode == Popup_Mode_Style.SETTING_TOWER_HERO_INFO ||
                    Popup_Mode == Popup_Mode_Style.SETTING_TWOER_SUB_HERO_INFO)
                {
                    ui.transform.localPosition = new Vector3(130, 40, -200);
                }
            }
        }

        // Ui_Link gets the finished case before the mode is applied. The three fields record which
        // unit, owning user and static id the popup is showing, for use by the controller's other
        // members after this call returns.
        Ui_Link.instance.Set_Popup_Card(case_info);
        m_Popup_Unit_Info = UnitInfo;
        m_Popup_Unit_UserID = User_ID;
        m_Static_Number = UnitInfo.iStaticUnitId;
        // SetModeStyle runs before the info scroll is built below. Its effects on the case are in
        // place before the second pass.
        SetModeStyle(Popup_Mode);

        GameObject Standard_Info_Scroll;

        // Only the two delete modes get the sell layout. Both of the remaining branches load the
        // same 00_Info_scroll path, so every other mode, listed or not, gets the standard scroll.
        if (Popup_Mode == Popup_Mode_Style.UNIT_DELETE ||
            Popup_Mode == Popup_Mode_Style.HERO_DELETE)
        {
            string strDelete = "Prefab/UI_Prefrb/[POPUP]Popup/Popup/[Popup]moving_case/03_Soldier_sell";
            Standard_Info_Scroll = Resources.Load(strDelete) as GameObject; ;
        }
        else if (Popup_Mode == Popup_Mode_Style.INVEN_UNIT_EQUIP ||
                Popup_Mode == Popup_Mode_Style.INVEN_UNIT_UNEQUIP ||
                Popup_Mode == Popup_Mode_Style.ALLIANCE_UNEQUIP ||
                Popup_Mode == Popup_Mode_Style.ALLIANCE_EQUIP ||
                Popup_Mode == Popup_Mode_Style.ARENA_ALLIANCE_EQUIP ||
                Popup_Mode == Popup_Mode_Style.ARENA_ALLIANCE_UNEQUIP ||
                Popup_Mode == Popup_Mode_Style.ARENA_ADVENTURE_EQUIP ||  
                Popup_Mode == Popup_Mode_Style.ARENA_ADVENTURE_UNEQUIP ||  
                Popup_Mode == Popup_Mode_Style.UNIT_UNCHECK ||
                Popup_Mode == Popup_Mode_Style.NO_HAVE_MAKE_UNIT ||
                Popup_Mode == Popup_Mode_Style.UNIT_MAKE_INFO ||
                Popup_Mode == Popup_Mode_Style.UNIT_INVEN_INFO ||
                Popup_Mode == Popup_Mode_Style.UNIT_SETTING_INFO ||
                Popup_Mode == Popup_Mode_Style.HERO_INFO ||
                Popup_Mode == Popup_Mode_Style.SETTING_FRIEND_INFO ||
                Popup_Mode == Popup_Mode_Style.SETTING_HERO_INFO ||
                Popup_Mode == Popup_Mode_Style.SETTING_ARENA_HERO_INFO ||
                Popup_Mode == Popup_Mode_Style.SETTING_ARENA_INFO ||
                Popup_Mode == Popup_Mode_Style.SETTING_ARENA_SECOND_HERO_INFO ||
                Popup_Mode == Popup_Mode_Style.SETTING_TOWER_HERO_INFO ||
                Popup_Mode == Popup_Mode_Style.SETTING_TWOER_SUB_HERO_INFO)
        {
            string strScroll = "Prefab/UI_Prefrb/[POPUP]Popup/Popup/[Popup]moving_case/00_Info_scroll";
            Standard_Info_Scroll = Resources.Load(strScroll) as GameObject; ;
        }
        else
        {
            string strScroll = "Prefab/UI_Prefrb/[POPUP]Popup/Popup/[Popup]moving_case/00_Info_scroll";
            Standard_Info_Scroll = Resources.Load(strScroll) as GameObject;
        }

        // This is a fresh snapshot taken after the card clone was added, so the second pass also
        // sees the clone's active children as well as the case's own nodes.
        Transform[] Delete_child = case_info.GetComponentsInChildren<Transform>();

        foreach (Transform child in Delete_child)
        {
            // In equip, unequip, delete, hero info and inventory info modes, any remove and sell
            // buttons found are destroyed. In every other mode they stay.
            if (Popup_Mode == Popup_Mode_Style.INVEN_UNIT_EQUIP ||
                Popup_Mode == Popup_Mode_Style.INVEN_UNIT_UNEQUIP ||
                Popup_Mode == Popup_Mode_Style.UNIT_DELETE ||
                Popup_Mode == Popup_Mode_Style.HERO_DELETE ||
                Popup_Mode == Popup_Mode_Style.ALLIANCE_EQUIP ||
                Popup_Mode == Popup_Mode_Style.ALLIANCE_UNEQUIP ||
                Popup_Mode == Popup_Mode_Style.ARENA_ALLIANCE_EQUIP ||
                Popup_Mode == Popup_Mode_Style.ARENA_ALLIANCE_UNEQUIP ||
                Popup_Mode == Popup_Mode_Style.ARENA_ADVENTURE_EQUIP ||
                Popup_Mode == Popup_Mode_Style.ARENA_ADVENTURE_UNEQUIP ||
                Popup_Mode == Popup_Mode_Style.HERO_INFO ||
                Popup_Mode == Popup_Mode_Style.UNIT_INVEN_INFO)
            {
                if (child.name == "bt_Remove")
                {
                    Destroy(child.gameObject);
                }

                if (child.name == "bt_sell")
                {
                    Destroy(child.gameObject);
                }
            }

            // The OK button is dropped in view-only info modes, which leaves the popup with no
            // confirm action in those modes.
            if (child.name == "bt_OK")
            {
                if (Popup_Mode == Popup_Mode_Style.NO_HAVE_MAKE_UNIT ||
                   Popup_Mode == Popup_Mode_Style.UNIT_MAKE_INFO ||
                   Popup_Mode == Popup_Mode_Style.HERO_INFO ||
                   Popup_Mode == Popup_Mode_Style.UNIT_INVEN_INFO ||
                   Popup_Mode == Popup_Mode_Style.UNIT_SETTING_INFO ||
                   Popup_Mode == Popup_Mode_Style.SETTING_FRIEND_INFO ||
                   Popup_Mode == Popup_Mode_Style.SETTING_HERO_INFO ||
                   Popup_Mode == Popup_Mode_Style.SETTING_ARENA_INFO ||
                   Popup_Mode == Popup_Mode_Style.SETTING_ARENA_HERO_INFO ||
                   Popup_Mode == Popup_Mode_Style.SETTING_ARENA_SECOND_HERO_INFO ||
                   Popup_Mode == Popup_Mode_Style.SETTING_TOWER_HERO_INFO ||
                   Popup_Mode == Popup_Mode_Style.SETTING_TWOER_SUB_HERO_INFO)
                {
                    Destroy(child.gameObject);
                }

                // When equipping from the inventory, the OK button is also removed if the equip
                // list is already full.
                if (Popup_Mode == Popup_Mode_Style.INVEN_UNIT_EQUIP)
                {
                    List<Total_Scroll_Manager.EquipUnitSlot> Equip_List = Total_Scroll_Manager.instance.GetUnitEquipList();
                    // The count starts at 1 and the loop starts at index 1, so slot 0 always
                    // counts as filled. Each later slot counts when its static id is -1 or higher.
                    // For example, ids [8, 5, -1, 7] give 1 + 1 + 0 + 1 = 3, which meets the limit
                    // of 3, so the button is destroyed and equipping is blocked.
                    int Equip_Count = 1;

                    for (int i = 1; i < Equip_List.Count; i++)
                    {
                        if (Equip_List[i].UnitInfo.iStaticUnitId > -1)
                        {
                            Equip_Count++;
                        }
                    }

                    if (Equip_Count >= 3)
                    {
                        Destroy(child.gameObject);
                    }
                }
            }

            // The OK label gets an Equip, Unequip or Sell text key depending on the mode. Other
            // modes keep the prefab's text. ITEM_UNEQUIP is checked here even though no other
            // branch in this method handles it.
            if (child.name == "_OK_text")
            {
                if (Popup_Mode == Popup_Mode_Style.INVEN_UNIT_EQUIP ||
                    Popup_Mode == Popup_Mode_Style.ALLIANCE_EQUIP ||
                    Popup_Mode == Popup_Mode_Style.ARENA_ALLIANCE_EQUIP ||
                    Popup_Mode == Popup_Mode_Style.ARENA_ADVENTURE_EQUIP)
                {
                    LocalizeManager.instance.SetLocalTextKey(child.gameObject, T_String.TB_BUTTON_EQUIP);
                }

                if (Popup_Mode == Popup_Mode_Style.INVEN_UNIT_UNEQUIP ||
                    Popup_Mode == Popup_Mode_Style.ALLIANCE_UNEQUIP ||
                    Popup_Mode == Popup_Mode_Style.ITEM_UNEQUIP ||
                    Popup_Mode == Popup_Mode_Style.ARENA_ALLIANCE_UNEQUIP ||
                    Popup_Mode == Popup_Mode_Style.ARENA_ADVENTURE_UNEQUIP)
                {
                    LocalizeManager.instance.SetLocalTextKey(child.gameObject, T_String.TB_BUTTON_UNEQUIP);
                }

                if (Popup_Mode == Popup_Mode_Style.UNIT_DELETE ||
                    Popup_Mode == Popup_Mode_Style.HERO_DELETE)
                {
                    LocalizeManager.instance.SetLocalTextKey(child.gameObject, T_String.TB_POPUP_BUILD_SELL_SUBJECT);
                }
            }

            // In all listed unit and hero modes, the OK title and everything under it is
            // deactivated, so the title only stays visible in the remaining modes, such as
            // NO_HAVE_MAKE_UNIT or UNIT_UNCHECK.
            if (child.name == "_OK_title")
            {
                if (Popup_Mode == Popup_Mode_Style.INVEN_UNIT_EQUIP ||
                    Popup_Mode == Popup_Mode_Style.INVEN_UNIT_UNEQUIP ||
                    Popup_Mode == Popup_Mode_Style.ALLIANCE_EQUIP ||                    
                    Popup_Mode == Popup_Mode_Style.ALLIANCE_UNEQUIP ||

                    Popup_Mode == Popup_Mode_Style.UNIT_MAKE_INFO ||
                    Popup_Mode == Popup_Mode_Style.UNIT_INVEN_INFO ||
                    Popup_Mode == Popup_Mode_Style.UNIT_SETTING_INFO ||
                    Popup_Mode == Popup_Mode_Style.SETTING_ARENA_INFO ||
                    Popup_Mode == Popup_Mode_Style.HERO_INFO ||
                    Popup_Mode == Popup_Mode_Style.SETTING_HERO_INFO ||
                    Popup_Mode == Popup_Mode_Style.SETTING_TOWER_HERO_INFO ||
                    Popup_Mode == Popup_Mode_Style.SETTING_TWOER_SUB_HERO_INFO||
                    Popup_Mode == Popup_Mode_Style.UNIT_DELETE ||
                    Popup_Mode == Popup_Mode_Style.HERO_DELETE ||
                    Popup_Mode == Popup_Mode_Style.SETTING_FRIEND_INFO ||
                    Popup_Mode == Popup_Mode_Style.SETTING_ARENA_HERO_INFO ||
                    Popup_Mode == Popup_Mode_Style.SETTING_ARENA_SECOND_HERO_INFO ||
                    Popup_Mode == Popup_Mode_Style.ARENA_ALLIANCE_EQUIP ||
                    Popup_Mode == Popup_Mode_Style.ARENA_ALLIANCE_UNEQUIP ||
                    Popup_Mode == Popup_Mode_Style.ARENA_ADVENTURE_EQUIP ||
                    Popup_Mode == Popup_Mode_Style.ARENA_ADVENTURE_UNEQUIP)
                {
                    child.gameObject.SetActiveRecursively(false);
                }
                
            }

            if (child.name == "Pop_Info")
            {
                // The scroll chosen above is built under Pop_Info and given the prefab's local
                // position and scale, in the same way as the case was placed earlier.
                GameObject Info_Scroll = Instantiate(Standard_Info_Scroll, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
                Info_Scroll.transform.parent = child.transform;
                Info_Scroll.transform.localPosition = Standard_Info_Scroll.gameObject.transform.localPosition;
                Info_Scroll.transform.localScale = Standard_Info_Scroll.gameObject.transform.localScale;

                Transform[] Info_Scroll_Children = Info_Scroll.GetComponentsInChildren<Transform>();

                foreach (Transform Info_child in Info_Scroll_Children)
                {
                    if (Info_child.name == "Info_scroll")
                    {
                        // The fade-in is started on the scroll node itself, which needs an
                        // Animation component that has this clip.
                        Info_child.animation.Play("FadeIn_moving_case_W");
                    }

                    // Alliance and arena equip modes show the hero tooltip even though they are
                    // equip actions. Inventory equip and unequip use the unit tooltip with the
                    // flags false and true.
                    if (Popup_Mode == Popup_Mode_Style.ALLIANCE_EQUIP ||
                        Popup_Mode == Popup_Mode_Style.ALLIANCE_UNEQUIP ||
                        Popup_Mode == Popup_Mode_Style.ARENA_ALLIANCE_EQUIP ||
                        Popup_Mode == Popup_Mode_Style.ARENA_ALLIANCE_UNEQUIP ||
                        Popup_Mode == Popup_Mode_Style.ARENA_ADVENTURE_EQUIP ||
                        Popup_Mode == Popup_Mode_Style.ARENA_ADVENTURE_UNEQUIP)
                    {
                        if (Info_child.name == "_text_(temp)")
                        {
                            Info_child.GetComponent<UILabel>().text = Total_Scroll_Manager.instance.Get_Hero_Tooltip(UnitInfo);
                            LocalizeManager.instance.SetLaocalizeFont(Info_child.gameObject);                            
                        }
                    }
                    else if (Popup_Mode == Popup_Mode_Style.INVEN_UNIT_EQUIP ||
                        Popup_Mode == Popup_Mode_Style.INVEN_UNIT_UNEQUIP)
                    {
                        if (Info_child.name == "_text_(temp)")
                        {
                            Info_child.GetComponent<UILabel>().text = Total_Scroll_Manager.instance.Get_Unit_Tooltip(UnitInfo, false, true);
                            LocalizeManager.instance.SetLaocalizeFont(Info_child.gameObject);                            
                        }
                    }
                    else if (Popup_Mode == Popup_Mode_Style.HERO_INFO ||
                            Popup_Mode == Popup_Mode_Style.SETTING_FRIEND_INFO ||
                            Popup_Mode == Popup_Mode_Style.SETTING_HERO_INFO ||
                            Popup_Mode == Popup_Mode_Style.SETTING_ARENA_INFO ||
                            Popup_Mode == Popup_Mode_Style.SETTING_ARENA_HERO_INFO ||
                            Popup_Mode == Popup_Mode_Style.SETTING_ARENA_SECOND_HERO_INFO ||
                            Popup_Mode == Popup_Mode_Style.SETTING_TOWER_HERO_INFO ||
                            Popup_Mode == Popup_Mode_Style.SETTING_TWOER_SUB_HERO_INFO)
                    {
                        // Hero viewing and all setting modes share the same hero tooltip as the
                        // alliance and arena modes above.
                        if (Info_child.name == "_text_(temp)")
                        {
                            Info_child.GetComponent<UILabel>().text = Total_Scroll_Manager.instance.Get_Hero_Tooltip(UnitInfo);
                            LocalizeManager.instance.SetLaocalizeFont(Info_child.gameObject);                            
                        }
                    }
                    else if (Popup_Mode == Popup_Mode_Style.UNIT_DELETE ||
                        Popup_Mode == Popup_Mode_Style.HERO_DELETE)
                    {
                        // Delete mode fills the confirmation sentence with the unit's table name,
                        // using the sell-unit or sell-hero key. The table lookup by iStaticUnitId
                        // must return a row, because its fields are read with no check.
                        if (Info_child.name == "_text_(info2)")
                        {
                            UnitTable unit_table = TableManager.instance.GetUnitTableOnStaticId(UnitInfo.iStaticUnitId);

                            if (Popup_Mode == Popup_Mode_Style.UNIT_DELETE)
                            {
                                LocalizeManager.instance.SetLocalTextKey(Info_child.gameObject, T_String.TB_SELL_UNIT, unit_table.szName);
                            }
                            if (Popup_Mode == Popup_Mode_Style.HERO_DELETE)
                            {
                                LocalizeManager.instance.SetLocalTextKey(Info_child.gameObject, T_String.TB_SELL_HERO, unit_table.szName);
                            }                            
                        }

                        if(Info_child.name == "_use_coin")
                        {
                            UnitTable unit_table = TableManager.instance.GetUnitTableOnStaticId(UnitInfo.iStaticUnitId);

                            // A hero (bHero == 1) sells for its flat iSellCoin. For other units
                            // the price scales with the stack, so an iSellCoin of 50 and an
                            // iUnitNumber of 3 show 150.
                            if (unit_table.bHero == 1)
                            {                                
                                Info_child.GetComponent<UILabel>().text = unit_table.iSellCoin.ToString();
                                LocalizeManager.instance.SetLaocalizeFont(Info_child.gameObject);                                
                            }
                            else
                            {                                
                                Info_child.GetComponent<UILabel>().text = (unit_table.iSellCoin * UnitInfo.iUnitNumber).ToString();
                                LocalizeManager.instance.SetLaocalizeFont(Info_child.gameObject);                                
                            }                            
                        }
                    }
                    else if (Popup_Mode == Popup_Mode_Style.UNIT_MAKE_INFO ||
                        Popup_Mode == Popup_Mode_Style.UNIT_INVEN_INFO ||
                        Popup_Mode == Popup_Mode_Style.UNIT_SETTING_INFO)
                    {
                        if (Info_child.name == "_text_(temp)")
                        {
                            Info_child.GetComponent<UILabel>().text = Total_Scroll_Manager.instance.Get_Unit_Tooltip(UnitInfo, false, false);
                        }

                        LocalizeManager.instance.SetLaocalizeFont(Info_child.gameObject);                                                                                                
                    }
                    else if (Popup_Mode == Popup_Mode_Style.NO_HAVE_MAKE_UNIT)
                    {
                        if (Info_child.name == "_text_(temp)")
                        {
                            Info_child.GetComponent<UILabel>().text = Total_Scroll_Manager.instance.Get_Unit_Tooltip(UnitInfo, true, false);
                        }

                        LocalizeManager.instance.SetLaocalizeFont(Info_child.gameObject);
                    }
                }
            }
        }
    }
}
