/*
 * Drives one hero card in the UI. Each public Set… method first picks a display mode. It then
 * switches on the matching controller and info-button objects, switches off the rest, and stores
 * the unit and its UnitTable row. After that it hands off to Hero_Card_Setting when it holds a
 * plain UnitDto, or to Friend_Card_Setting when it holds or builds a TotalFriendHeroInfo. Those
 * two fill the labels, star rows, attribute icon, portrait, equip overlay and rarity frame from
 * the table row plus the unit's bonuses, and pass the unit on to child controllers. The mode,
 * m_UnitInfo and m_findHeroInfo are shared state read by the fill methods and SetLockInfo, so
 * every Set… method assigns them before filling. SetHeroEquipSetting and SetLockInfo refresh the
 * overlay, lock icons and sell and lock buttons on a card already built.
 */
using UnityEngine;

/// <summary>
/// Every GameObject field must be assigned on the prefab, because the Set… and fill methods call
/// SetActive or GetComponent on them with no null checks.
/// </summary>
public class Hero_Card : MonoBehaviour {

	/// <summary>
	/// The mode chosen by the last Set… call. Hero_Card_Setting reads it to decide sell and lock
	/// visibility: arena modes hide both for an unequipped unit, and tower modes and FRIEND_MODE
	/// always end with both hidden. SetLockInfo reads it to keep sell off in tower modes.
	/// </summary>
	public enum HERO_MODE
	{
		INVEN_HERO_MODE = 0,
		BATTLE_MODE,										//지도.
		FRIEND_MODE,										//지도에서의 지원영웅.
		SETTING_HERO,										//설정/영웅.
		SETTING_FRIEND,										//설정/지원영웅,
		SETTING_ARENA_HERO,									//콜로세움 내 설정/영웅
		SETTING_ARENA_SECOND_HERO,							//콜로세움 내 설정/추가 영웅
		SETTING_ARENA_FRIEND,								//콜로세움 내 설정/지원 영웅
		SETTING_TOWER_HERO,									//스테이지 타워 영웅.
		SETTING_TOWER_SUB_HERO,								//스테이지 타워 후원 영웅. 
		SETTING_TOWER_SECOND_HERO,							//스테이지 타워 추가 영웅.

	}
	public GameObject m_Hero_Img = null;									//영웅 이미지
	/// <summary>
	/// Both star rows are searched for descendants named grade_star_1 to grade_star_10. The filled
	/// row follows iHeroGrade and the blank row follows iHeroGradeMax, so at most ten stars can be
	/// toggled.
	/// </summary>
	public GameObject m_Hero_Grade_Star = null;								//영웅 별 등급
	public GameObject m_Hero_Grade_Star_Blank = null;						//영웅 별 등급
	public GameObject m_Hero_Level = null;									//영웅 레벨	
	public GameObject m_Hero_Max_Level = null;								//영웅 최대 레벨
	public GameObject m_Hero_Attack = null;									//영웅 공격력
	public GameObject m_Hero_HP = null;										//영웅 체력.
	public GameObject m_Hero_Name = null;									//영웅 이름.
	/// <summary>
	/// Children icon_attribute0 to icon_attribute4 map to iSpeciesType 1 to 5. Hero_Card_Setting
	/// fills m_Hero_Attribute, while Friend_Card_Setting fills m_Hero_Attribute_Friend and also
	/// switches it on.
	/// </summary>
	public GameObject m_Hero_Attribute = null;								//영웅 속성.
	public GameObject m_Hero_Attribute_Friend = null;						//영웅 속성 (친구).
	/// <summary>
	/// The sell button carries Disassemble_Button and the lock button Hero_Lock_Info_Button, and
	/// Hero_Card_Setting hands the unit to both. SetHeroEquipSetting hands the unit to the lock
	/// button as well.
	/// </summary>
	public GameObject m_Hero_Sell_Button = null;							//영웅 판매 버튼.
	public GameObject m_Hero_Lock_Button = null;							//영웅 잠금 버튼.
	/// <summary>
	/// Only SetLockInfo toggles these two, and after it runs exactly one of them is active,
	/// matching m_UnitInfo.bLock.
	/// </summary>
	public GameObject m_Hero_Lock_On = null;								//영웅 잠금
	public GameObject m_Hero_Lock_Off = null;								//영웅 해제
	public GameObject m_Hero_Friend_Profile_Frame = null;					//영웅 친구 Profile 프레임.
	public GameObject m_Hero_Friend_Profile_Img = null;						//영웅 친구 Profile 이미지.
	/// <summary>
	/// Switched on only by SetSettingFriendInfo; Friend_Card_Setting writes the hire-point text
	/// even when the frame is hidden.
	/// </summary>
	public GameObject m_Hero_FP_Point_Frame = null;							//영웅 친구 우정포인트 프레임.
	public GameObject m_Hero_FP_Point_Text = null;							//영웅 친구 우정포인트 string.

	/// <summary>
	/// Equip overlay, shown when a fill or SetHeroEquipSetting gets an equip flag of true.
	/// </summary>
	public GameObject m_Hero_Case_Equip = null;
	/// <summary>
	/// Rarity frame lines indexed by iFrameColor 1 to 5. Both fill methods switch all five off and
	/// then light the one matching iFrameColor, so a value outside 1 to 5 leaves no line shown.
	/// </summary>
	public GameObject m_Hero_Case_Line1 = null;
	public GameObject m_Hero_Case_Line2 = null;
	public GameObject m_Hero_Case_Line3 = null;
	public GameObject m_Hero_Case_Line4 = null;
	public GameObject m_Hero_Case_Line5 = null;

	/// <summary>
	/// The lock, sell and info button frames mirror the card frame with the same 1 to 5 indexing.
	/// Only Hero_Card_Setting resets and lights them, and Friend_Card_Setting leaves them as they
	/// last were.
	/// </summary>
	public GameObject m_Hero_Lock_Case_Line1 = null;
	public GameObject m_Hero_Lock_Case_Line2 = null;
	public GameObject m_Hero_Lock_Case_Line3 = null;
	public GameObject m_Hero_Lock_Case_Line4 = null;
	public GameObject m_Hero_Lock_Case_Line5 = null;

	public GameObject m_Hero_Sell_Case_Line1 = null;
	public GameObject m_Hero_Sell_Case_Line2 = null;
	public GameObject m_Hero_Sell_Case_Line3 = null;
	public GameObject m_Hero_Sell_Case_Line4 = null;
	public GameObject m_Hero_Sell_Case_Line5 = null;

	public GameObject m_Hero_Info_Case_Line1 = null;
	public GameObject m_Hero_Info_Case_Line2 = null;
	public GameObject m_Hero_Info_Case_Line3 = null;
	public GameObject m_Hero_Info_Case_Line4 = null;
	public GameObject m_Hero_Info_Case_Line5 = null;

	/// <summary>
	/// Each object holds one equip controller component. Every Set… method except SetBattleHeroInfo
	/// leaves exactly one of these nine active, and SetBattleHeroInfo turns all nine off.
	/// </summary>
	public GameObject m_Script_Inven_Hero = null;							//스크립트 오브젝트 영웅.
	public GameObject m_Script_Setting_Hero = null;							//스크립트 오브젝트 영웅 설정
	public GameObject m_Script_Setting_Friend = null;						//스크립트 오브젝트 친구 설정.
	public GameObject m_Script_Setting_Arena_Hero = null;					//스크립트 오브젝트 콜로세움 영웅 설정.
	public GameObject m_Script_Setting_Arena_Friend = null;					//스크립트 오브젝트 콜로세움 친구 설정
	public GameObject m_Script_Setting_Second_Arena_Hero = null;			//스크립트 오브젝트 콜로세움 추가 영웅 설정
	public GameObject m_Script_Setting_Tower_Hero = null;						//스크립트 오브젝트 스테이지 타워 영웅. 
	public GameObject m_Script_Setting_Tower_Sub_Hero = null;					//스크립트 오브젝트 스테이지 타워 후원 영웅.
	public GameObject m_Script_Setting_Tower_Second_Hero = null;				//스크립트 오브젝트 스테이지 타워 추가 영웅.
	/// <summary>
	/// Only SetBattleHeroInfo touches this, switching it off; no method in this class turns it on.
	/// </summary>
	public GameObject m_Info_Frame = null;									//Info버튼들 잠시 꺼준다.
	/// <summary>
	/// Info buttons: every Set… method except SetBattleHeroInfo activates exactly one.
	/// SetSettingArenaSecondHeroInfo reuses the arena hero button, and
	/// SetSettingStageTowerSecondHero reuses the tower sub-hero button.
	/// </summary>
	public GameObject m_Info_Inven_Hero = null;								//정보 버튼 영웅
	public GameObject m_Info_Setting_Hero = null;							//정보 버튼 설정영웅
	public GameObject m_Info_Setting_Friend = null;							//정보 버튼 설정친구
	public GameObject m_Info_Setting_Arena_Hero = null;						//정보 버튼 설정콜로세움 영웅
	public GameObject m_Info_Setting_Arena_Friend = null;					//정보 버튼 설정콜로세움 친구
	public GameObject m_Info_Setting_Tower_Hero = null;						//정보버튼 설정 스테이지 타워 영웅.
	public GameObject m_Info_Setting_Tower_Sub_Hero = null;					//정보버튼 설정 스테이지 타워 후원 영웅.
	/// <summary>
	/// Active only after SetBattleHeroInfo; every other Set… method switches it off.
	/// </summary>
	public GameObject m_Info_Battle_View = null;							//정보 버튼 바탈영웅 적군일때 지원영웅 아군일때 공개 Info버튼.

