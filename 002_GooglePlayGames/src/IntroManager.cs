using UnityEngine;

/// <summary>
/// The intro scene's controller: it starts the user agreement (ActiveUserManager), which then opens
/// the title. It keeps the intro image on screen across the title and loading until the town is up
/// and GameLoopManager deletes it.
/// </summary>
public class IntroManager : MonoBehaviour
{
	#region Singleton:IntroManager
	private static IntroManager s_Instance = null;
	public static IntroManager instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(IntroManager)) as IntroManager;
				if(s_Instance == null)
				{
					GameObject obj = new GameObject("IntroManager");
					s_Instance = obj.AddComponent(typeof(IntroManager)) as IntroManager;
				}
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	#endregion

	public GameObject m_objIntroImage;

	void Awake()
	{
		DontDestroyOnLoad(this);
	}

	void Start()
	{
		ActiveUserManager.instance.InitActiveUser();
		ActiveUserManager.instance.StartAU();
	}

	/// <summary>
	/// Removes the intro and its image.
	/// </summary>
	public void DeleteInstance()
	{
		Destroy(gameObject);
		s_Instance = null;
	}
}
