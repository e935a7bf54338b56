using UnityEngine;

/// <summary>
/// Reports the player's achievements through the Valrefen game center plugin.
/// </summary>
public class ValrefenGameCenterManager : MonoBehaviour
{
	private DRATADEXValrefenGameCenterPlugin m_GameCenter;

	//-------------------------싱글톤--------------------
	private static ValrefenGameCenterManager s_Instance = null;
	public static ValrefenGameCenterManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(ValrefenGameCenterManager)) as ValrefenGameCenterManager;

				if (s_Instance == null)
				{
					GameObject obj = new GameObject("ValrefenGameCenterManager");
					s_Instance = obj.AddComponent(typeof(ValrefenGameCenterManager)) as ValrefenGameCenterManager;
				}
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		s_Instance = null;
	}

	void Awake()
	{
		DontDestroyOnLoad(this);
		m_GameCenter = new DRATADEXValrefenGameCenterPlugin();
	}

	/// <summary>
	/// Reports the level reached on a level-up.
	/// </summary>
	public void CallDRATADEXCompleteLVAchievement(int iUserLevel)
	{
		m_GameCenter.completeLVAchievement(iUserLevel);
	}

	/// <summary>
	/// Reports the current level again on entering the town, for level-ups made while the report
	/// could not be sent.
	/// </summary>
	public void CheckCompleteLVAchivement()
	{
		CallDRATADEXCompleteLVAchievement(UserManager.instance.UserInfoValue.iUserLevel);
	}

	/// <summary>
	/// Reports the number of heroes held, which the soldier master achievement counts.
	/// </summary>
	public void CallDRATADEXSoilderMasterAchievement()
	{
		m_GameCenter.soilderMasterAchievement(ArmyManager.instance.GetHeroCount());
	}
}
