/*
 * Drives the game's startup and scene flow as a step machine that Update polls once per frame,
 * kept alive across scene loads as a lazily created singleton. StartGame picks the first step from
 * the settings. Each request step then sends a login, optional test-level or full-sync packet and
 * moves to a wait step that polls that packet's success flag, before the in-game and UI scenes are
 * loaded and the UI is filled from user data. Other code moves the machine through SetGameState,
 * for example to INIT_BATTLE, or through EndBattleScheduleLoop to return to town with a fresh
 * sync. Before StartGame the step is GAME_START_WAIT, which has no case, so Update only watches
 * the Escape key.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//----------------------------------------------------------------------
public class GameLoopManager : MonoBehaviour
{
	/// <summary>
	/// Members are cast to int and passed to Application.LoadLevel as build indices, so their order
	/// must match the scene build order: GAME_LOADING is 5, GAME_INGAME 6, GAME_INGAME_UI 7 and
	/// BATTLE 8, and inserting or reordering a member changes which scene loads.
	/// </summary>
	public enum GAME_SCENE
	{
		SPLASH,
		INTRO,
		MODULES,
		SYSTEM,

		GAME_TITLE,
		GAME_LOADING,
		GAME_INGAME,
		GAME_INGAME_UI,

		BATTLE,

		COLLECTION
	}
	
  //----------------------------------------------------------------------
  public enum INIT_STEP
  {
    /// <summary>
    /// Handled steps come in pairs: the plain step sends a request and moves to its _WAIT step,
    /// which polls for the reply every frame.
    /// </summary>
    SIMPLE_LOGIN,
    SIMPLE_LOGIN_WAIT,
    USERINFO,
    USERINFO_WAIT,
    ARMYINFO,
    ARMYINFO_WAIT,
    ITEMINFO,
    ITEMINFO_WAIT,
    BUINDINGINFO,
    BUINDINGINFO_WAIT,
    NEXTSCENE,
    LOAD_GAME,
    INGAME,
    INIT_BATTLE,
    INGAME_BATTLE,
    MAGICINFO,
    MAGICINFO_WAIT,

    SET_TEST_LEVEL,
    SET_TEST_LEVEL_WAIT,

    QUEST_INFO,
    QUEST_INFO_WAIT,
    SHOP_INFO,
    SHOP_INFO_WAIT,
    SEARCH_SUB_QUEST_INFO,
    SEARCH_SUB_QUEST_INFO_WAIT,
    FRIENDINFO,
    FRIENDINFO_WAIT,
    GAME_START_WAIT,

    MAIL_COUNT,
    MAIL_COUNT_WAIT,

    FULLSYNC_USERINFO,
    FULLSYNC_USERINFO_WAIT,
    FULLSYNC_RECOME_TOWN,
    HERO_COLLECTION
  }

  //----------------------------------------------------------------------
  //인스턴스
  private string m_strUDID = null;

  private static GameLoopManager s_Instance = null;
  /// <summary>
  /// On first access, looks for an existing GameLoopManager in the loaded scenes and, if there is
  /// none, creates a new GameObject carrying one, so callers get an instance rather than null.
  /// </summary>
  public static GameLoopManager instance
  {
      get
      {
          if (s_Instance == null)
          {
              s_Instance = FindObjectOfType(typeof(GameLoopManager)) as GameLoopManager;

              if (s_Instance == null)
              {
                  GameObject go = new GameObject("GameLoopManager");
                  s_Instance = go.AddComponent(typeof(GameLoopManager)) as GameLoopManager;
              }
          }

          return s_Instance;
      }
  }
      
  void OnApplicationQuit()
  {
    // After the cached reference is cleared, any later access goes through the find-or-create path
    // again.
    s_Instance = null;
  }

  //----------------------------------------------------------------------
  void Awake()
  {
    // Required because this component starts scene loads itself and must keep stepping after them.
    DontDestroyOnLoad(this);

    m_bGameLoaded = false;
    m_bAccountSocialPoint = false;

    // Only the editor assigns the UDID here; it is what the emulator login sends.
    if(Application.isEditor == true)
    {
      m_strUDID = SettingManager.instance.m_strTestUDID;
    }
  }

  //----------------------------------------------------------------------
  public void StartGame()
  {
    // Offline play skips the login and sync steps and goes straight to the town scenes.
    if(SettingManager.instance.m_eSetNetState == SettingManager.NETWORK.OFF_LINE)
    {
      // Both the hub-switch path and the login path end in the full sync; only the login path
      // sends a login first.
      m_eInit_Step = INIT_STEP.NEXTSCENE;
    }
    else if(SettingManager.instance.m_eDRATADEXHub == SettingManager.SWITCH.ON)
    {
      m_eInit_Step = INIT_STEP.FULLSYNC_USERINFO;
    }
    else
    {
      m_eInit_Step = INIT_STEP.SIMPLE_LOGIN;
    }
  }

  //----------------------------------------------------------------------
  void Update()
  {
    if(Input.GetKeyDown(KeyCode.Escape) == true)
    {
      // Runs before the switch in every step, and passes the current step so the handler can react
      // by phase.
      AndroidBackBtnManager.instance.AndroidBackBtnProcess( m_eInit_Step );
    }

    switch(m_eInit_Step)
    {
    case INIT_STEP.SIMPLE_LOGIN:
    {
      if(SettingManager.instance.m_eDRATADEXPassID == SettingManager.C2SHUB_PASS_ID.NONE)
      {
        // With no pass ID chosen the emulator login sends the UDID; otherwise the hub UID stored
        // at the pass ID's enum index in m_lHubUid is sent.
        EmulatorLoginPacket.instance.EmulatorLoginPacketSendMessage(m_strUDID);
      }
      else
      {
        PassHubLoginPacket.instance.PassHubLoginPacketSendMessage(SettingManager.instance.m_lHubUid[(int)SettingManager.instance.m_eDRATADEXPassID], 0, "0");
      }
      m_eInit_Step = INIT_STEP.SIMPLE_LOGIN_WAIT;
    }
    break;
    // Stays here until the chosen login packet reports success; nothing in this case leaves the
    // step on a failed reply.
    case INIT_STEP.SIMPLE_LOGIN_WAIT:
    {
      if(SettingManager.instance.m_eDRATADEXPassID == SettingManager.C2SHUB_PASS_ID.NONE)
      {
        if(EmulatorLoginPacket.instance.GetReceiveSuccessFlag() == true)
        {
          if(SettingManager.instance.m_eLevelTest == SettingManager.SWITCH.ON)
          {
            m_eInit_Step = INIT_STEP.SET_TEST_LEVEL;
            // This break leaves the switch, with the same effect as falling through to the outer
            // break.
            break;
          }
          else
          {
            m_eInit_Step = INIT_STEP.FULLSYNC_USERINFO;
          }
        }
      }
      else
      {
        if(PassHubLoginPacket.instance.GetReceiveSuccessFlag() == true)
        {
          if(SettingManager.instance.m_eLevelTest == SettingManager.SWITCH.ON)
          {
            m_eInit_Step = INIT_STEP.SET_TEST_LEVEL;
            break;
          }
          else
          {
            m_eInit_Step = INIT_STEP.FULLSYNC_USERINFO;
          }
        }
      }
    }
    break;

    case INIT_STEP.SET_TEST_LEVEL:
    {
      // Sends every test value from SettingManager in one packet; after success the flow joins the
      // same full sync as a normal login.
      TestModePacket.instance.TestModePacketSendMessage(SettingManager.instance.m_iTestLevel,
                                                      SettingManager.instance.m_iUserCoin,
                                                      SettingManager.instance.m_iUserGem,
                                                      SettingManager.instance.m_iUserTurn,
                                                      SettingManager.instance.m_iStaticQuestId,
                                                      SettingManager.instance.m_iStaticLevelQuestId,
                                                      SettingManager.instance.m_bInitPresentRecord,
                                                      SettingManager.instance.m_iStaticStageId,
                                                      SettingManager.instance.m_bAcceptAllianceFromFriends,
                                                      SettingManager.instance.m_iUserCoupon,
                                                      SettingManager.instance.m_iUserFriendShipPoint,
                                                      SettingManager.instance.m_iUserTrophyPoint,
                                                      SettingManager.instance.m_iUserMatchPoint);  
      m_eInit_Step = INIT_STEP.SET_TEST_LEVEL_WAIT;
    }
    break;

    case INIT_STEP.SET_TEST_LEVEL_WAIT:
    {
      if(TestModePacket.instance.GetReceiveSuccessFlag() == true)
      {
         m_eInit_Step = INIT_STEP.FULLSYNC_USERINFO;
      }
    }
    break;

    case INIT_STEP.FULLSYNC_USERINFO:
    {
      // FULLSYNC_USERINFO and FULLSYNC_RECOME_TOWN share one wait step and differ only in this
      // flag: true at startup, false when returning from battle.
      FullSyncPacket.instance.FullSyncPacketSendMessage(true);
      m_eInit_Step = INIT_STEP.FULLSYNC_USERINFO_WAIT;
    }
    break;

    case INIT_STEP.FULLSYNC_RECOME_TOWN:
      {
        FullSyncPacket.instance.FullSyncPacketSendMessage(false);
        m_eInit_Step = INIT_STEP.FULLSYNC_USERINFO_WAIT;
       }
    break;

    case INIT_STEP.FULLSYNC_USERINFO_WAIT:
    {
      if(FullSyncPacket.instance.GetReceiveSuccessFlag() == true)
      {
         m_eInit_Step = INIT_STEP.NEXTSCENE;
      }
    }
    break;

    //----------------------------------------------------------------------
    case INIT_STEP.NEXTSCENE:
    {
      SysComManager.instance.ViewDelayFrame("GameLoopManager.NEXTSCENE");
      Application.LoadLevel( (int)GAME_SCENE.GAME_INGAME );
      // The non-additive load replaces the current scenes with the town scene, and the additive
      // load adds the UI scene beside it rather than replacing it.
      Application.LoadLevelAdditive( (int)GAME_SCENE.GAME_INGAME_UI );  

      DRATADEXHub2Manager.instance.ClearFaceImageObjectList();
     
      // Time scale is reset here because a battle may have left the game paused or sped up, and
      // the town would otherwise run at that rate. The town starts idle: no screen of an earlier
      // load (a return to the title) holds its input.
      Time.timeScale = 1.0f;
      GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
      // LOAD_GAME then runs on the next Update instead of in this frame.
      m_eInit_Step = INIT_STEP.LOAD_GAME;    
    }
    break;
      
    case INIT_STEP.LOAD_GAME:
    {
      // Runs once per arrival in town. Online, the UI counters are read from UserManager's user
      // info and building data is loaded; offline, fixed display values are set and buildings are
      // not loaded.
      WorldManager.instance.Initialize();

      if(SettingManager.instance.m_eSetNetState == SettingManager.NETWORK.ON_LINE)
      {
        Game_Ui_Controller.instance.SetCoin(UserManager.instance.UserInfoValue.iUserCoin);
        Game_Ui_Controller.instance.SetGem(UserManager.instance.UserInfoValue.iUserGem);
        Game_Ui_Controller.instance.SetLevel(UserManager.instance.UserInfoValue.iUserLevel);
        Game_Ui_Controller.instance.SetCircle(UserManager.instance.UserInfoValue.iManaCrystalBuildingCount);
        Game_Ui_Controller.instance.SetExp(UserManager.instance.UserInfoValue.iUserExp);
        Game_Ui_Controller.instance.SetMana(UserManager.instance.UserInfoValue.iUserEnergy); 
        Game_Ui_Controller.instance.SetFarm(UserManager.instance.UserInfoValue.iFarmBuildingCount); 
        Game_Ui_Controller.instance.SetHuman(UserManager.instance.UserInfoValue.iTotalUnitsNumber); 
        Game_Ui_Controller.instance.SetMaxHuman(UserManager.instance.UserInfoValue.iMaxUnitsNumber); 
        Game_Ui_Controller.instance.SetBusiness(UserManager.instance.UserInfoValue.iBusinessBuildingCount); 

        Game_Ui_Controller.instance.Game_Start_Setting();

        WorldManager.instance.LoadBuildingInfo();
      }
      else
      {
        Game_Ui_Controller.instance.SetCoin(123456);
        Game_Ui_Controller.instance.SetGem(100);
        Game_Ui_Controller.instance.SetLevel(99); 
        Game_Ui_Controller.instance.SetExp(12345); 
        Game_Ui_Controller.instance.SetMana(123);   
        Game_Ui_Controller.instance.SetCircle(99); 
      }

      if(SettingManager.instance.GetTitleImageFlag() == true)
      {
        IntroManager.instance.DeleteInstance();
      }
         
      ModuleManager.instance.CallDRATADEXMercurySetUID();
  
      //트로피 타워 Scene전환시
      if((GameLoopManager.instance.GetNextTower() == false ) && (GameLoopManager.instance.GetOutTower() == false))
      {
        SysComManager.instance.HideDelayFrame("GameLoopManager.INIT_STEP.LOAD_GAME");
      }

      // The intro story is checked before the popups, and afterwards the step moves to INGAME,
      // which does nothing, so the machine idles until SetGameState is called.
      PlayIntro();
      PreViewPopUpUI();
      
      m_eInit_Step = INIT_STEP.INGAME;

      Boost_Item_Manager.instance.BoostTimerAnimationOnOff();
      ExpUp_Item_Manager.instance.ExpUpTimerAnimationOnOff();
    }
    break;
      
    case INIT_STEP.INGAME:
    {

    }
    break;

    //----------------------------------------------------------------------
    case INIT_STEP.INIT_BATTLE:
    {
      // Loads the battle scene non-additively, replacing both town and UI scenes, then idles in
      // INGAME_BATTLE.
      Application.LoadLevel((int)GAME_SCENE.BATTLE);

      m_eInit_Step = INIT_STEP.INGAME_BATTLE;
    }
    break;
      
    case INIT_STEP.INGAME_BATTLE:
    {

    }
    break;

    //----------------------------------------------------------------------
    case INIT_STEP.HERO_COLLECTION:
    {

    }
    break;
    }

  }

  //----------------------------------------------------------------------
  INIT_STEP m_eInit_Step = INIT_STEP.GAME_START_WAIT;

  /// <summary>
  /// Entry point other code uses to move the step machine; the new step takes effect on the next
  /// Update. It sets this class's step, not GameStateManager's state.
  /// </summary>
  public void SetGameState( INIT_STEP eInitStep )
  {
    m_eInit_Step = eInitStep;
  }
  
  public INIT_STEP GetGameState()
  {
    return m_eInit_Step;
  }

  /// <summary>
  /// Must be started as a coroutine; calling it directly runs none of its body. Time scale is set
  /// to 1 before the 0.1 second wait, so the wait lasts 0.1 real seconds, after which offline play
  /// goes straight to NEXTSCENE and online play resets the battle type to PVP and requests
  /// FULLSYNC_RECOME_TOWN, which leads on to NEXTSCENE once the sync succeeds.
  /// </summary>
  public IEnumerator EndBattleScheduleLoop()
  {  
    WinLose_Controller.instance.ClearExpUpItem();

    Time.timeScale = 1.0f;
    SysComManager.instance.ViewDelayFrame("GameLoopManager.EndeBattleScheduleLoop");
    yield return new WaitForSeconds(0.1f);

    if(SettingManager.instance.m_eSetNetState == SettingManager.NETWORK.OFF_LINE)
    {
      GameLoopManager.instance.SetGameState( GameLoopManager.INIT_STEP.NEXTSCENE );
    }
    else
    {
      FriendManager.instance.SetViewRankAniFlag(false);

      BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP;

      GameLoopManager.instance.SetGameState( GameLoopManager.INIT_STEP.FULLSYNC_RECOME_TOWN );
    }
  }

  /// <summary>
  /// Plain holders that live as long as this object does, so they carry values across scene loads;
  /// of them only the tower flags and m_bAccountSocialPoint are read in this class.
  /// </summary>
  bool m_bBattleLose = false;
  bool m_bViewStoryWorld = false;

  bool m_bNextTower = false;
  /// <summary>
  /// Public, so it can be changed directly as well as through SetOutTower.
  /// </summary>
  public bool m_bOutTower = false;
 
  bool m_bViewStoryReBattle = false;

  bool m_bViewPVP = false;
  
  bool m_bAccountSocialPoint = false;

  public void SetBattleLost( bool bFlag )
  { 
    m_bBattleLose = bFlag;
  }
  public bool GetBattleLost()
  {
    return m_bBattleLose;
  }

  public void SetViewStoryWorld( bool bFlag )
  { 
    m_bViewStoryWorld = bFlag;
  }
  public bool GetViewStoryWorld()
  {
    return m_bViewStoryWorld;
  }
  //----------------------------------------------------------------------
  public void SetNextTower( bool bFlag )
  { 
    m_bNextTower = bFlag;
  }
  public bool GetNextTower()
  {
    return m_bNextTower;
  }

  public void SetOutTower( bool bFlag )
  { 
    m_bOutTower = bFlag;
  }

  public bool GetOutTower()
  {
    return m_bOutTower;
  }
  //----------------------------------------------------------------------
  public void SetViewStoryReBattle(bool bFlag)
  {
    m_bViewStoryReBattle = bFlag;
  }

  public bool GetViewStoryReBattle()
  {
    return m_bViewStoryReBattle;
  }
      
  //----------------------------------------------------------------------
  public void SetViewPVP(bool bFlag)
  {
    m_bViewPVP = bFlag;
  }

  public bool GetViewPVP()
  {
    return m_bViewPVP;
  }
   
  //----------------------------------------------------------------------
  //타이틀 로딩
  bool m_bGameLoaded = false;

  /// <summary>
  /// Not to be confused with StartGame: this one only marks the game as loaded and loads the
  /// loading scene, and does not touch the step machine.
  /// </summary>
  public void GameStart()
  {
    m_bGameLoaded = true;
    Application.LoadLevel((int)GAME_SCENE.GAME_LOADING);
  }

  public bool GetGameLoadedFlag()
  {
    return m_bGameLoaded;
  }

  public void SetGameLoadedFlag(bool bFlag)
  {
    m_bGameLoaded = bFlag;
  }
  //----------------------------------------------------------------------
  void PreViewPopUpUI()
  {
    // Option info is sent only when the first-run check for this user key returns true.
    if(ValrefenPushManager.instance.CallDRATADEXFirstRun(UserManager.instance.GetUserKey()) == true)
    {
      OptionInfoSync.instance.OptionInfoSendMessage(false, false);
    }

    ModuleManager.instance.CallDRATADEXMercuryShowForNotice();

    ValrefenPushManager.instance.SetModuleLocalPushCheck( true );
    
    ModuleManager.instance.CallDRATADEXReviewReward();
      
    // The hub flag is cleared before the popup is shown, so it is shown once per flag set, and
    // only for guest users; the bars are hidden and any alert frame closed first.
    if(ModuleManager.instance.GetLebiGuestToHubVillage() == true)
    {
      if(DRATADEXHub2Manager.instance.IsGuest() == true)
      {
        ModuleManager.instance.SetLebiGuestToHubVillage(false);

        Game_Ui_Controller.instance.TopBar_Up_Button();
        Game_Ui_Controller.instance.LMainBar_Hide();
        Game_Ui_Controller.instance.SetPostBarView( false );   
        Game_Ui_Controller.instance.SetBarView( false );
        Game_Ui_Controller.instance.MainBar_Down_Button();   
              
        SysComManager.instance.HideAlertFrame();
        Popup_UI_Controller.instance.Set_Notice_Info( Popup_UI_Controller.Popup_Mode_Style.HUB_LOGIN_POPUP, 0 );
      }
    }    
    
    // While the flag is false the point packet is sent on each town load, and the flag is set only
    // for a new user. For example, node index 3 with main quest 1 at step 0 sets it; node index 3
    // with main quest 2 leaves it false, so the packet goes out again next load.
    if(m_bAccountSocialPoint == false)
    {
      QuestManager.QuestDto  mainQuestInfo = QuestManager.instance.GetMainQuestInfo();
      
      if(UserManager.instance.GetNowNodeIdx() == 0 || (mainQuestInfo.iStaticQuestId == 1 && mainQuestInfo.iQuestStep == 0))
      {
        GameLoopManager.instance.SetAccountSocialPoint(true);
      }
      
      TakePointPacket.instance.TakePointPacketSendMessage();
    }
    
    ValrefenGameCenterManager.instance.CallDRATADEXSoilderMasterAchievement();
    ValrefenGameCenterManager.instance.CheckCompleteLVAchivement();
  }
    
  //----------------------------------------------------------------------
  void PlayIntro()
  {
    // Node index 0 hides the bars and frames and enters story 1 with the background state set to
    // normal.
    if(UserManager.instance.GetNowNodeIdx() == 0)
    {
      Game_Ui_Controller.instance.SetStoryBackBarView( false );
      Game_Ui_Controller.instance.SetBarView(false);
      Game_Ui_Controller.instance.SetPostBarView( false );   
      Ui_Link.instance.m_UnderBar_Frame.gameObject.SetActive(false);
      Ui_Link.instance.m_Top_Frame.gameObject.SetActive(false);
      StoryManager.instance.SetBackGameState( StoryManager.BACKGROUND_GAMESTATE.GAME_NORMAL );
      StoryManager.instance.EnterStory(1);
    }
  }

  public void SetAccountSocialPoint( bool bFlag )
  { 
    m_bAccountSocialPoint = bFlag;
  }
  
  /// <summary>
  /// Getter for the same flag that SetAccountSocialPoint sets, despite the different name.
  /// </summary>
  public bool GetViewAccountSocialPoint()
  {
    return m_bAccountSocialPoint;
  }
}
