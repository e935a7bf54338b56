/*
 * Drives one gem-product cell in the battle gem popup. ViewCashItem fills the title badges,
 * currency icon, gem-amount label and price label from a CashProductDto. A click passes the stored
 * product id to WinLose_Controller.Open_Gem_Popup. ViewCashItem never sets that id: it comes from
 * SetCashProductId or the serialized field, so a caller must set it before the click for the popup
 * to get the intended product.
 */
using UnityEngine;

public class Battle_Buy_Gem_Controller : MonoBehaviour 
{
	/// <summary>
	/// Product id forwarded on click. It stays 0 until SetCashProductId runs or the inspector sets
	/// it.
	/// </summary>
	public int m_StaticCashProductId = 0;
	
	public GameObject m_ObjTitle;
	public GameObject m_ObjFreeTitle;
	public GameObject m_ObjBonusTitle;
	public GameObject m_ObjSaleTitle;
	public GameObject m_ObjLimitedTitle;
	public GameObject m_ObjBonus;
	public GameObject m_ObjBonusText;
	public GameObject m_ObjPrice;
	
	public GameObject m_PriceDollar;	/// 달러 표시
	public GameObject m_PriceLebi;		/// 레비피 표시
	public GameObject m_PriceWon;		/// 원화 표시
	public GameObject m_PriceYen;		/// 엔화 표시
	public GameObject PriceInfo;
	public GameObject PriceDisplay;
	#region Methode
	  
	/// <summary>
	/// Raises the click event.
	/// </summary>
	void OnClick()
	{
		/// Puzzle 보석인지 Cash보석인지 구별
		WinLose_Controller.instance.Open_Gem_Popup(  m_StaticCashProductId );  
	}
	
	/// <summary>
	/// Sets the cash product identifier.
	/// </summary>
	/// <param name="Cash_Item_id">Cash_Item_identifier.</param>
	public void SetCashProductId( int Cash_Item_id )
	{
		m_StaticCashProductId = Cash_Item_id;
	}
	
	public void ViewCashItem( CashManager.CashProductDto itemInfo ) 
	{       
        ShowItemTitleLable(itemInfo.iEventType,string.Empty); 
        
		ShowDisplayCurrency();

        // The gem label is the gem count followed by the localized gem word, so an iRealGiveGem of
        // 120 gives "120" plus that word. The label's font is then set for the current language.
        PriceInfo.GetComponent<UILabel>().text = itemInfo.iRealGiveGem.ToString() + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_GEM);
        LocalizeManager.instance.SetLaocalizeFont(PriceInfo.gameObject);
        
