/*
 * Keeps one scene-wide copy of tower stage records and the tower's star, attack and HP totals,
 * supplied by a caller, and serves them by list or by stage id. The instance property finds or
 * creates the component, and quitting clears it. SetTowerStageDto must run before lookups.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageTowerManager : MonoBehaviour
{
	


	public enum TOWER_STAGE_STATUS
	{
		NONE	= 0 ,
		NEW	= 1 ,
		PLAY = 2 , 
		COMPLETE = 3
	}

	public class StageOptionDto
	{
		public int iStageOption;
		public int iOptionParam;
	}
	
	public class TowerStageDto
	{
		public int iStaticTowerId;
		public int iStaticStageTowerId;
		public int iStar;
		public int iScore;
		// 0 : 도전 전, 1 : 도전중, 9 : 도전완료
		public int iStatus;
		public int iRound;
		
		

	}

	// 스테이지  정보
	List<TowerStageDto> m_TowerStageDto = new List<TowerStageDto>();

	//타워 총 점수.
	int m_Tower_iSumStar = 0;
	// 공격력 링크 수치.
	int m_Tower_iAtt = 0;
	//체력 성장지표 링크 수치
	int m_Tower_iHp = 0;


	static StageTowerManager s_Instance=null;
	public static StageTowerManager instance
	{
		get{ 
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(StageTowerManager)) as StageTowerManager;
				
				if (s_Instance == null)
				{
					GameObject go =new GameObject("StageTowerManager");
					s_Instance = go.AddComponent(typeof(StageTowerManager)) as StageTowerManager;
				}
			}
			
			return s_Instance;
		}
	}//_instance property
	
	void OnApplicationQuit()
	{
		s_Instance = null;
	}//onquit
	
	public void SetTowerStageDto( List<TowerStageDto> StageDto , int SumStar , int Att , int Hp  )
	{
		// Clearing instead of reassigning keeps the list returned by GetStageDto pointing at
		// current data.
		m_TowerStageDto.Clear();
		for(int i = 0; i < StageDto.Count; i ++)
		m_TowerStageDto.Add( StageDto[i] );

		m_Tower_iSumStar = SumStar;
		m_Tower_iHp = Hp;
		m_Tower_iAtt = Att;

	}

	public List<TowerStageDto> GetStageDto( )
	{
		// The internal list itself is returned, so caller edits change stored state.
		return m_TowerStageDto;
	}

	public int GetSumStar( )
	{
		return m_Tower_iSumStar;
	}

	public TowerStageDto GetStageDtoStaticID( int StaticID )
	{
		int iIndex = 0 ;

		// The last match wins: ids 5,7,5 searching 5 gives index 2. With no match the first record
		// is returned, and an empty list throws.
		for(int i = 0; i < m_TowerStageDto.Count; i ++)
		{
			if(m_TowerStageDto[i].iStaticStageTowerId == StaticID)
				iIndex = i;
		}

		return m_TowerStageDto[iIndex];
	}
}
