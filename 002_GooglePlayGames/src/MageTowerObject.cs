using UnityEngine;

/// <summary>
/// The mage tower (type 11): it opens the skill menu and carries the mark shown while skill points
/// are left to spend.
/// </summary>
public class MageTowerObject : BaseBuildObject
{
	private bool m_bReadyNewSkill;

	public override void InitBuildObject(BuildingManager.BuildingDto stBuilding)
	{
		base.InitBuildObject(stBuilding);
		SetReadyNewSkillFlag(SkillPointCheck() > 0);
	}

	/// <summary>
	/// Points the user's level gives (tb_user_level iUserskillPoint) less the points put into skills.
	/// </summary>
	public int SkillPointCheck()
	{
		int iLevel = UserManager.instance.UserInfoValue.iUserLevel;
		int iPoint = TableManager.instance.GetUserLevelTableList()[iLevel - 1].iUserskillPoint;

		foreach(SkillTreeUserManager.SkillDto stSkill in SkillTreeUserManager.instance.GetSkillInventoryInfo().skill_list)
		{
			iPoint -= stSkill.iSkillPoint;
		}
		return iPoint;
	}

	/// <summary>
	/// Shows or hides the tower's "ReadyNewSkill" mark.
	/// </summary>
	public void SetReadyNewSkillFlag(bool bReady)
	{
		m_bReadyNewSkill = bReady;

		foreach(Transform transChild in GetComponentsInChildren<Transform>(true))
		{
			if(transChild.name == "ReadyNewSkill")
			{
				transChild.gameObject.SetActive(bReady);
			}
		}
	}

	public bool GetReadyNewSkillFlag()
	{
		return m_bReadyNewSkill;
	}

	public override void OnClick()
	{
		if(GameStateManager.instance.GetGameState() != GameStateManager.GAME_STATE.NORMAL)
		{
			base.OnClick();
			return;
		}

		Game_Ui_Controller.instance.Set_Open_In_Menu_Bar((int)Game_Ui_Controller.SCROLL_TYPE.MENU_SKILL);
	}
}
