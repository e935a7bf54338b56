/*
 * Holds the state of the normal item enchant screen: the player's items split into equipped and
 * owned lists, cached drop-table rows per static item id, up to four chosen materials, and the
 * success chance and gold cost those materials add up to. InitEnchant fills the lists, taking them
 * from a built-in tutorial set when the tutorial type is ITEMENCHANT. AddMeterial and
 * DeleteMeterial then change the materials and chance, and they report each outcome to
 * ItemEnchantManager as a state. The selected item and its growth tables come from
 * ItemEnchantManager, and the text helpers build the preview of the next enchant level.
 */
using UnityEngine;
using System.Collections.Generic;

public class NormalEnchantManager  {
	/// <summary>
	/// Chosen materials, capped at four by AddMeterial and matched by iItemId.
	/// </summary>
	private List<ItemManager.ItemDto> m_ArrMeterial = new List<ItemManager.ItemDto>();
	private List<ItemManager.ItemDto> m_EquipItemList = new List<ItemManager.ItemDto>();
	/// <summary>
	/// Drop-table rows for equipped items, keyed by static item id; GetDropItemInfo looks here
	/// first.
	/// </summary>
	private Dictionary<int,ItemManager.DropItemTable> m_DetailEquipItemList = new Dictionary<int,ItemManager.DropItemTable>();
	private List<ItemManager.ItemDto> m_UserHaveItem = new List<ItemManager.ItemDto>();
	private Dictionary<int,ItemManager.DropItemTable> m_UserItemInfoList = new Dictionary<int, ItemManager.DropItemTable>();
	/// <summary>
	/// Running sum of the material success rates; it is reset to 0 together with the material list.
	/// </summary>
	private int m_iNormalEnchantChance = 0;
	/// <summary>
	/// Event multiplier on the total chance; the default of 1 leaves the chance unchanged.
	/// </summary>
	private int m_iEventEnchantChance = 1;
	/// <summary>
	/// Event discount on the gold cost, in percent.
	/// </summary>
	private int m_iEventEnchantSale = 0;
	/// <summary>
	/// Gold per material, taken from the selected item's growth table by SetEnchantGold.
	/// </summary>
	private int m_iNormalEnchantGold = 0;
	
	private List<ItemManager.ItemDto> m_TutorialItemList = new List<ItemManager.ItemDto>();
	private List<int> m_TutorialItemStaticID = new List<int>();
	
	public NormalEnchantManager()
	{
		
	}
	
	public List<ItemManager.ItemDto> GetUserEquipList()
	{
		return m_EquipItemList;
	}
	
	/// <summary>
	/// Sorts in place, by rank or by level, following the sort toggle in ItemEnchantManager.
	/// </summary>
	private void SortUserHaveItem()
	{
		if (ItemEnchantManager.instance.GetSort())
			m_UserHaveItem.Sort(SortingManager.instance.IE_ItemSortRank);
		else
			m_UserHaveItem.Sort(SortingManager.instance.IE_ItemSortLevel);
	}
	
	/// <summary>
	/// Returns the live field, so callers see later sorts and clears.
	/// </summary>
	public List<ItemManager.ItemDto> GetUserHaveItem()
	{
		SortUserHaveItem();
		return m_UserHaveItem;
	}
	
	/// <summary>
	/// Unlike InitEnchant, this also puts the event chance and sale back to their defaults.
	/// </summary>
	public void DestroyNormalEnchant()
	{
		//back-버튼 클릭하면 이전 씬으로 이동하면 삭제할 리소스들을 여기에 넣어준다.
		
		//clear meterial
		ClearMerterial();
		
		//clear detail equip item
		ClearEquipDetailItem();
		
		//clear user have item
		ClearUserHaveItem();
		
		//clear detail user item
		ClearUserItem();
		
		//clear equip item
		ClearEquipItem();
		
		//normal enchant chance
		InitNormalEnchantChance();
		
		//normal enchant gold
		InitEnchantGold();
		
		//event normal enchant
		InitEventNormalEnchant();
	}
	
	private void ClearMerterial()
	{
		m_ArrMeterial.Clear();
	}
	
	private void ClearUserItem()
	{
		m_UserItemInfoList.Clear();
	}
	
