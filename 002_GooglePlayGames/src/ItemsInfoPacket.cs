/*
 * Requests the full item inventory and records whether the last reply succeeded. Sending clears
 * the success flag. ReceiveMessage either sets the flag and loads the inventory into ItemManager
 * on a zero error code, or shows the error and clears it. Callers poll GetReceiveSuccessFlag, or
 * reset the flag with SetReceiveSuccessFlag, to tell when loading is done.
 */
using UnityEngine;


public class ItemsInfoPacket : MonoBehaviour {

	/// <summary>
	/// False from Awake and after each send until a reply with error code 0 arrives.
	/// </summary>
	private bool m_bReceiveSuccessFlag;

	#region SendPacket
	private class SendPacket
	{
		public long iCommandTime;
	};
	#endregion 
	
	#region ReceivePacket
	class ReceivePacket
	{
		public int iErrorCode;
		public string szErrorMsg = string.Empty;
		
		//유저 정보
		public ItemManager.ItemInventoryDto itemInventory = new ItemManager.ItemInventoryDto();
	};
	#endregion 
	
	
	
	#region Singleton
	
	private static ItemsInfoPacket s_Instance = null;
	public static ItemsInfoPacket instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(ItemsInfoPacket)) as ItemsInfoPacket;
				if (s_Instance == null)
				{
					GameObject container = new GameObject("ItemsInfoPacket");
					s_Instance = container.AddComponent(typeof(ItemsInfoPacket)) as ItemsInfoPacket;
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
		m_bReceiveSuccessFlag = false;
	}
	
	
	//메세지 보내기
	public void ItemsInfoPacketSendMessage()
	{
        SendPacket send_info = new SendPacket();
		send_info.iCommandTime = UserManager.instance.GetCommandTime();
        if(!SettingManager.instance.GetPostUse())
        {
		    string sendJsonString = JsonFx.Json.JsonWriter.Serialize(send_info);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.ITEMSINFO, sendJsonString);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.ITEMSINFO, send_info);
        }
		
		// Cleared on every send, so a true left from an earlier reply is not taken as the result
		// of this request.
		m_bReceiveSuccessFlag = false;
	}
	
	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket recv_info = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		
		if(0 == recv_info.iErrorCode)
		{
			// Unlike the enchant packets, the inventory is loaded even when item_list is empty.
			m_bReceiveSuccessFlag = true;
			
			//API통신으로 불러온 아이템 보관함 정보 셋팅
            ItemManager.instance.SetItemInfoReceiveOnServer(recv_info.itemInventory);
		}
		else
		{
			//에러체크
			SysComManager.instance.ViewErrorCheck(recv_info.iErrorCode);
			
			// Kept false on error, so a caller polling the flag keeps waiting.
			m_bReceiveSuccessFlag = false;
		}
	}
	
	//수신 성공 체크 플래그
	public bool GetReceiveSuccessFlag()
	{
		if(true == m_bReceiveSuccessFlag)
		{
			return true;
		}
	
		return false;
	}
	
	public void SetReceiveSuccessFlag(bool bReceiveSuccessFlag)
	{
        m_bReceiveSuccessFlag = bReceiveSuccessFlag;
	}
}
