using UnityEngine;

/// <summary>
/// A crop card of the farm list; a touch opens the sowing popup for its crop.
/// </summary>
public class Corp_Controller : MonoBehaviour
{
	private int m_iStaticCorpNumber;

	public void SetStaticCorpNumber(int iStaticCorpNumber)
	{
		m_iStaticCorpNumber = iStaticCorpNumber;
	}

	public void OnClick()
	{
		Popup_UI_Controller.instance.Set_New_Popup(gameObject, Popup_UI_Controller.Popup_Mode_Style.MAKE_CORP, m_iStaticCorpNumber);
	}
}
