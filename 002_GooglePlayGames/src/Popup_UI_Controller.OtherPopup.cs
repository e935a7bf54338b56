/*
 * Builds and fills the game's generic popups on top of the shared popup frame held by Ui_Link.
 * Set_Popup_Other clones three frame templates under that frame and stores the caller's IDs. It
 * then hides every content section of the cloned card, turns back on and fills the one section the
 * popup mode needs, and adds OK and Cancel buttons through SetViewButtonMode. SetViewStoryFrame
 * fills the quest story panel instead, while SetPushSetting and SetPushSetting_Move switch the
 * popup buttons on or off and recolor them to match. The stored static numbers are read back
 * through the getters, so they hold whatever the last Set_Popup_Other, SetViewStoryFrame or setter
 * call wrote.
 */
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

public partial class Popup_UI_Controller : MonoBehaviour
{
	/// <summary>
	/// Opens a popup for Popup_Mode on the shared popup frame. Static_Number goes to
	/// Popup_Img_Setting and is used here only by UPGRADE_CENTER_SLOT_OPEN. long_Static_ID is used
	/// only by BATTLE_USER_INFO. Both are also kept in fields for later reads.
	/// </summary>
	public void Set_Popup_Other(Popup_Mode_Style Popup_Mode, int Static_Number,long long_Static_ID = 0)
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_NORAMLOPEN,Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		// 팝업 프레임 설정
		GameObject	objFrame		= Ui_Link.instance.m_Popup_Frame;
		GameObject	objOtherCard	= Ui_Link.instance.m_Popup_Other_Frame;

		// Assigning transform.parent keeps the clone's world position. The next two lines
		// therefore copy the template's local position and scale, so the clone sits where the
		// template sits relative to its own parent. The same three steps repeat for the back frame
		// and the main back frame below.
		GameObject	objChange	= Instantiate(objOtherCard,new Vector3(0,0,0.0001f),Quaternion.Euler(0,0,0.0001f)) as GameObject;
		objChange.transform.parent = objFrame.transform;
		objChange.transform.localPosition = objOtherCard.gameObject.transform.localPosition;
		objChange.transform.localScale = objOtherCard.gameObject.transform.localScale;
		
		GameObject objBackCard = Ui_Link.instance.m_Popup_Back_Frame;

		GameObject objBack = Instantiate(objBackCard,new Vector3(0,0,0.0001f),Quaternion.Euler(0,0,0.0001f)) as GameObject;
		objBack.transform.parent = objFrame.transform;
		objBack.transform.localPosition = objBackCard.gameObject.transform.localPosition;
		objBack.transform.localScale = objBackCard.gameObject.transform.localScale;

		GameObject objBackMainCard = Ui_Link.instance.m_Popup_Main_Back_Frame;

		GameObject objMainBack = Instantiate(objBackMainCard,new Vector3(0,0,0.0001f),Quaternion.Euler(0,0,0.0001f)) as GameObject;
		objMainBack.transform.parent = objFrame.transform;
		objMainBack.transform.localPosition = objBackMainCard.gameObject.transform.localPosition;
		objMainBack.transform.localScale = objBackMainCard.gameObject.transform.localScale;

		// The three clones are handed to Set_Popup_Card in the order they were created.
		Ui_Link.instance.Set_Popup_Card(objChange);
		Ui_Link.instance.Set_Popup_Card(objBack);
		Ui_Link.instance.Set_Popup_Card(objMainBack);

