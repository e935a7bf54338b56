using UnityEngine;

/// <summary>
/// The option popup: its buttons, and the on/off look of the four push switches (gift, battle,
/// friend, other) as the server's push options say.
/// </summary>
public class OptionManager : MonoBehaviour
{
	public GameObject	m_objCreditBtn;
	public GameObject	m_objResetBtn;
	public GameObject	m_ObjSwitchPush;
	public GameObject	m_ObjBackBtn;

	public GameObject	m_ObjSwitchGift;
	public GameObject	m_ObjSwitchBattle;
	public GameObject	m_ObjSwitchFriend;
	public GameObject	m_ObjSwitchEtc;

	public void ViewOptionFrame(bool bGift, bool bBattle, bool bFriend, bool bEtc)
	{
		GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_OPTION);

		SetSwitch(m_ObjSwitchGift, bGift);
		SetSwitch(m_ObjSwitchBattle, bBattle);
		SetSwitch(m_ObjSwitchFriend, bFriend);
		SetSwitch(m_ObjSwitchEtc, bEtc);
	}

	/// <summary>
	/// A switch shows its child "On" or its child "Off".
	/// </summary>
	private void SetSwitch(GameObject objSwitch, bool bOn)
	{
		foreach(Transform transChild in objSwitch.GetComponentsInChildren<Transform>(true))
		{
			if(transChild.name == "On")		transChild.gameObject.SetActive(bOn);
			if(transChild.name == "Off")	transChild.gameObject.SetActive(!bOn);
		}
	}
}
