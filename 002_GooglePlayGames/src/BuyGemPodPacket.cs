/*
 * Sends a gem-product purchase request to the server and applies the server's reply. One component
 * is found in the scene or created on first access, and it survives scene loads.
 * BuyGemPodSendMessage switches two in-app processes on, queues the request and records whether
 * the product counts as instant. ReceiveMessage switches the processes off and, on error code 0,
 * replaces the user's info. The instant flag stays set until InitInstantItem clears it.
 */
using UnityEngine;
public class BuyGemPodPacket : MonoBehaviour 
{
	/// <summary>
	/// 송신패킷
	/// </summary>	
	private class SendPacket
	{
		public long iCommandTime  = 0;
		public int  gameIdx 			= 0;
		public int iStaticCashProductId = 0;
		public int iGemCost = 0;
	}
	/// <summary>
	/// 수신패킷
	/// </summary>	
	private class ReceivePacket
	{
		public int iErrorCode  = 0;
		public int iStaticCashProductId = 0;
		public UserManager.UserDto user = new UserManager.UserDto();
	}
	private bool m_bReceiveSuccessFlag = false;
	private bool m_bInstantItem = false;

	//-------------------------싱글톤--------------------
    private static BuyGemPodPacket s_Instance = null;
	public static BuyGemPodPacket instance
	{ 
		get 
		{
			// A component already in the scene is reused; a new GameObject is created only when
			// none exists.
			if( s_Instance == null )
			{
				s_Instance = FindObjectOfType( typeof(BuyGemPodPacket) ) as BuyGemPodPacket ;
			
				if ( s_Instance == null )
				{
					GameObject obj = new GameObject ("BuyGemPodPacket");
					s_Instance = obj.AddComponent (typeof(BuyGemPodPacket)) as BuyGemPodPacket;
				}
			}
			return s_Instance ;
		}
	}

	/// <summary>
    /// An Method to Clear when application is shutdown
    /// </summary>
    void OnApplicationQuit()
    {
        // Nulling the cache makes the next access search the scene again.
        s_Instance = null;
    }
	/// <summary>
    /// DontDestroy
    /// </summary>
	void Awake()
	{
		DontDestroyOnLoad(this);
		m_bReceiveSuccessFlag = false;
	}
	/// <summary>
	/// 젬 상품 구매 송신
	/// </summary>
	public void BuyGemPodSendMessage(int _iStaticCashProductId, int _iGemCost)
	{
		SendPacket sendPacket= new SendPacket();
		sendPacket.iCommandTime = UserManager.instance.GetCommandTime();
		sendPacket.gameIdx   = ModuleManager.instance.GetGameIndex();
		sendPacket.iStaticCashProductId = _iStaticCashProductId;
		sendPacket.iGemCost = _iGemCost;
		// Both processes stay on until ReceiveMessage turns them off, which it does on success and
		// on failure.
		ModuleManager.instance.CallDRATADEXInAppSwitchProcess(true);
		ModuleManager.instance.CallDRATADEXInAppResendProcess(true);
		// When post is not used the packet is sent as a JSON string; otherwise the packet object
		// itself is queued.
		if(SettingManager.instance.GetPostUse() == false)
		{
			string jsonStr = JsonFx.Json.JsonWriter.Serialize(sendPacket);
			NetProcManager.instance.addInterruptPacket(
				NetProcManager.NetMessageType.BUY_GEM_PRODUCT,
				jsonStr
			);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(
				NetProcManager.NetMessageType.BUY_GEM_PRODUCT,
				sendPacket
			);			
		}
		// The product is instant if its catalog entry has bInstant true or iInstant above zero, so
		// iInstant 3 sets the flag.
		if(CashManager.instance.GetCashInfoItemID(_iStaticCashProductId) != null)
		{
			if(CashManager.instance.GetCashInfoItemID(_iStaticCashProductId).bInstant == true)
			{
				m_bInstantItem = true;
			}
			if(CashManager.instance.GetCashInfoItemID(_iStaticCashProductId).iInstant > 0)
			{
				m_bInstantItem = true;
			}
		}
		// Both checks are the same, so the flag is also set when the id has no catalog entry.
		if(CashManager.instance.GetCashInfoItemID(_iStaticCashProductId) == null
			&& CashManager.instance.GetCashInfoItemID(_iStaticCashProductId) == null)
		{
			m_bInstantItem = true;
		}

		m_bReceiveSuccessFlag = false;
	}
	
	/// <summary>
	/// 서버에서 받은 JSON문자열
	/// </summary>	
	public void ReceiveMessage( string strMessage)
	{
		ReceivePacket receivePacket = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		// Error code 0 means success, and the returned user object replaces the current user info
		// as a whole.
		if(receivePacket.iErrorCode == 0)
		{
			//인앱 구매 완료
			SysComManager.instance.ViewAlertFrame(8002, SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON, SysComManager.ALERTERROR_TYPE.INAPPERROR);
			UserManager.instance.UserInfoValue = receivePacket.user;
			ModuleManager.instance.CallDRATADEXInAppSwitchProcess(false);
			ModuleManager.instance.CallDRATADEXInAppResendProcess(false);
			Game_Ui_Controller.instance.SetUserMaxTurn();
			FriendManager.instance.ViewFriend_Count();
		}
		else
		{
			ModuleManager.instance.CallDRATADEXInAppSwitchProcess(false);
			ModuleManager.instance.CallDRATADEXInAppResendProcess(false);
			// Code 10010 is the only error that shows an alert; other non-zero codes show nothing.
			if(receivePacket.iErrorCode == 10010)//가격 부당
			{
				SysComManager.instance.ViewAlertFrame(8021, SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON, SysComManager.ALERTERROR_TYPE.INAPPERROR);
			}
		}
	}
	public bool GetInstantItem()
	{
		return m_bInstantItem;
	}
	/// <summary>
	/// This is the only place that clears the flag set by BuyGemPodSendMessage.
	/// </summary>
	public void InitInstantItem()
	{
		m_bInstantItem = false;
	}
}
