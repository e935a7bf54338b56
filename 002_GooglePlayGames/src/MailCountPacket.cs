/*
 * Singleton component that asks the server for the unread mail count and stores the reply.
 * MailCountPacketSendMessage stamps the request with the user's command time and queues it as an
 * interrupt: as JSON through addInterruptPacket, or, when SettingManager's post switch is on, as
 * the packet object through addInterruptPostPacket. ReceiveMessage parses the JSON reply and
 * either records the count on UserManager or passes the error code to
 * SysComManager.ViewErrorCheck.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Asks how many unread mails wait, for the post badge.
/// </summary>
public class MailCountPacket : MonoBehaviour {
	#region Singleton:MailCountPacket
	private static MailCountPacket s_Instance=null;
	public static MailCountPacket instance{get{
			if(MailCountPacket.s_Instance==null){
				MailCountPacket.s_Instance=FindObjectOfType(typeof(MailCountPacket)) as MailCountPacket;
				if (MailCountPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("MailCountPacket");
					MailCountPacket.s_Instance=obj.AddComponent(typeof(MailCountPacket)) as MailCountPacket;
				}
			}
			return MailCountPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		MailCountPacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	class SendPacket
	{
		public long iCommandTime;
	}

	public void MailCountPacketSendMessage()
	{
		SendPacket Msgpkt = new SendPacket();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize(Msgpkt);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.MAIL_COUNT, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.MAIL_COUNT, Msgpkt);
		}
	}

	class ReceivePacket
	{
		public int iErrorCode;
		public int iMailCount;
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		// Error code 0 means success. Any other code leaves the stored mail count as it was.
		if (Msgpkt.iErrorCode == 0) {
			UserManager.instance.SetUserMailCount(Msgpkt.iMailCount);
		}else{
			SysComManager.instance.ViewErrorCheck(Msgpkt.iErrorCode);
		}
	}
}
