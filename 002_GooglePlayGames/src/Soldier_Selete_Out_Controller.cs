/*
 * Releases the unit shown in an equipped slot when clicked; the menu sound always plays. For a
 * UNIT slot the unit goes to Total_Scroll_Manager.Set_Setting_Equip_Unit with false, and for an
 * ARENA_ALLIANCE_HERO slot it is wrapped in a friend hero record and passed to
 * Set_Arena_Friend_Setting with false. HERO and ALLIANCE_HERO slots, and any slot whose static id
 * is 0 or less, do nothing more.
 */
using UnityEngine;

public class Soldier_Selete_Out_Controller : MonoBehaviour {
	
	public enum SOIDER_EQUIP_TYPE {HERO = 0, UNIT = 1, ALLIANCE_HERO = 2, ARENA_ALLIANCE_HERO = 3,};
	
	public SOIDER_EQUIP_TYPE m_SoiderType;
	private 	Total_Scroll_Manager.EquipUnitSlot m_UnitInfo = new Total_Scroll_Manager.EquipUnitSlot();
	
	void OnClick () {
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		if(m_SoiderType == SOIDER_EQUIP_TYPE.UNIT && m_UnitInfo.UnitInfo.iStaticUnitId > 0){
			Total_Scroll_Manager.instance.Set_Setting_Equip_Unit(m_UnitInfo.UnitInfo, false);	
		}
		
		if(m_SoiderType == SOIDER_EQUIP_TYPE.ARENA_ALLIANCE_HERO && m_UnitInfo.UnitInfo.iStaticUnitId > 0){
			FriendManager.TotalFriendHeroInfo friendherowinfo = new FriendManager.TotalFriendHeroInfo();
			// The slot's ally user type is cast to UNIT_ALLY_TYPE; only FRIEND and ADVENTURE lead
			// to a call, and any other value leaves the record unused.
			friendherowinfo.m_Unit_Type = (ArmyManager.UNIT_ALLY_TYPE)m_UnitInfo.iAlliesUserType;
			if(friendherowinfo.m_Unit_Type == ArmyManager.UNIT_ALLY_TYPE.FRIEND){
				friendherowinfo.m_FriendList.unit 		= m_UnitInfo.UnitInfo;
				friendherowinfo.m_FriendList.iUserId 	= m_UnitInfo.lAllies_User_Id;
				Total_Scroll_Manager.instance.Set_Arena_Friend_Setting(friendherowinfo, false);		
			}else if(friendherowinfo.m_Unit_Type == ArmyManager.UNIT_ALLY_TYPE.ADVENTURE){
				friendherowinfo.m_AdventurerList.unit 		= m_UnitInfo.UnitInfo;
				friendherowinfo.m_AdventurerList.iUserId 	= m_UnitInfo.lAllies_User_Id;
				
				Total_Scroll_Manager.instance.Set_Arena_Friend_Setting(friendherowinfo, false);
			}
		}
		
	}
	
	public void Setting_UnitInfo(Total_Scroll_Manager.EquipUnitSlot UnitInfo){
		m_UnitInfo = UnitInfo;
	}
}