	/// <summary>
	/// The inven frame is turned on by the inventory, arena hero and three tower modes. The setting
	/// frame is turned on by the two friend-setting modes and by SetBattleHeroInfo when not in
	/// friend mode.
	/// </summary>
	public GameObject m_Hero_Inven_Frame = null;							//영웅 장비합성 시 이용한다.
	public GameObject m_Hero_Setting_Frame = null;							//설정페이지 정보보기 시 이용한다.
	/// <summary>
	/// Friend_Card_Setting shows exactly one of these two bars: the friend bar for FRIEND units and
	/// the none bar otherwise. SetBattleHeroInfo starts from the none bar.
	/// </summary>
	public GameObject m_Hero_Friend_Bar = null;								//Inven처럼 Setting/Friend에서도 친구 유닛 정보보기 이용한다.
	public GameObject m_Hero_None_Bar = null;	

	/// <summary>
	/// m_Slot_Hero and m_Slot_Add are alternative roots. Hero_Card_Setting shows the add-slot root,
	/// with the three m_Add_ labels, when the unit's iUnitMastery equals SettingManager's
	/// m_iAddSlotNumber. Friend_Card_Setting touches neither root.
	/// </summary>
	public GameObject m_Slot_Hero = null;
	public GameObject m_Add_Item_Count = null;
	public GameObject m_Add_Plus_Slot = null;
	public GameObject m_Add_Add_Price = null;
	public GameObject m_Slot_Add = null;
	
	//------------------------------------------------------------------------------------------------
	public UnitTable m_findHeroInfo = null;								//영웅 테이블 정보.
	/// <summary>
	/// Kept for callers through SetCardSlotNumber and GetCardSlotNumber; nothing else in this class
	/// reads it.
	/// </summary>
	public int m_Card_Slot_Number = 0;
	/// <summary>
	/// The unit shown; m_findHeroInfo holds its UnitTable row, looked up by iStaticUnitId. The Set…
	/// methods assign these before filling, except that SetSettingFriendInfo leaves m_UnitInfo
	/// unchanged. SetLockInfo writes bLock back into it.
	/// </summary>
	public ArmyManager.UnitDto m_UnitInfo = new ArmyManager.UnitDto();

	/// <summary>
	/// Set only by SetHeroEquipSetting and returned by GetEquipFlag. The Set…Info methods take
	/// their own equip flag and do not update this, so it stays false until SetHeroEquipSetting
	/// runs.
	/// </summary>
	private bool m_Unit_Equip_Flag = false;
	private HERO_MODE m_Hero_Mode = HERO_MODE.INVEN_HERO_MODE;			//애는 공통으로 사용하는거.
	/// <summary>
	/// Passed to the info controllers at fill time, so SetCardFrame must run before the Set… call
	/// or they receive null or the previous frame.
	/// </summary>
	private GameObject m_Card_Frame = null;
	//------------------------------------------------------------------------------------------------

	public void SetBattleHeroInfo(ArmyManager.UnitDto UnitInfo, bool FriendMode, string NickName = "", long Udid = 0, int flowType = 0)
	{
		// Map-screen card. With FriendMode the bare unit goes through Hero_Card_Setting. Otherwise
		// the unit is wrapped as an ADVENTURE entry carrying NickName, Udid and flowType and goes
		// through Friend_Card_Setting, so the name label shows NickName and the portrait is keyed
		// by Udid.
		if(FriendMode == true)
			m_Hero_Mode = HERO_MODE.FRIEND_MODE;
		else
			m_Hero_Mode = HERO_MODE.BATTLE_MODE;

		// Filled only in the non-friend branch below, which sets its adventurer fields.
		FriendManager.TotalFriendHeroInfo friendInfo = new FriendManager.TotalFriendHeroInfo();
		// This is the only Set… method that turns off every controller and info button, including
		// m_Info_Frame. It leaves just the battle-view info button on.
		m_Script_Inven_Hero.gameObject.SetActive(false);
		m_Script_Setting_Hero.gameObject.SetActive(false);
		m_Script_Setting_Friend.gameObject.SetActive(false);
		m_Script_Setting_Arena_Hero.gameObject.SetActive(false);
		m_Script_Setting_Arena_Friend.gameObject.SetActive(false);
		m_Script_Setting_Second_Arena_Hero.gameObject.SetActive(false);
		m_Script_Setting_Tower_Hero.gameObject.SetActive(false);
		m_Script_Setting_Tower_Second_Hero.gameObject.SetActive(false);
		m_Script_Setting_Tower_Sub_Hero.gameObject.SetActive(false);

		m_Info_Frame.gameObject.SetActive(false);
		m_Info_Inven_Hero.gameObject.SetActive(false);
		m_Info_Setting_Hero.gameObject.SetActive(false);
		m_Info_Setting_Friend.gameObject.SetActive(false);
		m_Info_Setting_Arena_Hero.gameObject.SetActive(false);
		m_Info_Setting_Arena_Friend.gameObject.SetActive(false);
		m_Info_Setting_Tower_Hero.gameObject.SetActive(false);
		m_Info_Setting_Tower_Sub_Hero.gameObject.SetActive(false);

		m_Hero_Sell_Button.gameObject.SetActive(false);
		m_Hero_Lock_Button.SetActive(false);
		m_Hero_Friend_Bar.gameObject.SetActive(false);
		m_Hero_None_Bar.gameObject.SetActive(true);

		m_Hero_Inven_Frame.gameObject.SetActive(false);
		m_Info_Battle_View.gameObject.SetActive(true);

		m_Hero_Friend_Profile_Frame.gameObject.SetActive(true);
		// The hire-point frame stays hidden here, even though Friend_Card_Setting still writes its
		// text.
		m_Hero_FP_Point_Frame.gameObject.SetActive(false);

		m_UnitInfo = UnitInfo;
		// The row must be in place before either fill call, since both read m_findHeroInfo for
		// name, stats, stars, image and frame.
		m_findHeroInfo = TableManager.instance.GetUnitTableOnStaticId(UnitInfo.iStaticUnitId);
		if(m_Hero_Mode == HERO_MODE.FRIEND_MODE)
		{
			m_Hero_Setting_Frame.gameObject.SetActive(false);

			// The unequipped branch of Hero_Card_Setting shows sell and lock, then its FRIEND_MODE
			// check at the end hides both again.
			Hero_Card_Setting(UnitInfo, false, 0);
		}
		else if(m_Hero_Mode == HERO_MODE.BATTLE_MODE)
		{
			m_Hero_Setting_Frame.gameObject.SetActive(true);

			friendInfo.m_AdventurerList.unit = UnitInfo;
			friendInfo.m_Unit_Type = ArmyManager.UNIT_ALLY_TYPE.ADVENTURE;
			friendInfo.m_AdventurerList.szNickname = NickName;
			friendInfo.m_AdventurerList.hub_uid = Udid;
			friendInfo.m_AdventurerList.iInflowType = flowType;
			// Friend_Card_Setting never calls SetLockInfo, so the lock-on and lock-off icons keep
			// whatever state they had.
			Friend_Card_Setting(friendInfo, false);
		}
	}

