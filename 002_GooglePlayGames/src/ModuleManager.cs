using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Front of the phone's modules: market and in-app billing, banner, notice, review and event
/// popups, through the plugin bridges it creates. It also keeps the checks the game makes around
/// them: inventory caps before a battle, the infinity tower's reward counts and menu flag.
/// </summary>
public class ModuleManager : MonoBehaviour
{
	/// <summary>
	/// Deal marks of a cash product (iEventType); 0 shows none.
	/// </summary>
	public enum DealType
	{
		NONE = 0,
		BONUS,
		FREE,
		LIMITED,
		SALE,
	}

	/// <summary>
	/// The place a market check is made from.
	/// </summary>
	public enum LEBICALLINDEX
	{
		BATTLEGEM = 0,
		INGAMESHORTAGE,
		INGAMEEVENT,
	}

	/// <summary>
	/// The markets a build is made for; LEBI has its own shop and coin.
	/// </summary>
	public enum MARKET_ID
	{
		GOOGLE = 0,
		LEBI,
	}

	/// <summary>
	/// The review request; its text is the system message of this code.
	/// </summary>
	public const int REVIEW_ALERT_CODE = 8030;

	private class PriceInfoDto
	{
		public string pid = string.Empty;
		public string price = null;
	}

	private class PriceListDto
	{
		public List<PriceInfoDto> price_list = new List<PriceInfoDto>();
	}

	private class PurchaseResultDto
	{
		public int result = -1;
		public string pid = string.Empty;
		public string receipt = string.Empty;
	}

	/// <summary>
	/// The game's index on the market server, sent with every cash packet.
	/// </summary>
	public int m_iGameIndex = 1;

	public int m_InAppMarketID = (int)MARKET_ID.GOOGLE;

	private DRATADEXInAppPlugin m_InApp;
	private DRATADEXMopubPlugin m_Mopub;
	private DRATADEXMercuryPlugin m_Mercury;
	private DRATADEXReviewPlugin m_Review;
	private DRATADEXEventPopUpPlugin m_EventPopUp;

	private Dictionary<string, string> m_dicPriceInfo = new Dictionary<string, string>();
	private bool m_bInAppSwitch = false;
	private bool m_bInAppResend = false;
	private int m_iPurchaseProductID = 0;
	private int m_iEventItemID = 0;

	private bool m_bItemMax = false;
	private bool m_bUnitMax = false;
	private int m_iTowerItemCount = 0;
	private int m_iTowerUnitCount = 0;
	private bool m_bInfinityTowerMenu = false;

	private bool m_bReview = false;
	private bool m_bLebiGuestToHubVillage = false;
	private bool m_bMoreGame = false;

