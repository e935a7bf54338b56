/*
 * Builds a sell request holding a command time and a building id, and queues it on NetProcManager
 * as an interrupt packet for the SELLBUILDING message type. The SettingManager post switch decides
 * the form: a JSON string, or the packet object itself. ReceiveMessage reads the JSON reply. On
 * error code 0 it replaces the stored user info, and it also replaces the quest list while
 * NetProcManager's quest run state is on. Any other code goes to SysComManager's error view.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sells a placed building for its tb_build sell price.
/// </summary>
public class SellBuildingPacket : MonoBehaviour {
	#region Singleton:SellBuildingPacket
	private static SellBuildingPacket s_Instance=null;
	/// <summary>
	/// Returns a component already in the scene if one is found; only when none exists does it
	/// create a GameObject to hold a new one.
	/// </summary>
	public static SellBuildingPacket instance{get{
			if(SellBuildingPacket.s_Instance==null){
				SellBuildingPacket.s_Instance=FindObjectOfType(typeof(SellBuildingPacket)) as SellBuildingPacket;
				if (SellBuildingPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("SellBuildingPacket");
					SellBuildingPacket.s_Instance=obj.AddComponent(typeof(SellBuildingPacket)) as SellBuildingPacket;
				}
			}
			return SellBuildingPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		// Clearing the static makes the next call to the getter search the scene again.
		SellBuildingPacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	class SendPacket
	{
		public long iCommandTime;
		public long iBuildingId;
	}

	public void SellBuildingPacketSendMessage(long lBuildingId)
	{
		SendPacket Msgpkt = new SendPacket();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		Msgpkt.iBuildingId = lBuildingId;
		// With post off the packet is sent as a JSON string; with post on the object itself is
		// handed over, and turning it into a request is left to NetProcManager.
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize(Msgpkt);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.SELLBUILDING, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.SELLBUILDING, Msgpkt);
		}
	}

	class ReceivePacket
	{
		public int iErrorCode;
		public UserManager.UserDto user = new UserManager.UserDto();
		public List<QuestManager.QuestDto> quest_list = new List<QuestManager.QuestDto>();
	}

	public void ReceiveMessage(string strMessage)
	{
		// The reply's keys are matched to these field names. The initializers keep user and
		// quest_list non-null when a key is absent.
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		if (Msgpkt.iErrorCode == 0) {
			UserManager.instance.UserInfoValue = Msgpkt.user;
			// While quests are not running, the quest_list that came back is dropped.
			if(NetProcManager.instance.QuestRunStateValue == true)
			{
				QuestsInfoPacket.instance.SetQuestList(Msgpkt.quest_list);
			}
		}else{
			SysComManager.instance.ViewErrorCheck(Msgpkt.iErrorCode);
		}
	}
}
