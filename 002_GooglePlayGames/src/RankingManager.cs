using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Arena standing of the player (or of the friend whose ranks were loaded last): ranks per
/// arena, the arena lobby values, the tower floors reached and the weekly rank rewards.
/// </summary>
public class RankingManager : MonoBehaviour
{
	#region Singleton:RankingManager
	private static RankingManager s_Instance=null;
	public static RankingManager instance{get{
			if(RankingManager.s_Instance==null){
				RankingManager.s_Instance=FindObjectOfType(typeof(RankingManager)) as RankingManager;
				if (RankingManager.s_Instance==null)
				{
					GameObject obj = new GameObject("RankingManager");
					RankingManager.s_Instance=obj.AddComponent(typeof(RankingManager)) as RankingManager;
				}
			}
			return RankingManager.s_Instance;
		}}
	void OnApplicationQuit(){
		RankingManager.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
		r_RankRewardCard = Resources.Load("Prefab/UI/Ranking/Rank_Reward_Card") as GameObject;
	}

	public class UserArenaRanking
	{
		public int iArenaId;
		public int iRank;				// 0: unranked
		public int iTotalRanker;
		public int iWinCount;
		public int iRankPoint;
	}

	/// <summary>
	/// Highest tower stage reached in one tower (the tower id is its arena id).
	/// </summary>
	public class TowerInfoDto
	{
		public int iStaticTowerId;
		public int iStaticStageTowerId;
	}

	/// <summary>
	/// Rewards of one rank range of an arena's weekly ranking.
	/// </summary>
	public class RankRewardDto
	{
		public int iArenaId;
		public int iRankFrom;
		public int iRankTo;
		public List<TreasureManager.RewardDto> reward_list = new List<TreasureManager.RewardDto>();
	}

	/// <summary>
	/// The player's values in the arena lobby, from the come-in-battle reply.
	/// </summary>
	public class ArenaInfo
	{
		public int iUserAttack;
		public int iUserHP;
		public int iStraightVictories;
		public int iCoupon;			// free battle coupons
	}

	const int TAREN_ARENA_ID = 1;
	const int LORENSIA_ARENA_ID = 2;

	/// <summary>
	/// Ranks past this number are shown as this number.
	/// </summary>
	public int RankingMaxCutNumber = 9999;

	ArenaInfo m_stArenaInfo = new ArenaInfo();
	List<UserArenaRanking> m_listUserRanking = new List<UserArenaRanking>();
	List<TowerInfoDto> m_listTowerInfo = new List<TowerInfoDto>();
	List<RankRewardDto> m_listRankReward = new List<RankRewardDto>();
	List<GameObject> m_listRankRewardCard = new List<GameObject>();
	int m_iViewArenaID = 0;
	GameObject r_RankRewardCard = null;

	public void SetComeInBattleArenaInfo(int iAtt, int iHp, int iStraightVictories, int iFreeBattleCoupon)
	{
		m_stArenaInfo.iUserAttack = iAtt;
		m_stArenaInfo.iUserHP = iHp;
		m_stArenaInfo.iStraightVictories = iStraightVictories;
		m_stArenaInfo.iCoupon = iFreeBattleCoupon;
	}

	public ArenaInfo GetArenaInfo()
	{
		return m_stArenaInfo;
	}

	public int GetViewArenaCoupon()
	{
		return m_stArenaInfo.iCoupon;
	}

	public void SetViewArenaID(int iArenaID)
	{
		m_iViewArenaID = iArenaID;
	}

	public int GetViewArenaID()
	{
		return m_iViewArenaID;
	}

	public void SetComeInBattleUserRankList(List<UserArenaRanking> listUserRanking)
	{
		m_listUserRanking = listUserRanking;
	}

	/// <summary>
	/// The ranking entry of the arena, or null when the list has none.
	/// </summary>
	public UserArenaRanking GetComeInBattleArenaInfo(int iArenaID)
	{
		foreach(UserArenaRanking stRanking in m_listUserRanking)
		{
			if(stRanking.iArenaId == iArenaID)
				return stRanking;
		}
		return null;
	}

	/// <summary>
	/// 0 when the arena has no ranking entry.
	/// </summary>
	public int GetMyArenaRank(int iArenaID)
	{
		UserArenaRanking stRanking = GetComeInBattleArenaInfo(iArenaID);
		return stRanking != null ? stRanking.iRank : 0;
	}

	public int GetArenaTotalRanker(int iArenaID)
	{
		UserArenaRanking stRanking = GetComeInBattleArenaInfo(iArenaID);
		return stRanking != null ? stRanking.iTotalRanker : 0;
	}

	public int GetArenaRP(int iArenaID)
	{
		UserArenaRanking stRanking = GetComeInBattleArenaInfo(iArenaID);
		return stRanking != null ? stRanking.iRankPoint : 0;
	}

