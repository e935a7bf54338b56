using UnityEngine;

/// <summary>
/// Card of one opponent in the arena battle lobby: picture, name and level, the power and HP
/// once their info has been opened (for coins), the info button while it is still closed, and the
/// battle button against this opponent.
/// </summary>
public class Battle_User_Card : MonoBehaviour
{
	public GameObject m_User_Image;
	public GameObject m_User_Name;
	public GameObject m_User_Level;
	public GameObject m_User_Power;
	public GameObject m_User_HP;
	public GameObject m_Info_Button;
	public GameObject m_Battle_Button;

	/// <summary>
	/// The power and HP show only when the info was opened in this arena; "?" until then.
	/// </summary>
	public void Set_Battle_User_Card(ArmyManager.Battle_Enemy_Info EnemyInfo, int ArenaID)
	{
		ImageStreamManager.instance.SetFriendImage(m_User_Image, EnemyInfo.EnemyInfo.hub_uid, EnemyInfo.EnemyInfo.iInflowType);

		m_User_Name.GetComponent<UILabel>().text = EnemyInfo.EnemyInfo.szNickname;
		LocalizeManager.instance.SetLaocalizeFont(m_User_Name);
		m_User_Level.GetComponent<UILabel>().text = EnemyInfo.EnemyInfo.iUserLevel.ToString();

		bool bOpenInfo = EnemyInfo.bOpenInfo && EnemyInfo.iArenaId == ArenaID;
		m_User_Power.GetComponent<UILabel>().text = bOpenInfo ? EnemyInfo.iPower.ToString() : "?";
		m_User_HP.GetComponent<UILabel>().text = bOpenInfo ? EnemyInfo.iHp.ToString() : "?";

		m_Info_Button.SetActive(!bOpenInfo);
		m_Info_Button.GetComponent<BattleUserInfoSearch>().SetBattleLobbyUserIndex(EnemyInfo.EnemyInfo.iEnemyUserId);
		m_Info_Button.GetComponent<BattleUserInfoSearch>().SetBattleInflowType((NetProcManager.INFLOW_TYPE)EnemyInfo.EnemyInfo.iInflowType);
		m_Info_Button.GetComponent<BattleUserInfoSearch>().SetArenaID(ArenaID);

		m_Battle_Button.GetComponent<Soldier_Setting_Controller>().SetEnemyUserInfo(EnemyInfo.EnemyInfo);
		m_Battle_Button.GetComponent<Soldier_Setting_Controller>().SetArenaInfo(ArenaID);
	}
}