	//-------------------------싱글톤--------------------
	private static ModuleManager s_Instance = null;
	public static ModuleManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(ModuleManager)) as ModuleManager;

				if (s_Instance == null)
				{
					GameObject obj = new GameObject("ModuleManager");
					s_Instance = obj.AddComponent(typeof(ModuleManager)) as ModuleManager;
				}
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		s_Instance = null;
	}

	void Awake()
	{
		DontDestroyOnLoad(this);

		m_InApp = new DRATADEXInAppPlugin();
		m_Mopub = new DRATADEXMopubPlugin();
		m_Mercury = new DRATADEXMercuryPlugin();
		m_Review = new DRATADEXReviewPlugin();
		m_EventPopUp = new DRATADEXEventPopUpPlugin();

		m_InAppMarketID = m_InApp.getMarketID();
	}

	public void Logger(string strStep, string strMessage, string strValue)
	{
		Debug.Log("[" + strStep + "] " + strMessage + " " + strValue);
	}

	// ---- market and in-app billing ----

	public int GetGameIndex()
	{
		return m_iGameIndex;
	}

	public string GetMarketCurrency()
	{
		return m_InApp.getCurrency();
	}

	public int GetSpecialCurrency()
	{
		return m_InApp.getSpecialCurrency();
	}

	/// <summary>
	/// The sign put before an amount, by the same rule that picks the currency icon: won or yen
	/// where the market charges in them, none for the market's own coin, else dollars.
	/// </summary>
	public string GetMarketCurrencyDisplay()
	{
		string strCurrency = GetMarketCurrency();

		if (strCurrency.Equals("KRW"))
			return "\u20A9";
		if (strCurrency.Equals("LEB"))
			return string.Empty;
		if (GetSpecialCurrency() == 0)
			return "\u20A9";
		if (GetSpecialCurrency() == 1)
			return "\u00A5";
		return "$";
	}

	public string GetMarketTaxDisplay()
	{
		return m_InApp.getTaxDisplay();
	}

	/// <summary>
	/// The market's price text of a product, or null when the market gave none for it.
	/// </summary>
	public string GetPriceInfo(string szPid)
	{
		string strPrice;
		if (szPid != null && m_dicPriceInfo.TryGetValue(szPid, out strPrice))
			return strPrice;
		return null;
	}

	/// <summary>
	/// Opens billing for the products CashManager holds and asks the market for their prices.
	/// </summary>
	public void CallDRATADEXInAppStart()
	{
		List<string> listPid = new List<string>();
		foreach (CashManager.CashProductDto stCashInfo in CashManager.instance.GetCashInfo())
		{
			listPid.Add(stCashInfo.szPid);
		}

		Logger("InApp Step3. CallDRATADEXInAppStart", "3.InAppStart", listPid.Count.ToString());
		m_InApp.inAppStart(string.Join(",", listPid.ToArray()), gameObject.name, "InAppPriceCallback");
	}

	void InAppPriceCallback(string strJSON)
	{
		PriceListDto stPriceList = JsonFx.Json.JsonReader.Deserialize<PriceListDto>(strJSON);
		foreach (PriceInfoDto stPrice in stPriceList.price_list)
		{
			m_dicPriceInfo[stPrice.pid] = stPrice.price;
		}
	}

	public void CallDRATADEXInAppEnd()
	{
		m_InApp.inAppEnd();
	}

	/// <summary>
	/// Buys the product at the market. A paid purchase goes on to the game server with its
	/// receipt; any other result ends the purchase and tells the player so (alert 8001).
	/// </summary>
	public void CallDRATADEXInAppPurchase(int iStaticCashProductId, string szPid)
	{
		Logger("InApp Step4. CallDRATADEXInAppPurchase", "4.Purchase", szPid);
		m_iPurchaseProductID = iStaticCashProductId;
		m_InApp.purchase(szPid, gameObject.name, "InAppPurchaseCallback");
	}

	void InAppPurchaseCallback(string strJSON)
	{
		PurchaseResultDto stResult = JsonFx.Json.JsonReader.Deserialize<PurchaseResultDto>(strJSON);

		if (stResult.result == 0)
		{
			Logger("InApp Step5. InAppPurchaseCallback", "5.Purchase_Success : " + stResult.pid, string.Empty);
			BuyCashPodPacket.instance.BuyCashPodSendMessage(m_iPurchaseProductID, stResult.receipt);
		}
		else
		{
			Logger("InApp Step5. InAppPurchaseCallback", "5.Purchase_Fail : " + stResult.pid, stResult.result.ToString());
			CallDRATADEXInAppSwitchProcess(false);
			CallDRATADEXInAppResendProcess(false);
			CallDRATADEXInAppEnd();
			SysComManager.instance.ViewAlertFrame(8001, SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON, SysComManager.ALERTERROR_TYPE.INAPPERROR);
		}
	}

	/// <summary>
	/// True while a purchase is on its way, so no second one starts.
	/// </summary>
	public bool CallDRATADEXInAppResendCheck()
	{
		return m_bInAppResend;
	}

	public void CallDRATADEXInAppResendProcess(bool bFlag)
	{
		m_bInAppResend = bFlag;
	}

	/// <summary>
	/// While set, the network delay frame stays up between the purchase packets.
	/// </summary>
	public void CallDRATADEXInAppSwitchProcess(bool bFlag)
	{
		m_bInAppSwitch = bFlag;
	}

	public bool CallDRATADEXGetInAppSwitchFlag()
	{
		return m_bInAppSwitch;
	}

	/// <summary>
	/// On a market with its own shop, a signed-in user buys there: the shop opens and this answers
	/// true. Otherwise false, and the game's own shop is used. An event product is remembered for
	/// CallDRATADEXEventItemID.
	/// </summary>
	public bool CallDRATADEXMarketCheck(CashManager.CASH_TAB eCashTab, LEBICALLINDEX eCallIndex, int iStaticCashProductId)
	{
		if (eCallIndex == LEBICALLINDEX.INGAMEEVENT)
			m_iEventItemID = iStaticCashProductId;

		if (m_InAppMarketID != (int)MARKET_ID.LEBI || DRATADEXHub2Manager.instance.IsGuest())
			return false;

		m_InApp.showMarket((int)eCashTab, (int)eCallIndex, iStaticCashProductId);
		return true;
	}

	public int CallDRATADEXEventItemID()
	{
		return m_iEventItemID;
	}

	public void CallDRATADEXInitEventItemID()
	{
		m_iEventItemID = 0;
	}

	public bool GetLebiGuestToHubVillage()
	{
		return m_bLebiGuestToHubVillage;
	}

	public void SetLebiGuestToHubVillage(bool bFlag)
	{
		m_bLebiGuestToHubVillage = bFlag;
	}

	/// <summary>
	/// Set while the hub's more-games page is open.
	/// </summary>
	public void SetMoreGameCheck(bool bFlag)
	{
		m_bMoreGame = bFlag;
	}

	// ---- banner, notice, event popups ----

	public void CallDRATADEXMopubSetPosition(float fScreenWidth, float fScreenHeight, float fScalePercent, float fUIHeight)
	{
		m_Mopub.setPosition(fScreenWidth, fScreenHeight, fScalePercent, fUIHeight);
	}

	public void CallDRATADEXMopubShowSize()
	{
		m_Mopub.showBanner();
	}

	public void CallDRATADEXMopubHiddenSize()
	{
		m_Mopub.hideBanner();
	}

	public void CallDRATADEXMercurySetUID()
	{
		m_Mercury.setUID(UserManager.instance.GetUserKey().ToString());
	}

	public void CallDRATADEXMercuryShowForNotice()
	{
		m_Mercury.showForNotice();
	}

	public bool CallDRATADEXEventPopUpCall(int iUserLevel)
	{
		return m_EventPopUp.eventPopUpCall(iUserLevel);
	}

	public void CallDRATADEXDestroyEventPopUp()
	{
		m_EventPopUp.destroyEventPopUp();
	}

	/// <summary>
	/// True when a guest on the hub is to be asked, at this level, to sign in to a hub account.
	/// </summary>
	public bool CallDRATADEXGuestHubLoginPopup(int iUserLevel)
	{
		if (SettingManager.instance.m_eDRATADEXHub != SettingManager.SWITCH.ON || DRATADEXHub2Manager.instance.IsGuest() == false)
			return false;

		return m_EventPopUp.guestHubLoginLevel(iUserLevel);
	}

	// ---- review ----

	/// <summary>
	/// The server's word on whether the review reward was already given.
	/// </summary>
	public void CallDRATADEXReivew(bool bReview)
	{
		m_bReview = bReview;
	}

	public int CallDRATADEXGetReviewQuestID()
	{
		return m_Review.getReviewQuestID();
	}

	/// <summary>
	/// Asks for a review unless it was rewarded, or the user went to the review page or refused.
	/// </summary>
	public void CallDRATADEXReviewPopup()
	{
		if (m_bReview || PlayerPrefs.GetInt("ReviewCheck") != 0 || PlayerPrefs.GetInt("ReviewRepeatCheck") != 0)
			return;

		SysComManager.instance.ViewAlertFrame(REVIEW_ALERT_CODE, SysComManager.ALERTPOPUP_TYPE.ALERTTWOBUTTON, SysComManager.ALERTERROR_TYPE.REVIEWTYPE);
	}

	/// <summary>
	/// 1: the user went to the review page.
	/// </summary>
	public void CallDRATADEXReviewCheck(int iCheck)
	{
		PlayerPrefs.SetInt("ReviewCheck", iCheck);
	}

	/// <summary>
	/// 1: the user refused the review, so it is not asked again.
	/// </summary>
	public void CallDRATADEXRevieRepeatCheck(int iCheck)
	{
		PlayerPrefs.SetInt("ReviewRepeatCheck", iCheck);
	}

	public void CallDRATADEXReviewPage()
	{
		m_Review.showReviewPage();
	}

	/// <summary>
	/// Claims the review reward once the user has been to the review page and the server has not
	/// given it yet.
	/// </summary>
	public void CallDRATADEXReviewReward()
	{
		if (m_bReview == false && PlayerPrefs.GetInt("ReviewCheck") == 1)
		{
			ReviewPacket.instance.ReviewPacketSendMessage();
		}
	}

	// ---- item and unit caps ----

	public int GetItemLimitError()
	{
		return (int)SysComManager.SYSTEM_ERROR.SERVER_INVENTORY_ITEM_LIMIT_SLOT;
	}

	public int GetUnitLimitError()
	{
		return (int)SysComManager.SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_UNIT_SLOT_MAX_COUNT;
	}

	public void InitItemMaxCheck()
	{
		m_bItemMax = false;
		m_bUnitMax = false;
	}

	/// <summary>
	/// Full when the held items or heroes, with stAddReward counted as one more (null: none),
	/// reach the slot counts.
	/// </summary>
	public void ItemUnitMaxCheck(TreasureManager.RewardDto stAddReward)
	{
		int iItemCount = ItemManager.instance.m_AllItemInfoList.Count;
		int iUnitCount = ArmyManager.instance.GetHeroCount();

		if (IsItemReward(stAddReward))
			iItemCount++;
		if (IsUnitReward(stAddReward))
			iUnitCount++;

		SetMaxCheck(iItemCount, iUnitCount);
	}

	/// <summary>
	/// As ItemUnitMaxCheck, with the rewards taken in this tower run, which the held lists do not
	/// show until the next full sync.
	/// </summary>
	public void InfinityTowerMaxCheck()
	{
		SetMaxCheck(ItemManager.instance.m_AllItemInfoList.Count + m_iTowerItemCount, ArmyManager.instance.GetHeroCount() + m_iTowerUnitCount);
	}

	void SetMaxCheck(int iItemCount, int iUnitCount)
	{
		m_bItemMax = iItemCount >= SettingManager.instance.m_iNowMaxItemSlot;
		m_bUnitMax = iUnitCount >= SettingManager.instance.m_iNowMaxUnitSlot;
	}

	public bool CheckItemMax()
	{
		return m_bItemMax;
	}

	public bool CheckUnitMax()
	{
		return m_bUnitMax;
	}

	public void InfinityTowerIncreaseItemCount(TreasureManager.RewardDto stReward)
	{
		if (IsItemReward(stReward))
			m_iTowerItemCount++;
		if (IsUnitReward(stReward))
			m_iTowerUnitCount++;
	}

	public void ClearItemCount()
	{
		m_iTowerItemCount = 0;
		m_iTowerUnitCount = 0;
	}

	bool IsItemReward(TreasureManager.RewardDto stReward)
	{
		return stReward != null && (TreasureManager.REWARDTYPE)stReward.iRewardType == TreasureManager.REWARDTYPE.REWARD_ITEM;
	}

	bool IsUnitReward(TreasureManager.RewardDto stReward)
	{
		return stReward != null && (TreasureManager.REWARDTYPE)stReward.iRewardType == TreasureManager.REWARDTYPE.REWARD_UNIT;
	}

	// ---- infinity tower menu ----

	/// <summary>
	/// Set when a tower battle is left for the tower menu, so going back returns there.
	/// </summary>
	public void SetInfinityTowerMenu(bool bFlag)
	{
		m_bInfinityTowerMenu = bFlag;
	}

	public bool GetInfinityTowerMenu()
	{
		return m_bInfinityTowerMenu;
	}
}
