using UnityEngine;
using JsonFx.Json;

/// <summary>
/// Logs a hub guest in to the game server with the guest uid. The reply's login key, account id
/// and server time go to UserManager; every later request carries the first two.
/// </summary>
public class Hub2GuestLoginPacket : MonoBehaviour {
	#region Singleton:Hub2GuestLoginPacket
	private static Hub2GuestLoginPacket s_Instance=null;
	public static Hub2GuestLoginPacket instance{get{
			if(Hub2GuestLoginPacket.s_Instance==null){
				Hub2GuestLoginPacket.s_Instance=FindObjectOfType(typeof(Hub2GuestLoginPacket)) as Hub2GuestLoginPacket;
				if (Hub2GuestLoginPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("Hub2GuestLoginPacket");
					Hub2GuestLoginPacket.s_Instance=obj.AddComponent(typeof(Hub2GuestLoginPacket)) as Hub2GuestLoginPacket;
				}
			}
			return Hub2GuestLoginPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		Hub2GuestLoginPacket.s_Instance=null;
	}
	#endregion

	private bool m_bReceiveSuccessFlag = false;

	void Awake(){
		DontDestroyOnLoad(this);
		m_bReceiveSuccessFlag = false;
	}

	public bool GetReceiveSuccessFlag()
	{
		return m_bReceiveSuccessFlag;
	}

	private sealed class SendPacket
	{
		public long iCommandTime = 0;
		public long iGuestUid = 0;
		public int iInflowType = (int)NetProcManager.INFLOW_TYPE.INFLOW_TYPE_GALRAREX_HUB;
	}

	private sealed class ReceivePacket
	{
		public int iErrorCode = 0;
		public string szErrorMsg = string.Empty;
		public string szLoginKey = string.Empty;
		public long iAccountId = 0;
		public long iServerTime = 0;
	}

	public void Hub2GuestLoginPacketSendMessage()
	{
		SendPacket sendData = new SendPacket();
		sendData.iCommandTime = UserManager.instance.GetCommandTime();
		sendData.iGuestUid = DRATADEXHub2Manager.instance.GetHubUIDForNetProcess();

		if(SettingManager.instance.GetPostUse() == false)
		{
			string jsonString = JsonWriter.Serialize(sendData);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.HUB2_GUEST_LOGIN, jsonString);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.HUB2_GUEST_LOGIN, sendData);
		}

		m_bReceiveSuccessFlag = false;
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

		if(receivePacket.iErrorCode == 0)
		{
			UserManager.instance.SetLoginKey(receivePacket.szLoginKey);
			UserManager.instance.SetAccountKey(receivePacket.iAccountId);
			UserManager.instance.SetCommandTime(receivePacket.iServerTime);
			m_bReceiveSuccessFlag = true;
		}
		else
		{
			m_bReceiveSuccessFlag = false;
			SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
		}
	}

	/// <summary>
	/// Reply to the client-check variant of the login (echo true): it only confirms the session
	/// the server holds, so nothing changes here and an error code is shown.
	/// </summary>
	public void CheckReceiveMessage(string strMessage)
	{
		ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

		if(receivePacket.iErrorCode != 0)
		{
			SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
		}
	}
}
