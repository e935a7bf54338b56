/*
 * Asks the server for the player's record and stores the reply. UserInfoPacketSendMessage stamps a
 * request with the current server time and queues it as an interrupt packet, as a JSON string
 * unless the post setting is on, when the object itself is queued. ReceiveMessage parses the JSON
 * reply and, on error code 0, replaces UserManager's record; any other code goes to the error
 * check.
 */
using UnityEngine;

/// <summary>
/// Reloads the user record from the server.
/// </summary>
public class UserInfoPacket : MonoBehaviour {
	#region Singleton:UserInfoPacket
	private static UserInfoPacket s_Instance=null;
	public static UserInfoPacket instance{get{
			if(UserInfoPacket.s_Instance==null){
				UserInfoPacket.s_Instance=FindObjectOfType(typeof(UserInfoPacket)) as UserInfoPacket;
				if (UserInfoPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("UserInfoPacket");
					UserInfoPacket.s_Instance=obj.AddComponent(typeof(UserInfoPacket)) as UserInfoPacket;
				}
			}
			return UserInfoPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		UserInfoPacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	class SendPacket
	{
		public long iCommandTime;
	}

	public void UserInfoPacketSendMessage()
	{
		SendPacket Msgpkt = new SendPacket();
		// Server time estimated from the last sync plus the real seconds since.
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize(Msgpkt);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.USERINFO, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.USERINFO, Msgpkt);
		}
	}

	class ReceivePacket
	{
		public int iErrorCode;
		public UserManager.UserDto user = new UserManager.UserDto();
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		if (Msgpkt.iErrorCode == 0) {
			// Swaps in a new object, so a record fetched earlier through UserInfoValue keeps its
			// old values.
			UserManager.instance.UserInfoValue = Msgpkt.user;
		}else{
			SysComManager.instance.ViewErrorCheck(Msgpkt.iErrorCode);
		}
	}
}
