/*
 * Routes the Android back key to the close or back handler of whichever screen or popup is
 * showing. One persistent instance, reached through the instance property, creates its handler
 * components in Awake. It keeps state that other screens set before a press: the back index, the
 * parent object of the current popup, and flags for scenario, village, purchase, title exit and
 * battle. AndroidBackBtnProcess takes the game-loop step and drops the press if a blocking flag is
 * set or if it comes within half a second of the last accepted press. Otherwise it checks popup
 * styles, the back index and the GameStateManager state in a fixed order and calls OnClick on the
 * first handler that matches. The index and parent object must be set when a popup opens for its
 * branch to run, and AndroidBackBtnInit clears most of this state.
 */
using UnityEngine;
using System;

public class AndroidBackBtnManager : MonoBehaviour
{
    /// <summary>
    /// Members from GACHAPOPUP on count up from 2, so STAGEINFO is 3 and GACHASTART is 4, and no
    /// member has the value 1. INIT (-1) means no popup-specific back target is set, which sends a
    /// press in AndroidBackBtnProcess on to the popup-style and game-state checks.
    /// </summary>
    public enum ANDROIDBACKINDEX     // 모바일 백버튼 처리를 위한 부분
    {
        INIT = -1,
        NOTICEOPEN = 0,                //로비환경에서의 백버튼 부분
        GACHAPOPUP = 2,
        STAGEINFO,
        GACHASTART,
        SKILLPOPUP,
        SKILLHELP,
        ARMYHELP,
        SHORTAGE_FB,
        SHORTAGE_GEM,
        SHORTAGE_COIN,
        STRORYREWARD,
        BATTLEWIN,          //전투종료 부분
        BATTLELOSE,
        ALLIANCE,
        BATTLEGEM,
        BATTLEINAPP,
        LOGINSELECT,
        CREDIT,
        DISASSEMEMBLE,
        ITEMHELP,                // 장비설명 팝업인지..
        UNITHELP,               //유닛설명 팝업인지..
        COLLECTIONHERO,
    }

    /// <summary>
    /// Several branches of AndroidBackBtnProcess hand this object to a handler as the frame to
    /// close. These are the alert popups, the moving popup, level up and options, and the CREDIT
    /// and DISASSEMEMBLE cases look components up on it.
    /// </summary>
    private GameObject PopMovingObj;                                //이동팝업일때 사용하는 부모 오브젝트

    /// <summary>
    /// This is only stored and read back through SetBackID and GetBackID, and AndroidBackBtnInit
    /// sets it back to 0.
    /// </summary>
    private int BackID;                                         //돌아갈 아이디

    private bool SenarioBackFlag;                               //시나리오 처리중에 안드로이드 백을 잠시 막는 플래그

    /// <summary>
    /// While this is true, AndroidBackBtnProcess ignores presses in the INGAME step and handles
    /// them in the INGAME_BATTLE step. While it is false, the INGAME_BATTLE step does nothing.
    /// </summary>
    private bool battleStartFlag;

    /// <summary>
    /// While this is true, a press on the title step closes the exit alert instead of opening the
    /// exit popup again.
    /// </summary>
    private bool TitleExitFlag;

    /// <summary>
    /// While this is true, AndroidBackBtnProcess returns at once for every press. OutOfVillage sets
    /// it and InitVillage clears it.
    /// </summary>
    private bool InVillageFlag;

    /// <summary>
    /// While this is true, back presses are ignored so that a purchase flow is not interrupted.
    /// </summary>
    private bool InAppPurchase;            //인앱 결제 중인지 체크

    private static AndroidBackBtnManager s_Instance = null;

    private ANDROIDBACKINDEX btnIdx = ANDROIDBACKINDEX.INIT;        // 안드로이드 백버튼의 인덱스 값

    /// <summary>
    /// A BATTLEWIN press only runs the win handler while this is true. It starts as true and
    /// AndroidBackBtnInit sets it back to true.
    /// </summary>
    private bool battleWinFlag = true;

