using UnityEngine;

/// <summary>
/// Pushes: the server push to a friend the user beat, and the phone's local notifications through
/// the Valrefen push plugin.
/// </summary>
public class ValrefenPushManager : MonoBehaviour
{
	/// <summary>
	/// Server push code of "a friend won a battle against you".
	/// </summary>
	public const int PUSH_FRIEND_BATTLE = 20001;

	private DRATADEXValrefenPushPlugin m_Push;
	private long m_lServerPushFriendId = 0;

	//-------------------------싱글톤--------------------
	private static ValrefenPushManager s_Instance = null;
	public static ValrefenPushManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(ValrefenPushManager)) as ValrefenPushManager;

				if (s_Instance == null)
				{
					GameObject obj = new GameObject("ValrefenPushManager");
					s_Instance = obj.AddComponent(typeof(ValrefenPushManager)) as ValrefenPushManager;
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
		m_Push = new DRATADEXValrefenPushPlugin();
	}

	/// <summary>
	/// The friend of the battle being started; 0 for none.
	/// </summary>
	public void CallDRATADEXSetServerPushFriendId(long lFriendUserId)
	{
		m_lServerPushFriendId = lFriendUserId;
	}

	/// <summary>
	/// After a won battle: tells the friend of that battle, once.
	/// </summary>
	public void CallDRATADEXServerPushFriendBattle()
	{
		if (m_lServerPushFriendId > 0)
		{
			ServerPushPacket.instance.ServerPushSendPacket(PUSH_FRIEND_BATTLE, m_lServerPushFriendId);
		}
		m_lServerPushFriendId = 0;
	}

	/// <summary>
	/// True the first time this user plays on this phone.
	/// </summary>
	public bool CallDRATADEXFirstRun(long lUserKey)
	{
		string strKey = "FirstRun" + lUserKey.ToString();

		if (PlayerPrefs.HasKey(strKey))
			return false;

		PlayerPrefs.SetInt(strKey, 1);
		return true;
	}

	public void SetModuleLocalPushCheck(bool bEnable)
	{
		m_Push.setLocalPushCheck(bEnable);
	}

	public void SetHeroBattleRankingTimer(long lRankingDateTo)
	{
		m_Push.setRankingTimer(lRankingDateTo);
	}
}
