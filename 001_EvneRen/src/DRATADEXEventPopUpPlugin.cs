using UnityEngine;

/// <summary>
/// Bridge to the event popup plugin, which shows the operator's event popups on level-up.
/// </summary>
public class DRATADEXEventPopUpPlugin : DRATADEXCommonPluginInterface
{
	private AndroidJavaObject m_EventPopUp;

	public DRATADEXEventPopUpPlugin()
	{
		m_EventPopUp = CreatePlugin("com.galrarex.eventpopup.EventPopUpPlugin");
	}

	/// <summary>
	/// Shows the event popup set for this user level, if any; true when one is shown.
	/// </summary>
	public bool eventPopUpCall(int iUserLevel)
	{
		return m_EventPopUp.Call<bool>("CS_EventPopUpCall", iUserLevel);
	}

	/// <summary>
	/// True when the operator asks guests of this user level to sign in to a hub account.
	/// </summary>
	public bool guestHubLoginLevel(int iUserLevel)
	{
		return m_EventPopUp.Call<bool>("CS_GuestHubLoginLevel", iUserLevel);
	}

	public void destroyEventPopUp()
	{
		m_EventPopUp.Call("CS_DestroyEventPopUp");
	}
}
