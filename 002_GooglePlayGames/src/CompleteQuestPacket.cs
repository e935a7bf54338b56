using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

/// <summary>
/// Completes a finished main, sub or level quest. On success the quest's table reward is given
/// (Game_Ui_Controller.QuestReward, which the server gives as well) and the quest list the server
/// answers, with the next quests, replaces the old one.
/// </summary>
public class CompleteQuestPacket : MonoBehaviour {
	#region Singleton:CompleteQuestPacket
	private static CompleteQuestPacket s_Instance=null;
	public static CompleteQuestPacket instance{get{
			if(CompleteQuestPacket.s_Instance==null){
				CompleteQuestPacket.s_Instance=FindObjectOfType(typeof(CompleteQuestPacket)) as CompleteQuestPacket;
				if (CompleteQuestPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("CompleteQuestPacket");
					CompleteQuestPacket.s_Instance=obj.AddComponent(typeof(CompleteQuestPacket)) as CompleteQuestPacket;
				}
			}
			return CompleteQuestPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		CompleteQuestPacket.s_Instance=null;
	}
	#endregion

	/// <summary>
	/// The quest of the latest request; a second send before the reply overwrites it.
	/// </summary>
	private int m_iStaticQuestId = 0;
	private int m_iQuestCategory = 0;

	void Awake(){
		DontDestroyOnLoad(this);
	}

	private sealed class SendPacket
	{
		public long iCommandTime = 0;
		public int iStaticQuestId = 0;
		public int iQuestCategory = 0;
	}

	private sealed class ReceivePacket
	{
		public int iErrorCode = 0;
		public string szErrorMsg = string.Empty;
		public List<QuestManager.QuestDto> quest_list = new List<QuestManager.QuestDto>();
	}

	public void CompleteQuestSendMessage(QuestManager.QuestDto stQuestInfo)
	{
		SendPacket sendData = new SendPacket();
		sendData.iCommandTime = UserManager.instance.GetCommandTime();
		sendData.iStaticQuestId = stQuestInfo.iStaticQuestId;
		sendData.iQuestCategory = stQuestInfo.iQuestCategory;
		m_iStaticQuestId = stQuestInfo.iStaticQuestId;
		m_iQuestCategory = stQuestInfo.iQuestCategory;

		if(SettingManager.instance.GetPostUse() == false)
		{
			string jsonString = JsonWriter.Serialize(sendData);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.COMPLETE_QUEST, jsonString);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.COMPLETE_QUEST, sendData);
		}
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

		if(receivePacket.iErrorCode == 0)
		{
			Game_Ui_Controller.instance.QuestReward(m_iStaticQuestId, m_iQuestCategory);
			QuestManager.instance.Setting_AllQuest(receivePacket.quest_list);
			Game_Ui_Controller.instance.RefreshQuest();
		}
		else
		{
			SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
		}
	}
}
