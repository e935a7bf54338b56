using UnityEngine;

/// <summary>
/// A troop building (type 6): an idle one opens the list of units it trains (or, with no room left
/// for troops, the popup that leads to the houses), a training can be finished with gems,
/// finished troops are taken in by touch.
/// </summary>
public class ArmyObject : BaseBuildObject
{
	protected override void OnClickIdle()
	{
		if(Game_Ui_Controller.instance.GetHuman() >= Game_Ui_Controller.instance.GetMaxHuman())
		{
			GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);
			Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.HUMAN_SHORTAGE, 0);
			return;
		}

		ProduceManager.instance.SetSelectBuildObject(this);
		if(Game_Ui_Controller.instance.Set_Open_Out_Menu_Bar((int)Game_Ui_Controller.SCROLL_TYPE.MENU_MAKESOLDIER, m_stBuildTable.iID))
		{
			Total_Scroll_Manager.instance.Create_MakeSoldier_Scroll_Frame(m_stBuildTable.iID);
			GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_ARMY_PRODUCE_SELECT);
		}
	}

	protected override Popup_UI_Controller.Popup_Mode_Style GetUseGemMode()
	{
		return Popup_UI_Controller.Popup_Mode_Style.USE_GEM_ARMY;
	}
}
