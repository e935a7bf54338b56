/*
 * Drives the hero and item disassembly screens as a step machine held in one persistent singleton.
 * Buttons and other code call ProcessDisassemble with a step. Most steps are stored as the current
 * step, while DISASSEMBLE_READY, DISASSEMBLE_CLOSE and DISASSEMBLE_SELL_INIT are requests that
 * choose the next step from the stored one and call back in. The hero or item id is saved at its
 * INIT step and read again when the packet is sent or the unit is deleted, and the registered
 * controller draws each stage. A hero run goes HERO_DISASSEMBLE_INIT, HERO_DISASSEMBLE_OK,
 * HERO_REWARD_INIT, HERO_REWARD_CLOSE, items follow the twenties, and the sell steps branch off a
 * reward step.
 */
using UnityEngine;
using JsonFx.Json;

public class Disassemble_Manager : MonoBehaviour
{
    /// <summary>
    /// Steps are only compared for equality, and the hero, item and sell groups sit in the tens,
    /// twenties and thirties. READY, REWARD_ANIMATION_END and CLOSE are requests or signals and are
    /// never stored as the current step.
    /// </summary>
    public enum DISASSEMBLE_STEP
    {
        NONE                          = 0,
        DISASSEMBLE_READY             = 1,
        REWARD_ANIMATION_END          = 2,
        DISASSEMBLE_CLOSE             = 3,
        HERO_DISASSEMBLE_INIT         = 10,
        HERO_DISASSEMBLE_OK           = 11,
        HERO_REWARD_INIT              = 12,
        HERO_REWARD_CLOSE             = 14,
        ITEM_DISASSEMBLE_INIT         = 20,
        ITEM_DISASSEMBLE_OK           = 21,
        ITEM_REWARD_INIT              = 22,
        ITEM_REWARD_CLOSE             = 23,
        DISASSEMBLE_SELL_INIT         = 30,
        DISASSEMBLE_SELL_ITEM_READY   = 31,
        DISASSEMBLE_SELL_HERO_READY   = 32,
        DISASSEMBLE_SELL_ITEM_INIT    = 33,
        DISASSEMBLE_SELL_HERO_INIT    = 34,
        ITEM_DISASSEMBLE_SELL_OK      = 35,
        HERO_DISASSEMBLE_SELL_OK      = 36,
    }

    /// <summary>
    /// Set to true when a disassemble packet is sent. While it is true, DISASSEMBLE_READY and
    /// DISASSEMBLE_SELL_INIT are ignored. Only REWARD_ANIMATION_END and the two DISASSEMBLE_INIT
    /// steps clear it, and InitDisassemble leaves it unchanged.
    /// </summary>
    private bool DisassembleAnimation;

    /// <summary>
    /// Unit id and static id of the hero being disassembled. They are saved at
    /// HERO_DISASSEMBLE_INIT and sent with the packet, the unit id is later deleted from the army,
    /// and InitDisassemble zeroes both.
    /// </summary>
    private long HeroDisassembleID;
    private int HeroStaticID;
    /// <summary>
    /// Id of the item being disassembled. It is set at ITEM_DISASSEMBLE_INIT, refreshed at
    /// ITEM_REWARD_INIT when an item is passed, then sent and deleted from the inventory.
    /// </summary>
    private int ItemId;

    /// <summary>
    /// Set from outside through SetController and dropped by InitDisassemble, so after any reset a
    /// new SetController is needed before controller calls run again. Each use is null-checked and
    /// skipped while unset.
    /// </summary>
    private Disassemble_Controller m_DisassembleController;
    /// <summary>
    /// Read by the request steps to choose what happens next. It is NONE after a reset, and in that
    /// state READY, CLOSE and SELL_INIT do nothing.
    /// </summary>
    private DISASSEMBLE_STEP m_DisassembleStep;

    private static Disassemble_Manager s_Instance = null;