	private void ClearEquipDetailItem()
	{
		m_DetailEquipItemList.Clear();
	}
	
	private void ClearUserHaveItem()
	{
		m_UserHaveItem.Clear();
	}
	
	private void ClearEquipItem()
	{
		m_EquipItemList.Clear();
	}
	
	public void InitEnchantGold()
	{
		m_iNormalEnchantGold = 0;
	}
	
	private void InitNormalEnchantChance()
	{
		m_iNormalEnchantChance = 0;
	}
	
	/// <summary>
	/// Clears and rebuilds every list. Items whose static id is at or below SettingManager's cut
	/// number are skipped. Each other item goes to the equipped or the owned list by bItemEquip,
	/// and its drop-table row is cached once per static id in the matching dictionary. A null row
	/// is not cached, so GetDropItemInfo later returns null for it. Event settings are kept.
	/// </summary>
	public void InitEnchant()
	{
		List<ItemManager.ItemDto> ListItem;
		
		// Any tutorial type other than ITEMENCHANT reads the real item list, the same as NONE.
		if (ItemEnchantManager.instance.GetTutorialType() == TutorialQuickInfo.TUTORIAL_TYPE.NONE)
		{
			ListItem = ItemManager.instance.m_AllItemInfoList;
		}
		else if (ItemEnchantManager.instance.GetTutorialType() == TutorialQuickInfo.TUTORIAL_TYPE.ITEMENCHANT)
		{
			// TutorialItemSetting must have run first, or this list is empty.
			ListItem = m_TutorialItemList;
		}
		else ListItem = ItemManager.instance.m_AllItemInfoList;
		
		
		ClearMerterial();
		ClearUserItem();
		ClearEquipDetailItem();
		ClearUserHaveItem();
		ClearEquipItem();
		InitEnchantGold();
		InitNormalEnchantChance();
		
		for (int i=0; i<ListItem.Count; i++)
		{
			if(ListItem[i].iStaticItemId > SettingManager.instance.m_ItemCutNumber)
			{
				ItemManager.DropItemTable DropItemInfo = ItemManager.instance.FindDropItemCacheInfo(ListItem[i].iStaticItemId);
				
				if (ListItem[i].bItemEquip)
				{
					if(DropItemInfo != null && !m_DetailEquipItemList.ContainsKey(ListItem[i].iStaticItemId))
					{
						m_DetailEquipItemList.Add(ListItem[i].iStaticItemId,DropItemInfo);
					}
					
					m_EquipItemList.Add(ListItem[i]);
				}
				else
				{
					if(DropItemInfo != null && !m_UserItemInfoList.ContainsKey(ListItem[i].iStaticItemId))
					{
						m_UserItemInfoList.Add(ListItem[i].iStaticItemId,DropItemInfo);
					}
					
					m_UserHaveItem.Add(ListItem[i]);
				}
			}
		}
	}
	
	
	/// <summary>
	/// Builds four owned tutorial items with iItemId 0 to 3 in order, each with a count of one, no
	/// mastery and no enchants. The first is marked equipped, so InitEnchant puts it in the
	/// equipped list and the other three in the owned list.
	/// </summary>
	public void TutorialItemSetting()
	{
		m_TutorialItemStaticID.Clear();
		m_TutorialItemList.Clear();
		
		m_TutorialItemStaticID.Add(4020601);
		m_TutorialItemStaticID.Add(4010605);
		m_TutorialItemStaticID.Add(4010402);
		m_TutorialItemStaticID.Add(4010604);
		
		for (int i=0; i<m_TutorialItemStaticID.Count; i++)
		{
			ItemManager.ItemDto tInfo = new ItemManager.ItemDto();
			tInfo.iItemId = i;
			tInfo.iStaticItemId = m_TutorialItemStaticID[i];
			tInfo.iItemMastery = 0;
			tInfo.bItemEquip = false;
			tInfo.iItemNumber = 1;
			tInfo.iEnchantStaticItemIdList = new List<int>();
			tInfo.iHiddenEnchantStaticItemIdList = new List<int>();
			m_TutorialItemList.Add(tInfo);
		}
		
		m_TutorialItemList[0].bItemEquip = true;
	}
	
