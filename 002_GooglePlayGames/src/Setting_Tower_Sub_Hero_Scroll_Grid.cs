/*
 * Recycles a fixed pool of card objects across a longer horizontal list of heroes. SetArray hands
 * over the pool. EquipSetting reads the current main and sub hero slots, and HeroSetting then
 * builds the hero list from them, so EquipSetting has to run first. Each LateUpdate turns the
 * panel's clip offset into a whole-cell offset and compares it with last frame's; for each cell
 * crossed it moves one pooled card to its new cell and rebinds it to the hero there. SetArray
 * resets the stored offset and the wrap counter whenever a new pool arrives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

public class Setting_Tower_Sub_Hero_Scroll_Grid : MonoBehaviour
{
	/// <summary>
	/// clipRange.x divided by the negated cell width, truncated toward zero, is the whole-cell
	/// offset used below; x = 250 with cellWidth 100 gives -2.5, kept as -2.
	/// </summary>
	public UIPanel m_Panel;
	UIGrid m_Grid;
	/// <summary>
	/// Offset as of the last LateUpdate; the current offset minus this is the signed count of cells
	/// crossed.
	/// </summary>
	private int index;
	/// <summary>
	/// Pool size from SetArray. It folds large offsets back into slots and is the divisor of the
	/// wrap test, so it must be non-zero once offsets exceed it.
	/// </summary>
	private int m_MaxCount;
	private int CardMaxCount;
	/// <summary>
	/// Pool lengths subtracted to reach a slot; raised at wrap points when i &lt; 0 and lowered at
	/// wrap points when i &gt; 0.
	/// </summary>
	private int Rotation;
	
	private ArrayList m_Card_Array = new ArrayList();
	private List<ArmyManager.UnitDto> HeroList = new List<ArmyManager.UnitDto>();
	
	private Total_Scroll_Manager.EquipUnitSlot m_Hero_Equip_Info = new Total_Scroll_Manager.EquipUnitSlot();
	private Total_Scroll_Manager.EquipUnitSlot m_Sub_Hero_Equip_Info = new Total_Scroll_Manager.EquipUnitSlot();
	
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
				// Zero means no movement; magnitude 1 takes the single-step branches, and larger
				// magnitudes take the loops.
				int i = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth) - index;
				int Next_index = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth);
				int Left_index = Next_index;
				int Right_index = Next_index;
				
				if(i < -1)	// 왼쪽
				{
					// Trace with a pool of 8: offset -5 to -7 gives Count 2 and pos -6 then -7, so
					// slots 3 and 4 move to cells 11 and 12 with heroes 11 and 12.
					int Count = -i;
					
					for(int j=0; j < Count; j++)
					{
					    // Covers one before the previous offset down to the current one; with
					    // Count 1 that is just the current offset, matching the single-step
					    // branch.
					    int pos = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth + (Count - (j + 1)));
						int MaxPos = 3;
						int Index = pos;
						int TransformPos = pos;
						
						if(pos < 0)
						{
						    Index = -pos;
							TransformPos = -pos;
						}
						
						// Offsets up to 2 move nothing in this direction; from 3 on, offset n
						// pairs slot n - 3 with cell and hero m_MaxCount + n - 3.
						if(Index > 2)
						{
							// With a pool of 8, offset 11 is a wrap point because (11 - 3) % 8 ==
							// 0: Rotation becomes 1 and slot 0 serves cell 16. Offsets 9 and 10
							// still use Rotation 0 and land on slots 6 and 7.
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
							
							// Stops at the end of HeroList so HeroList[Direction] stays in range;
							// the card then keeps its old cell and hero.
							if(CardMaxCount > (m_MaxCount + TransformPos - MaxPos))
							{
								((GameObject)m_Card_Array[Index - MaxPos]).transform.localPosition = new Vector3(m_Grid.cellWidth * (m_MaxCount + (TransformPos - MaxPos)), 0, 0);
								GameObject tempObject = ((GameObject)m_Card_Array[Index - MaxPos]).GetComponent<Card_Resize>().GetCardFrame();
								// The flag is true only for the hero matching the equipped sub
								// hero on both static and unit ids.
								if(m_Sub_Hero_Equip_Info.UnitInfo.iStaticUnitId == HeroList[Direction].iStaticUnitId && m_Sub_Hero_Equip_Info.UnitInfo.iUnitId == HeroList[Direction].iUnitId)
									tempObject.GetComponent<Hero_Card>().SetSettingStageTowerSubHero(HeroList[Direction], true);
								else
									tempObject.GetComponent<Hero_Card>().SetSettingStageTowerSubHero(HeroList[Direction], false);
							}
						}
					}
				}
				else if(i < 0) // 안쪽
				{
					// One loop pass with Count 1: Left_index picks the slot and drives Rotation,
					// and Right_index gives the cell and hero.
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
							if(m_Sub_Hero_Equip_Info.UnitInfo.iStaticUnitId == HeroList[Direction].iStaticUnitId && m_Sub_Hero_Equip_Info.UnitInfo.iUnitId == HeroList[Direction].iUnitId)
								tempObject.GetComponent<Hero_Card>().SetSettingStageTowerSubHero(HeroList[Direction], true);
							else
								tempObject.GetComponent<Hero_Card>().SetSettingStageTowerSubHero(HeroList[Direction], false);
						}
					}
				}
				
				if(i > 1)	// 오른쪽
				{
					// Trace with a pool of 8 and Rotation 0: offset -7 to -5 gives pos -6 then -5,
					// so slots 4 and 3 return to cells 4 and 3 with heroes 4 and 3.
					int Count = i;
					
					for(int j=0; j < Count; j++)
					{
					    // Covers one past the previous offset up to the current one.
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
							// Unlike the other direction, the slot here uses the old Rotation
							// before lowering it: with a pool of 8 and Rotation 1, offset 10 gives
							// slot 0 and leaves Rotation at 0.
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
								if(m_Sub_Hero_Equip_Info.UnitInfo.iStaticUnitId == HeroList[Direction].iStaticUnitId && m_Sub_Hero_Equip_Info.UnitInfo.iUnitId == HeroList[Direction].iUnitId)
									tempObject.GetComponent<Hero_Card>().SetSettingStageTowerSubHero(HeroList[Direction], true);
								else
									tempObject.GetComponent<Hero_Card>().SetSettingStageTowerSubHero(HeroList[Direction], false);
							}
						}
						else
						{
							// Offsets 0 and 1 use the slot, cell and hero of the same number.
							if(CardMaxCount > TransformPos)
							{
								((GameObject)m_Card_Array[Index]).transform.localPosition = new Vector3(m_Grid.cellWidth * TransformPos, 0, 0);
								GameObject tempObject = ((GameObject)m_Card_Array[Index]).GetComponent<Card_Resize>().GetCardFrame();
								if(m_Sub_Hero_Equip_Info.UnitInfo.iStaticUnitId == HeroList[TransformPos].iStaticUnitId && m_Sub_Hero_Equip_Info.UnitInfo.iUnitId == HeroList[TransformPos].iUnitId)
									tempObject.GetComponent<Hero_Card>().SetSettingStageTowerSubHero(HeroList[TransformPos], true);
								else
									tempObject.GetComponent<Hero_Card>().SetSettingStageTowerSubHero(HeroList[TransformPos], false);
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
							if(m_Sub_Hero_Equip_Info.UnitInfo.iStaticUnitId == HeroList[Direction].iStaticUnitId && m_Sub_Hero_Equip_Info.UnitInfo.iUnitId == HeroList[Direction].iUnitId)
								tempObject.GetComponent<Hero_Card>().SetSettingStageTowerSubHero(HeroList[Direction], true);
							else
								tempObject.GetComponent<Hero_Card>().SetSettingStageTowerSubHero(HeroList[Direction], false);
						}
					}
					else
					{
						int Direction = Right_index;
						
						if(CardMaxCount > Right_index)
						{
							((GameObject)m_Card_Array[Left_index]).transform.localPosition = new Vector3(m_Grid.cellWidth * Right_index, 0, 0);
							GameObject tempObject = ((GameObject)m_Card_Array[Left_index]).GetComponent<Card_Resize>().GetCardFrame();
							if(m_Sub_Hero_Equip_Info.UnitInfo.iStaticUnitId == HeroList[Direction].iStaticUnitId && m_Sub_Hero_Equip_Info.UnitInfo.iUnitId == HeroList[Direction].iUnitId)
								tempObject.GetComponent<Hero_Card>().SetSettingStageTowerSubHero(HeroList[Direction], true);
							else
								tempObject.GetComponent<Hero_Card>().SetSettingStageTowerSubHero(HeroList[Direction], false);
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
	/// Destroys the previous cards and takes the given GameObjects as slots 0 onward.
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
	
	public void HeroSetting()
	{
		HeroList.Clear();
		List<ArmyManager.UnitDto> UnitList = ArmyManager.instance.GetArmyUnitList();
		List<Total_Scroll_Manager.EquipUnitSlot> m_Arena_Unit_Equip_Info = Total_Scroll_Manager.instance.GetArenaSecondHeroEquipList();
		
		// First pass puts the equipped sub hero, if it is in the army, at entry 0.
		for(int i=0; i < UnitList.Count; i++)
		{
			UnitTable tempUnitTable = TableManager.instance.GetUnitTableOnStaticId(UnitList[i].iStaticUnitId);
			if(tempUnitTable.bHero == 1)
			{
				if(m_Sub_Hero_Equip_Info.UnitInfo.iStaticUnitId == UnitList[i].iStaticUnitId && m_Sub_Hero_Equip_Info.UnitInfo.iUnitId == UnitList[i].iUnitId)
					HeroList.Add(UnitList[i]);
			}
		}
		
		// Second pass adds heroes not used as arena second hero, main hero or sub hero. These
		// checks match by unit id only, so the sub hero from the first pass is not added twice.
		for(int i=0; i < UnitList.Count; i++)
		{
			UnitTable tempUnitTable = TableManager.instance.GetUnitTableOnStaticId(UnitList[i].iStaticUnitId);
			if(tempUnitTable.bHero == 1)
			{
				bool Check = false;
				
				for(int j=0; j < m_Arena_Unit_Equip_Info.Count; j++)
				{
					if(m_Arena_Unit_Equip_Info[j].UnitInfo.iUnitId == UnitList[i].iUnitId)
						Check = true;
				}
				
				if(m_Hero_Equip_Info.UnitInfo.iUnitId == UnitList[i].iUnitId)
					Check = true;
				
				if(m_Sub_Hero_Equip_Info.UnitInfo.iUnitId == UnitList[i].iUnitId)
					Check = true;
					
				if(!Check)
					HeroList.Add(UnitList[i]);
			}
		}
		
		CardMaxCount = HeroList.Count;
	}
	
	public void EquipSetting()
	{
		m_Hero_Equip_Info = Total_Scroll_Manager.instance.GetHeroEquipInfo();
		m_Sub_Hero_Equip_Info = Total_Scroll_Manager.instance.GetSubHeroEquipInfo();
	}
}
