/*
 * Requests the honor shop's trophy products and ranking timer, then decides how the shop opens.
 * The send method passes only the command time. ReceiveMessage stores the product list and timer.
 * If products exist and the ranking-period check passes, it builds the trophy shop in either
 * buying or waiting state and sends a ComeInBattlePacket request; otherwise it shows a coming-soon
 * notice. The getter finds or creates one persistent component, and the success flag tracks
 * whether the last reply carried error code 0.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

public class SearchHonorPodPacket : MonoBehaviour
{
    // 인스턴스1.Packet(Json)  통신 수신확인
    private bool m_bReceiveSuccessFlag = false;

    //-------------------------------------------------------------------
    // 수신 Packet 
    //--------------------------------------------------------------------
    private class ReceivePacket
    {
        public int iErrorCode = 0;
        public string szErrorMsg = string.Empty;
        public List<CashManager.TrophyProductDto> trophyProduct_list = new List<CashManager.TrophyProductDto>();
        /// <summary>
        /// Carries iRankingDateFrom, iRankingDateTo and iSaleDateFrom, each passed to
        /// TimerManager.CheckEventTimer below.
        /// </summary>
        public TimerManager.RankingTimerDto rankingTimer = new TimerManager.RankingTimerDto();
    }
    //-------------------------------------------------------------------
    // 송신 Packet 
    //--------------------------------------------------------------------
    private class SendPacket
    {
        public long iCommandTime = 0;
    }
    
    //-------------------------------------------------------------------
    // 인스턴스 정의문(A~C)
    //-------------------------------------------------------------------
    private static SearchHonorPodPacket s_Instance = null;
    public static SearchHonorPodPacket instance
    {
        get
        {
            if (s_Instance == null)
            {
                // Looks for an existing scene component first and creates a new GameObject only
                // when none is found.
                s_Instance = FindObjectOfType(typeof(SearchHonorPodPacket)) as SearchHonorPodPacket;
                if (s_Instance == null)
                {
                    var obj = new GameObject("SearchHonorPodPacket");
                    s_Instance = obj.AddComponent(typeof(SearchHonorPodPacket)) as SearchHonorPodPacket;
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
        m_bReceiveSuccessFlag = false;
    }
    //--------------------------------------------------------------------
    // 목적 : 명예 상점 상품 정보 요청
    //--------------------------------------------------------------------
    public void SearchHonorPodPacketSendMessage()
    {
        SendPacket _SendPacket = new SendPacket();

        _SendPacket.iCommandTime = UserManager.instance.GetCommandTime();

        // JSON string when post mode is off, packet object when it is on, both sent as
        // SEARCH_TROPHY_PRODUCT.
        if (SettingManager.instance.GetPostUse() == false)
        {
            string szData = JsonWriter.Serialize(_SendPacket);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.SEARCH_TROPHY_PRODUCT, szData);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.SEARCH_TROPHY_PRODUCT, _SendPacket);
        }
        
        // Reset after sending, so polling reports false until this request's reply succeeds.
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
            // Set for any error code 0, even when the shop then turns out empty or out of period
            // and only a notice is shown.
            m_bReceiveSuccessFlag = true;

            // Both stores run before the checks, so CashManager and RankingShopManager hold the
            // reply even when the shop does not open.
            CashManager.instance.Trophy_Setting(pReceivedPacket.trophyProduct_list);
            RankingShopManager.instance.RankShopTimer(pReceivedPacket.rankingTimer);

            //영웅 상점이 열렸을 경우
            if (pReceivedPacket.trophyProduct_list.Count > 0)
            {
                //현재 이벤트가 기간바깥이 아닐 경우
                if (TimerManager.instance.CheckEventTimer(pReceivedPacket.rankingTimer.iRankingDateFrom) == false && TimerManager.instance.CheckEventTimer(pReceivedPacket.rankingTimer.iRankingDateTo) == true)
                {
                    // Reached when CheckEventTimer returns false for the ranking start and true
                    // for the ranking end. If the honor shop is already showing, by popup mode or
                    // game state, only the cards are cleared. Otherwise the unit equip list is
                    // also reloaded and the menu bar switches to the honor shop before the frame
                    // is built.
                    if (Popup_UI_Controller.instance.GetModeStyle() == Popup_UI_Controller.Popup_Mode_Style.HONOR_SHOP || GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_HONOR_SHOP)
                    {
                        Total_Scroll_Manager.instance.Destroy_Card();
                    }
                    else
                    {
                        Total_Scroll_Manager.instance.Destroy_Card();
                        Total_Scroll_Manager.instance.Setting_Unit_EquipList(ArmyManager.instance.GetUnitInfoEquipList());
                        Game_Ui_Controller.instance.Set_TrophyShop_Button_Setting(Game_Ui_Controller.TROPHY_TAB.TROPHY_TAB);
                        Game_Ui_Controller.instance.Set_Open_In_Menu_Bar((int)Game_Ui_Controller.SCROLL_TYPE.MENU_HONOR_SHOP);                        
                    }

                    //오픈기간일 경우
                    if (TimerManager.instance.CheckEventTimer(pReceivedPacket.rankingTimer.iSaleDateFrom) == false)
                    {
                        // The sale-start check returned false: the state becomes BUYITEM and the
                        // shop timer counts toward the ranking end.
                        RankingShopManager.instance.SetRankShopState(RankingShopManager.RANKSHOPSTATE.BUYITEM);
                        Game_Ui_Controller.instance.Set_HonorShopTimer(pReceivedPacket.rankingTimer.iRankingDateTo);

                        //트로피상점을 바로 켜서 보여준다
                        Total_Scroll_Manager.instance.Create_Trophy_Shop_Scroll_Frame(Game_Ui_Controller.TROPHY_TAB.TROPHY_TAB);
                        Game_Ui_Controller.instance.Set_TrophyShop_Button_Setting(Game_Ui_Controller.TROPHY_TAB.TROPHY_TAB);
                        // Sent with 0 and false after the trophy frame is built, identically in
                        // both branches.
                        ComeInBattlePacket.instance.ComeInBattlePacketSendMessage(0, false);
                    }
                    //오픈대기
                    else
                    {
                        // The sale start is still pending: the state becomes SEARCHING and the
                        // timer counts toward the sale start instead. The frame, buttons and
                        // battle request that follow match the buying branch.
                        RankingShopManager.instance.SetRankShopState(RankingShopManager.RANKSHOPSTATE.SEARCHING);
                        Game_Ui_Controller.instance.Set_HonorShopTimer(pReceivedPacket.rankingTimer.iSaleDateFrom);

                        //트로피상점을 바로 켜서 보여준다
                        Total_Scroll_Manager.instance.Create_Trophy_Shop_Scroll_Frame(Game_Ui_Controller.TROPHY_TAB.TROPHY_TAB);
                        Game_Ui_Controller.instance.Set_TrophyShop_Button_Setting(Game_Ui_Controller.TROPHY_TAB.TROPHY_TAB);
                        ComeInBattlePacket.instance.ComeInBattlePacketSendMessage(0, false);
                    }
                }
                else
                {
                    // Products exist but the ranking-period check failed, so the same coming-soon
                    // notice as for an empty list is shown.
                    Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.COMING_SOON, 0);
                }
            }
            else
            {
                Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.COMING_SOON, 0);
            }
        }
        else
        {
            m_bReceiveSuccessFlag = false;
            // Stored shop data stays as it was; only the error code is shown.
            SysComManager.instance.ViewErrorCheck(pReceivedPacket.iErrorCode);
        }
    }

    //--------------------------------------------------------------------
    // 목적 : 통신 수신 확인
    //--------------------------------------------------------------------
    public bool GetReceiveSuccessFlag()
    {
        return m_bReceiveSuccessFlag;
    }
}
