using UnityEngine;

/// <summary>
/// Front of the Valrefen device-info plugin; the game reads the phone's language through it.
/// </summary>
public class ValrefenModuleManager : MonoBehaviour
{
	/// <summary>
	/// Language suffixes of the text sheets, by the plugin's language code.
	/// </summary>
	static readonly string[] s_arrLanguage = { "ko", "en" };

	private DRATADEXValrefenPugin m_Valrefen;

	//-------------------------싱글톤--------------------
	private static ValrefenModuleManager s_Instance = null;
	public static ValrefenModuleManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(ValrefenModuleManager)) as ValrefenModuleManager;

				if (s_Instance == null)
				{
					GameObject obj = new GameObject("ValrefenModuleManager");
					s_Instance = obj.AddComponent(typeof(ValrefenModuleManager)) as ValrefenModuleManager;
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
		m_Valrefen = new DRATADEXValrefenPugin();
	}

	/// <summary>
	/// The suffix of the phone's language, e.g. "en"; a language the game has no sheets for
	/// gets English.
	/// </summary>
	public string CallDRATADEXGetLanguage()
	{
		int iLanguageCode = m_Valrefen.getLanguageCode();

		if (iLanguageCode >= 0 && iLanguageCode < s_arrLanguage.Length)
			return s_arrLanguage[iLanguageCode];
		return "en";
	}
}
