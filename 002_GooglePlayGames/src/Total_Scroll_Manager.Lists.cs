using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The main part of the scroll manager: the singleton, the frames, grids and card templates of the
/// town UI's lists, the team slots being set up, the list builders the other parts do not hold, and
/// the time, gem and tooltip texts the cards show.
/// </summary>
public partial class Total_Scroll_Manager : MonoBehaviour
{
	/// <summary>
	/// One slot of a team being set up: the unit, its slot index, and for an ally the owner's user
	/// id and ally user type.
	/// </summary>
	public class EquipUnitSlot
	{
		public ArmyManager.UnitDto UnitInfo = new ArmyManager.UnitDto();
		public bool bAllies;
		public int iAlliesUserType;
		public int iUnitEquipSlotIdx;
		public long lAllies_User_Id;
	}

	public enum HELP_TYPE
	{
		HELP_ITEM_TYPE,
		HELP_SKILL_TYPE,
		HELP_UNIT_TYPE,
	}

	public enum CARD_CARD_TYPE
	{
		NONE,
		ITEM_CARD,
		HERO_CARD,
		UNIT_CARD,
	}

	/// <summary>
	/// StageEventDto.iCategory of a hero-battle stage; every other category is an event stage.
	/// </summary>
	const int HERO_BATTLE_STAGE_CATEGORY = 2;

