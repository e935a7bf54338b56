/*
 * Declares the nested data class and enums that the popup controller and its callers use to pick
 * and describe popups, plus several methods that each build one kind of popup. Each builder plays
 * the popup-open sound, clones a prefab held by Ui_Link under the shared popup frame, copies the
 * prefab's local position and scale onto the clone, and registers the clone through
 * Ui_Link.Set_Popup_Card. It then passes the popup mode to SetModeStyle and walks the clone's
 * child transforms, filling labels by exact object name. Most builders end by choosing a back
 * style through SetPopupBackStyle. The hub web click flag is a plain get/set pair over
 * m_bHubWebClick.
 */
using UnityEngine;

public partial class Popup_UI_Controller : MonoBehaviour
{
	#region CLASS

	/// <summary>
	/// Plain data holder for one item with no behavior of its own; its public fields carry no
	/// validation or defaults beyond zero.
	/// </summary>
	public class Popup_Item_Info
	{
		public int m_Item_Static_Number;
		public long m_Item_ID;
		public int m_Item_Mastery;
	}

	#endregion

	#region Enum

	/// <summary>
	/// Values are explicit integers and are not contiguous: 22, 55, 74 and 75 are unused. Any code
	/// that stores or compares these as ints depends on the exact numbers, so existing values
	/// should not be renumbered when new ones are added.
	/// </summary>
	public enum Popup_Mode_Style
	{
		POPUP_NORMAL					= 0,
		COIN_SHORTAGE					= 1,
		ENERGY_SHORTAGE					= 2,
		GEM_SHORTAGE					= 3,
		HUMAN_SHORTAGE					= 4,
		ITEM_SLOT_MAX					= 5,
		ARMY_MAKE						= 6,
		UNIT_DELETE						= 7,
		SKILL_MASTER					= 8,
		MAP_EXTEND						= 9,
		INFO_GEM						= 10,
		NO_HAVE_ARMY					= 11,
		ITEM_SELL						= 12,
		ITEM_INFO						= 13,
		UNIT_INFO						= 14,
		UNIT_INVEN_INFO					= 15,
		UNIT_SETTING_INFO				= 16,
		UNIT_MAKE_INFO					= 17,
		HERO_INFO						= 18,
		SETTING_HERO_INFO				= 19,
		SETTING_FRIEND_INFO				= 20,
		SETTING_ARENA_INFO				= 21,

		BATTLE_USER_INFO				= 23,
		BUILDING_INFO = 24,
		QUEST_SUB_BUY					= 25,
		QUEST_SUB_BUY_FINISH			= 26,
		QUEST_MAIN_START				= 27,
		QUEST_MAIN_ING					= 28,
		QUEST_MAIN_FINISH				= 29,
		QUEST_SUB_START					= 30,
		QUEST_SUB_ING					= 31,
		QUEST_SUB_FINISH				= 32,
		NO_MAKE_MAX_UNIT				= 33,
		NO_MAKE_CLASS_FULL				= 34,
		USE_GEM_ARMY					= 35,
		USE_GEM_CORP					= 36,
		USE_GEM_BUSINESS				= 37,
		USE_GEM_MAGETOWER				= 38,
		HUB_LOGIN_POPUP					= 39,
		BUY_CASH						= 40,
		BUY_GEM							= 41,
		FRIEND_ADD						= 42,
		FRIEND_ADD_USER_OVER			= 43,
		FRIEND_ADD_OTHER_OVER			= 44,
		FRIEND_DEL						= 45,
		FRIEND_POST_PRESENT				= 46,
		SUB_QUEST_NO_BUY				= 47,
		SUB_QUEST_REFRESH				= 48,
		QUEST_DELETE					= 49,
		GACHA_POPUP_OPEN				= 50,
		GACHA_POPUP_OPEN_FINISH			= 51,
		GACHA_LOW_LEVEL					= 52,
		UNIT_HIDE_INFO					= 53,
		UNIT_SPECIAL_INFO				= 54,

