using UnityEngine;

/// <summary>
/// Credits button of the option popup: the option popup steps aside for the credits, which bring
/// it back when they close (Credit_Out_Button).
/// </summary>
public class Credit_Button : MonoBehaviour
{
	private GameObject m_objOptionFrame;

	void OnClick()
	{
		if (m_objOptionFrame == null)
			return;

		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONOK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		m_objOptionFrame.SetActive(false);
		Popup_UI_Controller.instance.CreditPopup(m_objOptionFrame);
	}

	/// <summary>
	/// The option popup this button sits in.
	/// </summary>
	public void SetObjOptionFrame(GameObject obj)
	{
		m_objOptionFrame = obj;
	}
}
