/*
 * Builds and shows game popups: an event complex-box offer, its purchase confirmation, a game-exit
 * prompt, and option, reset, credit and rank-shop timer popups. Each method clones a template
 * object and puts it under the shared popup frame from Ui_Link, copying the template's local
 * position and scale. Most methods then register the clone with Ui_Link.Set_Popup_Card and walk
 * its child transforms by name to fill labels, toggle icons or pass data to button components.
 * Several methods also store a mode style and a back style in m_Mode_Style and m_PopupBack_Style
 * through the setters at the end. Other code can read these back with the getters.
 */
using UnityEngine;

public partial class Popup_UI_Controller : MonoBehaviour {
	/************************************************************************************************************************************
	Function :	<EN> Getter and Setter UI
	
	Desc :		<EN> You can set popup UI style that uses Usually, has a Getter and Setter.
					This program set a style of popup by enum.
	
	*************************************************************************************************************************************/
	
	
	public void Set_EventPopup_ComplexBox(Popup_UI_Controller.Popup_Mode_Style Popup_Mode, CashManager.CashProductDto CashInfo = null){
		// The open sound plays first, before any objects are built.
		Sound_Effect_Manager_fix.instance.SetEffectandPlay( Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_NORAMLOPEN , Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		
		GameObject Popup_Frame = Ui_Link.instance.m_Popup_Frame;
		
		// [POPUP]Event_complexbox Setting.
		GameObject Instant_Card 				= Ui_Link.instance.m_Popup_EventComplexBox;
		// The world position passed here does not last, because the clone is reparented and given
		// the template's localPosition just below.
		GameObject Instant_Card_obj 			= MonoBehaviour.Instantiate (Instant_Card, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f) ) as GameObject;
		
		// Assigning transform.parent keeps the world position. The template's local position and
		// scale are therefore copied afterwards, so the clone sits inside the frame where the
		// template sits in its own parent.
		Instant_Card_obj.transform.parent 		= Popup_Frame.transform;
		Instant_Card_obj.transform.localPosition= Instant_Card.gameObject.transform.localPosition;
		Instant_Card_obj.transform.localScale 	= Instant_Card.gameObject.transform.localScale;
		
		
		// [POPUP]Quest_Midium Setting.
		GameObject Instant_Back_Card 				= Ui_Link.instance.m_Popup_Quest_Back_Frame;
		// The back frame is a second clone and a sibling of the complex-box card under the same
		// popup frame, not a child of it.
		GameObject Instant_Back_Card_obj 			= MonoBehaviour.Instantiate (Instant_Back_Card, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f) ) as GameObject;
		
		Instant_Back_Card_obj.transform.parent 		= Popup_Frame.transform;
		Instant_Back_Card_obj.transform.localPosition	= Instant_Back_Card.gameObject.transform.localPosition;
		Instant_Back_Card_obj.transform.localScale 	= Instant_Back_Card.gameObject.transform.localScale;
		
		// Player Setting
		Ui_Link.instance.Set_Popup_Card(Instant_Card_obj);
		// Both clones are registered with Ui_Link, the card before the back frame.
		Ui_Link.instance.Set_Popup_Card(Instant_Back_Card_obj);
		
		//El_Printer Setting
		SetModeStyle(Popup_Mode);
		
		
		// ComplexBox Token Count.
		int m_GiveToken = 0;
		
		if(CashInfo != null && CashInfo.iRealGiveCoin > 0)
		{
			m_GiveToken += 1;
		}
		
		if(CashInfo != null && CashInfo.iRealGiveCoupon > 0)
		{
			m_GiveToken += 1;
		}
		
		if(CashInfo != null && CashInfo.iRealGiveGem > 0)
		{
			m_GiveToken += 1;
		}
		
		if(CashInfo != null && CashInfo.iRealGiveMana > 0)
		{
			m_GiveToken += 1;
		}
		
		
		// The whole clone tree is activated before the search. GetComponentsInChildren without
		// includeInactive returns only active objects, so children that are inactive in the prefab
		// would otherwise be missed.
		Instant_Card_obj.SetActiveRecursively(true);
		Transform [] Quest_Find_List = Instant_Card_obj.GetComponentsInChildren<Transform>();
		
