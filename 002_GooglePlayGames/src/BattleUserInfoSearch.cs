/*
 * Opens the battle user info popup for a lobby user when the player has at least user level times
 * 100 coins. Otherwise it shows a coin shortage popup.
 */
using UnityEngine;

public class BattleUserInfoSearch : MonoBehaviour
{
    private long Battle_Lobby_User_Index;
    private NetProcManager.INFLOW_TYPE m_Inflow_Type;
    private int m_ArenaID;
    
    void OnClick()
    {
        int m_CoinValue = Game_Ui_Controller.instance.GetCoin();
        // At user level 5 the threshold is 500, and exactly 500 coins passes because the test is
        // greater than or equal.
        int m_PopupValue = UserManager.instance.UserInfoValue.iUserLevel * 100;

        if (m_CoinValue >= m_PopupValue)
        {
            // The arena id goes to the popup as its second static number before the popup opens
            // with the inflow type and user index from the setters.
            Popup_UI_Controller.instance.SetSecondStaticNumber(m_ArenaID);
            Popup_UI_Controller.instance.Set_Popup_Other(Popup_UI_Controller.Popup_Mode_Style.BATTLE_USER_INFO
                                                        , (int)m_Inflow_Type
                                                        , Battle_Lobby_User_Index);
        }
        else
        {
            //코인이 충분하지 않습니다.
            Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE, 0);
        }
    }

    public void SetBattleLobbyUserIndex(long User_Index)
    {
        Battle_Lobby_User_Index = User_Index;
    }

    public void SetBattleInflowType(NetProcManager.INFLOW_TYPE type)
    {
        m_Inflow_Type = type;
    }

    public void SetArenaID(int ArenaId)
    {
        m_ArenaID = ArenaId;
    }
}
