/*
 * On click asks for one stored present mail to be read, sending a single READ mail function for
 * its mail ID with the final flag true.
 */
using UnityEngine;
using System.Collections.Generic;

public class Friend_Present_Get_Button : MonoBehaviour {

    MailManager.MailDto m_MailInfo;

	void OnClick()
	{
		//포스트 -> 선물 -> 개별 선물받기
		List<MailManager.MailFunction> mailFunctionList = new List<MailManager.MailFunction>();
		MailManager.MailFunction mailFunction = new MailManager.MailFunction();
		mailFunction.iMailFunctionType = (int)MailFucPacket.MAIL_FUNC_TYPE.READ;
		mailFunction.iMailId = m_MailInfo.iMailId;
		mailFunctionList.Add(mailFunction);
		MailFucPacket.instance.MailFucPacketSendMessage(mailFunctionList,MailFucPacket.MAIL_FUNC_TYPE.READ, true);
	}
    public void SetMailInfo(MailManager.MailDto Mail_info)
    {
        m_MailInfo = Mail_info;
    }
}
