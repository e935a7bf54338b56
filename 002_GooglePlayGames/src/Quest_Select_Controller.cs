/*
 * Opens the quest popup for one entry of the quest list when its button is clicked in the NORMAL
 * game state. QuestNumber indexes QuestManager's cached list. The entry's category picks the popup
 * family: main, sub or level (event) quests. The entry's step then picks the start, in-progress or
 * finish variant, and the state switches to QUEST_POPUP. Afterwards, the top and main bars are
 * moved out of view; the main-quest path also hides the bar and post-bar views.
 */
using UnityEngine;
using System.Collections.Generic;

public class Quest_Select_Controller : MonoBehaviour
{
	/// <summary>
	/// Index into QuestManager.GetQuestInfo(); it must be within the list's range, because each
	/// access in OnClick indexes the list directly.
	/// </summary>
	public int QuestNumber;

	/// <summary>
	/// Clicks are handled only in the idle town (NORMAL). In any other state nothing happens.
	/// </summary>
	private void OnClick()
	{
		if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL)
		{
			List<QuestManager.QuestDto> quest_list_cache = QuestManager.instance.GetQuestInfo();

			// Category 0 is a main quest, comparing against QUEST_MODE values cast to int.
			if(quest_list_cache[QuestNumber].iQuestCategory == (int)Popup_UI_Controller.QUEST_MODE.MAIN_QUEST)
			{
				// Entries with a negative static ID do nothing: no popup opens, the state is
				// unchanged, and the bars are left as they are.
				if(quest_list_cache[QuestNumber].iStaticQuestId > -1)
				{
					// Step 0 opens the story frame instead of a quest popup. When the story is
					// tapped, StoryTouch then opens the QUEST_MAIN_START popup.
					if(quest_list_cache[QuestNumber].iQuestStep == (int)Popup_UI_Controller.QUEST_MODE.MAIN_QUEST)
					{
						Popup_UI_Controller.instance.SetViewStoryFrame(quest_list_cache[QuestNumber].iStaticQuestId);
						GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.QUEST_POPUP);
					}
					else if(quest_list_cache[QuestNumber].iQuestStep == (int)Popup_UI_Controller.QUEST_MODE.SUB_QUEST)
					{
						Popup_UI_Controller.instance.Set_Popup_Quest(Popup_UI_Controller.Popup_Mode_Style.QUEST_MAIN_ING, quest_list_cache[QuestNumber].iStaticQuestId);
						GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.QUEST_POPUP);
					}
					else if(quest_list_cache[QuestNumber].iQuestStep == (int)Popup_UI_Controller.QUEST_MODE.EVENT_QUEST)
					{
						Popup_UI_Controller.instance.Set_Popup_Quest(Popup_UI_Controller.Popup_Mode_Style.QUEST_MAIN_FINISH, quest_list_cache[QuestNumber].iStaticQuestId);
						GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.QUEST_POPUP);
					}

					// These bar calls run whenever the static ID is non-negative, even if the step
					// matches none of the three values. In that case, for example with step 3, the
					// bars move but no popup opens and the state stays NORMAL.
					Game_Ui_Controller.instance.TopBar_Up_Button();
					Game_Ui_Controller.instance.LMainBar_Hide();
					Game_Ui_Controller.instance.MainBar_Down_Button();

