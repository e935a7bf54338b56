/*
 * Fills one unit card from an ArmyManager.UnitDto. SetSettingUnitInfo looks up the unit's static
 * table row into m_findUnitInfo and then builds the card from it: image, name, attribute icon,
 * sell or equipped state, info panel and a count label. SetUnitEquipSetting later toggles the
 * equipped mark and records the flag that GetEquipFlag returns; the initial fill does not set that
 * flag.
 */
using UnityEngine;


public class Setting_Unit_Card : MonoBehaviour {



	public 	GameObject		m_Unit_Attribute;
	public	GameObject		m_Unit_Img;
	public	GameObject		m_Unit_Sell;
	public	GameObject		m_Unit_Info;	
	public	GameObject		m_Unit_Name;
	public	GameObject		m_Unit_Count;
	public	GameObject		m_Unit_Equip;

	/// <summary>
	/// Static unit row cached by SetSettingUnitInfo; Setting_Unti_Card_Setting reads it, so the
	/// lookup must happen first.
	/// </summary>
	UnitTable				m_findUnitInfo;

	bool					m_Unit_Equip_Flag;
	
	GameObject				m_Inven_Card_Case;
	
			

	public	void			SetSettingUnitInfo(ArmyManager.UnitDto	UnitInfo, bool EquipFlag)
	{
		m_findUnitInfo = TableManager.instance.GetUnitTableOnStaticId(UnitInfo.iStaticUnitId, null);

		Setting_Unti_Card_Setting(UnitInfo, EquipFlag);
	}

	void			Setting_Unti_Card_Setting(ArmyManager.UnitDto	UnitInfo, bool EquipFlag)
	{
		ArmyManager.instance.SetUnitImage(m_Unit_Img.transform, m_findUnitInfo.iID, false);
		
		m_Unit_Name.GetComponent<UILabel>().text = m_findUnitInfo.szName;
		LocalizeManager.instance.SetLaocalizeFont(m_Unit_Name.gameObject);
		
		// Species type n from 1 to 5 shows icon_attribute(n-1) and hides the rest, while other
		// values change nothing. Inactive children are included so that a hidden icon can be shown
		// again.
		Transform[] AddChildList =  m_Unit_Attribute.GetComponentsInChildren<Transform>(true);
		
		foreach(Transform children in AddChildList)
		{
			
			if(m_findUnitInfo.iSpeciesType == 1)
			{
				if(children.name == "icon_attribute0") 
				{
					children.gameObject.SetActive(true);
				}

				if(children.name == "icon_attribute1") 
				{
					children.gameObject.SetActive(false);
				}

				if(children.name == "icon_attribute2") 
				{
					children.gameObject.SetActive(false);
				}

				if(children.name == "icon_attribute3") 
				{
					children.gameObject.SetActive(false);
				}

				if(children.name == "icon_attribute4") 
				{
					children.gameObject.SetActive(false);
				}
			}
			
			if(m_findUnitInfo.iSpeciesType == 2)
			{
				if(children.name == "icon_attribute0") 
				{
					children.gameObject.SetActive(false);
				}

				if(children.name == "icon_attribute1") 
				{
					children.gameObject.SetActive(true);
				}

				if(children.name == "icon_attribute2") 
				{
					children.gameObject.SetActive(false);
				}

				if(children.name == "icon_attribute3") 
				{
					children.gameObject.SetActive(false);
				}

				if(children.name == "icon_attribute4") 
				{
					children.gameObject.SetActive(false);
				}
			}
			
			if(m_findUnitInfo.iSpeciesType == 3)
			{
				if(children.name == "icon_attribute0") 
				{
					children.gameObject.SetActive(false);
				}

				if(children.name == "icon_attribute1") 
				{
					children.gameObject.SetActive(false);
				}

				if(children.name == "icon_attribute2") 
				{
					children.gameObject.SetActive(true);
				}
				
				if(children.name == "icon_attribute3") 
				{
					children.gameObject.SetActive(false);
				}

				if(children.name == "icon_attribute4") 
				{
					children.gameObject.SetActive(false);
				}
			}
			
			if(m_findUnitInfo.iSpeciesType == 4)
			{
				if(children.name == "icon_attribute0") 
				{
					children.gameObject.SetActive(false);
				}

				if(children.name == "icon_attribute1") 
				{
					children.gameObject.SetActive(false);
				}

				if(children.name == "icon_attribute2") 
				{
					children.gameObject.SetActive(false);
				}
				
				if(children.name == "icon_attribute3") 
				{
					children.gameObject.SetActive(true);
				}

				if(children.name == "icon_attribute4") 
				{
					children.gameObject.SetActive(false);
				}
				
			}

			
			if(m_findUnitInfo.iSpeciesType == 5)
			{

				if(children.name == "icon_attribute0") 
				{
					children.gameObject.SetActive(false);
				}

				if(children.name == "icon_attribute1") 
				{
					children.gameObject.SetActive(false);
				}

				if(children.name == "icon_attribute2") 
				{
					children.gameObject.SetActive(false);
				}	

				if(children.name == "icon_attribute3") 
				{
					children.gameObject.SetActive(false);
				}

				if(children.name == "icon_attribute4") 
				{
					children.gameObject.SetActive(true);
				}
			}
		}

		// Equipped units hide the sell button. Unequipped units bind it to this unit but leave its
		// active state as it was.
		if(EquipFlag == true) // 장착되어있다.
		{
			m_Unit_Sell.gameObject.SetActive(false);
			m_Unit_Equip.gameObject.SetActive(true);
		}
		else
		{
			m_Unit_Sell.GetComponent<Soldier_Delete_Button>().Set_Unit_Delete_Info(UnitInfo);									

			
			m_Unit_Equip.gameObject.SetActive(false);
			
		}
		
		
		
		m_Unit_Info.gameObject.GetComponent<Unit_Inven_Info_Controller>().Setting_UnitInfo(UnitInfo);
		
		
		
		// The maximum is iPowerMaxCount divided by iPower in integer division, so 100 / 30 gives
		// 3. A max count of 0 gives 0 without dividing.
		int iMaxValue = 0;
		
		if(m_findUnitInfo.iPowerMaxCount ==0)
		{
			iMaxValue = 0;
		}
		else{
			iMaxValue = m_findUnitInfo.iPowerMaxCount / m_findUnitInfo.iPower;
		}			
		
		m_Unit_Count.GetComponent<UILabel>().text = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ARMY_UNIT) 
			+ " " + UnitInfo.iUnitNumber.ToString()
			+ " / " + iMaxValue.ToString();	
		LocalizeManager.instance.SetLaocalizeFont(m_Unit_Count.gameObject);
	
	}
	
	public	void			SetUnitEquipSetting(bool flag)
	{
		if(flag == false)
		{
			m_Unit_Equip.gameObject.SetActive(false);
		}
		else
		{
			m_Unit_Equip.gameObject.SetActive(true);
		}
		
		// Only this method writes the flag, so GetEquipFlag returns false until it is called,
		// whatever EquipFlag the card was filled with.
		m_Unit_Equip_Flag = flag;
	}
	
	public	bool			GetEquipFlag()
	{
		return m_Unit_Equip_Flag;
	}
	
	
}
