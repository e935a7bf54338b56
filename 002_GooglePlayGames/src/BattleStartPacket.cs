/*
 * Starts a battle on the server. Each send method fills the shared request header (command time,
 * battle type, boost use, equipped unit slots) plus the one block for its mode, queues the request
 * on NetProcManager, records the play type in BattleManager's PVE info and clears the success
 * flag. ReceiveMessage takes the reply text. On error code 0 it passes the whole reply to
 * BattleManager.SetBattleEnemyInfo and may move the game loop to battle initialization. On any
 * other code it restores screens and popups chosen by BattleManager's current battle type and
 * leaves the flag false. One shared instance survives scene loads.
 */
using UnityEngine;
using JsonFx.Json;
using System.Collections.Generic;

public class BattleStartPacket : MonoBehaviour
{
	private bool            m_bReceiveSuccessFlag;
	private static BattleStartPacket m_Instance = null;
    private int m_iStageTowerStaticId_Simulator = 0;

	#region CLASS_DEFINE
	/// <summary>
	/// Common request. Every mode block is constructed by its field initializer, so the blocks of
	/// the other modes are serialized with default values beside the one a send method fills.
	/// </summary>
	private class SendPacket
	{
		public long							iCommandTime;
		public int							iBattleType;
		public bool							bBattleBoostEnable;			// 부스터 아이템 사용 여부
		public List<ArmyManager.EquipUnitSlotDto>		equipUnitSlot_list	= new List<ArmyManager.EquipUnitSlotDto>();
        public BattleGroundInfo                         battleGround        = new BattleGroundInfo();
        public BattleArenaInfo                          battleArena         = new BattleArenaInfo();
        public BattleScenarioInfo                       battleScenario      = new BattleScenarioInfo();
        public BattleFriendInfo                         battleFriend        = new BattleFriendInfo();
        public BattleStageEventInfo                     battleStageEvent    = new BattleStageEventInfo();       // 이벤트
        public BattleStageTowerInfo                     battleStageTower    = new BattleStageTowerInfo();       // 타워
	}

	/// <summary>
	/// Filled by the field-boss send method. Its alliesUnit_map is replaced by the caller's
	/// dictionary reference, so later changes to that dictionary are visible through the packet
	/// object.
	/// </summary>
	public class BattleGroundInfo
	{
		public int 									iEnemyUserId;
		public bool 								bDumy;
		public Dictionary<int, ArmyManager.AlliesUnitDto>	alliesUnit_map		= new Dictionary<int, ArmyManager.AlliesUnitDto>();
	}
    private class BattleArenaInfo
    {
        public int                                  iArenaId;
        public bool                                 bDumy;
        public int                                  iEnemyUserId;
        public Dictionary<int, ArmyManager.AlliesUnitDto>   alliesUnit_map      = new Dictionary<int, ArmyManager.AlliesUnitDto>();
    }
    private class BattleScenarioInfo
    {
        public int                                  iStaticStageId;
        public Dictionary<int, ArmyManager.AlliesUnitDto>   alliesUnit_map      = new Dictionary<int, ArmyManager.AlliesUnitDto>();
    }
    private class BattleFriendInfo
    {
        public int                                  iFriendUserId;
        public Dictionary<int, ArmyManager.AlliesUnitDto>   alliesUnit_map      = new Dictionary<int, ArmyManager.AlliesUnitDto>();
    }
    private class BattleStageEventInfo         // 이벤트
    {
        public int                                  iStaticStageEventId;
        public Dictionary<int, ArmyManager.AlliesUnitDto>   alliesUnit_map      = new Dictionary<int, ArmyManager.AlliesUnitDto>();
    }

    private class BattleStageTowerInfo         // 타워
    {
        public int                                  iStaticTowerId;
        public int                                  iStaticStageTowerId;
        public Dictionary<int, ArmyManager.AlliesUnitDto>   alliesUnit_map      = new Dictionary<int, ArmyManager.AlliesUnitDto>();
    }

