/*
 * Requests a list of enemies for an arena and shows them. The send method fixes the enemy count,
 * records the arena ID both in BattleManager and locally, and queues the packet as JSON or as an
 * object depending on the post setting. ReceiveMessage treats an empty list as a search failure.
 * Otherwise it passes the enemies to ArmyManager and rebuilds the unit-equip or battle-lobby UI
 * according to the current game state. The success flag is cleared on send and set only at the end
 * of a successful reply.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;





public class SearchGroundPacket : MonoBehaviour 
{
	
	private static SearchGroundPacket s_Instance = null;
	public static SearchGroundPacket instance 
	{
		get{
			if( s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(SearchGroundPacket)) as SearchGroundPacket;
				if(s_Instance == null)
				{
					GameObject container = new GameObject("SearchGroundPacket");
					s_Instance = container.AddComponent(typeof(SearchGroundPacket)) as SearchGroundPacket;
				}
			}
			return s_Instance;
		}
		
	}
	
	
	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	private bool m_bReceiveSuccessFlag;
	private int m_iArenaID;
	
	void Awake()
	{
		// Persists across scenes, so the stored arena ID survives until the reply arrives.
		DontDestroyOnLoad(this);
		m_bReceiveSuccessFlag = false;
	}
	
	// 메시지 리퀘스트++
	private class SendPacket
	{
		public long 			iCommandTime;			// 클라이언트 시간
		public int 				iArenaId;
		public int 				iEnemyNumber;
		
	}
	
	public void SearchGroundPacketSendMessage(int ArenaID)
	{
		SendPacket cSendPacket = new SendPacket();
		cSendPacket.iCommandTime = UserManager.instance.GetCommandTime() ;
		cSendPacket.iArenaId = ArenaID;
		// Every request asks with iEnemyNumber fixed at 10.
		cSendPacket.iEnemyNumber = 10;
		// BattleManager gets the arena ID at send time, before any reply and even if the search
		// later fails.
		BattleManager.instance.ArenaIdValue =  ArenaID;
		// Kept locally for the reply, which does not include the arena ID.
		m_iArenaID = cSendPacket.iArenaId;
		if(SettingManager.instance.GetPostUse() == false)
		{
			string szJsonMessage = JsonWriter.Serialize(cSendPacket);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.SEARCH_BATTLE_ENEMYS, szJsonMessage);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.SEARCH_BATTLE_ENEMYS, cSendPacket);	
		}

		m_bReceiveSuccessFlag = false;
	}
	// 메시지 리퀘스트--
	
	// 메시지 리시브++
	private class ReceivePacket
	{
		public int 				iErrorCode;				// 0 : 성공, 1 : 클라이언트 시간 에러 재접속(시간이 어긋났을때 다시 게임 시작) ,2 : 리시브 실패
		public string 			szErrorMsg = string.Empty;
		public List<ArmyManager.EnemyDto> enemy_list = new List<ArmyManager.EnemyDto>();
		
	}
	
	public void ReceiveMessage( string strMessage ) 
	{
		ReceivePacket cReceive = JsonReader.Deserialize<ReceivePacket>(strMessage);
		
		// 에러 없음
		if( cReceive.iErrorCode == (int)ErrorManager.ERROR_CODE.ERROR_CODE_NONE )
		{
			// A zero-error reply with no enemies still counts as a failure: the search-failure
			// error is shown, and the early return leaves the flag false.
			if(cReceive.enemy_list.Count <= 0)
			{
				//검색된 대상이 없음
				SysComManager.instance.ViewErrorCheck((int)SysComManager.SYSTEM_ERROR.SERVER_ERROR_FAIL_SEARCH_ENEMY);
				return;
			}
			
			ArmyManager.instance.Set_Enemy_Setting(cReceive.enemy_list);
			
			// Both checks are separate ifs. The arena branch below switches the state to
			// VIEW_BATTLE_LOBBY, so if the two checks were swapped, one reply would run both.
			if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BATTLE_LOBBY)
			{
				// The equip list is set before the old equip images are destroyed and the frame is
				// recreated.
				Total_Scroll_Manager.instance.Setting_Unit_EquipList(ArmyManager.instance.GetUnitInfoEquipList());
				Total_Scroll_Manager.instance.Destroy_Unit_Setting_EquipImage();

				Total_Scroll_Manager.instance.Create_Inven_Unit_Setting_Equip_Frame(4);
			}
			
			if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BATTLE_ARENA)
			{
				Game_Ui_Controller.instance.m_N_In_Main_Menu.gameObject.SetActive(true);
				Game_Ui_Controller.instance.m_N_In_Battle_Arena.gameObject.SetActive(true);
				Game_Ui_Controller.instance.Menu_Bar_Option_Setting((int)Game_Ui_Controller.SCROLL_TYPE.MENU_BATTLE);
				
				Total_Scroll_Manager.instance.Destroy_Card();	
				Total_Scroll_Manager.instance.Create_User_Battle_Lobby_Scroll_Frame(m_iArenaID);
				
				// The state changes only after the lobby frame for the stored arena is built.
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_BATTLE_LOBBY);
			}
			
			// Set last, so the flag turns true only after the enemy list and UI updates are done.
			m_bReceiveSuccessFlag = true;
		}
		// 에러
		else 
		{
			SysComManager.instance.ViewErrorCheck(cReceive.iErrorCode);
			// Server errors go to the shared error display, and the stored enemy list stays
			// unchanged.
			m_bReceiveSuccessFlag = false;
		}
	}

	private IEnumerator EnemyInfoReceiveProcess(ArrayList arrayEnemyInfo)
	{
		yield return null;
	}
	// 메시지 리시브--
	
	public bool GetReceiveSuccessFlag()
	{
		// Polled by callers to see whether the last search returned enemies.
		return m_bReceiveSuccessFlag;
	}
		
} // SearchGroundPacket
