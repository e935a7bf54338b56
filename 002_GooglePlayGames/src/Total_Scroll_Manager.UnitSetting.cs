/*
 * Keeps the lineup used by the setting screens: a hero, a sub-hero taken from a friend or
 * adventurer, and a list of equipped troops capped at three, then redraws the equip frames after
 * each change. Equip and unequip calls first edit the shared slot data (m_Sub_Hero_Equip_Info,
 * m_Unit_Equip_InfoList, m_Arena_Hero_Equip_InfoList), then, only in the matching game state,
 * rebuild the card grid, destroy the old slot images and draw a fresh frame. Saved lineups come
 * from ArmyManager by stage type and replace m_Arena_Hero_Equip_InfoList. The tower frame builder
 * walks the slot objects under the out menu, fills each from the hero or the list, and writes
 * attack, HP, mana and skill labels.
 */
#region
using UnityEngine;
#endregion

public partial class Total_Scroll_Manager : MonoBehaviour
{
    /// <summary>
    /// Friend_Equip true copies the chosen ally's unit into the sub-hero slot; false clears the
    /// alliance. In either case the friend-arena screen is redrawn, but only while that screen's
    /// game state is active; in other states only the data changes.
    /// </summary>
    public void Set_Arena_Friend_Setting(FriendManager.TotalFriendHeroInfo FriendInfo, bool Friend_Equip)
    {
        if (Friend_Equip)
        {
            // The unit comes from m_FriendList or m_AdventurerList depending on m_Unit_Type; for
            // any other ally type nothing is copied and the sub-hero slot keeps its earlier
            // contents.
            if (FriendInfo.m_Unit_Type == ArmyManager.UNIT_ALLY_TYPE.FRIEND)
            {
                m_Sub_Hero_Equip_Info.UnitInfo.iStaticUnitId = FriendInfo.m_FriendList.unit.iStaticUnitId;
                m_Sub_Hero_Equip_Info.UnitInfo.iUnitId = FriendInfo.m_FriendList.unit.iUnitId;
                m_Sub_Hero_Equip_Info.UnitInfo.iUnitMastery = FriendInfo.m_FriendList.unit.iUnitMastery;
                m_Sub_Hero_Equip_Info.UnitInfo.iUnitNumber = FriendInfo.m_FriendList.unit.iUnitNumber;
                m_Sub_Hero_Equip_Info.UnitInfo.iUnitAddAtt = FriendInfo.m_FriendList.unit.iUnitAddAtt;
                m_Sub_Hero_Equip_Info.UnitInfo.iUnitAddHp = FriendInfo.m_FriendList.unit.iUnitAddHp;
                m_Sub_Hero_Equip_Info.UnitInfo.iUnitAddSpd = FriendInfo.m_FriendList.unit.iUnitAddSpd;
                m_Sub_Hero_Equip_Info.UnitInfo.iUnitAddSpell = FriendInfo.m_FriendList.unit.iUnitAddSpell;

                // The ally's user ID and type (stored as an int) travel with the unit, and the
                // slot index is fixed at 1, the same index LoadInfinityTowerUnitInfo looks for
                // when it picks the sub-hero out of a saved list.
                m_Sub_Hero_Equip_Info.lAllies_User_Id = FriendInfo.m_FriendList.iUserId;
                m_Sub_Hero_Equip_Info.iUnitEquipSlotIdx = 1;
                m_Sub_Hero_Equip_Info.iAlliesUserType = (int) FriendInfo.m_Unit_Type;
            }
            else if (FriendInfo.m_Unit_Type == ArmyManager.UNIT_ALLY_TYPE.ADVENTURE)
            {
                m_Sub_Hero_Equip_Info.UnitInfo.iStaticUnitId = FriendInfo.m_AdventurerList.unit.iStaticUnitId;
                m_Sub_Hero_Equip_Info.UnitInfo.iUnitId = FriendInfo.m_AdventurerList.unit.iUnitId;
                m_Sub_Hero_Equip_Info.UnitInfo.iUnitMastery = FriendInfo.m_AdventurerList.unit.iUnitMastery;
                m_Sub_Hero_Equip_Info.UnitInfo.iUnitNumber = FriendInfo.m_AdventurerList.unit.iUnitNumber;
                m_Sub_Hero_Equip_Info.UnitInfo.iUnitAddAtt = FriendInfo.m_AdventurerList.unit.iUnitAddAtt;
                m_Sub_Hero_Equip_Info.UnitInfo.iUnitAddHp = FriendInfo.m_AdventurerList.unit.iUnitAddHp;
                m_Sub_Hero_Equip_Info.UnitInfo.iUnitAddSpd = FriendInfo.m_AdventurerList.unit.iUnitAddSpd;
                m_Sub_Hero_Equip_Info.UnitInfo.iUnitAddSpell = FriendInfo.m_AdventurerList.unit.iUnitAddSpell;

                m_Sub_Hero_Equip_Info.lAllies_User_Id = FriendInfo.m_AdventurerList.iUserId;
                m_Sub_Hero_Equip_Info.iUnitEquipSlotIdx = 1;
                m_Sub_Hero_Equip_Info.iAlliesUserType = (int) FriendInfo.m_Unit_Type;
            }

            // Redraw order matters: the grid is rebuilt first, then the old slot images are
            // destroyed before the new frame adds fresh ones, so stale cards are not left stacked
            // under the new ones.
            if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND_ARENA_UNIT_SETTTING)
            {
                Create_Friend_Equip_Setting(FriendInfo, Friend_Equip);
                m_obj_Setting_Friend_Arena_Grid.GetComponent<Setting_Friend_Arena_Scroll_Grid>().EquipSetting();
                Destroy_Unit_Setting_EquipImage();
                Create_Arena_Setting_Equip_Frame(5);
            }
        }
        else
        {
            // Unequipping skips the copy and clears the alliance before the same redraw sequence
            // as the equip branch.
            Set_Alliance_Clear();
            if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND_ARENA_UNIT_SETTTING)
            {
                Create_Friend_Equip_Setting(FriendInfo, Friend_Equip);
                m_obj_Setting_Friend_Arena_Grid.GetComponent<Setting_Friend_Arena_Scroll_Grid>().EquipSetting();
                Destroy_Unit_Setting_EquipImage();
                Create_Arena_Setting_Equip_Frame(5);
            }
        }
    }

    /// <summary>
    /// Unit_Equip true adds a troop to m_Unit_Equip_InfoList unless three are already equipped;
    /// false removes every entry matching both IDs and renumbers the rest. The UI is redrawn only
    /// for the states tested below; in any other state the list still changes silently.
    /// </summary>
    public void Set_Setting_Equip_Unit(ArmyManager.UnitDto UnitInfo, bool Unit_Equip)
    {
        if (Unit_Equip)
        {
            // Counts entries whose static ID is above -1. With three such entries the call returns
            // before adding, so a fourth troop is refused with no message.
            var Count = 0;

            for (var i = 0; i < m_Unit_Equip_InfoList.Count; i++)
            {
                if (m_Unit_Equip_InfoList[i].UnitInfo.iStaticUnitId > -1)
                {
                    Count += 1;
                }
            }

            if (Count >= 3)
            {
                return;
            }
        }

        if (Unit_Equip)
        {
            // Only the static ID, unit ID, number and mastery are copied; the add-attack, add-HP,
            // add-speed and add-spell fields of the new slot are not set here. bAllies false marks
            // it as the player's own troop.
            var _Info = new EquipUnitSlot();
            _Info.UnitInfo.iStaticUnitId = UnitInfo.iStaticUnitId;
            _Info.UnitInfo.iUnitId = UnitInfo.iUnitId;
            _Info.UnitInfo.iUnitNumber = UnitInfo.iUnitNumber;
            _Info.UnitInfo.iUnitMastery = UnitInfo.iUnitMastery;
            // The new slot index is the list size before Add, e.g. with two entries already
            // present the new one gets index 2.
            _Info.iUnitEquipSlotIdx = m_Unit_Equip_InfoList.Count;
            _Info.bAllies = false;
            m_Unit_Equip_InfoList.Add(_Info);

            // Story unit setting redraws the setting grid with a 5-slot frame; army inventory
            // redraws the inventory grid with a 4-slot frame.
            if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_UNIT_UNIT_SETTING)
            {
                Create_UnitCard_Equip_Setting(UnitInfo, true);
                m_obj_Setting_Unit_Grid.GetComponent<Setting_Unit_Scroll_Grid>().EquipSetting();
                Destroy_Unit_Setting_EquipImage();
                Create_Unit_Setting_Equip_Frame(5);
            }
            else if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY)
            {
                Create_UnitCard_Equip_Setting(UnitInfo, true);
                m_obj_Unit_Inven_Scroll_Grid.GetComponent<Unit_Inven_Scroll_Grid>().EquipSetting();
                Destroy_Unit_Setting_EquipImage();
                Create_Inven_Unit_Setting_Equip_Frame(4);
            }
        }
        else
        {
            // A troop is matched on both static ID and unit ID, so two copies of the same kind of
            // unit are told apart by unit ID.
            for (var i = 0; i < m_Unit_Equip_InfoList.Count; i++)
            {
                if (m_Unit_Equip_InfoList[i].UnitInfo.iStaticUnitId == UnitInfo.iStaticUnitId &&
                    m_Unit_Equip_InfoList[i].UnitInfo.iUnitId == UnitInfo.iUnitId)
                {
                    m_Unit_Equip_InfoList.RemoveAt(i);
                }
            }

            // After removal the survivors are renumbered from 2 in list order, e.g. two remaining
            // entries become indexes 2 and 3.
            for (var i = 0; i < m_Unit_Equip_InfoList.Count; i++)
            {
                m_Unit_Equip_InfoList[i].iUnitEquipSlotIdx = i + 2;
            }

            // A slot's tap takes a troop out on any tab of the story setting.
            if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_UNIT_UNIT_SETTING ||
                GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND_UNIT_SETTING ||
                GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_HERO_UNIT_SETTING)
            {
                Create_UnitCard_Equip_Setting(UnitInfo, false);
                m_obj_Setting_Unit_Grid.GetComponent<Setting_Unit_Scroll_Grid>().EquipSetting();
                Destroy_Unit_Setting_EquipImage();
                Create_Unit_Setting_Equip_Frame(5);
            }
            else if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY)
            {
                Create_UnitCard_Equip_Setting(UnitInfo, false);
                m_obj_Unit_Inven_Scroll_Grid.GetComponent<Unit_Inven_Scroll_Grid>().EquipSetting();
                Destroy_Unit_Setting_EquipImage();
                Create_Inven_Unit_Setting_Equip_Frame(4);
            }
        }
    }



    /// <summary>
    /// Calls Unity's Destroy on each image recorded by the frame builders; Unity carries out the
    /// destruction at the end of the frame, and the entries are left in
    /// m_Unit_Equip_Setting_Image_Array.
    /// </summary>
    public void Destroy_Unit_Setting_EquipImage()
    {
        foreach (GameObject iter in m_Unit_Equip_Setting_Image_Array)
        {
            Destroy(iter);
        }
    }


    /// <summary>
    /// A null result from GetSaveUnitInfo leaves the current lineup untouched; otherwise the saved
    /// list replaces it.
    /// </summary>
    public void LoadHeroBattleUnitInfo(ArmyManager.SAVE_STAGE_TYPE _Type)
    {
        var _saveslot = ArmyManager.instance.GetSaveUnitInfo(_Type);

        if (_saveslot != null)
        {
            // Clear empties the list object held before the swap, so any other reference to that
            // old object also sees it empty; the field then points at the saved list itself, not a
            // copy.
            m_Arena_Hero_Equip_InfoList.Clear();

            m_Arena_Hero_Equip_InfoList = _saveslot;
        }
    }

    /// <summary>
    /// Picks the sub-hero from the saved tower lineup, then takes the whole saved list as the arena
    /// lineup.
    /// </summary>
    public void LoadInfinityTowerUnitInfo(ArmyManager.SAVE_STAGE_TYPE _Type)
    {
        var _saveslot = ArmyManager.instance.GetSaveUnitInfo(_Type);

        if (_saveslot != null)
        {
            for (var i = 0; i < _saveslot.Count; i++)
            {
                // The sub-hero is the entry at slot index 1 with a unit ID above 0; if several
                // match, the last wins, and if none match m_Sub_Hero_Equip_Info keeps its earlier
                // value. Because EquipUnitSlot is a class, the field and the list then share that
                // same object.
                if (_saveslot[i].iUnitEquipSlotIdx == 1 && _saveslot[i].UnitInfo.iUnitId > 0)
                {
                    m_Sub_Hero_Equip_Info = _saveslot[i];
                }
            }

            if (_saveslot != null)
            {
                m_Arena_Hero_Equip_InfoList.Clear();

                m_Arena_Hero_Equip_InfoList = _saveslot;
            }
        }
    }

    /// <summary>
    /// Fills Slot frame positions: position 0 shows m_Hero_Equip_Info and position i from 1 up
    /// shows m_Arena_Hero_Equip_InfoList[i - 1]. Drawn cards are added to
    /// m_Unit_Equip_Setting_Image_Array, so Destroy_Unit_Setting_EquipImage should run first to
    /// clear the previous draw.
    /// </summary>
    public void Create_Tower_Setting_Equip_Frame(int Slot = 5)
    {
        var m_Total_Att = 0;
        var m_Total_Hp = 0;
        var _HeroInfo = new Vector3(0, 0, 0);
        var _Pos = new Vector3(0, 0, 0);
        var _EquipSlot = new EquipUnitSlot();

        // TotalCount keeps i - 1 inside the list: with two entries TotalCount is 3, so i = 1 and 2
        // read entries 0 and 1, and i = 3 and 4 are drawn empty.
        var TotalCount = m_Arena_Hero_Equip_InfoList.Count + 1;

        for (var i = 0; i < Slot; i++)
        {
            // One EquipUnitSlot is reused for every position; an empty position only sets its
            // static ID to 0, which the draw step below tests.
            if (i == 0)
            {
                if (m_Hero_Equip_Info.UnitInfo.iStaticUnitId > 0)
                {
                    _EquipSlot.UnitInfo.iStaticUnitId = m_Hero_Equip_Info.UnitInfo.iStaticUnitId;
                    _EquipSlot.UnitInfo.iUnitId = m_Hero_Equip_Info.UnitInfo.iUnitId;
                    _EquipSlot.UnitInfo.iStaticUnitId = m_Hero_Equip_Info.UnitInfo.iStaticUnitId;
                    _EquipSlot.UnitInfo.iUnitNumber = m_Hero_Equip_Info.UnitInfo.iUnitNumber;
                    _EquipSlot.UnitInfo.iUnitMastery = m_Hero_Equip_Info.UnitInfo.iUnitMastery;
                    _EquipSlot.UnitInfo.iUnitAddAtt = m_Hero_Equip_Info.UnitInfo.iUnitAddAtt;
                    _EquipSlot.UnitInfo.iUnitAddHp = m_Hero_Equip_Info.UnitInfo.iUnitAddHp;
                    _EquipSlot.UnitInfo.iUnitAddSpd = m_Hero_Equip_Info.UnitInfo.iUnitAddSpd;
                    _EquipSlot.UnitInfo.iUnitAddSpell = m_Hero_Equip_Info.UnitInfo.iUnitAddSpell;
                }
                else
                {
                    _EquipSlot.UnitInfo.iStaticUnitId = 0;
                }
            }
            else
            {
                if (i < TotalCount)
                {
                    // An entry with static ID -1 or 0 ends up drawn as an empty case, since the
                    // draw step needs an ID above 0.
                    if (m_Arena_Hero_Equip_InfoList[i - 1].UnitInfo.iStaticUnitId > -1)
                    {
                        _EquipSlot.UnitInfo.iStaticUnitId = m_Arena_Hero_Equip_InfoList[i - 1].UnitInfo.iStaticUnitId;
                        _EquipSlot.UnitInfo.iUnitId = m_Arena_Hero_Equip_InfoList[i - 1].UnitInfo.iUnitId;
                        _EquipSlot.UnitInfo.iStaticUnitId = m_Arena_Hero_Equip_InfoList[i - 1].UnitInfo.iStaticUnitId;
                        _EquipSlot.UnitInfo.iUnitNumber = m_Arena_Hero_Equip_InfoList[i - 1].UnitInfo.iUnitNumber;
                        _EquipSlot.UnitInfo.iUnitMastery = m_Arena_Hero_Equip_InfoList[i - 1].UnitInfo.iUnitMastery;
                        _EquipSlot.UnitInfo.iUnitAddAtt = m_Arena_Hero_Equip_InfoList[i - 1].UnitInfo.iUnitAddAtt;
                        _EquipSlot.UnitInfo.iUnitAddHp = m_Arena_Hero_Equip_InfoList[i - 1].UnitInfo.iUnitAddHp;
                        _EquipSlot.UnitInfo.iUnitAddSpd = m_Arena_Hero_Equip_InfoList[i - 1].UnitInfo.iUnitAddSpd;
                        _EquipSlot.UnitInfo.iUnitAddSpell = m_Arena_Hero_Equip_InfoList[i - 1].UnitInfo.iUnitAddSpell;
                    }
                    else
                    {
                        _EquipSlot.UnitInfo.iStaticUnitId = 0;
                    }
                }
                else
                {
                    _EquipSlot.UnitInfo.iStaticUnitId = 0;
                }
            }
            // GetComponentsInChildren without true skips inactive objects, so "[Out]
            // Soldier_Setting" and the "_slot_" objects must be active to be found. Slot names are
            // 1-based: i = 0 looks for "_slot_1".
            var arr = m_obj_Out_Menu.GetComponentsInChildren<Transform>();

            foreach (var Out in arr)
            {
                if (Out.name == "[Out] Soldier_Setting")
                {
                    var arrEquip = Out.gameObject.GetComponentsInChildren<Transform>();

                    foreach (var Equip in arrEquip)
                    {
                        if (Equip.name == "_slot_" + (i + 1))
                        {
                            // Passing true includes inactive children, so the "case" object is
                            // found even while hidden.
                            var arrEquipCase = Equip.gameObject.GetComponentsInChildren<Transform>(true);

                            foreach (var EquipCase in arrEquipCase)
                            {
                                if (EquipCase.name == "case")
                                {
                                    // A filled case uses the unit's table stats; the third
                                    // argument to Set_Unit_Equip_Case_Setting is false here and
                                    // true for an empty case.
                                    if (_EquipSlot.UnitInfo.iStaticUnitId > 0)
                                    {
                                        var _UnitInfo = TableManager.instance.GetUnitTableOnStaticId(_EquipSlot.UnitInfo.iStaticUnitId);
                                        var _AttackMastery = ((float) _UnitInfo.iAttack / 10f) * _EquipSlot.UnitInfo.iUnitMastery;
                                        var _HpMastery = ((float) _UnitInfo.iHP / 10f) * _EquipSlot.UnitInfo.iUnitMastery;

                                        // Attack and HP shown are table base plus the slot's
                                        // bonus, e.g. iAttack 100 with iUnitAddAtt 20 adds 120 to
                                        // the total.
                                        var _Att = _UnitInfo.iAttack + _EquipSlot.UnitInfo.iUnitAddAtt;
                                        var _Hp = _UnitInfo.iHP + _EquipSlot.UnitInfo.iUnitAddHp;

                                        m_Total_Att += _Att;
                                        m_Total_Hp += _Hp;

                                        var tempUnitCard = ArmyManager.instance.Set_Unit_Equip_Case_Setting(EquipCase.gameObject, _EquipSlot.UnitInfo, false, true, false);
                                        m_Unit_Equip_Setting_Image_Array.Add(tempUnitCard);
                                        // The slot's controller is handed the shared _EquipSlot
                                        // object.
                                        Equip.GetComponent<Soldier_Selete_Out_Controller>().Setting_UnitInfo(_EquipSlot);
                                    }
                                    else
                                    {
                                        var tempUnitCard = ArmyManager.instance.Set_Unit_Equip_Case_Setting(EquipCase.gameObject, _EquipSlot.UnitInfo, true, true, false);
                                        m_Unit_Equip_Setting_Image_Array.Add(tempUnitCard);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        //Item Att, Hp 많큼 더한다.
        var _ItemState = ItemManager.instance.GetTotalItemState();
        // Item bonuses are floats cast to int, which truncates toward zero, e.g. 12.9 adds 12.
        m_Total_Att += (int) _ItemState.fAttack;
        m_Total_Hp += (int) _ItemState.fHP;

        // Labels are looked up by name under the same active "[Out] Soldier_Setting" object; mana
        // is read from Game_Ui_Controller rather than summed from the slots.
        var ObjArr = m_obj_Out_Menu.GetComponentsInChildren<Transform>();

        foreach (var Obj in ObjArr)
        {
            if (Obj.name == "[Out] Soldier_Setting")
            {
                var arrEquip = Obj.gameObject.GetComponentsInChildren<Transform>();

                foreach (var Equip in arrEquip)
                {
                    if (Equip.name == "_Text_(Att)_data")
                    {
                        Equip.gameObject.GetComponent<UILabel>().text = m_Total_Att.ToString();
                    }

                    if (Equip.name == "_Text_(HP)_data")
                    {
                        Equip.gameObject.GetComponent<UILabel>().text = m_Total_Hp.ToString();
                    }

                    if (Equip.name == "_Text_(Mana)_data")
                    {
                        Equip.gameObject.GetComponent<UILabel>().text = Game_Ui_Controller.instance.GetMana().ToString();
                    }

                    if (Equip.name == "_Text_(skill)")
                    {
                        // With no hero (static ID 0 or less) the skill label text is left as it
                        // was and only the font is reset.
                        if (m_Hero_Equip_Info.UnitInfo.iStaticUnitId > 0)
                        {
                            var _UnitInfo = TableManager.instance.GetUnitTableOnStaticId(m_Hero_Equip_Info.UnitInfo.iStaticUnitId);
                            var _SkillData = TableManager.instance.GetOptionEffectTableStaticID(_UnitInfo.iHeroSkill);

                            // The parameter count picks the skill text form: both parameters above
                            // 0 use the two-argument Get_Hero_Leader_Skill, only the first uses
                            // the one-argument form.
                            if (_UnitInfo.iHeroSkillParam1 > 0 && _UnitInfo.iHeroSkillParam2 > 0)
                            {
                                var _SkillText = Get_Hero_Leader_Skill(_SkillData.szOptionString, _SkillData.iOptionNum, _UnitInfo.iHeroSkillParam1, _UnitInfo.iHeroSkillParam2);
                                var _SkillPre = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_HERO_SKILL);
                                Equip.gameObject.GetComponent<UILabel>().text = _SkillPre + " : " + _SkillText + " " + Get_Hero_SkillObjetType(_UnitInfo.iObjectType);
                                LocalizeManager.instance.SetLaocalizeFont(Equip.gameObject);
                            }
                            else if (_UnitInfo.iHeroSkillParam1 > 0)
                            {
                                var _SkillText = Get_Hero_Leader_Skill(_SkillData.szOptionString, _SkillData.iOptionNum, _UnitInfo.iHeroSkillParam1);
                                var _SkillPre = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_HERO_SKILL);
                                Equip.gameObject.GetComponent<UILabel>().text = _SkillPre + " : " + _SkillText + " " + Get_Hero_SkillObjetType(_UnitInfo.iObjectType);
                            }
                            else
                            {
                                // With no parameter above 0, only the localized hero-skill prefix
                                // is shown.
                                var _SkillText = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_HERO_SKILL);
                                Equip.gameObject.GetComponent<UILabel>().text = _SkillText;
                            }
                        }

                        LocalizeManager.instance.SetLaocalizeFont(Equip.gameObject);
                    }

                    if (Equip.name == "_Text_(skill_Alliance)")
                    {
                        // 동맹 스킬
                        if (m_Arena_Hero_Equip_InfoList.Count > 0)
                        {
                            // Only the first list entry, the slot after the hero, decides the
                            // alliance skill; if its static ID is 0 or less the label text stays
                            // unchanged.
                            if (m_Arena_Hero_Equip_InfoList[0].UnitInfo.iStaticUnitId > 0)
                            {
                                // Friend and adventurer allies show their skill with the tower
                                // sub-skill prefix; any other ally type gets the no-skill notice
                                // instead.
                                if (m_Arena_Hero_Equip_InfoList[0].iAlliesUserType == (int) ArmyManager.UNIT_ALLY_TYPE.ADVENTURE ||
                                    m_Arena_Hero_Equip_InfoList[0].iAlliesUserType == (int) ArmyManager.UNIT_ALLY_TYPE.FRIEND)
                                {
                                    var _UnitInfo = TableManager.instance.GetUnitTableOnStaticId(m_Arena_Hero_Equip_InfoList[0].UnitInfo.iStaticUnitId);
                                    var _SkillData = TableManager.instance.GetOptionEffectTableStaticID(_UnitInfo.iHeroSkill);

                                    if (_UnitInfo.iHeroSkillParam1 > 0 && _UnitInfo.iHeroSkillParam2 > 0)
                                    {
                                        var _SkillText = Get_Hero_Leader_Skill(_SkillData.szOptionString, _SkillData.iOptionNum, _UnitInfo.iHeroSkillParam1, _UnitInfo.iHeroSkillParam2);
                                        var _SkillPre = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_TOWER_SUB_SKILL);
                                        Equip.gameObject.GetComponent<UILabel>().text = _SkillPre + " : " + _SkillText + " " + Get_Hero_SkillObjetType(_UnitInfo.iObjectType);
                                        LocalizeManager.instance.SetLaocalizeFont(Equip.gameObject);
                                    }
                                    else if (_UnitInfo.iHeroSkillParam1 > 0)
                                    {
                                        var _SkillText = Get_Hero_Leader_Skill(_SkillData.szOptionString, _SkillData.iOptionNum, _UnitInfo.iHeroSkillParam1);
                                        var _SkillPre = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_TOWER_SUB_SKILL);
                                        Equip.gameObject.GetComponent<UILabel>().text = _SkillPre + " : " + _SkillText + " " + Get_Hero_SkillObjetType(_UnitInfo.iObjectType);
                                        LocalizeManager.instance.SetLaocalizeFont(Equip.gameObject);
                                    }
                                    else
                                    {
                                        var _SkillPre = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_TOWER_SUB_SKILL);
                                        Equip.gameObject.GetComponent<UILabel>().text = _SkillPre;
                                        LocalizeManager.instance.SetLaocalizeFont(Equip.gameObject);
                                    }
                                }
                                else
                                {
                                    var _SkillText = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_NOT_FRIEND_NO_SKILL);
                                    Equip.gameObject.GetComponent<UILabel>().text = _SkillText;
                                }
                            }
                        }
                        else
                        {
                            // An empty lineup list shows just the tower sub-skill prefix.
                            var _SkillText = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_TOWER_SUB_SKILL);
                            Equip.gameObject.GetComponent<UILabel>().text = _SkillText;
                            LocalizeManager.instance.SetLaocalizeFont(Equip.gameObject);
                        }

                        LocalizeManager.instance.SetLaocalizeFont(Equip.gameObject);
                    }
                }
            }
        }
    }
}
