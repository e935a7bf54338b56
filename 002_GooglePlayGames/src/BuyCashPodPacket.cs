using UnityEngine;
using JsonFx.Json;

/// <summary>
/// Delivers a cash product the market has sold. Only a purchase the market reports paid reaches
/// the game server: ModuleManager's billing callback sends it here with the market's receipt, and
/// the server checks the receipt before it gives the product.
/// </summary>
public class BuyCashPodPacket : MonoBehaviour {
	#region Singleton:BuyCashPodPacket
	private static BuyCashPodPacket s_Instance=null;
	public static BuyCashPodPacket instance{get{
			if(BuyCashPodPacket.s_Instance==null){
				BuyCashPodPacket.s_Instance=FindObjectOfType(typeof(BuyCashPodPacket)) as BuyCashPodPacket;
				if (BuyCashPodPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("BuyCashPodPacket");
					BuyCashPodPacket.s_Instance=obj.AddComponent(typeof(BuyCashPodPacket)) as BuyCashPodPacket;
				}
			}
			return BuyCashPodPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		BuyCashPodPacket.s_Instance=null;
	}
	#endregion

	private bool m_bInstantItem = false;
	private int m_iEventInstantItem = 0;
	/// <summary>
	/// Set when the event product of the event shop was delivered, so the shop is searched again
	/// once the purchase alert is confirmed.
	/// </summary>
	private bool m_bRestoreProcess = false;

	void Awake(){
		DontDestroyOnLoad(this);
	}

	private sealed class SendPacket
	{
		public long iCommandTime = 0;
		public int gameIdx = 0;
		public int iStaticCashProductId = 0;
		public string szCurrency = string.Empty;
		public string szReceipt = string.Empty;
	}

	private sealed class ReceivePacket
	{
		public int iErrorCode = 0;
		public string szErrorMsg = string.Empty;
		public int iStaticCashProductId = 0;
		public UserManager.UserDto user = new UserManager.UserDto();
		public ItemManager.ItemInventoryDto itemInventory = new ItemManager.ItemInventoryDto();
	}

	/// <summary>
	/// Sends the paid purchase with the receipt the market gave for it.
	/// </summary>
	public void BuyCashPodSendMessage(int iStaticCashProductId, string szReceipt)
	{
		SendPacket sendData = new SendPacket();
		sendData.iCommandTime = UserManager.instance.GetCommandTime();
		sendData.gameIdx = ModuleManager.instance.GetGameIndex();
		sendData.iStaticCashProductId = iStaticCashProductId;
		sendData.szCurrency = ModuleManager.instance.GetMarketCurrency();
		sendData.szReceipt = szReceipt;

		if(SettingManager.instance.GetPostUse() == false)
		{
			string jsonString = JsonWriter.Serialize(sendData);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.BUY_CASH_PRODUCT, jsonString);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.BUY_CASH_PRODUCT, sendData);
		}

		// As with gem products, an instant product (or one without cash info) refreshes the shop
		// after the purchase alert.
		CashManager.CashProductDto stProduct = CashManager.instance.GetCashInfoItemID(iStaticCashProductId);
		if(stProduct == null || stProduct.bInstant || stProduct.iInstant > 0)
		{
			m_bInstantItem = true;
		}
		m_iEventInstantItem = stProduct != null ? stProduct.iEventType : 0;
	}

	/// <summary>
	/// The shop popup's purchase. A product priced in gems (iGemCost, or else the product's gem
	/// price) is paid with gems at the game server through BuyGemPodPacket. Any other product is
	/// bought at the market like every cash purchase: it is readied with ReadyCashPodPacket, and
	/// only a purchase the market reports paid comes back to BuyCashPodSendMessage.
	/// </summary>
	public void TestBuyCashPodSendMessage(int iStaticCashProductId, int iGemCost)
	{
		CashManager.CashProductDto stProduct = CashManager.instance.GetCashInfoItemID(iStaticCashProductId);
		if(iGemCost == 0 && stProduct != null)
		{
			iGemCost = stProduct.iRealBuyGem;
		}

		if(iGemCost > 0)
		{
			BuyGemPodPacket.instance.BuyGemPodSendMessage(iStaticCashProductId, iGemCost);
			return;
		}

		// One purchase at a time.
		if(ModuleManager.instance.CallDRATADEXInAppResendCheck())
		{
			return;
		}
		ModuleManager.instance.CallDRATADEXInAppResendProcess(true);
		ModuleManager.instance.CallDRATADEXInAppSwitchProcess(true);
		ReadyCashPodPacket.instance.ReadyCashPodPacketSendMessage(iStaticCashProductId);
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

		ModuleManager.instance.CallDRATADEXInAppSwitchProcess(false);
		ModuleManager.instance.CallDRATADEXInAppResendProcess(false);

		if(receivePacket.iErrorCode == 0)
		{
			UserManager.instance.UserInfoValue = receivePacket.user;
			if(receivePacket.itemInventory.item_list.Count > 0)
			{
				ItemManager.instance.SetItemInfoReceiveOnServer(receivePacket.itemInventory);
			}
			if(receivePacket.iStaticCashProductId == ModuleManager.instance.CallDRATADEXEventItemID())
			{
				m_bRestoreProcess = true;
			}
			Game_Ui_Controller.instance.SetUserMaxTurn();
			FriendManager.instance.ViewFriend_Count();
			//인앱 구매 완료
			SysComManager.instance.ViewAlertFrame(8002, SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON, SysComManager.ALERTERROR_TYPE.INAPPERROR);
		}
		else
		{
			SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
		}
	}

	public bool GetInstantItem()
	{
		return m_bInstantItem;
	}

	public void InitInstantItem()
	{
		m_bInstantItem = false;
	}

	/// <summary>
	/// The event type of the product bought last (0 without cash info).
	/// </summary>
	public int GetEventInstantItem()
	{
		return m_iEventInstantItem;
	}

	public bool GetRestorProcess()
	{
		return m_bRestoreProcess;
	}

	public void SetRestoreProcess(bool bRestore)
	{
		m_bRestoreProcess = bRestore;
	}
}
