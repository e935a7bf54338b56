using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Singleton keeping the shop's product lists as the server sends them (cash and gem products,
/// honor shop products) and the shop tab to open. Buying is left to the billing module.
/// </summary>
public class CashManager : MonoBehaviour
{
	/// <summary>
	/// Shop tabs; a product's iGoodsTap holds one of these. GEM_SHOP is the battle's gem shop,
	/// which sells the BATTLE_PACK products.
	/// </summary>
	public enum CASH_TAB
	{
		NONE				= 0,
		GEM_PACK			= 1,
		BATTLE_PACK			= 2,
		HOT_ITEM_PACK		= 3,
		COIN_PACK			= 4,
		ENERGY_PACK			= 5,
		BOOST_PACK			= 6,
		EVENT_HOT_ITEM_PACK	= 7,
		GEM_SHOP			= BATTLE_PACK,
		INFINITY_BATTLE		= 8,
	}

	/// <summary>
	/// A product bought with money (fPrice, market id szPid) or with gems (iRealBuyGem); the
	/// iRealGive* fields are what it gives.
	/// </summary>
	public class CashProductDto
	{
		public int iStaticCashProductId;
		public int iStaticItemId;
		public int iGoodsTap;
		public int iEventType;
		public string szPid = string.Empty;
		public float fPrice;
		public int iRealBuyGem;
		public int iRealGiveGem;
		public int iRealGiveCoin;
		public int iRealGiveMana;
		public int iRealGiveCoupon;
		public int iRealGiveBoost;
		public int iRealGiveFriendSlot;
		public bool bInstant;
		public int iInstant;
	}

	/// <summary>
	/// A honor shop product, bought with trophy points; iCategory is its honor shop tab.
	/// </summary>
	public class TrophyProductDto
	{
		public int iStaticTrophyProductId;
		public int iStaticItemId;
		public int iTrophyPrice;
		public int iCategory;
	}

	List<CashProductDto> m_listCashProduct = new List<CashProductDto>();
	List<TrophyProductDto> m_listTrophyProduct = new List<TrophyProductDto>();
	CASH_TAB m_eCashTab = CASH_TAB.NONE;

	#region Singleton:CashManager
	private static CashManager s_Instance=null;
	public static CashManager instance{get{
			if(CashManager.s_Instance==null){
				CashManager.s_Instance=FindObjectOfType(typeof(CashManager)) as CashManager;
				if (CashManager.s_Instance==null)
				{
					GameObject obj = new GameObject("CashManager");
					CashManager.s_Instance=obj.AddComponent(typeof(CashManager)) as CashManager;
				}
			}
			return CashManager.s_Instance;
		}}
	void OnApplicationQuit(){
		CashManager.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// Replaces the product list with the server's.
	/// </summary>
	public void Cash_Setting(List<CashProductDto> listCashProduct)
	{
		m_listCashProduct = new List<CashProductDto>(listCashProduct);
	}

	public List<CashProductDto> GetCashInfo()
	{
		return m_listCashProduct;
	}

	/// <summary>
	/// The product with this id, or null.
	/// </summary>
	public CashProductDto GetCashInfoItemID(int iStaticCashProductId)
	{
		foreach (CashProductDto product in m_listCashProduct)
		{
			if (product.iStaticCashProductId == iStaticCashProductId)
				return product;
		}
		return null;
	}

	/// <summary>
	/// The products of the battle's gem shop, in the server's order.
	/// </summary>
	public List<CashProductDto> GetBattleGemCashInfo()
	{
		return m_listCashProduct.FindAll(delegate(CashProductDto product) { return product.iGoodsTap == (int)CASH_TAB.BATTLE_PACK; });
	}

	/// <summary>
	/// The tab to open once the shop can be shown (e.g. after the hub login).
	/// </summary>
	public void SetCashType(CASH_TAB eCashTab)
	{
		m_eCashTab = eCashTab;
	}

	public CASH_TAB GetCashType()
	{
		return m_eCashTab;
	}

	public void Trophy_Setting(List<TrophyProductDto> listTrophyProduct)
	{
		m_listTrophyProduct = new List<TrophyProductDto>(listTrophyProduct);
	}

	public List<TrophyProductDto> GetTrophyInfo()
	{
		return m_listTrophyProduct;
	}

	/// <summary>
	/// The honor shop product with this id, or null.
	/// </summary>
	public TrophyProductDto GetTrophyItemInfo(int iStaticTrophyProductId)
	{
		foreach (TrophyProductDto product in m_listTrophyProduct)
		{
			if (product.iStaticTrophyProductId == iStaticTrophyProductId)
				return product;
		}
		return null;
	}
}
