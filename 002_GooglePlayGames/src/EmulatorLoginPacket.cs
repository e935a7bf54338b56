using UnityEngine;
using JsonFx.Json;

/// <summary>
/// Logs in to the game server with the device id when neither the hub nor a pass id is used. The
/// reply's login key, account id and server time go to UserManager; every later request carries
/// the first two.
/// </summary>
public class EmulatorLoginPacket : MonoBehaviour {
	#region Singleton:EmulatorLoginPacket
	private static EmulatorLoginPacket s_Instance=null;
	public static EmulatorLoginPacket instance{get{
			if(EmulatorLoginPacket.s_Instance==null){
				EmulatorLoginPacket.s_Instance=FindObjectOfType(typeof(EmulatorLoginPacket)) as EmulatorLoginPacket;
				if (EmulatorLoginPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("EmulatorLoginPacket");
					EmulatorLoginPacket.s_Instance=obj.AddComponent(typeof(EmulatorLoginPacket)) as EmulatorLoginPacket;
				}
			}
			return EmulatorLoginPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		EmulatorLoginPacket.s_Instance=null;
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
		public string szUDID = string.Empty;
		public int iInflowType = (int)NetProcManager.INFLOW_TYPE.INFLOW_TYPE_EMULATOR;
	}

	private sealed class ReceivePacket
	{
		public int iErrorCode = 0;
		public string szErrorMsg = string.Empty;
		public string szLoginKey = string.Empty;
		public long iAccountId = 0;
		public long iServerTime = 0;
	}

	public void EmulatorLoginPacketSendMessage(string strUDID)
	{
		SendPacket sendData = new SendPacket();
		sendData.iCommandTime = UserManager.instance.GetCommandTime();
		sendData.szUDID = strUDID;

		if(SettingManager.instance.GetPostUse() == false)
		{
			string jsonString = JsonWriter.Serialize(sendData);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.EMULATOR_LOGIN, jsonString);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.EMULATOR_LOGIN, sendData);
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
