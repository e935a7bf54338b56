using UnityEngine;

/// <summary>
/// A troop building (type 6): an idle one opens the list of units it trains, a training can be
/// finished with gems, finished troops are taken in by touch.
/// </summary>
public class ArmyObject : BaseBuildObject
{
	protected override void OnClickIdle()
	{
		ProduceManager.instance.SetSelectBuildObject(this);
		Game_Ui_Controller.instance.Set_Open_Out_Menu_Bar((int)Game_Ui_Controller.SCROLL_TYPE.MENU_MAKESOLDIER, m_stBuildTable.iID);
	}

	protected override Popup_UI_Controller.Popup_Mode_Style GetUseGemMode()
	{
		return Popup_UI_Controller.Popup_Mode_Style.USE_GEM_ARMY;
	}
}