		ITEM_NOT_EQUIP_LOW_LEVEL		= 56,
		NEW_HERO_CHAR					= 57,
		NETWORK_ERROR					= 58,
		GAME_EXIT						= 59,
		ITEM_UNCHECK					= 60,
		UNIT_UNCHECK					= 61,
		BATTLE_UNIT_NO_SETTING			= 62,
		ITEM_EQUIP						= 63,
		ITEM_UNEQUIP					= 64,
		INVEN_UNIT_EQUIP				= 65,
		INVEN_UNIT_UNEQUIP				= 66,
		MAKE_BUILD						= 67,
		MAKE_CORP						= 68,
		HERO_DELETE						= 69,
		NO_HAVE_MAKE_UNIT				= 70,
		STORY_INIT						= 71,
		HUB_LOGIN_SUCCESS				= 72,
		BATTLE_ARENA					= 73,
		HONOR_SHOP						= 76,
		ALLIANCE_EQUIP					= 77,
		ALLIANCE_UNEQUIP				= 78,
		ARENA_ALLIANCE_EQUIP			= 79,
		ARENA_ALLIANCE_UNEQUIP			= 80,
		ARENA_ADVENTURE_EQUIP			= 81,
		ARENA_ADVENTURE_UNEQUIP			= 82,
		FRIEND_POINT_SHORTAGE			= 83,
		FRIEND_INFO						= 84,
		FRIEND_ALLIANCE_ADD				= 85,
		FRIEND_ALLIANCE_DELETE			= 86,
		POST_GET_FRIEND_ACCEPT			= 87,
		PRESENT_GET						= 88,
		PVP_LOW_LEVEL					= 89,
		BATTLE_NO_EQUIP_HERO			= 90,
		BATTLE_NO_EQUIP_ALLIANCE		= 91,
		UPGRADE_CENTER_SLOT_OPEN		= 92,
		SKILL_UP_OPEN_LOW_LEVEL			= 93,
		SKILL_POINT_RESET				= 94,
		SKILL_POINT_RESET_NO_SKILL		= 95,
		SKILL_UPGRADE_NO_HAVE_ITEM		= 96,
		SKILL_SELECT_SAVE				= 97,
		SKILL_SELECT_SAVE_NO_SELECT		= 98,
		SKILL_BOUNT_UPGRADE_LOW_GEM		= 99,
		SKILL_BOUNT_UPGRADE_LOW_ITEM	= 100,
		SKILL_SELECT_NO_SAVE_OUT		= 101,
		SKILL_POINT_SHORTAGE			= 102,
		SKILL_TAB_OPEN_LOW_LEVEL		= 103,
		UC_EVOLVE_ITEM_SHORTAGE			= 104,
		QUEST_LEVEL_START				= 105,
		QUEST_LEVEL_ING					= 106,
		QUEST_LEVEL_FINISH				= 107,
		FRIEND_NOT_FIND					= 108,
		FIREND_PRESENT_SEND_SUCCESS		= 109,
		EVENT_COMPLEXBOX				= 110,
		FRIEND_INVITE_REWARD			= 111,
		/// <summary>
		/// Derived from FRIEND_INVITE_REWARD, so FRIEND_INVITE_SUCCESS is 111 + 1 = 112 and
		/// FRIEND_INVITE_MAX is 112 + 1 = 113. Changing the base value would shift both and could
		/// collide with the explicit 114 below.
		/// </summary>
		FRIEND_INVITE_SUCCESS			= (FRIEND_INVITE_REWARD + 1),
		FRIEND_INVITE_MAX				= (FRIEND_INVITE_SUCCESS + 1),
		EVENT_COMPLEXBOX_PURCHASE		= 114,
		GAME_EXIT_MOREGAMES				= 115,
		UC_EVOLVE_LEVEL_SHORTAGE		= 116,
		ITEM_SLOT_PLUS					= 117,
		HERO_SLOT_PLUS					= 118,
		SLOT_PLUS_SUCCESS				= 119,

