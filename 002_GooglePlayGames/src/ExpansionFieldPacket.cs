/*
 * Asks the server to expand the player's field by one step and applies the result. The send method
 * computes the next expansion index from the stored user info, records whether gems pay for it,
 * and queues the packet as JSON or as an object depending on the post setting. On a successful
 * reply, ReceiveMessage replaces the user info and runs the map-extend UI step. When quests are
 * running, it also reloads all quests. The success flag is cleared on send and set only by an
 * error-free reply.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;





public class ExpansionFieldPacket : MonoBehaviour 
{
	
	private static ExpansionFieldPacket s_Instance = null;
	public static ExpansionFieldPacket instance 
	{
		get{
			if( s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(ExpansionFieldPacket)) as ExpansionFieldPacket;
				if(s_Instance == null)
				{
					GameObject container = new GameObject("ExpansionFieldPacket");
					s_Instance = container.AddComponent(typeof(ExpansionFieldPacket)) as ExpansionFieldPacket;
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
	
	void Awake()
	{
		DontDestroyOnLoad(this);
		m_bReceiveSuccessFlag = false;
	}
	
	// 메시지 리퀘스트++
	private class SendPacket
	{
		public long 			iCommandTime;			// 클라이언트 시간
		public int 				iNextExpansion;//확장데이터
		public bool				bUseGem;
	}
	
	public void ExpansionFieldSendMessage(bool bUseGem)
	{
		SendPacket cSendPacket = new SendPacket();
		cSendPacket.iCommandTime = UserManager.instance.GetCommandTime() ;
		// Requests one step past the current count; for example, a count of 2 sends 3. This
		// depends on UserInfoValue already being loaded.
		cSendPacket.iNextExpansion = UserManager.instance.UserInfoValue.iUserExpansionCount+1;
		// Passed straight through; the server decides the payment from this flag.
		cSendPacket.bUseGem = bUseGem;
		if(SettingManager.instance.GetPostUse() == false)
		{
			string szJsonMessage = JsonWriter.Serialize(cSendPacket);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.EXPANSIONFIELD, szJsonMessage);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.EXPANSIONFIELD, cSendPacket);	
		}
		
		// Reset after queuing, so polling shows false until the reply succeeds.
		m_bReceiveSuccessFlag = false;
	}
	// 메시지 리퀘스트--
	
	// 메시지 리시브++
	private class ReceivePacket
	{
		public int 				iErrorCode;				// 0 : 성공, 1 : 클라이언트 시간 에러 재접속(시간이 어긋났을때 다시 게임 시작) ,2 : 리시브 실패
		public string 			szErrorMsg = string.Empty;
		public UserManager.UserDto 			user = new UserManager.UserDto();
		public List<QuestManager.QuestDto> quest_list = new List<QuestManager.QuestDto>();
	}
	
	public void ReceiveMessage( string strMessage ) 
	{
		ReceivePacket cReceive = JsonReader.Deserialize<ReceivePacket>(strMessage);
		
		// 에러 없음
		if( cReceive.iErrorCode == (int)ErrorManager.ERROR_CODE.ERROR_CODE_NONE )
		{
			m_bReceiveSuccessFlag = true;
			// Stored first, so the map-extend step below sees the new expansion count.
			UserManager.instance.UserInfoValue = cReceive.user;
			Game_Ui_Controller.instance.Menu_Map_Extend_Process();
			// Quest data from the reply is applied only while QuestRunStateValue is true;
			// otherwise it is ignored.
			if(NetProcManager.instance.QuestRunStateValue  == true)
			{
				List<QuestManager.QuestDto> questMemory = cReceive.quest_list;
				QuestManager.instance.Setting_AllQuest(questMemory);
				if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.MAIN_MENU)
				{
					// The quest UI refreshes only when the main menu is showing; in other states
					// the quests are stored silently.
					Game_Ui_Controller.instance.RefreshQuest();
				}
			}
		}
		// 에러
		else 
		{
			SysComManager.instance.ViewErrorCheck(cReceive.iErrorCode);
			m_bReceiveSuccessFlag = false;
		}

	}
	// 메시지 리시브--
	
	public bool GetReceiveSuccessFlag()
	{
		return m_bReceiveSuccessFlag;
	}
		
} // ExpansionFieldPacket
