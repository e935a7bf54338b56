/*
 * Scene-wide holder of UI GameObject references plus two lists of spawned card objects. Other
 * scripts reach it through the static instance property, which finds an existing Ui_Link in the
 * scene or creates one on a new GameObject. Cards added with Set_Card are destroyed together by
 * Destroy_Card. Popup cards added with Set_Popup_Card are destroyed together by Destroy_Popup_Card
 * or one at a time from the newest end by Desytory_Popup_Card_Last. Soldier_Setting_Controller
 * calls Destroy_Popup_Card and Destroy_Card before building its tower setup screens.
 */
using UnityEngine;
using System.Collections;
public class Ui_Link : MonoBehaviour {
	/// <summary>
	/// Unity serializes these public fields, so each reference can be assigned on the scene's
	/// Ui_Link in the Inspector; a Ui_Link created by the instance getter has every one of them
	/// null, and code reading them gets null.
	/// </summary>
	public GameObject m_Game_Ui_Frame;
	public GameObject m_Bar_Frame;
	public GameObject m_Popup_Frame;
	public GameObject m_Popup_Move_Frame;
	public GameObject m_Alpha_Frame;
	
	public GameObject m_Top_Frame;
	public GameObject m_UnderBar_Frame;
	
	public GameObject m_Line_Bar_1;
	public GameObject m_Scroll_Main_Frame;
	public GameObject m_Friend_Scroll_Panel;
	public GameObject m_Friend_Scroll_Grid;
	
	public GameObject m_Friend_Invite_Scroll_Panel;
	public GameObject m_Friend_Invite_Scroll_Grid;
	
	public GameObject m_Friend_Invite_Count_Scroll_Panel;
	public GameObject m_Friend_Invite_Count_Scroll_Grid;
	
	public GameObject m_Game_Friend_Scroll_Panel;
	public GameObject m_Game_Friend_Scroll_Grid;
	
	public GameObject m_GaCha_Scroll_Panel;
	public GameObject m_GaCha_Scroll_Grid;
	
	public GameObject m_In_Scroll_Panel;
	public GameObject m_In_Scroll_Grid;
	public GameObject m_Out_Scroll_Panel;
	public GameObject m_Out_Scroll_Grid;
	
	public GameObject m_Post_Scroll_Panel;
	public GameObject m_Post_Scroll_Grid;
	
	public GameObject m_Upgrade_Hero_Scroll_Panel;
	public GameObject m_Upgrade_Hero_Scroll_Grid;
	
	public GameObject m_Upgrade_Hero_Evolve_Scroll_Panel;
	public GameObject m_Upgrade_Hero_Evolve_Scroll_Grid;

	public GameObject m_Upgrade_Material_Scroll_Panel;
	public GameObject m_Upgrade_Material_Scroll_Grid;
	
	public GameObject m_Upgrade_Evolve_Scroll_Panel;
	public GameObject m_Upgrade_Evolve_Scroll_Grid;

	public GameObject m_Setting_Second_Hero_Arena_Scroll_Panel;
	public GameObject m_Setting_Second_Hero_Arena_Scroll_Grid;
	
	public GameObject m_Setting_Friend_Arena_Scroll_Panel;
	public GameObject m_Setting_Friend_Arena_Scroll_Grid;
	
	public GameObject m_Setting_Friend_Scroll_Panel;
	public GameObject m_Setting_Friend_Scroll_Grid;	
	
	public GameObject m_Setting_Hero_Scroll_Panel;
	public GameObject m_Setting_Hero_Scroll_Grid;	
	
	public GameObject m_Setting_Unit_Scroll_Panel;
	public GameObject m_Setting_Unit_Scroll_Grid;	
	
	public GameObject m_Make_Unit_Scroll_Panel;
	public GameObject m_Make_Unit_Scroll_Grid;
	
	public GameObject m_Unit_Scroll_Panel;
	public GameObject m_Unit_Scroll_Grid;
	
	public GameObject m_Hero_Scroll_Panel;
	public GameObject m_Hero_Scroll_Grid;
	
	public GameObject m_Item_Scroll_Panel;
	public GameObject m_Item_Scroll_Grid;
	
