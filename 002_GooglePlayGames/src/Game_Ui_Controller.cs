/*
 * A scene-wide singleton MonoBehaviour that holds inspector references to the game's UI frames,
 * labels and sliders. It also passes player resource reads and writes (coin, gem, trophy, level,
 * exp, energy, mana crystal count) straight through to UserManager's shared user info.
 * Game_Start_Setting runs when a session opens: it restores sort preferences and picks which bars
 * to show from GameLoopManager flags and quest progress. It then caches per-level caps through
 * UserMaxSetting and routes into the re-battle, tower-exit or lost-battle flow. Start seeds the
 * energy timer and the arena "_new" badge from PlayerPrefs. The build-count checks count placed
 * buildings under the world build root and cancel build mode when a cap is reached.
 */
using UnityEngine;
using System.Collections;
//---------------------------------------------
using System;
using System.Collections.Generic;
using System.Net.Sockets;

//-------------------------------------------------------------------------
// Game_Ui_Controller
//
// 게임 내의 들어가는 카메라 및 모드을 설정함
// 
//-------------------------------------------------------------------------

public partial class Game_Ui_Controller : MonoBehaviour {
    // Define-------------------------------------------------
  
    // Variable------------------------------------------------
    public Camera m_UI_Camera;          // ui 카메라

    ////////// EventCheck //////////

    // Game_Stage_Start
    public GameObject m_Popup_Frame;        // 중간에 팝업 뜨는 곳
    public GameObject m_Bar_Frame;          // 맨 하위에 메뉴 뜨는 곳
    public GameObject m_Mail_Icon_Frame;           // 우편물
    public GameObject m_Mail_Count_Frame;
    public GameObject m_Mail_Count_Text;
    public GameObject m_GaCha_Icon_Frame;           // 가챠 메세지
    public GameObject m_GaCha_Count_Frame;
    public GameObject m_GaCha_Count_Text;
    public GameObject m_Collection_Count_Frame;             // 도감 
    public GameObject m_Collection_New_Frame;             // new 표시

    /// <summary>
    /// Tab and scroll state for the item and out scroll views; of these, only the saved position
    /// and center are read in this part of the class, by Out_ScrollReset(false).
    /// </summary>
    private ITEM_TAB m_N_Item_Type;                    // 탭 타입
    private SCROLL_TYPE m_N_Scroll_Type;                  // 스크롤 타입
    /// <summary>
    /// Restored into the out scroll panel's localPosition when Out_ScrollReset is called with
    /// false.
    /// </summary>
    private Vector3 m_N_Scroll_Vector3_Pos;              // 스크롤위치
    /// <summary>
    /// Passed to Set_Scroll_Pos_X on the out scroll panel together with m_N_Scroll_Vector3_Pos, so
    /// both must be saved together.
    /// </summary>
    private float m_N_Scroll_Center_Pos;               // 스크롤 중앙 위치
    private int m_N_Scroll_Index;                       // 스크롤 인덱스
    private int m_N_Scroll_Static_ID;                   // 스태틱 ID
    private int m_N_Scroll_Make_Count;                  // 생성 카운트

    /// <summary>
    /// Plain storage behind Set_Item_Tab_Push_Number and Get_Item_Tab_Push_Number; nothing here
    /// validates the number.
    /// </summary>
    private int m_N_Item_Tab_Push_Number;               // 아이템 창에서의 선택탭 보관

    /// <summary>
    /// Two independent tab selections, one for the unit/hero window and one for the second unit
    /// window, each with its own getter and setter.
    /// </summary>
    private UNIT_TAB m_Unit_Hero_Tab;    // 유닛 정보 탭
    private UNIT_TAB m_Secone_Unit_Hero_Tab;    // 세컨드 유닛 정보 탭

    public float m_Sound_Delay;

    // Bar
    public GameObject m_Post_Bar;
    public GameObject m_Quest_Bar;
    public GameObject m_Quest_Main;
    public GameObject m_Quest_Level;
    public GameObject m_Quest_Sub_01;
    public GameObject m_Quest_Sub_02;
    public GameObject m_Quest_Sub_03;
    /// <summary>
    /// Only written and read through SetPushMenuBar and GetPushMenuBar.
    /// </summary>
    private bool m_N_PushMenuBar;               // N단계 퀘스트 완료 후 컷신된 뒤 버튼 눌렸는지 확인

    public GameObject m_N_Alpha_BackGround;
    public GameObject m_N_GaCha_Frame;

