using UnityEngine;

/// <summary>
/// A menu button of the town: opens the menu of its scroll type. Some menus ask the server first
/// and their reply opens them: the option popup (the push options), the arena (the come-in of the
/// battle menu, as the rank shop's alerts enter it), the honor shop (its products) and the rank
/// rewards (the ranks, then last week's reward). The shop opens on its coin tab, whose products
/// the search's reply lists. The quest shop opens as an out menu.
/// </summary>
public class Menu_Open_Button : MonoBehaviour
{
	public Game_Ui_Controller.SCROLL_TYPE m_eScrollType;

	public void OnClick()
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONOK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		switch (m_eScrollType)
		{
			case Game_Ui_Controller.SCROLL_TYPE.MENU_OPTION:
				OptionInfoSync.instance.OptionInfoSendMessage(true, false);
				break;

			case Game_Ui_Controller.SCROLL_TYPE.MENU_ARENA:
				Game_Ui_Controller.instance.Set_Arena_Init();
				BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA;
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_BATTLE_ARENA);
				ComeInBattlePacket.instance.ComeInBattlePacketSendMessage(0, false);
				break;

			case Game_Ui_Controller.SCROLL_TYPE.MENU_QUEST:
				Game_Ui_Controller.instance.Set_Open_Out_Menu_Bar((int)m_eScrollType, 0);
				break;

			case Game_Ui_Controller.SCROLL_TYPE.MENU_HONOR_SHOP:
				SearchHonorPodPacket.instance.SearchHonorPodPacketSendMessage();
				break;

			case Game_Ui_Controller.SCROLL_TYPE.MENU_RANKING:
				RankingPacket.instance.RankingPacketSendMessage();
				Come_In_Rank_Reward_Packet.instance.Come_In_Rank_Reward_PacketSendMessage();
				break;

			default:
				Game_Ui_Controller.instance.Set_Open_In_Menu_Bar((int)m_eScrollType);
				if (m_eScrollType == Game_Ui_Controller.SCROLL_TYPE.MENU_COIN)
					SearchCashPodPacket.instance.SearchCashPodSendMessage(CashManager.CASH_TAB.COIN_PACK);
				break;
		}
	}
}
