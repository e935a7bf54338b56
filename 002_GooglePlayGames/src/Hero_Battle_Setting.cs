/*
 * Fills the hero battle panel with the user's avatar, flag, nickname, season wins, trophies and
 * win streak, then binds the reward timer to a label and picks the rank shop state from three
 * event times. Set_Hero_Battle must run first so TimerManager has its display object; after that,
 * LateUpdate ticks the timer every frame.
 */
using UnityEngine;

public class Hero_Battle_Setting : MonoBehaviour {
	
	public GameObject m_User_Img;
	public GameObject m_User_Flag;
	public GameObject m_User_Name;
	public GameObject m_Battle_Season_WinLose;
	public GameObject m_Battle_Trophy;
	public GameObject m_Battle_Winning;
	public GameObject m_Reward_Time;

	bool RankShopOpen;
	int m_iRankingDateTo;
	
	public void Set_Hero_Battle( int WinCount, int StraightVictoriesCount ){
		// Each call builds new materials for the avatar and flag textures rather than editing the
		// existing ones.
		Material Img_material = new Material (Shader.Find ("Unlit/Transparent Colored"));
		Img_material.SetTexture ("_MainTex", UserManager.instance.GetAvataImage ());
		m_User_Img.GetComponent<UITexture> ().material = Img_material;
		
		
		Material Flag_material = new Material (Shader.Find ("Unlit/Transparent Colored"));
		Flag_material.SetTexture ("_MainTex", UserManager.instance.GetFlagIamage ());
		m_User_Flag.GetComponent<UITexture> ().material = Flag_material;
		
		
		m_User_Name.GetComponent<UILabel> ().text = UserManager.instance.UserInfoValue.szNickname;
		LocalizeManager.instance.SetLaocalizeFont (m_User_Name.gameObject);
		
		LocalizeManager.instance.SetLocalTextKey (m_Battle_Season_WinLose.gameObject, String_Define.T_String.TB_ARENA_RANK_WIN, WinCount.ToString ());
		LocalizeManager.instance.SetLocalTextKey (m_Battle_Trophy.gameObject, String_Define.T_String.TB_ARENA_RANK_TROPHY, UserManager.instance.UserInfoValue.iTrophy.ToString ());
		LocalizeManager.instance.SetLocalTextKey (m_Battle_Winning.gameObject, String_Define.T_String.TB_ARENA_STRAIGHT_WIN, StraightVictoriesCount.ToString ());
		
		// Drops any earlier temporary timer object before binding m_Reward_Time, so the timer text
		// goes only to this panel.
		TimerManager.instance.DestroyTempTimerObj ();
		TimerManager.instance.SetTimerDisplayObj (m_Reward_Time.gameObject);
		
		
		TimerManager.RankingTimerDto RankDate = RankingShopManager.instance.GetRankShopTime ();
		TimerManager.instance.InitLimitTimer(RankDate.iSaleDateFrom);
		// The three checks run in order and each may overwrite the state, so when several hold,
		// the last one wins; NOTSEARCH overrides both others whenever the ranking-end check is
		// false.
		if(!TimerManager.instance.CheckEventTimer(RankDate.iRankingDateFrom) && TimerManager.instance.CheckEventTimer(RankDate.iSaleDateFrom)){
			RankingShopManager.instance.SetRankShopState( RankingShopManager.RANKSHOPSTATE.SEARCHING );
		}
		if(!TimerManager.instance.CheckEventTimer(RankDate.iSaleDateFrom) && TimerManager.instance.CheckEventTimer(RankDate.iRankingDateTo)){
			TimerManager.instance.InitLimitTimer(RankDate.iSaleDateFrom);
			RankingShopManager.instance.SetRankShopState( RankingShopManager.RANKSHOPSTATE.BUYITEM );
		}
		if(!TimerManager.instance.CheckEventTimer(RankDate.iRankingDateTo)){
			RankingShopManager.instance.SetRankShopState( RankingShopManager.RANKSHOPSTATE.NOTSEARCH );
		}
	}

	/// <summary>
	/// Ticks the timer by this frame's delta; a true result refreshes the rank shop state,
	/// otherwise the remaining time is redrawn.
	/// </summary>
	void LateUpdate(){
		if( TimerManager.instance.UpdateTimerChecking(Time.deltaTime) )
		{
			RankingShopManager.instance.RankingShopUpdateState();
		}
		else {
			TimerManager.instance.DisplayTempTimerObj();
		}
	}
}
