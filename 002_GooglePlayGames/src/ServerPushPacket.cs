/*
 * Asks the server to push a notice of a given type to another user. The request holds a command
 * time, the push type and the target user id. It is queued on NetProcManager under SERVER_PUSH,
 * either as JSON or as the object, depending on the post switch. The reply carries only an error
 * code, so success changes no local state.
 */
using UnityEngine;

/// <summary>
/// Asks the server to send a push message of a type to another user, e.g.
/// ValrefenPushManager.PUSH_FRIEND_BATTLE, or 20002 when a friend request was accepted.
/// </summary>
public class ServerPushPacket : MonoBehaviour {
	#region Singleton:ServerPushPacket
	private static ServerPushPacket s_Instance=null;
	public static ServerPushPacket instance{get{
			if(ServerPushPacket.s_Instance==null){
				ServerPushPacket.s_Instance=FindObjectOfType(typeof(ServerPushPacket)) as ServerPushPacket;
				if (ServerPushPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("ServerPushPacket");
					ServerPushPacket.s_Instance=obj.AddComponent(typeof(ServerPushPacket)) as ServerPushPacket;
				}
			}
			return ServerPushPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		ServerPushPacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	class SendPacket
	{
		public long iCommandTime;
		public int iPushType;
		public long iTargetUserId;
	}

	/// <summary>
	/// iPushType is sent as given, without any check here, so the server alone decides which types
	/// are valid.
	/// </summary>
	public void ServerPushSendPacket(int iPushType, long lTargetUserId)
	{
		SendPacket Msgpkt = new SendPacket();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		Msgpkt.iPushType = iPushType;
		Msgpkt.iTargetUserId = lTargetUserId;
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize(Msgpkt);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.SERVER_PUSH, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.SERVER_PUSH, Msgpkt);
		}
	}

	class ReceivePacket
	{
		/// <summary>
		/// The only field read from the reply; any other keys the server sends are not mapped.
		/// </summary>
		public int iErrorCode;
	}

	public void CallDRATADEXServerRecivePacket(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		// Code 0 does nothing; only a nonzero code reaches the error view.
		if (Msgpkt.iErrorCode != 0) {
			SysComManager.instance.ViewErrorCheck(Msgpkt.iErrorCode);
		}
	}
}
