using UnityEngine;

/// <summary>
/// State of the honor (ranking) shop: the ranking and sale dates the server sent, whether a
/// ranking reward waits, and the shop state the countdown moves on.
/// </summary>
public class RankingShopManager : MonoBehaviour
{
	#region Singleton:RankingShopManager
	private static RankingShopManager s_Instance=null;
	public static RankingShopManager instance{get{
			if(RankingShopManager.s_Instance==null){
				RankingShopManager.s_Instance=FindObjectOfType(typeof(RankingShopManager)) as RankingShopManager;
				if (RankingShopManager.s_Instance==null)
				{
					GameObject obj = new GameObject("RankingShopManager");
					RankingShopManager.s_Instance=obj.AddComponent(typeof(RankingShopManager)) as RankingShopManager;
				}
			}
			return RankingShopManager.s_Instance;
		}}
	void OnApplicationQuit(){
		RankingShopManager.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// SEARCHING: the ranking runs and the sale has not begun. BUYITEM: the sale is open until the
	/// ranking ends. NOTSEARCH: the ranking is over.
	/// </summary>
	public enum RANKSHOPSTATE
	{
		NOTSEARCH,
		SEARCHING,
		BUYITEM,
	}

	RANKSHOPSTATE m_eRankShopState = RANKSHOPSTATE.NOTSEARCH;
	TimerManager.RankingTimerDto m_stRankShopTime = new TimerManager.RankingTimerDto();
	bool m_bRankShopReward = false;

	public void SetRankShopReward(bool bExistRankReward)
	{
		m_bRankShopReward = bExistRankReward;
	}

	public bool GetRankShopReward()
	{
		return m_bRankShopReward;
	}

	public void RankShopTimer(TimerManager.RankingTimerDto stRankingTimer)
	{
		m_stRankShopTime = stRankingTimer;
	}

	public TimerManager.RankingTimerDto GetRankShopTime()
	{
		return m_stRankShopTime;
	}

	public void SetRankShopState(RANKSHOPSTATE eState)
	{
		m_eRankShopState = eState;
	}

	/// <summary>
	/// Called when the shop countdown runs out. The state is worked out again from the stored
	/// dates and the countdown restarts toward the next date: the sale start while searching, the
	/// ranking end while buying. Once the ranking end has passed the shop stays NOTSEARCH.
	/// </summary>
	public void RankingShopUpdateState()
	{
		if(m_eRankShopState == RANKSHOPSTATE.NOTSEARCH)
			return;

		if(TimerManager.instance.CheckEventTimer(m_stRankShopTime.iRankingDateTo) == false)
		{
			SetRankShopState(RANKSHOPSTATE.NOTSEARCH);
			return;
		}

		if(TimerManager.instance.CheckEventTimer(m_stRankShopTime.iSaleDateFrom) == true)
		{
			SetRankShopState(RANKSHOPSTATE.SEARCHING);
			TimerManager.instance.InitLimitTimer(m_stRankShopTime.iSaleDateFrom);
		}
		else
		{
			SetRankShopState(RANKSHOPSTATE.BUYITEM);
			TimerManager.instance.InitLimitTimer(m_stRankShopTime.iRankingDateTo);
		}
	}
}