	/// <summary>
	/// Inventory card, the only mode that activates the inven controller and info button. Sell and
	/// lock are not set here. Hero_Card_Setting shows them for an unequipped unit, then SetLockInfo
	/// hides sell again if the unit is locked.
	/// </summary>
	public void SetInvenHeroInfo(ArmyManager.UnitDto UnitInfo, bool EquipFlag)
	{
		m_Hero_Mode = HERO_MODE.INVEN_HERO_MODE;
		
		m_Script_Inven_Hero.gameObject.SetActive(true);
		m_Script_Setting_Hero.gameObject.SetActive(false);
		m_Script_Setting_Friend.gameObject.SetActive(false);
		m_Script_Setting_Arena_Hero.gameObject.SetActive(false);
		m_Script_Setting_Arena_Friend.gameObject.SetActive(false);
		m_Script_Setting_Second_Arena_Hero.gameObject.SetActive(false);
		m_Script_Setting_Tower_Hero.gameObject.SetActive(false);
		m_Script_Setting_Tower_Second_Hero.gameObject.SetActive(false);
		m_Script_Setting_Tower_Sub_Hero.gameObject.SetActive(false);

		m_Info_Inven_Hero.gameObject.SetActive(true);
		m_Info_Setting_Hero.gameObject.SetActive(false);
		m_Info_Setting_Friend.gameObject.SetActive(false);
		m_Info_Setting_Arena_Hero.gameObject.SetActive(false);
		m_Info_Setting_Arena_Friend.gameObject.SetActive(false);
		m_Info_Setting_Tower_Hero.gameObject.SetActive(false);
		m_Info_Setting_Tower_Sub_Hero.gameObject.SetActive(false);
		
		m_Info_Battle_View.gameObject.SetActive(false);

		m_Hero_Inven_Frame.gameObject.SetActive(true);
		m_Hero_Setting_Frame.gameObject.SetActive(false);

		// The profile and hire-point frames stay off for this mode.
		m_Hero_Friend_Profile_Frame.gameObject.SetActive(false);
		m_Hero_FP_Point_Frame.gameObject.SetActive(false);

		m_UnitInfo = UnitInfo;
		m_findHeroInfo = TableManager.instance.GetUnitTableOnStaticId(UnitInfo.iStaticUnitId);
		Hero_Card_Setting(UnitInfo, EquipFlag, 0);
	}

	/// <summary>
	/// Party-setting card for a UnitDto. Sell and lock are hidden first, but Hero_Card_Setting
	/// turns both on for an unequipped unit because this is not an arena mode. SetLockInfo then
	/// shows or hides sell by bLock.
	/// </summary>
	public void SetSettingHeroInfo(ArmyManager.UnitDto UnitInfo, bool EquipFlag)
	{
		m_Hero_Mode = HERO_MODE.SETTING_HERO;
		
		m_Script_Inven_Hero.gameObject.SetActive(false);
		m_Script_Setting_Hero.gameObject.SetActive(true);
		m_Script_Setting_Friend.gameObject.SetActive(false);
		m_Script_Setting_Arena_Hero.gameObject.SetActive(false);
		m_Script_Setting_Arena_Friend.gameObject.SetActive(false);
		m_Script_Setting_Second_Arena_Hero.gameObject.SetActive(false);
		m_Script_Setting_Tower_Hero.gameObject.SetActive(false);
		m_Script_Setting_Tower_Second_Hero.gameObject.SetActive(false);
		m_Script_Setting_Tower_Sub_Hero.gameObject.SetActive(false);
				
		m_Info_Inven_Hero.gameObject.SetActive(false);
		m_Info_Setting_Hero.gameObject.SetActive(true);
		m_Info_Setting_Friend.gameObject.SetActive(false);
		m_Info_Setting_Arena_Hero.gameObject.SetActive(false);
		m_Info_Setting_Arena_Friend.gameObject.SetActive(false);				
		m_Info_Setting_Tower_Hero.gameObject.SetActive(false);
		m_Info_Setting_Tower_Sub_Hero.gameObject.SetActive(false);

		m_Hero_Sell_Button.gameObject.SetActive(false);
		m_Info_Battle_View.gameObject.SetActive(false);
		m_Hero_Lock_Button.SetActive(false);

		// Neither frame is shown in this mode.
		m_Hero_Inven_Frame.gameObject.SetActive(false);
		m_Hero_Setting_Frame.gameObject.SetActive(false);
		
		m_Hero_Friend_Profile_Frame.gameObject.SetActive(false);
		m_Hero_FP_Point_Frame.gameObject.SetActive(false);
		
		m_UnitInfo = UnitInfo;
		m_findHeroInfo = TableManager.instance.GetUnitTableOnStaticId(UnitInfo.iStaticUnitId);
		
		Hero_Card_Setting(UnitInfo, EquipFlag, 0);
	}
	/// <summary>
	/// Party-setting card for a borrowed hero, with the profile and hire-point frames shown. The
	/// unit is taken from m_FriendList or m_AdventurerList by m_Unit_Type only to look up the table
	/// row.
	/// </summary>
	public void SetSettingFriendInfo(FriendManager.TotalFriendHeroInfo FriendInfo, bool EquipFlag)
	{		
		m_Hero_Mode = HERO_MODE.SETTING_FRIEND;
		
		m_Script_Inven_Hero.gameObject.SetActive(false);
		m_Script_Setting_Hero.gameObject.SetActive(false);
		m_Script_Setting_Friend.gameObject.SetActive(true);
		m_Script_Setting_Arena_Hero.gameObject.SetActive(false);
		m_Script_Setting_Arena_Friend.gameObject.SetActive(false);
		m_Script_Setting_Second_Arena_Hero.gameObject.SetActive(false);
		m_Script_Setting_Tower_Hero.gameObject.SetActive(false);
		m_Script_Setting_Tower_Second_Hero.gameObject.SetActive(false);
		m_Script_Setting_Tower_Sub_Hero.gameObject.SetActive(false);
		
		m_Info_Inven_Hero.gameObject.SetActive(false);
		m_Info_Setting_Hero.gameObject.SetActive(false);
		m_Info_Setting_Friend.gameObject.SetActive(true);
		m_Info_Setting_Arena_Hero.gameObject.SetActive(false);
		m_Info_Setting_Arena_Friend.gameObject.SetActive(false);
		m_Info_Setting_Tower_Hero.gameObject.SetActive(false);
		m_Info_Setting_Tower_Sub_Hero.gameObject.SetActive(false);

		m_Hero_Friend_Profile_Frame.gameObject.SetActive(true);
		m_Hero_FP_Point_Frame.gameObject.SetActive(true);

		m_Hero_Sell_Button.gameObject.SetActive(false);
		m_Hero_Lock_Button.SetActive(false);
		m_Info_Battle_View.gameObject.SetActive(false);

		m_Hero_Inven_Frame.gameObject.SetActive(false);
		m_Hero_Setting_Frame.gameObject.SetActive(true);

		// If m_Unit_Type is neither FRIEND nor ADVENTURE, no branch runs, and m_findHeroInfo keeps
		// the row of the previous card for Friend_Card_Setting to use.
		ArmyManager.UnitDto unitDto = new ArmyManager.UnitDto();
		if(FriendInfo.m_Unit_Type == ArmyManager.UNIT_ALLY_TYPE.FRIEND)
		{
			// Only a local copy; m_UnitInfo is not replaced in this method.
			unitDto = FriendInfo.m_FriendList.unit;
			m_findHeroInfo = TableManager.instance.GetUnitTableOnStaticId(unitDto.iStaticUnitId);
		}
		else if(FriendInfo.m_Unit_Type == ArmyManager.UNIT_ALLY_TYPE.ADVENTURE)
		{
			unitDto = FriendInfo.m_AdventurerList.unit;
			m_findHeroInfo = TableManager.instance.GetUnitTableOnStaticId(unitDto.iStaticUnitId);
		}				

		// Friend_Card_Setting treats any type other than FRIEND as an adventurer when picking
		// nickname, level and portrait.
		Friend_Card_Setting(FriendInfo, EquipFlag);
	}

	//ARENA
	public void SetSettingArenaHeroInfo(ArmyManager.UnitDto UnitInfo, bool EquipFlag)
	{		
		// Arena card for a UnitDto. Hero_Card_Setting hides sell and lock for an unequipped unit
		// in this mode. The final SetLockInfo call still shows sell when the unit is unlocked and
		// unequipped.
		m_Hero_Mode = HERO_MODE.SETTING_ARENA_HERO;
		
		m_Script_Inven_Hero.gameObject.SetActive(false);
		m_Script_Setting_Hero.gameObject.SetActive(false);
		m_Script_Setting_Friend.gameObject.SetActive(false);
		m_Script_Setting_Arena_Hero.gameObject.SetActive(true);
		m_Script_Setting_Arena_Friend.gameObject.SetActive(false);
		m_Script_Setting_Second_Arena_Hero.gameObject.SetActive(false);
		m_Script_Setting_Tower_Hero.gameObject.SetActive(false);
		m_Script_Setting_Tower_Second_Hero.gameObject.SetActive(false);
		m_Script_Setting_Tower_Sub_Hero.gameObject.SetActive(false);
		m_Hero_Sell_Button.gameObject.SetActive(false);
		m_Hero_Lock_Button.SetActive(false);
		
		m_Info_Inven_Hero.gameObject.SetActive(false);
		m_Info_Setting_Hero.gameObject.SetActive(false);
		m_Info_Setting_Friend.gameObject.SetActive(false);
		m_Info_Setting_Arena_Hero.gameObject.SetActive(true);
		m_Info_Setting_Arena_Friend.gameObject.SetActive(false);
		m_Info_Setting_Tower_Hero.gameObject.SetActive(false);
		m_Info_Setting_Tower_Sub_Hero.gameObject.SetActive(false);

		m_Info_Battle_View.gameObject.SetActive(false);

		// The arena hero card shows the inven frame, like the inventory and tower modes.
		m_Hero_Inven_Frame.gameObject.SetActive(true);
		m_Hero_Setting_Frame.gameObject.SetActive(false);
		
		m_Hero_Friend_Profile_Frame.gameObject.SetActive(false);
		m_Hero_FP_Point_Frame.gameObject.SetActive(false);
		
		m_UnitInfo = UnitInfo;
		m_findHeroInfo = TableManager.instance.GetUnitTableOnStaticId(UnitInfo.iStaticUnitId);
		
		Hero_Card_Setting(UnitInfo, EquipFlag, 0);	
	}

