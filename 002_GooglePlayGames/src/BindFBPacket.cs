/*
 * Sends the linked account id and the command time as one BIND_FACEBOOK request, and takes the
 * reply in ReceiveMessage. SettingManager.GetPostUse picks the path: either a serialized JSON
 * string or a post packet. The success flag is the state the send and the reply share. It is
 * cleared at Awake and after each send, and set only by a reply with error code 0. On success the
 * reply's user record replaces UserManager's.
 */
using UnityEngine;
using JsonFx.Json;

/// <summary>
/// Tells the game server that the hub account is linked to facebook. The first link pays the
/// facebook bonus (SettingManager.m_iFacebookLoginBonus gems), which comes back in the user record.
/// </summary>
public class BindFBPacket : MonoBehaviour {
	#region Singleton:BindFBPacket
	private static BindFBPacket s_Instance=null;
	public static BindFBPacket instance{get{
			if(BindFBPacket.s_Instance==null){
				BindFBPacket.s_Instance=FindObjectOfType(typeof(BindFBPacket)) as BindFBPacket;
				if (BindFBPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("BindFBPacket");
					BindFBPacket.s_Instance=obj.AddComponent(typeof(BindFBPacket)) as BindFBPacket;
				}
			}
			return BindFBPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		BindFBPacket.s_Instance=null;
	}
	#endregion

	/// <summary>
	/// False until a reply with error code 0 arrives; callers poll it through GetReceiveSuccessFlag
	/// to tell a finished bind from a pending or failed one.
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
		public string szFacebookId = string.Empty;
	}

	private sealed class ReceivePacket
	{
		public int iErrorCode = 0;
		public string szErrorMsg = string.Empty;
		public UserManager.UserDto user = new UserManager.UserDto();
	}

	public void BindFBPacketSendMessage()
	{
		SendPacket sendData = new SendPacket();
		sendData.iCommandTime = UserManager.instance.GetCommandTime();
		// Read from DRATADEXHub2Manager at send time, so the id must already be set there before
		// this call.
		sendData.szFacebookId = DRATADEXHub2Manager.instance.GetFBId();

		if(SettingManager.instance.GetPostUse() == false)
		{
			string jsonString = JsonWriter.Serialize(sendData);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.BIND_FACEBOOK, jsonString);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.BIND_FACEBOOK, sendData);
		}

		// Cleared after queueing, so a success left from an earlier request does not pass for this
		// one.
		m_bReceiveSuccessFlag = false;
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

		if(receivePacket.iErrorCode == 0)
		{
			m_bReceiveSuccessFlag = true;
			// The record is replaced whole, not merged, so every user field now comes from the
			// server's copy.
			UserManager.instance.UserInfoValue = receivePacket.user;
		}
		else
		{
			// Any nonzero code leaves the flag false and hands the code to SysComManager for the
			// error display.
			m_bReceiveSuccessFlag = false;
			SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
		}
	}
}