	/// <summary>
	/// Public so the whole reply can be handed to BattleManager.SetBattleEnemyInfo. An iErrorCode
	/// of 0 is the only value this class treats as success.
	/// </summary>
	public class ReceivePacket
	{
		public int							iErrorCode;
		public string						szErrorMsg			= string.Empty;		// 오류시 메시지
		public ArmyManager.EnemyDto					enemy		= new ArmyManager.EnemyDto();
		public List<BattleManager.WaveDto>			wave_list	= new List<BattleManager.WaveDto>();        
        public rewardListForEachWaveInfo            resBattleScenario = new rewardListForEachWaveInfo();    
        public rewardListForEachWaveInfo            resBattleStageEvent = new rewardListForEachWaveInfo();    // 이벤트
        public ressBattleTowerInfo                  resBattleStageTower = new ressBattleTowerInfo();          // 타워
	}

    public class rewardListForEachWaveInfo
    {
        public List<List<TreasureManager.RewardDto>> rewardListForEachWave = new List<List<TreasureManager.RewardDto>>();
    }

    public class ressBattleTowerInfo        //타워
    {
        public int iScore ;
        public int iStar ;
        public int iRound ;
        public int iStatus;
        public List<BattleManager.StageOptionDto>  stageOption_list = new List<BattleManager.StageOptionDto>();
    }

    public class resBattleGroundInfo
	{
		public int                              iBirthstoneType;
		public int                              iNormalDropRate;
		public int                              iHeroDropRate;
	}
	#endregion

	#region INSTANCE & FUNCTION