	public GameObject m_Tower_Scroll_Panel;
	public GameObject m_Tower_Scroll_Grid;
	
	public GameObject m_Honor_1_Scroll_Panel;
	public GameObject m_Honor_2_Scroll_Panel;
	public GameObject m_Honor_3_Scroll_Panel;
	public GameObject m_Honor_4_Scroll_Panel;
	public GameObject m_Honor_5_Scroll_Panel;
	public GameObject m_Honor_1_Scroll_Grid;
	public GameObject m_Honor_2_Scroll_Grid;
	public GameObject m_Honor_3_Scroll_Grid;
	public GameObject m_Honor_4_Scroll_Grid;
	public GameObject m_Honor_5_Scroll_Grid;
	
	public GameObject m_Story_Scroll_Panel;
	public GameObject m_Story_Scroll_Grid;
	
	public GameObject m_Help_Scroll_Panel;
	public GameObject m_Help_Scroll_Grid;
	
	public GameObject m_Arena_Scroll_Panel;
	public GameObject m_Arena_Scroll_Grid;
	
	public GameObject m_Line_Bar_2;
	
	public GameObject m_Friend_Frame;
	public GameObject m_Friend_Frame_New;
	public GameObject m_Friend_Back_Frame;
	public GameObject m_Friend_Add_Back_Frame;
	
	public GameObject m_Post_Frame;
	public GameObject m_Post_Back_Frame;
	
	public GameObject m_Help_Skill;
	public GameObject m_Help_Unit;
	public GameObject m_Help_Back;
	
	public GameObject m_Friend_Find_Frame;
	
	public GameObject m_Line_Bar_3;
	public GameObject m_GaCha_Frame;
	public GameObject m_GaCha_Popup_Frame;
	public GameObject m_GaCha_Resources_Frame;
	
	public GameObject m_Line_Bar_4;
	public GameObject m_Popup_Back_Frame;
	public GameObject m_Popup_Main_Back_Frame;
	public GameObject m_Popup_Info_Back_Frame;
	public GameObject m_Popup_Quest_Back_Frame;
	
	public GameObject m_Popup_Present_Frame;
	public GameObject m_Popup_Notice_Frame;
	public GameObject m_Popup_Info_Frame;
	public GameObject m_Popup_UseGem_Frame;
	public GameObject m_Popup_Normal_Frame;
	public GameObject m_Popup_GaCha_Frame;
	public GameObject m_Popup_Training_Frame;
	public GameObject m_Popup_Quest_Frame;
	public GameObject m_Popup_Other_Frame;
	public GameObject m_Level_Up_Frame;
	public GameObject m_Popup_Complete_Frame;
	public GameObject m_Popup_Skill_Master_Frame;
	public GameObject m_Popup_Hub_Login_Frame;
	public GameObject m_Popup_Notice_Info_Frame;
	public GameObject m_Popup_Break_Frame;
	public GameObject m_Popup_Ranking_Frame;
	public GameObject m_Popup_Info_Time_Frame;
	public GameObject m_Popup_GuestLogin_Select_Frame;
	public GameObject m_Popup_Power_Up_Frame;
	public GameObject m_Popup_First_Frame;
	public GameObject m_Popup_EventComplexBox;
	public GameObject m_Popup_Option;
	public GameObject m_Popup_Credit;
	public GameObject m_Popup_Reset;
	
	
	public GameObject m_GoHome_btn;
	public GameObject m_SenarioTop_Story;
	public GameObject m_SenarioTop_Hero;
	public GameObject m_SenarioTop_Event;
	
	public GameObject m_Line_Bar_5;
	public GameObject m_OK_Button;
	public GameObject m_Cancel_Button;
	public GameObject m_Only_OK_Button;
	public GameObject m_Quest_Finish_Button;
	public GameObject m_Quest_Delete_Button;
		
	
	public GameObject m_Line_Bar_6;	
	public GameObject m_Card_Back;
	public GameObject m_Card_Resize;	
	public GameObject m_Card_Case_Resize;	

	public GameObject m_Line_Bar_7;
	public GameObject m_In_Menu_Bar;
	public GameObject m_Out_Menu_Bar;
	
	public GameObject m_Main_Ranking_Button;
	public GameObject m_Main_Hero_Battle_Button;
	
