/*
 * Fetches the player's skill inventory from the server, stores it in SkillTreeUserManager and
 * updates the mage tower's new-skill mark. The send step queues a request that carries only the
 * command time and clears the success flag. ReceiveMessage sets the flag true when the reply's
 * error code is 0, and otherwise passes the code to SysComManager. Unlike SetSkillPacket, it
 * touches no skill screen, quest or popup.
 */
using UnityEngine;
using JsonFx.Json;

public class SkillInfoPacket : MonoBehaviour {
	#region Instance
	// 객체를 담을 변수를 하나 만든다.
	private static SkillInfoPacket s_Instance = null;
	// 외부에서 접근 가능하도록
	public static SkillInfoPacket instance {
		// Finds an existing component or creates a GameObject named SkillInfoPacket with one
		// attached, then caches it.
		get {
			// 변수가 비어있다면
			if(s_Instance == null) {
				// 자기 자신의 인스턴스를 얻는다.
				s_Instance = FindObjectOfType(typeof (SkillInfoPacket)) as SkillInfoPacket;
				
				// 이 프로젝트에 SkillInfoPacket 클래스를 가진 객체가 없다면
				if(s_Instance == null)
				{
					// SkillInfoPacket 이름의 빈 객체를 만들어 instance 변수에 담는다.
					GameObject obj = new GameObject("SkillInfoPacket");
					s_Instance =  obj.AddComponent(typeof(SkillInfoPacket)) as SkillInfoPacket;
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
	/// False after each send or error reply, and true after a reply with error code 0.
	/// </summary>
	private bool m_bReceiveSuccessFlag = false;
	
	private sealed class SendPacket
	{
		public long iCommandTime = 0;
	}
	
	
	private sealed class ReceivePacket
	{
		public int iErrorCode = 0;
		public string szErrorMsg = string.Empty;		
		public SkillTreeUserManager.SkillInventoryDto skillInventory = new SkillTreeUserManager.SkillInventoryDto();

	}
	
	void Awake()
	{
		GameObject.DontDestroyOnLoad(this);
		m_bReceiveSuccessFlag = false;
	}
	
	public void SkillInfoPacketSendMessage()
	{
		SendPacket sendData = new SendPacket();
		sendData.iCommandTime = UserManager.instance.GetCommandTime();
		
		// The post setting picks between queuing a JSON string and queuing the packet object.
		if(SettingManager.instance.GetPostUse() == false)
		{
			string jsonString = JsonWriter.Serialize(sendData);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.SKILL_INFO , jsonString);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.SKILL_INFO, sendData);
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
			
			// The inventory is stored before the skill points are checked below.
			SkillTreeUserManager.instance.SetSkillInfoReceiveOnServer(infoPacket.skillInventory);
			
			// 새로운 스킬 슬롯이 오픈됐는지
			GameObject mageTower = NormalGameManager.instance.GetMageTower();
			int skillPoint = mageTower.GetComponent<MageTowerObject>().SkillPointCheck();
			// A positive skill point count sets the ready flag and zero or less clears it, so the
			// mark is recomputed on each successful reply.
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
