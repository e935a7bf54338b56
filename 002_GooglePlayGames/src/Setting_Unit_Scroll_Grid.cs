/*
 * Recycles a fixed card pool over the player's non-hero units whose unit count is above zero. Each
 * LateUpdate converts the panel clip offset into whole cells; for every cell crossed it moves one
 * pooled card and rebinds it to the unit at its new position, along with an equipped flag.
 * UnitSetting builds the unit list and EquipSetting loads the equipped unit slots that
 * UnitEquipCheck compares against for each card, so both should run before scrolling.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

public class Setting_Unit_Scroll_Grid : MonoBehaviour
{
	public UIPanel m_Panel;
	UIGrid m_Grid;
	private int index;
	private int m_MaxCount;
	private int CardMaxCount;
	/// <summary>
	/// Pool lengths already subtracted when mapping offsets to slots; Destroy_Card sets it back to
	/// 0.
	/// </summary>
	private int Rotation;
	
	private ArrayList m_Card_Array = new ArrayList();
	/// <summary>
	/// Units to show, from UnitSetting; an item number given to a card indexes this list and is
	/// guarded by CardMaxCount.
	/// </summary>
	private List<ArmyManager.UnitDto> UnitList = new List<ArmyManager.UnitDto>();
	
	/// <summary>
	/// Equipped unit slots from EquipSetting, read by UnitEquipCheck; while the list is still
	/// empty, every card shows as not equipped.
	/// </summary>
	private List<Total_Scroll_Manager.EquipUnitSlot> m_Unit_Equip_Info = new List<Total_Scroll_Manager.EquipUnitSlot>();
	
	void Awake()
	{
		m_Grid = GetComponent<UIGrid>();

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
				int i = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth) - index;
				int Next_index = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth);
				int Left_index = Next_index;
				int Right_index = Next_index;
				
				if(i < -1)	// 왼쪽
				{
					// Trace with a pool of 6 and Rotation 0: offset -8 to -10 gives pos -9 and
					// -10. Offset 9 is a wrap point since (9 - 3) % 6 == 0, so Rotation becomes 1
					// and slot 0 shows unit 12; offset 10 then gives slot 1 and unit 13.
					int Count = -i;
					
					for(int j=0; j < Count; j++)
					{
					    int pos = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth + (Count - (j + 1)));
						int MaxPos = 3;
						int Index = pos;
						int TransformPos = pos;
						
						if(pos < 0)
						{
						    Index = -pos;
							TransformPos = -pos;
						}
						
						// Below offset 3 nothing moves in this direction, since slot n - 3 would
						// be negative.
						if(Index > 2)
						{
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
							
							// Skips cards whose item would fall past the end of UnitList.
							if(CardMaxCount > (m_MaxCount + TransformPos - MaxPos))
							{
								((GameObject)m_Card_Array[Index - MaxPos]).transform.localPosition = new Vector3(m_Grid.cellWidth * (m_MaxCount + (TransformPos - MaxPos)), 0, 0);
								GameObject tempObject = ((GameObject)m_Card_Array[Index - MaxPos]).GetComponent<Card_Resize>().GetCardFrame();
								// The card gets the unit and whether it sits in an equipped slot;
								// the check scans the whole equip list on every rebind.
								tempObject.GetComponent<Unit_Card>().SetSettingUnitInfo(UnitList[Direction], UnitEquipCheck(Direction));
							}
						}
					}
				}
				else if(i < 0) // 안쪽
				{
					// Single-cell step: the same arithmetic as one loop pass, applied to the
					// current offset.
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
							GameObject tempObject = ((GameObject)m_Card_Array[Left_index - 3]).GetComponent<Card_Resize>().GetCardFrame();
							tempObject.GetComponent<Unit_Card>().SetSettingUnitInfo(UnitList[Direction], UnitEquipCheck(Direction));
						}
					}
				}
				
				if(i > 1)	// 오른쪽
				{
					int Count = i;
					
					for(int j=0; j < Count; j++)
					{
					    // Offsets run from one past the previous offset to the current one, and
					    // offset n from 2 up pairs slot n - 2 with cell and unit n - 2. With a
					    // pool of 6 and Rotation 1, offset 8 is a wrap point: slot 0 gets unit 6,
					    // then Rotation drops to 0.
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
								GameObject tempObject = ((GameObject)m_Card_Array[Index - MaxPos]).GetComponent<Card_Resize>().GetCardFrame();
								tempObject.GetComponent<Unit_Card>().SetSettingUnitInfo(UnitList[Direction], UnitEquipCheck(Direction));
							}
						}
						else
						{
							// Offsets 0 and 1 need no shift: slot, cell and unit share the number.
							if(CardMaxCount > TransformPos)
							{
								((GameObject)m_Card_Array[Index]).transform.localPosition = new Vector3(m_Grid.cellWidth * TransformPos, 0, 0);
								GameObject tempObject = ((GameObject)m_Card_Array[Index]).GetComponent<Card_Resize>().GetCardFrame();
								tempObject.GetComponent<Unit_Card>().SetSettingUnitInfo(UnitList[TransformPos], UnitEquipCheck(TransformPos));
							}
						}
					}
				}
				else if(i > 0) // 안쪽
				{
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
							GameObject tempObject = ((GameObject)m_Card_Array[Left_index - 2]).GetComponent<Card_Resize>().GetCardFrame();
							tempObject.GetComponent<Unit_Card>().SetSettingUnitInfo(UnitList[Direction], UnitEquipCheck(Direction));
						}
					}
					else
					{
						int Direction = Right_index;
						
						if(CardMaxCount > Right_index)
						{
							((GameObject)m_Card_Array[Left_index]).transform.localPosition = new Vector3(m_Grid.cellWidth * Right_index, 0, 0);
							GameObject tempObject = ((GameObject)m_Card_Array[Left_index]).GetComponent<Card_Resize>().GetCardFrame();
							tempObject.GetComponent<Unit_Card>().SetSettingUnitInfo(UnitList[Direction], UnitEquipCheck(Direction));
						}
					}
				}
				
				// Stored last so the next frame measures only new movement.
				index = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth);
			}
			break;
			}
		}
	}
	
	/// <summary>
	/// Replaces the pool: old card objects are destroyed first, and the new count sets the wrap
	/// size.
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
	/// Keeps army units with iUnitNumber above 0 whose unit table row has bHero 0, in army order.
	/// </summary>
	public void UnitSetting()
	{
		UnitList.Clear();
		
		List<ArmyManager.UnitDto> armyUnitList = ArmyManager.instance.GetArmyUnitList();
		
		for(int i=0; i < armyUnitList.Count; i++)
		{
			UnitTable tempUnitTable = TableManager.instance.GetUnitTableOnStaticId(armyUnitList[i].iStaticUnitId);
			if(armyUnitList[i].iUnitNumber > 0 && tempUnitTable.bHero == 0)
				UnitList.Add(armyUnitList[i]);
		}
		
		CardMaxCount = UnitList.Count;
	}
	
	public void EquipSetting()
	{
		m_Unit_Equip_Info = Total_Scroll_Manager.instance.GetUnitEquipList();
	}
	
	/// <summary>
	/// True when any equip slot matches UnitList[NowPos] on both static and unit ids; NowPos must
	/// be a valid UnitList index. The loop does not stop at a match, so duplicate slots give the
	/// same result.
	/// </summary>
	public bool UnitEquipCheck(int NowPos)
	{
		bool Check = false;
		
		for(int j=0; j < m_Unit_Equip_Info.Count; j++)
		{
			if(m_Unit_Equip_Info[j].UnitInfo.iStaticUnitId == UnitList[NowPos].iStaticUnitId
				&& m_Unit_Equip_Info[j].UnitInfo.iUnitId == UnitList[NowPos].iUnitId)
				Check = true;
		}
		
		return Check;
	}
}
