using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A horizontal list that shows more entries than it has cards: the cards of the pool are laid
/// one cell apart, and as the clipped panel scrolls, a card that leaves the view is moved to the
/// slot coming into view and filled with that slot's entry. Entry i always sits on card i % pool.
/// </summary>
public abstract class Card_Scroll_Grid : MonoBehaviour
{
	public UIPanel m_Panel;
	protected UIGrid m_Grid;

	private ArrayList m_Card_Array = new ArrayList();
	/// <summary>
	/// The entry each card of the pool shows.
	/// </summary>
	private int[] m_aiCardEntry = new int[0];

	void Awake()
	{
		m_Grid = GetComponent<UIGrid>();
	}

	/// <summary>
	/// Number of entries of the list the cards show.
	/// </summary>
	protected abstract int GetEntryCount();

	/// <summary>
	/// Fills a card of the pool with entry iEntry.
	/// </summary>
	protected abstract void SetCardEntry(GameObject objCard, int iEntry);

	void LateUpdate()
	{
		int iCardCount = m_Card_Array.Count;
		int iEntryCount = GetEntryCount();
		if (iCardCount == 0 || iEntryCount <= iCardCount)
			return;

		// The pool covers the slots from two before the first one in view.
		int iFirst = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth) - 2;
		iFirst = Mathf.Clamp(iFirst, 0, iEntryCount - iCardCount);

		for (int iEntry = iFirst; iEntry < iFirst + iCardCount; iEntry++)
		{
			int iCard = iEntry % iCardCount;
			if (m_aiCardEntry[iCard] == iEntry)
				continue;

			GameObject objCard = (GameObject)m_Card_Array[iCard];
			objCard.transform.localPosition = new Vector3(m_Grid.cellWidth * iEntry, 0f, objCard.transform.localPosition.z);
			m_aiCardEntry[iCard] = iEntry;
			SetCardEntry(objCard, iEntry);
		}
	}

	/// <summary>
	/// Takes the cards under this grid as the pool, card i showing entry i; the cards of an earlier
	/// pool are destroyed first.
	/// </summary>
	public void SetArray(ArrayList ListInfo)
	{
		foreach (GameObject objCard in m_Card_Array)
			Destroy(objCard);
		m_Card_Array.Clear();

		foreach (GameObject objCard in ListInfo)
		{
			if (objCard != null && objCard.transform.parent == transform)
				m_Card_Array.Add(objCard);
		}

		m_aiCardEntry = new int[m_Card_Array.Count];
		for (int i = 0; i < m_aiCardEntry.Length; i++)
			m_aiCardEntry[i] = i;
	}

	/// <summary>
	/// The pool, in entry order of the first pass.
	/// </summary>
	protected ArrayList GetCardArray()
	{
		return m_Card_Array;
	}

	/// <summary>
	/// The player's heroes in the order the hero lists show them.
	/// </summary>
	protected static List<ArmyManager.UnitDto> GetHeroList()
	{
		List<ArmyManager.UnitDto> HeroList = new List<ArmyManager.UnitDto>();
		foreach (ArmyManager.UnitDto UnitInfo in ArmyManager.instance.GetArmyUnitList())
		{
			if (TableManager.instance.GetUnitTableOnStaticId(UnitInfo.iStaticUnitId).bHero == 1)
				HeroList.Add(UnitInfo);
		}
		HeroList.Sort(SortingManager.instance.HeroSort);
		return HeroList;
	}

	/// <summary>
	/// True when a team slot holds this very unit (both ids match); an empty slot holds none.
	/// </summary>
	protected static bool IsSlotUnit(Total_Scroll_Manager.EquipUnitSlot Slot, ArmyManager.UnitDto UnitInfo)
	{
		return UnitInfo.iStaticUnitId > 0 && Slot.UnitInfo.iStaticUnitId == UnitInfo.iStaticUnitId && Slot.UnitInfo.iUnitId == UnitInfo.iUnitId;
	}
}
