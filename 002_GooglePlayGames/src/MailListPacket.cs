/*
 * Singleton component that fetches the whole mailbox and, on success, opens the post box to show
 * it. MailListPacketSendMessage sends only the user's command time, either as JSON through
 * addInterruptPacket or, when the post switch is on, as the packet object through
 * addInterruptPostPacket. With error code 0, ReceiveMessage refills MailManager, putting friend
 * requests in the message list and the rest in presents. It then updates the unread count, builds
 * a fresh post frame and fills the present tab. Any other code goes to
 * SysComManager.ViewErrorCheck, and the stored mailbox is left as it was.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Fetches the mailbox when the post screen opens, then shows it on the present tab.
/// </summary>
public class MailListPacket : MonoBehaviour {
	#region Singleton:MailListPacket
	private static MailListPacket s_Instance=null;
	public static MailListPacket instance{get{
			if(MailListPacket.s_Instance==null){
				MailListPacket.s_Instance=FindObjectOfType(typeof(MailListPacket)) as MailListPacket;
				if (MailListPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("MailListPacket");
					MailListPacket.s_Instance=obj.AddComponent(typeof(MailListPacket)) as MailListPacket;
				}
			}
			return MailListPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		MailListPacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	class SendPacket
	{
		public long iCommandTime;
	}

	public void MailListPacketSendMessage()
	{
		SendPacket Msgpkt = new SendPacket();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize(Msgpkt);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.MAIL_LIST, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.MAIL_LIST, Msgpkt);
		}
	}

	class ReceivePacket
	{
		public int iErrorCode;
		public int iMailCount;
		public List<MailManager.MailDto> mail_list = new List<MailManager.MailDto>();
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		if (Msgpkt.iErrorCode == 0) {
			MailManager.instance.SetMailList(Msgpkt.mail_list);
			UserManager.instance.SetUserMailCount(Msgpkt.iMailCount);
			MailManager.instance.ViewPostFrame();
			Game_Ui_Controller.instance.Reset_Post_Scroll();
			// The box always reopens on the presents tab, whichever tab was shown last, so the
			// scroll built next matches the tab.
			MailManager.instance.SetPostTab(MailManager.POST_TAB.POST_PRESENT);
			Total_Scroll_Manager.instance.Create_Post_Present_Scroll_Frame();
		}else{
			SysComManager.instance.ViewErrorCheck(Msgpkt.iErrorCode);
		}
	}
}