	/// <summary>
	/// Second arena slot. Its own controller is active, but it shares the arena hero info button,
	/// and Hero_Card_Setting gives its controller the inverse of EquipFlag.
	/// </summary>
	public void SetSettingArenaSecondHeroInfo(ArmyManager.UnitDto UnitInfo, bool EquipFlag)
	{
		m_Hero_Mode = HERO_MODE.SETTING_ARENA_SECOND_HERO;

		m_Script_Inven_Hero.gameObject.SetActive(false);
		m_Script_Setting_Hero.gameObject.SetActive(false);
		m_Script_Setting_Friend.gameObject.SetActive(false);
		m_Script_Setting_Arena_Hero.gameObject.SetActive(false);
		m_Script_Setting_Arena_Friend.gameObject.SetActive(false);
		m_Script_Setting_Second_Arena_Hero.gameObject.SetActive(true);
		m_Script_Setting_Tower_Hero.gameObject.SetActive(false);
		m_Script_Setting_Tower_Second_Hero.gameObject.SetActive(false);
		m_Script_Setting_Tower_Sub_Hero.gameObject.SetActive(false);
		m_Hero_Sell_Button.gameObject.SetActive(false);
		m_Hero_Lock_Button.SetActive(false);

		m_Info_Inven_Hero.gameObject.SetActive(false);
		m_Info_Setting_Hero.gameObject.SetActive(false);
		m_Info_Setting_Friend.gameObject.SetActive(false);
		m_Info_Setting_Arena_Hero.gameObject.SetActive(true);
		m_Info_Setting_Arena_Friend.gameObject.SetActive(false);
		m_Info_Setting_Tower_Hero.gameObject.SetActive(false);
		m_Info_Setting_Tower_Sub_Hero.gameObject.SetActive(false);
		m_Info_Battle_View.gameObject.SetActive(false);

		// This slot shows neither frame.
		m_Hero_Inven_Frame.gameObject.SetActive(false);
		m_Hero_Setting_Frame.gameObject.SetActive(false);

		m_Hero_Friend_Profile_Frame.gameObject.SetActive(false);
		m_Hero_FP_Point_Frame.gameObject.SetActive(false);

		m_UnitInfo = UnitInfo;
		m_findHeroInfo = TableManager.instance.GetUnitTableOnStaticId(UnitInfo.iStaticUnitId);

		Hero_Card_Setting(UnitInfo, EquipFlag, 0);	
	}

	/// <summary>
	/// Arena card for a borrowed hero. Unlike SetSettingFriendInfo, this stores the borrowed unit
	/// in m_UnitInfo. It leaves the profile and hire-point frames as they were.
	/// </summary>
	public void SetSettingArenaFriendInfo(FriendManager.TotalFriendHeroInfo FriendInfo, bool EquipFlag)
	{		
		m_Hero_Mode = HERO_MODE.SETTING_ARENA_FRIEND;
		
		m_Script_Inven_Hero.gameObject.SetActive(false);
		m_Script_Setting_Hero.gameObject.SetActive(false);
		m_Script_Setting_Friend.gameObject.SetActive(false);
		m_Script_Setting_Arena_Hero.gameObject.SetActive(false);
		m_Script_Setting_Arena_Friend.gameObject.SetActive(true);
		m_Script_Setting_Second_Arena_Hero.gameObject.SetActive(false);
		m_Script_Setting_Tower_Hero.gameObject.SetActive(false);
		m_Script_Setting_Tower_Second_Hero.gameObject.SetActive(false);
		m_Script_Setting_Tower_Sub_Hero.gameObject.SetActive(false);
		m_Hero_Sell_Button.gameObject.SetActive(false);
		m_Hero_Lock_Button.SetActive(false);
		
		m_Info_Inven_Hero.gameObject.SetActive(false);
		m_Info_Setting_Hero.gameObject.SetActive(false);
		m_Info_Setting_Friend.gameObject.SetActive(false);
		m_Info_Setting_Arena_Hero.gameObject.SetActive(false);
		m_Info_Setting_Arena_Friend.gameObject.SetActive(true);
		m_Info_Setting_Tower_Hero.gameObject.SetActive(false);
		m_Info_Setting_Tower_Sub_Hero.gameObject.SetActive(false);

		m_Info_Battle_View.gameObject.SetActive(false);

		m_Hero_Inven_Frame.gameObject.SetActive(false);
		m_Hero_Setting_Frame.gameObject.SetActive(true);

		if(FriendInfo.m_Unit_Type == ArmyManager.UNIT_ALLY_TYPE.FRIEND)
		{
			// Stored before the lookup, which reads iStaticUnitId from the stored copy.
			m_UnitInfo = FriendInfo.m_FriendList.unit;
			m_findHeroInfo = TableManager.instance.GetUnitTableOnStaticId(m_UnitInfo.iStaticUnitId);
		}
		else if(FriendInfo.m_Unit_Type == ArmyManager.UNIT_ALLY_TYPE.ADVENTURE)
		{
			m_UnitInfo = FriendInfo.m_AdventurerList.unit;
			m_findHeroInfo = TableManager.instance.GetUnitTableOnStaticId(m_UnitInfo.iStaticUnitId);
		}				
		
		Friend_Card_Setting(FriendInfo, EquipFlag);
	}
	//ARENA

	//TOWER
	public void SetSettingStageTowerHero(ArmyManager.UnitDto UnitInfo, bool EquipFlag)
	{
		// Main tower slot. For all three tower modes Hero_Card_Setting ends with sell and lock
		// hidden whatever EquipFlag is, and a later SetLockInfo keeps sell hidden.
		m_Hero_Mode = HERO_MODE.SETTING_TOWER_HERO;
		
		m_Script_Inven_Hero.gameObject.SetActive(false);
		m_Script_Setting_Hero.gameObject.SetActive(false);
		m_Script_Setting_Friend.gameObject.SetActive(false);
		m_Script_Setting_Arena_Hero.gameObject.SetActive(false);
		m_Script_Setting_Arena_Friend.gameObject.SetActive(false);
		m_Script_Setting_Second_Arena_Hero.gameObject.SetActive(false);
		m_Script_Setting_Tower_Hero.gameObject.SetActive(true);
		m_Script_Setting_Tower_Second_Hero.gameObject.SetActive(false);
		m_Script_Setting_Tower_Sub_Hero.gameObject.SetActive(false);
		m_Hero_Sell_Button.gameObject.SetActive(false);
		m_Hero_Lock_Button.SetActive(false);
		
		m_Info_Inven_Hero.gameObject.SetActive(false);
		m_Info_Setting_Hero.gameObject.SetActive(false);
		m_Info_Setting_Friend.gameObject.SetActive(false);
		m_Info_Setting_Arena_Hero.gameObject.SetActive(false);
		m_Info_Setting_Arena_Friend.gameObject.SetActive(false);
		m_Info_Setting_Tower_Hero.gameObject.SetActive(true);
		m_Info_Setting_Tower_Sub_Hero.gameObject.SetActive(false);
		
		m_Info_Battle_View.gameObject.SetActive(false);
		
		m_Hero_Inven_Frame.gameObject.SetActive(true);
		m_Hero_Setting_Frame.gameObject.SetActive(false);
		
		m_Hero_Friend_Profile_Frame.gameObject.SetActive(false);
		m_Hero_FP_Point_Frame.gameObject.SetActive(false);
		
		m_UnitInfo = UnitInfo;
		m_findHeroInfo = TableManager.instance.GetUnitTableOnStaticId(UnitInfo.iStaticUnitId);
		
		Hero_Card_Setting(UnitInfo, EquipFlag, 0);	
	}