    /// <summary>
    /// Reuses a component already in the scene when one exists and otherwise creates a new
    /// GameObject holding one, so callers get an instance even if none was placed in the scene.
    /// </summary>
    public static BattleStartPacket instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = FindObjectOfType(typeof(BattleStartPacket)) as BattleStartPacket;
				if (m_Instance == null)
				{
					GameObject go = new GameObject("BattleStartPacket");
					m_Instance = go.AddComponent(typeof(BattleStartPacket)) as BattleStartPacket;
				}
			}
			return m_Instance;
		}
	}
	
	void OnApplicationQuit()
	{
		m_Instance = null;
	}
	
	void Awake()
	{
		// DontDestroyOnLoad keeps this object, and with it the success flag, alive across scene
		// loads. Only OnApplicationQuit drops the cached reference.
		DontDestroyOnLoad(this);
		m_bReceiveSuccessFlag  = false;
	}
	
	public bool GetReceiveSuccessFlag()
	{
		return m_bReceiveSuccessFlag;
	}
	
    // 필드 보스전
	public void ForGroundBattleStartPacketSendMessage(long iEnemyUserId, Dictionary<int, ArmyManager.AlliesUnitDto> listAlliesUnit, bool bDumy, List<ArmyManager.EquipUnitSlotDto> stEquipUnitSlotDto)
	{
		// Sends a PvP start against iEnemyUserId with the caller's unit map and equip slots. bDumy
		// is passed through unchanged.
		SendPacket sendPacket = new SendPacket();

		sendPacket.iCommandTime                 = UserManager.instance.GetCommandTime();
		sendPacket.iBattleType                  = (int) BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP;
		sendPacket.bBattleBoostEnable           = Boost_Item_Manager.instance.GetUseBoostCheck();
        // Explicit long-to-int cast: in the default unchecked context, an id above int.MaxValue
        // keeps only its low 32 bits.
        sendPacket.battleGround.iEnemyUserId    = (int)iEnemyUserId;
        sendPacket.battleGround.alliesUnit_map  = listAlliesUnit;
        sendPacket.battleGround.bDumy           = bDumy;
        sendPacket.equipUnitSlot_list           = stEquipUnitSlotDto;

        // With post use off, the packet is serialized to a JSON string here. With it on, the
        // object itself is handed to NetProcManager. Every send method in this class repeats this
        // choice.
        if (SettingManager.instance.GetPostUse() == false)
        {
            string sendMessage = JsonWriter.Serialize(sendPacket);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.BATTLE_START, sendMessage);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.BATTLE_START, sendPacket);
        }

        // FIRST_PLAY makes ReceiveMessage switch the game loop to battle initialization on
        // success. This method takes no play type, so it always reports a first play.
        BattleManager.instance.PveBattleInfoValue.ePveType = BattleManager.PVE_TYPE.FIRST_PLAY;

		// Cleared after queuing, so GetReceiveSuccessFlag reads false until ReceiveMessage sees
		// error code 0 for this request.
		m_bReceiveSuccessFlag = false;
	}

	
    public void ForArenaBattleStartPacketSendMessage(int iArenaId, Dictionary<int, ArmyManager.AlliesUnitDto> listAlliesUnit, List<ArmyManager.EquipUnitSlotDto> stEquipUnitSlotDto)
    {
        // The opponent comes from FriendManager's stored enemy info rather than from a parameter,
        // so that info must be set before this call.
        ArmyManager.EnemyDto _stEnemyDto = FriendManager.instance.GetEnemyUserInfo();


        SendPacket sendPacket = new SendPacket();

        sendPacket.iCommandTime = UserManager.instance.GetCommandTime();
        sendPacket.iBattleType = (int)BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA;  //1;
        sendPacket.bBattleBoostEnable = Boost_Item_Manager.instance.GetUseBoostCheck();
        sendPacket.battleArena.iArenaId = iArenaId;

        // Only iInflowType 1 marks the opponent as a dummy. Every other value sends false.
        if (_stEnemyDto.iInflowType == 1)           // 랭킹정보에서 들어왔을 경우
            sendPacket.battleArena.bDumy = true;
        else
            sendPacket.battleArena.bDumy = false;

        // Same narrowing cast as the field-boss method: an id above int.MaxValue keeps only its
        // low 32 bits.
        sendPacket.battleArena.iEnemyUserId = (int)_stEnemyDto.iEnemyUserId;

        sendPacket.battleArena.alliesUnit_map = listAlliesUnit;
        sendPacket.equipUnitSlot_list = stEquipUnitSlotDto;

        if (SettingManager.instance.GetPostUse() == false)
        {
            string sendMessage = JsonWriter.Serialize(sendPacket);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.BATTLE_START, sendMessage);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.BATTLE_START, sendPacket);
        }

        BattleManager.instance.PveBattleInfoValue.ePveType = BattleManager.PVE_TYPE.FIRST_PLAY;

        m_bReceiveSuccessFlag = false;
    }

    /// <summary>
    /// Sends a scenario stage start. The play type defaults to FIRST_PLAY and decides, on both send
    /// and receive, whether a new battle is initialized.
    /// </summary>
    public void ForScenarioBattleStartPacketSendMessage(int iStaticStageId, List<ArmyManager.EquipUnitSlotDto> stEquipUnitSlotDto, Dictionary<int, ArmyManager.AlliesUnitDto> listAlliesUnit, BattleManager.PVE_TYPE ePvePlayType=BattleManager.PVE_TYPE.FIRST_PLAY)
    {
        SendPacket sendPacket = new SendPacket();

        sendPacket.iCommandTime = UserManager.instance.GetCommandTime();
        sendPacket.iBattleType = (int)BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE; //2;
        sendPacket.bBattleBoostEnable = Boost_Item_Manager.instance.GetUseBoostCheck();
        sendPacket.battleScenario.iStaticStageId = iStaticStageId;

        sendPacket.battleScenario.alliesUnit_map = listAlliesUnit;
        sendPacket.equipUnitSlot_list = stEquipUnitSlotDto;

        if (SettingManager.instance.GetPostUse() == false)
        {
            string sendMessage = JsonWriter.Serialize(sendPacket);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.BATTLE_START, sendMessage);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.BATTLE_START, sendPacket);
        }

        // The play type is always stored for ReceiveMessage. The stage id and unit map are stored
        // only for FIRST_PLAY, so any other play type keeps the values saved by the last first
        // play.
        BattleManager.instance.PveBattleInfoValue.ePveType = ePvePlayType;
        if (ePvePlayType == BattleManager.PVE_TYPE.FIRST_PLAY)
        {
            BattleManager.instance.PveBattleInfoValue.iStageId = iStaticStageId;
            BattleManager.instance.PveBattleInfoValue.listUnitInfo = listAlliesUnit;
        }

        m_bReceiveSuccessFlag = false;
    }

    #region 이벤트
    /// <summary>
    /// Same flow as the scenario method, but the stage id goes into the event block and the battle
    /// type is STAGE_EVENT.
    /// </summary>
    public void ForStageEventBattleStartPacketSendMessage(int iStaticStageId, List<ArmyManager.EquipUnitSlotDto> stEquipUnitSlotDto, Dictionary<int, ArmyManager.AlliesUnitDto> listAlliesUnit, BattleManager.PVE_TYPE ePvePlayType = BattleManager.PVE_TYPE.FIRST_PLAY)
    {
        SendPacket sendPacket = new SendPacket();

        sendPacket.iCommandTime = UserManager.instance.GetCommandTime();
        sendPacket.iBattleType = (int)BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT;    //4
        sendPacket.bBattleBoostEnable = Boost_Item_Manager.instance.GetUseBoostCheck();
        sendPacket.battleStageEvent.iStaticStageEventId = iStaticStageId;

        sendPacket.battleStageEvent.alliesUnit_map = listAlliesUnit;
        sendPacket.equipUnitSlot_list = stEquipUnitSlotDto;

        if (SettingManager.instance.GetPostUse() == false)
        {
            string sendMessage = JsonWriter.Serialize(sendPacket);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.BATTLE_START, sendMessage);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.BATTLE_START, sendPacket);
        }

        // As in the scenario method, only FIRST_PLAY overwrites the stored stage id and unit map.
        BattleManager.instance.PveBattleInfoValue.ePveType = ePvePlayType;
        if (ePvePlayType == BattleManager.PVE_TYPE.FIRST_PLAY)
        {
            BattleManager.instance.PveBattleInfoValue.iStageId = iStaticStageId;
            BattleManager.instance.PveBattleInfoValue.listUnitInfo = listAlliesUnit;
        }

        m_bReceiveSuccessFlag = false;
    }
    #endregion

    #region 친구와의 대전
    public void ForFriendBattleStartPacketSendMessage(long iFriendUserId, List<ArmyManager.EquipUnitSlotDto> stEquipUnitSlotDto, Dictionary<int, ArmyManager.AlliesUnitDto> listAlliesUnit)
    {
        // Friend battles always report FIRST_PLAY, and the friend's id is narrowed from long to
        // int for the request.
        SendPacket sendPacket = new SendPacket();

        sendPacket.iCommandTime = UserManager.instance.GetCommandTime();
        sendPacket.iBattleType = (int)BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND;      //3;
        sendPacket.bBattleBoostEnable = Boost_Item_Manager.instance.GetUseBoostCheck();
        sendPacket.battleFriend.iFriendUserId = (int)iFriendUserId;

        sendPacket.battleFriend.alliesUnit_map = listAlliesUnit;
        sendPacket.equipUnitSlot_list = stEquipUnitSlotDto;

        // The friend id is registered with ValrefenPushManager before the start request is queued.
        ValrefenPushManager.instance.CallDRATADEXSetServerPushFriendId(iFriendUserId);

        if (SettingManager.instance.GetPostUse() == false)
        {
            string sendMessage = JsonWriter.Serialize(sendPacket);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.BATTLE_START, sendMessage);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.BATTLE_START, sendPacket);
        }

        BattleManager.instance.PveBattleInfoValue.ePveType = BattleManager.PVE_TYPE.FIRST_PLAY;

        m_bReceiveSuccessFlag = false;
    }
    #endregion

    #region 타워
    /// <summary>
    /// Sends an unlimited-tower start identified by both the tower id and the stage tower id.
    /// </summary>
    public void ForTowerBattleStartPacketSendMessage(int iStaticTowerId, int iStaticStageTowerId, List<ArmyManager.EquipUnitSlotDto> stEquipUnitSlotDto, Dictionary<int, ArmyManager.AlliesUnitDto> listAlliesUnit, BattleManager.PVE_TYPE ePvePlayType = BattleManager.PVE_TYPE.FIRST_PLAY)
    {
        SendPacket sendPacket = new SendPacket();

        sendPacket.iCommandTime = UserManager.instance.GetCommandTime();
        sendPacket.iBattleType = (int)BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER;    //5
        sendPacket.bBattleBoostEnable = Boost_Item_Manager.instance.GetUseBoostCheck();
        sendPacket.battleStageTower.iStaticTowerId = iStaticTowerId;
        sendPacket.battleStageTower.iStaticStageTowerId = iStaticStageTowerId;

        sendPacket.battleStageTower.alliesUnit_map = listAlliesUnit;
        sendPacket.equipUnitSlot_list = stEquipUnitSlotDto;

        m_iStageTowerStaticId_Simulator = iStaticStageTowerId;

        if (SettingManager.instance.GetPostUse() == false)
        {
            string sendMessage = JsonWriter.Serialize(sendPacket);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.BATTLE_START, sendMessage);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.BATTLE_START, sendPacket);
        }

        // Unlike the scenario and event methods, a tower first play also stores the equip slot
        // list, and iStageId receives the stage tower id, not the tower id.
        BattleManager.instance.PveBattleInfoValue.ePveType = ePvePlayType;
        if (ePvePlayType == BattleManager.PVE_TYPE.FIRST_PLAY)
        {
            BattleManager.instance.PveBattleInfoValue.iStageId = iStaticStageTowerId;
            BattleManager.instance.PveBattleInfoValue.listEquipUnitSlot = stEquipUnitSlotDto;
            BattleManager.instance.PveBattleInfoValue.listUnitInfo = listAlliesUnit;
        }

        m_bReceiveSuccessFlag = false;
    }
    #endregion

    /// <summary>
    /// Handles the battle-start reply. The decisions below read BattleManager's current battle type
    /// and play type, which the send methods and the rest of the game set beforehand.
    /// </summary>
    public void ReceiveMessage(string strMessage)
    {
        ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

        if (receivePacket.iErrorCode == 0)
        {
            m_bReceiveSuccessFlag = true;
            // The whole reply, including enemy, waves and per-mode results, is handed over before
            // any game-state change.
            BattleManager.instance.SetBattleEnemyInfo(receivePacket);

            // Any first play starts battle initialization, and a tower battle starts it for every
            // play type. Example: a scenario RESTART_PLAY succeeds with the flag true but no
            // game-state change here, while a tower RESTART_PLAY still reaches INIT_BATTLE.
            if (BattleManager.instance.PveBattleInfoValue.ePveType == BattleManager.PVE_TYPE.FIRST_PLAY)		// 첫 전투 -> 전투 초기화
            {
                GameLoopManager.instance.SetGameState(GameLoopManager.INIT_STEP.INIT_BATTLE);
            }
            else if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER)            //타워
            {
                GameLoopManager.instance.SetGameState(GameLoopManager.INIT_STEP.INIT_BATTLE);
            }

        }
        else
        {
            // Item-slot and unit-slot limit errors lead back to the screen the battle was launched
            // from, chosen by battle type. For a tower battle the branch order decides:
            // RESTART_PLAY gets a fixed error code, and any other tower play falls into the last
            // branch.
            if (receivePacket.iErrorCode == ModuleManager.instance.GetItemLimitError() || receivePacket.iErrorCode == ModuleManager.instance.GetUnitLimitError())
            {
                if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE)
                {
                    #region BATTLE_TYPE_STAGE

                    // Stage battles rebuild the story stage scroll at StoryMapManager's current
                    // node, show the scenario back controls and the game tip, and then open the
                    // BATTLE_LIMIT popup matching the error.
                    Total_Scroll_Manager.instance.Destroy_Card();

                    Game_Ui_Controller.instance.m_N_Out_Main_Frame.SetActive(false);
                    GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_STORYMAP_SCROLL_MODE);

                    Total_Scroll_Manager.instance.Create_Story_Stage_Scroll(StoryMapManager.instance.GetNodeNumber(), true, true);  //시나리오 
                    Ui_Link.instance.m_Scenario_Scroll_Back.gameObject.SetActive(true);
                    Ui_Link.instance.m_Scenario_Back_Button.gameObject.SetActive(true);

                    StoryMapManager.instance.SetGameTip(true);

                    if (receivePacket.iErrorCode == ModuleManager.instance.GetItemLimitError())
                    {   // 물품 슬롯이 꽉찼을 경우 
                        Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.BATTLE_LIMIT_ITEM_SLOT, 0);
                    }
                    else if (receivePacket.iErrorCode == ModuleManager.instance.GetUnitLimitError())
                    {   // 유닛 슬롯이 꽉찼을 경우
                        Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.BATTLE_LIMIT_UNIT_SLOT, 0);
                    }

                    #endregion
                }
                else if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT)
                {
                    #region BATTLE_TYPE_STAGE_EVENT

                    // Event battles follow the stage steps but rebuild the event stage scroll
                    // instead.
                    Total_Scroll_Manager.instance.Destroy_Card();

                    Game_Ui_Controller.instance.m_N_Out_Main_Frame.SetActive(false);
                    GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_STORYMAP_SCROLL_MODE);

                    Total_Scroll_Manager.instance.Create_Event_Stage_Scroll(true);  //이벤트 
                    Ui_Link.instance.m_Scenario_Scroll_Back.gameObject.SetActive(true);
                    Ui_Link.instance.m_Scenario_Back_Button.gameObject.SetActive(true);

                    StoryMapManager.instance.SetGameTip(true);

                    if (receivePacket.iErrorCode == ModuleManager.instance.GetItemLimitError())
                    {   // 물품 슬롯이 꽉찼을 경우
                        Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.BATTLE_LIMIT_ITEM_SLOT, 0);
                    }
                    else if (receivePacket.iErrorCode == ModuleManager.instance.GetUnitLimitError())
                    {   // 유닛 슬롯이 꽉찼을 경우
                        Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.BATTLE_LIMIT_UNIT_SLOT, 0);
                    }

                    #endregion
                }
                else if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
                {
                    #region BATTLE_TYPE_HERO_BATTLE

                    // Hero battles follow the same steps with the hero stage scroll, which takes
                    // no arguments.
                    Total_Scroll_Manager.instance.Destroy_Card();

                    Game_Ui_Controller.instance.m_N_Out_Main_Frame.SetActive(false);
                    GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_STORYMAP_SCROLL_MODE);

                    Total_Scroll_Manager.instance.Create_Hero_Stage_Scroll();
                    Ui_Link.instance.m_Scenario_Scroll_Back.gameObject.SetActive(true);
                    Ui_Link.instance.m_Scenario_Back_Button.gameObject.SetActive(true);

                    StoryMapManager.instance.SetGameTip(true);

                    if (receivePacket.iErrorCode == ModuleManager.instance.GetItemLimitError())
                    {   // 물품 슬롯이 꽉찼을 경우
                        Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.BATTLE_LIMIT_ITEM_SLOT, 0);
                    }
                    else if (receivePacket.iErrorCode == ModuleManager.instance.GetUnitLimitError())
                    {   // 유닛 슬롯이 꽉찼을 경우
                        Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.BATTLE_LIMIT_UNIT_SLOT, 0);
                    }

                    #endregion
                }
                else if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP ||
                         BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA)
                {                
                    // PvP and arena also remove the popup card, switch the BGM and hide both main
                    // frames. They then use the plain ITEM/UNIT_LIMIT popups rather than the
                    // BATTLE_LIMIT ones.
                    Total_Scroll_Manager.instance.Destroy_Card();
                    Ui_Link.instance.Destroy_Popup_Card();
                    Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_INFANTASY, Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);                                       
                    Game_Ui_Controller.instance.m_N_In_Main_Frame.SetActive(false);
                    Game_Ui_Controller.instance.m_N_Out_Main_Frame.SetActive(false);

                    // The state is set to NORMAL first and then to NORMAL_POPUP, so both
                    // transitions run in that order before the popup opens.
                    GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
                    Game_Ui_Controller.instance.MainBar_Down_Button();
                    Game_Ui_Controller.instance.TopBar_Up_Button();
                    Game_Ui_Controller.instance.LMainBar_Hide();

                    GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);

                    if (receivePacket.iErrorCode == ModuleManager.instance.GetItemLimitError())
                    {   // 물품 슬롯이 꽉찼을 경우 
                        Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.ITEM_LIMIT_SLOT, 0);
                    }
                    else if (receivePacket.iErrorCode == ModuleManager.instance.GetUnitLimitError())
                    {   // 유닛 슬롯이 꽉찼을 경우
                        Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.UNIT_LIMIT_SLOT, 0);
                    }
                }
                else if (BattleManager.instance.PveBattleInfoValue.ePveType == BattleManager.PVE_TYPE.RESTART_PLAY &&
                         BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER)       //타워
                {                    
                    // Tower replay with a limit error: only this fixed code is passed to
                    // ViewErrorCheck, and no screen is rebuilt.
                    SysComManager.instance.ViewErrorCheck(12302);       // '해당 타워는 대전에서만 이용할 수 있습니다.' 출력하기.
                }
                else
                {
                    // All remaining battle types, including friend battles and tower plays other
                    // than RESTART_PLAY, return to the main view. They also clear the unit-setting
                    // equip images, then pass through NORMAL to NORMAL_POPUP before the plain
                    // limit popup.
                    Total_Scroll_Manager.instance.Destroy_Card();
                    Total_Scroll_Manager.instance.Destroy_Unit_Setting_EquipImage();
                    Game_Ui_Controller.instance.m_N_Out_Main_Frame.SetActive(false);
                    GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
                    Game_Ui_Controller.instance.MainBar_Down_Button();
                    Game_Ui_Controller.instance.TopBar_Up_Button();
                    Game_Ui_Controller.instance.LMainBar_Hide();

                    GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);

                    if (receivePacket.iErrorCode == ModuleManager.instance.GetItemLimitError())
                    {   // 물품 슬롯이 꽉찼을 경우
                        Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.ITEM_LIMIT_SLOT, 0);
                    }
                    else if (receivePacket.iErrorCode == ModuleManager.instance.GetUnitLimitError())
                    {   // 유닛 슬롯이 꽉찼을 경우
                        Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.UNIT_LIMIT_SLOT, 0);
                    }
                }
            }
            else
            {
                // Only errors other than the two limit errors clear the back-button battle-start
                // flag.
                AndroidBackBtnManager.instance.SetBattleStartFlag(false);

                // 전투 참가 조건을 충족시키지 않을 경우    
                if (receivePacket.iErrorCode == 16009 || receivePacket.iErrorCode == 16010 || receivePacket.iErrorCode == 16011 ||
                    receivePacket.iErrorCode == 16012 || receivePacket.iErrorCode == 16013)
                {
                    // 스테이지 인 경우
                    if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE || BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT
                        || (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE))        // 영웅전
                    {
                        // For these five codes, only stage, event and hero battles get alert 5009
                        // with the delay frame hidden. Other battle types show nothing more for
                        // these codes.
                        SysComManager.instance.ViewAlertFrame(5009, SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON, SysComManager.ALERTERROR_TYPE.INGAMEERROR);
                        SysComManager.instance.HideDelayFrame(null, false);
                    }
                }
                else
                {
                    // Every other code goes to the generic error display.
                    SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
                }
            }

            // Every error path ends with the flag false, so GetReceiveSuccessFlag reports failure
            // until a later send gets code 0.
            m_bReceiveSuccessFlag = false;
        }
    }

	#endregion
}
