/*
 * Recycles a fixed pool of card GameObjects so they act as a vertically scrolling NGUI list over a
 * longer item list. Item_Setting copies the items and the enchant type, and SetArray takes over
 * the card pool. Each LateUpdate compares the panel's current row with the row recorded on the
 * previous frame. It then moves the cards that left the view onto the rows coming into view and
 * refills them through SetItemListInfo. index and Rotation carry this scroll state between frames,
 * and Destroy_Card resets both along with the pool. Horizontal grids are left unscrolled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ItemEnchantItemScrollGrid : MonoBehaviour 
{
	public UIPanel m_Panel;
	private UIGrid m_Grid;
	/// <summary>
	/// Row the panel was at after the previous LateUpdate; each frame's step count is measured from
	/// this row.
	/// </summary>
	private int index;
	/// <summary>
	/// Number of pooled cards. It must be non-zero before scrolling starts, because the wrap checks
	/// take a modulo by it.
	/// </summary>
	private int m_MaxCount;
	//실제로 생성되야하는 카드의 갯수
	private int CardMaxCount;
	/// <summary>
	/// How many times the pool has wrapped past its end; subtracting m_MaxCount * Rotation maps a
	/// row onto a card slot.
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
				// Rows moved since last frame, truncated. With cellHeight 100, index 5 and
				// clipRange.y -320, this is 3 - 5 = -2, a step back of two rows.
				int num = (int)(-m_Panel.clipRange.y / m_Grid.cellHeight) - index;

				int refrashIndex = (int)(m_Panel.clipRange.y / -m_Grid.cellHeight);

				int numI = refrashIndex;
				int numJ = refrashIndex;
				
				if(num < -1)// 1칸이상 이동했을때.
				{
					// Step back of two or more. Position counts down from the current row plus the
					// step minus one to the current row; for current row 3 and step 2 that is 4
					// then 3, placing cards at rows 2 and 1.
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
							// Backward wrap: N is reduced by the pool size times Rotation to find
							// the slot, and Rotation drops by one when N - 2 lands on a multiple
							// of the pool size.
							if(N > m_MaxCount && (N - NSub)%m_MaxCount == 0)
							{
								N -= m_MaxCount * Rotation;
								Rotation--;
							}
							else if(N > m_MaxCount)
							{
								N -= m_MaxCount * Rotation;
							}
							// Passes the row times three (row 4 gives 12) with the list and type;
							// the card moves only while the row is below CardMaxCount.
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
					// A single-row step back moves one card, using the absolute current row with
					// the same two-row offset and wrap rule as the loop above.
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
				
				// Step forward of two or more. Position counts up from the current row minus the
				// step plus one to the current row, and each card goes m_MaxCount rows past
				// Position - 3, below the rest of the pool.
				if(num > 1)// 1칸이상 이동했을때.
				{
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
							// Forward wrap takes Rotation from N itself. With a pool of 8, N = 11
							// gives (11-3)%8 = 0, so Rotation is 1 and the slot is 0; N = 12 then
							// uses slot 1.
							if(N >= m_MaxCount && (N - NSub)%m_MaxCount == 0)
							{
								Rotation = N/m_MaxCount;
								N -= m_MaxCount * Rotation;
							}
							else if(N >= m_MaxCount)
							{
								N -= m_MaxCount * Rotation;
							}
							// Target row is m_MaxCount + Position - 3, and the card is refilled
							// only while that row times three stays below CardMaxCount.
							int RealTotalIndex = (m_MaxCount + (Index - NSub))*3;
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
					// A single forward step uses the same mapping with a three-row offset; rows
					// below 3 move no card.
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
				// Recorded so that next frame's num counts only new movement.
				index = (int)(-m_Panel.clipRange.y / m_Grid.cellHeight);
				break;
			}
			

		}
	}
	
	public void SetArray(ArrayList ListInfo)
	{
		// Drops the old pool and resets index and Rotation, so slot mapping restarts from row
		// zero.
		Destroy_Card();
		
		for(int i=0; i < ListInfo.Count; i++)
		{
			m_Card_Array.Add((GameObject)ListInfo[i]);
		}
		
		// The pool size sets the wrap period that LateUpdate uses.
		m_MaxCount = (ListInfo.Count);	
	}
	
	public void Destroy_Card()
	{
		
		index = 0;
		Rotation = 0;
		
		foreach (GameObject Item in m_Card_Array)
		{
			// Cards passed to SetArray are destroyed here when the pool is replaced.
			Destroy(Item);
		}
		m_Card_Array.Clear();
	}
	
	public void Item_Setting(List<ItemManager.ItemDto> _ItemList, ItemEnchantManager.ITEMENCHANT_TYPE _Type)
	{
		// Copies the items, so later edits to the caller's list do not reach the cards until this
		// is called again.
		m_ItemList.Clear();
		for(int i = 0; i < _ItemList.Count; i++)
		{
			m_ItemList.Add(_ItemList[i]);
		}
		m_Type = _Type;
		// The item count bounds which rows LateUpdate fills.
		CardMaxCount = m_ItemList.Count;
	}
	
	public void SetSelectMark()
	{
		for(int i =0; i < m_Card_Array.Count; i++)
		{
			// Skips destroyed entries and any card without MeterialItemListInfo.
			if((GameObject)m_Card_Array[i] != null)
			{
				if(((GameObject)m_Card_Array[i]).GetComponent<MeterialItemListInfo>() != null)
				{
					((GameObject)m_Card_Array[i]).GetComponent<MeterialItemListInfo>().SetSelectMark();
				}
			}
		}
	}
}
