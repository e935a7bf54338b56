/*
 * Fills the pre-battle equipment panels: slot icons, total attack and HP, mana, and hero and
 * alliance skill texts, in both an arena setup and a normal unit setup. It also builds the trophy
 * shop scroll list. Setting_Unit_EquipList splits a list of equipped slot records into the hero
 * (m_Hero_Equip_Info) and the ordinary units (m_Unit_Equip_InfoList). The two frame builders then
 * read those fields, together with m_Sub_Hero_Equip_Info and m_Arena_Hero_Equip_InfoList, to
 * decide what each numbered "_slot_N" object shows. Every icon created is appended to
 * m_Unit_Equip_Setting_Image_Array, and every trophy card to m_Card_Array; neither list is cleared
 * in these methods.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

public partial class Total_Scroll_Manager : MonoBehaviour 
{
	/// <summary>
	/// Fills the arena lineup: slot 1 shows the hero, slot 2 the sub hero, and the following slots
	/// show the arena list entries. Base attack plus bonus attack, and base HP plus bonus HP, are
	/// summed over every filled slot. Item totals are then added, and the sums, mana and skill
	/// texts are written to labels under "[Out] Soldier_Setting".
	/// </summary>
	public void Create_Arena_Setting_Equip_Frame(int Slot = 5)
	{
		int iPrimer_Att = 0;
		int iPrimer_HP = 0;
		Vector3 v3scale_att = new Vector3( 0.0f, 0.0f, 0.0f );
		Vector3 v3scale_hp = new Vector3( 0.0f, 0.0f, 0.0f );
		// One instance is refilled on every pass of the loop. An empty slot only resets
		// iStaticUnitId to 0, and every later check tests only that field.
		EquipUnitSlot Empty_Info = new EquipUnitSlot();//빈칸 에게만 정보를 줄때 사용

		// Slot indexes below this bound map into the arena list. For example, with 2 entries the
		// bound is 4, so ii = 2 and 3 read the list and ii = 4 is empty.
		int iAlliance_Start = m_Arena_Hero_Equip_InfoList.Count + 2;
		
		for( int ii = 0 ; ii < Slot ; ii++ )
		{
			// Index 0 is the hero. A non-positive static id means no hero, so the slot is drawn as
			// empty.
			if( ii == 0 )
			{
				if( m_Hero_Equip_Info.UnitInfo.iStaticUnitId > 0 )
				{
					Empty_Info.UnitInfo.iStaticUnitId = m_Hero_Equip_Info.UnitInfo.iStaticUnitId;
					Empty_Info.UnitInfo.iUnitId = m_Hero_Equip_Info.UnitInfo.iUnitId;
					Empty_Info.UnitInfo.iStaticUnitId = m_Hero_Equip_Info.UnitInfo.iStaticUnitId;
					Empty_Info.UnitInfo.iUnitNumber = m_Hero_Equip_Info.UnitInfo.iUnitNumber;
					Empty_Info.UnitInfo.iUnitMastery = m_Hero_Equip_Info.UnitInfo.iUnitMastery;
					Empty_Info.UnitInfo.iUnitAddAtt = m_Hero_Equip_Info.UnitInfo.iUnitAddAtt;
					Empty_Info.UnitInfo.iUnitAddHp = m_Hero_Equip_Info.UnitInfo.iUnitAddHp;
					Empty_Info.UnitInfo.iUnitAddSpd = m_Hero_Equip_Info.UnitInfo.iUnitAddSpd;
					Empty_Info.UnitInfo.iUnitAddSpell = m_Hero_Equip_Info.UnitInfo.iUnitAddSpell;
				}
				else
				{
					Empty_Info.UnitInfo.iStaticUnitId = 0;
				}			
			}
			else if( ii == 1 )
			{
				// Index 1 is the sub hero, copied the same way as the hero.
				if( m_Sub_Hero_Equip_Info.UnitInfo.iStaticUnitId > 0 )
				{
					Empty_Info.UnitInfo.iStaticUnitId = m_Sub_Hero_Equip_Info.UnitInfo.iStaticUnitId;
					Empty_Info.UnitInfo.iUnitId = m_Sub_Hero_Equip_Info.UnitInfo.iUnitId;
					Empty_Info.UnitInfo.iStaticUnitId = m_Sub_Hero_Equip_Info.UnitInfo.iStaticUnitId;
					Empty_Info.UnitInfo.iUnitNumber = m_Sub_Hero_Equip_Info.UnitInfo.iUnitNumber;
					Empty_Info.UnitInfo.iUnitMastery = m_Sub_Hero_Equip_Info.UnitInfo.iUnitMastery;
					Empty_Info.UnitInfo.iUnitAddAtt = m_Sub_Hero_Equip_Info.UnitInfo.iUnitAddAtt;
					Empty_Info.UnitInfo.iUnitAddHp = m_Sub_Hero_Equip_Info.UnitInfo.iUnitAddHp;
					Empty_Info.UnitInfo.iUnitAddSpd = m_Sub_Hero_Equip_Info.UnitInfo.iUnitAddSpd;
					Empty_Info.UnitInfo.iUnitAddSpell = m_Sub_Hero_Equip_Info.UnitInfo.iUnitAddSpell;
				}
				else
				{
					Empty_Info.UnitInfo.iStaticUnitId = 0;
				}
			}
			else if( ii  <  iAlliance_Start )
			{
				// When the first arena entry is the same unit as the sub hero, the list is read
				// one place later. At ii = 2 that would give index -1, so slot 3 is left empty
				// instead.
				if( m_Arena_Hero_Equip_InfoList.Count > 0 && m_Arena_Hero_Equip_InfoList[ 0 ].UnitInfo.iUnitId == m_Sub_Hero_Equip_Info.UnitInfo.iUnitId && ii - 3 < 0 )
				{
					Empty_Info.UnitInfo.iStaticUnitId = 0;
				}
				else if( m_Arena_Hero_Equip_InfoList.Count > 0 && m_Arena_Hero_Equip_InfoList[ 0 ].UnitInfo.iUnitId == m_Sub_Hero_Equip_Info.UnitInfo.iUnitId )
				{
					// In this shifted case slot ii shows entry ii - 3. For example, ii = 3 shows
					// entry 0 and ii = 4 shows entry 1.
					Empty_Info.UnitInfo.iStaticUnitId = m_Arena_Hero_Equip_InfoList[ ii - 3 ].UnitInfo.iStaticUnitId;
					Empty_Info.UnitInfo.iUnitId = m_Arena_Hero_Equip_InfoList[ ii - 3 ].UnitInfo.iUnitId;
					Empty_Info.UnitInfo.iStaticUnitId = m_Arena_Hero_Equip_InfoList[ ii - 3 ].UnitInfo.iStaticUnitId;
					Empty_Info.UnitInfo.iUnitNumber = m_Arena_Hero_Equip_InfoList[ ii - 3 ].UnitInfo.iUnitNumber;
					Empty_Info.UnitInfo.iUnitMastery = m_Arena_Hero_Equip_InfoList[ ii - 3 ].UnitInfo.iUnitMastery;
					Empty_Info.UnitInfo.iUnitAddAtt = m_Arena_Hero_Equip_InfoList[ ii - 3 ].UnitInfo.iUnitAddAtt;
					Empty_Info.UnitInfo.iUnitAddHp = m_Arena_Hero_Equip_InfoList[ ii - 3 ].UnitInfo.iUnitAddHp;
					Empty_Info.UnitInfo.iUnitAddSpd = m_Arena_Hero_Equip_InfoList[ ii - 3 ].UnitInfo.iUnitAddSpd;
					Empty_Info.UnitInfo.iUnitAddSpell = m_Arena_Hero_Equip_InfoList[ ii - 3 ].UnitInfo.iUnitAddSpell;
				}
				else
				{
					// Unshifted case: slot ii shows entry ii - 2, so ii = 2 shows entry 0. A
					// static id of -1 or lower marks an empty entry. An id of 0 passes this test
					// but is still drawn as empty further down, because that test needs a value
					// above 0.
					if( m_Arena_Hero_Equip_InfoList[ ii - 2 ].UnitInfo.iStaticUnitId > -1 )
					{
						Empty_Info.UnitInfo.iStaticUnitId = m_Arena_Hero_Equip_InfoList[ ii - 2 ].UnitInfo.iStaticUnitId;
						Empty_Info.UnitInfo.iUnitId = m_Arena_Hero_Equip_InfoList[ ii - 2 ].UnitInfo.iUnitId;
						Empty_Info.UnitInfo.iStaticUnitId = m_Arena_Hero_Equip_InfoList[ ii - 2 ].UnitInfo.iStaticUnitId;
						Empty_Info.UnitInfo.iUnitNumber = m_Arena_Hero_Equip_InfoList[ ii - 2 ].UnitInfo.iUnitNumber;
						Empty_Info.UnitInfo.iUnitMastery = m_Arena_Hero_Equip_InfoList[ ii - 2 ].UnitInfo.iUnitMastery;
						Empty_Info.UnitInfo.iUnitAddAtt = m_Arena_Hero_Equip_InfoList[ ii - 2 ].UnitInfo.iUnitAddAtt;
						Empty_Info.UnitInfo.iUnitAddHp = m_Arena_Hero_Equip_InfoList[ ii - 2 ].UnitInfo.iUnitAddHp;
						Empty_Info.UnitInfo.iUnitAddSpd = m_Arena_Hero_Equip_InfoList[ ii - 2 ].UnitInfo.iUnitAddSpd;
						Empty_Info.UnitInfo.iUnitAddSpell = m_Arena_Hero_Equip_InfoList[ ii - 2 ].UnitInfo.iUnitAddSpell;
					}
					else
					{
						Empty_Info.UnitInfo.iStaticUnitId = 0;
					}
				}
			}
			else
			{
				// Indexes at or past iAlliance_Start have no arena entry to show.
				Empty_Info.UnitInfo.iStaticUnitId = 0;
			}

			// The whole menu hierarchy is searched again for each slot index. Without the true
			// argument only active objects are returned, so an inactive "[Out] Soldier_Setting" or
			// slot is skipped.
			Transform[] childs2 = m_obj_Out_Menu.GetComponentsInChildren<Transform>() ;
			foreach( Transform child in childs2 )
			{					
				if( child.name == "[Out] Soldier_Setting" )
				{
					Transform[] childs = child.gameObject.GetComponentsInChildren<Transform>() ;
					foreach( Transform child1 in childs )
					{					
						if( child1.name == "_slot_" + ( ii + 1 ).ToString() )
						{
							// true includes inactive children, so a hidden "case" object is still
							// found and filled.
							Transform[] childs1 = child1.gameObject.GetComponentsInChildren<Transform>(true) ;
							foreach( Transform child2 in childs1 )
							{
								if( child2.name == "case" )
								{
									// Only filled slots add to the totals. For example, a table
									// attack of 120 plus a bonus of 30 adds 150 to iPrimer_Att.
									if( Empty_Info.UnitInfo.iStaticUnitId > 0 )
									{										
										UnitTable table = TableManager.instance.GetUnitTableOnStaticId( Empty_Info.UnitInfo.iStaticUnitId );
										float f_Att = ( (float)table.iAttack / 10 ) * Empty_Info.UnitInfo.iUnitMastery;
										float f_HP = ( (float)table.iHP / 10 ) * Empty_Info.UnitInfo.iUnitMastery;
										int iAtt = ( table.iAttack + Empty_Info.UnitInfo.iUnitAddAtt );
										int iHp = ( table.iHP + Empty_Info.UnitInfo.iUnitAddHp );
										iPrimer_Att = iPrimer_Att + iAtt;
										iPrimer_HP = iPrimer_HP + iHp;
										
										// Filled slots pass false as the first flag and empty
										// slots pass true. The returned object is kept in the
										// shared image array in both cases.
										GameObject mobj = ArmyManager.instance.Set_Unit_Equip_Case_Setting( child2.gameObject ,Empty_Info.UnitInfo,false,true,false );
										m_Unit_Equip_Setting_Image_Array.Add( mobj );										
										child1.GetComponent<Soldier_Selete_Out_Controller>().Setting_UnitInfo( Empty_Info );
									}
									else
									{
										GameObject mobj = ArmyManager.instance.Set_Unit_Equip_Case_Setting( child2.gameObject ,Empty_Info.UnitInfo,true,true,false );
										m_Unit_Equip_Setting_Image_Array.Add( mobj );										
									}								
								}								
							}						
						}					
					}				
				}						
			}
		}

		// Equipped item totals are floats and are cast to int, which drops the fraction. For
		// example, an fAttack of 12.7 adds 12.
		BattleUserManager.BattleUserInfo Item_Dept = ItemManager.instance.GetTotalItemState();
		iPrimer_Att = iPrimer_Att + (int)Item_Dept.fAttack;
		iPrimer_HP = iPrimer_HP + (int)Item_Dept.fHP;
		
		// Second pass over the menu to write the summed stats, the mana and the two skill
		// descriptions into their labels.
		Transform[] childs0 = m_obj_Out_Menu.GetComponentsInChildren<Transform>() ;
		foreach( Transform child0 in childs0 )
		{					
			if( child0.name == "[Out] Soldier_Setting" )
			{
				Transform[] childs = child0.gameObject.GetComponentsInChildren<Transform>() ;
				foreach( Transform child in childs )
				{					
					if( child.name == "_Text_(Att)_data" )
					{
						child.gameObject.GetComponent<UILabel>().text = iPrimer_Att.ToString();
					}
					if( child.name == "_Text_(HP)_data" )
					{
						child.gameObject.GetComponent<UILabel>().text = iPrimer_HP.ToString();
					}
					if( child.name == "_Text_(Mana)_data" )
					{
						child.gameObject.GetComponent<UILabel>().text = Game_Ui_Controller.instance.GetMana().ToString();
					}
					// With no hero (static id 0 or lower) the label text is left as it was, and
					// only the font is reapplied.
					if( child.name == "_Text_(skill)" )
					{
						if( m_Hero_Equip_Info.UnitInfo.iStaticUnitId > 0 )
						{
							UnitTable hero_Unittable = TableManager.instance.GetUnitTableOnStaticId( m_Hero_Equip_Info.UnitInfo.iStaticUnitId );
							OptionEffectTable oer = TableManager.instance.GetOptionEffectTableStaticID( hero_Unittable.iHeroSkill );
							// Both parameters above 0 uses the two-parameter skill text, and only
							// param1 above 0 uses the one-parameter form. If param1 is 0, only the
							// localized title is shown, even when param2 is set.
							if( hero_Unittable.iHeroSkillParam1 > 0 && hero_Unittable.iHeroSkillParam2 > 0 )
							{
								string str = Get_Hero_Leader_Skill( oer.szOptionString, oer.iOptionNum, hero_Unittable.iHeroSkillParam1, hero_Unittable.iHeroSkillParam2 );
								string szhero = LocalizeManager.instance.GetLocalTextLanguage( String_Define.T_String.TB_HERO_SKILL );
								child.gameObject.GetComponent<UILabel>().text = szhero + " : " + str + " " + Get_Hero_SkillObjetType( hero_Unittable.iObjectType, true );
								LocalizeManager.instance.SetLaocalizeFont( child.gameObject );
							}
							else if( hero_Unittable.iHeroSkillParam1 > 0 )
							{
								string str = Get_Hero_Leader_Skill( oer.szOptionString, oer.iOptionNum, hero_Unittable.iHeroSkillParam1 );
								string szhero = LocalizeManager.instance.GetLocalTextLanguage( String_Define.T_String.TB_HERO_SKILL );
								child.gameObject.GetComponent<UILabel>().text = szhero + " : " + str + " " + Get_Hero_SkillObjetType( hero_Unittable.iObjectType, true );
							}
							else
							{
								string szhero = LocalizeManager.instance.GetLocalTextLanguage( String_Define.T_String.TB_HERO_SKILL );
								child.gameObject.GetComponent<UILabel>().text = szhero;
							}
						}
						// Runs on every path through this label, including the path where the text
						// was not changed.
						LocalizeManager.instance.SetLaocalizeFont( child.gameObject );
					}
					if( child.name == "_Text_(skill_Alliance)" )
					{
						if( m_Sub_Hero_Equip_Info.UnitInfo.iStaticUnitId > 0 )
						{
							// Only ally types 1 and 2 get the skill description. Any other type
							// gets the "no skill" string instead.
							if( m_Sub_Hero_Equip_Info.iAlliesUserType == 1 || m_Sub_Hero_Equip_Info.iAlliesUserType == 2 )
							{
								UnitTable hero_Unittable = TableManager.instance.GetUnitTableOnStaticId( m_Sub_Hero_Equip_Info.UnitInfo.iStaticUnitId );
								OptionEffectTable oer = TableManager.instance.GetOptionEffectTableStaticID( hero_Unittable.iHeroSkill );
								if( hero_Unittable.iHeroSkillParam1 > 0 && hero_Unittable.iHeroSkillParam2 > 0 )
								{
									string str = Get_Hero_Leader_Skill( oer.szOptionString, oer.iOptionNum, hero_Unittable.iHeroSkillParam1, hero_Unittable.iHeroSkillParam2 );
									string szhero = LocalizeManager.instance.GetLocalTextLanguage( String_Define.T_String.TB_ALLIANCE_SKILL );
									child.gameObject.GetComponent<UILabel>().text = szhero + " : " + str + " " + Get_Hero_SkillObjetType( hero_Unittable.iObjectType, true );
									LocalizeManager.instance.SetLaocalizeFont( child.gameObject );
								}
								else if( hero_Unittable.iHeroSkillParam1 > 0 )
								{
									string str = Get_Hero_Leader_Skill( oer.szOptionString, oer.iOptionNum, hero_Unittable.iHeroSkillParam1 );
									string szhero = LocalizeManager.instance.GetLocalTextLanguage( String_Define.T_String.TB_ALLIANCE_SKILL );
									child.gameObject.GetComponent<UILabel>().text = szhero + " : " + str + " " + Get_Hero_SkillObjetType( hero_Unittable.iObjectType, true );
									LocalizeManager.instance.SetLaocalizeFont( child.gameObject );
								}
								else
								{
									string szhero =  LocalizeManager.instance.GetLocalTextLanguage( String_Define.T_String.TB_ALLIANCE_SKILL );
									child.gameObject.GetComponent<UILabel>().text = szhero;
									LocalizeManager.instance.SetLaocalizeFont( child.gameObject );
								}
							}
							else
							{
								string szhero = LocalizeManager.instance.GetLocalTextLanguage( String_Define.T_String.TB_NOT_FRIEND_NO_SKILL );
								child.gameObject.GetComponent<UILabel>().text = szhero;
							}
						}
						else
						{
							// With no sub hero, only the alliance skill title is shown.
							string szhero = LocalizeManager.instance.GetLocalTextLanguage( String_Define.T_String.TB_ALLIANCE_SKILL );
							child.gameObject.GetComponent<UILabel>().text = szhero;
							LocalizeManager.instance.SetLaocalizeFont( child.gameObject );
						}
						LocalizeManager.instance.SetLaocalizeFont( child.gameObject );
					}
				}
			}
		}
	}
	/// <summary>
	/// Fills the normal setup. "_slot_1" shows the hero and "_slot_2" onward under "_slot_sub" show
	/// the units, with the last slot kept for the sub hero. Attack and HP totals, item totals, mana
	/// and skill labels are then written the same way as in the arena frame.
	/// </summary>
	public void Create_Unit_Setting_Equip_Frame(int Slot = 5)
	{
		int iPrimer_Att = 0;
		int iPrimer_HP = 0;
		EquipUnitSlot Empty_Info = new EquipUnitSlot();//빈칸 에게만 정보를 줄때 사용


		// The sub hero is added to the totals first, whether or not its slot is drawn below.
		if( m_Sub_Hero_Equip_Info.UnitInfo.iStaticUnitId > 0 )
		{
			UnitTable table = TableManager.instance.GetUnitTableOnStaticId( m_Sub_Hero_Equip_Info.UnitInfo.iStaticUnitId );

			int iAtt = (  table.iAttack + m_Sub_Hero_Equip_Info.UnitInfo.iUnitAddAtt );
			int iHP = ( table.iHP + m_Sub_Hero_Equip_Info.UnitInfo.iUnitAddHp );
			iPrimer_Att = iPrimer_Att + iAtt;
			iPrimer_HP = iPrimer_HP + iHP;
		}

		// Sub-slot indexes below this value map into the unit list. For example, 2 units give 3,
		// so ii = 1 and 2 show units 0 and 1.
		int iUnit_Start = m_Unit_Equip_InfoList.Count  + 1;
		GameObject setting = Game_Ui_Controller.instance.m_N_Out_Soldier_Setting_Bar;
		// true includes inactive objects, so slots are filled even while the bar is hidden.
		Transform[] childs = setting.GetComponentsInChildren<Transform>(true) ;
		foreach( Transform child in childs )
		{					
			// Slot 1 is the hero. With no hero no icon is created, so whatever the case held
			// before stays.
			if( child.name == "_slot_1" )
			{
				Transform[] childs1 = child.gameObject.GetComponentsInChildren<Transform>(true) ;
				foreach( Transform child2 in childs1 )
				{
					if( child2.name == "case" )
					{
						if( m_Hero_Equip_Info.UnitInfo.iStaticUnitId > 0 )
						{
							UnitTable table = TableManager.instance.GetUnitTableOnStaticId( m_Hero_Equip_Info.UnitInfo.iStaticUnitId );

							int iAtt = (  table.iAttack + m_Hero_Equip_Info.UnitInfo.iUnitAddAtt );
							int iHP = ( table.iHP + m_Hero_Equip_Info.UnitInfo.iUnitAddHp );
							iPrimer_Att = iPrimer_Att + iAtt;
							iPrimer_HP = iPrimer_HP + iHP;
						
							GameObject mobj = ArmyManager.instance.Set_Unit_Equip_Case_Setting( child2.gameObject ,m_Hero_Equip_Info.UnitInfo,false,true,false );
							child.GetComponent<Soldier_Selete_Out_Controller>().Setting_UnitInfo( m_Hero_Equip_Info );
							m_Unit_Equip_Setting_Image_Array.Add( mobj ); 
						}
					}
				}
			}
			if( child.name == "_slot_sub" )
			{
				// ii runs from 1 to Slot - 1, matching "_slot_2" up to "_slot_" + Slot. The child
				// list is fetched again for each ii.
				for( int ii = 1 ; ii < Slot ; ii++ )
				{					
					Transform[] childs1 = child.gameObject.GetComponentsInChildren<Transform>(true) ;
					foreach( Transform child1 in childs1 )
					{					
						if( child1.name == "_slot_" + ( ii + 1 ).ToString() )
						{
							Transform[] childs2 = child1.gameObject.GetComponentsInChildren<Transform>(true) ;
							foreach( Transform child2 in childs2 )
							{
								if( child2.name == "case" )
								{
									// Units add their table stat multiplied by iUnitNumber, with
									// no bonus fields. For example, attack 40 with 5 units adds
									// 200. This branch is tested first, so with Slot - 1 or more
									// units the last slot shows a unit and the sub hero is not
									// drawn.
									if( ii < iUnit_Start )
									{
										UnitTable table = TableManager.instance.GetUnitTableOnStaticId( m_Unit_Equip_InfoList[ ii - 1 ].UnitInfo.iStaticUnitId );

										int iAtt = ( table.iAttack * m_Unit_Equip_InfoList[ ii - 1 ].UnitInfo.iUnitNumber );
										int iHP = ( table.iHP * m_Unit_Equip_InfoList[ ii - 1 ].UnitInfo.iUnitNumber );
										iPrimer_Att = iPrimer_Att + iAtt;
										iPrimer_HP = iPrimer_HP + iHP;
										
										GameObject mobj = ArmyManager.instance.Set_Unit_Equip_Case_Setting( child2.gameObject ,m_Unit_Equip_InfoList[ ii - 1 ].UnitInfo,false,true,false );
										child1.GetComponent<Soldier_Selete_Out_Controller>().Setting_UnitInfo( m_Unit_Equip_InfoList[ ii - 1 ] );
										m_Unit_Equip_Setting_Image_Array.Add( mobj );

									}									
									else if( ii == ( Slot - 1 ) )
									{										
										// The last slot shows the sub hero, or an empty case built
										// from its info if it has none.
										if( m_Sub_Hero_Equip_Info.UnitInfo.iStaticUnitId > 0 )
										{
											
											GameObject mobj = ArmyManager.instance.Set_Unit_Equip_Case_Setting( child2.gameObject ,m_Sub_Hero_Equip_Info.UnitInfo,false,true,false );
											child1.GetComponent<Soldier_Selete_Out_Controller>().Setting_UnitInfo( m_Sub_Hero_Equip_Info );
											m_Unit_Equip_Setting_Image_Array.Add( mobj );
										}
										else
										{
											GameObject mobj = ArmyManager.instance.Set_Unit_Equip_Case_Setting( child2.gameObject , m_Sub_Hero_Equip_Info.UnitInfo,true,true,false );
											m_Unit_Equip_Setting_Image_Array.Add( mobj );
										}
																			
									}
									else 
									{
										// Unused slots between the units and the last slot get an
										// empty case; here the second flag is false.
										GameObject mobj = ArmyManager.instance.Set_Unit_Equip_Case_Setting( child2.gameObject ,Empty_Info.UnitInfo,true,false,false );
										m_Unit_Equip_Setting_Image_Array.Add( mobj );										
									}								
								}								
							}						
						}					
					}				
				}			
			}	
		}

		// Item totals are truncated to int and added, as in the arena frame.
		BattleUserManager.BattleUserInfo Item_Dept = ItemManager.instance.GetTotalItemState();
		iPrimer_Att = iPrimer_Att + (int)Item_Dept.fAttack;
		iPrimer_HP = iPrimer_HP + (int)Item_Dept.fHP;
		
		Transform[] childs0 = m_obj_Out_Menu.GetComponentsInChildren<Transform>(true) ;
		foreach( Transform child0 in childs0 )
		{					
			if( child0.name == "[Out] Soldier_Setting" )
			{
				Transform[] childs2 = child0.gameObject.GetComponentsInChildren<Transform>(true) ;
				foreach( Transform child in childs2 )
				{					
					if( child.name == "_Text_(Att)_data" )
					{
						child.gameObject.GetComponent<UILabel>().text = iPrimer_Att.ToString();
					}
					if( child.name == "_Text_(HP)_data" )
					{
						child.gameObject.GetComponent<UILabel>().text = iPrimer_HP.ToString();
					}					
					if( child.name == "_Text_(Mana)_data" )
					{
						child.gameObject.GetComponent<UILabel>().text = Game_Ui_Controller.instance.GetMana().ToString();
					}
					if( child.name == "_Text_(skill)" )
					{
						// Same hero skill text rules as the arena frame: two parameters, one
						// parameter, or the bare title.
						if( m_Hero_Equip_Info.UnitInfo.iStaticUnitId > 0 )
						{
							UnitTable hero_Unittable = TableManager.instance.GetUnitTableOnStaticId( m_Hero_Equip_Info.UnitInfo.iStaticUnitId );
							OptionEffectTable oer = TableManager.instance.GetOptionEffectTableStaticID( hero_Unittable.iHeroSkill );
							if( hero_Unittable.iHeroSkillParam1 > 0 && hero_Unittable.iHeroSkillParam2 > 0 )
							{
								string str = Get_Hero_Leader_Skill( oer.szOptionString, oer.iOptionNum, hero_Unittable.iHeroSkillParam1, hero_Unittable.iHeroSkillParam2 );
								string szhero = LocalizeManager.instance.GetLocalTextLanguage( String_Define.T_String.TB_HERO_SKILL );
								child.gameObject.GetComponent<UILabel>().text = szhero + " : " + str + " " + Get_Hero_SkillObjetType( hero_Unittable.iObjectType, true );
							}
							else if( hero_Unittable.iHeroSkillParam1 > 0 )
							{
								string str = Get_Hero_Leader_Skill( oer.szOptionString, oer.iOptionNum, hero_Unittable.iHeroSkillParam1 );
								string szhero = LocalizeManager.instance.GetLocalTextLanguage( String_Define.T_String.TB_HERO_SKILL );
								child.gameObject.GetComponent<UILabel>().text = szhero + " : " + str + " " + Get_Hero_SkillObjetType( hero_Unittable.iObjectType, true );
							}
							else
							{
								string szhero = LocalizeManager.instance.GetLocalTextLanguage( String_Define.T_String.TB_HERO_SKILL );
								child.gameObject.GetComponent<UILabel>().text = szhero;
							}
						}
						LocalizeManager.instance.SetLaocalizeFont( child.gameObject );
					}
					if( child.name == "_Text_(skill_Alliance)" )
					{
						// Same alliance rules: types 1 and 2 show the skill, other types show the
						// "no skill" string, and an empty sub hero shows the bare title.
						if( m_Sub_Hero_Equip_Info.UnitInfo.iStaticUnitId > 0 )
						{
							if( m_Sub_Hero_Equip_Info.iAlliesUserType == 1 || m_Sub_Hero_Equip_Info.iAlliesUserType == 2 )
							{
								UnitTable hero_Unittable = TableManager.instance.GetUnitTableOnStaticId( m_Sub_Hero_Equip_Info.UnitInfo.iStaticUnitId );
								OptionEffectTable oer = TableManager.instance.GetOptionEffectTableStaticID( hero_Unittable.iHeroSkill );
								if( hero_Unittable.iHeroSkillParam1 > 0 && hero_Unittable.iHeroSkillParam2 > 0 )
								{
									string str = Get_Hero_Leader_Skill( oer.szOptionString, oer.iOptionNum, hero_Unittable.iHeroSkillParam1, hero_Unittable.iHeroSkillParam2 );
									string szhero = LocalizeManager.instance.GetLocalTextLanguage( String_Define.T_String.TB_ALLIANCE_SKILL );
									child.gameObject.GetComponent<UILabel>().text = szhero + " : " + str + " " + Get_Hero_SkillObjetType( hero_Unittable.iObjectType, true );
								}
								else if( hero_Unittable.iHeroSkillParam1 > 0 )
								{
									string str = Get_Hero_Leader_Skill( oer.szOptionString, oer.iOptionNum, hero_Unittable.iHeroSkillParam1 );
									string szhero = LocalizeManager.instance.GetLocalTextLanguage( String_Define.T_String.TB_ALLIANCE_SKILL );
									child.gameObject.GetComponent<UILabel>().text = szhero + " : " + str + " " + Get_Hero_SkillObjetType( hero_Unittable.iObjectType, true );
								}
								else
								{
									string szhero = LocalizeManager.instance.GetLocalTextLanguage( String_Define.T_String.TB_ALLIANCE_SKILL );
									child.gameObject.GetComponent<UILabel>().text = szhero;
								}
							}
							else
							{
								string szhero = LocalizeManager.instance.GetLocalTextLanguage( String_Define.T_String.TB_NOT_FRIEND_NO_SKILL );
								child.gameObject.GetComponent<UILabel>().text = szhero;
							}
						}
						else
						{
							string szhero = LocalizeManager.instance.GetLocalTextLanguage( String_Define.T_String.TB_ALLIANCE_SKILL );
							child.gameObject.GetComponent<UILabel>().text = szhero;
						}
						LocalizeManager.instance.SetLaocalizeFont( child.gameObject );
					}
				}
			}
						
		}	
	}

	/// <summary>
	/// Rebuilds the unit list from slot records. Each record becomes an EquipUnitSlot whose
	/// iUnitEquipSlotIdx is its position in the input. A hero record replaces m_Hero_Equip_Info
	/// instead of joining the list. If no record is a hero, m_Hero_Equip_Info keeps its previous
	/// value.
	/// </summary>
	public void Setting_Unit_EquipList( List<ArmyManager.EquipUnitSlotDto> UnitInfo )
	{
		m_Unit_Equip_InfoList.Clear();
		for( int ii = 0 ; ii < UnitInfo.Count ; ii ++ )
		{
			EquipUnitSlot Hero_info_sort = new EquipUnitSlot();
			Hero_info_sort.UnitInfo.iStaticUnitId = UnitInfo[ ii ].iStaticUnitId;
			Hero_info_sort.UnitInfo.iUnitId = UnitInfo[ ii ].iUnitId;
			// The army list is fetched and sorted by static id on every record. Finding a match
			// still needs both ids to be equal, so the order does not change which unit is found.
			List<ArmyManager.UnitDto> unitlist = ArmyManager.instance.GetArmyUnitList();
			unitlist.Sort( delegate(ArmyManager.UnitDto m1, ArmyManager.UnitDto m2) {  return m1.iStaticUnitId.CompareTo( m2.iStaticUnitId ); } );
			UnitTable UnitTableSort = TableManager.instance.GetUnitTableOnStaticId( UnitInfo[ ii ].iStaticUnitId );
			for( int jj = 0 ; jj < unitlist.Count ; jj ++ )
			{
				// A matching army unit replaces the partial info. With several matches the last
				// one wins. With no match, UnitInfo keeps only the two ids copied above.
				if( unitlist[ jj ].iStaticUnitId == UnitInfo[ ii ].iStaticUnitId && unitlist[ jj ].iUnitId == UnitInfo[ ii ].iUnitId )
				{
					Hero_info_sort.UnitInfo = unitlist[ jj ];
				}
			}		

			Hero_info_sort.iUnitEquipSlotIdx = ii;
			// bHero == 1 in the unit table marks a hero. If several records are heroes, the last
			// one is kept.
			if( UnitTableSort.bHero == 1 )
			{
				m_Hero_Equip_Info = Hero_info_sort;
			}
			else
			{				
				m_Unit_Equip_InfoList.Add( Hero_info_sort );
			}
		}
	}

	/// <summary>
	/// Returns the list object itself, so changes made by the caller change this manager's state.
	/// </summary>
	public List<EquipUnitSlot> GetUnitEquipList()
	{
		return m_Unit_Equip_InfoList;
	}

	public EquipUnitSlot GetSubHeroEquipInfo()
	{
		return m_Sub_Hero_Equip_Info;
	}
	public EquipUnitSlot GetHeroEquipInfo()
	{
		return m_Hero_Equip_Info;
	}

	/// <summary>
	/// Returns the arena list itself, which Create_Arena_Setting_Equip_Frame reads by index.
	/// </summary>
	public List<EquipUnitSlot> GetArenaSecondHeroEquipList()
	{
		return m_Arena_Hero_Equip_InfoList;
	}
	
	/// <summary>
	/// Shows the trophy shop for one tab. It hides the other panels, copies the trophy products,
	/// and creates one card for each product in the tab among the first nine. Cards are placed in a
	/// row on the honor grid.
	/// </summary>
	public void Create_Trophy_Shop_Scroll_Frame( Game_Ui_Controller.TROPHY_TAB TabIdx )
	{
		Hide_Panel();
		
		m_obj_Honor_Frame.gameObject.SetActive( true );
	
		int iTrophy_Count = 0;	
		// Panels 2 to 5 are turned off so only this frame's grid stays visible.
		Ui_Link.instance.m_Honor_2_Scroll_Panel.SetActive( false );
		Ui_Link.instance.m_Honor_3_Scroll_Panel.SetActive( false );
		Ui_Link.instance.m_Honor_4_Scroll_Panel.SetActive( false );
		Ui_Link.instance.m_Honor_5_Scroll_Panel.SetActive( false );

		List<CashManager.TrophyProductDto> list = new List<CashManager.TrophyProductDto>();
		
		// Copies the products into a local list that is indexed below and passed to the grid.
		foreach( CashManager.TrophyProductDto uivb in CashManager.instance.GetTrophyInfo() )
		{
			list.Add( uivb );
		}

		// Only the first nine products are checked, whatever their category.
		int iCnt = list.Count;
		if( iCnt > 9 )
			iCnt = 9;
		for( int ii = 0 ; ii < iCnt ; ii++ )
		{			
			// Only products whose category equals the tab value get a card. Others are skipped
			// without taking a position.
			if( list[ ii ].iCategory == (int)TabIdx )
			{			
				GameObject r_honor_item = Instantiate( r_Honor_Shop_Scroll_Item,new Vector3( 0.0f, 0.0f, 0.0001f ),Quaternion.Euler(  0.0f, 0.0f, 0.0001f ) ) as GameObject;
				// Matching cards are packed in order. For example, with a spacing of 200 the third
				// match sits at x = 400.
				Vector3 v3pos = new Vector3( iTrophy_Count * In_Scroll_Distance, 0.0f, 0.0f );
								
				// Reparenting keeps the world transform, so the local position and scale are set
				// again afterwards to place the card in grid space at unit size.
				r_honor_item.transform.parent = m_obj_Honor_Grid.transform;
				r_honor_item.transform.localPosition = v3pos;
				r_honor_item.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
				r_honor_item.GetComponent<UIDragPanelContents>().panel = m_obj_Honor_Frame.GetComponent<UIPanel>();
				r_honor_item.GetComponent<Honor_Controller>().Set_Honor_Item_Static_ID( list[ ii ].iStaticItemId );
				r_honor_item.GetComponent<Honor_Controller>().Set_Honor_ID( list[ ii ].iStaticTrophyProductId  );
				r_honor_item.GetComponent<Honor_Controller>().Set_Honor_Buy_Point( list[ ii ].iTrophyPrice  );				
				r_honor_item.GetComponent<Honor_Card>().SetItemInfo( list[ ii ] );

				iTrophy_Count++;
				m_Card_Array.Add( r_honor_item );
			}			
		}
		
		// The grid receives the accumulated card array and the full product list, not only the
		// cards of this tab.
		m_obj_Honor_Grid.GetComponent<Honor_Scroll_Grid>().SetArray( m_Card_Array );
		m_obj_Honor_Grid.GetComponent<Honor_Scroll_Grid>().TrophyItemSetting( list );
		// Dragging is turned on from the total product count across all categories, not from the
		// number of cards shown.
		if( list.Count > m_iScroll_Drag_Enable_Count )
			m_obj_Honor_Frame.GetComponent<UIDraggablePanel>().enabled = true;
		else
			m_obj_Honor_Frame.GetComponent<UIDraggablePanel>().enabled = false;
	}
	
}
