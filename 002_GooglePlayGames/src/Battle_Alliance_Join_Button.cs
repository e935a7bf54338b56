using UnityEngine;

/// <summary>
/// "Yes" of the invitation to take the battle's ally as a friend: sends the friend request to the
/// ally's owner.
/// </summary>
public class Battle_Alliance_Join_Button : MonoBehaviour
{
	private long m_lAllianceUserId;

	void OnClick()
	{
		if (m_lAllianceUserId == 0)
			return;

		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONOK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		RequestFriendPacket.instance.RequestFriendPacketSendMessage(m_lAllianceUserId);
	}

	public void Set_Alliance_User_ID(long lUserId)
	{
		m_lAllianceUserId = lUserId;
	}
}
