/*
 * Performs a light synchronisation that refreshes user info and mail count from the server and
 * resets the energy timer display. SyncPacketSendMessage queues a request carrying the command
 * time and clears the success flag. ReceiveMessage then sets the flag from the reply's error code.
 * SetReceiveSuccessFlag lets outside code set the flag directly, and Get_Mail_Count returns the
 * same fixed grouping of mail type numbers as FullSyncPacket.
 */
using UnityEngine;
using System.Collections;
using JsonFx.Json;

public class SyncPacket : MonoBehaviour {
	#region Instance
	// 객체를 담을 변수를 하나 만든다.
	private static SyncPacket s_Instance = null;
	// 외부에서 접근 가능하도록
	public static SyncPacket instance {
		// Finds an existing component or creates a GameObject named SyncPacket with one attached,
		// then caches it.
		get {
			// 변수가 비어있다면
			if(s_Instance == null) {
				// 자기 자신의 인스턴스를 얻는다.
				s_Instance = FindObjectOfType(typeof (SyncPacket)) as SyncPacket;
				
				// 이 프로젝트에 SyncPacket 클래스를 가진 객체가 없다면
				if(s_Instance == null)
				{
					// SyncPacket 이름의 빈 객체를 만들어 instance 변수에 담는다.
					GameObject obj = new GameObject("SyncPacket");
					s_Instance =  obj.AddComponent(typeof(SyncPacket)) as SyncPacket;
				}
			}
			
			return s_Instance;
		}
	}
	
	void OnApplicationQuit() 
	{
		s_Instance = null;	
	}
	#endregion
	
	
	/// <summary>
	/// False after each send or error reply, true after a reply with error code 0, and also
	/// settable through SetReceiveSuccessFlag.
	/// </summary>
	private bool m_bReceiveSuccessFlag = false;
	
	
	 void Awake()
	{
		GameObject.DontDestroyOnLoad(this);
		m_bReceiveSuccessFlag = false;
	}
	
	private sealed class SendPacket
	{
		public long iCommandTime = 0;
	}
	
	
	private sealed class ReceivePacket
	{
		public int iErrorCode = 0;
		public int iMailCount = 0;
		public string szErrorMsg = string.Empty;
		public UserManager.UserDto user = new UserManager.UserDto();
		public ArrayList mailCount_list = new ArrayList();
	}
	
	public void SyncPacketSendMessage()
	{
		SendPacket sendData = new SendPacket();
		
		
		sendData.iCommandTime = UserManager.instance.GetCommandTime();
		
		
		
		if(SettingManager.instance.GetPostUse() == false)
		{
			string jsonString = JsonWriter.Serialize(sendData);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.SIMPLE_SYNCHRONIZE , jsonString);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.SIMPLE_SYNCHRONIZE, sendData);
		}

		m_bReceiveSuccessFlag = false;
	}
	
	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket infoPacket = JsonReader.Deserialize<ReceivePacket>(strMessage);
		
		if(infoPacket.iErrorCode == 0)
		{
			m_bReceiveSuccessFlag = true;
			// The user info is replaced without the nickname check that FullSyncPacket applies.
			UserManager.instance.UserInfoValue = infoPacket.user;
			
			UserManager.instance.SetUserMailCount(infoPacket.iMailCount);
			// The energy timer is reset after the new user info is in place.
			Game_Ui_Controller.instance.ResetEnergyTime();
		}
		else
		{
			m_bReceiveSuccessFlag = false;
			// 패킷 ERROR 발생시 처리
			SysComManager.instance.ViewErrorCheck(infoPacket.iErrorCode);

			// On the honor shop screen, an error also raises a one-button alert of the rank shop
			// type after the usual error handling.
			if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_HONOR_SHOP)
			{
				SysComManager.instance.ViewAlertFrame( 5205, SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON,  SysComManager.ALERTERROR_TYPE.RANKSHOP );
			}			
		}
				
	}
	
	public bool GetReceiveSuccessFlag()	{	return m_bReceiveSuccessFlag;	}
	/// <summary>
	/// Lets a caller raise or clear the flag without a round trip to the server.
	/// </summary>
	public void SetReceiveSuccessFlag(bool bFlag)	{	m_bReceiveSuccessFlag = bFlag;	}
	
	public ArrayList Get_Mail_Count()
	{
		ArrayList listMailtype 	 = new ArrayList();

		ArrayList After_InboxList 	 	= new ArrayList();


		
		// The first group holds 0 and 2 through 11, and 1 goes alone into the second group.
		for(int i = 0; i < 12; i++)
		{
			if(i != 1)
			{
				After_InboxList.Add(i);
			}
		}	
		
		// 쪽지인 경우.
		ArrayList After_Second_InboxList 	 = new ArrayList();
		After_Second_InboxList.Add(1);
		
		
		listMailtype.Add(After_InboxList);
		listMailtype.Add(After_Second_InboxList);
		
		return listMailtype;
	}
}
