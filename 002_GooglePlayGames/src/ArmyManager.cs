using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Singleton holding the player's units (heroes and troops), the equip slots, the hero lock
/// changes, the adventurers and arena enemies the server sent, the saved battle line-ups and the
/// line-up of the battle being started; it also builds the unit case, face and image pieces of
/// the screens from the unit table.
/// </summary>
public class ArmyManager : MonoBehaviour
{
	/// <summary>
	/// A unit's attack kind, the unit table's iCategory (1 ground, 2 range, 3 air).
	/// </summary>
	public enum UNIT_BATTLE_TYPE
	{
		NONE = 0,
	}

	/// <summary>
	/// Whose hero helps as the ally; the values are the equip slots' iAlliesUserType (1 is the
	/// player's own hero).
	/// </summary>
	public enum UNIT_ALLY_TYPE
	{
		FRIEND = 2,
		ADVENTURE = 4,
	}

	/// <summary>
	/// The battles whose hero line-up is kept between visits.
	/// </summary>
	public enum SAVE_STAGE_TYPE
	{
		GATEOFSUMMON,
		BATTLEOFTAREN,
		BATTLEOFLORENSIA,
		INFINITYTOWER,
	}

	public class UnitDto
	{
		public long iUnitId;
		public int iStaticUnitId;
		public int iUnitNumber;				// troops: how many; heroes: 1
		public int iUnitMastery;
		public bool bLock;
		public int iUnitAddAtt;
		public int iUnitAddHp;
		public int iUnitAddSpd;
		public int iUnitAddSpell;

		public UnitDto Copy()
		{
			return (UnitDto)MemberwiseClone();
		}
	}

	public class EquipUnitSlotDto
	{
		public long iUnitId;
		public int iStaticUnitId;
	}

	public class UnitInventoryDto
	{
		public int iUnitSlotNumber;
		public List<UnitDto> unit_list = new List<UnitDto>();
		public List<EquipUnitSlotDto> equipUnitSlot_list = new List<EquipUnitSlotDto>();
	}

	/// <summary>
	/// An opponent of the arena or field battle.
	/// </summary>
	public class EnemyDto
	{
		public long iEnemyUserId;
		public int iInflowType;
		public long hub_uid;
		public string szNickname = string.Empty;
		public int iUserLevel;
	}

	/// <summary>
	/// Another player whose hero can be hired as the ally.
	/// </summary>
	public class AdventurerDto
	{
		public long iUserId;
		public int iInflowType;
		public long hub_uid;
		public string szNickname = string.Empty;
		public UnitDto unit = new UnitDto();
	}

	public class EnemyUnitDto
	{
		public UnitDto unit = new UnitDto();
	}

	/// <summary>
	/// One placed unit of the line-up sent with the battle start, keyed by its place (0 the leader
	/// hero, 1 the ally, then the rest). iFriendUserId is the owner of an ally's hero, 0 for the
	/// player's own units.
	/// </summary>
	public class AlliesUnitDto
	{
		public int iStaticUnitId;
		public long iUnitId;
		public long iFriendUserId;
		public int iAlliesUserType;
	}

	/// <summary>
	/// One unit of a battle side with the id of its owner (0 for the player's own units).
	/// </summary>
	public class SendBattleUnitInfo
	{
		public UnitDto unitInfo = new UnitDto();
		public long lUserID;
	}

	/// <summary>
	/// One opponent of the battle lobby; iPower and iHp are known once the hidden info is opened.
	/// </summary>
	public class Battle_Enemy_Info
	{
		public EnemyDto EnemyInfo = new EnemyDto();
		public bool bOpenInfo;
		public int iPower;
		public int iHp;
		public int iArenaId;
	}

	const int UNIT_CASE_MAX = 6;

	List<UnitDto> m_listArmyUnit = new List<UnitDto>();
	List<EquipUnitSlotDto> m_listEquipUnitSlot = new List<EquipUnitSlotDto>();
	List<AdventurerDto> m_listAdventurer = new List<AdventurerDto>();
	List<Battle_Enemy_Info> m_listBattleEnemy = new List<Battle_Enemy_Info>();
	List<SendBattleUnitInfo> m_listBattleUnit = new List<SendBattleUnitInfo>();
	List<ItemLockPacket.LockInfoDto> m_ListHeroLockInfo = new List<ItemLockPacket.LockInfoDto>();
	Dictionary<SAVE_STAGE_TYPE, List<Total_Scroll_Manager.EquipUnitSlot>> m_dicSaveUnitInfo = new Dictionary<SAVE_STAGE_TYPE, List<Total_Scroll_Manager.EquipUnitSlot>>();

