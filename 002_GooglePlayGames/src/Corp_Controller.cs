using UnityEngine;

/// <summary>
/// A crop card of the farm list; a touch opens the sowing popup for its crop, or the coin shortage
/// when the crop costs more than the user has (as the farm's repeated sowing checks it).
/// </summary>
public class Corp_Controller : MonoBehaviour
{
	private int m_iStaticCorpNumber;

	public void SetStaticCorpNumber(int iStaticCorpNumber)
	{
		m_iStaticCorpNumber = iStaticCorpNumber;
	}

	public void OnClick()
	{
		if(Game_Ui_Controller.instance.GetCoin() < TableManager.instance.GetGrainTableOnStaticId(m_iStaticCorpNumber).iInvestCoin)
		{
			Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE, 0);
			return;
		}
		Popup_UI_Controller.instance.Set_New_Popup(gameObject, Popup_UI_Controller.Popup_Mode_Style.MAKE_CORP, m_iStaticCorpNumber);
	}
}
