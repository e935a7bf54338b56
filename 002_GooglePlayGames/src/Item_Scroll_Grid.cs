using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The item list of the item inventory.
/// </summary>
public class Item_Scroll_Grid : MonoBehaviour
{
	/// <summary>
	/// Takes the card of a sold or broken-down item out of the list: the card goes and every card
	/// after it moves one place toward the front, so the list keeps no gap.
	/// </summary>
	public void ReView(long lItemId)
	{
		List<Transform> CardList = new List<Transform>();
		int iRemove = -1;
		foreach (Transform child in transform)
		{
			Item_Card ItemCard = child.GetComponent<Item_Card>();
			if (ItemCard == null)
				continue;

			if (iRemove < 0 && ItemCard.GetItemInfo().iItemId == lItemId)
				iRemove = CardList.Count;
			CardList.Add(child);
		}
		if (iRemove < 0)
			return;

		for (int i = CardList.Count - 1; i > iRemove; i--)
			CardList[i].localPosition = CardList[i - 1].localPosition;

		Destroy(CardList[iRemove].gameObject);
	}
}
