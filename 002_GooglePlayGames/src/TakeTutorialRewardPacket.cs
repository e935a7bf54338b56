/*
 * Reports a tutorial's status to the server and reacts when the reply succeeds.
 * TakeTutorialRewardSendMessage stores the tutorial id and status it sent. ReceiveMessage uses
 * that pair to pick what follows. Status 1 shows the tutorial-end notice. Status 2 clears the
 * tutorial type and re-sends the enchant entry request in update mode.
 */
using UnityEngine;

public class TakeTutorialRewardPacket : MonoBehaviour {
    /// <summary>
    /// Copies of the last values sent; the reply carries only an error code, so ReceiveMessage
    /// branches on these, and a second send before the reply overwrites them.
    /// </summary>
    int m_iTutorialStatus;
    int m_iStaticTutorialId;

	#region SendPacket
	private class SendPacket
	{
		public long iCommandTime;
        public int iStaticTutorialId;
        public int iTutorialStatus;
	};
	#endregion 
	
	#region ReceivePacket
	class ReceivePacket
	{
        public int iErrorCode;
	};
	#endregion 
	
	
	#region Singleton
	
	private static TakeTutorialRewardPacket s_Instance = null;
	public static TakeTutorialRewardPacket instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(TakeTutorialRewardPacket)) as TakeTutorialRewardPacket;
				if (s_Instance == null)
				{
					GameObject container = new GameObject("TakeTutorialRewardPacket");
					s_Instance = container.AddComponent(typeof(TakeTutorialRewardPacket)) as TakeTutorialRewardPacket;
				}
			}
			return s_Instance;
		}
	}
	
	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	#endregion
	
	void Awake()
	{
		DontDestroyOnLoad(this);
	}
	
    
	//튜토리얼 보상 받기
	public void TakeTutorialRewardSendMessage(int _iStaticTutorialId, int _iTutorialStatus = 2)
	{
		SendPacket send_info = new SendPacket();
		send_info.iCommandTime = UserManager.instance.GetCommandTime();
        send_info.iStaticTutorialId = _iStaticTutorialId;
        send_info.iTutorialStatus = _iTutorialStatus;

        // Stored before queuing, so the reply handler knows which tutorial and status it is
        // answering.
        m_iTutorialStatus = _iTutorialStatus;
        m_iStaticTutorialId = _iStaticTutorialId;

        if (!SettingManager.instance.GetPostUse())
        {
		    string sendJsonString = JsonFx.Json.JsonWriter.Serialize(send_info);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.TAKE_TUTORIAL_REWARD, sendJsonString);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.TAKE_TUTORIAL_REWARD, send_info);
        }
	}
	
	//수신 메세지
	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket recv_info = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);

        if (0 == recv_info.iErrorCode)
        {
            // Ids 1 and 2 are the ones ComeInEnchantItemPacket sends; any other pair, such as id 3
            // or status 0, does nothing after a successful reply.
            if (m_iStaticTutorialId == 1 && m_iTutorialStatus == 1)
            {
                Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.ITEM_ENCHANT_TUTORIAL_END, 0);
            }
            else if (m_iStaticTutorialId == 1 && m_iTutorialStatus == 2)
            {
                ItemEnchantManager.instance.SetTutorialType(TutorialQuickInfo.TUTORIAL_TYPE.NONE);
                // null keeps the building stored in ComeInEnchantItemPacket, and true, true sends
                // in update mode so its reply moves to the loading state.
                ComeInEnchantItemPacket.instance.ComeInEnchantItemSendMessage(null, true, true);
            }
            else if (m_iStaticTutorialId == 2 && m_iTutorialStatus == 2)
            {
                // Same follow-up as tutorial 1 with status 2: type cleared first, so the entry
                // reply starts from NONE before choosing again.
                ItemEnchantManager.instance.SetTutorialType(TutorialQuickInfo.TUTORIAL_TYPE.NONE);
                ComeInEnchantItemPacket.instance.ComeInEnchantItemSendMessage(null, true, true);
            }
            else if (m_iStaticTutorialId == 2 && m_iTutorialStatus == 1)
            {
                Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.ITEM_ENCHANT_TUTORIAL_END, 0);
            }
        }
        else
        {
            SysComManager.instance.ViewErrorCheck(recv_info.iErrorCode);
        }
	}

}
