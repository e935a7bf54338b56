using UnityEngine;
using JsonFx.Json;

/// <summary>
/// Logs a hub-bound user in to the game server with the hub uid and the hub session key. The
/// reply's login key, account id and server time go to UserManager. Sent again from the town after
/// a guest was bound to a hub account; when that login lands on another account, the town is
/// synced again.
/// </summary>
public class Hub2LoginPacket : MonoBehaviour {
	#region Singleton:Hub2LoginPacket
	private static Hub2LoginPacket s_Instance=null;
	public static Hub2LoginPacket instance{get{
			if(Hub2LoginPacket.s_Instance==null){
				Hub2LoginPacket.s_Instance=FindObjectOfType(typeof(Hub2LoginPacket)) as Hub2LoginPacket;
				if (Hub2LoginPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("Hub2LoginPacket");
					Hub2LoginPacket.s_Instance=obj.AddComponent(typeof(Hub2LoginPacket)) as Hub2LoginPacket;
				}
			}
			return Hub2LoginPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		Hub2LoginPacket.s_Instance=null;
	}
	#endregion

	private bool m_bReceiveSuccessFlag = false;
	private bool m_bReLogin = false;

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
		public long iHubUid = 0;
		public string szSessionKey = string.Empty;
		public int iInflowType = (int)NetProcManager.INFLOW_TYPE.INFLOW_TYPE_GALRAREX_HUB;
		public bool bReLogin = false;
	}

	private sealed class ReceivePacket
	{
		public int iErrorCode = 0;
		public string szErrorMsg = string.Empty;
		public string szLoginKey = string.Empty;
		public long iAccountId = 0;
		public long iServerTime = 0;
	}

	/// <summary>
	/// bReLogin is true for the login from the town after the guest account was bound to the hub.
	/// </summary>
	public void Hub2LoginPacketSendMessage(bool bReLogin)
	{
		SendPacket sendData = new SendPacket();
		sendData.iCommandTime = UserManager.instance.GetCommandTime();
		sendData.iHubUid = DRATADEXHub2Manager.instance.GetHubUIDForNetProcess();
		sendData.szSessionKey = DRATADEXHub2Manager.instance.GetSessionKey();
		sendData.bReLogin = bReLogin;
		m_bReLogin = bReLogin;

		if(SettingManager.instance.GetPostUse() == false)
		{
			string jsonString = JsonWriter.Serialize(sendData);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.HUB2_LOGIN, jsonString);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.HUB2_LOGIN, sendData);
		}

		m_bReceiveSuccessFlag = false;
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

		if(receivePacket.iErrorCode == 0)
		{
			bool bOtherAccount = UserManager.instance.GetAccountKey() != receivePacket.iAccountId;
			UserManager.instance.SetLoginKey(receivePacket.szLoginKey);
			UserManager.instance.SetAccountKey(receivePacket.iAccountId);
			UserManager.instance.SetCommandTime(receivePacket.iServerTime);
			m_bReceiveSuccessFlag = true;

			// The hub account's own data was chosen over the guest's: the town shows that account.
			if(m_bReLogin && bOtherAccount)
			{
				GameLoopManager.instance.SetGameState(GameLoopManager.INIT_STEP.FULLSYNC_RECOME_TOWN);
			}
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
