using UnityEngine;

/// <summary>
/// Bridge to the notice plugin, which shows the operator's notices for the signed-in user.
/// </summary>
public class DRATADEXMercuryPlugin : DRATADEXCommonPluginInterface
{
	private AndroidJavaObject m_Mercury;

	public DRATADEXMercuryPlugin()
	{
		m_Mercury = CreatePlugin("com.galrarex.mercury.MercuryPlugin");
	}

	public void setUID(string strUserKey)
	{
		m_Mercury.Call("CS_SetUID", strUserKey);
	}

	public void showForNotice()
	{
		m_Mercury.Call("CS_ShowForNotice");
	}
}