		// Stored before the mode-specific setup so that GetStaticNumber and GetlongStaticNumber
		// return this popup's values. The default long_Static_ID of 0 overwrites any earlier long
		// value.
		m_Static_Number = Static_Number;
		m_long_Static_Number = long_Static_ID;
		SetModeStyle(Popup_Mode);
		Popup_Img_Setting(objChange,Popup_Mode,Static_Number);

		
		{
			// Hides every named content section of the card, including inactive ones, since
			// includeInactive is true. Each mode branch below turns back on only the section it
			// fills, so the branches have to run after this loop or their section would be hidden
			// again.
			Transform[] children = objChange.GetComponentsInChildren<Transform>(true);
			
			foreach(Transform tr in children){
				if(tr.name == "12_Login"){
					tr.gameObject.SetActive(false);
				}
				if(tr.name == "_Title_Contents"){
					tr.gameObject.SetActive(false);
				}
				if(tr.name == "Army"){
					tr.gameObject.SetActive(false);
				}
				if(tr.name == "Map"){
					tr.gameObject.SetActive(false);
				}
				if(tr.name == "Magic_Make"){
					tr.gameObject.SetActive(false);
				}
				if(tr.name == "Magic_Up"){
					tr.gameObject.SetActive(false);
				}
				if(tr.name == "Coin"){
					tr.gameObject.SetActive(false);
				}
				if (tr.name == "Item")
				{
					tr.gameObject.SetActive(false);
				}
				if (tr.name == "Gamble")
				{
					tr.gameObject.SetActive(false);
				}
				if (tr.name == "Option_EXIT")
				{
					tr.gameObject.SetActive(false);
				}
				if (tr.name == "Gem")
				{
					tr.gameObject.SetActive(false);
				}
			}
		}
		
		// Shows the Gem section with the skill point reset cost from SettingManager and its
		// localized text, then adds OK and Cancel buttons and the two-button back style.
		if(Popup_Mode == Popup_Mode_Style.SKILL_POINT_RESET)
		{
			Transform[] children = objChange.GetComponentsInChildren<Transform>(true);
			
			foreach(Transform tr in children){
				if(tr.name == "Gem"){
					tr.gameObject.SetActive(true);
					
					// This search has no includeInactive argument, so it returns the Gem transform
					// itself plus only its active descendants. A text_Gem or _Contents child that
					// is inactive in the prefab is not updated.
					Transform[] children1 = tr.gameObject.GetComponentsInChildren<Transform>();
					foreach(Transform result in children1){
						if(result.name == "text_Gem")
						{
							result.GetComponent<UILabel>().text = SettingManager.instance.m_iSkillPointResetCost.ToString();
						}
						else if(result.name == "_Contents")
						{
							LocalizeManager.instance.SetLocalTextKey(result.gameObject,String_Define.T_String.TB_SKILL_RESET_POPUP);
						}
					}
				}
			}
			SetViewButtonMode(Button_Mode.TWO_BUTTON_OK_CANCEL);
			SetPopupBackStyle(POPUPBACKSTYLE.TWOBUTTON);
		}
		
		// Both slot modes share one cost, m_iAddSlotGem, and one text key, so the two popups look
		// the same.
		if(Popup_Mode == Popup_Mode_Style.ITEM_SLOT_PLUS || Popup_Mode == Popup_Mode_Style.HERO_SLOT_PLUS)
		{
			Transform[] children = objChange.GetComponentsInChildren<Transform>(true);
			
			foreach(Transform tr in children){
				if(tr.name == "Gem"){
					tr.gameObject.SetActive(true);
					
					Transform[] children1 = tr.gameObject.GetComponentsInChildren<Transform>();
					foreach(Transform result in children1){
						if(result.name == "text_Gem")
						{
							result.GetComponent<UILabel>().text = SettingManager.instance.m_iAddSlotGem.ToString();
						}
						else if(result.name == "_Contents")
						{
							LocalizeManager.instance.SetLocalTextKey(result.gameObject,String_Define.T_String.TB_SLOT_PLUS);
						}
					}
				}
			}
			
			SetViewButtonMode(Button_Mode.TWO_BUTTON_OK_CANCEL);
			SetPopupBackStyle(POPUPBACKSTYLE.TWOBUTTON);
		}
		if(Popup_Mode == Popup_Mode_Style.UPGRADE_CENTER_SLOT_OPEN)
		{
			// Static_Number is reduced by one before the lookup, so a caller passing 3 reads the
			// table entry for ID 2.
			UpgradeCenterSlotTable uCst = TableManager.instance.GetUpgradeCenterSlotTableStaticID(Static_Number-1);
			
			int iGem = uCst.iOpenSlotGem;
			

			Transform[] children = objChange.GetComponentsInChildren<Transform>(true);
			
			foreach(Transform tr in children){
				if(tr.name == "Gem"){
					tr.gameObject.SetActive(true);
					
					Transform[] children1 = tr.gameObject.GetComponentsInChildren<Transform>();
					foreach(Transform result in children1){
						if(result.name == "text_Gem")
						{
							result.GetComponent<UILabel>().text = iGem.ToString();
						}
						else if(result.name == "_Contents")
						{
							// The cost is also passed as an argument to the localized text. The
							// other Gem branches show it only in the text_Gem label.
							LocalizeManager.instance.SetLocalTextKey(result.gameObject,String_Define.T_String.TB_POPUP_MAGICSLOT_EXPANSION_CONTENTS,iGem.ToString());
						}
					}
				}
			}
			SetViewButtonMode(Button_Mode.TWO_BUTTON_OK_CANCEL);
			SetPopupBackStyle(POPUPBACKSTYLE.TWOBUTTON);
		}
		
