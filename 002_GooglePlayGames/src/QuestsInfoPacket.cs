/*
 * QuestsInfoPacketSendMessage requests QUESTS_INFO with the command time through NetProcManager.
 * ReceiveMessage parses the JSON reply and, on error code 0, stores the sub quests for sale in
 * QuestManager before passing the quest list to SetQuestList. Any other code goes to
 * SysComManager's error display. SetQuestList is public, so a quest list can reach it from other
 * places. It replaces QuestManager's list and then refreshes Game_Ui_Controller.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reloads the quest list and the sub-quest shop. SetQuestList also applies the quest list that
/// other replies bring while quests run.
/// </summary>
public class QuestsInfoPacket : MonoBehaviour {
	#region Singleton:QuestsInfoPacket
	private static QuestsInfoPacket s_Instance=null;
	public static QuestsInfoPacket instance{get{
			if(QuestsInfoPacket.s_Instance==null){
				QuestsInfoPacket.s_Instance=FindObjectOfType(typeof(QuestsInfoPacket)) as QuestsInfoPacket;
				if (QuestsInfoPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("QuestsInfoPacket");
					QuestsInfoPacket.s_Instance=obj.AddComponent(typeof(QuestsInfoPacket)) as QuestsInfoPacket;
				}
			}
			return QuestsInfoPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		QuestsInfoPacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	class SendPacket
	{
		public long iCommandTime;
	}

	public void QuestsInfoPacketSendMessage()
	{
		SendPacket Msgpkt = new SendPacket();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize(Msgpkt);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.QUESTS_INFO, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.QUESTS_INFO, Msgpkt);
		}
	}

	class ReceivePacket
	{
		public int iErrorCode;
		/// <summary>
		/// Both lists start empty, so a reply that leaves one of them out keeps an empty list here
		/// rather than null.
		/// </summary>
		public List<QuestManager.QuestDto> quest_list = new List<QuestManager.QuestDto>();
		public List<QuestManager.QuestProductDto> questProduct_list = new List<QuestManager.QuestProductDto>();
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		if (Msgpkt.iErrorCode == 0) {
			// The sale list is set first, so both lists are stored before the refresh in
			// SetQuestList runs.
			QuestManager.instance.Sub_Quest_Setting(Msgpkt.questProduct_list);
			SetQuestList(Msgpkt.quest_list);
		}else{
			SysComManager.instance.ViewErrorCheck(Msgpkt.iErrorCode);
		}
	}

	/// <summary>
	/// Stores the quests and redraws the town's quest icons from them.
	/// </summary>
	public void SetQuestList(List<QuestManager.QuestDto> listQuest)
	{
		// QuestManager keeps its own copy of the list, so later changes to listQuest do not reach
		// it; the refresh after this reads the stored quests.
		QuestManager.instance.Setting_AllQuest(listQuest);
		Game_Ui_Controller.instance.RefreshQuest();
	}
}
