/*
 * A request-reply pair over NetProcManager. PresentOptionPacketSendMessage queues a
 * CHANGE_PRESENT_OPTION request carrying the command time and the wanted flag, and ReceiveMessage
 * parses the JSON reply. On error code 0, FriendManager stores the flag the server sends back, not
 * the one that was sent. Any other code goes to SysComManager's error display.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Switches whether the player takes presents from friends (the friend option tab).
/// </summary>
public class PresentOptionPacket : MonoBehaviour {
	#region Singleton:PresentOptionPacket
	/// <summary>
	/// Lookup order: the cached instance, then any PresentOptionPacket already in the scene, then a
	/// new GameObject carrying one.
	/// </summary>
	private static PresentOptionPacket s_Instance=null;
	public static PresentOptionPacket instance{get{
			if(PresentOptionPacket.s_Instance==null){
				PresentOptionPacket.s_Instance=FindObjectOfType(typeof(PresentOptionPacket)) as PresentOptionPacket;
				if (PresentOptionPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("PresentOptionPacket");
					PresentOptionPacket.s_Instance=obj.AddComponent(typeof(PresentOptionPacket)) as PresentOptionPacket;
				}
			}
			return PresentOptionPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		PresentOptionPacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	class SendPacket
	{
		public long iCommandTime;
		public bool bAcceptPresent;
	}

	public void PresentOptionPacketSendMessage(bool bAcceptPresent)
	{
		SendPacket Msgpkt = new SendPacket();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		Msgpkt.bAcceptPresent = bAcceptPresent;
		// The same packet goes out either serialized to a JSON string or as the object itself,
		// depending on the post-use setting.
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize(Msgpkt);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.CHANGE_PRESENT_OPTION, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.CHANGE_PRESENT_OPTION, Msgpkt);
		}
	}

	class ReceivePacket
	{
		public int iErrorCode;
		public bool bAcceptPresent;
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		if (Msgpkt.iErrorCode == 0) {
			FriendManager.instance.SetMyPresentSetting(Msgpkt.bAcceptPresent);
		}else{
			SysComManager.instance.ViewErrorCheck(Msgpkt.iErrorCode);
		}
	}
}
