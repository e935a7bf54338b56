using UnityEngine;

/// <summary>
/// Buy button of the event bundle offer: opens the purchase question over the offer; its OK
/// starts the in-app purchase (PopupOK EVENT_COMPLEXBOX_PURCHASE).
/// </summary>
public class EventComplexBox_Click : MonoBehaviour
{
	private CashManager.CashProductDto m_CashInfo = null;

	void OnClick()
	{
		// An offer built without a product has nothing to buy.
		if (m_CashInfo == null)
		{
			Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_WARNING, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
			return;
		}

		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONOK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		Popup_UI_Controller.instance.Set_EventPopup_ComplexBox_Purchase(m_CashInfo);
	}

	public void Set_EventComplexBox_Info(CashManager.CashProductDto CashInfo)
	{
		m_CashInfo = CashInfo;
	}
}
