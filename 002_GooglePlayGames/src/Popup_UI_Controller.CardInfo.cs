/*
 * Builds the card-info popup and the text that fills it. Set_Popup_Info plays the open sound,
 * stores the caller's numbers on the controller and clones three prefabs from Ui_Link: the info
 * card, the back frame and the info back. It parents them and hands each clone to
 * Ui_Link.Set_Popup_Card. It then runs Popup_Img_Setting and a per-mode Setting_* method, which
 * deletes the sections that mode does not show, matching child GameObjects by their exact names.
 * Get_Item_Tooltip and Setting_Story_DropList return NGUI colour-tagged strings ("[RRGGBB]…[-]")
 * for labels. SetQuestRewardImage_Spaical fills a reward slot with either a coin count or an item
 * icon.
 */
using UnityEngine;
using System.Collections;

public partial class Popup_UI_Controller : MonoBehaviour 
{
	/// <summary>
	/// Static_Number is the table id that Popup_Img_Setting and the per-mode setters look up.
	/// Third_Number is only stored, into m_long_Static_Number. The popup's structure comes entirely
	/// from Popup_Mode: it decides where two of the clones are parented and which sections survive.
	/// </summary>
	public void	Set_Popup_Info(Popup_Mode_Style  Popup_Mode,int Static_Number,  int Second_Number = 0, long Third_Number = 0,GameObject obj = null)
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_NORAMLOPEN, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		
		GameObject	objPopup_Frame = Ui_Link.instance.m_Popup_Frame;
		
