/*
 * Starts a battle when a battle item is clicked. It first checks whether the player's items or
 * units are over their limits. If they are, it tears down the card UI, returns to a screen that
 * depends on the battle type, and shows a popup naming the limit. Otherwise it builds the
 * placed-unit list for the current battle type and runs a chain of checks: units placed, mana or
 * arena coupons, equipped sub hero and hero counts. Each check stops with a popup on failure. Only
 * after all of them pass does it record restart info and send that type's battle-start packet. The
 * stage number, arena number and enemy info it reads come from its three setters, so those must
 * run before the click.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleItemClick : MonoBehaviour
{
    /// <summary>
    /// Stage id used by story, event, hero-battle and tower battles for cost lookups, restart info
    /// and start packets. It stays 0 until SetStoryStageNumber is called.
    /// </summary>
    private int m_iStageNumber = 0;
    /// <summary>
    /// Arena id used by arena and tower battles for cost lookups, war-type rules, save slots and
    /// start packets.
    /// </summary>
    private int m_iArenaNumber = 0;
    /// <summary>
    /// Opponent used by PvP and friend battles. It starts as a default instance so its fields can
    /// be read before SetEnemyUserInfo runs, and a zero enemy user id keeps the final friend branch
    /// from sending anything.
    /// </summary>
    private ArmyManager.EnemyDto m_stEnemyUserInfo = new ArmyManager.EnemyDto();

    /// <summary>
    /// Runs every check in a fixed order and returns at the first failure, so a battle-start packet
    /// is sent only when every check that applies to the current battle type has passed.
    /// </summary>
    void OnClick()
    {
        SysComManager.instance.ViewDelayFrame("BattleItemClick", false);

        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK,
            Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

        // These three calls come before the item and unit limit test below, which decides whether
        // this click can start a battle at all.
        Boost_Item_Manager.instance.BattleBoostCheck();
        ModuleManager.instance.InitItemMaxCheck();
        ModuleManager.instance.ItemUnitMaxCheck(null);

        // Being over either limit blocks the battle. In every branch below the item limit popup
        // wins when both limits are exceeded, because it is tested first.
        if (ModuleManager.instance.CheckItemMax() || ModuleManager.instance.CheckUnitMax())
        {
            AndroidBackBtnManager.instance.SetBtnIdxInit();

            //부를 게임 상태가 스테이지이면..
            if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE
                || BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT
                || BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
            {
                // Story, event and hero battles go back to their stage scroll. The scroll rebuilt
                // depends on which of the three types is active, and the story scroll reopens at
                // the current story map node.
                Total_Scroll_Manager.instance.Destroy_Card();
                Game_Ui_Controller.instance.m_N_Out_Main_Frame.SetActive(false);
                // The game state switches to story map scroll mode before the scroll is created
                // and the scenario back controls are shown.
                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_STORYMAP_SCROLL_MODE);

                if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE)
                    Total_Scroll_Manager.instance.Create_Story_Stage_Scroll(StoryMapManager.instance.GetNodeNumber(), true, true);
                else if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT)
                    Total_Scroll_Manager.instance.Create_Event_Stage_Scroll(true);
                else if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
                    Total_Scroll_Manager.instance.Create_Hero_Stage_Scroll();

                Ui_Link.instance.m_Scenario_Scroll_Back.gameObject.SetActive(true);
                Ui_Link.instance.m_Scenario_Back_Button.gameObject.SetActive(true);
                StoryMapManager.instance.SetGameTip(true);

                // These three battle types use the BATTLE_LIMIT popup styles. The PvP, arena and
                // default branches use ITEM_LIMIT_SLOT and UNIT_LIMIT_SLOT instead.
                if (ModuleManager.instance.CheckItemMax())
                    Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.BATTLE_LIMIT_ITEM_SLOT, 0);
                else if (ModuleManager.instance.CheckUnitMax())
                    Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.BATTLE_LIMIT_UNIT_SLOT, 0);
            }
            else if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP
                     || BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA)
            {
                // PvP and arena go back to the main menu: cards and popup cards are removed, the
                // BGM_INFANTASY track restarts on the main channel, and both main frames are
                // hidden.
                Total_Scroll_Manager.instance.Destroy_Card();
                Ui_Link.instance.Destroy_Popup_Card();

                Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_INFANTASY,
                                                            Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);

                Game_Ui_Controller.instance.m_N_In_Main_Frame.SetActive(false);
                Game_Ui_Controller.instance.m_N_Out_Main_Frame.SetActive(false);

                // The state is NORMAL while the bars are moved and hidden, then becomes
                // NORMAL_POPUP right before the limit popup opens.
                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);

                Game_Ui_Controller.instance.MainBar_Down_Button();
                Game_Ui_Controller.instance.TopBar_Up_Button();
                Game_Ui_Controller.instance.LMainBar_Hide();

                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);

                if (ModuleManager.instance.CheckItemMax())
                    Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.ITEM_LIMIT_SLOT, 0);
                else if (ModuleManager.instance.CheckUnitMax())
                    Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.UNIT_LIMIT_SLOT, 0);
            }
            else
            {
                // Any other battle type also clears the unit-setting equip images but hides only
                // the outer main frame, then follows the same state and popup steps as PvP.
                Total_Scroll_Manager.instance.Destroy_Card();
                Total_Scroll_Manager.instance.Destroy_Unit_Setting_EquipImage();

                Game_Ui_Controller.instance.m_N_Out_Main_Frame.SetActive(false);

                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);

                Game_Ui_Controller.instance.MainBar_Down_Button();
                Game_Ui_Controller.instance.TopBar_Up_Button();
                Game_Ui_Controller.instance.LMainBar_Hide();

                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);

                if (ModuleManager.instance.CheckItemMax())
                    Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.ITEM_LIMIT_SLOT, 0);
                else if (ModuleManager.instance.CheckUnitMax())
                    Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.UNIT_LIMIT_SLOT, 0);
            }
        }
        else
        {
            //전투 시작 플레그 처리
            AndroidBackBtnManager.instance.SetBattleStartFlag(true);
            AndroidBackBtnManager.instance.SetBtnIdxInit();

            SearchQuestPacket.instance.RefreshMode(false);  // 팀 번호 초기화

            //UnLimited Tower시 배치된 유닛 리스트
            Dictionary<int, ArmyManager.AlliesUnitDto> UnitEquipList = new Dictionary<int, ArmyManager.AlliesUnitDto>();

            //Arena에서 진입할 경우
            if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA
                || BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
            {
                // Arena and hero battles take placed units from the arena allies list, the tower
                // from its own list, and every other type from the regular allies list. This
                // dictionary is what each start packet below sends.
                UnitEquipList = ArmyManager.instance.UnitEquip_Arena_Allies_List_Setting();
            }
            else if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER)
            {
                UnitEquipList = ArmyManager.instance.UnitEquip_Tower_List_Setting();
            }
            else
            {
                UnitEquipList = ArmyManager.instance.UnitEquip_Allies_List_Setting();
            }

            // An empty placement stops here, before any cost or hero check, with the no-unit
            // popup.
            if (UnitEquipList.Count == 0)
            {
                //배치 된 유닛이 없습니다.
                Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.BATTLE_UNIT_NO_SETTING, 0);
                return;
            }

            // Current mana and the arena coupon count are read once and shared by all the cost
            // checks below.
            int EnergyCount = Game_Ui_Controller.instance.GetMana();
            int ArenaCouponCount = RankingManager.instance.GetViewArenaCoupon();

            if (BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA == BattleManager.instance.BattleTypeValue)
            {
                ArenaTable arenaTableValue = TableManager.instance.GetArenaTableOnStaticID(m_iArenaNumber);
                // Arena entry fails only when the mana cost exceeds current mana and no coupon is
                // left. For example, a cost of 10 with 5 mana still passes if one coupon remains.
                if ((arenaTableValue.iManaCost > EnergyCount) && ArenaCouponCount < 1)
                {
                    Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.ENERGY_SHORTAGE, 0);
                    return;
                }
            }

            if (BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE == BattleManager.instance.BattleTypeValue)
            {
                StoryStageTable storyStageTableValue = TableManager.instance.GetStoryStageTableOnStaticId(m_iStageNumber);
                // Story stages compare against the stage table cost. Mana equal to the cost passes
                // because the test is strictly greater than.
                if (storyStageTableValue.iManaCost > EnergyCount)
                {
                    Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.ENERGY_SHORTAGE, 0);
                    return;
                }
            }

            if (BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE == BattleManager.instance.BattleTypeValue
                || BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT == BattleManager.instance.BattleTypeValue)
            {
                // Hero and event stages read their cost from StoryManager's stage event data
                // instead of the stage table, keyed by the same stage number.
                StoryManager.StageEventDto storyStageTableValue = StoryManager.instance.GetStageEventOnStaticId(m_iStageNumber);
                if (storyStageTableValue.iManaCost > EnergyCount)
                {
                    Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.ENERGY_SHORTAGE, 0);
                    return;
                }
            }

            //무한대전탑 일 경우
            if (BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER == BattleManager.instance.BattleTypeValue)
            {
                // The tower takes its cost from the arena table keyed by the arena number and,
                // unlike the arena, has no coupon fallback.
                ArenaTable arenaTableValue = TableManager.instance.GetArenaTableOnStaticID(m_iArenaNumber);
                if (arenaTableValue.iManaCost > EnergyCount)
                {
                    Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.ENERGY_SHORTAGE, 0);
                    return;
                }

                //무한은 스테이지 시작전에 알아야하기 때문에
                Game_Ui_Controller.instance.SetMinuteEnergyValue(arenaTableValue.iManaCost);
            }

            // Hero data
            if (BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP == BattleManager.instance.BattleTypeValue
                || BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE == BattleManager.instance.BattleTypeValue
                || BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND == BattleManager.instance.BattleTypeValue
                || BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT == BattleManager.instance.BattleTypeValue)
            {
                // PvP, story, friend and event battles need a sub hero. A static unit id of 0 in
                // its equip info means none is equipped.
                if (Total_Scroll_Manager.instance.GetSubHeroEquipInfo().UnitInfo.iStaticUnitId == 0)
                {
                    //장착된 영웅이 없습니다
                    Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.BATTLE_NO_EQUIP_ALLIANCE, 0);
                    return;
                }
            }

            //무한대전탑일 경우 영웅이 없이는 출진이 안된다.
            if (BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER == BattleManager.instance.BattleTypeValue)
            {
                // The tower needs at least four entries in the second hero equip list, so three or
                // fewer stop here.
                if (Total_Scroll_Manager.instance.GetArenaSecondHeroEquipList().Count < 4)
                {
                    //장착된 영웅이 없습니다
                    Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.BATTLE_NO_EQUIP_HERO, 0);
                    return;
                }
            }

            // Check Arena & Hero Battle
            if (BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA == BattleManager.instance.BattleTypeValue
                || BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE == BattleManager.instance.BattleTypeValue)
            {
                // Alliances 
                if (Total_Scroll_Manager.instance.GetSubHeroEquipInfo().UnitInfo.iStaticUnitId == 0)
                {
                    // Arena and hero battles also need a sub hero, tested the same way as the
                    // group above.
                    Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.BATTLE_NO_EQUIP_ALLIANCE, 0);
                    return;
                }

                if (BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA == BattleManager.instance.BattleTypeValue)
                {
                    ArenaTable arenaTableValue = TableManager.instance.GetArenaTableOnStaticID(m_iArenaNumber);
                    // The arena's war type sets the minimum. Type 1 needs one second-list hero and
                    // type 2 needs three. Type 3 needs three entries in the unit equip list
                    // instead. Any other value adds no hero requirement.
                    if (arenaTableValue.iWarType == 1)
                    {
                        if (Total_Scroll_Manager.instance.GetArenaSecondHeroEquipList().Count < 1)
                        {
                            Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.BATTLE_NO_EQUIP_HERO, 0);
                            return;
                        }
                    }
                    else if (arenaTableValue.iWarType == 2)
                    {
                        if (Total_Scroll_Manager.instance.GetArenaSecondHeroEquipList().Count < 3)
                        {
                            Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.BATTLE_NO_EQUIP_HERO, 0);
                            return;
                        }
                    }
                    else if (arenaTableValue.iWarType == 3)
                    {
                        if (Total_Scroll_Manager.instance.GetUnitEquipList().Count < 3)
                        {
                            Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.BATTLE_NO_EQUIP_HERO, 0);
                            return;
                        }
                    }
                }

                // Hero battles need at least three second-list heroes, with no arena table lookup.
                if (BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE == BattleManager.instance.BattleTypeValue)
                {
                    if (Total_Scroll_Manager.instance.GetArenaSecondHeroEquipList().Count < 3)
                    {
                        Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.BATTLE_NO_EQUIP_HERO, 0);
                        return;
                    }
                }

            }

            // Each start branch records restart info before sending its packet. The ids passed
            // differ by type: the stage number for stage types, the arena number for arena, zeros
            // for PvP and friend, and the arena then stage number for the tower.
            if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE)
            {
                BattleManager.instance.SetReStartBattleInfo(BattleManager.instance.BattleTypeValue, m_iStageNumber, 0);
                BattleManager.instance.CheckStoryOnBattle(m_iStageNumber);
                BattleStartPacket.instance.ForScenarioBattleStartPacketSendMessage(m_iStageNumber, ArmyManager.instance.GetEquipList(), UnitEquipList, BattleManager.PVE_TYPE.FIRST_PLAY);
            }
            else if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT
                     || BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
            {
                BattleManager.instance.SetReStartBattleInfo(BattleManager.instance.BattleTypeValue, m_iStageNumber, 0);
                // Among the event-style types, only hero battles save the second hero list, under
                // the GATEOFSUMMON slot.
                if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
                    ArmyManager.instance.SaveUnitInfo(ArmyManager.SAVE_STAGE_TYPE.GATEOFSUMMON, Total_Scroll_Manager.instance.GetArenaSecondHeroEquipList());

                BattleManager.instance.CheckEventStageOnBattle(m_iStageNumber);
                BattleStartPacket.instance.ForStageEventBattleStartPacketSendMessage(m_iStageNumber, ArmyManager.instance.GetEquipList(), UnitEquipList, BattleManager.PVE_TYPE.FIRST_PLAY);
            }
            else if (BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA == BattleManager.instance.BattleTypeValue)
            {
                BattleManager.instance.SetReStartBattleInfo(BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA, m_iArenaNumber, 0);

                // Arena numbers 1 and 2 each save the hero list under their own slot. Any other
                // arena number saves nothing but still sends the packet.
                if (m_iArenaNumber == 1)
                    ArmyManager.instance.SaveUnitInfo(ArmyManager.SAVE_STAGE_TYPE.BATTLEOFTAREN, Total_Scroll_Manager.instance.GetArenaSecondHeroEquipList());
                else if (m_iArenaNumber == 2)
                    ArmyManager.instance.SaveUnitInfo(ArmyManager.SAVE_STAGE_TYPE.BATTLEOFLORENSIA, Total_Scroll_Manager.instance.GetArenaSecondHeroEquipList());



                BattleStartPacket.instance.ForArenaBattleStartPacketSendMessage(m_iArenaNumber, UnitEquipList, ArmyManager.instance.GetEquipList());
                BattleManager.instance.ArenaIdValue = m_iArenaNumber;
            }
            else if (BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP == BattleManager.instance.BattleTypeValue)
            {
                BattleManager.instance.SetReStartBattleInfo(BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP, 0, 0);
                // An inflow type of 1 sends true as the third packet argument, and any other value
                // sends false, to the same enemy user id.
                if (m_stEnemyUserInfo.iInflowType == 1)
                {
                    BattleStartPacket.instance.ForGroundBattleStartPacketSendMessage(m_stEnemyUserInfo.iEnemyUserId, UnitEquipList, true, ArmyManager.instance.GetEquipList());
                }
                else
                {
                    BattleStartPacket.instance.ForGroundBattleStartPacketSendMessage(m_stEnemyUserInfo.iEnemyUserId, UnitEquipList, false, ArmyManager.instance.GetEquipList());
                }
            }
            else if (BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER == BattleManager.instance.BattleTypeValue)
            {
                // The tower saves the hero list under INFINITYTOWER and stores the tower stage
                // data for this stage number before sending its packet.
                BattleManager.instance.SetReStartBattleInfo(BattleManager.instance.BattleTypeValue, m_iArenaNumber, m_iStageNumber);
                ArmyManager.instance.SaveUnitInfo(ArmyManager.SAVE_STAGE_TYPE.INFINITYTOWER, Total_Scroll_Manager.instance.GetArenaSecondHeroEquipList());
                BattleManager.instance.CheckUnlimetedTowerOnBattle(m_iStageNumber);
                BattleManager.instance.SetTowerStageDto(StageTowerManager.instance.GetStageDtoStaticID(m_iStageNumber));
                BattleStartPacket.instance.ForTowerBattleStartPacketSendMessage(m_iArenaNumber, m_iStageNumber, ArmyManager.instance.GetEquipList(), UnitEquipList, BattleManager.PVE_TYPE.FIRST_PLAY);
            }
            else if (0 != m_stEnemyUserInfo.iEnemyUserId) // 친구신청을 했었던 사람도 임시로 배틀타입을 0으로 표시하고 있기 때문에 친구 신청을 하지 않았을 경우를 예외로 시킴.
            {
                // Reached for any remaining battle type only when an enemy user id is set. With a
                // zero id no packet is sent, and only the adventure list step below still runs.
                BattleManager.instance.SetReStartBattleInfo(BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND, 0, 0);
                BattleStartPacket.instance.ForFriendBattleStartPacketSendMessage(m_stEnemyUserInfo.iEnemyUserId, ArmyManager.instance.GetEquipList(), UnitEquipList);
            }

            //원정대 값 넘길걸 세팅
            //프렌드목룍 수 세팅
            if (BattleManager.instance.BattleTypeValue != BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA)
            {
                // Every type except arena passes the adventurer list and friend count, including
                // the friend branch and the case where no packet was sent.
                BattleManager.instance.SetAdventureList(ArmyManager.instance.GetAdventurerList(), FriendManager.instance.GetFriendList().Count);
            }
        }
    }

    /// <summary>
    /// Sets the arena id read by the arena and tower checks, save slots and packets. Call it before
    /// the click.
    /// </summary>
    public void SetArenaNumber(int Number)
    {
        m_iArenaNumber = Number;
    }

    /// <summary>
    /// Sets the stage id read by the story, event, hero and tower checks and packets.
    /// </summary>
    public void SetStoryStageNumber(int StageNumber)
    {
        m_iStageNumber = StageNumber;
    }

    /// <summary>
    /// Replaces the default opponent with the given one, whose enemy user id and inflow type the
    /// PvP and friend branches read.
    /// </summary>
    public void SetEnemyUserInfo(ArmyManager.EnemyDto stEnemyUserInfo)
    {
        m_stEnemyUserInfo = stEnemyUserInfo;
    }
}
