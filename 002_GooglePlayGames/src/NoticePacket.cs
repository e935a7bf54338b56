/*
 * Requests the game notices and keeps the last list received. The request carries only
 * UserManager's command time. It goes to NetProcManager's interrupt queue as JsonFx text, or as
 * the object when SettingManager's POST use is on. A reply with error code 0 replaces the stored
 * list, which GetNoticeList hands out. Any other code goes to SysComManager's error view, and the
 * old list stays.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Fetches the game notices. NoticeDto is also the notice shown on the gacha frame.
/// </summary>
public class NoticePacket : MonoBehaviour {
	#region Singleton:NoticePacket
	private static NoticePacket s_Instance=null;
	public static NoticePacket instance{get{
			if(NoticePacket.s_Instance==null){
				NoticePacket.s_Instance=FindObjectOfType(typeof(NoticePacket)) as NoticePacket;
				if (NoticePacket.s_Instance==null)
				{
					GameObject obj = new GameObject("NoticePacket");
					NoticePacket.s_Instance=obj.AddComponent(typeof(NoticePacket)) as NoticePacket;
				}
			}
			return NoticePacket.s_Instance;
		}}
	void OnApplicationQuit(){
		NoticePacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	public class NoticeDto
	{
		public string szMessage;
	}

	/// <summary>
	/// The list is empty until the first successful reply.
	/// </summary>
	List<NoticeDto> m_listNotice = new List<NoticeDto>();

	public List<NoticeDto> GetNoticeList()
	{
		// The list object itself is returned. A later reply assigns a new list, so a reference
		// held from before still shows the old notices.
		return m_listNotice;
	}

	class SendPacket
	{
		public long iCommandTime;
	}

	public void NoticePacketSendMessage()
	{
		SendPacket Msgpkt = new SendPacket();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize(Msgpkt);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.NOTICE, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.NOTICE, Msgpkt);
		}
	}

	class ReceivePacket
	{
		public int iErrorCode;
		public List<NoticeDto> notice_list = new List<NoticeDto>();
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		if (Msgpkt.iErrorCode == 0) {
			m_listNotice = Msgpkt.notice_list;
		}else{
			SysComManager.instance.ViewErrorCheck(Msgpkt.iErrorCode);
		}
	}
}
