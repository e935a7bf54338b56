/*
 * Handles a click on a sub-quest purchase button. Set_QuestSub_ID, and for special quests
 * Set_Special_Quest, must configure the button before OnClick runs. OnClick compares the player's
 * coins with the quest price and counts active sub-quests, then opens a purchase, limit or
 * coin-shortage popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestSub_Buy_Controller : MonoBehaviour
{
	private int		Quest_ID;
	private bool	bSpecial;
	private int		iRewardCoin;
	private int		iRewardItemID;

	private void OnClick()
	{
		int iCoin = Game_Ui_Controller.instance.GetCoin();

		// The cached sub-quest info is used directly, so Quest_ID must match an entry that
		// FindQuestSubCacheInfo returns.
		int iPrice = QuestManager.instance.FindQuestSubCacheInfo(Quest_ID).iQuestPrice;

		int iCount = 0;

		List<QuestManager.QuestDto> quest_list = QuestManager.instance.GetQuestInfo();

		// Starts at index 1, so entry 0 is never counted. Only sub-quest entries with a
		// non-negative static ID add to iCount.
		for(int i = 1; i < quest_list.Count; i++)
		{
			if(quest_list[i].iQuestCategory == (int)Popup_UI_Controller.QUEST_MODE.SUB_QUEST && 
				quest_list[i].iStaticQuestId > -1)
			{
				iCount++;
			}
		}

		// Coins are checked first: a player who is short gets COIN_SHORTAGE whatever iCount is.
		// For example, 500 coins, a price of 300 and iCount 3 gives SUB_QUEST_NO_BUY.
		if(iCoin >= iPrice)
		{
			if(iCount >= 3)
				Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.SUB_QUEST_NO_BUY, 0);
			else if(bSpecial)
				Popup_UI_Controller.instance.Set_Popup_Quest_Special(Popup_UI_Controller.Popup_Mode_Style.QUEST_SUB_BUY, Quest_ID, iRewardCoin, iRewardItemID);
			else
				Popup_UI_Controller.instance.Set_Popup_Quest(Popup_UI_Controller.Popup_Mode_Style.QUEST_SUB_BUY, Quest_ID);
		}
		else
			Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE, 0);
	}

	public void Set_QuestSub_ID(int QuestID)
	{
		Quest_ID = QuestID;
	}

	/// <summary>
	/// bSpecial is only ever set to true here, so once marked, this button stays special for its
	/// lifetime.
	/// </summary>
	public void Set_Special_Quest(int RewardCoin , int RewardItemid)
	{
		bSpecial = true;
		iRewardCoin = RewardCoin;
		iRewardItemID = RewardItemid;
	}
}
