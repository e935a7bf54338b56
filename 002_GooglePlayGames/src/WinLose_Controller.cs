using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Timers;

public class WinLose_Controller : MonoBehaviour
{
	/// <summary>
	/// Set_Battle_Unit_Popup stores this mode in m_Popup_Mode and GetBattlePopupMode returns it. In
	/// the code shown here, only UNIT_NEW and UNIT_NEW_HERO lead to any UI work.
	/// </summary>
	public enum BATTLE_POPUP_MODE
	{
		GEM_BOX_OPEN,
		GEM_SHORTAGE,
		UNIT_NEW
		,UNIT_NEW_HERO
	};
	
	/// <summary>
	/// Set_Battle_Result and Set_WinLose_Popup_Setting test only WIN and LOSE. For DRAW they take
	/// neither outcome branch, so only the shared reset and sound-stop steps run (plus the PvP side
	/// bar in Set_Battle_Result).
	/// </summary>
	public enum Result
	{
		WIN,
		LOSE,
		DRAW
	};
	
	/// <summary>
	/// The story reward popup's OK, passed to SetRewardResult, which reads the box index only for the tower.
	/// </summary>
	public enum SETREWARD
	{
		OK
	};
	
	/// <summary>
	/// Holds the last mode handed to Set_Battle_Unit_Popup so callers can read back which popup is
	/// up.
	/// </summary>
	BATTLE_POPUP_MODE m_Popup_Mode;
	//문구 팝업
	public GameObject   m_Battle_Result_Frame;
	public GameObject	m_Battle_Box_Open_Button;
	public GameObject   m_Tower_2nd_Box_Open_Button;	
	
	//다시하기/월드버튼
	public GameObject	m_Battle_Arena_Button_Frame;
	public GameObject 	m_Battle_Story_Button_Frame;
	public GameObject   m_Battle_Story_World_Button;
	/// <summary>
	/// Shown by Set_Tower_Result after its 5.5 second wait and hidden again by SetRewardResult and
	/// SetReward2ndResult once the boxes have been revealed.
	/// </summary>
	public GameObject   m_Battle_Tower_Box_Button;
	/// <summary>
	/// Shown by SetSecondTowerSelect after its own 5.5 second wait, so the second tower round
	/// cannot be confirmed while the boxes are still being filled.
	/// </summary>
	public GameObject   m_Battle_Tower_2nd_Box_Button;
	
	//우승 슬라이드
	public GameObject	m_Battle_Scenario_Info;	
	public GameObject 	m_Battle_Scenario_Coin_Text;
	public GameObject 	m_Battle_Scenario_Exp_Text;
	
	//PVP 우승 슬라이드
	public GameObject	m_Battle_Arena_FP_Frame;
	public GameObject 	m_Battle_Arena_FP_Text;
	
	//우승 타이틀
	public GameObject   m_Battle_Wind_Title_Text;	
	
	//타워 타이틀
	public GameObject 	m_Battle_Tower_Frame;
	public GameObject 	m_Battle_Tower_Frame_Text;
	//타워 패자 타이틀
	public GameObject 	m_Battle_Tower_Lose_Frame;
	public GameObject 	m_Battle_Tower_Lose_Text;
	
	//결과 슬라이드
	public GameObject  	m_Battle_Battle_Info;
	public GameObject 	m_Battle_Battle_Info_Text;
	
	//패배 슬라이드
	public GameObject	m_Battle_Lose_Info;
	
	//패배 타이머
	public GameObject	m_Battle_Lose_Time_Text;
	//패배 코인
	public GameObject	m_Battle_Lose_Coin_Text;
	//패배 경험치
	public GameObject	m_Battle_Lose_Exp_Text;
	
	//패배 다시하기 보석
	public GameObject	m_Battle_Lose_ReStart_Gem;
	public GameObject   m_Battle_Lose_Continue;
	public GameObject	m_Battle_Lose_ReStart_Text;
	
	//우승 보상
	public GameObject	m_Battle_Reward_Box;
	public GameObject   m_Battle_Tower_Lost_Frame;	
	public GameObject   m_Battle_Tower_Win_Frame;
	
	/// <summary>
	/// Parent of the first-round tower boxes. Set_Tower_Result looks for its "position3" and
	/// "1_Box_Reward{n}" children, and SetRewardResult hides it once the reveal starts.
	/// </summary>
	public GameObject   m_Battle_Tower_Open_Pos;
	/// <summary>
	/// Parent of the "box_{n}" children that SetRewardResult fills in tapped-box order for the
	/// first tower round.
	/// </summary>
	public GameObject   m_Battle_Tower_View_Pos;	

	/// <summary>
	/// Second-round counterparts of the two positions above, used by SetSecondTowerSelect and
	/// SetReward2ndResult.
	/// </summary>
	public GameObject   m_Battle_Tower_2nd_Open_Pos;
	public GameObject   m_Battle_Tower_2nd_View_Pos;
	
	
	/// <summary>
	/// Shown only when the chosen tower reward is a REWARD_TYPE_20 item whose static id is above
	/// SettingManager's m_ItemCutNumber. Its "Icon{n}_open", "_info", "_info1" and "_info2"
	/// children describe that item.
	/// </summary>
	public GameObject   m_Battle_Hidden_Item_Frame;
	public GameObject   m_Battle_Hidden_Item_Slot;
	
	/// <summary>
	/// Holds the Battle_Stage_Tower_Score component whose TowerSetting coroutine runs after a tower
	/// win, while the normal result frame is hidden.
	/// </summary>
	public GameObject   m_Battle_Score_Frame;
	
	
    //패배 다시하기
	public GameObject	m_Battle_Win_Frame;
	public GameObject	m_Battle_Lose_Frame;
	public GameObject	m_Battle_Reset_Frame;
	
    /// <summary>
    /// Gem shop container. Open_Gem_Shop(true) shows it with the bar frame and hides the purchase
    /// popup frame. Open_Gem_Popup later shows the purchase popup for one product.
    /// </summary>
    public GameObject   m_Battle_Cash_Frame;
    public GameObject   m_Battle_Cash_Bar_Frame;
    public GameObject   m_Battle_Cash_Popup_Frame;
	
	public GameObject	m_Battle_Lose_Timer_Title;
	
	//전투 결과 팝업
	public GameObject	m_Result_Win_Frame;
	public GameObject	m_Result_Win_1_PVE_Frame;
	public GameObject   m_Result_Win_1_PVE_Back_Button;
	public GameObject	m_Result_Win_2_PVP_Frame;
	public GameObject	m_Result_Win_3_Friend_Frame;
	public GameObject   m_Result_Win_Back_Frame;
	
	public GameObject	m_Result_Lose_Frame;
	public GameObject 	m_Result_Lose_1_Reset_Frame;
	public GameObject	m_Result_Lose_2_PVE_Frame;
	public GameObject	m_Result_Lose_3_Buy_Gem_Frame;
	public GameObject   m_Result_Lose_4_Gem_Popup_Frame;
	
	
	/// <summary>
	/// The wave progress bar and the mid-battle reward bar. Both are hidden when a result is shown
	/// and shown again by Restart_Setting.
	/// </summary>
	public GameObject   m_Wave_Stage_Bar;
	public GameObject   m_Wave_Reward_Bar;
	
	
	/// <summary>
	/// Alliance panel. Set_Init_Adventuror_Popup fills it with an invite, Set_Join_Success shows
	/// the join result in it, and Set_Mana_Short reuses it for a notice.
	/// </summary>
	public GameObject   m_Adverture_Init_Frame;
	public GameObject   m_Adverture_Popup_Frame;
	
	public GameObject   m_Result_Rebirth;
	
	int m_Die_UnitCount;
	
	//전투 상단 때
	public GameObject	m_Top_Bar;
	public GameObject   m_Back_Frame;
	
	public GameObject	m_Win_Image;
	public GameObject	m_Lose_Image;
	
	public UILabel 	m_Story_Text;
	
	//보상 획득 텍스트
	public UILabel 	m_Win_Reward_Coin_text;	
	public UILabel 	m_Win_Reward_Exp_text;		
	public UILabel 	m_Lose_Reward_Coin_text;	
	public UILabel 	m_Lose_Reward_Exp_text;	
	
	public UILabel 	m_Finish_Count_text;	
	
	//전투 버튼
	public GameObject	m_OK_Button;	

	/// <summary>
	/// Refreshed from UserManager's gem count every frame in Update, so purchases made in the gem
	/// shop show up without an explicit refresh call.
	/// </summary>
	public UILabel		m_User_Gem_Text;	
	
	/// <summary>
	/// Set false in Awake and read back through SelectRewardFlag. Nothing else in this class
	/// assigns it.
	/// </summary>
	bool m_bReward;
	/// <summary>
	/// Exposed through GetGemNeedFlag and SetGemNeedFlag so other code can share the flag. Awake
	/// resets it to false.
	/// </summary>
	bool m_bGem;
	
	/// <summary>
	/// Set_Select_Box_Obj stores this slot and object so other code can read them back through the
	/// getters; this class does not use them otherwise.
	/// </summary>
	int m_Selete_Box_Slot;
	GameObject m_Selete_Box_Object;
	
      //######################팝업 관련#########################
	public GameObject	m_Popup_Main_Back;
    public GameObject	m_Popup_Info_Back;
	public GameObject	m_Popup_Normal;
	public GameObject	m_Popup_Battle;
	public GameObject   m_Popup_Info;
	public GameObject   m_Popup_Button_Frame;
	public GameObject   m_Popup_OK_Button;
	public GameObject   m_Popup_NO_Button;
	public GameObject   m_Popup_Only_Ok_Button;
	
	public GameObject	m_Popup_Skip_Button;	
	public GameObject   m_Popup_Speed_Button;
	/// <summary>
	/// Index into m_UnsealUnitInfo. UnSeal_Check advances it and UnSeal_Clear resets it to 0.
	/// </summary>
	int m_UnSealCount = 0;	
	
	/// <summary>
	/// Index into the filtered m_Reward_list of the reward actually granted in a tower round, set
	/// by the tower reward setters. The reveal code reorders the list so that this entry lands in
	/// the box the player tapped.
	/// </summary>
	int m_Tower_ChoiceIdx;
	/// <summary>
	/// The box the player tapped in the first tower reveal, stored by SetRewardResult and
	/// SetReward2ndResult. SetSecondTowerSelect uses it to rebuild the same order and mark which of
	/// the three boxes was taken.
	/// </summary>
	int m_Tower_SelectIdx;
	
	/// <summary>
	/// Set_Reward_Setting zeroes these reward totals and then adds up the result list into them. In
	/// non-friend battles m_Reward_Coin also absorbs REWARD_TYPE_11 friendship points.
	/// </summary>
	int m_Reward_Coin;
	int m_Reward_Exp;					
	/// <summary>
	/// Month of the event jewel, compared against children named jewel_01 to jewel_12. After a
	/// reset it is 0, which matches none of the twelve, so every jewel icon ends up hidden.
	/// </summary>
	public int m_Reward_Jewel_Morth;
	/// <summary>
	/// Sum of iBirthstoneNumber over the REWARD_TYPE_30 entries of both lists passed to
	/// Set_Reward_Setting; it is shown as "*n" or "X n".
	/// </summary>
	int m_Reward_Friend_Jewel_Honor_Point;
	
	/// <summary>
	/// m_Reward_RP is copied straight from the rank argument of Set_Reward_Setting. The streak and
	/// bonus pair decides the arena trophy styling: with a streak of 5 and a bonus threshold of 3,
	/// the trophy text is drawn in yellow and the bonus line is added.
	/// </summary>
	int m_Reward_Trophy;
	int m_Reward_RP;
	int m_PVP_VictoryCount;
	int m_PVP_VictoryBonus;
	
	/// <summary>
	/// Coins gathered during the waves. Set_Middle_Coin_Setting adds to it, Set_Get_Reward_Clear
	/// zeroes it, and the story lose screen shows it.
	/// </summary>
	int m_Middle_Reward_Coin;
	
	/// <summary>
	/// While true, Update counts m_f_Finish_Count down. Every path that stops or restarts the timer
	/// also resets the count to SettingManager's m_fBattleLoseWaitTime, so a restart starts from
	/// the full wait.
	/// </summary>
	bool m_b_Exit_Count_Flag;
	float m_f_Finish_Count;
	
	public UISlider m_WaveSlider;
	public GameObject m_WaveText;
	
	public GameObject m_FaceBookPost;
	public GameObject m_ExpUpItem;

	/// <summary>
	/// Used only in Set_WinLose_Popup_Setting to slide the "position_50" node: (7 - rewardCount) *
	/// 50, so 3 rewards give 200 and 7 rewards give 0.
	/// </summary>
	int m_Reward_Box_MAX = 7;	
	/// <summary>
	/// Box images created by Set_Battle_Result. SetRewardResult hides them using the reward index,
	/// so it expects them to have been added in reward order; Destroy_Box destroys and empties the
	/// list.
	/// </summary>
	public ArrayList m_Reward_Box_Array = new ArrayList();
	public List<int> treasureChest_list = new List<int>();
	/// <summary>
	/// Unit images made by Set_Battle_Unit_Popup and destroyed by Destroy_Card_Image.
	/// </summary>
	ArrayList m_Img_Array = new ArrayList();
	/// <summary>
	/// Product cards made by Open_Gem_Shop(true) and destroyed when the shop is closed with
	/// Open_Gem_Shop(false).
	/// </summary>
	ArrayList m_Cash_Gem_Array = new ArrayList();
	ArrayList m_Box_Array = new ArrayList();
	/// <summary>
	/// Set_Battle_UnSeal assigns the caller's list here by reference, not as a copy, so
	/// UnSeal_Clear also empties the list the caller passed in.
	/// </summary>
	public List<ArmyManager.UnitDto> m_UnsealUnitInfo = new List<ArmyManager.UnitDto>();
	
	/// <summary>
	/// Main reward list, rebuilt by Set_Reward_Setting or by the tower setters. Its count decides
	/// box layouts and how many reveal steps each coroutine takes.
	/// </summary>
	List<TreasureManager.RewardDto> m_Reward_list = new List<TreasureManager.RewardDto>();	
	/// <summary>
	/// Rewards gathered mid-battle through Set_Middle_Setting. The story lose screens lay out boxes
	/// from this list instead of m_Reward_list.
	/// </summary>
	List<TreasureManager.RewardDto> m_Middle_Reward_list = new List<TreasureManager.RewardDto>();
	
	private static WinLose_Controller s_Instance = null;
	
	/// <summary>
	/// Lazy lookup: the first access searches the scene, and if no controller exists it creates a
	/// bare GameObject with one. A controller created that way has none of the inspector references
	/// set.
	/// </summary>
	public static WinLose_Controller instance {
		get {
			if(s_Instance == null) {
				s_Instance = FindObjectOfType(typeof(WinLose_Controller)) as WinLose_Controller;
	
				if (s_Instance == null) {
					var obj = new GameObject("WinLose_Controller");
					s_Instance = obj.AddComponent(typeof(WinLose_Controller)) as WinLose_Controller;
				}
			}
			return s_Instance;
		}
	}

	/// <summary>
	/// Drops the cached reference so the static field does not keep pointing at a component of a
	/// quitting application.
	/// </summary>
	void OnApplicationQuit() {
		s_Instance = null;
	}
	
	/// <summary>
	/// Seeds the lose countdown from settings, so SettingManager.instance must be usable by the
	/// time this object awakes.
	/// </summary>
	void Awake()
	{
		m_bReward = false;
		m_bGem = false;
		m_f_Finish_Count = SettingManager.instance.m_fBattleLoseWaitTime;
	}
	
	void Update()
	{
		m_User_Gem_Text.text = UserManager.instance.UserInfoValue.iUserGem.ToString();
		
		// The label shows whole seconds truncated toward zero: 2.7 s left displays "2", and -0.3 s
		// displays "0" on the last frame before the reset.
		if(m_b_Exit_Count_Flag)
		{
			m_f_Finish_Count -= Time.deltaTime;
			m_Battle_Lose_Time_Text.GetComponent<UILabel>().text = ((int)m_f_Finish_Count).ToString();
			
			// At zero the flag is cleared first, so the popup is triggered only once, and the
			// count is refilled for the next lose screen before moving on to the alliance invite
			// step.
			if(m_f_Finish_Count <= 0f)
			{
				m_b_Exit_Count_Flag = false;
				m_f_Finish_Count = SettingManager.instance.m_fBattleLoseWaitTime;
				Set_Init_Adventuror_Popup();
			}
		}
	}
	
	/// <summary>
	/// iNowWave counts from zero and iTotalWave is a plain count. For wave index 1 of 5 the label
	/// reads "2/5" and the slider is 2/5 = 0.4. Because the division is done in float, an
	/// iTotalWave of 0 yields an infinite slider value rather than an exception.
	/// </summary>
	public void SetWaveStepSlideBar(int iNowWave, int iTotalWave)
	{
		m_WaveText.GetComponent<UILabel>().text = (iNowWave + 1).ToString() + "/" + iTotalWave.ToString();
		
		float m_tempSliderValue = (float)(iNowWave + 1) / (float)iTotalWave;
		
		m_WaveSlider.sliderValue = m_tempSliderValue;
	}
	
