/*
 * A row of three material slots. SetItemListInfo fills them from a window of an item list starting
 * at _Idx and blanks the slots past the list's end. The other methods pass one call on to all
 * three slots.
 */
using UnityEngine;
using System.Collections.Generic;

public class MeterialItemListInfo : MonoBehaviour
{
	#region Field
	public	GameObject						m_ObjSlot01;
	public	GameObject						m_ObjSlot02;
	public	GameObject						m_ObjSlot03;

	private List<GameObject>				m_ArrSlot						= new List<GameObject>();
	#endregion

	private void Awake()
	{
		// This order sets the display order, and each slot object must carry a MeterialItemInfo.
		m_ArrSlot.Add(m_ObjSlot01);
		m_ArrSlot.Add(m_ObjSlot02);
		m_ArrSlot.Add(m_ObjSlot03);
	}

	public void SetItemListInfo(List<ItemManager.ItemDto> _ItemList, int _Idx, ItemEnchantManager.ITEMENCHANT_TYPE _Type)
	{
		int count	= 0;

		// When _Idx is past the end, the row is left as it was. With 7 items, _Idx 3 shows items 3
		// to 5, while _Idx 6 fills slot 0 with item 6 and empties slots 1 and 2.
		if (_Idx < _ItemList.Count)
		{
			if (_Idx + 3 < _ItemList.Count)
			{
				for (int i = _Idx; i < _Idx + 3; ++i)
				{
					m_ArrSlot[count].GetComponent<MeterialItemInfo>().SetItem(_ItemList[i], _Type);
					++count;
				}
			}
			else
			{
				for (int i = _Idx; i < _ItemList.Count; ++i)
				{
					m_ArrSlot[count].GetComponent<MeterialItemInfo>().SetItem(_ItemList[i], _Type);				
					++count;
				}
				for(int i = count; i < 3; ++i)
				{
					m_ArrSlot[count].GetComponent<MeterialItemInfo>().SetEmptyItemList();
					++count;
				}
			}
		}
	}

	public void SetEmptyItemList()
	{
		for (int i = 0; i < 3; ++i)
			m_ArrSlot[i].GetComponent<MeterialItemInfo>().SetEmptyItemList();
	}

	public void SetSelectMark()
	{
		for (int i = 0; i < 3; ++i)
			m_ArrSlot[i].GetComponent<MeterialItemInfo>().SetSelectMark();
	}

	public void SetEquipMark(int _iItemId)
	{
		for (int i = 0; i < 3; ++i)
			m_ArrSlot[i].GetComponent<MeterialItemInfo>().SetEquipMark(_iItemId);
	}
}
