using UnityEngine;

/// <summary>
/// The all-push switch of the option popup: turns the four push options (gift, battle, friend,
/// other) all off when they are all on, else all on, on the server, the popup's switches and the
/// phone's local pushes.
/// </summary>
public class AllPushOnOff_Button : MonoBehaviour
{
	private GameObject m_objOptionFrame;

	void OnClick()
	{
		if (m_objOptionFrame == null)
			return;

		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		OptionManager Option = m_objOptionFrame.GetComponent<OptionManager>();
		bool bAllOn = IsSwitchOn(Option.m_ObjSwitchGift) && IsSwitchOn(Option.m_ObjSwitchBattle) && IsSwitchOn(Option.m_ObjSwitchFriend) && IsSwitchOn(Option.m_ObjSwitchEtc);
		bool bPush = !bAllOn;

		OptionPacket.instance.OptionPacketSendMessage(bPush, bPush, bPush, bPush);
		Option.ViewOptionFrame(bPush, bPush, bPush, bPush);
		ValrefenPushManager.instance.SetModuleLocalPushCheck(bPush);
	}

	/// <summary>
	/// The option popup this switch sits in.
	/// </summary>
	public void SetObjOptionFrame(GameObject obj)
	{
		m_objOptionFrame = obj;
	}

	/// <summary>
	/// A switch is on while its child "On" shows.
	/// </summary>
	bool IsSwitchOn(GameObject objSwitch)
	{
		foreach (Transform child in objSwitch.GetComponentsInChildren<Transform>(true))
		{
			if (child.name == "On")
				return child.gameObject.activeSelf;
		}
		return false;
	}
}
