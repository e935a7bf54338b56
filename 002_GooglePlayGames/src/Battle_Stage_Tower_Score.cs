/*
 * Fills the tower score panel after a tower stage and lets the player continue from it.
 * TowerSetting runs as a coroutine: it computes the total score, sets static and effect star
 * icons, and writes five option rows from BattleManager. It then waits 2.7 seconds before enabling
 * this object's BoxCollider. OnClick hands control to Set_Tower_Score_Next.
 */
using UnityEngine;
using System.Collections;

public class Battle_Stage_Tower_Score : MonoBehaviour 
{
	public GameObject m_Score_Text;
	public GameObject m_Star_01;
	public GameObject m_Star_02;
	public GameObject m_Star_03;
	
	/// <summary>
	/// Turned on whenever an effect star is shown and turned off when iStar is 3. In any other case
	/// it keeps its previous state.
	/// </summary>
	public GameObject m_Effect_Star_Frame;
	public GameObject m_Effect_Star_01;
	public GameObject m_Effect_Star_02;
	public GameObject m_Effect_Star_03;
	
	/// <summary>
	/// The five option rows hold, in order, magic count, cleared rounds, hero HP, living hero count
	/// and hero cost bonus, matching the localized keys set in TowerSetting.
	/// </summary>
	public GameObject m_Option_01_Name;
	public GameObject m_Option_01_Count;
	public GameObject m_Option_01_Score;
	
	public GameObject m_Option_02_Name;
	public GameObject m_Option_02_Count;
	public GameObject m_Option_02_Score;
	
	public GameObject m_Option_03_Name;
	public GameObject m_Option_03_Count;
	public GameObject m_Option_03_Score;
	
	public GameObject m_Option_04_Name;
	public GameObject m_Option_04_Count;
	public GameObject m_Option_04_Score;
	
	public GameObject m_Option_05_Name;
	public GameObject m_Option_05_Count;
	public GameObject m_Option_05_Score;
		
	private float m_Time; 
	
	public void OnClick()
	{
		WinLose_Controller.instance.Set_Tower_Score_Next();
	}
	
