using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The skill screen of the mage tower: one card per skill of the chosen tab in the skill menu's
/// "Skill_Grid", the five magic equip slots, and the player's unsaved choices (skills picked to
/// learn, magic equipped) until they are sent with SetSkillPacket.
/// </summary>
public class SkillTreeManager : MonoBehaviour
{
	#region Singleton:SkillTreeManager
	private static SkillTreeManager s_Instance=null;
	public static SkillTreeManager instance{get{
			if(SkillTreeManager.s_Instance==null){
				SkillTreeManager.s_Instance=FindObjectOfType(typeof(SkillTreeManager)) as SkillTreeManager;
				if (SkillTreeManager.s_Instance==null)
				{
					GameObject obj = new GameObject("SkillTreeManager");
					SkillTreeManager.s_Instance=obj.AddComponent(typeof(SkillTreeManager)) as SkillTreeManager;
				}
			}
			return SkillTreeManager.s_Instance;
		}}
	void OnApplicationQuit(){
		SkillTreeManager.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
		r_objSkillCard = Resources.Load("Prefab/UI_Card_(Balloon)/Card_Skill/Skill_Card") as GameObject;
	}

	const int MAX_EQUIP_SKILL_SLOT = 5;
	const float SKILL_UP_EFFECT_TIME = 1.0f;

	Game_Ui_Controller.SKILL_TAB m_eSelectTab = Game_Ui_Controller.SKILL_TAB.SKILL_TAB_MAGIC;
	List<SkillTreeUserManager.EquipSkillSlotDto> m_listEquipSkill = new List<SkillTreeUserManager.EquipSkillSlotDto>();
	List<int> m_listSelectUpgradeSkill = new List<int>();
	List<GameObject> m_listSkillCard = new List<GameObject>();
	Dictionary<string, Texture2D> m_SkillIconTextureMap = new Dictionary<string, Texture2D>();
	GameObject r_objSkillCard = null;

	public Game_Ui_Controller.SKILL_TAB GetSelectTabType()
	{
		return m_eSelectTab;
	}

	/// <summary>
	/// The magic being equipped on the screen, packed into slots 0, 1, ... in slot order.
	/// </summary>
	public List<SkillTreeUserManager.EquipSkillSlotDto> Get_Equip_Skill_List()
	{
		return m_listEquipSkill;
	}

	/// <summary>
	/// Skills picked to learn that have not been saved yet.
	/// </summary>
	public List<int> Get_Select_Upgrade_Skill_List()
	{
		return m_listSelectUpgradeSkill;
	}

	/// <summary>
	/// Starts the equip list of the screen from the server's equip slots.
	/// </summary>
	public void Setting_Save_EquipList()
	{
		m_listEquipSkill = GetServerEquipList();
	}

	public void Create_Skill_System(Game_Ui_Controller.SKILL_TAB eTab)
	{
		m_eSelectTab = eTab;
		BuildSkillScreen();
	}

	/// <summary>
	/// After the server's reply: the equip list is taken from the stored inventory again and, while
	/// the skill screen is open, the tab is built anew.
	/// </summary>
	public void Refresh_Skill_Slot(Game_Ui_Controller.SKILL_TAB eTab)
	{
		Setting_Save_EquipList();
		if(GameStateManager.instance.GetGameState() != GameStateManager.GAME_STATE.VIEW_SKILL_PRODUCE_SELECT)
			return;

		m_eSelectTab = eTab;
		BuildSkillScreen();
	}

	/// <summary>
	/// Sends the equip slots when they differ from the server's; no notice follows.
	/// </summary>
	public void Equip_Save()
	{
		if(IsEquipChanged() == false)
			return;
		SetSkillPacket.instance.SetSkillPacketSendMessage(new List<int>(), MakeEquipSlotList(), true);
	}

	/// <summary>
	/// Removes the cards and drops the unsaved picks.
	/// </summary>
	public void Close_Skill_Frame()
	{
		DestroySkillCard();
		m_listSelectUpgradeSkill.Clear();
	}