	bool m_bUnitSort = true;

	Dictionary<string, Texture2D> m_UnitImage = new Dictionary<string, Texture2D>();
	Texture2D m_ImgDefault = null;
	GameObject m_objUnitDummy = null;
	List<GameObject> m_UnitCaseObjList = new List<GameObject>();
	GameObject m_objEmptyCase = null;
	GameObject m_objBlankCase = null;

	#region Singleton:ArmyManager
	private static ArmyManager s_Instance=null;
	public static ArmyManager instance{get{
			if(ArmyManager.s_Instance==null){
				ArmyManager.s_Instance=FindObjectOfType(typeof(ArmyManager)) as ArmyManager;
				if (ArmyManager.s_Instance==null)
				{
					GameObject obj = new GameObject("ArmyManager");
					ArmyManager.s_Instance=obj.AddComponent(typeof(ArmyManager)) as ArmyManager;
				}
			}
			return ArmyManager.s_Instance;
		}}
	void OnApplicationQuit(){
		ArmyManager.s_Instance=null;
	}
	#endregion

	void Awake()
	{
		DontDestroyOnLoad(this);

		m_ImgDefault = Resources.Load("Prefab/UI_Card_(Balloon)/Card_Unit/default") as Texture2D;
		m_objUnitDummy = Resources.Load("Prefab/UI_Card_(Balloon)/Card_Unit/UnitDummy") as GameObject;

		// 0_Unit_case frames troops; 1 to 5 frame heroes by the table's iFrameColor.
		for (int i = 0; i < UNIT_CASE_MAX; i++)
		{
			m_UnitCaseObjList.Add(Resources.Load("Prefab/UI/UnitRank/" + i.ToString() + "_Unit_case") as GameObject);
		}
		m_objEmptyCase = Resources.Load("Prefab/UI/UnitRank/Empty_Unit_case") as GameObject;
		m_objBlankCase = Resources.Load("Prefab/UI/UnitRank/Blank_Unit_case") as GameObject;
	}

	//------------------------------------------------------------------
	// units and equip slots from the server
	//------------------------------------------------------------------

	/// <summary>
	/// The hero slot count; it is kept in SettingManager like the item slot count.
	/// </summary>
	public void SetNowUnitSlot(int iUnitSlotNumber)
	{
		SettingManager.instance.m_iNowMaxUnitSlot = iUnitSlotNumber;
	}

	public void SetArmyUnitInfoReceiveOnServer(List<UnitDto> listUnitInfo)
	{
		m_listArmyUnit.Clear();
		m_listArmyUnit.AddRange(listUnitInfo);
	}

	public void SetUnitInfoReceiveOnServer(List<EquipUnitSlotDto> listEquipUnitSlot)
	{
		m_listEquipUnitSlot.Clear();
		m_listEquipUnitSlot.AddRange(listEquipUnitSlot);
	}

	/// <summary>
	/// The live unit list, not a copy.
	/// </summary>
	public List<UnitDto> GetArmyUnitList()
	{
		return m_listArmyUnit;
	}

	/// <summary>
	/// The equip slots as the server last sent them; the screens build their line-up from these.
	/// </summary>
	public List<EquipUnitSlotDto> GetUnitInfoEquipList()
	{
		return m_listEquipUnitSlot;
	}

	/// <summary>
	/// The line-up now set on the screens, to send to the server: the leader hero first, then the
	/// equipped troops. Empty places are left out.
	/// </summary>
	public List<EquipUnitSlotDto> GetEquipList()
	{
		List<EquipUnitSlotDto> listEquip = new List<EquipUnitSlotDto>();

		AddEquipSlot(listEquip, Total_Scroll_Manager.instance.GetHeroEquipInfo());
		foreach (Total_Scroll_Manager.EquipUnitSlot slot in Total_Scroll_Manager.instance.GetUnitEquipList())
		{
			AddEquipSlot(listEquip, slot);
		}
		return listEquip;
	}

	void AddEquipSlot(List<EquipUnitSlotDto> listEquip, Total_Scroll_Manager.EquipUnitSlot slot)
	{
		if (slot.UnitInfo.iStaticUnitId <= 0)
			return;

		EquipUnitSlotDto equipSlot = new EquipUnitSlotDto();
		equipSlot.iUnitId = slot.UnitInfo.iUnitId;
		equipSlot.iStaticUnitId = slot.UnitInfo.iStaticUnitId;
		listEquip.Add(equipSlot);
	}

