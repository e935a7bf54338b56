/*
 * Post item button that applies the stored mail function type to the stored mail; both come from
 * MailInfoSetting and Mail_Func_Type_Setting, and a click uses whatever they last set. Every case
 * other than a full-slot accept that can still buy slots sends the single mail function with the
 * final flag false.
 */
using UnityEngine;
using System.Collections.Generic;

public class Post_Read_Button : MonoBehaviour {

	MailFucPacket.MAIL_FUNC_TYPE m_Mail_Func_Type;
	
	MailManager.MailDto m_MailInfo;
    
	void OnClick()
	{
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
            List<MailManager.MailFunction> mailFunctionList = new List<MailManager.MailFunction>();
            MailManager.MailFunction mailFunction = new MailManager.MailFunction();
            mailFunction.iMailFunctionType = (int)m_Mail_Func_Type;
            mailFunction.iMailId = m_MailInfo.iMailId;
            // For a friend accept, the friend list count minus one is compared with the slot
            // count; e.g. 21 entries and 20 slots gives 20 >= 20, so the slots count as full.
            if(m_Mail_Func_Type == MailFucPacket.MAIL_FUNC_TYPE.FRIEND_ACCEPT && FriendManager.instance.GetFriendList().Count - 1 >= UserManager.instance.UserInfoValue.iFriendSlotNumber)
            {
                // When full and buying slot max is possible, alert 6611 shows that count, the gem
                // cost and item name, and nothing is sent; otherwise the accept request is still
                // sent.
                if(FriendManager.instance.CheckBuySlotMaxPossible())
                    SysComManager.instance.ViewAlertFrame(6611, SysComManager.ALERTPOPUP_TYPE.ALERTTWOBUTTON, SysComManager.ALERTERROR_TYPE.FRIENDMAXSLOT, (FriendManager.instance.GetFriendList().Count - 1).ToString(), FriendManager.instance.GetFriendSlotMaxGemCost().ToString(), FriendManager.instance.GetFriendSlotMaxItemName());
                else
                {
                    mailFunctionList.Add(mailFunction);
                    MailFucPacket.instance.MailFucPacketSendMessage(mailFunctionList, m_Mail_Func_Type, false);
                }
            }
            else
            {
                mailFunctionList.Add(mailFunction);
                MailFucPacket.instance.MailFucPacketSendMessage(mailFunctionList, m_Mail_Func_Type, false);
            }
	}

	public void MailInfoSetting(MailManager.MailDto Mail_info)
	{
		m_MailInfo = Mail_info;
	}

	public void Mail_Func_Type_Setting(MailFucPacket.MAIL_FUNC_TYPE mail_type)
	{
		m_Mail_Func_Type = mail_type;
	}
}
