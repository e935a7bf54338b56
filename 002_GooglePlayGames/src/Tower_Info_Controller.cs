using UnityEngine;

/// <summary>
/// Info button of a tower floor: shows the floor's info (name, hero, waves, best score, options).
/// </summary>
public class Tower_Info_Controller : MonoBehaviour
{
	private int m_iTowerID;

	void OnClick()
	{
		// A button never given a floor does nothing.
		if (m_iTowerID == 0)
			return;

		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.TOWER_STAGE_INFO, m_iTowerID);
	}

	/// <summary>
	/// The floor's StageTowerTable id.
	/// </summary>
	public void SetTowerID(int iTowerID)
	{
		m_iTowerID = iTowerID;
	}
}
