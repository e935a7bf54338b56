/*
 * Sends the game check and handles its reply, keeping the address the reply carries and a success
 * flag that callers poll. CheckVerPacketSendMessage queues the request and clears the flag.
 * ReceiveMessage stores the address and sets the flag again only when the reply's error code is 0;
 * otherwise it hands the code to SysComManager.
 */
using UnityEngine;
using JsonFx.Json;

/// <summary>
/// Checks on the title that the server serves this game (an unknown game or a server shut down
/// answers with an error code) and keeps the file server address it answers, where the social
/// post pictures are.
/// </summary>
public class CheckVerPacket : MonoBehaviour {
	#region Singleton:CheckVerPacket
	private static CheckVerPacket s_Instance=null;
	public static CheckVerPacket instance{get{
			if(CheckVerPacket.s_Instance==null){
				CheckVerPacket.s_Instance=FindObjectOfType(typeof(CheckVerPacket)) as CheckVerPacket;
				if (CheckVerPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("CheckVerPacket");
					CheckVerPacket.s_Instance=obj.AddComponent(typeof(CheckVerPacket)) as CheckVerPacket;
				}
			}
			return CheckVerPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		CheckVerPacket.s_Instance=null;
	}
	#endregion

	private bool m_bReceiveSuccessFlag = false;
	/// <summary>
	/// Only a reply with error code 0 overwrites this, so after a failed reply GetFTPURL still
	/// returns the last good value, or empty if none has come.
	/// </summary>
	private string m_strFTPURL = string.Empty;

	void Awake(){
		DontDestroyOnLoad(this);
		m_bReceiveSuccessFlag = false;
	}

	public bool GetReceiveSuccessFlag()
	{
		return m_bReceiveSuccessFlag;
	}

	public string GetFTPURL()
	{
		return m_strFTPURL;
	}

	private sealed class SendPacket
	{
		public long iCommandTime = 0;
		public int gameIdx = 0;
	}

	private sealed class ReceivePacket
	{
		public int iErrorCode = 0;
		public string szErrorMsg = string.Empty;
		public string szFTPURL = string.Empty;
	}

	public void CheckVerPacketSendMessage()
	{
		SendPacket sendData = new SendPacket();
		sendData.iCommandTime = UserManager.instance.GetCommandTime();
		sendData.gameIdx = ModuleManager.instance.GetGameIndex();

		// GetPostUse picks the transport: a JSON string built here, or the packet object handed
		// over as it is.
		if(SettingManager.instance.GetPostUse() == false)
		{
			string jsonString = JsonWriter.Serialize(sendData);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.CHECK_VER, jsonString);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.CHECK_VER, sendData);
		}

		// Cleared after queuing, so a poll reads false until this request's reply succeeds.
		m_bReceiveSuccessFlag = false;
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

		if(receivePacket.iErrorCode == 0)
		{
			m_strFTPURL = receivePacket.szFTPURL;
			m_bReceiveSuccessFlag = true;
		}
		else
		{
			m_bReceiveSuccessFlag = false;
			SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
		}
	}
}
