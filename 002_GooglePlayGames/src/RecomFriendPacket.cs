/*
 * Requests the recommended-user list, sending only the command time. On success the list is stored
 * in FriendManager and the find popup opens; otherwise the error code is shown. The request is
 * queued as JSON text, or as the packet object when the POST transport is on. The singleton is
 * found in the scene or created on first use, and kept across scene loads.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Asks for users recommended as friends and opens the find-friend popup with them.
/// </summary>
public class RecomFriendPacket : MonoBehaviour {
	#region Singleton:RecomFriendPacket
	private static RecomFriendPacket s_Instance=null;
	public static RecomFriendPacket instance{get{
			if(RecomFriendPacket.s_Instance==null){
				RecomFriendPacket.s_Instance=FindObjectOfType(typeof(RecomFriendPacket)) as RecomFriendPacket;
				if (RecomFriendPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("RecomFriendPacket");
					RecomFriendPacket.s_Instance=obj.AddComponent(typeof(RecomFriendPacket)) as RecomFriendPacket;
				}
			}
			return RecomFriendPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		RecomFriendPacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	class SendPacket
	{
		public long iCommandTime;
	}

	public void RecomFriendPacketSendMessage()
	{
		SendPacket Msgpkt = new SendPacket();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize(Msgpkt);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.RECOMMEND_SEARCH_USER, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.RECOMMEND_SEARCH_USER, Msgpkt);
		}
	}

	class ReceivePacket
	{
		public int iErrorCode;
		/// <summary>
		/// Starts as an empty list, so a reply that omits the field stores an empty list rather
		/// than null.
		/// </summary>
		public List<FriendManager.SearchUserDto> searchUser_list = new List<FriendManager.SearchUserDto>();
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		// The loading flag below is set on both branches, so an error reply also ends the loading.
		if (Msgpkt.iErrorCode == 0) {
			FriendManager.instance.SetRecomFriendList(Msgpkt.searchUser_list);
			FriendManager.instance.Set_Friend_Find_Popup();
		}else{
			SysComManager.instance.ViewErrorCheck(Msgpkt.iErrorCode);
		}
		// The find tab's loading ends with this reply, so the friend tabs can be switched again.
		FriendManager.instance.SetFriendScorllLoadingFlag(true);
	}
}
