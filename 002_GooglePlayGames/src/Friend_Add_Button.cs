using UnityEngine;

/// <summary>
/// The card of the user found by the friend search: a click sends that user a friend request,
/// unless the user is a friend already.
/// </summary>
public class Friend_Add_Button : MonoBehaviour
{
	private FriendManager.SearchUserDto m_SearchUser = null;

	void OnClick()
	{
		if (m_SearchUser == null || m_SearchUser.bFriend)
		{
			Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_WARNING, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
			return;
		}

		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONOK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		RequestFriendPacket.instance.RequestFriendPacketSendMessage(m_SearchUser.iUserId);
	}

	public void SetFriendInfo(FriendManager.SearchUserDto SearchUser)
	{
		m_SearchUser = SearchUser;
	}
}
