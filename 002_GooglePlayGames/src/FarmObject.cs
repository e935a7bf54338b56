using UnityEngine;

/// <summary>
/// A farm (building type 4): an idle one opens the crop list, a growing crop can be finished with
/// gems, a ripe one is harvested by touch.
/// </summary>
public class FarmObject : BaseBuildObject
{
	protected override void OnClickIdle()
	{
		ProduceManager.instance.SetSelectBuildObject(this);
		Game_Ui_Controller.instance.Set_Open_Out_Menu_Bar((int)Game_Ui_Controller.SCROLL_TYPE.MENU_COPR, m_stBuildingInfo.iBuildingId);
	}

	protected override Popup_UI_Controller.Popup_Mode_Style GetUseGemMode()
	{
		return Popup_UI_Controller.Popup_Mode_Style.USE_GEM_CORP;
	}
}
