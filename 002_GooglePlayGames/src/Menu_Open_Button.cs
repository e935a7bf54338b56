using UnityEngine;

/// <summary>
/// A menu button of the town: opens the menu of its scroll type. The option button asks the server
/// for the push options first; their reply opens the option popup. The shop opens on its coin tab,
/// whose products the search's reply lists.
/// </summary>
public class Menu_Open_Button : MonoBehaviour
{
	public Game_Ui_Controller.SCROLL_TYPE m_eScrollType;

	public void OnClick()
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONOK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		if (m_eScrollType == Game_Ui_Controller.SCROLL_TYPE.MENU_OPTION)
			OptionInfoSync.instance.OptionInfoSendMessage(true, false);
		else
			Game_Ui_Controller.instance.Set_Open_In_Menu_Bar((int)m_eScrollType);

		if (m_eScrollType == Game_Ui_Controller.SCROLL_TYPE.MENU_COIN)
			SearchCashPodPacket.instance.SearchCashPodSendMessage(CashManager.CASH_TAB.COIN_PACK);
	}
}
