/*
 * Drives the scrolling hero list for picking second-team heroes, reusing a pool of card objects as
 * an NGUI panel scrolls horizontally. SetArray hands over the pool. HeroSetting lists every hero
 * unit in the army except the main equipped hero, and EquipSetting fetches the arena second-team
 * slots from Total_Scroll_Manager. In each LateUpdate the change in cell position decides which
 * card moves. Moving away from cell 0 sends the card just passed m_MaxCount cells ahead, and
 * moving back returns it. Each moved card is refilled through SetSettingStageTowerSecondHero,
 * flagged when that hero is already in the second-team list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Setting_Tower_Second_Hero_Scroll_Grid : MonoBehaviour {
	/// <summary>
	/// Its clipRange.x over the negated cell width, truncated toward zero, is the raw cell
	/// position; -3.9 and -3.1 both become -3 for a cell width of 1.
	/// </summary>
	public UIPanel m_Panel;
	private UIGrid m_Grid;
	/// <summary>
	/// Raw cell position at the end of the previous LateUpdate, used to compute how far the panel
	/// moved.
	/// </summary>
	int index;
	/// <summary>
	/// Pool size from SetArray; the slot for a cell repeats every m_MaxCount cells.
	/// </summary>
	int m_MaxCount;
    /// <summary>
    /// HeroList length from HeroSetting; cards are never placed at a hero index at or past it.
    /// </summary>
    int CardMaxCount;
    /// <summary>
    /// Number of completed trips through the pool. It rises on forward wrap boundaries and falls on
    /// backward ones, so the slot is the position minus m_MaxCount * Rotation.
    /// </summary>
    int Rotation;
	/// <summary>
	/// Card objects owned by this grid after SetArray; Destroy_Card destroys them.
	/// </summary>
	private ArrayList m_Card_Array = new ArrayList();
    List<ArmyManager.UnitDto> HeroList = new List<ArmyManager.UnitDto>();
    /// <summary>
    /// Second-team slots from EquipSetting. A hero counts as selected when any entry matches both
    /// its static id and unit id, and an empty list flags no hero.
    /// </summary>
    List<Total_Scroll_Manager.EquipUnitSlot> m_Hero_Equip_Info = new List<Total_Scroll_Manager.EquipUnitSlot>();
  

    private void Awake()
    {
		// Recording the initial position means the first LateUpdate sees no movement. Arrangements
		// other than Horizontal are not handled here or in LateUpdate.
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
		// An empty grid has no cards to move.
		if (transform.childCount > 0)
		{
			switch (m_Grid.arrangement)
			{
			case UIGrid.Arrangement.Horizontal:
				// Below zero the raw position fell since last frame, above zero it rose.
				// Magnitudes are used below, so a fall from -2 to -3 moves from cell 2 to cell 3.
				int addX = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth) - index ;
				int tempIndex = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth);
				int tempCheckIndex = tempIndex;
                int tempIndexR = tempIndex;
				// Several cells crossed in one frame are handled one at a time, so every card that
				// left view is moved and every wrap boundary updates Rotation.
				if (addX < -1)
				{
					
					int tempInt;
					
					for (int i = 0; i < -addX; i++)
					{
						// With m_MaxCount 6, position 4 frees slot 1 and fills it with hero 6 + 1
						// = 7.
						int BasicCount = 3;
						tempInt = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth + (-addX - (i + 1)));
						int tempR = tempInt;
                        int tempIndex_R = tempInt;
                        if (tempInt < 0)
                        {
                            tempR = -tempInt;
                            tempIndex_R = -tempInt;
                        }
                        // Below position 3 no card has scrolled out yet.
                        if (tempR > 2)
                        {
                            // With m_MaxCount 6, position 9 gives (9 - 3) % 6 == 0, so Rotation
                            // becomes 1 and tempR becomes 3, sending slot 0 to hero 12. Between
                            // boundaries the existing Rotation is subtracted.
                            if (tempR > m_MaxCount && (tempR - BasicCount) % m_MaxCount == 0)
                            {
                                Rotation++;
                                tempR -= m_MaxCount * Rotation;
                            }
                            else if (tempR > m_MaxCount)
                                tempR -= m_MaxCount * Rotation;
                            // The hero index grows with the unwrapped position; only tempR is
                            // reduced to a slot.
                            int tempHeroIndex = m_MaxCount + (tempIndex_R - BasicCount);
                            if (CardMaxCount > (m_MaxCount + (tempIndex_R - BasicCount)))
                            {
                                ((GameObject)m_Card_Array[tempR - BasicCount]).transform.localPosition = new Vector3(m_Grid.cellWidth * (m_MaxCount + (tempIndex_R - BasicCount)), 0f, 0f);
                                GameObject temp = ((GameObject)m_Card_Array[tempR - BasicCount]).GetComponent<Card_Resize>().GetCardFrame();
                                // With no second-team entries the flag is false and the list is
                                // not scanned.
                                if ( m_Hero_Equip_Info.Count >0)
                                {
                                    bool tempresult = false;
                                    // Each entry is checked; any single match sets the flag.
                                    for (int j = 0; j < m_Hero_Equip_Info.Count; j++)
                                    {
                                        if (m_Hero_Equip_Info[j].UnitInfo.iStaticUnitId == HeroList[tempHeroIndex].iStaticUnitId && m_Hero_Equip_Info[j].UnitInfo.iUnitId == HeroList[tempHeroIndex].iUnitId)
                                        {
                                            tempresult = true;
                                        }
                                        
                                    }
                                    temp.GetComponent<Hero_Card>().SetSettingStageTowerSecondHero(HeroList[tempHeroIndex], tempresult);
                                }
                                else
                                {
                                    temp.GetComponent<Hero_Card>().SetSettingStageTowerSecondHero(HeroList[tempHeroIndex], false);
                                }
                            }
                        }
                    }
               }
				else if (addX < 0)
				{

                    // One-cell forward step: mirrored the same way, with the literal 3 as the
                    // offset.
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
                            if ( m_Hero_Equip_Info.Count > 0)
                            {
                                bool tempresult = false;
                                for (int j = 0; j < m_Hero_Equip_Info.Count; j++)
                                {
                                    if (m_Hero_Equip_Info[j].UnitInfo.iStaticUnitId == HeroList[tempHeroIndex].iStaticUnitId && m_Hero_Equip_Info[j].UnitInfo.iUnitId == HeroList[tempHeroIndex].iUnitId)
                                    {
                                        tempresult = true;
                                    }
                                    
                                }
                                temp.GetComponent<Hero_Card>().SetSettingStageTowerSecondHero(HeroList[tempHeroIndex], tempresult);
                            }
                            else
                            {
                                temp.GetComponent<Hero_Card>().SetSettingStageTowerSecondHero(HeroList[tempHeroIndex], false);
                            }
                            
						}
					}
				}
				
				// Backward jump: cells are handled from the farthest-out one toward the new
				// position, so Rotation is lowered before slots of the lower trip are needed.
				if (addX >1)
				{
					
					int tempInt;
					
					for (int i = 0; i < addX; i++)
					{
						// Moving back, position p (p >= 2) uses slot p - 2 for hero p - 2.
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
							// With m_MaxCount 6, Rotation 1 and position 8, (8 - 2) % 6 == 0, so
							// tempR becomes 2 and slot 0 shows hero 6 again, undoing the forward
							// step to 9. Rotation then drops to 0.
							if (tempR >= m_MaxCount && (tempR - BasicCount)  % m_MaxCount == 0)
							{
                                tempR -= m_MaxCount * Rotation;
                                Rotation--;
                            }
                            else if (tempR >= m_MaxCount)
                                tempR -= m_MaxCount * Rotation;
                     

                             // No pool offset here: the hero returning into view is the cell
                             // itself minus 2.
                             int tempHeroIndex = tempIndex_R - BasicCount;
                            if (CardMaxCount > tempIndex_R - BasicCount)
							{
								((GameObject)m_Card_Array[tempR - BasicCount]).transform.localPosition = new Vector3(m_Grid.cellWidth * ( tempIndex_R - BasicCount), 0f, 0f);
								GameObject temp = ((GameObject)m_Card_Array[tempR - BasicCount]).GetComponent<Card_Resize>().GetCardFrame();
                                // Same selection check as in the forward branches, now for the
                                // returning hero.
                                if ( m_Hero_Equip_Info.Count > 0)
                                {
                                    bool tempresult = false;
                                    for (int j = 0; j < m_Hero_Equip_Info.Count; j++)
                                    {
                                        if (m_Hero_Equip_Info[j].UnitInfo.iStaticUnitId == HeroList[tempHeroIndex].iStaticUnitId && m_Hero_Equip_Info[j].UnitInfo.iUnitId == HeroList[tempHeroIndex].iUnitId)
                                        {
                                            tempresult = true;
                                        }
                                        
                                    }
                                    temp.GetComponent<Hero_Card>().SetSettingStageTowerSecondHero(HeroList[tempHeroIndex], tempresult);
                                }
                                else
                                {
                                    temp.GetComponent<Hero_Card>().SetSettingStageTowerSecondHero(HeroList[tempHeroIndex], false);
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
                                if (m_Hero_Equip_Info.Count > 0)
                                {
                                    bool tempresult = false;
                                    for (int j = 0; j < m_Hero_Equip_Info.Count; j++)
                                    {
                                        if (m_Hero_Equip_Info[j].UnitInfo.iStaticUnitId == HeroList[tempHeroIndex].iStaticUnitId && m_Hero_Equip_Info[j].UnitInfo.iUnitId == HeroList[tempHeroIndex].iUnitId)
                                        {
                                            tempresult = true;
                                        }
                                        
                                    }
                                    temp.GetComponent<Hero_Card>().SetSettingStageTowerSecondHero(HeroList[tempHeroIndex],tempresult);
                                }
                                else
                                {
                                    temp.GetComponent<Hero_Card>().SetSettingStageTowerSecondHero(HeroList[tempHeroIndex],false);
                                }
                               
							}
						}
					}
				}
				else if (addX > 0)
				{
                    // One-cell backward step: the same rules with the literal 2, applied to the
                    // new position only.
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
							// The card frame is fetched from the moved object's Card_Resize before
							// the hero data is applied.
							GameObject temp = ((GameObject)m_Card_Array[tempCheckIndex - 2]).GetComponent<Card_Resize>().GetCardFrame();

                            if (m_Hero_Equip_Info.Count > 0)
                            {
                                bool tempresult = false;
                                for (int j = 0; j < m_Hero_Equip_Info.Count; j++)
                                {
                                    if (m_Hero_Equip_Info[j].UnitInfo.iStaticUnitId == HeroList[tempHeroIndex].iStaticUnitId && m_Hero_Equip_Info[j].UnitInfo.iUnitId == HeroList[tempHeroIndex].iUnitId)
                                    {
                                        tempresult = true;
                                    }
                                }
                                temp.GetComponent<Hero_Card>().SetSettingStageTowerSecondHero(HeroList[tempHeroIndex], tempresult);
                            }
                            else
                            {
                                temp.GetComponent<Hero_Card>().SetSettingStageTowerSecondHero(HeroList[tempHeroIndex], false);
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
                            if (m_Hero_Equip_Info.Count > 0)
                            {
                                bool tempresult = false;
                                for (int j = 0; j < m_Hero_Equip_Info.Count; j++)
                                {
                                    if (m_Hero_Equip_Info[j].UnitInfo.iStaticUnitId == HeroList[tempHeroIndex].iStaticUnitId && m_Hero_Equip_Info[j].UnitInfo.iUnitId == HeroList[tempHeroIndex].iUnitId)
                                    {
                                        tempresult = true;
                                    }
                                    
                                }
                                temp.GetComponent<Hero_Card>().SetSettingStageTowerSecondHero(HeroList[tempHeroIndex], tempresult);
                            }
                            else
                            {
                                temp.GetComponent<Hero_Card>().SetSettingStageTowerSecondHero(HeroList[tempHeroIndex], false);
                            }
                            
						}
					}
				}
				// Saved once per frame after all moves, so the next frame measures only new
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
    /// Replaces the pool: the old cards are destroyed and index and Rotation reset first, then the
    /// new objects are stored and counted.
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

    /// <summary>
    /// Resets the scroll bookkeeping together with the pool, because the old slot mapping no longer
    /// applies.
    /// </summary>
    void Destroy_Card()
    {
        index = 0;
        Rotation = 0;
        foreach (GameObject Obj in m_Card_Array)
            Destroy(Obj);


        m_Card_Array.Clear();
    }
    /// <summary>
    /// Keeps army order and takes only units whose table row has bHero == 1. The main equipped hero
    /// is read straight from Total_Scroll_Manager and skipped by unit id, so this does not depend
    /// on EquipSetting. Heroes already in the second team stay in the list and are told apart only
    /// by the card flag.
    /// </summary>
    public void HeroSetting()
    {
        HeroList.Clear();
        List<ArmyManager.UnitDto> result = ArmyManager.instance.GetArmyUnitList();
        ArmyManager.UnitDto tempUnitDto = Total_Scroll_Manager.instance.GetHeroEquipInfo().UnitInfo;
        ArmyManager.UnitDto tempSubUnitDto = Total_Scroll_Manager.instance.GetSubHeroEquipInfo().UnitInfo;
        for (int i = 0; i < result.Count; i++)
        {
            UnitTable temTable = TableManager.instance.GetUnitTableOnStaticId(result[i].iStaticUnitId);
            if (temTable.bHero == 1)
            {
                bool tempAdd = false;
                if (tempUnitDto.iUnitId == result[i].iUnitId)
                    tempAdd = true;

                if (!tempAdd)
                    HeroList.Add(result[i]);
            }
        }

        // Bounds the hero indices LateUpdate may place.
        CardMaxCount = HeroList.Count;
    }
    /// <summary>
    /// Replaces the list reference with the one from Total_Scroll_Manager. In this class cards are
    /// refreshed only when LateUpdate moves them, so a card already in place keeps its old flag
    /// until it scrolls.
    /// </summary>
    public void EquipSetting()
    {
    
        m_Hero_Equip_Info = Total_Scroll_Manager.instance.GetArenaSecondHeroEquipList();
    }

}
