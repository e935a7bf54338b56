/*
 * RankingPacketSendMessage sends RANKING_CONNECT with the command time through NetProcManager, as
 * a JSON string or as the object depending on the post-use setting. ReceiveMessage parses the
 * reply and, on error code 0, hands the per-arena rank list to RankingManager. Any other code goes
 * to SysComManager's error display.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Loads the ranks of the player in the arenas.
/// </summary>
public class RankingPacket : MonoBehaviour {
	#region Singleton:RankingPacket
	private static RankingPacket s_Instance=null;
	public static RankingPacket instance{get{
			if(RankingPacket.s_Instance==null){
				RankingPacket.s_Instance=FindObjectOfType(typeof(RankingPacket)) as RankingPacket;
				if (RankingPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("RankingPacket");
					RankingPacket.s_Instance=obj.AddComponent(typeof(RankingPacket)) as RankingPacket;
				}
			}
			return RankingPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		RankingPacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	class SendPacket
	{
		public long iCommandTime;
	}

	public void RankingPacketSendMessage()
	{
		SendPacket Msgpkt = new SendPacket();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize(Msgpkt);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.RANKING_CONNECT, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.RANKING_CONNECT, Msgpkt);
		}
	}

	class ReceivePacket
	{
		public int iErrorCode;
		/// <summary>
		/// RankingManager stores this list object itself, not a copy. Its rank getters return 0 for
		/// an arena missing from it.
		/// </summary>
		public List<RankingManager.UserArenaRanking> userRanking_list = new List<RankingManager.UserArenaRanking>();
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		if (Msgpkt.iErrorCode == 0) {
			// This replaces any list stored before, so arenas missing from this reply then read as
			// unranked.
			RankingManager.instance.SetComeInBattleUserRankList(Msgpkt.userRanking_list);
		}else{
			SysComManager.instance.ViewErrorCheck(Msgpkt.iErrorCode);
		}
	}
}
