using UnityEngine;

/// <summary>
/// On a cash shop product card ([Card]41_Goods): the price label the shop hides and shows again,
/// and the product; a touch opens its buy popup, in gems when it is bought with gems, else in money.
/// </summary>
public class CashItemInfo : MonoBehaviour
{
	public GameObject m_LabelPrice;

	private CashManager.CashProductDto m_Product;

	public void SetCashItemInfo(CashManager.CashProductDto Product)
	{
		m_Product = Product;
	}

	public void OnClick()
	{
		Popup_UI_Controller.Popup_Mode_Style eMode = m_Product.iRealBuyGem > 0 ? Popup_UI_Controller.Popup_Mode_Style.BUY_GEM : Popup_UI_Controller.Popup_Mode_Style.BUY_CASH;
		Popup_UI_Controller.instance.Set_New_Popup(gameObject, eMode, m_Product.iStaticCashProductId);
	}
}
