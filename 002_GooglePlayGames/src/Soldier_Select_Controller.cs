/*
 * Handles a click on a unit card, but only in the army inventory or friend unit setting states;
 * the game sits in PUSH_MODE while it works. In the inventory a card with a unit opens the equip
 * or unequip popup, chosen by bSoldier_Equip, and the card is shrunk; in friend unit setting the
 * earlier state is restored at once. The unit and flag come from Setting_UnitInfo and
 * Setting_Equip_Flag.
 */
using UnityEngine;

public class Soldier_Select_Controller : MonoBehaviour {
	
	/// <summary>
	/// True selects the INVEN_UNIT_EQUIP popup and false, the default before Setting_Equip_Flag is
	/// called, selects INVEN_UNIT_UNEQUIP.
	/// </summary>
	bool	bSoldier_Equip;
	ArmyManager.UnitDto m_UnitInfo = new ArmyManager.UnitDto();
	void OnClick () {
		if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY ||
			GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND_UNIT_SETTING)
		{
			
			// Read before switching to PUSH_MODE so the branches below know which view the click
			// came from and can put it back.
			GameStateManager.GAME_STATE PreGameState = GameStateManager.instance.GetGameState();
			GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.PUSH_MODE);
			System.Collections.Generic.List<Total_Scroll_Manager.EquipUnitSlot> UnitList = Total_Scroll_Manager.instance.GetUnitEquipList();
			
			bool Already_Heir = false;
			if(UnitList.Count > 0){
				if(UnitList[0].UnitInfo.iStaticUnitId == m_UnitInfo.iStaticUnitId){		// 함께 하는 유닛과 현재 유닛이 같을대,
					Already_Heir = true;
				}
			}
	
			// Static id 0 means an empty slot, which only plays the warning sound; the previous state
			// is restored.
			if(m_UnitInfo.iStaticUnitId != 0)
			{
				
				Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
				if(bSoldier_Equip == true)		// 유닛 착용
				{
					// From the friend unit setting state no popup opens and the card is left as
					// it is.
					if(PreGameState == GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY){
						Popup_UI_Controller.instance.Set_Unit_Popup(this.transform.gameObject, Popup_UI_Controller.Popup_Mode_Style.INVEN_UNIT_EQUIP, m_UnitInfo);
					}
					
				}else{
					UnitTable unittable = TableManager.instance.GetUnitTableOnStaticId(m_UnitInfo.iStaticUnitId);			
					if(PreGameState == GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY){
						Popup_UI_Controller.instance.Set_Unit_Popup(this.transform.gameObject, Popup_UI_Controller.Popup_Mode_Style.INVEN_UNIT_UNEQUIP, m_UnitInfo);
					}
				}
				
				// Inventory clicks leave the state at PUSH_MODE with the card scaled near zero
				// rather than deactivated; friend unit setting clicks get the earlier state back.
				if(PreGameState == GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY){
					this.transform.localScale = new Vector3(0.0001f,0.0001f,1);
				}else{
					GameStateManager.instance.SetGameState(PreGameState);
				}
				
			}else{
				Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_WARNING, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
				GameStateManager.instance.SetGameState(PreGameState);
			}			
			
			
		}
		
	}
	
	public int Get_Soldier_Number(){
		return m_UnitInfo.iStaticUnitId;		
	}
	
	public void Setting_Equip_Flag(bool flag){
		bSoldier_Equip = flag;
	}
	
	public void Setting_UnitInfo(ArmyManager.UnitDto UnitInfo){
		m_UnitInfo = UnitInfo;
	}
	
}
