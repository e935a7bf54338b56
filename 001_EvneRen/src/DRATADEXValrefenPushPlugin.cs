using UnityEngine;

/// <summary>
/// Bridge to the Valrefen push plugin: the local notifications the phone shows while the game is
/// closed.
/// </summary>
public class DRATADEXValrefenPushPlugin : DRATADEXCommonPluginInterface
{
	private AndroidJavaObject m_Push;

	public DRATADEXValrefenPushPlugin()
	{
		m_Push = CreatePlugin("com.galrarex.Valrefen.ValrefenPushPlugin");
	}

	public void setLocalPushCheck(bool bEnable)
	{
		m_Push.Call("CS_SetLocalPushCheck", bEnable);
	}

	/// <summary>
	/// Schedules the notice of the end of the hero battle ranking at that server time.
	/// </summary>
	public void setRankingTimer(long lRankingDateTo)
	{
		m_Push.Call("CS_SetRankingTimer", lRankingDateTo);
	}
}
