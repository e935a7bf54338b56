using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Working data of the upgrade center: the hero set in it, the materials chosen to strengthen it,
/// and the materials its growth (tb_herogrowth) needs.
/// </summary>
public class UnitUpgradeManager : MonoBehaviour
{
	#region Singleton:UnitUpgradeManager
	private static UnitUpgradeManager s_Instance=null;
	public static UnitUpgradeManager instance{get{
			if(UnitUpgradeManager.s_Instance==null){
				UnitUpgradeManager.s_Instance=FindObjectOfType(typeof(UnitUpgradeManager)) as UnitUpgradeManager;
				if (UnitUpgradeManager.s_Instance==null)
				{
					GameObject obj = new GameObject("UnitUpgradeManager");
					UnitUpgradeManager.s_Instance=obj.AddComponent(typeof(UnitUpgradeManager)) as UnitUpgradeManager;
				}
			}
			return UnitUpgradeManager.s_Instance;
		}}
	void OnApplicationQuit(){
		UnitUpgradeManager.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// One material sent with an enchant or strengthen request.
	/// </summary>
	public class MaterialDto
	{
		public long iMaterialObjId;			// item or unit id
		public int iMaterialObjNumber;		// count used
		public int iMaterialType;
	}

	/// <summary>
	/// One material (tb_herogrowth iSlot) the set hero's growth needs, and how many.
	/// </summary>
	public class HeroGrowthList
	{
		public int iStaticId;
		public int iCount;
	}

	ArmyManager.UnitDto m_stEquipHeroInfo = new ArmyManager.UnitDto();
	List<MaterialDto> m_listUpgradeMaterial = new List<MaterialDto>();
	List<HeroGrowthList> m_listHeroGrowth = new List<HeroGrowthList>();
	int m_iMaterialSlotNumber = 0;

	/// <summary>
	/// Sets the hero to upgrade and reads its growth materials: the ';'-separated ids of iSlot
	/// with the counts at the same places in iNum.
	/// </summary>
	public void Set_Equip_Hero_Info(ArmyManager.UnitDto stUnitInfo)
	{
		m_stEquipHeroInfo = stUnitInfo;
		m_listHeroGrowth.Clear();

		HeroGrowthTable table = TableManager.instance.GetHeroGrowthTableStaticID(stUnitInfo.iStaticUnitId);
		// The table answers its first row for a hero without growth.
		if(table.iUnitID != stUnitInfo.iStaticUnitId)
			return;

		string[] szIds = table.iSlot.Split(';');
		string[] szCounts = table.iNum.Split(';');
		for(int i = 0; i < szIds.Length && i < szCounts.Length; i++)
		{
			HeroGrowthList stGrowth = new HeroGrowthList();
			stGrowth.iStaticId = System.Convert.ToInt32(szIds[i]);
			stGrowth.iCount = System.Convert.ToInt32(szCounts[i]);
			m_listHeroGrowth.Add(stGrowth);
		}
	}

	public ArmyManager.UnitDto Get_Equip_Hero_Info()
	{
		return m_stEquipHeroInfo;
	}

	/// <summary>
	/// The growth entry for a material of the set hero, or null when the growth does not use it.
	/// </summary>
	public HeroGrowthList GetHeroGrowthInfo(int iStaticId)
	{
		foreach(HeroGrowthList stGrowth in m_listHeroGrowth)
		{
			if(stGrowth.iStaticId == iStaticId)
				return stGrowth;
		}
		return null;
	}

	public void SetUpgradeMaterialList(List<MaterialDto> listMaterial)
	{
		m_listUpgradeMaterial = listMaterial;
	}

	public List<MaterialDto> GetUpgradeMaterialList()
	{
		return m_listUpgradeMaterial;
	}

	/// <summary>
	/// How many strengthen material slots the account has opened.
	/// </summary>
	public void SetMaterialSlotNumber(int iMaterialSlotNumber)
	{
		m_iMaterialSlotNumber = iMaterialSlotNumber;
	}

	public int GetMaterialSlotNumber()
	{
		return m_iMaterialSlotNumber;
	}

	public void UpGrade_Data_Clear()
	{
		m_stEquipHeroInfo = new ArmyManager.UnitDto();
		m_listUpgradeMaterial = new List<MaterialDto>();
		m_listHeroGrowth.Clear();
	}
}