    /// <summary>
    /// This field and KeyPressDeltaTime hold the state of the repeat filter in KeyPressCheck.
    /// KeyPressDeltaTime stores DateTime ticks of the last accepted press.
    /// </summary>
    private bool KeyPressEvent;

    private long KeyPressDeltaTime;


    /// <summary>
    /// Each handler field below refers to a component that Awake adds to this GameObject. The
    /// manager drives them by calling their OnClick, sometimes after setting a frame field on them.
    /// </summary>
    private Notice_OK_Button NoticeOk;

    private Friend_Back_Button FriendBackBtn;

    private GaCha_Back_Button GachaBackBtn;

    private MenuTouch InGameMenuBackBtn;

    private Menu_Bar_Back_Button MenuBarBackBtn;

    private PopupOK PopUPOKBackBtn;

    private PopupCancel PopUPCancelBackbtn;

    private PopupCencel_Move PopUPCancelMoveBackbtn;

    private Story_Map_Back_Button StoryBackBtn;

    private StoryInfoBack StoryInfoBackBtn;

    private Edit_Finish_Button_Click EditFinishBtn;

    private Tutorial_Play TutorialBackBtn;

    private UpGrade_Back_Button UpgradeBackBtn;

    private GaCha_Popup_Back_Button GachaPopupBackBtn;

    private Level_Up_Back_Button LevelUpBackBtn;

    private Skill_Popup_Back_Button SkillPopupBackBtn;

    private Help_Out_Button SkillHelpBackBtn;

    private Event_ComplexBox_Back_Button EventBackBtn;

    private Popup_AlertOK AlertOKBackBtn;

    private Popup_AlertCancel AlertCancelBackBtn;

    private StoryRewardOutButton RewardBackBtn;

    private Battle_Out_Go_Home BattleLoseBtn;

    private Battle_Alliance_Cancel_Button BattleAllianceBtn;

    private Battle_Popup_OK_Button BattleWindBtn;

    private Battle_Cash_Cancel_Button BattleCashBack;

    private Option_Out_Button OptionOutBtn;

    private Reset_Out_Button ResetOutBtn;

    private RankingBack_Click RankingOubBtn;

    private Collection_Popup_Close_Button CollectionCloseBtn;

    private Collection_Back_Button CollectionBackBtn;

