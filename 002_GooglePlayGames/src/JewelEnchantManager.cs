/*
 * Holds the working state for fitting jewels into the currently selected item: the jewels the user
 * owns, a pending pick list, a confirmed list, a per-jewel gold cost and a slot limit. InitEnchant
 * or SetSelectedItemJewel resets this state. GetJewelList builds the owned-jewel view, minus
 * jewels already confirmed. AddJewel and ConfirmMaterial move a pick from pending to confirmed.
 * GetJewelEnchantMeterialList turns the confirmed list into material records. Most steps read the
 * selected item, enchant type and tutorial type from ItemEnchantManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class JewelEnchantManager
{
	#region Field
	/// <summary>
	/// Cost for one jewel. GetJewelEnchantGold multiplies it by the pending count, so a cost of 300
	/// with two pending jewels gives 600.
	/// </summary>
	private int m_iJewelEnchantGold					= 0;		// 보석 장착 소모 재화.
	/// <summary>
	/// AddJewel stops accepting picks once the confirmed count reaches this value. It stays zero
	/// until SetJewelSlotMax finds a selected item.
	/// </summary>
	private int m_iJewelEnchantSlotMax				= 0;		// 장착 슬롯 개수.

	// 장착할 수 있는 보석 리스트.
	private List<ItemManager.ItemDto> m_ArrJewel 			= new List<ItemManager.ItemDto>();
	// 최종으로 선택되어 공간에 둔(?) 보석 리스트. ConfirmButton프리팹에서 최종 선택 버튼을 누르는 순간 Confirm SelecMeterial을 하면서 저장됨. 토글(?)
	private List<ItemManager.ItemDto> m_ArrConfirmList 		= new List<ItemManager.ItemDto>();
	// 유저가 보유한 보석 리스트.
	private List<ItemManager.ItemDto> m_UseItemInfo 			= new List<ItemManager.ItemDto>();
	// 유저가 보유한 보석 리스트(드랍 테이블에서 사용하게 검색 속도 개선)
	Dictionary<int, UseItemTable> m_UseItemList 			= new Dictionary<int, UseItemTable>();

	/// <summary>
	/// Static ids for the tutorial items, filled by TutorialItemSetting.
	/// </summary>
	List<int>						m_TutorialItemStaticID	= new List<int>();
	/// <summary>
	/// Locally built items that replace the user's inventory as the source list while a matching
	/// tutorial type is active.
	/// </summary>
	List<ItemManager.ItemDto>		m_TutorialItemList		= new List<ItemManager.ItemDto>();
	#endregion

	#region Function

	public void TutorialItemSetting()
	{
		// Both lists are cleared first, so calling this again rebuilds three items rather than
		// six.
		m_TutorialItemStaticID.Clear();
		m_TutorialItemList.Clear();

		m_TutorialItemStaticID.Add(4020501);
		m_TutorialItemStaticID.Add(3000703);
		m_TutorialItemStaticID.Add(3001153);

		for (int i = 0; i < m_TutorialItemStaticID.Count; ++i)
		{
			ItemManager.ItemDto item = new ItemManager.ItemDto();
			// Item ids here are list positions 0 to 2, not ids from the inventory.
			item.iItemId = i;
			item.iStaticItemId = m_TutorialItemStaticID[i];
			item.iItemMastery = 0;
			item.bItemEquip = false;
			item.iItemNumber = 1;
			item.iEnchantStaticItemIdList = new List<int>();
			item.iHiddenEnchantStaticItemIdList = new List<int>();
			m_TutorialItemList.Add(item);
		}

		// Only the first tutorial item is equipped and has mastery;
		// GetJewelEnchantTutorialEquipItemList hands it back.
		m_TutorialItemList[0].iItemMastery = 5;
		m_TutorialItemList[0].bItemEquip = true;
	}
	public List<ItemManager.ItemDto> GetJewelEnchantTutorialEquipItemList()
	{
		List<ItemManager.ItemDto> itemList = new List<ItemManager.ItemDto>();
		// Index 0 exists only after TutorialItemSetting has run.
		itemList.Add(m_TutorialItemList[0]);
		return itemList;
	}

	public ItemManager.ItemDto GetTutorialItem(int _Idx )
	{
		// _Idx is a list position. After RemoveTutorialItem(0), the item with iItemId 1 sits at
		// position 0, so positions and ids no longer match.
		return m_TutorialItemList[_Idx];
	}

	public void RemoveTutorialItem(int _Idx )
	{
		m_TutorialItemList.RemoveAt(_Idx);
	}

	/// <summary>
	/// Resets the owned-jewel data, the pending list, the gold cost and the slot limit, but leaves
	/// m_ArrConfirmList as it is; InitEnchant clears that list as well.
	/// </summary>
	public void DestoryJewelEnchant()
	{
		ClearJewel();
		ClearUseitem();
		ClearUseItemInfo();
		InitEnchantGold();
		InitJewelSlotMax();
	}

	// 보석 강화 재료 리스트 클리어.
	private void ClearJewel()
	{
		m_ArrJewel.Clear();
	}

	private void ClearUseitem()
	{
		m_UseItemList.Clear();
	}

	private void ClearUseItemInfo()
	{
		m_UseItemInfo.Clear();
	}
	// 최종으로 선택되어 공간에 둔(?) 보석 리스트 클리어.
	private void ClearConfirmJewel()
	{
		m_ArrConfirmList.Clear();
	}
	#endregion

	#region Enchant List
	// 보석 강화 리스트 정보 초기화.
	public void InitEnchant()
	{
		List<ItemManager.ItemDto>	allItemInfoList;
		if (ItemEnchantManager.instance.GetTutorialType() == TutorialQuickInfo.TUTORIAL_TYPE.NONE)
			allItemInfoList = ItemManager.instance.m_AllItemInfoList;
		else if (ItemEnchantManager.instance.GetTutorialType() == TutorialQuickInfo.TUTORIAL_TYPE.ITEMENCHANT)
			allItemInfoList = m_TutorialItemList;
		else
			allItemInfoList = ItemManager.instance.m_AllItemInfoList;

		// The lists are cleared and the gold and slot values are zeroed before being set again.
		// With no selected item, both stay zero.
		ClearJewel();
		ClearUseitem();
		ClearUseItemInfo();
		ClearConfirmJewel();
		InitEnchantGold();
		InitJewelSlotMax();
		SetEnchantGold();
		SetJewelSlotMax();
	}

	void SortUserHaveJewel()
	{
		// The list is sorted in place with the rank comparer when the sort flag is set, and with
		// the level comparer otherwise.
		if (ItemEnchantManager.instance.GetSort())
			m_UseItemInfo.Sort(SortingManager.instance.IE_ItemSortRank);
		else
			m_UseItemInfo.Sort(SortingManager.instance.IE_ItemSortLevel);
	}

	// 유저가 보유한 보석 리스트 정보 가져오기.
	public List<ItemManager.ItemDto> GetJewelList()
	{
		List<ItemManager.ItemDto>	allItemInfoList;
		if (ItemEnchantManager.instance.GetTutorialType() == TutorialQuickInfo.TUTORIAL_TYPE.NONE)
			allItemInfoList = ItemManager.instance.m_AllItemInfoList;
		else if (ItemEnchantManager.instance.GetTutorialType() == TutorialQuickInfo.TUTORIAL_TYPE.JEWELENCHANT)
			allItemInfoList = m_TutorialItemList;
		else
			allItemInfoList = ItemManager.instance.m_AllItemInfoList;

		// Both caches are emptied before the rebuild so that repeated calls do not pile up
		// entries.
		ClearUseitem();
		ClearUseItemInfo();

		List<ItemManager.ItemDto> enchantList = new List<ItemManager.ItemDto>();
		for(int i = 0; i < allItemInfoList.Count; ++i)
		{
			// Only static ids up to SettingManager's cut number are considered.
			if(allItemInfoList[i].iStaticItemId <= SettingManager.instance.m_ItemCutNumber)
			{
				UseItemTable table = TableManager.instance.GetUseItemTableOnStaticId(allItemInfoList[i].iStaticItemId);
				// The copy lets the count be lowered below without touching the inventory entry.
				// The enchant id lists are assigned by reference, so they stay shared.
				ItemManager.ItemDto item = new ItemManager.ItemDto();
				item.iItemId = allItemInfoList[i].iItemId;
				item.iItemNumber = allItemInfoList[i].iItemNumber;
				item.iStaticItemId = allItemInfoList[i].iStaticItemId;
				item.iItemMastery = allItemInfoList[i].iItemMastery;
				item.iEnchantStaticItemIdList = allItemInfoList[i].iEnchantStaticItemIdList;
				item.iHiddenEnchantStaticItemIdList = allItemInfoList[i].iHiddenEnchantStaticItemIdList;
				item.bItemEquip = allItemInfoList[i].bItemEquip;
				// Only entries whose use-item table has type 20 count as jewels.
				if(table != null && table.iType == 20)
				{
					// 보석을 발견하면 보유 리스트에 넣어준다.
					enchantList.Add(item);
				}
				// The cache is keyed by static id and keeps the first table found per id, so
				// GetDropItemInfo can skip the table lookup.
				if(table != null && table.iType == 20 && !m_UseItemList.ContainsKey(allItemInfoList[i].iStaticItemId))
				{
					m_UseItemList.Add(allItemInfoList[i].iStaticItemId , table);
				}
			}
		}

		// 보유한 보석 리스트를 하나씩 확인.
		for(int i = 0; i < enchantList.Count; ++i)
		{
			// Each confirmed entry with the same item id takes one from the copy's count. A stack
			// of 3 with one confirmed shows 2; a single confirmed jewel falls to 0 and is dropped
			// below.
			for(int j = 0; j < m_ArrConfirmList.Count; ++j)
			{
				if(enchantList[i].iItemId == m_ArrConfirmList[j].iItemId)
				{
					--enchantList[i].iItemNumber;
				}
			}
		}

		// 강화 재료로 쓰인 보석을 제외하고 나머지를 보유 리스트에 넣어줌.
		for(int i = 0; i < enchantList.Count; ++i)
		{
			if(enchantList[i].iItemNumber > 0)
			{
				m_UseItemInfo.Add(enchantList[i]);
			}
		}

		// The field itself is returned, so a caller holding it sees the contents of later
		// rebuilds.
		SortUserHaveJewel();
		return m_UseItemInfo;
	}

	public void CheckJewelEnchantPossible()
	{
		// Nothing happens without a selected item. An item that already has jewel options goes to
		// reset-ready; otherwise material setup starts.
		if (ItemEnchantManager.instance.GetSelectedItem() != null)
		{
			if (ItemManager.instance.GetJewelOptionCount(ItemEnchantManager.instance.GetSelectedItem()) > 0)
				ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.JEWEL_RESET_READY, null,
					Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
			else
				ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.JEWEL_ENCHANT_METERIAL_INIT, null,
					Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
		}
	}

	public UseItemTable GetDropItemInfo(int _iItemId)
	{
		// Falls back to a table lookup for ids that GetJewelList did not cache.
		if(m_UseItemList.ContainsKey(_iItemId))
		{
			return m_UseItemList[_iItemId];
		}
		return TableManager.instance.GetUseItemTableOnStaticId(_iItemId);
	}

	// 보석 강화 리스트에 보석 추가.
	public void AddJewel(ItemManager.ItemDto _Item)
	{
		// A pick is placed only while confirmed slots remain and the selected item has no jewel
		// options. With no selected item, the call does nothing.
		if (m_ArrConfirmList.Count < m_iJewelEnchantSlotMax)
		{
			if(ItemEnchantManager.instance.GetSelectedItem() != null &&
				ItemManager.instance.GetJewelOptionCount(ItemEnchantManager.instance.GetSelectedItem())<= 0)
			{
				AddJewelTempList(_Item);

				Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_JEWEL_EQUIP,
					Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
				ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.JEWEL_ENCHANT_METERIAL_READY, null,
					Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
			}
		}
		else
		{
			// When the slots are full, reset mode with existing options shows the already-fitted
			// notice, and enchant mode without options shows the max notice. Any other combination
			// shows nothing.
			if (ItemEnchantManager.instance.GetEnchantType() == ItemEnchantManager.ITEMENCHANT_TYPE.JEWEL_RESET &&
				ItemManager.instance.GetJewelOptionCount(ItemEnchantManager.instance.GetSelectedItem())>0)
				Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.JEWELENCHANT_JEWEL_ALREADY,0);
			else if (ItemEnchantManager.instance.GetEnchantType() == ItemEnchantManager.ITEMENCHANT_TYPE.JEWEL_ENCHANT &&
				ItemManager.instance.GetJewelOptionCount(ItemEnchantManager.instance.GetSelectedItem())<=0)
				Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.JEWELENCHANT_JEWEL_MAX,0);
		}
	}

	// 보석 리스트 가져오기.
	public List<ItemManager.ItemDto> GetJewelMeterialList()
	{
		return m_ArrJewel;
	}

	public int GetMaterialItemId()
	{
		// Returns the item id of the unconfirmed pick, or 0 if there is none. For example, with 3
		// pending and 2 confirmed it reads m_ArrJewel[2].
		if (m_ArrJewel.Count > m_ArrConfirmList.Count)
			return	m_ArrJewel[m_ArrConfirmList.Count].iItemId;
		return 0;
	}

	// 보석 강화 리스트에 보석 추가 (비활성화 상태에서 스위칭).
	void AddJewelTempList(ItemManager.ItemDto _Item)
	{
		// 합성용 리스트의 갯수와 임시 리스트 갯수 체크.
		if (m_ArrJewel.Count == m_ArrConfirmList.Count)
		{
			m_ArrJewel.Add(_Item);
		}
		// 합성용 리스트가 크다면.
		else if (m_ArrJewel.Count > m_ArrConfirmList.Count)
		{
			// 만약 합성용 리스트가 3개라면 비활성화 할 수 있는 근간들은 존재하지 않고, 비활성화 된 상태에서 선택 가능한 슬롯은 1개 뿐이다.
			// 그러므로 어차피 마지막 리스트에 아이템을 넣어준다.
			m_ArrJewel[m_ArrConfirmList.Count] = _Item;
		}
	}

	// 보석 강화 리스트 공간 사이즈 체크.
	public int GetConfirmJewelCount()
	{
		return m_ArrConfirmList.Count;
	}
	public int GetTempJewelCount()
	{
		return m_ArrJewel.Count;
	}

	// 보석 강화 리스트 가져오기.
	public List<ItemManager.ItemDto> GetConfirmMaterialList()
	{
		return m_ArrConfirmList;
	}

	// 보석 강화 리스트 강화 가능 슬롯 갯수에 맞게 출력.
	public void ConfirmMaterial()
	{
		// Afterwards both lists hold the same objects in the same order and have equal length.
		m_ArrConfirmList.Clear();
		m_ArrConfirmList.AddRange(m_ArrJewel);
	}

	// 보석 강화 리스트에 있는 보석 삭제.
	public void DeleteConfirmMaterial()
	{
		// Removes the last confirmed jewel from both lists at the same index. This needs at least
		// one confirmed entry; a pending extra pick then moves down into that index.
		m_ArrJewel.RemoveAt(m_ArrConfirmList.Count - 1);
		m_ArrConfirmList.RemoveAt(m_ArrConfirmList.Count - 1);
	}

	public void SetSelectedItemJewel()
	{
		// Both lists are rebuilt from the selected item's fitted jewel ids. The new entries carry
		// only a static id, so iItemId keeps its default.
		ClearJewel();
		ClearConfirmJewel();
		if (ItemEnchantManager.instance.GetSelectedItem() != null)
		{
			List<int>	jewelIdList	= ItemEnchantManager.instance.GetSelectedItem().iEnchantStaticItemIdList;
			// Every jewel slot is read, and empty slots (id zero or less) are skipped.
			for (int i = 0; i < jewelIdList.Count; ++i)
			{
				if (jewelIdList[i] <= 0)
					continue;
				ItemManager.ItemDto	item	= new ItemManager.ItemDto();
				item.iStaticItemId	= jewelIdList[i];
				m_ArrConfirmList.Add(item);
				m_ArrJewel.Add(item);
			}
		}
	}

	public void DeleteJewel(ItemManager.ItemDto _Item)
	{
		// Does nothing while nothing is confirmed, even if a pick is pending. Matching is by
		// iItemId, and stepping the index back keeps it on the element that shifted into the
		// removed slot.
		if (m_ArrConfirmList.Count <= 0)
			return;

		for (int i = 0; i < m_ArrJewel.Count; ++i)
		{
			if(m_ArrJewel[i].iItemId == _Item.iItemId)
			{
				m_ArrJewel.RemoveAt(i);
				--i;
			}
		}
		for(int j = 0; j < m_ArrConfirmList.Count; ++j)
		{
			if(m_ArrConfirmList[j].iItemId == _Item.iItemId)
			{
				m_ArrConfirmList.RemoveAt(j);
				--j;
			}
		}
	}

	#endregion

	#region Gold Item
	// 보석 강화 시 드는 재화 초기화.
	public void InitEnchantGold()
	{
		m_iJewelEnchantGold = 0;
	}

	// 보석 강화 시 드는 재화 설정.
	public void SetEnchantGold()
	{
		// The cost comes from the selected item's growth table and is left unchanged when that
		// table is null.
		if(ItemEnchantManager.instance.GetSelectedItemUserGrowthTable() != null)
		{
			m_iJewelEnchantGold = ItemEnchantManager.instance.GetSelectedItemUserGrowthTable().iJewelEnchantCost;
		}
	}

	// 보석 강화 시 드는 재화 가져오기.
	public int GetJewelEnchantGold()
	{
		// The count includes the unconfirmed pick as well as the confirmed ones.
		return m_iJewelEnchantGold * m_ArrJewel.Count;
	}
	#endregion

	#region Slot Count
	// 보석 슬롯 초기화.
	private void InitJewelSlotMax()
	{
		m_iJewelEnchantSlotMax = 0;
	}

	// 보석 슬롯 가져오기.
	public int GetJewelSlotMax()
	{
		return m_iJewelEnchantSlotMax;
	}

	// 보석 슬롯 설정.
	public void SetJewelSlotMax()
	{
		if (ItemEnchantManager.instance.GetSelectedItem() != null)
		{
			// The slot count comes from the drop-item cache entry for the selected item's static
			// id.
			ItemManager.DropItemTable	droplItem	= ItemManager.instance.FindDropItemCacheInfo(ItemEnchantManager.instance.GetSelectedItem().iStaticItemId);
			m_iJewelEnchantSlotMax	= droplItem.iJewelSlotCnt;
		}
	}
	#endregion

	#region Jewel Desc String
	public string GetJewelItemInfo(ItemManager.ItemDto _Item)
	{
		// Returns the option text formatted with the table's two parameters, or an empty string
		// when either table is missing.
		UseItemTable table = TableManager.instance.GetUseItemTableOnStaticId(_Item.iStaticItemId);

		if(table != null)
		{
			OptionEffectTable effectTable = TableManager.instance.GetOptionEffectTableStaticID(table.iJewelOption);
			if (effectTable != null)
				return string.Format(effectTable.szOptionString, table.iFirstParam01, table.iFirstparam02);
		}
		return string.Empty;
	}
	#endregion

	#region Server Request
	public List<UnitUpgradeManager.MaterialDto> GetJewelEnchantMeterialList()
	{
		List<UnitUpgradeManager.MaterialDto> list = new List<UnitUpgradeManager.MaterialDto>();
		// Each confirmed jewel gives its own record with quantity 1 and material type 4, so two
		// entries with the same id give two records.
		for(int i = 0; i < m_ArrConfirmList.Count; ++i)
		{
			UnitUpgradeManager.MaterialDto material = new UnitUpgradeManager.MaterialDto();
			material.iMaterialObjId = m_ArrConfirmList[i].iItemId;
			material.iMaterialObjNumber	= 1;
			material.iMaterialType = 4;
			list.Add(material);
		}
		return list;
	}

	#endregion
}