	/// <summary>
	/// _Idx must be within the current tutorial list; after DeleteTutorialItem the later items
	/// shift down by one.
	/// </summary>
	public ItemManager.ItemDto GetTutorialItem(int _Idx)
	{
		return m_TutorialItemList[_Idx];
	}
	
	public void DeleteTutorialItem(int _Idx)
	{
		m_TutorialItemList.RemoveAt(_Idx);
	}
	
	/// <summary>
	/// Resets only the materials, chance and gold, and keeps the item lists so another item can be
	/// chosen.
	/// </summary>
	public void InitSelectedItemInfo()
	{
		//clear meterial
		ClearMerterial();
		
		//normal enchant gold
		InitEnchantGold();
		
		//normal enchant chance
		InitNormalEnchantChance();
	}
	
	/// <summary>
	/// Moves to the max-loading state when the selected item's mastery has reached iMasteryMax, and
	/// to material-ready otherwise. Does nothing if no item is selected or its row is not cached
	/// here.
	/// </summary>
	public void NormalEnchantItemMaxCheck()
	{
		ItemManager.ItemDto SelectedItem = ItemEnchantManager.instance.GetSelectedItem();
		if (SelectedItem != null)
		{
			ItemManager.DropItemTable tTable = GetDropItemInfo(SelectedItem.iStaticItemId);
			
			if (tTable != null)
			{
				// 숙련도가 맥스이면...
				if (SelectedItem.iItemMastery >= tTable.iMasteryMax)
					// 강화맥스 팝업
					ItemEnchantManager.instance.ProgressItemEnchant(
						ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_MAX_LOADING);
				else
				{
					ItemEnchantManager.instance.ProgressItemEnchant(
						ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_MERTERIAL_READY);
				}
			}
			
		}		
	}
	
	/// <summary>
	/// Chooses the state after mastery is maxed. With jewel slots, a user below the jewel open
	/// level gets the level-limit state; otherwise the jewel enchant state follows, or GOTOJEWEL
	/// when this is called after a successful enchant. Without jewel slots the max popup state
	/// follows, whatever the flag is.
	/// </summary>
	public void NormalEnchantItemMaxGoto(bool _ItemEnchantSuccess = false)
	{
		ItemManager.ItemDto SelectedItem = ItemEnchantManager.instance.GetSelectedItem();
		if (SelectedItem != null)
		{
			ItemManager.DropItemTable tTable = GetDropItemInfo(SelectedItem.iStaticItemId);
			
			if (tTable != null)
			{
				if (tTable.iJewelSlotCnt>0 && UserManager.instance.UserInfoValue.iUserLevel < SettingManager.instance.m_iJewelOpenLevel)
				{
					ItemEnchantManager.instance.ProgressItemEnchant(
						ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_MAX_USERLEVLE_LIMIT);
				}
				else if (tTable.iJewelSlotCnt>0 && UserManager.instance.UserInfoValue.iUserLevel>= SettingManager.instance.m_iJewelOpenLevel &&!_ItemEnchantSuccess)
				{
					// 보석 슬롯이 있고, 유저 레벨이 보석 슬롯 여는 레벨보다 높으면...
					// 보석강화 하러 가기?
					ItemEnchantManager.instance.ProgressItemEnchant(
						ItemEnchantManager.ITEM_ENCHANT_STATE.JEWEL_ENCHANT_LOADING);
				}
				else if(tTable.iJewelSlotCnt>0 && UserManager.instance.UserInfoValue.iUserLevel>= SettingManager.instance.m_iJewelOpenLevel &&_ItemEnchantSuccess)
				{
					ItemEnchantManager.instance.ProgressItemEnchant(
						ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_GOTOJEWEL);
				}
				else
				// 강화맥스 팝업
					ItemEnchantManager.instance.ProgressItemEnchant(
						ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_MAX);
			}
			
		}
	}
	
