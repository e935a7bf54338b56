/*
 * Sends a request to train a troop kind and applies the server's answer.
 * TrainingUnitPacketSendMessage queues the request with NetProcManager, as a JSON string or as the
 * packet object depending on SettingManager's post setting. ReceiveMessage reads the JSON reply.
 * On success it replaces the local user record, unit list and equipped slot list. Any nonzero
 * error code goes to SysComManager.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Trains a troop kind to its next mastery (tb_train costs), paid in coins or gems.
/// </summary>
public class TrainingUnitPacket : MonoBehaviour {
	#region Singleton:TrainingUnitPacket
	private static TrainingUnitPacket s_Instance=null;
	public static TrainingUnitPacket instance{get{
			// Created on first use: a component already in the scene is reused, otherwise a new
			// GameObject named after the class is made.
			if(TrainingUnitPacket.s_Instance==null){
				TrainingUnitPacket.s_Instance=FindObjectOfType(typeof(TrainingUnitPacket)) as TrainingUnitPacket;
				if (TrainingUnitPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("TrainingUnitPacket");
					TrainingUnitPacket.s_Instance=obj.AddComponent(typeof(TrainingUnitPacket)) as TrainingUnitPacket;
				}
			}
			return TrainingUnitPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		TrainingUnitPacket.s_Instance=null;
	}
	#endregion

	/// <summary>
	/// Kept across scene loads, so the one instance survives scene changes.
	/// </summary>
	void Awake(){
		DontDestroyOnLoad(this);
	}

	class SendPacket
	{
		public long iCommandTime;
		public int iStaticUnitId;
		public bool bUseGem;
	}

	public void TrainingUnitPacketSendMessage(int iStaticUnitId, bool bUseGem)
	{
		SendPacket Msgpkt = new SendPacket();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		Msgpkt.iStaticUnitId = iStaticUnitId;
		Msgpkt.bUseGem = bUseGem;
		// In post mode the object itself is queued; otherwise it is serialized to JSON here first.
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize(Msgpkt);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.TRAINING_UNIT, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.TRAINING_UNIT, Msgpkt);
		}
	}

	class ReceivePacket
	{
		public int iErrorCode;
		public UserManager.UserDto user = new UserManager.UserDto();
		public ArmyManager.UnitInventoryDto unitInventory = new ArmyManager.UnitInventoryDto();
		public List<QuestManager.QuestDto> quest_list = new List<QuestManager.QuestDto>();
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		if (Msgpkt.iErrorCode == 0) {
			UserManager.instance.UserInfoValue = Msgpkt.user;
			ArmyManager.instance.SetArmyUnitInfoReceiveOnServer(Msgpkt.unitInventory.unit_list);
			ArmyManager.instance.SetUnitInfoReceiveOnServer(Msgpkt.unitInventory.equipUnitSlot_list);
			// The reply's quest_list is applied only while NetProcManager reports quests running;
			// otherwise it is ignored.
			if(NetProcManager.instance.QuestRunStateValue == true)
			{
				QuestsInfoPacket.instance.SetQuestList(Msgpkt.quest_list);
			}
		}else{
			SysComManager.instance.ViewErrorCheck(Msgpkt.iErrorCode);
		}
	}
}
