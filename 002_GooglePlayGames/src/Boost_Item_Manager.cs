using UnityEngine;

/// <summary>
/// The battle boost bought in the shop: usable until the user's iBattleBoostEndTime (server
/// time, seconds), switched on and off by the boost button in battle, and shown with its
/// countdown in the town's top bar.
/// </summary>
public class Boost_Item_Manager : MonoBehaviour
{
	#region Singleton:Boost_Item_Manager
	private static Boost_Item_Manager s_Instance=null;
	public static Boost_Item_Manager instance{get{
			if(Boost_Item_Manager.s_Instance==null){
				Boost_Item_Manager.s_Instance=FindObjectOfType(typeof(Boost_Item_Manager)) as Boost_Item_Manager;
				if (Boost_Item_Manager.s_Instance==null)
				{
					GameObject obj = new GameObject("Boost_Item_Manager");
					Boost_Item_Manager.s_Instance=obj.AddComponent(typeof(Boost_Item_Manager)) as Boost_Item_Manager;
				}
			}
			return Boost_Item_Manager.s_Instance;
		}}
	void OnApplicationQuit(){
		Boost_Item_Manager.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	bool m_bUseBoost = false;			// the boost time has not run out
	bool m_bBoostSwitch = false;		// the player turned the boost on in battle
	float m_fBoostEndRealTime = 0f;		// Time.realtimeSinceStartup at which the boost runs out
	GameObject m_objBoostTimer = null;

	/// <summary>
	/// Works out again from the user data whether the boost can be used, and its time left. An
	/// expired boost is also switched off.
	/// </summary>
	public void BattleBoostCheck()
	{
		long lRemainTime = UserManager.instance.UserInfoValue.iBattleBoostEndTime - UserManager.instance.GetCommandTime();
		m_bUseBoost = lRemainTime > 0;
		m_fBoostEndRealTime = Time.realtimeSinceStartup + lRemainTime;
		if(m_bUseBoost == false)
			m_bBoostSwitch = false;
	}

	public bool GetUseBoostCheck()
	{
		return m_bUseBoost;
	}

	public void UseBoostItemSwitch()
	{
		m_bBoostSwitch = !m_bBoostSwitch;
	}

	public bool GetUseBoostItemSwitch()
	{
		return m_bUseBoost && m_bBoostSwitch;
	}

	/// <summary>
	/// Shows the boost mark ("Boost_Item_Timer" in the top bar) while the boost lasts and hides it
	/// otherwise; Update counts its time down.
	/// </summary>
	public void BoostTimerAnimationOnOff()
	{
		BattleBoostCheck();
		m_objBoostTimer = FindTopBarChild("Boost_Item_Timer");
		if(m_objBoostTimer != null)
			m_objBoostTimer.SetActive(m_bUseBoost);
	}

	void Update()
	{
		if(m_bUseBoost == false)
			return;

		// Real time, so battle speed does not shorten the boost.
		float fRemainTime = m_fBoostEndRealTime - Time.realtimeSinceStartup;
		if(fRemainTime <= 0f)
		{
			m_bUseBoost = false;
			m_bBoostSwitch = false;
		}
		ShowRemainTime(m_objBoostTimer, fRemainTime, m_bUseBoost);
	}

	/// <summary>
	/// The active or inactive child of the town's top bar with this name, or null outside the town.
	/// </summary>
	public static GameObject FindTopBarChild(string szName)
	{
		foreach(Transform child in Ui_Link.instance.m_Top_Frame.GetComponentsInChildren<Transform>(true))
		{
			if(child.name == szName)
				return child.gameObject;
		}
		return null;
	}

	/// <summary>
	/// Writes hh:mm:ss into the "_text_time" label under the mark, or hides the mark when the
	/// time is over.
	/// </summary>
	public static void ShowRemainTime(GameObject objMark, float fRemainTime, bool bOn)
	{
		if(objMark == null)
			return;
		if(bOn == false)
		{
			objMark.SetActive(false);
			return;
		}
		int iSec = (int)fRemainTime;
		foreach(Transform child in objMark.GetComponentsInChildren<Transform>(true))
		{
			if(child.name == "_text_time")
				child.GetComponent<UILabel>().text = (iSec / 3600).ToString("d2") + ":" + (iSec % 3600 / 60).ToString("d2") + ":" + (iSec % 60).ToString("d2");
		}
	}
}
