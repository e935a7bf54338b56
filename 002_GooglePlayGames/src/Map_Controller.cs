using UnityEngine;

/// <summary>
/// A map expansion card of the build list; a touch opens the expansion popup for its step.
/// </summary>
public class Map_Controller : MonoBehaviour
{
	private int m_iStaticMapNumber;

	public void SetStaticMapNumber(int iStaticMapNumber)
	{
		m_iStaticMapNumber = iStaticMapNumber;
	}

	public int GetStaticMapNumber()
	{
		return m_iStaticMapNumber;
	}

	public void OnClick()
	{
		Popup_UI_Controller.instance.Set_New_Popup(gameObject, Popup_UI_Controller.Popup_Mode_Style.MAP_EXTEND, m_iStaticMapNumber);
	}
}
