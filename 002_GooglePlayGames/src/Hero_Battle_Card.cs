/*
 * Handles one arena entry card, holding the ArenaTable row given by SetArenaInfo. When clicked, it
 * either blocks entry with a full-inventory popup or opens that arena's lobby and sends the
 * matching request packet. Clicks do nothing unless the arena is released and the player's level
 * meets its requirement.
 */
using UnityEngine;

public class Hero_Battle_Card : MonoBehaviour
{
    /// <summary>
    /// Must be set through SetArenaInfo before any click, because OnClick reads bRelease, iLv,
    /// iWarType and iID from it.
    /// </summary>
    public ArenaTable m_ArenaTable; //아레나 테이블 정보..

    //event
    private void OnClick()
    {
        // Recomputes the slot-limit state before CheckItemMax and CheckUnitMax are read below.
        ModuleManager.instance.InitItemMaxCheck();
        ModuleManager.instance.ItemUnitMaxCheck(null);
        
        //이곳이 선택되었으면..
        if(m_ArenaTable.bRelease == 1 && m_ArenaTable.iLv <= Game_Ui_Controller.instance.GetLevel())
        {
            // A full item or unit inventory takes priority over entering. The main frames, scroll
            // panel and bars are cleared and the game state is set to a popup before the limit
            // popup opens.
            if(ModuleManager.instance.CheckItemMax() || ModuleManager.instance.CheckUnitMax())
            {
                Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

                //팝업 띄우기..
                Ui_Link.instance.Destroy_Popup_Card();

                //bgm
   Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_INFANTASY, Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);

                Game_Ui_Controller.instance.m_N_In_Main_Frame.SetActive(false);  
                Game_Ui_Controller.instance.m_N_Out_Main_Frame.SetActive(false);

                //토탈 스크롤 지우기
                Total_Scroll_Manager.instance.Hide_Panel();

                //헤드바 내리기
                Game_Ui_Controller.instance.TopBar_Up_Button();

                Game_Ui_Controller.instance.LMainBar_Hide();

                //로비바 올리기
                Game_Ui_Controller.instance.MainBar_Down_Button();

                //팝업 모드 세팅
                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);

                //팝업 등급 설정
                if (ModuleManager.instance.CheckItemMax())
                {
                    // When both inventories are full, only the item-limit popup is shown, because
                    // it is tested first.
                    Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.ITEM_LIMIT_SLOT, 0);
                }
                else if (ModuleManager.instance.CheckUnitMax())
                {
                    Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.UNIT_LIMIT_SLOT, 0);
                }
            }
            //이동한다.. 풀팩핏일 경우..
            else if (m_ArenaTable.iWarType == 4) 
            {
                // War type 4 opens the lobby and sends ComeInTowerPacket instead of a ground
                // search.
                Popup_UI_Controller.instance.SetStaticNumber(m_ArenaTable.iID);

                ViewArenaLobby_Manager.instance.ShowViewArenaLobby(m_ArenaTable);

                //타임 어택!
                ComeInTowerPacket.instance.ComeInTowerPacketSendMessage();
            }
            else //사용할 수 있는 상태라면..
            {
                //다른 프레임... 지우기

                Total_Scroll_Manager.instance.Destroy_Card();

                // For any other war type, the arena id goes to RankingManager, and the same id is
                // sent in the search packet after the lobby is shown.
                RankingManager.instance.SetViewArenaID(m_ArenaTable.iID);

                //팝업 띄우기..
                ViewArenaLobby_Manager.instance.ShowViewArenaLobby(m_ArenaTable);

                Game_Ui_Controller.instance.m_N_In_PVP_Menu.gameObject.SetActive(false);

                //토탈 스크롤 지우기
                Game_Ui_Controller.instance.Reset_Lobby_Scroll();

                //검색 보내기...
                SearchGroundPacket.instance.SearchGroundPacketSendMessage(m_ArenaTable.iID);
            }
        }
    }


    public void SetArenaInfo(ArenaTable TempInfo)
    {
        this.m_ArenaTable = TempInfo;
    }
}