		// Every name check below is a separate if. A transform is tested against all the names in
		// each iteration, not just the first one that matches.
		foreach(Transform tr in Quest_Find_List)
		{
			if(tr.name == "_Title")
			{
				LocalizeManager.instance.SetLocalTextKey(tr.gameObject, String_Define.T_String.TB_COMPLEXBOXEVENT_NAME);
			}
			
			// A transform named _Contents gets this key here and gets TB_COMPLEXBOX_PURCHASETEXT
			// again later in the same iteration. The later key is the one applied last.
			if(tr.name == "_Contents")
			{
				LocalizeManager.instance.SetLocalTextKey(tr.gameObject, String_Define.T_String.TB_COMPLEXBOXEVNET_COMMENT);
			}
			
			// pack_B is hidden only when all four rewards are present (count 4). pack_A is hidden
			// for counts 0 to 3. So exactly one pack layout stays visible: a count of 2 keeps
			// pack_B, and a count of 4 keeps pack_A.
			if(tr.name == "pack_B" && m_GiveToken > 3)
			{
				tr.gameObject.SetActive(false);
			}
			
			if(tr.name == "pack_A" && m_GiveToken < 4)
			{
				tr.gameObject.SetActive(false);
			}
			
			// _Select_Mark2 is hidden whatever CashInfo holds.
			if(tr.name == "_Select_Mark2")
			{
				tr.gameObject.SetActive(false);
			}
			
			
			// ComplexBox Token value Setting.
			if(CashInfo != null)
			{
				// The table is looked up again on every child transform, using the product's
				// iStaticItemId. Its szName is used only for the _Contents_title label.
				UseItemTable table = TableManager.instance.GetUseItemTableOnStaticId(CashInfo.iStaticItemId);
				
				// Event Item Contents title setting
				if(tr.name == "_Contents_title")
				{
					tr.GetComponent<UILabel>().text = table.szName;
					LocalizeManager.instance.SetLaocalizeFont(tr.gameObject);
				}
				
				if(tr.name == "_gem")
				{
					tr.GetComponent<UILabel>().text = CashInfo.iRealGiveGem.ToString();
				}
				
				if(tr.name == "_coin")
				{
					tr.GetComponent<UILabel>().text = CashInfo.iRealGiveCoin.ToString();
				}
				
				if(tr.name == "_mana")
				{
					tr.GetComponent<UILabel>().text = CashInfo.iRealGiveMana.ToString();
				}
				
				if(tr.name == "_coupon")
				{
					tr.GetComponent<UILabel>().text = CashInfo.iRealGiveCoupon.ToString();
				}
				
				// The store price string from ModuleManager is preferred. If it is null, the label
				// falls back to the product's fPrice as a number string.
				if(tr.name == "_price")
				{
					if(ModuleManager.instance.GetPriceInfo(CashInfo.szPid) != null)
					{
						tr.GetComponent<UILabel>().text = ModuleManager.instance.GetPriceInfo(CashInfo.szPid); 
					}
					else
					{
						tr.GetComponent<UILabel>().text = CashInfo.fPrice.ToString();
					}
				}
				
				// The OK button receives the whole product record, so its click handler acts on
				// this product.
				if(tr.name == "bt_ok")
				{
					tr.GetComponent<EventComplexBox_Click>().Set_EventComplexBox_Info(CashInfo);
				}
				
				// ComplexBox price currency api.
				if(ModuleManager.instance.GetMarketCurrency().Equals("USD"))
				{
					if(ModuleManager.instance.GetSpecialCurrency() == 0)
					{
						if(tr.name == "Icon_dollar")
						{
							tr.gameObject.SetActive(false);
						}
						
						if(tr.name == "Icon_lebi")
						{
							tr.gameObject.SetActive(false);
						}
						
						if(tr.name == "Icon_won")
						{
							tr.gameObject.SetActive(true);
						}
						
						if(tr.name == "Icon_yen")
						{
							tr.gameObject.SetActive(false);
						}
					}
					else if(ModuleManager.instance.GetSpecialCurrency() == 1){
						if(tr.name == "Icon_dollar")
						{
							tr.gameObject.SetActive(false);
						}
						
						if(tr.name == "Icon_lebi")
						{
							tr.gameObject.SetActive(false);
						}
						
						if(tr.name == "Icon_won")
						{
							tr.gameObject.SetActive(false);
						}
						
						if(tr.name == "Icon_yen")
						{
							tr.gameObject.SetActive(true);
						}
					}
					else
					{
						if(tr.name == "Icon_dollar")
						{
							tr.gameObject.SetActive(true);
						}
						
						if(tr.name == "Icon_lebi")
						{
							tr.gameObject.SetActive(false);
						}
						
						if(tr.name == "Icon_won")
						{
							tr.gameObject.SetActive(false);
						}
						
						if(tr.name == "Icon_yen")
						{
							tr.gameObject.SetActive(false);
						}
					}
				}
				else if(ModuleManager.instance.GetMarketCurrency().Equals("LEB"))
				{
					if(tr.name == "Icon_dollar")
					{
						tr.gameObject.SetActive(false);
					}
					
					if(tr.name == "Icon_lebi")
					{
						tr.gameObject.SetActive(true);
					}
					
					if(tr.name == "Icon_won")
					{
						tr.gameObject.SetActive(false);
					}
					
					if(tr.name == "Icon_yen")
					{
						tr.gameObject.SetActive(false);
					}
				}
				else if(ModuleManager.instance.GetMarketCurrency().Equals("KRW"))
				{
					if(tr.name == "Icon_dollar")
					{
						tr.gameObject.SetActive(false);
					}
					
					if(tr.name == "Icon_lebi")
					{
						tr.gameObject.SetActive(false);
					}
					
					if(tr.name == "Icon_won")
					{
						tr.gameObject.SetActive(true);
					}
					
					if(tr.name == "Icon_yen")
					{
						tr.gameObject.SetActive(false);
					}
				}
				else
				{
					if(ModuleManager.instance.GetSpecialCurrency() == 0)
					{
						if(tr.name == "Icon_dollar")
						{
							tr.gameObject.SetActive(false);
						}
						
						if(tr.name == "Icon_lebi")
						{
							tr.gameObject.SetActive(false);
						}
						
						if(tr.name == "Icon_won")
						{
							tr.gameObject.SetActive(true);
						}
						
						if(tr.name == "Icon_yen")
						{
							tr.gameObject.SetActive(false);
						}
					}
					else if(ModuleManager.instance.GetSpecialCurrency() == 1){
						if(tr.name == "Icon_dollar")
						{
							tr.gameObject.SetActive(false);
						}
						
						if(tr.name == "Icon_lebi")
						{
							tr.gameObject.SetActive(false);
						}
						
						if(tr.name == "Icon_won")
						{
							tr.gameObject.SetActive(false);
						}
						
						if(tr.name == "Icon_yen")
						{
							tr.gameObject.SetActive(true);
						}
					}
					else
					{
						if(tr.name == "Icon_dollar")
						{
							tr.gameObject.SetActive(true);
						}
						
						if(tr.name == "Icon_lebi")
						{
							tr.gameObject.SetActive(false);
						}
						
						if(tr.name == "Icon_won")
						{
							tr.gameObject.SetActive(false);
						}
						
						if(tr.name == "Icon_yen")
						{
							tr.gameObject.SetActive(false);
						}
					}
				}
			}
			
			
			// This key runs after the CashInfo block, so it is the final text key set for
			// _Contents in this popup.
			if(tr.name == "_Contents")
			{
				LocalizeManager.instance.SetLocalTextKey(tr.gameObject, String_Define.T_String.TB_COMPLEXBOX_PURCHASETEXT);
			}
			
			// _Contents2 shows the event comment key that the first _Contents check also used.
			if(tr.name == "_Contents2")
			{
				LocalizeManager.instance.SetLocalTextKey(tr.gameObject, String_Define.T_String.TB_COMPLEXBOXEVNET_COMMENT);
			}
			
		} // foreach End.
		