	/// <summary>
	/// Tower sub-hero slot, with its own controller and info button.
	/// </summary>
	public void SetSettingStageTowerSubHero(ArmyManager.UnitDto UnitInfo, bool EquipFlag)
	{
		m_Hero_Mode = HERO_MODE.SETTING_TOWER_SUB_HERO;
		
		m_Script_Inven_Hero.gameObject.SetActive(false);
		m_Script_Setting_Hero.gameObject.SetActive(false);
		m_Script_Setting_Friend.gameObject.SetActive(false);
		m_Script_Setting_Arena_Hero.gameObject.SetActive(false);
		m_Script_Setting_Arena_Friend.gameObject.SetActive(false);
		m_Script_Setting_Second_Arena_Hero.gameObject.SetActive(false);
		m_Script_Setting_Tower_Hero.gameObject.SetActive(false);
		m_Script_Setting_Tower_Second_Hero.gameObject.SetActive(false);
		m_Script_Setting_Tower_Sub_Hero.gameObject.SetActive(true);
		m_Hero_Sell_Button.gameObject.SetActive(false);
		m_Hero_Lock_Button.SetActive(false);
		
		m_Info_Inven_Hero.gameObject.SetActive(false);
		m_Info_Setting_Hero.gameObject.SetActive(false);
		m_Info_Setting_Friend.gameObject.SetActive(false);
		m_Info_Setting_Arena_Hero.gameObject.SetActive(false);
		m_Info_Setting_Arena_Friend.gameObject.SetActive(false);
		m_Info_Setting_Tower_Hero.gameObject.SetActive(false);
		m_Info_Setting_Tower_Sub_Hero.gameObject.SetActive(true);
		m_Info_Battle_View.gameObject.SetActive(false);		

		m_Hero_Inven_Frame.gameObject.SetActive(true);
		m_Hero_Setting_Frame.gameObject.SetActive(false);
		
		m_Hero_Friend_Profile_Frame.gameObject.SetActive(false);
		m_Hero_FP_Point_Frame.gameObject.SetActive(false);
		
		m_UnitInfo = UnitInfo;
		m_findHeroInfo = TableManager.instance.GetUnitTableOnStaticId(UnitInfo.iStaticUnitId);
		
		Hero_Card_Setting(UnitInfo, EquipFlag, 0);	
	}	

	/// <summary>
	/// Tower second-hero slot. It shares the sub-hero info button, and its controller receives the
	/// inverse of EquipFlag.
	/// </summary>
	public void SetSettingStageTowerSecondHero(ArmyManager.UnitDto UnitInfo, bool EquipFlag)
	{
		m_Hero_Mode = HERO_MODE.SETTING_TOWER_SECOND_HERO;

		m_Script_Inven_Hero.gameObject.SetActive(false);
		m_Script_Setting_Hero.gameObject.SetActive(false);
		m_Script_Setting_Friend.gameObject.SetActive(false);
		m_Script_Setting_Arena_Hero.gameObject.SetActive(false);
		m_Script_Setting_Arena_Friend.gameObject.SetActive(false);
		m_Script_Setting_Second_Arena_Hero.gameObject.SetActive(false);
		m_Script_Setting_Tower_Hero.gameObject.SetActive(false);
		m_Script_Setting_Tower_Second_Hero.gameObject.SetActive(true);
		m_Script_Setting_Tower_Sub_Hero.gameObject.SetActive(false);
		m_Hero_Sell_Button.gameObject.SetActive(false);
		m_Hero_Lock_Button.SetActive(false);

		m_Info_Inven_Hero.gameObject.SetActive(false);
		m_Info_Setting_Hero.gameObject.SetActive(false);
		m_Info_Setting_Friend.gameObject.SetActive(false);
		m_Info_Setting_Arena_Hero.gameObject.SetActive(false);
		m_Info_Setting_Arena_Friend.gameObject.SetActive(false);
		m_Info_Setting_Tower_Hero.gameObject.SetActive(false);
		m_Info_Setting_Tower_Sub_Hero.gameObject.SetActive(true);
		m_Info_Battle_View.gameObject.SetActive(false);
		

		m_Hero_Inven_Frame.gameObject.SetActive(true);
		m_Hero_Setting_Frame.gameObject.SetActive(false);

		m_Hero_Friend_Profile_Frame.gameObject.SetActive(false);
		m_Hero_FP_Point_Frame.gameObject.SetActive(false);

		m_UnitInfo = UnitInfo;
		m_findHeroInfo = TableManager.instance.GetUnitTableOnStaticId(UnitInfo.iStaticUnitId);

		Hero_Card_Setting(UnitInfo, EquipFlag, 0);
	}
	//TOWER

