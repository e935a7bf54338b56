using UnityEngine;

/// <summary>
/// Logs in to the game server with the hub uid that SettingManager keeps for a pass id, in place of
/// the hub sign-in. The reply's login key and account id go to UserManager, which every later
/// request carries, and its server time starts UserManager's command clock.
/// </summary>
public class PassHubLoginPacket : MonoBehaviour {
	#region Singleton:PassHubLoginPacket
	private static PassHubLoginPacket s_Instance=null;
	public static PassHubLoginPacket instance{get{
			if(PassHubLoginPacket.s_Instance==null){
				PassHubLoginPacket.s_Instance=FindObjectOfType(typeof(PassHubLoginPacket)) as PassHubLoginPacket;
				if (PassHubLoginPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("PassHubLoginPacket");
					PassHubLoginPacket.s_Instance=obj.AddComponent(typeof(PassHubLoginPacket)) as PassHubLoginPacket;
				}
			}
			return PassHubLoginPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		PassHubLoginPacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	bool m_bReceiveSuccessFlag = false;

	public bool GetReceiveSuccessFlag()
	{
		return m_bReceiveSuccessFlag;
	}

	class SendPacket
	{
		public long iCommandTime;
		public long iHubUid;
		public int iInflowType;
		public string szSessionKey;
	}

	public void PassHubLoginPacketSendMessage(long lHubUid, int iInflowType, string szSessionKey)
	{
		SendPacket Msgpkt = new SendPacket();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		Msgpkt.iHubUid = lHubUid;
		Msgpkt.iInflowType = iInflowType;
		Msgpkt.szSessionKey = szSessionKey;
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize(Msgpkt);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.PASS_HUB_LOGIN, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.PASS_HUB_LOGIN, Msgpkt);
		}
		m_bReceiveSuccessFlag = false;
	}

	class ReceivePacket
	{
		public int iErrorCode;
		public string szLoginKey;
		public long iAccountId;
		public long iServerTime;
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		if (Msgpkt.iErrorCode == 0) {
			UserManager.instance.SetLoginKey(Msgpkt.szLoginKey);
			UserManager.instance.SetAccountKey(Msgpkt.iAccountId);
			UserManager.instance.SetCommandTime(Msgpkt.iServerTime);
			m_bReceiveSuccessFlag = true;
		}else{
			SysComManager.instance.ViewErrorCheck(Msgpkt.iErrorCode);
		}
	}

	/// <summary>
	/// Reply to the client-check variant (echo true): it only confirms the session the server
	/// holds, so only an error code is acted on.
	/// </summary>
	public void CheckReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		if (Msgpkt.iErrorCode != 0) {
			SysComManager.instance.ViewErrorCheck(Msgpkt.iErrorCode);
		}
	}
}
