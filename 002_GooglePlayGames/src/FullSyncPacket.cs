/*
 * Requests a full synchronisation of the player's state and spreads the reply across the client's
 * managers: user, items, units, skills, buildings, quests, scenario, mail count and collection
 * state. FullSyncPacketSendMessage queues the request, either as a JSON string or as an object
 * depending on the post setting, and clears the success flag. ReceiveMessage deserialises the
 * reply and, on error code 0, sets the flag true and calls the private Insert helpers in a fixed
 * order before passing the review flag to ModuleManager. The building list is the one piece kept
 * in this class, and GetAllBuildigInfoList returns it. Get_Mail_Count builds a fixed grouping of
 * mail type numbers and uses none of the received data.
 */
using UnityEngine;
using System.Collections;
using JsonFx.Json;
using System.Collections.Generic;
public class FullSyncPacket : MonoBehaviour {
	#region Instance
	// 객체를 담을 변수를 하나 만든다.
	private static FullSyncPacket s_Instance = null;
	// 외부에서 접근 가능하도록
	public static FullSyncPacket instance {
		// Finds an existing component or creates a GameObject named FullSyncPacket with one
		// attached, then caches it.
		get {
			// 변수가 비어있다면
			if(s_Instance == null) {
				// 자기 자신의 인스턴스를 얻는다.
				s_Instance = FindObjectOfType(typeof (FullSyncPacket)) as FullSyncPacket;
				
				// 이 프로젝트에 FullSyncPacket 클래스를 가진 객체가 없다면
				if(s_Instance == null)
				{
					// FullSyncPacket 이름의 빈 객체를 만들어 instance 변수에 담는다.
					GameObject obj = new GameObject("FullSyncPacket");
					s_Instance =  obj.AddComponent(typeof(FullSyncPacket)) as FullSyncPacket;
				}
			}
			
			return s_Instance;
		}
	}
	
	void OnApplicationQuit() 
	{
		s_Instance = null;	
	}
	#endregion
	
	
	/// <summary>
	/// Set false by each send and by an error reply, and set true once a reply with error code 0
	/// arrives.
	/// </summary>
	private bool m_bReceiveSuccessFlag = false;
	
	/// <summary>
	/// Holds the building list from the most recent successful reply, and is empty until then.
	/// </summary>
	private List<BuildingManager.BuildingDto> m_ListBuildingInfo = new List<BuildingManager.BuildingDto>();
	
	void Awake()
	{
		GameObject.DontDestroyOnLoad(this);
		m_bReceiveSuccessFlag = false;
	}
	
	public bool GetReceiveSuccessFlag()
	{
		return m_bReceiveSuccessFlag;
	}
	
	private sealed class SendPacket
	{
		public long iCommandTime = 0;
		/// <summary>
		/// Filled from bFirstCall, which defaults to true.
		/// </summary>
		public bool bFirst = true;
		
	}
	
	private sealed class ReceivePacket
	{
		public int iErrorCode = 0;
		public string szErrorMsg = string.Empty;
		public UserManager.UserDto user = new UserManager.UserDto();
		public ItemManager.ItemInventoryDto itemInventory = new ItemManager.ItemInventoryDto();
		public ArmyManager.UnitInventoryDto unitInventory = new ArmyManager.UnitInventoryDto();
		public SkillTreeUserManager.SkillInventoryDto skillInventory = new SkillTreeUserManager.SkillInventoryDto();
		public List<BuildingManager.BuildingDto> building_list = new List<BuildingManager.BuildingDto>();
		public List<QuestManager.QuestDto> quest_list = new List<QuestManager.QuestDto>();
		public List<QuestManager.QuestProductDto> questProduct_list = new List<QuestManager.QuestProductDto>();
		public int iMailCount = 0;
		public bool bReview = false;
		public bool bCompleteCollection = false;
		public bool bNewCollectionUnit = false;
		public StoryManager.ScenarioDto scenario = new StoryManager.ScenarioDto();
	}
	
