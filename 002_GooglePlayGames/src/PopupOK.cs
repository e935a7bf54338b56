/*
 * Handles the OK button of the game's shared popup dialog. On each click it reads the dialog mode
 * held by Popup_UI_Controller and runs the follow-up that mode needs: sending a server packet,
 * charging or crediting coins and gems on the client, rebuilding a scroll list, or switching the
 * GameStateManager state. The mode, the dialog's static numbers and its target object all live on
 * the controller singleton, so whoever opens the popup must set them before OK is pressed. The
 * branches are separate if-tests run top to bottom, so more than one can run for a single mode,
 * and several end the click early with return. While the button is disabled through
 * SetPushSetting, a click only plays a warning sound.
 */
using UnityEngine;

public class PopupOK : MonoBehaviour
{
	/// <summary>
	/// Copy of the controller's mode, taken at the start of each click. Most later tests use this
	/// copy, so a branch that changes the controller's mode does not redirect the tests after it.
	/// The EVENT_COMPLEXBOX_PURCHASE test is the exception, because it reads the controller
	/// directly.
	/// </summary>
	private Popup_UI_Controller.Popup_Mode_Style m_Popup_Mode;
	/// <summary>
	/// Product id for the event box purchase, written only by Set_EventBuyItem. The value 0 skips
	/// the purchase step. Nothing in this class clears it, so it keeps its value until it is set
	/// again.
	/// </summary>
	private int m_iStaticProductID;
	/// <summary>
	/// Starts true so the button works by default. When it is false, OnClick skips every mode
	/// branch and only plays the warning sound before clearing the back style and the back-button
	/// index.
	/// </summary>
	private bool m_bPush = true;

