/*
 * Recycles a fixed pool of card objects across a longer, horizontally scrolling list of heroes, so
 * only as many cards exist as SetArray supplies. EquipSetting reads the equipped main and sub hero
 * from Total_Scroll_Manager. HeroSetting then builds HeroList from the army, with the equipped
 * hero first and the sub hero and arena second-team heroes left out, so call EquipSetting first.
 * Each LateUpdate turns the panel's clip offset into a cell position and compares it with last
 * frame's. It then moves the card that left view to the cell now entering it and refills it from
 * HeroList, flagging whether that hero is the equipped one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Setting_Tower_Hero_Scroll_Grid : MonoBehaviour {
	/// <summary>
	/// Clipping panel that gives the current cell position: clipRange.x divided by the negated cell
	/// width, truncated. For example, clipRange.x = -250 with cellWidth 100 gives 2.
	/// </summary>
	public UIPanel m_Panel;
	private UIGrid m_Grid;
	/// <summary>
	/// Cell position stored at the end of the last LateUpdate; its difference from the new position
	/// tells how many cells were crossed and in which direction. Destroy_Card resets it to 0.
	/// </summary>
	int index;
	/// <summary>
	/// Number of pooled card objects, set by SetArray; pool slots repeat every m_MaxCount cells.
	/// </summary>
	int m_MaxCount;
    /// <summary>
    /// Number of heroes in HeroList, set by HeroSetting; a recycled card is moved only when its
    /// target hero index is below this, so cards stop at the end of the list.
    /// </summary>
    int CardMaxCount;
    /// <summary>
    /// Count of pool wrap-arounds: subtracting m_MaxCount * Rotation from a cell position gives the
    /// pool slot. It is raised when a step away from cell 0 crosses a wrap boundary and lowered
    /// when a step back crosses it.
    /// </summary>
    int Rotation;
	/// <summary>
	/// Pooled cards indexed by slot; every entry must be a GameObject carrying Card_Resize, since
	/// each access casts it and fetches that component.
	/// </summary>
	private ArrayList m_Card_Array = new ArrayList();
    List<ArmyManager.UnitDto> HeroList = new List<ArmyManager.UnitDto>();
    /// <summary>
    /// Equipped main hero slot, replaced by EquipSetting; cards and HeroSetting compare against its
    /// unit ids.
    /// </summary>
    Total_Scroll_Manager.EquipUnitSlot m_Hero_Equip_Info = new Total_Scroll_Manager.EquipUnitSlot();
    Total_Scroll_Manager.EquipUnitSlot m_Sub_Hero_Equip_Info = new Total_Scroll_Manager.EquipUnitSlot();

    private void Awake()
    {
		// Storing the starting position here keeps the first LateUpdate from treating the panel's
		// initial offset as a scroll. Only the Horizontal arrangement sets it; other arrangements
		// leave index at 0 and LateUpdate ignores them.
		m_Grid = GetComponent<UIGrid> ();
		switch (m_Grid.arrangement)
		{
			case UIGrid.Arrangement.Horizontal:
				index = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth);
				break;
			
		}
    }

    void LateUpdate()
    {
		// With no child cards there is nothing to recycle.
		if (transform.childCount > 0)
		{
			switch (m_Grid.arrangement)
			{
			case UIGrid.Arrangement.Horizontal:
				// addX is the signed number of cells crossed since last frame. Negative positions
				// are turned into their magnitudes below, so a raw change from -5 to -6 (addX -1)
				// is handled as moving from cell 5 to cell 6.
				int addX = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth) - index ;
				int tempIndex = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth);
				int tempCheckIndex = tempIndex;
                int tempIndexR = tempIndex;
				// A jump of two or more cells is walked one cell at a time, so Rotation changes at
				// each wrap boundary in order. For a raw change from -5 to -8 (addX -3), tempInt
				// takes -6, -7, -8.
				if (addX < -1)
				{
					
					int tempInt;
					
					for (int i = 0; i < -addX; i++)
					{
						// At position p, slot p - 3 takes hero m_MaxCount + p - 3, one pool length
						// ahead. Positions 0 to 2 free no card.
						int BasicCount = 3;
						tempInt = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth + (-addX - (i + 1)));
						int tempR = tempInt;
                        int tempIndex_R = tempInt;
                        if (tempInt < 0)
                        {
                            tempR = -tempInt;
                            tempIndex_R = -tempInt;
                        }
                        if (tempR > 2)
                        {
                            // Wrap example with m_MaxCount 8: at 11, (11 - 3) % 8 == 0, so
                            // Rotation becomes 1 and tempR drops to 3, giving slot 0 hero 16. At
                            // 12, tempR becomes 4, giving slot 1 hero 17.
                            if (tempR > m_MaxCount && (tempR - BasicCount) % m_MaxCount == 0)
                            {
                                Rotation++;
                                tempR -= m_MaxCount * Rotation;
                            }
                            else if (tempR > m_MaxCount)
                                tempR -= m_MaxCount * Rotation;
                            // The hero index uses the unreduced position, so it keeps growing past
                            // the pool size while only the slot wraps.
                            int tempHeroIndex = m_MaxCount + (tempIndex_R - BasicCount);
                            // Beyond the end of HeroList the card is left where it is.
                            if (CardMaxCount > (m_MaxCount + (tempIndex_R - BasicCount)))
                            {
                                ((GameObject)m_Card_Array[tempR - BasicCount]).transform.localPosition = new Vector3(m_Grid.cellWidth * (m_MaxCount + (tempIndex_R - BasicCount)), 0f, 0f);
                                GameObject temp = ((GameObject)m_Card_Array[tempR - BasicCount]).GetComponent<Card_Resize>().GetCardFrame();

                                // The card is flagged only when both the static id and the unit id
                                // match the equipped main hero.
                                if (m_Hero_Equip_Info.UnitInfo.iStaticUnitId == HeroList[tempHeroIndex].iStaticUnitId && m_Hero_Equip_Info.UnitInfo.iUnitId == HeroList[tempHeroIndex].iUnitId)
                                {
                                    temp.GetComponent<Hero_Card>().SetSettingStageTowerHero(HeroList[tempHeroIndex], true);
                                }
                                else
                                {
                                    temp.GetComponent<Hero_Card>().SetSettingStageTowerHero(HeroList[tempHeroIndex], false);
                                }
                            }
                        }
                    }
               }
				else if (addX < 0)
				{

                    // Single-cell step: the same mapping applied to the new position alone, with
                    // the literal 3 in place of BasicCount.
                    if (tempIndex < 0 )
                    {
                        tempCheckIndex = -tempIndex;
                        tempIndexR = -tempIndex;
                    }

					if (tempCheckIndex > 2)
					{
						if (tempCheckIndex > m_MaxCount && (tempCheckIndex - 3) % m_MaxCount == 0)
						{
                            Rotation++;
                            tempCheckIndex -= m_MaxCount * Rotation;
                        }
                        else if (tempCheckIndex > m_MaxCount)
                            tempCheckIndex -= m_MaxCount * Rotation;

                        int tempHeroIndex = m_MaxCount + (tempIndexR - 3);
                        if (CardMaxCount > (m_MaxCount + (tempIndexR - 3)))
						{
							((GameObject)m_Card_Array[tempCheckIndex - 3]).transform.localPosition = new Vector3(m_Grid.cellWidth * (m_MaxCount + ( tempIndexR - 3)), 0f, 0f);
                            GameObject temp = ((GameObject)m_Card_Array[tempCheckIndex - 3]).GetComponent<Card_Resize>().GetCardFrame();
                                
   
                              if (m_Hero_Equip_Info.UnitInfo.iStaticUnitId == HeroList[tempHeroIndex].iStaticUnitId && m_Hero_Equip_Info.UnitInfo.iUnitId == HeroList[tempHeroIndex].iUnitId)
                              {
                                  temp.GetComponent<Hero_Card>().SetSettingStageTowerHero(HeroList[tempHeroIndex], true);
                              }
                              else
                              {
                                  temp.GetComponent<Hero_Card>().SetSettingStageTowerHero(HeroList[tempHeroIndex], false);
                              }
                            
						}
					}
				}
				
				// Backward jump: crossed cells are visited from the largest magnitude down, so
				// Rotation falls in order. A raw change from -8 to -5 (addX 3) gives -7, -6, -5.
				if (addX >1)
				{
					
					int tempInt;
					
					for (int i = 0; i < addX; i++)
					{
						// At position p (p >= 2), slot p - 2 goes back to hero p - 2, the cell
						// re-entering on the near side.
						int BasicCount = 2;
						tempInt = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth - (addX - (i+1)));
						int tempR = tempInt;
						int tempIndex_R = tempInt;
                        if (tempInt < 0)
                        {
                            tempR = -tempInt;
                            tempIndex_R = -tempInt;
                        }
						if( tempR >= BasicCount)
						{
							// The offset is subtracted with the current Rotation before it is
							// decremented. With m_MaxCount 8, Rotation 1 and position 10: (10 - 2)
							// % 8 == 0, so tempR is 2, slot 0 takes hero 8 again and Rotation
							// falls to 0.
							if (tempR >= m_MaxCount && (tempR - BasicCount)  % m_MaxCount == 0)
							{
                                tempR -= m_MaxCount * Rotation;
                                Rotation--;
                            }
                            else if (tempR >= m_MaxCount)
                                tempR -= m_MaxCount * Rotation;
                     

                             int tempHeroIndex = tempIndex_R - BasicCount;
                            if (CardMaxCount > tempIndex_R - BasicCount)
							{
								((GameObject)m_Card_Array[tempR - BasicCount]).transform.localPosition = new Vector3(m_Grid.cellWidth * ( tempIndex_R - BasicCount), 0f, 0f);
								GameObject temp = ((GameObject)m_Card_Array[tempR - BasicCount]).GetComponent<Card_Resize>().GetCardFrame();
                                  
                                    if (m_Hero_Equip_Info.UnitInfo.iStaticUnitId == HeroList[tempHeroIndex].iStaticUnitId && m_Hero_Equip_Info.UnitInfo.iUnitId == HeroList[tempHeroIndex].iUnitId)
                                    {
                                        temp.GetComponent<Hero_Card>().SetSettingStageTowerHero(HeroList[tempHeroIndex], true);
                                    }
                                    else
                                    {
                                        temp.GetComponent<Hero_Card>().SetSettingStageTowerHero(HeroList[tempHeroIndex], false);
                                    }
                                
							}
						}
						else
						{
                             int tempHeroIndex = tempIndex_R;
                            if (CardMaxCount > tempIndex_R)
							{
								((GameObject)m_Card_Array[tempR]).transform.localPosition = new Vector3(m_Grid.cellWidth *  tempIndex_R , 0f, 0f);
								GameObject temp = ((GameObject)m_Card_Array[tempR]).GetComponent<Card_Resize>().GetCardFrame();
                                  
                                    if (m_Hero_Equip_Info.UnitInfo.iStaticUnitId == HeroList[tempHeroIndex].iStaticUnitId && m_Hero_Equip_Info.UnitInfo.iUnitId == HeroList[tempHeroIndex].iUnitId)
                                    {
                                        temp.GetComponent<Hero_Card>().SetSettingStageTowerHero(HeroList[tempHeroIndex], true);
                                    }
                                    else
                                    {
                                        temp.GetComponent<Hero_Card>().SetSettingStageTowerHero(HeroList[tempHeroIndex], false);
                                    }
                               
							}
						}
					}
				}
				else if (addX > 0)
				{
                    // Single backward step: the same mapping with the literal 2, for the new
                    // position only.
                    if (tempIndex < 0)
                    {
                        tempCheckIndex = -tempIndex;
                        tempIndexR = -tempIndex;
                    }
                    if (tempCheckIndex >= 2)
					{
						if (tempCheckIndex >= m_MaxCount && (tempCheckIndex - 2) % m_MaxCount == 0)
						{
							tempCheckIndex -= m_MaxCount * Rotation;
                            Rotation--;
                        }
                        else if (tempCheckIndex >= m_MaxCount)
                            tempCheckIndex -= m_MaxCount * Rotation;

                        int tempHeroIndex = tempIndexR - 2;
                        if (CardMaxCount > tempIndexR - 2)
						{
							((GameObject)m_Card_Array[tempCheckIndex - 2]).transform.localPosition = new Vector3(m_Grid.cellWidth * (tempIndexR - 2), 0f, 0f);
							GameObject temp = ((GameObject)m_Card_Array[tempCheckIndex - 2]).GetComponent<Card_Resize>().GetCardFrame();
                            
                                if (m_Hero_Equip_Info.UnitInfo.iStaticUnitId == HeroList[tempHeroIndex].iStaticUnitId && m_Hero_Equip_Info.UnitInfo.iUnitId == HeroList[tempHeroIndex].iUnitId)
                                {
                                    temp.GetComponent<Hero_Card>().SetSettingStageTowerHero(HeroList[tempHeroIndex], true);
                                }
                                else
                                {
                                    temp.GetComponent<Hero_Card>().SetSettingStageTowerHero(HeroList[tempHeroIndex], false);
                                }
                            
						}
					}
					else
					{
                        int tempHeroIndex = tempIndexR;
                        if (CardMaxCount > tempIndexR)
						{
							((GameObject)m_Card_Array[tempCheckIndex]).transform.localPosition = new Vector3(m_Grid.cellWidth *  tempIndexR , 0f, 0f);
							GameObject temp = ((GameObject)m_Card_Array[tempCheckIndex]).GetComponent<Card_Resize>().GetCardFrame();
                            
                                if (m_Hero_Equip_Info.UnitInfo.iStaticUnitId == HeroList[tempHeroIndex].iStaticUnitId && m_Hero_Equip_Info.UnitInfo.iUnitId == HeroList[tempHeroIndex].iUnitId)
                                {
                                    temp.GetComponent<Hero_Card>().SetSettingStageTowerHero(HeroList[tempHeroIndex], true);
                                }
                                else
                                {
                                    temp.GetComponent<Hero_Card>().SetSettingStageTowerHero(HeroList[tempHeroIndex], false);
                                }
                            
						}
					}
				}

				// Stored after every branch, so the next frame's difference counts only new
				// scrolling.
				index = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth);
				break;
			}
			}
		else
			{
			}
    }

    /// <summary>
    /// Takes over a new pool. Destroy_Card destroys the previous cards and resets index and
    /// Rotation before the new cards are stored; a later call destroys these in turn.
    /// </summary>
    public void SetArray(ArrayList ListInfo)
    {
        Destroy_Card();
        for (int j = 0; j < ListInfo.Count; j++)
        {
            m_Card_Array.Add(ListInfo[j]);
        }
        m_MaxCount = ListInfo.Count;
    }

    void Destroy_Card()
    {
        index = 0;
        Rotation = 0;
        foreach (GameObject Obj in m_Card_Array)
            Destroy(Obj);


        m_Card_Array.Clear();
    }

    /// <summary>
    /// The first pass adds only the equipped main hero, matched by both ids, so it sits at index 0.
    /// The second pass adds every other hero unit (bHero == 1), skipping by unit id any member of
    /// the arena second list, the main hero and the sub hero. This reads the equip fields, so
    /// EquipSetting must run first.
    /// </summary>
    public void HeroSetting()
    {
        HeroList.Clear();
        List<ArmyManager.UnitDto> result = ArmyManager.instance.GetArmyUnitList();
        List<Total_Scroll_Manager.EquipUnitSlot> m_Second_List = Total_Scroll_Manager.instance.GetArenaSecondHeroEquipList();
        for(int i=0;i< result.Count;i++)
        {
            UnitTable temTable = TableManager.instance.GetUnitTableOnStaticId(result[i].iStaticUnitId);
            if(temTable.bHero == 1)
            {
                if (m_Hero_Equip_Info.UnitInfo.iStaticUnitId == result[i].iStaticUnitId && m_Hero_Equip_Info.UnitInfo.iUnitId == result[i].iUnitId)
                    HeroList.Add(result[i]);
            }
        }
        for (int i = 0; i < result.Count; i++)
        {
            UnitTable temTable = TableManager.instance.GetUnitTableOnStaticId(result[i].iStaticUnitId);
            if (temTable.bHero == 1)
            {
                bool tempAdd = false;
                for (int j = 0; j < m_Second_List.Count; j++)
                {
                    if (m_Second_List[j].UnitInfo.iUnitId == result[i].iUnitId)
                        tempAdd = true;
                }

              
                if (m_Hero_Equip_Info.UnitInfo.iUnitId == result[i].iUnitId)
                    tempAdd = true;
                if (m_Sub_Hero_Equip_Info.UnitInfo.iUnitId == result[i].iUnitId)
                    tempAdd = true;

                if (!tempAdd)
                    HeroList.Add(result[i]);
            }
        }

        // Limits how far LateUpdate places cards.
        CardMaxCount = HeroList.Count;
    }
    /// <summary>
    /// Refreshes both slots that HeroSetting and the card flags compare against.
    /// </summary>
    public void EquipSetting()
    {
       m_Hero_Equip_Info = Total_Scroll_Manager.instance.GetHeroEquipInfo();
       m_Sub_Hero_Equip_Info = Total_Scroll_Manager.instance.GetSubHeroEquipInfo();
    }

}