	/// <summary>
	/// Shows the class mark of a rank: the child "class_1" (lowest) to "class_4" (highest) of
	/// objClass is switched on by the rank's place among all rankers: top 10%, 30%, 60%, the rest.
	/// No rank (0 of 0) shows the lowest class.
	/// </summary>
	public void ViewArenaClass(GameObject objClass, int iRank, int iTotalRanker)
	{
		int iClass = 1;
		if(iRank > 0 && iTotalRanker > 0)
		{
			int iPercent = iRank * 100 / iTotalRanker;
			if(iPercent <= 10)		iClass = 4;
			else if(iPercent <= 30)	iClass = 3;
			else if(iPercent <= 60)	iClass = 2;
		}

		objClass.SetActive(true);
		foreach(Transform child in objClass.GetComponentsInChildren<Transform>(true))
		{
			if(child.name.StartsWith("class_"))
				child.gameObject.SetActive(child.name == "class_" + iClass.ToString());
		}
	}

	public void SetTowerInfo(List<TowerInfoDto> listTowerInfo)
	{
		m_listTowerInfo = listTowerInfo;
	}

	public TowerInfoDto GetTowerInfo(int iTowerID)
	{
		foreach(TowerInfoDto stTower in m_listTowerInfo)
		{
			if(stTower.iStaticTowerId == iTowerID)
				return stTower;
		}
		return null;
	}

	/// <summary>
	/// The highest stage id reached in the tower (floor = id % 1000), 0 when none.
	/// </summary>
	public int GetTowerInfoLastStage(int iTowerID)
	{
		TowerInfoDto stTower = GetTowerInfo(iTowerID);
		return stTower != null ? stTower.iStaticStageTowerId : 0;
	}

	//------------------------------------------------------------------
	// weekly rank rewards
	//------------------------------------------------------------------

	public void SetRankRewardList(List<RankRewardDto> listRankReward)
	{
		m_listRankReward = listRankReward;
	}

	/// <summary>
	/// Last week's reward has been taken: the waiting-reward mark goes away.
	/// </summary>
	public void SetLastWeekRewardSuccess()
	{
		RankingShopManager.instance.SetRankShopReward(false);
	}

	public void RankRewardScroll_Taren()
	{
		CreateRankRewardList(TAREN_ARENA_ID);
	}

	public void RankRewardScroll_Lorensia()
	{
		CreateRankRewardList(LORENSIA_ARENA_ID);
	}

	public void DestroyRankRewardList_Taren()
	{
		DestroyRankRewardList();
	}

	public void DestroyRankingRewardList_Lorensia()
	{
		DestroyRankRewardList();
	}

	/// <summary>
	/// Opens the rank reward frame (the ranking state, which the back key and RankingBack_Click
	/// leave) and shows the new mark only while a reward still waits.
	/// </summary>
	public void ShowRankReward()
	{
		Game_Ui_Controller.instance.m_N_In_Rank_Frame.SetActive(true);
		GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_RANKING);
		Game_Ui_Controller.instance.m_HonorRankRewardNew.SetActive(RankingShopManager.instance.GetRankShopReward());
		SysComManager.instance.HideDelayFrame("RankingManager.ShowRankReward");
	}

	/// <summary>
	/// One card per rank range of the arena, in the order the server sent them, stacked down the
	/// frame's "Rank_Reward_Grid". The card shows the range in "_rank" and the rewards in
	/// "reward_1", "reward_2", ...
	/// </summary>
	void CreateRankRewardList(int iArenaID)
	{
		Transform transGrid = null;
		foreach(Transform child in Game_Ui_Controller.instance.m_N_In_Rank_Frame.GetComponentsInChildren<Transform>(true))
		{
			if(child.name == "Rank_Reward_Grid")
				transGrid = child;
		}
		if(transGrid == null)
			return;

		int iCount = 0;
		foreach(RankRewardDto stReward in m_listRankReward)
		{
			if(stReward.iArenaId != iArenaID)
				continue;

			GameObject objCard = Instantiate(r_RankRewardCard, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
			objCard.transform.parent = transGrid;
			objCard.transform.localPosition = new Vector3(0f, -iCount * transGrid.GetComponent<UIGrid>().cellHeight, 0f);
			objCard.transform.localScale = new Vector3(1f, 1f, 1f);

			foreach(Transform child in objCard.GetComponentsInChildren<Transform>(true))
			{
				if(child.name == "_rank")
				{
					if(stReward.iRankFrom == stReward.iRankTo)
						child.GetComponent<UILabel>().text = stReward.iRankFrom.ToString();
					else
						child.GetComponent<UILabel>().text = stReward.iRankFrom.ToString() + "~" + stReward.iRankTo.ToString();
				}
				for(int i = 0; i < stReward.reward_list.Count; i++)
				{
					if(child.name == "reward_" + (i + 1).ToString())
						TreasureManager.instance.SetRewardBox(child.gameObject, stReward.reward_list[i], 0);
				}
			}

			m_listRankRewardCard.Add(objCard);
			iCount++;
		}
	}

	void DestroyRankRewardList()
	{
		foreach(GameObject objCard in m_listRankRewardCard)
		{
			Destroy(objCard);
		}
		m_listRankRewardCard.Clear();
	}
}
