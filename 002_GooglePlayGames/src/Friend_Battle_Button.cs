using UnityEngine;

/// <summary>
/// Battle button of a friend card: while the friend can be battled (no cooldown), opens the team
/// setting for a friend battle against them; the setting's battle button starts it.
/// </summary>
public class Friend_Battle_Button : MonoBehaviour
{
	private FriendManager.FriendDto m_FriendInfo = null;
	private bool m_bSendBattle = false;

	void OnClick()
	{
		if (!m_bSendBattle || m_FriendInfo == null)
		{
			Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_WARNING, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
			return;
		}

		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		ArmyManager.EnemyDto stEnemy = new ArmyManager.EnemyDto();
		stEnemy.iEnemyUserId = m_FriendInfo.iUserId;
		stEnemy.iInflowType = m_FriendInfo.iInflowType;
		stEnemy.hub_uid = m_FriendInfo.hub_uid;
		stEnemy.szNickname = m_FriendInfo.szNickname;
		stEnemy.iUserLevel = m_FriendInfo.iUserLevel;

		BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND;

		// The friend screen goes; leaving the setting brings it back (Menu_Bar_Back_Button).
		Ui_Link.instance.Destroy_Card();
		Total_Scroll_Manager.instance.Destroy_Card();
		GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_FRIEND_BATTLE);

		Game_Ui_Controller.instance.Reset_Setting_Scroll();
		Total_Scroll_Manager.instance.Setting_Unit_EquipList(ArmyManager.instance.GetUnitInfoEquipList());
		Game_Ui_Controller.instance.Set_Open_Out_Menu_Bar((int)Game_Ui_Controller.SCROLL_TYPE.MENU_SOLDIER_SETTING, m_FriendInfo.iUserId, stEnemy);
		Total_Scroll_Manager.instance.Destroy_Unit_Setting_EquipImage();
		Total_Scroll_Manager.instance.Create_Unit_Setting_Equip_Frame(5);
	}

	/// <summary>
	/// True once the friend's battle cooldown is over.
	/// </summary>
	public void Friend_Send_Battle_Flag(bool bFlag)
	{
		m_bSendBattle = bFlag;
	}

	public bool Get_Send_Battle_Flag()
	{
		return m_bSendBattle;
	}

	public void FriendInfoSetting(FriendManager.FriendDto FriendInfo)
	{
		m_FriendInfo = FriendInfo;
	}
}
