/*
 * Lazily created singleton that fills the arena lobby panel for one arena table row.
 * ShowViewArenaLobby walks every child of the battle arena frame, inactive ones included, and
 * matches each by name to set titles, rank text, the rank icon and cost markers. Arena id 4 gets
 * separate handling: a floor number instead of a rank, no rank icon, an F label and only cost1
 * shown.
 */
using UnityEngine;

public class ViewArenaLobby_Manager : MonoBehaviour {

	public ViewArenaLobby_Manager(){}

	private static ViewArenaLobby_Manager s_Instance = null;
	/// <summary>
	/// Returns the cached instance; otherwise finds one in the scene; otherwise creates a new
	/// GameObject carrying this component.
	/// </summary>
	public static ViewArenaLobby_Manager instance{
		get{
			if( s_Instance == null ) {	// 인스턴스가 파괴되어 없고,
				s_Instance = FindObjectOfType( typeof(ViewArenaLobby_Manager) ) as ViewArenaLobby_Manager;

				if( s_Instance == null ) { // 완전히 처음 인스턴스 생성일 경우
					GameObject NewObj = new GameObject("ViewArenaLobby_Manager");
					s_Instance = NewObj.AddComponent(typeof(ViewArenaLobby_Manager)) as ViewArenaLobby_Manager;
				}
			}
			return s_Instance;
		}
	}

	/// <summary>
	/// Clears the cached reference, so the getter searches or creates again rather than reusing it.
	/// </summary>
	void OnApplicationQuit(){
		s_Instance = null;
	}
	
	void Awake(){
		// Keeps the manager alive across scene loads.
		DontDestroyOnLoad(this);
	}


