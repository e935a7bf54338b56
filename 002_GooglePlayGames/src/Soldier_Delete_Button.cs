/*
 * On click, plays the menu sound, enters PUSH_MODE and opens the UNIT_DELETE popup for the stored
 * unit, passing this button's grandparent GameObject.
 */
using UnityEngine;

public class Soldier_Delete_Button : MonoBehaviour {
	
	private ArmyManager.UnitDto m_UnitInfo = new ArmyManager.UnitDto();
	
	void OnClick () {
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.PUSH_MODE);
		Popup_UI_Controller.instance.Set_Unit_Popup(this.transform.parent.parent.gameObject, Popup_UI_Controller.Popup_Mode_Style.UNIT_DELETE, m_UnitInfo);
		// The grandparent is shrunk to near zero in x and y instead of being deactivated, after
		// the popup has received it.
		this.transform.parent.parent.transform.localScale = new Vector3(0.0001f,0.0001f,1);
	}
	
	public void Set_Unit_Delete_Info(ArmyManager.UnitDto UnitInfo){
		m_UnitInfo = UnitInfo;
	}
}