	/// <summary>
	/// A unit won in battle. A unit already held under the same id is replaced.
	/// </summary>
	public void SetArmyUnit_Add(UnitDto stUnitInfo)
	{
		for (int i = 0; i < m_listArmyUnit.Count; i++)
		{
			if (m_listArmyUnit[i].iUnitId == stUnitInfo.iUnitId)
			{
				m_listArmyUnit[i] = stUnitInfo;
				return;
			}
		}
		m_listArmyUnit.Add(stUnitInfo);
	}

	/// <summary>
	/// Removes a unit that was sold or disassembled, from the units and from the equip slots.
	/// </summary>
	public void DeleteArmyUnit(long lUnitId)
	{
		m_listArmyUnit.RemoveAll(delegate(UnitDto unit) { return unit.iUnitId == lUnitId; });
		m_listEquipUnitSlot.RemoveAll(delegate(EquipUnitSlotDto slot) { return slot.iUnitId == lUnitId; });
	}

	bool IsHero(int iStaticUnitId)
	{
		return TableManager.instance.GetUnitTableOnStaticId(iStaticUnitId).bHero == 1;
	}

	/// <summary>
	/// Heroes held; compared with the hero slot count.
	/// </summary>
	public int GetHeroCount()
	{
		int iCount = 0;
		foreach (UnitDto unit in m_listArmyUnit)
		{
			if (IsHero(unit.iStaticUnitId))
				iCount++;
		}
		return iCount;
	}

	/// <summary>
	/// Troop kinds held with at least one troop.
	/// </summary>
	public int GetUnitCount()
	{
		int iCount = 0;
		foreach (UnitDto unit in m_listArmyUnit)
		{
			if (unit.iUnitNumber > 0 && IsHero(unit.iStaticUnitId) == false)
				iCount++;
		}
		return iCount;
	}

	/// <summary>
	/// Troop kinds released in the unit table.
	/// </summary>
	public int GetUnitMaxCount()
	{
		int iCount = 0;
		foreach (UnitTable table in TableManager.instance.GetUnitTableMap().Values)
		{
			if (table.bHero == 0 && table.bRelease == 1)
				iCount++;
		}
		return iCount;
	}

