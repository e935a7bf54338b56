/*
 * Builds and fills the notice popup for a given Popup_Mode_Style. It plays an open sound, applies
 * the mode style, then clones one of three frame templates from Ui_Link under the shared popup
 * frame and registers the clone through Set_Popup_Card. HUB_LOGIN_SUCCESS, UC_METERIAL_INFO and
 * TOWER_STAGE_INFO share the info frame: each switches on one numbered section and fills its
 * labels from settings, tower tables, item data or upgrade data. HUB_LOGIN_POPUP uses the hub
 * login frame, and every other mode writes one message into the plain notice frame's
 * _Title_Contents label. Filling walks every child transform of the clone and matches on object
 * names, so the templates' child names are part of the contract. The optional lID means something
 * different per mode: a tower stage id, a use item id, a mail id, a user id, a value compared with
 * mastery levels, or a text argument.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class Popup_UI_Controller : MonoBehaviour 
{	
	// 팝업 UI 시작 함수
	public void Set_Notice_Info(Popup_Mode_Style Popup_Mode, long lID = 0)
	{
        // The open sound plays on the main channel for every mode. This includes HUB_LOGIN_POPUP
        // in a game state where no card ends up being created.
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_NORAMLOPEN, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		// All three branches parent their clone under this one frame.
		GameObject Popup_Frame = Ui_Link.instance.m_Popup_Frame;
		// Mode styling is applied first, before the branch below picks a frame template for the
		// same mode.
		SetModeStyle(Popup_Mode);
		// UI 정보 갱신
		if(Popup_Mode == Popup_Mode_Style.HUB_LOGIN_SUCCESS || Popup_Mode == Popup_Mode_Style.UC_METERIAL_INFO || Popup_Mode == Popup_Mode_Style.TOWER_STAGE_INFO)
		{
			// The three info modes share one template. Its numbered sections 0_Hub to
			// 5_Clear_Result_info are toggled per mode so that exactly one of them is shown.
			GameObject Popup_Notice_Info_Frame = Ui_Link.instance.m_Popup_Notice_Info_Frame;
			// The clone starts at a near-zero position and rotation. Its placement is then
			// replaced by the template's local position and scale once it has a parent.
			GameObject Notice = (GameObject)GameObject.Instantiate(Popup_Notice_Info_Frame , new Vector3(0,0,0.0001f),Quaternion.Euler(0,0,0.0001f));
			// Assigning transform.parent keeps the world position, so the local position and scale
			// are copied from the template afterwards. This puts the clone where the template sits
			// inside its own parent.
			Notice.transform.parent = Popup_Frame.transform;
			Notice.transform.localPosition = Popup_Notice_Info_Frame.gameObject.transform.localPosition;
			Notice.transform.localScale = Popup_Notice_Info_Frame.gameObject.transform.localScale;
			// The clone is handed to Ui_Link before any of its labels are filled; the filling
			// below only changes the clone's children.
			Ui_Link.instance.Set_Popup_Card(Notice);
			// Passing true includes inactive children, which is needed because the section to
			// switch on may start inactive. The array also contains the clone's own root
			// transform.
			Transform[] Child = Notice.GetComponentsInChildren<Transform>(true);
			// Each child is checked against every name handled for the current mode. A name that
			// appears more than once in the template gets the same treatment each time.
			foreach(Transform item in Child)
			{
				// Shows only the hub section and fills the title and info text keys. The _present
				// label shows SettingManager's hub login bonus, so a bonus of 50 reads "*50".
				if(Popup_Mode == Popup_Mode_Style.HUB_LOGIN_SUCCESS)
				{
					if(item.name == "0_Hub")
					{
						item.gameObject.SetActive(true);
					}
					if(item.name == "1_Social_info")
					{
						item.gameObject.SetActive(false);
					}
					if(item.name == "2_Download_info")
					{
						item.gameObject.SetActive(false);
					}
					if(item.name == "3_Upgrade_Center_info")
					{
						item.gameObject.SetActive(false);
					}
					if(item.name == "4_Upgrade_Item")
					{
						item.gameObject.SetActive(false);
					}
					if(item.name == "5_Clear_Result_info")
					{
						item.gameObject.SetActive(false);
					}
					if(item.name == "_title")
					{
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_POPUP_GALRAREX_HUB_SUBJECT);
					}
					if(item.name == "_info")
					{
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_HUB_LOGIN_SUCCESS_TEXT);
					}
					if(item.name == "_present")
					{
						item.GetComponent<UILabel>().text = "*"+SettingManager.instance.m_iHubLoginBonus.ToString();
					}
				}
				// The tower mode looks up the stage tower row for (int)lID many times, always with
				// the same id, so every label describes the same stage. A long lID outside the int
				// range keeps only its low 32 bits in that cast.
				if(Popup_Mode == Popup_Mode_Style.TOWER_STAGE_INFO)
				{
					if(item.name == "0_Hub")
					{
						item.gameObject.SetActive(false);
					}
					if(item.name == "1_Social_info")
					{
						item.gameObject.SetActive(false);
					}
					if(item.name == "2_Download_info")
					{
						item.gameObject.SetActive(false);
					}
					if(item.name == "3_Upgrade_Center_info")
					{
						item.gameObject.SetActive(false);
					}
					if(item.name == "4_Upgrade_Item")
					{
						item.gameObject.SetActive(false);
					}
					if(item.name == "5_Clear_Result_info")
					{
						item.gameObject.SetActive(true);
					}
					if(item.name == "_title")
					{
						// The stage name is written as raw text, so the localized font is applied
						// separately right after it.
						item.GetComponent<UILabel>().text =TableManager.instance.GetStageTowerTableStaticID((int)lID).szName;
						LocalizeManager.instance.SetLaocalizeFont(item.gameObject);
					}
					if(item.name == "face_img")
					{
						// szStageImage is converted to an int and used as a unit table key. The
						// resulting unit supplies the hero face drawn by ArmyManager.
						UnitTable HeroFace = TableManager.instance.GetUnitTableOnStaticId(Convert.ToInt32(TableManager.instance.GetStageTowerTableStaticID((int)lID).szStageImage));
						ArmyManager.instance.HeroFace_Setting(HeroFace,item.gameObject ,false );
					}
					if(item.name == "_wave")
					{
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_TOWER_WAVE_COUNT);
					}
					if(item.name == "_info")
					{
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_TOWER_GET_SUB_REWARD);
					}
					if(item.name == "_score")
					{
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_TOWER_BEST_SCORE);
					}
					if(item.name == "_score_info")
					{
						// The best score comes from the player's stage record in
						// StageTowerManager, not from the table row.
						item.GetComponent<UILabel>().text = StageTowerManager.instance.GetStageDtoStaticID((int)lID).iScore.ToString();
					}
					// Builds up to three option lines from szStageString1 to szStageString3. Each
					// line is formatted with its matching iOptionParam and is added only when that
					// param is positive. A line gets a trailing newline only when the next param
					// is also positive. With params 5, 10 and 0, the text is String1 formatted
					// with 5, a newline, then String2 formatted with 10, and nothing after it.
					if(item.name == "_info_text")
					{
						string Attribute = string.Empty;
						// When iOptionParam1 is 0 or negative, the first line is skipped entirely,
						// and the text starts with the second or third option.
						if(TableManager.instance.GetStageTowerTableStaticID((int)lID).iOptionParam1 >0)
						{
							string Option = TableManager.instance.GetStageTowerTableStaticID((int)lID).szStageString1;
							if(TableManager.instance.GetStageTowerTableStaticID((int)lID).iOptionParam2 >0)
							{
								Attribute += string.Format(Option ,TableManager.instance.GetStageTowerTableStaticID((int)lID).iOptionParam1)+"\n";
							}
							else
							{
								Attribute += string.Format(Option ,TableManager.instance.GetStageTowerTableStaticID((int)lID).iOptionParam1);
							}
						}
						
						if(TableManager.instance.GetStageTowerTableStaticID((int)lID).iOptionParam2 >0)
						{
							string Option = TableManager.instance.GetStageTowerTableStaticID((int)lID).szStageString2;
							if(TableManager.instance.GetStageTowerTableStaticID((int)lID).iOptionParam3 >0)
							{
								Attribute += string.Format(Option ,TableManager.instance.GetStageTowerTableStaticID((int)lID).iOptionParam2)+"\n";
							}
							else
							{
								Attribute += string.Format(Option ,TableManager.instance.GetStageTowerTableStaticID((int)lID).iOptionParam2);
							}
						}
						if(TableManager.instance.GetStageTowerTableStaticID((int)lID).iOptionParam3 >0)
						{
							string Option = TableManager.instance.GetStageTowerTableStaticID((int)lID).szStageString3;
							Attribute += string.Format(Option ,TableManager.instance.GetStageTowerTableStaticID((int)lID).iOptionParam3);
						}
						// Attribute stays empty when all three params are 0 or less, which clears
						// the label.
						item.GetComponent<UILabel>().text =Attribute;
						LocalizeManager.instance.SetLaocalizeFont(item.gameObject);
					}
					if(item.name == "_level")
					{
						// iEnemyTip is a ';' separated string whose second field is shown as the
						// monster level, so "3;25" shows "@25". The string needs at least two
						// fields, or indexing [1] throws IndexOutOfRangeException.
						string[] EnemyTip = TableManager.instance.GetStageTowerTableStaticID((int)lID).iEnemyTip.Split(';');
						string Monster_Level = EnemyTip[1].ToString();
						item.GetComponent<UILabel>().text = "@"+Monster_Level.ToString();
					}
					// The children slot1 to slot3 take the first three entries of iShowDroplist in
					// order. Whenever those slot names exist, the list needs at least three ';'
					// separated entries.
					for(int i = 0; i<3; i++)
					{
						if(item.name == "slot"+(i+1).ToString())
						{
							// Each entry is one letter followed by a number: the letter picks the
							// reward field and type, and the digits become howmany. "c500" gives
							// iCoin 500 with iRewardType 1. "i1234" gives item id 1234 with count
							// and mastery 1 and iRewardType 20.
							string[] DropList = TableManager.instance.GetStageTowerTableStaticID((int)lID).iShowDroplist.Split(';');
							string list_item = DropList[i].ToString();
							int list_item_number = list_item.ToString().Length;
							string itemitem = list_item.ToString().Substring(0,1);
							// Substring(1, length - 1) takes everything after the first character.
							// A one-letter entry leaves an empty string, which Convert.ToInt32
							// rejects with a FormatException.
							int howmany = Convert.ToInt32(list_item.ToString().Substring(1,list_item_number -1));
							// A letter outside the handled set leaves the new RewardDto at its
							// defaults, and it is still passed to SetRewardBox.
							TreasureManager.RewardDto rewardinfo = new TreasureManager.RewardDto();
							if(itemitem == "i")
							{
								rewardinfo.item.iStaticItemId = howmany;
								rewardinfo.item.iItemNumber =1;
								rewardinfo.item.iItemMastery=1;
								rewardinfo.iRewardType = 20;
							}
							if(itemitem == "u")
							{
								rewardinfo.unit.iStaticUnitId = howmany;
								rewardinfo.unit.iUnitMastery=1;
								rewardinfo.iRewardType = 21;
							}
							if(itemitem == "c")
							{
								rewardinfo.iCoin = howmany;
								rewardinfo.iRewardType = 1;
							}
							if(itemitem == "g")
							{
								rewardinfo.iGem = howmany;
								rewardinfo.iRewardType = 2;
							}
							if(itemitem == "m")
							{
								rewardinfo.iMana =howmany;
								rewardinfo.iRewardType = 3;
							}
							if(itemitem == "e")
							{
								rewardinfo.iExp =howmany;
								rewardinfo.iRewardType = 4;
							}
							if(itemitem == "p")
							{
								rewardinfo.iCoupon =howmany;
								rewardinfo.iRewardType = 10;
							}
							if(itemitem == "f")
							{
								rewardinfo.iFriendshipPoint =howmany;
								rewardinfo.iRewardType = 11;
							}
							if(itemitem == "h")
							{
								rewardinfo.iTrophy =howmany;
								rewardinfo.iRewardType = 12;
							}
							// TreasureManager draws the reward into this slot object from the
							// filled RewardDto.
							TreasureManager.instance.SetRewardBox(item.gameObject,rewardinfo);
						}
					}
					// The wave count is read straight from the table's iWaveNum.
					if(item.name == "_wave_info")
					{
						item.GetComponent<UILabel>().text = TableManager.instance.GetStageTowerTableStaticID((int)lID).iWaveNum.ToString();
					}
					if(item.name == "attribute")
					{
						// The first field of iEnemyTip selects which of icon_attribute0 to
						// icon_attribute4 is shown: type 1 shows icon_attribute0 and type 3 shows
						// icon_attribute2. Any value other than 1 to 5 leaves all five icons as
						// the template has them.
						string[] EnemyTip = TableManager.instance.GetStageTowerTableStaticID((int)lID).iEnemyTip.Split(';');
						int Monster_Type = Convert.ToInt32(EnemyTip[0].ToString());
						// Searching only this child's own subtree limits the icon name matches to
						// the attribute group.
						Transform[] arr = item.GetComponentsInChildren<Transform>(true);
						foreach(Transform obj in arr)
						{
							if(Monster_Type ==1)
							{
								if(obj.name == "icon_attribute0")
								{
									obj.gameObject.SetActive(true);
								}
								if(obj.name == "icon_attribute1")
								{
									obj.gameObject.SetActive(false);
								}
								if(obj.name == "icon_attribute2")
								{
									obj.gameObject.SetActive(false);
								}
								if(obj.name == "icon_attribute3")
								{
									obj.gameObject.SetActive(false);
								}
								if(obj.name == "icon_attribute4")
								{
									obj.gameObject.SetActive(false);
								}
							}
							else if(Monster_Type == 2)
							{
								if(obj.name == "icon_attribute0")
								{
									obj.gameObject.SetActive(false);
								}
								if(obj.name == "icon_attribute1")
								{
									obj.gameObject.SetActive(true);
								}
								if(obj.name == "icon_attribute2")
								{
									obj.gameObject.SetActive(false);
								}
								if(obj.name == "icon_attribute3")
								{
									obj.gameObject.SetActive(false);
								}
								if(obj.name == "icon_attribute4")
								{
									obj.gameObject.SetActive(false);
								}
							}
							else if(Monster_Type == 3)
							{
								if(obj.name == "icon_attribute0")
								{
									obj.gameObject.SetActive(false);
								}
								if(obj.name == "icon_attribute1")
								{
									obj.gameObject.SetActive(false);
								}
								if(obj.name == "icon_attribute2")
								{
									obj.gameObject.SetActive(true);
								}
								if(obj.name == "icon_attribute3")
								{
									obj.gameObject.SetActive(false);
								}
								if(obj.name == "icon_attribute4")
								{
									obj.gameObject.SetActive(false);
								}
							}
							else if(Monster_Type == 4)
							{
								if(obj.name == "icon_attribute0")
								{
									obj.gameObject.SetActive(false);
								}
								if(obj.name == "icon_attribute1")
								{
									obj.gameObject.SetActive(false);
								}
								if(obj.name == "icon_attribute2")
								{
									obj.gameObject.SetActive(false);
								}
								if(obj.name == "icon_attribute3")
								{
									obj.gameObject.SetActive(true);
								}
								if(obj.name == "icon_attribute4")
								{
									obj.gameObject.SetActive(false);
								}
							}
							else if(Monster_Type == 5)
							{
								if(obj.name == "icon_attribute0")
								{
									obj.gameObject.SetActive(false);
								}
								if(obj.name == "icon_attribute1")
								{
									obj.gameObject.SetActive(false);
								}
								if(obj.name == "icon_attribute2")
								{
									obj.gameObject.SetActive(false);
								}
								if(obj.name == "icon_attribute3")
								{
									obj.gameObject.SetActive(false);
								}
								if(obj.name == "icon_attribute4")
								{
									obj.gameObject.SetActive(true);
								}
							}
						}
					}
					if(item.name == "grade")
					{
						// An iStageLevel from 1 to 5 turns on the matching _grade_N and hides the
						// other four. A value outside that range hides all five.
						int grade_idx = TableManager.instance.GetStageTowerTableStaticID((int)lID).iStageLevel;
						Transform[] arr = item.GetComponentsInChildren<Transform>(true);
						foreach(Transform obj in arr)
						{	
							if(obj.name == "_grade_1")
							{
								if(grade_idx == 1)
								{
									obj.gameObject.SetActive(true);
								}
								else
									obj.gameObject.SetActive(false);
							}
							if(obj.name == "_grade_2")
							{
								if(grade_idx == 2)
								{
									obj.gameObject.SetActive(true);
								}else
									obj.gameObject.SetActive(false);
							}
							if(obj.name == "_grade_3")
							{
								if(grade_idx == 3)
								{
									obj.gameObject.SetActive(true);
								}else
									obj.gameObject.SetActive(false);

							}
							if(obj.name == "_grade_4")
							{
								if(grade_idx == 4)
								{
									obj.gameObject.SetActive(true);
								}else
									obj.gameObject.SetActive(false);
							}
							if(obj.name == "_grade_5")
							{
								if(grade_idx == 5)
								{
									obj.gameObject.SetActive(true);
								}else
									obj.gameObject.SetActive(false);
							}
						}
					}
				}
				// Material info mode treats lID as a use item static id, and uses it for the text
				// key, the icon, the table name and the owned count.
				if(Popup_Mode == Popup_Mode_Style.UC_METERIAL_INFO)
				{	
					if(item.name == "0_Hub")
					{
						item.gameObject.SetActive(false);
					}
					if(item.name == "1_Social_info")
					{
						item.gameObject.SetActive(false);
					}
					if(item.name == "2_Download_info")
					{
						item.gameObject.SetActive(false);
					}
					if(item.name == "3_Upgrade_Center_info")
					{
						item.gameObject.SetActive(true);
					}
					if(item.name == "4_Upgrade_Item")
					{
						item.gameObject.SetActive(false);
					}
					if(item.name == "5_Clear_Result_info")
					{
						item.gameObject.SetActive(false);
					}
					if(item.name == "_info")
					{
						// lID itself is passed here as the localization key, not a String_Define
						// constant.
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , (int)lID);
					}
					if(item.name == "0_icon")
					{
						// A fresh ItemDto with only the static id set is what SetItemCaseImage
						// receives to draw the icon.
						ItemManager.ItemDto NewItem = new ItemManager.ItemDto();
						NewItem.iStaticItemId = (int)lID;
						ItemManager.instance.SetItemCaseImage(item.gameObject ,NewItem ,0,false,0);
					}
					if(item.name == "_title")
					{
						UseItemTable tableinfo = TableManager.instance.GetUseItemTableOnStaticId((int)lID);
						item.GetComponent<UILabel>().text=tableinfo.szName;
						
						LocalizeManager.instance.SetLaocalizeFont(item.gameObject);
					}
					if(item.name == "_counter")
					{
						// The counter shows owned against required. The owned amount comes from
						// the player's item list and the required amount from the hero growth
						// entry for the same id, so 3 owned with iCount 10 reads "3/10".
						UnitUpgradeManager.HeroGrowthList UC_Info= UnitUpgradeManager.instance.GetHeroGrowthInfo((int)lID);
						int My_number = 0;
						List<ItemManager.ItemDto> ItemList = ItemManager.instance.m_AllItemInfoList;
						// The loop does not stop on a match, so when the id appears in several
						// entries the last one's count is shown. With no match, the owned count
						// stays 0.
						for(int i = 0; i<ItemList.Count; i++)
						{
							if(ItemList[i].iStaticItemId == (int)lID)
							{
								My_number = ItemList[i].iItemNumber;
							}
						}
						item.GetComponent<UILabel>().text= My_number.ToString()+"/"+UC_Info.iCount.ToString();
					}
				}
			}
			// All three info modes finish with the one-button back style.
			SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);
		}
		// 로그인 보상 요청 띄우기
		else if(Popup_Mode == Popup_Mode_Style.HUB_LOGIN_POPUP)
		{
			// The login reward card is built only while the game state is MAINUI, SUB_MENU or
			// VIEW_FRIEND. In any other state no card is created, but the two-button back style
			// below is still applied.
			if( GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.MAINUI ||
			    GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.SUB_MENU ||
			    GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND) 
            {
                GameObject _hubLoginFrame = Ui_Link.instance.m_Popup_Hub_Login_Frame;
                GameObject Notice = (GameObject)GameObject.Instantiate(
                                             _hubLoginFrame, 
                                             new Vector3(0f,0f,0.0001f),
                                             Quaternion.Euler(0f,0f,0.0001f));
                // The same parent-then-copy-local steps as the info frame place this clone under
                // the popup frame.
                Notice.transform.parent = Popup_Frame.transform;
                Notice.transform.localPosition = _hubLoginFrame.gameObject.transform.localPosition;
                Notice.transform.localScale = _hubLoginFrame.gameObject.transform.localScale;
                Ui_Link.instance.Set_Popup_Card(Notice);
                Transform[] Child = Notice.GetComponentsInChildren<Transform>(true);
                foreach (Transform item in Child)
                {
                    if (item.name == "_title")
                    {
                        LocalizeManager.instance.SetLocalTextKey(item.gameObject, String_Define.T_String.TB_HUB_LOGIN_TEXT);
                    }
                    if (item.name == "Label_(info)")
                    {
						// The hub login bonus is passed as a format argument both to this info
						// label and to the _result_gem label.
						LocalizeManager.instance.SetLocalTextKey(item.gameObject, String_Define.T_String.TB_HUB_LOGIN_POPUP_TEXT,SettingManager.instance.m_iHubLoginBonus.ToString());
                    }
					if (item.name == "Label_(info)2")
                    {
						LocalizeManager.instance.SetLocalTextKey(item.gameObject, String_Define.T_String.TB_GUESTLOGIN_NOW_USER_PRESENT);
                    }
					if (item.name == "_result_gem")
                    {
                        LocalizeManager.instance.SetLocalTextKey(item.gameObject, String_Define.T_String.TB_POPUP_REWARD_TEXT ,SettingManager.instance.m_iHubLoginBonus.ToString());
                    }
                }
			}

			// This branch uses two buttons, while the other two branches use one.
			SetPopupBackStyle(POPUPBACKSTYLE.TWOBUTTON);
		}
		//기타 팝업 function 
		else
		{
			// Every remaining mode uses the plain notice frame and fills a single title label. The
			// exception is the story hero battle mode, which handles its own children.
			GameObject Popup_Notice_Frame = Ui_Link.instance.m_Popup_Notice_Frame;
			GameObject Notice = (GameObject)GameObject.Instantiate(Popup_Notice_Frame , new Vector3(0f,0f,0.0001f),Quaternion.Euler(0f,0f,0.0001f));
			Notice.transform.parent = Popup_Frame.transform;
			Notice.transform.localPosition = Popup_Notice_Frame.gameObject.transform.localPosition;
			Notice.transform.localScale = Popup_Notice_Frame.gameObject.transform.localScale;
			Ui_Link.instance.Set_Popup_Card(Notice);
			// lID is kept in m_long_Static_Number before the children are walked. The
			// SKILL_TAB_OPEN_LOW_LEVEL case below compares this field, not lID, with the mastery
			// levels.
			m_long_Static_Number = lID;
			SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);
			
			Transform[] Child = Notice.GetComponentsInChildren<Transform>(true);
			foreach(Transform item in Child)
			{
				// This mode shows scenario_hero_wars, hides Scale, and fills _info using the gate
				// open setting. The continue skips the _Title_Contents handling for every child,
				// so that label keeps the template text.
				if(Popup_Mode == Popup_Mode_Style.STORY_HERO_BATTLE_LOW_LEVEL)
				{
					if(item.name == "scenario_hero_wars")
					{
						item.gameObject.SetActive(true);
					}
					if(item.name == "Scale")
					{
						item.gameObject.SetActive(false);
					}
					if(item.name == "_info")
					{
						LocalizeManager.instance.SetLocalTextKey(item.gameObject, String_Define.T_String.TB_STORY_HERO_BATTLE_LOW_LEVEL,SettingManager.instance.m_iGateOpen);
					}
					continue;
				}
				// Each mode below writes one localized message into _Title_Contents. A mode with
				// no matching branch leaves the template text unchanged.
				if(item.name == "_Title_Contents")
				{
					if(Popup_Mode == Popup_Mode_Style.PVP_LOW_LEVEL)
					{
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_PVP_IN_LEVEL_LOW);
					}
					else if(Popup_Mode == Popup_Mode_Style.FRIEND_INVITE_REWARD)
					{
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_FRIEND_INVITE_REWARD);
					}
					else if(Popup_Mode == Popup_Mode_Style.FRIEND_NOT_FIND)
					{
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_FRIEND_NOT_FIND);
					}
					else if(Popup_Mode == Popup_Mode_Style.FRIEND_HAVE_FRIEND)
					{
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_FRIEND_HAVE_FRIEND);
					}
					else if(Popup_Mode == Popup_Mode_Style.FRIEND_ADD_USER_OVER)
					{
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_FRIEND_INVITE_MAX);
					}
					else if(Popup_Mode == Popup_Mode_Style.FRIEND_ADD_OTHER_OVER)
					{
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_FRIEND_USER_INVITE_MAX);
					}
					else if(Popup_Mode == Popup_Mode_Style.SLOT_PLUS_SUCCESS)
					{
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_SLOT_PLUS_SUCCESS);
					}
					else if(Popup_Mode == Popup_Mode_Style.COMING_SOON)
					{
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_COMING_SOON);
					}
					else if(Popup_Mode ==  Popup_Mode_Style.NO_MAKE_UNIT)
					{
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_NO_MAKE_UNIT);		
					}
					else if(Popup_Mode == Popup_Mode_Style.NO_MAKE_UC_BUILDING)
					{
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_UC_NO_BUILDING);		
					}
					else if(Popup_Mode == Popup_Mode_Style.FRIEND_FULL)
					{
 						// FRIEND_FULL reuses the invite max text, with the user's friend slot
 						// count as its argument.
 						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_FRIEND_INVITE_MAX,UserManager.instance.UserInfoValue.iFriendSlotNumber);
					}
					else if(Popup_Mode == Popup_Mode_Style.NOT_OPEN_STAGE_NODE)
					{
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_STORY_NOT_OPEN_COMEING_SOON);
					}
					else if(Popup_Mode == Popup_Mode_Style.ITEM_SELL_CHECK)
					{
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_ITEM_SELL_CHECK_POPUP_TEXT);
					}
					else if(Popup_Mode == Popup_Mode_Style.RESET_NOTICE_INFO)
					{
						// The reset notice takes the reset open setting as its text argument.
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_RESET_OPEN_TEXT,SettingManager.instance.m_iResetOpen);
					}
					else if(Popup_Mode == Popup_Mode_Style.ALL_GET_PRESENT_POST)
					{
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_PRESENT_ALL_GET);
					}
					else if(Popup_Mode == Popup_Mode_Style.ITEMENCHANT_MASTERY_MAX)
					{
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_ITEMENCHANT_NORMALENCHANT_MAX_ITEM_TIP);
					}
					else if(Popup_Mode == Popup_Mode_Style.FRIEND_INVITE_SUCCESS)
					{
						// The first entry of the invite success list names the friend to show.
						// That friend is found in the add-check list by social UID, and the text
						// gets the friend's game ID plus the number of other invites. With three
						// successful invites the number shown is 2. An empty invite list, or no
						// UID match, leaves the title unchanged.
						List<DRATADEXHub2Manager.FriendDataInfo> CheckFriendList = FriendManager.instance.GetAddCheckFriendList();
						List<InvFriendPacket.InviteInfo> CheckInviteList = FriendManager.instance.GetInviteSuccessList();
						if(CheckInviteList.Count > 0)
						{
							for(int i = 0; i<CheckFriendList.Count; i++)
							{
								if(CheckFriendList[i].strSocialUID == CheckInviteList[0].szInviteFriendUid)
								{
									LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_FRIEND_INVITE_SUCCESS,CheckFriendList[i].strGameID,(CheckInviteList.Count-1).ToString());
								}
							}
						}
					}
					else if(Popup_Mode == Popup_Mode_Style.POST_GET_FRIEND_ACCEPT)
					{

						List<MailManager.MailDto> PostList = MailManager.instance.GetPostMailList();
						// The mail whose id equals lID supplies the nickname. The match also sends
						// a server push with code 20002 to the mail's sender, and break ends the
						// search after the first match.
						for(int i = 0; i<PostList.Count; i++)
						{
							if(PostList[i].iMailId == lID)
							{
								LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_FRIEND_INVITE_ACCPTE, PostList[i].szNickname);
								ServerPushPacket.instance.ServerPushSendPacket(20002,PostList[i].iFromUserId);
								break;
							}
						}

					}
					else if(Popup_Mode == Popup_Mode_Style.SKILL_SELECT_SAVE)
					{
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_SUB_UNIT);
					}
					else if(Popup_Mode == Popup_Mode_Style.SKILL_UP_OPEN_LOW_LEVEL)
					{
						// m_iMasteryPossibleLv is a ';' separated list, and this popup shows its
						// first entry.
						string MasteryPossibleLv = SettingManager.instance.m_iMasteryPossibleLv;
						string[] MasteryLevels = MasteryPossibleLv.Split(';');
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_SKILL_LOW_LEVEL, MasteryLevels[0].ToString());
					}
					else if(Popup_Mode == Popup_Mode_Style.SKILL_POINT_RESET_NO_SKILL)
					{
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_SKILL_POINT_NOT_USE);
					}
					else if(Popup_Mode == Popup_Mode_Style.SKILL_SELECT_SAVE_NO_SELECT)
					{
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_SUB_BUILD);
					}
					else if(Popup_Mode == Popup_Mode_Style.SKILL_POINT_SHORTAGE)
					{
						
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_SKILL_POINT_SHORTAGE);
					}
					else if(Popup_Mode == Popup_Mode_Style.SKILL_BOUNT_UPGRADE_LOW_GEM)
					{
						
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_SKILL_PLUS_OPTION_LOW_GEM);
					}
					else if(Popup_Mode == Popup_Mode_Style.SKILL_BOUNT_UPGRADE_LOW_ITEM)
					{
						
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_SKILL_PLUS_OPTION_LOW_ITEM);
					}
					else if(Popup_Mode == Popup_Mode_Style.UC_EVOLVE_ITEM_SHORTAGE)
					{
						
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_UC_EVOLVE_ITEM_SHORTAGE);
					}
					else if(Popup_Mode == Popup_Mode_Style.UC_EVOLVE_LEVEL_SHORTAGE)
					{
						
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_UC_EVOLVE_LOW_LEVEL);
					}
					else if(Popup_Mode == Popup_Mode_Style.RANK_SHOP_CONNECT_FAIL)
					{
						
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_RANSHOP_CONNECT_FAIL);
					}
					else if(Popup_Mode == Popup_Mode_Style.RANK_SHOP_REFRESH)
					{
						
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_COMING_SOON);
					}
					else if(Popup_Mode == Popup_Mode_Style.RANKINGREWARD_TAREN)
					{
						
						// Both ranking reward texts take lID itself as their format argument.
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_RANKINGREWARD_TARENARENA,lID);
					}
					else if(Popup_Mode == Popup_Mode_Style.RANKINGREWARD_LORENSIA)
					{
						
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_RANKINGREWARD_LORENSIA,lID);
					}
					else if(Popup_Mode == Popup_Mode_Style.RANKINGREWARDING)
					{
						
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_RANKINGREWARDING);
					}
					else if(Popup_Mode == Popup_Mode_Style.JEWELENCHANT_JEWEL_MAX)
					{
						
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_JEWELENCHANT_JEWEL_MAX);
					}
					else if(Popup_Mode == Popup_Mode_Style.JEWELENCHANT_JEWEL_ALREADY)
					{
						
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_ALREADY_JEWELENCHANT);
					}
					else if(Popup_Mode == Popup_Mode_Style.NORMALENCHANT_METERIAL_MAX)
					{
						
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_NORMALENCHANT_METERIAL_MAX);
					}
					else if(Popup_Mode == Popup_Mode_Style.JEWELENHANT_NOT_OPEN_LEVEL)
					{
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_JEWEOPEN_LEVEL,SettingManager.instance.m_iJewelOpenLevel);
					}
					else if(Popup_Mode == Popup_Mode_Style.ITEM_ENCHANT_SUCCESS_POPUP)
					{ 
						// The success text shows the item name and the failure text shows the
						// bonus rate, both read from ItemEnchancePacket.
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_ITEMENCHANT_SUCCESS_TEXT,ItemEnchancePacket.instance.GetUserItemName());
					}
					else if(Popup_Mode == Popup_Mode_Style.ITEM_ENCHANT_FAIL_POPUP)
					{ 
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_ITEMENCHANT_FAIL_TEXT,ItemEnchancePacket.instance.GetUserBonusRate());
					}
					else if(Popup_Mode == Popup_Mode_Style.JEWEL_RESET_SUCCESS_POPUP)
					{ 
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_JEWELENCHANT_RESET_SUCCESS_TEXT);
					}
					else if(Popup_Mode == Popup_Mode_Style.ITEM_ENCHANT_TUTORIAL_END)
					{ 
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_ITEMENCHANT_TUTORIAL_COMPLETE);
					}
					else if(Popup_Mode == Popup_Mode_Style.FRIEND_ADD)
					{
						// The recommended friend whose user id equals lID supplies the nickname.
						// The break there only ends this inner for loop.
						List<FriendManager.SearchUserDto> RecomendFirendList = FriendManager.instance.GetRecomFriendList();
						for(int i = 0 ; i<RecomendFirendList.Count ; i++)
						{
							if(RecomendFirendList[i].iUserId == lID)
							{
								LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_FRIEND_INVITE_SEND_TEXT,RecomendFirendList[i].szNickname);
								break;

							}
						}

						// The current search result is checked against lID as well, and a match
						// overwrites the text with its nickname. Its break leaves the foreach over
						// the card's children, so no later child of the card is visited.
						FriendManager.SearchUserDto SearchFriendInfo = FriendManager.instance.GetSearchFriendInfo();
						if(SearchFriendInfo.iUserId ==lID)
						{
							LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_FRIEND_INVITE_SEND_TEXT,SearchFriendInfo.szNickname);
							break;
						}

					}
					else if(Popup_Mode == Popup_Mode_Style.SKILL_TAB_OPEN_LOW_LEVEL)
					{
						string MasteryPossibleLv = SettingManager.instance.m_iMasteryPossibleLv;
						string[] MasteryLevels = MasteryPossibleLv.Split(';');
						// With levels "10;20;30" and a stored value of 30, the unit text with "30"
						// is shown, while a stored value of 20 shows the hero text. If the two
						// entries are equal, the hero text is written last and wins. The list
						// needs at least three numeric entries, or the index or the conversion
						// throws.
						if(m_long_Static_Number == Convert.ToInt32(MasteryLevels[2]))
						{
							LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_SKILL_LEVEL_LOW_UNIT, MasteryLevels[2].ToString());
						}
						if(m_long_Static_Number == Convert.ToInt32(MasteryLevels[1]))
						{
							LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_SKILL_LEVEL_LOW_HERO, MasteryLevels[1].ToString());
						}
					}
					else if(Popup_Mode == Popup_Mode_Style.FIREND_PRESENT_SEND_SUCCESS)
					{
						LocalizeManager.instance.SetLocalTextKey(item.gameObject , String_Define.T_String.TB_FRIEND_PRESENT_SEND_SUCCESS);
					}
					else if(Popup_Mode == Popup_Mode_Style.PRESENT_GET)
					{
						// An lID of 0 gets a fixed English text. Any other value is a mail id
						// looked up in the present mail list, and a missing id leaves the label
						// unchanged.
						if(lID == 0) item.GetComponent<UILabel>().text= "All gifts received";
						else
						{
							List<MailManager.MailDto> PostList = MailManager.instance.GetPresentMailList();
							for(int i = 0; i<PostList.Count; i++)
							{
								if(PostList[i].iMailId == lID)
								{
									// The reward type picks the resource name key and the amount
									// field used with TB_PRESENT_GET_TEXT. That text is formatted
									// with the name first and the signed amount second, so 500
									// coins give the coin name and "+500".
									if(PostList[i].reward.iRewardType == 1)
									{
										
										string Coin_Number =	string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_PRESENT_GET_TEXT), 
															LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_COIN),
															"+"+PostList[i].reward.iCoin.ToString());
										item.GetComponent<UILabel>().text=Coin_Number;
										LocalizeManager.instance.SetLaocalizeFont(item.gameObject);
									}
									if(PostList[i].reward.iRewardType == 2)
									{
										string GEM_Number =	string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_PRESENT_GET_TEXT), 
															LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_GEM),
															"+"+PostList[i].reward.iGem.ToString());
										item.GetComponent<UILabel>().text=GEM_Number;
										LocalizeManager.instance.SetLaocalizeFont(item.gameObject);
									}
									if(PostList[i].reward.iRewardType == 11)
									{
										string FriendShip_Number =	string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_PRESENT_GET_TEXT), 
										                       		LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MONTH_JEWEL_FRIENDPOINT),
										                        	"+"+PostList[i].reward.iFriendshipPoint.ToString());
										item.GetComponent<UILabel>().text=FriendShip_Number;
										LocalizeManager.instance.SetLaocalizeFont(item.gameObject);
									}
									if(PostList[i].reward.iRewardType == 3)
									{
										string Mana_Number =	string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_PRESENT_GET_TEXT), 
										                       		LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_MANA),
										                        	"+"+PostList[i].reward.iMana.ToString());
										item.GetComponent<UILabel>().text=Mana_Number;
										LocalizeManager.instance.SetLaocalizeFont(item.gameObject);
									}
									if(PostList[i].reward.iRewardType == 10)
									{
										string Coupon_Number =	string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_PRESENT_GET_TEXT), 
										                       		LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MONTH_JEWEL_COUPON),
										                        	"+"+PostList[i].reward.iCoupon.ToString());
										item.GetComponent<UILabel>().text=Coupon_Number;
										LocalizeManager.instance.SetLaocalizeFont(item.gameObject);
									}
									if(PostList[i].reward.iRewardType == 4)
									{
										string Exp_Number =	string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_PRESENT_GET_TEXT), 
										                       		LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_QUEST_REWARD_EXP),
										                        	"+"+PostList[i].reward.iExp.ToString());
										item.GetComponent<UILabel>().text=Exp_Number;
										LocalizeManager.instance.SetLaocalizeFont(item.gameObject);
									}
									if(PostList[i].reward.iRewardType == 20)
									{
										// drop table
										if(PostList[i].reward.item.iStaticItemId >SettingManager.instance.m_ItemCutNumber)
										{
											ItemManager.DropItemTable DropItem = ItemManager.instance.FindDropItemCacheInfo(PostList[i].reward.item.iStaticItemId);
											string Item_Name = 	string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_PRESENT_GET_TEXT), 
																DropItem.szName,
																string.Empty);
											item.GetComponent<UILabel>().text=Item_Name;
											LocalizeManager.instance.SetLaocalizeFont(item.gameObject);
										}
										else
										{
											UseItemTable ItemTableInfo = TableManager.instance.GetUseItemTableOnStaticId(PostList[i].reward.item.iStaticItemId);
											string Item_Name = 	string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_PRESENT_GET_TEXT), 
																ItemTableInfo.szName,
																string.Empty);
											item.GetComponent<UILabel>().text=Item_Name;
											LocalizeManager.instance.SetLaocalizeFont(item.gameObject);
										}
									}
									if(PostList[i].reward.iRewardType == 21)
									{
										// Unit rewards show the unit's table name with an empty
										// amount, the same way items do.
										UnitTable UnitTableInfo = TableManager.instance.GetUnitTableOnStaticId(PostList[i].reward.unit.iStaticUnitId);
										string Unit_Name = 	string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_PRESENT_GET_TEXT), 
										                          UnitTableInfo.szName,
										                          string.Empty);
										item.GetComponent<UILabel>().text=Unit_Name;
										LocalizeManager.instance.SetLaocalizeFont(item.gameObject);
									}
								}
							}
						}
					}
				}
			}
		}
	}



}
