using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sends a friend request to a user; the server delivers it as a friend-request mail.
/// </summary>
public class RequestFriendPacket : MonoBehaviour {
	#region Singleton:RequestFriendPacket
	private static RequestFriendPacket s_Instance=null;
	public static RequestFriendPacket instance{get{
			if(RequestFriendPacket.s_Instance==null){
				RequestFriendPacket.s_Instance=FindObjectOfType(typeof(RequestFriendPacket)) as RequestFriendPacket;
				if (RequestFriendPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("RequestFriendPacket");
					RequestFriendPacket.s_Instance=obj.AddComponent(typeof(RequestFriendPacket)) as RequestFriendPacket;
				}
			}
			return RequestFriendPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		RequestFriendPacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	long m_lFriendUserId;

	class SendPacket
	{
		public long iCommandTime;
		public long iFriendUserId;
	}

	public void RequestFriendPacketSendMessage(long lFriendUserId)
	{
		SendPacket Msgpkt = new SendPacket();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		Msgpkt.iFriendUserId = lFriendUserId;
		m_lFriendUserId = lFriendUserId;
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize(Msgpkt);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.REQUEST_FRIEND, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.REQUEST_FRIEND, Msgpkt);
		}
	}

	class ReceivePacket
	{
		public int iErrorCode;
		public string szErrorMsg = string.Empty;
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		// The request sent from the battle's ally invitation is answered in the battle's own popup.
		if (Application.loadedLevel == (int)GameLoopManager.GAME_SCENE.BATTLE) {
			WinLose_Controller.instance.Set_Join_Success(Msgpkt.iErrorCode, Msgpkt.szErrorMsg);
			return;
		}
		if (Msgpkt.iErrorCode == 0) {
			// The notice takes the nickname from the recommended list, so the user leaves that
			// list only after it is built.
			Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.FRIEND_ADD, m_lFriendUserId);
			FriendManager.instance.DeleteRecomFriend(m_lFriendUserId);
		}else{
			SysComManager.instance.ViewErrorCheck(Msgpkt.iErrorCode);
		}
	}
}
