using UnityEngine;

/// <summary>
/// The exp-up item: active until the user's iExpUpEndTime (server time, seconds). Its countdown
/// shows on the town's top bar and, after a won battle, on the result's exp boost mark.
/// </summary>
public class ExpUp_Item_Manager : MonoBehaviour
{
	#region Singleton:ExpUp_Item_Manager
	private static ExpUp_Item_Manager s_Instance=null;
	public static ExpUp_Item_Manager instance{get{
			if(ExpUp_Item_Manager.s_Instance==null){
				ExpUp_Item_Manager.s_Instance=FindObjectOfType(typeof(ExpUp_Item_Manager)) as ExpUp_Item_Manager;
				if (ExpUp_Item_Manager.s_Instance==null)
				{
					GameObject obj = new GameObject("ExpUp_Item_Manager");
					ExpUp_Item_Manager.s_Instance=obj.AddComponent(typeof(ExpUp_Item_Manager)) as ExpUp_Item_Manager;
				}
			}
			return ExpUp_Item_Manager.s_Instance;
		}}
	void OnApplicationQuit(){
		ExpUp_Item_Manager.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	float m_fExpUpEndRealTime = 0f;		// Time.realtimeSinceStartup at which the exp-up runs out
	GameObject m_objTownTimer = null;
	GameObject m_objBattleTimer = null;

	/// <summary>
	/// Whether the exp-up still lasts, worked out from the user data; also restarts the countdown.
	/// </summary>
	public bool GetUseExpUpCheck()
	{
		long lRemainTime = UserManager.instance.UserInfoValue.iExpUpEndTime - UserManager.instance.GetCommandTime();
		m_fExpUpEndRealTime = Time.realtimeSinceStartup + lRemainTime;
		return lRemainTime > 0;
	}

	/// <summary>
	/// Shows the exp-up mark ("ExpUp_Item_Timer" in the top bar) while it lasts.
	/// </summary>
	public void ExpUpTimerAnimationOnOff()
	{
		m_objTownTimer = Boost_Item_Manager.FindTopBarChild("ExpUp_Item_Timer");
		if(m_objTownTimer != null)
			m_objTownTimer.SetActive(GetUseExpUpCheck());
	}

	/// <summary>
	/// The result screen's exp boost mark (WinLose_Controller.m_ExpUpItem) shows the time left.
	/// </summary>
	public void ExpUpBattleSetting()
	{
		m_objBattleTimer = WinLose_Controller.instance.m_ExpUpItem;
	}

	public void ClearBattlExpUp()
	{
		m_objBattleTimer = null;
	}

	void Update()
	{
		if(m_objTownTimer == null && m_objBattleTimer == null)
			return;

		float fRemainTime = m_fExpUpEndRealTime - Time.realtimeSinceStartup;
		Boost_Item_Manager.ShowRemainTime(m_objTownTimer, fRemainTime, fRemainTime > 0f);
		Boost_Item_Manager.ShowRemainTime(m_objBattleTimer, fRemainTime, fRemainTime > 0f);
	}
}
