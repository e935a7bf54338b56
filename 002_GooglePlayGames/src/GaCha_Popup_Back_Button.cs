using UnityEngine;

/// <summary>
/// Closes the summon popup and goes back to the summon screen, whose prices are written again
/// (a summon may have used the last coupon).
/// </summary>
public class GaCha_Popup_Back_Button : MonoBehaviour
{
	public void OnClick()
	{
		AndroidBackBtnManager.instance.SetBtnIdxInit();
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		GameObject objPopup = GaChaManager.instance.Get_Gacha_Popup_Frame();
		if (objPopup != null)
			Destroy(objPopup);

		GaChaManager.instance.Set_Open_GaCha_Frame(GaChaManager.GACHA_TYPE.GACHA_FP_SUMMONS, null);
	}
}