        // A price string from GetPriceInfo for szPid wins. When it returns null, the raw fPrice is
        // shown instead, so 0.99 becomes "0.99" with no symbol, and the currency is visible only
        // through the icon picked in ShowDisplayCurrency.
        if (ModuleManager.instance.GetPriceInfo(itemInfo.szPid) != null) 
        {
            PriceDisplay.GetComponent<UILabel>().text = ModuleManager.instance.GetPriceInfo(itemInfo.szPid);
        }
        else
        {
            PriceDisplay.GetComponent<UILabel>().text = itemInfo.fPrice.ToString();
        }
	}

	/// <summary>
	/// Every branch leaves exactly one of the four currency icons active. "LEB" and "KRW" each pick
	/// their own icon. "USD" and any other currency string go through the same GetSpecialCurrency
	/// test: 0 shows won, 1 shows yen, and any other value shows dollar.
	/// </summary>
	public void ShowDisplayCurrency()
	{
		if( ModuleManager.instance.GetMarketCurrency().Equals("USD") == true )
		{
		    if ( ModuleManager.instance.GetSpecialCurrency() == 0 )
			{
				m_PriceDollar.SetActive( false );
				m_PriceLebi.SetActive( false );
				m_PriceWon.SetActive( true );
				m_PriceYen.SetActive( false );
			}
			else if ( ModuleManager.instance.GetSpecialCurrency() == 1 )
			{
				m_PriceDollar.SetActive( false );
				m_PriceLebi.SetActive( false );
				m_PriceWon.SetActive( false );
				m_PriceYen.SetActive( true );
			}
			else
			{
				m_PriceDollar.SetActive( true );
				m_PriceLebi.SetActive( false );
				m_PriceWon.SetActive( false );
				m_PriceYen.SetActive( false );
			}
		}
		else if ( ModuleManager.instance.GetMarketCurrency().Equals("LEB") == true )
		{
			m_PriceDollar.SetActive( false );
			m_PriceLebi.SetActive( true );
			m_PriceWon.SetActive( false );
			m_PriceYen.SetActive( false );
		}
		else if ( ModuleManager.instance.GetMarketCurrency().Equals("KRW") == true )
		{
			m_PriceDollar.SetActive( false );
			m_PriceLebi.SetActive( false );
			m_PriceWon.SetActive( true );
			m_PriceYen.SetActive( false );
		}
		else 
		{
			// Same special-currency mapping as the USD branch, used for every market currency
			// other than USD, LEB and KRW.
			if ( ModuleManager.instance.GetSpecialCurrency() == 0 )
			{
				m_PriceDollar.SetActive( false );
				m_PriceLebi.SetActive( false );
				m_PriceWon.SetActive( true );
				m_PriceYen.SetActive( false );
			}
			else if ( ModuleManager.instance.GetSpecialCurrency() == 1 )
			{
				m_PriceDollar.SetActive( false );
				m_PriceLebi.SetActive( false );
				m_PriceWon.SetActive( false );
				m_PriceYen.SetActive( true );
			}
			else
			{
				m_PriceDollar.SetActive( true );
				m_PriceLebi.SetActive( false );
				m_PriceWon.SetActive( false );
				m_PriceYen.SetActive( false );
			}
		}
	}

	/// <summary>
	/// Shows the item title lable.
	/// </summary>
	/// <param name="eventType">Event type.</param>
	public void ShowItemTitleLable( int eventType , string text = "")
	{
		// Each listed deal type turns on m_ObjTitle plus its own sub-title and turns the other
		// three sub-titles off, and every case hides m_ObjBonus. An unlisted type hides m_ObjTitle
		// and m_ObjBonus but leaves the sub-title objects in whatever state they had.
		switch( eventType )
		{
			case (int)ModuleManager.DealType.BONUS: 
			{
				m_ObjTitle.SetActive( true );
				m_ObjFreeTitle.SetActive( false );
				m_ObjSaleTitle.SetActive( false );
				m_ObjLimitedTitle.SetActive( false );
				m_ObjBonusTitle.SetActive( true );
				m_ObjBonus.SetActive( false ); 
			}
			break;
			case (int)ModuleManager.DealType.FREE: 
			{
				m_ObjTitle.SetActive( true );
				m_ObjBonusTitle.SetActive( false );
				m_ObjSaleTitle.SetActive( false );
				m_ObjLimitedTitle.SetActive( false );
				m_ObjFreeTitle.SetActive( true );
				m_ObjBonus.SetActive( false );
			}
				break;
			case (int)ModuleManager.DealType.LIMITED:
			{
				m_ObjTitle.SetActive( true );
				m_ObjFreeTitle.SetActive( false );
				m_ObjBonusTitle.SetActive( false );
				m_ObjSaleTitle.SetActive( false );
				m_ObjLimitedTitle.SetActive( true );
				m_ObjBonus.SetActive( false ); 
			}
				break;
			case (int)ModuleManager.DealType.SALE: 
			{
				m_ObjTitle.SetActive( true );
				m_ObjFreeTitle.SetActive( false );
				m_ObjBonusTitle.SetActive( false );
				m_ObjLimitedTitle.SetActive( false );
				m_ObjSaleTitle.SetActive( true );
				m_ObjBonus.SetActive( false );  
			}break;
			default:
			{
				m_ObjTitle.SetActive( false );
				m_ObjBonus.SetActive( false );
			}break;
		}
	}
	#endregion
}