		// 2014.5.16 EventComplexBox_Impression
		if(CashInfo != null)
			ModuleManager.instance.CallDRATADEXMarketCheck( CashManager.CASH_TAB.EVENT_HOT_ITEM_PACK ,  ModuleManager.LEBICALLINDEX.INGAMEEVENT, CashInfo.iStaticCashProductId );
		
	} // Set_EventPopup_ComplexBox End
	
	
	// complexbox Buy
	public void Set_EventPopup_ComplexBox_Purchase(CashManager.CashProductDto CashInfo){
		// Builds the purchase confirmation. A bright back box is cloned under the popup frame, and
		// the purchase frame loaded from Resources is cloned inside that back box. The method then
		// fills the confirmation text and wires the OK button to the product.
		Sound_Effect_Manager_fix.instance.SetEffectandPlay( Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_NORAMLOPEN , Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

    	GameObject Popup_Frame = Ui_Link.instance.m_Popup_Frame;
		// The main back frame template is cloned as the parent of the purchase panel below.
		GameObject Popup_Main_Back_Frame			= Ui_Link.instance.m_Popup_Main_Back_Frame;
		
		// Main Back (Bright_box) Setting.
		GameObject Main_Back_Instant_Card 			= Popup_Main_Back_Frame;
		GameObject Main_Back_Instant_Card_obj 		= MonoBehaviour.Instantiate (Main_Back_Instant_Card, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f) ) as GameObject;
		
		Main_Back_Instant_Card_obj.transform.parent 				= Popup_Frame.transform;
		Main_Back_Instant_Card_obj.transform.localPosition		= Main_Back_Instant_Card.gameObject.transform.localPosition;
		Main_Back_Instant_Card_obj.transform.localScale 			= Main_Back_Instant_Card.gameObject.transform.localScale;
		
		// Popup Main Frame Setting.
    	GameObject m_Popup_Item_Buy_Frame 					= Resources.Load("Prefab/UI_Prefrb/[POPUP]Popup/Popup/[Popup]moving_case/01_InApp_Purchase") as GameObject;
		GameObject m_Popup_Item_Buy_Frame_Instant_Card 		= m_Popup_Item_Buy_Frame;
		// The purchase frame comes from a Resources path rather than from Ui_Link. Its clone is
		// parented to the back box clone, not the popup frame, so destroying the back box also
		// destroys this panel.
		GameObject m_Popup_Item_Buy_Frame_Instant_Card_obj 	= MonoBehaviour.Instantiate (m_Popup_Item_Buy_Frame_Instant_Card, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f) ) as GameObject;
		
		m_Popup_Item_Buy_Frame_Instant_Card_obj.transform.parent 				= Main_Back_Instant_Card_obj.transform;
		m_Popup_Item_Buy_Frame_Instant_Card_obj.transform.localPosition		= m_Popup_Item_Buy_Frame_Instant_Card.gameObject.transform.localPosition;
		m_Popup_Item_Buy_Frame_Instant_Card_obj.transform.localScale 		  	= m_Popup_Item_Buy_Frame_Instant_Card.gameObject.transform.localScale;

		//El_Printer Setting
		SetModeStyle(Popup_UI_Controller.Popup_Mode_Style.EVENT_COMPLEXBOX_PURCHASE);
		
		// Player Setting
		Ui_Link.instance.Set_Popup_Card(m_Popup_Item_Buy_Frame_Instant_Card_obj);
		// The inner panel is registered before its back box parent.
		Ui_Link.instance.Set_Popup_Card(Main_Back_Instant_Card_obj);
		
    	// Two buttons, OK and Cancel, are requested, and the back style is recorded as TWOBUTTON
    	// for later readers.
    	SetViewButtonMode(Popup_UI_Controller.Button_Mode.TWO_BUTTON_OK_CANCEL);
    	SetPopupBackStyle(Popup_UI_Controller.POPUPBACKSTYLE.TWOBUTTON);
		
		// CashInfo is dereferenced with no null check here, so this method needs a non-null
		// product and a matching item table entry.
		UseItemTable item_table = TableManager.instance.GetUseItemTableOnStaticId(CashInfo.iStaticItemId);
		float input_money = 0.0f; 
		
		if(ModuleManager.instance.GetPriceInfo(CashInfo.szPid) != null)
		{
			// When a store price exists, it must parse as a whole number, because Convert.ToInt32
			// throws on text such as a currency symbol or a decimal point. Example: "1200" becomes
			// 1200.0f.
			input_money = System.Convert.ToInt32(ModuleManager.instance.GetPriceInfo(CashInfo.szPid)); 
		}
		else
		{
			input_money = CashInfo.fPrice;
		}
		
		string item_name = item_table.szName;
		string cash_buy = "";
		// The currency display prefix is joined to the amount as the first format argument, and
		// the item name is the second. Example: "$" and 1200 give "$1200". The market tax text is
		// appended after formatting.
		cash_buy = string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_POPUP_CASH_BUY_CASH_CONTENTS), ModuleManager.instance.GetMarketCurrencyDisplay() + input_money , item_name );
		cash_buy += ModuleManager.instance.GetMarketTaxDisplay();
		
		// The search covers the whole popup frame, not just the new panel, so same-named children
		// of other popups under the frame are changed too.
		Transform [] Popup_Op_Trans = Popup_Frame.GetComponentsInChildren<Transform>();
        foreach (Transform tr in Popup_Op_Trans)
        {
			if(tr.name == "_text")
			{
				// Destroy takes effect at the end of the frame. The array collected above is still
				// walked in full.
				Destroy(tr.gameObject);
			}
			
			// The composed price and item sentence goes into the single info label, with a
			// localized font applied.
			if(tr.name == "_text_(info)")
			{
				tr.GetComponent<UILabel>().text = cash_buy;
				LocalizeManager.instance.SetLaocalizeFont(tr.gameObject);
			}
			
			if(tr.name == "_text_(info2)")
			{
				Destroy(tr.gameObject);
			}
			
			if(tr.name == "Popup_OK_Button")
			{
				// The OK button gets the cash product id, so confirming buys this product.
				tr.gameObject.GetComponent<PopupOK>().Set_EventBuyItem(CashInfo.iStaticCashProductId);
			}
			
	        if(tr.name == "Popup_OK_Button")
	        {
	        	// Push setting is enabled on the OK button. This second check repeats the name
	        	// test and applies to the same button.
	        	tr.gameObject.GetComponent<PopupOK>().SetPushSetting(true);
	        }
		}
	}
	
	
	/// <summary>
	/// Shows the exit prompt. The Android back-button index is reset first, and then a back box and
	/// the exit panel are built and the OK, Cancel and label setup follows.
	/// </summary>
	public void GameExitPopup()
	{
		AndroidBackBtnManager.instance.SetBtnIdxInit();
		
        Sound_Effect_Manager_fix.instance.SetEffectandPlay( Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_NORAMLOPEN , Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

    	GameObject Popup_Frame = Ui_Link.instance.m_Popup_Frame;
		GameObject Popup_Main_Back_Frame					= Ui_Link.instance.m_Popup_Main_Back_Frame;
		
		// Main Back (Bright_box) Setting.
		GameObject Main_Back_Instant_Card 					= Popup_Main_Back_Frame;
		// The back box clone is made and parented before the exit template is checked for null.
		GameObject Main_Back_Instant_Card_obj 				= MonoBehaviour.Instantiate (Main_Back_Instant_Card, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f) ) as GameObject;
		
		Main_Back_Instant_Card_obj.transform.parent 				= Popup_Frame.transform;
		Main_Back_Instant_Card_obj.transform.localPosition			= Main_Back_Instant_Card.gameObject.transform.localPosition;
		Main_Back_Instant_Card_obj.transform.localScale 			= Main_Back_Instant_Card.gameObject.transform.localScale;
		
		
		
		// La_Update
		GameObject Instant_Card 				= Ui_Link.instance.m_Popup_Other_Frame.GetComponent<PopOtherInfo>().GetPopOtherGameObject(PopOtherInfo.PopOtherInfoIndex.OPTIONEXIT);
		// If PopOtherInfo has no exit template, the method returns before registering anything
		// with Ui_Link. The back box clone created above is already under the popup frame at that
		// point.
		if(Instant_Card == null)	return;
		
		GameObject Instant_Card_obj 			= MonoBehaviour.Instantiate (Instant_Card, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f) ) as GameObject;
		// The exit panel is nested inside the back box clone.
		Instant_Card_obj.transform.parent 		= Main_Back_Instant_Card_obj.transform;
		Instant_Card_obj.transform.localPosition= Instant_Card.gameObject.transform.localPosition;
		Instant_Card_obj.transform.localScale 	= Instant_Card.gameObject.transform.localScale;
		// La_Update End
		
		
		//El_Printer Setting
		SetModeStyle(Popup_UI_Controller.Popup_Mode_Style.GAME_EXIT_MOREGAMES);
		// The mode style and back style are recorded before the buttons are configured.
		SetPopupBackStyle(Popup_UI_Controller.POPUPBACKSTYLE.TWOBUTTON);
		
		
		// Player Setting
		Ui_Link.instance.Set_Popup_Card(Instant_Card_obj);
		// The exit panel is registered before its back box.
		Ui_Link.instance.Set_Popup_Card(Main_Back_Instant_Card_obj);
		
        SetViewButtonMode(Popup_UI_Controller.Button_Mode.TWO_BUTTON_OK_CANCEL);
		
		// Push setting is enabled on every OK and Cancel button found anywhere under the popup
		// frame.
		Transform [] Popup_Op_Trans = Popup_Frame.GetComponentsInChildren<Transform>();
        foreach (Transform tr in Popup_Op_Trans)
        {
	        if(tr.name == "Popup_OK_Button")
	        {
	        	tr.gameObject.GetComponent<PopupOK>().SetPushSetting(true);
	        }
	        
	        if(tr.name == "Popup_NO_Button")
	        {
	        	tr.gameObject.GetComponent<PopupCancel>().SetPushSetting(true);
	        }
		}
		
		// The array is reused for a second search limited to the exit panel, where the label texts
		// live.
		Popup_Op_Trans = Instant_Card_obj.GetComponentsInChildren<Transform>();
        foreach (Transform tr in Popup_Op_Trans)
        {
			if(tr.name == "_EXIT")
			{
				LocalizeManager.instance.SetLocalTextKey(tr.gameObject, String_Define.T_String.TB_EXITGAME_TEXT);
			}
			
			// _More through _More6 all receive the same more-games text key.
			if(tr.name == "_More")
			{
				LocalizeManager.instance.SetLocalTextKey(tr.gameObject, String_Define.T_String.TB_MOREGAME_TEXT);
			}
			
			if(tr.name == "_More2")
			{
				LocalizeManager.instance.SetLocalTextKey(tr.gameObject, String_Define.T_String.TB_MOREGAME_TEXT);
			}
			
			if(tr.name == "_More3")
			{
				LocalizeManager.instance.SetLocalTextKey(tr.gameObject, String_Define.T_String.TB_MOREGAME_TEXT);
			}
			
			if(tr.name == "_More4")
			{
				LocalizeManager.instance.SetLocalTextKey(tr.gameObject, String_Define.T_String.TB_MOREGAME_TEXT);
			}
			
			if(tr.name == "_More5")
			{
				LocalizeManager.instance.SetLocalTextKey(tr.gameObject, String_Define.T_String.TB_MOREGAME_TEXT);
			}
			
			if(tr.name == "_More6")
			{
				LocalizeManager.instance.SetLocalTextKey(tr.gameObject, String_Define.T_String.TB_MOREGAME_TEXT);
			}
		}
	}
	
	
	
	
	/************************************************************************************************************************************
	Function :	Option Popup Logic
				옵션 팝업 로직
	
	Desc :		Option popup can be seen by each button which included in option UI by status
	
	 ***********************************************************************************************************************************/
	public void OptionPopup(bool Gift, bool Battle, bool Friend, bool Etc)
	{
        // Shows the option popup. The four flags are passed to OptionManager.ViewOptionFrame,
        // which decides what the frame shows.
        Sound_Effect_Manager_fix.instance.SetEffectandPlay( Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_NORAMLOPEN , Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

    	GameObject Popup_Frame = Ui_Link.instance.m_Popup_Frame;
    	GameObject M_Popup_Option = Ui_Link.instance.m_Popup_Option;
		// The template itself is activated before cloning, so the clone starts active.
		M_Popup_Option.SetActive(true);
		
		if(M_Popup_Option == null)	return;
		GameObject Instant_Card 				= M_Popup_Option;
		GameObject Instant_Card_obj 			= MonoBehaviour.Instantiate (Instant_Card, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f) ) as GameObject;
		
		Instant_Card_obj.transform.parent 		= Popup_Frame.transform;
		Instant_Card_obj.transform.localPosition= Instant_Card.gameObject.transform.localPosition;
		Instant_Card_obj.transform.localScale 	= Instant_Card.gameObject.transform.localScale;
		
		// Popup Card Select State.
		Ui_Link.instance.Set_Popup_Card(Instant_Card_obj);
		
		// The Android back-button manager is pointed at this option clone.
		AndroidBackBtnManager.instance.SetParentObj(Instant_Card_obj);
		
		Instant_Card_obj.GetComponent<OptionManager>().ViewOptionFrame(Gift, Battle, Friend, Etc);
		// The credit, reset and push-switch buttons each get a reference to this clone, so their
		// handlers work on this option frame.
		Instant_Card_obj.GetComponent<OptionManager>().m_objCreditBtn.GetComponent<Credit_Button>().SetObjOptionFrame(Instant_Card_obj);
		Instant_Card_obj.GetComponent<OptionManager>().m_objResetBtn.GetComponent<Reset_Button>().SetOptionFrame(Instant_Card_obj);
		Instant_Card_obj.GetComponent<OptionManager>().m_ObjSwitchPush.GetComponent<AllPushOnOff_Button>().SetObjOptionFrame(Instant_Card_obj);
	}
	
	
	
	
	/************************************************************************************************************************************
	Function :	Reset Popup Logic
				초기화 팝업 로직
	
	Desc :		Shows the reset popup of the given type.
				On failure with an option frame given, the option frame is closed; otherwise the current popup card is destroyed.
	
	 ***********************************************************************************************************************************/
	public void ResetPopup(ResetInfo.RESETTYPE index, GameObject obj = null)
	{
		// On the FIAL type with an option frame given, the option frame is closed through its back
		// button. In every other case, including FIAL with a null obj, the current popup card is
		// destroyed instead.
		if(index == ResetInfo.RESETTYPE.FIAL && obj != null)
		{
			obj.GetComponent<OptionManager>().m_ObjBackBtn.GetComponent<Option_Out_Button>().ResetOptionOut();
		}
		else
		{
	        Ui_Link.instance.Destroy_Popup_Card();
		}
		
		// The game state is set to RESET_POPUP before the template checks. It stays set even if
		// either check below returns early.
		GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.RESET_POPUP);
		
    	GameObject Popup_Frame = Ui_Link.instance.m_Popup_Frame;
    	GameObject M_Popup_Reset = Ui_Link.instance.m_Popup_Reset;
		if(M_Popup_Reset == null)	return;

		// Reset popup sequence.
		GameObject P_Reset_Popup = M_Popup_Reset.GetComponent<ResetInfo>().GetResetPopupImg(index);
		// ResetInfo chooses the popup image for the given reset type. A null result ends the
		// method with nothing shown.
		if(P_Reset_Popup == null)	return;
			
		GameObject Instant_Card 				= P_Reset_Popup;
		GameObject Instant_Card_obj 			= MonoBehaviour.Instantiate (Instant_Card, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f) ) as GameObject;
		
		// The clone is activated explicitly, whatever the active state of the chosen template.
		Instant_Card_obj.SetActive(true);
		
		Instant_Card_obj.transform.parent 		= Popup_Frame.transform;
		// Position and scale come from the M_Popup_Reset container rather than the chosen image,
		// so every reset type is placed the same way.
		Instant_Card_obj.transform.localPosition= M_Popup_Reset.gameObject.transform.localPosition;
		Instant_Card_obj.transform.localScale 	= M_Popup_Reset.gameObject.transform.localScale;
		
		// Popup Card Select State.
		Ui_Link.instance.Set_Popup_Card(Instant_Card_obj);
	}
	
	
	
	
	/************************************************************************************************************************************
	Function :	Credit Popup
				크레딧 팝업
	
	 ***********************************************************************************************************************************/
	public void CreditPopup(GameObject obj)
	{
    	// Shows the credit popup on top of an option frame passed in as obj. This method plays no
    	// open sound.
    	GameObject Popup_Frame = Ui_Link.instance.m_Popup_Frame;
    	GameObject m_Popup_Credit = Ui_Link.instance.m_Popup_Credit;
    	m_Popup_Credit.SetActive(true);
    	// The option frame is handed to the template's CreditInfo before the clone is made.
    	m_Popup_Credit.GetComponent<CreditInfo>().SetOptionFrame(obj);
		if(m_Popup_Credit == null)	return;
		
		GameObject Instant_Card 				= m_Popup_Credit;
		GameObject Instant_Card_obj 			= MonoBehaviour.Instantiate (Instant_Card, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f) ) as GameObject;
		
		Instant_Card_obj.transform.parent 		= Popup_Frame.transform;
		Instant_Card_obj.transform.localPosition= Instant_Card.gameObject.transform.localPosition;
		Instant_Card_obj.transform.localScale 	= Instant_Card.gameObject.transform.localScale;
		
		// Popup Card Select State.
		Ui_Link.instance.Set_Popup_Card(Instant_Card_obj);
		// The clone's back button gets both the credit clone and the option frame, so the back
		// action can close credits with the option frame in hand.
		Instant_Card_obj.GetComponent<CreditInfo>().objBackBtn.GetComponent<Credit_Out_Button>().SetObjCredit(Instant_Card_obj, obj);
		
		// The Android back state is set to CREDIT, and its parent object is the credit back button
		// rather than the popup clone.
		AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.CREDIT);
		AndroidBackBtnManager.instance.SetParentObj(Instant_Card_obj.GetComponent<CreditInfo>().objBackBtn);
	}
	
	
	// RankShop Popup Function.
	public void RankShopTimeInfo(Popup_UI_Controller.Popup_Mode_Style Popup_Mode){
		// Shows the rank-shop timer info popup with the caller's mode style and a one-button back
		// style. This method plays no open sound.
		GameObject Popup_Frame = Ui_Link.instance.m_Popup_Frame;
    	GameObject Popup_RankShop_Time_Info = Ui_Link.instance.m_Popup_Info_Time_Frame;
		if(Popup_RankShop_Time_Info == null)	return;
		
		GameObject Instant_Card 				= Popup_RankShop_Time_Info;
		GameObject Instant_Card_obj 			= MonoBehaviour.Instantiate (Instant_Card, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f) ) as GameObject;
		
		// The clone is activated explicitly, whatever the template's active state.
		Instant_Card_obj.SetActive(true);
		
		Instant_Card_obj.transform.parent 		= Popup_Frame.transform;
		Instant_Card_obj.transform.localPosition= Popup_RankShop_Time_Info.gameObject.transform.localPosition;
		Instant_Card_obj.transform.localScale 	= Popup_RankShop_Time_Info.gameObject.transform.localScale;
		
		Transform[] Popup_Op_Trans = Instant_Card_obj.GetComponentsInChildren<Transform>();
        foreach (Transform tr in Popup_Op_Trans)
        {
			if(tr.name == "_info")
			{
				LocalizeManager.instance.SetLocalTextKey(tr.gameObject, String_Define.T_String.TB_RANKSHOP_TIMER_INFO);
			}
			
			if(tr.name == "_time")
			{
				// The label starts with TimerManager's current display time, and then the label
				// object itself is handed to TimerManager.
				tr.gameObject.GetComponent<UILabel>().text = TimerManager.instance.GetDisPlayTime();
				TimerManager.instance.SetPopupTimerDisplayObj(tr.gameObject);
			}
		}
		
		//El_Printer Setting
		SetModeStyle(Popup_Mode);
		// The back style is set to ONEBUTTON here, after the labels are filled.
		SetPopupBackStyle(Popup_UI_Controller.POPUPBACKSTYLE.ONEBUTTON);		
		
		// Popup Card Select State.
		Ui_Link.instance.Set_Popup_Card(Instant_Card_obj);
	}
	
	
	// These getter and setter available popup window.
	
	/************************************************************************************************************************************
	Function :	<EN> Popup style Getter and Setter
				<KR> Popup style Getter/Setter.
	
	*************************************************************************************************************************************/

	
	public Popup_UI_Controller.Popup_Mode_Style GetModeStyle() {
		// Returns the last value stored by SetModeStyle.
		return m_Mode_Style;
	}
	
	/// <summary>
	/// The event, purchase, exit and rank-shop popups all call this. The last call wins, so the
	/// stored style reflects the most recently built of those popups.
	/// </summary>
	public void SetModeStyle(Popup_UI_Controller.Popup_Mode_Style mode) {
		m_Mode_Style = mode;
	}
	
	public Popup_UI_Controller.POPUPBACKSTYLE GetPopupBackType() {
		return m_PopupBack_Style;
	}
	
	/// <summary>
	/// The purchase, exit and rank-shop popups call this. The last call wins.
	/// </summary>
	public void SetPopupBackStyle(Popup_UI_Controller.POPUPBACKSTYLE style) {
		m_PopupBack_Style = style;
	}
	
}
