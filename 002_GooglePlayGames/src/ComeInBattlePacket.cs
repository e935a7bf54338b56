/*
 * Sends the "come in battle" request and applies the server's reply. One persistent component
 * builds a packet stamped with the client command time and queues it through NetProcManager,
 * either as a JSON string or as the packet object depending on the post setting. The reply string
 * later reaches ReceiveMessage. On success it updates user, ranking, timer, shop and tower data,
 * then picks a UI path from the current game state and the re-battle arguments stored at send
 * time. Every send clears the success flag, and only an error-free reply sets it again.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;





public class ComeInBattlePacket : MonoBehaviour 
{
	
	private static ComeInBattlePacket s_Instance = null;
	/// <summary>
	/// Lazily resolves the singleton: it reuses a component already in the scene, or creates a new
	/// GameObject to host one.
	/// </summary>
	public static ComeInBattlePacket instance 
	{
		get{
			if( s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(ComeInBattlePacket)) as ComeInBattlePacket;
				if(s_Instance == null)
				{
					GameObject container = new GameObject("ComeInBattlePacket");
					s_Instance = container.AddComponent(typeof(ComeInBattlePacket)) as ComeInBattlePacket;
				}
			}
			return s_Instance;
		}
		
	}
	
	
	void OnApplicationQuit()
	{
		// Clears the static reference on quit, so the next access to instance searches the scene
		// or creates a component again.
		s_Instance = null;
	}
	private bool m_bReceiveSuccessFlag;
	/// <summary>
	/// ReBattleFlag and ReArenaID are written by the send method and read by ReceiveMessage, so
	/// each reply is handled with the arguments of the most recent send.
	/// </summary>
	private bool ReBattleFlag;
	private int ReArenaID;
	
	void Awake()
	{
		// Keeps the component alive across scene loads, so the reply reaches the same instance
		// that stored the send arguments.
		DontDestroyOnLoad(this);
		m_bReceiveSuccessFlag = false;
	}
	
	// 메시지 리퀘스트++
	private class SendPacket
	{
		public long 			iCommandTime;			// 클라이언트 시간
	}
	
	/// <summary>
	/// With the defaults (ArenaID 0, ReBattle false) this is a plain entry. ReBattle true with a
	/// nonzero ArenaID makes the reply reopen that arena's lobby and start an enemy search.
	/// </summary>
	public void ComeInBattlePacketSendMessage(int ArenaID=0,bool ReBattle = false)
	{
		SendPacket cSendPacket = new SendPacket();
		cSendPacket.iCommandTime = UserManager.instance.GetCommandTime() ;

		ReBattleFlag = ReBattle;
		ReArenaID = ArenaID;
		
		// When post mode is off, the packet is serialised to JSON here; when it is on, the object
		// itself is handed to the post queue.
		if(SettingManager.instance.GetPostUse() == false)
		{
			string szJsonMessage = JsonWriter.Serialize(cSendPacket);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.COME_IN_BATTLE, szJsonMessage);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.COME_IN_BATTLE, cSendPacket);	
		}
		
		// Resetting after queuing means GetReceiveSuccessFlag reads false until a successful reply
		// for this request arrives.
		m_bReceiveSuccessFlag = false;
	}
	// 메시지 리퀘스트--
	
	// 메시지 리시브++
	private class ReceivePacket
	{
		public int 				iErrorCode;				// 0 : 성공, 1 : 클라이언트 시간 에러 재접속(시간이 어긋났을때 다시 게임 시작) ,2 : 리시브 실패
		public string 			szErrorMsg = string.Empty;
		public int 				iStraightVictoriesInArena;//한라인승수
		public int 				iAtt;
		public int 				iHp;
		public int 				iFreeBattleCoupon;
		public bool				bExistRankReward;
		public List<RankingManager.UserArenaRanking> userRanking_list = new List<RankingManager.UserArenaRanking>();
		public UserManager.UserDto 			user = new UserManager.UserDto();
		public TimerManager.RankingTimerDto rankingTimer = new TimerManager.RankingTimerDto();
		public List<RankingManager.TowerInfoDto> towerInfo_list = new List<RankingManager.TowerInfoDto>();
		
	}
	
	public void ReceiveMessage( string strMessage ) 
	{
		ReceivePacket cReceive = JsonReader.Deserialize<ReceivePacket>(strMessage);
		
		// 에러 없음
		if( cReceive.iErrorCode == (int)ErrorManager.ERROR_CODE.ERROR_CODE_NONE )
		{
			m_bReceiveSuccessFlag = true;
			// The reply's user object replaces the stored user info as a whole.
			UserManager.instance.UserInfoValue = cReceive.user;
			ValrefenPushManager.instance.SetHeroBattleRankingTimer(cReceive.rankingTimer.iRankingDateTo);
			RankingShopManager.instance.SetRankShopReward (cReceive.bExistRankReward);
			RankingManager.instance.SetComeInBattleArenaInfo(cReceive.iAtt,cReceive.iHp, cReceive.iStraightVictoriesInArena, cReceive.iFreeBattleCoupon);
			RankingManager.instance.SetComeInBattleUserRankList(cReceive.userRanking_list);
			RankingManager.instance.SetTowerInfo(cReceive.towerInfo_list);


			// Only the first matching branch runs: GetOutTower is consulted only when the state is
			// neither the tower lobby nor the battle arena.
			if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BATTLE_LOBBY_TOWER)
			{
				Total_Scroll_Manager.instance.Destroy_Card();
				Total_Scroll_Manager.instance.Destroy_Unit_Setting_EquipImage();
				
				Game_Ui_Controller.instance.m_N_Out_Main_Frame.SetActive(false);
				Game_Ui_Controller.instance.m_N_In_Main_Frame.SetActive(true);
				Game_Ui_Controller.instance.m_N_No_Have_Text.gameObject.SetActive(false);
				Game_Ui_Controller.instance.m_N_In_Main_Menu.gameObject.SetActive(true);
				Game_Ui_Controller.instance.m_N_In_Battle_Arena.gameObject.SetActive(true);
				Total_Scroll_Manager.instance.Create_Stage_Tower_Scroll_Frame();
				Game_Ui_Controller.instance.Menu_Bar_Option_Setting((int)Game_Ui_Controller.SCROLL_TYPE.MENU_STAGE_TOWER);
				// The tower lobby always shows the arena table with static ID 4, whatever ArenaID
				// was sent.
				ViewArenaLobby_Manager.instance.ShowViewArenaLobby(TableManager.instance.GetArenaTableOnStaticID(4));
				ModuleManager.instance.SetInfinityTowerMenu(false);
			}
			else if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BATTLE_ARENA)
			{
				if(!ReBattleFlag)
				{
					Total_Scroll_Manager.instance.Create_Battle_Arena_Scroll_Frame();
					Game_Ui_Controller.instance.Set_Open_In_Menu_Bar((int)Game_Ui_Controller.SCROLL_TYPE.MENU_ARENA);
					
					// Sums iWinCount over every ranking entry; for example, entries with 3 and 5
					// wins give 8, and an empty list gives 0.
					int HeroWinScore = 0;
					for(int i=0; i<cReceive.userRanking_list.Count; i++)
					{
						HeroWinScore += cReceive.userRanking_list[i].iWinCount;
					}
					
					RankingShopManager.instance.RankShopTimer (cReceive.rankingTimer);
					Game_Ui_Controller.instance.m_N_In_PVP_Menu.GetComponent<Hero_Battle_Setting>().Set_Hero_Battle(HeroWinScore , cReceive.iStraightVictoriesInArena );
				}
				else
				{
					//다시 도전시 ID값을 가지고 있음
					if(ReArenaID != 0)
					{
						// With ReBattle true but ArenaID 0, this branch does nothing at all.
						ArenaTable cArenaTable = TableManager.instance.GetArenaTableOnStaticID(ReArenaID);
						RankingManager.instance.SetViewArenaID(ReArenaID);
						ViewArenaLobby_Manager.instance.ShowViewArenaLobby(cArenaTable);
						// Starts the enemy search for the same arena right after showing its
						// lobby; SearchGroundPacket handles that reply.
						SearchGroundPacket.instance.SearchGroundPacketSendMessage(ReArenaID);
					}
				}
			}
			else if(GameLoopManager.instance.GetOutTower() == true)//탑에서 나올시
			{
				// RankingManager 값 다시 세팅
				ComeInTowerPacket.instance.ComeInTowerPacketSendMessage();
				// The tower request queued just above is not awaited before this lobby is shown.
				ViewArenaLobby_Manager.instance.ShowViewArenaLobby(TableManager.instance.GetArenaTableOnStaticID(4));
			}
		}
		// 에러
		else 
		{
			m_bReceiveSuccessFlag = false;
			// Any nonzero code is passed to the shared error display, and none of the reply's data
			// is applied.
			SysComManager.instance.ViewErrorCheck(cReceive.iErrorCode);
		}

	}
	// 메시지 리시브--
	
	public bool GetReceiveSuccessFlag()
	{
		// Polled by callers to learn whether the last reply arrived without an error.
		return m_bReceiveSuccessFlag;
	}
		
} // ComeInBattlePacket