					// Only the main-quest path hides the bar and post-bar views; the sub and level
					// paths stop after the three bar calls.
					Game_Ui_Controller.instance.SetBarView(false);
					Game_Ui_Controller.instance.SetPostBarView(false);
				}
			}
			else if(quest_list_cache[QuestNumber].iQuestCategory == (int)Popup_UI_Controller.QUEST_MODE.SUB_QUEST)
			{
				if(quest_list_cache[QuestNumber].iStaticQuestId > -1)
				{
					if(quest_list_cache[QuestNumber].iQuestStep == (int)Popup_UI_Controller.QUEST_MODE.MAIN_QUEST)
					{
						// Special sub-quests go to the special popup with the entry's reward coin
						// and reward item ID; the other sub-quests use the plain quest popup. The
						// same split repeats for the in-progress and finish steps.
						if(quest_list_cache[QuestNumber].bSpecial == true)
						Popup_UI_Controller.instance.Set_Popup_Quest_Special(Popup_UI_Controller.Popup_Mode_Style.QUEST_SUB_START, quest_list_cache[QuestNumber].iStaticQuestId, quest_list_cache[QuestNumber].iRewardCoin, quest_list_cache[QuestNumber].iRewardStaticItemId);
						else
							Popup_UI_Controller.instance.Set_Popup_Quest(Popup_UI_Controller.Popup_Mode_Style.QUEST_SUB_START, quest_list_cache[QuestNumber].iStaticQuestId);
						GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.QUEST_POPUP);
					}
					else if(quest_list_cache[QuestNumber].iQuestStep == (int)Popup_UI_Controller.QUEST_MODE.SUB_QUEST)
					{
						if(quest_list_cache[QuestNumber].bSpecial == true)
							Popup_UI_Controller.instance.Set_Popup_Quest_Special(Popup_UI_Controller.Popup_Mode_Style.QUEST_SUB_ING, quest_list_cache[QuestNumber].iStaticQuestId, quest_list_cache[QuestNumber].iRewardCoin, quest_list_cache[QuestNumber].iRewardStaticItemId);
						else
							Popup_UI_Controller.instance.Set_Popup_Quest(Popup_UI_Controller.Popup_Mode_Style.QUEST_SUB_ING, quest_list_cache[QuestNumber].iStaticQuestId);
						GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.QUEST_POPUP);
					}
					else if(quest_list_cache[QuestNumber].iQuestStep == (int)Popup_UI_Controller.QUEST_MODE.EVENT_QUEST)
					{
						if(quest_list_cache[QuestNumber].bSpecial == true)
							Popup_UI_Controller.instance.Set_Popup_Quest_Special(Popup_UI_Controller.Popup_Mode_Style.QUEST_SUB_FINISH, quest_list_cache[QuestNumber].iStaticQuestId, quest_list_cache[QuestNumber].iRewardCoin, quest_list_cache[QuestNumber].iRewardStaticItemId);
						else
							Popup_UI_Controller.instance.Set_Popup_Quest(Popup_UI_Controller.Popup_Mode_Style.QUEST_SUB_FINISH, quest_list_cache[QuestNumber].iStaticQuestId);
						GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.QUEST_POPUP);
					}

					Game_Ui_Controller.instance.TopBar_Up_Button();
					Game_Ui_Controller.instance.LMainBar_Hide();
					Game_Ui_Controller.instance.MainBar_Down_Button();
				}
			}
			else if(quest_list_cache[QuestNumber].iQuestCategory == (int)Popup_UI_Controller.QUEST_MODE.EVENT_QUEST)
			{
				// Category 2 maps the three steps to the QUEST_LEVEL_START, QUEST_LEVEL_ING and
				// QUEST_LEVEL_FINISH popups.
				if(quest_list_cache[QuestNumber].iStaticQuestId > -1)
				{
					if(quest_list_cache[QuestNumber].iQuestStep == (int)Popup_UI_Controller.QUEST_MODE.MAIN_QUEST)
					{
						Popup_UI_Controller.instance.Set_Popup_Quest(Popup_UI_Controller.Popup_Mode_Style.QUEST_LEVEL_START, quest_list_cache[QuestNumber].iStaticQuestId);
						GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.QUEST_POPUP);
					}
					else if(quest_list_cache[QuestNumber].iQuestStep == (int)Popup_UI_Controller.QUEST_MODE.SUB_QUEST)
					{
						Popup_UI_Controller.instance.Set_Popup_Quest(Popup_UI_Controller.Popup_Mode_Style.QUEST_LEVEL_ING, quest_list_cache[QuestNumber].iStaticQuestId);
						GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.QUEST_POPUP);
					}
					else if(quest_list_cache[QuestNumber].iQuestStep == (int)Popup_UI_Controller.QUEST_MODE.EVENT_QUEST)
					{
						Popup_UI_Controller.instance.Set_Popup_Quest(Popup_UI_Controller.Popup_Mode_Style.QUEST_LEVEL_FINISH, quest_list_cache[QuestNumber].iStaticQuestId);
						GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.QUEST_POPUP);
					}

					Game_Ui_Controller.instance.TopBar_Up_Button();
					Game_Ui_Controller.instance.LMainBar_Hide();
					Game_Ui_Controller.instance.MainBar_Down_Button();
				}
			}
		}
	}
}
