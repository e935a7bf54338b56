/*
 * Shows a long jewel item list through a small pool of card GameObjects in a vertical NGUI scroll
 * view. Callers pass the items and enchant type to Item_Setting and the cards to SetArray. Every
 * LateUpdate, the row reached by the panel is compared with the row stored last frame, and the
 * cards that scrolled out are repositioned onto incoming rows and refilled via SetItemListInfo.
 * index and Rotation hold the scroll state between frames and are reset by Destroy_Card. The
 * horizontal arrangement does nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ItemEnchantJewelScrollGrid : MonoBehaviour 
{
	public UIPanel m_Panel;
	private UIGrid m_Grid;
	/// <summary>
	/// Panel row stored at the end of the previous LateUpdate, used as the base for the next step.
	/// </summary>
	private int index;
	/// <summary>
	/// Pool size. It has to be non-zero once scrolling begins, since the wrap tests divide by it.
	/// </summary>
	private int m_MaxCount;
	//실제로 생성되야하는 카드의 갯수
	private int CardMaxCount;
	/// <summary>
	/// Wrap count of the pool; slot = row minus m_MaxCount * Rotation.
	/// </summary>
	private int Rotation;
	private ItemEnchantManager.ITEMENCHANT_TYPE m_Type;
	private ArrayList m_Card_Array = new ArrayList();
	private List<ItemManager.ItemDto> m_ItemList = new List<ItemManager.ItemDto>();
	void Awake()
	{
		m_Grid = GetComponent<UIGrid>();
		
		int gridItemViewWidthCount = (int)(m_Panel.clipRange.z / m_Grid.cellWidth);    	// to get how many item fits in width
		
		int gridItemViewHeightCount = (int)(m_Panel.clipRange.w / m_Grid.cellHeight);    	// to get how many item fits in height
		switch( m_Grid.arrangement )
		{
		case UIGrid.Arrangement.Horizontal:
			index = (int)(m_Panel.clipRange.x / m_Grid.cellWidth);
			break;
		case UIGrid.Arrangement.Vertical:
			index = (int)(m_Panel.clipRange.y / m_Grid.cellHeight);
			break;
		}
	}
	
	
	void LateUpdate()
	{
		if(transform.childCount > 0)
		{
			switch( m_Grid.arrangement )
			{
			case UIGrid.Arrangement.Horizontal :
				break;
				
				
			case UIGrid.Arrangement.Vertical :
				// Truncated rows moved since last frame. If index is 2 and clipRange.y is -540
				// with cellHeight 100, this gives 5 - 2 = 3, three rows forward.
				int num = (int)(-m_Panel.clipRange.y / m_Grid.cellHeight) - index;
				
				int refrashIndex = (int)(m_Panel.clipRange.y / -m_Grid.cellHeight);
				
				int numI = refrashIndex;
				int numJ = refrashIndex;
				
				if(num < -1)// 1칸이상 이동했을때.
				{
					// Multi-row step back: Position runs from current row + step - 1 down to the
					// current row, and each card is put two rows above its Position.
					for(int i = -num; i >0; i--)
					{
						int Position = (int)(-m_Panel.clipRange.y / m_Grid.cellHeight + (i - 1));
						
						int NSub = 2;
						int N = Position;
						int Index = Position;
						
						if(Position <0)
						{
							N = -Position;
							Index = -Position;
						}
						if(N >= NSub)
						{
							// Once N passes the pool size, the slot is N - m_MaxCount * Rotation,
							// and Rotation is lowered when N - 2 is an exact multiple of the pool
							// size.
							if(N > m_MaxCount && (N - NSub)%m_MaxCount == 0)
							{
								N -= m_MaxCount * Rotation;
								Rotation--;
							}
							else if(N > m_MaxCount)
							{
								N -= m_MaxCount * Rotation;
							}
							// Row times three, e.g. 12 for row 4, is handed over with the list;
							// the move happens only while the row is under CardMaxCount.
							int RealTotalIndex = (Index - NSub)*3;
							if(CardMaxCount > Index - NSub)
							{
								((GameObject)m_Card_Array[N-NSub]).transform.localPosition = new Vector3(0, -m_Grid.cellHeight * (Index - NSub), 0);
								((GameObject)m_Card_Array[N-NSub]).GetComponent<MeterialItemListInfo>().SetItemListInfo(m_ItemList, RealTotalIndex , m_Type);
							}
						}
						else
						{
							int RealTotalIndex = Index*3;
							if(CardMaxCount > Index)
							{
								((GameObject)m_Card_Array[N]).transform.localPosition = new Vector3(0, -m_Grid.cellHeight * Index, 0);
								((GameObject)m_Card_Array[N]).GetComponent<MeterialItemListInfo>().SetItemListInfo(m_ItemList, RealTotalIndex , m_Type);
							}
						}
						
					}
				}
				else if(num < 0)// 1칸 이동했을 때
				{	
					// One-row step back works on a single card from the absolute current row, with
					// the same offset of two and the same wrap.
					if(refrashIndex < 0)
					{
						numI = -refrashIndex;
						numJ = -refrashIndex;
					}
					
					if(numI >= 2)
					{
						if(numI > m_MaxCount && (numI -2)%m_MaxCount == 0)
						{
							numI -= m_MaxCount * Rotation;
							Rotation--;
						}
						else if(numI > m_MaxCount)
						{
							numI -= m_MaxCount * Rotation;
						}
						int RealTotalIndex = (numJ-2)*3;
						if(CardMaxCount > numJ- 2)
						{
							((GameObject)m_Card_Array[numI-2]).transform.localPosition = new Vector3(0, -m_Grid.cellHeight * (numJ -2), 0);
							((GameObject)m_Card_Array[numI - 2]).GetComponent<MeterialItemListInfo>().SetItemListInfo(m_ItemList, RealTotalIndex , m_Type);
						}
					}
					else
					{
						int RealTotalIndex = numJ*3;
						if(CardMaxCount > numJ)
						{
							((GameObject)m_Card_Array[numI]).transform.localPosition = new Vector3(0, -m_Grid.cellHeight * numJ, 0);
							((GameObject)m_Card_Array[numI]).GetComponent<MeterialItemListInfo>().SetItemListInfo(m_ItemList, RealTotalIndex , m_Type);
						}
					}
					
				}
				
				if(num > 1)// 1칸이상 이동했을때.
				{
					// Multi-row step forward: Position runs from current row - step + 1 up to the
					// current row, and each card is sent to row m_MaxCount + Position - 3.
					for(int i = num; i >0; i--)
					{
						int Position = (int)(-m_Panel.clipRange.y / m_Grid.cellHeight - (i - 1));
						
						int NSub = 3;
						int N = Position;
						int Index = Position;
						if(Position <0)
						{
							N = -Position;
							Index = -Position;
						}
						if(N >= NSub)
						{
							// Rotation is set as N / m_MaxCount. With a pool of 6, N = 9 gives
							// (9-3)%6 = 0, Rotation 1, slot 0; N = 10 then maps to slot 1.
							if(N >= m_MaxCount && (N - NSub)%m_MaxCount == 0)
							{
								Rotation = N/m_MaxCount;
								N -= m_MaxCount * Rotation;
							}
							else if(N >= m_MaxCount)
							{
								N -= m_MaxCount * Rotation;
							}
							int RealTotalIndex = (m_MaxCount + (Index - NSub))*3;
							// The card is refilled only while its target row times three is below
							// CardMaxCount.
							if(CardMaxCount > RealTotalIndex)
							{
								((GameObject)m_Card_Array[N-NSub]).transform.localPosition = new Vector3(0, -m_Grid.cellHeight * (m_MaxCount + (Index - NSub)), 0);
								((GameObject)m_Card_Array[N-NSub]).GetComponent<MeterialItemListInfo>().SetItemListInfo(m_ItemList, RealTotalIndex , m_Type);
							}
						}
					}
				}
				else if(num > 0)// 1칸 이동했을 때
				{	
					// One-row step forward: same rule with an offset of three, and rows under 3
					// leave the cards unchanged.
					if(refrashIndex < 0)
					{
						numI = -refrashIndex;
						numJ = -refrashIndex;
					}
					if(numI >= 3)
					{
						if(numI >= m_MaxCount && (numI-3)%m_MaxCount == 0)
						{
							Rotation = numI/m_MaxCount;
							numI -= m_MaxCount * Rotation;
						}
						else if(numI >= m_MaxCount)
						{
							numI -= m_MaxCount * Rotation;
						}
						
						int RealTotalIndex = (m_MaxCount + (numJ-3))*3;
						if(CardMaxCount > RealTotalIndex)
						{
							((GameObject)m_Card_Array[numI-3]).transform.localPosition = new Vector3(0, -m_Grid.cellHeight * (m_MaxCount + (numJ- 3)), 0);
							((GameObject)m_Card_Array[numI-3]).GetComponent<MeterialItemListInfo>().SetItemListInfo(m_ItemList, RealTotalIndex , m_Type);
						}
					}
				}
				// Stored so the following frame measures only fresh movement.
				index = (int)(-m_Panel.clipRange.y / m_Grid.cellHeight);
				break;
			}
			
			
		}
	}
	
	public void SetArray(ArrayList ListInfo)
	{
		// Destroys the current pool and zeroes index and Rotation before the new cards are
		// adopted.
		Destroy_Card();
		
		for(int i=0; i < ListInfo.Count; i++)
		{
			m_Card_Array.Add((GameObject)ListInfo[i]);
		}
		
		// The pool size sets how often the slot mapping wraps.
		m_MaxCount = (ListInfo.Count);	
	}
	
	public void Destroy_Card()
	{
		
		index = 0;
		Rotation = 0;
		
		foreach (GameObject Item in m_Card_Array)
		{
			Destroy(Item);
		}
		m_Card_Array.Clear();
	}
	
	public void Item_Setting(List<ItemManager.ItemDto> _ItemList, ItemEnchantManager.ITEMENCHANT_TYPE _Type)
	{
		m_ItemList.Clear();
		for(int i = 0; i < _ItemList.Count; i++)
		{
			m_ItemList.Add(_ItemList[i]);
		}
		m_Type = _Type;
		// The item count limits which rows get filled while scrolling.
		CardMaxCount = m_ItemList.Count;
	}
	
	/// <summary>
	/// Forwards the item id to each pooled card's MeterialItemListInfo.SetEquipMark.
	/// </summary>
	public void SetEquipMark(int _iItemId)
	{
		for(int i =0; i < m_Card_Array.Count; i++)
		{
			((GameObject)m_Card_Array[i]).GetComponent<MeterialItemListInfo>().SetEquipMark(_iItemId);
		}
	}
}
