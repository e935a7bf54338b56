/*
 * Sends one present mail to every friend whose gift cooldown has run out, then shows a blocking
 * object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Friend_Present_All_Send_Button : MonoBehaviour
{
    public GameObject m_Present_Block;
    void OnClick()
    {
        List<FriendManager.FriendDto> Friend_list = FriendManager.instance.GetFriendList();
        ArrayList Present_Friend_list = new ArrayList();
        for (int iCount = 0; iCount < Friend_list.Count; iCount++)
        {
            // Remaining cooldown is iGiftOffExpireDate minus command time; e.g. expiry 1000 at
            // time 1200 gives -200, which qualifies. Entries with bOwner true are skipped.
            long Present_Over_Time = Friend_list[iCount].iGiftOffExpireDate - UserManager.instance.GetCommandTime();
            if (Present_Over_Time <=0 && Friend_list[iCount].bOwner == false)
                Present_Friend_list.Add(Friend_list[iCount].iUserId);
        }
        // With no eligible friend nothing is sent and the block stays as it was.
        if (Present_Friend_list.Count > 0)
        {
			SendMailPacket.instance.SendMailPacketSendMessage(Present_Friend_list, LocalizeManager.instance.GetLocalTextLanguage( String_Define.T_String.TB_FRIEND_PRESENT_GET));
            m_Present_Block.gameObject.SetActive(true);
        }
    }
}
