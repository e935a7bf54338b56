/*
 * Fills one tower-floor card in the UI from two sources: the player's per-floor progress list from
 * StageTowerManager and the static stage tower row from TableManager. SetStageTower is the only
 * entry point. It clears item images left by the previous call, looks up the progress record, and
 * shows stars, floor number, enemy attribute and level, difficulty grade, and the single clear
 * reward decoded from iClearRewardID. Whether a progress record was found decides between an
 * unlocked layout (battle and info buttons, wave count, best score, full opacity) and a locked one
 * (lock frame and text, labels at half alpha). The only state kept between calls is the last table
 * row and the list of item images returned by ItemManager, which the next call clears first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each visible part of the card is a GameObject assigned in the Inspector. Many of them are
/// toggled with SetActive or have a UILabel read from them, so an unassigned field fails only when
/// the branch that uses it runs.
/// </summary>
public class Stage_Tower_Card : MonoBehaviour {

	public GameObject m_Star_01;
	public GameObject m_Star_02;
	public GameObject m_Star_03;
	public GameObject m_Clear;
	public GameObject m_Clear_Reward_Text;
	public GameObject m_Event;
	public GameObject m_New;
	public GameObject m_Attribute;
	public GameObject m_Grade;
	public GameObject m_Level;
	public GameObject m_FaceImg;
	public GameObject m_Floor;
	public GameObject m_Grade_01_Normal;
	public GameObject m_Grade_02_Hard;
	public GameObject m_Grade_03_Hell;
	public GameObject m_Grade_04_Elite;
	public GameObject m_Grade_05_Legend;
	public GameObject m_Battle_Start_Button;
	public GameObject m_Battle_On_Button;
	public GameObject m_Battle_Time;
	public GameObject m_Reward_Frame;
	public GameObject m_Reward_Rock_Frame;
	public GameObject m_Reward_Lock_Text;
	public GameObject m_Clear_Sub_Reward_Title_Text;
	public GameObject m_Clear_Reward_Coupon;
	public GameObject m_Clear_Reward_Coupon_Text;
	public GameObject m_Clear_Reward_FP;
	public GameObject m_Clear_Reward_FP_Text;
	public GameObject m_Clear_Reward_Gem;
	public GameObject m_Clear_Reward_Gem_Text;
	public GameObject m_Clear_Reward_Mana;
	public GameObject m_Clear_Reward_Mana_Text;
	public GameObject m_Clear_Reward_Trophy;
	public GameObject m_Clear_Reward_Trophy_Text;
	public GameObject m_Clear_Reward_WP;
	public GameObject m_Clear_Reward_WP_Text;
	public GameObject m_Clear_Reward_Coin;
	public GameObject m_Clear_Reward_Coin_Text;
	public GameObject m_Clear_Reward_Exp;
	public GameObject m_Clear_Reward_Exp_Text;
	public GameObject m_Clear_Reward_Item;
	public GameObject m_Clear_Reward_Unit;
	public GameObject m_Clear_Reward_Unit_Attribute;
	public GameObject m_Clear_Reward_Unit_Level;
	public GameObject m_Clear_Reward_Unit_alliance;
	public GameObject m_Clear_Reward_Unit_Grade_Star;
	public GameObject m_Clear_Reward_Unit_Grade_Star_Blank;
	public GameObject m_Clear_Reward_Unit_Case0;
	public GameObject m_Clear_Reward_Unit_Case1;
	public GameObject m_Clear_Reward_Unit_Case2;
	public GameObject m_Clear_Reward_Unit_Case3;
	public GameObject m_Clear_Reward_Unit_Case4;
	public GameObject m_Clear_Reward_Unit_Case5;
	public GameObject m_Clear_Reward_Unit_Img;
	public GameObject m_Info_Button;
	public GameObject m_Wave_Text;
	public GameObject m_Wave_Value;
	public GameObject m_Best_Score_Text;
	public GameObject m_Best_Score_Value;
	public GameObject m_RewardComplete;
	/// <summary>
	/// The static table row for the Stage_Index most recently passed to SetStageTower. It is
	/// overwritten on every call and is read only inside that method.
	/// </summary>
	private StageTowerTable m_findStageTowerInfo;

	/// <summary>
	/// Objects returned by ItemManager.SetItemCaseImage for an item reward. They are kept so the
	/// next SetStageTower call can pass them to ClearItemCaseImage before a new reward is drawn on
	/// the same card.
	/// </summary>
	private List<GameObject> m_ItemCaseImage = new List<GameObject>();

	/// <summary>
	/// Stage_Index is the static stage tower id. It is used as the key into the stage tower table,
	/// matched against iStaticStageTowerId in the progress list, handed to the battle and info
	/// buttons, and reduced modulo 1000 for the floor label.
	/// </summary>
	public void SetStageTower(int Stage_Index)
	{
		// Runs first, so that item images built for the card's previous floor are passed on before
		// any new reward is drawn.
		ItemManager.instance.ClearItemCaseImage(this.m_ItemCaseImage);
		// The battle timer is hidden unconditionally, and nothing in this method turns it back on.
		this.m_Battle_Time.gameObject.SetActive(false);
		
		// ***********************************************************************
		//  앞으로 해제될 층에 대한 정보
		// ***********************************************************************
		List<StageTowerManager.TowerStageDto> Datas = StageTowerManager.instance.GetStageDto();
		// Placeholder record with only iStaticStageTowerId set explicitly, to 0. If no progress
		// entry matches, it stays 0, and the lock check near the end treats that as a floor not
		// yet opened.
		StageTowerManager.TowerStageDto findStageTowerList = new StageTowerManager.TowerStageDto();
		findStageTowerList.iStaticStageTowerId = 0;
		
		// Linear scan without a break: if several entries share the id, the last one's values are
		// the ones kept. The fields are copied one by one into the placeholder.
		for(int ii =0; ii<Datas.Count; ii++ )
		{
			if(Stage_Index == Datas[ii].iStaticStageTowerId )
			{			
				findStageTowerList.iStaticTowerId 		= Datas[ii].iStaticTowerId ;
				findStageTowerList.iStaticStageTowerId 	= Datas[ii].iStaticStageTowerId ;
				findStageTowerList.iStar 				= Datas[ii].iStar ;
				findStageTowerList.iScore 				= Datas[ii].iScore ;
				findStageTowerList.iStatus 				= Datas[ii].iStatus ;
				findStageTowerList.iRound				= Datas[ii].iRound ;
			}
		}
		
		// ***********************************************************************
		//  별 상태 보기
		// ***********************************************************************
			
		m_Star_01.gameObject.SetActive(false);
		m_Star_02.gameObject.SetActive(false);
		m_Star_03.gameObject.SetActive(false);
		// Both reward titles are localised on every call, whether the floor is locked or not.
		LocalizeManager.instance.SetLocalTextKey(this.m_Clear_Reward_Text.gameObject, String_Define.T_String.TB_TOWER_CLEAR_REWARD);
		LocalizeManager.instance.SetLocalTextKey(this.m_Clear_Sub_Reward_Title_Text.gameObject, String_Define.T_String.TB_TOWER_GET_SUB_REWARD);
		// All three stars were hidden just above. At most one of these three checks matches, for
		// iStar values 1 to 3. Any other value, such as the 0 left in the placeholder for a locked
		// floor, leaves every star hidden.
		if(findStageTowerList.iStar == 1)
		{
			m_Star_01.gameObject.SetActive(true);
		}
		if(findStageTowerList.iStar == 2)
		{
			m_Star_01.gameObject.SetActive(true);
			m_Star_02.gameObject.SetActive(true);
		}
		if(findStageTowerList.iStar == 3)
		{
			m_Star_01.gameObject.SetActive(true);
			m_Star_02.gameObject.SetActive(true);
			m_Star_03.gameObject.SetActive(true);
		}
		
		// The floor number is the id modulo 1000. For example, 2015 gives 15 and shows "15F". An
		// id of 3000 gives 0, and a negative id gives a negative remainder; the next line raises
		// either to 1, so both show "1F".
		int Print_Floor = Stage_Index%1000;
		Print_Floor = (Print_Floor>0)?Print_Floor:1;
		this.m_Floor.GetComponent<UILabel>().text = Print_Floor.ToString()+"F";
		
		// The table lookup uses Stage_Index directly. The row is kept in the field because the
		// attribute, face, grade, reward and wave values below all come from it.
		this.m_findStageTowerInfo = TableManager.instance.GetStageTowerTableMap()[Stage_Index];
		
		// iEnemyTip is semicolon-separated: the first field is an integer attribute and the second
		// is the level text. For example, "3;45" gives attribute 3 and the label "@45". A
		// non-numeric first field makes Convert.ToInt32 throw, and a string with fewer than two
		// fields throws on _temp[1].
		string[] _temp = this.m_findStageTowerInfo.iEnemyTip.Split(new char[]{';'});
		
		int info_attribute = System.Convert.ToInt32(_temp[0].ToString());
		string info_lvNum = _temp[1].ToString();
		
		m_Level.GetComponent<UILabel>().text = "@" + info_lvNum.ToString(); 
		// The battle start button's Soldier_Setting_Controller receives the number from
		// Popup_UI_Controller.GetStaticNumber and this floor's id.
		m_Battle_Start_Button.GetComponent<Soldier_Setting_Controller>().SetArenaInfo( Popup_UI_Controller.instance.GetStaticNumber() );
		m_Battle_Start_Button.GetComponent<Soldier_Setting_Controller>().SetTowerID(Stage_Index);

		// GetComponentsInChildren with true also returns inactive children and the root itself, so
		// hidden icons can be switched on. Attribute n shows icon_attribute(n-1) and hides the
		// other four; for example, 3 shows icon_attribute2. A value outside 1 to 5 changes no
		// icon, so icons from the card's previous floor stay as they were.
		Transform[] temp2 = this.m_Attribute.GetComponentsInChildren<Transform>(true);
		foreach (Transform childT in temp2) 
		{
			if(info_attribute == 1){
				if(childT.name == "icon_attribute0") childT.gameObject.SetActive(true);
				if(childT.name == "icon_attribute1") childT.gameObject.SetActive(false);
				if(childT.name == "icon_attribute2") childT.gameObject.SetActive(false);
				if(childT.name == "icon_attribute3") childT.gameObject.SetActive(false);
				if(childT.name == "icon_attribute4") childT.gameObject.SetActive(false);
			}
			else if(info_attribute == 2){
				if(childT.name == "icon_attribute0") childT.gameObject.SetActive(false);
				if(childT.name == "icon_attribute1") childT.gameObject.SetActive(true);
				if(childT.name == "icon_attribute2") childT.gameObject.SetActive(false);
				if(childT.name == "icon_attribute3") childT.gameObject.SetActive(false);
				if(childT.name == "icon_attribute4") childT.gameObject.SetActive(false);
			}
			else if(info_attribute == 3){
				if(childT.name == "icon_attribute0") childT.gameObject.SetActive(false);
				if(childT.name == "icon_attribute1") childT.gameObject.SetActive(false);
				if(childT.name == "icon_attribute2") childT.gameObject.SetActive(true);
				if(childT.name == "icon_attribute3") childT.gameObject.SetActive(false);
				if(childT.name == "icon_attribute4") childT.gameObject.SetActive(false);
			}
			else if(info_attribute == 4){
				if(childT.name == "icon_attribute0") childT.gameObject.SetActive(false);
				if(childT.name == "icon_attribute1") childT.gameObject.SetActive(false);
				if(childT.name == "icon_attribute2") childT.gameObject.SetActive(false);
				if(childT.name == "icon_attribute3") childT.gameObject.SetActive(true);
				if(childT.name == "icon_attribute4") childT.gameObject.SetActive(false);
			}
			else if(info_attribute == 5){
				if(childT.name == "icon_attribute0") childT.gameObject.SetActive(false);
				if(childT.name == "icon_attribute1") childT.gameObject.SetActive(false);
				if(childT.name == "icon_attribute2") childT.gameObject.SetActive(false);
				if(childT.name == "icon_attribute3") childT.gameObject.SetActive(false);
				if(childT.name == "icon_attribute4") childT.gameObject.SetActive(true);
			}
		}
		
		// szStageImage holds a unit static id as text. It is parsed to an int, and that unit's
		// face is drawn in m_FaceImg through HeroFace_Setting.
		UnitTable info = TableManager.instance.GetUnitTableOnStaticId(System.Convert.ToInt32(this.m_findStageTowerInfo.szStageImage) );
		
		ArmyManager.instance.HeroFace_Setting(info,this.m_FaceImg,false);

		// iStageLevel 1 to 5 shows exactly one of the five grade labels, Normal to Legend, and
		// hides the rest. Any other value matches no branch, so the grade labels keep whatever
		// state the previous floor left.
		if(this.m_findStageTowerInfo.iStageLevel == 1) 
		{
			m_Grade_01_Normal.gameObject.SetActive(true);
			m_Grade_02_Hard.gameObject.SetActive(false);
			m_Grade_03_Hell.gameObject.SetActive(false);
			m_Grade_04_Elite.gameObject.SetActive(false);
			m_Grade_05_Legend.gameObject.SetActive(false);
		}
		if(this.m_findStageTowerInfo.iStageLevel == 2)
		{
			m_Grade_01_Normal.gameObject.SetActive(false);
			m_Grade_02_Hard.gameObject.SetActive(true);
			m_Grade_03_Hell.gameObject.SetActive(false);
			m_Grade_04_Elite.gameObject.SetActive(false);
			m_Grade_05_Legend.gameObject.SetActive(false);
		}
		if(this.m_findStageTowerInfo.iStageLevel == 3)
		{
			m_Grade_01_Normal.gameObject.SetActive(false);
			m_Grade_02_Hard.gameObject.SetActive(false);
			m_Grade_03_Hell.gameObject.SetActive(true);
			m_Grade_04_Elite.gameObject.SetActive(false);
			m_Grade_05_Legend.gameObject.SetActive(false);
		}
		if(this.m_findStageTowerInfo.iStageLevel == 4)
		{
			m_Grade_01_Normal.gameObject.SetActive(false);
			m_Grade_02_Hard.gameObject.SetActive(false);
			m_Grade_03_Hell.gameObject.SetActive(false);
			m_Grade_04_Elite.gameObject.SetActive(true);
			m_Grade_05_Legend.gameObject.SetActive(false);
		}
		if(this.m_findStageTowerInfo.iStageLevel == 5)
		{
			m_Grade_01_Normal.gameObject.SetActive(false);
			m_Grade_02_Hard.gameObject.SetActive(false);
			m_Grade_03_Hell.gameObject.SetActive(false);
			m_Grade_04_Elite.gameObject.SetActive(false);
			m_Grade_05_Legend.gameObject.SetActive(true);
		}
		// iClearRewardID in string form is a one-letter type followed by a number. For example,
		// "c500" gives type "c" and value 500, so the coin label reads "500"; "u10023" shows the
		// unit whose static id is 10023. At least one digit must follow the letter, or the
		// conversion throws.
		int len = this.m_findStageTowerInfo.iClearRewardID.ToString().Length;
		string _type = this.m_findStageTowerInfo.iClearRewardID.ToString().Substring(0,1);
		int _value =  System.Convert.ToInt32(this.m_findStageTowerInfo.iClearRewardID.ToString().Substring(1,(len-1)));
		
		// Every reward group is hidden before the switch, so the card never shows a reward left
		// from a previous floor. The switch then turns on at most one group.
		m_Clear_Reward_Coupon.gameObject.SetActive(false);
		m_Clear_Reward_FP.gameObject.SetActive(false);
		m_Clear_Reward_Gem.gameObject.SetActive(false);
		m_Clear_Reward_Mana.gameObject.SetActive(false);
		m_Clear_Reward_Trophy.gameObject.SetActive(false);
		m_Clear_Reward_WP.gameObject.SetActive(false);
		m_Clear_Reward_Coin.gameObject.SetActive(false);
		m_Clear_Reward_Exp.gameObject.SetActive(false);
		m_Clear_Reward_Item.gameObject.SetActive(false);
		m_Clear_Reward_Unit.gameObject.SetActive(false);
		
		// Letter mapping: c is coin, g is gem, m is mana, e is exp, p is coupon, f is FP, h is WP,
		// i is an item and u is a unit. For each of the seven plain currencies, _value is written
		// as-is into that group's label. Any other letter reaches the default case, which leaves
		// every reward group hidden.
		switch(_type)
		{
			case "c":{
				m_Clear_Reward_Coin.gameObject.SetActive(true);
				m_Clear_Reward_Coin_Text.GetComponent<UILabel>().text = _value.ToString();
				break;}
			case "g":{
				m_Clear_Reward_Gem.gameObject.SetActive(true);
				m_Clear_Reward_Gem_Text.GetComponent<UILabel>().text = _value.ToString();
				break;}
			case "m":{
				m_Clear_Reward_Mana.gameObject.SetActive(true);
				m_Clear_Reward_Mana_Text.GetComponent<UILabel>().text = _value.ToString();
				break;}
			case "e":{
				m_Clear_Reward_Exp.gameObject.SetActive(true);
				m_Clear_Reward_Exp_Text.GetComponent<UILabel>().text = _value.ToString();
				break;}
			case "p":{
				m_Clear_Reward_Coupon.gameObject.SetActive(true);
				m_Clear_Reward_Coupon_Text.GetComponent<UILabel>().text = _value.ToString();
				break;}
			case "f":{
				m_Clear_Reward_FP.gameObject.SetActive(true);
				m_Clear_Reward_FP_Text.GetComponent<UILabel>().text = _value.ToString();
				break;}
			case "h":{
				m_Clear_Reward_WP.gameObject.SetActive(true);
				m_Clear_Reward_WP_Text.GetComponent<UILabel>().text = _value.ToString();
				break;}
			case "i":{
				m_Clear_Reward_Item.gameObject.SetActive(true);
				
				// The DTO carries only the item's static id. ItemManager builds the item image
				// under m_Clear_Reward_Item, and the objects it returns are added to
				// m_ItemCaseImage so the next call can clear them.
				ItemManager.ItemDto temp = new ItemManager.ItemDto();
				temp.iStaticItemId = _value;
				
				this.m_ItemCaseImage.AddRange( ItemManager.instance.SetItemCaseImage( this.m_Clear_Reward_Item , temp , -20 , false ) );
				break;}
			case "u":{ 
				m_Clear_Reward_Unit.gameObject.SetActive(true);
				// Here _value is read as a unit static id, and its table row drives the attribute
				// icon, frame, star rows and face below.
				UnitTable item3 = TableManager.instance.GetUnitTableOnStaticId(_value);
				
				// ***********************************************************************
				//  Alliance는 안보이기
				// ***********************************************************************
				m_Clear_Reward_Unit_alliance.gameObject.SetActive(false);
				
				// ***********************************************************************
				//  속성보이기
				// ***********************************************************************
				Transform[] temp3 = this.m_Clear_Reward_Unit_Attribute.GetComponentsInChildren<Transform>(true);
				// Same mapping as the enemy attribute above, keyed on the unit's iSpeciesType:
				// species n shows icon_attribute(n-1), and values outside 1 to 5 change nothing.
				foreach (Transform childT in temp3) 
				{
					if(item3.iSpeciesType == 1){
						if(childT.name == "icon_attribute0") childT.gameObject.SetActive(true);
						if(childT.name == "icon_attribute1") childT.gameObject.SetActive(false);
						if(childT.name == "icon_attribute2") childT.gameObject.SetActive(false);
						if(childT.name == "icon_attribute3") childT.gameObject.SetActive(false);
						if(childT.name == "icon_attribute4") childT.gameObject.SetActive(false);
					}
					else if(item3.iSpeciesType == 2) {
						if(childT.name == "icon_attribute0") childT.gameObject.SetActive(false);
						if(childT.name == "icon_attribute1") childT.gameObject.SetActive(true);
						if(childT.name == "icon_attribute2") childT.gameObject.SetActive(false);
						if(childT.name == "icon_attribute3") childT.gameObject.SetActive(false);
						if(childT.name == "icon_attribute4") childT.gameObject.SetActive(false);
					}
					else if(item3.iSpeciesType == 3){
						if(childT.name == "icon_attribute0") childT.gameObject.SetActive(false);
						if(childT.name == "icon_attribute1") childT.gameObject.SetActive(false);
						if(childT.name == "icon_attribute2") childT.gameObject.SetActive(true);
						if(childT.name == "icon_attribute3") childT.gameObject.SetActive(false);
						if(childT.name == "icon_attribute4") childT.gameObject.SetActive(false);
					}
					else if(item3.iSpeciesType == 4){
						if(childT.name == "icon_attribute0") childT.gameObject.SetActive(false);
						if(childT.name == "icon_attribute1") childT.gameObject.SetActive(false);
						if(childT.name == "icon_attribute2") childT.gameObject.SetActive(false);
						if(childT.name == "icon_attribute3") childT.gameObject.SetActive(true);
						if(childT.name == "icon_attribute4") childT.gameObject.SetActive(false);
					}
					else if(item3.iSpeciesType == 5){
						if(childT.name == "icon_attribute0") childT.gameObject.SetActive(false);
						if(childT.name == "icon_attribute1") childT.gameObject.SetActive(false);
						if(childT.name == "icon_attribute2") childT.gameObject.SetActive(false);
						if(childT.name == "icon_attribute3") childT.gameObject.SetActive(false);
						if(childT.name == "icon_attribute4") childT.gameObject.SetActive(true);
					}
				}
				
				// ***********************************************************************
				//  Frame보이기
				// ***********************************************************************
				m_Clear_Reward_Unit_Case0.gameObject.SetActive(false);
				m_Clear_Reward_Unit_Case1.gameObject.SetActive(false);
				m_Clear_Reward_Unit_Case2.gameObject.SetActive(false);
				m_Clear_Reward_Unit_Case3.gameObject.SetActive(false);
				m_Clear_Reward_Unit_Case4.gameObject.SetActive(false);
				m_Clear_Reward_Unit_Case5.gameObject.SetActive(false);
				
				// iFrameColor 1 to 5 shows Case1 to Case5. Case0 was hidden above and no branch
				// shows it, so a frame color of 0 or any value above 5 leaves the unit with no
				// frame.
				if(item3.iFrameColor == 1) {
					m_Clear_Reward_Unit_Case1.gameObject.SetActive(true);
				}
				else if(item3.iFrameColor == 2) {
					m_Clear_Reward_Unit_Case2.gameObject.SetActive(true);
				}
				else if(item3.iFrameColor == 3) {
					m_Clear_Reward_Unit_Case3.gameObject.SetActive(true);
				}
				else if(item3.iFrameColor == 4) {
					m_Clear_Reward_Unit_Case4.gameObject.SetActive(true);
				}
				else if(item3.iFrameColor == 5) {
					m_Clear_Reward_Unit_Case5.gameObject.SetActive(true);
				}
				
				// ***********************************************************************
				//  별보기
				// ***********************************************************************
				Transform[] temp4 = this.m_Clear_Reward_Unit_Grade_Star.GetComponentsInChildren<Transform>(true);
				// Each child named grade_star_1 to grade_star_10 is shown when its number is at
				// most iHeroGrade and hidden otherwise. For example, iHeroGrade 4 shows stars 1 to
				// 4 and hides 5 to 10. Children with any other name, including the root, are left
				// untouched.
				foreach (Transform childT in temp4) 
				{
					for(int ii = 0 ; ii < 10 ; ii++) 
					{
						if(childT.name == "grade_star_"+(ii+1).ToString()) {
							if(item3.iHeroGrade >= (ii+1) ) {
								childT.gameObject.SetActive(true);
							} else {
								childT.gameObject.SetActive(false);
							}
						}
					} 
				}
				
				// The blank star row uses the same rule against iHeroGradeMax. For example, a
				// maximum of 6 shows blanks 1 to 6 and hides 7 to 10.
				Transform[] temp5 = this.m_Clear_Reward_Unit_Grade_Star_Blank.GetComponentsInChildren<Transform>(true);
				foreach (Transform childT in temp5) 
				{
					for(int ii = 0 ; ii < 10 ; ii++) 
					{
						if(childT.name == "grade_star_"+(ii+1).ToString()) {
							if(item3.iHeroGradeMax >= (ii+1) ) {
								childT.gameObject.SetActive(true);
							} else {
								childT.gameObject.SetActive(false);
							}
						}
					}
				}
				
				// ***********************************************************************
				//  Level보이기는 안한다.
				// ***********************************************************************
				 this.m_Clear_Reward_Unit_Level.GetComponent<UILabel>().text = string.Empty;
				ArmyManager.instance.HeroFace_Setting(item3,this.m_Clear_Reward_Unit_Img,false);
				break;}
			default : break;
		}
		
		// A positive id means a progress record matched, which selects the unlocked layout. The
		// placeholder's 0 selects the locked branch below.
		if(findStageTowerList.iStaticStageTowerId>0)
		{
			// The completion marker is hidden here first and shown again only for status 3, so a
			// card reused for a different floor does not keep the marker.
			this.m_Battle_On_Button.gameObject.SetActive(true);			
			this.m_Reward_Rock_Frame.gameObject.SetActive(false);
			this.m_RewardComplete.gameObject.SetActive(false);		
			this.m_Reward_Frame.gameObject.SetActive(true);
			this.m_Info_Button.gameObject.SetActive(true);
			// The info button's Tower_Info_Controller receives this floor's id; it is enabled only
			// for unlocked floors.
			this.m_Info_Button.GetComponent<Tower_Info_Controller>().SetTowerID(Stage_Index);
			
			// The wave count comes from the static table row, while the best score comes from the
			// player's matched progress record.
			this.m_Wave_Value.GetComponent<UILabel>().text = this.m_findStageTowerInfo.iWaveNum.ToString();
			this.m_Best_Score_Value.GetComponent<UILabel>().text = findStageTowerList.iScore.ToString();
			LocalizeManager.instance.SetLocalTextKey(this.m_Best_Score_Text.gameObject,String_Define.T_String.TB_TOWER_BEST_SCORE);
			LocalizeManager.instance.SetLocalTextKey(this.m_Wave_Text.gameObject,String_Define.T_String.TB_TOWER_WAVE_COUNT);
			
			// Only the alpha is set back to 1; RGB is read from each label and kept. This matters
			// when the card was dimmed to 0.5 by a previous locked call, because the same labels
			// are reset here: the level, the five grades and seven of the reward texts.
			m_Level.GetComponent<UILabel>().color = new Color(m_Level.GetComponent<UILabel>().color.r,m_Level.GetComponent<UILabel>().color.g,m_Level.GetComponent<UILabel>().color.b,1.0f);
			m_Grade_01_Normal.GetComponent<UILabel>().color = new Color(m_Grade_01_Normal.GetComponent<UILabel>().color.r,m_Grade_01_Normal.GetComponent<UILabel>().color.g,m_Grade_01_Normal.GetComponent<UILabel>().color.b,1.0f);
			m_Grade_02_Hard.GetComponent<UILabel>().color = new Color(m_Grade_02_Hard.GetComponent<UILabel>().color.r,m_Grade_02_Hard.GetComponent<UILabel>().color.g,m_Grade_02_Hard.GetComponent<UILabel>().color.b,1.0f);
			m_Grade_03_Hell.GetComponent<UILabel>().color = new Color(m_Grade_03_Hell.GetComponent<UILabel>().color.r,m_Grade_03_Hell.GetComponent<UILabel>().color.g,m_Grade_03_Hell.GetComponent<UILabel>().color.b,1.0f);
			m_Grade_04_Elite.GetComponent<UILabel>().color = new Color(m_Grade_04_Elite.GetComponent<UILabel>().color.r,m_Grade_04_Elite.GetComponent<UILabel>().color.g,m_Grade_04_Elite.GetComponent<UILabel>().color.b,1.0f);
			m_Grade_05_Legend.GetComponent<UILabel>().color = new Color(m_Grade_05_Legend.GetComponent<UILabel>().color.r,m_Grade_05_Legend.GetComponent<UILabel>().color.g,m_Grade_05_Legend.GetComponent<UILabel>().color.b,1.0f);
			
			m_Clear_Reward_Coin_Text.GetComponent<UILabel>().color = new Color(m_Clear_Reward_Coin_Text.GetComponent<UILabel>().color.r,m_Clear_Reward_Coin_Text.GetComponent<UILabel>().color.g,m_Clear_Reward_Coin_Text.GetComponent<UILabel>().color.b,1.0f);
			m_Clear_Reward_Gem_Text.GetComponent<UILabel>().color = new Color(m_Clear_Reward_Gem_Text.GetComponent<UILabel>().color.r,m_Clear_Reward_Gem_Text.GetComponent<UILabel>().color.g,m_Clear_Reward_Gem_Text.GetComponent<UILabel>().color.b,1.0f);
			m_Clear_Reward_Mana_Text.GetComponent<UILabel>().color = new Color(m_Clear_Reward_Mana_Text.GetComponent<UILabel>().color.r,m_Clear_Reward_Mana_Text.GetComponent<UILabel>().color.g,m_Clear_Reward_Mana_Text.GetComponent<UILabel>().color.b,1.0f);
			m_Clear_Reward_Exp_Text.GetComponent<UILabel>().color = new Color(m_Clear_Reward_Exp_Text.GetComponent<UILabel>().color.r,m_Clear_Reward_Exp_Text.GetComponent<UILabel>().color.g,m_Clear_Reward_Exp_Text.GetComponent<UILabel>().color.b,1.0f);
			m_Clear_Reward_Coupon_Text.GetComponent<UILabel>().color = new Color(m_Clear_Reward_Coupon_Text.GetComponent<UILabel>().color.r,m_Clear_Reward_Coupon_Text.GetComponent<UILabel>().color.g,m_Clear_Reward_Coupon_Text.GetComponent<UILabel>().color.b,1.0f);
			m_Clear_Reward_FP_Text.GetComponent<UILabel>().color = new Color(m_Clear_Reward_FP_Text.GetComponent<UILabel>().color.r,m_Clear_Reward_FP_Text.GetComponent<UILabel>().color.g,m_Clear_Reward_FP_Text.GetComponent<UILabel>().color.b,1.0f);
			m_Clear_Reward_WP_Text.GetComponent<UILabel>().color = new Color(m_Clear_Reward_WP_Text.GetComponent<UILabel>().color.r,m_Clear_Reward_WP_Text.GetComponent<UILabel>().color.g,m_Clear_Reward_WP_Text.GetComponent<UILabel>().color.b,1.0f);
			
			// Status 3 shows the completion marker. Every other status leaves it hidden, as it was
			// set just above.
			if(findStageTowerList.iStatus == 3) //다깻을때
			{
				this.m_RewardComplete.gameObject.SetActive(true);
			}
		}else{
			// Locked layout: the battle and info buttons and the reward frame are hidden, and the
			// lock frame is shown with localised lock text. The reward labels were still filled in
			// by the switch above, even though their frame is now hidden.
			this.m_RewardComplete.gameObject.SetActive(false);
			this.m_Battle_On_Button.gameObject.SetActive(false);			
			this.m_Reward_Rock_Frame.gameObject.SetActive(true);
			this.m_Reward_Frame.gameObject.SetActive(false);
			this.m_Info_Button.gameObject.SetActive(false);
			LocalizeManager.instance.SetLocalTextKey(this.m_Reward_Lock_Text.gameObject,String_Define.T_String.TB_TOWER_LOCK_TEXT);
			// The same labels as in the unlocked branch are dimmed by setting alpha to 0.5 with
			// RGB unchanged. The unlocked branch is what restores them to 1 when the card is later
			// reused for an open floor.
			m_Level.GetComponent<UILabel>().color = new Color(m_Level.GetComponent<UILabel>().color.r,m_Level.GetComponent<UILabel>().color.g,m_Level.GetComponent<UILabel>().color.b,0.5f);
			m_Grade_01_Normal.GetComponent<UILabel>().color = new Color(m_Grade_01_Normal.GetComponent<UILabel>().color.r,m_Grade_01_Normal.GetComponent<UILabel>().color.g,m_Grade_01_Normal.GetComponent<UILabel>().color.b,0.5f);
			m_Grade_02_Hard.GetComponent<UILabel>().color = new Color(m_Grade_02_Hard.GetComponent<UILabel>().color.r,m_Grade_02_Hard.GetComponent<UILabel>().color.g,m_Grade_02_Hard.GetComponent<UILabel>().color.b,0.5f);
			m_Grade_03_Hell.GetComponent<UILabel>().color = new Color(m_Grade_03_Hell.GetComponent<UILabel>().color.r,m_Grade_03_Hell.GetComponent<UILabel>().color.g,m_Grade_03_Hell.GetComponent<UILabel>().color.b,0.5f);
			m_Grade_04_Elite.GetComponent<UILabel>().color = new Color(m_Grade_04_Elite.GetComponent<UILabel>().color.r,m_Grade_04_Elite.GetComponent<UILabel>().color.g,m_Grade_04_Elite.GetComponent<UILabel>().color.b,0.5f);
			m_Grade_05_Legend.GetComponent<UILabel>().color = new Color(m_Grade_05_Legend.GetComponent<UILabel>().color.r,m_Grade_05_Legend.GetComponent<UILabel>().color.g,m_Grade_05_Legend.GetComponent<UILabel>().color.b,0.5f);
			
			m_Clear_Reward_Coin_Text.GetComponent<UILabel>().color = new Color(m_Clear_Reward_Coin_Text.GetComponent<UILabel>().color.r,m_Clear_Reward_Coin_Text.GetComponent<UILabel>().color.g,m_Clear_Reward_Coin_Text.GetComponent<UILabel>().color.b,0.5f);
			m_Clear_Reward_Gem_Text.GetComponent<UILabel>().color = new Color(m_Clear_Reward_Gem_Text.GetComponent<UILabel>().color.r,m_Clear_Reward_Gem_Text.GetComponent<UILabel>().color.g,m_Clear_Reward_Gem_Text.GetComponent<UILabel>().color.b,0.5f);
			m_Clear_Reward_Mana_Text.GetComponent<UILabel>().color = new Color(m_Clear_Reward_Mana_Text.GetComponent<UILabel>().color.r,m_Clear_Reward_Mana_Text.GetComponent<UILabel>().color.g,m_Clear_Reward_Mana_Text.GetComponent<UILabel>().color.b,0.5f);
			m_Clear_Reward_Exp_Text.GetComponent<UILabel>().color = new Color(m_Clear_Reward_Exp_Text.GetComponent<UILabel>().color.r,m_Clear_Reward_Exp_Text.GetComponent<UILabel>().color.g,m_Clear_Reward_Exp_Text.GetComponent<UILabel>().color.b,0.5f);
			m_Clear_Reward_Coupon_Text.GetComponent<UILabel>().color = new Color(m_Clear_Reward_Coupon_Text.GetComponent<UILabel>().color.r,m_Clear_Reward_Coupon_Text.GetComponent<UILabel>().color.g,m_Clear_Reward_Coupon_Text.GetComponent<UILabel>().color.b,0.5f);
			m_Clear_Reward_FP_Text.GetComponent<UILabel>().color = new Color(m_Clear_Reward_FP_Text.GetComponent<UILabel>().color.r,m_Clear_Reward_FP_Text.GetComponent<UILabel>().color.g,m_Clear_Reward_FP_Text.GetComponent<UILabel>().color.b,0.5f);
			m_Clear_Reward_WP_Text.GetComponent<UILabel>().color = new Color(m_Clear_Reward_WP_Text.GetComponent<UILabel>().color.r,m_Clear_Reward_WP_Text.GetComponent<UILabel>().color.g,m_Clear_Reward_WP_Text.GetComponent<UILabel>().color.b,0.5f);
		}
	}
}
