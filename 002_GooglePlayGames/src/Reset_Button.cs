using UnityEngine;

/// <summary>
/// Account reset button of the option popup. Below the level m_iResetOpen the reset is not open
/// yet and a notice says from which level it is; otherwise the account is reset on the server,
/// whose answer shows the reset result popup.
/// </summary>
public class Reset_Button : MonoBehaviour
{
	private GameObject m_objOptionFrame;

	void OnClick()
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONOK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		if (UserManager.instance.UserInfoValue.iUserLevel < SettingManager.instance.m_iResetOpen)
		{
			Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.RESET_NOTICE_INFO);
			return;
		}

		ResetAccountPacket.instance.ResetAccountPacketSendMessage(m_objOptionFrame);
	}

	/// <summary>
	/// The option popup this button sits in; a failed reset closes it.
	/// </summary>
	public void SetOptionFrame(GameObject obj)
	{
		m_objOptionFrame = obj;
	}
}
