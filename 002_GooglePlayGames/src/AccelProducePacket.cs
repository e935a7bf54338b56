/*
 * Sends the request to finish a building's production and applies the server's answer.
 * AccelProducePacketSendMessage stamps the command time and the building id, then queues the
 * packet with NetProcManager, as JSON text or, when SettingManager reports POST in use, as the
 * object itself. ReceiveMessage decodes the reply text; error code 0 installs the returned user
 * record, any other code goes to SysComManager's error display.
 */
using UnityEngine;
using JsonFx.Json;

/// <summary>
/// Finishes a running production of a town building at once for gems; the client has taken the
/// gems and moved the building's timer, and the user record the server answers replaces the
/// client's.
/// </summary>
public class AccelProducePacket : MonoBehaviour {
	#region Singleton:AccelProducePacket
	private static AccelProducePacket s_Instance=null;
	/// <summary>
	/// Looks for an existing component in the scene first, and only if none is found makes a
	/// GameObject named AccelProducePacket to hold one.
	/// </summary>
	public static AccelProducePacket instance{get{
			if(AccelProducePacket.s_Instance==null){
				AccelProducePacket.s_Instance=FindObjectOfType(typeof(AccelProducePacket)) as AccelProducePacket;
				if (AccelProducePacket.s_Instance==null)
				{
					GameObject obj = new GameObject("AccelProducePacket");
					AccelProducePacket.s_Instance=obj.AddComponent(typeof(AccelProducePacket)) as AccelProducePacket;
				}
			}
			return AccelProducePacket.s_Instance;
		}}
	void OnApplicationQuit(){
		AccelProducePacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		// Keeps the holder across scene loads, so the instance cached by the property stays valid.
		DontDestroyOnLoad(this);
	}

	private sealed class SendPacket
	{
		public long iCommandTime = 0;
		public long iBuildingId = 0;
	}

	private sealed class ReceivePacket
	{
		public int iErrorCode = 0;
		public string szErrorMsg = string.Empty;
		public UserManager.UserDto user = new UserManager.UserDto();
	}

	public void AccelProducePacketSendMessage(long iBuildingId)
	{
		SendPacket sendData = new SendPacket();
		sendData.iCommandTime = UserManager.instance.GetCommandTime();
		sendData.iBuildingId = iBuildingId;

		// The same SendPacket fields are sent either way; only the transport form differs.
		if(SettingManager.instance.GetPostUse() == false)
		{
			string jsonString = JsonWriter.Serialize(sendData);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.ACCELERATE_PRODUCE, jsonString);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.ACCELERATE_PRODUCE, sendData);
		}
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

		if(receivePacket.iErrorCode == 0)
		{
			// The whole user record is replaced rather than patched; on an error nothing on the
			// client is undone here.
			UserManager.instance.UserInfoValue = receivePacket.user;
		}
		else
		{
			SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
		}
	}
}
