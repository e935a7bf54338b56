using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Starts a main, sub or level quest on the server; the reply's quest list replaces the client's.
/// </summary>
public class StartQuest : MonoBehaviour {
	#region Singleton:StartQuest
	private static StartQuest s_Instance=null;
	/// <summary>
	/// Get this instance.
	/// </summary>
	public static StartQuest instance{get{
			if(StartQuest.s_Instance==null){
				StartQuest.s_Instance=FindObjectOfType(typeof(StartQuest)) as StartQuest;
				if (StartQuest.s_Instance==null)
				{
					GameObject obj = new GameObject("StartQuest");
					StartQuest.s_Instance=obj.AddComponent(typeof(StartQuest)) as StartQuest;
				}
			}
			return StartQuest.s_Instance;
		}}
	/// <summary>
	/// Raises the application quit event.
	/// </summary>
	void OnApplicationQuit(){
		StartQuest.s_Instance=null;
	}
	#endregion
	
	void Awake(){
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// Sent as its number in iQuestType.
	/// </summary>
	public enum QUESTTYPE
	{
		QUEST_TYPE_MAIN		= 1,
		QUEST_TYPE_SUB		= 2,
		QUEST_TYPE_LEVEL	= 3,
	}

	private bool m_bReceiveSuccessFlag = false;

	public bool GetReceiveSuccessFlag()
	{
		return m_bReceiveSuccessFlag;
	}

	class SendPacket
	{
		public long iCommandTime;				// 명령 수행 시간
		public int	iQuestType;					// QUESTTYPE
		public int	iStaticQuestId;				// 시작할 퀘스트 id
	}//POST packet

	//POST QUEST/start 퀘스트 시작
	public void StartQuestSendMessage(QUESTTYPE eQuestType, int iStaticQuestId)
	{
		SendPacket Msgpkt = new SendPacket ();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		Msgpkt.iQuestType = (int)eQuestType;
		Msgpkt.iStaticQuestId = iStaticQuestId;
		m_bReceiveSuccessFlag = false;
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize (Msgpkt);		
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.START_QUEST, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.START_QUEST, Msgpkt);
		}
	}
	
	class ReceivePacket
	{
		public int iErrorCode;												// 결과 코드
		public string szErrorMsg = string.Empty;
		public List<QuestManager.QuestDto> quest_list = new List<QuestManager.QuestDto>();	// 갱신된 퀘스트 목록
	}//GET packet

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket> (strMessage);		
		if (Msgpkt.iErrorCode == 0) {
			m_bReceiveSuccessFlag = true;
			QuestManager.instance.Setting_AllQuest(Msgpkt.quest_list);
			Game_Ui_Controller.instance.RefreshQuest();

			if(Tutorial.instance.Tutorial_Mode_Flag())
			{
				Tutorial.instance.RefreshTutorialMode();
			}
		}else{
			SysComManager.instance.ViewErrorCheck (Msgpkt.iErrorCode);
		}
	}
}