	/// <summary>
	/// Only when the EXP booster is in use: shows a booster badge on the result frame and tells the
	/// manager to apply the booster setting for this battle.
	/// </summary>
	void ExpBoostUpItemDisplay()
	{	
		if(ExpUp_Item_Manager.instance.GetUseExpUpCheck() == true)
		{
			GameObject objAlliie = Resources.Load("Prefab/UI_Prefrb/13_battle/Battle_EXP_Boost") as GameObject;  
			// Instantiated near the origin, then reparented. Assigning transform.parent keeps the
			// world position, so the prefab's own local position and scale are copied back
			// afterwards to place the badge as authored; the same pattern repeats for every UI
			// instance in this class.
			GameObject btn = Instantiate(objAlliie, new Vector3(0,0,0.0001f), Quaternion.Euler(0,0,0.0001f)) as GameObject;
			
			btn.transform.parent = m_Battle_Result_Frame.gameObject.transform;
			btn.transform.localPosition = objAlliie.gameObject.transform.localPosition;
			btn.transform.localScale = objAlliie.gameObject.transform.localScale; 			
			// Kept so ClearExpUpItem can remove the badge later.
			m_ExpUpItem = btn;
		
			ExpUp_Item_Manager.instance.ExpUpBattleSetting();
		}
	}
	
	/// <summary>
	/// Clears the booster state in ExpUp_Item_Manager, then destroys the badge if one exists. A
	/// destroyed Unity object compares equal to null, so a later call skips the Destroy.
	/// </summary>
	public void ClearExpUpItem()
	{
		ExpUp_Item_Manager.instance.ClearBattlExpUp();
		if(m_ExpUpItem != null)
		{
			Destroy(m_ExpUpItem);
		}
	}
	