	public void FullSyncPacketSendMessage(bool bFirstCall = true)
	{
		SendPacket sendData = new SendPacket();
		
		sendData.iCommandTime = UserManager.instance.GetCommandTime();
		
		sendData.bFirst = bFirstCall;
		
		if(SettingManager.instance.GetPostUse() == false)
		{
			string jsonString = JsonWriter.Serialize(sendData);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.FULL_SYNCHRONIZE , jsonString);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.FULL_SYNCHRONIZE, sendData);
		}

		m_bReceiveSuccessFlag = false;
	}
	
	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket infoPacket = JsonReader.Deserialize<ReceivePacket>(strMessage);
		
		if(infoPacket.iErrorCode == 0)
		{
			// The flag is raised before the managers are filled, so it is already true while the
			// Insert calls run.
			m_bReceiveSuccessFlag = true;
			// The bool results of the Insert helpers are not read here.
			InsertUserInfo(infoPacket.user);
			InsertItemInventoryListInfo(infoPacket.itemInventory);
			InsertUnitInventoryInfo(infoPacket.unitInventory);
			InsertSkillInventoryInfo(infoPacket.skillInventory);
			InsertBuildingListInfo(infoPacket.building_list);
			InsertQuestListInfo(infoPacket.quest_list, infoPacket.questProduct_list);
			InsertScenarioInfo(infoPacket.scenario);
			InsertMailCountInfo(infoPacket.iMailCount);
			InsertCollectionInfo(infoPacket.bCompleteCollection, infoPacket.bNewCollectionUnit);
			
			// The review flag is handed on last, after all the state has been stored.
			ModuleManager.instance.CallDRATADEXReivew(infoPacket.bReview);
		}
		else
		{
			m_bReceiveSuccessFlag = false;
			SysComManager.instance.ViewErrorCheck(infoPacket.iErrorCode);
		}
	}
	
	
	public List<BuildingManager.BuildingDto> GetAllBuildigInfoList()
	{
		// Returns the stored list itself rather than a copy, so changes a caller makes are visible
		// to later callers until the next successful sync replaces it.
		return m_ListBuildingInfo;	
	}
	
	// -------------------------------------------------------------------------
	// User정보 받아오기
	private bool InsertUserInfo(UserManager.UserDto stUserInfo)
	{
		// A null nickname leaves the current user info in place and returns false, and any
		// non-null nickname replaces the whole user info.
		if(stUserInfo.szNickname != null)
		{
			UserManager.instance.UserInfoValue = stUserInfo;
			return true;
		}
		return false;
	}

	// -------------------------------------------------------------------------
	// Item 정보 받아오기
	private bool InsertItemInventoryListInfo(ItemManager.ItemInventoryDto listItemInventory)
	{
		ItemManager.instance.SetItemInfoReceiveOnServer(listItemInventory);
		return true;
	}

	// -------------------------------------------------------------------------
	// Unit 정보 받아오기
	private bool InsertUnitInventoryInfo(ArmyManager.UnitInventoryDto stUnitInventory)
	{
		// 유닛 부대창 슬롯 갯수 설정
		ArmyManager.instance.SetNowUnitSlot(stUnitInventory.iUnitSlotNumber);

		// 유닛 정보 입력, 선별, 구분 작업.
		ArmyManager.instance.SetArmyUnitInfoReceiveOnServer(stUnitInventory.unit_list);
		// Runs after the slot count and the full unit list have been set in ArmyManager.
		ArmyManager.instance.SetUnitInfoReceiveOnServer(stUnitInventory.equipUnitSlot_list);

		return true;
	}
	
	// -------------------------------------------------------------------------
	// Skill 정보 받아오기
	private bool InsertSkillInventoryInfo(SkillTreeUserManager.SkillInventoryDto stSkillInventory)
	{
		SkillTreeUserManager.instance.SetSkillInfoReceiveOnServer(stSkillInventory);
		return true;
	}
	
	// -------------------------------------------------------------------------
	// Building 정보 받아오기
	private bool InsertBuildingListInfo(List<BuildingManager.BuildingDto> listBuildingInfo)
	{
		// Assigns the received list by reference, replacing the previous list instead of merging
		// into it.
		m_ListBuildingInfo = listBuildingInfo;
		return true;
	}
	
	// -------------------------------------------------------------------------
	// Quest 정보 받아오기
	private bool InsertQuestListInfo(List<QuestManager.QuestDto> listQuestInfo, List<QuestManager.QuestProductDto> listQuestProductInfo)
	{
		// Quests are set from the quest list first, then sub-quests are set from the product list.
		QuestManager.instance.Setting_AllQuest (listQuestInfo);
		
		// 장비 강화 npc - 세부 퀘스트  최초 생성 장비 적용
		QuestManager.instance.Sub_Quest_Setting (listQuestProductInfo);
		
		return true;
	}

	private bool InsertMailCountInfo(int MailCount)
	{
		UserManager.instance.SetUserMailCount(MailCount);
		return true;
	}
	
	private bool InsertCollectionInfo(bool bCollectionNew, bool bNewCollectionUnit)
	{
		UserManager.instance.SetCollectionComplete(bCollectionNew, bNewCollectionUnit);
		return true;
	}
	
	private bool InsertScenarioInfo(StoryManager.ScenarioDto stScenarioInfo)
	{
		UserManager.instance.SetScenarioInfoOnServer(stScenarioInfo);
		return true;
	}
	
	public ArrayList Get_Mail_Count()
	{
		ArrayList listMailtype 	 = new ArrayList();
		
		ArrayList After_InboxList 	 	= new ArrayList();

		// Yields two groups: the first holds 0 and 2 through 11, eleven numbers in all, and the
		// second holds only 1.
		for(int i = 0; i < 12; i++)
		{
			if(i != 1)
			{
				After_InboxList.Add(i);
			}
		}	
			
		// 쪽지인 경우.
		ArrayList After_Second_InboxList 	 = new ArrayList();
		After_Second_InboxList.Add(1);
				

		// Group order is fixed: index 0 is the list without 1, and index 1 is the list holding
		// only 1.
		listMailtype.Add(After_InboxList);
		listMailtype.Add(After_Second_InboxList);
		
		return listMailtype;
	}
}
