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

	#region Screen
	/// <summary>
	/// The cards of the upgrade center's lists and the unit each shows.
	/// </summary>
	Dictionary<GameObject, ArmyManager.UnitDto> m_dicCard = new Dictionary<GameObject, ArmyManager.UnitDto>();

	bool IsHero(ArmyManager.UnitDto stUnit)
	{
		return TableManager.instance.GetUnitTableOnStaticId(stUnit.iStaticUnitId).bHero == 1;
	}

	bool IsMaterial(ArmyManager.UnitDto stUnit)
	{
		return m_listUpgradeMaterial.Exists(delegate(MaterialDto m) { return m.iMaterialObjId == stUnit.iUnitId; });
	}

	/// <summary>
	/// The coins of an upgrade: the tb_heroexp iCost of the hero's present level for each material.
	/// </summary>
	int GetStrengthCost()
	{
		UnitTable table = TableManager.instance.GetUnitTableOnStaticId(m_stEquipHeroInfo.iStaticUnitId);
		return TableManager.instance.FindHeroExpCSVTable(table.iHeroExpType, m_stEquipHeroInfo.iUnitMastery).iCost * m_listUpgradeMaterial.Count;
	}

	/// <summary>
	/// Draws the upgrade center from ArmyManager: a card per hero, a tap sets it; once a hero is set,
	/// its level, grade and growth, and a card per unit that can feed it (not the hero, not in the
	/// team, not locked), a tap chooses or drops it while material slots are open; then the cost of
	/// the upgrade and the gems of the next material slot (offered from its iOpenSlotLv). The frame's buttons and the cards call
	/// this manager.
	/// </summary>
	public void Set_Upgrade_Center()
	{
		foreach(GameObject objCard in m_dicCard.Keys)
			Destroy(objCard);
		m_dicCard.Clear();

		GameObject objFrame = Ui_Link.instance.m_UpgradeCenter_Frame;
		foreach(UIButtonMessage button in objFrame.GetComponentsInChildren<UIButtonMessage>(true))
			button.target = gameObject;

		bool bHero = m_stEquipHeroInfo.iStaticUnitId > 0;
		List<ArmyManager.EquipUnitSlotDto> listTeam = ArmyManager.instance.GetUnitInfoEquipList();
		int iHeroCard = 0;
		int iMaterialCard = 0;
		foreach(ArmyManager.UnitDto stUnit in ArmyManager.instance.GetArmyUnitList())
		{
			if(IsHero(stUnit))
				Add_Card(Ui_Link.instance.m_Upgrade_Hero_Scroll_Grid, "Upgrade_Hero_Card_" + (++iHeroCard), stUnit, stUnit.iUnitId == m_stEquipHeroInfo.iUnitId);

			bool bTeam = listTeam.Exists(delegate(ArmyManager.EquipUnitSlotDto slot) { return slot.iUnitId == stUnit.iUnitId; });
			if(bHero && stUnit.iUnitId != m_stEquipHeroInfo.iUnitId && !bTeam && !stUnit.bLock)
				Add_Card(Ui_Link.instance.m_Upgrade_Material_Scroll_Grid, "Upgrade_Material_Card_" + (++iMaterialCard), stUnit, IsMaterial(stUnit));
		}

		foreach(Transform child in objFrame.GetComponentsInChildren<Transform>(true))
		{
			if(child.name == "Upgrade_Hero")
				child.gameObject.SetActive(bHero);
			if(child.name == "Upgrade_Material")
				child.gameObject.SetActive(bHero);
		}
		if(bHero)
			Set_Upgrade_Hero(objFrame);

		UpgradeCenterSlotTable stSlot = TableManager.instance.GetUpgradeCenterSlotTableStaticID(m_iMaterialSlotNumber);
		foreach(Transform child in objFrame.GetComponentsInChildren<Transform>(true))
		{
			if(child.name == "Upgrade_Slot_Open")
				child.gameObject.SetActive(stSlot != null && stSlot.iOpenSlotLv <= Game_Ui_Controller.instance.GetLevel());
			if(child.name == "_slot_gem" && stSlot != null)
				child.GetComponent<UILabel>().text = stSlot.iOpenSlotGem.ToString();
		}
	}

	void Add_Card(GameObject objGrid, string szName, ArmyManager.UnitDto stUnit, bool bSelect)
	{
		GameObject objTemplate = null;
		foreach(Transform child in Ui_Link.instance.m_UpgradeCenter_Frame.GetComponentsInChildren<Transform>(true))
		{
			if(child.name == "Upgrade_Card")
				objTemplate = child.gameObject;
		}

		GameObject objCard = Instantiate(objTemplate, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
		objCard.transform.parent = objGrid.transform;
		objCard.transform.localPosition = new Vector3(0f, -m_dicCard.Count * Total_Scroll_Manager.instance.Line_Scroll_Distance, 0f);
		objCard.transform.localScale = objTemplate.transform.localScale;
		objCard.name = szName;
		objCard.SetActive(true);
		objCard.GetComponent<UIButtonMessage>().target = gameObject;
		m_dicCard[objCard] = stUnit;
		Ui_Link.instance.Set_Card(objCard);

		UnitTable table = TableManager.instance.GetUnitTableOnStaticId(stUnit.iStaticUnitId);
		foreach(Transform child in objCard.GetComponentsInChildren<Transform>(true))
		{
			if(child.name == "_name")
				child.GetComponent<UILabel>().text = table.szName;
			if(child.name == "_level")
				child.GetComponent<UILabel>().text = IsHero(stUnit) ? stUnit.iUnitMastery.ToString() + "/" + table.iMaxLv.ToString() : stUnit.iUnitNumber.ToString() + "&";
			if(child.name == "_select")
				child.gameObject.SetActive(bSelect);
		}
	}

	/// <summary>
	/// The set hero's level, grade, the materials chosen of the open slots and the upgrade's cost,
	/// and its growth: the units it needs (held / needed) and the coins.
	/// </summary>
	void Set_Upgrade_Hero(GameObject objFrame)
	{
		UnitTable table = TableManager.instance.GetUnitTableOnStaticId(m_stEquipHeroInfo.iStaticUnitId);
		string szGrowth = string.Empty;
		foreach(HeroGrowthList stGrowth in m_listHeroGrowth)
		{
			szGrowth += TableManager.instance.GetUnitTableOnStaticId(stGrowth.iStaticId).szName + " " + Get_Growth_Have(stGrowth.iStaticId) + "/" + stGrowth.iCount + " ";
		}
		if(m_listHeroGrowth.Count > 0)
			szGrowth += TableManager.instance.GetHeroGrowthTableStaticID(m_stEquipHeroInfo.iStaticUnitId).iCost.ToString();

		foreach(Transform child in objFrame.GetComponentsInChildren<Transform>(true))
		{
			if(child.name == "_hero_name")
				child.GetComponent<UILabel>().text = table.szName;
			if(child.name == "_hero_level")
				child.GetComponent<UILabel>().text = m_stEquipHeroInfo.iUnitMastery.ToString() + "/" + table.iMaxLv.ToString();
			if(child.name == "_hero_grade")
				child.GetComponent<UILabel>().text = table.iHeroGrade.ToString() + "/" + table.iHeroGradeMax.ToString();
			if(child.name == "_hero_growth")
				child.GetComponent<UILabel>().text = szGrowth;
			if(child.name == "Upgrade_Evolve")
				child.gameObject.SetActive(m_listHeroGrowth.Count > 0);
			if(child.name == "_material_count")
				child.GetComponent<UILabel>().text = m_listUpgradeMaterial.Count.ToString() + "/" + System.Math.Max(1, m_iMaterialSlotNumber).ToString();
			if(child.name == "_cost")
				LocalizeManager.instance.SetLocalTextKey(child.gameObject, string.Empty, String_Define.T_String.TB_UPGRADECENTER_COST, " " + GetStrengthCost().ToString());
		}
	}

	/// <summary>
	/// How many units of a growth material the player holds.
	/// </summary>
	int Get_Growth_Have(int iStaticId)
	{
		int iHave = 0;
		foreach(ArmyManager.UnitDto stUnit in ArmyManager.instance.GetArmyUnitList())
		{
			if(stUnit.iStaticUnitId == iStaticId)
				iHave += stUnit.iUnitNumber;
		}
		return iHave;
	}

	/// <summary>
	/// A hero card sets the hero (the materials chosen are dropped); a material card is chosen while a
	/// material slot is open, or dropped again.
	/// </summary>
	void Select_Upgrade_Card(GameObject objCard)
	{
		ArmyManager.UnitDto stUnit;
		if(!m_dicCard.TryGetValue(objCard, out stUnit))
			return;

		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		if(objCard.transform.parent == Ui_Link.instance.m_Upgrade_Hero_Scroll_Grid.transform)
		{
			Set_Equip_Hero_Info(stUnit);
			m_listUpgradeMaterial = new List<MaterialDto>();
		}
		else if(IsMaterial(stUnit))
		{
			m_listUpgradeMaterial.RemoveAll(delegate(MaterialDto m) { return m.iMaterialObjId == stUnit.iUnitId; });
		}
		else if(m_listUpgradeMaterial.Count < System.Math.Max(1, m_iMaterialSlotNumber))
		{
			MaterialDto stMaterial = new MaterialDto();
			stMaterial.iMaterialObjId = stUnit.iUnitId;
			stMaterial.iMaterialObjNumber = 1;
			m_listUpgradeMaterial.Add(stMaterial);
		}
		Set_Upgrade_Center();
	}

	/// <summary>
	/// The upgrade asks first, with its cost (UC_HIGH_LEVEL_WARNING_POPUP, whose OK sends it); short
	/// of coins, the shortage popup shows.
	/// </summary>
	void Strength_Hero()
	{
		if(m_stEquipHeroInfo.iStaticUnitId <= 0 || m_listUpgradeMaterial.Count == 0)
		{
			Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_WARNING, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
			return;
		}
		int iCost = GetStrengthCost();
		if(Game_Ui_Controller.instance.GetCoin() < iCost)
		{
			Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE, 0);
			return;
		}
		Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.UC_HIGH_LEVEL_WARNING_POPUP, iCost);
	}

	/// <summary>
	/// A hero at its top level evolves with the units of its growth and the growth's coins; below
	/// it, or short of the units, the notices say so.
	/// </summary>
	void Evolve_Hero()
	{
		if(m_listHeroGrowth.Count == 0)
			return;
		if(m_stEquipHeroInfo.iUnitMastery < TableManager.instance.GetUnitTableOnStaticId(m_stEquipHeroInfo.iStaticUnitId).iMaxLv)
		{
			Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.UC_EVOLVE_LEVEL_SHORTAGE);
			return;
		}

		List<MaterialDto> listMaterial = new List<MaterialDto>();
		foreach(HeroGrowthList stGrowth in m_listHeroGrowth)
		{
			if(Get_Growth_Have(stGrowth.iStaticId) < stGrowth.iCount)
			{
				Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.UC_EVOLVE_ITEM_SHORTAGE);
				return;
			}
			// The units of a kind are taken from its stacks in turn.
			int iNeed = stGrowth.iCount;
			foreach(ArmyManager.UnitDto stUnit in ArmyManager.instance.GetArmyUnitList())
			{
				if(stUnit.iStaticUnitId != stGrowth.iStaticId || iNeed <= 0)
					continue;
				MaterialDto stMaterial = new MaterialDto();
				stMaterial.iMaterialObjId = stUnit.iUnitId;
				stMaterial.iMaterialObjNumber = System.Math.Min(iNeed, stUnit.iUnitNumber);
				iNeed -= stMaterial.iMaterialObjNumber;
				listMaterial.Add(stMaterial);
			}
		}
		if(Game_Ui_Controller.instance.GetCoin() < TableManager.instance.GetHeroGrowthTableStaticID(m_stEquipHeroInfo.iStaticUnitId).iCost)
		{
			Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE, 0);
			return;
		}
		EvolveUnitPacket.instance.EvolveUnitPacketSendMessage(m_stEquipHeroInfo.iUnitId, listMaterial);
	}

	/// <summary>
	/// Asks to open the next material slot for its gems (the slot number is 1-based).
	/// </summary>
	void Open_Material_Slot()
	{
		Popup_UI_Controller.instance.Set_Popup_Other(Popup_UI_Controller.Popup_Mode_Style.UPGRADE_CENTER_SLOT_OPEN, m_iMaterialSlotNumber + 1);
	}
	#endregion
}
