// Stand-in for the Java class com.galrarex.inapp.InAppPlugin, the market's in-app billing: a
// dollar market (market id 0) with no tax notice, whose store lists no products (no prices), and
// where no purchase is ever paid: a purchase answers result 1 (not paid). Only a test may set a
// paid purchase, with SetPaidPurchaseForTest; nothing else does.
using System.Collections.Generic;
using System.Text.Json;

namespace Android
{
	public class InAppPlugin
	{
		public const int MARKET_ID = 0;
		public const string CURRENCY = "USD";
		public const int RESULT_PAID = 0;
		public const int RESULT_NOT_PAID = 1;

		static readonly Dictionary<string, string> s_dicTestPurchase = new Dictionary<string, string>();

		public bool m_bStarted;

		/// <summary>Test-only: the next purchase of that product is paid, with that receipt.</summary>
		public static void SetPaidPurchaseForTest(string productID, string receipt)
		{
			lock (s_dicTestPurchase) s_dicTestPurchase[productID] = receipt;
		}

		public InAppPlugin(Activity activity) { }

		public int CS_GetMarketID() { return MARKET_ID; }

		public string CS_GetCurrency() { return CURRENCY; }

		/// <summary>The market charges in dollars: no special currency.</summary>
		public int CS_GetSpecialCurrency() { return -1; }

		public string CS_GetTaxDisplay() { return string.Empty; }

		public void CS_InAppStart(string productIDList, string objectName, string methodName)
		{
			m_bStarted = true;
			Dictionary<string, object> reply = new Dictionary<string, object>();
			reply["price_list"] = new object[0];
			UnityPlayer.UnitySendMessage(objectName, methodName, JsonSerializer.Serialize(reply));
		}

		public void CS_InAppEnd() { m_bStarted = false; }

		public void CS_Purchase(string productID, string objectName, string methodName)
		{
			Dictionary<string, object> reply = new Dictionary<string, object>();
			string receipt;
			lock (s_dicTestPurchase)
				if (s_dicTestPurchase.TryGetValue(productID, out receipt)) s_dicTestPurchase.Remove(productID);
			reply["result"] = receipt == null ? RESULT_NOT_PAID : RESULT_PAID;
			reply["pid"] = productID;
			reply["receipt"] = receipt ?? string.Empty;
			UnityPlayer.UnitySendMessage(objectName, methodName, JsonSerializer.Serialize(reply));
		}

		/// <summary>Only a market with its own shop has this page; nothing is shown.</summary>
		public void CS_ShowMarket(int cashTab, int callIndex, int staticCashProductId) { }
	}
}