	void Hero_Card_Setting(ArmyManager.UnitDto UnitInfo, bool EquipFlag, long Friend_ID = 0)
	{
		// Fills the card from UnitInfo and m_findHeroInfo. A unit whose iUnitMastery equals
		// SettingManager's m_iAddSlotNumber is drawn as the add-slot card instead: the hero root
		// is hidden, and the labels show the hero count against the current limit, the slot
		// increment and the gem price.
		if (UnitInfo.iUnitMastery == SettingManager.instance.m_iAddSlotNumber)
		{
			m_Slot_Hero.gameObject.SetActive(false);
			m_Slot_Add.gameObject.SetActive(true);

			// For example, 12 heroes and a limit of 30 read "12/30".
			m_Add_Item_Count.GetComponent<UILabel>().text = ArmyManager.instance.GetHeroCount().ToString() + "/" + SettingManager.instance.m_iNowMaxUnitSlot.ToString();
			// The increment goes into the localized expansion string as "+" and the count, for
			// example "+5".
			LocalizeManager.instance.SetLocalTextKey(m_Add_Plus_Slot, string.Empty, String_Define.T_String.TB_POPUP_MAGICSLOT_EXPANSION_SUBJECT, "+" + SettingManager.instance.m_iAddSlotCnt.ToString());
			m_Add_Add_Price.GetComponent<UILabel>().text = SettingManager.instance.m_iAddSlotGem.ToString();
			// A tap on the slot card asks to buy hero slots.
			m_Slot_Add.GetComponent<Hero_Info_Controller>().Setting_UnitInfo(UnitInfo);
		}
		else
		{
			// Level is the unit's iUnitMastery and the max label is "/" plus the table's iMaxLv,
			// so level 7 of 40 reads "7" and "/40".
			m_Slot_Hero.gameObject.SetActive(true);
			m_Slot_Add.gameObject.SetActive(false);

			m_Hero_Name.GetComponent<UILabel>().text = m_findHeroInfo.szName;
			LocalizeManager.instance.SetLaocalizeFont(m_Hero_Name.gameObject);
			m_Hero_Level.GetComponent<UILabel>().text = (UnitInfo.iUnitMastery).ToString();
			m_Hero_Max_Level.GetComponent<UILabel>().text = "/" + m_findHeroInfo.iMaxLv.ToString();
			// The shown attack is the table base plus the unit's bonus. The same rule applies to HP
			// on the next line and in Friend_Card_Setting.
			m_Hero_Attack.GetComponent<UILabel>().text = (m_findHeroInfo.iAttack + UnitInfo.iUnitAddAtt).ToString();
			m_Hero_HP.GetComponent<UILabel>().text = (m_findHeroInfo.iHP + UnitInfo.iUnitAddHp).ToString();
			
			//GRADE_STAR
			Transform[] star_children = m_Hero_Grade_Star.GetComponentsInChildren<Transform>(true);
			// Passing true includes inactive children and the container itself, so stars hidden by
			// an earlier card can be turned back on. With iHeroGrade 3, stars 1 to 3 show and 4 to
			// 10 hide. Children with other names are untouched.
			foreach (Transform child in star_children) 
			{
				for (int i = 0; i < 10; i++ )
				{
					if(child.name == "grade_star_" + (i+1).ToString())
					{
						if(m_findHeroInfo.iHeroGrade >= (i+1))
						{
							child.gameObject.SetActive(true);
						}
						else
						{
							child.gameObject.SetActive(false);
						}
					}
				}
			}

			// Same scan against iHeroGradeMax: with a max of 5, blank stars 1 to 5 show and 6 to
			// 10 hide.
			Transform[] grade_star_blank_children = m_Hero_Grade_Star_Blank.GetComponentsInChildren<Transform>(true);
			foreach (Transform child in grade_star_blank_children) 
			{
				for (int i = 0; i < 10; i++ )
				{
					if(child.name == "grade_star_" + (i+1).ToString())
					{
						if(m_findHeroInfo.iHeroGradeMax >= (i+1))
						{
							child.gameObject.SetActive(true);
						}
						else
						{
							child.gameObject.SetActive(false);
						}
					}
				}
			}
			//GRADE_STAR

			
			Transform[] attribute_children = m_Hero_Attribute.GetComponentsInChildren<Transform>(true);
			// For iSpeciesType n from 1 to 5, icon_attribute(n-1) is shown and the other four
			// hidden, so type 3 shows icon_attribute2. Any other value touches no icon, and the
			// previous card's icon stays.
			foreach (Transform child in attribute_children)
			{
				if(m_findHeroInfo.iSpeciesType == 1)
				{
					if(child.name == "icon_attribute0")
						child.gameObject.SetActive(true);

					if(child.name == "icon_attribute1")
						child.gameObject.SetActive(false);
					
					if(child.name == "icon_attribute2")
						child.gameObject.SetActive(false);
					
					if(child.name == "icon_attribute3")
						child.gameObject.SetActive(false);
					
					if(child.name == "icon_attribute4")
						child.gameObject.SetActive(false);
				}
				else if(m_findHeroInfo.iSpeciesType == 2)
				{
					if(child.name == "icon_attribute0")
						child.gameObject.SetActive(false);
					
					if(child.name == "icon_attribute1")
						child.gameObject.SetActive(true);

					if(child.name == "icon_attribute2")
						child.gameObject.SetActive(false);
					
					if(child.name == "icon_attribute3")
						child.gameObject.SetActive(false);
					
					if(child.name == "icon_attribute4")
						child.gameObject.SetActive(false);
				}
				else if(m_findHeroInfo.iSpeciesType == 3)
				{
					if(child.name == "icon_attribute0")
						child.gameObject.SetActive(false);
					
					if(child.name == "icon_attribute1")
						child.gameObject.SetActive(false);
					
					if(child.name == "icon_attribute2")
						child.gameObject.SetActive(true);

					if(child.name == "icon_attribute3")
						child.gameObject.SetActive(false);
					
					if(child.name == "icon_attribute4")
						child.gameObject.SetActive(false);
				}
				else if(m_findHeroInfo.iSpeciesType == 4)
				{
					if(child.name == "icon_attribute0")
						child.gameObject.SetActive(false);
					
					if(child.name == "icon_attribute1")
						child.gameObject.SetActive(false);
					
					if(child.name == "icon_attribute2")
						child.gameObject.SetActive(false);
					
					if(child.name == "icon_attribute3")
						child.gameObject.SetActive(true);

					if(child.name == "icon_attribute4")
						child.gameObject.SetActive(false);
				}
				else if(m_findHeroInfo.iSpeciesType == 5)
				{
					if(child.name == "icon_attribute0")
						child.gameObject.SetActive(false);
					
					if(child.name == "icon_attribute1")
						child.gameObject.SetActive(false);
					
					if(child.name == "icon_attribute2")
						child.gameObject.SetActive(false);
					
					if(child.name == "icon_attribute3")
						child.gameObject.SetActive(false);
					
					if(child.name == "icon_attribute4")
						child.gameObject.SetActive(true);
				}
			}
			
			//Info Controller Setting
			m_Script_Inven_Hero.GetComponent<Hero_Inven_Equip_Controller>().Setting_Equip_Flag(EquipFlag);
			// Every controller receives the unit, not only the one active for the current mode.
			// The two second-hero controllers get the flag inverted, so EquipFlag true reaches
			// them as false.
			m_Script_Inven_Hero.GetComponent<Hero_Inven_Equip_Controller>().Setting_UnitInfo(UnitInfo);
			
			m_Script_Setting_Hero.GetComponent<Hero_Inven_Equip_Controller>().Setting_Equip_Flag(EquipFlag);
			m_Script_Setting_Hero.GetComponent<Hero_Inven_Equip_Controller>().Setting_UnitInfo(UnitInfo);

			m_Script_Setting_Arena_Hero.GetComponent<Hero_Inven_Equip_Controller>().Setting_Equip_Flag(EquipFlag);
			m_Script_Setting_Arena_Hero.GetComponent<Hero_Inven_Equip_Controller>().Setting_UnitInfo(UnitInfo);
			
			m_Script_Setting_Second_Arena_Hero.GetComponent<Second_Hero_Equip_Controller>().Setting_Equip_Flag(!EquipFlag);
			m_Script_Setting_Second_Arena_Hero.GetComponent<Second_Hero_Equip_Controller>().Setting_UnitInfo(UnitInfo);
			
			m_Script_Setting_Tower_Hero.GetComponent<Setting_Tower_Hero_Equip_Controller>().Setting_Equip_Flag(EquipFlag);
			m_Script_Setting_Tower_Hero.GetComponent<Setting_Tower_Hero_Equip_Controller>().Setting_UnitInfo(UnitInfo);
			
			m_Script_Setting_Tower_Second_Hero.GetComponent<Setting_Tower_Hero_Second_Equip_Controller>().Setting_Equip_Flag(!EquipFlag);
			m_Script_Setting_Tower_Second_Hero.GetComponent<Setting_Tower_Hero_Second_Equip_Controller>().Setting_UnitInfo(UnitInfo);
			
			m_Script_Setting_Tower_Sub_Hero.GetComponent<Setting_Tower_Hero_Sub_Equip_Controller>().Setting_Equip_Flag(EquipFlag);
			m_Script_Setting_Tower_Sub_Hero.GetComponent<Setting_Tower_Hero_Sub_Equip_Controller>().Setting_UnitInfo(UnitInfo);
			
			// Info controllers also get m_Card_Frame as it is at this moment.
			// m_Info_Setting_Friend gets nothing here; only Friend_Card_Setting sets it.
			m_Info_Inven_Hero.GetComponent<Hero_Info_Controller>().Setting_UnitInfo(UnitInfo);
			m_Info_Inven_Hero.GetComponent<Hero_Info_Controller>().Set_Card_Frame(m_Card_Frame);
			
			m_Info_Setting_Hero.GetComponent<Setting_Hero_Info_Controller>().Setting_UnitInfo(UnitInfo);
			m_Info_Setting_Hero.GetComponent<Setting_Hero_Info_Controller>().Set_Card_Frame(m_Card_Frame);

			m_Info_Setting_Arena_Hero.GetComponent<Setting_Second_Hero_Info_Controller>().Setting_UnitInfo(UnitInfo);
			m_Info_Setting_Arena_Hero.GetComponent<Setting_Second_Hero_Info_Controller>().Set_Card_Frame(m_Card_Frame);
			
			m_Info_Setting_Arena_Friend.GetComponent<Setting_Arena_Info_Controller>().Setting_UnitInfo(UnitInfo);
			m_Info_Setting_Arena_Friend.GetComponent<Setting_Arena_Info_Controller>().Set_Card_Frame(m_Card_Frame);
			
			m_Info_Setting_Tower_Hero.GetComponent<Setting_Tower_Hero_Info_Controller>().Setting_UnitInfo(UnitInfo);
			m_Info_Setting_Tower_Hero.GetComponent<Setting_Tower_Hero_Info_Controller>().Set_Card_Frame(m_Card_Frame);
			
			m_Info_Setting_Tower_Sub_Hero.GetComponent<Setting_Tower_Sub_Hero_Info_Controller>().Setting_UnitInfo(UnitInfo);
			m_Info_Setting_Tower_Sub_Hero.GetComponent<Setting_Tower_Sub_Hero_Info_Controller>().Set_Card_Frame(m_Card_Frame);
			
			//Frame
			m_Hero_Case_Line1.gameObject.SetActive(false);
			// All twenty frame lines are cleared before the one for iFrameColor is lit below, so a
			// card reused for another rarity drops its old line.
			m_Hero_Case_Line2.gameObject.SetActive(false);
			m_Hero_Case_Line3.gameObject.SetActive(false);
			m_Hero_Case_Line4.gameObject.SetActive(false);
			m_Hero_Case_Line5.gameObject.SetActive(false);
			
			m_Hero_Sell_Case_Line1.gameObject.SetActive(false);
			m_Hero_Sell_Case_Line2.gameObject.SetActive(false);
			m_Hero_Sell_Case_Line3.gameObject.SetActive(false);
			m_Hero_Sell_Case_Line4.gameObject.SetActive(false);
			m_Hero_Sell_Case_Line5.gameObject.SetActive(false);
			
			m_Hero_Lock_Case_Line1.gameObject.SetActive(false);
			m_Hero_Lock_Case_Line2.gameObject.SetActive(false);
			m_Hero_Lock_Case_Line3.gameObject.SetActive(false);
			m_Hero_Lock_Case_Line4.gameObject.SetActive(false);
			m_Hero_Lock_Case_Line5.gameObject.SetActive(false);
			
			m_Hero_Info_Case_Line1.gameObject.SetActive(false);
			m_Hero_Info_Case_Line2.gameObject.SetActive(false);
			m_Hero_Info_Case_Line3.gameObject.SetActive(false);
			m_Hero_Info_Case_Line4.gameObject.SetActive(false);
			m_Hero_Info_Case_Line5.gameObject.SetActive(false);
			
			//이미지 세팅.
			ArmyManager.instance.SetUnitImage(m_Hero_Img.transform, m_findHeroInfo.iID);
			
			// At this point equipped units show the overlay and no sell or lock button. Unequipped
			// units show both unless the mode is an arena mode. The block at the end of this
			// method can still override either.
			if(EquipFlag == true)
			{
				m_Hero_Case_Equip.gameObject.SetActive(true);
				m_Hero_Sell_Button.gameObject.SetActive(false);
				m_Hero_Lock_Button.SetActive(false);
			}
			else
			{
				m_Hero_Case_Equip.gameObject.SetActive(false);

				if(m_Hero_Mode == HERO_MODE.SETTING_ARENA_HERO || m_Hero_Mode == HERO_MODE.SETTING_ARENA_SECOND_HERO)
				{
					m_Hero_Sell_Button.gameObject.SetActive(false);
					m_Hero_Lock_Button.SetActive(false);
				}
				else
				{
					m_Hero_Lock_Button.SetActive(true);
					m_Hero_Sell_Button.gameObject.SetActive(true);
				}
			}
			// Both buttons receive the unit whether or not they are visible; the lock button also
			// gets this card and the equip flag.
			m_Hero_Sell_Button.GetComponent<Disassemble_Button>().Set_Disassemble_Info(UnitInfo);
			
			m_Hero_Lock_Button.GetComponent<Hero_Lock_Info_Button>().SetHeroInfo(UnitInfo, this, EquipFlag);
			
			// iFrameColor N lights line N in all four frame sets.
			if(m_findHeroInfo.iFrameColor == 1)
			{				
				m_Hero_Case_Line1.gameObject.SetActive(true);
				
				m_Hero_Sell_Case_Line1.gameObject.SetActive(true);
				
				m_Hero_Lock_Case_Line1.gameObject.SetActive(true);
				
				m_Hero_Info_Case_Line1.gameObject.SetActive(true);
			}
			else if(m_findHeroInfo.iFrameColor == 2)
			{
				m_Hero_Case_Line2.gameObject.SetActive(true);
				
				m_Hero_Sell_Case_Line2.gameObject.SetActive(true);
				
				m_Hero_Lock_Case_Line2.gameObject.SetActive(true);
				
				m_Hero_Info_Case_Line2.gameObject.SetActive(true);
			}
			else if(m_findHeroInfo.iFrameColor == 3)
			{
				m_Hero_Case_Line3.gameObject.SetActive(true);
				
				m_Hero_Sell_Case_Line3.gameObject.SetActive(true);
				
				m_Hero_Lock_Case_Line3.gameObject.SetActive(true);
				
				m_Hero_Info_Case_Line3.gameObject.SetActive(true);
			}
			else if(m_findHeroInfo.iFrameColor == 4)
			{
				m_Hero_Case_Line4.gameObject.SetActive(true);
				
				m_Hero_Sell_Case_Line4.gameObject.SetActive(true);
				
				m_Hero_Lock_Case_Line4.gameObject.SetActive(true);
				
				m_Hero_Info_Case_Line4.gameObject.SetActive(true);
			}
			else if(m_findHeroInfo.iFrameColor == 5)
			{
				m_Hero_Case_Line5.gameObject.SetActive(true);
				
				m_Hero_Sell_Case_Line5.gameObject.SetActive(true);
				
				m_Hero_Lock_Case_Line5.gameObject.SetActive(true);
				
				m_Hero_Info_Case_Line5.gameObject.SetActive(true);
			}
		}

		// This runs after both the add-slot branch and the hero branch. It is the last word on
		// sell and lock visibility, so anything set above can be overridden here. Tower cards and
		// another player's hero (friend mode) never show either button, and every other mode
		// defers to SetLockInfo.
		if(m_Hero_Mode == HERO_MODE.SETTING_TOWER_HERO ||
		   m_Hero_Mode == HERO_MODE.SETTING_TOWER_SECOND_HERO ||
		   m_Hero_Mode == HERO_MODE.SETTING_TOWER_SUB_HERO ||
		   m_Hero_Mode == HERO_MODE.FRIEND_MODE)
		{
			m_Hero_Sell_Button.gameObject.SetActive(false);
			m_Hero_Lock_Button.SetActive(false);
		}
		else
		{
			// Also runs for the add-slot card, and passes the stored lock state, so a locked unit
			// ends with sell hidden and the lock-on icon.
			SetLockInfo(m_UnitInfo.bLock, EquipFlag);
		}
	}
	
