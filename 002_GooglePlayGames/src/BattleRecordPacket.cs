using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

/// <summary>
/// Fetches another user's profile (level, hero, equipped items, arena records and ranks) and opens
/// the friend info popup with it, from a friend card or from a mail of that user.
/// </summary>
public class BattleRecordPacket : MonoBehaviour {
	#region Singleton:BattleRecordPacket
	private static BattleRecordPacket s_Instance=null;
	public static BattleRecordPacket instance{get{
			if(BattleRecordPacket.s_Instance==null){
				BattleRecordPacket.s_Instance=FindObjectOfType(typeof(BattleRecordPacket)) as BattleRecordPacket;
				if (BattleRecordPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("BattleRecordPacket");
					BattleRecordPacket.s_Instance=obj.AddComponent(typeof(BattleRecordPacket)) as BattleRecordPacket;
				}
			}
			return BattleRecordPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		BattleRecordPacket.s_Instance=null;
	}
	#endregion

	/// <summary>
	/// The popup of the latest request; a second send before the reply overwrites them.
	/// </summary>
	private long m_lMailId = 0;
	private bool m_bViewRanking = false;

	void Awake(){
		DontDestroyOnLoad(this);
	}

	private sealed class SendPacket
	{
		public long iCommandTime = 0;
		public bool bFriendView = false;
		public long iTargetUserId = 0;
		public long iMailId = 0;
	}

	private sealed class ReceivePacket
	{
		public int iErrorCode = 0;
		public string szErrorMsg = string.Empty;
		public long iUserId = 0;
		public int iUserLevel = 0;
		public int iInflowType = 0;
		public long hub_uid = 0;
		public string szNickname = string.Empty;
		public string szCountry = string.Empty;
		public ArmyManager.UnitDto unit = new ArmyManager.UnitDto();
		public int iHighestWinningPointInArena = 0;
		public int iWinCountInArena = 0;
		public int iLoseCountInArena = 0;
		public bool bFriend = false;
		public List<BattleManager.EnemyItemDto> enemyItem_list = new List<BattleManager.EnemyItemDto>();
		public List<RankingManager.UserArenaRanking> userRanking_list = new List<RankingManager.UserArenaRanking>();
	}

	/// <summary>
	/// bFriendView is true from a friend's card and false from a mail (lMailId is that mail's id);
	/// bViewRanking shows the rank image in the popup in place of the add and delete buttons.
	/// </summary>
	public void BattleRecordPacketSendMessage(bool bFriendView, long lTargetUserId, long lMailId, bool bViewRanking)
	{
		SendPacket sendData = new SendPacket();
		sendData.iCommandTime = UserManager.instance.GetCommandTime();
		sendData.bFriendView = bFriendView;
		sendData.iTargetUserId = lTargetUserId;
		sendData.iMailId = lMailId;
		m_lMailId = lMailId;
		m_bViewRanking = bViewRanking;

		if(SettingManager.instance.GetPostUse() == false)
		{
			string jsonString = JsonWriter.Serialize(sendData);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.BATTLE_RECORD, jsonString);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.BATTLE_RECORD, sendData);
		}
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

		if(receivePacket.iErrorCode == 0)
		{
			FriendManager.Friend_Detail_Info friendInfo = new FriendManager.Friend_Detail_Info();
			friendInfo.iUserId = receivePacket.iUserId;
			friendInfo.iUserLevel = receivePacket.iUserLevel;
			friendInfo.iInflowType = receivePacket.iInflowType;
			friendInfo.hub_uid = receivePacket.hub_uid;
			friendInfo.szNickname = receivePacket.szNickname;
			friendInfo.szCountry = receivePacket.szCountry;
			friendInfo.UnitInfo = receivePacket.unit;
			friendInfo.iHighestWinningPointInArena = receivePacket.iHighestWinningPointInArena;
			friendInfo.iWinCountInArena = receivePacket.iWinCountInArena;
			friendInfo.iLoseCountInArena = receivePacket.iLoseCountInArena;
			friendInfo.bFriend = receivePacket.bFriend;
			friendInfo.lMailID = m_lMailId;
			friendInfo.enemyItem_list = receivePacket.enemyItem_list;
			friendInfo.userRanking_list = receivePacket.userRanking_list;

			StartCoroutine(FriendManager.instance.Set_Friend_UserInfo_Popup(friendInfo, m_bViewRanking));
		}
		else
		{
			SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
		}
	}
}
