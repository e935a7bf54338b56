using UnityEngine;

/// <summary>
/// Bridge to the banner ad plugin.
/// </summary>
public class DRATADEXMopubPlugin : DRATADEXCommonPluginInterface
{
	private AndroidJavaObject m_Mopub;

	public DRATADEXMopubPlugin()
	{
		m_Mopub = CreatePlugin("com.galrarex.mopub.MopubPlugin");
	}

	/// <summary>
	/// Places the banner for the screen size and the UI scale the game uses.
	/// </summary>
	public void setPosition(float fScreenWidth, float fScreenHeight, float fScalePercent, float fUIHeight)
	{
		m_Mopub.Call("CS_SetPosition", fScreenWidth, fScreenHeight, fScalePercent, fUIHeight);
	}

	public void showBanner()
	{
		m_Mopub.Call("CS_ShowBanner");
	}

	public void hideBanner()
	{
		m_Mopub.Call("CS_HideBanner");
	}
}
