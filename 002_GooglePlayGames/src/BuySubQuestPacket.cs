/*
 * Queues a sub-quest purchase for the server and applies its reply. BuySubQuestSendMessage packs
 * the command time and quest id and hands them to NetProcManager as BUY_SUB_QUEST. ReceiveMessage
 * parses the JSON reply and, on error code 0, replaces QuestManager's whole quest list and redraws
 * the quest UI.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

/// <summary>
/// Buys a sub quest from the quest shop. The client has already taken the price and added the
/// quest; the quest list the server answers replaces the client's.
/// </summary>
public class BuySubQuestPacket : MonoBehaviour {
	#region Singleton:BuySubQuestPacket
	private static BuySubQuestPacket s_Instance=null;
	/// <summary>
	/// Returns the scene's BuySubQuestPacket if one exists; otherwise it creates a GameObject of
	/// that name carrying a new one. The result is cached in s_Instance.
	/// </summary>
	public static BuySubQuestPacket instance{get{
			if(BuySubQuestPacket.s_Instance==null){
				BuySubQuestPacket.s_Instance=FindObjectOfType(typeof(BuySubQuestPacket)) as BuySubQuestPacket;
				if (BuySubQuestPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("BuySubQuestPacket");
					BuySubQuestPacket.s_Instance=obj.AddComponent(typeof(BuySubQuestPacket)) as BuySubQuestPacket;
				}
			}
			return BuySubQuestPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		BuySubQuestPacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		// Survives scene loads, so s_Instance keeps pointing at a live object until
		// OnApplicationQuit clears it.
		DontDestroyOnLoad(this);
	}

	private sealed class SendPacket
	{
		public long iCommandTime = 0;
		public int iStaticQuestId = 0;
	}

	private sealed class ReceivePacket
	{
		public int iErrorCode = 0;
		public string szErrorMsg = string.Empty;
		public List<QuestManager.QuestDto> quest_list = new List<QuestManager.QuestDto>();
	}

	public void BuySubQuestSendMessage(int iStaticQuestId)
	{
		SendPacket sendData = new SendPacket();
		sendData.iCommandTime = UserManager.instance.GetCommandTime();
		sendData.iStaticQuestId = iStaticQuestId;

		// The non-POST transport takes the packet already serialized by JsonWriter; the POST
		// transport takes the object itself.
		if(SettingManager.instance.GetPostUse() == false)
		{
			string jsonString = JsonWriter.Serialize(sendData);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.BUY_SUB_QUEST, jsonString);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.BUY_SUB_QUEST, sendData);
		}
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

		// Any nonzero code leaves the client's quest list untouched and goes to SysComManager's
		// error handling.
		if(receivePacket.iErrorCode == 0)
		{
			QuestManager.instance.Setting_AllQuest(receivePacket.quest_list);
			Game_Ui_Controller.instance.RefreshQuest();
		}
		else
		{
			SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
		}
	}
}
