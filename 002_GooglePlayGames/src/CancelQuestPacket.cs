/*
 * Sends a quest cancel to the server and applies the reply. CancelQuestSendMessage queues the
 * command time and quest id as CANCEL_SUB_QUEST through NetProcManager. ReceiveMessage parses the
 * JSON reply and, when its error code is 0, hands the server's list to
 * QuestManager.Setting_AllQuest before refreshing the quest UI.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

/// <summary>
/// Gives up a running sub quest; the quest list the server answers, without it, replaces the old
/// one.
/// </summary>
public class CancelQuestPacket : MonoBehaviour {
	#region Singleton:CancelQuestPacket
	private static CancelQuestPacket s_Instance=null;
	/// <summary>
	/// Resolved on first use: an existing CancelQuestPacket in the scene is reused; otherwise one
	/// is created on a new GameObject.
	/// </summary>
	public static CancelQuestPacket instance{get{
			if(CancelQuestPacket.s_Instance==null){
				CancelQuestPacket.s_Instance=FindObjectOfType(typeof(CancelQuestPacket)) as CancelQuestPacket;
				if (CancelQuestPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("CancelQuestPacket");
					CancelQuestPacket.s_Instance=obj.AddComponent(typeof(CancelQuestPacket)) as CancelQuestPacket;
				}
			}
			return CancelQuestPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		CancelQuestPacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		// Survives scene loads, so the cached s_Instance stays a live object until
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

	public void CancelQuestSendMessage(int iStaticQuestId)
	{
		SendPacket sendData = new SendPacket();
		sendData.iCommandTime = UserManager.instance.GetCommandTime();
		sendData.iStaticQuestId = iStaticQuestId;

		// The non-POST transport needs a JSON string; the POST transport is given the packet
		// object.
		if(SettingManager.instance.GetPostUse() == false)
		{
			string jsonString = JsonWriter.Serialize(sendData);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.CANCEL_SUB_QUEST, jsonString);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.CANCEL_SUB_QUEST, sendData);
		}
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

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