	public IEnumerator TowerSetting()
	{
		// The total is (magic + round + life + alive) * fScoreHeroCost, truncated toward zero by
		// the int cast. For example, (100 + 200 + 50 + 30) * 1.33 = 505.4 is shown as 505.
		int iTotalScore = (int)( 	( BattleManager.instance.GetLastTowerStageScroe().iScoreMagic + 
									  BattleManager.instance.GetLastTowerStageScroe().iScoreRound + 
									  BattleManager.instance.GetLastTowerStageScroe().iScoreLife +
									  BattleManager.instance.GetLastTowerStageScroe().iScoreAlive ) *
									  BattleManager.instance.GetLastTowerStageScroe().fScoreHeroCost );
		
		m_Star_01.gameObject.SetActive( false );
		m_Star_02.gameObject.SetActive( false );
		m_Star_03.gameObject.SetActive( false );
		
		m_Effect_Star_01.gameObject.SetActive( false );
		m_Effect_Star_02.gameObject.SetActive( false );
		m_Effect_Star_03.gameObject.SetActive( false );
		
		// iStar from GetTowerStageDto picks the static icons, and iStarNum from
		// GetLastTowerStageScroe picks effect icons above them. With iStar 0 and iStarNum 2, the
		// effect stars 1 and 2 appear. The four tests are independent ifs, so an iStar outside 0
		// to 3 leaves every icon off.
		if( BattleManager.instance.GetTowerStageDto().iStar == 0 )
		{
			if( BattleManager.instance.GetLastTowerStageScroe().iStarNum == 1 )
			{	
				m_Effect_Star_Frame.gameObject.SetActive( true );
				m_Effect_Star_01.gameObject.SetActive( true );
			}
			if(	BattleManager.instance.GetLastTowerStageScroe().iStarNum == 2 )
			{
				m_Effect_Star_Frame.gameObject.SetActive( true );
				m_Effect_Star_01.gameObject.SetActive( true );
				m_Effect_Star_02.gameObject.SetActive( true );
			}
			if(	BattleManager.instance.GetLastTowerStageScroe().iStarNum == 3 )
			{
				m_Effect_Star_Frame.gameObject.SetActive( true );
				m_Effect_Star_01.gameObject.SetActive( true );
				m_Effect_Star_02.gameObject.SetActive( true );
				m_Effect_Star_03.gameObject.SetActive( true );
			}	
		}
		
		// With iStar 1, static star 1 shows, and effect star 2 shows for iStarNum 2 or 3, with
		// effect star 3 added for iStarNum 3.
		if( BattleManager.instance.GetTowerStageDto().iStar == 1 )
		{
			m_Star_01.gameObject.SetActive( true );
			
			if( BattleManager.instance.GetLastTowerStageScroe().iStarNum == 2 )
			{
				m_Effect_Star_Frame.gameObject.SetActive( true );
				m_Effect_Star_02.gameObject.SetActive( true );
			}
			if(	BattleManager.instance.GetLastTowerStageScroe().iStarNum == 3 )
			{
				m_Effect_Star_Frame.gameObject.SetActive( true );
				m_Effect_Star_02.gameObject.SetActive( true );
				m_Effect_Star_03.gameObject.SetActive( true );
			}
		}
		if( BattleManager.instance.GetTowerStageDto().iStar == 2 )
		{
			m_Star_01.gameObject.SetActive( true );
			m_Star_02.gameObject.SetActive( true );
			
			if( BattleManager.instance.GetLastTowerStageScroe().iStarNum == 3 )
			{
				m_Effect_Star_Frame.gameObject.SetActive( true );
				m_Effect_Star_02.gameObject.SetActive( true );
				m_Effect_Star_03.gameObject.SetActive( true );
			}			
		}
		if( BattleManager.instance.GetTowerStageDto().iStar == 3 )
		{
			m_Star_01.gameObject.SetActive( true );
			m_Star_02.gameObject.SetActive( true );
			m_Star_03.gameObject.SetActive( true );
			
			m_Effect_Star_Frame.gameObject.SetActive( false );
		}
		
		m_Score_Text.GetComponent<UILabel>().text = iTotalScore.ToString();
		
		LocalizeManager.instance.SetLocalTextKey( m_Option_01_Name.gameObject, String_Define.T_String.TB_TOWER_SCORE_MAGIC_COUNT );
		LocalizeManager.instance.SetLocalTextKey( m_Option_02_Name.gameObject, String_Define.T_String.TB_TOWER_SCORE_CLEAR_ROUND );
		LocalizeManager.instance.SetLocalTextKey( m_Option_03_Name.gameObject, String_Define.T_String.TB_TOWER_SCORE_HERO_HP );
		LocalizeManager.instance.SetLocalTextKey( m_Option_04_Name.gameObject, String_Define.T_String.TB_TOWER_SCORE_LIVE_HERO_COUNT );
		LocalizeManager.instance.SetLocalTextKey( m_Option_05_Name.gameObject, String_Define.T_String.TB_TOWER_SCORE_HERO_COST_BOUNS );
		
		m_Option_01_Count.GetComponent<UILabel>().text = BattleManager.instance.GetStagePlayInfo().iMagicRunCount.ToString();
		m_Option_02_Count.GetComponent<UILabel>().text = BattleManager.instance.GetStagePlayInfo().iClearRound.ToString();
		m_Option_03_Count.GetComponent<UILabel>().text = BattleManager.instance.GetStagePlayInfo().iLiveUnitHP.ToString();
		m_Option_04_Count.GetComponent<UILabel>().text = BattleManager.instance.GetStagePlayInfo().iLiveUnitCount.ToString();
		m_Option_05_Count.GetComponent<UILabel>().text = BattleManager.instance.GetStagePlayInfo().iTotalHeroGrade.ToString();
		
		m_Option_01_Score.GetComponent<UILabel>().text = BattleManager.instance.GetLastTowerStageScroe().iScoreMagic.ToString();
		m_Option_02_Score.GetComponent<UILabel>().text = BattleManager.instance.GetLastTowerStageScroe().iScoreRound.ToString();
		m_Option_03_Score.GetComponent<UILabel>().text = BattleManager.instance.GetLastTowerStageScroe().iScoreLife.ToString();
		m_Option_04_Score.GetComponent<UILabel>().text = BattleManager.instance.GetLastTowerStageScroe().iScoreAlive.ToString();
		// The hero-cost factor is a float shown with two decimals through "N2", so 1.25 reads
		// "1.25"; the other scores are integers.
		m_Option_05_Score.GetComponent<UILabel>().text = BattleManager.instance.GetLastTowerStageScroe().fScoreHeroCost.ToString( "N2" );
		
		yield return new WaitForSeconds( 2.7f );
		
		// The collider is switched on only after the wait, so the panel cannot be advanced by a
		// click earlier unless the collider was already enabled.
		GetComponent<BoxCollider>().enabled = true; 
	}
}
