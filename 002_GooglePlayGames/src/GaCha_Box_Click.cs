using UnityEngine;

/// <summary>
/// A summon button. On the summon screen (no summon popup open) it opens the summon popup of its
/// type; in the popup, where GaChaManager gives it the summon's drop type, price and currency, it
/// summons: the price is checked, the popup's buttons hide while the summon plays and the server
/// draws the rewards (GachaPacket), which the popup then plays.
/// </summary>
public class GaCha_Box_Click : MonoBehaviour
{
	public GaChaManager.GACHA_TYPE m_eGaChaType = GaChaManager.GACHA_TYPE.GACHA_FP_SUMMONS;

	private GaChaManager.GACHA_DROP_TYPE m_eDropType;
	private bool m_bSummon = false;
	private int m_iPayType = (int)GaChaManager.GACHA_PAYTYPE.GACHA_NONE;
	private int m_iHowMuch = 0;

	void OnClick()
	{
		if (!m_bSummon)
		{
			Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
			if (GaChaManager.instance.Set_GaCha_Button(m_eGaChaType))
				AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.GACHAPOPUP);
			return;
		}

		if (IsShort())
			return;

		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONOK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		// The back key does nothing while the summon plays; the popup takes it back at the end.
		AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.GACHASTART);
		GaChaManager.instance.Box_Click_Delay_Clear(m_eGaChaType);
		GachaPacket.instance.GachaPacketSendMessage(m_eGaChaType, m_eDropType, m_iPayType, m_iHowMuch);
	}

	/// <summary>
	/// True, with the shortage popup shown, when the player cannot pay the price in its currency.
	/// </summary>
	bool IsShort()
	{
		UserManager.UserDto UserInfo = UserManager.instance.UserInfoValue;

		if (m_iPayType == (int)GaChaManager.GACHA_PAYTYPE.GACHA_FRIEND_POINT && UserInfo.iFriendshipPoint < m_iHowMuch)
		{
			Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.FRIEND_POINT_SHORTAGE, 0);
			return true;
		}
		if (m_iPayType == (int)GaChaManager.GACHA_PAYTYPE.GACHA_COUPON && UserInfo.iCoupon < m_iHowMuch)
		{
			Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_WARNING, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
			return true;
		}
		if (m_iPayType == (int)GaChaManager.GACHA_PAYTYPE.GACHA_GEM && UserInfo.iUserGem < m_iHowMuch)
		{
			Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE, 0);
			return true;
		}
		return false;
	}

	public void SetGaCha_Type(GaChaManager.GACHA_TYPE eGaChaType)
	{
		m_eGaChaType = eGaChaType;
	}

	/// <summary>
	/// Given only to the buttons of the summon popup, which makes this button a summon.
	/// </summary>
	public void SetGaCha_DropType(GaChaManager.GACHA_DROP_TYPE eDropType)
	{
		m_eDropType = eDropType;
		m_bSummon = true;
	}

	/// <summary>
	/// A GaChaManager.GACHA_PAYTYPE value.
	/// </summary>
	public void SetGaChaPayType(int iPayType)
	{
		m_iPayType = iPayType;
	}

	public void SetGaChaHowMuch(int iHowMuch)
	{
		m_iHowMuch = iHowMuch;
	}
}