		// Kept on the controller so these values outlive this call; nothing later in this method
		// reads the fields back.
		m_Static_Number = Static_Number;
		m_long_Static_Number = Third_Number;
		
		
		SetModeStyle(Popup_Mode);
		SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);
		

		GameObject   objMove_Popup =  Ui_Link.instance.m_Popup_Move_Frame;
		GameObject objPopup_Info = Ui_Link.instance.m_Popup_Info_Frame;
		
		// The spawn position passed here does not last. Assigning transform.parent keeps the world
		// position, so the prefab's own local position and scale are copied back afterwards to
		// restore its layout under the new parent.
		var ObjInfo = Instantiate(objPopup_Info, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
		
		// Only BUILDING_INFO puts the info card (and, below, the info back) under the moving
		// frame. Every other mode uses the fixed popup frame.
		if(Popup_Mode == Popup_Mode_Style.BUILDING_INFO)
		{
			ObjInfo.transform.parent = objMove_Popup.transform;	
		}
		else
		{
			ObjInfo.transform.parent = objPopup_Frame.transform;	
		}
		
		ObjInfo.transform.localPosition = new Vector3(objPopup_Info.gameObject.transform.localPosition.x, objPopup_Info.gameObject.transform.localPosition.y, objPopup_Info.gameObject.transform.localPosition.z);
		ObjInfo.transform.localScale = objPopup_Info.gameObject.transform.localScale;

		// The back frame is always parented to the fixed popup frame, whatever the mode, so for
		// BUILDING_INFO it is not under the same parent as the other two clones.
		GameObject objPopup_Back_Frame = Ui_Link.instance.m_Popup_Back_Frame;
		var ObjBack = Instantiate(objPopup_Back_Frame, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
		ObjBack.transform.parent = objPopup_Frame.transform;	
		ObjBack.transform.localPosition = new Vector3(objPopup_Back_Frame.gameObject.transform.localPosition.x, objPopup_Back_Frame.gameObject.transform.localPosition.y, objPopup_Back_Frame.gameObject.transform.localPosition.z);
		ObjBack.transform.localScale = objPopup_Back_Frame.gameObject.transform.localScale;

		
		GameObject objPopup_Info_Back_Frame = Ui_Link.instance.m_Popup_Info_Back_Frame;
		
		var ObjInfoBack = Instantiate(objPopup_Info_Back_Frame, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
		if(Popup_Mode == Popup_Mode_Style.BUILDING_INFO)
		{
			ObjInfoBack.transform.parent = objMove_Popup.transform;	
		}
		else
		{
			ObjInfoBack.transform.parent = objPopup_Frame.transform;	
		}
		ObjInfoBack.transform.localPosition = new Vector3(objPopup_Info_Back_Frame.gameObject.transform.localPosition.x, objPopup_Info_Back_Frame.gameObject.transform.localPosition.y, objPopup_Info_Back_Frame.gameObject.transform.localPosition.z);
		ObjInfoBack.transform.localScale = objPopup_Info_Back_Frame.gameObject.transform.localScale;


		// All three clones are passed to Ui_Link in the same order they were created: info, back,
		// info back.
		Ui_Link.instance.Set_Popup_Card(ObjInfo);
		Ui_Link.instance.Set_Popup_Card(ObjBack);
		Ui_Link.instance.Set_Popup_Card(ObjInfoBack);		
		


		
		// Runs for every mode, before the mode-specific pruning below, so it still sees every
		// child section of the info card.
		Popup_Img_Setting(ObjInfo,Popup_Mode,Static_Number);
			
			
		// Modes not listed in this chain, such as BUILDING_INFO, get no per-mode setup from this
		// method; their card keeps every section Popup_Img_Setting left.
		if(Popup_Mode == Popup_Mode_Style.UNIT_INFO)
		{
			Setting_Unit_CardInfo(ObjInfo,Static_Number);
		}
		else if(Popup_Mode == Popup_Mode_Style.UNIT_INVEN_INFO)	//! 부대 인벤토리.
		{
			Setting_Unit_Inven_CardInfo(Popup_Mode,ObjInfo,Static_Number);
		}
		
		else if(Popup_Mode == Popup_Mode_Style.UNIT_HIDE_INFO)
		{
			Setting_Unit_Hide_CardInfo(ObjInfo);
		}
		
		else if(Popup_Mode == Popup_Mode_Style.UNIT_SPECIAL_INFO)
		{
			Setting_Unit_Special_CardInfo(ObjInfo);
		}
		else if(Popup_Mode == Popup_Mode_Style.NEW_HERO_CHAR)
		{
			Setting_New_Hero_Char(ObjInfo,Static_Number);
		}
		else if(Popup_Mode == Popup_Mode_Style.PRESENT_GET)
		{
			// A present popup removes every named section of the info card, including its title.
			// It also removes the "_Title" child of the back frame, leaving only what those
			// sections do not cover.
			Transform[] objtrguild = ObjInfo.GetComponentsInChildren<Transform>();
			foreach(Transform objFind in objtrguild)
			{
				if(objFind.name == "Info_Building")
				{
					Destroy(objFind.gameObject);
				}
				if(objFind.name == "Info_Magic")
				{
					Destroy(objFind.gameObject);
				}
				if(objFind.name == "Info_Item")
				{
					Destroy(objFind.gameObject);
				}
				if(objFind.name == "Info_Unit_New")
				{
					Destroy(objFind.gameObject);
				}
				if(objFind.name == "Info_text")
				{
					Destroy(objFind.gameObject);
				}
				if(objFind.name == "Info_Unit")
				{
					Destroy(objFind.gameObject);
				}
				if(objFind.name == "_Title")
				{
					Destroy(objFind.gameObject);
				}
			}
			
			Transform[] objtr = ObjBack.GetComponentsInChildren<Transform>();
			foreach(Transform objFindstroy in objtr)
			{
				if(objFindstroy.name == "_Title")
				{
					Destroy(objFindstroy.gameObject);
				}
			}
			
			
			
		}
		
	}
	
	
	
	
	/// <summary>
	/// Keeps only the "Info_Unit_New" section and writes the unit's table name with a "+9 " prefix
	/// into its name label. For example, szName "Knight" becomes "+9 Knight". The localized font is
	/// applied after the text is set.
	/// </summary>
	private void Setting_New_Hero_Char(GameObject obj, int Static_Number)
	{
		UnitTable unittabledata = TableManager.instance.GetUnitTableOnStaticId(Static_Number);	
		
		Transform[] objtrguild = obj.GetComponentsInChildren<Transform>();
		foreach(Transform objFind in objtrguild)
		{
			if(objFind.name == "Info_Building")
			{
				Destroy(objFind.gameObject);
			}
			if(objFind.name == "Info_Magic")
			{
				Destroy(objFind.gameObject);
			}
			if(objFind.name == "Info_Unit")
			{
				Destroy(objFind.gameObject);
			}
			if(objFind.name == "Info_text")
			{
				Destroy(objFind.gameObject);
			}
			if(objFind.name == "Info_Item")
			{
				Destroy(objFind.gameObject);
			}
			if(objFind.name == "Info_Unit_New")
			{
				// GetComponentsInChildren also returns objFind itself, so the name test runs over
				// the section root as well as its descendants.
				Transform[] objTrscStatueHelthy = objFind.gameObject.GetComponentsInChildren<Transform>();
				foreach(Transform objFindstroyStatueHelthy in objTrscStatueHelthy)
				{
					if(objFindstroyStatueHelthy.name == "[Info]_Label_(Name)")
					{
						objFindstroyStatueHelthy.GetComponent<UILabel>().text = "+9 "+unittabledata.szName;
						LocalizeManager.instance.SetLaocalizeFont(objFindstroyStatueHelthy.gameObject);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Removes the sell, break and lock buttons and fills the "_text_(temp)" label with
	/// Get_Item_Tooltip. When bInfo is false it also calls
	/// Total_Scroll_Manager.Item_Equip_State_Setting_Info with the same item.
	/// </summary>
	private void Setting_Item_Equip_CardInfo(GameObject obj, ItemManager.ItemDto ItemInfo, bool bInfo = false)
	{
		Transform[] objtr = obj.GetComponentsInChildren<Transform>();
		foreach(Transform objFindstroy in objtr)
		{
			if(objFindstroy.name == "bt_sell")
			{
				Destroy(objFindstroy.gameObject);
			}
			if(objFindstroy.name == "bt_break")
			{
				Destroy(objFindstroy.gameObject);
			}
			if(objFindstroy.name == "bt_lock")
			{
				Destroy(objFindstroy.gameObject);
			}
		}
		
		// Unity's Destroy only takes effect at the end of the frame, so this second scan may still
		// list the buttons removed above. Only the label name is matched here, so that does not
		// matter.
		Transform[] objtrUse = obj.GetComponentsInChildren<Transform>();
		foreach(Transform objFindUse in objtrUse)
		{
			if(objFindUse.name == "_text_(temp)")
			{
				objFindUse.GetComponent<UILabel>().text  = Get_Item_Tooltip(ItemInfo);
				
				LocalizeManager.instance.SetLaocalizeFont(objFindUse.gameObject);
			}
		}
		
		if(!bInfo)
		{
			Total_Scroll_Manager.instance.Item_Equip_State_Setting_Info(ItemInfo);	
		}
	}
	
	/// <summary>
	/// Like the equip version, but the lock button is kept and Item_Equip_State_Setting_Info is
	/// always called.
	/// </summary>
	private void Setting_Item_UnEquip_CardInfo(GameObject obj, ItemManager.ItemDto ItemInfo)
	{
		int iSave_Scroll_Cutline = Total_Scroll_Manager.instance.GetNowInvenItemTab();
		
		var Item_List = ItemManager.instance.m_AllItemInfoList;
		bool bOne_Item = false;
		// Sets bOne_Item when an equipped entry matches the item on both the static id and the
		// per-item id.
		for(int i = 0 ; i < Item_List.Count;i++)
		{
			if((Item_List[i].bItemEquip == true) && (Item_List[i].iStaticItemId == ItemInfo.iStaticItemId) && (Item_List[i].iItemId == ItemInfo.iItemId))
			{
				bOne_Item = true;				
			}
		}
		
		Transform[] objtr = obj.GetComponentsInChildren<Transform>();
		foreach(Transform objFindstroy in objtr)
		{
			if(objFindstroy.name == "bt_sell")
			{
				Destroy(objFindstroy.gameObject);
			}
			if(objFindstroy.name == "bt_break")
			{
				Destroy(objFindstroy.gameObject);
			}
		}
		
		Transform[] objtrUse = obj.GetComponentsInChildren<Transform>();
		foreach(Transform objFindUse in objtrUse)
		{
			if(objFindUse.name == "_text_(temp)")
			{
				objFindUse.GetComponent<UILabel>().text  = Get_Item_Tooltip(ItemInfo);
				
				LocalizeManager.instance.SetLaocalizeFont(objFindUse.gameObject);
			}
		}
		
		Total_Scroll_Manager.instance.Item_Equip_State_Setting_Info(ItemInfo);
	}

	
	

	
	
	/// <summary>
	/// Items whose static id is at or above SettingManager's m_ItemCutNumber are read as equipment
	/// from the drop-item cache. Lower ids are read from the use-item table. Each branch builds and
	/// returns its own string.
	/// </summary>
	private string Get_Item_Tooltip(ItemManager.ItemDto ItemInfo)
	{
		if(ItemInfo.iStaticItemId >= SettingManager.instance.m_ItemCutNumber)
		{
			
			ItemManager.DropItemTable equipitemtable = ItemManager.instance.FindDropItemCacheInfo(ItemInfo.iStaticItemId);
			
			string StringUnitInfo = string.Empty;
	
			// The mastery counter appears only when the item has a mastery cap. For example,
			// iItemMastery 3 with iMasteryMax 10 appends "  (3/10)" in orange before the line
			// break.
			StringUnitInfo = StringUnitInfo + "[00D8FF]"+ LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_HELPITEM_INFO_ITEM_ABLITY)+"[-]";
			if(equipitemtable.iMasteryMax > 0)
			{
				StringUnitInfo = StringUnitInfo+ "  [FFA500]("+ItemInfo.iItemMastery.ToString()+"/"+equipitemtable.iMasteryMax.ToString()+")[-]"+"\n";
			}
			else
			{
				StringUnitInfo = StringUnitInfo+"\n";
			}
			
			// The main stat line is always shown. The enchant line, which calls GetItemMainStatue
			// with 0 instead of "+", is added only when mastery is above zero; both paths end with
			// a blank line.
			StringUnitInfo = StringUnitInfo+"[FFFF00]"+ItemManager.instance.GetItemMainStatue(ItemInfo, equipitemtable.iCategory, "+") +"[-]";
			if(ItemInfo.iItemMastery > 0)
			{
				StringUnitInfo = StringUnitInfo+"\n"+ LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEMENCHANT_NORMAL_TEXT) +" +"+ ItemManager.instance.GetItemMainStatue(ItemInfo, equipitemtable.iCategory, 0) + "\n\n";
			}
			else
			{
				StringUnitInfo = StringUnitInfo+"\n\n";
			}
			
			
			
			// These stats are stored in hundredths. Critical 150 becomes 150/100 = 1.5, formatted
			// "N1" as "1.5%" in the current culture. HP is printed raw with no division or percent
			// sign.
			float CriticalNum = equipitemtable.iCritical;
			float AcuracyNum = equipitemtable.iAccuracy;
			float HealthyNum = equipitemtable.iHP;
			float AvoidNum = equipitemtable.iAvoid;
			float PhisicalNum = equipitemtable.iElasticity;
			
			// Makes sure the "additional option" header appears once, just before the first
			// positive stat or first option. If nothing qualifies, neither the header nor the
			// closing blank line is written.
			bool bStringYes = false;

			if(CriticalNum > 0)
			{
				if(bStringYes == false)
				{
					StringUnitInfo = StringUnitInfo + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_ADD_OPTION)+"\n";
				}
				
				StringUnitInfo = StringUnitInfo+ LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_CRITICAL) +" +"+(CriticalNum/100).ToString("N1")+"%" + "\n";
				bStringYes = true;
			}
			if(AcuracyNum > 0)
			{
				if(bStringYes == false)
				{
					StringUnitInfo = StringUnitInfo + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_ADD_OPTION)+"\n";
				}
				
				StringUnitInfo = StringUnitInfo+ LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_ACCURACY) +" +"+(AcuracyNum/100).ToString("N1")+"%" + "\n";
				bStringYes = true;
			}
			if(HealthyNum > 0)
			{
				if(bStringYes == false)
				{
					StringUnitInfo = StringUnitInfo + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_ADD_OPTION)+"\n";
				}
				
				StringUnitInfo = StringUnitInfo+ LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_HP) +" +"+HealthyNum+""+ "\n";
				bStringYes = true;
			}
			if(AvoidNum > 0)
			{
				if(bStringYes == false)
				{
					StringUnitInfo = StringUnitInfo + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_ADD_OPTION)+"\n";
				}
				
				StringUnitInfo = StringUnitInfo+ LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_AVOID) +" +"+(AvoidNum/100).ToString("N1")+"%"+ "\n";
				bStringYes = true;
			}
			if(PhisicalNum > 0)
			{
				if(bStringYes == false)
				{
					StringUnitInfo = StringUnitInfo + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_ADD_OPTION)+"\n";
				}
				
				StringUnitInfo = StringUnitInfo+ LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_ELASTICITY) +" +"+(PhisicalNum/100).ToString("N1")+"%"+ "\n";
				bStringYes = true;
			}
			if(equipitemtable.iOptionFirst > 0)
			 {
				 if(bStringYes == false)
				  {
					  StringUnitInfo = StringUnitInfo + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_ADD_OPTION)+"\n";
					bStringYes = true;
				  }
				StringUnitInfo = StringUnitInfo+"[FFFF00]"+ItemManager.instance.GetOptionEffect(ItemInfo, ItemManager.ITEM_OPTION_TYPE.FIRSTOPTION) +"[-]"+ "\n";
					
			 }
			// The second option is appended without checking bStringYes, so it never prints the
			// header by itself.
			if(equipitemtable.iOptionSecond > 0)
			 {
				  StringUnitInfo = StringUnitInfo+"[FFFF00]"+ItemManager.instance.GetOptionEffect(ItemInfo, ItemManager.ITEM_OPTION_TYPE.SECONDOPTION) +"[-]"+ "\n";
			 }
			
			// The jewel title shows filled slots against total slots. For example, 1 jewel in 3
			// slots gives "(1/3)".
			if(equipitemtable.iJewelSlotCnt > 0)
			{
				StringUnitInfo = StringUnitInfo+ "\n"+"[00D8FF]"+LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEMENCHANT_JEWEL_EFFECT_OPTION_TITLE)+"[-]"+" [FFA500]("+ItemManager.instance.GetJewelOptionCount(ItemInfo)+"/"+equipitemtable.iJewelSlotCnt+")[-]"+"\n";
			}
			// With any jewel present the jewel options are listed. With empty slots only, a line
			// saying jewels can be used is shown instead. With no slots, nothing is added.
			if(ItemManager.instance.GetJewelOptionCount(ItemInfo) > 0)
			{
				StringUnitInfo = StringUnitInfo +ItemManager.instance.GetJewelAndHidenOptionInfo(ItemInfo.iEnchantStaticItemIdList)+ "\n";		//! 젬.
			}
			else if(equipitemtable.iJewelSlotCnt > 0)
			{
				StringUnitInfo = StringUnitInfo +LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEMINFO_MAXLEVEL_POSSIBLE_JEWEL)+ "\n";		//! 사용 가능.
			}
			
			
			if(ItemManager.instance.GetHidenOptionCount(ItemInfo) > 0)
			{
				StringUnitInfo = StringUnitInfo+ "\n"+"[00D8FF]"+LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEMENCHANT_LEGEND_EFFECT_TEXT)+"[-]"+ "\n";	//! 숨겨진 효과 옵션 적용 텍스트
				StringUnitInfo = StringUnitInfo+ItemManager.instance.GetJewelAndHidenOptionInfo(ItemInfo.iHiddenEnchantStaticItemIdList)+ "\n";							// 숨겨진 효과 옵션 내용.
			}
			
			// Set bonus. It counts every installed item whose drop-table iSetType matches this
			// item's set and compares that count with the set's iSetNeedNum.
			if(equipitemtable.iSetType > 0)
			{
				if(bStringYes)
				{
					StringUnitInfo = StringUnitInfo+"\n";
				}
				SetOptionTable setoptiondata = TableManager.instance.GetSetOptionTableStaticID(equipitemtable.iSetType);
				

				 OptionEffectTable attackdata = TableManager.instance.GetOptionEffectTableStaticID(setoptiondata.iSetOption);
				 
				int Setiteminfo = 0;
				// The count includes this item itself if it is installed, because every installed
				// item is checked, this one among them.
				var allitempack = ItemManager.instance.GetInstallItemInfo();
				for(int i = 0; i < allitempack.Count; ++i)
				{
					ItemManager.DropItemTable dropitemtable = ItemManager.instance.FindDropItemCacheInfo(allitempack[i].iStaticItemId);
							
					if(dropitemtable.iSetType == equipitemtable.iSetType)
					{
						Setiteminfo = Setiteminfo +1;
					}
				}
				
				StringUnitInfo = StringUnitInfo+"[9BBB59]"+TableManager.instance.GetSetOptionTableStaticID(equipitemtable.iSetType).szSetName+"( "+Setiteminfo + " / "+setoptiondata.iSetNeedNum+" )"+"[-]"+ "\n";
				
				
				
				
				// Reached or exceeded: the bonus is drawn in white. Below the need: it is drawn in
				// grey. For example, 2 of 3 installed shows "( 2 / 3 )" and a grey bonus line. A
				// positive iSetParam02 selects the two-argument format of szOptionString.
				if(Setiteminfo >= setoptiondata.iSetNeedNum)
				{
					if(setoptiondata.iSetParam02 > 0)	//! 수치 등급같은 경우.
					{
						StringUnitInfo = StringUnitInfo+"[FFFFFF]"+
						string.Format(attackdata.szOptionString,setoptiondata.iSetParam01,setoptiondata.iSetParam02)+"[-]"+ "\n";
					}
					else
					{
						StringUnitInfo = StringUnitInfo+"[FFFFFF]"+
						string.Format(attackdata.szOptionString,setoptiondata.iSetParam01)+"[-]"+ "\n";
					}
				}
				else
				{					
					if(setoptiondata.iSetParam02 > 0)	//! 수치 등급같은 경우.
					{
						StringUnitInfo = StringUnitInfo+"[A6A6A6]"+
						string.Format(attackdata.szOptionString,setoptiondata.iSetParam01,setoptiondata.iSetParam02)+"[-]"+ "\n";
					}
					else
					{
						StringUnitInfo = StringUnitInfo+"[A6A6A6]"+
						string.Format(attackdata.szOptionString,setoptiondata.iSetParam01)+"[-]"+ "\n";
					}
				}
			}
			
			// Blank line after the option block, then the story header and the item's own tooltip
			// text close the string.
			if(bStringYes)
			{
				StringUnitInfo = StringUnitInfo+"\n";
			}
			

			StringUnitInfo = StringUnitInfo+ LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_STORY)+"\n";

			StringUnitInfo = StringUnitInfo+equipitemtable.szTooltip;
			
			return StringUnitInfo;
		}
		else
		{
			// Use items get the function header and their content text. Type 20 also gets a
			// jewel-effect title, plus the option text when the option table row exists.
			UseItemTable useitemtable = TableManager.instance.GetUseItemTableOnStaticId(ItemInfo.iStaticItemId);
			

				
			string StringUnitInfo = string.Empty;

			StringUnitInfo = StringUnitInfo+LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_FUNCTION)+"\n";
			
			if(useitemtable.iType == 20)
			{
				StringUnitInfo = StringUnitInfo+string.Format(useitemtable.szContent);					
				StringUnitInfo = StringUnitInfo+ "\n\n"+ "[00D8FF]"+LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEMENCHANT_JEWEL_EFFECT_OPTION_TITLE)+"[-]";						 
				 OptionEffectTable attackdata = TableManager.instance.GetOptionEffectTableStaticID(useitemtable.iJewelOption);
		
				if(attackdata != null)
				{
					// szOptionString is filled with the use item's first parameter pair, in the
					// same way set bonuses use iSetParam01/02.
					StringUnitInfo = StringUnitInfo + "\n"+string.Format(attackdata.szOptionString, useitemtable.iFirstParam01, useitemtable.iFirstparam02);
				}
			}
			else
			{
				StringUnitInfo = StringUnitInfo+useitemtable.szContent;					
			}
			return StringUnitInfo;
		}
	}
	
	/// <summary>
	/// Collects the drops for DropID from every drop-list row with that iID, then renders the item
	/// drops as one colour-coded, comma-separated line. DropLevel is not read.
	/// </summary>
	public string Setting_Story_DropList(int DropID, int DropLevel)
	{		
		
		string StringUnitInfo = string.Empty;
		
		System.Collections.ArrayList DropItemList = new System.Collections.ArrayList();
		System.Collections.ArrayList DropUnitList = new System.Collections.ArrayList();
		
		var Droplist = TableManager.instance.GetDropListTableMap();
		foreach(DropListTable dropData in Droplist.Values)
		{
			if(dropData.iID == DropID)
			{
				
				// iDropID is a ';'-separated token list. Each token is a one-letter prefix ("i"
				// item, "u" unit) followed by an integer. For example, "i4000123;u105" yields item
				// 4000123 and unit 105. An empty token would make Substring(0, 1) throw, and a
				// non-numeric tail makes Convert.ToInt32 throw.
				string szDropInfo = dropData.iDropID;
				var DropInfo = szDropInfo.Split(';');
				
				
				for(int i = 0 ; i <DropInfo.Length ;i ++)
				{
					if(DropInfo[i].ToString().Substring(0, 1) == "i")
					{
						int iCutLnengh = DropInfo[i].ToString().Length;
						int iDropItemNumber =System.Convert.ToInt32(DropInfo[i].ToString().Substring(1, iCutLnengh-1));;
						  
						// Linear duplicate check: an id already in the list is counted but not
						// added again, so each item appears once even if several rows list it.
						int iFindList = 0;
						for(int n = 0 ; n < DropItemList.Count ;n++)
						{
							if((int)DropItemList[n] == iDropItemNumber)
							{
								 iFindList = iFindList + 1;
							}
						}
						
						if(iFindList == 0)
						{
							DropItemList.Add(iDropItemNumber);
						}
					}
					
					if(DropInfo[i].ToString().Substring(0, 1) == "u")
					{
						int iCutLnengh = DropInfo[i].ToString().Length;
						int iDropUnitNumber =System.Convert.ToInt32(DropInfo[i].ToString().Substring(1, iCutLnengh-1));;
						  
						int iFindList = 0;
						for(int n = 0 ; n < DropUnitList.Count ;n++)
						{
							if((int)DropUnitList[n] == iDropUnitNumber)
							{
								 iFindList = iFindList + 1;
							}
						}
						
						if(iFindList == 0)
						{
							DropUnitList.Add(iDropUnitNumber);
						}
					}
				}
			}
		}
		
		
		// Ids above 4000000 are looked up in the drop-item cache; the rest go to the use-item
		// table. An empty list returns an empty string.
		for(int i = 0 ; i < DropItemList.Count ;i ++)
		{
			if((int)DropItemList[i] > 4000000 )
			{
				ItemManager.DropItemTable equipitemtable = ItemManager.instance.FindDropItemCacheInfo((int)DropItemList[i]);
				
				// Ranks 1 to 6 each open with their own colour tag. Any other rank opens no tag,
				// yet "[-]" is still appended after the name.
				if(equipitemtable.iItemRank == 1)
				{
					StringUnitInfo = StringUnitInfo + "[FFFFFF]";
				}
				else if(equipitemtable.iItemRank == 2)
				{
					StringUnitInfo = StringUnitInfo + "[2478FF]";
				}
				else if(equipitemtable.iItemRank == 3)
				{
					StringUnitInfo = StringUnitInfo + "[1DD816]";
				}
				else if(equipitemtable.iItemRank == 4)
				{
					StringUnitInfo = StringUnitInfo + "[FF8800]";
				}
				else if(equipitemtable.iItemRank == 5)
				{
					StringUnitInfo = StringUnitInfo + "[B778FF]";
				}		
				else if(equipitemtable.iItemRank == 6)
				{
					StringUnitInfo = StringUnitInfo + "[FF73EE]";
				}
				
				
				
				// The last name ends with a blank line and all others with ", ". For example, two
				// items give "[c1]A[-], [c2]B[-]\n\n".
				if(i == DropItemList.Count-1)
				{
					StringUnitInfo = StringUnitInfo + equipitemtable.szName+"[-]"+"\n\n";
				}
				else
				{
					StringUnitInfo = StringUnitInfo + equipitemtable.szName+"[-]"+", ";
				}
			}
			else
			{
					
				UseItemTable useitemtable = TableManager.instance.GetUseItemTableOnStaticId((int)DropItemList[i]);
				
				if(useitemtable.iItemRank == 1)
				{
					StringUnitInfo = StringUnitInfo + "[FFFFFF]";
				}
				else if(useitemtable.iItemRank == 2)
				{
					StringUnitInfo = StringUnitInfo + "[2478FF]";
				}
				else if(useitemtable.iItemRank == 3)
				{
					StringUnitInfo = StringUnitInfo + "[1DD816]";
				}
				else if(useitemtable.iItemRank == 4)
				{
					StringUnitInfo = StringUnitInfo + "[FF8800]";
				}
				else if(useitemtable.iItemRank == 5)
				{
					StringUnitInfo = StringUnitInfo + "[B778FF]";
				}		
				else if(useitemtable.iItemRank == 6)
				{
					StringUnitInfo = StringUnitInfo + "[FF73EE]";
				}
				
				if(i == DropItemList.Count-1)
				{
					StringUnitInfo = StringUnitInfo + useitemtable.szName+"[-]"+"\n\n";
				}
				else
				{
					StringUnitInfo = StringUnitInfo + useitemtable.szName+"[-]"+", ";
				}
			}
		}
		return StringUnitInfo;
	}

	
	/// <summary>
	/// Finds the last army unit whose static id matches and keeps only the unit-info sections. If
	/// nothing matches, index 0 is used, so an empty army list makes the indexer throw.
	/// </summary>
	private	void	Setting_Unit_CardInfo(GameObject obj, int Static_Number)
	{
		UnitTable unittabledata = TableManager.instance.GetUnitTableOnStaticId(Static_Number);

		var armyunit = ArmyManager.instance.GetArmyUnitList();
		
		int ContentNumber = 0;
		for(int i = 0; i < armyunit.Count; i++)
		{
			if(Static_Number == armyunit[i].iStaticUnitId)
			{
				ContentNumber = i;
			}
		}
		
		// ContentData and unittabledata are looked up here but not written to the card by this
		// method.
		ArmyManager.UnitDto	ContentData = armyunit[ContentNumber];
		
		
		Transform[] objtrguild = obj.GetComponentsInChildren<Transform>();
		foreach(Transform objFind in objtrguild)
		{
			if(objFind.name == "Info_Building")
			{
				Destroy(objFind.gameObject);
			}
			if(objFind.name == "Info_Magic")
			{
				Destroy(objFind.gameObject);
			}
			if(objFind.name == "Info_Item")
			{
				Destroy(objFind.gameObject);
			}
			if(objFind.name == "Info_Unit_New")
			{
				Destroy(objFind.gameObject);
			}
			if(objFind.name == "Info_text")
			{
				Destroy(objFind.gameObject);
			}
		}
	}

	private void Setting_Unit_Hide_CardInfo(GameObject obj)
	{
		
		
	}


	private void Setting_Unit_Special_CardInfo(GameObject obj)
	{
		
		
	}
	
	
	/// <summary>
	/// Starts from a fresh UnitDto and replaces it with the last matching army unit. If nothing
	/// matches, the new empty DTO stays. The list is read only in UNIT_INVEN_INFO mode, which is
	/// the only mode Set_Popup_Info calls this with.
	/// </summary>
	private void Setting_Unit_Inven_CardInfo(Popup_Mode_Style Popup_Mode, GameObject obj,int Static_Number)
	{
		int ContentNumber = 0;
		UnitTable unittabledata = TableManager.instance.GetUnitTableOnStaticId(Static_Number);

		ArmyManager.UnitDto ContentData = new ArmyManager.UnitDto();
		if(Popup_Mode == Popup_Mode_Style.UNIT_INVEN_INFO)
		{
			var armyunit = ArmyManager.instance.GetArmyUnitList();
			for(int i = 0; i < armyunit.Count; i++)
			{
				if(Static_Number == armyunit[i].iStaticUnitId)
				{
					ContentNumber = i;
					ContentData = armyunit[ContentNumber];
				}
			}
		}
		
		// Same pruning as Setting_Unit_CardInfo: building, magic, item, new-unit and text sections
		// go, so the "Info_Unit" section remains.
		Transform[] objtrguild = obj.GetComponentsInChildren<Transform>();
		foreach(Transform objFind in objtrguild)
		{
			if(objFind.name == "Info_Building")
			{
				Destroy(objFind.gameObject);
			}
			if(objFind.name == "Info_Magic")
			{
				Destroy(objFind.gameObject);
			}
			if(objFind.name == "Info_Item")
			{
				Destroy(objFind.gameObject);
			}
			if(objFind.name == "Info_Unit_New")
			{
				Destroy(objFind.gameObject);
			}
			if(objFind.name == "Info_text")
			{
				Destroy(objFind.gameObject);
			}
		}
	}
	
	
	/// <summary>
	/// A positive coin amount takes priority over the item id. If both are zero or less, obj is
	/// left unchanged. The coin prefab is loaded from Resources on every call, even when the item
	/// branch runs.
	/// </summary>
	private	void	SetQuestRewardImage_Spaical(GameObject obj,int RewardCoin, int RewardItemid)
	{
		GameObject SetQuestdatas = Resources.Load("Prefab/UI/Other/Quest_Reward_Coin") as GameObject;

		if(RewardCoin > 0)
		{
			Transform[] objtrguild = obj.GetComponentsInChildren<Transform>();
			foreach(Transform objFind in objtrguild)
			{
				// A coin clone is made under every child named "01". Its "text_Coin" label gets
				// the amount, and the field objCardInfoImage ends up holding the last clone. The
				// clone is not in objtrguild, which was captured before the loop.
				if(objFind.name == "01")
				{
					objCardInfoImage = Instantiate(SetQuestdatas, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
					objCardInfoImage.transform.parent = objFind.gameObject.transform;
					objCardInfoImage.transform.localPosition = new Vector3(SetQuestdatas.gameObject.transform.localPosition.x, SetQuestdatas.gameObject.transform.localPosition.y, SetQuestdatas.gameObject.transform.localPosition.z);
					objCardInfoImage.transform.localScale = SetQuestdatas.gameObject.transform.localScale;
					
					Ui_Link.instance.Set_Popup_Card(objCardInfoImage);
					
					Transform[] objtr = objCardInfoImage.GetComponentsInChildren<Transform>();
					foreach(Transform objFindstroy in objtr)
					{
						if(objFindstroy.name == "text_Coin")
						{
							objFindstroy.GetComponent<UILabel>().text = RewardCoin.ToString();
						}
					}

				}
				// In coin mode the item slot is removed.
				if(objFind.name == "Reward_item")
				{
					Destroy(objFind.gameObject);
				}
				
				
			}
			
		}
		else if(RewardItemid > 0)
		{
			ItemManager.DropItemTable equipitemtable = ItemManager.instance.FindDropItemCacheInfo(RewardItemid);
			
			Transform[] objtrguild = obj.GetComponentsInChildren<Transform>();
			foreach(Transform objFind in objtrguild)
			{
				if(objFind.name == "_icon")
				{
					System.Collections.Generic.List<GameObject> objGoodsImage = new System.Collections.Generic.List<GameObject>();
					// A bare ItemDto carrying only the static id is enough for SetItemCaseImage to
					// draw the icon. Every object it returns is handed to Ui_Link.Set_Popup_Card.
					ItemManager.ItemDto ItemInfo = new ItemManager.ItemDto();
					ItemInfo.iStaticItemId = RewardItemid;
					
					objGoodsImage.AddRange(ItemManager.instance.SetItemCaseImage(objFind.gameObject, ItemInfo, 0,false,0));  
					for(int i = 0 ; i < objGoodsImage.Count ;i++)
					{
						Ui_Link.instance.Set_Popup_Card(objGoodsImage[i]);
					}

				}				
				// The item's name goes into the "text_Money" label, with the localized font
				// applied after the text.
				if(objFind.name == "text_Money")
				{
					objFind.GetComponent<UILabel>().text = equipitemtable.szName;
					
					LocalizeManager.instance.SetLaocalizeFont(objFind.gameObject);
				}
				if(objFind.name == "Reward1")
				{
					
					// "Reward1" is deactivated with its children rather than destroyed, so it
					// stays in the hierarchy.
					objFind.gameObject.SetActiveRecursively(false);
					
				}
				
			}
			
			
			
			
			
			
		}
		
		
		
		
		

		
		

		
		
		
	}
	
	
	
}
