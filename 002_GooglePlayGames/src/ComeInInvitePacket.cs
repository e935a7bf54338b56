/*
 * Requests the player's invite data and stores the reply. The send method stamps a packet with the
 * client command time, queues it through NetProcManager as JSON or as an object depending on the
 * post setting, and clears the success flag. ReceiveMessage deserialises the reply. On success it
 * hands the invite info, rewards, invited friends and the Facebook-binding reward flag to their
 * managers. On failure it shows the error.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;





public class ComeInInvitePacket : MonoBehaviour 
{
	
	private static ComeInInvitePacket s_Instance = null;
	public static ComeInInvitePacket instance 
	{
		get{
			if( s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(ComeInInvitePacket)) as ComeInInvitePacket;
				if(s_Instance == null)
				{
					GameObject container = new GameObject("ComeInInvitePacket");
					s_Instance = container.AddComponent(typeof(ComeInInvitePacket)) as ComeInInvitePacket;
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
		// Persisting across scenes lets the reply reach this same instance.
		DontDestroyOnLoad(this);
		m_bReceiveSuccessFlag = false;
	}
	
	// 메시지 리퀘스트++
	private class SendPacket
	{
		public long 			iCommandTime;			// 클라이언트 시간
	}
	
	/// <summary>
	/// The request carries only the command time; the server decides what invite data to return.
	/// </summary>
	public void ComeInvitePacketSendMessage()
	{
		SendPacket cSendPacket = new SendPacket();
		cSendPacket.iCommandTime = UserManager.instance.GetCommandTime() ;

		if(SettingManager.instance.GetPostUse() == false)
		{
			string szJsonMessage = JsonWriter.Serialize(cSendPacket);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.COME_IN_INVITE, szJsonMessage);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.COME_IN_INVITE, cSendPacket);	
		}
		
		// Cleared after queuing, so the flag stays false until a successful reply is processed.
		m_bReceiveSuccessFlag = false;
	}
	// 메시지 리퀘스트--
	
	// 메시지 리시브++
	private class ReceivePacket
	{
		public int 				iErrorCode;				// 0 : 성공, 1 : 클라이언트 시간 에러 재접속(시간이 어긋났을때 다시 게임 시작) ,2 : 리시브 실패
		public string 			szErrorMsg = string.Empty;
		public FriendManager.InviteDto invite = new FriendManager.InviteDto();
		public List<FriendManager.InviteRewardDto> inviteReward_list = new List<FriendManager.InviteRewardDto>();
		public List<FriendManager.InviteFriendDto> invitedFriend_list = new List<FriendManager.InviteFriendDto>();
		public bool bBindFacebookReward = false;
	}
	
	public void ReceiveMessage( string strMessage ) 
	{
		ReceivePacket cReceive = JsonReader.Deserialize<ReceivePacket>(strMessage);
		
		// 에러 없음
		if( cReceive.iErrorCode == (int)ErrorManager.ERROR_CODE.ERROR_CODE_NONE )
		{
			m_bReceiveSuccessFlag = true;
			// The invite record and its reward list are passed together in one call, and the
			// friend list goes in a separate call.
			FriendManager.instance.SetInviteInfo(cReceive.invite, cReceive.inviteReward_list);
			FriendManager.instance.SetInviteFriendList(cReceive.invitedFriend_list);
			DRATADEXHub2Manager.instance.SetBindFacebookReward(cReceive.bBindFacebookReward);
		}
		// 에러
		else 
		{
			// On error none of the invite data is touched, so the managers keep their previous
			// values.
			SysComManager.instance.ViewErrorCheck(cReceive.iErrorCode);
			m_bReceiveSuccessFlag = false;
		}

	}
	// 메시지 리시브--
	
	public bool GetReceiveSuccessFlag()
	{
		// Lets callers poll whether the latest reply succeeded.
		return m_bReceiveSuccessFlag;
	}
		
} // ComeInInvitePacket
