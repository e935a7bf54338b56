/*
 * Builds game popups by cloning prefab frames held by Ui_Link under the shared popup frame, then
 * filling text and choosing buttons according to a Popup_Mode_Style. Set_Popup_Normal clones a
 * card, a back frame and a control back frame and registers all three with Ui_Link. It stores the
 * caller's number in m_Static_Number and calls SetModeStyle, then runs a chain of per-mode blocks
 * that localize the "_Title_Contents" labels and set the button and back styles. Set_Popup_Skill
 * and Set_Disassemble_Popup follow the same clone-and-register pattern with a single frame each.
 * The rank helpers swap digit images in after a delay and destroy the shared rank image.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;


public partial class Popup_UI_Controller : MonoBehaviour
{
	/// <summary>
	/// Static_Number defaults to 0, and only some modes read it: the upgrade warning and
	/// NO_MAKE_MAX_UNIT put it into text. The mode checks are separate if statements on distinct
	/// enum members, so at most one block matches. A mode without a block, or with an empty block,
	/// gets no title text or button mode from this method.
	/// </summary>
	public void Set_Popup_Normal( Popup_Mode_Style Popup_Mode, int Static_Number = 0 )
	{
		SysComManager.instance.HideDelayFrame("Popup_UI_Controller.Set_Popup_Normal()", false);

		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_NORAMLOPEN,
			Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL, false);

		GameObject obj_popup = Ui_Link.instance.m_Popup_Frame;
		GameObject popup_normal = Ui_Link.instance.m_Popup_Normal_Frame;
		
		// The position and rotation passed here do not decide where the clone ends up. After
		// reparenting, localPosition and localScale are copied from the prefab so the clone sits
		// where the prefab was laid out. Assigning transform.parent keeps the world position,
		// which is why both local values are set afterwards.
		GameObject new_card = (GameObject)GameObject.Instantiate( popup_normal, new Vector3( 0.0f, 0.0f, 0.0001f ), Quaternion.Euler( 0.0f, 0.0f, 0.0001f ) );
		new_card.transform.parent = obj_popup.transform;
		new_card.transform.localPosition = popup_normal.gameObject.transform.localPosition;
		new_card.transform.localScale = popup_normal.gameObject.transform.localScale;

		// Same clone, reparent and copy-local-transform steps as the card, applied to the back
		// frame prefab.
		GameObject back_frame = Ui_Link.instance.m_Popup_Back_Frame;		
		GameObject new_back_frame = (GameObject)GameObject.Instantiate( back_frame, new Vector3( 0.0f, 0.0f, 0.0001f ), Quaternion.Euler( 0.0f, 0.0f, 0.0001f ) );
		new_back_frame.transform.parent = obj_popup.transform;
		new_back_frame.transform.localPosition = back_frame.gameObject.transform.localPosition;
		new_back_frame.transform.localScale = back_frame.gameObject.transform.localScale;

		// The control back frame is cloned the same way, and its z_back1/z_back2 children are
		// toggled next.
		GameObject controlback_frame = Ui_Link.instance.m_Popup_Main_Back_Frame;		
		GameObject new_control_back_frame = (GameObject)GameObject.Instantiate( controlback_frame, new Vector3( 0.0f, 0.0f, 0.0001f ), Quaternion.Euler( 0.0f, 0.0f, 0.0001f ) );
		new_control_back_frame.transform.parent = obj_popup.transform;
		new_control_back_frame.transform.localPosition = controlback_frame.gameObject.transform.localPosition;
		new_control_back_frame.transform.localScale = controlback_frame.gameObject.transform.localScale;

		// Passing true includes inactive children, so whichever of z_back1 or z_back2 starts
		// inactive in the prefab can still be found and switched on.
		Transform[] allChildrens = new_control_back_frame.GetComponentsInChildren<Transform>(true);

		foreach(Transform t in allChildrens)
		{
			// The two guest-login modes show z_back2 and hide z_back1. Every other mode does the
			// reverse, so exactly one of the two backs ends up active.
			if (Popup_Mode == Popup_Mode_Style.GUESTLOGIN_SELECT_HUB_DATA || Popup_Mode == Popup_Mode_Style.GUESTLOGIN_SELECT_NOW_DATA)
			{
				if(t.name == "z_back1")
					t.gameObject.SetActive(false);

				if(t.name == "z_back2")
					t.gameObject.SetActive(true);
			}
			else
			{
				if(t.name == "z_back1")
					t.gameObject.SetActive(true);
				
				if(t.name == "z_back2")
					t.gameObject.SetActive(false);
			}
		}

		// The three clones are handed to Ui_Link in the order card, back frame, control back
		// frame. This happens after the back toggles and before any mode setup.
		Ui_Link.instance.Set_Popup_Card( new_card );
		Ui_Link.instance.Set_Popup_Card( new_back_frame );
		Ui_Link.instance.Set_Popup_Card( new_control_back_frame );


		// The number is stored before SetModeStyle runs, so the field never still holds a previous
		// popup's value once mode setup starts.
		m_Static_Number = Static_Number;
		SetModeStyle( Popup_Mode );

		// These per-mode blocks call GetComponentsInChildren without true, which skips inactive
		// children. A "_Title_Contents" object that is inactive in the prefab would therefore not
		// be localized.
		if( Popup_Mode == Popup_Mode_Style.SKILL_SELECT_NO_SAVE_OUT )
		{
			Transform[] all_Childrens = new_card.GetComponentsInChildren<Transform>();

			foreach( Transform t in all_Childrens )
			{
				if( t.name == "_Title_Contents" )
				{
					LocalizeManager.instance.SetLocalTextKey(t.gameObject, String_Define.T_String.TB_SUB_ITEMS);
				}
			}
			
			SetViewButtonMode( Button_Mode.TWO_BUTTON_OK_CANCEL );
			SetPopupBackStyle( POPUPBACKSTYLE.TWOBUTTON );
		}

		// Unlike the other blocks, this one writes a literal string straight into the UILabel
		// instead of a localization key, so the title is the same in every language.
		if( Popup_Mode == Popup_Mode_Style.ITEM_SLOT_MAX )
		{
			Transform[] all_Childrens = new_card.GetComponentsInChildren<Transform>();

			foreach( Transform t in all_Childrens )
			{
				if( t.name == "_Title_Contents" )
				{
					t.GetComponent<UILabel>().text = "Item Slot Max";
				}
			}
			
			SetViewButtonMode( Button_Mode.ONE_BUTTON_OK );
			SetPopupBackStyle( POPUPBACKSTYLE.ONEBUTTON );
		}

		if( Popup_Mode == Popup_Mode_Style.UC_HIGH_LEVEL_WARNING_POPUP )
		{
			// The upgrade's coins are the static number, which PopupOK sends with it.
			Transform[] all_Childrens = new_card.GetComponentsInChildren<Transform>();

			foreach( Transform t in all_Childrens )
			{
				if( t.name == "_Title_Contents" )
				{
					LocalizeManager.instance.SetLocalTextKey(t.gameObject, String_Define.T_String.TB_UC_UPGRADE_START);
				}
				if( t.name == "_Title_Contents2" )
				{
					// The coin number goes in as an extra argument with a leading space. For
					// example, Static_Number 1500 becomes " 1500", which is passed along with the
					// TB_UPGRADECENTER_COST key.
					LocalizeManager.instance.SetLocalTextKey(t.gameObject, string.Empty, String_Define.T_String.TB_UPGRADECENTER_COST, " " + Static_Number.ToString());
				}
			}

			SetViewButtonMode( Button_Mode.TWO_BUTTON_OK_CANCEL );
			SetPopupBackStyle( POPUPBACKSTYLE.TWOBUTTON );
		}

		if( Popup_Mode == Popup_Mode_Style.COMING_SOON )
		{
			Transform[] all_Childrens = new_card.GetComponentsInChildren<Transform>();

			foreach( Transform t in all_Childrens )
			{
				if( t.name == "_Title_Contents" )
				{
					LocalizeManager.instance.SetLocalTextKey(t.gameObject, String_Define.T_String.TB_COMING_SOON);
				}
			}
			
			SetViewButtonMode( Button_Mode.ONE_BUTTON_OK );
			SetPopupBackStyle( POPUPBACKSTYLE.ONEBUTTON );
		}

		if( Popup_Mode == Popup_Mode_Style.BATTLE_NO_EQUIP_ALLIANCE )
		{
			Transform[] all_Childrens = new_card.GetComponentsInChildren<Transform>();

			foreach( Transform t in all_Childrens )
			{
				if( t.name == "_Title_Contents" )
				{
					LocalizeManager.instance.SetLocalTextKey(t.gameObject, String_Define.T_String.TB_ALLIANCE_EQUIP_SLOT_ERROR);
				}
			}
			
			SetViewButtonMode( Button_Mode.ONE_BUTTON_OK );
			SetPopupBackStyle( POPUPBACKSTYLE.ONEBUTTON );
		}

		if( Popup_Mode == Popup_Mode_Style.COIN_SHORTAGE )
		{
			Transform[] all_Childrens = new_card.GetComponentsInChildren<Transform>();

			foreach( Transform t in all_Childrens )
			{
				if( t.name == "_Title_Contents" )
				{
					LocalizeManager.instance.SetLocalTextKey(t.gameObject, String_Define.T_String.TB_POPUP_COIN_SHORTAGE_CONTENTS);
				}
			}
			
			SetViewButtonMode( Button_Mode.TWO_BUTTON_OK_CANCEL );
			SetPopupBackStyle( POPUPBACKSTYLE.TWOBUTTON );
		}


		if( Popup_Mode == Popup_Mode_Style.GEM_SHORTAGE )
		{
			Transform[] all_Childrens = new_card.GetComponentsInChildren<Transform>();

			foreach( Transform t in all_Childrens )
			{
				if( t.name == "_Title_Contents" )
				{
					LocalizeManager.instance.SetLocalTextKey(t.gameObject, String_Define.T_String.TB_POPUP_GEM_SHORTAGE_CONTENTS);
				}
			}
			
			SetViewButtonMode( Button_Mode.TWO_BUTTON_OK_CANCEL );
			SetPopupBackStyle( POPUPBACKSTYLE.TWOBUTTON );
		}

		if( Popup_Mode == Popup_Mode_Style.ENERGY_SHORTAGE )
		{
			Transform[] all_Childrens = new_card.GetComponentsInChildren<Transform>();

			foreach( Transform t in all_Childrens )
			{
				if( t.name == "_Title_Contents" )
				{
					LocalizeManager.instance.SetLocalTextKey(t.gameObject, String_Define.T_String.TB_POPUP_ENERGY_SHORTAGE_CONTENTS);
				}
			}
			
			SetViewButtonMode( Button_Mode.TWO_BUTTON_OK_CANCEL );
			SetPopupBackStyle( POPUPBACKSTYLE.TWOBUTTON );
		}

	

		if( Popup_Mode == Popup_Mode_Style.HUMAN_SHORTAGE )
		{
			Transform[] all_Childrens = new_card.GetComponentsInChildren<Transform>();

			foreach( Transform t in all_Childrens )
			{
				if( t.name == "_Title_Contents" )
				{
					LocalizeManager.instance.SetLocalTextKey(t.gameObject, String_Define.T_String.TB_POPUP_HUMAN_SHORTAGE_CONTENTS);
				}
			}
			
			SetViewButtonMode( Button_Mode.TWO_BUTTON_OK_CANCEL );
			SetPopupBackStyle( POPUPBACKSTYLE.TWOBUTTON );
		}

		if( Popup_Mode == Popup_Mode_Style.FRIEND_POINT_SHORTAGE )
		{
			Transform[] all_Childrens = new_card.GetComponentsInChildren<Transform>();
			
			foreach( Transform t in all_Childrens )
			{
				if( t.name == "_Title_Contents" )
				{
					LocalizeManager.instance.SetLocalTextKey(t.gameObject, String_Define.T_String.TB_FRIEND_POINT_SHORTAGE);
				}
			}
			SetViewButtonMode( Button_Mode.ONE_BUTTON_OK );
			SetPopupBackStyle( POPUPBACKSTYLE.ONEBUTTON );
		}

		// An empty block. This mode leaves the prefab's own text and sets neither the button mode
		// nor the back style here.
		if( Popup_Mode == Popup_Mode_Style.NO_HAVE_ARMY )
		{
		}

		if( Popup_Mode == Popup_Mode_Style.ITEM_NOT_EQUIP_LOW_LEVEL )
		{
			Transform[] all_Childrens = new_card.GetComponentsInChildren<Transform>();
			
			foreach( Transform t in all_Childrens )
			{
				if( t.name == "_Title_Contents" )
				{
					LocalizeManager.instance.SetLocalTextKey(t.gameObject, String_Define.T_String.TB_POPUP_ITEM_LEVEL_NO_EQUIP_CONTENTS);
				}
			}
			SetViewButtonMode( Button_Mode.ONE_BUTTON_OK );
			SetPopupBackStyle( POPUPBACKSTYLE.ONEBUTTON );
		}

		if( Popup_Mode == Popup_Mode_Style.NO_MAKE_MAX_UNIT )
		{
			Transform[] all_Childrens = new_card.GetComponentsInChildren<Transform>();
			
			foreach( Transform t in all_Childrens )
			{
				if( t.name == "_Title_Contents" )
				{
					// Unlike the neighbouring blocks, this call also passes Static_Number, so the
					// caller's value goes into the localized text.
					LocalizeManager.instance.SetLocalTextKey(t.gameObject, String_Define.T_String.TB_POPUP_ARMY_NO_MAKE_MAX_UNIT_CONTENTS, Static_Number);
				}
			}
			SetViewButtonMode( Button_Mode.ONE_BUTTON_OK );
			SetPopupBackStyle( POPUPBACKSTYLE.ONEBUTTON );
		}
		if( Popup_Mode == Popup_Mode_Style.NO_MAKE_CLASS_FULL )
		{
			Transform[] all_Childrens = new_card.GetComponentsInChildren<Transform>();
			
			foreach( Transform t in all_Childrens )
			{
				if( t.name == "_Title_Contents" )
				{
					LocalizeManager.instance.SetLocalTextKey(t.gameObject, String_Define.T_String.TB_POPUP_ARMY_CLASS_FULL_CONTENTS);
				}
			}
			SetViewButtonMode( Button_Mode.ONE_BUTTON_OK );
			SetPopupBackStyle( POPUPBACKSTYLE.ONEBUTTON );
		}

		if( Popup_Mode == Popup_Mode_Style.BATTLE_UNIT_NO_SETTING )
		{
			Transform[] all_Childrens = new_card.GetComponentsInChildren<Transform>();
			
			foreach( Transform t in all_Childrens )
			{
				if( t.name == "_Title_Contents" )
				{
					LocalizeManager.instance.SetLocalTextKey(t.gameObject, String_Define.T_String.TB_POPUP_UNIT_SETTING_NO_UNIT_CONTENTS);
				}
			}
			SetViewButtonMode( Button_Mode.ONE_BUTTON_OK );
			SetPopupBackStyle( POPUPBACKSTYLE.ONEBUTTON );
		}


		// An empty block, like NO_HAVE_ARMY: no text or button changes are made for this mode in
		// this method.
		if( Popup_Mode == Popup_Mode_Style.QUEST_DELETE )
		{
		}
		
		if( Popup_Mode == Popup_Mode_Style.SUB_QUEST_NO_BUY )
		{
			Transform[] all_Childrens = new_card.GetComponentsInChildren<Transform>();
			
			foreach( Transform t in all_Childrens )
			{
				if( t.name == "_Title_Contents" )
				{
					LocalizeManager.instance.SetLocalTextKey(t.gameObject, String_Define.T_String.TB_POPUP_SUB_QUEST_NO_BUY_CONTENTS);
				}
			}
			
			SetViewButtonMode( Button_Mode.ONE_BUTTON_OK );
			SetPopupBackStyle( POPUPBACKSTYLE.ONEBUTTON );
		}
		
		if( Popup_Mode == Popup_Mode_Style.QUEST_SUB_BUY_FINISH )
		{
			Transform[] all_Childrens = new_card.GetComponentsInChildren<Transform>();
			
			foreach( Transform t in all_Childrens )
			{
				if( t.name == "_Title_Contents" )
				{
					LocalizeManager.instance.SetLocalTextKey(t.gameObject, String_Define.T_String.TB_POPUP_QUEST_BUY_FINISH_CONTENTS);
				}
			}
			
			SetViewButtonMode( Button_Mode.ONE_BUTTON_OK );
			SetPopupBackStyle( POPUPBACKSTYLE.ONEBUTTON );
		}

		// An empty block; the mode is recorded by SetModeStyle only.
		if( Popup_Mode == Popup_Mode_Style.GACHA_LOW_LEVEL )
		{
		}

		// ITEM_LIMIT_SLOT and BATTLE_LIMIT_ITEM_SLOT use the same text key and buttons, and so do
		// the two unit-slot modes. The pairs differ only in the mode value passed to SetModeStyle.
		if( Popup_Mode == Popup_Mode_Style.ITEM_LIMIT_SLOT )
		{
			Transform[] all_Childrens = new_card.GetComponentsInChildren<Transform>();
			
			foreach( Transform t in all_Childrens )
			{
				if( t.name == "_Title_Contents" )
				{
					LocalizeManager.instance.SetLocalTextKey(t.gameObject, String_Define.T_String.TB_ITEM_SLOT_MAX_TEXT);
				}
			}
			
			SetViewButtonMode( Button_Mode.TWO_BUTTON_OK_CANCEL );
			SetPopupBackStyle( POPUPBACKSTYLE.TWOBUTTON );
		} 
		if( Popup_Mode == Popup_Mode_Style.UNIT_LIMIT_SLOT )
		{
			Transform[] all_Childrens = new_card.GetComponentsInChildren<Transform>();
			
			foreach( Transform t in all_Childrens )
			{
				if( t.name == "_Title_Contents" )
				{
					LocalizeManager.instance.SetLocalTextKey(t.gameObject, String_Define.T_String.TB_UNIT_SLOT_MAX_TEXT);
				}
			}
			
			SetViewButtonMode( Button_Mode.TWO_BUTTON_OK_CANCEL );
			SetPopupBackStyle( POPUPBACKSTYLE.TWOBUTTON );
		}

		if( Popup_Mode == Popup_Mode_Style.BATTLE_LIMIT_ITEM_SLOT )
		{
			Transform[] all_Childrens = new_card.GetComponentsInChildren<Transform>();
			
			foreach( Transform t in all_Childrens )
			{
				if( t.name == "_Title_Contents" )
				{
					LocalizeManager.instance.SetLocalTextKey(t.gameObject, String_Define.T_String.TB_ITEM_SLOT_MAX_TEXT);
				}
			}
			
			SetViewButtonMode( Button_Mode.TWO_BUTTON_OK_CANCEL );
			SetPopupBackStyle( POPUPBACKSTYLE.TWOBUTTON );
		} 

		
		if( Popup_Mode == Popup_Mode_Style.BATTLE_LIMIT_UNIT_SLOT )
		{
			Transform[] all_Childrens = new_card.GetComponentsInChildren<Transform>();
			
			foreach( Transform t in all_Childrens )
			{
				if( t.name == "_Title_Contents" )
				{
					LocalizeManager.instance.SetLocalTextKey(t.gameObject, String_Define.T_String.TB_UNIT_SLOT_MAX_TEXT);
				}
			}
			
			SetViewButtonMode( Button_Mode.TWO_BUTTON_OK_CANCEL );
			SetPopupBackStyle( POPUPBACKSTYLE.TWOBUTTON );
		} 

		if( Popup_Mode == Popup_Mode_Style.BATTLE_NO_EQUIP_HERO )
		{
			Transform[] all_Childrens = new_card.GetComponentsInChildren<Transform>();
			
			foreach( Transform t in all_Childrens )
			{
				if( t.name == "_Title_Contents" )
				{
					LocalizeManager.instance.SetLocalTextKey(t.gameObject, String_Define.T_String.TB_EQUIP_NEED_HERO);
				}
			}
			
			SetViewButtonMode( Button_Mode.ONE_BUTTON_OK );
			SetPopupBackStyle( POPUPBACKSTYLE.ONEBUTTON );
		}

		// The guest-login blocks pass true because "_Title_Contents2" may be inactive in the
		// prefab and must be found in order to activate it. The main title is hidden, and the
		// second title shows the localized text.
		if( Popup_Mode == Popup_Mode_Style.GUESTLOGIN_SELECT_NOW_DATA )
		{
			Transform[] all_Childrens = new_card.GetComponentsInChildren<Transform>(true);
			
			foreach( Transform t in all_Childrens )
			{
				if( t.name == "_Title_Contents" )
					t.gameObject.SetActive(false);

				if( t.name == "_Title_Contents2" )
				{
					t.gameObject.SetActive(true);
					LocalizeManager.instance.SetLocalTextKey(t.gameObject, String_Define.T_String.TB_GUESTLOGIN_NOWDATA_CHANGE_TEXT);
				}
			}
			SetViewButtonMode( Button_Mode.TWO_BUTTON_OK_CANCEL );
			SetPopupBackStyle( POPUPBACKSTYLE.TWOBUTTON );
		}

		// Mirrors the block above, using the hub-data text key. It pairs with the z_back2 choice
		// made earlier for both guest-login modes.
		if( Popup_Mode == Popup_Mode_Style.GUESTLOGIN_SELECT_HUB_DATA )
		{
			Transform[] all_Childrens = new_card.GetComponentsInChildren<Transform>(true);
			
			foreach( Transform t in all_Childrens )
			{
				if( t.name == "_Title_Contents" )
					t.gameObject.SetActive(false);
				
				if( t.name == "_Title_Contents2" )
				{
					t.gameObject.SetActive(true);
					LocalizeManager.instance.SetLocalTextKey(t.gameObject, String_Define.T_String.TB_GUESTLOGIN_HUBDATA_CHANGE_TEXT);
				}
			}
			SetViewButtonMode( Button_Mode.TWO_BUTTON_OK_CANCEL );
			SetPopupBackStyle( POPUPBACKSTYLE.TWOBUTTON );
		}


	}

	/// <summary>
	/// Static_Number here is a skill static id: it keys the user skill table lookup and the skill
	/// image. Only the skill frame is cloned and registered, with no back frames. The back style is
	/// set to two buttons, but SetViewButtonMode is not called.
	/// </summary>
	public void Set_Popup_Skill( Popup_Mode_Style Popup_Mode, int Static_Number )
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_NORAMLOPEN,
			Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL, false);

		GameObject obj_popup = Ui_Link.instance.m_Popup_Frame;
		GameObject popup_normal = Ui_Link.instance.m_Popup_Skill_Master_Frame;

		GameObject new_card = (GameObject)GameObject.Instantiate( popup_normal, new Vector3( 0.0f, 0.0f, 0.0001f ), Quaternion.Euler( 0.0f, 0.0f, 0.0001f ) );
		
		new_card.transform.parent = obj_popup.transform;
		new_card.transform.localPosition = popup_normal.gameObject.transform.localPosition;
		new_card.transform.localScale = popup_normal.gameObject.transform.localScale;
		
		Ui_Link.instance.Set_Popup_Card( new_card );

		m_Static_Number = Static_Number;
		SetModeStyle( Popup_Mode );
		SetPopupBackStyle( POPUPBACKSTYLE.TWOBUTTON );

		// The skill row is looked up once before the child loop and reused for the name label.
		UserSkillTable skilltable = TableManager.instance.GetUserSkillTableOnStaticId( Static_Number );

		Transform[] all_Childrens = new_card.GetComponentsInChildren<Transform>();

		foreach( Transform t in all_Childrens )
		{
			// The label gets the row's iNamekor field, and then LocalizeManager.SetLaocalizeFont
			// is called on the same object.
			if( t.name == "_text_info" )
			{
				t.GetComponent<UILabel>().text = skilltable.iNamekor;	
				LocalizeManager.instance.SetLaocalizeFont(t.gameObject);
			}
			
			if( t.name == "texture_skill_about" )
			{
				// SkillTreeManager receives the transform and the static id and puts the image on
				// it.
				SkillTreeManager.instance.SetSkillImage( t, Static_Number );
			}

			if( t.name == "_text_info3" )
			{
				LocalizeManager.instance.SetLocalTextKey(t.gameObject, String_Define.T_String.TB_SKILL_LEARN);
			}
		}
	}
	
	//--------------------------------------------------------------------
	void AddProfileImage_RankAni( Transform transObject, long lUserUid, int iInflowType, string szCountry)
	{
		// Acts on one transform, chosen by name. "Flag_Icon" gets the flag for szCountry, and
		// "User" gets the friend image for the uid and inflow type. Any other name is left
		// unchanged.
		if( transObject.name == "Flag_Icon" )
		{
			ImageStreamManager.instance.SetFlagImage (transObject.gameObject, szCountry);
		}
		
		if( transObject.name == "User" )
		{
			ImageStreamManager.instance.SetFriendImage (transObject.gameObject, lUserUid, iInflowType);
		}
	}

	/// <summary>
	/// If m_objRankImg is null, nothing happens. A positive delay schedules destruction after that
	/// many seconds; zero or a negative value destroys it without a delay. The field is not
	/// cleared, but Unity's null comparison reports a destroyed object as null, so a later call
	/// does nothing.
	/// </summary>
	public void Destroy_Rank_Ani_Popup(float fDelayTime)
	{
		if(m_objRankImg != null) 
		{
			if(fDelayTime > 0.0f)
				GameObject.Destroy( m_objRankImg, fDelayTime );
			else
				GameObject.Destroy( m_objRankImg);	
		}
	}

	/// <summary>
	/// After waiting fTime seconds, the coroutine destroys each GameObject in NumberArray, then
	/// loads digit prefabs into the slot chosen by the slot's name. The label cases at the end run
	/// after that step.
	/// </summary>
	IEnumerator SetChangeMyRankSchedule( Transform transMySlot , int iMyNowRank , float fTime, ArrayList NumberArray)
	{
		yield return new WaitForSeconds(fTime);
		
		foreach (GameObject objCard in NumberArray)
		{
			GameObject.Destroy(objCard);
		}
		// Unity's bool conversion is false both for null and for an already destroyed transform,
		// so the digit step is skipped if the slot is gone by the time the wait ends.
		if(transMySlot)
		{
			// For two digits, the tens go under "Num1" and the units under "Num2". For example,
			// rank 37 loads Number_UI_3 into Num1 and Number_UI_7 into Num2. A slot with any other
			// name gets no digit.
			if(iMyNowRank >= 10)
			{
				if( transMySlot.name == "Num1" )
				{
					int FirstNumber = iMyNowRank/10;
					// The prefab path is built from the digit. Each instance is then reparented
					// under the slot and given the prefab's local position and scale, as the popup
					// clones are.
					GameObject RankFirstNumberImg = (GameObject)Resources.Load("Prefab/UI/Number_Ranking/Number_UI_"+FirstNumber.ToString() );
					GameObject m_objRankFirstImg = (GameObject)GameObject.Instantiate( RankFirstNumberImg , new Vector3( 0.0f , 0.0f , 0.0001f ) , Quaternion.Euler(0.0f , 0.0f , 0.0001f ) );
					m_objRankFirstImg.transform.parent = transMySlot.gameObject.transform ;
					m_objRankFirstImg.transform.localPosition = RankFirstNumberImg.gameObject.transform.localPosition;
					m_objRankFirstImg.transform.localScale = RankFirstNumberImg.gameObject.transform.localScale;

				}
				if( transMySlot.name == "Num2" )
				{
					int SecondNumber = iMyNowRank%10 ;
					GameObject RankSecondNumberImg = (GameObject)Resources.Load("Prefab/UI/Number_Ranking/Number_UI_"+SecondNumber.ToString() );
					GameObject m_objRankSecondImg = (GameObject)GameObject.Instantiate( RankSecondNumberImg , new Vector3( 0.0f , 0.0f , 0.0001f ) , Quaternion.Euler(0.0f , 0.0f , 0.0001f ) );
					m_objRankSecondImg.transform.parent = transMySlot.gameObject.transform ;
					m_objRankSecondImg.transform.localPosition = RankSecondNumberImg.gameObject.transform.localPosition;
					m_objRankSecondImg.transform.localScale = RankSecondNumberImg.gameObject.transform.localScale;
				}
			}
			else
			{
				// For a single digit, only a slot named "Num0" gets an image. For example, rank 5
				// loads Number_UI_5 there.
				if( transMySlot.name == "Num0" )
				{
					GameObject RankNumberImg = (GameObject)Resources.Load("Prefab/UI/Number_Ranking/Number_UI_"+iMyNowRank.ToString() );
					GameObject m_objRankNumberImg = (GameObject)GameObject.Instantiate( RankNumberImg , new Vector3( 0.0f , 0.0f , 0.0001f ) , Quaternion.Euler(0.0f , 0.0f , 0.0001f ) );
					m_objRankNumberImg.transform.parent = transMySlot.gameObject.transform ;
					m_objRankNumberImg.transform.localPosition = RankNumberImg.gameObject.transform.localPosition;
					m_objRankNumberImg.transform.localScale = RankNumberImg.gameObject.transform.localScale;
				}		
			}
		}

		// The number label plays the rank sound, clears its text, waits three more seconds and
		// plays the same sound again.
		if( transMySlot.name == "Label(number)" )
		{
			Sound_Effect_Manager_fix.instance.SetEffectandPlay( Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_FRIENDRANKFIRST , Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL,false);
			transMySlot.GetComponent<UILabel>().text = string.Empty;
			yield return new WaitForSeconds( 3.0f );
			Sound_Effect_Manager_fix.instance.SetEffectandPlay( Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_FRIENDRANKFIRST , Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL,false);
		}
		// The shadow label is cleared with no sound and no extra wait.
		if( transMySlot.name == "Label(number_shadow)" )
			transMySlot.GetComponent<UILabel>().text = string.Empty;

	}
	/// <summary>
	/// Clones the break frame and registers it the same way as the other popups. Here SetModeStyle
	/// is called without setting m_Static_Number.
	/// </summary>
	public void Set_Disassemble_Popup( Popup_Mode_Style Popup_Mode, object _Info, Disassemble_Manager.DISASSEMBLE_STEP _Step )
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_NORAMLOPEN,
			Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL, false);

		GameObject obj_popup = Ui_Link.instance.m_Popup_Frame;
		GameObject disassemble = Ui_Link.instance.m_Popup_Break_Frame;

		GameObject new_card = (GameObject)GameObject.Instantiate( disassemble, new Vector3( 0.0f, 0.0f, 0.0001f ), Quaternion.Euler( 0.0f, 0.0f, 0.0001f ) );
		new_card.transform.parent = obj_popup.transform;
		new_card.transform.localPosition = disassemble.gameObject.transform.localPosition;
		new_card.transform.localScale = disassemble.gameObject.transform.localScale;
		
		Ui_Link.instance.Set_Popup_Card( new_card );

		SetModeStyle( Popup_Mode );
		// The new card's Disassemble_Controller is handed to Disassemble_Manager before
		// ProcessDisassemble runs with the given step and info.
		Disassemble_Manager.instance.SetController(new_card.GetComponent<Disassemble_Controller>());
		Disassemble_Manager.instance.ProcessDisassemble(_Step, _Info );
		// AndroidBackBtnManager receives the card last, after the disassemble step has been
		// processed.
		AndroidBackBtnManager.instance.SetParentObj(new_card);
	}
}
