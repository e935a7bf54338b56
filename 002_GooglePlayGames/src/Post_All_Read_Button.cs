/*
 * Asks for every present mail to be read in one packet, building one READ mail function per mail
 * in MailManager's present list and sending them together with the final flag true.
 */
using UnityEngine;
using System.Collections.Generic;

public class Post_All_Read_Button : MonoBehaviour
{
    void OnClick()
    {
        //갯수 만큼 메일 모두 읽게끔 만든다. 
        List<MailManager.MailFunction> mailFunctionList = new List<MailManager.MailFunction>();
        List<MailManager.MailDto> Mail_list = MailManager.instance.GetPresentMailList();
        // An empty present list sends nothing; e.g. three present mails give one packet with three
        // READ entries.
        if (Mail_list.Count > 0)
        {
            for (int iCount = 0; iCount < Mail_list.Count; iCount++)
            {
                MailManager.MailFunction mailFunction = new MailManager.MailFunction();
                mailFunction.iMailFunctionType = (int)MailFucPacket.MAIL_FUNC_TYPE.READ;
                mailFunction.iMailId = Mail_list[iCount].iMailId;
                mailFunctionList.Add(mailFunction);
            }
            MailFucPacket.instance.MailFucPacketSendMessage(mailFunctionList, MailFucPacket.MAIL_FUNC_TYPE.READ, true);
        }
    }
}