	/// <summary>
	/// Fills the card for a borrowed unit. The FRIEND branch reads m_FriendList and shows the
	/// friend bar. Any other type reads m_AdventurerList and shows the none bar. The name label
	/// gets szNickname rather than the table's szName.
	/// </summary>
	void Friend_Card_Setting(FriendManager.TotalFriendHeroInfo FriendInfo, bool EquipFlag)
	{		
		ArmyManager.UnitDto unitDto;
		if(FriendInfo.m_Unit_Type == ArmyManager.UNIT_ALLY_TYPE.FRIEND)
		{
			unitDto = FriendInfo.m_FriendList.unit;
			// FriendHirePt here and RandomHirePt in the other branch, for example a value of 10
			// reads "+10".
			m_Hero_FP_Point_Text.GetComponent<UILabel>().text = "+" + TableManager.instance.GetManageTable().FriendHirePt.ToString();
			m_Hero_Friend_Bar.gameObject.SetActive(true);
			m_Hero_None_Bar.gameObject.SetActive(false);
			m_Hero_Level.GetComponent<UILabel>().text = FriendInfo.m_FriendList.unit.iUnitMastery.ToString();

			// The profile image is keyed by the entry's hub_uid and iInflowType.
			ImageStreamManager.instance.SetFriendImage(m_Hero_Friend_Profile_Img, FriendInfo.m_FriendList.hub_uid, FriendInfo.m_FriendList.iInflowType);

			m_Hero_Name.GetComponent<UILabel>().text = FriendInfo.m_FriendList.szNickname;
		}
		else
		{
			unitDto = FriendInfo.m_AdventurerList.unit;
			m_Hero_FP_Point_Text.GetComponent<UILabel>().text = "+" + TableManager.instance.GetManageTable().RandomHirePt.ToString();
			m_Hero_Friend_Bar.gameObject.SetActive(false);
			m_Hero_None_Bar.gameObject.SetActive(true);
			m_Hero_Level.GetComponent<UILabel>().text = FriendInfo.m_AdventurerList.unit.iUnitMastery.ToString();

			ImageStreamManager.instance.SetFriendImage(m_Hero_Friend_Profile_Img, FriendInfo.m_AdventurerList.hub_uid, FriendInfo.m_AdventurerList.iInflowType);

			m_Hero_Name.GetComponent<UILabel>().text = FriendInfo.m_AdventurerList.szNickname;
		}
		// Sell and lock are always hidden for borrowed units, and the lock icons are not updated
		// here.
		m_Hero_Sell_Button.gameObject.SetActive(false);
		m_Hero_Lock_Button.SetActive(false);

		LocalizeManager.instance.SetLaocalizeFont(m_Hero_Name.gameObject);
		m_Hero_Max_Level.GetComponent<UILabel>().text = "/" + m_findHeroInfo.iMaxLv.ToString();

		m_Hero_Attack.GetComponent<UILabel>().text = (m_findHeroInfo.iAttack + unitDto.iUnitAddAtt).ToString();
		m_Hero_HP.GetComponent<UILabel>().text = (m_findHeroInfo.iHP + unitDto.iUnitAddHp).ToString();
		
		//GRADE_STAR
		Transform[] star_children = m_Hero_Grade_Star.GetComponentsInChildren<Transform>(true);
		// Same star scan as in Hero_Card_Setting, against the same two grade fields.
		foreach (Transform child in star_children) 
		{
			for (int i = 0; i < 10; i++ )
			{
				if(child.name == "grade_star_" + (i+1).ToString())
				{
					if(m_findHeroInfo.iHeroGrade >= (i+1))
					{
						child.gameObject.SetActive(true);
					}
					else
					{
						child.gameObject.SetActive(false);
					}
				}
			}
		}

		Transform[] grade_star_blank_children = m_Hero_Grade_Star_Blank.GetComponentsInChildren<Transform>(true);
		foreach (Transform child in grade_star_blank_children) 
		{
			for (int i = 0; i < 10; i++ )
			{
				if(child.name == "grade_star_" + (i+1).ToString())
				{
					if(m_findHeroInfo.iHeroGradeMax >= (i+1))
					{
						child.gameObject.SetActive(true);
					}
					else
					{
						child.gameObject.SetActive(false);
					}
				}
			}
		}
		//GRADE_STAR

		m_Hero_Attribute_Friend.gameObject.SetActive(true);
		
		// Icons go into m_Hero_Attribute_Friend, switched on just above, using the same 1 to 5
		// mapping; m_Hero_Attribute is not touched.
		Transform[] attribute_children = m_Hero_Attribute_Friend.GetComponentsInChildren<Transform>(true);
		foreach (Transform child in attribute_children)
		{
			if(m_findHeroInfo.iSpeciesType == 1)
			{
				if(child.name == "icon_attribute0")
					child.gameObject.SetActive(true);
				
				if(child.name == "icon_attribute1")
					child.gameObject.SetActive(false);
				
				if(child.name == "icon_attribute2")
					child.gameObject.SetActive(false);
				
				if(child.name == "icon_attribute3")
					child.gameObject.SetActive(false);
				
				if(child.name == "icon_attribute4")
					child.gameObject.SetActive(false);
			}
			else if(m_findHeroInfo.iSpeciesType == 2)
			{
				if(child.name == "icon_attribute0")
					child.gameObject.SetActive(false);
				
				if(child.name == "icon_attribute1")
					child.gameObject.SetActive(true);
				
				if(child.name == "icon_attribute2")
					child.gameObject.SetActive(false);
				
				if(child.name == "icon_attribute3")
					child.gameObject.SetActive(false);
				
				if(child.name == "icon_attribute4")
					child.gameObject.SetActive(false);
			}
			else if(m_findHeroInfo.iSpeciesType == 3)
			{
				if(child.name == "icon_attribute0")
					child.gameObject.SetActive(false);
				
				if(child.name == "icon_attribute1")
					child.gameObject.SetActive(false);
				
				if(child.name == "icon_attribute2")
					child.gameObject.SetActive(true);
				
				if(child.name == "icon_attribute3")
					child.gameObject.SetActive(false);
				
				if(child.name == "icon_attribute4")
					child.gameObject.SetActive(false);
			}
			else if(m_findHeroInfo.iSpeciesType == 4)
			{
				if(child.name == "icon_attribute0")
					child.gameObject.SetActive(false);
				
				if(child.name == "icon_attribute1")
					child.gameObject.SetActive(false);
				
				if(child.name == "icon_attribute2")
					child.gameObject.SetActive(false);
				
				if(child.name == "icon_attribute3")
					child.gameObject.SetActive(true);
				
				if(child.name == "icon_attribute4")
					child.gameObject.SetActive(false);
			}
			else if(m_findHeroInfo.iSpeciesType == 5)
			{
				if(child.name == "icon_attribute0")
					child.gameObject.SetActive(false);
				
				if(child.name == "icon_attribute1")
					child.gameObject.SetActive(false);
				
				if(child.name == "icon_attribute2")
					child.gameObject.SetActive(false);
				
				if(child.name == "icon_attribute3")
					child.gameObject.SetActive(false);
				
				if(child.name == "icon_attribute4")
					child.gameObject.SetActive(true);
			}
		}
		
		// Both friend equip controllers get the full entry, and the arena one is always flagged
		// true whatever EquipFlag is.
		m_Script_Setting_Friend.GetComponent<Friend_Equip_Controller>().SetTotalUnitInfo(FriendInfo);
		m_Script_Setting_Arena_Friend.GetComponent<Friend_Arena_Equip_Controller>().SetTotalUnitInfo(FriendInfo);
		m_Script_Setting_Arena_Friend.GetComponent<Friend_Arena_Equip_Controller>().Setting_Equip_Flag(true);

		// The info controllers get the bare unit and the current m_Card_Frame.
		m_Info_Setting_Arena_Friend.GetComponent<Setting_Arena_Info_Controller>().Setting_UnitInfo(unitDto);
		m_Info_Setting_Arena_Friend.GetComponent<Setting_Arena_Info_Controller>().Set_Card_Frame(m_Card_Frame);
		m_Info_Setting_Friend.GetComponent<Setting_Friend_Info_Controller>().Setting_UnitInfo(unitDto);
		m_Info_Setting_Friend.GetComponent<Setting_Friend_Info_Controller>().Set_Card_Frame(m_Card_Frame);

		//Frame
		m_Hero_Case_Line1.gameObject.SetActive(false);
		m_Hero_Case_Line2.gameObject.SetActive(false);
		m_Hero_Case_Line3.gameObject.SetActive(false);
		m_Hero_Case_Line4.gameObject.SetActive(false);
		m_Hero_Case_Line5.gameObject.SetActive(false);
		//Frame
		
		//이미지 세팅.
		ArmyManager.instance.SetUnitImage(m_Hero_Img.transform, m_findHeroInfo.iID);
		
		// Only the overlay follows EquipFlag here; sell and lock were already hidden above.
		if(EquipFlag == true)
		{
			m_Hero_Case_Equip.gameObject.SetActive(true);
		}
		else
		{
			m_Hero_Case_Equip.gameObject.SetActive(false);
		}
		//Frame
		if(m_findHeroInfo.iFrameColor == 1)
		{
			m_Hero_Case_Line1.gameObject.SetActive(true);
		}
		else if(m_findHeroInfo.iFrameColor == 2)
		{
			m_Hero_Case_Line2.gameObject.SetActive(true);
		}
		else if(m_findHeroInfo.iFrameColor == 3)
		{
			m_Hero_Case_Line3.gameObject.SetActive(true);
		}
		else if(m_findHeroInfo.iFrameColor == 4)
		{
			m_Hero_Case_Line4.gameObject.SetActive(true);
		}
		else if(m_findHeroInfo.iFrameColor == 5)
		{
			m_Hero_Case_Line5.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Refreshes a built card after its equip state changes. Unequipped units lose the overlay and
	/// show sell and lock only while the game state is VIEW_ARMY_INVENTORY. Equipped units get the
	/// overlay with both buttons hidden.
	/// </summary>
	public void SetHeroEquipSetting(bool flag)
	{
		if(flag == false)
		{
			m_Hero_Case_Equip.gameObject.SetActive(false);
			// The game state, not m_Hero_Mode, gates the buttons at this step.
			if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY)
			{
				m_Hero_Lock_Button.SetActive(true);
				m_Hero_Sell_Button.gameObject.SetActive(true);
			}
			else
			{
				m_Hero_Sell_Button.gameObject.SetActive(false);
				m_Hero_Lock_Button.SetActive(false);
			}
		}
		else
		{
			m_Hero_Case_Equip.gameObject.SetActive(true);
			m_Hero_Sell_Button.gameObject.SetActive(false);
			m_Hero_Lock_Button.SetActive(false);
		}
		// The stored flag is what GetEquipFlag returns afterwards.
		m_Unit_Equip_Flag = flag;
		m_Hero_Lock_Button.GetComponent<Hero_Lock_Info_Button>().SetHeroInfo(m_UnitInfo, this, m_Unit_Equip_Flag);
		// SetLockInfo runs last and decides sell again. With flag false, an unlocked unit and a
		// non-tower mode, sell ends visible even outside VIEW_ARMY_INVENTORY. A locked unit always
		// ends with sell hidden.
		SetLockInfo(m_UnitInfo.bLock, flag);
	}

	public bool GetEquipFlag()
	{
		return m_Unit_Equip_Flag;
	}

	public void SetCardFrame(GameObject obj)
	{
		m_Card_Frame = obj;
	}

	public void SetCardSlotNumber(int SlotNumber)
	{
		m_Card_Slot_Number = SlotNumber;
	}

	public int GetCardSlotNumber()
	{
		return m_Card_Slot_Number;
	}

	/// <summary>
	/// Writes the lock state into m_UnitInfo.bLock, then shows exactly one of the lock-on and
	/// lock-off icons. Locked units never show sell; unlocked units show it only when not equipped
	/// and not in a tower mode. The lock button's own visibility is left as it is.
	/// </summary>
	public void SetLockInfo(bool _flag, bool _bEquip)
	{
		m_UnitInfo.bLock = _flag;
		if(_flag)
		{
			m_Hero_Lock_On.SetActive(true);
			m_Hero_Sell_Button.SetActive(false);
			m_Hero_Lock_Off.SetActive(false);
		}
		else
		{
			m_Hero_Lock_On.SetActive(false);
			m_Hero_Lock_Off.SetActive(true);
			// For example, an unlocked, unequipped unit in SETTING_HERO shows sell, while the same
			// unit in SETTING_TOWER_SUB_HERO hides it.
			if(!_bEquip && 
			   m_Hero_Mode != HERO_MODE.SETTING_TOWER_HERO && 
			   m_Hero_Mode != HERO_MODE.SETTING_TOWER_SECOND_HERO && 
			   m_Hero_Mode != HERO_MODE.SETTING_TOWER_SUB_HERO)
				m_Hero_Sell_Button.SetActive(true);
			else
				m_Hero_Sell_Button.SetActive(false);
		}
	}
}
