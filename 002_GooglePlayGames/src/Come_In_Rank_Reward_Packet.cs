using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

/// <summary>
/// Opening the weekly rank rewards of the arenas. The server answers the reward table by rank range
/// and whether last week's reward is waiting; a waiting reward is announced first (its popup then
/// opens the list), otherwise the Taren arena's list opens at once.
/// </summary>
public class Come_In_Rank_Reward_Packet : MonoBehaviour {
	#region Singleton:Come_In_Rank_Reward_Packet
	private static Come_In_Rank_Reward_Packet s_Instance=null;
	public static Come_In_Rank_Reward_Packet instance{get{
			if(Come_In_Rank_Reward_Packet.s_Instance==null){
				Come_In_Rank_Reward_Packet.s_Instance=FindObjectOfType(typeof(Come_In_Rank_Reward_Packet)) as Come_In_Rank_Reward_Packet;
				if (Come_In_Rank_Reward_Packet.s_Instance==null)
				{
					GameObject obj = new GameObject("Come_In_Rank_Reward_Packet");
					Come_In_Rank_Reward_Packet.s_Instance=obj.AddComponent(typeof(Come_In_Rank_Reward_Packet)) as Come_In_Rank_Reward_Packet;
				}
			}
			return Come_In_Rank_Reward_Packet.s_Instance;
		}}
	void OnApplicationQuit(){
		Come_In_Rank_Reward_Packet.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	private sealed class SendPacket
	{
		public long iCommandTime = 0;
	}

	private sealed class ReceivePacket
	{
		public int iErrorCode = 0;
		public string szErrorMsg = string.Empty;
		public List<RankingManager.RankRewardDto> rankReward_list = new List<RankingManager.RankRewardDto>();
		public bool bExistRankReward = false;
		public int iRewardArenaId = 0;
		public int iRewardRank = 0;
	}

	public void Come_In_Rank_Reward_PacketSendMessage()
	{
		SendPacket sendData = new SendPacket();
		sendData.iCommandTime = UserManager.instance.GetCommandTime();

		if(SettingManager.instance.GetPostUse() == false)
		{
			string jsonString = JsonWriter.Serialize(sendData);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.COME_IN_RANK_REWARD, jsonString);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.COME_IN_RANK_REWARD, sendData);
		}
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

		if(receivePacket.iErrorCode == 0)
		{
			RankingManager.instance.SetRankRewardList(receivePacket.rankReward_list);
			RankingShopManager.instance.SetRankShopReward(receivePacket.bExistRankReward);

			if(receivePacket.bExistRankReward)
			{
				// The reward is taken first; the take's reply shows the arena's popup with the
				// rank, whose OK builds the arena's list.
				Take_Rank_Reward_Packet.instance.Take_Rank_Reward_PacketSendMessage(receivePacket.iRewardArenaId);
			}
			else
			{
				RankingManager.instance.RankRewardScroll_Taren();
				RankingManager.instance.ShowRankReward();
			}
		}
		else
		{
			SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
		}
	}
}
