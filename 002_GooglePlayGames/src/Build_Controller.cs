using UnityEngine;

/// <summary>
/// A building card of the build list; a touch opens the build popup for its building.
/// </summary>
public class Build_Controller : MonoBehaviour
{
	private int m_iStaticBuildNumber;

	public void SetStaticBuildNumber(int iStaticBuildNumber)
	{
		m_iStaticBuildNumber = iStaticBuildNumber;
	}

	public void OnClick()
	{
		Popup_UI_Controller.instance.Set_New_Popup(gameObject, Popup_UI_Controller.Popup_Mode_Style.MAKE_BUILD, m_iStaticBuildNumber);
	}
}