		UC_HIGH_LEVEL_WARNING_POPUP		= 120,

		DISASSEMBLE						= 121,
		ITEM_LIMIT_SLOT					= 122,
		UNIT_LIMIT_SLOT					= 123,
		BATTLE_LIMIT_ITEM_SLOT			= 124,
		BATTLE_LIMIT_UNIT_SLOT			= 125,
		COMING_SOON						= 126,
		ITEM_PURCHASE_LIMIT_TIME		= 127,

		FRIEND_HAVE_FRIEND				= 128,

		FIRST_FRIENDPOINT_INFO			= 129,

		GUESTLOGIN_SELECT				= 130,
		GUESTLOGIN_SELECT_NOW_DATA      = 131,
		GUESTLOGIN_SELECT_HUB_DATA      = 132,
		NO_MAKE_UNIT					= 133,

		UC_METERIAL_INFO				= 134,

		STORY_HERO_BATTLE_LOW_LEVEL		= 135,
		BATTLE_LOSE_POWER_UP			= 136,

		NO_MAKE_UC_BUILDING = 137,
		FRIEND_FULL = 138,
		RANK_PURCHASE_FAIL = 139,
		RANK_SHOP_CONNECT_FAIL = 140,
		RANK_SHOP_REFRESH = 141,
		RANK_SHOP_TIMER_INFO = 142,
		NOT_OPEN_STAGE_NODE = 143,

		SETTING_ARENA_HERO_INFO = 144,
		SETTING_ARENA_SECOND_HERO_INFO = 145,

		ITEM_SELL_CHECK = 146,
		RESET_NOTICE_INFO=147,
		ALL_GET_PRESENT_POST=148,
		RANKINGREWARD_TAREN=149,
		RANKINGREWARD_LORENSIA=150,
		RANKINGREWARDING=151,
		RANKINGREWARD_ALREADY=152,
		ITEMENCHANT_HIGH_ITEM_WARN=153,
		ITEMENCHANT_HIGH_ITEM_GEM_WARN=154,
		ITEMENCHANT_GEM_WARN		= 155,
		ITEMENCHANT_MASTERY_MAX		= 156,
		ITEMENCHANT_JEWEL_WARN		= 157,
		ITEMENCHANT_JEWEL_RESET_WARN= 158,
		JEWELENCHANT_JEWEL_MAX		= 159,
		JEWELENCHANT_JEWEL_ALREADY	= 160,
		NORMALENCHANT_METERIAL_MAX	= 161,
		JEWELENHANT_NOT_OPEN_LEVEL	= 162,
		ITEM_ENCHANT_SUCCESS_POPUP	= 163,
		ITEM_ENCHANT_FAIL_POPUP		= 164,
		JEWEL_RESET_SUCCESS_POPUP	= 165,
        ITEM_ENCHANT_TUTORIAL_POPUP = 166,
        ITEM_ENCHANT_TUTORIAL_END   = 167,

        JEWEL_ENCHANT_TUTORIAL_POPUP = 168,

        TOWER_STAGE_INFO            = 169,

		SETTING_TOWER_HERO_INFO         = 170,
        SETTING_TWOER_SUB_HERO_INFO = 171,
	}

	/// <summary>
	/// Also serves as a step code: Quest_Select_Controller compares iQuestStep against these
	/// values, where 0, 1 and 2 select the start, in-progress and finish popups.
	/// </summary>
	public enum QUEST_MODE
	{
		MAIN_QUEST						= 0,
		SUB_QUEST						= 1,
		EVENT_QUEST						= 2,
	}

	public enum Button_Mode
	{
		ONE_BUTTON_OK						= 0,
		TWO_BUTTON_OK_CANCEL				= 1,
		ONE_BUTTON_QUEST_FINISH				= 2,
		QUEST_DELETE_BUTTON					= 3,
	}