		if(Popup_Mode == Popup_Mode_Style.BATTLE_USER_INFO)
		{
			// Looks up the nickname for long_Static_ID in the current battle enemy list. If
			// several entries match, the last one wins. If none matches, the name stays empty and
			// the level stays 0.
			List<ArmyManager.Battle_Enemy_Info> listUser = ArmyManager.instance.Get_Battle_Enemy_List();
			string szUserName = string.Empty;
			int iLevel = 0;
			
			foreach(ArmyManager.Battle_Enemy_Info Info in listUser){
				if(Info.EnemyInfo.iEnemyUserId == long_Static_ID)
				{
					iLevel = Info.EnemyInfo.iUserLevel;
					szUserName = Info.EnemyInfo.szNickname;
				}
			}
			Transform[] children = objChange.GetComponentsInChildren<Transform>(true);
			
			foreach(Transform tr in children){
				if(tr.name == "Coin"){
					tr.gameObject.SetActive(true);
					
					Transform[] children1 = tr.gameObject.GetComponentsInChildren<Transform>();
					foreach(Transform result in children1){
						if(result.name == "text_Gem")
						{
							int iGlodValue = SettingManager.instance.m_iOpenUserCoin;
							
							// The price scales with the local player's level, not the enemy's:
							// level 12 with an m_iOpenUserCoin of 50 shows 600. The Coin section
							// uses a label named text_Gem for it.
							result.GetComponent<UILabel>().text = ((UserManager.instance.UserInfoValue.iUserLevel)*iGlodValue).ToString();
						}
						else if(result.name == "_Contents")
						{
							LocalizeManager.instance.SetLocalTextKey(result.gameObject,String_Define.T_String.TB_POPUP_ADVANCED_SEARCH_CONTENTS,szUserName);
						}
					}
				}
			}
			SetViewButtonMode(Button_Mode.TWO_BUTTON_OK_CANCEL);
			SetPopupBackStyle(POPUPBACKSTYLE.TWOBUTTON);
		}
		
		if(Popup_Mode == Popup_Mode_Style.UNIT_DELETE)
		{

		}
		
		// The Map section has no cost label, so only its _Contents text is set.
		if(Popup_Mode == Popup_Mode_Style.MAP_EXTEND)
		{
			Transform[] children = objChange.GetComponentsInChildren<Transform>(true);
			
			foreach(Transform tr in children){
				if(tr.name == "Map"){
					tr.gameObject.SetActive(true);
					
					Transform[] children1 = tr.gameObject.GetComponentsInChildren<Transform>();
					foreach(Transform result in children1){
						if(result.name == "_Contents")
						{
							LocalizeManager.instance.SetLocalTextKey(result.gameObject,String_Define.T_String.TB_POPUP_MAP_EXTEND_CONTENTS);
						}
					}
				}
			}
			SetViewButtonMode(Button_Mode.TWO_BUTTON_OK_CANCEL);
			SetPopupBackStyle(POPUPBACKSTYLE.TWOBUTTON);
		}
		
		// Same pattern as the other Gem branches, with the refresh cost m_iSubQuestRefreshGem.
		if(Popup_Mode == Popup_Mode_Style.SUB_QUEST_REFRESH)
		{
			Transform[] children = objChange.GetComponentsInChildren<Transform>(true);
			
			foreach(Transform tr in children){
				if(tr.name == "Gem"){
					tr.gameObject.SetActive(true);
					
					Transform[] children1 = tr.gameObject.GetComponentsInChildren<Transform>();
					foreach(Transform result in children1){
						if(result.name == "text_Gem")
						{
							result.GetComponent<UILabel>().text = SettingManager.instance.m_iSubQuestRefreshGem.ToString();
						}
						else if(result.name == "_Contents")
						{
							LocalizeManager.instance.SetLocalTextKey(result.gameObject,String_Define.T_String.TB_POPUP_QUEST_REFRESH_CONTENTS);
						}
					}
				}
			}
			SetViewButtonMode(Button_Mode.TWO_BUTTON_OK_CANCEL);
			SetPopupBackStyle(POPUPBACKSTYLE.TWOBUTTON);
		}
		
