/*
 * Fetches the cash product list for a shop tab and opens the matching shop UI. Each
 * SearchCashPodSendMessage overload logs the step, records the requested tab, and sends the game
 * index and market currency; the longer overload also sends a static product id. ReceiveMessage
 * loads the returned products into CashManager and, if there are any, opens the screen for the
 * recorded tab. An error code and an empty product list both go through SearchCashError, whose
 * reaction also depends on the recorded tab. The persistent singleton keeps that tab between send
 * and reply.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using JsonFx.Json;


public class SearchCashPodPacket : MonoBehaviour
{

    // 인스턴스1.Packet(Json)  통신 수신확인
    private bool m_bReceiveSuccessFlag = false;
    /// <summary>
    /// Tab of the last request. It is read by ReceiveMessage, SearchCashError and GetSearchCashTap,
    /// and each send overwrites it.
    /// </summary>
    private CashManager.CASH_TAB m_Cash_Mode;

    //-------------------------------------------------------------------
    // 수신 Packet 
    //--------------------------------------------------------------------
    private class ReceivePacket
    {
        public int iErrorCode = 0;
        public string szErrorMsg = string.Empty;
        /// <summary>
        /// Product list handed unchanged to CashManager.Cash_Setting.
        /// </summary>
        public List<CashManager.CashProductDto> cashProduct_list = new List<CashManager.CashProductDto>();
    }
    //-------------------------------------------------------------------
    // 송신 Packet 
    //--------------------------------------------------------------------
    private class SendPacket
    {
        public long iCommandTime = 0;
        public int gameIdx = 0;
        /// <summary>
        /// Filled from ModuleManager.GetMarketCurrency on every send.
        /// </summary>
        public string szCurrency;
    }
    //-------------------------------------------------------------------
    // 송신 Packet 
    //--------------------------------------------------------------------
    private class SendEventPacket
    {
        /// <summary>
        /// Request shape for the overload that targets one static product id.
        /// </summary>
        public long iCommandTime = 0;
        public int gameIdx = 0;
        /// <summary>
        /// Stays 0 unless the caller passes a nonzero id.
        /// </summary>
        public int iStaticCashProductId = 0;
        public string szCurrency;
    }
    
    //-------------------------------------------------------------------
    // 인스턴스 정의문(A~C)
    //-------------------------------------------------------------------
    private static SearchCashPodPacket s_Instance = null;
    public static SearchCashPodPacket instance
    {
        get
        {
            if (s_Instance == null)
            {
                // Reuses a scene component if one exists before creating a new GameObject.
                s_Instance = FindObjectOfType(typeof(SearchCashPodPacket)) as SearchCashPodPacket;
                if (s_Instance == null)
                {
                    GameObject obj = new GameObject("SearchCashPodPacket");
                    s_Instance = obj.AddComponent(typeof(SearchCashPodPacket)) as SearchCashPodPacket;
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
        // Keeps the object, and with it m_Cash_Mode, alive across scene loads while a reply is
        // pending.
        DontDestroyOnLoad(this);
        m_bReceiveSuccessFlag = false;
    }

    //--------------------------------------------------------------------
    // 목적 : Cash_Tab를 통하여 Cash_Product_List를 찾아오기위한 패킷전송
    //--------------------------------------------------------------------
    public void SearchCashPodSendMessage(CashManager.CASH_TAB Cash_Tab, int StaticProductID)
    {
        ModuleManager.instance.Logger("InApp Step1. SearchCashPodSendMessage", "1.SearchCash_ProductID", string.Empty);
        SendEventPacket _SendPacket = new SendEventPacket();
        _SendPacket.iCommandTime = UserManager.instance.GetCommandTime();
        _SendPacket.gameIdx = ModuleManager.instance.GetGameIndex();
        _SendPacket.szCurrency = ModuleManager.instance.GetMarketCurrency();        
        m_Cash_Mode = Cash_Tab;

        // A StaticProductID of 0 leaves the default of 0 in place, so the field is still part of
        // the packet.
        if(StaticProductID != 0)
            _SendPacket.iStaticCashProductId = StaticProductID;

        // Both overloads send SEARCH_CASH_PRODUCT. They differ only in whether the packet type has
        // an iStaticCashProductId field.
        if (SettingManager.instance.GetPostUse() == false)
        {
            string szData = JsonWriter.Serialize(_SendPacket);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.SEARCH_CASH_PRODUCT, szData);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.SEARCH_CASH_PRODUCT, _SendPacket);
        }
        
        m_bReceiveSuccessFlag = false;
    }

    /// <summary>
    /// Tab-only variant: same flow as the overload above, using a packet that has no product id
    /// field.
    /// </summary>
    public void SearchCashPodSendMessage(CashManager.CASH_TAB Cash_Tab)
    {
        ModuleManager.instance.Logger("InApp Step1. SearchCashPodSendMessage", "1.SearchCash_CashTap", string.Empty);
        SendPacket _SendPacket = new SendPacket();
        _SendPacket.iCommandTime = UserManager.instance.GetCommandTime();
        _SendPacket.gameIdx = ModuleManager.instance.GetGameIndex();
        _SendPacket.szCurrency = ModuleManager.instance.GetMarketCurrency();
        m_Cash_Mode = Cash_Tab;

        if (SettingManager.instance.GetPostUse() == false)
        {
            string szData = JsonWriter.Serialize(_SendPacket);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.SEARCH_CASH_PRODUCT, szData);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.SEARCH_CASH_PRODUCT, _SendPacket);
        }        
        // Cleared last, after the request is handed over, so a poll sees false until products have
        // been loaded.
        m_bReceiveSuccessFlag = false;
    }

    //--------------------------------------------------------------------
    // 수신된 JSON 문자열을 받는 함수
    //--------------------------------------------------------------------
    public void ReceiveMessage(string strMessage)
    {
        ReceivePacket pReceivedPacket = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);

        if (pReceivedPacket.iErrorCode == 0)
        {
            ModuleManager.instance.Logger("InApp Step2. SearchCashPodReceiveMessage", "2.SearchCash_Success : " + m_Cash_Mode.ToString(), string.Empty);
            // Products are stored first. The emptiness check below then reads CashManager's state
            // after Cash_Setting, not the raw reply list.
            CashManager.instance.Cash_Setting(pReceivedPacket.cashProduct_list);
            // An empty result is handled like a server error: SearchCashError runs and the success
            // flag keeps the false set at send time.
            if (CashManager.instance.GetCashInfo().Count <= 0)
                SearchCashError(); 
            else
            {
                // Reached only with at least one product. The flag is set before the tab-specific
                // UI opens.
                ModuleManager.instance.CallDRATADEXInAppStart();
                m_bReceiveSuccessFlag = true;

                // Each pack tab sets the cash buttons and builds the scroll frame for that same
                // tab. A tab matching none of these branches still sets the success flag but opens
                // no screen.
                if (m_Cash_Mode == CashManager.CASH_TAB.GEM_SHOP)
                    WinLose_Controller.instance.Open_Gem_Shop(true);
                else if (m_Cash_Mode == CashManager.CASH_TAB.COIN_PACK)
                {
                    Game_Ui_Controller.instance.Set_Cash_Button_Setting(CashManager.CASH_TAB.COIN_PACK);
                    Total_Scroll_Manager.instance.Create_Cash_Scroll_Frame(CashManager.CASH_TAB.COIN_PACK);
                }
                else if (m_Cash_Mode == CashManager.CASH_TAB.GEM_PACK)
                {
                    Game_Ui_Controller.instance.Set_Cash_Button_Setting(CashManager.CASH_TAB.GEM_PACK);
                    Total_Scroll_Manager.instance.Create_Cash_Scroll_Frame(CashManager.CASH_TAB.GEM_PACK);
                }
                else if (m_Cash_Mode == CashManager.CASH_TAB.ENERGY_PACK)
                {
                    Game_Ui_Controller.instance.Set_Cash_Button_Setting(CashManager.CASH_TAB.ENERGY_PACK);
                    Total_Scroll_Manager.instance.Create_Cash_Scroll_Frame(CashManager.CASH_TAB.ENERGY_PACK);
                }
                else if (m_Cash_Mode == CashManager.CASH_TAB.HOT_ITEM_PACK)
                {
                    Game_Ui_Controller.instance.Set_Cash_Button_Setting(CashManager.CASH_TAB.HOT_ITEM_PACK);
                    Total_Scroll_Manager.instance.Create_Cash_Scroll_Frame(CashManager.CASH_TAB.HOT_ITEM_PACK);
                }
                else if (m_Cash_Mode == CashManager.CASH_TAB.BOOST_PACK)
                {
                    Game_Ui_Controller.instance.Set_Cash_Button_Setting(CashManager.CASH_TAB.BOOST_PACK);
                    Total_Scroll_Manager.instance.Create_Cash_Scroll_Frame(CashManager.CASH_TAB.BOOST_PACK);
                }
                else if (m_Cash_Mode == CashManager.CASH_TAB.EVENT_HOT_ITEM_PACK)
                {
                    // Index 0 exists here because the count check above ruled out an empty list.
                    // Only the first product feeds the event complex-box popup.
                    Popup_UI_Controller.instance.Set_EventPopup_ComplexBox(Popup_UI_Controller.Popup_Mode_Style.EVENT_COMPLEXBOX, CashManager.instance.GetCashInfo()[0]);
                }
            }
        }
        else
        {
            m_bReceiveSuccessFlag = false;
            SearchCashError();
        }
    }

    /// <summary>
    /// Called for error codes and for empty lists alike. GEM_SHOP and every tab other than
    /// EVENT_HOT_ITEM_PACK show the same in-app error alert. The event tab shows no alert; instead
    /// it returns the game state to NORMAL and brings the main bar back.
    /// </summary>
    public void SearchCashError()
    {
        ModuleManager.instance.Logger("InApp Step2. SearchCashPodReceiveMessage", "2.SearchCash_Fail : ", string.Empty);
        if (m_Cash_Mode == CashManager.CASH_TAB.GEM_SHOP)
            SysComManager.instance.ViewAlertFrame(8004, SysComManager.ALERTPOPUP_TYPE.ALERTNOTBUTTON, SysComManager.ALERTERROR_TYPE.INAPPERROR);
        else if(m_Cash_Mode == CashManager.CASH_TAB.EVENT_HOT_ITEM_PACK)
        {
            // Game state goes back to NORMAL before the main bar buttons and left bar are shown
            // again.
            GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
            Game_Ui_Controller.instance.MainBar_Up_Button();
            Game_Ui_Controller.instance.LMainBar_View();
        }
        else
            SysComManager.instance.ViewAlertFrame(8004, SysComManager.ALERTPOPUP_TYPE.ALERTNOTBUTTON, SysComManager.ALERTERROR_TYPE.INAPPERROR);
    }
    //--------------------------------------------------------------------
    // 목적 : 통신 수신 확인
    //--------------------------------------------------------------------
    public bool GetReceiveSuccessFlag()
    {
        return m_bReceiveSuccessFlag;
    }

    /// <summary>
    /// Lets other code ask which tab the pending or last search was for.
    /// </summary>
    public CashManager.CASH_TAB GetSearchCashTap()
    {
        return m_Cash_Mode;
    }
}
