using UnityEngine;

/// <summary>
/// Bridge to the in-app billing plugin of the market this build is made for. Product prices and
/// purchase results come back as JSON through the callbacks given.
/// </summary>
public class DRATADEXInAppPlugin : DRATADEXCommonPluginInterface
{
	private AndroidJavaObject m_InApp;

	public DRATADEXInAppPlugin()
	{
		m_InApp = CreatePlugin("com.galrarex.inapp.InAppPlugin");
	}

	public int getMarketID()
	{
		return m_InApp.Call<int>("CS_GetMarketID");
	}

	/// <summary>
	/// The market's currency code, e.g. "USD", "KRW", or "LEB" for the market's own coin.
	/// </summary>
	public string getCurrency()
	{
		return m_InApp.Call<string>("CS_GetCurrency");
	}

	/// <summary>
	/// The local currency a dollar market charges in: 0 won, 1 yen, any other value none.
	/// </summary>
	public int getSpecialCurrency()
	{
		return m_InApp.Call<int>("CS_GetSpecialCurrency");
	}

	/// <summary>
	/// The tax notice the market requires after a price, empty where none is required.
	/// </summary>
	public string getTaxDisplay()
	{
		return m_InApp.Call<string>("CS_GetTaxDisplay");
	}

	/// <summary>
	/// Opens the billing service and asks the market for the prices of the products, given as a
	/// comma-separated list of product ids. The answer is {"price_list":[{"pid":..,"price":..}]}.
	/// </summary>
	public void inAppStart(string strProductIDList, string strObjName, string strFuncName)
	{
		m_InApp.Call("CS_InAppStart", strProductIDList, strObjName, strFuncName);
	}

	public void inAppEnd()
	{
		m_InApp.Call("CS_InAppEnd");
	}

	/// <summary>
	/// Buys one product. The answer is {"result":..,"pid":..,"receipt":..}; result 0 means paid.
	/// </summary>
	public void purchase(string strProductID, string strObjName, string strFuncName)
	{
		m_InApp.Call("CS_Purchase", strProductID, strObjName, strFuncName);
	}

	/// <summary>
	/// Opens the market's own shop page for the tab, the calling place and the product (-1: none).
	/// </summary>
	public void showMarket(int iCashTab, int iCallIndex, int iStaticCashProductId)
	{
		m_InApp.Call("CS_ShowMarket", iCashTab, iCallIndex, iStaticCashProductId);
	}
}
