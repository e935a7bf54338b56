/*
 * Sends the nickname with the command time. On success the code either clears the search and shows
 * a not-found notice, or stores the found user and draws its card. A found user who is already a
 * friend is still stored and drawn, and then a notice says so. The request is JSON text, or the
 * packet object on the POST transport.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Looks a user up by nickname for the find-friend tab and shows the result card.
/// </summary>
public class SearchUserPacket : MonoBehaviour {
	#region Singleton:SearchUserPacket
	private static SearchUserPacket s_Instance=null;
	public static SearchUserPacket instance{get{
			if(SearchUserPacket.s_Instance==null){
				SearchUserPacket.s_Instance=FindObjectOfType(typeof(SearchUserPacket)) as SearchUserPacket;
				if (SearchUserPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("SearchUserPacket");
					SearchUserPacket.s_Instance=obj.AddComponent(typeof(SearchUserPacket)) as SearchUserPacket;
				}
			}
			return SearchUserPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		SearchUserPacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	class SendPacket
	{
		public long iCommandTime;
		public string szNickname;
	}

	public void SearchUserPacketSendMessage(string szNickname)
	{
		SendPacket Msgpkt = new SendPacket();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		Msgpkt.szNickname = szNickname;
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize(Msgpkt);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.SEARCH_USER, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.SEARCH_USER, Msgpkt);
		}
	}

	class ReceivePacket
	{
		public int iErrorCode;
		public FriendManager.SearchUserDto searchUser = new FriendManager.SearchUserDto();
	}

	/// <summary>
	/// A user id of 0 means nobody has the nickname.
	/// </summary>
	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		if (Msgpkt.iErrorCode == 0) {
			// The not-found case returns early, so the search info is reset instead of being set
			// from the reply.
			if(Msgpkt.searchUser.iUserId == 0)
			{
				FriendManager.instance.SearchFriendReset();
				Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.FRIEND_NOT_FIND);
				return;
			}
			// The info is stored and drawn first; the already-friend notice, if any, follows both.
			FriendManager.instance.SetSearchFriendInfo(Msgpkt.searchUser);
			FriendManager.instance.Set_Search_Friend_Info_View(Msgpkt.searchUser);
			if(Msgpkt.searchUser.bFriend)
			{
				Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.FRIEND_HAVE_FRIEND);
			}
		}else{
			SysComManager.instance.ViewErrorCheck(Msgpkt.iErrorCode);
		}
	}
}
