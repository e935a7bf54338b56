/*
 * Recycles a fixed pool of card objects over a horizontally scrolled list of StageTowerTable rows.
 * SetArray supplies the pool, and SetStageTower copies the rows and sets the item count. Each
 * LateUpdate converts the panel clip offset into whole cells; for every cell crossed it moves one
 * pooled card to its new cell and passes it that row's iID. Rotation and the stored offset are
 * reset whenever a new pool arrives.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class Stage_Tower_Scroll_Grid : MonoBehaviour
{
	public UIPanel m_Panel;
	private UIGrid m_Grid;
	private int index;
	private int m_MaxCount;
	private int CardMaxCount;
	/// <summary>
	/// Number of pool lengths subtracted when mapping an offset to a slot once the offset exceeds
	/// the pool size.
	/// </summary>
	private int Rotation;
	
	private ArrayList m_Card_Array = new ArrayList();
	/// <summary>
	/// Rows shown by the cards; a card's item number indexes this list, and CardMaxCount keeps it
	/// in range.
	/// </summary>
	private List<StageTowerTable> m_StageTowerList = new List<StageTowerTable>();
	
	void Awake()
	{
		m_Grid = GetComponent<UIGrid>();
				
		int maxPerLine = (int)(m_Panel.clipRange.z / m_Grid.cellWidth);
		int maxPerRow = (int)(m_Panel.clipRange.w / m_Grid.cellHeight);
		
		switch (m_Grid.arrangement)
		{
		case UIGrid.Arrangement.Horizontal:
			index = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth);
			break;
			
		case UIGrid.Arrangement.Vertical:
			break;
		}
	}
	
	void LateUpdate()
	{
		if(transform.childCount > 0)
		{
			switch (m_Grid.arrangement)
			{
			case UIGrid.Arrangement.Horizontal:
			{
				// Signed cells crossed since the last frame; for example, offset -3 last frame and
				// -4 now gives -1, which the single-step branch handles.
				int i = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth) - index;
				int Next_index = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth);
				int Left_index = Next_index;
				int Right_index = Next_index;
				
				if(i < -1)	// 왼쪽
				{
					int Count = -i;
					
					for(int j=0; j < Count; j++)
					{
					    // Offsets from one before the previous offset down to the current one;
					    // each offset n (mirrored if negative) moves slot n - 3 to cell m_MaxCount
					    // + n - 3.
					    int pos = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth + (Count - (j + 1)));
						int MaxPos = 3;
						int Index = pos;
						int TransformPos = pos;
						
						if(pos < 0)
						{
						    Index = -pos;
							TransformPos = -pos;
						}
						
						if(Index > 2)
						{
							// Pool of 5, Rotation 0: offset 8 gives (8 - 3) % 5 == 0, so Rotation
							// becomes 1 and slot 0 moves to cell 10; offset 9 then maps to slot 1.
							if(Index > m_MaxCount && (Index - MaxPos) % m_MaxCount == 0)
							{
								Rotation += 1;
								Index -= (m_MaxCount * Rotation);
							}
							else if(Index > m_MaxCount)
							{
								Index -= (m_MaxCount * Rotation);
							}
							
							int Direction = m_MaxCount + TransformPos - MaxPos;
							
							// Past the last row nothing moves; otherwise the card is placed and
							// given that row's iID.
							if(CardMaxCount > (m_MaxCount + TransformPos - MaxPos))
							{
								((GameObject)m_Card_Array[Index - MaxPos]).transform.localPosition = new Vector3(m_Grid.cellWidth * (m_MaxCount + (TransformPos - MaxPos)), 0, 0);
								((GameObject)m_Card_Array[Index - MaxPos]).GetComponent<Stage_Tower_Card>().SetStageTower(m_StageTowerList[Direction].iID);
							}
						}
					}
				}
				else if(i < 0) // 안쪽
				{
					if(Left_index < 0)
					{
						Left_index = -Left_index;
						Right_index = -Right_index;
					}
					
					if(Left_index > 2)			// 갯수를 벗어나지 않을 때
					{
						if(Left_index > m_MaxCount && (Left_index - 3) % m_MaxCount == 0)
						{
							Rotation += 1;
							Left_index -= (m_MaxCount * Rotation);
						}
						else if(Left_index > m_MaxCount)
						{
							Left_index -= (m_MaxCount * Rotation);
						}
						
						int Direction = m_MaxCount + Right_index - 3;
						
						if(CardMaxCount > (m_MaxCount + Right_index - 3))
						{
							((GameObject)m_Card_Array[Left_index - 3]).transform.localPosition = new Vector3(m_Grid.cellWidth * (m_MaxCount + (Right_index - 3)), 0, 0);
							((GameObject)m_Card_Array[Left_index - 3]).GetComponent<Stage_Tower_Card>().SetStageTower(m_StageTowerList[Direction].iID);
						}
					}
				}
				
				if(i > 1)	// 오른쪽
				{
					int Count = i;
					
					for(int j=0; j < Count; j++)
					{
					    // Offsets from one past the previous offset up to the current one; offset
					    // n from 2 up moves slot n - 2 back to cell n - 2.
					    int pos = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth - (Count - (j + 1)));
						int MaxPos = 2;
						int Index = pos;
						int TransformPos = pos;
						
						if(pos < 0)
						{
						    Index = -pos;
							TransformPos = -pos;
						}
						
						if(Index >= 2)
						{
							// Wrap going back: with a pool of 5 and Rotation 1, offset 7 gives
							// slot 0 and cell 5 using the old Rotation, then Rotation falls to 0.
							if(Index >= m_MaxCount && (Index - MaxPos) % m_MaxCount == 0)
							{
								Index -= (m_MaxCount * Rotation);
								Rotation -= 1;
							}
							else if(Index >= m_MaxCount)
							{
								Index -= (m_MaxCount * Rotation);
							}
							
							int Direction = TransformPos - MaxPos;
							
							if(CardMaxCount > (TransformPos - MaxPos))
							{
								((GameObject)m_Card_Array[Index - MaxPos]).transform.localPosition = new Vector3(m_Grid.cellWidth * (TransformPos - MaxPos), 0, 0);
								((GameObject)m_Card_Array[Index - MaxPos]).GetComponent<Stage_Tower_Card>().SetStageTower(m_StageTowerList[Direction].iID);
							}
						}
						else
						{
							// Offsets 0 and 1 place the slot, cell and row of the same number.
							if(CardMaxCount > TransformPos)
							{
								((GameObject)m_Card_Array[Index]).transform.localPosition = new Vector3(m_Grid.cellWidth * TransformPos, 0, 0);
								((GameObject)m_Card_Array[Index]).GetComponent<Stage_Tower_Card>().SetStageTower(m_StageTowerList[TransformPos].iID);
							}
						}
					}
				}
				else if(i > 0) // 안쪽
				{
					// Single-cell steps reuse the loop arithmetic on the current offset, with
					// Left_index for the slot and Right_index for the cell and row.
					if(Left_index < 0)
					{
						Left_index = -Left_index;
						Right_index = -Right_index;
					}
					
					if(Left_index >= 2)			// 갯수를 벗어나지 않을 때
					{
						if(Left_index >= m_MaxCount && (Left_index - 2) % m_MaxCount == 0)
						{
							Left_index -= (m_MaxCount * Rotation);
							Rotation -= 1;
						}
						else if(Left_index >= m_MaxCount)
						{
							Left_index -= (m_MaxCount * Rotation);
						}
						
						int Direction = Right_index - 2;
						
						if(CardMaxCount > (Right_index - 2))
						{
							((GameObject)m_Card_Array[Left_index - 2]).transform.localPosition = new Vector3(m_Grid.cellWidth * (Right_index - 2), 0, 0);
							((GameObject)m_Card_Array[Left_index - 2]).GetComponent<Stage_Tower_Card>().SetStageTower(m_StageTowerList[Direction].iID);
						}
					}
					else
					{
						int Direction = Right_index;
						
						if(CardMaxCount > Right_index)
						{
							((GameObject)m_Card_Array[Left_index]).transform.localPosition = new Vector3(m_Grid.cellWidth * Right_index, 0, 0);
							((GameObject)m_Card_Array[Left_index]).GetComponent<Stage_Tower_Card>().SetStageTower(m_StageTowerList[Direction].iID);
						}
					}
				}
				
				index = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth);
			}
			break;
			}
		}
	}
	
	/// <summary>
	/// Destroys the current cards, resets the offset and Rotation, then adopts the given objects as
	/// the pool.
	/// </summary>
	public void SetArray(ArrayList ListInfo)
	{
		Destroy_Card();
		
		for(int i=0; i < ListInfo.Count; i++)
		{
			m_Card_Array.Add(ListInfo[i]);
		}
		
		m_MaxCount = ListInfo.Count;
	}
	
	private void Destroy_Card()
	{
		index = 0;
		Rotation = 0;
		
		foreach(GameObject objectInfo in m_Card_Array)
		    GameObject.Destroy(objectInfo);
		
	    m_Card_Array.Clear();
	}
	
	/// <summary>
	/// Copies the rows rather than keeping the caller's list, so later additions or removals there
	/// do not reach the cards.
	/// </summary>
	public void SetStageTower(List<StageTowerTable> StageList)
	{
		m_StageTowerList.Clear();
		
		for(int i=0; i < StageList.Count; i++)
		{
			m_StageTowerList.Add(StageList[i]);
		}
		
		CardMaxCount = m_StageTowerList.Count;
	}
}