	//전투 승/패 정보 호출
	public void Set_Battle_Result(Result Result_Mode)
	{	
		// A current node index of 0 skips all result UI and goes straight to GameLoopManager's
		// EndBattleScheduleLoop coroutine in the else branch.
		if(UserManager.instance.GetNowNodeIdx() != 0)
		{
			// Read once; every branch below keys off this battle type.
			BattleManager.BATTLE_TYPE nType = BattleManager.instance.BattleTypeValue;
		
			// The button frames are deactivated first and then labelled, so the searches below
			// pass true to GetComponentsInChildren to reach inactive children.
			m_Battle_Result_Frame.gameObject.SetActive(true);
			
			m_Battle_Box_Open_Button.gameObject.SetActive(false);
			
			m_Battle_Story_Button_Frame.gameObject.SetActive(false);
			Transform[] transChildArray_Button = m_Battle_Story_Button_Frame.GetComponentsInChildren<Transform>(true);
			foreach(Transform transChild in transChildArray_Button)
			{
				// The "_ReBattle" label shows the replay mana cost as "*n", taken from the table
				// that matches the battle type. Stage battles use the story stage table, hero and
				// event battles use the stage event data, and the tower uses the arena table keyed
				// by the restart info's stage id; other types leave the label unchanged.
				if(transChild.name == "_ReBattle")
				{	
					if(nType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE)
					{
						StoryStageTable _StoryTable = TableManager.instance.GetStoryStageTableOnStaticId(StoryManager.instance.GetSelectStageNumber());
						transChild.GetComponent<UILabel>().text = "*" + _StoryTable.iManaCost.ToString();
					}
					
					if(nType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE ||
						nType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT )
					{
						StoryManager.StageEventDto _StoryTable = StoryManager.instance.GetStageEventOnStaticId(StoryManager.instance.GetSelectStageNumber());
						transChild.GetComponent<UILabel>().text = "*" + _StoryTable.iManaCost.ToString();
					}
					
					if(nType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER)
					{
						transChild.GetComponent<UILabel>().text = "*" + TableManager.instance.GetArenaTableOnStaticID(BattleManager.instance.GetReStartBattleInfo().iStaticStageId).iManaCost.ToString();
					}
				}
				
				// The tower relabels the same three buttons as retry, next floor and exit; other
				// types label them retry, world and home.
				if(nType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER)
				{	
					if(transChild.name == "_bt_ReBattle")
					{
						LocalizeManager.instance.SetLocalTextKey(transChild.gameObject, String_Define.T_String.TB_BATTLE_BUTTON_RETRY);
					}
					
					if(transChild.name == "_bt_Scenario")
					{
						LocalizeManager.instance.SetLocalTextKey(transChild.gameObject, String_Define.T_String.TB_NEXT_FLOOR);
					}
					
					if(transChild.name == "_bt_home")
					{
						LocalizeManager.instance.SetLocalTextKey(transChild.gameObject, String_Define.T_String.TB_OPTION_EXIT);
					}					
				}
				else
				{
					if(transChild.name == "_bt_ReBattle")
					{
						LocalizeManager.instance.SetLocalTextKey(transChild.gameObject, String_Define.T_String.TB_BATTLE_BUTTON_RETRY);
					}
					
					if(transChild.name == "_bt_Scenario")
					{
						LocalizeManager.instance.SetLocalTextKey(transChild.gameObject, String_Define.T_String.TB_BATTLE_BUTTON_WORLD);
					}
					
					if(transChild.name == "_bt_home")
					{
						LocalizeManager.instance.SetLocalTextKey(transChild.gameObject, String_Define.T_String.TB_HOME_GO);
					}
				}
			}
			
			// PvP buttons are labelled while hidden; they become visible further down only for PVP
			// and ARENA.
			m_Battle_Arena_Button_Frame.gameObject.SetActive(false);
			Transform[] transChildArray_PvP_Button =  m_Battle_Arena_Button_Frame.GetComponentsInChildren<Transform>(true);
			foreach(Transform transChild in transChildArray_PvP_Button)
			{
		
				if(transChild.name == "_bt_Arena")
				{
					LocalizeManager.instance.SetLocalTextKey(transChild.gameObject, String_Define.T_String.TB_BATTLE_BUTTON_CONTINUE);
				}
				
				if(transChild.name == "_bt_home")
				{
					LocalizeManager.instance.SetLocalTextKey(transChild.gameObject, String_Define.T_String.TB_HOME_GO);
				}
			}	 
			
			// Every result panel is switched off before the branch for this outcome turns its own
			// panels on, so a previous battle's layout does not stay visible.
			m_Battle_Scenario_Info.gameObject.SetActive(false);
			m_Battle_Battle_Info.gameObject.SetActive(false);
			m_Battle_Tower_Frame.gameObject.SetActive(false);
			
			m_Battle_Lose_Info.gameObject.SetActive(false);
			m_Battle_Win_Frame.gameObject.SetActive(false);
			m_Battle_Lose_Frame.gameObject.SetActive(false);
			m_Battle_Reset_Frame.gameObject.SetActive(false);
			
			
			m_Wave_Stage_Bar.gameObject.SetActive(false);
			m_Wave_Reward_Bar.gameObject.SetActive(false);
			
			// Box images from an earlier result are only hidden here; they stay alive until
			// Destroy_Box runs.
			for(int i =0; i < m_Reward_Box_Array.Count; i++)
			{
				((GameObject)m_Reward_Box_Array[i]).gameObject.SetActive(false);
			}
			//문구 팝업과 함께 사운드 중지
			Sound_BGM_Manager_fix.instance.StopBGMSound(Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);
			
			//스테이지
			if(Result_Mode == Result.WIN)
			{
				// Marks the battle as won in the game loop and sets the Android back button to its
				// BATTLEWIN handling before any win UI appears.
				GameLoopManager.instance.SetBattleLost(false);
				AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.BATTLEWIN);
				
				Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.BATTLE_WIN
																, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
																
				m_Battle_Win_Frame.gameObject.SetActive(true);					
				
				//경험치 부스터
				ExpBoostUpItemDisplay();
				
				// Story, event and hero wins show coins, EXP and one box image per reward, laid
				// out by reward count.
				if(nType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE ||
					nType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT ||
					nType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE
				)
				{
					m_Battle_Box_Open_Button.gameObject.SetActive(true);
					m_Battle_Scenario_Info.gameObject.SetActive(true);
					LocalizeManager.instance.SetLocalTextKey(m_Battle_Wind_Title_Text.gameObject, String_Define.T_String.TB_BATTLE_WIND_TITLE_TEXT);
					
					//페이스북 포스팅 액티브
					if(SocialPostManager.instance.BattleStagePostActive(SocialPostManager.SOCIALSHARETYPE.BOSSSTAGE, BattleManager.instance.GetStageStoryInfo().iStageIndex))
					{
						m_FaceBookPost.SetActive(true);
					}
					else
					{
						m_FaceBookPost.SetActive(false);
					}
						
					m_Battle_Scenario_Coin_Text.GetComponent<UILabel>().text = m_Reward_Coin.ToString();
					m_Battle_Scenario_Exp_Text.GetComponent<UILabel>().text = m_Reward_Exp.ToString();
					
					int RewardCount = m_Reward_list.Count;					
					// Layouts exist for up to six boxes. With 8 rewards the "position6" group is
					// used with slots r6_1 to r6_6; rewards 7 and 8 find no matching node and get
					// no image.
					if(RewardCount > 6)
						RewardCount = 6;
					
					Transform[] transChildArray_Box = m_Battle_Reward_Box.GetComponentsInChildren<Transform>(true);
					foreach(Transform transChild in transChildArray_Box)
					{
						
						if(transChild.name == "position"+RewardCount.ToString())
						{
							transChild.gameObject.SetActive(true);
						}						
						
						// Each child is tested against every slot name, so with 3 rewards the
						// child named "r3_2" receives the image of m_Reward_list[1].
						for (int i = 0 ; i < m_Reward_list.Count; i++ )
						{
							if(transChild.name == "r"+RewardCount.ToString()+"_"+(i + 1).ToString())
							{			
								GameObject objEffectImg = TreasureManager.instance.Get_Reward_Box_Img(m_Reward_list[i]);
								GameObject btn = Instantiate(objEffectImg, new Vector3(0,0,0.0001f), Quaternion.Euler(0,0,0.0001f)) as GameObject;
									
								btn.transform.parent = transChild.gameObject.transform;
								btn.transform.localPosition = objEffectImg.gameObject.transform.localPosition;
								btn.transform.localScale = objEffectImg.gameObject.transform.localScale; 
								
								// Recorded so SetRewardResult can hide the closed box before
								// revealing its contents, and so Destroy_Box can remove it.
								m_Reward_Box_Array.Add(btn);
							}
						}
					}
				}
				else if (nType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER)
				{	
					m_Battle_Result_Frame.gameObject.SetActive(false);
					m_Battle_Score_Frame.gameObject.SetActive(true);					
					StartCoroutine(m_Battle_Score_Frame.GetComponent<Battle_Stage_Tower_Score>().TowerSetting());
					//스테이지 스코어 애니메이션
					
					m_FaceBookPost.SetActive(false);
				}
				else
				{
					// PvP, arena and friend wins get their panels from the side-bar block below.
					m_FaceBookPost.SetActive(false);
				}
			}
			
			else if (Result_Mode == Result.LOSE)
			{
				Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.BATTLE_LOSE, 
																Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
				// Marks the battle as lost in the game loop before the lose panels are built.
				GameLoopManager.instance.SetBattleLost(true);
				
				m_FaceBookPost.SetActive(false);
				
				m_Battle_Lose_Frame.gameObject.SetActive(true);			
				
				// Story-type losses start the countdown that Update runs down, and show the wave
				// coins, an EXP of "0", the revive gem cost and the player's current gems.
				if(nType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE ||
					nType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT ||
					nType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE					
				)
				{
					m_Battle_Lose_Info.gameObject.SetActive(true);
					m_Battle_Reset_Frame.gameObject.SetActive(true);
					m_b_Exit_Count_Flag = true;
				
					m_Battle_Lose_Coin_Text.GetComponent<UILabel>().text = m_Middle_Reward_Coin.ToString();
					m_Battle_Lose_Exp_Text.GetComponent<UILabel>().text = "0";
					
					m_Battle_Lose_ReStart_Gem.GetComponent<UILabel>().text = "*" + SettingManager.instance.m_iReviveGem.ToString();
					LocalizeManager.instance.SetLocalTextKey(m_Battle_Lose_ReStart_Text.gameObject, String_Define.T_String.TB_BATTLE_FOLLOW_TEXT, UserManager.instance.UserInfoValue.iUserGem);
					LocalizeManager.instance.SetLocalTextKey(m_Battle_Lose_Continue.gameObject, String_Define.T_String.TB_BATTLE_RESET_TITLE);					
					LocalizeManager.instance.SetLocalTextKey(m_Battle_Lose_Timer_Title.gameObject, String_Define.T_String.TB_BATTLE_LOSE_TIMER_TITLE);
					
					// Same six-slot limit and slot naming as the win path, but built from the
					// rewards gathered during the waves.
					int RewardCount = m_Middle_Reward_list.Count;
					if(RewardCount > 6)
						RewardCount = 6;
					
					Transform[] transChildArray = m_Battle_Result_Frame.GetComponentsInChildren<Transform>(true);
					foreach(Transform transChild in transChildArray)
					{	
						if(transChild.name == "_text_(info)2")
						{
							LocalizeManager.instance.SetLocalTextKey(transChild.gameObject, String_Define.T_String.TB_BATTLE_FOLLOW_TEXT, UserManager.instance.UserInfoValue.iUserGem);
						}
					}
					
					Transform[] transChildArray_Box = m_Battle_Reward_Box.GetComponentsInChildren<Transform>(true);
					foreach(Transform transChild in transChildArray_Box)
					{						
						if(transChild.name == "position"+RewardCount.ToString())
						{
							transChild.gameObject.SetActive(true);
						}						
						
						for (int i = 0 ; i < m_Middle_Reward_list.Count; i++ )
						{
							if(transChild.name == "r"+RewardCount.ToString()+"_"+(i + 1).ToString())
							{
								GameObject objEffectImg = TreasureManager.instance.Get_Reward_Box_Img(m_Middle_Reward_list[i]);
								GameObject btn = Instantiate(objEffectImg, new Vector3(0,0,0.0001f), Quaternion.Euler(0,0,0.0001f)) as GameObject;
									
								btn.transform.parent = transChild.gameObject.transform;
								btn.transform.localPosition = objEffectImg.gameObject.transform.localPosition;
								btn.transform.localScale = objEffectImg.gameObject.transform.localScale; 
								
								// These images share m_Reward_Box_Array with the win path, so
								// Destroy_Box removes them too.
								m_Reward_Box_Array.Add(btn);
							}
						}
					}
				}
				// Tower losses show the rewards already earned in "slot1".."slotN", hide the world
				// button and keep only the tower lose titles.
				if(nType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER)
				{	
					m_Battle_Lose_Info.gameObject.SetActive(false);
					
					m_Battle_Story_Button_Frame.gameObject.SetActive(true);					
					m_Battle_Story_World_Button.gameObject.SetActive(false);
					
					m_Battle_Tower_Lost_Frame.gameObject.SetActive(true);
					m_Battle_Tower_Lose_Frame.gameObject.SetActive(true);
					LocalizeManager.instance.SetLocalTextKey(m_Battle_Tower_Lose_Text.gameObject, String_Define.T_String.TB_TOWER_LOSE_TEXT);
					
					Transform[] transChildArray = m_Battle_Tower_Lost_Frame.GetComponentsInChildren<Transform>(true);
					foreach(Transform transChild in transChildArray)
					{									
						for (int i = 0 ; i < m_Reward_list.Count; i++ )
						{
							if(transChild.name == "slot"+ (i + 1).ToString())
							{
								// The sound is started once per matching slot, so three rewards
								// trigger it three times.
								Sound_Effect_Manager_fix.instance.ContiueEffectPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_OPENMAGICBOXSECOND
							        											 , Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
								
								TreasureManager.instance.SetRewardBox(transChild.gameObject, m_Reward_list[i]);
							}
						}						
						if(transChild.name == "tower_lose_title")
						{
							LocalizeManager.instance.SetLocalTextKey(transChild.gameObject, String_Define.T_String.TB_TOWER_LOSE_WINNER_GET_REWARD);
						}
					}
				}
			}
			// 사이드 바 UI
			if(nType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP ||
				nType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA ||
				nType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND )
			{
				m_Battle_Battle_Info.gameObject.SetActive(true);
				m_Battle_Arena_FP_Text.GetComponent<UILabel>().text = m_Reward_Coin.ToString();
				
				// Friend and arena results name the opponent by nickname; a PVP result leaves this
				// label as it was.
				if(Result_Mode == Result.WIN)
				{
					if(nType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND)
					{
						LocalizeManager.instance.SetLocalTextKey(m_Battle_Battle_Info_Text.gameObject, String_Define.T_String.TB_FRIEND_BATTLE_WIN
													, BattleManager.instance.GetBattleEnemyInfo().stEnemyUserInfo.szNickname);
					}
					
					if(nType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA)
					{
						LocalizeManager.instance.SetLocalTextKey(m_Battle_Battle_Info_Text.gameObject, String_Define.T_String.TB_ARENA_WIN
													, BattleManager.instance.GetBattleEnemyInfo().stEnemyUserInfo.szNickname);
					}
				}
				else if (Result_Mode == Result.LOSE)
				{
					if(nType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND)
					{
						LocalizeManager.instance.SetLocalTextKey(m_Battle_Battle_Info_Text.gameObject, String_Define.T_String.TB_FRIEND_BATTLE_LOSE
													, BattleManager.instance.GetBattleEnemyInfo().stEnemyUserInfo.szNickname);
					}
					
					if(nType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA)
					{
						LocalizeManager.instance.SetLocalTextKey(m_Battle_Battle_Info_Text.gameObject, String_Define.T_String.TB_ARENA_LOSE
												, BattleManager.instance.GetBattleEnemyInfo().stEnemyUserInfo.szNickname);
					}
				}
				
				// Friend rewards are drawn with SetRewardBox directly onto the slots instead of
				// instantiated images, so nothing is added to m_Reward_Box_Array for them.
				if(nType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND)
				{
					m_Battle_Arena_FP_Frame.gameObject.SetActive(false);
					
					int RewardCount = m_Reward_list.Count;					
					if(RewardCount > 6)
						RewardCount = 6;
					
					Transform[] transChildArray_Box = m_Battle_Reward_Box.GetComponentsInChildren<Transform>(true);
					foreach(Transform transChild in transChildArray_Box)
					{
						
						if(transChild.name == "position"+RewardCount.ToString())
						{
							transChild.gameObject.SetActive(true);
						}
						
						for (int i = 0 ; i < m_Reward_list.Count; i++ )
						{
							if(transChild.name == "r"+RewardCount.ToString()+"_"+(i + 1).ToString())
							{
								TreasureManager.instance.SetRewardBox(transChild.gameObject, m_Reward_list[i]);
							}
						}
					}
					
					m_Battle_Box_Open_Button.gameObject.SetActive(true);
				}
				
				
				
				// Only the jewel matching m_Reward_Jewel_Morth stays active: month 4 keeps
				// "jewel_04" (the "d2" format pads 4 to "04") and hides the other eleven.
				if(nType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP)
				{
					Transform[] transChildArray_Box = m_Battle_Reward_Box.GetComponentsInChildren<Transform>(true);
					foreach(Transform transChild in transChildArray_Box)
					{
						if(transChild.name == "jewel")
						{
							transChild.gameObject.SetActive(true);
							for (int i = 0 ; i < 12; i++ )
							{
								Transform[] transChild_Icon_Jewel = transChild.gameObject.GetComponentsInChildren<Transform>(true);
								foreach(Transform transChild_Jewel in transChild_Icon_Jewel)
								{
									if(transChild_Jewel.name == "jewel_"+ (i + 1).ToString("d2"))
									{
										if(i+1 == instance.m_Reward_Jewel_Morth)
										{
											transChild_Jewel.gameObject.SetActive(true);
										}
										else
										{
											transChild_Jewel.gameObject.SetActive(false);
										}
									}									
								}
							}
						}
						
						if(transChild.name == "text_jewel")
						{
							transChild.GetComponent<UILabel>().text = "*" + (m_Reward_Friend_Jewel_Honor_Point).ToString();
						}
					}					
					m_Battle_Arena_Button_Frame.gameObject.SetActive(true);
				}
				
				// The arena shows trophies and rank points whether the battle was won or lost;
				// only a win can get the yellow bonus styling.
				if(nType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA)
				{
					m_Battle_Arena_FP_Frame.gameObject.SetActive(true);					
					
					if(Result_Mode == Result.WIN)
					{
						Transform[] transChildArray_Box = m_Battle_Reward_Box.GetComponentsInChildren<Transform>(true);
						foreach(Transform transChild in transChildArray_Box)
						{					
							if(transChild.name == "Trophy")
							{
								transChild.gameObject.SetActive(true);
							}
							if(transChild.name == "_Trophy")
							{	
								// The streak is compared with the bonus threshold: a streak of 3
								// against a threshold of 3 gives "[FFFF00] +n[-]", and a streak of
								// 2 gives the plain " +n".
								if(m_PVP_VictoryCount >= m_PVP_VictoryBonus)
								{
									transChild.GetComponent<UILabel>().text = "[FFFF00] +" + m_Reward_Trophy.ToString() + "[-]";
								}
								else
								{
									transChild.GetComponent<UILabel>().text = " +" + m_Reward_Trophy.ToString();
								}
							}							
							if(transChild.name == "_Rnak_point3")
							{
								transChild.GetComponent<UILabel>().text = " +" + m_Reward_RP.ToString();
							}
							if(transChild.name == "_info")
							{
								if(m_PVP_VictoryCount >= m_PVP_VictoryBonus)
								{
									// The text is put together from two localized strings, so the
									// font is applied separately with SetLaocalizeFont instead of
									// going through SetLocalTextKey.
									transChild.GetComponent<UILabel>().text = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_HAVE_RP_TROPHY) + "\n" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_WIN_BOUNS_TROPHY_TEXT, m_PVP_VictoryCount);
									LocalizeManager.instance.SetLaocalizeFont(transChild.gameObject);
								}
								else
								{
									LocalizeManager.instance.SetLocalTextKey(transChild.gameObject, String_Define.T_String.TB_HAVE_RP_TROPHY);
								}
							}
						}	
					}
					
					if(Result_Mode == Result.LOSE)
					{
						Transform[] transChildArray_Box = m_Battle_Reward_Box.GetComponentsInChildren<Transform>(true);
						foreach(Transform transChild in transChildArray_Box)
						{	
							if(transChild.name == "Trophy")
							{
								transChild.gameObject.SetActive(true);
							}
							if(transChild.name == "_Trophy")
							{
								transChild.GetComponent<UILabel>().text = " +" + m_Reward_Trophy.ToString();
							}							
							if(transChild.name == "_Rnak_point3")
							{
								transChild.GetComponent<UILabel>().text = " +" + m_Reward_RP.ToString();
							}
							if(transChild.name == "_info")
							{
								LocalizeManager.instance.SetLocalTextKey(transChild.gameObject, String_Define.T_String.TB_HAVE_RP_TROPHY);
							}
						}
					}
					
					m_Battle_Arena_Button_Frame.gameObject.SetActive(true);
				}
				
				
			}
		}
		else
		{
			// With node index 0 no panel is built and the game loop ends the battle schedule.
			StartCoroutine(GameLoopManager.instance.EndBattleScheduleLoop());
		}
	}
	
	//타워 보물상자 1차시 결과 처리
	public void Set_Tower_Score_Next()
	{
		// Lets a non-coroutine caller, such as a UI event, start Set_Tower_Result.
		StartCoroutine(Set_Tower_Result());
	}
	
	//타워 보물상자 1차시 결과 처리
	//전투결과 팝업 타워 스코어 1차
	public IEnumerator Set_Tower_Result()							
	{
		// First tower reveal: brings the result frame back in place of the score frame and lays
		// out the rewards in the fixed three-box "position3" group.
		m_Battle_Result_Frame.gameObject.SetActive(true);
		m_Battle_Box_Open_Button.gameObject.SetActive(true);
		m_Battle_Score_Frame.gameObject.SetActive(false);	
		
		m_Battle_Scenario_Info.gameObject.SetActive(false);
		
		m_Battle_Tower_Win_Frame.gameObject.SetActive(true);
		m_Battle_Tower_Frame.gameObject.SetActive(true);
		LocalizeManager.instance.SetLocalTextKey(m_Battle_Tower_Frame_Text.gameObject, String_Define.T_String.TB_TOWER_REWARD_SELECT);

		int RewardCount = 3;
		m_Battle_Box_Open_Button.gameObject.SetActive(false);
		Transform[] transChildArray_Box = m_Battle_Tower_Open_Pos.GetComponentsInChildren<Transform>(true);
		foreach(Transform transChild in transChildArray_Box)
		{	
			
			if(transChild.name == "position"+RewardCount.ToString())
			{
				transChild.gameObject.SetActive(true);
			}						
			
			for (int i = 0 ; i < m_Reward_list.Count; i++ )
			{
				// Boxes "1_Box_Reward1".."1_Box_RewardN" get the rewards in list order; the
				// tapped-box reordering happens later in SetRewardResult.
				if(transChild.name == "1_Box_Reward"+ (i + 1).ToString())
				{                            
					Sound_Effect_Manager_fix.instance.ContiueEffectPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_OPENMAGICBOXSECOND
				        											 , Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
					
					TreasureManager.instance.SetRewardBox(transChild.gameObject, m_Reward_list[i]);
				}
			}
		}
		
		//2차보상 1차 지연
		yield return new WaitForSeconds(5.5f);
		
		// Shown only after the wait, so the tower box button cannot be pressed during the 5.5
		// second reveal.
		m_Battle_Tower_Box_Button.gameObject.SetActive(true);
		
	}


	
	
	/// <summary>
	/// Second result layout using the m_Result_* frames. This is an iterator, so it does nothing
	/// unless it is run with StartCoroutine. The win path ends by starting SetResult; the lose path
	/// finishes without yielding.
	/// </summary>
	public IEnumerator Set_WinLose_Popup_Setting(Result WinLose)
	{
		// Kept hidden until SetResult finishes revealing boxes and turns it back on.
		m_Result_Win_1_PVE_Back_Button.SetActive(false);
		
		m_Wave_Stage_Bar.gameObject.SetActive(false);
		m_Wave_Reward_Bar.gameObject.SetActive(false);
			
		//UI붕괴
		if(UserManager.instance.GetNowNodeIdx() != 0)
		{
			//팝업 사운드 중지
			Sound_BGM_Manager_fix.instance.StopBGMSound(Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);
			
			if(WinLose == Result.WIN)
			{
				Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.BATTLE_WIN
																, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
				
				m_Win_Reward_Exp_text.text = m_Reward_Exp.ToString();
				m_Result_Win_Frame.SetActive(true);							
				// One of the three sub-frames is chosen by battle type. UNLIMITED_TOWER matches
				// none of them, so all three keep whatever state they already had.
				if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE 
					|| BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT
					||  BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
				{
					m_Result_Win_1_PVE_Frame.SetActive(true);
					
					m_Result_Win_2_PVP_Frame.SetActive(false);
					m_Result_Win_3_Friend_Frame.SetActive(false);
				}
				else if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND
						|| BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA)
				{
					m_Result_Win_1_PVE_Frame.SetActive(false);
					m_Result_Win_2_PVP_Frame.SetActive(false);
					m_Result_Win_3_Friend_Frame.SetActive(true);
				}				
				else if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP)
				{
					m_Result_Win_1_PVE_Frame.SetActive(false);
					m_Result_Win_2_PVP_Frame.SetActive(true);
					m_Result_Win_3_Friend_Frame.SetActive(false);
				}
				
				// Without the true argument only active children are returned, so this pass
				// touches just the nodes that are visible after the frames were switched above.
				Transform[] transChildArray_Before = m_Result_Win_Frame.GetComponentsInChildren<Transform>();
				foreach(Transform transChild_Before in transChildArray_Before)
				{
					if(transChild_Before.name == "_Button")
					{		
						transChild_Before.gameObject.SetActive(false);
					}
					
					if(transChild_Before.name == "title_lose")
					{		
						transChild_Before.gameObject.SetActive(false);
					}
					
					// PvP-style results hide the large background "z_back_L"; PvE results hide the
					// small "z_back_s".
					if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND
						|| BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA
						|| BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP)
					{	
						if(transChild_Before.name == "z_back_L")
						{		
							transChild_Before.gameObject.SetActive(false);
						}
					}
					else
					{	
						if(transChild_Before.name == "z_back_s")
						{		
							transChild_Before.gameObject.SetActive(false);
						}
					}
				}
				
				// Slides the box row by 50 units for every missing reward: 2 rewards give (7 - 2)
				// * 50 = 250, and more than 7 rewards give a negative shift.
				int Move = (m_Reward_Box_MAX - m_Reward_list.Count) * 50;
					
				Transform[] transChildArray = m_Result_Win_1_PVE_Frame.GetComponentsInChildren<Transform>();
				foreach(Transform trans_Box in transChildArray)
				{	
					if(trans_Box.name == "position_50")
					{
						trans_Box.gameObject.transform.localPosition = new Vector3(Move,0,0);
					}
					
				}
				
				Transform[] transChildArray2 = m_Result_Win_Frame.GetComponentsInChildren<Transform>(true);
				foreach(Transform transChild in transChildArray2)
				{
					if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE 
						|| BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT
						||  BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
					{
						if(transChild.name == "Result_01" && m_Reward_list.Count > 0 )
						{
							for (int i = 0 ; i < m_Reward_list.Count; i++ )
							{
								Transform[] transChild_Box = transChild.gameObject.GetComponentsInChildren<Transform>();
								foreach(Transform trans_Box in transChild_Box)
								{
									if(trans_Box.name == "icon_0"+ (i + 1).ToString())
									{
										if(m_Reward_list[i].iRewardType == (int)TB_EnumDefine.REWARD_TYPE.REWARD_TYPE_20)
										{
											continue;
										}
										
										UnitTable _TempUnittable = TableManager.instance.GetUnitTableOnStaticId(m_Reward_list[i].unit.iStaticUnitId);
									}
								}
							}
						}
					}
					else if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND)
					{
						if(transChild.name == "Result_03")
						{
							Transform[] transChild_Box = transChild.gameObject.GetComponentsInChildren<Transform>();
							foreach(Transform trans_Box in transChild_Box)
							{
								if(trans_Box.name == "Label_(point)")
								{
									LocalizeManager.instance.SetLocalTextKey(trans_Box.gameObject, string.Empty
										, String_Define.T_String.TB_MONTH_JEWEL_FRIENDPOINT, " + " + m_Reward_Friend_Jewel_Honor_Point.ToString());
								}
								if(trans_Box.name == "Label_(info)")
								{
									trans_Box.GetComponent<UILabel>().text = "Battle Win";
									LocalizeManager.instance.SetLaocalizeFont(trans_Box.gameObject);
								}
							}
						}
						
						if(transChild.name == "title_lose")
						{
							transChild.gameObject.SetActive(false);
						}
						if(transChild.name == "title_win")
						{
							transChild.gameObject.SetActive(true);
						}
						if(transChild.name == "z_back_board")
						{
							transChild.gameObject.SetActive(true);
						}
						if(transChild.name == "z_back_s")
						{
							transChild.gameObject.SetActive(true);
						}
						
						
					}
					else if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA)
					{
						if(transChild.name == "Result_03")
						{
							Transform[] transChild_Box = transChild.gameObject.GetComponentsInChildren<Transform>();
							foreach(Transform trans_Box in transChild_Box)
							{
								if(trans_Box.name == "Label_(point)")
								{
									// Positive trophies print as " + n"; zero or negative values
									// print as " n", so -5 shows " -5" with its own minus sign.
									if(m_Reward_Trophy > 0)
									{
									LocalizeManager.instance.SetLocalTextKey(trans_Box.gameObject, string.Empty
										, String_Define.T_String.TB_ARENAPOINT, " + " + m_Reward_Trophy.ToString());
									}
									else
									{
									LocalizeManager.instance.SetLocalTextKey(trans_Box.gameObject, string.Empty
										, String_Define.T_String.TB_ARENAPOINT, " " + m_Reward_Trophy.ToString());
									}
								}
							}
						}
						
						if(transChild.name == "title_lose")
						{
							transChild.gameObject.SetActive(false);
						}
						if(transChild.name == "title_win")
						{
							transChild.gameObject.SetActive(true);
						}
						if(transChild.name == "z_back_board")
						{
							transChild.gameObject.SetActive(true);
						}
						if(transChild.name == "z_back_s")
						{
							transChild.gameObject.SetActive(true);
						}
					}					
					else if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP)
					{
						if(transChild.name == "Result_02")
						{
							Transform[] transChild_Box = transChild.gameObject.GetComponentsInChildren<Transform>(true);
							foreach(Transform trans_Box in transChild_Box)
							{
								if(trans_Box.name == "Label_(count)")
								{
									trans_Box.GetComponent<UILabel>().text = "X " + m_Reward_Friend_Jewel_Honor_Point.ToString();
								}
								if(trans_Box.name == "Label_(User_jewelcount)")
								{
									trans_Box.GetComponent<UILabel>().text = UserManager.instance.UserInfoValue.iBirthStoneNumber.ToString();
								}
								if(trans_Box.name == "Label_(Jewel_Title)")
								{
									LocalizeManager.instance.SetLocalTextKey(trans_Box.gameObject, String_Define.T_String.TB_JEWEL_EVENT_TITLE, m_Reward_Jewel_Morth);
								}								
								// A fresh jewel icon is instantiated under "jewel_icon" each time
								// this runs, and all its jewel children except the current month
								// are hidden.
								if(trans_Box.name == "jewel_icon")
								{
									GameObject Jewel_Img = Resources.Load("Prefab/UI/Icon_jewel") as GameObject;
									GameObject Temp_Img = Instantiate(Jewel_Img, new Vector3(0,0,0.0001f), Quaternion.Euler(0,0,0.0001f)) as GameObject;
									
									Temp_Img.transform.parent = trans_Box.transform;
									Temp_Img.transform.localPosition = Jewel_Img.transform.localPosition;
									Temp_Img.transform.localRotation = Jewel_Img.transform.localRotation;
									Temp_Img.transform.localScale = Jewel_Img.transform.localScale;
									
									for (int i = 0 ; i < 12; i++ )
									{
										Transform[] transChild_Icon_Jewel = Temp_Img.GetComponentsInChildren<Transform>();
										foreach(Transform transChild_Jewel in transChild_Icon_Jewel)
										{
											if(transChild_Jewel.name == "jewel_"+ (i + 1).ToString("d2"))
											{
												if(i+1 != instance.m_Reward_Jewel_Morth)
												{
													transChild_Jewel.gameObject.SetActive(false);
												}
											}									
										}
									}
								}
							}
						}			
						if(transChild.name == "z_back_board")
						{
							transChild.gameObject.SetActive(true);
						}
						if(transChild.name == "z_back_s")
						{
							transChild.gameObject.SetActive(true);
						}
					}
					
					
					
					// The open effect and the box image animation are stopped here; SetResult adds
					// its own open effects when it reveals the boxes.
					if(transChild.name == "ef_Open_effect")
					{		
						transChild.gameObject.SetActive(false);
					}
					if(transChild.name == "img")
					{		
						transChild.gameObject.animation.enabled = false;
					}
				}
				
				// SetResult is started as a separate coroutine, so this one finishes right after
				// the 0.5 second wait without waiting for the boxes.
				yield return new WaitForSeconds(0.5f);
				StartCoroutine(SetResult());
			}
			if(WinLose == Result.LOSE)
			{
				Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.BATTLE_LOSE
																, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
				
				m_Result_Lose_Frame.SetActive(true);
				m_Lose_Reward_Exp_text.text = "0";
				
				// Story-type losses start the countdown and show only the PVE lose sub-frame.
				if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE 
					 || BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT
					 ||  BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
				{
					m_b_Exit_Count_Flag = true;
					m_Result_Lose_1_Reset_Frame.SetActive(false);
					m_Result_Lose_2_PVE_Frame.SetActive(true);
					m_Result_Lose_3_Buy_Gem_Frame.SetActive(false);
					m_Result_Lose_4_Gem_Popup_Frame.SetActive(false);
				}
				else if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND
						|| BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA)
				{
					// Friend and arena losses reuse the win frame with the friend sub-frame and
					// the lose title instead of using the lose frame.
					m_Result_Lose_Frame.SetActive(false);
					m_Result_Win_Frame.SetActive(true);
					m_Result_Win_1_PVE_Frame.SetActive(false);
					m_Result_Win_2_PVP_Frame.SetActive(false);
					m_Result_Win_3_Friend_Frame.SetActive(true);
					
					
					Transform[] transChildArray = m_Result_Win_Frame.GetComponentsInChildren<Transform>(true);
					foreach(Transform transChild in transChildArray)
					{
						if(transChild.name == "title_lose")
						{
							transChild.gameObject.SetActive(true);
						}
						if(transChild.name == "title_win")
						{
							transChild.gameObject.SetActive(false);
						}
						if(transChild.name == "z_back_board")
						{
							transChild.gameObject.SetActive(true);
						}
						if(transChild.name == "z_back_s")
						{
							transChild.gameObject.SetActive(true);
						}
						
						if(transChild.name == "ef_Open_effect")
						{
							transChild.gameObject.SetActive(false);
						}
						
						if(transChild.name == "title_win")
						{
							transChild.gameObject.SetActive(false);
						}
					}
				}				
				else if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP)
				{
					// PvP losses likewise reuse the win frame, with the PVP sub-frame and the lose
					// title.
					m_Result_Lose_Frame.SetActive(false);
					m_Result_Win_Frame.SetActive(true);
					m_Result_Win_1_PVE_Frame.SetActive(false);
					m_Result_Win_2_PVP_Frame.SetActive(true);
					m_Result_Win_3_Friend_Frame.SetActive(false);
					
					Transform[] transChildArray = m_Result_Win_Frame.GetComponentsInChildren<Transform>(true);
					foreach(Transform transChild in transChildArray)
					{
						if(transChild.name == "title_lose")
						{
							transChild.gameObject.SetActive(true);
						}
						if(transChild.name == "title_win")
						{
							transChild.gameObject.SetActive(false);
						}
						if(transChild.name == "z_back_board")
						{
							transChild.gameObject.SetActive(true);
						}
						if(transChild.name == "z_back_s")
						{
							transChild.gameObject.SetActive(true);
						}
						
						if(transChild.name == "ef_Open_effect")
						{
							transChild.gameObject.SetActive(false);
						}
					}
				}				
				
				// Second pass over the active children only: it applies the same background rule
				// as the win path and hides any title_win still visible.
				Transform[] transChildArray_Before = m_Result_Win_Frame.GetComponentsInChildren<Transform>();
				foreach(Transform transChild_Before in transChildArray_Before)
				{
					
					if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND
						|| BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA
						|| BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP)
					{	
						if(transChild_Before.name == "z_back_L")
						{		
							transChild_Before.gameObject.SetActive(false);
						}
					}
					else
					{	
						
						if(transChild_Before.name == "z_back_s")
						{		
							transChild_Before.gameObject.SetActive(false);
						}
					}
					
					if(transChild_Before.name == "title_win")
					{		
						transChild_Before.gameObject.SetActive(false);
					}
				}
				
				Transform[] transChildArray2 = m_Result_Lose_Frame.GetComponentsInChildren<Transform>();
				foreach(Transform transChild in transChildArray2)
				{
					if(transChild.name == "title_lose")
					{
						transChild.gameObject.SetActive(true);
					}
					if(transChild.name == "title_win")
					{
						transChild.gameObject.SetActive(false);
					}
					
					if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE 
						|| BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT
						||  BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
					{
						// These label writes repeat once per wave reward, and with no wave rewards
						// they do not run at all, so "Lose_(Coin)" keeps its previous text when
						// the list is empty.
						if(transChild.name == "Result" && m_Middle_Reward_list.Count > 0 )
						{
							for (int i = 0 ; i < m_Middle_Reward_list.Count; i++ )
							{
								Transform[] transChild_Box = transChild.gameObject.GetComponentsInChildren<Transform>();
								foreach(Transform trans_Box in transChild_Box)
								{
									if(trans_Box.name == "Lose_(Coin)")
									{
										trans_Box.GetComponent<UILabel>().text = m_Middle_Reward_Coin.ToString();
									}
									if(trans_Box.name == "_text_(info)2")
									{
										LocalizeManager.instance.SetLocalTextKey(trans_Box.gameObject, String_Define.T_String.TB_BATTLE_FOLLOW_TEXT, UserManager.instance.UserInfoValue.iUserGem);
									}
									if(trans_Box.name == "_text_(info)1")
									{
										LocalizeManager.instance.SetLocalTextKey(trans_Box.gameObject, String_Define.T_String.TB_BATTLE_RESET_TITLE);
									}
									if(trans_Box.name == "Label_(info)")
									{
										LocalizeManager.instance.SetLocalTextKey(trans_Box.gameObject, String_Define.T_String.TB_BATTLE_LOSE_TIMER_TITLE);
									}
								}
							}
						}
					}
				}
				
				
				Transform[] transChildArray_Win = m_Result_Win_Frame.GetComponentsInChildren<Transform>();
				foreach(Transform transChild in transChildArray_Win)
				{
					if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND
						|| BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA)
					{
						if(transChild.name == "Result_03")
						{
							Transform[] transChild_Box = transChild.gameObject.GetComponentsInChildren<Transform>();
							foreach(Transform trans_Box in transChild_Box)
							{
								if(trans_Box.name == "Label_(point)")
								{
									// Friend losses show the friend points; arena losses use the
									// same sign rule for trophies as the win path.
									if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND)
									{
									LocalizeManager.instance.SetLocalTextKey(trans_Box.gameObject, string.Empty
										, String_Define.T_String.TB_MONTH_JEWEL_FRIENDPOINT
										, " +" + m_Reward_Friend_Jewel_Honor_Point.ToString());
									}
									else if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA)
									{
										if(m_Reward_Trophy > 0)
										{
										LocalizeManager.instance.SetLocalTextKey(trans_Box.gameObject, string.Empty
											, String_Define.T_String.TB_ARENAPOINT
											, " + " + m_Reward_Trophy.ToString());
										}
										else
										{
										LocalizeManager.instance.SetLocalTextKey(trans_Box.gameObject, string.Empty
											, String_Define.T_String.TB_ARENAPOINT
											, " " + m_Reward_Trophy.ToString());
										}
									}
								}
								if(trans_Box.name == "Label_(info)")
								{
									LocalizeManager.instance.SetLocalTextKey(trans_Box.gameObject
										, String_Define.T_String.TB_POPUP_BATTLE_LOSE_TEXT);
								}
							}
						}
					}
					
					if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP)
					{
						if(transChild.name == "Result_02")
						{
							Transform[] transChild_Box = transChild.gameObject.GetComponentsInChildren<Transform>();
							foreach(Transform trans_Box in transChild_Box)
							{
								if(trans_Box.name == "Label_(count)")
								{
									trans_Box.GetComponent<UILabel>().text = "X " + m_Reward_Friend_Jewel_Honor_Point.ToString();
								}
								if(trans_Box.name == "Label_(User_jewelcount)")
								{
									trans_Box.GetComponent<UILabel>().text = UserManager.instance.UserInfoValue.iBirthStoneNumber.ToString();
								}
								if(trans_Box.name == "Label_(info)")
								{
									LocalizeManager.instance.SetLocalTextKey(trans_Box.gameObject
										, String_Define.T_String.TB_POPUP_BATTLE_LOSE_TEXT);
								}
								if(trans_Box.name == "Label_(Jewel_Title)")
								{
									LocalizeManager.instance.SetLocalTextKey(trans_Box.gameObject, String_Define.T_String.TB_JEWEL_EVENT_TITLE, m_Reward_Jewel_Morth);
								}
								if(trans_Box.name == "jewel_icon")
								{
									GameObject Jewel_Img = Resources.Load("Prefab/UI/Icon_jewel") as GameObject;
									GameObject Temp_Img = Instantiate(Jewel_Img, new Vector3(0,0,0.0001f), Quaternion.Euler(0,0,0.0001f)) as GameObject;
									
									Temp_Img.transform.parent = trans_Box.transform;
									Temp_Img.transform.localPosition = Jewel_Img.transform.localPosition;
									Temp_Img.transform.localRotation = Jewel_Img.transform.localRotation;
									Temp_Img.transform.localScale = Jewel_Img.transform.localScale;
									
									for (int i = 0 ; i < 12; i++ )
									{
										Transform[] transChild_Icon_Jewel = Temp_Img.GetComponentsInChildren<Transform>();
										foreach(Transform transChild_Jewel in transChild_Icon_Jewel)
										{
											if(transChild_Jewel.name == "jewel_"+ (i + 1).ToString("d2"))
											{
												if(i+1 != instance.m_Reward_Jewel_Morth)
												{
													transChild_Jewel.gameObject.SetActive(false);
												}
											}									
										}
									}	
								}
							}
						}		
					}
				}
			}
		}
		else
		{
			
			StartCoroutine(GameLoopManager.instance.EndBattleScheduleLoop());
		}
	}
	
	/// <summary>
	/// Resets the screen for a replay: hides the result frame, brings back the wave bars, stops and
	/// refills the countdown, destroys the reward box images, then restarts the music for the
	/// battle type.
	/// </summary>
	public void Restart_Setting(bool bView)
	{
		m_Battle_Result_Frame.gameObject.SetActive(false);
		
		m_Wave_Stage_Bar.gameObject.SetActive(true);
		m_Wave_Reward_Bar.gameObject.SetActive(true);
		
		m_b_Exit_Count_Flag = false;
		m_f_Finish_Count = SettingManager.instance.m_fBattleLoseWaitTime;
		
		Destroy_Box();
		
		switch(BattleManager.instance.BattleTypeValue)
		{	
		case BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT:
			Sound_BGM_Manager_fix.instance.EventStageBGMPlay();
			break;
		case BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE:
			Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_BATTLE_02
			                                               , Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);
			break;
		case BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER:
			Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_INFINITYTOWER
			                                               , Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);
			break;
		default:
			Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_BATTLE_03
			                                               , Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);
			break;
			
		// Case labels are matched by value, not by position, so STAGE and PVP still reach their
		// own cases even though they come after default.
		case BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE:
		
			// Integer division by 100: stage 2501 gives 25, which is above 24 and selects the ice
			// stage music; stage 2499 gives 24 and selects the normal battle music.
			if(StoryManager.instance.GetSelectStageNumber() / 100 > 24)
			{
				Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_ICESTAGE
				                                               , Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);
			}
			else
			{
				Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_BATTLE
				                                               , Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);
			}
			break;
		case BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP:
		case BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND:
			Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_BATTLE
			                                               , Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);
			break;			
		}
	}
	
	/// <summary>
	/// Second tower reveal. It plays an open effect on each "box_n", waits, then fills the boxes so
	/// that the chosen reward sits in the tapped box, and finally shows the hidden-item panel or
	/// the story buttons.
	/// </summary>
	public IEnumerator SetReward2ndResult(int SelectBox = 0)
	{
		if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER)
		{
			m_Battle_Tower_2nd_View_Pos.gameObject.SetActive(true);
			
			Transform[] transChildArray_Effect_Box = m_Battle_Tower_2nd_View_Pos.GetComponentsInChildren<Transform>(true);
			foreach(Transform transChild in transChildArray_Effect_Box)
			{
				for (int i = 0 ; i < m_Reward_list.Count; i++ )
				{
					if(transChild.name == "box_"+(i + 1).ToString())
					{							
						GameObject EffectImg = Resources.Load("Prefab/UI/Other/Box_Reward_Open_effect") as GameObject;
						GameObject objEffectBackImg = Instantiate(EffectImg, new Vector3(0,0,0.0001f), Quaternion.Euler(0,0,0.0001f)) as GameObject;
						
    					Sound_Effect_Manager_fix.instance.ContiueEffectPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_OPENMAGICBOXFIRST
				        											 , Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
						

						objEffectBackImg.transform.parent = transChild.gameObject.transform;
						objEffectBackImg.transform.localPosition = EffectImg.gameObject.transform.localPosition;							
						objEffectBackImg.transform.localScale = new Vector3(0.85f, 0.72f, 1.0f); 
			
						// Each effect removes itself after 6 seconds; the 0.1 second steps make
						// the boxes open one after another.
						Destroy(objEffectBackImg, 6f);				
						yield return new WaitForSeconds(0.1f);		
					}
				}
			}
			// 2.1 s minus 0.15 s per reward: 3 rewards wait 1.65 s. From 14 rewards on the value
			// is zero or below, so the wait ends at once.
			float Box_Open_Delay = 2.1f - ((float)m_Reward_list.Count * 0.15f);
			yield return new WaitForSeconds(Box_Open_Delay);
			
			// One star gets its own title text; any other star count gets the general reward text.
			if(BattleManager.instance.GetLastTowerStageScroe().iStarNum == 1)
			{
				LocalizeManager.instance.SetLocalTextKey(m_Battle_Tower_Frame_Text.gameObject, String_Define.T_String.TB_TOWER_REWARD_STAR_ONE);
			}
			else
			{
				LocalizeManager.instance.SetLocalTextKey(m_Battle_Tower_Frame_Text.gameObject, String_Define.T_String.TB_TOWER_REWARD_HAVE_START_GOOD_REWARD);
			}

			m_Battle_Tower_2nd_Open_Pos.gameObject.SetActive(false);
			m_Battle_Tower_2nd_View_Pos.gameObject.SetActive(true);
			
			List<TreasureManager.RewardDto> m_Temp_Reward_list = new List<TreasureManager.RewardDto>();			
			
			// Rebuilds the list so the granted reward lands in the tapped box. With rewards
			// [A,B,C] and choice index 2 (C): SelectBox 0 gives [C,A,B]; SelectBox 1 takes the
			// first other reward A, then C, then B, giving [A,C,B]; SelectBox 2 gives [A,B,C].
			if(SelectBox == 0)
			{
				for (int i = 0 ; i < m_Reward_list.Count; i++ )
				{
					if(i == SelectBox)
					{
						m_Temp_Reward_list.Add(m_Reward_list[m_Tower_ChoiceIdx]);
					}
				}
				
				for (int i = 0 ; i < m_Reward_list.Count; i++ )
				{
					if(i != m_Tower_ChoiceIdx)
					{					
						m_Temp_Reward_list.Add(m_Reward_list[i]);
					}
				}				
			}
			else if(SelectBox == 1)
			{
				int initNum = -1;
				for (int i = 0 ; i < m_Reward_list.Count; i++ )
				{
					if(i != m_Tower_ChoiceIdx)
					{
						initNum = i;
						m_Temp_Reward_list.Add(m_Reward_list[i]);
						break;
					}
				}
				
				for (int i = 0 ; i < m_Reward_list.Count; i++ )
				{
					if(i == SelectBox)
					{
						m_Temp_Reward_list.Add(m_Reward_list[m_Tower_ChoiceIdx]);
					}
				}
				
				for (int i = 0 ; i < m_Reward_list.Count; i++ )
				{
					if(i != m_Tower_ChoiceIdx && i != initNum)
					{					
						m_Temp_Reward_list.Add(m_Reward_list[i]);
					}
				}
			}
			else
			{
				// Any other SelectBox takes this path, which puts the chosen reward after all
				// the others.
				for (int i = 0 ; i < m_Reward_list.Count; i++ )
				{
					if(i != m_Tower_ChoiceIdx)
					{					
						m_Temp_Reward_list.Add(m_Reward_list[i]);
					}
				}
				
				for (int i = 0 ; i < m_Reward_list.Count; i++ )
				{
					if(i == SelectBox)
					{
						m_Temp_Reward_list.Add(m_Reward_list[m_Tower_ChoiceIdx]);
					}
				}
			}
			
			// Saved so SetSecondTowerSelect can recreate the same order later.
			m_Tower_SelectIdx = SelectBox;			
			Transform[] transChildArray_Box = m_Battle_Tower_2nd_View_Pos.GetComponentsInChildren<Transform>(true);
			foreach(Transform transChild in transChildArray_Box)
			{
				for (int i = 0 ; i < m_Reward_list.Count; i++ )
				{
					// Box "box_{i+1}" shows m_Temp_Reward_list[i], the reordered list, not the
					// original order.
					if(transChild.name == "box_"+ (i + 1).ToString())
					{			
						Sound_Effect_Manager_fix.instance.ContiueEffectPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_OPENMAGICBOXSECOND, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
						TreasureManager.instance.SetRewardBox(transChild.gameObject, m_Temp_Reward_list[i]);
						yield return new WaitForSeconds(0.1f);
					}
				}
			}
			
			m_Battle_Tower_Box_Button.gameObject.SetActive(false);

			// Only a REWARD_TYPE_20 item whose static id is above m_ItemCutNumber opens the
			// hidden-item panel; other type-20 items go straight to the story buttons.
			if(m_Reward_list[m_Tower_ChoiceIdx].iRewardType == (int)TB_EnumDefine.REWARD_TYPE.REWARD_TYPE_20)
			{
				if(m_Reward_list[m_Tower_ChoiceIdx].item.iStaticItemId > SettingManager.instance.m_ItemCutNumber)
				{			
					m_Battle_Hidden_Item_Frame.gameObject.SetActive(true);
					
					Transform[] transChildArray_Hidden_Item = m_Battle_Hidden_Item_Frame.GetComponentsInChildren<Transform>(true);
					foreach(Transform transChild in transChildArray_Hidden_Item)
					{
						// Open icons follow the hidden enchant count plus one: 0 enchants open one
						// icon, 1 opens two, 2 open three. Counts above 2 match no branch and
						// leave the icons as they were.
						if(m_Reward_list[m_Tower_ChoiceIdx].item.iHiddenEnchantStaticItemIdList.Count == 0)
						{							
							if(transChild.name == "Icon1_open")
							{								
								transChild.gameObject.SetActive(true);
							}
							if(transChild.name == "Icon2_open")
							{								
								transChild.gameObject.SetActive(false);
							}							
							if(transChild.name == "Icon3_open")
							{								
								transChild.gameObject.SetActive(false);
							}
						}
						
						if(m_Reward_list[m_Tower_ChoiceIdx].item.iHiddenEnchantStaticItemIdList.Count == 1)
						{							
							if(transChild.name == "Icon1_open")
							{								
								transChild.gameObject.SetActive(true);
							}
							if(transChild.name == "Icon2_open")
							{								
								transChild.gameObject.SetActive(true);
							}							
							if(transChild.name == "Icon3_open")
							{								
								transChild.gameObject.SetActive(false);
							}
						}
						
						if(m_Reward_list[m_Tower_ChoiceIdx].item.iHiddenEnchantStaticItemIdList.Count == 2)
						{							
							if(transChild.name == "Icon1_open")
							{								
								transChild.gameObject.SetActive(true);
							}
							if(transChild.name == "Icon2_open")
							{								
								transChild.gameObject.SetActive(true);
							}							
							if(transChild.name == "Icon3_open")
							{								
								transChild.gameObject.SetActive(true);
							}
						}
						
						
						if(transChild.name == "_info")
						{
							transChild.GetComponent<UILabel>().text = ItemManager.instance.FindDropItemCacheInfo(m_Reward_list[m_Tower_ChoiceIdx].item.iStaticItemId).szName;
							LocalizeManager.instance.SetLaocalizeFont(transChild.gameObject);
						}
						
						// Each option line formats the OptionEffectTable string with the
						// use-item's two parameters. If the use-item lookup returns null the line
						// becomes empty, and with fewer enchants than the line's position it is
						// set to empty.
						if(transChild.name == "_info1")
						{
							if(m_Reward_list[m_Tower_ChoiceIdx].item.iHiddenEnchantStaticItemIdList.Count > 0)
							{
								string JewelOption = string.Empty;
								UseItemTable _TempUseitem = TableManager.instance.GetUseItemTableOnStaticId(m_Reward_list[m_Tower_ChoiceIdx].item.iHiddenEnchantStaticItemIdList[0]);
								if(_TempUseitem != null)
								{
									OptionEffectTable TempOptionEffect = TableManager.instance.GetOptionEffectTableStaticID(_TempUseitem.iJewelOption);
									JewelOption += string.Format(TempOptionEffect.szOptionString,_TempUseitem.iFirstParam01, _TempUseitem.iFirstparam02);
								}
								transChild.GetComponent<UILabel>().text = JewelOption;
								LocalizeManager.instance.SetLaocalizeFont(transChild.gameObject);
							}
							else
							{
								transChild.GetComponent<UILabel>().text = string.Empty;
							}
						}
						
						if(transChild.name == "_info2")
						{
							if(m_Reward_list[m_Tower_ChoiceIdx].item.iHiddenEnchantStaticItemIdList.Count > 1)
							{
								string JewelOption = string.Empty;
								UseItemTable _TempUseitem = TableManager.instance.GetUseItemTableOnStaticId(m_Reward_list[m_Tower_ChoiceIdx].item.iHiddenEnchantStaticItemIdList[1]);
								if(_TempUseitem != null)
								{
									OptionEffectTable TempOptionEffect = TableManager.instance.GetOptionEffectTableStaticID(_TempUseitem.iJewelOption);
									JewelOption += string.Format(TempOptionEffect.szOptionString,_TempUseitem.iFirstParam01, _TempUseitem.iFirstparam02);
								}
								transChild.GetComponent<UILabel>().text = JewelOption;
								LocalizeManager.instance.SetLaocalizeFont(transChild.gameObject);
							}
							else
							{
								transChild.GetComponent<UILabel>().text = string.Empty;
							}
						}
					}
					
					TreasureManager.instance.SetRewardBox(m_Battle_Hidden_Item_Slot.gameObject, m_Reward_list[m_Tower_ChoiceIdx]);				
					// The second round uses its own open button, separate from the first round's
					// m_Battle_Box_Open_Button.
					m_Tower_2nd_Box_Open_Button.gameObject.SetActive(true);
				}
				else
				{
					m_Battle_Story_Button_Frame.gameObject.SetActive(true);
				}
				
				// The tower item count goes up only for type-20 rewards, whether or not the hidden
				// panel was shown.
				ModuleManager.instance.InfinityTowerIncreaseItemCount(m_Reward_list[m_Tower_ChoiceIdx]);
			}
			else
			{
				m_Battle_Story_Button_Frame.gameObject.SetActive(true);
			}
			
		}
	}
	
	/// <summary>
	/// Reveals reward boxes after the open button. Story-type battles open every box in place; the
	/// tower opens the first-round boxes in tapped-box order and then offers the hidden item or a
	/// paid bonus draw.
	/// </summary>
	public IEnumerator SetRewardResult(int SelectBox = 0)
	{
		if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE 
			|| BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT
					||  BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
		{
			int RewardCount = m_Reward_list.Count;
			if(RewardCount > 6)
			{
				RewardCount = 6;
			}
			
			Transform[] transChildArray_Effect_Box = m_Battle_Reward_Box.GetComponentsInChildren<Transform>(true);
			foreach(Transform transChild in transChildArray_Effect_Box)
			{
				for (int i = 0 ; i < m_Reward_list.Count; i++ )
				{
					if(transChild.name == "r"+RewardCount.ToString()+"_"+(i + 1).ToString())
					{							
						GameObject EffectImg = Resources.Load("Prefab/UI/Other/Box_Reward_Open_effect") as GameObject;
						GameObject objEffectBackImg = Instantiate(EffectImg, new Vector3(0,0,0.0001f), Quaternion.Euler(0,0,0.0001f)) as GameObject;
						
						Sound_Effect_Manager_fix.instance.ContiueEffectPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_OPENMAGICBOXFIRST
				        											 , Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
						

						objEffectBackImg.transform.parent = transChild.gameObject.transform;
						objEffectBackImg.transform.localPosition = EffectImg.gameObject.transform.localPosition;							
						objEffectBackImg.transform.localScale = new Vector3(0.85f, 0.72f, 1.0f); 
			
						Destroy(objEffectBackImg, 6f);				
						// The six-box slot naming is shared with Set_Battle_Result, so the effects
						// land on the same nodes that hold the closed box images.
						yield return new WaitForSeconds(0.1f);		
					}
				}
			}
			
			float Box_Open_Delay = 2.1f - ((float)m_Reward_list.Count * 0.15f);
			// Same timing rule as the second tower round: 2.1 s minus 0.15 s per reward.
			yield return new WaitForSeconds(Box_Open_Delay);
			
			Transform[] transChildArray_Box = m_Battle_Reward_Box.GetComponentsInChildren<Transform>(true);
			foreach(Transform transChild in transChildArray_Box)
			{
				for (int i = 0 ; i < m_Reward_list.Count; i++ )
				{
					if(transChild.name == "r"+RewardCount.ToString()+"_"+(i + 1).ToString())
					{
						((GameObject)m_Reward_Box_Array[i]).gameObject.SetActive(false); 
						
						Sound_Effect_Manager_fix.instance.ContiueEffectPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_OPENMAGICBOXSECOND
				        											 , Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
						
						TreasureManager.instance.SetRewardBox(transChild.gameObject, m_Reward_list[i]);	
						yield return new WaitForSeconds(0.1f);
					}
				}
			}
			
			LocalizeManager.instance.SetLocalTextKey(m_Battle_Tower_Frame_Text.gameObject, String_Define.T_String.TB_TOWER_REWARD_HAVE_START_GOOD_REWARD);
			
			m_Battle_Story_Button_Frame.gameObject.SetActive(true);
			
			// The world button is hidden when the server's story stage id equals this battle's
			// stage index and the node index is 1; otherwise it is shown.
			if(UserManager.instance.GetStoryInfoOnServer.iStaticStageId == 
				BattleManager.instance.GetStageStoryInfo().iStageIndex && UserManager.instance.GetNowNodeIdx() == 1)
			{
				m_Battle_Story_World_Button.gameObject.SetActive(false);
			}
			else
			{
				m_Battle_Story_World_Button.gameObject.SetActive(true);
			}
		}		
		else if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER)
		{
			int RewardCount = m_Reward_list.Count;					
			if(RewardCount > 6)
				RewardCount = 6;

			m_Battle_Tower_View_Pos.gameObject.SetActive(true);
			
			Transform[] transChildArray_Effect_Box = m_Battle_Tower_View_Pos.GetComponentsInChildren<Transform>(true);
			foreach(Transform transChild in transChildArray_Effect_Box)
			{
				for (int i = 0 ; i < m_Reward_list.Count; i++ )
				{
					if(transChild.name == "box_"+(i + 1).ToString())
					{							
						GameObject EffectImg = Resources.Load("Prefab/UI/Other/Box_Reward_Open_effect") as GameObject;
						GameObject objEffectBackImg = Instantiate(EffectImg, new Vector3(0,0,0.0001f), Quaternion.Euler(0,0,0.0001f)) as GameObject;
                        Sound_Effect_Manager_fix.instance.ContiueEffectPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_OPENMAGICBOXFIRST
				        											 , Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
						

						objEffectBackImg.transform.parent = transChild.gameObject.transform;
						objEffectBackImg.transform.localPosition = EffectImg.gameObject.transform.localPosition;							
						objEffectBackImg.transform.localScale = new Vector3(0.85f, 0.72f, 1.0f); 
			
						Destroy(objEffectBackImg, 6f);				
						yield return new WaitForSeconds(0.1f);		
					}
				}
			}
			
			float Box_Open_Delay = 2.1f - ((float)m_Reward_list.Count * 0.15f);
			yield return new WaitForSeconds(Box_Open_Delay);
			
			StageTowerTable _FindArenaTable = TableManager.instance.GetStageTowerTableStaticID(BattleManager.instance.GetReStartBattleInfo().iTowerStageId);
			
			// A tower stage whose next id is -1 hides the world button.
			if(_FindArenaTable.iNextID == -1)
			{
				m_Battle_Story_World_Button.gameObject.SetActive(false);				
			}
			
			LocalizeManager.instance.SetLocalTextKey(m_Battle_Tower_Frame_Text.gameObject, String_Define.T_String.TB_TOWER_REWARD_HAVE_START_GOOD_REWARD);

			m_Battle_Tower_Open_Pos.gameObject.SetActive(false);
			m_Battle_Tower_View_Pos.gameObject.SetActive(true);
			
			List<TreasureManager.RewardDto> m_Temp_Reward_list = new List<TreasureManager.RewardDto>();			
			
			// Same reordering as SetReward2ndResult: the granted reward
			// m_Reward_list[m_Tower_ChoiceIdx] is placed at the tapped position and the rest keep
			// their relative order.
			if(SelectBox == 0)
			{
				for (int i = 0 ; i < m_Reward_list.Count; i++ )
				{
					if(i == SelectBox)
					{
						m_Temp_Reward_list.Add(m_Reward_list[m_Tower_ChoiceIdx]);
					}
				}
				
				for (int i = 0 ; i < m_Reward_list.Count; i++ )
				{
					if(i != m_Tower_ChoiceIdx)
					{					
						m_Temp_Reward_list.Add(m_Reward_list[i]);
					}
				}				
			}
			else if(SelectBox == 1)
			{
				int initNum = -1;
				for (int i = 0 ; i < m_Reward_list.Count; i++ )
				{
					if(i != m_Tower_ChoiceIdx)
					{
						initNum = i;
						m_Temp_Reward_list.Add(m_Reward_list[i]);
						break;
					}
				}
				
				for (int i = 0 ; i < m_Reward_list.Count; i++ )
				{
					if(i == SelectBox)
					{
						m_Temp_Reward_list.Add(m_Reward_list[m_Tower_ChoiceIdx]);
					}
				}
				
				for (int i = 0 ; i < m_Reward_list.Count; i++ )
				{
					if(i != m_Tower_ChoiceIdx && i != initNum)
					{					
						m_Temp_Reward_list.Add(m_Reward_list[i]);
					}
				}
			}
			else
			{
				for (int i = 0 ; i < m_Reward_list.Count; i++ )
				{
					if(i != m_Tower_ChoiceIdx)
					{					
						m_Temp_Reward_list.Add(m_Reward_list[i]);
					}
				}
				
				for (int i = 0 ; i < m_Reward_list.Count; i++ )
				{
					if(i == SelectBox)
					{
						m_Temp_Reward_list.Add(m_Reward_list[m_Tower_ChoiceIdx]);
					}
				}
			}
			
			m_Tower_SelectIdx = SelectBox;			
			Transform[] transChildArray_Box = m_Battle_Tower_View_Pos.GetComponentsInChildren<Transform>(true);
			foreach(Transform transChild in transChildArray_Box)
			{
				for (int i = 0 ; i < m_Reward_list.Count; i++ )
				{
					if(transChild.name == "box_"+ (i + 1).ToString())
					{			
						Sound_Effect_Manager_fix.instance.ContiueEffectPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_OPENMAGICBOXSECOND, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
						TreasureManager.instance.SetRewardBox(transChild.gameObject, m_Temp_Reward_list[i]);
						yield return new WaitForSeconds(0.1f);
					}
				}
			}
			
			m_Battle_Tower_Box_Button.gameObject.SetActive(false);

			if(m_Reward_list[m_Tower_ChoiceIdx].iRewardType == (int)TB_EnumDefine.REWARD_TYPE.REWARD_TYPE_20)
			{
				if(m_Reward_list[m_Tower_ChoiceIdx].item.iStaticItemId > SettingManager.instance.m_ItemCutNumber)
				{							
					m_Battle_Hidden_Item_Frame.gameObject.SetActive(true);
					
					Transform[] transChildArray_Hidden_Item = m_Battle_Hidden_Item_Frame.GetComponentsInChildren<Transform>(true);
					foreach(Transform transChild in transChildArray_Hidden_Item)
					{
						if(m_Reward_list[m_Tower_ChoiceIdx].item.iHiddenEnchantStaticItemIdList.Count == 0)
						{							
							if(transChild.name == "Icon1_open")
							{								
								transChild.gameObject.SetActive(true);
							}
							if(transChild.name == "Icon2_open")
							{								
								transChild.gameObject.SetActive(false);
							}							
							if(transChild.name == "Icon3_open")
							{								
								transChild.gameObject.SetActive(false);
							}
						}
						
						if(m_Reward_list[m_Tower_ChoiceIdx].item.iHiddenEnchantStaticItemIdList.Count == 1)
						{							
							if(transChild.name == "Icon1_open")
							{								
								transChild.gameObject.SetActive(true);
							}
							if(transChild.name == "Icon2_open")
							{								
								transChild.gameObject.SetActive(true);
							}							
							if(transChild.name == "Icon3_open")
							{								
								transChild.gameObject.SetActive(false);
							}
						}
						
						if(m_Reward_list[m_Tower_ChoiceIdx].item.iHiddenEnchantStaticItemIdList.Count == 2)
						{							
							if(transChild.name == "Icon1_open")
							{								
								transChild.gameObject.SetActive(true);
							}
							if(transChild.name == "Icon2_open")
							{								
								transChild.gameObject.SetActive(true);
							}							
							if(transChild.name == "Icon3_open")
							{								
								transChild.gameObject.SetActive(true);
							}
						}
						
						
						if(transChild.name == "_info")
						{
							transChild.GetComponent<UILabel>().text = ItemManager.instance.FindDropItemCacheInfo(m_Reward_list[m_Tower_ChoiceIdx].item.iStaticItemId).szName;
							LocalizeManager.instance.SetLaocalizeFont(transChild.gameObject);
						}
						
						if(transChild.name == "_info1")
						{
							if(m_Reward_list[m_Tower_ChoiceIdx].item.iHiddenEnchantStaticItemIdList.Count > 0)
							{
								string JewelOption = string.Empty;
								UseItemTable _TempUseitem = TableManager.instance.GetUseItemTableOnStaticId(m_Reward_list[m_Tower_ChoiceIdx].item.iHiddenEnchantStaticItemIdList[0]);
								if(_TempUseitem != null)
								{
									OptionEffectTable TempOptionEffect = TableManager.instance.GetOptionEffectTableStaticID(_TempUseitem.iJewelOption);
									JewelOption += string.Format(TempOptionEffect.szOptionString,_TempUseitem.iFirstParam01, _TempUseitem.iFirstparam02);
								}
								transChild.GetComponent<UILabel>().text = JewelOption;
								LocalizeManager.instance.SetLaocalizeFont(transChild.gameObject);
							}
							else
							{
								transChild.GetComponent<UILabel>().text = string.Empty;
							}
						}
						
						if(transChild.name == "_info2")
						{
							if(m_Reward_list[m_Tower_ChoiceIdx].item.iHiddenEnchantStaticItemIdList.Count > 1)
							{
								string JewelOption = string.Empty;
								UseItemTable _TempUseitem = TableManager.instance.GetUseItemTableOnStaticId(m_Reward_list[m_Tower_ChoiceIdx].item.iHiddenEnchantStaticItemIdList[1]);
								if(_TempUseitem != null)
								{
									OptionEffectTable TempOptionEffect = TableManager.instance.GetOptionEffectTableStaticID(_TempUseitem.iJewelOption);
									JewelOption += string.Format(TempOptionEffect.szOptionString,_TempUseitem.iFirstParam01, _TempUseitem.iFirstparam02);
								}
								transChild.GetComponent<UILabel>().text = JewelOption;
								LocalizeManager.instance.SetLaocalizeFont(transChild.gameObject);
							}
							else
							{
								transChild.GetComponent<UILabel>().text = string.Empty;
							}
						}
					}					
					
					TreasureManager.instance.SetRewardBox(m_Battle_Hidden_Item_Slot.gameObject, m_Reward_list[m_Tower_ChoiceIdx]);					
					// A hidden item uses the first-round open button to continue.
					m_Battle_Box_Open_Button.gameObject.SetActive(true);
				}
				else
				{
					// Without a hidden item the reset frame offers a bonus draw, showing the cost
					// from the manage table and the player's current gems.
					m_Battle_Reset_Frame.gameObject.SetActive(true);
					
					Transform[] transChildArray_Hidden_Item = m_Battle_Reset_Frame.GetComponentsInChildren<Transform>(true);
					foreach(Transform transChild in transChildArray_Hidden_Item)
					{						
						if(transChild.name == "text_gem")
						{
							transChild.GetComponent<UILabel>().text = "*" + TableManager.instance.GetManageTable().iBonusDrawCost.ToString();
						}
						if(transChild.name == "_text_(info)1")
						{
							LocalizeManager.instance.SetLocalTextKey(transChild.gameObject, String_Define.T_String.TB_TOWER_PLUS_REWARD);
						}
						
						if(transChild.name == "_text_(info)2")
						{
							LocalizeManager.instance.SetLocalTextKey(transChild.gameObject, String_Define.T_String.TB_TOWER_PLUS_REWARD_TEXT, UserManager.instance.UserInfoValue.iUserGem);
						}
					}
				}
				
				ModuleManager.instance.InfinityTowerIncreaseItemCount(m_Reward_list[m_Tower_ChoiceIdx]);
			}
			else
			{
				m_Battle_Reset_Frame.gameObject.SetActive(true);
				
				Transform[] transChildArray_Hidden_Item = m_Battle_Reset_Frame.GetComponentsInChildren<Transform>(true);
				foreach(Transform transChild in transChildArray_Hidden_Item)
				{						
					if(transChild.name == "text_gem")
					{
						transChild.GetComponent<UILabel>().text = "*" + TableManager.instance.GetManageTable().iBonusDrawCost.ToString();
					}
					if(transChild.name == "_text_(info)1")
					{
						LocalizeManager.instance.SetLocalTextKey(transChild.gameObject, String_Define.T_String.TB_TOWER_PLUS_REWARD);
					}
					
					if(transChild.name == "_text_(info)2")
					{
						LocalizeManager.instance.SetLocalTextKey(transChild.gameObject, String_Define.T_String.TB_TOWER_PLUS_REWARD_TEXT, UserManager.instance.UserInfoValue.iUserGem);
					}
				}
			}
			
			
			
		}
	}
	
	/// <summary>
	/// Lets a non-coroutine caller start SetSecondTowerSelect.
	/// </summary>
	public void SetSecondSelect()
	{
		StartCoroutine(SetSecondTowerSelect());
	}
	
	
	/// <summary>
	/// Shows the second-round boxes. It rebuilds the first round's order from m_Tower_SelectIdx
	/// using whatever m_Reward_list and m_Tower_ChoiceIdx hold when it runs, and marks which box
	/// was taken.
	/// </summary>
	public IEnumerator SetSecondTowerSelect()
	{
		m_Battle_Tower_2nd_Open_Pos.gameObject.SetActive(true);
		m_Battle_Tower_View_Pos.gameObject.SetActive(false);
				
		List<TreasureManager.RewardDto> m_Temp_Reward_list = new List<TreasureManager.RewardDto>();			
		
		if(m_Tower_SelectIdx == 0)
		{
			for (int i = 0 ; i < m_Reward_list.Count; i++ )
			{
				if(i == m_Tower_SelectIdx)
				{
					m_Temp_Reward_list.Add(m_Reward_list[m_Tower_ChoiceIdx]);
				}
			}
			
			for (int i = 0 ; i < m_Reward_list.Count; i++ )
			{
				if(i != m_Tower_ChoiceIdx)
				{					
					m_Temp_Reward_list.Add(m_Reward_list[i]);
				}
			}				
		}
		else if(m_Tower_SelectIdx == 1)
		{
			int initNum = -1;
			for (int i = 0 ; i < m_Reward_list.Count; i++ )
			{
				if(i != m_Tower_ChoiceIdx)
				{
					initNum = i;
					m_Temp_Reward_list.Add(m_Reward_list[i]);
					break;
				}
			}
			
			for (int i = 0 ; i < m_Reward_list.Count; i++ )
			{
				if(i == m_Tower_SelectIdx)
				{
					m_Temp_Reward_list.Add(m_Reward_list[m_Tower_ChoiceIdx]);
				}
			}
			
			for (int i = 0 ; i < m_Reward_list.Count; i++ )
			{
				if(i != m_Tower_ChoiceIdx && i != initNum)
				{					
					m_Temp_Reward_list.Add(m_Reward_list[i]);
				}
			}
		}
		else
		{
			for (int i = 0 ; i < m_Reward_list.Count; i++ )
			{
				if(i != m_Tower_ChoiceIdx)
				{					
					m_Temp_Reward_list.Add(m_Reward_list[i]);
				}
			}
			
			for (int i = 0 ; i < m_Reward_list.Count; i++ )
			{
				if(i == m_Tower_SelectIdx)
				{
					m_Temp_Reward_list.Add(m_Reward_list[m_Tower_ChoiceIdx]);
				}
			}
		}
		
		Transform[] transChildArray_Box = m_Battle_Tower_2nd_Open_Pos.GetComponentsInChildren<Transform>(true);
		foreach(Transform transChild in transChildArray_Box)
		{
			// The taken box's "p3_n" node is hidden and its "_ef_del_n" effect is shown: with
			// m_Tower_SelectIdx 1, p3_2 is hidden, p3_1 and p3_3 stay visible, and only _ef_del2
			// is on.
			if(transChild.name == "p3_1")
			{
				if(m_Tower_SelectIdx == 0)
				{
					transChild.gameObject.SetActive(false);
				}
				else
				{
					transChild.gameObject.SetActive(true);
				}
			}
			
			if(transChild.name == "p3_2")
			{
				if(m_Tower_SelectIdx == 1)
				{
					transChild.gameObject.SetActive(false);
				}
				else
				{
					transChild.gameObject.SetActive(true);
				}
			}			

			if(transChild.name == "p3_3")
			{
				if(m_Tower_SelectIdx == 2)
				{
					transChild.gameObject.SetActive(false);
				}
				else
				{
					transChild.gameObject.SetActive(true);
				}
			}
			
			
			if(transChild.name == "_ef_del1")
			{
				if(m_Tower_SelectIdx == 0)
				{
					transChild.gameObject.SetActive(true);
				}
				else
				{
					transChild.gameObject.SetActive(false);
				}
			}
			if(transChild.name == "_ef_del2")
			{
				if(m_Tower_SelectIdx == 1)
				{
					transChild.gameObject.SetActive(true);
				}
				else
				{
					transChild.gameObject.SetActive(false);
				}
			}
			if(transChild.name == "_ef_del3")
			{
				if(m_Tower_SelectIdx == 2)
				{
					transChild.gameObject.SetActive(true);
				}
				else
				{
					transChild.gameObject.SetActive(false);
				}
			}
			
			for (int i = 0 ; i < m_Reward_list.Count; i++ )
			{
				if(transChild.name == "1_Box_Reward"+(i + 1).ToString())
				{
					Sound_Effect_Manager_fix.instance.ContiueEffectPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_OPENMAGICBOXSECOND, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
					TreasureManager.instance.SetRewardBox(transChild.gameObject, m_Temp_Reward_list[i]);
				}
			}
		}
		
		// The second-round button appears only after this 5.5 second wait.
		yield return new WaitForSeconds(5.5f);
		
		m_Battle_Tower_2nd_Box_Button.gameObject.SetActive(true);
	}
	

	/// <summary>
	/// Destroys every recorded box image and empties the list, so the next Set_Battle_Result starts
	/// filling it from index 0 and the index lookup in SetRewardResult lines up again.
	/// </summary>
	public void Destroy_Box()
	{
		foreach(GameObject obj in m_Reward_Box_Array)
		{
			Destroy(obj);
		}
		
		m_Reward_Box_Array.Clear();
	}
	
	/// <summary>
	/// Reveal step for the second result layout. For story types it plays an effect on each
	/// "Box_0n", waits, then hides "icon_0n" and draws the reward. The back button is shown at the
	/// end for every battle type.
	/// </summary>
	public IEnumerator SetResult()
	{	
		if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE 
		|| BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT
		||  BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
		{	
			for (int i = 0 ; i < m_Reward_list.Count; i++ )
			{
				Transform[] transChild_Box = m_Result_Win_1_PVE_Frame.GetComponentsInChildren<Transform>();
				foreach(Transform trans_Box in transChild_Box)
				{
					// The name is "Box_0" plus the index, so a tenth reward would look for
					// "Box_010".
					if(trans_Box.name == "Box_0"+ (i + 1).ToString())
					{							
						GameObject EffectImg = Resources.Load("Prefab/UI/Other/Box_Reward_Open_effect") as GameObject;
						GameObject objEffectBackImg = Instantiate(EffectImg, new Vector3(0,0,0.0001f), Quaternion.Euler(0,0,0.0001f)) as GameObject;

						objEffectBackImg.transform.parent = trans_Box.gameObject.transform;
						objEffectBackImg.transform.localPosition = EffectImg.gameObject.transform.localPosition;							
						objEffectBackImg.transform.localScale = new Vector3(0.85f, 0.72f, 1.0f); 
			
						Destroy(objEffectBackImg, 6f);				
						yield return new WaitForSeconds(0.3f);						
					}
				}
			}
			
			// 1.5 s minus 0.2 s per reward: 3 rewards wait 0.9 s, and 8 or more reach zero or
			// below, so the wait ends at once.
			float Box_Open_Delay = 1.5f - ((float)m_Reward_list.Count * 0.2f);
			yield return new WaitForSeconds(Box_Open_Delay);
			
			for (int i = 0 ; i < m_Reward_list.Count; i++ )
			{
				
				
				// This lookup includes inactive children, unlike the effect pass above, so boxes
				// under hidden nodes are still filled.
				Transform[] transChild_Box = m_Result_Win_1_PVE_Frame.GetComponentsInChildren<Transform>(true);
				foreach(Transform trans_Box in transChild_Box)
				{
					if(trans_Box.name == "Box_0"+ (i + 1).ToString())
					{
						Transform[] transChild_Icon = m_Result_Win_1_PVE_Frame.gameObject.GetComponentsInChildren<Transform>(true);
						foreach(Transform trans_Icon in transChild_Icon)
						{
							if(trans_Icon.name == "icon_0"+ (i + 1).ToString())
							{
								trans_Icon.gameObject.SetActive(false);
							}
						}
						Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_OPENMAGICBOXSECOND
				        											 , Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
						
						TreasureManager.instance.SetRewardBox(trans_Box.gameObject, m_Reward_list[i]);	
						yield return new WaitForSeconds(0.2f);
					}
				}
			}
		}
		
		m_Result_Win_1_PVE_Back_Button.SetActive(true);
	}
	
	public bool SelectRewardFlag()
	{
		return m_bReward;
	}
	
	public bool GetGemNeedFlag(){
		return m_bGem;
	}
	
	public void SetGemNeedFlag(bool flag){
		m_bGem = flag;
	}
	
	public BATTLE_POPUP_MODE GetBattlePopupMode()
	{
		return m_Popup_Mode;
	}
	public void Set_Select_Box_Obj(GameObject Box_obj, int Box_Slot)
	{
		m_Selete_Box_Object = Box_obj;
		m_Selete_Box_Slot = Box_Slot;
	}
	public GameObject Get_Select_Box_Obj()
	{
		return m_Selete_Box_Object;
	}
	
	public int Get_Selete_Box_Slot()
	{
		return m_Selete_Box_Slot;
	}
	
	/// <summary>
	/// Hides the result frame and stops the countdown, refilling it so the next Show_Result_Popup
	/// starts from the full wait.
	/// </summary>
	public void Hide_Result_Popup()
	{
		m_Battle_Result_Frame.gameObject.SetActive(false);
		
		m_f_Finish_Count = SettingManager.instance.m_fBattleLoseWaitTime;
		m_b_Exit_Count_Flag = false;
	}
	
	/// <summary>
	/// Shows the result frame and restarts the countdown from the full wait.
	/// </summary>
	public void Show_Result_Popup()
	{
		m_Battle_Result_Frame.gameObject.SetActive(true);
		
		m_f_Finish_Count = SettingManager.instance.m_fBattleLoseWaitTime;
		m_b_Exit_Count_Flag = true;
	}
	
	/// <summary>
	/// true opens the battle gem shop: it stops the countdown, hides the result frame and builds
	/// one product card per "Gem_0n" slot. false destroys the cards and brings the result frame
	/// back with text for either the tower or a normal loss.
	/// </summary>
	public void Open_Gem_Shop(bool bView)
	{
		if(bView)
		{	
			AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.BATTLEGEM);
			m_b_Exit_Count_Flag = false;
			
			m_f_Finish_Count = SettingManager.instance.m_fBattleLoseWaitTime;
			
			m_Battle_Result_Frame.gameObject.SetActive(false);
			m_Battle_Cash_Frame.gameObject.SetActive(true);
			
			m_Battle_Cash_Popup_Frame.gameObject.SetActive(false);
			m_Battle_Cash_Bar_Frame.gameObject.SetActive(true);
			
			List<CashManager.CashProductDto> _GemCashInfo = CashManager.instance.GetBattleGemCashInfo();
			
			if(_GemCashInfo.Count > 0)
			{	
				Transform[] transChild_GemInfo = m_Battle_Cash_Bar_Frame.GetComponentsInChildren<Transform>();
				foreach (Transform transChild in transChild_GemInfo)
				{
					if(transChild.name == "Label_(gem)")
					{
						LocalizeManager.instance.SetLocalTextKey(transChild.gameObject, String_Define.T_String.TB_POPUP_GEM_BATTLE_TITLE);
					}
					
					// Slot "Gem_0{i+1}" gets product i, so the product list must have at least as
					// many entries as slots found (up to five); a missing index throws
					// ArgumentOutOfRangeException.
					for(int i = 0 ; i < 5; i++)
					{
						if(transChild.name == "Gem_0" + (i+1).ToString())
						{	
							GameObject itemImg = Resources.Load("Prefab/UI_Card_(Balloon)/Card_Goods/Reward_gem") as GameObject;
							if(itemImg != null)
							{
								GameObject btn = Instantiate(itemImg, new Vector3(0,0,0.0001f), Quaternion.Euler(0,0,0.0001f)) as GameObject;
								btn.transform.parent = transChild.gameObject.transform;
								btn.transform.localPosition = itemImg.gameObject.transform.localPosition;
								btn.transform.localScale = itemImg.gameObject.transform.localScale; 
								
								btn.GetComponent<Battle_Buy_Gem_Controller>().SetCashProductId(_GemCashInfo[i].iStaticCashProductId);
								btn.GetComponent<Battle_Buy_Gem_Controller>().ViewCashItem(_GemCashInfo[i]);
								
								// This search runs after the card was parented to the slot, so it
								// also reaches the new card's own "icon" child. The icon prefab
								// name comes from the product item's UseItemTable entry.
								Transform[] transChild_ItemIcon = transChild.gameObject.GetComponentsInChildren<Transform>();
								foreach (Transform transChild_Item in transChild_ItemIcon)
								{
									if(transChild_Item.name == "icon")
									{
										UseItemTable _TempUseItemTable = TableManager.instance.GetUseItemTableOnStaticId(_GemCashInfo[i].iStaticItemId);
										GameObject itemImg_Icon = Resources.Load("Prefab/UI_Card_(Balloon)/Card_Goods/" + _TempUseItemTable.szItemIcon) as GameObject;
										if(itemImg_Icon != null)
										{
											GameObject btn_Icon = Instantiate(itemImg_Icon, new Vector3(0,0,0.0001f), Quaternion.Euler(0,0,0.0001f)) as GameObject;
											btn_Icon.transform.parent = transChild_Item.gameObject.transform;
											btn_Icon.transform.localPosition = itemImg_Icon.gameObject.transform.localPosition;
											btn_Icon.transform.localScale = itemImg_Icon.gameObject.transform.localScale; 
										}
									}
								}
								
								m_Cash_Gem_Array.Add(btn);
							}
						}
					}
				}
			}
		}
		else
		{
			// After the shop closes, the tower restores the bonus-draw texts and cost and leaves
			// the countdown stopped.
			if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER)
			{
				foreach(GameObject obj in m_Cash_Gem_Array)
				{
					Destroy(obj);
				}
				
				m_Battle_Cash_Frame.gameObject.SetActive(false);
				m_Battle_Result_Frame.gameObject.SetActive(true);
				
				LocalizeManager.instance.SetLocalTextKey(m_Battle_Lose_ReStart_Text.gameObject, String_Define.T_String.TB_TOWER_PLUS_REWARD_TEXT, UserManager.instance.UserInfoValue.iUserGem);
				LocalizeManager.instance.SetLocalTextKey(m_Battle_Lose_Continue.gameObject, String_Define.T_String.TB_TOWER_PLUS_REWARD);
				m_Battle_Lose_ReStart_Gem.GetComponent<UILabel>().text = "*" + TableManager.instance.GetManageTable().iBonusDrawCost.ToString();
			}
			else
			{
				foreach(GameObject obj in m_Cash_Gem_Array)
				{
					Destroy(obj);
				}
				
				m_Battle_Result_Frame.gameObject.SetActive(true);
				m_Battle_Cash_Frame.gameObject.SetActive(false);				
			
				LocalizeManager.instance.SetLocalTextKey(m_Battle_Lose_ReStart_Text.gameObject, String_Define.T_String.TB_BATTLE_FOLLOW_TEXT, UserManager.instance.UserInfoValue.iUserGem);
				LocalizeManager.instance.SetLocalTextKey(m_Battle_Lose_Continue.gameObject, String_Define.T_String.TB_BATTLE_RESET_TITLE);					
				LocalizeManager.instance.SetLocalTextKey(m_Battle_Lose_Timer_Title.gameObject, String_Define.T_String.TB_BATTLE_LOSE_TIMER_TITLE);
				// Other battle types get the revive texts back and the countdown restarts from the
				// full wait.
				m_f_Finish_Count = SettingManager.instance.m_fBattleLoseWaitTime;
				m_b_Exit_Count_Flag = true;
			}
		}
	}	
	
	/// <summary>
	/// Hides only the "Gem_Popup" child, and only if it is currently active, since the search skips
	/// inactive nodes; the frame itself stays on.
	/// </summary>
	public void Close_Gem_Popup()
	{			
		Transform[] transChildArray_Button = m_Battle_Cash_Popup_Frame.gameObject.GetComponentsInChildren<Transform>();
		foreach(Transform transChild in transChildArray_Button)
		{
			if(transChild.name == "Gem_Popup")
			{
				transChild.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Fills the purchase popup for one product: looks it up by static cash product id, picks a
	/// price, builds the gem content text and passes the id on to the buy button.
	/// </summary>
	public void Open_Gem_Popup(int CashID)
	{
		AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.BATTLEINAPP);

		m_Battle_Cash_Popup_Frame.gameObject.SetActive(true);
		float m_CashPrice = 0.0f;
		string m_CashRewardGemContent = string.Empty;
		//결제 창 금액 정보
		List<CashManager.CashProductDto> m_CashInfo = CashManager.instance.GetCashInfo();
		for(int j = 0 ; j < m_CashInfo.Count; j++)
		{
			//젬 아이디와 SKU 아이디가 같으면
			if(CashID == m_CashInfo[j].iStaticCashProductId)
			{	
				// A market price from ModuleManager, when present, is used instead of the table
				// price. If no product matches CashID the price stays 0 and the content text stays
				// empty.
				if(ModuleManager.instance.GetPriceInfo(m_CashInfo[j].szPid) != null)
				{
					m_CashPrice =  System.Convert.ToInt32(ModuleManager.instance.GetPriceInfo(m_CashInfo[j].szPid));
				}
				else
				{
					m_CashPrice =  m_CashInfo[j].fPrice;
				}
				
				UseItemTable _UesItemTable = TableManager.instance.GetUseItemTableOnStaticId(m_CashInfo[j].iStaticItemId);
				// Content text looks like "<iRealGiveGem><gem word>(<item name>)", built from the
				// product and its UseItemTable entry.
				m_CashRewardGemContent = m_CashInfo[j].iRealGiveGem + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_GEM) + "(" + _UesItemTable.szName + ")";
			}
		}		
		Transform[] transChild_Info = m_Battle_Cash_Popup_Frame.gameObject.GetComponentsInChildren<Transform>();
		foreach (Transform transChild in transChild_Info)
		{		
			if(transChild.name == "_text_(info)")
			{
				transChild.GetComponent<UILabel>().text = string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_POPUP_CASH_BUY_CASH_CONTENTS, ModuleManager.instance.GetMarketCurrencyDisplay() + m_CashPrice, m_CashRewardGemContent));
				// The market tax text is appended after formatting, so it follows the localized
				// sentence.
				transChild.GetComponent<UILabel>().text += ModuleManager.instance.GetMarketTaxDisplay();
				LocalizeManager.instance.SetLaocalizeFont(transChild.gameObject);
			}
			if(transChild.name == "_text_(info2)")
			{
				// The second info label is destroyed rather than hidden.
				Destroy(transChild.gameObject);
			}
			
			if(transChild.name == "bt_1_Button")
			{								
				transChild.GetComponent<Battle_Cash_Buy_Button>().Cash_Card_ID(CashID);
			}	
		}		
		
	}
	
	/// <summary>
	/// PvP only: replaces the PvP result sub-frame with an event jewel popup listing what the given
	/// month's birthstone gives. false brings the sub-frame and back frame back.
	/// </summary>
	public void Open_BirthStoneInfo_Popup(bool bView, int BirthMonth = 00)
	{
		if(bView)
		{
			string RewardContents = string.Empty;
			
			if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP)
			{
				m_Result_Win_2_PVP_Frame.SetActive(false);
				m_Result_Win_Back_Frame.SetActive(false);
				
				GameObject Jewel_Info = Resources.Load("Prefab/UI_Prefrb/[POPUP_Battle]Result_Popup_Panel/event_jewel") as GameObject;  
				GameObject btn = Instantiate(Jewel_Info, new Vector3(0,0,0.0001f), Quaternion.Euler(0,0,0.0001f)) as GameObject;
							
				btn.transform.parent = m_Result_Win_Frame.gameObject.transform;
				btn.transform.localPosition = Jewel_Info.gameObject.transform.localPosition;
				btn.transform.localScale = Jewel_Info.gameObject.transform.localScale; 		
				
				Transform[] transChild_RewardInfo = btn.GetComponentsInChildren<Transform>();
				foreach (Transform transChild in transChild_RewardInfo)
				{
					if(transChild.name == "Label_(info)")
					{
						// Writes one "X n" line per birthstone table row for BirthMonth, so a
						// month with two rows shows two lines.
						for(int i = 0; i < TableManager.instance.GetBirthStoneTableMap().Count; i++)
						{
							BirthStoneTable _BirthStoneTable = TableManager.instance.GetBirthStoneTableMap()[i];
							if(_BirthStoneTable.iMonth == BirthMonth)
							{
								RewardContents += "X " + _BirthStoneTable.iGetNum + "\n";
							}
						}
						transChild.GetComponent<UILabel>().text = RewardContents;
					}
					
					if(transChild.name == "Label_(Jewel_Title)")
					{
						LocalizeManager.instance.SetLocalTextKey(transChild.gameObject, String_Define.T_String.TB_JEWEL_EVENT_TITLE, m_Reward_Jewel_Morth);
					}
					
					if(transChild.name == "Label_(info)2")
					{
						transChild.GetComponent<UILabel>().text = GetBirthStoneItemInfo(BirthMonth);
						LocalizeManager.instance.SetLaocalizeFont(transChild.gameObject);
					}
					
					// Twelve month nodes "01".."12" each get a jewel icon, but every icon shows
					// the jewel of m_Reward_Jewel_Morth, not BirthMonth.
					for(int i = 0; i < 12; i++)
					{
						if(transChild.name == (i+1).ToString("d2"))
						{											
							GameObject Jewel_Img = Resources.Load("Prefab/UI/Icon_jewel") as GameObject;  
							GameObject Temp_Img = Instantiate(Jewel_Img, new Vector3(0,0,0.0001f), Quaternion.Euler(0,0,0.0001f)) as GameObject;
					
							Temp_Img.transform.parent = transChild.transform;
							Temp_Img.transform.localPosition = Jewel_Img.transform.localPosition;
							Temp_Img.transform.localRotation = Jewel_Img.transform.localRotation;
							Temp_Img.transform.localScale = Jewel_Img.transform.localScale;
							
							for (int j = 0 ; j < 12; j++ )
							{
								Transform[] transChild_Icon_Jewel = Temp_Img.GetComponentsInChildren<Transform>();
								foreach(Transform transChild_Jewel in transChild_Icon_Jewel)
								{
									if(transChild_Jewel.name == "jewel_"+ (j + 1).ToString("d2"))
									{
										if(j+1 != instance.m_Reward_Jewel_Morth)
										{
											transChild_Jewel.gameObject.SetActive(false);
										}
									}									
								}
							}
						}
					}
				}
			}
		}
		else
		{
			m_Result_Win_2_PVP_Frame.SetActive(true);
			m_Result_Win_Back_Frame.SetActive(true);
		}
	}
	
	/// <summary>
	/// Joins one localized line per birthstone row of the given month for reward types 1, 2, 10, 11
	/// and 12; other types add nothing. A month with one type-1 row of param 500 gives the coin
	/// text plus " 500\n", and a month with no rows gives an empty string.
	/// </summary>
	public string GetBirthStoneItemInfo(int Month)
	{
		string returnValue = string.Empty;
		for(int i = 0; i < TableManager.instance.GetBirthStoneTableMap().Count; i++)
		{
			BirthStoneTable _BirthStoneTable = TableManager.instance.GetBirthStoneTableMap()[i];
			if(_BirthStoneTable.iMonth == Month)
			{					
				if(_BirthStoneTable.iRewardType == (int)TB_EnumDefine.REWARD_TYPE.REWARD_TYPE_1)
				{
					returnValue += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MONTH_JEWEL_COIN) + " " + _BirthStoneTable.iRewardParam + "\n";
				}
				if(_BirthStoneTable.iRewardType == (int)TB_EnumDefine.REWARD_TYPE.REWARD_TYPE_2)
				{
					returnValue += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MONTH_JEWEL_GEM) + " " + _BirthStoneTable.iRewardParam + "\n";
				}
				if(_BirthStoneTable.iRewardType == (int)TB_EnumDefine.REWARD_TYPE.REWARD_TYPE_10)
				{
					returnValue += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MONTH_JEWEL_COUPON) + " " + _BirthStoneTable.iRewardParam + "\n";
				}
				if(_BirthStoneTable.iRewardType == (int)TB_EnumDefine.REWARD_TYPE.REWARD_TYPE_11)
				{
					returnValue += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MONTH_JEWEL_FRIENDPOINT) + " " + _BirthStoneTable.iRewardParam + "\n";
				}
				if(_BirthStoneTable.iRewardType == (int)TB_EnumDefine.REWARD_TYPE.REWARD_TYPE_12)
				{
					returnValue += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MONTH_JEWEL_HONORPOINT) + " " + _BirthStoneTable.iRewardParam + "\n";
				}
			}
		}
		return returnValue;
	}
	
	/// <summary>
	/// Records the mode, and for the unit modes fills the info popup with the unit's name and image
	/// and shows only the OK button.
	/// </summary>
	public void Set_Battle_Unit_Popup(BATTLE_POPUP_MODE Popup_Mode, ArmyManager.UnitDto UnitInfo)
	{
		m_Popup_Mode = Popup_Mode;
		
		if(Popup_Mode == BATTLE_POPUP_MODE.UNIT_NEW || Popup_Mode == BATTLE_POPUP_MODE.UNIT_NEW_HERO)
		{			
			m_Popup_Info.gameObject.SetActiveRecursively(true);
			m_Popup_Info_Back.gameObject.SetActiveRecursively(true);

			UnitTable _TempUnitTable = TableManager.instance.GetUnitTableOnStaticId(UnitInfo.iStaticUnitId);
			
			Transform[] transChild_Card = m_Popup_Info.GetComponentsInChildren<Transform>();
			foreach(Transform Temp in transChild_Card)
			{
				//(info)
				if(Temp.name == "[Info]_Label_(Name)")
				{
					// Mastery above zero is written before the name: mastery 2 gives "+2 "
					// followed by the name.
					if(UnitInfo.iUnitMastery > 0)
					{
						Temp.GetComponent<UILabel>().text = "+" + UnitInfo.iUnitMastery + " " + _TempUnitTable.szName;
					}
					else
					{
						Temp.GetComponent<UILabel>().text = _TempUnitTable.szName;
					}
					LocalizeManager.instance.SetLaocalizeFont(Temp.gameObject);
				}		
				
				if(Temp.name == "_Army_Icon")
				{
					// The image is placed 10 units back on z and kept in m_Img_Array so
					// Destroy_Card_Image can remove it.
					GameObject MiniSolImg = ArmyManager.instance.AddDummyPrefabAddPositionZ(Temp, -10);	
					ArmyManager.instance.SetUnitImage(MiniSolImg.transform, UnitInfo.iStaticUnitId);
	
					m_Img_Array.Add(MiniSolImg);
				}
			}		
			m_Popup_Button_Frame.SetActive(true);
			
			m_Popup_Only_Ok_Button.gameObject.SetActiveRecursively(true);
		}
	}
	
	public void Destroy_Card_Image()
	{
		foreach(GameObject obj in m_Img_Array)
		{
			Destroy(obj);
		}
	}
	
	public void Destroy_Box_Image()
	{
		foreach(GameObject obj in m_Box_Array)
		{
			Destroy(obj);
		}
	}
	
	/// <summary>
	/// Restores normal time scale before waiting, so the 1 second wait runs at real speed; then it
	/// removes obj at once and objBackImg 1.5 seconds later.
	/// </summary>
	IEnumerator SeedingProduceSchedule(GameObject obj, int Slot, GameObject objBackImg)
	{
		Time.timeScale = 1f;
		yield return new WaitForSeconds(1f);
		Destroy(obj);
		Destroy(objBackImg.gameObject, 1.5f);
	}
	
	/// <summary>
	/// An empty list is ignored and leaves the previous unseal list in place; otherwise each unit
	/// is added to the army.
	/// </summary>
	public void Set_Battle_UnSeal(List<ArmyManager.UnitDto> UnitInfo)
	{
		if(UnitInfo.Count > 0)
		{
			m_UnsealUnitInfo = UnitInfo;
			foreach(ArmyManager.UnitDto Temp in UnitInfo)
			{
				ArmyManager.instance.SetArmyUnit_Add(Temp);
			}
		}
	}
	
	/// <summary>
	/// Moves the counter forward first and then shows the unit at the new index as UNIT_NEW_HERO.
	/// </summary>
	public void UnSeal_Check()
	{
		m_UnSealCount++;
		Set_Battle_Unit_Popup(BATTLE_POPUP_MODE.UNIT_NEW_HERO, m_UnsealUnitInfo[m_UnSealCount]);
	}
	
	public void UnSeal_Clear()
	{
		m_UnsealUnitInfo.Clear();
		m_UnSealCount = 0;
	}
	
	public int Get_UnSeal_CheckCount()
	{
		return m_UnSealCount;
	}
	
	/// <summary>
	/// Drops REWARD_TYPE_0 entries and keeps the rest in order. ChoiceIdx is then an index into
	/// this filtered list: from [X (type 0), A, B], ChoiceIdx 1 points to B.
	/// </summary>
	public void Set_Tower_Reward_Setting(List<TreasureManager.RewardDto> RewardBattleList, int ChoiceIdx)
	{
		m_Reward_list.Clear();
		for(int i = 0; i < RewardBattleList.Count; i++)
		{
			if(RewardBattleList[i].iRewardType != (int)TB_EnumDefine.REWARD_TYPE.REWARD_TYPE_0)
			{
				m_Reward_list.Add(RewardBattleList[i]);
			}
		}
		m_Tower_ChoiceIdx = ChoiceIdx;
	}
	
	/// <summary>
	/// Same filtering as the first-round setter; SetSecondTowerSelect reads the list and index that
	/// are set here.
	/// </summary>
	public void Set_Tower_2nd_Reward_Setting(List<TreasureManager.RewardDto> RewardBattleList, int ChoiceIdx)
	{
		m_Reward_list.Clear();
		for(int i = 0; i < RewardBattleList.Count; i++)
		{
			if(RewardBattleList[i].iRewardType != (int)TB_EnumDefine.REWARD_TYPE.REWARD_TYPE_0)
			{
				m_Reward_list.Add(RewardBattleList[i]);
			}
		}
		m_Tower_ChoiceIdx = ChoiceIdx;
	}
	
	/// <summary>
	/// Resets all reward totals, then reads two lists. Battle-list entries go into m_Reward_list
	/// (type 30 adds to the jewel count and month instead). Result-list entries are summed into
	/// coin, trophy and EXP, or listed when they have no matching total.
	/// </summary>
	public void Set_Reward_Setting( List<TreasureManager.RewardDto> RewardBattleList, List<TreasureManager.RewardDto> RewardResultList , int RewardRank ,int StraightVictory, int CentofAddBonus )
	{	
		m_Reward_RP = RewardRank;
		m_PVP_VictoryCount =StraightVictory;
		m_PVP_VictoryBonus = CentofAddBonus;
		
	
		m_Reward_list.Clear();
		m_Reward_Jewel_Morth = 0;

		m_Reward_Coin = 0;
		m_Reward_Trophy = 0;
		m_Reward_Exp = 0;
		m_Reward_Jewel_Morth = 0;
		m_Reward_Friend_Jewel_Honor_Point = 0; 
		
		for(int i = 0; i < RewardBattleList.Count; i++)
		{
			// Every branch except type 30 adds the entry, so any non-zero type ends up in the
			// list; for type 30 the last entry's month wins.
			if (RewardBattleList[i].iRewardType == (int)TB_EnumDefine.REWARD_TYPE.REWARD_TYPE_1)
			{
				m_Reward_list.Add(RewardBattleList[i]);
			}
			else if (RewardBattleList[i].iRewardType == (int)TB_EnumDefine.REWARD_TYPE.REWARD_TYPE_4)
			{
				m_Reward_list.Add(RewardBattleList[i]);
			}
			else if (RewardBattleList[i].iRewardType == (int)TB_EnumDefine.REWARD_TYPE.REWARD_TYPE_11)
			{
				m_Reward_list.Add(RewardBattleList[i]);
			}
			else if (RewardBattleList[i].iRewardType == (int)TB_EnumDefine.REWARD_TYPE.REWARD_TYPE_30)
			{
				m_Reward_Friend_Jewel_Honor_Point += RewardBattleList[i].iBirthstoneNumber;
				m_Reward_Jewel_Morth = RewardBattleList[i].iBirthstoneMonth;
			}
			else if (RewardBattleList[i].iRewardType == (int)TB_EnumDefine.REWARD_TYPE.REWARD_TYPE_12)
			{
				m_Reward_list.Add(RewardBattleList[i]);
			}
			else if (RewardBattleList[i].iRewardType != (int)TB_EnumDefine.REWARD_TYPE.REWARD_TYPE_0)
			{
				m_Reward_list.Add(RewardBattleList[i]);
			}
		}		
		
		for(int i = 0; i < RewardResultList.Count; i++)
		{
			if (RewardResultList[i].iRewardType == (int)TB_EnumDefine.REWARD_TYPE.REWARD_TYPE_1)
			{
				m_Reward_Coin += RewardResultList[i].iCoin;
			}
			else if (RewardResultList[i].iRewardType == (int)TB_EnumDefine.REWARD_TYPE.REWARD_TYPE_12)
			{
				m_Reward_Trophy += RewardResultList[i].iTrophy;
			}
			else if (RewardResultList[i].iRewardType == (int)TB_EnumDefine.REWARD_TYPE.REWARD_TYPE_4)
			{
				m_Reward_Exp += RewardResultList[i].iExp;
			}
			else if (RewardResultList[i].iRewardType == (int)TB_EnumDefine.REWARD_TYPE.REWARD_TYPE_11)
			{	
				// Friendship points are listed as a reward in friend battles and otherwise folded
				// into m_Reward_Coin: in an arena battle, a coin result of 100 and a friendship
				// result of 20 give m_Reward_Coin 120.
				if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND)
				{
					m_Reward_list.Add(RewardResultList[i]);
				}
				else
				{
					m_Reward_Coin += RewardResultList[i].iFriendshipPoint;
				}
			}
			else if (RewardResultList[i].iRewardType == (int)TB_EnumDefine.REWARD_TYPE.REWARD_TYPE_30)
			{
				m_Reward_Friend_Jewel_Honor_Point += RewardResultList[i].iBirthstoneNumber;
				m_Reward_Jewel_Morth = RewardResultList[i].iBirthstoneMonth;
			}
			else if (RewardResultList[i].iRewardType != (int)TB_EnumDefine.REWARD_TYPE.REWARD_TYPE_0)
			{
				m_Reward_list.Add(RewardResultList[i]);
			}
		}
	}

	/// <summary>
	/// Reached from the countdown end. It ends the battle when the alliance is full or the ally
	/// cannot be found, and otherwise shows an invite for the ally used in this battle.
	/// </summary>
	public void Set_Init_Adventuror_Popup()
	{
		int FriendsCharacter_Idx = -1;
		// The alliance count is reduced by one before being compared with the player's friend slot
		// number: a count of 5 gives 4, which with 4 slots ends the battle right away.
		int AllianceCount = BattleManager.instance.GetAllianceCount() - 1;
		
		ArmyManager.AlliesUnitDto m_FriendData = BattlePlayerManager.instance.GetAlliesUnitInfo();
		
		List<ArmyManager.AdventurerDto> _AdventureList = BattleManager.instance.GetAdventureList();
		
		for(int i = 0; i  < _AdventureList.Count; i++)
		{	
			// An adventurer matches on both unit id and friend user id; if several match, the last
			// one is used.
			if(_AdventureList[i].unit.iStaticUnitId == m_FriendData.iStaticUnitId &&
				_AdventureList[i].iUserId == m_FriendData.iFriendUserId)
			{
				FriendsCharacter_Idx = i;
			}
		}

		if(AllianceCount >= UserManager.instance.UserInfoValue.iFriendSlotNumber)
		{
			AndroidBackBtnManager.instance.SetBattleStartFlag(false);
			StartCoroutine(GameLoopManager.instance.EndBattleScheduleLoop());
			return;
		}

		AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.ALLIANCE);
		
		if(FriendsCharacter_Idx != -1)
		{
			m_Adverture_Init_Frame.SetActive(true);
			m_Battle_Result_Frame.gameObject.SetActive(false);
			
			Transform[] transChildArray = m_Adverture_Init_Frame.GetComponentsInChildren<Transform>();
			foreach(Transform transChild in transChildArray)
			{
				if(transChild.name == "pop_notice")
				{
					transChild.gameObject.SetActive(false);
				}
				
				if(transChild.name == "text_1title")
				{					
					LocalizeManager.instance.SetLocalTextKey(transChild.gameObject, String_Define.T_String.TB_FRIEND_ADD_ALLIANCE_REQUEST);
				}
				
				if(transChild.name == "text_info")
				{
					LocalizeManager.instance.SetLocalTextKey(transChild.gameObject, String_Define.T_String.TB_ALLIANCE_HELP_USER_JOIN);
				}				
				// The count line shows the reduced alliance count next to the slot number, e.g. 2
				// and 4.
				if(transChild.name == "text_info2")
				{	
					LocalizeManager.instance.SetLocalTextKey(transChild.gameObject, String_Define.T_String.TB_ALLIANCE_COUNT
															, AllianceCount.ToString()
															,UserManager.instance.UserInfoValue.iFriendSlotNumber.ToString());
				}
				
				if(transChild.name == "Join_Ok_Button")
				{	
					transChild.GetComponent<Battle_Alliance_Join_Button>().Set_Alliance_User_ID(_AdventureList[FriendsCharacter_Idx].iUserId);
				}
				if(transChild.name == "Card")
				{
					// A hero card is instantiated under "Card" with the matched adventurer's unit,
					// nickname, hub id and inflow type.
					GameObject Hero_Card = Resources.Load("Prefab/UI/Card_Prefab/[Card]43_Hero_(fix)") as GameObject;  
					GameObject btn = Instantiate(Hero_Card, new Vector3(0,0,0.0001f), Quaternion.Euler(0,0,0.0001f)) as GameObject;
						
					btn.transform.parent = transChild.gameObject.transform;
					btn.transform.localPosition = Hero_Card.gameObject.transform.localPosition;
					btn.transform.localScale = Hero_Card.gameObject.transform.localScale; 			
					btn.GetComponent<global::Hero_Card>().SetBattleHeroInfo(_AdventureList[FriendsCharacter_Idx].unit,false,_AdventureList[FriendsCharacter_Idx].szNickname,_AdventureList[FriendsCharacter_Idx].hub_uid,_AdventureList[FriendsCharacter_Idx].iInflowType);
				}
			}					
		}
		else
		{
			AndroidBackBtnManager.instance.SetBattleStartFlag(false);
			StartCoroutine(GameLoopManager.instance.EndBattleScheduleLoop());
		}
	}


	/// <summary>
	/// Shows the join result in the alliance panel. Positive error numbers pick the message: 12800
	/// uses TB_FRIEND_INVITE_MAX, 12801 uses TB_ALLIANCE_JOIN_SUCCESS, other positive values add
	/// the code and message to the join text, and zero or below shows the plain join text.
	/// </summary>
	public void Set_Join_Success(int ErrorNumber = 0, string ErrorMsg = "")
	{
		m_Adverture_Popup_Frame.SetActive(true);
		// The search covers only active children of the init frame, so nodes under inactive
		// parents are not updated.
		Transform[] transChildArray = m_Adverture_Init_Frame.GetComponentsInChildren<Transform>();
		foreach(Transform transChild in transChildArray)
		{
			if(transChild.name == "Pop_invite_alliance")
			{
				transChild.gameObject.SetActive(false);
			}
			
			if(transChild.name == "_Title_Contents")
			{
				if(ErrorNumber > 0)
				{	
					if(ErrorNumber == 12800)
					{
						LocalizeManager.instance.SetLocalTextKey(transChild.gameObject, String_Define.T_String.TB_FRIEND_INVITE_MAX);
					}
					else if(ErrorNumber == 12801)
					{
						LocalizeManager.instance.SetLocalTextKey(transChild.gameObject, String_Define.T_String.TB_ALLIANCE_JOIN_SUCCESS);
					}
					else
					{
						transChild.GetComponent<UILabel>().text = (LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ALLIANCE_JOIN_SUCCESS)) 
													+ "\n(ErrorCode = " + ErrorNumber.ToString() + ")" + "\n(ErrorMsg = " + ErrorMsg + ")";
						LocalizeManager.instance.SetLaocalizeFont(transChild.gameObject);
					}
				}
				else
				{
					transChild.GetComponent<UILabel>().text = (LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ALLIANCE_JOIN_SUCCESS));
					LocalizeManager.instance.SetLaocalizeFont(transChild.gameObject);
				}
			}
		}
	}

	/// <summary>
	/// Reuses the alliance panel as a notice: it hides the invite, shows "pop_notice", writes the
	/// user's energy into the mana shortage text and shows only the back button.
	/// </summary>
	public void Set_Mana_Short()
	{
		m_Adverture_Init_Frame.gameObject.SetActive(true);
		m_Adverture_Popup_Frame.SetActive(true);
		
		// Inactive children are included so "pop_notice" can be switched on even when hidden.
		Transform[] transChildArray = m_Adverture_Init_Frame.GetComponentsInChildren<Transform>(true);
		
		foreach(Transform transChild in transChildArray)
		{
			if(transChild.name == "Pop_invite_alliance")
			{
				transChild.gameObject.SetActive(false);
			}
	
			if(transChild.name == "pop_notice")
			{
				transChild.gameObject.SetActive(true);
			}
						
			if(transChild.name == "_Title_Contents")
			{
				string ContentsValue = string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_TOWER_MANA_SHORT),UserManager.instance.UserInfoValue.iUserEnergy);
				
				transChild.GetComponent<UILabel>().text = ContentsValue;
				LocalizeManager.instance.SetLaocalizeFont(transChild.gameObject);
			}
			
			if(transChild.name == "[Button]")
			{
				transChild.gameObject.SetActive(false);
			}
			if(transChild.name == "Back_Button")
			{
				transChild.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Appends one wave reward and refreshes the bar, which shows the wave coins and "*" plus the
	/// reward count, e.g. "*3".
	/// </summary>
	public void Set_Middle_Setting(TreasureManager.RewardDto MiddleReward)
	{			
		m_Middle_Reward_list.Add(MiddleReward);
		
		Transform[] transChildArray = m_Wave_Reward_Bar.GetComponentsInChildren<Transform>(true);
		foreach(Transform transChild in transChildArray)
		{
			if(transChild.name == "_info_coin")
			{
				transChild.GetComponent<UILabel>().text = m_Middle_Reward_Coin.ToString();
			}
			
			if(transChild.name == "_info_box")
			{
				transChild.GetComponent<UILabel>().text = "*" + m_Middle_Reward_list.Count.ToString();
			}
		}
	}
	
	public void Set_Middle_Coin_Setting(int Coin)
	{
		// The coin total only grows here. Set_Get_Reward_Clear resets it along with the labels.
		m_Middle_Reward_Coin += Coin;
		
		Transform[] transChildArray = m_Wave_Reward_Bar.GetComponentsInChildren<Transform>(true);
		foreach(Transform transChild in transChildArray)
		{
			if(transChild.name == "_info_coin")
			{
				transChild.GetComponent<UILabel>().text = m_Middle_Reward_Coin.ToString();
			}
			
			if(transChild.name == "_info_box")
			{
				transChild.GetComponent<UILabel>().text = "*" + m_Middle_Reward_list.Count.ToString();
			}
		}
	}
	
	/// <summary>
	/// Empties the wave rewards and coins and writes "0" and "*0", the same text the refresh would
	/// produce for empty totals.
	/// </summary>
	public void Set_Get_Reward_Clear()
	{
		m_Middle_Reward_list.Clear();
		m_Middle_Reward_Coin = 0;
		Transform[] transChildArray = m_Wave_Reward_Bar.GetComponentsInChildren<Transform>(true);
		foreach(Transform transChild in transChildArray)
		{
			if(transChild.name == "_info_coin")
			{
				transChild.GetComponent<UILabel>().text = "0";
			}
			
			if(transChild.name == "_info_box")
			{
				transChild.GetComponent<UILabel>().text = "*0" ;
			}
		}
	}
	
	/// <summary>
	/// Passes the flag on to the speed button's BattleSpeedClick component.
	/// </summary>
	public void Set_Battle_Speed_Click(bool flag)
	{
		m_Popup_Speed_Button.GetComponent<BattleSpeedClick>().SpeedButton_ClickFlag(flag);
	}
}
