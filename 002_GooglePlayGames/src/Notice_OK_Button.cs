using UnityEngine;

/// <summary>
/// OK of the notice shown on the title screen: closes the notice frame.
/// </summary>
public class Notice_OK_Button : MonoBehaviour
{
	public GameObject m_Notice_Frame;

	public void OnClick()
	{
		AndroidBackBtnManager.instance.SetBtnIdxInit();
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONOK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		// The copy the back key uses holds no frame; the back key only leaves the notice state.
		if (m_Notice_Frame != null)
			m_Notice_Frame.SetActive(false);
	}
}
