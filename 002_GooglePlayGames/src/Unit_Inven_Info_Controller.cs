using UnityEngine;

/// <summary>
/// Info button of a troop card in the army inventory: opens the troop's info popup with a copy of
/// the card.
/// </summary>
public class Unit_Inven_Info_Controller : MonoBehaviour
{
	private ArmyManager.UnitDto m_UnitInfo = new ArmyManager.UnitDto();

	void OnClick()
	{
		// A static id of 0 means no unit was given; the click does nothing.
		if (m_UnitInfo.iStaticUnitId == 0)
			return;

		Transform transCard = transform;
		while (transCard != null && transCard.GetComponent<Setting_Unit_Card>() == null)
			transCard = transCard.parent;
		if (transCard == null)
			return;

		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		// The inventory comes back when the popup closes.
		GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.PUSH_MODE);
		Popup_UI_Controller.instance.Set_Unit_Popup(transCard.gameObject, Popup_UI_Controller.Popup_Mode_Style.UNIT_INVEN_INFO, m_UnitInfo);

		// The card hides while its copy is in the popup.
		transCard.localScale = new Vector3(Card_Resize.HIDDEN_SCALE, Card_Resize.HIDDEN_SCALE, 1.0f);
	}

	public void Setting_UnitInfo(ArmyManager.UnitDto UnitInfo)
	{
		m_UnitInfo = UnitInfo;
	}
}
