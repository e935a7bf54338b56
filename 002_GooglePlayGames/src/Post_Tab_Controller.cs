/*
 * Switches the post screen between the present and message tabs. A click destroys current cards,
 * resets the post scroll, records the tab in MailManager, builds the matching scroll frame and
 * sets VIEW_POST. It then restyles the post frame's children: the chosen tab title turns green and
 * the other white, and either the get-all button or its off version is shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class Post_Tab_Controller : MonoBehaviour {

	public MailManager.POST_TAB m_Post_Tab;
	void OnClick()
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay (Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_CATEGORYCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		Total_Scroll_Manager.instance.Destroy_Card();
		Game_Ui_Controller.instance.Reset_Post_Scroll();
		MailManager.instance.SetPostTab(m_Post_Tab);
		if (m_Post_Tab == MailManager.POST_TAB.POST_PRESENT)
		{
			Total_Scroll_Manager.instance.Create_Post_Present_Scroll_Frame();
		}
		else
		{
			Total_Scroll_Manager.instance.Create_Post_Scroll_Frame();
		}
		GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_POST);
		
		GameObject Post_FrameObj = MailManager.instance.GetPostFrame();
		
		// Restyling is skipped when MailManager has no post frame.
		if (Post_FrameObj != null)
		{
			// Green highlight for the selected tab title; the unselected title is white.
			Color m_select_color = new Color(0.54f, 0.89f, 0f, 1f);

			// The true argument includes inactive children, so a hidden get-all button can be
			// found and switched back on.
			Transform[] children = Post_FrameObj.GetComponentsInChildren<Transform>(true);
			foreach (Transform child in children)
			{
				if (child.name == "_Title1")
				{
					if (m_Post_Tab == MailManager.POST_TAB.POST_PRESENT)
					{
						child.GetComponent<UILabel>().color = m_select_color;
					}
					else
					{
						child.GetComponent<UILabel>().color = Color.white;
					}
				}

				if (child.name == "_Title2")
				{
					if (m_Post_Tab == MailManager.POST_TAB.POST_MESSAGE)
					{
						child.GetComponent<UILabel>().color = m_select_color;
					}
					else
					{
						child.GetComponent<UILabel>().color = Color.white;
					}
				}
                // On the present tab, bt_get_all shows only when present mails exist and
                // bt_get_all_off only when none do; on the message tab both are hidden. E.g. 0
                // present mails shows the off button.
                if (child.name == "bt_get_all")
                {
                    if (m_Post_Tab == MailManager.POST_TAB.POST_PRESENT)
                    {
                        List<MailManager.MailDto> Mail_list = MailManager.instance.GetPresentMailList();
                        if (Mail_list.Count > 0)
                        {
                            child.gameObject.SetActive(true);
                        }
                        else
                        {
                            child.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        child.gameObject.SetActive(false);
                    }
                }
                if (child.name == "bt_get_all_off")
                {
                    if (m_Post_Tab == MailManager.POST_TAB.POST_PRESENT)
                    {
                        List<MailManager.MailDto> Mail_list = MailManager.instance.GetPresentMailList();
                        if (Mail_list.Count > 0)
                        {
                            child.gameObject.SetActive(false);
                        }
                        else
                        {
                            child.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        child.gameObject.SetActive(false);
                    }
                }
                // Localize
                if (child.name == "_get_all")
                    LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_BUTTON_ALL_GET);
			}
		}
	}
}