	/// <summary>
	/// Looks in the equipped cache, then the owned cache; returns null when InitEnchant cached no
	/// row for the id.
	/// </summary>
	public ItemManager.DropItemTable GetDropItemInfo(int _iStaticItemId)
	{
		if (m_DetailEquipItemList.ContainsKey(_iStaticItemId))
		{
			return m_DetailEquipItemList[_iStaticItemId];
		}
		
		if (m_UserItemInfoList.ContainsKey(_iStaticItemId))
		{
			return m_UserItemInfoList[_iStaticItemId];
		}
		else
		{
			return null;
		}
	}
	
	
	/// <summary>
	/// Routes a tapped item. With no selected item, the tapped item becomes the selected one.
	/// Otherwise, with fewer than four materials and an item other than the selected one, a tap on
	/// a chosen material removes it. A new item is added with its chance only while mastery is
	/// below max; if not, a mastery popup shows. A tap on the selected item lifts it. With four
	/// materials, a tap removes a chosen one or reports the material limit.
	/// </summary>
	public void AddMeterial(ItemManager.ItemDto _Item)
	{
		if (ItemEnchantManager.instance.GetSelectedItem() == null)
		{
			ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_ITEM_SELECTED,_Item);
		}
		else
		{
			if (m_ArrMeterial.Count < 4
			    && ItemEnchantManager.instance.GetSelectedItem() != null
			    && ItemEnchantManager.instance.GetSelectedItem().iItemId != _Item.iItemId)
			{
				for (int i=0; i<m_ArrMeterial.Count; i++)
				{
					if (m_ArrMeterial[i].iItemId == _Item.iItemId)
					{
						ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_METERIAL_DELETE,_Item);
						return;
					}
				}
				
				// Example: mastery 3 with iMasteryMax 5 accepts the material; mastery 5 shows the
				// popup.
				if (ItemEnchantManager.instance.GetSelectedItem().iItemMastery < ItemEnchantManager.instance.GetSelectedDropItemInfo().iMasteryMax)
				{
					m_ArrMeterial.Add(_Item);
					AddMeterialNormalChance(_Item);
					ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_MERTERIAL_READY);
				}
				else if(ItemEnchantManager.instance.GetSelectedItem().iItemMastery >= ItemEnchantManager.instance.GetSelectedDropItemInfo().iMasteryMax)
				{
					Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.ITEMENCHANT_MASTERY_MAX ,0);
				}
			}
			else
			{
				if(ItemEnchantManager.instance.GetSelectedItem()!=null && ItemEnchantManager.instance.GetSelectedItem().iItemId == _Item.iItemId)
				{
					ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_ITEM_LIFT,_Item);
				}
				else 
				{
					if (m_ArrMeterial.Count >= 4)
					{
						for (int i=0; i<m_ArrMeterial.Count; i++)
						{
							if (m_ArrMeterial[i].iItemId == _Item.iItemId)
							{
								ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_METERIAL_DELETE,_Item);
								return;
							}
						}
						ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_METERIAL_MAX);
					}
				}
				
			}
		}		
	}
	
	/// <summary>
	/// Rebuilds the list from a copy, dropping every entry whose iItemId matches and subtracting
	/// its chance. When there are no materials at all, the fail state is sent instead. A
	/// non-matching item on a non-empty list still sends material-ready.
	/// </summary>
	public void DeleteMeterial(ItemManager.ItemDto _Item)
	{
		List<ItemManager.ItemDto> tArrMterial = new List<ItemManager.ItemDto>();
		for (int i=0; i<m_ArrMeterial.Count; i++)
		{
			tArrMterial.Add(m_ArrMeterial[i]);
		}
		
		m_ArrMeterial.Clear();
		
		if (tArrMterial.Count > 0)
		{
			for (int i=0; i<tArrMterial.Count; i++)
			{
				if (tArrMterial[i].iItemId != _Item.iItemId)
					m_ArrMeterial.Add(tArrMterial[i]);
				else
					DeleteMeterialNormalChance(tArrMterial[i]);
			}
			ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_MERTERIAL_READY);
		}
		else
		{
			ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_METERIAL_DELETE_FAIL);
		}
		
		tArrMterial.Clear();		
	}
	
	public int GetNormalEnchanceCount()
	{
		return m_ArrMeterial.Count;
	}
	
	public List<ItemManager.ItemDto> GetNormalEnchantMeterial()
	{
		return m_ArrMeterial;
	}
	
	/// <summary>
	/// _iChance multiplies the total chance and _iSale is a percent off the gold; both stay until
	/// DestroyNormalEnchant.
	/// </summary>
	public void SetEventNormalEnchant(int _iChance, int _iSale)
	{
		m_iEventEnchantChance = _iChance;
		m_iEventEnchantSale = _iSale;
	}
	
	public int GetEventNormalEnchantChance()
	{
		return m_iEventEnchantChance;
	}
	
	public int GetEventNormalEnchantSale()
	{
		return m_iEventEnchantSale;
	}
	
	private void InitEventNormalEnchant()
	{
		m_iEventEnchantChance = 1;
		m_iEventEnchantSale = 0;
	}
	
	/// <summary>
	/// Example: materials summing to 30, a user bonus of 5 and an event multiplier of 2 give (30 +
	/// 5) * 2 = 70.
	/// </summary>
	public int GetTotalNormalEnchantChance() 
	{
		int tResult = (m_iNormalEnchantChance + UserManager.instance.UserInfoValue.iBonusEnhanceSuccessRate) * m_iEventEnchantChance;
		return tResult;
	}
	
	/// <summary>
	/// Twice the normal total, so 70 becomes 140.
	/// </summary>
	public int GetTotalGemEnchantChance() 
	{
		int tResult = GetTotalNormalEnchantChance() * 2;
		return tResult;
	}
	
	/// <summary>
	/// Adds the selected item's material success rate for the material's rank. Rank 1 reads index
	/// 0, so ranks start at 1. Nothing is added without a growth table or a cached row.
	/// DeleteMeterialNormalChance subtracts the same value through the same lookup.
	/// </summary>
	private void AddMeterialNormalChance(ItemManager.ItemDto _Item)
	{
		if (ItemEnchantManager.instance.GetSelectedItemUserGrowthTable() != null)
		{
			ItemManager.DropItemTable tMeterialTable = GetDropItemInfo(_Item.iStaticItemId);
			
			if (tMeterialTable != null)
			{
				AddMeterialChance(ItemEnchantManager.instance.GetSelectedItemUserGrowthTable().iMaterialSuccessRate[tMeterialTable.iItemRank - 1]);
			}
			
		}
	}
	
	private void DeleteMeterialNormalChance(ItemManager.ItemDto _Item)
	{
		if (ItemEnchantManager.instance.GetSelectedItemUserGrowthTable() != null)
		{
			ItemManager.DropItemTable tMeterialTable = GetDropItemInfo(_Item.iStaticItemId);
			if (tMeterialTable != null)
			{
				AddMeterialChance((-1) * ItemEnchantManager.instance.GetSelectedItemUserGrowthTable().iMaterialSuccessRate[tMeterialTable.iItemRank - 1]);
			}
			
		}
		
	}
	
	private void AddMeterialChance(int _iChance)
	{
		m_iNormalEnchantChance += _iChance;
	}
	
	/// <summary>
	/// Keeps the previous value when the selected item has no growth table.
	/// </summary>
	public void SetEnchantGold()
	{
		if (ItemEnchantManager.instance.GetSelectedItemUserGrowthTable() != null)
			m_iNormalEnchantGold = ItemEnchantManager.instance.GetSelectedItemUserGrowthTable().iEnchantCost;
	}

	/// <summary>
	/// Example: 1000 gold per material, three materials and a 10 percent sale give 3000 - 300 =
	/// 2700. The discount is cut to a whole number before it is subtracted.
	/// </summary>
	public int GetNormalEnchantGold()
	{
		int tGold = m_iNormalEnchantGold * m_ArrMeterial.Count;
		return tGold - (int)(tGold * (m_iEventEnchantSale / 100.0f));
	}
	
	/// <summary>
	/// Builds one stat line for the next growth level, chosen by item category: the current value
	/// plus iBasicupParam percent of it, with the gain shown to one decimal. Defense and magic
	/// defense are divided by 100 and shown as a percent, so 1250 reads 12.50%. Returns empty with
	/// no selection, no next growth table, a param that is not positive, or any other category.
	/// </summary>
	public string GetNormalEnchantNextBasicUp()
	{
		if (ItemEnchantManager.instance.GetSelectedItem() != null)
		{
			ItemManager.DropItemTable tSelectedCacheInfo = ItemManager.instance.FindDropItemCacheInfo(ItemEnchantManager.instance.GetSelectedItem().iStaticItemId);
			ItemGrowthTable tNextItemGrowthTable = null;
			
			if (ItemEnchantManager.instance.GetSelectedItemNextGrowthTable() != null)
			{
				tNextItemGrowthTable = ItemEnchantManager.instance.GetSelectedItemNextGrowthTable();
				
				if (tNextItemGrowthTable.iBasicupParam > 0)
				{
					// Example: attack 130 with param 10 gives 130 * 10 / 100 = 13, shown as +13.0.
					float tAttackValue = 	tSelectedCacheInfo.iAttack * tNextItemGrowthTable.iBasicupParam/ 100;
					float tSpellValue = 	tSelectedCacheInfo.iSpell * tNextItemGrowthTable.iBasicupParam/ 100;
					float tDefenseValue =	tSelectedCacheInfo.iDefense * tNextItemGrowthTable.iBasicupParam/ 100;
					float tSpeedValue = 	tSelectedCacheInfo.iFirstStrike * tNextItemGrowthTable.iBasicupParam/ 100;
					float tSpellDefenseValue = 	tSelectedCacheInfo.iMagicRes * tNextItemGrowthTable.iBasicupParam/ 100;
					
					float tAttack = 	tSelectedCacheInfo.iAttack * 1.0f;
					float tSpell =		tSelectedCacheInfo.iSpell * 1.0f;
					float tDefense =	tSelectedCacheInfo.iDefense * 1.0f;
					float tSpeed =		tSelectedCacheInfo.iFirstStrike * 1.0f;
					float tSpellDefense =		tSelectedCacheInfo.iMagicRes * 1.0f;

					
					// 공격력 : 130+12 가 되어서 합의결과 보이는건 그냥 소수점 한자리로 표시하게 했다네요
					if (tSelectedCacheInfo.iCategory == (int)ItemCategoryForClient.OATK_AND_OMATK)
					{
						return LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_ATTACK) + " :" + tAttack.ToString() + " +" + tAttackValue.ToString("N1");
					}
					else if (tSelectedCacheInfo.iCategory == (int)ItemCategoryForClient.OMATK_AND_OATK)
					{
						return LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_MAGIC_POWER) + " :" + tSpell.ToString() + " +" + tSpellValue.ToString("N1");
					}
					else if (tSelectedCacheInfo.iCategory == (int)ItemCategoryForClient.DEFM_AND_DEFP)
					{
						return LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_DEFENSE) + " :" + (tDefense/100.0f).ToString("N2") + "%" +" +" + (tDefenseValue/100.0f).ToString("N1") + "%";
					}
					else if (tSelectedCacheInfo.iCategory == (int)ItemCategoryForClient.AS_PLUS)
					{
						return LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_SPEED) + " :" + tSpeed.ToString() + " +" + tSpeedValue.ToString("N1");
					}
					else if (tSelectedCacheInfo.iCategory == (int)ItemCategoryForClient.DEFP_AND_DEFM)
					{
						return LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_MAGIC_DEFENSE) + " :" + (tSpellDefense/100.0f).ToString("N2") + "%" +" +" + (tSpellDefenseValue/100.0f).ToString("N1") + "%";
					}
				}
			}
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Fills the first option's text with its two params, each wrapped in bracketed markup tags,
	/// then appends the bonus from the next growth table. The second option is added on its own
	/// line only when iOptionSecond is above 0. Returns empty without a selection or a next growth
	/// table.
	/// </summary>
	public string GetNormalEnchantNextOption()
	{
		if (ItemEnchantManager.instance.GetSelectedItem() != null)
		{
			ItemManager.DropItemTable tSelectedCacheInfo = ItemManager.instance.FindDropItemCacheInfo(ItemEnchantManager.instance.GetSelectedItem().iStaticItemId);
			ItemGrowthTable tNextItemGrowthTable = null;
			
			string tResult = string.Empty;
			
			if (ItemEnchantManager.instance.GetSelectedItemNextGrowthTable() != null)
			{
				tNextItemGrowthTable = ItemEnchantManager.instance.GetSelectedItemNextGrowthTable();
				string tFirstOptionString = TableManager.instance.GetOptionEffectTableStaticID(tSelectedCacheInfo.iOptionFirst).szOptionString;
				string tFirstOption01 = "[ADFF2F]" + tSelectedCacheInfo.iFirstParam01 + "[-]";
				string tFirstOption02 = "[A52A2A]" + tSelectedCacheInfo.iFirstParam02 + "[-]";
				tResult = tResult + string.Format(tFirstOptionString, tFirstOption01, tFirstOption02) + " + " + "[ADFF2F]" + GetNormalEnchantOptionParamInfo(tSelectedCacheInfo.iOptionFirst, tNextItemGrowthTable.iBonusFirstOption) + "[-]\n";
				
				if (tSelectedCacheInfo.iOptionSecond > 0)
				{
					string tSecondOptionString = TableManager.instance.GetOptionEffectTableStaticID(tSelectedCacheInfo.iOptionSecond).szOptionString;
					string tSecondOption01 = "[ADFF2F]" + tSelectedCacheInfo.iSecondParam01 + "[-]";
					string tSecondOption02 = "[A52A2A]" + tSelectedCacheInfo.iSecondParam02 + "[-]";
					tResult = tResult + "\n" + string.Format(tSecondOptionString, tSecondOption01, tSecondOption02) + " + " + "[ADFF2F]" + GetNormalEnchantOptionParamInfo(tSelectedCacheInfo.iOptionSecond, tNextItemGrowthTable.iBonusSececondOption) + "[-]\n";
					
				}
				
				return tResult;
			}
		}
		
		return string.Empty;	
	}
	
	/// <summary>
	/// Multiplies iGrowthRate by _iGrowthUp and scales the product by the option's number type:
	/// percentage divides by 100, ten-thousand divides by 10000, and integer stays whole. Example:
	/// rate 50 and growth 3 give 150, shown as 1.5% for percentage. An unknown type returns empty.
	/// </summary>
	public string GetNormalEnchantOptionParamInfo(int _iOptionType, int _iGrowthUp)
	{
		OptionEffectTable tOptionEffectTable = TableManager.instance.GetOptionEffectTableStaticID(_iOptionType);
		string tResult = string.Empty;

		switch ((ItemEnchantManager.OPTION_TYPE)tOptionEffectTable.iOptionNum)
		{
		case ItemEnchantManager.OPTION_TYPE.PERCENTAGE:
			tResult = ((tOptionEffectTable.iGrowthRate * _iGrowthUp)/(100.0f)).ToString("N1") + "%";
			break;

		case ItemEnchantManager.OPTION_TYPE.TENTHOUSAND:
			tResult = ((tOptionEffectTable.iGrowthRate * _iGrowthUp)/(10000.0f)).ToString("N1") + "%";
			break;

		case ItemEnchantManager.OPTION_TYPE.INTEGER:
			tResult = (tOptionEffectTable.iGrowthRate * _iGrowthUp).ToString();
			break;
		}

		return tResult;
	}

	
	/// <summary>
	/// Makes one entry per chosen material, each counted as one equipment unit and identified by
	/// its iItemId.
	/// </summary>
	public List<UnitUpgradeManager.MaterialDto> GetNormalEnchantMeterialList()
	{
		List<UnitUpgradeManager.MaterialDto> tMaterialList = new List<UnitUpgradeManager.MaterialDto>();
		
		for (int i=0; i<m_ArrMeterial.Count; i++)
		{
			UnitUpgradeManager.MaterialDto tMaterial = new UnitUpgradeManager.MaterialDto();
			tMaterial.iMaterialObjId = m_ArrMeterial[i].iItemId;
			tMaterial.iMaterialObjNumber = 1;
			tMaterial.iMaterialType = (int)SyncSpendObject.MATERIAL_TYPE.MT_EQUIP;
			
			tMaterialList.Add(tMaterial);
		}
		
		return tMaterialList;
	}
	

	
	/// <summary>
	/// True when any material with a cached row has rank GRADE04 or above.
	/// </summary>
	public bool CheckHighRankItemMeterail()
	{
		for (int i=0; i<m_ArrMeterial.Count; i++)
		{
			ItemManager.DropItemTable tMeterialCacheInfo = GetDropItemInfo(m_ArrMeterial[i].iStaticItemId);
			if (tMeterialCacheInfo != null && tMeterialCacheInfo.iItemRank >= (int)PART_TYPE.GRADE04)
			{
				return true;
			}
		}
		
		return false;
	}
}
