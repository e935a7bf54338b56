/*
 * Fetches a chosen enemy's power and HP for an arena and then opens the battle lobby for it. The
 * send method stores the enemy ID and arena ID in fields, flags the request as dummy or not from
 * the inflow type, and queues it as JSON or as an object depending on the post setting. The reply
 * carries only power and HP. ReceiveMessage therefore combines them with the stored IDs, hands the
 * result to ArmyManager, and rebuilds the lobby scroll frame. The success flag is cleared on send
 * and set by an error-free reply.
 */
using UnityEngine;
using JsonFx.Json;





public class HiddenEnemyPacket : MonoBehaviour 
{

	public class EnemyHiddenInfo
	{
		public long 			lUserID;
		public int				iPower;
		public int				iHp;
	}
	
	/// <summary>
	/// These fields bridge send and receive: the reply lacks the IDs, so a second send before the
	/// first reply would pair that reply with the newer IDs.
	/// </summary>
	private long m_lEnemyUserId;
	private int m_ArenaId;
	
	private static HiddenEnemyPacket s_Instance = null;
	public static HiddenEnemyPacket instance 
	{
		get{
			if( s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(HiddenEnemyPacket)) as HiddenEnemyPacket;
				if(s_Instance == null)
				{
					GameObject container = new GameObject("HiddenEnemyPacket");
					s_Instance = container.AddComponent(typeof(HiddenEnemyPacket)) as HiddenEnemyPacket;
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
		public int				iArenaId;
		public bool				bDumy;
		public long				iEnemyUserId;
		
	}
	
	/// <summary>
	/// The enemy ID and arena are both stored locally and written into the packet.
	/// </summary>
	public void HiddenEnemyPacketSendMessage(NetProcManager.INFLOW_TYPE eType,long lEnemyUserId, int iArena)
	{
		SendPacket cSendPacket = new SendPacket();
		m_lEnemyUserId = lEnemyUserId;
		m_ArenaId = iArena;
		cSendPacket.iCommandTime = UserManager.instance.GetCommandTime() ;
		
		cSendPacket.iEnemyUserId = lEnemyUserId;
		cSendPacket.iArenaId = iArena;
		// Only INFLOW_TYPE_DUMY sets bDumy; every other inflow type sends false.
		if(eType == NetProcManager.INFLOW_TYPE.INFLOW_TYPE_DUMY)
		{
			cSendPacket.bDumy = true;
		}
		else
		{
			cSendPacket.bDumy = false;
		}
		if(SettingManager.instance.GetPostUse() == false)
		{
			string szJsonMessage = JsonWriter.Serialize(cSendPacket);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.HIDDENENEMY, szJsonMessage);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.HIDDENENEMY, cSendPacket);	
		}
	
		// Cleared after queuing, so the flag reads false until this request's reply succeeds.
		m_bReceiveSuccessFlag = false;
	}
	// 메시지 리퀘스트--
	
	// 메시지 리시브++
	private class ReceivePacket
	{
		public int 				iErrorCode;				// 0 : 성공, 1 : 클라이언트 시간 에러 재접속(시간이 어긋났을때 다시 게임 시작) ,2 : 리시브 실패
		public string 			szErrorMsg = string.Empty;
		public int 				iPower;
		public int				iHp;
	}
	
	public void ReceiveMessage( string strMessage ) 
	{
		ReceivePacket cReceive = JsonReader.Deserialize<ReceivePacket>(strMessage);
		
		// 에러 없음
		if( cReceive.iErrorCode == (int)ErrorManager.ERROR_CODE.ERROR_CODE_NONE )
		{
			m_bReceiveSuccessFlag = true;
			
			// Combines the IDs stored at send time with the power and HP from the reply.
			ArmyManager.instance.Set_Enemy_Info_Setting(m_lEnemyUserId,cReceive.iPower,cReceive.iHp, m_ArenaId);			
			
			// Old cards are destroyed before the lobby frame for the stored arena is created.
			Total_Scroll_Manager.instance.Destroy_Card();			
			Total_Scroll_Manager.instance.Create_User_Battle_Lobby_Scroll_Frame(m_ArenaId);

		}
		// 에러
		else 
		{
			// On error the enemy info and UI are left unchanged.
			SysComManager.instance.ViewErrorCheck(cReceive.iErrorCode);
			m_bReceiveSuccessFlag = false;
		}
	}
	// 메시지 리시브--
	
	public bool GetReceiveSuccessFlag()
	{
		return m_bReceiveSuccessFlag;
	}
		
} // HiddenEnemyPacket
