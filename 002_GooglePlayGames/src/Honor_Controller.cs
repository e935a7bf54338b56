using UnityEngine;

/// <summary>
/// Click on a product card of the honor (trophy) shop: opens the buy popup of the product. The
/// popup's OK (PopupOK_Move) buys it for the price held here.
/// </summary>
public class Honor_Controller : MonoBehaviour
{
	private int m_iItemStaticID;
	private int m_iHonorID;
	private int m_iBuyPoint;

	void OnClick()
	{
		// A card never filled with a product does nothing.
		if (m_iHonorID == 0)
			return;

		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		// The popup keeps the item as its static number, the product as the second one and the
		// price as the long one.
		Popup_UI_Controller.instance.Set_New_Popup(gameObject, Popup_UI_Controller.Popup_Mode_Style.HONOR_SHOP, m_iItemStaticID, m_iHonorID, m_iBuyPoint);

		// The card hides while its copy is in the popup.
		transform.localScale = new Vector3(Card_Resize.HIDDEN_SCALE, Card_Resize.HIDDEN_SCALE, 1.0f);
	}

	public void Set_Honor_Item_Static_ID(int iItemStaticID)
	{
		m_iItemStaticID = iItemStaticID;
	}

	public void Set_Honor_ID(int iHonorID)
	{
		m_iHonorID = iHonorID;
	}

	public void Set_Honor_Buy_Point(int iBuyPoint)
	{
		m_iBuyPoint = iBuyPoint;
	}
}
