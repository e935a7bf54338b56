/*
 * Sends a present to a set of friends. It collects their ids and a message into one request and
 * queues it on NetProcManager under SEND_MAIL, either as JSON or as the object, depending on the
 * post switch. On reply code 0 it stores the user, passes the returned friend list to
 * FriendManager for the gift timers, and redraws the friend cards when the player is viewing the
 * my-friend tab. A success notice follows. Other codes go to SysComManager's error view.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sends a present (friendship points) to friends by mail. The reply brings the new gift
/// cooldowns, which the friend cards count down.
/// </summary>
public class SendMailPacket : MonoBehaviour {
	#region Singleton:SendMailPacket
	private static SendMailPacket s_Instance=null;
	public static SendMailPacket instance{get{
			if(SendMailPacket.s_Instance==null){
				SendMailPacket.s_Instance=FindObjectOfType(typeof(SendMailPacket)) as SendMailPacket;
				if (SendMailPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("SendMailPacket");
					SendMailPacket.s_Instance=obj.AddComponent(typeof(SendMailPacket)) as SendMailPacket;
				}
			}
			return SendMailPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		SendMailPacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	class SendPacket
	{
		public long iCommandTime;
		public List<long> toUserId_list = new List<long>();
		public string szMessage;
	}

	/// <summary>
	/// listUserId holds the friends' user ids (long).
	/// </summary>
	public void SendMailPacketSendMessage(System.Collections.ArrayList listUserId, string szMessage)
	{
		SendPacket Msgpkt = new SendPacket();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		// Each element is unboxed with a cast to long. An element boxed as an int or any other
		// type throws InvalidCastException, and a null element throws NullReferenceException. The
		// whole list therefore has to hold boxed longs.
		foreach(object objUserId in listUserId)
		{
			Msgpkt.toUserId_list.Add((long)objUserId);
		}
		Msgpkt.szMessage = szMessage;
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize(Msgpkt);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.SEND_MAIL, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.SEND_MAIL, Msgpkt);
		}
	}

	class ReceivePacket
	{
		public int iErrorCode;
		public UserManager.UserDto user = new UserManager.UserDto();
		public List<FriendManager.FriendDto> friend_list = new List<FriendManager.FriendDto>();
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		if (Msgpkt.iErrorCode == 0) {
			UserManager.instance.UserInfoValue = Msgpkt.user;
			// The timers are updated even when the friend screen is closed, so cards drawn later
			// read the new cooldowns.
			FriendManager.instance.SetPresentTimeSetting(Msgpkt.friend_list);
			// The cards are rebuilt only on the friend view's first tab. The order matters: old
			// cards are destroyed, the scroll is reset, and the list frame is created again from
			// the updated data.
			if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND
			&& FriendManager.instance.GetFriendTab() == FriendManager.FRIEND_TAB_NEW.TAB_1_MY_FRIEND)
			{
				Total_Scroll_Manager.instance.Destroy_Card();
				Game_Ui_Controller.instance.Reset_Friend_Scroll();
				Total_Scroll_Manager.instance.Create_Friend_List_Scroll_Frame();
			}
			// The success notice shows whichever screen is open.
			Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.FIREND_PRESENT_SEND_SUCCESS);
		}else{
			SysComManager.instance.ViewErrorCheck(Msgpkt.iErrorCode);
		}
	}
}
