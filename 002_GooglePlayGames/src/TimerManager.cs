using UnityEngine;

/// <summary>
/// The rank shop countdown: event dates are server seconds, compared with
/// UserManager.GetCommandTime. One countdown runs at a time and is shown on the registered
/// label, and on the timer popup's label while that is open.
/// </summary>
public class TimerManager : MonoBehaviour {
	#region Singleton:TimerManager
	private static TimerManager s_Instance=null;
	public static TimerManager instance{get{
			if(TimerManager.s_Instance==null){
				TimerManager.s_Instance=FindObjectOfType(typeof(TimerManager)) as TimerManager;
				if (TimerManager.s_Instance==null)
				{
					GameObject obj = new GameObject("TimerManager");
					TimerManager.s_Instance=obj.AddComponent(typeof(TimerManager)) as TimerManager;
				}
			}
			return TimerManager.s_Instance;
		}}
	void OnApplicationQuit(){
		TimerManager.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// The ranking runs from iRankingDateFrom to iRankingDateTo; the shop sells from iSaleDateFrom.
	/// Server seconds.
	/// </summary>
	public class RankingTimerDto
	{
		public int iRankingDateFrom;
		public int iRankingDateTo;
		public int iSaleDateFrom;
	}

	int			m_iLimitDate;
	bool		m_bTimerRun = false;
	GameObject	m_TimerDisplayObj;
	GameObject	m_PopupTimerDisplayObj;

	/// <summary>
	/// True while the date is still ahead of the server's time.
	/// </summary>
	public bool CheckEventTimer(int iDate)
	{
		return UserManager.instance.GetCommandTime() < iDate;
	}

	/// <summary>
	/// Starts the countdown toward the date.
	/// </summary>
	public void InitLimitTimer(int iLimitDate)
	{
		m_iLimitDate = iLimitDate;
		m_bTimerRun = true;
	}

	long GetRemainTime()
	{
		long lRemain = m_iLimitDate - UserManager.instance.GetCommandTime();
		return lRemain > 0 ? lRemain : 0;
	}

	/// <summary>
	/// Called every frame; true once, on the frame the countdown runs out. The remaining time comes
	/// from the server clock, not from adding up fDeltaTime.
	/// </summary>
	public bool UpdateTimerChecking(float fDeltaTime)
	{
		if (!m_bTimerRun || GetRemainTime() > 0)
			return false;

		m_bTimerRun = false;
		return true;
	}

	/// <summary>
	/// The time left as hours:minutes:seconds; the hours are not wrapped at a day.
	/// </summary>
	public string GetDisPlayTime()
	{
		long lRemain = GetRemainTime();
		return string.Format("{0:00}:{1:00}:{2:00}", lRemain / 3600, (lRemain / 60) % 60, lRemain % 60);
	}

	public void SetTimerDisplayObj(GameObject obj)
	{
		m_TimerDisplayObj = obj;
	}

	/// <summary>
	/// Stops showing the countdown on the label registered before; the label itself stays.
	/// </summary>
	public void DestroyTempTimerObj()
	{
		m_TimerDisplayObj = null;
	}

	public void SetPopupTimerDisplayObj(GameObject obj)
	{
		m_PopupTimerDisplayObj = obj;
	}

	public void DestroyPopupTimerObj()
	{
		m_PopupTimerDisplayObj = null;
	}

	public void DisplayTempTimerObj()
	{
		if (m_TimerDisplayObj != null)
			m_TimerDisplayObj.GetComponent<UILabel>().text = GetDisPlayTime();
		if (m_PopupTimerDisplayObj != null)
			m_PopupTimerDisplayObj.GetComponent<UILabel>().text = GetDisPlayTime();
	}
}
