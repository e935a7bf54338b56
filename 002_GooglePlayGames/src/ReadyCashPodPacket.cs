/*
 * Sends a ready-to-buy request for one cash product and, on the reply, either starts the market
 * purchase with the product id and the order id (szPid) the server returned, or winds the module's
 * in-app flow down and shows the error. The send builds a SendPacket from the user's command time,
 * the module's game index and the market currency. It queues the packet as JSON text, or as the
 * object itself when the POST transport is on. The component is a singleton, found in the scene or
 * created on first use, and kept across scene loads.
 */
using UnityEngine;

/// <summary>
/// First step of an in-app purchase: the server opens an order for the cash product, then the
/// market purchase starts. The product counts as bought only when the market reports it paid and
/// BuyCashPodPacket hands the receipt to the server.
/// </summary>
public class ReadyCashPodPacket : MonoBehaviour {
	#region Singleton:ReadyCashPodPacket
	private static ReadyCashPodPacket s_Instance=null;
	/// <summary>
	/// Looks for an existing component in the scene first, so a copy placed in a scene is reused;
	/// only when none exists is a new GameObject made to hold one.
	/// </summary>
	public static ReadyCashPodPacket instance{get{
			if(ReadyCashPodPacket.s_Instance==null){
				ReadyCashPodPacket.s_Instance=FindObjectOfType(typeof(ReadyCashPodPacket)) as ReadyCashPodPacket;
				if (ReadyCashPodPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("ReadyCashPodPacket");
					ReadyCashPodPacket.s_Instance=obj.AddComponent(typeof(ReadyCashPodPacket)) as ReadyCashPodPacket;
				}
			}
			return ReadyCashPodPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		ReadyCashPodPacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	class SendPacket
	{
		public long iCommandTime;
		public int gameIdx;
		public int iStaticCashProductId;
		public string szCurrency;
	}

	public void ReadyCashPodPacketSendMessage(int iStaticCashProductId)
	{
		SendPacket Msgpkt = new SendPacket();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		Msgpkt.gameIdx = ModuleManager.instance.GetGameIndex();
		Msgpkt.iStaticCashProductId = iStaticCashProductId;
		Msgpkt.szCurrency = ModuleManager.instance.GetMarketCurrency();
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize(Msgpkt);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.READY_BUY_CASH_PRODUCT, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.READY_BUY_CASH_PRODUCT, Msgpkt);
		}
	}

	class ReceivePacket
	{
		public int iErrorCode;
		public int iStaticCashProductId;
		public string szPid;
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		if (Msgpkt.iErrorCode == 0) {
			ModuleManager.instance.CallDRATADEXInAppPurchase(Msgpkt.iStaticCashProductId, Msgpkt.szPid);
		}else{
			// The purchase call above is skipped on this branch, so the module's switch and resend
			// flags are set false and its in-app flow is ended before the error code is shown.
			ModuleManager.instance.CallDRATADEXInAppSwitchProcess(false);
			ModuleManager.instance.CallDRATADEXInAppResendProcess(false);
			ModuleManager.instance.CallDRATADEXInAppEnd();
			SysComManager.instance.ViewErrorCheck(Msgpkt.iErrorCode);
		}
	}
}