    /// <summary>
    /// Lazily finds an existing manager in the scene, or creates a new GameObject with the
    /// component if none exists. Callers therefore always get a non-null instance, and Awake runs
    /// for a newly created one.
    /// </summary>
    public static AndroidBackBtnManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(AndroidBackBtnManager)) as AndroidBackBtnManager;
				if (s_Instance == null)
				{
					GameObject obj = new GameObject("AndroidBackBtnManager");
					s_Instance = obj.AddComponent(typeof(AndroidBackBtnManager)) as AndroidBackBtnManager;
				}
			}
			return s_Instance;
		}
	}

    private void Awake()
    {
        // Keeps the manager and its added handler components alive across scene loads, so the
        // stored back state survives a scene change.
        DontDestroyOnLoad(this);

        NoticeOk = gameObject.AddComponent<Notice_OK_Button>();

        FriendBackBtn = gameObject.AddComponent<Friend_Back_Button>();

        GachaBackBtn = gameObject.AddComponent<GaCha_Back_Button>();

        InGameMenuBackBtn = gameObject.AddComponent<MenuTouch>();

        MenuBarBackBtn = gameObject.AddComponent<Menu_Bar_Back_Button>();

        PopUPOKBackBtn = gameObject.AddComponent<PopupOK>();

        StoryBackBtn = gameObject.AddComponent<Story_Map_Back_Button>();

        StoryInfoBackBtn = gameObject.AddComponent<StoryInfoBack>();

        EditFinishBtn = gameObject.AddComponent<Edit_Finish_Button_Click>();

        TutorialBackBtn = gameObject.AddComponent<Tutorial_Play>();

        UpgradeBackBtn = gameObject.AddComponent<UpGrade_Back_Button>();

        PopUPCancelBackbtn = gameObject.AddComponent<PopupCancel>();

        PopUPCancelMoveBackbtn = gameObject.AddComponent<PopupCencel_Move>();

        GachaPopupBackBtn = gameObject.AddComponent<GaCha_Popup_Back_Button>();

        TutorialBackBtn = gameObject.AddComponent<Tutorial_Play>();

        LevelUpBackBtn = gameObject.AddComponent<Level_Up_Back_Button>();

        SkillPopupBackBtn = gameObject.AddComponent<Skill_Popup_Back_Button>();

        SkillHelpBackBtn = gameObject.AddComponent<Help_Out_Button>();

        EventBackBtn = gameObject.AddComponent<Event_ComplexBox_Back_Button>();

        AlertOKBackBtn = gameObject.AddComponent<Popup_AlertOK>();

        AlertCancelBackBtn = gameObject.AddComponent<Popup_AlertCancel>();

        RewardBackBtn = gameObject.AddComponent<StoryRewardOutButton>();

        BattleLoseBtn = gameObject.AddComponent<Battle_Out_Go_Home>();              //전투승패시의 안드로이드 백버튼 제어

        BattleWindBtn = gameObject.AddComponent<Battle_Popup_OK_Button>();

        BattleAllianceBtn = gameObject.AddComponent<Battle_Alliance_Cancel_Button>();

        BattleCashBack = gameObject.AddComponent<Battle_Cash_Cancel_Button>();

        OptionOutBtn = gameObject.AddComponent<Option_Out_Button>();

        ResetOutBtn = gameObject.AddComponent<Reset_Out_Button>();

        RankingOubBtn = gameObject.AddComponent<RankingBack_Click>();

        CollectionCloseBtn = gameObject.AddComponent<Collection_Popup_Close_Button>();

        CollectionBackBtn = gameObject.AddComponent<Collection_Back_Button>();

        // This field is declared below Awake and has the same name as its type, so the
        // ItemEnchantManager branch reaches it through this.ItemEnchantBackBtn.
        ItemEnchantBackBtn = gameObject.AddComponent<ItemEnchantBackBtn>();

    }

    private ItemEnchantBackBtn ItemEnchantBackBtn;

    public void AndroidGameExit()
    {
        // Resets the network manager through setInit before the application is asked to quit.
        NetProcManager.instance.setInit();   // 통신 초기화

        Application.Quit();
    }


    /// <summary>
    /// Screens call this when they open a popup so that the next back press reaches that popup's
    /// handler. Several branches of AndroidBackBtnProcess reset the index to INIT after they handle
    /// it.
    /// </summary>
    public void SetAndroidBackState(ANDROIDBACKINDEX idx)                     // 안드로이드 백 버튼으로 돌아갈 부분을 설정 - 앱에서 따로 설정 해줘야됨
    {
        btnIdx = idx;
    }

    public ANDROIDBACKINDEX GetAndroidBackState()           //  안드로이드 백버튼으로 돌아갈 상태인지요청
    {
        return btnIdx;
    }

    /// <summary>
    /// Store the popup's frame here before a press that needs it. A handler that reads it gets
    /// whatever object was set last, or null after AndroidBackBtnInit.
    /// </summary>
    public void SetParentObj(GameObject obj)                // 돌아갈 부모 오브젝트를 설정한다. - 갈곳이 없으면 다시 종료인거
    {
        PopMovingObj = obj;
    }

    public GameObject GetParentObj()            // 돌아갈 오브젝트를 얻는다.
    {
        return PopMovingObj;
    }

    public void SetBackID(int id)              //돌아갈 행동대장 아이디
    {
        BackID = id;
    }

    public int GetBackID()                      //돌아갈 행동대장 아이디
    {
        return BackID;
    }

  

     /// <summary>
     /// While this flag is true, every back press is dropped before the repeat filter runs.
     /// </summary>
     public void SetSenarioFlag(bool flag)
    {
        SenarioBackFlag = flag;
    }

    public bool GetSenarioFlag()
    {
        return SenarioBackFlag;
    }

    public void SetBattleFlag(bool flag)
    {
        battleWinFlag = flag;
    }

    public void SetBattleStartFlag(bool flag)
    {
        battleStartFlag = flag;
    }

    public bool GetBattleStartFlag()
    {
        return battleStartFlag;
    }

    public void SetBtnIdxInit()             // 돌아간 백버튼 인덱스를 초기화해야됨 
    {
        btnIdx = ANDROIDBACKINDEX.INIT;
    }

    public void SetTitleExit(bool flag)                 // 타이틀 환경에서 exit팝업 조건을 눌렀는지 알아내는 플래그
    {
        TitleExitFlag = flag;
    }

    public bool GetTitleExit()
    {
        return TitleExitFlag;
    }


   /// <summary>
   /// Despite its name, this sets InVillageFlag to true, and that makes AndroidBackBtnProcess
   /// ignore all presses until InitVillage is called.
   /// </summary>
   public void OutOfVillage()                       // 마을 안인지 검사하는 변수
    {
        InVillageFlag = true;
    }

    public bool GetInVillage()
    {
        return InVillageFlag;
    }

    public void InitVillage()
    {
        InVillageFlag = false;
    }


    /// <summary>
    /// Blocks all back handling until InitInappPurchase or AndroidBackBtnInit clears the flag.
    /// </summary>
    public void SetInAppPurchase()
    {
        InAppPurchase = true;
    }

    public void InitInappPurchase()
    {
        InAppPurchase = false;
    }
    // 변수갱신
    // ex ) 이동할 부모오브젝트 , 시나리오 모드 여부, 백버튼 인덱스 

    public void AndroidBackBtnInit()
    {
        // Clears the popup parent, the ID, the scenario, battle and title flags, the back index
        // and the purchase flag, and sets Popup_UI_Controller's popup back style to NONE.
        // InVillageFlag and the repeat-filter state are left unchanged, and InitVillage clears the
        // village flag.
        PopMovingObj = null;
           
        BackID = 0;

        SenarioBackFlag = false;

        battleWinFlag = true;

        battleStartFlag = false;

        TitleExitFlag = false;

        btnIdx = ANDROIDBACKINDEX.INIT;

        Popup_UI_Controller.instance.SetPopupBackStyle(Popup_UI_Controller.POPUPBACKSTYLE.NONE);                        // 팝업그림처리의 모드도 초기화 시키는것임..

        InAppPurchase = false;
    }


    //키 입력 중복 체크
   
    bool KeyPressCheck()
    {
      // Accepts a press when no press is being tracked, or when more than 5,000,000 ticks (0.5 s,
      // since a tick is 100 ns) have passed since the last tracked press. For example, a press at
      // 0 s is accepted, one at 0.3 s is rejected, and one at 0.6 s is accepted. The accepted
      // press at 0.6 s clears the tracking, so the next call is handled as a first press again.
      if(KeyPressEvent==false)
        {
            KeyPressEvent = true;
            KeyPressDeltaTime = System.DateTime.Now.Ticks;
            return true;
        }
        else
        {
            if(System.DateTime.Now.Ticks - KeyPressDeltaTime > 5000000)
            {
                KeyPressEvent = false;
                KeyPressDeltaTime = 0;
                return true;            
            }
            else
            {
                return false;
            }
        }
    }


    // 안드로이드 백버튼으로 돌아갈 지점으로 이동
     public void AndroidBackBtnProcess(GameLoopManager.INIT_STEP GameState)                               //  게임루프 단계에 따라 백버튼 처리
    {
        // The guards run before KeyPressCheck, so a press that is dropped during a scenario, in
        // the village or during a purchase does not start the half-second repeat window.
        if (SenarioBackFlag == true)    // 시나리오 진행중에는 처리를 무시
        {
            return;
        }
        if (GetInVillage() == true)     // 마을 제어중이라면 처리를 무시 
        {
            return;
        }
        if (InAppPurchase == true)
        {
            return;
        }
       if (KeyPressCheck() == false)
        {
            return;
        }
      

        if (GameState == GameLoopManager.INIT_STEP.GAME_START_WAIT)       // 타이틀 화면일 때 백버튼 - 타이틀 - 노티스, 터치시작
        {
           
            // On the title screen an open notice takes priority. The index is reset before its OK
            // handler runs, so the next press goes on to the exit checks.
            if (btnIdx == ANDROIDBACKINDEX.NOTICEOPEN)          //팝업이 띄워져 있으면
            {
                btnIdx = ANDROIDBACKINDEX.INIT;
                NoticeOk.OnClick();
                return;                                        //팝업이 떠있는 상태에선 동작변수가 바꼇으면 바로 빠져나감..
            }

            if (GetTitleExit() == true)
            {
                // The alert handler needs the frame to close, and it is taken from the parent
                // object set earlier.
                AlertCancelBackBtn.m_AlertFrame = PopMovingObj;
                AlertCancelBackBtn.OnClick();
                return;
            }
            else
            {
                MainTitle_Controller.instance.GameExitPopup();                                    //게임 종료        
            }

        }

        // 영웅 도감 체크
        if (GameState == GameLoopManager.INIT_STEP.HERO_COLLECTION)
        {
            // An open hero popup is closed first. Otherwise the press leaves the collection
            // screen. The index is not reset in this branch.
            if (btnIdx == ANDROIDBACKINDEX.COLLECTIONHERO)
            {
                 CollectionCloseBtn.OnClick();
                 return;
            }
            else
            {
                CollectionBackBtn.OnClick();
                return;
            }

        }

        if (GameState == GameLoopManager.INIT_STEP.INGAME)     // 인게임 모드일 때 Back Button이 눌렸을 때 처리
        {
            // Once battle entry has been pressed, lobby back handling stops until the flag is
            // cleared.
            if (GetBattleStartFlag() == true)        //전투참여를 눌렀으면 아무동작 안함..할일없음..
            {
                return;
            }
            if(ItemEnchantManager.instance.GetTutorialRunning())
            {
                return;
            }

            // The checks below run in priority order: system alerts from SysComManager, then
            // Popup_UI_Controller popup styles, then its mode styles, then the back index, and
            // last the game state. Only the first match in this else-if chain runs.
            if (SysComManager.instance.GetPopupBackStyle() == SysComManager.POPUPBACKSTYLE.TWOBUTTON)
            {
                AlertCancelBackBtn.m_AlertFrame = PopMovingObj;
                AlertCancelBackBtn.OnClick();
            }
            else if (SysComManager.instance.GetPopupBackStyle() == SysComManager.POPUPBACKSTYLE.ONEBUTTON)
            {
                AlertOKBackBtn.m_AlertFrame = PopMovingObj;
                AlertOKBackBtn.OnClick();
            }

            else if (Popup_UI_Controller.instance.GetPopupBackType() == Popup_UI_Controller.POPUPBACKSTYLE.TWOBUTTON)
            {
                // A generic two-button popup is closed with its cancel action, and a one-button
                // popup is closed with OK.
                PopUPCancelBackbtn.OnClick();
            }

            else if (Popup_UI_Controller.instance.GetPopupBackType() == Popup_UI_Controller.POPUPBACKSTYLE.ONEBUTTON)
            {
                PopUPOKBackBtn.OnClick();
            }

            else if (Popup_UI_Controller.instance.GetPopupBackType() == Popup_UI_Controller.POPUPBACKSTYLE.MOVINGBUTTON)
            {

                // The moving popup needs the parent object it was opened under before it can
                // cancel.
                PopUPCancelMoveBackbtn.GameParentObj = PopMovingObj;
                  PopUPCancelMoveBackbtn.OnClick();
            }
            else if (Popup_UI_Controller.instance.GetModeStyle() == Popup_UI_Controller.Popup_Mode_Style.HUB_LOGIN_POPUP)
            {
                // The style is reset to NONE after cancelling, so the next press no longer matches
                // a popup branch.
                PopUPCancelBackbtn.OnClick();
                Popup_UI_Controller.instance.SetPopupBackStyle(Popup_UI_Controller.POPUPBACKSTYLE.NONE);
            }
           
            else if (Popup_UI_Controller.instance.GetModeStyle() == Popup_UI_Controller.Popup_Mode_Style.EVENT_COMPLEXBOX)
            {
                EventBackBtn.OnClick();
            }
            else
            {
                // These index cases cover popups that sit above the current game state. Each one
                // except DISASSEMEMBLE resets the index to INIT before the handler runs.
                if (btnIdx == ANDROIDBACKINDEX.STAGEINFO)
                {
                    btnIdx = ANDROIDBACKINDEX.INIT;
                    StoryInfoBackBtn.OnClick();
                    return;
                }
                if (btnIdx == ANDROIDBACKINDEX.STRORYREWARD)
                {
                    btnIdx = ANDROIDBACKINDEX.INIT;
                    RewardBackBtn.OnClick();

                    return;
                }
                if (btnIdx == ANDROIDBACKINDEX.CREDIT)
                {
                    btnIdx = ANDROIDBACKINDEX.INIT;
                    // The CREDIT and DISASSEMEMBLE handlers are not fields of this class. They are
                    // looked up as components on the stored parent object, so SetParentObj has to
                    // be called with that screen's object first.
                    GetParentObj().GetComponent<Credit_Out_Button>().OnClick();
                    return;
                }

                if (btnIdx == ANDROIDBACKINDEX.DISASSEMEMBLE)
                {
                    GetParentObj().GetComponent<Disassemble_Controller>().m_ObjDisassembleZback.GetComponent<Disassemble_Cancel_Button>().OnClick();
                    return;
                }


                // 게임 스테이트를 체크해서 해당 화면의 백버튼을 처리함
                // 해당하는 화면이 없고 메인 모드이면 종료팝업띄우기
                if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL)      //메인 모드
                {
                    // The state is switched to NORMAL_POPUP before the exit popup opens, so a
                    // second press no longer matches this NORMAL branch and does not open the
                    // popup again.
                    GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);
                    Popup_UI_Controller.instance.GameExitPopup();
                    return;
                }
                else if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_POST)   //우편 모드
                {
                    FriendBackBtn.OnClick();
                    return;
                }
                else if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND)    //친구 모드
                {
                    FriendBackBtn.OnClick();
                    return;
                }
                else if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_GAMBLE)    //가챠모드
                {

                    // While a gacha draw is running (GACHASTART), nothing in this branch is
                    // called. The press then falls to the later checks, none of which test
                    // VIEW_GAMBLE.
                    if(btnIdx != ANDROIDBACKINDEX.GACHASTART)
                    {
                        if(btnIdx == ANDROIDBACKINDEX.GACHAPOPUP)
                        {
                            btnIdx = ANDROIDBACKINDEX.INIT;
                            GachaPopupBackBtn.OnClick();
                            return;
                        }

                        GachaBackBtn.OnClick();
                        return;
                    }
                    
                }

                else if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_RANKING)    //랭킹 모드
                {
                    //팝업띄우지말고 바로 랭킹메인으로 돌아감
                    RankingOubBtn.OnClick();
                }

                // The ranking branch above and this item-enchant check do not return, and each
                // later check reads the game state again. If a handler changes the state, a later
                // branch can also run on the same press.
                if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_ITEMENCHANT)    // 장비제작 모드
                {
                    // The enchant back handler runs only when no equipment tutorial type is
                    // active.
                    if(ItemEnchantManager.instance.GetTutorialType() == TutorialQuickInfo.TUTORIAL_TYPE.NONE)
                    {
                        //장비 튜토리얼 안돌고 있으면 발동
                        this.ItemEnchantBackBtn.OnClick();
                    }

                }
                
                if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.SUB_MENU)     //	인게임 서브메뉴 처리 모드
                {
                    InGameMenuBackBtn.OnClick();
                    return;
                }

                else if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BUILD_PRODUCE_SELECT      // 생산건설 모드 처리  - 건설 , 병사생산, 마법사, 던젼, 여관
                    || GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_HONOR_SHOP                     //궁전, 여관
                    || GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BATTLE_ARENA                    //경기장
                      || GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_GOODS_PRODUCE_SELECT        //제작실(마법부과)
                        || GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BUILD_PRODUCE_SELECT       //훈련소- 은화실
                    || GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BUILD_PRODUCE_SELECT       //제단실
                    )
                {
                    // In these building and shop screens the menu bar's back button returns to the
                    // village.
                    MenuBarBackBtn.OnClick();
                    return;
                }
                else if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_ARMY_PRODUCE_SELECT       //병과 생산(스쿼드)모드
                    || GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FARM_PRODUCE_SELECT            //목장- 이때 두개는 백버튼이 중첩되서 동작이 제어 될 수 있다.. 
                    || GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND_ARENA_UNIT_SETTTING     // 친구 경기장의 환경이면
                    || GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND_UNIT_SETTING            //친구 모드
                    || GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND_BATTLE                //친구 배틀
                    || GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_UNIT_UNIT_SETTING           //스토리 전투 세팅환경
                     || GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_HERO_TOWER_SETTING            //타워 세팅환경
                     || GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_SUB_HERO_TOWER_SETTING            //서브타워 세팅환경
                    || GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BATTLE_LOBBY_TOWER              //타워 로비 경우 
                    ) // stat 종료시에도 체크해줘야될 케이스
                {
                    // Squad, farm, friend, story-battle and tower setting screens also go back
                    // through the menu bar handler.
                    MenuBarBackBtn.OnClick();
                    return;

                }

                else if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_STORYMAP_MODE || GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_STORYMAP_SCROLL_MODE)               //스토리맵
                {
                    // Both story map modes, normal and scroll, use the same back handler.
                    StoryBackBtn.OnClick();
                    return;
                }

                else if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.MODIFY)            //병대 장착 편집모드 - 마을로 안돌아가고 저장 - 튜토리얼도그럼
                {
                    // One press does two things in order: it finishes the edit, and then it runs
                    // the tutorial's back handler.
                    EditFinishBtn.OnClick();
                    TutorialBackBtn.OnClick();
                    return;
                }

                else if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_UPGRADE_CENTER)        // 업그레이드 센터
                {
                    UpgradeBackBtn.OnClick();
                    return;
                }

                else if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_SKILL_PRODUCE_SELECT)        // 스킬 종합 모드
                {
                    // An open skill popup or help popup is closed first. Otherwise the press goes
                    // back through the menu bar, which is the exit for the combined skill screen.
                    if (btnIdx == ANDROIDBACKINDEX.SKILLPOPUP)
                    {
                        SkillPopupBackBtn.OnClick();
                    }
                    else if (btnIdx == ANDROIDBACKINDEX.SKILLHELP)
                    {
                        SkillHelpBackBtn.OnClick();
                    }
                    else
                    {
                        MenuBarBackBtn.OnClick();                   //종합 환경은 이 처리로 가야됨
                    }
                    return;
                }

                else if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_ITEM_INVENTORY)           //일반 장비 인밴
                {
                    // The item, battle lobby and army inventory screens all close their help popup
                    // with the same Help_Out_Button handler that the skill help uses, and reset
                    // the index before it runs.
                    if (btnIdx == ANDROIDBACKINDEX.ITEMHELP)
                    {
                        btnIdx = ANDROIDBACKINDEX.INIT;
                        SkillHelpBackBtn.OnClick();
                    }
                    else
                    {
                        MenuBarBackBtn.OnClick();
                    }
                    return;
                }


                  else if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BATTLE_LOBBY)           //전투 로비
                {
                    if (btnIdx == ANDROIDBACKINDEX.UNITHELP)
                    {
                        btnIdx = ANDROIDBACKINDEX.INIT;
                        SkillHelpBackBtn.OnClick();
                    }
                    else
                    {
                        MenuBarBackBtn.OnClick();
                    }
                    return;
                }

                else if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY)         //병과 인밴 - 포커스는 안해도 됨
                {
                    if (btnIdx == ANDROIDBACKINDEX.ARMYHELP)
                    {
                        btnIdx = ANDROIDBACKINDEX.INIT;
                        SkillHelpBackBtn.OnClick();
                    }
                    else
                    {
                        MenuBarBackBtn.OnClick();
                    }
                    return;
                }

                else if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.LEVEL_UP)             // 레벨업 팝업 창
                {
                    // The level-up handler is given the stored parent object as the frame it
                    // closes.
                    LevelUpBackBtn.m_LevelUp_Back_Frame = PopMovingObj;
                    LevelUpBackBtn.OnClick();
                    return;
                }

                else if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.BUILDING)      //건설 중 x누르면 이 환경으로 돌아감
                {
                    // A back press while placing a building cancels the placement through
                    // BuildingManager rather than through a button component.
                    BuildingManager.instance.SetBuildCancle();
                    return;
                }

                else if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_OPTION)      //옵션창 백버튼 팝업
                {
                    // The option handler closes the frame taken from the stored parent object.
                    // There is no return here, and the reset-popup check below reads the state
                    // again.
                    OptionOutBtn.OptionFrame = GetParentObj();
                    OptionOutBtn.OnClick();
                }

                 if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.RESET_POPUP)      //초기화 팝업
                {
                    ResetOutBtn.OnClick();                    
                }

            }
        }

        if (GameState == GameLoopManager.INIT_STEP.INGAME_BATTLE)           // 인게임 전투일때 백버튼 - 전투 출전중 백버튼 - 전투종료 나서면 시작 플래그 펄스로 바꾸고 백버튼 처리..
        {

            // In battle, presses are handled only after the battle start flag is set, and which
            // handler runs depends on the index the battle screens set.
            if (GetBattleStartFlag() == true)    //전투버튼이 눌린후 처리..
            {
                // A win is handled only while battleWinFlag is true. The index is not reset here,
                // so a later accepted press can run the win handler again. In unlimited tower
                // battles the press is consumed and no handler is called.
                if (btnIdx == ANDROIDBACKINDEX.BATTLEWIN && battleWinFlag == true)
                {
                    
                    if (BattleManager.instance.BattleTypeValue != BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER)
                    {
                         BattleWindBtn.OnClick();
                    }
                    return;
                   
                }
                else if (btnIdx == ANDROIDBACKINDEX.BATTLELOSE)
                {
                    // A loss resets the index before its handler runs. In unlimited tower battles
                    // the press is consumed without calling the handler.
                    btnIdx = ANDROIDBACKINDEX.INIT;
                    if (BattleManager.instance.BattleTypeValue != BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER)
                     {
                        BattleLoseBtn.OnClick();
                    }
              
                    return;
                }
                else if (btnIdx == ANDROIDBACKINDEX.ALLIANCE)
                {
                    // Cancelling the alliance popup also clears the battle start flag, so later
                    // presses in this step do nothing and the INGAME step handles presses again.
                    btnIdx = ANDROIDBACKINDEX.INIT;
                    BattleAllianceBtn.OnClick();
                    SetBattleStartFlag(false);
                    return;
                }
                else if (btnIdx == ANDROIDBACKINDEX.BATTLEGEM)
                {
                    // The gem popup and the in-app popup both close through the same cash-cancel
                    // handler, and each resets the index first.
                    btnIdx = ANDROIDBACKINDEX.INIT;
                    BattleCashBack.OnClick();
                    return;
                }
                else if (btnIdx == ANDROIDBACKINDEX.BATTLEINAPP)
                {
                    btnIdx = ANDROIDBACKINDEX.INIT;
                    BattleCashBack.OnClick();
                    return;
                }

            }
        }
    }
    
}
