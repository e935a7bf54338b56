using UnityEngine;

/// <summary>
/// The rank frame around an item picture: the item's level, the count held (use items) or the
/// uses left (repeat items), the mark of a hidden option with the enchant level, and the jewel
/// slot with its jewel.
/// </summary>
public class ItemCase_Info : MonoBehaviour
{
	public GameObject m_Label_Level;
	public GameObject m_Label_Count;
	public GameObject m_Obj_Rare;
	public GameObject m_Label_Mastery;
	public GameObject m_Obj_Jewel_Slot;
	public GameObject m_Obj_Jewel;

	/// <summary>
	/// iItemLevel 0 (a use item) shows no level. iItemNumber is shown when above 0, else
	/// iRepeatTime when above 0, else no count.
	/// </summary>
	public void SetItemInfo(int iStaticItemId, int iItemLevel, int iItemNumber = 0, int iRepeatTime = 0)
	{
		m_Label_Level.GetComponent<UILabel>().text = (iItemLevel > 0) ? "Lv." + iItemLevel.ToString() : string.Empty;

		if (iItemNumber > 0)
			m_Label_Count.GetComponent<UILabel>().text = "x" + iItemNumber.ToString();
		else if (iRepeatTime > 0)
			m_Label_Count.GetComponent<UILabel>().text = iRepeatTime.ToString();
		else
			m_Label_Count.GetComponent<UILabel>().text = string.Empty;
	}

	/// <summary>
	/// The enchant level shows as "+N", or "MAX" once it reaches iMaxMastery; level 0 shows nothing.
	/// </summary>
	public void SetRareIcon(bool bRare, int iMastery, int iMaxMastery)
	{
		m_Obj_Rare.SetActive(bRare);

		string szMastery = string.Empty;
		if (iMaxMastery > 0 && iMastery >= iMaxMastery)
			szMastery = "MAX";
		else if (iMastery > 0)
			szMastery = "+" + iMastery.ToString();
		m_Label_Mastery.GetComponent<UILabel>().text = szMastery;
	}

	/// <summary>
	/// bJewelSlot: the item has jewel slots; bJewel: a jewel is set in one.
	/// </summary>
	public void SetJewelIcon(bool bJewelSlot, bool bJewel)
	{
		m_Obj_Jewel_Slot.SetActive(bJewelSlot);
		m_Obj_Jewel.SetActive(bJewelSlot && bJewel);
	}
}
