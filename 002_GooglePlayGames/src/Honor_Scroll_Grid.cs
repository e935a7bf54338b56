using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The product list of one tab of the honor (trophy) shop.
/// </summary>
public class Honor_Scroll_Grid : Card_Scroll_Grid
{
	List<CashManager.TrophyProductDto> m_ProductList = new List<CashManager.TrophyProductDto>();

	/// <summary>
	/// Keeps the products of the tab the cards show (the category of the first card); SetArray must
	/// have handed over the cards first. Without cards the list is empty.
	/// </summary>
	public void TrophyItemSetting(List<CashManager.TrophyProductDto> listProduct)
	{
		m_ProductList.Clear();
		if (GetCardArray().Count == 0)
			return;

		int iCategory = ((GameObject)GetCardArray()[0]).GetComponent<Honor_Card>().m_TrophyShopTable.iCategory;
		foreach (CashManager.TrophyProductDto Product in listProduct)
		{
			if (Product.iCategory == iCategory)
				m_ProductList.Add(Product);
		}
	}

	protected override int GetEntryCount()
	{
		return m_ProductList.Count;
	}

	protected override void SetCardEntry(GameObject objCard, int iEntry)
	{
		objCard.GetComponent<Honor_Card>().SetItemInfo(m_ProductList[iEntry]);
	}
}
