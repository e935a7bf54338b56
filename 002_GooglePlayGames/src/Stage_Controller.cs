using UnityEngine;

/// <summary>
/// A stage card of the story map's stage list; a touch selects the stage and opens its start popup,
/// whose OK reads the stage id as the popup's long number, and the allies for its team are asked
/// for. A locked card tells why instead: a hero
/// battle above the player's level, a story stage not reached yet.
/// </summary>
public class Stage_Controller : MonoBehaviour
{
	private int m_iStaticStageId;
	private StoryMapManager.STORY_STAGE_TYPE m_eStageType;

	public void SetStageInfo(int iStaticStageId, StoryMapManager.STORY_STAGE_TYPE eStageType)
	{
		m_iStaticStageId = iStaticStageId;
		m_eStageType = eStageType;
	}

	public void OnClick()
	{
		if(IsLocked())
		{
			GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);
			if(m_eStageType == StoryMapManager.STORY_STAGE_TYPE.HERO_MODE)
				Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.STORY_HERO_BATTLE_LOW_LEVEL, m_iStaticStageId);
			else
				Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.NOT_OPEN_STAGE_NODE, m_iStaticStageId);
			return;
		}

		StoryMapManager.instance.SetStoryStageType(m_eStageType);
		StoryManager.instance.SelectStageNumber(m_iStaticStageId);
		Popup_UI_Controller.instance.Set_New_Popup(gameObject, Popup_UI_Controller.Popup_Mode_Style.STORY_INIT, m_iStaticStageId, 0, m_iStaticStageId);
		// The allies the team setting offers: friends and adventurers.
		FriendListPacket.instance.FriendListPacketSendMessage(true);
	}

	/// <summary>
	/// The card's info button: the stage info frame over the list shows the stage, its enemy, its
	/// energy cost and the exp it pays; StoryInfoBack (its button, or the back key) closes it and
	/// brings the list's bars back.
	/// </summary>
	public void OpenStageInfo()
	{
		GameObject objInfo = Ui_Link.instance.m_Scenario_Stage_Info_Frame;
		objInfo.SetActive(true);
		Ui_Link.instance.m_Scenario_Scroll_Back.SetActive(false);
		Ui_Link.instance.m_Scenario_Back_Button.SetActive(false);
		Ui_Link.instance.m_Scenario_Top_Button.SetActive(false);
		StoryMapManager.instance.SetGameTip(false);
		GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_STORY_STAGE);
		AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.STAGEINFO);

		StoryStageTable stStage = TableManager.instance.GetStoryStageTableOnStaticId(m_iStaticStageId);
		StoryManager.StageEventDto stEvent = StoryManager.instance.GetStageEventOnStaticId(m_iStaticStageId);
		foreach(Transform child in objInfo.GetComponentsInChildren<Transform>(true))
		{
			if(child.name == "_name")
				child.GetComponent<UILabel>().text = (m_eStageType == StoryMapManager.STORY_STAGE_TYPE.STORY_MODE) ? stStage.iNode + "-" + (m_iStaticStageId % 100) + "  " + stStage.szTitle : stEvent.szTitle;
			if(child.name == "_enemy")
				child.GetComponent<UILabel>().text = (m_eStageType == StoryMapManager.STORY_STAGE_TYPE.STORY_MODE) ? stStage.szVSname : string.Empty;
			if(child.name == "_Mana")
				child.GetComponent<UILabel>().text = "*" + ((m_eStageType == StoryMapManager.STORY_STAGE_TYPE.STORY_MODE) ? stStage.iManaCost : stEvent.iManaCost);
			if(child.name == "_reward")
			{
				foreach(Transform box in child)
					Destroy(box.gameObject);
				if(m_eStageType == StoryMapManager.STORY_STAGE_TYPE.STORY_MODE)
					Popup_UI_Controller.instance.Quest_Reward_Setting(child.gameObject, TreasureManager.REWARDTYPE.REWARD_EXP, stStage.iRewardExp);
			}
		}
	}

	/// <summary>
	/// The card's lock, as the stage list set it.
	/// </summary>
	bool IsLocked()
	{
		foreach(Transform child in GetComponentsInChildren<Transform>(true))
		{
			if(child.name == "lock")
				return child.gameObject.activeSelf;
		}
		return false;
	}
}