    // Main ------------------------------------------
    public GameObject m_N_In_Main_Frame;                    // 메인 입장
    public GameObject m_N_In_Main_Menu;                     // 메인 내구성 메뉴
    public GameObject m_N_In_Battle_Arena;                  // 배틀 아레나
    public GameObject m_N_In_BattleWait_Bar;                // 대전 매칭창 
    public GameObject m_N_In_Building_Bar;                  // 건축 설정 창 
    public GameObject m_N_In_Goods_Bar;                     // 굿, 방어건물 설치 창 
    public GameObject m_N_In_Item_Bar;                      // 아이템창
    public GameObject m_N_In_Honor_Shop_Bar;                      // 프레스티지 상점
    public GameObject m_N_In_Solider_Bar;                   // 병사육성
    public GameObject m_N_In_Scenario_Bar;                  // 시나리오 시작
    public GameObject m_N_In_Skill_Menu;                    // 스킬 메뉴 들어감
    public GameObject m_N_In_Skill_Main_Menu;              // 스킬 세부 메뉴
    public GameObject m_N_In_PVP_Menu;                  // pvp 메뉴
    public GameObject m_N_In_Bottom_Normal_Menu;        // 일반 
    public GameObject m_N_In_Bottom_Item_Menu;              // 아이템 하단 메뉴
    public GameObject m_N_In_Bottom_Unit_Menu;              // 병사 하단 메뉴
    public GameObject m_N_In_Bottom_Skill_Menu;             // 스킬 하단 메뉴
    public GameObject m_N_In_Bottom_Honor_Menu;             // 프레스티지 하단 메뉴
    public GameObject m_N_In_Bottom_Hornor_Rank_Menu;       // 프레스티지 랭킹 하단 메뉴
    public GameObject m_N_In_Bottom_Battle_Menu;             //대전 하단 메뉴
    public UILabel m_N_No_Have_Text;                                    // 보유 안했을시 텍스트

    // Out ------------------------------------------
    public GameObject m_N_Out_Main_Frame;                   // 메인 퇴장
    public GameObject m_N_Out_Corp_Bar;                     // 핵심 건물 퇴장
    public GameObject m_N_Out_MakeSoldier_Bar;              // 병사 요청
    public GameObject m_N_Out_Quest_Bar;
    public GameObject m_N_Out_Soldier_Setting_Bar;          // 병사 세팅 퇴장
    public GameObject m_N_Out_Menu_Bar;                     // 메뉴 퇴장
    public GameObject m_N_Out_Menu_Back_Bar;
    public GameObject m_N_In_Rank_Frame;                     // 랭킹 일일 보상창
    public GameObject m_HonorRankRewardNew;                     // 명예의 전당 보상창 new 표시

    // Menu Time
    private bool m_Continue_Flag;                           // 연속 확인 체크
    private float m_Continue_Time;                          // 연속 누른 시간

    private bool m_Safe_Mode;
    private float m_Safe_End_Time;


    /// <summary>
    /// Caps cached from the level table and UserManager by UserMaxSetting; they stay at 0 until it
    /// runs. m_iMax_Turn caps energy in SetPlusEnergy, and m_iMax_Circle caps the mana crystal
    /// count in GetCircleCheck.
    /// </summary>
    private int m_iMax_BusinessBuilding;
    private int m_iMax_Turn;
    private int m_iMax_Circle;
    private int m_iMax_Exp;
    private int m_iMax_Farm;
    private int m_iMax_Popul;
    private int m_iSafeMode;
    private float m_iSafeMode_EndTime;
    // In_Main_Top_Bar ------------------------------
    // 정보
    public	UILabel     m_N_Gem_Text;           // 게임 보석 텍스트
    public	UILabel     m_N_Level_Text;         // 레벨 먼저 들어감
    public	UILabel     m_N_Coin_Text;          // 게임 금 텍스트
    public	UILabel     m_N_Human_Text;         // 게임 인구 텍스트
    public UISlider   m_N_Human_Flash_Slider;           // 인구 구현 바
    public GameObject m_N_Human_Flash_Bar;             // 인구 구현 바
    public UISlider   m_N_Human_Slider;                 // 인구 바
    public UISlider   m_N_Mana_Slider;                  // 마나 바
    public GameObject m_N_Human_SliderBar;              // 인구 바 변화된 컬러
    public	UILabel     m_N_Mana_Text;          // 게임 생명력 텍스트
    public	UILabel     m_N_Exp_Text;           // 게임 경험치 텍스트
    // 메뉴 정보
    public	UILabel     m_N_Menu_In_Gem_Text;       // 게임 보석 텍스트
    public	UILabel     m_N_Menu_In_Coin_Text;      // 게임 금 텍스트
    public	UILabel     m_N_Menu_In_Mana_Text;      // 게임 생명력 텍스트
    public	UILabel     m_N_Menu_Skill_FP_Text;     // 스킬 FP
    public	UILabel     m_N_Menu_Skill_Gem_Text;        // 스킬 보석
    public	UILabel     m_N_Menu_Arena_Name_Text;   // 대전 아레나 닉넹큼
    public	UILabel     m_N_Menu_Arena_Trophy_Text; // 대전 아레나 트로피 수치
    public   GameObject  m_N_Menu_Arena_UserImage;   // 대전 아레나  플레이어 프로필 이미지
    public	UILabel     m_N_Menu_Scenario_Human_Text;   // 시나리오
    public	UILabel     m_N_Menu_Scenario_Mana_Text;    // 시나리오
    public	UILabel     m_N_Menu_Scenario_Time_Text;    // 시나리오
    public UILabel     m_N_Energy_Time_Text;   // 에너지 시간
    public UISlider    m_N_Exp_ProgressBar;          // 경험치 바 
    public  UILabel     m_N_Gacha_Gem_Text;             // 가챠창 랭킹 텍스트
    public  UILabel     m_N_HonorShopTitle_Text;        // 프레스티지 텍스트
    public  UILabel     m_N_HonorShopTimer_Text;        // 프레스티지 텍스트
    public  UILabel     m_N_HonorShopWinShop_Text;        // 프레스티지 텍스트
    public  UILabel     m_N_HonorShopRewardShop_Text;        // 프레스티지 텍스트
    /// <summary>
    /// Seconds until the next energy point, seeded once in Start and returned unchanged by
    /// GetEnergyChargeTime.
    /// </summary>
    private float       m_f_Energy_Time;

