using UnityEngine;

/// <summary>
/// Bridge to the Valrefen game center plugin, which reports the player's achievements.
/// </summary>
public class DRATADEXValrefenGameCenterPlugin : DRATADEXCommonPluginInterface
{
	private AndroidJavaObject m_GameCenter;

	public DRATADEXValrefenGameCenterPlugin()
	{
		m_GameCenter = CreatePlugin("com.galrarex.Valrefen.ValrefenGameCenterPlugin");
	}

	public void completeLVAchievement(int iUserLevel)
	{
		m_GameCenter.Call("CS_CompleteLVAchievement", iUserLevel);
	}

	public void soilderMasterAchievement(int iHeroCount)
	{
		m_GameCenter.Call("CS_SoilderMasterAchievement", iHeroCount);
	}
}
