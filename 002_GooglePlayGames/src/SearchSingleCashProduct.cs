/*
 * Looks up one cash product by static id, then opens the friend or mailbox screen that asked for
 * it. SearchSingleCashSendMessage sends the enum value as the product id and remembers which view
 * made the request. ReceiveMessage stores the product in CashManager as a one-item list, hands it
 * to FriendManager, and runs the UI steps for the remembered view. Unlike the other packets here,
 * it keeps no success flag, so completion shows only through the screen that opens.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;


public class SearchSingleCashProduct : MonoBehaviour
{

    //--------------------------------------------------------------------
    // 목적 : 정적데이터를 통해 Cash정보를 찾아오는 enum
    //--------------------------------------------------------------------
    public enum SEARCHSINGLECASHTYPE
    {
        /// <summary>
        /// This numeric value is sent as iStaticCashProductId by SearchSingleCashSendMessage.
        /// </summary>
        FRIENDADDSLOT = 20010,
    }

    public enum SEARCHVIEWTYPE
    {
        /// <summary>
        /// Starting value of m_SearchView. A reply while it is NONE only updates CashManager and
        /// FriendManager is not touched.
        /// </summary>
        NONE = -1,
        SOCIAL,     //소셜
        POST,       //우편함
    }

    //-------------------------------------------------------------------
    // 수신 Packet 
    //--------------------------------------------------------------------
    private class ReceivePacket
    {
        public int iErrorCode = 0;
        public CashManager.CashProductDto cashProduct = new CashManager.CashProductDto();
    }
    //-------------------------------------------------------------------
    // 송신 Packet 
    //--------------------------------------------------------------------
    private class SendPacket
    {
        public long iCommandTime = 0;
        public int gameIdx = 0;
        public int iStaticCashProductId = 0;
        public string szCurrency;
    }
    
    //-------------------------------------------------------------------
    // 인스턴스 정의문(A~C)
    //-------------------------------------------------------------------
    private static SearchSingleCashProduct s_Instance = null;
    public static SearchSingleCashProduct instance
    {
        get
        {
            if (s_Instance == null)
            {
                // Reuses a component already in the scene before creating a new GameObject.
                s_Instance = FindObjectOfType(typeof(SearchSingleCashProduct)) as SearchSingleCashProduct;

                if (s_Instance == null)
                {
                    var obj = new GameObject("SearchSingleCashProduct");
                    s_Instance = obj.AddComponent(typeof(SearchSingleCashProduct)) as SearchSingleCashProduct;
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
        // Keeps the object and m_SearchView alive across scene loads until the reply arrives.
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// View that asked for the product. It is set on every send and not reset after the reply, so
    /// it decides the screen for whichever reply arrives next.
    /// </summary>
    private SEARCHVIEWTYPE m_SearchView = SEARCHVIEWTYPE.NONE;
    public void SearchSingleCashSendMessage(SEARCHSINGLECASHTYPE _Type, SEARCHVIEWTYPE _ViewType)
    {
        SendPacket _SendPacket = new SendPacket();
        _SendPacket.iCommandTime = UserManager.instance.GetCommandTime();
        _SendPacket.gameIdx = ModuleManager.instance.GetGameIndex();
        // The cast turns the enum member into the product id the server receives.
        _SendPacket.iStaticCashProductId = (int)_Type;
        _SendPacket.szCurrency = ModuleManager.instance.GetMarketCurrency();
        m_SearchView = _ViewType;

        // JSON string when post mode is off, packet object when it is on, both sent as
        // SEARCH_SINGLE_CASDH_PRODUCT.
        if (SettingManager.instance.GetPostUse() == false)
        {
            string szData = JsonWriter.Serialize(_SendPacket);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.SEARCH_SINGLE_CASDH_PRODUCT, szData);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.SEARCH_SINGLE_CASDH_PRODUCT, _SendPacket);
        }
    }

    public void ReceiveMessage(string strMessage)
    {
        ReceivePacket pReceivedPacket = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);

        if (pReceivedPacket.iErrorCode == 0)
        {
            // Cash_Setting takes a list, so the single product is wrapped in a one-element list.
            List<CashManager.CashProductDto> cashProduct_List = new List<CashManager.CashProductDto>();
            cashProduct_List.Add(pReceivedPacket.cashProduct);
            CashManager.instance.Cash_Setting(cashProduct_List);

            switch (m_SearchView)
            {
                case SEARCHVIEWTYPE.SOCIAL:
                    {
                        // Both views store the product as the friend-slot data before opening
                        // their screens.
                        FriendManager.instance.SetFriedSlotMaxDto(pReceivedPacket.cashProduct);

                        FriendManager.instance.ViewFriendFrame_New();
                        FriendManager.instance.ViewFriend_Scroll(FriendManager.FRIEND_TAB_NEW.TAB_1_MY_FRIEND);
                        // After the friend frame opens on its first tab, an invite request is
                        // sent.
                        ComeInInvitePacket.instance.ComeInvitePacketSendMessage();
                    }
                    break;

                case SEARCHVIEWTYPE.POST:
                    {
                        FriendManager.instance.SetFriedSlotMaxDto(pReceivedPacket.cashProduct);

                        // PUSH_MODE is set first while the bars and background are switched. The
                        // state then becomes VIEW_POST before the mail list is requested.
                        GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.PUSH_MODE);
                        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
                        Game_Ui_Controller.instance.TopBar_Up_Button();
                        Game_Ui_Controller.instance.LMainBar_Hide();
                        Game_Ui_Controller.instance.MainBar_Down_Button();
                        Game_Ui_Controller.instance.Alpha_BackGround_Button(false);
                        GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_POST);
                        MailListPacket.instance.MailListPacketSendMessage();
                    }
                    break;
                default:
                    break;
            }
        }
        else
        {
            // On failure nothing is stored and no screen opens; only the error code is shown.
            SysComManager.instance.ViewErrorCheck(pReceivedPacket.iErrorCode);
        }    
    }
}