	/// <summary>
	/// Passed to SetPopupBackStyle; NONE is -1, so the button layouts start at 0. The builders here
	/// pass ONEBUTTON or TWOBUTTON.
	/// </summary>
	public enum POPUPBACKSTYLE
	{
		NONE								= -1,
		ONEBUTTON							= 0,
		TWOBUTTON							= 1,
		MOVINGBUTTON						= 2,
		FREEBUTTON							= 3,
	}

	#endregion

	#region MemberFunction

	/// <summary>
	/// Builds the social-point popup. Counts and points come from the SocialPoint argument, but the
	/// notice line reads the user's own friendship points from UserManager, so the two sources can
	/// differ.
	/// </summary>
	public void Set_Popup_First(Popup_UI_Controller.Popup_Mode_Style Popup_Mode , FriendManager.BattleSocialPointDto SocialPoint)
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_NORAMLOPEN, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		GameObject ui_Link_Parent					= Ui_Link.instance.m_Popup_Frame;
		GameObject ui_Link						= Ui_Link.instance.m_Popup_First_Frame;

		// The world position and rotation given here are temporary. After reparenting, the local
		// position and scale are overwritten with the prefab's, so the clone sits where the prefab
		// is laid out.
		GameObject resourceObject				= Object.Instantiate(ui_Link, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
		// Assigning transform.parent keeps the current world position. The next two lines
		// therefore reset the local values explicitly.
		resourceObject.transform.parent			= ui_Link_Parent.transform;

		resourceObject.transform.localPosition	= ui_Link.gameObject.transform.localPosition;
		resourceObject.transform.localScale		= ui_Link.gameObject.transform.localScale;

		Ui_Link.instance.Set_Popup_Card(resourceObject);

		SetModeStyle(Popup_Mode);

		// Without includeInactive, only active objects are returned, so a named child that is
		// inactive in the prefab is never filled. Set_Power_Up_Frame passes true for this reason.
		Transform[] transform_array = resourceObject.GetComponentsInChildren<Transform>();

		// The name checks are independent ifs with no else, so each transform is tested against
		// every name. A name that is absent from the prefab is silently skipped.
		foreach (Transform transform in transform_array)
		{
			if(transform.name == "_info1_2")
			{
				// Every child matched for direct text assignment must carry a UILabel;
				// GetComponent returns null otherwise and the .text access throws.
				transform.GetComponent<UILabel>().text = SocialPoint.iFriendBattleCount.ToString();
			}

			if(transform.name == "_info2_2")
			{
				transform.GetComponent<UILabel>().text = SocialPoint.iUsedCount.ToString();			
			}

			if(transform.name == "_FP")
			{
				transform.GetComponent<UILabel>().text = SocialPoint.iFriendshipPoint.ToString();
			}

			if(transform.name == "_Trophy")
			{
				transform.GetComponent<UILabel>().text = SocialPoint.iTrophy.ToString();
			}

			if(transform.name == "_title")
			{
				LocalizeManager.instance.SetLocalTextKey(	transform.gameObject,
															String_Define.T_String.TB_FIRST_POPUP_TITLE);
			}

			if(transform.name == "_info1")
			{
				LocalizeManager.instance.SetLocalTextKey(	transform.gameObject,
															String_Define.T_String.TB_FIRST_POPUP_FRIEND_BATTLE);
			}

			if(transform.name == "_info2")
			{
				LocalizeManager.instance.SetLocalTextKey(	transform.gameObject,
															String_Define.T_String.TB_FIRST_POPUP_FRIEND_REQUEST);
			}

			if(transform.name == "_info2")
			{
				LocalizeManager.instance.SetLocalTextKey(	transform.gameObject,
															String_Define.T_String.TB_FIRST_POPUP_FRIEND_REQUEST);
			}

			if(transform.name == "_bt_1")
			{
				LocalizeManager.instance.SetLocalTextKey(	transform.gameObject,
															String_Define.T_String.TB_BUTTON_CANCEL);
			}

			if(transform.name == "_bt_1_2")
			{
				LocalizeManager.instance.SetLocalTextKey(	transform.gameObject,
															String_Define.T_String.TB_BUTTON_CANCEL);
			}

			if(transform.name == "_bt_2")
			{
				LocalizeManager.instance.SetLocalTextKey(	transform.gameObject,
															String_Define.T_String.TB_FIRST_POPUP_FRIENDCALL);
			}

			if(transform.name == "_bt_2_2")
			{
				LocalizeManager.instance.SetLocalTextKey(	transform.gameObject,
															String_Define.T_String.TB_FIRST_POPUP_FRIENDCALL);
			}

			if(transform.name == "_notice")
			{
				// A draw count is shown only when the points cover at least one draw. Integer
				// division drops the remainder: for example, 250 points at a cost of 100 gives
				// iCalc = 2.
				if(UserManager.instance.UserInfoValue.iFriendshipPoint >= SettingManager.instance.m_iFriendshipGachaCost)
				{
					int iCalc = UserManager.instance.UserInfoValue.iFriendshipPoint / SettingManager.instance.m_iFriendshipGachaCost;

					// Two localized lines are joined with a newline; the first gets the current
					// points and the second gets the draw count.
					transform.GetComponent<UILabel>().text = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_FIRST_POP_NOW_FRIEND_POINT, UserManager.instance.UserInfoValue.iFriendshipPoint) 
															+ "\n"
															+ LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_FIRST_POP_FRIEND_GACHA_COUNT, iCalc);

					// The localized font is applied in both branches after the text is set.
					LocalizeManager.instance.SetLaocalizeFont(transform.gameObject);
				}
				else 
				{					
					// Below the cost, only the current-point line is shown, with the point value
					// passed as the format argument.
					LocalizeManager.instance.SetLocalTextKey(	transform.gameObject,
																String_Define.T_String.TB_FIRST_POP_NOW_FRIEND_POINT,
																UserManager.instance.UserInfoValue.iFriendshipPoint);
					LocalizeManager.instance.SetLaocalizeFont(transform.gameObject);
				}

			}
		}

		// This popup uses the two-button back layout.
		SetPopupBackStyle(POPUPBACKSTYLE.TWOBUTTON);
	}

	/// <summary>
	/// Builds the guest-login data choice popup. Each button key is applied to both the plain name
	/// and its "_2" variant, so both label objects under a button show the same text.
	/// </summary>
	public void Set_Popup_GuestLogin_Select(Popup_UI_Controller.Popup_Mode_Style Popup_Mode)
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_NORAMLOPEN, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		GameObject ui_Link_Parent				= Ui_Link.instance.m_Popup_Frame;
		GameObject ui_Link						= Ui_Link.instance.m_Popup_GuestLogin_Select_Frame;

		GameObject resourceObject				= Object.Instantiate(ui_Link, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
		resourceObject.transform.parent			= ui_Link_Parent.transform;

		resourceObject.transform.localPosition	= ui_Link.gameObject.transform.localPosition;
		resourceObject.transform.localScale		= ui_Link.gameObject.transform.localScale;

		Ui_Link.instance.Set_Popup_Card(resourceObject);

		SetModeStyle(Popup_Mode);

		Transform[] transform_array = resourceObject.GetComponentsInChildren<Transform>();

		foreach (Transform transform in transform_array)
		{
			if(transform.name == "_title")
			{
				LocalizeManager.instance.SetLocalTextKey(	transform.gameObject,
					String_Define.T_String.TB_GUESTLOGIN_USE_USERDATA);
			}

			if((transform.name == "_bt1_2") || (transform.name == "_bt1"))
			{
				LocalizeManager.instance.SetLocalTextKey(	transform.gameObject,
					String_Define.T_String.TB_GUESTLOGIN_NOWDATA_CHANGE);
			}

			if((transform.name == "_bt2_2") || (transform.name == "_bt2"))
			{
				LocalizeManager.instance.SetLocalTextKey(	transform.gameObject,
					String_Define.T_String.TB_GUESTLOGIN_HUBDATA_CHANGE);
			}
		}

		SetPopupBackStyle(POPUPBACKSTYLE.TWOBUTTON);
	}

	/// <summary>
	/// Clones the same guest-login select frame and applies the same title and button keys as
	/// Set_Popup_GuestLogin_Select. Only the passed mode differs, and no back style is set here.
	/// </summary>
	public void Set_Popup_UpgradeMeterial_Info(Popup_UI_Controller.Popup_Mode_Style Popup_Mode)
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_NORAMLOPEN, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		GameObject ui_Link_Parent				= Ui_Link.instance.m_Popup_Frame;
		GameObject ui_Link						= Ui_Link.instance.m_Popup_GuestLogin_Select_Frame;

		GameObject resourceObject				= Object.Instantiate(ui_Link, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
		resourceObject.transform.parent			= ui_Link_Parent.transform;

		resourceObject.transform.localPosition	= ui_Link.gameObject.transform.localPosition;
		resourceObject.transform.localScale		= ui_Link.gameObject.transform.localScale;

		Ui_Link.instance.Set_Popup_Card(resourceObject);

		SetModeStyle(Popup_Mode);

		Transform[] transform_array = resourceObject.GetComponentsInChildren<Transform>();

		foreach (Transform transform in transform_array)
		{
			if(transform.name == "_title")
			{
				LocalizeManager.instance.SetLocalTextKey(	transform.gameObject,
					String_Define.T_String.TB_GUESTLOGIN_USE_USERDATA);
			}

			if((transform.name == "_bt1_2") || (transform.name == "_bt1"))
			{
				LocalizeManager.instance.SetLocalTextKey(	transform.gameObject,
					String_Define.T_String.TB_GUESTLOGIN_NOWDATA_CHANGE);
			}

			if((transform.name == "_bt2_2") || (transform.name == "_bt2"))
			{
				LocalizeManager.instance.SetLocalTextKey(	transform.gameObject,
					String_Define.T_String.TB_GUESTLOGIN_HUBDATA_CHANGE);
			}
		}
	}

	/// <summary>
	/// Builds the power-up popup with the fixed mode BATTLE_LOSE_POWER_UP. It toggles a lock
	/// overlay from the user's skill permission, switches the game state to VIEW_POWER_UP, and uses
	/// the one-button back layout.
	/// </summary>
	public void Set_Power_Up_Frame()
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_NORAMLOPEN, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		GameObject ui_Link_Parent				= Ui_Link.instance.m_Popup_Frame;
		GameObject ui_Link						= Ui_Link.instance.m_Popup_Power_Up_Frame;

		GameObject resourceObject				= Object.Instantiate(ui_Link, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
		resourceObject.transform.parent			= ui_Link_Parent.transform;

		resourceObject.transform.localPosition	= ui_Link.gameObject.transform.localPosition;
		resourceObject.transform.localScale		= ui_Link.gameObject.transform.localScale;

		Ui_Link.instance.Set_Popup_Card(resourceObject);

		SetModeStyle(Popup_Mode_Style.BATTLE_LOSE_POWER_UP);

		// Passing true includes inactive children, so "_locked" is found and can be switched on
		// even when it starts hidden in the prefab.
		Transform[] transform_array = resourceObject.GetComponentsInChildren<Transform>(true);

		foreach (Transform transform in transform_array)
		{			
			if(transform.name == "_locked")
			{
				// The lock overlay is visible exactly when isAbleToSetSkill is false.
				if(UserManager.instance.UserInfoValue.isAbleToSetSkill)	transform.gameObject.SetActive(false);
				else													transform.gameObject.SetActive(true);
			}
		}
		// The game state changes only after the popup is built and the lock overlay is set.
		GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_POWER_UP);

		SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);
	}

	#endregion

	/// <summary>
	/// Returns the stored flag unchanged; SetHubWebClickFlag is the only writer in this document.
	/// </summary>
	public bool GetHubWebClickFlag()
	{
		return m_bHubWebClick;
	}

	public void SetHubWebClickFlag(bool bFlag)
	{
		m_bHubWebClick = bFlag;
	}
}