	/// <summary>
	/// Runs on each OK press. When a path does not return early, it ends by clearing the popup back
	/// style and reinitialising the Android back-button index. Early returns skip those two closing
	/// calls; some returning branches make the same calls before they return, and others do not.
	/// </summary>
	public void OnClick()
	{
		if (m_bPush)
		{
			// The standard OK sound plays before any mode branch runs. Modes such as quest
			// completion or purchases then play a second effect of their own.
			Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONOK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
			// The mode is read once here. Every test from here on compares against this value,
			// except the event box test further down.
			m_Popup_Mode = Popup_UI_Controller.instance.GetModeStyle();
			// The enchant-related modes are handled before the generic card close below. These
			// branches do not return, so the generic close still runs for them afterwards. Here
			// the tutorial flag is cleared and the controller mode is reset to POPUP_NORMAL before
			// the enchant-entry packet is sent with a null first argument and two true flags.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ITEM_ENCHANT_TUTORIAL_END)
			{
				Ui_Link.instance.Destroy_Popup_Card();
				Popup_UI_Controller.instance.SetPopupBackStyle(Popup_UI_Controller.POPUPBACKSTYLE.NONE);
				AndroidBackBtnManager.instance.SetBtnIdxInit();
				ItemEnchantManager.instance.SetTutorialRuninng(false);
				Popup_UI_Controller.instance.SetModeStyle(Popup_UI_Controller.Popup_Mode_Style.POPUP_NORMAL);
				ComeInEnchantItemPacket.instance.ComeInEnchantItemSendMessage(null, true, true);
			}
			// After the success popup closes, control passes back to the enchant controller so it
			// can play its post-success effect.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ITEM_ENCHANT_SUCCESS_POPUP)
			{
				Ui_Link.instance.Destroy_Popup_Card();
				Popup_UI_Controller.instance.SetPopupBackStyle(Popup_UI_Controller.POPUPBACKSTYLE.NONE);
				AndroidBackBtnManager.instance.SetBtnIdxInit();
				ItemEnchantManager.instance.GetController().PopupAfterSuccessEffect();
			}
			// Mirrors the success branch, but calls the controller's post-failure effect instead.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ITEM_ENCHANT_FAIL_POPUP)
			{
				Ui_Link.instance.Destroy_Popup_Card();
				Popup_UI_Controller.instance.SetPopupBackStyle(Popup_UI_Controller.POPUPBACKSTYLE.NONE);
				AndroidBackBtnManager.instance.SetBtnIdxInit();
				ItemEnchantManager.instance.GetController().PopupAfterFailEffect();
			}
			// The tutorial running flag is set before ProgressItemEnchant is called, so the
			// manager already sees the tutorial as running when the start state is processed. This
			// branch does not close the card itself; the generic close below does it.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.JEWEL_ENCHANT_TUTORIAL_POPUP)
			{
				Popup_UI_Controller.instance.SetPopupBackStyle(Popup_UI_Controller.POPUPBACKSTYLE.NONE);
				AndroidBackBtnManager.instance.SetBtnIdxInit();
				ItemEnchantManager.instance.SetTutorialRuninng(true);
				ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.JEWEL_ENCHANT_TUTORIAL_START, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
			}
			// The same sequence as the jewel tutorial, but it starts the item enchant tutorial
			// state.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ITEM_ENCHANT_TUTORIAL_POPUP)
			{
				Popup_UI_Controller.instance.SetPopupBackStyle(Popup_UI_Controller.POPUPBACKSTYLE.NONE);
				AndroidBackBtnManager.instance.SetBtnIdxInit();
				ItemEnchantManager.instance.SetTutorialRuninng(true);
				ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.ITEM_ENCHANT_TUTORIAL_START, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
			}
			// Confirming this warning moves the enchant flow on to the normal-enchant-possible
			// state. Like the jewel and reset warnings, it falls through to the rest of OnClick.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ITEMENCHANT_HIGH_ITEM_WARN)
			{
				Popup_UI_Controller.instance.SetPopupBackStyle(Popup_UI_Controller.POPUPBACKSTYLE.NONE);
				AndroidBackBtnManager.instance.SetBtnIdxInit();
				ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_POSSIBLE, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
			}
			// Confirming the jewel warning moves the enchant flow to the jewel-enchant-possible
			// state.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ITEMENCHANT_JEWEL_WARN)
			{
				Popup_UI_Controller.instance.SetPopupBackStyle(Popup_UI_Controller.POPUPBACKSTYLE.NONE);
				AndroidBackBtnManager.instance.SetBtnIdxInit();
				ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.JEWEL_ENCHANT_POSSIBLE, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
			}
			// Unlike the other warning modes, this one closes the card itself and returns. The
			// generic close, the tutorial refresh and the final reset to POPUP_NORMAL therefore do
			// not run for it.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ITEMENCHANT_HIGH_ITEM_GEM_WARN)
			{
				Ui_Link.instance.Destroy_Popup_Card();
				Popup_UI_Controller.instance.SetPopupBackStyle(Popup_UI_Controller.POPUPBACKSTYLE.NONE);
				AndroidBackBtnManager.instance.SetBtnIdxInit();
				ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_GEM_WARN, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
				return;
			}
			// Confirming the reset warning moves the enchant flow to the jewel-reset-possible
			// state.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ITEMENCHANT_JEWEL_RESET_WARN)
			{
				Popup_UI_Controller.instance.SetPopupBackStyle(Popup_UI_Controller.POPUPBACKSTYLE.NONE);
				AndroidBackBtnManager.instance.SetBtnIdxInit();
				ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.JEWEL_RESET_POSSIBLE, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
			}
			// Confirming the gem warning moves the enchant flow to the normal-enchant-gem-possible
			// state.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ITEMENCHANT_GEM_WARN)
			{
				Popup_UI_Controller.instance.SetPopupBackStyle(Popup_UI_Controller.POPUPBACKSTYLE.NONE);
				AndroidBackBtnManager.instance.SetBtnIdxInit();
				ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_GEM_POSSIBLE, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
			}
			// This mode closes the card through Desytory_Popup_Card_Last instead of the generic
			// close, switches to the option view and returns. Neither the back style nor the mode
			// is reset here.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.RESET_NOTICE_INFO)
			{
				Ui_Link.instance.Desytory_Popup_Card_Last();
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_OPTION);
				return;
			}
			// This is the generic card close for every mode that reaches this point. The hub login
			// and exit-more-games modes keep the card open, because their own branches below act
			// while it is still shown.
			if (m_Popup_Mode != Popup_UI_Controller.Popup_Mode_Style.HUB_LOGIN_POPUP && m_Popup_Mode != Popup_UI_Controller.Popup_Mode_Style.GAME_EXIT_MOREGAMES)
			{
				Ui_Link.instance.Destroy_Popup_Card();
			}
			// The gem count and the static number are read once, after the close. The later gem
			// checks (skill reset, slot open, quick harvest) compare against this snapshot.
			int gem = Game_Ui_Controller.instance.GetGem();
			int staticNumber = Popup_UI_Controller.instance.GetStaticNumber();
			// Restores the main bar, top bar, side bar, post bar and bar view, then returns to
			// NORMAL. The card is closed a second time at the end of the branch.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.BATTLE_LOSE_POWER_UP)
			{
				Game_Ui_Controller.instance.MainBar_Up_Button();
				Game_Ui_Controller.instance.TopBar_Down_Button();
				Game_Ui_Controller.instance.LMainBar_View();
				Game_Ui_Controller.instance.SetPostBarView(true);
				Game_Ui_Controller.instance.SetBarView(true);
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
				Ui_Link.instance.Destroy_Popup_Card();
			}
			// The two guest-login modes differ only in the flag passed to SetSelectBindGuestUID:
			// true for GUESTLOGIN_SELECT_NOW_DATA and false for GUESTLOGIN_SELECT_HUB_DATA. Both
			// close the candidate UI.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.GUESTLOGIN_SELECT_NOW_DATA)
			{
				DRATADEXHub2Manager.instance.SetSelectBindGuestUID(true);
				DRATADEXHub2Manager.instance.SetOpenExistCandidateUI(false);
			}
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.GUESTLOGIN_SELECT_HUB_DATA)
			{
				DRATADEXHub2Manager.instance.SetSelectBindGuestUID(false);
				DRATADEXHub2Manager.instance.SetOpenExistCandidateUI(false);
			}
			// Extra step only for a gem shortage raised from the goods produce view. The coin/gem
			// shortage block below also runs for this mode, and in this state it returns early
			// after reopening the gem pack list.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE && GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_GOODS_PRODUCE_SELECT)
			{
				ModuleManager.instance.CallDRATADEXMopubShowSize();
			}
			// When the reward list is not empty, a reward notice is opened. Otherwise the scroll
			// cards are destroyed. In both cases the invite scroll frame is created again.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.FRIEND_INVITE_SUCCESS)
			{
				if (FriendManager.instance.GetInviteSuccessRewardList().Count > 0)
				{
					Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.FRIEND_INVITE_REWARD);
				}
				else
				{
					Total_Scroll_Manager.instance.Destroy_Card();
				}
				Total_Scroll_Manager.instance.Create_Friend_Invite_Scroll_Frame();
			}
			// Confirming the reward notice rebuilds the invite scroll frame from fresh cards.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.FRIEND_INVITE_REWARD)
			{
				Total_Scroll_Manager.instance.Destroy_Card();
				Total_Scroll_Manager.instance.Create_Friend_Invite_Scroll_Frame();
			}
			// Sends the strengthen request with the equipped hero's unit id, the current material
			// list and the dialog's static number.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UC_HIGH_LEVEL_WARNING_POPUP)
			{
				UnitTable unitTableOnStaticId = TableManager.instance.GetUnitTableOnStaticId(UnitUpgradeManager.instance.Get_Equip_Hero_Info().iStaticUnitId);
				StrengthUnitPacket.instance.StrengthUnitPacketSendMessage(UnitUpgradeManager.instance.Get_Equip_Hero_Info().iUnitId, UnitUpgradeManager.instance.GetUpgradeMaterialList(), Popup_UI_Controller.instance.GetStaticNumber());
			}
			// Restores the main UI bars, goes to NORMAL, then sends the hub2 login packet with
			// true.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.HUB_LOGIN_SUCCESS)
			{
				Game_Ui_Controller.instance.MainBar_Up_Button();
				Game_Ui_Controller.instance.TopBar_Down_Button();
				Game_Ui_Controller.instance.LMainBar_View();
				Game_Ui_Controller.instance.SetPostBarView(true);
				Game_Ui_Controller.instance.SetBarView(true);
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
				Hub2LoginPacket.instance.Hub2LoginPacketSendMessage(true);
			}
			// The item slot and hero slot expansions only send their request here. The
			// SLOT_PLUS_SUCCESS mode handles the follow-up.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ITEM_SLOT_PLUS)
			{
				ItemExpansionSlotPacket.instance.ItemExpansionSlotPacketSendMessage();
			}
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.HERO_SLOT_PLUS)
			{
				UnitExpansionSlotPacket.instance.UnitExpansionSlotPacketSendMessage();
			}
			// The inventory being viewed is rebuilt so the new slot appears. Item inventory
			// reopens on the all-items tab, and army inventory on HERO_6_TAB. In any other state
			// nothing is rebuilt.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.SLOT_PLUS_SUCCESS)
			{
				if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_ITEM_INVENTORY)
				{
					Game_Ui_Controller.instance.Set_Item_Button_Setting(Game_Ui_Controller.ITEM_TAB.ITEM_TAB_ALL);
					Game_Ui_Controller.instance.Reset_Item_Scroll();
					Total_Scroll_Manager.instance.Destroy_Card();
					Total_Scroll_Manager.instance.Create_Inven_Item_Scroll_Frame(0);
				}
				if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY)
				{
					Game_Ui_Controller.instance.Set_Unit_Button_Setting(Game_Ui_Controller.UNIT_TAB.HERO_6_TAB);
					Game_Ui_Controller.instance.Reset_Hero_Scroll();
					Total_Scroll_Manager.instance.Destroy_Card();
					Game_Ui_Controller.instance.Set_Unit_Hero_Tab(Game_Ui_Controller.UNIT_TAB.HERO_6_TAB);
					Total_Scroll_Manager.instance.Create_Hero_Scroll_Frame(Game_Ui_Controller.UNIT_TAB.HERO_6_TAB);
				}
			}
			// Returns to whatever state GameStateManager recorded as the previous one.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.NOT_OPEN_STAGE_NODE)
			{
				GameStateManager.instance.SetGameState(GameStateManager.instance.GetBeforeGameState());
			}
			// The card was left open at the generic close. This branch switches to the real hub
			// account, clears the hub web click flag and returns, so the final resets below do not
			// run.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.HUB_LOGIN_POPUP)
			{
				DRATADEXHub2Manager.instance.ChangeRealHubAccount();
				Popup_UI_Controller.instance.SetHubWebClickFlag(false);
				return;
			}
			// Builds the skill request from the chosen skill id (the dialog's static number) and a
			// copy of the equipped slot list padded to five entries, then sends it with true.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.SKILL_MASTER)
			{
				System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
				list.Add(staticNumber);
				System.Collections.Generic.List<SkillTreeUserManager.EquipSkillSlotDto> list2 = SkillTreeManager.instance.Get_Equip_Skill_List();
				System.Collections.Generic.List<SkillTreeUserManager.EquipSkillSlotDto> list3 = new System.Collections.Generic.List<SkillTreeUserManager.EquipSkillSlotDto>();
				for (int i = 0; i < list2.Count; i++)
				{
					list3.Add(list2[i]);
				}
				// Padding starts at the current count. For example, with 3 equipped slots it adds
				// slots 3 and 4 with skill id -1. With 5 or more entries the loop adds nothing.
				for (int j = list2.Count; j < 5; j++)
				{
					SkillTreeUserManager.EquipSkillSlotDto equipSkillSlotDto = new SkillTreeUserManager.EquipSkillSlotDto();
					equipSkillSlotDto.iStaticSkillId = -1;
					equipSkillSlotDto.iSkillEquipSlotIdx = j;
					list3.Add(equipSkillSlotDto);
				}
				SetSkillPacket.instance.SetSkillPacketSendMessage(list, list3, true);
			}
			// Confirming the friend-add dialog clears the friend search state.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.FRIEND_ADD)
			{
				FriendManager.instance.SearchFriendReset();
			}
			// The cost is compared with the gem snapshot. For example, 30 gems against a cost of
			// 50 opens GEM_SHORTAGE, sets NORMAL_POPUP and returns without sending the reset.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.SKILL_POINT_RESET)
			{
				if (gem < SettingManager.instance.m_iSkillPointResetCost)
				{
					Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE, 0);
					GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);
					return;
				}
				ResetSkillPacket.instance.ResetSkillPacketSendMessage();
			}
			// Leaving the skill screen without saving closes the skill frame, restores the bars
			// and closes the in-menu bar before going to NORMAL.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.SKILL_SELECT_NO_SAVE_OUT)
			{
				SkillTreeManager.instance.Close_Skill_Frame();
				Game_Ui_Controller.instance.MainBar_Up_Button();
				Game_Ui_Controller.instance.TopBar_Down_Button();
				Game_Ui_Controller.instance.LMainBar_View();
				Game_Ui_Controller.instance.Set_Close_In_Menu_Bar();
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
			}
			// Each of these low-level notices returns to NORMAL. The bars are restored first only
			// when the popup was raised from the power-up view.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.PVP_LOW_LEVEL || m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.SKILL_UP_OPEN_LOW_LEVEL || m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.NO_MAKE_UC_BUILDING)
			{
				if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_POWER_UP)
				{
					Game_Ui_Controller.instance.MainBar_Up_Button();
					Game_Ui_Controller.instance.TopBar_Down_Button();
					Game_Ui_Controller.instance.LMainBar_View();
					Game_Ui_Controller.instance.Set_Close_In_Menu_Bar();
				}
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
			}
			// Confirming this notice switches the state to VIEW_SKILL_PRODUCE_SELECT.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.SKILL_TAB_OPEN_LOW_LEVEL)
			{
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_SKILL_PRODUCE_SELECT);
			}
			// Refreshes the equip state shown in the item scroll after the item info dialog
			// closes.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ITEM_INFO)
			{
				Total_Scroll_Manager.instance.Item_Equip_State_Setting();
			}
			// Restores the main bars and returns to NORMAL.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ITEM_SLOT_MAX)
			{
				Game_Ui_Controller.instance.MainBar_Up_Button();
				Game_Ui_Controller.instance.TopBar_Down_Button();
				Game_Ui_Controller.instance.LMainBar_View();
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
			}
			// Opens the item menu in SUB_MENU state and rebuilds the inventory on the all-items
			// tab from offset 0. The scroll reset and card destroy come before creation, so old
			// cards do not remain.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ITEM_LIMIT_SLOT)
			{
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.SUB_MENU);
				Game_Ui_Controller.instance.Set_Open_In_Menu_Bar((int)Game_Ui_Controller.SCROLL_TYPE.MENU_ITEM);
				Game_Ui_Controller.instance.Reset_Item_Scroll();
				Total_Scroll_Manager.instance.Destroy_Card();
				Game_Ui_Controller.instance.Set_Item_Button_Setting(Game_Ui_Controller.ITEM_TAB.ITEM_TAB_ALL);
				Total_Scroll_Manager.instance.Create_Inven_Item_Scroll_Frame(0);
			}
			// The state passes through SUB_MENU while the soldier menu opens, then moves to
			// VIEW_ARMY_INVENTORY before the hero list and the equip frame are rebuilt from
			// ArmyManager's equip list.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UNIT_LIMIT_SLOT)
			{
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.SUB_MENU);
				Game_Ui_Controller.instance.Set_Open_In_Menu_Bar((int)Game_Ui_Controller.SCROLL_TYPE.MENU_SOILDER);
				Game_Ui_Controller.instance.Set_Unit_Button_Setting(Game_Ui_Controller.UNIT_TAB.HERO_6_TAB);
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY);
				Game_Ui_Controller.instance.Reset_Hero_Scroll();
				Total_Scroll_Manager.instance.Destroy_Card();
				Game_Ui_Controller.instance.Set_Unit_Hero_Tab(Game_Ui_Controller.UNIT_TAB.HERO_6_TAB);
				Total_Scroll_Manager.instance.Create_Hero_Scroll_Frame(Game_Ui_Controller.UNIT_TAB.HERO_6_TAB);
				Total_Scroll_Manager.instance.Setting_Unit_EquipList(ArmyManager.instance.GetUnitInfoEquipList());
				Total_Scroll_Manager.instance.Create_Inven_Unit_Setting_Equip_Frame(4);
			}
			// Sends an install request with the int and long static numbers. The unequip branch
			// below sends the same request with UNISTALL after closing the card once more.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ITEM_EQUIP)
			{
				int staticNumber2 = Popup_UI_Controller.instance.GetStaticNumber();
				long longStaticNumber = Popup_UI_Controller.instance.GetlongStaticNumber();
				ItemInvenFuncPacket.instance.ItemInvenFuncPacketSendMessage(staticNumber2, longStaticNumber, ItemInvenFuncPacket.INSTALL_STATE.INSTALL);
			}
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ITEM_UNEQUIP)
			{
				int staticNumber3 = Popup_UI_Controller.instance.GetStaticNumber();
				long longStaticNumber2 = Popup_UI_Controller.instance.GetlongStaticNumber();
				Ui_Link.instance.Destroy_Popup_Card();
				ItemInvenFuncPacket.instance.ItemInvenFuncPacketSendMessage(staticNumber3, longStaticNumber2, ItemInvenFuncPacket.INSTALL_STATE.UNISTALL);
			}
			// Both battle-limit modes first leave the story map when the popup came from it,
			// switching the battle type to PVP. They then clear the alliance and second-hero
			// picks.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.BATTLE_LIMIT_ITEM_SLOT || m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.BATTLE_LIMIT_UNIT_SLOT)
			{
				if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_STORYMAP_SCROLL_MODE || GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_STORYMAP_MODE)
				{
					Total_Scroll_Manager.instance.Destroy_User_Battle_Lobby();
					Game_Ui_Controller.instance.Set_Close_In_Menu_Bar();
					StoryMapManager.instance.ExitStoryMapMode();
					StoryMapManager.instance.DestroyBalloon();
					BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP;
				}
				Total_Scroll_Manager.instance.Set_Alliance_Clear();
				Total_Scroll_Manager.instance.Set_Second_Hero_Clear();
				// The item limit reopens the item inventory and the unit limit reopens the army
				// inventory, using the same sequences as ITEM_LIMIT_SLOT and UNIT_LIMIT_SLOT
				// above.
				if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.BATTLE_LIMIT_ITEM_SLOT)
				{
					GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.SUB_MENU);
					Game_Ui_Controller.instance.Set_Open_In_Menu_Bar((int)Game_Ui_Controller.SCROLL_TYPE.MENU_ITEM);
					Game_Ui_Controller.instance.Reset_Item_Scroll();
					Total_Scroll_Manager.instance.Destroy_Card();
					Game_Ui_Controller.instance.Set_Item_Button_Setting(Game_Ui_Controller.ITEM_TAB.ITEM_TAB_ALL);
					Total_Scroll_Manager.instance.Create_Inven_Item_Scroll_Frame(0);
				}
				else
				{
					GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.SUB_MENU);
					Game_Ui_Controller.instance.Set_Open_In_Menu_Bar((int)Game_Ui_Controller.SCROLL_TYPE.MENU_SOILDER);
					Game_Ui_Controller.instance.Set_Unit_Button_Setting(Game_Ui_Controller.UNIT_TAB.HERO_6_TAB);
					GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY);
					Game_Ui_Controller.instance.Reset_Hero_Scroll();
					Total_Scroll_Manager.instance.Destroy_Card();
					Game_Ui_Controller.instance.Set_Unit_Hero_Tab(Game_Ui_Controller.UNIT_TAB.HERO_6_TAB);
					Total_Scroll_Manager.instance.Create_Hero_Scroll_Frame(Game_Ui_Controller.UNIT_TAB.HERO_6_TAB);
					Total_Scroll_Manager.instance.Setting_Unit_EquipList(ArmyManager.instance.GetUnitInfoEquipList());
					Total_Scroll_Manager.instance.Create_Inven_Unit_Setting_Equip_Frame(4);
				}
			}
			// First closes whatever screen raised the shortage. Unit-setting views leave the story
			// map, lobby views close the lobby list, and story map views do both. Then it opens a
			// shop path, which depends on the hub switch.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ENERGY_SHORTAGE)
			{
				if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND_UNIT_SETTING || GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_UNIT_UNIT_SETTING || GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_HERO_UNIT_SETTING || GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND_ARENA_UNIT_SETTTING || GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_SECOND_HERO_ARENA_SETTING || GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_HERO_ARENA_UNIT_SETTTING || GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_HERO_TOWER_SETTING || GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_SUB_HERO_TOWER_SETTING)
				{
					Total_Scroll_Manager.instance.Destroy_Card();
					Game_Ui_Controller.instance.Set_Close_Out_Menu_Bar();
					StoryMapManager.instance.ExitStoryMapMode();
					StoryMapManager.instance.DestroyBalloon();
					BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP;
				}
				if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BATTLE_LOBBY || GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BATTLE_LOBBY_TOWER)
				{
					Total_Scroll_Manager.instance.Destroy_User_Battle_Lobby();
					Game_Ui_Controller.instance.Set_Close_In_Menu_Bar();
				}
				if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_STORYMAP_SCROLL_MODE || GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_STORYMAP_MODE)
				{
					Total_Scroll_Manager.instance.Destroy_User_Battle_Lobby();
					Game_Ui_Controller.instance.Set_Close_In_Menu_Bar();
					StoryMapManager.instance.ExitStoryMapMode();
					StoryMapManager.instance.DestroyBalloon();
					BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP;
				}
				// With the hub switch ON, guests and signed-in players take different paths. With
				// the switch off, the coin menu opens directly.
				if (SettingManager.instance.m_eDRATADEXHub == SettingManager.SWITCH.ON)
				{
					// Guests get the bars hidden and state NORMAL. If CallDRATADEXMarketCheck
					// returns false, the energy pack becomes the cash type and the hub login
					// notice opens in HUB_POPUP_CASH_MODE. The branch returns either way.
					if (DRATADEXHub2Manager.instance.IsGuest())
					{
						GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
						Game_Ui_Controller.instance.TopBar_Up_Button();
						Game_Ui_Controller.instance.LMainBar_Hide();
						Game_Ui_Controller.instance.SetPostBarView(false);
						Game_Ui_Controller.instance.SetBarView(false);
						Game_Ui_Controller.instance.MainBar_Down_Button();
						bool flag = false;
						if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ENERGY_SHORTAGE)
						{
							flag = ModuleManager.instance.CallDRATADEXMarketCheck(CashManager.CASH_TAB.ENERGY_PACK, ModuleManager.LEBICALLINDEX.INGAMESHORTAGE, -1);
						}
						if (!flag)
						{
							if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ENERGY_SHORTAGE)
							{
								CashManager.instance.SetCashType(CashManager.CASH_TAB.ENERGY_PACK);
							}
							Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.HUB_LOGIN_POPUP);
							GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.HUB_POPUP_CASH_MODE);
						}
						return;
					}
					// Signed-in players get the coin menu opened, and the energy pack list is
					// requested only when the market check returns false.
					Game_Ui_Controller.instance.Set_Open_In_Menu_Bar((int)Game_Ui_Controller.SCROLL_TYPE.MENU_COIN);
					if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ENERGY_SHORTAGE && !ModuleManager.instance.CallDRATADEXMarketCheck(CashManager.CASH_TAB.ENERGY_PACK, ModuleManager.LEBICALLINDEX.INGAMESHORTAGE, -1))
					{
						SearchCashPodPacket.instance.SearchCashPodSendMessage(CashManager.CASH_TAB.ENERGY_PACK);
					}
				}
				else
				{
					// With the hub switch off, this is the same as the signed-in path.
					Game_Ui_Controller.instance.Set_Open_In_Menu_Bar((int)Game_Ui_Controller.SCROLL_TYPE.MENU_COIN);
					if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ENERGY_SHORTAGE && !ModuleManager.instance.CallDRATADEXMarketCheck(CashManager.CASH_TAB.ENERGY_PACK, ModuleManager.LEBICALLINDEX.INGAMESHORTAGE, -1))
					{
						SearchCashPodPacket.instance.SearchCashPodSendMessage(CashManager.CASH_TAB.ENERGY_PACK);
					}
				}
			}
			// Same layout as the energy shortage: close the current screen, then open a coin or
			// gem shop path. The state is read again for each test.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE || m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE)
			{
				// The upgrade center case also clears the upgrade data, so no pending materials
				// remain selected.
				if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_UPGRADE_CENTER)
				{
					Ui_Link.instance.Destroy_Card();
					Total_Scroll_Manager.instance.Destroy_Card();
					UnitUpgradeManager.instance.UpGrade_Data_Clear();
				}
				if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FARM_PRODUCE_SELECT)
				{
					Total_Scroll_Manager.instance.Destroy_Card();
					Game_Ui_Controller.instance.Set_Close_Out_Menu_Bar();
				}
				if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_ARMY_PRODUCE_SELECT)
				{
					Total_Scroll_Manager.instance.Destroy_Card();
					Game_Ui_Controller.instance.Set_Close_Out_Menu_Bar();
				}
				if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_SKILL_PRODUCE_SELECT)
				{
					Total_Scroll_Manager.instance.Destroy_Card();
					Game_Ui_Controller.instance.Set_Close_Out_Menu_Bar();
				}
				// In the goods produce view the shop is already the current screen, so the list is
				// rebuilt on the gem pack tab and the branch returns before the hub or shop
				// handling below.
				if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_GOODS_PRODUCE_SELECT)
				{
					Total_Scroll_Manager.instance.Destroy_Card();
					Game_Ui_Controller.instance.Set_Cash_Button_Setting(CashManager.CASH_TAB.GEM_PACK);
					Total_Scroll_Manager.instance.Create_Cash_Scroll_Frame(CashManager.CASH_TAB.GEM_PACK);
					return;
				}
				if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BUILD_PRODUCE_SELECT)
				{
					Total_Scroll_Manager.instance.Destroy_Card();
					Game_Ui_Controller.instance.Set_Close_In_Menu_Bar();
				}
				if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_ITEM_INVENTORY)
				{
					Total_Scroll_Manager.instance.Destroy_Card();
					Game_Ui_Controller.instance.Set_Close_In_Menu_Bar();
				}
				// The quest buy view also turns off the quest search refresh mode.
				if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.QUEST_BUY)
				{
					Total_Scroll_Manager.instance.Destroy_Card();
					Game_Ui_Controller.instance.Set_Close_Out_Menu_Bar();
					SearchQuestPacket.instance.RefreshMode(false);
				}
				if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BATTLE_LOBBY)
				{
					Total_Scroll_Manager.instance.Destroy_User_Battle_Lobby();
					Game_Ui_Controller.instance.Set_Close_In_Menu_Bar();
				}
				// The gacha frame is hidden and its popup frame destroyed only if one exists; a
				// null frame is skipped.
				if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_GAMBLE)
				{
					Ui_Link.instance.m_GaCha_Frame.gameObject.SetActive(false);
					GameObject gacha_Popup_Frame = GaChaManager.instance.Get_Gacha_Popup_Frame();
					if (gacha_Popup_Frame != null)
					{
						UnityEngine.Object.Destroy(gacha_Popup_Frame.gameObject);
					}
					Ui_Link.instance.Destroy_Card();
					Total_Scroll_Manager.instance.Destroy_Card();
				}
				// Leaving the post view resets the bars, friend and mail data, sets NORMAL and
				// sends the info pack packet with 7. Because the state is now NORMAL, the later
				// state tests in this chain no longer match.
				if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_POST)
				{
					AndroidBackBtnManager.instance.SetBtnIdxInit();
					Ui_Link.instance.Destroy_Card();
					Total_Scroll_Manager.instance.Destroy_Card();
					Game_Ui_Controller.instance.Set_Close_Out_Menu_Bar();
					Game_Ui_Controller.instance.TopBar_Down_Button();
					Game_Ui_Controller.instance.MainBar_Up_Button();
					Game_Ui_Controller.instance.LMainBar_View();
					Game_Ui_Controller.instance.Alpha_BackGround_Button(false);
					Game_Ui_Controller.instance.SetPushMenuBar(false);
					FriendManager.instance.SetFriendListClear();
					FriendManager.instance.ClearCheckFriendList();
					MailManager.instance.MailClear();
					GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
					InfoPackPacket.instance.InfoPackPacketSendMessage(7);
				}
				if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BATTLE_ARENA)
				{
					Total_Scroll_Manager.instance.Destroy_Card();
					Game_Ui_Controller.instance.Set_Close_In_Menu_Bar();
				}
				// Leaving the friend view follows the same sequence as the post view, without the
				// out-menu close.
				if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND)
				{
					AndroidBackBtnManager.instance.SetBtnIdxInit();
					Ui_Link.instance.Destroy_Card();
					Total_Scroll_Manager.instance.Destroy_Card();
					Game_Ui_Controller.instance.TopBar_Down_Button();
					Game_Ui_Controller.instance.MainBar_Up_Button();
					Game_Ui_Controller.instance.LMainBar_View();
					Game_Ui_Controller.instance.Alpha_BackGround_Button(false);
					Game_Ui_Controller.instance.SetPushMenuBar(false);
					FriendManager.instance.SetFriendListClear();
					FriendManager.instance.ClearCheckFriendList();
					MailManager.instance.MailClear();
					GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
					InfoPackPacket.instance.InfoPackPacketSendMessage(7);
				}
				// In the enchant view, the enchant flow is sent to its destroy state before the
				// shop opens.
				if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_ITEMENCHANT)
				{
					ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.ETC_DESTORY_ITEM_ENCHANT, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
				}
				// Same guest and signed-in split as the energy shortage. The market check and the
				// fallback cash type use the coin or gem pack that matches the mode.
				if (SettingManager.instance.m_eDRATADEXHub == SettingManager.SWITCH.ON)
				{
					if (DRATADEXHub2Manager.instance.IsGuest())
					{
						GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
						Game_Ui_Controller.instance.TopBar_Up_Button();
						Game_Ui_Controller.instance.LMainBar_Hide();
						Game_Ui_Controller.instance.SetPostBarView(false);
						Game_Ui_Controller.instance.SetBarView(false);
						Game_Ui_Controller.instance.MainBar_Down_Button();
						bool flag2 = false;
						if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE)
						{
							flag2 = ModuleManager.instance.CallDRATADEXMarketCheck(CashManager.CASH_TAB.COIN_PACK, ModuleManager.LEBICALLINDEX.INGAMESHORTAGE, -1);
						}
						if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE)
						{
							flag2 = ModuleManager.instance.CallDRATADEXMarketCheck(CashManager.CASH_TAB.GEM_PACK, ModuleManager.LEBICALLINDEX.INGAMESHORTAGE, -1);
						}
						if (!flag2)
						{
							if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE)
							{
								CashManager.instance.SetCashType(CashManager.CASH_TAB.COIN_PACK);
							}
							if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE)
							{
								CashManager.instance.SetCashType(CashManager.CASH_TAB.GEM_PACK);
							}
							Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.HUB_LOGIN_POPUP);
							GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.HUB_POPUP_CASH_MODE);
						}
						return;
					}
					// On the signed-in path the cash type is set before the market check. The
					// hub-off path below does not set it.
					Game_Ui_Controller.instance.Set_Open_In_Menu_Bar((int)Game_Ui_Controller.SCROLL_TYPE.MENU_COIN);
					if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE)
					{
						CashManager.instance.SetCashType(CashManager.CASH_TAB.COIN_PACK);
						if (!ModuleManager.instance.CallDRATADEXMarketCheck(CashManager.CASH_TAB.COIN_PACK, ModuleManager.LEBICALLINDEX.INGAMESHORTAGE, -1))
						{
							SearchCashPodPacket.instance.SearchCashPodSendMessage(CashManager.CASH_TAB.COIN_PACK);
						}
					}
					if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE)
					{
						CashManager.instance.SetCashType(CashManager.CASH_TAB.GEM_PACK);
						if (!ModuleManager.instance.CallDRATADEXMarketCheck(CashManager.CASH_TAB.GEM_PACK, ModuleManager.LEBICALLINDEX.INGAMESHORTAGE, -1))
						{
							SearchCashPodPacket.instance.SearchCashPodSendMessage(CashManager.CASH_TAB.GEM_PACK);
						}
					}
				}
				else
				{
					Game_Ui_Controller.instance.Set_Open_In_Menu_Bar((int)Game_Ui_Controller.SCROLL_TYPE.MENU_COIN);
					if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE && !ModuleManager.instance.CallDRATADEXMarketCheck(CashManager.CASH_TAB.COIN_PACK, ModuleManager.LEBICALLINDEX.INGAMESHORTAGE, -1))
					{
						SearchCashPodPacket.instance.SearchCashPodSendMessage(CashManager.CASH_TAB.COIN_PACK);
					}
					if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE && !ModuleManager.instance.CallDRATADEXMarketCheck(CashManager.CASH_TAB.GEM_PACK, ModuleManager.LEBICALLINDEX.INGAMESHORTAGE, -1))
					{
						SearchCashPodPacket.instance.SearchCashPodSendMessage(CashManager.CASH_TAB.GEM_PACK);
					}
				}
			}
			// Runs only when QuestManager.CheckQuestSub returns true. Otherwise OnClick continues
			// to the later branches.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_SUB_BUY && QuestManager.instance.CheckQuestSub())
			{
				int staticNumber4 = Popup_UI_Controller.instance.GetStaticNumber();
				bool special = false;
				int num = 0;
				System.Collections.Generic.List<QuestManager.QuestProductDto> subQuestInfo = QuestManager.instance.GetSubQuestInfo();
				// Keeps the index and special flag of the last entry whose static quest id
				// matches. With no match, num stays 0 and the rewards of the first entry are used.
				for (int k = 0; k < subQuestInfo.Count; k++)
				{
					if (subQuestInfo[k].iStaticQuestId == staticNumber4)
					{
						special = subQuestInfo[k].bSpecial;
						num = k;
					}
				}
				// The price comes from the sub-quest cache and is deducted on the client. The
				// quest is then added locally, removed from the offer list, and the buy request is
				// sent.
				int iQuestPrice = QuestManager.instance.FindQuestSubCacheInfo(staticNumber4).iQuestPrice;
				Game_Ui_Controller.instance.SetMinusCoin(iQuestPrice);
				QuestManager.instance.AddSubQuest(staticNumber4, special, subQuestInfo[num].iRewardCoin, subQuestInfo[num].iRewardStaticItemId);
				QuestManager.instance.Delete_Sub_Quest_List(staticNumber4);
				BuySubQuestPacket.instance.BuySubQuestSendMessage(staticNumber4);
				Total_Scroll_Manager.instance.Destroy_Card();
				Total_Scroll_Manager.instance.Create_Quest_Scroll_Frame();
				// The finish popup opens and the branch returns, so the final reset of the mode to
				// POPUP_NORMAL does not overwrite the new popup's mode.
				Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.QUEST_SUB_BUY_FINISH, 0);
				return;
			}
			// The three quest start modes differ only in the quest type sent with the static quest
			// id. Each then returns to NORMAL with the bars restored.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_MAIN_START)
			{
				StartQuest.instance.StartQuestSendMessage(StartQuest.QUESTTYPE.QUEST_TYPE_MAIN, Popup_UI_Controller.instance.GetStaticNumber());
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
				Game_Ui_Controller.instance.TopBar_Down_Button();
				Game_Ui_Controller.instance.MainBar_Up_Button();
				Game_Ui_Controller.instance.LMainBar_View();
			}
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_SUB_START)
			{
				StartQuest.instance.StartQuestSendMessage(StartQuest.QUESTTYPE.QUEST_TYPE_SUB, Popup_UI_Controller.instance.GetStaticNumber());
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
				Game_Ui_Controller.instance.TopBar_Down_Button();
				Game_Ui_Controller.instance.MainBar_Up_Button();
				Game_Ui_Controller.instance.LMainBar_View();
			}
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_LEVEL_START)
			{
				StartQuest.instance.StartQuestSendMessage(StartQuest.QUESTTYPE.QUEST_TYPE_LEVEL, Popup_UI_Controller.instance.GetStaticNumber());
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
				Game_Ui_Controller.instance.TopBar_Down_Button();
				Game_Ui_Controller.instance.MainBar_Up_Button();
				Game_Ui_Controller.instance.LMainBar_View();
			}
			// Closing an in-progress quest notice only returns to NORMAL with the bars restored.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_SUB_ING || m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_MAIN_ING || m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_LEVEL_ING)
			{
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
				Game_Ui_Controller.instance.TopBar_Down_Button();
				Game_Ui_Controller.instance.MainBar_Up_Button();
				Game_Ui_Controller.instance.LMainBar_View();
			}
			// Plays the completion sound, sends completion for the main quest found by static id,
			// and sets NORMAL. It then either restores the bars or enters a story scene.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_MAIN_FINISH)
			{
				Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_QUESTCOMPLETE, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
				int staticNumber5 = Popup_UI_Controller.instance.GetStaticNumber();
				QuestManager.QuestDto mainQuestInfoStaticId = QuestManager.instance.GetMainQuestInfoStaticId(staticNumber5);
				CompleteQuestPacket.instance.CompleteQuestSendMessage(mainQuestInfoStaticId);
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
				QuestMainTable questMainTableOnStaticID = TableManager.instance.GetQuestMainTableOnStaticID(staticNumber5);
				// A next-scene value of 0 means no scene, so the bars are restored. Any other
				// value hides the bars and enters that scene, which returns to the normal game
				// state afterwards.
				if (questMainTableOnStaticID.iNextScene == 0)
				{
					Game_Ui_Controller.instance.TopBar_Down_Button();
					Game_Ui_Controller.instance.MainBar_Up_Button();
					Game_Ui_Controller.instance.LMainBar_View();
				}
				else
				{
					Game_Ui_Controller.instance.SetStoryBackBarView(false);
					Game_Ui_Controller.instance.SetBarView(false);
					Game_Ui_Controller.instance.SetPostBarView(false);
					Game_Ui_Controller.instance.MainBar_Down_Button();
					StoryManager.instance.SetBackGameState(StoryManager.BACKGROUND_GAMESTATE.GAME_NORMAL);
					StoryManager.instance.EnterStory(questMainTableOnStaticID.iNextScene);
				}
				// Only for the quest id that ModuleManager reports for the review prompt. The
				// prompt shows when the quest's exp reward would not reach the next level.
				if (staticNumber5 == ModuleManager.instance.CallDRATADEXGetReviewQuestID())
				{
					// The reward string is split on ';'. Each token is checked by
					// TreasureManager.GetRewardType. For an exp token, the text after its first
					// character is parsed, so a token like X150 gives 150. If several exp tokens
					// exist, the last one wins.
					string[] array = questMainTableOnStaticID.iReward.Split(new char[]
					{
						';'
					});
					int num2 = 0;
					string[] array2 = array;
					for (int l = 0; l < array2.Length; l++)
					{
						TreasureManager.REWARDTYPE rewardType = TreasureManager.instance.GetRewardType(array, l);
						if (rewardType == TreasureManager.REWARDTYPE.REWARD_EXP)
						{
							// Convert.ToInt32 throws if the rest of the token is not a whole
							// number.
							int length = array[l].ToString().Length;
							num2 = System.Convert.ToInt32(array[l].ToString().Substring(1, length - 1));
						}
					}
					int iUserLevel = UserManager.instance.UserInfoValue.iUserLevel;
					// The level table is indexed by level minus 1. For example, a level 3 player
					// reads entry 2: with 400 exp and a 50 exp reward, 450 is below 500 needed, so
					// the review popup opens.
					if (UserManager.instance.UserInfoValue.iUserExp + num2 < TableManager.instance.GetUserLevelTableList()[iUserLevel - 1].iNeedExp)
					{
						ModuleManager.instance.CallDRATADEXReviewPopup();
					}
				}
			}
			// Sub and level quest completion follow the same pattern: completion sound, completion
			// packet for the quest found by static id, NORMAL, and bars restored.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_SUB_FINISH)
			{
				Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_QUESTCOMPLETE, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
				QuestManager.QuestDto subQuestInfoStaticId = QuestManager.instance.GetSubQuestInfoStaticId(Popup_UI_Controller.instance.GetStaticNumber());
				CompleteQuestPacket.instance.CompleteQuestSendMessage(subQuestInfoStaticId);
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
				Game_Ui_Controller.instance.TopBar_Down_Button();
				Game_Ui_Controller.instance.MainBar_Up_Button();
				Game_Ui_Controller.instance.LMainBar_View();
			}
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_LEVEL_FINISH)
			{
				Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_QUESTCOMPLETE, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
				QuestManager.QuestDto levelQusetInfoStaticId = QuestManager.instance.GetLevelQusetInfoStaticId(Popup_UI_Controller.instance.GetStaticNumber());
				CompleteQuestPacket.instance.CompleteQuestSendMessage(levelQusetInfoStaticId);
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
				Game_Ui_Controller.instance.TopBar_Down_Button();
				Game_Ui_Controller.instance.MainBar_Up_Button();
				Game_Ui_Controller.instance.LMainBar_View();
			}
			// The static number is cast to the inflow type enum, and is sent with the long and
			// second static numbers.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.BATTLE_USER_INFO)
			{
				HiddenEnemyPacket.instance.HiddenEnemyPacketSendMessage((NetProcManager.INFLOW_TYPE)Popup_UI_Controller.instance.GetStaticNumber(), Popup_UI_Controller.instance.GetlongStaticNumber(), Popup_UI_Controller.instance.GetSecondStaticNumber());
			}
			// Both delete modes send the removal with the static unit id of the unit held on the
			// controller and false.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UNIT_DELETE || m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.HERO_DELETE)
			{
				RemoveArmyPacket.instance.RemoveArmyPacketSendMessage(Popup_UI_Controller.instance.GetUnitInfo().iStaticUnitId, false);
			}
			// Opens the build menu, sorts the deco building table, creates the building scroll and
			// selects the house and farm tab.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.HUMAN_SHORTAGE)
			{
				Game_Ui_Controller.instance.Set_Open_In_Menu_Bar((int)Game_Ui_Controller.SCROLL_TYPE.MENU_BUILD);
				Total_Scroll_Manager.instance.DecoBuildingTableSort();
				Total_Scroll_Manager.instance.Create_Building_Scroll_Frame(11);
				Game_Ui_Controller.instance.Set_Build_Button_Setting(Game_Ui_Controller.BUILD_TAB.HOUSE_FARM_BUILDING);
			}
			// Restores the main bars, sends the cancel request for the quest's static id and
			// returns to NORMAL.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_DELETE)
			{
				Game_Ui_Controller.instance.MainBar_Up_Button();
				Game_Ui_Controller.instance.LMainBar_View();
				CancelQuestPacket.instance.CancelQuestSendMessage(Popup_UI_Controller.instance.GetStaticNumber());
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
			}
			// For this group of notices, a static number of 5 makes OK quit the application. Any
			// other number does nothing here.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.NO_HAVE_ARMY || m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ITEM_NOT_EQUIP_LOW_LEVEL || m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.NETWORK_ERROR || m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.SUB_QUEST_NO_BUY || m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_SUB_BUY_FINISH || m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.GACHA_LOW_LEVEL)
			{
				if (Popup_UI_Controller.instance.GetStaticNumber() == 5)
				{
					UnityEngine.Application.Quit();
				}
			}
			// Before the gacha is entered, item capacity is checked first, then unit capacity. The
			// first one full opens its limit popup in NORMAL_POPUP. Only when neither is full is
			// the gacha packet sent. The branch always returns.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.FIRST_FRIENDPOINT_INFO)
			{
				ModuleManager.instance.InitItemMaxCheck();
				ModuleManager.instance.ItemUnitMaxCheck(null);
				if (ModuleManager.instance.CheckItemMax())
				{
					GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);
					Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.ITEM_LIMIT_SLOT, 0);
				}
				else if (ModuleManager.instance.CheckUnitMax())
				{
					GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);
					Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.UNIT_LIMIT_SLOT, 0);
				}
				else
				{
					ComeInGachaPacket.instance.ComeInGachaPacketSendMessage(ComeInGachaPacket.GACHPROCESS.GACHABUTTON);
				}
				return;
			}
			// NO_HAVE_ARMY matches both this test and the quit test above, so both blocks run for
			// it.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.NO_HAVE_ARMY || m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.NO_MAKE_MAX_UNIT || m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.NO_MAKE_CLASS_FULL)
			{
				Game_Ui_Controller.instance.MainBar_Up_Button();
				Game_Ui_Controller.instance.LMainBar_View();
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
			}
			// The dialog's slot number minus 1 is used both as the table key and as the slot sent
			// to the server. For example, slot 3 reads entry 2 and sends 2 with its gem price. Too
			// few gems opens GEM_SHORTAGE and returns.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UPGRADE_CENTER_SLOT_OPEN)
			{
				UpgradeCenterSlotTable upgradeCenterSlotTableStaticID = TableManager.instance.GetUpgradeCenterSlotTableStaticID(Popup_UI_Controller.instance.GetStaticNumber() - 1);
				int iOpenSlotGem = upgradeCenterSlotTableStaticID.iOpenSlotGem;
				if (gem < iOpenSlotGem)
				{
					Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE, 0);
					return;
				}
				ExpMaterialSlotPacket.instance.ExpMaterialSlotPacketSendMessage(Popup_UI_Controller.instance.GetStaticNumber() - 1, iOpenSlotGem);
			}
			// Remaining time is total minus passed, truncated to int. For example, 600 minus 150.7
			// gives 449. QuickGemCount turns that into a gem cost. When the gem snapshot covers
			// it, the gems are deducted and the army harvest is accelerated; otherwise the
			// shortage popup opens and the branch returns.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.USE_GEM_ARMY)
			{
				GameObject useGemObject = Popup_UI_Controller.instance.GetUseGemObject();
				int num3 = (int)(useGemObject.GetComponent<ArmyObject>().GetTotalTime() - useGemObject.GetComponent<ArmyObject>().GetPassTime());
				int num4 = Total_Scroll_Manager.instance.QuickGemCount(num3);
				if (gem >= num4)
				{
					Game_Ui_Controller.instance.SetMinusGem(num4);
				}
				else
				{
					Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE, 0);
					GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);
					return;
				}
				NormalGameManager.instance.AccelArmyHarvest(useGemObject);
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
				Popup_UI_Controller.instance.Set_UseGem_Flag(false);
			}
			// The same quick-finish sequence, applied to a FarmObject and the crop harvest.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.USE_GEM_CORP)
			{
				GameObject useGemObject2 = Popup_UI_Controller.instance.GetUseGemObject();
				int num5 = (int)(useGemObject2.GetComponent<FarmObject>().GetTotalTime() - useGemObject2.GetComponent<FarmObject>().GetPassTime());
				int num6 = Total_Scroll_Manager.instance.QuickGemCount(num5);
				if (gem >= num6)
				{
					Game_Ui_Controller.instance.SetMinusGem(num6);
				}
				else
				{
					Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE, 0);
					GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);
					return;
				}
				NormalGameManager.instance.AccelCropHarvest(useGemObject2);
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
				Popup_UI_Controller.instance.Set_UseGem_Flag(false);
			}
			// The same quick-finish sequence, applied to a BizObject and the business harvest.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.USE_GEM_BUSINESS)
			{
				GameObject useGemObject3 = Popup_UI_Controller.instance.GetUseGemObject();
				int num7 = (int)(useGemObject3.GetComponent<BizObject>().GetTotalTime() - useGemObject3.GetComponent<BizObject>().GetPassTime());
				int num8 = Total_Scroll_Manager.instance.QuickGemCount(num7);
				if (gem >= num8)
				{
					Game_Ui_Controller.instance.SetMinusGem(num8);
				}
				else
				{
					Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE, 0);
					GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);
					return;
				}
				NormalGameManager.instance.AccelBizHarvest(useGemObject3);
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
				Popup_UI_Controller.instance.Set_UseGem_Flag(false);
			}
			// Plays the coin or gem sound and sends the buy request for the dialog's static number
			// with 0.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.BUY_CASH || m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.BUY_GEM)
			{
				if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.BUY_CASH)
				{
					Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_COIN, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
				}
				if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.BUY_GEM)
				{
					Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_GEM, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
				}
				BuyCashPodPacket.instance.TestBuyCashPodSendMessage(Popup_UI_Controller.instance.GetStaticNumber(), 0);
				// When the battle type is stage, the shop closes and the game goes back to the
				// story map. The mode is reset here because the return skips the final reset.
				if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE)
				{
					Total_Scroll_Manager.instance.Destroy_Card();
					Game_Ui_Controller.instance.Set_Close_In_Menu_Bar();
					Popup_UI_Controller.instance.SetModeStyle(Popup_UI_Controller.Popup_Mode_Style.POPUP_NORMAL);
					GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_STORYMAP_MODE);
					return;
				}
			}
			// Sends a mail to the single long id held by the dialog, with the localized present
			// text as its message.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.FRIEND_POST_PRESENT)
			{
				System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
				arrayList.Add(Popup_UI_Controller.instance.GetlongStaticNumber());
				SendMailPacket.instance.SendMailPacketSendMessage(arrayList, LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_FRIEND_PRESENT_GET));
			}
			// The refresh cost is deducted on the client without a gem check in this branch. A new
			// sub-quest search is then sent and the quest scroll is rebuilt.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.SUB_QUEST_REFRESH)
			{
				Game_Ui_Controller.instance.SetMinusGem(SettingManager.instance.m_iSubQuestRefreshGem);
				SearchQuestPacket.instance.SearchQuestSendMessage(true);
				Total_Scroll_Manager.instance.Destroy_Card();
				Total_Scroll_Manager.instance.Create_Quest_Scroll_Frame();
			}
			// The grain table's invest coin is deducted on the client, seeding starts for that
			// grain, and the scroll id is stored with 1 and the continuous flag turned on before
			// returning to NORMAL.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.MAKE_CORP)
			{
				int staticNumber6 = Popup_UI_Controller.instance.GetStaticNumber();
				GrainTable grainTableOnStaticId = TableManager.instance.GetGrainTableOnStaticId(staticNumber6);
				Game_Ui_Controller.instance.Set_Close_Out_Menu_Bar();
				Game_Ui_Controller.instance.SetMinusCoin(grainTableOnStaticId.iInvestCoin);
				Game_Ui_Controller.instance.MainBar_Up_Button();
				Game_Ui_Controller.instance.LMainBar_View();
				Total_Scroll_Manager.instance.Destroy_Card();
				ProduceManager.instance.StartFarmSeeding(staticNumber6);
				Game_Ui_Controller.instance.Set_Scroll_Static_ID(staticNumber6, 1);
				Game_Ui_Controller.instance.Set_Continus_Flag(true, 0f);
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
			}
			// Runs the map extension, restores the main bar, closes the menu and scroll, and sets
			// NORMAL.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.MAP_EXTEND)
			{
				Game_Ui_Controller.instance.Menu_Map_Extend();
				Game_Ui_Controller.instance.MainBar_Up_Button();
				Game_Ui_Controller.instance.Set_Close_In_Menu_Bar();
				Total_Scroll_Manager.instance.Destroy_Card();
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
			}
			// Starts placing the chosen building and switches to BUILDING state, so the placement
			// input takes over.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.MAKE_BUILD)
			{
				BuildingManager.instance.SetBuildStart(Popup_UI_Controller.instance.GetStaticNumber());
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.BUILDING);
				Game_Ui_Controller.instance.Set_Close_In_Menu_Bar();
				Total_Scroll_Manager.instance.Destroy_Card();
			}
			// Finds the army unit whose static id matches the dialog's number. The last match wins
			// and the index defaults to 0. The unit is then added to or removed from the setting
			// equip list, depending on the mode.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.INVEN_UNIT_EQUIP || m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.INVEN_UNIT_UNEQUIP)
			{
				System.Collections.Generic.List<ArmyManager.UnitDto> armyUnitList = ArmyManager.instance.GetArmyUnitList();
				int num9 = 0;
				for (int m = 0; m < armyUnitList.Count; m++)
				{
					if (armyUnitList[m].iStaticUnitId == Popup_UI_Controller.instance.GetStaticNumber())
					{
						num9 = m;
					}
				}
				if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.INVEN_UNIT_EQUIP)
				{
					Total_Scroll_Manager.instance.Set_Setting_Equip_Unit(armyUnitList[num9], true);
				}
				else
				{
					Total_Scroll_Manager.instance.Set_Setting_Equip_Unit(armyUnitList[num9], false);
				}
			}
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ITEM_SELL)
			{
				int nowInvenItemTab = Total_Scroll_Manager.instance.GetNowInvenItemTab();
				System.Collections.Generic.List<ItemManager.ItemDto> allItemInfoList = ItemManager.instance.m_AllItemInfoList;
				// Every item whose id equals the dialog's long number is sold. Its sell price, as the
				// sell popup shows it (gear from the drop cache, a use item's from its table times
				// the count held), is added to coins on the client right away.
				for (int n = 0; n < allItemInfoList.Count; n++)
				{
					if (allItemInfoList[n].iItemId == Popup_UI_Controller.instance.GetlongStaticNumber())
					{
						// A delay frame is shown for each matched item before its sell request is
						// sent.
						SysComManager.instance.ViewDelayFrame("Popup_UI_Controller.Popup_Mode_Style.ITEM_SELL");
						ItemInvenFuncPacket.instance.ItemInvenFuncPacketSendMessage(allItemInfoList[n].iStaticItemId, allItemInfoList[n].iItemId, ItemInvenFuncPacket.INSTALL_STATE.SELL);
						// For example, a use item held 3 times with a table sell price of 10
						// credits 30 coins.
						int iSellCoin = (allItemInfoList[n].iStaticItemId > SettingManager.instance.m_ItemCutNumber) ? ItemManager.instance.FindDropItemCacheInfo(allItemInfoList[n].iStaticItemId).iSellCoin : TableManager.instance.GetUseItemTableOnStaticId(allItemInfoList[n].iStaticItemId).iSellCoin * allItemInfoList[n].iItemNumber;
						Game_Ui_Controller.instance.SetPlusCoin(iSellCoin);
					}
				}
			}
			// Rebuilds the story unit setup screen: it clears cards and menus, reloads the equip
			// list, opens the soldier setting menu for the dialog's long id, creates the friend
			// and equip frames, then enters VIEW_FRIEND_UNIT_SETTING.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.STORY_INIT)
			{
				Ui_Link.instance.Destroy_Card();
				Total_Scroll_Manager.instance.Destroy_Card();
				Game_Ui_Controller.instance.Set_Close_In_Menu_Bar();
				Game_Ui_Controller.instance.Reset_Setting_Scroll();
				Total_Scroll_Manager.instance.Setting_Unit_EquipList(ArmyManager.instance.GetUnitInfoEquipList());
				Game_Ui_Controller.instance.Set_Open_Out_Menu_Bar((int)Game_Ui_Controller.SCROLL_TYPE.MENU_STORY_SOLDIER_SETTING, Popup_UI_Controller.instance.GetlongStaticNumber(), null);
				Total_Scroll_Manager.instance.Create_Setting_Friend_Scroll_Frame();
				Total_Scroll_Manager.instance.Destroy_Unit_Setting_EquipImage();
				Total_Scroll_Manager.instance.Create_Unit_Setting_Equip_Frame(5);
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_FRIEND_UNIT_SETTING);
			}
			// The friend request and removal each send their packet with the dialog's long id,
			// then close the card again.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.FRIEND_ALLIANCE_ADD)
			{
				RequestFriendPacket.instance.RequestFriendPacketSendMessage(Popup_UI_Controller.instance.GetlongStaticNumber());
				Ui_Link.instance.Destroy_Popup_Card();
			}
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.FRIEND_ALLIANCE_DELETE)
			{
				RemoveFriendPacket.instance.RemoveFriendPacketSendMessage(Popup_UI_Controller.instance.GetlongStaticNumber());
				Ui_Link.instance.Destroy_Popup_Card();
			}
			// Every mode that reaches this point refreshes the tutorial while tutorial mode is on.
			if (Tutorial.instance.Tutorial_Mode_Flag())
			{
				Tutorial.instance.RefreshTutorialMode();
			}
			// The exit dialog kept its card at the generic close, and here it hands off to the
			// Android exit routine.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.GAME_EXIT_MOREGAMES)
			{
				AndroidBackBtnManager.instance.AndroidGameExit();
			}
			// This test reads the controller's current mode, not the copy. A branch above that
			// changed the controller's mode can therefore turn this test on or off.
			if (Popup_UI_Controller.instance.GetModeStyle() == Popup_UI_Controller.Popup_Mode_Style.EVENT_COMPLEXBOX_PURCHASE)
			{
				// With no product id set, no purchase starts, but the card still closes and the
				// game returns to NORMAL.
				if (m_iStaticProductID != 0)
				{
					bool flag3 = true;
					CashManager.CashProductDto cashInfoItemID = CashManager.instance.GetCashInfoItemID(m_iStaticProductID);
					// An unknown product id shows alert 8003 and starts no purchase.
					if (cashInfoItemID == null)
					{
						SysComManager.instance.ViewAlertFrame(8003, SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON, SysComManager.ALERTERROR_TYPE.INAPPERROR);
					}
					else
					{
						// The totals after the grant are checked against the caps. For example,
						// 9,900 coins plus 200 against a cap of 10,000 ends the in-app session,
						// shows alert 8005 and blocks the purchase.
						int num10 = Game_Ui_Controller.instance.GetCoin() + cashInfoItemID.iRealGiveCoin;
						int num11 = Game_Ui_Controller.instance.GetGem() + cashInfoItemID.iRealGiveGem;
						if (num10 > SettingManager.instance.m_iMaxCoin || num11 > SettingManager.instance.m_iMaxGem)
						{
							ModuleManager.instance.CallDRATADEXInAppEnd();
							SysComManager.instance.ViewAlertFrame(8005, SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON, SysComManager.ALERTERROR_TYPE.INAPPERROR);
							flag3 = false;
						}
						// The purchase starts only when no resend is pending and the caps allow
						// it. The resend and switch processes are set first, then the ready packet
						// is sent for the product.
						if (!ModuleManager.instance.CallDRATADEXInAppResendCheck() && flag3)
						{
							ModuleManager.instance.CallDRATADEXInAppResendProcess(true);
							ModuleManager.instance.CallDRATADEXInAppSwitchProcess(true);
							ReadyCashPodPacket.instance.ReadyCashPodPacketSendMessage(m_iStaticProductID);
						}
					}
				}
				// Closes the card, plays the OK sound again and returns to NORMAL with the bars
				// restored. The return skips the final mode reset and the closing calls.
				Ui_Link.instance.Destroy_Popup_Card();
				Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONOK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
				Game_Ui_Controller.instance.MainBar_Up_Button();
				Game_Ui_Controller.instance.LMainBar_View();
				return;
			}
			// Destroys the popup timer object that the rank shop timer notice used.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.RANK_SHOP_TIMER_INFO)
			{
				TimerManager.instance.DestroyPopupTimerObj();
			}
			// Marks last week's reward as received, then rebuilds the Taren reward list and shows
			// it. The Lorensia mode below does the same with its own list.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.RANKINGREWARD_TAREN)
			{
				SysComManager.instance.ViewDelayFrame("PopupOk Popup_Mode_Style.RANKINGREWARD_TAREN");
				RankingManager.instance.SetLastWeekRewardSuccess();
				RankingManager.instance.DestroyRankRewardList_Taren();
				RankingManager.instance.RankRewardScroll_Taren();
				RankingManager.instance.ShowRankReward();
			}
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.RANKINGREWARD_LORENSIA)
			{
				SysComManager.instance.ViewDelayFrame("PopupOk Popup_Mode_Style.RANKINGREWARD_LORENSIA");
				RankingManager.instance.SetLastWeekRewardSuccess();
				RankingManager.instance.DestroyRankingRewardList_Lorensia();
				RankingManager.instance.RankRewardScroll_Lorensia();
				RankingManager.instance.ShowRankReward();
			}
			// When the reward was already taken, it is still marked as received and the reward
			// view is shown, without rebuilding a list.
			if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.RANKINGREWARD_ALREADY)
			{
				RankingManager.instance.SetLastWeekRewardSuccess();
				RankingManager.instance.ShowRankReward();
			}
			// Puts the dialog back in its default mode so the next popup does not inherit this
			// one's follow-up. Only branches that did not return reach here.
			Popup_UI_Controller.instance.SetModeStyle(Popup_UI_Controller.Popup_Mode_Style.POPUP_NORMAL);
		}
		else
		{
			// While pushing is disabled, a press gives only audible feedback, with no mode
			// handling.
			Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_WARNING, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		}
		// Runs after both paths unless a branch returned: the back style is cleared and the
		// Android back-button index is reinitialised.
		Popup_UI_Controller.instance.SetPopupBackStyle(Popup_UI_Controller.POPUPBACKSTYLE.NONE);
		AndroidBackBtnManager.instance.SetBtnIdxInit();
	}

	/// <summary>
	/// Enables or disables the OK action. While disabled, OnClick only plays the warning sound.
	/// </summary>
	public void SetPushSetting(bool Flag)
	{
		m_bPush = Flag;
	}

	/// <summary>
	/// Stores the event product id that the event box purchase branch reads. The value 0 makes that
	/// branch skip the purchase.
	/// </summary>
	public void Set_EventBuyItem(int iStaticProductID)
	{
		m_iStaticProductID = iStaticProductID;
	}
}
