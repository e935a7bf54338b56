using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the player's skill inventory as the server last sent it: the invested skills and the
/// magic equip slots.
/// </summary>
public class SkillTreeUserManager : MonoBehaviour
{
	#region Singleton:SkillTreeUserManager
	private static SkillTreeUserManager s_Instance=null;
	public static SkillTreeUserManager instance{get{
			if(SkillTreeUserManager.s_Instance==null){
				SkillTreeUserManager.s_Instance=FindObjectOfType(typeof(SkillTreeUserManager)) as SkillTreeUserManager;
				if (SkillTreeUserManager.s_Instance==null)
				{
					GameObject obj = new GameObject("SkillTreeUserManager");
					SkillTreeUserManager.s_Instance=obj.AddComponent(typeof(SkillTreeUserManager)) as SkillTreeUserManager;
				}
			}
			return SkillTreeUserManager.s_Instance;
		}}
	void OnApplicationQuit(){
		SkillTreeUserManager.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	public class SkillDto
	{
		public int iStaticSkillId;		// tb_userskill id
		public int iSkillPoint;			// points invested
		public int iAddSkillEffect;		// bonus power bought through InvestSkillPacket
	}

	/// <summary>
	/// iStaticSkillId -1 marks an empty slot.
	/// </summary>
	public class EquipSkillSlotDto
	{
		public int iStaticSkillId;
		public int iSkillEquipSlotIdx;
	}

	public class SkillInventoryDto
	{
		public List<SkillDto> skill_list = new List<SkillDto>();
		public List<EquipSkillSlotDto> equipSkillSlot_list = new List<EquipSkillSlotDto>();
	}

	SkillInventoryDto m_stSkillInventory = new SkillInventoryDto();

	public void SetSkillInfoReceiveOnServer(SkillInventoryDto stSkillInventory)
	{
		m_stSkillInventory = stSkillInventory;
	}

	public SkillInventoryDto GetSkillInventoryInfo()
	{
		return m_stSkillInventory;
	}
}