	public GameObject m_Line_Bar_8;
	public GameObject m_UpgradeCenter_Frame;
	public GameObject m_Material_Select_Mark;
	public GameObject m_UpgradeCenter_Popup;
	
	public GameObject m_Line_Bar_9;
	public GameObject m_Scenario_Main_Frame;
	public GameObject m_Scenario_UI_list_Info;
	public GameObject m_Scenario_Scroll_Back;
	public GameObject m_Scenario_Stage_Info_Frame;
	public GameObject m_Scenario_Event_Button;
	public GameObject m_Scenario_Back_Button;
	public GameObject m_Scenario_Top_Button;
	public GameObject m_Scenario_Tip_Frame;
	public GameObject m_Scenario_Tip_Text;
#region Font
public UIFont m_Font_1;
public UIFont m_Font_2;	
#endregion
	
	public GameObject m_ItemEnchant_Frame;
	/// <summary>
	/// Cached singleton; null until the first instance access and again after OnApplicationQuit.
	/// </summary>
	private static Ui_Link s_Instance = null;

	/// <summary>
	/// Cards registered through Set_Card; no method removes entries, so Destroy_Card leaves every
	/// reference in the list.
	/// </summary>
	private ArrayList m_Card_Array = new ArrayList();
	/// <summary>
	/// Popup cards registered through Set_Popup_Card; entries are removed only when the newest one
	/// is closed.
	/// </summary>
	private ArrayList m_Popup_Array = new ArrayList();
	
	/// <summary>
	/// The scene search runs only while the cache is null; once found or created, the same object
	/// is returned directly. With no Ui_Link in the scene, an empty GameObject named Ui_Link gets a
	/// new component whose references are all unset.
	/// </summary>
	public static Ui_Link instance {
		get{
			if( s_Instance == null){
				s_Instance = FindObjectOfType(typeof(Ui_Link)) as Ui_Link;
				if(s_Instance == null){
					GameObject Link_Object = new GameObject("Ui_Link");
					s_Instance = Link_Object.AddComponent(typeof(Ui_Link)) as Ui_Link;
				}
			}
			return s_Instance;
		}
	}
	
	/// <summary>
	/// Clears the cache at quit, so any later access searches the scene again and, finding none,
	/// creates a new Ui_Link object.
	/// </summary>
	void OnApplicationQuit(){
		s_Instance = null;
	}
	
	/// <summary>
	/// Unity's Destroy takes effect at the end of the frame, so the cards still exist for the rest
	/// of this frame; calling this again passes the same references to Destroy again.
	/// </summary>
	public void Destroy_Card(){
		foreach(GameObject Card_Object in m_Card_Array){
			Destroy(Card_Object);
		}
	}
	
	/// <summary>
	/// Appends with no duplicate check, so one object can be registered twice.
	/// </summary>
	public void Set_Card(GameObject Card_Object){
		m_Card_Array.Add(Card_Object);
	}
	
	/// <summary>
	/// Keeps every entry in the list, so a later Desytory_Popup_Card_Last still pops one of these
	/// destroyed references per call.
	/// </summary>
	public void Destroy_Popup_Card(){
		foreach(GameObject Popup_Object in m_Popup_Array){
			Destroy(Popup_Object);
		}
	}
	
	/// <summary>
	/// Appending puts the newest popup at the end, which is the entry Desytory_Popup_Card_Last
	/// takes first.
	/// </summary>
	public void Set_Popup_Card(GameObject Popup_Object){
		m_Popup_Array.Add(Popup_Object);
	}
	
	/// <summary>
	/// Destroys only the newest popup card and removes its entry from the list, so calling it twice
	/// closes the two newest; an empty list is a no-op.
	/// </summary>
	public void Desytory_Popup_Card_Last(){
		if(m_Popup_Array.Count > 0){
			GameObject Popup_Object = (GameObject)m_Popup_Array[m_Popup_Array.Count - 1];
			// The entry is removed at once, even though Destroy only takes effect at the end of
			// the frame, so a second call in the same frame reaches the next-newest popup.
			m_Popup_Array.RemoveAt(m_Popup_Array.Count - 1);
			Destroy(Popup_Object);
		}
	}
}
