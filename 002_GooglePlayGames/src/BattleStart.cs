using UnityEngine;

/// <summary>
/// Unity fills these public fields from the Inspector, so the null initializers are replaced by
/// whatever the scene or prefab saved.
/// </summary>
public class BattleStart : MonoBehaviour {

	public GameObject m_objStartFrame = null;	// 게임시작시 열리는 프레임
	public GameObject m_objMeIcon = null;		// 나의 아이콘
	public GameObject m_objMeName = null;		// 나의 이름
	public GameObject m_objMeLevel = null;		// 나의 레벨
	public GameObject m_EnemyIcon = null;		// 상대방 아이콘
	public GameObject m_objEnemyName = null;	// 상대방 이름
	public GameObject m_objEnemyLevel = null;	// 상대방 레벨
	
	/// <summary>
	/// Renaming any of these fields drops its saved Inspector link, since Unity serializes them by
	/// field name.
	/// </summary>
	public GameObject m_objMeItem1 = null;		// 내 아이템1
	public GameObject m_objMeItem2 = null;		// 내 아이템2
	public GameObject m_objMeItem3 = null;		// 내 아이템3
	public GameObject m_objMeItem4 = null;		// 내 아이템4
	public GameObject m_objMeItem5 = null;		// 내 아이템5
	public GameObject m_objEnemyItem1 = null;	// 상대방 아이템1
	public GameObject m_objEnemyItem2 = null;	// 상대방 아이템2
	public GameObject m_objEnemyItem3 = null;	// 상대방 아이템3
	public GameObject m_objEnemyItem4 = null;	// 상대방 아이템4
	public GameObject m_objEnemyItem5 = null;	// 상대방 아이템5

	// 무한의 탑용
	public GameObject m_objInfinity_tower = null;
	public GameObject m_Star_01 = null;			// 라운드 별
	public GameObject m_Star_02 = null;			// 라운드 별
	public GameObject m_Star_03 = null;			// 라운드 별
	public GameObject m_objTower_Name = null;	// 무한의탑 닉네임
	public GameObject m_objTower_Round_Title = null;	// 무한의 탑 라운드 타이틀
	public GameObject m_objTower_Round = null;	// 무한의 탑 라운드 
	public GameObject m_objTower_Score_Title = null;	// 무한의 탑 스코어 타이틀
	public GameObject m_objTower_Score = null;	// 무한의 탑 스코어 

	public GameObject m_objOptionText = null;	// 카메라,조이스틱 위치 표시
}