	public void ShowViewArenaLobby( ArenaTable m_ArenaTable )
	{
		int iMyArenaRank = RankingManager.instance.GetMyArenaRank( m_ArenaTable.iID );

		// Passing true includes inactive children, so hidden objects can be found and switched on.
		Transform[] Point_Transform = Game_Ui_Controller.instance.m_N_In_Battle_Arena.GetComponentsInChildren<Transform>(true);
		foreach( Transform tObject in Point_Transform ){
			// Only the title matching the arena id is shown; an id outside 1 to 4 hides all four
			// titles.
			if( tObject.name == ("pvp_title_01")){
				if( m_ArenaTable.iID == 1 ){	tObject.gameObject.SetActive(true);	}
				else{							tObject.gameObject.SetActive(false);	}
			}
			if( tObject.name == ("pvp_title_02")){
				if( m_ArenaTable.iID == 2 ){	tObject.gameObject.SetActive(true);	}
				else{							tObject.gameObject.SetActive(false);	}
			}
			if( tObject.name == ("pvp_title_03")){
				if( m_ArenaTable.iID == 3 ){	tObject.gameObject.SetActive(true);	}
				else{							tObject.gameObject.SetActive(false);	}
			}
			if( tObject.name == ("pvp_title_04")){
				if( m_ArenaTable.iID == 4 ){	tObject.gameObject.SetActive(true);	}
				else{							tObject.gameObject.SetActive(false);	}
			}
			if( tObject.name == ("_title")){
				tObject.GetComponent<UILabel>().text = m_ArenaTable.szWarType;
				LocalizeManager.instance.SetLaocalizeFont( tObject.gameObject );
			}
			if( tObject.name == ("_title2")){
				tObject.GetComponent<UILabel>().text = m_ArenaTable.szArenaName;
				LocalizeManager.instance.SetLaocalizeFont( tObject.gameObject );
			}
			// Arenas other than 4 get a class icon from the player's rank and the arena's total
			// rankers; for arena 4 the icon is hidden.
			if( tObject.name == ("icon_rank")){
				if( m_ArenaTable.iID != 4 ){
					RankingManager.instance.ViewArenaClass( tObject.gameObject,
					                                       RankingManager.instance.GetMyArenaRank( m_ArenaTable.iID ),
					                                       RankingManager.instance.GetArenaTotalRanker( m_ArenaTable.iID )
					                                      );
				}
				else{
					tObject.gameObject.SetActive(false);
				}
			}
			if( tObject.name == ("_rank")){
				if( m_ArenaTable.iID != 4 ){
					
					// Ranks above RankingMaxCutNumber show the cut value (for example, rank 1500
					// with a cut of 1000 shows 1000); a rank of zero or below shows a dash.
					if( iMyArenaRank > RankingManager.instance.RankingMaxCutNumber )
					{
						tObject.GetComponent<UILabel>().text = RankingManager.instance.RankingMaxCutNumber.ToString();
					}
					else if( iMyArenaRank <= 0 )
					{
						tObject.GetComponent<UILabel>().text = "-";
					}
					else 
					{
						tObject.GetComponent<UILabel>().text = RankingManager.instance.GetMyArenaRank( m_ArenaTable.iID ).ToString();
					}
				}
				else{
					// The floor is the last stage modulo 1000, so stage 2015 shows 15; a remainder
					// of zero or below shows 1.
					int iLastTowerFloor = RankingManager.instance.GetTowerInfoLastStage(m_ArenaTable.iID) % 1000;
					
					if( iLastTowerFloor <= 0 )	tObject.GetComponent<UILabel>().text = "1";
					else						tObject.GetComponent<UILabel>().text = (RankingManager.instance.GetTowerInfoLastStage(m_ArenaTable.iID) % 1000).ToString();
				}
			}
			if( tObject.name == ("_rank2")){
				if( m_ArenaTable.iID != 4 ){
					// This label shows only when the localized TB_RANK_BACK text is not "0";
					// otherwise it is hidden whatever the rank.
					if( LocalizeManager.instance.GetLocalTextLanguage( String_Define.T_String.TB_RANK_BACK ) != "0" ){
						tObject.gameObject.SetActive(true);
						LocalizeManager.instance.SetLocalTextKey( tObject.gameObject,
						                                         String_Define.T_String.TB_RANK_BACK);
					}
					else if( iMyArenaRank <= 0 )
					{
						tObject.gameObject.SetActive(false);
					}
					else 
					{
						tObject.gameObject.SetActive(false);
					}
				}
				else
					tObject.gameObject.SetActive(false);
			}
			if( tObject.name == ("_rank3")){
				if( m_ArenaTable.iID != 4 ){
					tObject.gameObject.SetActive(false);
				}
				else{
					tObject.gameObject.SetActive(true);
					tObject.GetComponent<UILabel>().text = "F";
				}
			}

			// For arenas other than 4, a positive coupon count shows cost2 and hides cost1, and
			// with no coupons cost1 shows instead; arena 4 shows only cost1.
			if( tObject.name == ( "cost1" ) ){
				if( m_ArenaTable.iID == 4 ){
					tObject.gameObject.SetActive(true);
				}else{
					if( RankingManager.instance.GetArenaInfo().iCoupon > 0 ){
						tObject.gameObject.SetActive(false);
					}else{
						tObject.gameObject.SetActive(true);
					}
				}
			}
			if( tObject.name == ( "cost2" ) ){
				if( m_ArenaTable.iID == 4 ){
					tObject.gameObject.SetActive(false);
				}else{
					if( RankingManager.instance.GetArenaInfo().iCoupon > 0 ){
						tObject.gameObject.SetActive(true);
					}else{
						tObject.gameObject.SetActive(false);
					}
				}

			}

			// _cost2 shows the coupon count and _cost1 the arena's mana cost, each prefixed with
			// an asterisk.
			if( tObject.name == ( "_cost2" ) ){
				tObject.GetComponent<UILabel>().text = "*"+ RankingManager.instance.GetArenaInfo().iCoupon;
			}
			if( tObject.name == ( "_cost1" ) ){
				tObject.GetComponent<UILabel>().text = "*"+ m_ArenaTable.iManaCost.ToString();
			}
		}
	}
}
