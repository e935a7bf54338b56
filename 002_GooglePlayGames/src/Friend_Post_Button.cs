/*
 * A click sends a single cash product search for the friend add slot with the post view type, only
 * while the game state is NORMAL.
 */
using UnityEngine;

public class Friend_Post_Button : MonoBehaviour
{
    void OnClick()
    {
        if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL)
        {
            SearchSingleCashProduct.instance.SearchSingleCashSendMessage(SearchSingleCashProduct.SEARCHSINGLECASHTYPE.FRIENDADDSLOT, SearchSingleCashProduct.SEARCHVIEWTYPE.POST);
        }
    }
}
