using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A friend slot of the invite list: a click picks the friend for the next invite, or unpicks
/// them, and shows the slot's check box accordingly. A friend invited already cannot be picked.
/// </summary>
public class Friend_Add_Check_Button : MonoBehaviour
{
	private DRATADEXHub2Manager.FriendDataInfo m_FriendInfo = null;

	void OnClick()
	{
		if (m_FriendInfo == null)
			return;

		List<FriendManager.InviteFriendDto> InvitedList = FriendManager.instance.GetFriendInviteList();
		for (int i = 0; i < InvitedList.Count; i++)
		{
			if (InvitedList[i].szInviteFriendUid == m_FriendInfo.strSocialUID)
			{
				Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_WARNING, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
				return;
			}
		}

		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		bool bChecked = FriendManager.instance.SetAddFriendCheck(m_FriendInfo);

		// The check box is the one the invite card keeps for this slot.
		for (Transform trans = transform.parent; trans != null; trans = trans.parent)
		{
			Friend_Invite_Card InviteCard = trans.GetComponent<Friend_Invite_Card>();
			if (InviteCard == null)
				continue;

			if (InviteCard.m_Friend_Slot1 == gameObject)	InviteCard.m_Slot1_Friend_Check_Box.SetActive(bChecked);
			if (InviteCard.m_Friend_Slot2 == gameObject)	InviteCard.m_Slot2_Friend_Check_Box.SetActive(bChecked);
			if (InviteCard.m_Friend_Slot3 == gameObject)	InviteCard.m_Slot3_Friend_Check_Box.SetActive(bChecked);
			break;
		}
	}

	public void SetFriendInfo(DRATADEXHub2Manager.FriendDataInfo FriendInfo)
	{
		m_FriendInfo = FriendInfo;
	}
}
