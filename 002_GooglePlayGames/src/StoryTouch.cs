/*
 * Closes the story view when it is tapped. It hides the alpha touch button and the story frame and
 * destroys the current popup card. Then it opens the QUEST_MAIN_START popup for the static number
 * read from Popup_UI_Controller.
 */
using UnityEngine;

public class StoryTouch : MonoBehaviour
{
	public GameObject StoryAlphaTouchButton;
	public GameObject StoryFrame;

	private void OnClick()
	{
		int iStaticNumber = Popup_UI_Controller.instance.GetStaticNumber();

		if(iStaticNumber != 1)
		{
			StoryAlphaTouchButton.gameObject.SetActiveRecursively(false);
			StoryFrame.gameObject.SetActiveRecursively(false);

			Ui_Link.instance.Destroy_Popup_Card();
		}
		else
		{
			StoryAlphaTouchButton.gameObject.SetActiveRecursively(false);
			StoryFrame.gameObject.SetActiveRecursively(false);
			Ui_Link.instance.Destroy_Popup_Card();
		}

		// The old card is destroyed first, so the quest popup is the only card left after the tap.
		Popup_UI_Controller.instance.Set_Popup_Quest(Popup_UI_Controller.Popup_Mode_Style.QUEST_MAIN_START, iStaticNumber);
	}
}