    // In_Main_Bottom_Bar -------------------------------
    private bool m_bBuildFinish;
    public GameObject m_N_MenuBar_Move_Bar;                     // 메뉴바 이동바
    public GameObject m_N_TopBar_Up_Button;                     // 윗바 올리는 버튼
    public GameObject m_N_TopBar_Down_Button;                   // 윗바 내리는 버튼
    public GameObject m_N_MoveBar_View_Button;                  // 펼치는 버튼
    public GameObject m_N_MoveBar_Hiden_Button;                 // 숨기는 버튼 
    public GameObject m_N_Build_Cancel_Button;                          // 캔셀 버튼

    private GameObject m_N_SafeMode_Img;

    // 퀘스트
    private ArrayList m_Quest_Image = new ArrayList();

    private GameObject m_Delay_Frame;
    public UILabel m_N_Debug_Test_Text;

    // 버튼 대전 스크롤
    public GameObject m_Friend_Sort_Button;
    public GameObject m_Unit_Sort_Button;

    // New
    public GameObject m_Main_Bar;
    public GameObject m_Main_Move_Bar;
    public GameObject m_Sub_Bar;
    public GameObject m_Sub_R_Bar;
    public GameObject m_LMain_Bar;

    public GameObject m_Battle_New_Button;              // 대전 뉴버튼

    public System.Collections.ArrayList m_N_Item_Equip_List = new System.Collections.ArrayList(); // 장착아이템

    /// <summary>
    /// Starts at 1 and is overwritten from iUserExpansionCount in UserMaxSetting.
    /// </summary>
    private int m_iMap_Extend_Level = 1;

    /// <summary>
    /// Arena badge state: 0 means the level-10 arena "_new" badge is still pending, and 1 means it
    /// has been handled. Because the field is public, its serialized value is what remains when no
    /// branch in Get_Arena_Init_New assigns it.
    /// </summary>
    public int bInit_Flag;

    public GameObject m_Arena_Battle_New_Button;      // 대전 예약 뉴버튼

