using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Acts on mails: takes presents, reads messages, accepts or rejects friend requests. The reply
/// brings the rest of the mailbox, which the post tab is redrawn from.
/// </summary>
public class MailFucPacket : MonoBehaviour {
	#region Singleton:MailFucPacket
	private static MailFucPacket s_Instance=null;
	public static MailFucPacket instance{get{
			if(MailFucPacket.s_Instance==null){
				MailFucPacket.s_Instance=FindObjectOfType(typeof(MailFucPacket)) as MailFucPacket;
				if (MailFucPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("MailFucPacket");
					MailFucPacket.s_Instance=obj.AddComponent(typeof(MailFucPacket)) as MailFucPacket;
				}
			}
			return MailFucPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		MailFucPacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// Sent as iMailFunctionType of each MailManager.MailFunction.
	/// </summary>
	public enum MAIL_FUNC_TYPE
	{
		READ = 0,
		FRIEND_ACCEPT = 1,
		FRIEND_REJECT = 2,
	}

	/// <summary>
	/// The latest request's context; the reply acts on it.
	/// </summary>
	MAIL_FUNC_TYPE m_eFuncType;
	bool m_bPresent;
	List<long> m_listMailId = new List<long>();

	class SendPacket
	{
		public long iCommandTime;
		public List<MailManager.MailFunction> mailFunction_list = new List<MailManager.MailFunction>();
	}

	/// <summary>
	/// bPresent: the mails are on the present tab.
	/// </summary>
	public void MailFucPacketSendMessage(List<MailManager.MailFunction> listMailFunction, MAIL_FUNC_TYPE eFuncType, bool bPresent)
	{
		SendPacket Msgpkt = new SendPacket();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		Msgpkt.mailFunction_list = listMailFunction;
		m_eFuncType = eFuncType;
		m_bPresent = bPresent;
		m_listMailId.Clear();
		foreach(MailManager.MailFunction stMailFunction in listMailFunction)
		{
			m_listMailId.Add(stMailFunction.iMailId);
		}
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize(Msgpkt);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.MAIL_FUNCTION, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.MAIL_FUNCTION, Msgpkt);
		}
	}

	class ReceivePacket
	{
		public int iErrorCode;
		public int iMailCount;
		public UserManager.UserDto user = new UserManager.UserDto();
		public List<MailManager.MailDto> mail_list = new List<MailManager.MailDto>();
		public List<FriendManager.FriendDto> friend_list = new List<FriendManager.FriendDto>();
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		if (Msgpkt.iErrorCode == 0) {
			UserManager.instance.UserInfoValue = Msgpkt.user;
			UserManager.instance.SetUserMailCount(Msgpkt.iMailCount);
			// The notices look the mail up in the old lists, so they are built before the lists
			// are replaced.
			if(m_bPresent)
			{
				// Mail id 0 tells the notice that several presents were taken at once.
				Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.PRESENT_GET, m_listMailId.Count > 1 ? 0 : m_listMailId[0]);
			}
			else if(m_eFuncType == MAIL_FUNC_TYPE.FRIEND_ACCEPT)
			{
				FriendManager.instance.SetFriendList(Msgpkt.friend_list);
				Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.POST_GET_FRIEND_ACCEPT, m_listMailId[0]);
			}
			MailManager.instance.SetMailList(Msgpkt.mail_list);

			Total_Scroll_Manager.instance.Destroy_Card();
			Game_Ui_Controller.instance.Reset_Post_Scroll();
			if(m_bPresent)
				Total_Scroll_Manager.instance.Create_Post_Present_Scroll_Frame();
			else
				Total_Scroll_Manager.instance.Create_Post_Scroll_Frame();
		}else{
			SysComManager.instance.ViewErrorCheck(Msgpkt.iErrorCode);
		}
	}
}
