/*
 * Queues one BIND_HUB2 request with the command time, the candidate uid held by
 * DRATADEXHub2Manager and the caller's data choice. SettingManager.GetPostUse picks either the
 * JSON or the post path. ReceiveMessage sets the success flag from the error code, and on failure
 * passes the code to SysComManager. The reply carries no user data, so nothing else changes here.
 * The flag starts false at Awake and is cleared after each send, so GetReceiveSuccessFlag reports
 * only the outcome of the latest reply.
 */
using UnityEngine;
using JsonFx.Json;

/// <summary>
/// Binds the guest's game account to the hub account on the game server. With bSelectGuestData the
/// guest's data stays and becomes the hub account's; without it the hub account keeps its own
/// data and the guest's is left behind.
/// </summary>
public class BindHub2Packet : MonoBehaviour {
	#region Singleton:BindHub2Packet
	private static BindHub2Packet s_Instance=null;
	public static BindHub2Packet instance{get{
			if(BindHub2Packet.s_Instance==null){
				BindHub2Packet.s_Instance=FindObjectOfType(typeof(BindHub2Packet)) as BindHub2Packet;
				if (BindHub2Packet.s_Instance==null)
				{
					GameObject obj = new GameObject("BindHub2Packet");
					BindHub2Packet.s_Instance=obj.AddComponent(typeof(BindHub2Packet)) as BindHub2Packet;
				}
			}
			return BindHub2Packet.s_Instance;
		}}
	void OnApplicationQuit(){
		BindHub2Packet.s_Instance=null;
	}
	#endregion

	/// <summary>
	/// False until a reply with error code 0 arrives; callers poll it through
	/// GetReceiveSuccessFlag.
	/// </summary>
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
		public long iCandidateHubUid = 0;
		/// <summary>
		/// The default here never reaches the server, because the send overwrites it with the
		/// caller's argument.
		/// </summary>
		public bool bSelectGuestData = true;
	}

	private sealed class ReceivePacket
	{
		public int iErrorCode = 0;
		public string szErrorMsg = string.Empty;
	}

	public void BindHub2PacketSendMessage(bool bSelectGuestData)
	{
		SendPacket sendData = new SendPacket();
		sendData.iCommandTime = UserManager.instance.GetCommandTime();
		// Read at send time, so the candidate uid must already be set in DRATADEXHub2Manager
		// before this call.
		sendData.iCandidateHubUid = DRATADEXHub2Manager.instance.GetCandidateUid();
		sendData.bSelectGuestData = bSelectGuestData;

		if(SettingManager.instance.GetPostUse() == false)
		{
			string jsonString = JsonWriter.Serialize(sendData);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.BIND_HUB2, jsonString);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.BIND_HUB2, sendData);
		}

		// Cleared after queueing, so a success left from an earlier bind does not pass for this
		// one.
		m_bReceiveSuccessFlag = false;
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

		if(receivePacket.iErrorCode == 0)
		{
			// Success only sets the flag; any reload of the account data is left to whoever polls
			// it.
			m_bReceiveSuccessFlag = true;
		}
		else
		{
			m_bReceiveSuccessFlag = false;
			SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
		}
	}
}