	#region Singleton:Total_Scroll_Manager
	private static Total_Scroll_Manager s_Instance = null;
	public static Total_Scroll_Manager instance{
		get{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(Total_Scroll_Manager)) as Total_Scroll_Manager;
				if(s_Instance == null)
				{
					GameObject obj = new GameObject("Total_Scroll_Manager");
					s_Instance = obj.AddComponent(typeof(Total_Scroll_Manager)) as Total_Scroll_Manager;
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

	// Card templates.
	public GameObject r_Hero_Scroll_Item;
	public GameObject r_Unit_Scroll_Item;
	public GameObject r_Item_Scroll_Item;
	public GameObject r_Honor_Shop_Scroll_Item;
	public GameObject r_Honor_Rank_Scroll_Item;
	public GameObject r_PVP_Scroll_Item;
	public GameObject r_Battle_Lobby_Scroll_Item;
	public GameObject r_Stage_Tower_Scroll_Item;
	public GameObject r_Map_Scroll_Item;
	public GameObject r_Build_Scroll_Item;
	public GameObject r_Corp_Scroll_Item;
	public GameObject r_MakeSoldier_Scroll_Item;
	public GameObject r_Quest_Scroll_Item;
	public GameObject r_Post_Scroll_Item;
	public GameObject r_Friend_Scroll_Item;
	public GameObject r_Friend_Invite_Scroll_Item;
	public GameObject r_Friend_Invite_Reward_Scroll_Item;
	public GameObject r_Recom_Friend_Scroll_Item;
	public GameObject r_Story_Stage_Scroll_Item;
	public GameObject r_Help_Item_Scroll_Item;
	public GameObject r_Help_Skill_Scroll_Item;
	public GameObject r_Help_Unit_Scroll_Item;

	// Team setting lists.
	public GameObject m_obj_Out_Menu;
	public GameObject m_obj_Setting_Hero_Frame;
	public GameObject m_obj_Setting_Hero_Grid;
	public GameObject m_obj_Setting_Unit_Frame;
	public GameObject m_obj_Setting_Unit_Grid;
	public GameObject m_obj_Setting_Second_Hero_Arena_Frame;
	public GameObject m_obj_Setting_Second_Hero_Arena_Grid;
	public GameObject m_obj_Setting_Friend_Frame;
	public GameObject m_obj_Setting_Friend_Grid;
	public GameObject m_obj_Setting_Friend_Arena_Frame;
	public GameObject m_obj_Setting_Friend_Arena_Grid;
	public GameObject m_obj_Setting_Tower_01_Frame;
	public GameObject m_obj_Setting_Tower_01_Grid;
	public GameObject m_obj_Setting_Tower_02_Frame;
	public GameObject m_obj_Setting_Tower_02_Grid;
	public GameObject m_obj_Setting_Tower_03_Frame;
	public GameObject m_obj_Setting_Tower_03_Grid;

	// Inventories.
	public GameObject m_obj_Hero_In_Scroll_Frame;
	public GameObject m_obj_Hero_In_Scroll_Grid;
	public GameObject m_obj_Unit_Inven_Scroll_Frame;
	public GameObject m_obj_Unit_Inven_Scroll_Grid;
	public GameObject m_obj_Item_Frame;
	public GameObject m_obj_Item_Grid;

	// Shops, battle lobbies and the in/out menu lists.
	public GameObject m_obj_In_Frame;
	public GameObject m_obj_In_Grid;
	public GameObject m_obj_Out_Frame;
	public GameObject m_obj_Out_Grid;
	public GameObject m_obj_Honor_Frame;
	public GameObject m_obj_Honor_Grid;
	public GameObject m_obj_Honor_Rank_Frame;
	public GameObject m_obj_Honor_Rank_Grid;
	public GameObject m_obj_PVP_Scroll_Frame;
	public GameObject m_obj_PVP_Scroll_Grid;
	public GameObject m_obj_Battle_Hero_Scroll_Frame;
	public GameObject m_obj_Battle_Hero_Scroll_Grid;
	public GameObject m_obj_Stage_Tower_Scroll_Frame;
	public GameObject m_obj_Stage_Tower_Scroll_Grid;
	public GameObject m_obj_Story_Frame;
	public GameObject m_obj_Story_Grid;

	// Post, friends and help.
	public GameObject m_obj_Post_Frame;
	public GameObject m_obj_Post_Grid;
	public GameObject m_obj_Friend_Frame;
	public GameObject m_obj_Friend_Grid;
	public GameObject m_obj_Friend_Invite_Frame;
	public GameObject m_obj_Friend_Invite_Grid;
	public GameObject m_obj_Friend_Invite_Count_Frame;
	public GameObject m_obj_Friend_Invite_Count_Grid;
	public GameObject m_obj_Help_Frame;
	public GameObject m_obj_Help_Grid;

	/// <summary>
	/// A list drags only when it holds more cards than this; fewer fit on the screen.
	/// </summary>
	public int m_iScroll_Drag_Enable_Count = 4;
	/// <summary>
	/// Step between two cards of a horizontal list.
	/// </summary>
	public int In_Scroll_Distance = 342;
	/// <summary>
	/// Step between two rows of a vertical list (friends, post, invites, help).
	/// </summary>
	public int Line_Scroll_Distance = 130;

	/// <summary>
	/// Every card the list builders made; Destroy_Card removes them.
	/// </summary>
	public ArrayList m_Card_Array = new ArrayList();
	/// <summary>
	/// Cards shown over a list without replacing it (help, the honor shop's rank bar); Destroy_Temp_Card
	/// removes them.
	/// </summary>
	ArrayList m_Temp_Card_Array = new ArrayList();
	/// <summary>
	/// The unit each unit card of the current list shows, so its equip mark can be redrawn.
	/// </summary>
	Dictionary<GameObject, ArmyManager.UnitDto> m_Card_Unit_Info = new Dictionary<GameObject, ArmyManager.UnitDto>();

	ArrayList m_Unit_Equip_Setting_Image_Array = new ArrayList();

	EquipUnitSlot m_Hero_Equip_Info = new EquipUnitSlot();
	EquipUnitSlot m_Sub_Hero_Equip_Info = new EquipUnitSlot();
	List<EquipUnitSlot> m_Unit_Equip_InfoList = new List<EquipUnitSlot>();
	List<EquipUnitSlot> m_Arena_Hero_Equip_InfoList = new List<EquipUnitSlot>();

	ArrayList m_UserHiddenInfo = new ArrayList();
	List<EquipUnitSlot> m_HiddenUserUnitSlot = new List<EquipUnitSlot>();
	List<ArmyManager.UnitDto> m_HiddenUserUnitInfoList = new List<ArmyManager.UnitDto>();

	/// <summary>
	/// The cash shop tab shown last; RefreshCashShop asks for it again.
	/// </summary>
	CashManager.CASH_TAB NowCashTap = CashManager.CASH_TAB.NONE;
	/// <summary>
	/// The item inventory tab shown last (0 all, else a Game_Ui_Controller.ITEM_TAB).
	/// </summary>
	int m_iNowInvenItemTab = 0;

	#region Cards
	/// <summary>
	/// Destroys every list card and forgets them.
	/// </summary>
	public void Destroy_Card()
	{
		foreach(GameObject objCard in m_Card_Array)
		{
			Destroy(objCard);
		}
		m_Card_Array.Clear();
		m_Card_Unit_Info.Clear();
	}

	/// <summary>
	/// Destroys the help and rank-bar cards and hides their frames.
	/// </summary>
	public void Destroy_Temp_Card()
	{
		foreach(GameObject objCard in m_Temp_Card_Array)
		{
			Destroy(objCard);
		}
		m_Temp_Card_Array.Clear();

		m_obj_Help_Frame.SetActive(false);
		m_obj_Honor_Rank_Frame.SetActive(false);
	}

	/// <summary>
	/// Hides every list frame; the cards stay until Destroy_Card.
	/// </summary>
	public void Hide_Panel()
	{
		m_obj_Setting_Friend_Frame.SetActive(false);
		m_obj_Setting_Friend_Arena_Frame.SetActive(false);
		m_obj_Setting_Hero_Frame.SetActive(false);
		m_obj_Setting_Unit_Frame.SetActive(false);
		m_obj_Setting_Second_Hero_Arena_Frame.SetActive(false);
		m_obj_Setting_Tower_01_Frame.SetActive(false);
		m_obj_Setting_Tower_02_Frame.SetActive(false);
		m_obj_Setting_Tower_03_Frame.SetActive(false);
		m_obj_Hero_In_Scroll_Frame.SetActive(false);
		m_obj_Unit_Inven_Scroll_Frame.SetActive(false);
		m_obj_Item_Frame.SetActive(false);
		m_obj_In_Frame.SetActive(false);
		m_obj_Out_Frame.SetActive(false);
		m_obj_Honor_Frame.SetActive(false);
		m_obj_PVP_Scroll_Frame.SetActive(false);
		m_obj_Battle_Hero_Scroll_Frame.SetActive(false);
		m_obj_Stage_Tower_Scroll_Frame.SetActive(false);
		m_obj_Story_Frame.SetActive(false);
		m_obj_Post_Frame.SetActive(false);
		m_obj_Friend_Frame.SetActive(false);
		m_obj_Friend_Invite_Frame.SetActive(false);
		m_obj_Friend_Invite_Count_Frame.SetActive(false);
		m_obj_Help_Frame.SetActive(false);
		Ui_Link.instance.m_Make_Unit_Scroll_Panel.SetActive(false);
	}

	/// <summary>
	/// The town UI starts with every list closed and empty.
	/// </summary>
	public void Before_Create_Scroll()
	{
		Destroy_Card();
		Destroy_Temp_Card();
		Hide_Panel();
	}

	/// <summary>
	/// Shows the tower list, when it holds cards, or hides it; help closed over the battle lobby
	/// keeps it hidden.
	/// </summary>
	public void ShowTowerScroll(bool bShow)
	{
		m_obj_Stage_Tower_Scroll_Frame.SetActive(bShow && m_obj_Stage_Tower_Scroll_Grid.transform.childCount > 0);
	}

	/// <summary>
	/// Makes a card from a template under the grid at v3Pos, drags it with the frame's panel and
	/// records it in arrCard.
	/// </summary>
	GameObject Create_Scroll_Card(GameObject objTemplate, GameObject objFrame, GameObject objGrid, Vector3 v3Pos, ArrayList arrCard)
	{
		GameObject objCard = Instantiate(objTemplate, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
		objCard.transform.parent = objGrid.transform;
		objCard.transform.localPosition = v3Pos;
		objCard.transform.localScale = new Vector3(1f, 1f, 1f);
		objCard.GetComponent<UIDragPanelContents>().panel = objFrame.GetComponent<UIPanel>();
		arrCard.Add(objCard);
		return objCard;
	}

	/// <summary>
	/// A hero card inside a resize frame (Ui_Link's m_Card_Resize) under the grid, the way the team
	/// setting lists make them; the frame goes into m_Card_Array.
	/// </summary>
	Hero_Card Create_Hero_Card(GameObject objGrid, Vector3 v3Pos)
	{
		Card_Resize Resize = Create_Resize_Card(r_Hero_Scroll_Item, objGrid, v3Pos);
		Hero_Card HeroCard = Resize.GetCardFrame().GetComponent<Hero_Card>();
		HeroCard.SetCardFrame(Resize.gameObject);
		return HeroCard;
	}

	/// <summary>
	/// A card of the template inside a resize frame under the grid; the frame goes into m_Card_Array.
	/// </summary>
	Card_Resize Create_Resize_Card(GameObject objTemplate, GameObject objGrid, Vector3 v3Pos)
	{
		GameObject objResize = Ui_Link.instance.m_Card_Resize;
		GameObject CardList = Instantiate(objResize, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
		CardList.transform.parent = objGrid.transform;
		CardList.transform.localPosition = v3Pos;
		CardList.transform.localScale = objResize.transform.localScale;
		CardList.transform.localRotation = objResize.transform.localRotation;

		GameObject ScaleObject = CardList.GetComponent<Card_Resize>().GetScaleFrame();
		GameObject objCard = Instantiate(objTemplate, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
		objCard.transform.parent = ScaleObject.transform;
		objCard.transform.localPosition = objTemplate.transform.localPosition;
		objCard.transform.localScale = objTemplate.transform.localScale;
		objCard.transform.localRotation = objTemplate.transform.localRotation;
		CardList.GetComponent<Card_Resize>().SetCardFrame(objCard);

		m_Card_Array.Add(CardList);
		return CardList.GetComponent<Card_Resize>();
	}

	/// <summary>
	/// The hero card inside a resize frame of m_Card_Array, or null for any other card.
	/// </summary>
	Hero_Card Get_Hero_Card(GameObject objCard)
	{
		Card_Resize Resize = objCard.GetComponent<Card_Resize>();
		if(Resize == null || Resize.GetCardFrame() == null)
			return null;
		return Resize.GetCardFrame().GetComponent<Hero_Card>();
	}

	void Set_Scroll_Drag(GameObject objFrame, int iCardCount)
	{
		objFrame.GetComponent<UIDraggablePanel>().enabled = iCardCount > m_iScroll_Drag_Enable_Count;
	}

	/// <summary>
	/// Writes szText into every label of the card named szName.
	/// </summary>
	void Set_Card_Label(GameObject objCard, string szName, string szText)
	{
		foreach(Transform child in objCard.GetComponentsInChildren<Transform>(true))
		{
			if(child.name == szName)
			{
				child.GetComponent<UILabel>().text = szText;
				LocalizeManager.instance.SetLaocalizeFont(child.gameObject);
			}
		}
	}

	void Set_Card_Child_Active(GameObject objCard, string szName, bool bActive)
	{
		foreach(Transform child in objCard.GetComponentsInChildren<Transform>(true))
		{
			if(child.name == szName)
				child.gameObject.SetActive(bActive);
		}
	}

	/// <summary>
	/// "[FF0000]" before a value the player cannot afford or reach, as the map extend cards show it.
	/// </summary>
	string Red_If(bool bShort, string szValue)
	{
		return bShort ? "[FF0000]" + szValue : szValue;
	}
	#endregion

	#region Hero, unit and item inventories
	/// <summary>
	/// The army inventory: the hero tab lists every hero (the main hero marked) and ends with the
	/// slot expansion card; the unit tab lists every troop (the equipped ones marked).
	/// </summary>
	public void Create_Hero_Scroll_Frame(Game_Ui_Controller.UNIT_TAB TabIdx)
	{
		Hide_Panel();

		int iCardCount = 0;
		if(TabIdx == Game_Ui_Controller.UNIT_TAB.UNIT_7_TAB)
		{
			m_obj_Unit_Inven_Scroll_Frame.SetActive(true);

			List<ArmyManager.UnitDto> TotalArmyList = ArmyManager.instance.GetArmyUnitList();
			TotalArmyList.Sort(SortingManager.instance.HeroSort);
			foreach(ArmyManager.UnitDto UnitInfo in TotalArmyList)
			{
				if(TableManager.instance.GetUnitTableOnStaticId(UnitInfo.iStaticUnitId).bHero == 1)
					continue;

				GameObject objCard = Create_Scroll_Card(r_Unit_Scroll_Item, m_obj_Unit_Inven_Scroll_Frame, m_obj_Unit_Inven_Scroll_Grid, new Vector3(iCardCount * In_Scroll_Distance, 0f, 0f), m_Card_Array);
				m_Card_Unit_Info[objCard] = UnitInfo;
				Set_Unit_Card(objCard, UnitInfo);
				iCardCount++;
			}
			Set_Scroll_Drag(m_obj_Unit_Inven_Scroll_Frame, iCardCount);
			return;
		}

		m_obj_Hero_In_Scroll_Frame.SetActive(true);

		List<ArmyManager.UnitDto> HeroList = Get_Setting_Hero_List();
		// Hero_Card shows a unit of this mastery as the slot expansion card.
		ArmyManager.UnitDto AddSlot = new ArmyManager.UnitDto();
		AddSlot.iUnitMastery = SettingManager.instance.m_iAddSlotNumber;
		HeroList.Add(AddSlot);

		foreach(ArmyManager.UnitDto UnitInfo in HeroList)
		{
			Hero_Card HeroCard = Create_Hero_Card(m_obj_Hero_In_Scroll_Grid, new Vector3(iCardCount * In_Scroll_Distance, 0f, 0f));
			HeroCard.m_Script_Inven_Hero.GetComponent<UIDragPanelContents>().panel = m_obj_Hero_In_Scroll_Frame.GetComponent<UIPanel>();
			HeroCard.SetInvenHeroInfo(UnitInfo, Is_Main_Hero(UnitInfo));
			iCardCount++;
		}
		m_obj_Hero_In_Scroll_Grid.GetComponent<Hero_Scroll_Grid>().EquipSetting();
		Set_Scroll_Drag(m_obj_Hero_In_Scroll_Frame, iCardCount);
	}

	/// <summary>
	/// Fills an inventory unit card; its click equips the unit when it is not in a team slot yet.
	/// </summary>
	void Set_Unit_Card(GameObject objCard, ArmyManager.UnitDto UnitInfo)
	{
		bool bEquip = Is_Equip_Unit(UnitInfo);
		objCard.GetComponent<Setting_Unit_Card>().SetSettingUnitInfo(UnitInfo, bEquip);
		objCard.GetComponent<Setting_Unit_Card>().SetUnitEquipSetting(bEquip);
		objCard.GetComponent<Soldier_Select_Controller>().Setting_UnitInfo(UnitInfo);
		objCard.GetComponent<Soldier_Select_Controller>().Setting_Equip_Flag(!bEquip);
	}

	bool Is_Main_Hero(ArmyManager.UnitDto UnitInfo)
	{
		return UnitInfo.iStaticUnitId > 0 && m_Hero_Equip_Info.UnitInfo.iStaticUnitId == UnitInfo.iStaticUnitId && m_Hero_Equip_Info.UnitInfo.iUnitId == UnitInfo.iUnitId;
	}

	bool Is_Sub_Hero(ArmyManager.UnitDto UnitInfo)
	{
		return UnitInfo.iStaticUnitId > 0 && m_Sub_Hero_Equip_Info.UnitInfo.iStaticUnitId == UnitInfo.iStaticUnitId && m_Sub_Hero_Equip_Info.UnitInfo.iUnitId == UnitInfo.iUnitId;
	}

	bool Is_Second_Hero(ArmyManager.UnitDto UnitInfo)
	{
		foreach(EquipUnitSlot Slot in m_Arena_Hero_Equip_InfoList)
		{
			if(UnitInfo.iStaticUnitId > 0 && Slot.UnitInfo.iStaticUnitId == UnitInfo.iStaticUnitId && Slot.UnitInfo.iUnitId == UnitInfo.iUnitId)
				return true;
		}
		return false;
	}

	bool Is_Equip_Unit(ArmyManager.UnitDto UnitInfo)
	{
		foreach(EquipUnitSlot Slot in m_Unit_Equip_InfoList)
		{
			if(UnitInfo.iStaticUnitId > 0 && Slot.UnitInfo.iStaticUnitId == UnitInfo.iStaticUnitId && Slot.UnitInfo.iUnitId == UnitInfo.iUnitId)
				return true;
		}
		return false;
	}

	/// <summary>
	/// An ally card is chosen when it holds the sub hero's unit of the same owner.
	/// </summary>
	bool Is_Sub_Friend(FriendManager.TotalFriendHeroInfo FriendInfo)
	{
		if(FriendInfo.m_Unit_Type == ArmyManager.UNIT_ALLY_TYPE.FRIEND)
			return m_Sub_Hero_Equip_Info.UnitInfo.iStaticUnitId == FriendInfo.m_FriendList.unit.iStaticUnitId &&
				m_Sub_Hero_Equip_Info.lAllies_User_Id == FriendInfo.m_FriendList.iUserId;

		return m_Sub_Hero_Equip_Info.UnitInfo.iStaticUnitId == FriendInfo.m_AdventurerList.unit.iStaticUnitId &&
			m_Sub_Hero_Equip_Info.lAllies_User_Id == FriendInfo.m_AdventurerList.iUserId;
	}

	/// <summary>
	/// Redraws the equip marks (and the equip buttons behind them) of every hero card on screen
	/// from the team slots, which already hold the change UnitInfo / Hero_Equip describe. Each card
	/// keeps the screen it was made for, told by its active script object.
	/// </summary>
	void Create_HeroCard_Equip_Setting(ArmyManager.UnitDto UnitInfo, bool Hero_Equip)
	{
		foreach(GameObject objCard in m_Card_Array)
		{
			Hero_Card HeroCard = Get_Hero_Card(objCard);
			if(HeroCard == null)
				continue;

			ArmyManager.UnitDto CardUnit = HeroCard.m_UnitInfo;
			if(HeroCard.m_Script_Inven_Hero.activeSelf)
				HeroCard.SetInvenHeroInfo(CardUnit, Is_Main_Hero(CardUnit));
			else if(HeroCard.m_Script_Setting_Hero.activeSelf)
				HeroCard.SetSettingHeroInfo(CardUnit, Is_Main_Hero(CardUnit));
			else if(HeroCard.m_Script_Setting_Arena_Hero.activeSelf)
				HeroCard.SetSettingArenaHeroInfo(CardUnit, Is_Main_Hero(CardUnit));
			else if(HeroCard.m_Script_Setting_Second_Arena_Hero.activeSelf)
				HeroCard.SetSettingArenaSecondHeroInfo(CardUnit, Is_Second_Hero(CardUnit));
			else if(HeroCard.m_Script_Setting_Tower_Hero.activeSelf)
				HeroCard.SetSettingStageTowerHero(CardUnit, Is_Main_Hero(CardUnit));
			else if(HeroCard.m_Script_Setting_Tower_Sub_Hero.activeSelf)
				HeroCard.SetSettingStageTowerSubHero(CardUnit, Is_Sub_Hero(CardUnit));
			else if(HeroCard.m_Script_Setting_Tower_Second_Hero.activeSelf)
				HeroCard.SetSettingStageTowerSecondHero(CardUnit, Is_Second_Hero(CardUnit));
		}
	}

	/// <summary>
	/// Redraws the chosen mark of every ally card on screen from the sub hero slot.
	/// </summary>
	void Create_Friend_Equip_Setting(FriendManager.TotalFriendHeroInfo FriendInfo, bool Friend_Equip)
	{
		foreach(GameObject objCard in m_Card_Array)
		{
			Hero_Card HeroCard = Get_Hero_Card(objCard);
			if(HeroCard == null)
				continue;

			if(HeroCard.m_Script_Setting_Friend.activeSelf)
			{
				FriendManager.TotalFriendHeroInfo CardFriend = HeroCard.m_Script_Setting_Friend.GetComponent<Friend_Equip_Controller>().GetTotalFriendHeroInfo();
				HeroCard.SetSettingFriendInfo(CardFriend, Is_Sub_Friend(CardFriend));
			}
			else if(HeroCard.m_Script_Setting_Arena_Friend.activeSelf)
			{
				FriendManager.TotalFriendHeroInfo CardFriend = HeroCard.m_Script_Setting_Arena_Friend.GetComponent<Friend_Arena_Equip_Controller>().GetTotalFriendHeroInfo();
				HeroCard.SetSettingArenaFriendInfo(CardFriend, Is_Sub_Friend(CardFriend));
			}
		}
	}

	/// <summary>
	/// Redraws the equip marks of every unit card on screen from the troop slots.
	/// </summary>
	void Create_UnitCard_Equip_Setting(ArmyManager.UnitDto UnitInfo, bool Unit_Equip)
	{
		foreach(KeyValuePair<GameObject, ArmyManager.UnitDto> Card in m_Card_Unit_Info)
		{
			if(Card.Key.GetComponent<Setting_Unit_Card>() != null)
			{
				Set_Unit_Card(Card.Key, Card.Value);
			}
			else if(Card.Key.GetComponent<Card_Resize>() != null)
			{
				Card.Key.GetComponent<Card_Resize>().GetCardFrame().GetComponent<Unit_Card>().SetSettingUnitInfo(Card.Value, Is_Equip_Unit(Card.Value));
			}
		}
	}

	/// <summary>
	/// The army inventory's team: "_slot_1" the main hero, "_slot_2" on the troops; each slot's
	/// "case" gets the unit image, and the bar shows the team's attack and HP with the items'.
	/// </summary>
	public void Create_Inven_Unit_Setting_Equip_Frame(int Slot = 4)
	{
		int iPrimer_Att = 0;
		int iPrimer_HP = 0;
		EquipUnitSlot Empty_Info = new EquipUnitSlot();

		Transform[] childs = Game_Ui_Controller.instance.m_N_In_Solider_Bar.GetComponentsInChildren<Transform>(true);
		for(int ii = 0; ii < Slot; ii++)
		{
			EquipUnitSlot SlotInfo = Empty_Info;
			if(ii == 0)
			{
				if(m_Hero_Equip_Info.UnitInfo.iStaticUnitId > 0)
				{
					SlotInfo = m_Hero_Equip_Info;
					UnitTable table = TableManager.instance.GetUnitTableOnStaticId(SlotInfo.UnitInfo.iStaticUnitId);
					iPrimer_Att += table.iAttack + SlotInfo.UnitInfo.iUnitAddAtt;
					iPrimer_HP += table.iHP + SlotInfo.UnitInfo.iUnitAddHp;
				}
			}
			else if(ii - 1 < m_Unit_Equip_InfoList.Count && m_Unit_Equip_InfoList[ii - 1].UnitInfo.iStaticUnitId > 0)
			{
				// A troop counts its table stats once per unit in it.
				SlotInfo = m_Unit_Equip_InfoList[ii - 1];
				UnitTable table = TableManager.instance.GetUnitTableOnStaticId(SlotInfo.UnitInfo.iStaticUnitId);
				iPrimer_Att += table.iAttack * SlotInfo.UnitInfo.iUnitNumber;
				iPrimer_HP += table.iHP * SlotInfo.UnitInfo.iUnitNumber;
			}

			bool bEmpty = SlotInfo.UnitInfo.iStaticUnitId <= 0;
			foreach(Transform child in childs)
			{
				if(child.name != "_slot_" + (ii + 1).ToString())
					continue;

				foreach(Transform child2 in child.gameObject.GetComponentsInChildren<Transform>(true))
				{
					if(child2.name == "case")
					{
						GameObject mobj = ArmyManager.instance.Set_Unit_Equip_Case_Setting(child2.gameObject, SlotInfo.UnitInfo, bEmpty, true, false);
						m_Unit_Equip_Setting_Image_Array.Add(mobj);
					}
				}
				// An empty slot gets the empty info, so a touch on it removes nothing.
				if(child.GetComponent<Soldier_Selete_Out_Controller>() != null)
					child.GetComponent<Soldier_Selete_Out_Controller>().Setting_UnitInfo(SlotInfo);
			}
		}

		BattleUserManager.BattleUserInfo Item_Dept = ItemManager.instance.GetTotalItemState();
		iPrimer_Att += (int)Item_Dept.fAttack;
		iPrimer_HP += (int)Item_Dept.fHP;

		foreach(Transform child in childs)
		{
			if(child.name == "_Text_(Att)_data")
				child.GetComponent<UILabel>().text = iPrimer_Att.ToString();
			if(child.name == "_Text_(HP)_data")
				child.GetComponent<UILabel>().text = iPrimer_HP.ToString();
		}
	}

	/// <summary>
	/// The item inventory of one tab: 0 every item, an ITEM_TAB of equipment the items of that
	/// category, ITEM_TAB_USEITEM the use items. The all tab ends with the slot expansion card.
	/// Returns the number of items listed.
	/// </summary>
	public int Create_Inven_Item_Scroll_Frame(int TabIdx)
	{
		Hide_Panel();
		m_obj_Item_Frame.SetActive(true);
		m_iNowInvenItemTab = TabIdx;

		List<ItemManager.ItemDto> ItemList = new List<ItemManager.ItemDto>();
		foreach(ItemManager.ItemDto ItemInfo in ItemManager.instance.m_AllItemInfoList)
		{
			if(TabIdx == (int)Game_Ui_Controller.ITEM_TAB.ITEM_TAB_ALL)
			{
				ItemList.Add(ItemInfo);
			}
			else if(ItemInfo.iStaticItemId < SettingManager.instance.m_ItemCutNumber)
			{
				if(TabIdx == (int)Game_Ui_Controller.ITEM_TAB.ITEM_TAB_USEITEM)
					ItemList.Add(ItemInfo);
			}
			else
			{
				ItemManager.DropItemTable DropItem = ItemManager.instance.FindDropItemCacheInfo(ItemInfo.iStaticItemId);
				if(DropItem != null && DropItem.iCategory == TabIdx)
					ItemList.Add(ItemInfo);
			}
		}

		int iItemCount = ItemList.Count;
		if(TabIdx == (int)Game_Ui_Controller.ITEM_TAB.ITEM_TAB_ALL)
		{
			// Item_Card shows an item of this mastery as the slot expansion card.
			ItemManager.ItemDto AddSlot = new ItemManager.ItemDto();
			AddSlot.iItemMastery = SettingManager.instance.m_iAddSlotNumber;
			ItemList.Add(AddSlot);
		}

		for(int i = 0; i < ItemList.Count; i++)
		{
			GameObject objCard = Create_Scroll_Card(r_Item_Scroll_Item, m_obj_Item_Frame, m_obj_Item_Grid, new Vector3(i * In_Scroll_Distance, 0f, 0f), m_Card_Array);
			objCard.GetComponent<Item_Card>().SetItemInfo(ItemList[i]);
		}
		Set_Scroll_Drag(m_obj_Item_Frame, ItemList.Count);

		return iItemCount;
	}

	public int GetNowInvenItemTab()
	{
		return m_iNowInvenItemTab;
	}

	/// <summary>
	/// Redraws the equip mark of every item card from the equip flags ItemManager holds.
	/// </summary>
	public void Item_Equip_State_Setting()
	{
		foreach(ItemManager.ItemDto ItemInfo in ItemManager.instance.m_AllItemInfoList)
		{
			Item_Equip_State_Setting_Info(ItemInfo);
		}
	}

	/// <summary>
	/// Redraws the equip mark of the item card showing this item.
	/// </summary>
	public void Item_Equip_State_Setting_Info(ItemManager.ItemDto ItemInfo)
	{
		foreach(GameObject objCard in m_Card_Array)
		{
			Item_Card ItemCard = objCard.GetComponent<Item_Card>();
			if(ItemCard != null && ItemCard.GetItemInfo().iItemId == ItemInfo.iItemId && ItemCard.GetItemInfo().iStaticItemId == ItemInfo.iStaticItemId)
				ItemCard.SetEquipSetting(ItemInfo.bItemEquip);
		}
	}
	#endregion

	#region Team setting
	/// <summary>
	/// The ally list of the story team setting: friends and adventurers, the sub hero marked.
	/// </summary>
	public void Create_Setting_Friend_Scroll_Frame()
	{
		Hide_Panel();
		m_obj_Setting_Friend_Frame.SetActive(true);

		List<FriendManager.TotalFriendHeroInfo> Friend_Hero_List = FriendManager.instance.GetTotalFriendHeroList();
		for(int i = 0; i < Friend_Hero_List.Count; i++)
		{
			Hero_Card HeroCard = Create_Hero_Card(m_obj_Setting_Friend_Grid, new Vector3(i * 270, 0f, 0f));
			HeroCard.m_Script_Setting_Friend.GetComponent<UIDragPanelContents>().panel = m_obj_Setting_Friend_Frame.GetComponent<UIPanel>();
			HeroCard.SetSettingFriendInfo(Friend_Hero_List[i], Is_Sub_Friend(Friend_Hero_List[i]));
		}

		m_obj_Setting_Friend_Grid.GetComponent<Setting_Friend_Scroll_Grid>().EquipSetting();
		Set_Scroll_Drag(m_obj_Setting_Friend_Frame, Friend_Hero_List.Count);
	}

	/// <summary>
	/// The main hero list of the arena and story team settings (the card's story script in the
	/// story's hero tab state): the main hero first, then every hero not in the team yet (at most
	/// nine cards, as the other setting lists).
	/// </summary>
	public void Create_Setting_Hero_Scroll_Frame()
	{
		bool bStory = GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_HERO_UNIT_SETTING;
		Hide_Panel();
		m_obj_Setting_Hero_Frame.SetActive(true);

		List<ArmyManager.UnitDto> Hero_List = new List<ArmyManager.UnitDto>();
		foreach(ArmyManager.UnitDto UnitInfo in Get_Setting_Hero_List())
		{
			if(Is_Main_Hero(UnitInfo))
				Hero_List.Insert(0, UnitInfo);
			else if(!Is_Sub_Hero(UnitInfo) && !Is_Second_Hero(UnitInfo))
				Hero_List.Add(UnitInfo);
		}

		int iCardCount = System.Math.Min(Hero_List.Count, 9);
		for(int i = 0; i < iCardCount; i++)
		{
			Hero_Card HeroCard = Create_Hero_Card(m_obj_Setting_Hero_Grid, new Vector3(i * 270, 0f, 0f));
			(bStory ? HeroCard.m_Script_Setting_Hero : HeroCard.m_Script_Setting_Arena_Hero).GetComponent<UIDragPanelContents>().panel = m_obj_Setting_Hero_Frame.GetComponent<UIPanel>();
			if(bStory)
				HeroCard.SetSettingHeroInfo(Hero_List[i], Is_Main_Hero(Hero_List[i]));
			else
				HeroCard.SetSettingArenaHeroInfo(Hero_List[i], Is_Main_Hero(Hero_List[i]));
		}

		m_obj_Setting_Hero_Grid.GetComponent<Setting_Hero_Scroll_Grid>().EquipSetting();
		m_obj_Setting_Hero_Grid.GetComponent<Setting_Hero_Scroll_Grid>().SetArray(m_Card_Array);
		m_obj_Setting_Hero_Grid.GetComponent<Setting_Hero_Scroll_Grid>().HeroSetting();
		Set_Scroll_Drag(m_obj_Setting_Hero_Frame, iCardCount);
	}

	/// <summary>
	/// The second hero list of the arena team setting: every hero but the main hero, the ones
	/// already chosen marked.
	/// </summary>
	public void Create_Setting_Second_Hero_Arena_Scroll_Frame()
	{
		Hide_Panel();
		m_obj_Setting_Second_Hero_Arena_Frame.SetActive(true);

		List<ArmyManager.UnitDto> Hero_List = new List<ArmyManager.UnitDto>();
		foreach(ArmyManager.UnitDto UnitInfo in Get_Setting_Hero_List())
		{
			if(!Is_Main_Hero(UnitInfo))
				Hero_List.Add(UnitInfo);
		}

		int iCardCount = System.Math.Min(Hero_List.Count, 9);
		for(int i = 0; i < iCardCount; i++)
		{
			Hero_Card HeroCard = Create_Hero_Card(m_obj_Setting_Second_Hero_Arena_Grid, new Vector3(i * 270, 0f, 0f));
			HeroCard.m_Script_Setting_Second_Arena_Hero.GetComponent<UIDragPanelContents>().panel = m_obj_Setting_Second_Hero_Arena_Frame.GetComponent<UIPanel>();
			HeroCard.SetSettingArenaSecondHeroInfo(Hero_List[i], Is_Second_Hero(Hero_List[i]));
		}

		m_obj_Setting_Second_Hero_Arena_Grid.GetComponent<Setting_Second_Hero_Arena_Scroll_Grid>().EquipSetting();
		m_obj_Setting_Second_Hero_Arena_Grid.GetComponent<Setting_Second_Hero_Arena_Scroll_Grid>().SetArray(m_Card_Array);
		m_obj_Setting_Second_Hero_Arena_Grid.GetComponent<Setting_Second_Hero_Arena_Scroll_Grid>().HeroSetting();
		Set_Scroll_Drag(m_obj_Setting_Second_Hero_Arena_Frame, iCardCount);
	}

	/// <summary>
	/// The troop list of the story team setting: a card a troop held (Setting_Unit_Scroll_Grid's
	/// rule and order), those in the team marked; a card's tap puts its troop in or takes it out.
	/// </summary>
	public void Create_Setting_Unit_Scroll_Frame()
	{
		Hide_Panel();
		m_obj_Setting_Unit_Frame.SetActive(true);

		int iCardCount = 0;
		foreach(ArmyManager.UnitDto UnitInfo in ArmyManager.instance.GetArmyUnitList())
		{
			if(UnitInfo.iUnitNumber <= 0 || TableManager.instance.GetUnitTableOnStaticId(UnitInfo.iStaticUnitId).bHero == 1)
				continue;

			Card_Resize Resize = Create_Resize_Card(r_Unit_Scroll_Item, m_obj_Setting_Unit_Grid, new Vector3(iCardCount * 270, 0f, 0f));
			Resize.GetCardFrame().GetComponent<UIDragPanelContents>().panel = m_obj_Setting_Unit_Frame.GetComponent<UIPanel>();
			Resize.GetCardFrame().GetComponent<Unit_Card>().SetSettingUnitInfo(UnitInfo, Is_Equip_Unit(UnitInfo));
			m_Card_Unit_Info[Resize.gameObject] = UnitInfo;
			iCardCount++;
		}

		Setting_Unit_Scroll_Grid Grid = m_obj_Setting_Unit_Grid.GetComponent<Setting_Unit_Scroll_Grid>();
		Grid.EquipSetting();
		Grid.SetArray(m_Card_Array);
		Grid.UnitSetting();
		Set_Scroll_Drag(m_obj_Setting_Unit_Frame, iCardCount);
	}

	/// <summary>
	/// The player's heroes in the order the hero lists show them.
	/// </summary>
	List<ArmyManager.UnitDto> Get_Setting_Hero_List()
	{
		List<ArmyManager.UnitDto> TotalArmyList = ArmyManager.instance.GetArmyUnitList();
		TotalArmyList.Sort(SortingManager.instance.HeroSort);
		return TotalArmyList.FindAll(UnitInfo => TableManager.instance.GetUnitTableOnStaticId(UnitInfo.iStaticUnitId).bHero == 1);
	}

	/// <summary>
	/// A tab of the story, tower or arena team setting, as its tab button opens it: the setting's state
	/// for the tab, the tab's mark, the other tabs' buttons (the open tab's own is hidden), and the
	/// tab's list, made anew.
	/// </summary>
	void Open_Setting_Tab(GameStateManager.GAME_STATE eState, string[] aszTab, string[] aszMark, int iTab)
	{
		Destroy_Card();
		GameStateManager.instance.SetGameState(eState);
		foreach(Transform child in Game_Ui_Controller.instance.m_N_Out_Soldier_Setting_Bar.GetComponentsInChildren<Transform>(true))
		{
			if(System.Array.IndexOf(aszTab, child.name) >= 0)
				child.gameObject.SetActive(System.Array.IndexOf(aszTab, child.name) != iTab);
			if(System.Array.IndexOf(aszMark, child.name) >= 0)
				child.gameObject.SetActive(System.Array.IndexOf(aszMark, child.name) == iTab);
		}
	}

	static readonly string[] TOWER_SETTING_TABS = { "Tab_Tower_1", "Tab_Tower_3" };
	static readonly string[] TOWER_SETTING_MARKS = { "Select_Tower_Hero", "Select_Tower_3" };

	public void Setting_Tab_Tower_Hero()
	{
		Open_Setting_Tab(GameStateManager.GAME_STATE.VIEW_HERO_TOWER_SETTING, TOWER_SETTING_TABS, TOWER_SETTING_MARKS, 0);
		Create_Setting_Tower_Hero_Scroll_Frame();
	}

	public void Setting_Tab_Tower_Second_Hero()
	{
		Open_Setting_Tab(GameStateManager.GAME_STATE.VIEW_SUB_HERO_TOWER_SETTING, TOWER_SETTING_TABS, TOWER_SETTING_MARKS, 1);
		Create_Setting_Tower_Second_Hero_Scroll_Frame();
	}

	/// <summary>
	/// The arena's tabs and marks for its squad size (3 or 5, the popup's second number, as the
	/// setting bar shows them): the main hero, the second heroes, the ally.
	/// </summary>
	void Open_Arena_Setting_Tab(GameStateManager.GAME_STATE eState, int iTab)
	{
		string szSize = Popup_UI_Controller.instance.GetSecondStaticNumber().ToString();
		Open_Setting_Tab(eState, new string[] { "Tab_Arena_Hero", "Tab_Arena_Hero_" + szSize, "Tab_Arena_Friend_" + szSize },
			new string[] { "Select_Mark_Arena_Hero", "Select_Mark_Hero_" + szSize, "Select_Mark_Friend_" + szSize }, iTab);
	}

	public void Setting_Tab_Arena_Hero()
	{
		Open_Arena_Setting_Tab(GameStateManager.GAME_STATE.VIEW_HERO_ARENA_UNIT_SETTTING, 0);
		Create_Setting_Hero_Scroll_Frame();
	}

	public void Setting_Tab_Arena_Second_Hero()
	{
		Open_Arena_Setting_Tab(GameStateManager.GAME_STATE.VIEW_SECOND_HERO_ARENA_SETTING, 1);
		Create_Setting_Second_Hero_Arena_Scroll_Frame();
	}

	public void Setting_Tab_Arena_Friend()
	{
		Open_Arena_Setting_Tab(GameStateManager.GAME_STATE.VIEW_FRIEND_ARENA_UNIT_SETTTING, 2);
		Create_Setting_Arena_Friend_Scroll_Frame();
	}

	/// <summary>
	/// The story's tabs and marks (a hero battle's hero tab in the troop tab's place, as the
	/// setting bar shows them): the main hero, the troops, the ally.
	/// </summary>
	void Open_Story_Setting_Tab(GameStateManager.GAME_STATE eState, int iTab)
	{
		string szSecondTab = StoryMapManager.instance.GetStoryStageType() == StoryMapManager.STORY_STAGE_TYPE.HERO_MODE ? "Tab_Hero_Battle" : "Tab_Unit";
		Open_Setting_Tab(eState, new string[] { "Tab_Hero", szSecondTab, "Tab_Friend" },
			new string[] { "Select_Mark_Hero", "Select_Mark_Unit", "Select_Mark_Friend" }, iTab);
	}

	public void Setting_Tab_Story_Hero()
	{
		Open_Story_Setting_Tab(GameStateManager.GAME_STATE.VIEW_HERO_UNIT_SETTING, 0);
		Create_Setting_Hero_Scroll_Frame();
	}

	public void Setting_Tab_Story_Unit()
	{
		Open_Story_Setting_Tab(GameStateManager.GAME_STATE.VIEW_UNIT_UNIT_SETTING, 1);
		Create_Setting_Unit_Scroll_Frame();
	}

	public void Setting_Tab_Story_Hero_Battle()
	{
		Open_Story_Setting_Tab(GameStateManager.GAME_STATE.VIEW_SECOND_HERO_ARENA_SETTING, 1);
		Create_Setting_Second_Hero_Arena_Scroll_Frame();
	}

	public void Setting_Tab_Story_Friend()
	{
		Open_Story_Setting_Tab(GameStateManager.GAME_STATE.VIEW_FRIEND_UNIT_SETTING, 2);
		Create_Setting_Friend_Scroll_Frame();
	}

	/// <summary>
	/// The hero skill text: the option's format filled with the hero's skill parameters.
	/// </summary>
	public string Get_Hero_Leader_Skill(string szOptionString, int iOptionNum, int iParam1, int iParam2 = 0)
	{
		return string.Format(szOptionString, iParam1, iParam2);
	}

	/// <summary>
	/// The species a hero skill works on (UnitTable.iObjectType is a species number), named as the
	/// unit table names that species; empty when it works on every species.
	/// </summary>
	public string Get_Hero_SkillObjetType(int iObjectType, bool bBracket = false)
	{
		foreach(UnitTable table in TableManager.instance.GetUnitTableMap().Values)
		{
			if(table.iSpeciesType == iObjectType)
				return bBracket ? "(" + table.szSpeciesType + ")" : table.szSpeciesType;
		}
		return string.Empty;
	}

	/// <summary>
	/// A hero's stats with its bonuses, its hero skill and its description.
	/// </summary>
	public string Get_Hero_Tooltip(ArmyManager.UnitDto UnitInfo)
	{
		UnitTable table = TableManager.instance.GetUnitTableOnStaticId(UnitInfo.iStaticUnitId);

		string szTooltip = Get_Stat_Line(String_Define.T_String.TB_ITEM_OPTION_ATTACK, table.iAttack + UnitInfo.iUnitAddAtt)
			+ Get_Stat_Line(String_Define.T_String.TB_ITEM_OPTION_HP, table.iHP + UnitInfo.iUnitAddHp)
			+ Get_Stat_Line(String_Define.T_String.TB_ITEM_OPTION_MAGIC_POWER, table.iSpell + UnitInfo.iUnitAddSpell)
			+ Get_Stat_Line(String_Define.T_String.TB_ITEM_OPTION_DEFENSE, table.iDefense)
			+ Get_Stat_Line(String_Define.T_String.TB_ITEM_OPTION_MAGIC_DEFENSE, table.iMagicRes)
			+ Get_Stat_Line(String_Define.T_String.TB_ITEM_OPTION_SPEED, table.iFirstStrike + UnitInfo.iUnitAddSpd);

		if(table.iHeroSkillParam1 > 0)
		{
			OptionEffectTable oer = TableManager.instance.GetOptionEffectTableStaticID(table.iHeroSkill);
			szTooltip += "\n[FFFF00]" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_HERO_SKILL) + " : "
				+ Get_Hero_Leader_Skill(oer.szOptionString, oer.iOptionNum, table.iHeroSkillParam1, table.iHeroSkillParam2)
				+ " " + Get_Hero_SkillObjetType(table.iObjectType, true) + "[-]\n";
		}

		return szTooltip + "\n" + table.szTooltip;
	}

	/// <summary>
	/// A troop's stats. bNoHave: a unit the player does not own, shown from the table alone.
	/// bTroop: the equip popup, which adds the troop's size and its whole attack.
	/// </summary>
	public string Get_Unit_Tooltip(ArmyManager.UnitDto UnitInfo, bool bNoHave, bool bTroop)
	{
		UnitTable table = TableManager.instance.GetUnitTableOnStaticId(UnitInfo.iStaticUnitId);

		string szTooltip = Get_Stat_Line(String_Define.T_String.TB_ITEM_OPTION_ATTACK, table.iAttack)
			+ Get_Stat_Line(String_Define.T_String.TB_ITEM_OPTION_HP, table.iHP)
			+ Get_Stat_Line(String_Define.T_String.TB_ITEM_OPTION_DEFENSE, table.iDefense)
			+ Get_Stat_Line(String_Define.T_String.TB_ITEM_OPTION_SPEED, table.iFirstStrike);

		if(!bNoHave)
			szTooltip += Get_Stat_Line(String_Define.T_String.TB_ARMY_UNIT, UnitInfo.iUnitNumber);
		if(!bNoHave && bTroop)
			szTooltip += Get_Stat_Line(String_Define.T_String.TB_ARMY_ATTACK, table.iAttack * UnitInfo.iUnitNumber);

		return szTooltip + "\n" + table.szTooltip;
	}

	string Get_Stat_Line(String_Define.T_String eKey, int iValue)
	{
		return LocalizeManager.instance.GetLocalTextLanguage(eKey) + " " + iValue.ToString() + "\n";
	}
	#endregion

	#region Story stages
	/// <summary>
	/// The stages of a story node, in order: the stages up to the player's furthest one open, the
	/// ones before it cleared, the later ones locked. bScrollReset puts the list at its start;
	/// bSelectView marks the stage StoryManager has selected.
	/// </summary>
	public void Create_Story_Stage_Scroll(int iNodeNumber, bool bScrollReset, bool bSelectView)
	{
		Open_Stage_Scroll(bScrollReset);

		List<StoryStageTable> StageList = new List<StoryStageTable>();
		foreach(StoryStageTable table in TableManager.instance.GetStroyStageTableMap().Values)
		{
			if(table.iNode == iNodeNumber && table.bRelease == 1)
				StageList.Add(table);
		}
		StageList.Sort(delegate(StoryStageTable m1, StoryStageTable m2) { return m1.iID.CompareTo(m2.iID); });

		StoryManager.ScenarioDto StoryInfo = UserManager.instance.GetStoryInfoOnServer;
		for(int i = 0; i < StageList.Count; i++)
		{
			GameObject objCard = Create_Stage_Card(i, StageList[i].iID, StageList[i].szTitle, StageList[i].iManaCost, StoryMapManager.STORY_STAGE_TYPE.STORY_MODE);
			bool bCleared = StageList[i].iID < StoryInfo.iStaticStageId ||
				(StageList[i].iID == StoryInfo.iStaticStageId && StoryInfo.iStageStatus == (int)StoryManager.STAGE_STATE.END);
			Set_Card_Child_Active(objCard, "lock", StageList[i].iID > StoryInfo.iStaticStageId);
			Set_Card_Child_Active(objCard, "clear", bCleared);
			Set_Card_Child_Active(objCard, "select", bSelectView && StageList[i].iID == StoryManager.instance.GetSelectStageNumber());
		}
		Set_Scroll_Drag(m_obj_Story_Frame, StageList.Count);
	}

	/// <summary>
	/// The event stages the server opened.
	/// </summary>
	public void Create_Event_Stage_Scroll(bool bScrollReset)
	{
		Open_Stage_Scroll(bScrollReset);

		int iCardCount = 0;
		foreach(StoryManager.StageEventDto StageEvent in StoryManager.instance.GetStageEventList())
		{
			if(StageEvent.iCategory == HERO_BATTLE_STAGE_CATEGORY)
				continue;

			Create_Stage_Card(iCardCount, StageEvent.iStaticStageEventId, StageEvent.szTitle, StageEvent.iManaCost, StoryMapManager.STORY_STAGE_TYPE.EVENT_MODE);
			iCardCount++;
		}
		Set_Scroll_Drag(m_obj_Story_Frame, iCardCount);
	}

	/// <summary>
	/// The hero-battle stages the server opened; one above the player's level shows locked with the
	/// level it opens at.
	/// </summary>
	public void Create_Hero_Stage_Scroll()
	{
		Open_Stage_Scroll(true);

		int iCardCount = 0;
		foreach(StoryManager.StageEventDto StageEvent in StoryManager.instance.GetStageEventList())
		{
			if(StageEvent.iCategory != HERO_BATTLE_STAGE_CATEGORY)
				continue;

			GameObject objCard = Create_Stage_Card(iCardCount, StageEvent.iStaticStageEventId, StageEvent.szTitle, StageEvent.iManaCost, StoryMapManager.STORY_STAGE_TYPE.HERO_MODE);
			bool bLock = StageEvent.iStageLevel > Game_Ui_Controller.instance.GetLevel();
			Set_Card_Child_Active(objCard, "lock", bLock);
			if(bLock)
				Set_Card_Label(objCard, "_lock_text", LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_STORY_HERO_BATTLE_LOW_LEVEL, StageEvent.iStageLevel));
			iCardCount++;
		}
		Set_Scroll_Drag(m_obj_Story_Frame, iCardCount);
	}

	void Open_Stage_Scroll(bool bScrollReset)
	{
		Hide_Panel();
		m_obj_Story_Frame.SetActive(true);
		if(bScrollReset)
			Game_Ui_Controller.instance.Reset_Story_Scroll();
	}

	/// <summary>
	/// A stage card, named Stage_&lt;id&gt; so that a tap names the stage it means.
	/// </summary>
	GameObject Create_Stage_Card(int iIndex, int iStaticStageId, string szTitle, int iManaCost, StoryMapManager.STORY_STAGE_TYPE eType)
	{
		GameObject objCard = Create_Scroll_Card(r_Story_Stage_Scroll_Item, m_obj_Story_Frame, m_obj_Story_Grid, new Vector3(iIndex * In_Scroll_Distance, 0f, 0f), m_Card_Array);
		objCard.name = "Stage_" + iStaticStageId;
		Set_Card_Label(objCard, "_title", szTitle);
		Set_Card_Label(objCard, "_Mana", "*" + iManaCost.ToString());
		objCard.GetComponent<Stage_Controller>().SetStageInfo(iStaticStageId, eType);
		return objCard;
	}
	#endregion

	#region Town menus
	/// <summary>
	/// The crops a farm can grow, by level: name, growing time, seed coin and harvest coin; a crop
	/// above the player's level or costing more coin than held shows its value in red.
	/// </summary>
	public void Create_Corp_Scroll_Frame()
	{
		Hide_Panel();
		m_obj_Out_Frame.SetActive(true);

		List<GrainTable> GrainList = new List<GrainTable>();
		foreach(GrainTable table in TableManager.instance.GetGrainTableMap().Values)
		{
			if(table.iRelease == 1)
				GrainList.Add(table);
		}
		GrainList.Sort(delegate(GrainTable m1, GrainTable m2) { return m1.iLevel != m2.iLevel ? m1.iLevel.CompareTo(m2.iLevel) : m1.iID.CompareTo(m2.iID); });

		int iLevel = Game_Ui_Controller.instance.GetLevel();
		int iCoin = Game_Ui_Controller.instance.GetCoin();
		for(int i = 0; i < GrainList.Count; i++)
		{
			GameObject objCard = Create_Scroll_Card(r_Corp_Scroll_Item, m_obj_Out_Frame, m_obj_Out_Grid, new Vector3(i * In_Scroll_Distance, 0f, 0f), m_Card_Array);
			Set_Card_Label(objCard, "_name", GrainList[i].szName);
			Set_Card_Label(objCard, "_time", SetTime_String_Setting(GrainList[i].iProduceTime));
			Set_Card_Label(objCard, "_cost", Red_If(iCoin < GrainList[i].iInvestCoin, GrainList[i].iInvestCoin.ToString()));
			Set_Card_Label(objCard, "_get", GrainList[i].iGetCoin.ToString());
			Set_Card_Label(objCard, "_level", Red_If(iLevel < GrainList[i].iLevel, LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_CARD_NEED_LEVEL) + " " + GrainList[i].iLevel.ToString()));
			objCard.GetComponent<Corp_Controller>().SetStaticCorpNumber(GrainList[i].iID);
		}
		Set_Scroll_Drag(m_obj_Out_Frame, GrainList.Count);
	}

	/// <summary>
	/// The troops a troop building trains (tb_building listGenUnitInfo: a unit and how many one order
	/// makes), on Ui_Link's make-unit list: name, count, coin cost and time of an order, the cost in
	/// red when it is more than the user has.
	/// </summary>
	public void Create_MakeSoldier_Scroll_Frame(int iStaticBuildId)
	{
		Destroy_Card();
		Hide_Panel();
		GameObject objFrame = Ui_Link.instance.m_Make_Unit_Scroll_Panel;
		objFrame.SetActive(true);

		int iCoin = Game_Ui_Controller.instance.GetCoin();
		int iCardCount = 0;
		foreach(KeyValuePair<int, int> GenUnit in TableManager.instance.GetBuildTableOnStaticId(iStaticBuildId).listGenUnitInfo)
		{
			UnitTable stUnit = TableManager.instance.GetUnitTableOnStaticId(GenUnit.Key);
			GameObject objCard = Create_Scroll_Card(r_MakeSoldier_Scroll_Item, objFrame, Ui_Link.instance.m_Make_Unit_Scroll_Grid, new Vector3(iCardCount * In_Scroll_Distance, 0f, 0f), m_Card_Array);
			Set_Card_Label(objCard, "_name", stUnit.szName);
			Set_Card_Label(objCard, "_count", GenUnit.Value.ToString());
			Set_Card_Label(objCard, "_cost", Red_If(iCoin < stUnit.iProduceCoin * GenUnit.Value, (stUnit.iProduceCoin * GenUnit.Value).ToString()));
			Set_Card_Label(objCard, "_time", SetTime_String_Setting(stUnit.iProduceTime * GenUnit.Value));

			ArmyManager.UnitDto stMakeUnit = new ArmyManager.UnitDto();
			stMakeUnit.iStaticUnitId = GenUnit.Key;
			MakeSoldier_Controller scMake = objCard.GetComponent<MakeSoldier_Controller>();
			scMake.Set_MakeUnit_Info(stMakeUnit);
			scMake.Set_MakeCount_Setting(GenUnit.Value);
			scMake.Set_MakeUnit_BuildID(iStaticBuildId);
			iCardCount++;
		}
		Set_Scroll_Drag(objFrame, iCardCount);
	}

	/// <summary>
	/// Orders the decoration tab's buildings (TableManager's build list) by the level they open at.
	/// </summary>
	public void DecoBuildingTableSort()
	{
		TableManager.instance.GetBuildListTable().Sort(delegate(BuildTable m1, BuildTable m2) { return m1.iBuildLevel != m2.iBuildLevel ? m1.iBuildLevel.CompareTo(m2.iBuildLevel) : m1.iID.CompareTo(m2.iID); });
	}

	/// <summary>
	/// The buildings of one build tab (a Game_Ui_Controller.BUILD_TAB, BuildTable.iTapType): name,
	/// coin cost, owned count against the cap and the level needed, the unaffordable in red. The
	/// map tab lists the map extensions.
	/// </summary>
	public void Create_Building_Scroll_Frame(int TabIdx)
	{
		if(TabIdx == (int)Game_Ui_Controller.BUILD_TAB.MAP_EXPANSION_BUILDING)
		{
			Create_Map_Extend_Scroll_Frame();
			return;
		}

		Hide_Panel();
		m_obj_In_Frame.SetActive(true);

		List<BuildTable> BuildList = new List<BuildTable>();
		if(TabIdx == (int)Game_Ui_Controller.BUILD_TAB.DECORATION_BUILDING)
		{
			BuildList.AddRange(TableManager.instance.GetBuildListTable());
		}
		else
		{
			foreach(BuildTable table in TableManager.instance.GetBuildTableMap().Values)
			{
				if(table.iTapType == TabIdx && table.bRelease == 1)
					BuildList.Add(table);
			}
		}

		int iLevel = Game_Ui_Controller.instance.GetLevel();
		int iCoin = Game_Ui_Controller.instance.GetCoin();
		for(int i = 0; i < BuildList.Count; i++)
		{
			GameObject objCard = Create_Scroll_Card(r_Build_Scroll_Item, m_obj_In_Frame, m_obj_In_Grid, new Vector3(i * In_Scroll_Distance, 0f, 0f), m_Card_Array);
			int iOwn = Max_Table_Build_Count(BuildList[i].iID);
			Set_Card_Label(objCard, "_name", BuildList[i].szName);
			Set_Card_Label(objCard, "_cost", Red_If(iCoin < BuildList[i].iBuildCoin, BuildList[i].iBuildCoin.ToString()));
			Set_Card_Label(objCard, "_count", Red_If(iOwn >= BuildList[i].iBuildMaxCount, iOwn.ToString() + "/" + BuildList[i].iBuildMaxCount.ToString()));
			Set_Card_Label(objCard, "_level", Red_If(iLevel < BuildList[i].iBuildLevel, LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_CARD_NEED_LEVEL) + " " + BuildList[i].iBuildLevel.ToString()));
			objCard.GetComponent<Build_Controller>().SetStaticBuildNumber(BuildList[i].iID);
		}
		Set_Scroll_Drag(m_obj_In_Frame, BuildList.Count);
	}

	/// <summary>
	/// A tab of the hero menu, as the soldier bar's tab buttons open it: the heroes, or the troops,
	/// whose cards equip, unequip and sell them.
	/// </summary>
	public void Open_Unit_Tab(Game_Ui_Controller.UNIT_TAB eTab)
	{
		Destroy_Card();
		Game_Ui_Controller.instance.Set_Unit_Hero_Tab(eTab);
		Game_Ui_Controller.instance.Set_Unit_Button_Setting(eTab);
		Create_Hero_Scroll_Frame(eTab);
		if(eTab == Game_Ui_Controller.UNIT_TAB.HERO_6_TAB)
			Game_Ui_Controller.instance.Reset_Hero_Scroll();
		else
			Game_Ui_Controller.instance.Reset_Unit_Scroll();
	}

	public void Unit_Tab_Hero()	{ Open_Unit_Tab(Game_Ui_Controller.UNIT_TAB.HERO_6_TAB); }
	public void Unit_Tab_Unit()	{ Open_Unit_Tab(Game_Ui_Controller.UNIT_TAB.UNIT_7_TAB); }

	/// <summary>
	/// A tab of the item menu, as the item bar's tab buttons open it: the items of that kind, or
	/// the "no card" text when there are none, as the menu's own all-items list does.
	/// </summary>
	public void Open_Item_Tab(Game_Ui_Controller.ITEM_TAB eTab)
	{
		Destroy_Card();
		int iCount = Create_Inven_Item_Scroll_Frame((int)eTab);
		Game_Ui_Controller.instance.Reset_Item_Scroll();
		Game_Ui_Controller.instance.m_N_No_Have_Text.gameObject.SetActive(iCount <= 0);
		if(iCount <= 0)
			LocalizeManager.instance.SetLocalTextKey(Game_Ui_Controller.instance.m_N_No_Have_Text.gameObject, String_Define.T_String.TB_NO_CARD);
		Game_Ui_Controller.instance.Set_Item_Tab_Push_Number((int)eTab);
		Game_Ui_Controller.instance.Set_Item_Button_Setting(eTab);
	}

	public void Item_Tab_All()		{ Open_Item_Tab(Game_Ui_Controller.ITEM_TAB.ITEM_TAB_ALL); }
	public void Item_Tab_Weapon()	{ Open_Item_Tab(Game_Ui_Controller.ITEM_TAB.ITEM_TAB_WEAPON); }
	public void Item_Tab_Head()		{ Open_Item_Tab(Game_Ui_Controller.ITEM_TAB.ITEM_TAB_HEAD); }
	public void Item_Tab_Armor()	{ Open_Item_Tab(Game_Ui_Controller.ITEM_TAB.ITEM_TAB_ARMOR); }
	public void Item_Tab_Footwear()	{ Open_Item_Tab(Game_Ui_Controller.ITEM_TAB.ITEM_TAB_FOOTWEAR); }
	public void Item_Tab_Ring()		{ Open_Item_Tab(Game_Ui_Controller.ITEM_TAB.ITEM_TAB_RING); }
	public void Item_Tab_UseItem()	{ Open_Item_Tab(Game_Ui_Controller.ITEM_TAB.ITEM_TAB_USEITEM); }

	/// <summary>
	/// The skill tree's tabs, as the skill bar's tab buttons open them (the hero and troop tabs from
	/// their levels, else the low-level notice).
	/// </summary>
	public void Skill_Tab_Magic()	{ SkillTreeManager.instance.Change_Skill_Tab(Game_Ui_Controller.SKILL_TAB.SKILL_TAB_MAGIC); }
	public void Skill_Tab_Hero()	{ SkillTreeManager.instance.Change_Skill_Tab(Game_Ui_Controller.SKILL_TAB.SKILL_TAB_HERO); }
	public void Skill_Tab_Unit()	{ SkillTreeManager.instance.Change_Skill_Tab(Game_Ui_Controller.SKILL_TAB.SKILL_TAB_UNIT_TEAM); }
	public void Skill_Tab_Economy()	{ SkillTreeManager.instance.Change_Skill_Tab(Game_Ui_Controller.SKILL_TAB.SKILL_TAB_ECONOMY); }

	/// <summary>
	/// The shop's tabs, as the goods bar's tab buttons open them: the tab's products are asked for,
	/// and the reply lists them.
	/// </summary>
	public void Cash_Tab_Coin()		{ RefreshCashShop(CashManager.CASH_TAB.COIN_PACK); }
	public void Cash_Tab_Gem()		{ RefreshCashShop(CashManager.CASH_TAB.GEM_PACK); }
	public void Cash_Tab_Energy()	{ RefreshCashShop(CashManager.CASH_TAB.ENERGY_PACK); }
	public void Cash_Tab_HotItem()	{ RefreshCashShop(CashManager.CASH_TAB.HOT_ITEM_PACK); }

	/// <summary>
	/// A tab of the build menu, as the building bar's tab buttons open it (the house tab also when
	/// the menu opens): the tab's list and its highlight; the decoration tab sorts its list first.
	/// </summary>
	public void Open_Build_Tab(Game_Ui_Controller.BUILD_TAB eTab)
	{
		Destroy_Card();
		if(eTab == Game_Ui_Controller.BUILD_TAB.DECORATION_BUILDING)
			DecoBuildingTableSort();
		Create_Building_Scroll_Frame((int)eTab);
		Game_Ui_Controller.instance.Set_Build_Button_Setting(eTab);
	}

	public void Build_Tab_House()		{ Open_Build_Tab(Game_Ui_Controller.BUILD_TAB.HOUSE_FARM_BUILDING); }
	public void Build_Tab_Business()	{ Open_Build_Tab(Game_Ui_Controller.BUILD_TAB.BUSINESS_BUILDING); }
	public void Build_Tab_Army()		{ Open_Build_Tab(Game_Ui_Controller.BUILD_TAB.ARMY_BUILDING); }
	public void Build_Tab_Magic()		{ Open_Build_Tab(Game_Ui_Controller.BUILD_TAB.MAGIC_BUILDING); }
	public void Build_Tab_Deco()		{ Open_Build_Tab(Game_Ui_Controller.BUILD_TAB.DECORATION_BUILDING); }
	public void Build_Tab_Map()			{ Open_Build_Tab(Game_Ui_Controller.BUILD_TAB.MAP_EXPANSION_BUILDING); }

	/// <summary>
	/// How many buildings of this id stand in the town.
	/// </summary>
	public int Max_Table_Build_Count(int BuildingID)
	{
		int iCount = 0;
		foreach(Transform child in BuildResourceManager.instance.m_objWorldBuild.GetComponentsInChildren<Transform>())
		{
			if(child.name == "BaseBuild(Clone)" && child.GetComponent<BaseBuildObject>().GetBuildTableInfo().iID == BuildingID)
				iCount++;
		}
		return iCount;
	}

	/// <summary>
	/// The sub quests on sale: title, content, coin price and reward; a special one also carries its
	/// own coin and item reward.
	/// </summary>
	public void Create_Quest_Scroll_Frame()
	{
		Hide_Panel();
		m_obj_Out_Frame.SetActive(true);

		int iCoin = Game_Ui_Controller.instance.GetCoin();
		int iCardCount = 0;
		foreach(QuestManager.QuestProductDto Product in QuestManager.instance.GetSubQuestInfo())
		{
			QuestSubTable table = QuestManager.instance.FindQuestSubCacheInfo(Product.iStaticQuestId);
			if(table == null)
				continue;

			GameObject objCard = Create_Scroll_Card(r_Quest_Scroll_Item, m_obj_Out_Frame, m_obj_Out_Grid, new Vector3(iCardCount * In_Scroll_Distance, 0f, 0f), m_Card_Array);
			Set_Card_Label(objCard, "_title", table.szTitle);
			Set_Card_Label(objCard, "_info", table.szQuestContent);
			Set_Card_Label(objCard, "_price", Red_If(iCoin < table.iQuestPrice, table.iQuestPrice.ToString()));
			Set_Card_Label(objCard, "_reward", Product.bSpecial ? Product.iRewardCoin.ToString() : table.iReward);
			Set_Card_Child_Active(objCard, "special", Product.bSpecial);

			QuestSub_Buy_Controller BuyController = objCard.GetComponent<QuestSub_Buy_Controller>();
			BuyController.Set_QuestSub_ID(Product.iStaticQuestId);
			if(Product.bSpecial)
				BuyController.Set_Special_Quest(Product.iRewardCoin, Product.iRewardStaticItemId);
			iCardCount++;
		}
		Set_Scroll_Drag(m_obj_Out_Frame, iCardCount);
	}

	/// <summary>
	/// The cash shop products of one tab (CashProductDto.iGoodsTap holds the CASH_TAB), on the card
	/// whose name Hide_Cash_Scroll_Price looks for: what the product gives and its price, in gems
	/// when it is bought with gems, else in money.
	/// </summary>
	public void Create_Cash_Scroll_Frame(CashManager.CASH_TAB TabIdx)
	{
		Hide_Panel();
		m_obj_In_Frame.SetActive(true);
		NowCashTap = TabIdx;

		GameObject objTemplate = Resources.Load("Prefab/UI/Card_object/[Card]41_Goods") as GameObject;
		int iCardCount = 0;
		foreach(CashManager.CashProductDto Product in CashManager.instance.GetCashInfo())
		{
			if(Product.iGoodsTap != (int)TabIdx)
				continue;

			GameObject objCard = Create_Scroll_Card(objTemplate, m_obj_In_Frame, m_obj_In_Grid, new Vector3(iCardCount * In_Scroll_Distance, 0f, 0f), m_Card_Array);
			Set_Card_Label(objCard, "_summary", CashItemMutiSummary(Product));
			Set_Card_Label(objCard, "_price", Product.iRealBuyGem > 0 ? Product.iRealBuyGem.ToString() : Product.fPrice.ToString("N2"));
			objCard.GetComponent<CashItemInfo>().SetCashItemInfo(Product);
			iCardCount++;
		}
		Set_Scroll_Drag(m_obj_In_Frame, iCardCount);
	}

	/// <summary>
	/// The honor shop's rank bar: for each arena, its name, the player's rank (or "-") and the class
	/// mark of that rank.
	/// </summary>
	public void CreateHonorMenuBotRankScroll()
	{
		Destroy_Temp_Card();
		m_obj_Honor_Rank_Frame.SetActive(true);

		List<ArenaTable> ArenaList = new List<ArenaTable>();
		foreach(ArenaTable table in TableManager.instance.GetArenaTableMap().Values)
		{
			if(table.bRelease == 1 && table.iWarType != (int)ARENA_TYPE.STAGE_TOWER)
				ArenaList.Add(table);
		}
		ArenaList.Sort(delegate(ArenaTable m1, ArenaTable m2) { return m1.iOrderValue.CompareTo(m2.iOrderValue); });

		for(int i = 0; i < ArenaList.Count; i++)
		{
			GameObject objCard = Create_Scroll_Card(r_Honor_Rank_Scroll_Item, m_obj_Honor_Rank_Frame, m_obj_Honor_Rank_Grid, new Vector3(i * In_Scroll_Distance, 0f, 0f), m_Temp_Card_Array);
			RankingManager.UserArenaRanking UserArena = RankingManager.instance.GetComeInBattleArenaInfo(ArenaList[i].iID);
			int iRank = UserArena != null ? UserArena.iRank : 0;
			Set_Card_Label(objCard, "_title", ArenaList[i].szArenaName);
			Set_Card_Label(objCard, "ranking", iRank > 0 ? iRank.ToString() : "-");
			foreach(Transform child in objCard.GetComponentsInChildren<Transform>(true))
			{
				if(child.name == "class")
					RankingManager.instance.ViewArenaClass(child.gameObject, iRank, UserArena != null ? UserArena.iTotalRanker : 0);
			}
		}
		Set_Scroll_Drag(m_obj_Honor_Rank_Frame, ArenaList.Count);
	}

	/// <summary>
	/// Opens a help page over the current list, which is hidden until Help_Out_Button shows it
	/// again; the page's own component fills its texts.
	/// </summary>
	public void Create_Help_Scroll_Frame(HELP_TYPE eType)
	{
		Destroy_Temp_Card();
		Hide_Panel();
		m_obj_Help_Frame.SetActive(true);
		Game_Ui_Controller.instance.Reset_Help_Scroll();

		GameObject objTemplate = r_Help_Unit_Scroll_Item;
		if(eType == HELP_TYPE.HELP_ITEM_TYPE)
			objTemplate = r_Help_Item_Scroll_Item;
		else if(eType == HELP_TYPE.HELP_SKILL_TYPE)
			objTemplate = r_Help_Skill_Scroll_Item;

		Create_Scroll_Card(objTemplate, m_obj_Help_Frame, m_obj_Help_Grid, new Vector3(0f, 0f, 0f), m_Temp_Card_Array);
	}
	#endregion

	#region Post and friends
	/// <summary>
	/// The post box's present tab: mails carrying a reward.
	/// </summary>
	public void Create_Post_Present_Scroll_Frame()
	{
		Create_Post_List(MailManager.instance.GetPresentMailList());
	}

	/// <summary>
	/// The post box's message tab.
	/// </summary>
	public void Create_Post_Scroll_Frame()
	{
		Create_Post_List(MailManager.instance.GetPostMailList());
	}

	void Create_Post_List(List<MailManager.MailDto> MailList)
	{
		Hide_Panel();
		m_obj_Post_Frame.SetActive(true);

		for(int i = 0; i < MailList.Count; i++)
		{
			GameObject objCard = Create_Scroll_Card(r_Post_Scroll_Item, m_obj_Post_Frame, m_obj_Post_Grid, new Vector3(0f, -i * Line_Scroll_Distance, 0f), m_Card_Array);
			objCard.GetComponent<Post_Card>().SetPostPresentInfo(MailList[i]);
		}
		Set_Scroll_Drag(m_obj_Post_Frame, MailList.Count);
	}

	/// <summary>
	/// The friend list, the player's own row included; built, the friend tabs can be switched again.
	/// </summary>
	public void Create_Friend_List_Scroll_Frame()
	{
		Hide_Panel();
		m_obj_Friend_Frame.SetActive(true);

		List<FriendManager.FriendDto> FriendList = FriendManager.instance.GetFriendList();
		for(int i = 0; i < FriendList.Count; i++)
		{
			GameObject objCard = Create_Scroll_Card(r_Friend_Scroll_Item, m_obj_Friend_Frame, m_obj_Friend_Grid, new Vector3(0f, -i * Line_Scroll_Distance, 0f), m_Card_Array);
			objCard.GetComponent<Friend_Card>().SetFriendInfo(FriendList[i]);
		}
		Set_Scroll_Drag(m_obj_Friend_Frame, FriendList.Count);
		FriendManager.instance.SetFriendScorllLoadingFlag(true);
	}

	/// <summary>
	/// The invite tab: the hub friends not yet in the game, three to a row, and beside them the
	/// rewards for the number of friends invited.
	/// </summary>
	public void Create_Friend_Invite_Scroll_Frame()
	{
		Hide_Panel();
		m_obj_Friend_Invite_Frame.SetActive(true);
		m_obj_Friend_Invite_Count_Frame.SetActive(true);

		List<DRATADEXHub2Manager.FriendDataInfo> InviteList = DRATADEXHub2Manager.instance.GetListQueryFriendInfo();
		int iRowCount = 0;
		for(int iPos = 0; iPos < InviteList.Count; iPos += 3)
		{
			GameObject objCard = Create_Scroll_Card(r_Friend_Invite_Scroll_Item, m_obj_Friend_Invite_Frame, m_obj_Friend_Invite_Grid, new Vector3(0f, -iRowCount * Line_Scroll_Distance, 0f), m_Card_Array);
			objCard.GetComponent<Friend_Invite_Card>().SetFriendInviteInfo(InviteList, iPos);
			iRowCount++;
		}
		Set_Scroll_Drag(m_obj_Friend_Invite_Frame, iRowCount);

		List<FriendManager.InviteRewardDto> RewardList = FriendManager.instance.GetInviteRewardList();
		int iInviteCount = FriendManager.instance.GetFriendInviteCount().iInviteCount;
		for(int i = 0; i < RewardList.Count; i++)
		{
			GameObject objCard = Create_Scroll_Card(r_Friend_Invite_Reward_Scroll_Item, m_obj_Friend_Invite_Count_Frame, m_obj_Friend_Invite_Count_Grid, new Vector3(0f, -i * Line_Scroll_Distance, 0f), m_Card_Array);
			objCard.GetComponent<Friend_Invite_Reward_Card>().SetTotalInvite(iInviteCount);
			objCard.GetComponent<Friend_Invite_Reward_Card>().SetFriendRewardInfo(RewardList[i]);
		}
		Set_Scroll_Drag(m_obj_Friend_Invite_Count_Frame, RewardList.Count);
		FriendManager.instance.SetFriendScorllLoadingFlag(true);
	}

	/// <summary>
	/// The recommended users inside the find popup ("Recom_Friend_Grid" under "Recom_Friend_Panel"):
	/// nickname and picture, and the add button as on the search result card.
	/// </summary>
	public void Create_Recom_Friend_Scroll_Frame(GameObject FindFrame)
	{
		GameObject objFrame = null;
		GameObject objGrid = null;
		foreach(Transform child in FindFrame.GetComponentsInChildren<Transform>(true))
		{
			if(child.name == "Recom_Friend_Panel")
				objFrame = child.gameObject;
			if(child.name == "Recom_Friend_Grid")
				objGrid = child.gameObject;
		}

		List<FriendManager.SearchUserDto> RecomList = FriendManager.instance.GetRecomFriendList();
		for(int i = 0; i < RecomList.Count; i++)
		{
			GameObject objCard = Create_Scroll_Card(r_Recom_Friend_Scroll_Item, objFrame, objGrid, new Vector3(0f, -i * Line_Scroll_Distance, 0f), m_Card_Array);
			Set_Card_Label(objCard, "Search_id", RecomList[i].szNickname);
			foreach(Transform child in objCard.GetComponentsInChildren<Transform>(true))
			{
				if(child.name == "Search_User")
					ImageStreamManager.instance.SetFriendImage(child.gameObject, RecomList[i].hub_uid, RecomList[i].iInflowType);
			}
			objCard.GetComponent<Friend_Add_Button>().SetFriendInfo(RecomList[i]);
		}
		Set_Scroll_Drag(objFrame, RecomList.Count);
	}
	#endregion

	#region Times and gems
	/// <summary>
	/// Gems to finish a timer at once: one for every minute begun, none when it is done.
	/// </summary>
	public int QuickGemCount(int iRemainSec)
	{
		if(iRemainSec <= 0)
			return 0;
		return (iRemainSec + 59) / 60;
	}

	/// <summary>
	/// A duration in seconds as "hh:mm:ss" (production time, time left to finish).
	/// </summary>
	public string SetTime_String_Setting(int iSec)
	{
		if(iSec < 0)
			iSec = 0;
		return (iSec / 3600).ToString("d2") + ":" + (iSec % 3600 / 60).ToString("d2") + ":" + (iSec % 60).ToString("d2");
	}

	/// <summary>
	/// A cooldown's seconds left as "hh:mm", a minute begun counting whole.
	/// </summary>
	public string GetTime_HourMin_Setting(int iSec)
	{
		return Hour_Min_String((System.Math.Max(iSec, 0) + 59) / 60);
	}

	/// <summary>
	/// The seconds since something happened (a login, a mail) as "hh:mm", hours past a day going on.
	/// </summary>
	public string GetTime_BeforeString_Setting(int iSec)
	{
		return Hour_Min_String(System.Math.Max(iSec, 0) / 60);
	}

	string Hour_Min_String(int iMinute)
	{
		return (iMinute / 60).ToString("d2") + ":" + (iMinute % 60).ToString("d2");
	}
	#endregion
}
