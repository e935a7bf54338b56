/*
 * Starts the setup for an arena or tower battle when clicked, using the arena id, tower id and
 * enemy set beforehand through the three setters. The arena's mana cost gates entry, but a view
 * arena coupon also lets the click through. Arena war type 4 leads to infinity tower setup, which
 * needs the full mana and a tower id present in StageTowerManager's list. Every other war type
 * loads the saved hero lineup, passes the arena, cost and enemy to the popup controller and
 * FriendManager, and sends a friend list request.
 */
using UnityEngine;

public class Soldier_Setting_Controller : MonoBehaviour {
	
	private int m_ArenaID;
	private int m_TowerID;
	
	private ArmyManager.EnemyDto m_stEnemyUserInfo = new ArmyManager.EnemyDto();
	
	void OnClick () {
		
		
		int mana = Game_Ui_Controller.instance.GetMana();
		ArenaTable arenatable = TableManager.instance.GetArenaTableOnStaticID(m_ArenaID);
		
		int Coupon = RankingManager.instance.GetViewArenaCoupon();
		
		// Example: mana 5, cost 10 and one coupon pass this check; war type 4 then fails its own
		// mana check and shows ENERGY_SHORTAGE, while other war types continue without mana.
		if (mana >= arenatable.iManaCost || Coupon > 0)
		{
			if(arenatable.iWarType == 4)
			{
				if (mana >= arenatable.iManaCost)
				{
					System.Collections.Generic.List<StageTowerManager.TowerStageDto> stagedto = StageTowerManager.instance.GetStageDto();
					
					Total_Scroll_Manager.instance.LoadInfinityTowerUnitInfo(ArmyManager.SAVE_STAGE_TYPE.INFINITYTOWER);
					
					int tempTowerID = 0;
					
					// The scan only confirms m_TowerID is listed; if it is not, or is 0,
					// tempTowerID stays 0 and nothing after LoadInfinityTowerUnitInfo runs.
					for(int i = 0; i < stagedto.Count ; i ++){
						if(m_TowerID == stagedto[i].iStaticStageTowerId){
							tempTowerID = m_TowerID;
						}
					}	
					
					if(tempTowerID > 0){
						
						Ui_Link.instance.Destroy_Popup_Card();
						Total_Scroll_Manager.instance.Destroy_Card();
						
						Game_Ui_Controller.instance.Set_Close_In_Menu_Bar();
						
						Popup_UI_Controller.instance.SetSecondStaticNumber(m_TowerID);
						
						Total_Scroll_Manager.instance.Setting_Unit_EquipList(ArmyManager.instance.GetUnitInfoEquipList());
						
						Game_Ui_Controller.instance.Set_Open_Out_Menu_Bar((int)Game_Ui_Controller.SCROLL_TYPE.MENU_STAGE_TOWER, m_ArenaID);
						Game_Ui_Controller.instance.Reset_Setting_Scroll();

			
						Total_Scroll_Manager.instance.Create_Setting_Tower_Hero_Scroll_Frame();
						Total_Scroll_Manager.instance.Destroy_Unit_Setting_EquipImage();
						
						Total_Scroll_Manager.instance.Create_Tower_Setting_Equip_Frame(5);
						
						// 현재는 무한의 탑.
						BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER;
						// After the state change, the floor saved under the user key plus
						// InfinityTowerLastFloor is tempTowerID % 1000 minus 1, capped at the
						// tower table size minus 3: with 20 rows, id 1012 stores 11 and id 1019
						// stores 17.
						GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_HERO_TOWER_SETTING);
						
						// 무한의탑 마지막 스테이지 정보 저장
						// 아직 진행하지 않은 스테이지를 진행 하지 못하도록 방지 해둠.
						PlayerPrefs.SetInt(UserManager.instance.GetUserKey() + "InfinityTowerLastFloor", (((tempTowerID % 1000 - 1) > (TableManager.instance.GetStageTowerTableMap().Count - 3))) ? (TableManager.instance.GetStageTowerTableMap().Count - 3) : (tempTowerID % 1000 - 1));
					}
					
				}
				else
				{
					Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.ENERGY_SHORTAGE, 0);
				}
			}
			// 원정 - 타 유저
			else
			{
				Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
				if(m_ArenaID == 1)
				{
					Total_Scroll_Manager.instance.LoadHeroBattleUnitInfo(ArmyManager.SAVE_STAGE_TYPE.BATTLEOFTAREN);
				}
				else if(m_ArenaID == 2)
				{
					Total_Scroll_Manager.instance.LoadHeroBattleUnitInfo(ArmyManager.SAVE_STAGE_TYPE.BATTLEOFLORENSIA);
				}
				
				int iArenaCost = ArmyManager.instance.GetArenaCost(m_ArenaID);	// 쿠폰 사용 처리.
				
				
				Popup_UI_Controller.instance.SetStaticNumber(m_ArenaID);
				Popup_UI_Controller.instance.SetSecondStaticNumber(iArenaCost);
				Popup_UI_Controller.instance.SetlongStaticNumber(m_stEnemyUserInfo.iEnemyUserId);
				
				FriendManager.instance.SetEnemyUserInfo(m_stEnemyUserInfo);
				FriendListPacket.instance.FriendListPacketSendMessage(true);
			}
		}else{
			// 에너지 부족 알림창
			Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.ENERGY_SHORTAGE, 0);
		}
		
	}
	
	public void SetEnemyUserInfo(ArmyManager.EnemyDto stEnemyUserInfo){
		m_stEnemyUserInfo = stEnemyUserInfo;
	}
	
	public void SetArenaInfo(int ArenaID){
		m_ArenaID = ArenaID;	
	}
	
	public void SetTowerID(int TowerID){
		m_TowerID = TowerID;
	}
}
