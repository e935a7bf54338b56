using UnityEngine;

/// <summary>
/// Closes the credits and brings back the option popup they were opened from.
/// </summary>
public class Credit_Out_Button : MonoBehaviour
{
	private GameObject m_objCredit;
	private GameObject m_objOptionFrame;

	public void OnClick()
	{
		AndroidBackBtnManager.instance.SetBtnIdxInit();
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		if (m_objCredit != null)
			Destroy(m_objCredit);

		if (m_objOptionFrame != null)
		{
			m_objOptionFrame.SetActive(true);
			// The back key closes the option popup again.
			AndroidBackBtnManager.instance.SetParentObj(m_objOptionFrame);
		}
	}

	/// <summary>
	/// objCredit: the credits popup; objOptionFrame: the option popup they were opened from.
	/// </summary>
	public void SetObjCredit(GameObject objCredit, GameObject objOptionFrame)
	{
		m_objCredit = objCredit;
		m_objOptionFrame = objOptionFrame;
	}
}
