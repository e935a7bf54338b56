/*
 * Sends the player's skill investments and equipped skill slots to the server, then applies the
 * returned skill inventory and quests to the skill screen, the quest state and the mage tower.
 * SetSkillPacketSendMessage records in m_bEquipSkill_Save whether the call was an equip save,
 * queues the request and clears the success flag. ReceiveMessage reads that field to decide
 * whether to show the save notice. GetReceiveSuccessFlag reports whether the last reply had error
 * code 0.
 */
using UnityEngine;
using JsonFx.Json;
using System.Collections.Generic;

public class SetSkillPacket : MonoBehaviour {
	#region Instance
	// 객체를 담을 변수를 하나 만든다.
	private static SetSkillPacket s_Instance = null;
	// 외부에서 접근 가능하도록
	public static SetSkillPacket instance {
		// Finds an existing component or creates a GameObject named SetSkillPacket with one
		// attached, then caches it.
		get {
			// 변수가 비어있다면
			if(s_Instance == null) {
				// 자기 자신의 인스턴스를 얻는다.
				s_Instance = FindObjectOfType(typeof (SetSkillPacket)) as SetSkillPacket;
				
				// 이 프로젝트에 SetSkillPacket 클래스를 가진 객체가 없다면
				if(s_Instance == null)
				{
					// SetSkillPacket 이름의 빈 객체를 만들어 instance 변수에 담는다.
					GameObject obj = new GameObject("SetSkillPacket");
					s_Instance =  obj.AddComponent(typeof(SetSkillPacket)) as SetSkillPacket;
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
	private bool m_bReceiveSuccessFlag = false;
	
	/// <summary>
	/// Only one value is kept, so when a reply is handled it reflects the most recent send.
	/// </summary>
	private bool m_bEquipSkill_Save = false;

	void Awake()
	{
		GameObject.DontDestroyOnLoad(this);
		m_bReceiveSuccessFlag = false;
	}
	
	private sealed class SendPacket
	{
		public long iCommandTime = 0;
		public List<int> investStaticSkillId_list = new List<int>();
		public List<SkillTreeUserManager.EquipSkillSlotDto> equipSkillSlot_list = new List<SkillTreeUserManager.EquipSkillSlotDto>();
	}
	
	
	private sealed class ReceivePacket
	{
		public int iErrorCode = 0;
		public string szErrorMsg = string.Empty;		
		public SkillTreeUserManager.SkillInventoryDto skillInventory = new SkillTreeUserManager.SkillInventoryDto();
		public List<QuestManager.QuestDto> quest_list = new List<QuestManager.QuestDto>();
	}

	
	
	public void SetSkillPacketSendMessage( List<int> investStaticSkillId_list, List<SkillTreeUserManager.EquipSkillSlotDto> equipSkillSlot_list, bool EquipSkill = false)
	{
		SendPacket sendData = new SendPacket();

		sendData.iCommandTime = UserManager.instance.GetCommandTime();


		// The caller's lists are assigned directly into the outgoing packet, not copied.
		sendData.investStaticSkillId_list	=	investStaticSkillId_list;
		sendData.equipSkillSlot_list		=	equipSkillSlot_list;

		m_bEquipSkill_Save = EquipSkill;
		
		// The post setting picks between queuing a JSON string and queuing the packet object.
		if(SettingManager.instance.GetPostUse() == false)
		{
			string jsonString = JsonWriter.Serialize(sendData);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.SET_SKILL , jsonString);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.SET_SKILL, sendData);
		}

		m_bReceiveSuccessFlag = false;
	}
	
	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket infoPacket = JsonReader.Deserialize<ReceivePacket>(strMessage);
		
		if(infoPacket.iErrorCode == 0)
		{
			m_bReceiveSuccessFlag = true;

			foreach(SkillTreeUserManager.SkillDto dtoInfo in infoPacket.skillInventory.skill_list)
			{
				
			}

			foreach(SkillTreeUserManager.EquipSkillSlotDto dtoInfo in infoPacket.skillInventory.equipSkillSlot_list)
			{
				
			}
			
			// The frame is closed and the inventory stored before the slots are refreshed for the
			// currently selected tab.
			SkillTreeManager.instance.Close_Skill_Frame();
			SkillTreeUserManager.instance.SetSkillInfoReceiveOnServer(infoPacket.skillInventory);
			SkillTreeManager.instance.Refresh_Skill_Slot(SkillTreeManager.instance.GetSelectTabType());

			// The save notice appears only for sends made without the equip flag, and that flag is
			// off by default.
			if(false == m_bEquipSkill_Save)
			{
				Popup_UI_Controller.instance.Set_Notice_Info( Popup_UI_Controller.Popup_Mode_Style.SKILL_SELECT_SAVE);
			}

			// Quests are replaced only while quest running is on, and the quest UI is refreshed
			// only on the main game screen.
			if (true == NetProcManager.instance.QuestRunStateValue) {
				List<QuestManager.QuestDto> listQuestInfo = infoPacket.quest_list;
				QuestManager.instance.Setting_AllQuest (listQuestInfo);

				if (GameStateManager.instance.GetGameState () == GameStateManager.GAME_STATE.VIEW_MAIN_GAME) {
					Game_Ui_Controller.instance.RefreshQuest ();
				}
			}
				
			// The tutorial is refreshed only while tutorial mode is active.
			if(Tutorial.instance.Tutorial_Mode_Flag())
			{
				Tutorial.instance.RefreshTutorialMode();
			}

			// 새로운 스킬 슬롯이 오픈됐는지
			GameObject mageTower = NormalGameManager.instance.GetMageTower();
			int skillPoint = mageTower.GetComponent<MageTowerObject>().SkillPointCheck();
			// A skill point count above zero marks a new skill as ready, and zero or below clears
			// the mark.
			if(skillPoint > 0)
			{
				mageTower.GetComponent<MageTowerObject>().SetReadyNewSkillFlag(true);
			}
			else
			{
				mageTower.GetComponent<MageTowerObject>().SetReadyNewSkillFlag(false);
			}
		}
		else
		{
			m_bReceiveSuccessFlag = false;
			// 패킷 ERROR 발생시 처리
			SysComManager.instance.ViewErrorCheck(infoPacket.iErrorCode);
			
		}
				
	}
	
	public bool GetReceiveSuccessFlag()	{	return m_bReceiveSuccessFlag;	}
}