	/// <summary>
	/// Switches the tab. The hero and troop tabs open at the levels of m_iMasteryPossibleLv
	/// (second and third entry); below them the low-level notice shows that level.
	/// </summary>
	public void Change_Skill_Tab(Game_Ui_Controller.SKILL_TAB eTab)
	{
		string[] szMasteryLevels = SettingManager.instance.m_iMasteryPossibleLv.Split(';');
		int iOpenLevel = 0;
		if(eTab == Game_Ui_Controller.SKILL_TAB.SKILL_TAB_HERO)		iOpenLevel = System.Convert.ToInt32(szMasteryLevels[1]);
		if(eTab == Game_Ui_Controller.SKILL_TAB.SKILL_TAB_UNIT_TEAM)	iOpenLevel = System.Convert.ToInt32(szMasteryLevels[2]);

		if(UserManager.instance.UserInfoValue.iUserLevel < iOpenLevel)
		{
			Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.SKILL_TAB_OPEN_LOW_LEVEL, iOpenLevel);
			return;
		}

		Game_Ui_Controller.instance.Set_Skill_Button_Setting(eTab);
		Create_Skill_System(eTab);
	}

	/// <summary>
	/// A tap on a skill card. A learned magic is equipped into the next free slot or taken off;
	/// an open skill not learned yet is picked to learn (or unpicked), one skill point each.
	/// </summary>
	public void Select_Skill(int iStaticSkillId)
	{
		UserSkillTable table = TableManager.instance.GetUserSkillTableOnStaticId(iStaticSkillId);

		if(GetLearnedSkill(iStaticSkillId) != null)
		{
			if(table.iUICategory != (int)Game_Ui_Controller.SKILL_TAB.SKILL_TAB_MAGIC)
				return;

			SkillTreeUserManager.EquipSkillSlotDto stEquip = FindEquipSkill(iStaticSkillId);
			if(stEquip != null)
			{
				m_listEquipSkill.Remove(stEquip);
			}
			else if(m_listEquipSkill.Count < MAX_EQUIP_SKILL_SLOT)
			{
				stEquip = new SkillTreeUserManager.EquipSkillSlotDto();
				stEquip.iStaticSkillId = iStaticSkillId;
				m_listEquipSkill.Add(stEquip);
			}
			for(int i = 0; i < m_listEquipSkill.Count; i++)
				m_listEquipSkill[i].iSkillEquipSlotIdx = i;
		}
		else if(m_listSelectUpgradeSkill.Contains(iStaticSkillId))
		{
			m_listSelectUpgradeSkill.Remove(iStaticSkillId);
		}
		else
		{
			if(IsSkillOpen(table) == false)
			{
				Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_WARNING, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
				return;
			}
			if(GetRemainSkillPoint() <= 0)
			{
				Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.SKILL_POINT_SHORTAGE);
				return;
			}
			m_listSelectUpgradeSkill.Add(iStaticSkillId);
		}

		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		BuildSkillScreen();
	}

	/// <summary>
	/// A skill card's tap (its NGUI button message, which hands over the card "Skill_{id}").
	/// </summary>
	void Select_Skill_Card(GameObject objCard)
	{
		Select_Skill(System.Convert.ToInt32(objCard.name.Substring("Skill_".Length)));
	}

	/// <summary>
	/// The reset button: asks whether to give back every point put in, for gems; with no skill
	/// learned there is nothing to reset.
	/// </summary>
	void Select_Skill_Reset()
	{
		if(SkillTreeUserManager.instance.GetSkillInventoryInfo().skill_list.Count == 0)
			Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.SKILL_POINT_RESET_NO_SKILL);
		else
			Popup_UI_Controller.instance.Set_Popup_Other(Popup_UI_Controller.Popup_Mode_Style.SKILL_POINT_RESET, 0);
	}

	/// <summary>
	/// The save button: sends the picked skills and the equip slots, or shows that nothing was
	/// chosen.
	/// </summary>
	public void Select_Skill_Save()
	{
		if(m_listSelectUpgradeSkill.Count == 0 && IsEquipChanged() == false)
		{
			Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.SKILL_SELECT_SAVE_NO_SELECT);
			return;
		}
		SetSkillPacket.instance.SetSkillPacketSendMessage(new List<int>(m_listSelectUpgradeSkill), MakeEquipSlotList(), false);
	}

	/// <summary>
	/// The server's answer to a bonus investment: the skill's bonus becomes iAddSkillEffect, the
	/// screen is rebuilt and the card's "effect" mark shows for a moment.
	/// </summary>
	public IEnumerator Skill_Up_Effect(int iStaticSkillId, int iAddSkillEffect)
	{
		SkillTreeUserManager.SkillDto stSkill = GetLearnedSkill(iStaticSkillId);
		if(stSkill != null)
			stSkill.iAddSkillEffect = iAddSkillEffect;

		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.UPGRADE_SUCCESS, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		BuildSkillScreen();

		GameObject objEffect = null;
		foreach(GameObject objCard in m_listSkillCard)
		{
			if(objCard.name != "Skill_" + iStaticSkillId.ToString())
				continue;
			foreach(Transform child in objCard.GetComponentsInChildren<Transform>(true))
			{
				if(child.name == "effect")
					objEffect = child.gameObject;
			}
		}
		if(objEffect == null)
			yield break;

		objEffect.SetActive(true);
		yield return new WaitForSeconds(SKILL_UP_EFFECT_TIME);
		if(objEffect != null)
			objEffect.SetActive(false);
	}

	/// <summary>
	/// Puts the skill's icon (Card_Skill/szFilename) on the UITexture of transObject.
	/// </summary>
	public void SetSkillImage(Transform transObject, int iStaticSkillId)
	{
		string strFileName = TableManager.instance.GetUserSkillTableOnStaticId(iStaticSkillId).szFilename;

		Texture2D skillTexture = null;
		if(m_SkillIconTextureMap.ContainsKey(strFileName))
		{
			skillTexture = m_SkillIconTextureMap[strFileName];
		}
		else
		{
			skillTexture = Resources.Load("Prefab/UI_Card_(Balloon)/Card_Skill/" + strFileName) as Texture2D;
			if(skillTexture)
				m_SkillIconTextureMap.Add(strFileName, skillTexture);
		}

		if(skillTexture)
		{
			Material temp = new Material(Shader.Find("Unlit/Transparent Colored"));
			temp.SetTexture("_MainTex", skillTexture);
			transObject.GetComponent<UITexture>().material = temp;
		}
	}

	//------------------------------------------------------------------

	/// <summary>
	/// Cards of the tab's released skills in id order; then the equip slots "Equip_Slot_1" to
	/// "Equip_Slot_5" (shown on the magic tab only) and the points left in "_text_point". The
	/// screen's buttons (save, reset, the cards) send their taps here.
	/// </summary>
	void BuildSkillScreen()
	{
		DestroySkillCard();

		List<UserSkillTable> listSkill = TableManager.instance.GetUserSkillTableOnCategoryList((int)m_eSelectTab);
		listSkill.Sort(delegate(UserSkillTable m1, UserSkillTable m2)
		{
			return m1.iID.CompareTo(m2.iID);
		});

		Transform[] allChildren = Game_Ui_Controller.instance.m_N_In_Skill_Main_Menu.GetComponentsInChildren<Transform>(true);
		foreach(Transform child in allChildren)
		{
			if(child.name == "Skill_Grid")
			{
				int iIndex = 0;
				foreach(UserSkillTable table in listSkill)
				{
					if(table.bRelease != 1)
						continue;
					CreateSkillCard(child, table, iIndex);
					iIndex++;
				}
			}

			for(int i = 0; i < MAX_EQUIP_SKILL_SLOT; i++)
			{
				if(child.name == "Equip_Slot_" + (i + 1).ToString())
					SetEquipSlot(child, i);
			}

			if(child.name == "_text_point")
				child.GetComponent<UILabel>().text = GetRemainSkillPoint().ToString();

			if(child.GetComponent<UIButtonMessage>() != null)
				child.GetComponent<UIButtonMessage>().target = gameObject;
		}
	}

	/// <summary>
	/// A card named "Skill_{id}": icon "_icon", name "_name", bonus "_point" ("+bonus/max" once
	/// learned), and the marks "lock" (not open), "select" (picked) and "equip" (equipped).
	/// </summary>
	void CreateSkillCard(Transform transGrid, UserSkillTable table, int iIndex)
	{
		GameObject objCard = Instantiate(r_objSkillCard, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
		objCard.name = "Skill_" + table.iID.ToString();
		objCard.transform.parent = transGrid;
		objCard.transform.localPosition = new Vector3(iIndex * transGrid.GetComponent<UIGrid>().cellWidth, 0f, 0f);
		objCard.transform.localScale = new Vector3(1f, 1f, 1f);
		objCard.GetComponent<UIButtonMessage>().target = gameObject;

		SkillTreeUserManager.SkillDto stSkill = GetLearnedSkill(table.iID);

		foreach(Transform child in objCard.GetComponentsInChildren<Transform>(true))
		{
			if(child.name == "_icon")
				SetSkillImage(child, table.iID);
			if(child.name == "_name")
			{
				child.GetComponent<UILabel>().text = table.iNamekor;
				LocalizeManager.instance.SetLaocalizeFont(child.gameObject);
			}
			if(child.name == "_point")
				child.GetComponent<UILabel>().text = (stSkill != null) ? "+" + stSkill.iAddSkillEffect.ToString() + "/" + table.iAddMax.ToString() : string.Empty;
			if(child.name == "lock")
				child.gameObject.SetActive(stSkill == null && IsSkillOpen(table) == false);
			if(child.name == "select")
				child.gameObject.SetActive(m_listSelectUpgradeSkill.Contains(table.iID));
			if(child.name == "equip")
				child.gameObject.SetActive(FindEquipSkill(table.iID) != null);
			if(child.name == "effect")
				child.gameObject.SetActive(false);
		}

		m_listSkillCard.Add(objCard);
	}

	void SetEquipSlot(Transform transSlot, int iSlotIdx)
	{
		transSlot.gameObject.SetActive(m_eSelectTab == Game_Ui_Controller.SKILL_TAB.SKILL_TAB_MAGIC);

		foreach(Transform child in transSlot.GetComponentsInChildren<Transform>(true))
		{
			if(child.name != "_icon")
				continue;
			child.gameObject.SetActive(iSlotIdx < m_listEquipSkill.Count);
			if(iSlotIdx < m_listEquipSkill.Count)
				SetSkillImage(child, m_listEquipSkill[iSlotIdx].iStaticSkillId);
		}
	}

	void DestroySkillCard()
	{
		foreach(GameObject objCard in m_listSkillCard)
		{
			Destroy(objCard);
		}
		m_listSkillCard.Clear();
	}

	/// <summary>
	/// The learned skill (a point put in), or null.
	/// </summary>
	SkillTreeUserManager.SkillDto GetLearnedSkill(int iStaticSkillId)
	{
		foreach(SkillTreeUserManager.SkillDto stSkill in SkillTreeUserManager.instance.GetSkillInventoryInfo().skill_list)
		{
			if(stSkill.iStaticSkillId == iStaticSkillId && stSkill.iSkillPoint > 0)
				return stSkill;
		}
		return null;
	}

	SkillTreeUserManager.EquipSkillSlotDto FindEquipSkill(int iStaticSkillId)
	{
		foreach(SkillTreeUserManager.EquipSkillSlotDto stEquip in m_listEquipSkill)
		{
			if(stEquip.iStaticSkillId == iStaticSkillId)
				return stEquip;
		}
		return null;
	}

	/// <summary>
	/// A skill opens once its prerequisite (iOpenConditionSkillID, 0 for none) is learned or
	/// picked, and the skill points put in over all tabs, picks included, reach
	/// iOpenConditionPoint.
	/// </summary>
	bool IsSkillOpen(UserSkillTable table)
	{
		if(table.iOpenConditionSkillID != 0
		   && GetLearnedSkill(table.iOpenConditionSkillID) == null
		   && m_listSelectUpgradeSkill.Contains(table.iOpenConditionSkillID) == false)
			return false;

		int iUsePoint = m_listSelectUpgradeSkill.Count;
		foreach(SkillTreeUserManager.SkillDto stSkill in SkillTreeUserManager.instance.GetSkillInventoryInfo().skill_list)
		{
			iUsePoint += stSkill.iSkillPoint;
		}
		return iUsePoint >= table.iOpenConditionPoint;
	}

	/// <summary>
	/// The level's skill points less those put in and those picked.
	/// </summary>
	int GetRemainSkillPoint()
	{
		return NormalGameManager.instance.GetMageTower().GetComponent<MageTowerObject>().SkillPointCheck() - m_listSelectUpgradeSkill.Count;
	}

	List<SkillTreeUserManager.EquipSkillSlotDto> GetServerEquipList()
	{
		List<SkillTreeUserManager.EquipSkillSlotDto> listEquip = new List<SkillTreeUserManager.EquipSkillSlotDto>();
		foreach(SkillTreeUserManager.EquipSkillSlotDto stSlot in SkillTreeUserManager.instance.GetSkillInventoryInfo().equipSkillSlot_list)
		{
			if(stSlot.iStaticSkillId == -1)
				continue;
			SkillTreeUserManager.EquipSkillSlotDto stEquip = new SkillTreeUserManager.EquipSkillSlotDto();
			stEquip.iStaticSkillId = stSlot.iStaticSkillId;
			stEquip.iSkillEquipSlotIdx = stSlot.iSkillEquipSlotIdx;
			listEquip.Add(stEquip);
		}
		listEquip.Sort(delegate(SkillTreeUserManager.EquipSkillSlotDto m1, SkillTreeUserManager.EquipSkillSlotDto m2)
		{
			return m1.iSkillEquipSlotIdx.CompareTo(m2.iSkillEquipSlotIdx);
		});
		for(int i = 0; i < listEquip.Count; i++)
			listEquip[i].iSkillEquipSlotIdx = i;
		return listEquip;
	}

	bool IsEquipChanged()
	{
		List<SkillTreeUserManager.EquipSkillSlotDto> listServer = GetServerEquipList();
		if(listServer.Count != m_listEquipSkill.Count)
			return true;
		for(int i = 0; i < listServer.Count; i++)
		{
			if(listServer[i].iStaticSkillId != m_listEquipSkill[i].iStaticSkillId)
				return true;
		}
		return false;
	}

	/// <summary>
	/// The equip list filled up to five slots with empty ones (id -1), as the server takes it.
	/// </summary>
	List<SkillTreeUserManager.EquipSkillSlotDto> MakeEquipSlotList()
	{
		List<SkillTreeUserManager.EquipSkillSlotDto> listSlot = new List<SkillTreeUserManager.EquipSkillSlotDto>(m_listEquipSkill);
		for(int i = m_listEquipSkill.Count; i < MAX_EQUIP_SKILL_SLOT; i++)
		{
			SkillTreeUserManager.EquipSkillSlotDto stEmpty = new SkillTreeUserManager.EquipSkillSlotDto();
			stEmpty.iStaticSkillId = -1;
			stEmpty.iSkillEquipSlotIdx = i;
			listSlot.Add(stEmpty);
		}
		return listSlot;
	}
}