		// Here sections are destroyed rather than hidden. Destroy takes effect at the end of the
		// frame, so the children array gathered before the loop can still be walked to its end.
		// 12_Login stays only hidden from the reset loop, and Option_EXIT is the one section
		// turned back on.
		if(Popup_Mode == Popup_Mode_Style.GAME_EXIT)
		{
			Transform[] children = objChange.GetComponentsInChildren<Transform>(true);
			
			foreach(Transform tr in children){
				if(tr.name == "_Title_Contents"){
					Destroy(tr.gameObject);
				}
				if(tr.name == "Army"){
					Destroy(tr.gameObject);
				}
				if(tr.name == "Gem"){
					Destroy(tr.gameObject);
				}
				if(tr.name == "Item"){
					Destroy(tr.gameObject);
				}
				if(tr.name == "Magic_Up"){
					Destroy(tr.gameObject);
				}
				if(tr.name == "Map"){
					Destroy(tr.gameObject);
				}
				if(tr.name == "Coin"){
					Destroy(tr.gameObject);
				}
				if(tr.name == "Gamble"){
					Destroy(tr.gameObject);
				}
				if (tr.name == "Magic_Make")
				{
					Destroy(tr.gameObject);
				}
				if (tr.name == "Option_EXIT")
				{
					tr.gameObject.SetActive(true);
				}
			}
			SetViewButtonMode(Button_Mode.TWO_BUTTON_OK_CANCEL);
			SetPopupBackStyle(POPUPBACKSTYLE.TWOBUTTON);
		}
	}

	public void Set_Popup_Train_Center(GameObject obj,Popup_Mode_Style Popup_Mode, int Static_Number)
	{
		
	}

	/// <summary>
	/// These accessors return the values last stored in the fields; none of them computes anything.
	/// </summary>
	public ArmyManager.UnitDto GetUnitInfo()
	{
		return m_Popup_Unit_Info;
	}

	public long GetUnitUserID()
	{
		return m_Popup_Unit_UserID;
	}

	public Popup_Item_Info GetItemInfo()
	{
		return m_Popup_Item_Info;
	}

	public GameObject GetUseGemObject()
	{
		return m_UseGemObject;
	}

	/// <summary>
	/// The setters overwrite the values Set_Popup_Other stored, so a later call changes what every
	/// reader of the getters sees.
	/// </summary>
	public void SetStaticNumber(int static_number)
	{
		m_Static_Number =  static_number;
	}

	public int GetStaticNumber()
	{
		return m_Static_Number;
	}

	public void SetSecondStaticNumber(int Static_Number)
	{
		m_Second_Static_Number = Static_Number;
	}
	
	public int GetSecondStaticNumber()
	{
		return m_Second_Static_Number;
	}

	public void SetlongStaticNumber(long long_Number)
	{
		m_long_Static_Number = long_Number;
	}
	
	public long GetlongStaticNumber()
	{
		return m_long_Static_Number;
	}

	public bool GetStaticFlag()
	{
		return m_Static_Flag;
	}

	/// <summary>
	/// Shows the quest story panel for Quest_ID. It stores the ID, looks up the quest row, and
	/// places the NPC illustration in the left frame. It then fills the title and dialogue in the
	/// centre frame and hides the right speaker and the main bars.
	/// </summary>
	public void SetViewStoryFrame(int Quest_ID)
	{
		m_Static_Number = Quest_ID;

		// Activated before the child searches below. Those searches use the active-only overload
		// and would otherwise miss children that sit under this frame.
		m_Story_Frame.gameObject.SetActiveRecursively(true);
		QuestMainTable tableQuest = TableManager.instance.GetQuestMainTableOnStaticID(Quest_ID);
		// This step only ever sets the flag to true; a quest with any other value leaves it as it
		// was.
		if(tableQuest.iOpenMagicTower == 1)
		{
			UserManager.instance.UserInfoValue.isAbleToSetSkill = true;
		}
		Transform[] children0 = m_Story_Left_Frame.GetComponentsInChildren<Transform>();
		
		foreach(Transform tr in children0){
			if(tr.name == "_img")
			{
				// Resources.Load returns null if no prefab exists at that path, and Instantiate
				// then throws. If the left frame has more than one _img child, each gets a clone
				// and objCardInfoImage ends up holding the last one.
				GameObject objStory = Resources.Load("Prefab/Illust/1010_AliceNpc") as GameObject;
				objCardInfoImage = Instantiate(objStory,new Vector3(0,0,0.0001f),Quaternion.Euler(0,0,0.0001f)) as GameObject;
				objCardInfoImage.transform.parent = tr.gameObject.transform;
				
				objCardInfoImage.transform.localPosition = objStory.gameObject.transform.localPosition;
				objCardInfoImage.transform.localScale = objStory.gameObject.transform.localScale;
			}
			if(tr.name == "Right_Name")
			{
				LocalizeManager.instance.SetLocalTextKey(tr.gameObject,String_Define.T_String.Tb_ALICENAME);
			}

		}
		// Hides the right-pointing balloon arrow anywhere under the story frame.
		Transform[] childrenStory = m_Story_Frame.GetComponentsInChildren<Transform>();
		
		foreach(Transform tr in childrenStory){
			if(tr.name == "log_balloon_arrowR")
				tr.gameObject.SetActiveRecursively(false);
		}

		m_Story_Right_Frame.gameObject.SetActiveRecursively(false);


		Transform[] children = m_Story_Center_Frame.GetComponentsInChildren<Transform>();
		
		foreach(Transform tr in children){
			if(tr.name == "Name")
				{
					// The text is set first and the localized font applied after it, for both the
					// title and the NPC line.
					tr.GetComponent<UILabel>().text = tableQuest.szTitle;
					LocalizeManager.instance.SetLaocalizeFont(tr.gameObject);
			}
			
			if(tr.name == "Story"){
				
				tr.GetComponent<UILabel>().text = tableQuest.szNpcSay;
					LocalizeManager.instance.SetLaocalizeFont(tr.gameObject);
				}
		}
		

		
		// Hides the main bars while the story panel is up, then passes the illustration clone to
		// Set_Popup_Card. If no _img child was found, objCardInfoImage still holds whatever it
		// held before this call.
		Game_Ui_Controller.instance.MainBar_Down_Button();
		Game_Ui_Controller.instance.LMainBar_Hide();
		Game_Ui_Controller.instance.SetBarView(false);
		Game_Ui_Controller.instance.SetPostBarView(false);
		Ui_Link.instance.Set_Popup_Card(objCardInfoImage);
	}

	/// <summary>
	/// Clones button templates under the popup frame according to ButtonMode: one OK, OK plus
	/// Cancel, a quest-finish button or a quest-delete button. Any other value adds nothing. Each
	/// call adds fresh clones, so calling it twice for one popup stacks duplicate buttons.
	/// </summary>
	public void SetViewButtonMode(Button_Mode ButtonMode)
	{
		GameObject	objFrame	= Ui_Link.instance.m_Popup_Frame;

		if(ButtonMode == Button_Mode.ONE_BUTTON_OK)
		{
			GameObject	objOK_Button	= Ui_Link.instance.m_Only_OK_Button;
			// Same parent-then-copy-local-transform steps as in Set_Popup_Other, so each button
			// keeps its template's layout inside the frame.
			GameObject objOK = Instantiate(objOK_Button,new Vector3(0,0,0.0001f),Quaternion.Euler(0,0,0.0001f)) as GameObject;
			objOK.transform.parent = objFrame.transform;
			objOK.transform.localPosition = objOK_Button.gameObject.transform.localPosition;
			objOK.transform.localScale = objOK_Button.gameObject.transform.localScale;
			Ui_Link.instance.Set_Popup_Card(objOK);
		}
		else if(ButtonMode == Button_Mode.TWO_BUTTON_OK_CANCEL)
		{
			GameObject	objOK_Button	= Ui_Link.instance.m_OK_Button;
			GameObject	objCancel_Button= Ui_Link.instance.m_Cancel_Button;
			
			GameObject objOK = Instantiate(objOK_Button,new Vector3(0,0,0.0001f),Quaternion.Euler(0,0,0.0001f)) as GameObject;
			objOK.transform.parent = objFrame.transform;
			objOK.transform.localPosition = objOK_Button.gameObject.transform.localPosition;
			objOK.transform.localScale = objOK_Button.gameObject.transform.localScale;

			GameObject objCancel = Instantiate(objCancel_Button,new Vector3(0,0,0.0001f),Quaternion.Euler(0,0,0.0001f)) as GameObject;
			objCancel.transform.parent = objFrame.transform;
			objCancel.transform.localPosition = objCancel_Button.gameObject.transform.localPosition;
			objCancel.transform.localScale = objCancel_Button.gameObject.transform.localScale;
			
			Ui_Link.instance.Set_Popup_Card(objOK);
			Ui_Link.instance.Set_Popup_Card(objCancel);
		}
		else if(ButtonMode == Button_Mode.ONE_BUTTON_QUEST_FINISH)
		{
			GameObject	objQuestButton = Ui_Link.instance.m_Quest_Finish_Button;
			
			GameObject objQuestOK = Instantiate(objQuestButton,new Vector3(0,0,0.0001f),Quaternion.Euler(0,0,0.0001f)) as GameObject;
			objQuestOK.transform.parent = objFrame.transform;
			objQuestOK.transform.localPosition = objQuestButton.gameObject.transform.localPosition;
			objQuestOK.transform.localScale = objQuestButton.gameObject.transform.localScale;

			Ui_Link.instance.Set_Popup_Card(objQuestOK);
		}
		else if(ButtonMode == Button_Mode.QUEST_DELETE_BUTTON)
		{
			GameObject	objQuestButton = Ui_Link.instance.m_Quest_Delete_Button;
			
			GameObject objQuestOK = Instantiate(objQuestButton,new Vector3(0,0,0.0001f),Quaternion.Euler(0,0,0.0001f)) as GameObject;
			objQuestOK.transform.parent = objFrame.transform;
			objQuestOK.transform.localPosition = objQuestButton.gameObject.transform.localPosition;
			objQuestOK.transform.localScale = objQuestButton.gameObject.transform.localScale;

			Ui_Link.instance.Set_Popup_Card(objQuestOK);
		}
	}

	/// <summary>
	/// Switches the move popup's OK and Cancel buttons on or off and recolors them. Enabled gives a
	/// green button with a white title; disabled gives a dark grey (0.34) button with a light grey
	/// (0.7) title. The search is active-only, so inactive children keep their previous state.
	/// </summary>
	public void SetPushSetting_Move(bool flag)
	{
		GameObject	objMove = Ui_Link.instance.m_Popup_Move_Frame;
		if(flag)
		{
			Transform[] children = objMove.GetComponentsInChildren<Transform>();
			
			foreach(Transform tr in children){
				if(tr.name == "bt_OK"){
					
					// The button components store the flag themselves; the colors below only
					// change how the buttons look.
					tr.gameObject.GetComponent<PopupOK_Move>().SetPushSetting(true);
				}
				if(tr.name == "bt_color"){
					
					tr.gameObject.GetComponent<UISlicedSprite>().color = new Color(0,1,0,1);
				}
				
				if(tr.name == "_OK_title"){
					
					tr.gameObject.GetComponent<UISprite>().color = new Color(1,1,1,1);
				}
				
				if(tr.name == "bt_Cancel"){
					
					tr.gameObject.GetComponent<PopupCencel_Move>().SetPushSetting(true);
				}
			}
		}
		else
		{
			Transform[] children = objMove.GetComponentsInChildren<Transform>();
			
			foreach(Transform tr in children){
				if(tr.name == "bt_OK"){
					
					tr.gameObject.GetComponent<PopupOK_Move>().SetPushSetting(false);
				}
				if(tr.name == "bt_color"){
					
					tr.gameObject.GetComponent<UISlicedSprite>().color = new Color(0.34f,0.34f,0.34f,1);
				}
				
				if(tr.name == "_OK_title"){
					
					tr.gameObject.GetComponent<UISprite>().color = new Color(0.7f,0.7f,0.7f,1);
				}
				
				if(tr.name == "bt_Cancel"){
					
					tr.gameObject.GetComponent<PopupCencel_Move>().SetPushSetting(false);
				}
			}
		}
	}

	/// <summary>
	/// Does the same for the buttons under the main popup frame. Enabling also turns UIButtonScale
	/// back on so the press scaling returns, colors the OK background green and the Cancel
	/// background red, and sets both titles to white. Disabling turns the scaling off and greys
	/// both.
	/// </summary>
	public void SetPushSetting(bool flag)
	{
		GameObject	objFrame = Ui_Link.instance.m_Popup_Frame;
		if(flag)
		{
			Transform[] children = objFrame.GetComponentsInChildren<Transform>();
			
			foreach(Transform tr in children){
				if(tr.name == "Popup_OK_Button"){

					tr.gameObject.GetComponent<UIButtonScale>().enabled = true;
					tr.gameObject.GetComponent<PopupOK>().SetPushSetting(true);
				}
				if(tr.name == "OK_bt_color"){
					
					tr.gameObject.GetComponent<UISlicedSprite>().color = new Color(0,1,0,1);
				}
				
				if(tr.name == "OK_title"){
					
					tr.gameObject.GetComponent<UISprite>().color = new Color(1,1,1,1);
				}
				
				if(tr.name == "Popup_NO_Button"){
					
					tr.gameObject.GetComponent<UIButtonScale>().enabled = true;
					tr.gameObject.GetComponent<PopupCancel>().SetPushSetting(true);
				}
				
				if(tr.name == "NO_bt_color"){
					
					tr.gameObject.GetComponent<UISlicedSprite>().color = new Color(1,0,0,1);
				}

				if(tr.name == "NO_title"){
					
					tr.gameObject.GetComponent<UISprite>().color = new Color(1,1,1,1);
				}

				// The one-button OK and the quest-finish button get only the component switch; no
				// color case is matched here for their backgrounds or titles.
				if(tr.name == "Popup_One_OK_Button"){
					
					tr.gameObject.GetComponent<UIButtonScale>().enabled = true;
					tr.gameObject.GetComponent<PopupOK>().SetPushSetting(true);
				}

				if(tr.name == "Popup_Quest_Finish_Button"){
					
					tr.gameObject.GetComponent<UIButtonScale>().enabled = true;
					tr.gameObject.GetComponent<PopupOK>().SetPushSetting(true);
				}
			}
		}
		else
		{
			Transform[] children = objFrame.GetComponentsInChildren<Transform>();
			
			foreach(Transform tr in children){
				if(tr.name == "Popup_OK_Button"){
					
					tr.gameObject.GetComponent<UIButtonScale>().enabled = false;
					tr.gameObject.GetComponent<PopupOK>().SetPushSetting(false);
				}
				if(tr.name == "OK_bt_color"){
					
					tr.gameObject.GetComponent<UISlicedSprite>().color = new Color(0.34f,0.34f,0.34f,1);
				}
				
				if(tr.name == "OK_title"){
					
					tr.gameObject.GetComponent<UISprite>().color = new Color(0.7f,0.7f,0.7f,1);
				}
				
				if(tr.name == "Popup_NO_Button"){
					
					tr.gameObject.GetComponent<UIButtonScale>().enabled = false;
					tr.gameObject.GetComponent<PopupCancel>().SetPushSetting(false);
				}
				
				if(tr.name == "NO_bt_color"){
					
					tr.gameObject.GetComponent<UISlicedSprite>().color = new Color(0.34f,0.34f,0.34f,1);
				}
				
				if(tr.name == "NO_title"){
					
					tr.gameObject.GetComponent<UISprite>().color = new Color(0.7f,0.7f,0.7f,1);
				}
				
				if(tr.name == "Popup_One_OK_Button"){
					
					tr.gameObject.GetComponent<UIButtonScale>().enabled = false;
					tr.gameObject.GetComponent<PopupOK>().SetPushSetting(false);
				}

				if(tr.name == "Popup_Quest_Finish_Button"){
					
					tr.gameObject.GetComponent<UIButtonScale>().enabled = false;
					tr.gameObject.GetComponent<PopupOK>().SetPushSetting(false);
				}
			}
		}
	}
}
