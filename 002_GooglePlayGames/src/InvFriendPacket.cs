using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reports the friends invited through the hub or Facebook to the game server, which counts them
/// toward the invite rewards. The reply names the invites it accepted and the rewards they earned.
/// </summary>
public class InvFriendPacket : MonoBehaviour {
	#region Singleton:InvFriendPacket
	private static InvFriendPacket s_Instance=null;
	public static InvFriendPacket instance{get{
			if(InvFriendPacket.s_Instance==null){
				InvFriendPacket.s_Instance=FindObjectOfType(typeof(InvFriendPacket)) as InvFriendPacket;
				if (InvFriendPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("InvFriendPacket");
					InvFriendPacket.s_Instance=obj.AddComponent(typeof(InvFriendPacket)) as InvFriendPacket;
				}
			}
			return InvFriendPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		InvFriendPacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// One invited friend: the social uid and the network it was sent through.
	/// </summary>
	public class InviteInfo
	{
		public FriendManager.InviteType iInviteType;
		public string szInviteFriendUid;
	}

	bool m_bReceiveSuccessFlag = false;

	public bool GetReceiveSuccessFlag()
	{
		return m_bReceiveSuccessFlag;
	}

	class SendPacket
	{
		public long iCommandTime;
		public List<InviteInfo> inviteInfo_list = new List<InviteInfo>();
	}

	public void InvFriendPacketSendMessage(List<InviteInfo> listInviteInfo)
	{
		SendPacket Msgpkt = new SendPacket();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		Msgpkt.inviteInfo_list = listInviteInfo;
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize(Msgpkt);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.INVITE_FRIEND, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.INVITE_FRIEND, Msgpkt);
		}
		m_bReceiveSuccessFlag = false;
	}

	class ReceivePacket
	{
		public int iErrorCode;
		public UserManager.UserDto user = new UserManager.UserDto();
		public FriendManager.InviteDto invite = new FriendManager.InviteDto();
		public List<InviteInfo> inviteInfo_list = new List<InviteInfo>();
		public List<TreasureManager.RewardDto> reward_list = new List<TreasureManager.RewardDto>();
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		if (Msgpkt.iErrorCode == 0) {
			m_bReceiveSuccessFlag = true;
			UserManager.instance.UserInfoValue = Msgpkt.user;
			FriendManager.instance.SetInviteInfo(Msgpkt.invite, FriendManager.instance.GetInviteRewardList());
			FriendManager.instance.SetInviteSuccessList(Msgpkt.inviteInfo_list);
			FriendManager.instance.SetInviteSuccessRewardInfo(Msgpkt.reward_list);
			// The notice names the invited friend from the checked list, so the checked friends
			// move to the invited list only after it is built.
			Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.FRIEND_INVITE_SUCCESS);
			FriendManager.instance.SetInviteFriendPlusList();
		}else{
			SysComManager.instance.ViewErrorCheck(Msgpkt.iErrorCode);
		}
	}
}
