using UnityEngine;

/// <summary>
/// A stage card of the story map's stage list; a touch selects the stage and opens its start popup,
/// whose OK reads the stage id as the popup's long number.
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
		StoryMapManager.instance.SetStoryStageType(m_eStageType);
		StoryManager.instance.SelectStageNumber(m_iStaticStageId);
		Popup_UI_Controller.instance.Set_New_Popup(gameObject, Popup_UI_Controller.Popup_Mode_Style.STORY_INIT, m_iStaticStageId, 0, m_iStaticStageId);
	}
}
