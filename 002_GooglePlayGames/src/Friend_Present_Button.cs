/*
 * Sends a present mail to the one stored friend on click, only when the send flag is true; the
 * flag starts false and is set and read from outside.
 */
using UnityEngine;
using System.Collections;

public class Friend_Present_Button : MonoBehaviour {

    FriendManager.FriendDto m_Friend_Info;
    bool m_Present_Send_Flag = false;

	void OnClick()
	{
        if (m_Present_Send_Flag)
        {
            // The mail packet takes a list, so the single user ID is wrapped in an ArrayList.
            ArrayList Present_Friend_list = new ArrayList();
            Present_Friend_list.Add(m_Friend_Info.iUserId);
			SendMailPacket.instance.SendMailPacketSendMessage(Present_Friend_list, LocalizeManager.instance.GetLocalTextLanguage( String_Define.T_String.TB_FRIEND_PRESENT_GET));
        }
	}

    public void SetFriendInfo(FriendManager.FriendDto FriendInfo)
    {
        m_Friend_Info = FriendInfo;
    }

    public void Set_Present_Send_Flag(bool flag)
    {
        m_Present_Send_Flag = flag;
    }

    public bool Get_Present_Send_Flag()
    {
        return m_Present_Send_Flag;
    }
}
