using UnityEngine;

/// <summary>
/// The ally list of the arena team setting; the same list as the story setting's, drawn with the
/// cards' arena script.
/// </summary>
public class Setting_Friend_Arena_Scroll_Grid : Setting_Friend_Scroll_Grid
{
	protected override void SetCardEntry(GameObject objCard, int iEntry)
	{
		objCard.GetComponent<Card_Resize>().GetCardFrame().GetComponent<Hero_Card>().SetSettingArenaFriendInfo(m_FriendList[iEntry], FriendEquipCheck(m_FriendList[iEntry]));
	}
}
