/*
 * One item slot in the enchant material grid. SetItem stores the item and mode, redraws the item
 * image and updates the marks. A click sends the item to ItemEnchantManager as a material add for
 * normal or jewel enchant, while reset mode ignores it. The mark shows "E" for the selected or
 * equipped item, or the material's order number in normal enchant mode.
 */
using UnityEngine;
using System.Collections.Generic;

public class MeterialItemInfo : MonoBehaviour
{
	#region Field
	private ItemManager.ItemDto				m_iItem;
	private ItemEnchantManager.ITEMENCHANT_TYPE		m_Type;

	public	GameObject						m_ObjSlot_Case;
	public	GameObject						m_ObjSlot_SelectMark;
	public	GameObject						m_LabelSlot_EquipCount;

	/// <summary>
	/// Image objects made by SetItemCaseImage, kept so that ClearItemCaseImage can remove them
	/// before the next draw.
	/// </summary>
	private List<GameObject>				m_ObjItemList					= new List<GameObject>();
	#endregion

	#region UI Event
	private void Awake()
	{
		// Every slot starts with its marks hidden.
		InitSelectMark();
	}

	private void OnClick()
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT,
			Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		switch (m_Type)
		{
			case ItemEnchantManager.ITEMENCHANT_TYPE.NORMAL_ENCHANT:
				{
					// An empty slot's click only plays the sound.
					if (m_iItem != null)
						ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_METERIAL_ADD, m_iItem,
							Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
					break;
				}
			case ItemEnchantManager.ITEMENCHANT_TYPE.JEWEL_ENCHANT:
				{
					if (m_iItem != null)
						ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.JEWEL_ENCHANT_METERIAL_ADD, m_iItem,
							Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
					break;
				}
			case ItemEnchantManager.ITEMENCHANT_TYPE.JEWEL_RESET:
				break;
		}
	}
	#endregion

	#region Function
	public void SetItem(ItemManager.ItemDto _Item, ItemEnchantManager.ITEMENCHANT_TYPE _Type)
	{
		m_Type = _Type;
		m_iItem = _Item;
		SetItemSlot();
		SetSelectMark();
	}

	private void SetItemSlot()
	{
		// Old images are cleared first so that a reused slot does not stack images. Normal and
		// jewel modes differ only in the boolean argument, and reset mode draws nothing.
		ItemManager.instance.ClearItemCaseImage(m_ObjItemList);
		switch (m_Type)
		{
			case ItemEnchantManager.ITEMENCHANT_TYPE.NORMAL_ENCHANT:
				{
					if (m_iItem != null)
						m_ObjItemList.AddRange(ItemManager.instance.SetItemCaseImage(m_ObjSlot_Case.gameObject, m_iItem,
							-20, false, 0));
					break;
				}
			case ItemEnchantManager.ITEMENCHANT_TYPE.JEWEL_ENCHANT:
				{
					if (m_iItem != null)
						m_ObjItemList.AddRange(ItemManager.instance.SetItemCaseImage(m_ObjSlot_Case.gameObject, m_iItem,
							-20, true, 0));
					break;
				}
			case ItemEnchantManager.ITEMENCHANT_TYPE.JEWEL_RESET:
				break;
		}
	}

	public void SetSelectMark()
	{
		if (ItemEnchantManager.instance.GetSelectedItem() != null && m_iItem != null)
		{
			// The selected item itself gets the "E" label.
			if (ItemEnchantManager.instance.GetSelectedItem().iItemId == m_iItem.iItemId)
			{
				m_LabelSlot_EquipCount.SetActive(true);
				m_LabelSlot_EquipCount.GetComponent<UILabel>().text = "E";
				m_ObjSlot_SelectMark.SetActive(true);
			}
			else
			{
				// Otherwise the slot searches the normal-enchant materials. A match at index 2
				// labels the slot "3"; no match hides the marks.
				List<ItemManager.ItemDto> meterials	= ItemEnchantManager.instance.GetNormalEnchantManager().GetNormalEnchantMeterial();
				if (meterials.Count > 0)
				{
					for (int i = 0; i < meterials.Count; ++i)
					{
						if (meterials[i].iItemId == m_iItem.iItemId)
						{
							SelectCancelCheck(true, i);
							return ;
						}
					}
				}
				InitSelectMark();
			}
		}
		else
			InitSelectMark();
	}

	/// <summary>
	/// Marks the slot by item id alone, without checking the selected item.
	/// </summary>
	public void SetEquipMark(int _iItemId)
	{
		if (m_iItem != null)
		{
			if (m_iItem.iItemId == _iItemId)
			{
				m_LabelSlot_EquipCount.SetActive(true);
				m_LabelSlot_EquipCount.GetComponent<UILabel>().text = "E";
				m_ObjSlot_SelectMark.SetActive(true);
			}
			else
				InitSelectMark();
		}
		else
			InitSelectMark();
	}
	private void InitSelectMark()
	{
		m_LabelSlot_EquipCount.SetActive(false);
		m_ObjSlot_SelectMark.SetActive(false);
	}


	/// <summary>
	/// Hides the marks, removes the images and drops the item, so a later click does nothing.
	/// </summary>
	public void SetEmptyItemList()
	{
		InitSelectMark();
		ItemManager.instance.ClearItemCaseImage(m_ObjItemList);
		m_iItem = null;
	}

	/// <summary>
	/// _flag shows or hides the marks, and i is zero-based, so the label reads i + 1. Only
	/// NORMAL_ENCHANT mode changes anything.
	/// </summary>
	public void SelectCancelCheck(bool _flag, int i)
	{
		switch (m_Type)
		{
			case ItemEnchantManager.ITEMENCHANT_TYPE.NORMAL_ENCHANT:
				m_ObjSlot_SelectMark.SetActive(_flag);
				m_LabelSlot_EquipCount.SetActive(_flag);
				m_LabelSlot_EquipCount.GetComponent<UILabel>().text = (i + 1).ToString();
				break;
			case ItemEnchantManager.ITEMENCHANT_TYPE.JEWEL_ENCHANT:
				break;
			case ItemEnchantManager.ITEMENCHANT_TYPE.JEWEL_RESET:
				break;
		}
	}
	#endregion
}
