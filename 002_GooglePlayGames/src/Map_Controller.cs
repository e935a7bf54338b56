using UnityEngine;

/// <summary>
/// A map expansion card of the build list. The map grows one step at a time (ExpansionFieldPacket
/// asks for the step after the user's count), so a touch offers that next step: its popup, or the
/// coin shortage when its cost is more than the user has.
/// </summary>
public class Map_Controller : MonoBehaviour
{
	private int m_iStaticMapNumber;

	public void SetStaticMapNumber(int iStaticMapNumber)
	{
		m_iStaticMapNumber = iStaticMapNumber;
	}

	public int GetStaticMapNumber()
	{
		return m_iStaticMapNumber;
	}

	public void OnClick()
	{
		MapCostTable stNext = TableManager.instance.GetMapCostTableList()[Game_Ui_Controller.instance.GetMapExtendLevel() + 1];

		if(Game_Ui_Controller.instance.GetCoin() < stNext.iCoinCost)
		{
			Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE, 0);
			return;
		}
		Popup_UI_Controller.instance.Set_New_Popup(gameObject, Popup_UI_Controller.Popup_Mode_Style.MAP_EXTEND, stNext.iID);
	}
}