    /// <summary>
    /// Returns the one instance lazily. The first access searches the loaded objects and creates a
    /// new GameObject with this component only if none is found, and the result is cached in
    /// s_Instance.
    /// </summary>
    public static Disassemble_Manager instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(Disassemble_Manager)) as Disassemble_Manager;

                if (s_Instance == null)
                {
                    GameObject obj = new GameObject("Disassemble_Manager");
                    s_Instance = obj.AddComponent(typeof(Disassemble_Manager)) as Disassemble_Manager;
                }
            }

            return s_Instance;
        }
    }

    /// <summary>
    /// Clears the cached instance on quit, so the getter searches again instead of returning it.
    /// </summary>
    private void OnApplicationQuit()
    {
        s_Instance = null;
    }

    void Awake()
    {
        // Keeps the manager across scene loads, so the stored step, ids and flag survive a scene
        // change.
        DontDestroyOnLoad(this);
    }

    private void SetDisassembleAnimation(bool _flag)
    {
        DisassembleAnimation = _flag;
    }

    private bool GetDisassembleAnimation()
    {
        return DisassembleAnimation;
    }

    private void SetDisassembleHeroInfo(long _iHeroId, int _iHeroStaticId)
    {
        HeroDisassembleID = _iHeroId;
        HeroStaticID = _iHeroStaticId; 
    }

    public void SetController(Disassemble_Controller _Controller)
    {
        m_DisassembleController = _Controller;
    }

    private Disassemble_Controller GetController()
    {
        return m_DisassembleController;
    }

    private void SetDisassembleStep(DISASSEMBLE_STEP _Step)
    {
        m_DisassembleStep = _Step; 
    }

    private DISASSEMBLE_STEP GetDisassembleStep()
    {
        return m_DisassembleStep;
    }

    /// <summary>
    /// Resets ids, step and controller to empty values, but not the animation flag. Any step that
    /// still needs HeroDisassembleID must use it before calling this.
    /// </summary>
    private void InitDisassemble()
    {
        HeroDisassembleID = 0;
        HeroStaticID = 0;
        ItemId = 0;

        m_DisassembleStep = DISASSEMBLE_STEP.NONE;

        m_DisassembleController = null;
    }

    /// <summary>
    /// Single entry point for the machine. _Info and _Info2 are cast per step: a UnitDto for
    /// HERO_DISASSEMBLE_INIT, a RewardDto for HERO_REWARD_INIT, an ItemDto plus a RewardDto for
    /// ITEM_REWARD_INIT, and an ItemDto for the other item and sell steps. A wrong type throws
    /// InvalidCastException, and NONE matches no case.
    /// </summary>
    public void ProcessDisassemble(DISASSEMBLE_STEP _Type, object _Info = null, object _Info2 = null)
    {
        switch (_Type)
        {
            // Closes the panel and returns to the inventory the run came from, hero steps to the
            // army and item steps to items. In the reward steps and in NONE this request does
            // nothing.
            case DISASSEMBLE_STEP.DISASSEMBLE_CLOSE:
                {
                    if( GetDisassembleStep() == DISASSEMBLE_STEP.HERO_DISASSEMBLE_INIT || GetDisassembleStep() == DISASSEMBLE_STEP.HERO_DISASSEMBLE_OK )
                    {
                        InitDisassemble();
                        Ui_Link.instance.Destroy_Popup_Card();

                        AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.INIT);
                        GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY); 
                    }
                    else if( GetDisassembleStep() == DISASSEMBLE_STEP.ITEM_DISASSEMBLE_INIT || GetDisassembleStep() == DISASSEMBLE_STEP.ITEM_DISASSEMBLE_OK )
                    {
                        InitDisassemble();
                        Ui_Link.instance.Destroy_Popup_Card();

                        AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.INIT);
                        GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_ITEM_INVENTORY); 
                    }
                    else if( GetDisassembleStep() == DISASSEMBLE_STEP.DISASSEMBLE_SELL_HERO_READY )
                    {
                        InitDisassemble();
                        Ui_Link.instance.Destroy_Popup_Card();

                        AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.INIT);
                        GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY);  

                        // After a sell run, the notice popup opens only when ItemSellPacket's sell
                        // check returns true.
                        if( ItemSellPacket.instance.GetItemSellCheck() )
                        {
                            Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.ITEM_SELL_CHECK);
                        }
                    }
                    else if( GetDisassembleStep() == DISASSEMBLE_STEP.DISASSEMBLE_SELL_ITEM_READY )
                    {
                        InitDisassemble();
                        Ui_Link.instance.Destroy_Popup_Card();

                        AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.INIT);
                        GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_ITEM_INVENTORY);

                        if( ItemSellPacket.instance.GetItemSellCheck() )
                        {
                            Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.ITEM_SELL_CHECK);
                        }                        
                    }
                }
                break;
            // Sent by the OK button. What it does depends on the stored step: confirm a
            // disassemble, close a reward, or close a sell panel. For example, from
            // HERO_DISASSEMBLE_INIT with the flag false it goes to HERO_DISASSEMBLE_OK, which
            // stores OK, so a second tap matches no branch.
            case DISASSEMBLE_STEP.DISASSEMBLE_READY:
                {
                    if( GetDisassembleAnimation() == false && GetDisassembleStep() == DISASSEMBLE_STEP.HERO_DISASSEMBLE_INIT )
                    {
                        ProcessDisassemble(DISASSEMBLE_STEP.HERO_DISASSEMBLE_OK);
                    }
                    else if( GetDisassembleAnimation() == false && GetDisassembleStep() == DISASSEMBLE_STEP.HERO_REWARD_INIT )
                    {
                        ProcessDisassemble(DISASSEMBLE_STEP.HERO_REWARD_CLOSE);
                    }
                    else if( GetDisassembleAnimation() == false && GetDisassembleStep() == DISASSEMBLE_STEP.ITEM_DISASSEMBLE_INIT )
                    {
                        ProcessDisassemble(DISASSEMBLE_STEP.ITEM_DISASSEMBLE_OK);
                    }
                    else if( GetDisassembleAnimation() == false && GetDisassembleStep() == DISASSEMBLE_STEP.ITEM_REWARD_INIT )
                    {
                        ProcessDisassemble(DISASSEMBLE_STEP.ITEM_REWARD_CLOSE);
                    }
                    else if( GetDisassembleAnimation() == false && ( GetDisassembleStep() == DISASSEMBLE_STEP.DISASSEMBLE_SELL_HERO_READY || GetDisassembleStep() == DISASSEMBLE_STEP.DISASSEMBLE_SELL_ITEM_READY ) )
                    {
                        ProcessDisassemble(DISASSEMBLE_STEP.DISASSEMBLE_CLOSE);
                    }
                }
                break;
            // Signals that the reward animation has finished. It only clears the flag so READY and
            // SELL_INIT are accepted again, and it leaves the step unchanged.
            case DISASSEMBLE_STEP.REWARD_ANIMATION_END:
                {
                    SetDisassembleAnimation(false);
                }
                break;

            #region 장수 분해 단계  
            // Opens the hero panel. The controller draws the unit, its ids are stored for the
            // packet, and the back button switches to the disassemble state. A null _Info still
            // sets the step but keeps the earlier ids.
            case DISASSEMBLE_STEP.HERO_DISASSEMBLE_INIT:
                {
                    if( GetController() != null )
                    {
                        GetController().Set_Hero_Disassemble((ArmyManager.UnitDto)_Info);
                    }
                    if( _Info != null )
                    {
                        SetDisassembleHeroInfo( ((ArmyManager.UnitDto)_Info).iUnitId, ((ArmyManager.UnitDto)_Info).iStaticUnitId ); 
                    }
                    SetDisassembleAnimation(false);
                    SetDisassembleStep(_Type);


                    AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.DISASSEMEMBLE);
                }
                break;
            case DISASSEMBLE_STEP.HERO_DISASSEMBLE_OK:
                {
                    // Sends the ids stored at HERO_DISASSEMBLE_INIT, then raises the flag and
                    // hides the button so nothing else is accepted until REWARD_ANIMATION_END.
                    HeroDisassemblePacket.instance.HeroDisassemblePacketSendMessage(HeroDisassembleID, HeroStaticID); 

                    SetDisassembleAnimation(true);

                    if( GetController() != null )
                    {
                        GetController().HideDisassembleButton();
                    }
                    SetDisassembleStep(_Type);                    
                }
                break;
            // Here the RewardDto comes in _Info, whereas ITEM_REWARD_INIT takes it as _Info2. The
            // controller's SetDisassemble runs as a coroutine started on this manager.
            case DISASSEMBLE_STEP.HERO_REWARD_INIT:
                {
                    if( GetController() != null )
                    {
                        StartCoroutine( GetController().SetDisassemble( (TreasureManager.RewardDto)_Info, _Type ) ); 
                    }

                    SetDisassembleStep(_Type);
                }
                break;
            case DISASSEMBLE_STEP.HERO_REWARD_CLOSE:
                {
                    // The unit is deleted before InitDisassemble, because that call zeroes
                    // HeroDisassembleID.
                    ArmyManager.instance.DeleteArmyUnit(HeroDisassembleID); 

                    Ui_Link.instance.Destroy_Popup_Card();
                    // The hero list is rebuilt without the hero, as the item paths rebuild theirs.
                    Total_Scroll_Manager.instance.Destroy_Card();
                    Total_Scroll_Manager.instance.Create_Hero_Scroll_Frame(Game_Ui_Controller.UNIT_TAB.HERO_6_TAB);

                    AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.INIT);
                    GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY);

                    InitDisassemble();
                }
                break;
            #endregion

            #region 아이템 분해 단계 
            // Item counterpart of HERO_DISASSEMBLE_INIT. It stores iItemId for the packet.
            case DISASSEMBLE_STEP.ITEM_DISASSEMBLE_INIT:
                {
                    if( GetController() != null )
                    {
                        GetController().Set_Item_Disassemble((ItemManager.ItemDto)_Info);
                    }
                    if( _Info != null )
                    {
                        ItemId = ((ItemManager.ItemDto)_Info).iItemId; 
                    }
                    SetDisassembleAnimation(false);
                    SetDisassembleStep(_Type);

                    AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.DISASSEMEMBLE);
                }
                break;
            case DISASSEMBLE_STEP.ITEM_DISASSEMBLE_OK:
                {
                    // Sends the stored ItemId, then blocks further requests until
                    // REWARD_ANIMATION_END, as on the hero path.
                    ItemDisassemblePakcet.instance.ItemDisassemblePacketSendMessage(ItemId); 

                    SetDisassembleAnimation(true);

                    if( GetController() != null )
                    {
                        GetController().HideDisassembleButton();
                    }
                    SetDisassembleStep(_Type);
                }
                break;
            // The inventory is changed here rather than at close: the disassembled item is removed
            // and the reward's item is added. When _Info is null, the id saved at
            // ITEM_DISASSEMBLE_INIT is the one deleted.
            case DISASSEMBLE_STEP.ITEM_REWARD_INIT:
                {
                    if( GetController() != null && _Info2 != null )
                    {
                        StartCoroutine( GetController().SetDisassemble( (TreasureManager.RewardDto)_Info2, _Type ) ); 
                    }
                    if( _Info != null )
                    {
                        ItemId = ((ItemManager.ItemDto)_Info).iItemId; 
                    }
                    ItemManager.instance.DeleteItemInven(ItemId);
                    ItemManager.instance.AddItemInven( ((TreasureManager.RewardDto)_Info2).item ); 

                    SetDisassembleStep(_Type);
                }
                break;
            case DISASSEMBLE_STEP.ITEM_REWARD_CLOSE:
                {
                    // The reset can run first here because the item was already deleted at
                    // ITEM_REWARD_INIT. The list is then rebuilt for the item tab currently
                    // pressed.
                    InitDisassemble();

                    Ui_Link.instance.Destroy_Popup_Card();
                    Total_Scroll_Manager.instance.Destroy_Card();

                    Total_Scroll_Manager.instance.Create_Inven_Item_Scroll_Frame(Game_Ui_Controller.instance.Get_Item_Tab_Push_Number());

                    AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.INIT);
                    GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_ITEM_INVENTORY);
                }
                break;            
            #endregion
            #region 분해 후 판매 단계 
            // Sent by both sell buttons with the item to sell. From a reward step it leaves the
            // panel and opens a sell popup, and from a sell-ready step it sends the sale. It is
            // ignored while the flag is set or in any other step.
            case DISASSEMBLE_STEP.DISASSEMBLE_SELL_INIT:
                {
                    if( GetDisassembleAnimation() == false && GetDisassembleStep() == DISASSEMBLE_STEP.HERO_REWARD_INIT )
                    {
                        ProcessDisassemble(DISASSEMBLE_STEP.DISASSEMBLE_SELL_HERO_INIT, _Info);
                    }
                    else if( GetDisassembleAnimation() == false && GetDisassembleStep() == DISASSEMBLE_STEP.ITEM_REWARD_INIT )
                    {
                        // Redraws the item grid with the packet's disassembled item before the
                        // panel is torn down.
                        Ui_Link.instance.m_Item_Scroll_Grid.GetComponent<Item_Scroll_Grid>().ReView( ItemDisassemblePakcet.instance.GetDisassembleItem() ); 
                        ProcessDisassemble(DISASSEMBLE_STEP.DISASSEMBLE_SELL_ITEM_INIT, _Info);
                    }
                    else if( GetDisassembleAnimation() == false && GetDisassembleStep() == DISASSEMBLE_STEP.DISASSEMBLE_SELL_ITEM_READY )
                    {
                        ProcessDisassemble(DISASSEMBLE_STEP.ITEM_DISASSEMBLE_SELL_OK, _Info);
                    }
                    else if( GetDisassembleAnimation() == false && GetDisassembleStep() == DISASSEMBLE_STEP.DISASSEMBLE_SELL_HERO_READY )
                    {
                        ProcessDisassemble(DISASSEMBLE_STEP.HERO_DISASSEMBLE_SELL_OK, _Info);
                    }
                }                
                break;
            // Returns to the item inventory as ITEM_REWARD_CLOSE does, then opens a
            // DISASSEMBLE-style popup that carries the item and DISASSEMBLE_SELL_ITEM_READY. Until
            // that step arrives the stored step is NONE and the controller is null.
            case DISASSEMBLE_STEP.DISASSEMBLE_SELL_ITEM_INIT:
                {
                    InitDisassemble();

                    Ui_Link.instance.Destroy_Popup_Card();
                    Total_Scroll_Manager.instance.Destroy_Card();

                    Total_Scroll_Manager.instance.Create_Inven_Item_Scroll_Frame(Game_Ui_Controller.instance.Get_Item_Tab_Push_Number());

                    AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.INIT);
                    GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_ITEM_INVENTORY);

                    Popup_UI_Controller.instance.Set_Disassemble_Popup(Popup_UI_Controller.Popup_Mode_Style.DISASSEMBLE, _Info, DISASSEMBLE_STEP.DISASSEMBLE_SELL_ITEM_READY);
                }
                break;
            // Hero side of the sell branch. The unit is deleted before the reset zeroes its id,
            // the hero list and tab button are rebuilt on HERO_6_TAB, and a popup carrying
            // DISASSEMBLE_SELL_HERO_READY is opened.
            case DISASSEMBLE_STEP.DISASSEMBLE_SELL_HERO_INIT:
                {
                    ArmyManager.instance.DeleteArmyUnit(HeroDisassembleID);
                    InitDisassemble();

                    Ui_Link.instance.Destroy_Popup_Card();
                    Total_Scroll_Manager.instance.Destroy_Card();
                    Total_Scroll_Manager.instance.Create_Hero_Scroll_Frame(Game_Ui_Controller.UNIT_TAB.HERO_6_TAB);

                    Game_Ui_Controller.instance.Set_Unit_Button_Setting(Game_Ui_Controller.UNIT_TAB.HERO_6_TAB);

                    AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.INIT);
                    GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY);

                    Popup_UI_Controller.instance.Set_Disassemble_Popup(Popup_UI_Controller.Popup_Mode_Style.DISASSEMBLE, _Info, DISASSEMBLE_STEP.DISASSEMBLE_SELL_HERO_READY);
                }
                break;
            // Shows the item to sell on the controller and stores this step. The next SELL_INIT
            // then sends the sale, and the next READY or CLOSE returns to the item inventory.
            case DISASSEMBLE_STEP.DISASSEMBLE_SELL_ITEM_READY:
                {
                    AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.DISASSEMEMBLE);

                    if( GetController() != null && _Info != null )
                    {
                        GetController().SetDisassembleSellItem( (ItemManager.ItemDto)_Info ); 
                    }                    

                    SetDisassembleStep(_Type);
                }
                break;
            // Same as the item case, but CLOSE later returns to the army inventory. The payload is
            // still an ItemDto.
            case DISASSEMBLE_STEP.DISASSEMBLE_SELL_HERO_READY:
                {
                    AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.DISASSEMEMBLE);

                    if( GetController() != null && _Info != null )
                    {
                        GetController().SetDisassembleSellHero( (ItemManager.ItemDto)_Info ); 
                    }

                    SetDisassembleStep(_Type);
                }
                break;
            // Sends the ItemDto that came with SELL_INIT and leaves the step as it is, so closing
            // afterwards still goes through the sell-ready branch of CLOSE.
            case DISASSEMBLE_STEP.ITEM_DISASSEMBLE_SELL_OK:
                {
                    ItemSellPacket.instance.ItemSellPacketSendMessage( (ItemManager.ItemDto)_Info ); 
                }
                break;
            case DISASSEMBLE_STEP.HERO_DISASSEMBLE_SELL_OK:
                {
                    ItemSellPacket.instance.ItemSellPacketSendMessage( (ItemManager.ItemDto)_Info ); 
                }                
                break;
            #endregion
        }
    }
}
