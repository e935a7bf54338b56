/*
 * Produces the stored unit in the stored quantity when clicked, after callers set the unit, count
 * and building through the three setters. A unit counts as available if ArmyManager reports it
 * owned or if the building table row for m_BuildID opens that unit. An available unit is paid for
 * in coins, the menus are rearranged and ProduceManager starts production before the state returns
 * to NORMAL. An unavailable unit only brings up a notice or an alert.
 */
using UnityEngine;

public class MakeSoldier_Controller : MonoBehaviour {
	
	/// <summary>
	/// Both start at 0 until Set_MakeCount_Setting and Set_MakeUnit_BuildID are called; a count of
	/// 0 makes the cost 0.
	/// </summary>
	private int m_Make_Count,m_BuildID;
	
	private ArmyManager.UnitDto m_MakeUnitInfo = new ArmyManager.UnitDto();
	
	void OnClick () {
		int level	= Game_Ui_Controller.instance.GetLevel();
		int coin	= Game_Ui_Controller.instance.GetCoin();
		UnitTable unittable = TableManager.instance.GetUnitTableOnStaticId(m_MakeUnitInfo.iStaticUnitId);
		
		bool bUnitHave	= ArmyManager.instance.GetUnitHaveCheck(m_MakeUnitInfo.iStaticUnitId);
		
		if(TableManager.instance.GetBuildTableOnStaticId(m_BuildID).iOpenUnitID == m_MakeUnitInfo.iStaticUnitId){
			bUnitHave = true;	
		}
		
		if(bUnitHave == true){	// 보유하고 있을 경우
			// Cost is iProduceCoin times the count: at 50 coins for 3 units the cost is 150, so
			// 120 coins shows the shortage popup and returns with nothing spent, while exactly 150
			// passes.
			if(coin < (unittable.iProduceCoin * m_Make_Count)){
				Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_WARNING, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
				Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE, 0);
				return;
			}
			
			Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
			
			Game_Ui_Controller.instance.SetMinusCoin(unittable.iProduceCoin * m_Make_Count);
			
	        
			Total_Scroll_Manager.instance.Hide_Panel();		
			Game_Ui_Controller.instance.Set_Close_Out_Menu_Bar();
			Game_Ui_Controller.instance.MainBar_Up_Button();
			
			Game_Ui_Controller.instance.LMainBar_View();			
			Game_Ui_Controller.instance.TopBar_Down_Button();
			
			ProduceManager.instance.StartArmySeeding(m_MakeUnitInfo.iStaticUnitId, m_Make_Count);
			
			Game_Ui_Controller.instance.Set_Scroll_Static_ID(m_MakeUnitInfo.iStaticUnitId, m_Make_Count);
			Game_Ui_Controller.instance.Set_Continus_Flag(true, 0);
			
			GameStateManager.instance.SetGameState (GameStateManager.GAME_STATE.NORMAL);
			
		}else{		// 보유 하고 있지 않은 경우
			// Alert
			if(System.Convert.ToInt32(unittable.szUnitMap) > UserManager.instance.GetStoryInfoOnServer.iStaticStageId)
			{
				Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_WARNING, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
				Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.NO_MAKE_UNIT,0);
			}
			else
			{
				// Reached when szUnitMap as an integer is not above the stored stage id; the
				// unit's static id is kept on SysComManager for the two-button alert.
				SysComManager.instance.SetPopupStaticId(m_MakeUnitInfo.iStaticUnitId);
				SysComManager.instance.ViewAlertFrame(3211, SysComManager.ALERTPOPUP_TYPE.ALERTTWOBUTTON, SysComManager.ALERTERROR_TYPE.DEFAULT, new string[1] {unittable.szName});
			}
		}
		
	}
	
	public void Set_MakeUnit_Info(ArmyManager.UnitDto UnitInfo){
		m_MakeUnitInfo = UnitInfo;
	}
	
	public int Get_MakeSoldier_Static_Number(){
		
		return m_MakeUnitInfo.iStaticUnitId;		
	}
	
	public void Set_MakeCount_Setting(int MakeCount){
		m_Make_Count = MakeCount;
	}
	
	public void Set_MakeUnit_BuildID(int BuildID){
		m_BuildID = BuildID;
	}
}