    //------------------------------------------------
    // 싱글톤
    static Game_Ui_Controller s_Instance = null;
    /// <summary>
    /// Lazy singleton. The first access searches the scene for an existing component. If there is
    /// none, it creates a bare GameObject with a new component, and that component has none of the
    /// inspector references filled in.
    /// </summary>
    public static Game_Ui_Controller instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = (Game_Ui_Controller)FindObjectOfType(typeof(Game_Ui_Controller));
                if (s_Instance == null)
                {
                    GameObject go = new GameObject("Game_Ui_Controller");
                    s_Instance = (Game_Ui_Controller)go.AddComponent(typeof(Game_Ui_Controller));
                }
            }

            return s_Instance;
        }
    }

    //------------------------------------------------
    void OnApplicationQuit()
    {
        // Clears the cached reference on quit, so any later access goes through the
        // search-or-create path again.
        s_Instance = null;
    }

    //--------------------------------------------------------

    public void Set_Item_Tab_Push_Number(int Number)
    {
        // Stores the selected item-window tab number so the item window can reopen on the same
        // tab.
        m_N_Item_Tab_Push_Number = Number;
    }   // 아이템 창 탭 넘버 설정

    public int Get_Item_Tab_Push_Number()
    {
        return m_N_Item_Tab_Push_Number;
    }                   // 아이템 창 탭 넘버 가져옴

    public void Set_Unit_Hero_Tab(UNIT_TAB Type)
    {
        m_Unit_Hero_Tab = Type;
    }   // 유닛 창 탭 넘버 설정

    public UNIT_TAB Get_Unit_Hero_Tab()
    {
        return m_Unit_Hero_Tab;
    }                   // 유닛 창 탭 넘버 가져옴

    public void Set_Second_Unit_Hero_Tab(UNIT_TAB Type)
    {
        m_Secone_Unit_Hero_Tab = Type;
    }   // 세컨드 유닛 창 탭 넘버 설정

    public UNIT_TAB Get_Second_Unit_Hero_Tab()
    {
        return m_Secone_Unit_Hero_Tab;
    }                   // 세컨드 유닛 창 탭 넘버 가져옴

    public void SetPushMenuBar(bool flag)
    {
        m_N_PushMenuBar = flag;
    }                    // 메뉴바 선택했는지 정보

    public bool GetPushMenuBar()
    {
        return m_N_PushMenuBar;
    }

    /// <summary>
    /// Decides the arena "_new" badge from the player level and a PlayerPrefs flag. Below level 10
    /// it stores 0; above 10 it stores 1; at exactly 10 it reads a stored value if one exists.
    /// Example: level 10 with a stored 0 gives bInit_Flag 0, so the badge is shown; level 11 stores
    /// 1 and hides it.
    /// </summary>
    private void Get_Arena_Init_New()
    {
        if (GetLevel() < 10)  // 레벨이 10 아래라면 안해도 됨   
        {
            PlayerPrefs.SetInt("Level_10_Arena_Init_Flag", 0);
            bInit_Flag = 0;
        }
        else if (GetLevel() > 10)  // 레벨이 10 초과라면 이미 된 것으로 처리
        {
            PlayerPrefs.SetInt("Level_10_Arena_Init_Flag", 1);
            bInit_Flag = 1;
        }
        else if (PlayerPrefs.HasKey("Level_10_Arena_Init_Flag"))  // 초기화가 되어 있다면 그대로 가져옴
        {
            bInit_Flag = PlayerPrefs.GetInt("Level_10_Arena_Init_Flag");
        }
       

        // GetComponentsInChildren without an argument returns only active transforms, so only
        // "_new" children that are currently active are visited.
        Transform[] ChildList = m_LMain_Bar.GetComponentsInChildren<Transform>();

        foreach (Transform Child in ChildList)
        {
            if (Child.name == "_new")
            {
                // Keeps the last "_new" child found as m_Battle_New_Button, whether or not it is
                // then shown.
                m_Battle_New_Button = Child.gameObject;
                // The badge shows only when both conditions hold: the flag is still 0 and the
                // level is exactly 10.
                if (bInit_Flag == 0 && GetLevel() == 10)
                {
                    Child.gameObject.SetActive(true);
                }
                else
                    if (Child.name == "_new")
                    {
                        Child.gameObject.SetActive(false);
                    }
            }
        }
    }

    /// <summary>
    /// Hides every active "_new" child under the left main bar and stores 1 in PlayerPrefs. A later
    /// Get_Arena_Init_New at level 10 therefore reads 1 and keeps the badge hidden. The bInit_Flag
    /// field itself is not changed here.
    /// </summary>
    public void Set_Arena_Init()
    {
        Transform[] ChildList = m_LMain_Bar.GetComponentsInChildren<Transform>();

        foreach (Transform Child in ChildList)
        {
            if (Child.name == "_new")
            {
                Child.gameObject.SetActive(false);
            }
        }
        PlayerPrefs.SetInt("Level_10_Arena_Init_Flag", 1);
    }

    public void Debug_Test(string Test_Text)
    {
        // Shows text on the debug label; Awake activates that label only when console printing is
        // switched on in SettingManager.
        m_N_Debug_Test_Text.text = "Debug : \n" + Test_Text;
    }
    //--------------------------------------------------------
    public void Game_Start_Setting() // 게임 시작전 세팅
    {
        // The quest list is read first because the tutorial check below indexes element 0, so the
        // list must not be empty.
        List<QuestManager.QuestDto> Quest_List = QuestManager.instance.GetQuestInfo();

        // Prepares gacha state before any UI is shown.
        GaChaManager.instance.BeforeGaChaSetting();

        // A stored sort value of 0 maps to true and any other value maps to false. With no stored
        // key, FriendManager keeps its current setting; the unit sort below uses the same rule.
        if(PlayerPrefs.HasKey("ADVEN_SORT"))
        {
            int Sorting = PlayerPrefs.GetInt("ADVEN_SORT");

            if(Sorting == 0)
            FriendManager.instance.SetFriendSorting(true);
            else
            FriendManager.instance.SetFriendSorting(false);
        }

        if(PlayerPrefs.HasKey("MAKEUNIT_SORT"))
        {
            int Sorting = PlayerPrefs.GetInt("MAKEUNIT_SORT");

            if(Sorting == 0)
            ArmyManager.instance.SetUnitSortFlag(true);
            else
            ArmyManager.instance.SetUnitSortFlag(false);
        }

        // The branches are tested in order and only the first match runs. With the social-point
        // view off, or in any battle or tower state, both the under bar and the top bar are
        // hidden.
        if (!GameLoopManager.instance.GetViewAccountSocialPoint())
        {
            Ui_Link.instance.m_UnderBar_Frame.gameObject.SetActive(false);
            Ui_Link.instance.m_Top_Frame.gameObject.SetActive(false);
        }
        else if (GameLoopManager.instance.GetViewStoryWorld() || GameLoopManager.instance.GetViewPVP() || GameLoopManager.instance.GetViewStoryReBattle() || GameLoopManager.instance.GetBattleLost() || GameLoopManager.instance.GetNextTower() || GameLoopManager.instance.GetOutTower())
        {
            Ui_Link.instance.m_UnderBar_Frame.gameObject.SetActive(false);
            Ui_Link.instance.m_Top_Frame.gameObject.SetActive(false);
        }
        else if (Quest_List[0].iStaticQuestId == 1 && Quest_List[0].iQuestStep == 0) // 최초 시작 시 battle_wait_bar 만 
        {
            TopBar_Up_Button();
            MainBar_Down_Button();
            LMainBar_Hide();
            SetPostBarView(false);
            SetBarView(false);
        }
        else
        {
            // Normal entry shows the top bar, main bar, left main bar, post bar and quest bar.
            TopBar_Down_Button();
            MainBar_Up_Button();
            LMainBar_View();
            SetPostBarView(true);
            SetBarView(true);
        }

        int iLevel = UserManager.instance.UserInfoValue.iUserLevel; // 레벨 

        // Caches level-based caps before anything later in the session relies on m_iMax_Turn or
        // m_iMax_Circle.
        UserMaxSetting();

        RefreshQuest();

        Sound_BGM_Manager_fix.instance.SoundDelay(m_Sound_Delay);
        //-------------------------------------
        Total_Scroll_Manager.instance.Before_Create_Scroll();
        //------------------------------------
        if (GameLoopManager.instance.GetViewPVP())
            Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_TITLE, Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);
        else
            Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_INFANTASY, Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);

        // Returning from PVP, story world, a story rebattle or the next tower floor goes back into
        // the battle setup. Leaving a tower has its own setup, and a lost battle opens the
        // power-up popup.
        if (GameLoopManager.instance.GetViewPVP() || GameLoopManager.instance.GetViewStoryWorld() || GameLoopManager.instance.GetViewStoryReBattle() || GameLoopManager.instance.GetNextTower())  // 필드에서 배틀중이었다면 해당 화면으로 이동
        {
            SetReBattleSetting();
        }
        else if (GameLoopManager.instance.GetOutTower())
        {
            SetOutTowerSetting();
        }
        else if (GameLoopManager.instance.GetBattleLost() && !ModuleManager.instance.GetLebiGuestToHubVillage())
        {
            GameLoopManager.instance.SetBattleLost(false);
            Popup_UI_Controller.instance.Set_Power_Up_Frame();
        }
    }
    //--------------------------------------------------------
    public void UserMaxSetting() // 사용자 최대 값 설정
    {
        int UserLevel = GetLevel();       // 레벨 설정

        m_iMax_Exp = TableManager.instance.GetUserLevelTableList()[UserLevel - 1].iNeedExp;     // 최대 경험치 설정 
        m_iMax_Turn = UserManager.instance.GetUserMaxEnergy();
        m_iMax_Farm = TableManager.instance.GetUserLevelTableList()[UserLevel - 1].iFarmMax;    // 최대 생명력 건물 설정 
        m_iMax_BusinessBuilding = TableManager.instance.GetUserLevelTableList()[UserLevel - 1].iComBDMax;  // 상업 건물
        m_iMax_Popul = TableManager.instance.GetUserLevelTableList()[UserLevel - 1].iPopupMax;  //최대 인구
        m_iMax_Circle = TableManager.instance.GetUserLevelTableList()[UserLevel - 1].iManaCrystalMax;  // 최대 마나 크리스탈

        m_iMap_Extend_Level = UserManager.instance.UserInfoValue.iUserExpansionCount; //맵 확장 단계
    }

    /// <summary>
    /// Refreshes only the energy cap; use it when max energy changes without a level change.
    /// </summary>
    public void SetUserMaxTurn()
    {
        m_iMax_Turn = UserManager.instance.GetUserMaxEnergy();
    }

    //--------------------------------------------------------
    void Awake()
    {
        // The debug label is shown only when SettingManager's console printing switch is ON.
        if (SettingManager.instance.m_ePrintConsole == SettingManager.SWITCH.ON)
        {
            m_N_Debug_Test_Text.gameObject.SetActive(true);
        }
        else
            m_N_Debug_Test_Text.gameObject.SetActive(false);
    }

    void Start()
    {
        // A negative next-turn time is read as "no pending timer", so the full recovery time from
        // settings is used. Example: a value of -1 with m_iRecoveryEnergyTime 300 gives 300; a
        // value of 120 gives 120.
        if (UserManager.instance.GetNextToAddTurnTimeValue() < 0)
        {
            m_f_Energy_Time = (float)SettingManager.instance.m_iRecoveryEnergyTime;
        }
        else
        {
            m_f_Energy_Time = UserManager.instance.GetNextToAddTurnTimeValue();
        } 

        // Runs after the energy timer is set, so the arena badge state is decided once per Start
        // using the current level.
        Get_Arena_Init_New();

        // 여기서 별도로 유닛 장착 창 만들어 보내줌
        Total_Scroll_Manager.instance.Setting_Unit_EquipList(ArmyManager.instance.GetUnitInfoEquipList());
    }

    //--------------------------------------------------------
    // 스크롤 리셋
    public void In_ScrollReset() // 넣기 스크롤 리셋
    {
        // Each reset below pairs a fixed local panel position for its layout with a scroll value
        // of 0 through UIPanel.Set_Scroll_Pos_X or Set_Scroll_Pos_Y, matching the axis the list
        // scrolls on.
        Ui_Link.instance.m_In_Scroll_Panel.transform.localPosition = new Vector3(0, -6, 0);
        Ui_Link.instance.m_In_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_X(0);
    }
    public void Reset_Hero_Scroll() // 영웅 리셋
    {
        Ui_Link.instance.m_Hero_Scroll_Panel.transform.localPosition = new Vector3(0, -3, 0);
        Ui_Link.instance.m_Hero_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_X(0);
    }
    public void Reset_Unit_Scroll() // 유닛 리셋
    {
        // Resets both the unit panel and the make-unit panel to the origin together.
        Ui_Link.instance.m_Unit_Scroll_Panel.transform.localPosition = new Vector3(0, 0, 0);
        Ui_Link.instance.m_Unit_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_X(0);

        Ui_Link.instance.m_Make_Unit_Scroll_Panel.transform.localPosition = new Vector3(0, 0, 0);
        Ui_Link.instance.m_Make_Unit_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_X(0);
    }
    public void Reset_Item_Scroll() // 아이템 리셋
    {
        Ui_Link.instance.m_Item_Scroll_Panel.transform.localPosition = new Vector3(0, -6, 0);
        Ui_Link.instance.m_Item_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_X(0);
    }
    public void Reset_Help_Scroll() // 도움말 리셋
    {
        Ui_Link.instance.m_Help_Scroll_Panel.transform.localPosition = new Vector3(0, -35, 0);
        // The help list is reset on the Y axis, unlike the horizontal in-scroll, hero, unit and
        // item lists above.
        Ui_Link.instance.m_Help_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_Y(0);
    }
    public void Out_ScrollReset(bool ResetFlag) // 빼기 스크롤 리셋
    {
        // With true, the out scroll returns to the origin. With false, it returns to the saved
        // position and center, so those two fields must be saved first.
        if (ResetFlag == true)
        {
            Ui_Link.instance.m_Out_Scroll_Panel.transform.localPosition = new Vector3(0, 0, 0);
            Ui_Link.instance.m_Out_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_X(0);
        }
        else
        {
            Ui_Link.instance.m_Out_Scroll_Panel.transform.localPosition = m_N_Scroll_Vector3_Pos;
            Ui_Link.instance.m_Out_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_X(m_N_Scroll_Center_Pos);
        }
    }
    public void Reset_Upgrade_Scroll() // 강화창 리셋
    {
        // All four upgrade panels share the same position and are reset on the Y axis.
        Ui_Link.instance.m_Upgrade_Hero_Scroll_Panel.transform.localPosition = new Vector3(345.0f, -28, 0);
        Ui_Link.instance.m_Upgrade_Hero_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_Y(0);

        Ui_Link.instance.m_Upgrade_Hero_Evolve_Scroll_Panel.transform.localPosition = new Vector3(345.0f, -28, 0);
        Ui_Link.instance.m_Upgrade_Hero_Evolve_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_Y(0);

        Ui_Link.instance.m_Upgrade_Material_Scroll_Panel.transform.localPosition = new Vector3(345.0f, -28, 0);
        Ui_Link.instance.m_Upgrade_Material_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_Y(0);

        Ui_Link.instance.m_Upgrade_Evolve_Scroll_Panel.transform.localPosition = new Vector3(345.0f, -28, 0);
        Ui_Link.instance.m_Upgrade_Evolve_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_Y(0);
    }
    public void Reset_Story_Scroll() // 스토리 리셋
    {
        // The story panel is reset on both axes.
        Ui_Link.instance.m_Story_Scroll_Panel.transform.localPosition = new Vector3(300.0f, -415, 0);
        Ui_Link.instance.m_Story_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_Y(0);
        Ui_Link.instance.m_Story_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_X(0);
    }
    public void Reset_Post_Scroll() // 우편 리셋
    {
        Ui_Link.instance.m_Post_Scroll_Panel.transform.localPosition = new Vector3(0.0f, -45, 0);
        Ui_Link.instance.m_Post_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_Y(0);
    }
    public void GaCha_ScrollReset()  // 가챠 꺼내기
    {
        // Unlike the other resets, the gacha panel gets a non-zero z and a scroll value of -60 on
        // the Y axis.
        Ui_Link.instance.m_GaCha_Scroll_Panel.transform.localPosition = new Vector3(0, 0, 0.0001f);
        Ui_Link.instance.m_GaCha_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_Y(-60);
    }
    public void Reset_Friend_Scroll() // 친구 스크롤창 리셋
    {
        // Resets three friend panels, each to its own fixed position, all on the Y axis.
        Ui_Link.instance.m_Game_Friend_Scroll_Panel.transform.localPosition = new Vector3(0, -45, 0);
        Ui_Link.instance.m_Game_Friend_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_Y(0);

        Ui_Link.instance.m_Friend_Invite_Scroll_Panel.transform.localPosition = new Vector3(160, -28, 0);
        Ui_Link.instance.m_Friend_Invite_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_Y(0);

        Ui_Link.instance.m_Friend_Invite_Count_Scroll_Panel.transform.localPosition = new Vector3(-280, -65, 0);
        Ui_Link.instance.m_Friend_Invite_Count_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_Y(0);
    }

    public void Reset_Setting_Scroll()
    {
        // Resets five setting panels to the same position on the X axis.
        Ui_Link.instance.m_Setting_Second_Hero_Arena_Scroll_Panel.transform.localPosition = new Vector3(0, -60, 0);
        Ui_Link.instance.m_Setting_Second_Hero_Arena_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_X(0);

        Ui_Link.instance.m_Setting_Friend_Arena_Scroll_Panel.transform.localPosition = new Vector3(0, -60, 0);
        Ui_Link.instance.m_Setting_Friend_Arena_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_X(0);

        Ui_Link.instance.m_Setting_Friend_Scroll_Panel.transform.localPosition = new Vector3(0, -60, 0);
        Ui_Link.instance.m_Setting_Friend_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_X(0);

        Ui_Link.instance.m_Setting_Hero_Scroll_Panel.transform.localPosition = new Vector3(0, -60, 0);
        Ui_Link.instance.m_Setting_Hero_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_X(0);

        Ui_Link.instance.m_Setting_Unit_Scroll_Panel.transform.localPosition = new Vector3(0, -60, 0);
        Ui_Link.instance.m_Setting_Unit_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_X(0);
    }

    public void Reset_Lobby_Scroll() // 로비 스크롤창 리셋
    {
        // Resets the arena lobby scroll on the X axis.
        Ui_Link.instance.m_Arena_Scroll_Panel.transform.localPosition = new Vector3(0, -6, 0);
        Ui_Link.instance.m_Arena_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_X(0);
    }

    //--------------------------------------------------------    
    public void SetCoin(int iCoin) // 골드 설정 
    {
        // The coin, gem and trophy helpers write straight into the shared user info with no
        // clamping. Example: 50 coins minus 80 leaves -30.
        UserManager.instance.UserInfoValue.iUserCoin = iCoin;
    }
    public void SetPlusCoin(int iCoin) // 골드 증가 
    {
        UserManager.instance.UserInfoValue.iUserCoin += iCoin;
    }
    public void SetMinusCoin(int iCoin) // 골드 감소 
    {
        UserManager.instance.UserInfoValue.iUserCoin -= iCoin; 
    }
    public int GetCoin() // 골드 가져옴 
    {
        return UserManager.instance.UserInfoValue.iUserCoin;
    }
    //--------------------------------------------------------    
    public void SetGem(int iGem) // 보석 설정 
    {
        UserManager.instance.UserInfoValue.iUserGem = iGem;
    }
    public void SetPlusGem(int iGem) // 보석 증가 
    {
        UserManager.instance.UserInfoValue.iUserGem += iGem;
    }
    public void SetMinusGem(int iGem) // 보석 감소 
    {
        UserManager.instance.UserInfoValue.iUserGem -= iGem;
    }
    public int GetGem() // 보석 가져옴 
    {
        return UserManager.instance.UserInfoValue.iUserGem;
    }
    //--------------------------------------------------------
    public void SetTrophyPoint(int TrophyPoint) // 트로피 설정 
    {
        UserManager.instance.UserInfoValue.iTrophy = TrophyPoint;
    }
    public void SetPlusTrophyPoint(int TrophyPoint) // 트로피 증가 
    {
        UserManager.instance.UserInfoValue.iTrophy += TrophyPoint;
    }
    public void SetMinusTrophyPoint(int TrophyPoint) // 트로피 감소 
    {
        UserManager.instance.UserInfoValue.iTrophy -= TrophyPoint; 
    }
    public int GetTrophyPoint() // 트로피 가져옴 
    {
        return UserManager.instance.UserInfoValue.iTrophy;
    }
    //--------------------------------------------------------    
    public void SetLevel(int iLevel) // 레벨 설정
    {
        UserManager.instance.UserInfoValue.iUserLevel = iLevel;
    }
    public int GetLevel() // 레벨 가져옴 
    {
        return UserManager.instance.UserInfoValue.iUserLevel;
    }
    //--------------------------------------------------------    
    public void SetExp(int iExp) // 경험치 설정 
    {
        UserManager.instance.UserInfoValue.iUserExp = iExp;
    }
    public int GetExp() // 경험치 가져옴 
    {
        return UserManager.instance.UserInfoValue.iUserExp;
    }
    public void SetPlusExp(int iExp) // 경험치 더하기
    {
        // Exp is added only below SettingManager's current max level. Example: at max level,
        // SetPlusExp(100) changes nothing. No level-up check happens here.
        if (GetLevel() < SettingManager.instance.m_iCurrentMaxLevel)
        {
            UserManager.instance.UserInfoValue.iUserExp += iExp;
        }
    }

    //--------------------------------------------------------    
    public void SetMana(int iMana) // 생명력 설정 
    {
        UserManager.instance.UserInfoValue.iUserEnergy = iMana;
    }
    public int GetMana() // 생명력 가져옴 
    {
        return UserManager.instance.UserInfoValue.iUserEnergy;
    }
    public void SetPlusEnergy(int iEnergy) // 에너지 더해지기
    {
        // The result is capped at m_iMax_Turn, which defaults to 0 until UserMaxSetting or
        // SetUserMaxTurn has run. Example: cap 30, energy 28, +5 gives 30.
        UserManager.instance.UserInfoValue.iUserEnergy += iEnergy;

        if (UserManager.instance.UserInfoValue.iUserEnergy > m_iMax_Turn)
        {
            UserManager.instance.UserInfoValue.iUserEnergy = m_iMax_Turn;
        }
    }
    public void SetMinuteEnergy() // 스토리 돌입 시 에너지 1개 감소
    {
        // Removes exactly one energy point and floors at 0, so entering at 0 energy leaves 0.
        UserManager.instance.UserInfoValue.iUserEnergy--;
        if (UserManager.instance.UserInfoValue.iUserEnergy < 0)
        {
            UserManager.instance.UserInfoValue.iUserEnergy = 0;
        }

    }
    public void SetMinuteEnergyValue(int Mana) // 스토리 돌입 시 에너지 int mana감소
    {
        // Subtracts the given amount and floors at 0. Example: energy 3 minus 5 gives 0.
        UserManager.instance.UserInfoValue.iUserEnergy = UserManager.instance.UserInfoValue.iUserEnergy - Mana;
        if (UserManager.instance.UserInfoValue.iUserEnergy < 0)
        {
            UserManager.instance.UserInfoValue.iUserEnergy = 0;
        }
    }
    public float	GetEnergyChargeTime() // 기력 충전 시간 
    {
        return m_f_Energy_Time;
    }  
    //--------------------------------------------------------    
    public int GetCircle() // 마나 크리스탈 가져옴 
    {
        // This is the count of mana crystal buildings kept in user info; it is separate from the
        // placed-object count taken by GetCircleTypeCheck.
        return UserManager.instance.UserInfoValue.iManaCrystalBuildingCount;
    }
    public void SetCircle(int Circle) // 마나 크리스탈 설정    
    {
        UserManager.instance.UserInfoValue.iManaCrystalBuildingCount = Circle;
    }
    public void SetMinuteCircle() // 마나 크리스탈 감소    
    {
        // The count is changed by exactly one with no bounds; GetCircleCheck compares it against
        // the level cap.
        UserManager.instance.UserInfoValue.iManaCrystalBuildingCount--;
    }
    public void SetPlusCircle() // 마나 크리스탈 증가    
    {
        UserManager.instance.UserInfoValue.iManaCrystalBuildingCount++;
    }

    public bool GetCircleCheck() // 해당 되는 마나 크리스탈 체크 
    {
        // Returns false once the stored count reaches the level cap. Example: cap 3 with a count
        // of 3 gives false.
        if (UserManager.instance.UserInfoValue.iManaCrystalBuildingCount >= m_iMax_Circle )
        {
            return false;
        }

        return true;
    }

    public bool GetCircleTypeCheck(int BuildingID, bool bWorld = false) // 해당 되는 마나 크리스탈 체크 
    {
        // Counts placed world buildings of type 7 with the same table id, then compares the count
        // to that id's iBuildMaxCount. bWorld adds one for the building currently being placed.
        // Example: max 2, one placed, bWorld true gives 2 >= 2, so false.
        BuildTable sTableInfo = TableManager.instance.GetBuildTableOnStaticId(BuildingID);

        int iCount = 0;
        int iMaxCount = sTableInfo.iBuildMaxCount;

        GameObject Grid = BuildResourceManager.instance.m_objWorldBuild;
        Transform[] ChildList = Grid.GetComponentsInChildren<Transform>();

        foreach (Transform Child in ChildList)
        {
            // Only instantiated objects named "BaseBuild(Clone)" are counted, and each is expected
            // to carry a BaseBuildObject.
            if (Child.name == "BaseBuild(Clone)" 
                && Child.GetComponent<BaseBuildObject>().GetBuildTableInfo().iBuildingType == 7 // 마나
                && Child.GetComponent<BaseBuildObject>().GetBuildTableInfo().iID == BuildingID)
            {
                iCount++;
            }
        }

        if (bWorld)
        {
            iCount++;
        }

        if (iCount >= iMaxCount)
            return false;

        return true;
    }

    public void CheckCircle(int BuildingID)
    {
        // Build mode is cancelled when either the level-wide crystal cap or the per-id placement
        // cap is hit. The restore sequence shows the main, top and left bars again, as in normal
        // entry, but does not touch the post or quest bars.
        if (!GetCircleCheck() || !GetCircleTypeCheck(BuildingID, true))
        {
            BuildingManager.instance.SetBuildCancleNoCorsor();
            Build_Mode_Cancel();
            MainBar_Up_Button();
            TopBar_Down_Button();
            LMainBar_View();
        }
    }

    /// <summary>
    /// Same counting rule as GetCircleTypeCheck, but for type 17 buildings. Example: max 1, none
    /// placed, bWorld true gives 1 &gt;= 1, so false.
    /// </summary>
    public bool GetDecoTypeCheck(int BuildingID, bool bWorld = false) // 해당 되는 데코 맥스치 체크 
    {
        BuildTable sTableInfo = TableManager.instance.GetBuildTableOnStaticId(BuildingID);

        int iCount = 0;
        int iMaxCount = sTableInfo.iBuildMaxCount;

        GameObject Grid = BuildResourceManager.instance.m_objWorldBuild;
        Transform[] ChildList = Grid.GetComponentsInChildren<Transform>();

        foreach (Transform Child in ChildList)
        {
            if (Child.name == "BaseBuild(Clone)"
                && Child.GetComponent<BaseBuildObject>().GetBuildTableInfo().iBuildingType == 17 // 데코
                && Child.GetComponent<BaseBuildObject>().GetBuildTableInfo().iID == BuildingID)
            {
                iCount++;
            }
        }

        if (bWorld)
        {
            iCount++;
        }

        if (iCount >= iMaxCount)
            return false;

        return true;
    }

    public void CheckDeco(int BuildingID)
    {
        // Cancels build mode and restores the main, top and left bars when the per-id deco cap
        // would be exceeded.
        if (!GetDecoTypeCheck(BuildingID, true))
        {
            BuildingManager.instance.SetBuildCancleNoCorsor();
            Build_Mode_Cancel();
            MainBar_Up_Button();
            TopBar_Down_Button();
            LMainBar_View();
        }
    }

    /// <summary>
    /// Same counting rule for type 6 buildings. It only returns the result; unlike the mana and
    /// deco checks, no build cancel happens here.
    /// </summary>
    public bool GetMilitaryTypeCheck(int BuildingID, bool bWorld = false) // 해당 되는 편의 시설 맥스치 체크 
    {
        BuildTable sTableInfo = TableManager.instance.GetBuildTableOnStaticId(BuildingID);

        int iCount = 0;
        int iMaxCount = sTableInfo.iBuildMaxCount;

        GameObject Grid = BuildResourceManager.instance.m_objWorldBuild;
        Transform[] ChildList = Grid.GetComponentsInChildren<Transform>();

        foreach (Transform Child in ChildList)
        {
            if (Child.name == "BaseBuild(Clone)"
                && Child.GetComponent<BaseBuildObject>().GetBuildTableInfo().iBuildingType == 6 // 편의 시설
                && Child.GetComponent<BaseBuildObject>().GetBuildTableInfo().iID == BuildingID)
            {
                iCount++;
            }
        }

        if (bWorld)
        {
            iCount++;
        }

        if (iCount >= iMaxCount)
            return false;

        return true;
    }
    //--------------------------------------------------------   

}