	/// <summary>
	/// Whether the player holds a unit of this kind.
	/// </summary>
	public bool GetUnitHaveCheck(int iStaticUnitId)
	{
		foreach (UnitDto unit in m_listArmyUnit)
		{
			if (unit.iStaticUnitId == iStaticUnitId)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Sort flag of the troop making list, kept in PlayerPrefs "MAKEUNIT_SORT" (0 on, 1 off).
	/// </summary>
	public void SetUnitSortFlag(bool bSort)
	{
		m_bUnitSort = bSort;
		PlayerPrefs.SetInt("MAKEUNIT_SORT", bSort ? 0 : 1);
	}

	public bool GetUnitSortFlag()
	{
		return m_bUnitSort;
	}

	//------------------------------------------------------------------
	// hero locks (sent with ItemLockPacket)
	//------------------------------------------------------------------

	/// <summary>
	/// Keyed by unit id; a second change of the same hero replaces the first.
	/// </summary>
	public void AddHeroLockInfo(long lUnitId, bool bLock)
	{
		ItemLockPacket.LockInfoDto TempLockInfo = new ItemLockPacket.LockInfoDto();
		TempLockInfo.iObjType = (int)ItemLockPacket.LOCK_TYPE.UNIT;
		TempLockInfo.iObjectId = lUnitId;
		TempLockInfo.bLock = bLock;
		for (int i = 0; i < m_ListHeroLockInfo.Count; i++)
		{
			if (m_ListHeroLockInfo[i].iObjectId == lUnitId)
			{
				m_ListHeroLockInfo[i] = TempLockInfo;
				return;
			}
		}
		m_ListHeroLockInfo.Add(TempLockInfo);
	}

	public List<ItemLockPacket.LockInfoDto> GetHeroLockInfo()
	{
		return m_ListHeroLockInfo;
	}

	public void ClearHeroLockInfo()
	{
		m_ListHeroLockInfo.Clear();
	}

	//------------------------------------------------------------------
	// adventurers, arena enemies
	//------------------------------------------------------------------

	public void SetAdventurerList(List<AdventurerDto> listAdventurer)
	{
		m_listAdventurer = listAdventurer;
	}

	public List<AdventurerDto> GetAdventurerList()
	{
		return m_listAdventurer;
	}

	/// <summary>
	/// The opponents found by the arena search, hidden info still closed.
	/// </summary>
	public void Set_Enemy_Setting(List<EnemyDto> listEnemy)
	{
		m_listBattleEnemy.Clear();
		foreach (EnemyDto enemy in listEnemy)
		{
			Battle_Enemy_Info info = new Battle_Enemy_Info();
			info.EnemyInfo = enemy;
			m_listBattleEnemy.Add(info);
		}
	}

	/// <summary>
	/// Opens one opponent's hidden power and HP.
	/// </summary>
	public void Set_Enemy_Info_Setting(long lEnemyUserId, int iPower, int iHp, int iArenaId)
	{
		foreach (Battle_Enemy_Info info in m_listBattleEnemy)
		{
			if (info.EnemyInfo.iEnemyUserId == lEnemyUserId)
			{
				info.bOpenInfo = true;
				info.iPower = iPower;
				info.iHp = iHp;
				info.iArenaId = iArenaId;
			}
		}
	}

	public List<Battle_Enemy_Info> Get_Battle_Enemy_List()
	{
		return m_listBattleEnemy;
	}

	/// <summary>
	/// Places of the arena's line-up frame: the leader hero and the ally, then the heroes the
	/// arena's war type asks for (1 for type 1, 3 for the others).
	/// </summary>
	public int GetArenaCost(int iArenaId)
	{
		const int LEADER_AND_ALLY = 2;
		ArenaTable arenaTable = TableManager.instance.GetArenaTableOnStaticID(iArenaId);
		if (arenaTable.iWarType == 1)
			return LEADER_AND_ALLY + 1;
		return LEADER_AND_ALLY + 3;
	}

	//------------------------------------------------------------------
	// saved line-ups, the battle's line-up
	//------------------------------------------------------------------

	/// <summary>
	/// Keeps a copy of the line-up, so later changes of the screens' slots do not reach it.
	/// </summary>
	public void SaveUnitInfo(SAVE_STAGE_TYPE eType, List<Total_Scroll_Manager.EquipUnitSlot> listEquipSlot)
	{
		m_dicSaveUnitInfo[eType] = CopySlotList(listEquipSlot);
	}

	/// <summary>
	/// A copy of the saved line-up without the player's own heroes no longer held (sold or
	/// disassembled); null when none was saved.
	/// </summary>
	public List<Total_Scroll_Manager.EquipUnitSlot> GetSaveUnitInfo(SAVE_STAGE_TYPE eType)
	{
		if (m_dicSaveUnitInfo.ContainsKey(eType) == false)
			return null;

		List<Total_Scroll_Manager.EquipUnitSlot> listSave = CopySlotList(m_dicSaveUnitInfo[eType]);
		listSave.RemoveAll(delegate(Total_Scroll_Manager.EquipUnitSlot slot)
		{
			return slot.lAllies_User_Id == 0 && GetUnitHaveId(slot.UnitInfo.iUnitId) == false;
		});
		return listSave;
	}

	List<Total_Scroll_Manager.EquipUnitSlot> CopySlotList(List<Total_Scroll_Manager.EquipUnitSlot> listEquipSlot)
	{
		List<Total_Scroll_Manager.EquipUnitSlot> listCopy = new List<Total_Scroll_Manager.EquipUnitSlot>();
		foreach (Total_Scroll_Manager.EquipUnitSlot slot in listEquipSlot)
		{
			Total_Scroll_Manager.EquipUnitSlot copy = new Total_Scroll_Manager.EquipUnitSlot();
			copy.UnitInfo = slot.UnitInfo.Copy();
			copy.iUnitEquipSlotIdx = slot.iUnitEquipSlotIdx;
			copy.iAlliesUserType = slot.iAlliesUserType;
			copy.lAllies_User_Id = slot.lAllies_User_Id;
			copy.bAllies = slot.bAllies;
			listCopy.Add(copy);
		}
		return listCopy;
	}

	bool GetUnitHaveId(long lUnitId)
	{
		foreach (UnitDto unit in m_listArmyUnit)
		{
			if (unit.iUnitId == lUnitId)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Line-up of the story, event, field and friend battles: leader hero, ally, troops.
	/// </summary>
	public Dictionary<int, AlliesUnitDto> UnitEquip_Allies_List_Setting()
	{
		List<Total_Scroll_Manager.EquipUnitSlot> listSlot = new List<Total_Scroll_Manager.EquipUnitSlot>();
		listSlot.Add(Total_Scroll_Manager.instance.GetHeroEquipInfo());
		listSlot.Add(Total_Scroll_Manager.instance.GetSubHeroEquipInfo());
		listSlot.AddRange(Total_Scroll_Manager.instance.GetUnitEquipList());
		return SetBattleUnitList(listSlot);
	}

	/// <summary>
	/// Line-up of the arena and the hero battle: leader hero, ally, the chosen heroes.
	/// </summary>
	public Dictionary<int, AlliesUnitDto> UnitEquip_Arena_Allies_List_Setting()
	{
		List<Total_Scroll_Manager.EquipUnitSlot> listSlot = new List<Total_Scroll_Manager.EquipUnitSlot>();
		listSlot.Add(Total_Scroll_Manager.instance.GetHeroEquipInfo());
		listSlot.Add(Total_Scroll_Manager.instance.GetSubHeroEquipInfo());
		listSlot.AddRange(Total_Scroll_Manager.instance.GetArenaSecondHeroEquipList());
		return SetBattleUnitList(listSlot);
	}

	/// <summary>
	/// Line-up of the infinity tower: leader hero, then the tower heroes by slot index, so the
	/// helper (index 1) comes second.
	/// </summary>
	public Dictionary<int, AlliesUnitDto> UnitEquip_Tower_List_Setting()
	{
		List<Total_Scroll_Manager.EquipUnitSlot> listTower = new List<Total_Scroll_Manager.EquipUnitSlot>(Total_Scroll_Manager.instance.GetArenaSecondHeroEquipList());
		listTower.Sort(delegate(Total_Scroll_Manager.EquipUnitSlot m1, Total_Scroll_Manager.EquipUnitSlot m2)
		{
			return m1.iUnitEquipSlotIdx.CompareTo(m2.iUnitEquipSlotIdx);
		});

		List<Total_Scroll_Manager.EquipUnitSlot> listSlot = new List<Total_Scroll_Manager.EquipUnitSlot>();
		listSlot.Add(Total_Scroll_Manager.instance.GetHeroEquipInfo());
		listSlot.AddRange(listTower);
		return SetBattleUnitList(listSlot);
	}

	/// <summary>
	/// Keeps the filled places in order as the battle's line-up and returns them keyed by place.
	/// </summary>
	Dictionary<int, AlliesUnitDto> SetBattleUnitList(List<Total_Scroll_Manager.EquipUnitSlot> listSlot)
	{
		Dictionary<int, AlliesUnitDto> dicAllies = new Dictionary<int, AlliesUnitDto>();
		m_listBattleUnit = new List<SendBattleUnitInfo>();

		foreach (Total_Scroll_Manager.EquipUnitSlot slot in listSlot)
		{
			if (slot.UnitInfo.iStaticUnitId <= 0)
				continue;

			AlliesUnitDto allies = new AlliesUnitDto();
			allies.iStaticUnitId = slot.UnitInfo.iStaticUnitId;
			allies.iUnitId = slot.UnitInfo.iUnitId;
			allies.iFriendUserId = slot.lAllies_User_Id;
			allies.iAlliesUserType = slot.iAlliesUserType;
			dicAllies.Add(m_listBattleUnit.Count, allies);

			SendBattleUnitInfo battleUnit = new SendBattleUnitInfo();
			battleUnit.unitInfo = slot.UnitInfo.Copy();
			battleUnit.lUserID = slot.lAllies_User_Id;
			m_listBattleUnit.Add(battleUnit);
		}
		return dicAllies;
	}

	/// <summary>
	/// The line-up of the battle last started, in place order (0 leader hero, 1 ally).
	/// </summary>
	public List<SendBattleUnitInfo> GetArmyUnitListOnBattlePlay()
	{
		return m_listBattleUnit;
	}

	//------------------------------------------------------------------
	// unit images and cases
	//------------------------------------------------------------------

	/// <summary>
	/// With bKeepImage the texture stays cached by name until ClearUnitImage. A missing image gives
	/// the default texture.
	/// </summary>
	Texture2D FindUnitImage(string strImageName, bool bKeepImage)
	{
		if (m_UnitImage.ContainsKey(strImageName))
			return m_UnitImage[strImageName];

		Texture2D texture;
		if (SettingManager.instance.m_eAllowCDN == SettingManager.CURRENT_CDN_TYPE.NONE)
		{
			texture = Resources.Load("AssetBundle/unit/" + strImageName, typeof(Texture2D)) as Texture2D;
		}
		else
		{
			texture = AssetManager.instance.GetAssetBundle("unit").Load(strImageName, typeof(Texture2D)) as Texture2D;
		}

		if (texture)
		{
			if (bKeepImage)
				m_UnitImage.Add(strImageName, texture);
			return texture;
		}
		return m_ImgDefault;
	}

	void SetTexture(GameObject obj, Texture2D texture)
	{
		Material temp = new Material(Shader.Find("Unlit/Transparent Colored"));
		if (texture)
		{
			temp.SetTexture("_MainTex", texture);
			obj.GetComponent<UITexture>().material = temp;
		}
	}

	/// <summary>
	/// Puts the unit's card image (the table's szFileName) on the object's UITexture.
	/// </summary>
	public void SetUnitImage(Transform transObject, int iStaticUnitId, bool bKeepImage = true)
	{
		UnitTable unitTable = TableManager.instance.GetUnitTableOnStaticId(iStaticUnitId);
		SetTexture(transObject.gameObject, FindUnitImage(unitTable.szFileName, bKeepImage));
	}

	/// <summary>
	/// Puts the unit's face image (szFileName + "_face") on the object's UITexture.
	/// </summary>
	public void HeroFace_Setting(UnitTable unitTable, GameObject objFace, bool bKeepImage)
	{
		SetTexture(objFace, FindUnitImage(unitTable.szFileName + "_face", bKeepImage));
	}

	public void ClearUnitImage()
	{
		m_UnitImage.Clear();
	}

	/// <summary>
	/// Adds an image holder under the object at the holder's own position.
	/// </summary>
	public GameObject AddDummyPrefab(Transform transParent)
	{
		return AddDummyPrefabAddPositionZ(transParent, m_objUnitDummy.transform.localPosition.z);
	}

	public GameObject AddDummyPrefabAddPositionZ(Transform transParent, float fPos_z)
	{
		GameObject obj = Instantiate(m_objUnitDummy, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
		obj.transform.parent = transParent;
		obj.transform.localPosition = new Vector3(m_objUnitDummy.transform.localPosition.x, m_objUnitDummy.transform.localPosition.y, fPos_z);
		obj.transform.localScale = m_objUnitDummy.transform.localScale;
		return obj;
	}

	GameObject AddCase(GameObject objCaseSource, GameObject objParent)
	{
		GameObject objCase = Instantiate(objCaseSource, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
		objCase.transform.parent = objParent.transform;
		objCase.transform.localPosition = objCaseSource.transform.localPosition;
		objCase.transform.localScale = objCaseSource.transform.localScale;
		return objCase;
	}

	/// <summary>
	/// Builds a unit's case under the object and returns it (destroying it removes the image too).
	/// An empty place gets the empty case when bOpenSlot, else the blank one. A unit gets the
	/// frame of its kind (troop, or the hero's iFrameColor), its image, and in "_Level" its
	/// mastery ("+N", heroes) or count ("N&amp;", troops); bGray darkens the image.
	/// </summary>
	public GameObject Set_Unit_Equip_Case_Setting(GameObject objParent, UnitDto stUnitInfo, bool bEmpty, bool bOpenSlot, bool bGray)
	{
		if (bEmpty)
			return AddCase(bOpenSlot ? m_objEmptyCase : m_objBlankCase, objParent);

		UnitTable unitTable = TableManager.instance.GetUnitTableOnStaticId(stUnitInfo.iStaticUnitId);
		int iFrame = 0;
		if (unitTable.bHero == 1 && unitTable.iFrameColor > 0 && unitTable.iFrameColor < UNIT_CASE_MAX)
			iFrame = unitTable.iFrameColor;

		GameObject objCase = AddCase(m_UnitCaseObjList[iFrame], objParent);

		foreach (Transform child in objCase.GetComponentsInChildren<Transform>(true))
		{
			if (child.name == "_Level")
			{
				if (unitTable.bHero == 1)
					child.GetComponent<UILabel>().text = stUnitInfo.iUnitMastery > 0 ? "+" + stUnitInfo.iUnitMastery.ToString() : string.Empty;
				else
					child.GetComponent<UILabel>().text = stUnitInfo.iUnitNumber.ToString() + "&";
			}
		}

		GameObject objImage = AddDummyPrefab(objCase.transform);
		SetUnitImage(objImage.transform, stUnitInfo.iStaticUnitId);
		if (bGray)
			objImage.GetComponent<UITexture>().color = new Color(0.5f, 0.5f, 0.5f, 1f);

		return objCase;
	}
}
