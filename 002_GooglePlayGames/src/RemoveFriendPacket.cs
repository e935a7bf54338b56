/*
 * Asks the server to remove one friend by user id, and on success deletes that id from
 * FriendManager's list. The friend scroll is rebuilt only when the friend screen is open on the
 * my-friend tab. The id is kept in a field between the send and the reply, because the reply
 * carries only an error code. Requests go out as JSON text, or as the object itself on the POST
 * transport.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Ends a friendship, then drops the friend from the list and redraws the friend tab.
/// </summary>
public class RemoveFriendPacket : MonoBehaviour {
	#region Singleton:RemoveFriendPacket
	private static RemoveFriendPacket s_Instance=null;
	public static RemoveFriendPacket instance{get{
			if(RemoveFriendPacket.s_Instance==null){
				RemoveFriendPacket.s_Instance=FindObjectOfType(typeof(RemoveFriendPacket)) as RemoveFriendPacket;
				if (RemoveFriendPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("RemoveFriendPacket");
					RemoveFriendPacket.s_Instance=obj.AddComponent(typeof(RemoveFriendPacket)) as RemoveFriendPacket;
				}
			}
			return RemoveFriendPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		RemoveFriendPacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// Set on each send and read by the reply, so it holds only the most recently sent id.
	/// </summary>
	long m_lFriendUserId;

	class SendPacket
	{
		public long iCommandTime;
		public long iFriendUserId;
	}

	public void RemoveFriendPacketSendMessage(long lFriendUserId)
	{
		SendPacket Msgpkt = new SendPacket();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		Msgpkt.iFriendUserId = lFriendUserId;
		m_lFriendUserId = lFriendUserId;
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize(Msgpkt);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.REMOVE_FRIEND, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.REMOVE_FRIEND, Msgpkt);
		}
	}

	class ReceivePacket
	{
		public int iErrorCode;
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		if (Msgpkt.iErrorCode == 0) {
			FriendManager.instance.RemoveFriend(m_lFriendUserId);
			if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND
			&& FriendManager.instance.GetFriendTab() == FriendManager.FRIEND_TAB_NEW.TAB_1_MY_FRIEND)
			{
				// Old cards go first, then the scroll is reset and recreated from the updated
				// list, and the friend count is drawn again.
				Total_Scroll_Manager.instance.Destroy_Card();
				Game_Ui_Controller.instance.Reset_Friend_Scroll();
				Total_Scroll_Manager.instance.Create_Friend_List_Scroll_Frame();
				FriendManager.instance.ViewFriend_Count();
			}
		}else{
			SysComManager.instance.ViewErrorCheck(Msgpkt.iErrorCode);
		}
	}
}
