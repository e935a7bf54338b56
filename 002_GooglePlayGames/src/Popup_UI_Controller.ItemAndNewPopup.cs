/*
 * Builds the "moving case" popups that show a game card beside an info panel: Set_Item_Popup
 * handles owned items (info, equip, unequip, sell, honor shop) and Set_New_Popup handles ID-driven
 * popups (cash and gem purchase, buildings, map extension, crops, arena, story). Both instantiate
 * the same case prefab under Ui_Link's popup frame and register it with the back-button manager.
 * They clone the tapped card into the case so its tween starts from the card's on-screen spot,
 * hand the case to Ui_Link.Set_Popup_Card, and store the IDs in the controller's shared fields
 * before calling SetModeStyle. They then walk the case's children by name to remove or relabel
 * buttons and fill the info panel for the chosen mode. m_PopupItemInfo holds the item last shown,
 * for GetPopupItemInfo and InitGetPopupItemInfo.
 */
using UnityEngine;
using System.Collections.Generic;

/**
@file Popup_UI_Controller.cs
@brief 게임 내 장비 . 카드 , 설명 . 주문 과 같은 팝업 관련을 담당하는 class
*/
public partial class Popup_UI_Controller : MonoBehaviour
{
	#region [Custom Function]
	/**
	@brief 장비 . 카드 류 팝업창 생성
	@param obj 카드 오브젝트
	@param Popup_Mode   팝업 모드
	@param ItemInfo     아이템 정보
	*/
	public void Set_Item_Popup( GameObject obj , Popup_Mode_Style Popup_Mode , ItemManager.ItemDto ItemInfo)
    {
        // Builds the popup for an existing item card. ItemInfo supplies both the card contents and
        // the IDs stored in shared fields, and Popup_Mode decides which buttons survive, what the
        // OK button says, which info prefab fills Pop_Info, and which card-info setter runs at the
        // end.
        GameObject Move_Case;		
		GameObject Move_Case_Temp;		
		Move_Case = Ui_Link.instance.m_Popup_Move_Frame;						
		
		// The case is created at a near-zero world position, then parented and given the prefab's
		// own local position and scale, so it sits where the prefab was laid out relative to the
		// popup frame rather than where the world-space instantiate put it.
		Move_Case_Temp = Instantiate( (Resources.Load("Prefab/UI_Prefrb/[POPUP]Popup/Popup/[Popup]moving_case/Popup_moving_case_Info") as GameObject) , new Vector3( 0,0, 0.0001f ) , Quaternion.Euler( 0, 0, 0.0001f ) ) as GameObject ;	
		Move_Case_Temp.transform.parent = Move_Case.transform ;
		Move_Case_Temp.transform.localPosition =  (Resources.Load("Prefab/UI_Prefrb/[POPUP]Popup/Popup/[Popup]moving_case/Popup_moving_case_Info") as GameObject).gameObject.transform.localPosition ;
		Move_Case_Temp.transform.localScale = (Resources.Load("Prefab/UI_Prefrb/[POPUP]Popup/Popup/[Popup]moving_case/Popup_moving_case_Info") as GameObject).gameObject.transform.localScale ;
		
		// The case is passed to AndroidBackBtnManager as its parent object, and the popup back
		// style is set to the moving-button style, before any children are changed.
		AndroidBackBtnManager.instance.SetParentObj(Move_Case_Temp);
		
		SetPopupBackStyle(POPUPBACKSTYLE.MOVINGBUTTON);
		
		// This first walk looks only for the container named "PopUp_moving_case". If the prefab
		// has no child with that name, no card copy is made and m_PopupItemInfo keeps whatever
		// value it held before.
		foreach( Transform a in Move_Case_Temp.GetComponentsInChildren<Transform>() )
		{
			if(a.name == "PopUp_moving_case")
			{
				GameObject Popup_Card;
				// The copy is first put under the source card's parent with the source's local
				// position. Setting transform.parent keeps the world position, so after the copy
				// moves under the case its localPosition is the source card's spot expressed in
				// the case's space.
				Popup_Card = Instantiate( obj, new Vector3( 0,0, 0.0001f ), Quaternion.Euler( 0, 0, 0.0001f ) ) as GameObject ;
				Popup_Card.transform.parent = obj.transform.parent ;
				Popup_Card.transform.localPosition = obj.gameObject.transform.localPosition ;
				Popup_Card.transform.localScale = new Vector3( 1,1,1 );
				Popup_Card.transform.parent = a.transform ;
				Popup_Card.name = "Temp_Card" ;
				
				// Tutorial markers copied along with the card are removed. Without true this only
				// visits active children. Destroy takes effect at the end of the frame, so the
				// loop can go on over the array it already has.
				foreach(Transform temp in Popup_Card.GetComponentsInChildren<Transform>())
				{
					if(temp.name == "tutorial_point(Clone)")
					{
						Destroy( temp.gameObject ) ;
					}
					if(temp.name == "tutorial_point_black(Clone)")
					{
						Destroy( temp.gameObject ) ;
					}
				}
				
				// The tween's start is set to the card's original screen spot, keeping the case's
				// own z. Because of this the case appears to slide out of the tapped card toward
				// its tween target.
				a.gameObject.GetComponent<TweenPosition>().from =	new Vector3( Popup_Card.gameObject.transform.localPosition.x,Popup_Card.gameObject.transform.localPosition.y , a.transform.localPosition.z );
				
				// The copy is reset to the case origin only after its old position has been read
				// for the tween. Doing it earlier would make the tween start at zero.
				Popup_Card.transform.localPosition = new Vector3( 0,0,0 );
				Popup_Card.transform.localScale = new Vector3( 1,1,1 );
				// The collider is disabled so the displayed copy takes no taps. SetMovingCaseInfo
				// then fills it from ItemInfo.
				Popup_Card.collider.enabled = false ;
				Popup_Card.GetComponent<Item_Card>().SetMovingCaseInfo( ItemInfo ) ;
				this.m_PopupItemInfo = ItemInfo;
			}
		}
		
		Ui_Link.instance.Set_Popup_Card( Move_Case_Temp );
		
		// These IDs are stored in controller fields that stay set after this method returns. They
		// are written before SetModeStyle runs.
		m_Popup_Item_Info.m_Item_Static_Number = ItemInfo.iStaticItemId ;
		m_Popup_Item_Info.m_Item_ID = ItemInfo.iItemId;
		m_Popup_Item_Info.m_Item_Mastery = ItemInfo.iItemMastery ;			
		m_Static_Number = ItemInfo.iStaticItemId;
		m_long_Static_Number = ItemInfo.iItemId;
		
		SetModeStyle(Popup_Mode ) ;			
		
		GameObject Popup_info;			
		// In sell mode the info prefab depends on the static ID. For example, with m_ItemCutNumber
		// at 1000, ID 1500 loads 02_Item, while ID 1000 or lower loads 02_piece. Every other mode
		// loads 00_Info_scroll.
		if(Popup_Mode == Popup_Mode_Style.ITEM_SELL)
		{
			// 아이템을 팔때는 조각인가 아닌가로 정보를 보냄
			if(ItemInfo.iStaticItemId > SettingManager.instance.m_ItemCutNumber)
			{
				// 조각이 아닌 아이템
				Popup_info =  Resources.Load("Prefab/UI_Prefrb/[POPUP]Popup/Popup/[Popup]moving_case/02_Item") as GameObject ;
			}
			else
			{
				// 조각 아이템
				Popup_info =  Resources.Load("Prefab/UI_Prefrb/[POPUP]Popup/Popup/[Popup]moving_case/02_piece") as GameObject ;
			}
		}
		else
		{
			Popup_info =  Resources.Load("Prefab/UI_Prefrb/[POPUP]Popup/Popup/[Popup]moving_case/00_Info_scroll") as GameObject ;
		}
		// This second walk covers the whole case, including the card copy's children. Named nodes
		// are matched one by one, so a node can pass several of the checks below.
		foreach(Transform aa in Move_Case_Temp.GetComponentsInChildren<Transform>())
		{
			// The sell and break buttons are removed in every mode this method handles.
			if( aa.name == "bt_sell" )
			{
				Destroy( aa.gameObject );
			}
			if( aa.name == "bt_break" )
			{
				Destroy( aa.gameObject );
			}
			// 취소 버튼 : 아이템 정보 창을 위한 버튼제거
			if( aa.name == "bt_OK" )
			{
				if(Popup_Mode == Popup_Mode_Style.ITEM_INFO)
				{
					Destroy( aa.gameObject );
				}
				// In honor-shop mode the OK button stays only if the user's trophy count is at
				// least the product's price. For example, 80 trophies against a price of 100
				// removes it, while exactly 100 keeps it.
				if(Popup_Mode == Popup_Mode_Style.HONOR_SHOP)
				{
					// 해당 영웅의 명예점수가 일정수치 이하일때는 버튼 제거
					CashManager.TrophyProductDto TrophyProductDto = CashManager.instance.GetTrophyItemInfo(ItemInfo.iItemId);						
					int nMyHonor = UserManager.instance.UserInfoValue.iTrophy;
					if(nMyHonor < TrophyProductDto.iTrophyPrice)
					{
						Destroy( aa.gameObject );
					}
				}
			}
			
			// 장비, 해제버튼 글씨 변경 작업
			if( aa.name == "_OK_text" )
			{
				 // Equip, unequip and sell each get a localized button label. Honor shop clears
				 // the label text. ITEM_INFO sets no label here because its OK button was already
				 // removed above.
				 if(Popup_Mode == Popup_Mode_Style.ITEM_EQUIP)
				 {
					LocalizeManager.instance.SetLocalTextKey( aa.gameObject , String_Define.T_String.TB_BUTTON_EQUIP );
				 }
				 if(Popup_Mode == Popup_Mode_Style.ITEM_UNEQUIP)
				 {
					LocalizeManager.instance.SetLocalTextKey( aa.gameObject , String_Define.T_String.TB_BUTTON_UNEQUIP );
				 }
				 if(Popup_Mode == Popup_Mode_Style.ITEM_SELL)
				 {
					LocalizeManager.instance.SetLocalTextKey( aa.gameObject , String_Define.T_String.TB_POPUP_BUILD_SELL_SUBJECT );
				 }
				 if(Popup_Mode == Popup_Mode_Style.HONOR_SHOP)
				 {
					aa.GetComponent<UILabel>().text = string.Empty;
				 }
			 }
			if( aa.name == "_OK_title" )
			{
				 // The OK title is hidden for sell, equip and unequip. Info and honor-shop modes
				 // keep it.
				 if(Popup_Mode == Popup_Mode_Style.ITEM_SELL ||Popup_Mode == Popup_Mode_Style.ITEM_EQUIP || Popup_Mode == Popup_Mode_Style.ITEM_UNEQUIP )
				 {
					aa.gameObject.SetActiveRecursively(false) ;
				 }
			}
			if( aa.name == "Pop_Info" )
			{
				GameObject Popup_Card_Info_Temp;
				// The info prefab chosen above is placed under Pop_Info with the same
				// parent-then-copy-local-transform pattern used for the case.
				Popup_Card_Info_Temp = Instantiate( Popup_info, new Vector3( 0,0, 0.0001f ), Quaternion.Euler( 0, 0, 0.0001f ) ) as GameObject ;
				Popup_Card_Info_Temp.transform.parent = aa.transform ;
				Popup_Card_Info_Temp.transform.localPosition = Popup_info.gameObject.transform.localPosition ;
				Popup_Card_Info_Temp.transform.localScale = Popup_info.gameObject.transform.localScale ;
				
				foreach(Transform at in Popup_Card_Info_Temp.GetComponentsInChildren<Transform>())
				{
					// Because of the else, the Info_scroll node only plays its fade-in. The sell
					// texts below are applied to the other children, and only in sell mode.
					if( at.name == "Info_scroll" )
					{
						at.animation.Play("FadeIn_moving_case_W") ;
					}
					else
					if(Popup_Mode == Popup_Mode_Style.ITEM_SELL)
					{							
						if( at.name == "_text_(info2)" )
						{
							LocalizeManager.instance.SetLocalTextKey( at.gameObject , String_Define.T_String.TB_POPUP_ITEM_DELETE_CONTENTS_OK_QA );
						}
						if( at.name == "_use_coin" )
						{
							// The sell price comes from the drop-item cache for a whole item. For
							// a piece it comes from the use-item table.
							if(ItemInfo.iStaticItemId > SettingManager.instance.m_ItemCutNumber)
							{
								ItemManager.DropItemTable DropItem = ItemManager.instance.FindDropItemCacheInfo( ItemInfo.iStaticItemId );													
								at.GetComponent<UILabel>().text = DropItem.iSellCoin.ToString() ;
								LocalizeManager.instance.SetLaocalizeFont( at.gameObject );
							}
							else
							{
								// 조각정보에서는 판매가격을 해당 정보의 종류와 갯수만큼으로 계산해서 표시한다.
								UseItemTable UseItemTable = TableManager.instance.GetUseItemTableOnStaticId( ItemInfo.iStaticItemId );													
								// The piece sell price is the unit sell coin times the number
								// held. For example, 5 coins times 12 pieces shows 60.
								at.GetComponent<UILabel>().text = ( UseItemTable.iSellCoin * ItemInfo.iItemNumber ).ToString() ;
								LocalizeManager.instance.SetLaocalizeFont( at.gameObject );
							}
						}
						if( at.name == "_text_(info3)" )
						{									
							if(ItemInfo.iStaticItemId > SettingManager.instance.m_ItemCutNumber)
							{
								at.GetComponent<UILabel>().text = string.Empty;
							}
							else
							{
								// Only pieces show a count, as "(" plus the localized have-item
								// text, a space, the count and ")". A whole item gets an empty
								// line here.
								at.GetComponent<UILabel>().text = "(" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_HAVEITEM) + " " + ItemInfo.iItemNumber.ToString() + ")";
																
								LocalizeManager.instance.SetLaocalizeFont( at.gameObject );
							}
						}
					}
				}
			}
		}
		
		// ITEM_INFO calls the equip card-info setter with true, while EQUIP and HONOR_SHOP call it
		// with false. UNEQUIP uses its own setter. ITEM_SELL gets no card-info setup at all.
		if(Popup_Mode == Popup_Mode_Style.ITEM_EQUIP || Popup_Mode == Popup_Mode_Style.ITEM_INFO)
		{
			if(Popup_Mode == Popup_Mode_Style.ITEM_INFO)
			{
				Setting_Item_Equip_CardInfo( Move_Case_Temp , ItemInfo, true ) ;
			}
			else
			{
				Setting_Item_Equip_CardInfo( Move_Case_Temp , ItemInfo, false ) ;
			}
		}
		else if(Popup_Mode == Popup_Mode_Style.HONOR_SHOP)
		{
			Setting_Item_Equip_CardInfo( Move_Case_Temp , ItemInfo, false ) ;
		}
		else if(Popup_Mode == Popup_Mode_Style.ITEM_UNEQUIP)
		{
			Setting_Item_UnEquip_CardInfo( Move_Case_Temp , ItemInfo ) ;
		}
    }

	// 카드를 호출한 곳에 카드의 정보를 전달한다.
	public ItemManager.ItemDto GetPopupItemInfo()
	{
		// Returns the item stored by the last popup that set it. This is null after
		// InitGetPopupItemInfo. Set_New_Popup stores a value here only for honor-shop cards.
		return this.m_PopupItemInfo;	
	}
	// 팝업 아이템의 정보를 초기화 한다.
	public void InitGetPopupItemInfo()
	{
		// Clearing the field means a later GetPopupItemInfo returns null until another popup
		// stores an item.
		this.m_PopupItemInfo = null;	
	}

	/**
	@brief 불러오는팝업창 생성
	@param obj 카드 오브젝트
	@param Popup_Mode   팝업 모드
	@param Static_Number  static ID
	@param Second_Number  static ID
	@param Third_Number   시간 정보
	@param flag           true 또는 false 정보
	*/
	public void Set_New_Popup( GameObject obj , Popup_Mode_Style Popup_Mode , int Static_Number = 0 , int Second_Number = 0 , long Third_Number = 0 , bool flag = false)
    {
		// Builds the popup for cards identified by numbers rather than an owned item. The meaning
		// of Static_Number depends on the mode: it is a cash product ID for purchases, a map ID
		// for extension, and a grain, arena or building ID otherwise. The steps follow
		// Set_Item_Popup, but the IDs go into separate shared fields and the info texts are built
		// per mode.
		GameObject Move_Case;		
		GameObject Move_Case_Temp;		
		Move_Case = Ui_Link.instance.m_Popup_Move_Frame;						
		
		Move_Case_Temp = Instantiate( (Resources.Load("Prefab/UI_Prefrb/[POPUP]Popup/Popup/[Popup]moving_case/Popup_moving_case_Info") as GameObject) , new Vector3( 0,0, 0.0001f ) , Quaternion.Euler( 0, 0, 0.0001f ) ) as GameObject ;	
		Move_Case_Temp.transform.parent = Move_Case.transform ;
		Move_Case_Temp.transform.localPosition =  (Resources.Load("Prefab/UI_Prefrb/[POPUP]Popup/Popup/[Popup]moving_case/Popup_moving_case_Info") as GameObject).gameObject.transform.localPosition ;
		Move_Case_Temp.transform.localScale = (Resources.Load("Prefab/UI_Prefrb/[POPUP]Popup/Popup/[Popup]moving_case/Popup_moving_case_Info") as GameObject).gameObject.transform.localScale ;
		
		AndroidBackBtnManager.instance.SetParentObj(Move_Case_Temp);
		
		SetPopupBackStyle(POPUPBACKSTYLE.MOVINGBUTTON);
		
		foreach( Transform a in Move_Case_Temp.GetComponentsInChildren<Transform>() )
		{
			if(a.name == "PopUp_moving_case")
			{
				GameObject Popup_Card;
				Popup_Card = Instantiate( obj, new Vector3( 0,0, 0.0001f ), Quaternion.Euler( 0, 0, 0.0001f ) ) as GameObject ;
				Popup_Card.transform.parent = obj.transform.parent ;
				Popup_Card.transform.localPosition = obj.gameObject.transform.localPosition ;
				Popup_Card.transform.localScale = new Vector3( 1,1,1 );
				Popup_Card.transform.parent = a.transform ;
				Popup_Card.name = "Temp_Card" ;					
				
				a.gameObject.GetComponent<TweenPosition>().from =	new Vector3( Popup_Card.gameObject.transform.localPosition.x,Popup_Card.gameObject.transform.localPosition.y , a.transform.localPosition.z );
				
				// Only honor cards in honor-shop mode get an item record, and it carries nothing
				// but the static ID. That record is also what GetPopupItemInfo returns afterward.
				if(Popup_Card.GetComponent<Honor_Card>() != null)
				{
					// 카드의 정보를 따로 입력한다.
					if(Popup_Mode == Popup_Mode_Style.HONOR_SHOP)
					{
						ItemManager.ItemDto TempItemInfo = new ItemManager.ItemDto();
						TempItemInfo.iStaticItemId = Static_Number;
						Popup_Card.GetComponent<Honor_Card>().SetMovingCaseInfo( TempItemInfo ) ;	
						this.m_PopupItemInfo = TempItemInfo;
					}
				}
				if(Popup_Mode == Popup_Mode_Style.MAKE_CORP)
				{// 스크롤과 원래 카드의 위치 크기가 다름으로 위치 값을 이동시킴
					Vector3 temp = a.gameObject.GetComponent<TweenPosition>().to;
					
					// Only the tween target's x changes. Its y and z are kept.
					a.gameObject.GetComponent<TweenPosition>().to = new Vector3( -305 , temp.y , temp.z );
				}
				
				Popup_Card.transform.localPosition = new Vector3( 0,0,0 );
				Popup_Card.transform.localScale = new Vector3( 1,1,1 );
				Popup_Card.collider.enabled = false ;
				
				// Passing true includes inactive children, so tutorial markers are removed even
				// from hidden parts of the card.
				foreach(Transform temp in Popup_Card.GetComponentsInChildren<Transform>(true))
				{
					if(temp.name == "tutorial_point(Clone)")
					{
						Destroy( temp.gameObject ) ;
					}
					if(temp.name == "tutorial_point_black(Clone)")
					{
						Destroy( temp.gameObject ) ;
					}
					if(temp.name == "Label(info)" && Popup_Mode == Popup_Mode_Style.MAP_EXTEND)
					{
						MapCostTable MapCostTable = TableManager.instance.GetMapTableOnStaticID(Static_Number);
					}
				}
			}
		}
		
		Ui_Link.instance.Set_Popup_Card( Move_Case_Temp );
		
		// These fields are filled before the children are processed, because the map-extension
		// text and the final honor-shop setup read m_Static_Number rather than the parameter.
		m_Static_Number = Static_Number;
		m_Second_Static_Number = Second_Number;
		m_long_Static_Number = Third_Number;
		m_Static_Flag = flag;
		
		SetModeStyle(Popup_Mode ) ;			
		
		GameObject Popup_info;			
		// Cash and gem purchases use the in-app purchase panel. Every other mode, whether or not
		// it is listed in the second branch, loads 00_Info_scroll.
		if( Popup_Mode == Popup_Mode_Style.BUY_CASH || Popup_Mode == Popup_Mode_Style.BUY_GEM)
		{
			Popup_info =  Resources.Load("Prefab/UI_Prefrb/[POPUP]Popup/Popup/[Popup]moving_case/01_InApp_Purchase") as GameObject ;
		}
		else if( Popup_Mode == Popup_Mode_Style.MAKE_BUILD || Popup_Mode == Popup_Mode_Style.MAP_EXTEND || Popup_Mode == Popup_Mode_Style.MAKE_CORP || Popup_Mode == Popup_Mode_Style.BATTLE_ARENA || Popup_Mode == Popup_Mode_Style.STORY_INIT || Popup_Mode == Popup_Mode_Style.HONOR_SHOP)
		{				
			Popup_info =  Resources.Load("Prefab/UI_Prefrb/[POPUP]Popup/Popup/[Popup]moving_case/00_Info_scroll") as GameObject ;
		}
		else
		{
			Popup_info =  Resources.Load("Prefab/UI_Prefrb/[POPUP]Popup/Popup/[Popup]moving_case/00_Info_scroll") as GameObject ;
		}
		
		foreach(Transform aa in Move_Case_Temp.GetComponentsInChildren<Transform>())
		{
			if( aa.name == "bt_OK" )
			{
				if(Popup_Mode == Popup_Mode_Style.HONOR_SHOP)
				{						
					CashManager.TrophyProductDto TrophyProductDto = CashManager.instance.GetTrophyItemInfo(Second_Number);						
				}
				
				// For building popups the OK button is hidden whenever BuildingLevelMaxCheck
				// returns false for this building ID.
				if(Popup_Mode == Popup_Mode_Style.MAKE_BUILD)
				{
					bool BuildLebelFlag =  Game_Ui_Controller.instance.BuildingLevelMaxCheck( Static_Number );
					if(BuildLebelFlag == false )
					{
						aa.gameObject.SetActive(false);
					}						
				}
			}
			
			if( aa.name == "_OK_text" )
			{
				 // The OK label is set by mode: summon for building and crop, map-extend, enter
				 // for arena and story, and empty for purchases and honor shop.
				 if(Popup_Mode == Popup_Mode_Style.MAKE_BUILD || Popup_Mode == Popup_Mode_Style.MAKE_CORP)
				 {
					LocalizeManager.instance.SetLocalTextKey( aa.gameObject , String_Define.T_String.TB_BUTTON_SUMMONS );
				 }
				 else 
				 if(Popup_Mode == Popup_Mode_Style.MAP_EXTEND)
				 {
					LocalizeManager.instance.SetLocalTextKey( aa.gameObject , String_Define.T_String.TB_BUTTON_MAP_EXTEND );
				 }
				 else
				 if(Popup_Mode == Popup_Mode_Style.BATTLE_ARENA || Popup_Mode == Popup_Mode_Style.STORY_INIT)
				 {
					LocalizeManager.instance.SetLocalTextKey( aa.gameObject , String_Define.T_String.TB_BUTTON_IN );
				 }
				 else
				 if(Popup_Mode == Popup_Mode_Style.BUY_CASH || Popup_Mode == Popup_Mode_Style.BUY_GEM || Popup_Mode == Popup_Mode_Style.HONOR_SHOP)
				 {
					aa.GetComponent<UILabel>().text = string.Empty;
				 }
			 }
			
			if( aa.name == "_OK_title" )
			{
				 // The OK title is hidden for building, map, crop, arena and story popups.
				 // Purchase and honor-shop popups keep it.
				 if(Popup_Mode == Popup_Mode_Style.MAKE_BUILD || Popup_Mode == Popup_Mode_Style.MAP_EXTEND || Popup_Mode == Popup_Mode_Style.MAKE_CORP || Popup_Mode == Popup_Mode_Style.BATTLE_ARENA || Popup_Mode == Popup_Mode_Style.STORY_INIT)
				 {
					aa.gameObject.SetActiveRecursively(false) ;
				 }
			}																
			
			if( aa.name == "Pop_Info" )
			{
				GameObject Draw;
				Draw = Instantiate( Popup_info, new Vector3( 0,0, 0.0001f ), Quaternion.Euler( 0, 0, 0.0001f ) ) as GameObject ;
				Draw.transform.parent = aa.transform ;
				Draw.transform.localPosition = Popup_info.gameObject.transform.localPosition ;
				Draw.transform.localScale = Popup_info.gameObject.transform.localScale ;
				
				foreach(Transform at in Draw.GetComponentsInChildren<Transform>())
				{
					if( at.name == "Info_scroll" )
					{
						at.animation.Play("FadeIn_moving_case_W") ;
					}
					// The purchase message is rebuilt for each child visited, but only the nodes
					// named below use it.
					if(Popup_Mode == Popup_Mode_Style.BUY_CASH )							
					{
						float Price = 0;
						string PackName = null;
						List<CashManager.CashProductDto>	CasProductDtoList = new List<CashManager.CashProductDto>();
						CasProductDtoList = CashManager.instance.GetCashInfo();
						for			(int i = 0; i < CasProductDtoList.Count ; ++i)
						{
							if(Static_Number == CasProductDtoList[i].iStaticCashProductId)
							{
								// The market price from ModuleManager is preferred and converted
								// to an integer. The table's fPrice is the fallback. If no product
								// matches Static_Number, Price stays 0 and PackName stays null,
								// and with duplicate IDs the last match wins.
								if(ModuleManager.instance.GetPriceInfo(CasProductDtoList[i].szPid) != null)
								{
									Price = (float)System.Convert.ToInt32(ModuleManager.instance.GetPriceInfo(CasProductDtoList[i].szPid));
								}
								else
								{
									Price = CasProductDtoList[i].fPrice;	
								}
								
								UseItemTable UseItemTable = TableManager.instance.GetUseItemTableOnStaticId( CasProductDtoList[i].iStaticItemId ) ;
								PackName = UseItemTable.szName;
							}
						}
						
						string temp;
						// The format receives the currency display combined with the price and the
						// pack name. The market tax text is then appended to the end of the
						// message.
						temp = string.Format( LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_POPUP_CASH_BUY_CASH_CONTENTS) ,(ModuleManager.instance.GetMarketCurrencyDisplay() + Price).ToString() , PackName );
						temp += ModuleManager.instance.GetMarketTaxDisplay();
						
						// The plain text and second info line are removed, leaving _text_(info) as
						// the only message line.
						if( at.name == "_text" )
						{
							Destroy( at.gameObject ) ;
						}
						
						if( at.name == "_text_(info)" )
						{
							at.GetComponent<UILabel>().text = temp;
							LocalizeManager.instance.SetLaocalizeFont( at.gameObject );
						}
						if( at.name == "_text_(info2)" )
						{
							Destroy( at.gameObject );
						}
					}
					else if(Popup_Mode == Popup_Mode_Style.BUY_GEM )							
					{
						int Price = 0;
						int TempStaticItemId = 0;
						
						List<CashManager.CashProductDto>	CasProductDtoList = new List<CashManager.CashProductDto>();
						CasProductDtoList = CashManager.instance.GetCashInfo();
						for			(int i = 0; i < CasProductDtoList.Count ; ++i)
						{
							if(Static_Number == CasProductDtoList[i].iStaticCashProductId)
							{
								// For gems the price shown is the product's iRealBuyGem, and the
								// item name comes from the use-item table. If nothing matches,
								// Price and the item ID both stay 0.
								Price = CasProductDtoList[i].iRealBuyGem;
								TempStaticItemId = CasProductDtoList[i].iStaticItemId; 
							}
						}
						
						string temp;
						temp = string.Format( LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_POPUP_CASH_BUY_GEM_CONTENTS) ,Price , TableManager.instance.GetUseItemTableOnStaticId( TempStaticItemId ).szName) ;
						if( at.name == "_text" )
						{
							Destroy( at.gameObject ) ;
						}
						
						if( at.name == "_text_(info)" )
						{
							at.GetComponent<UILabel>().text = temp;
							LocalizeManager.instance.SetLaocalizeFont( at.gameObject );
						}
						if( at.name == "_text_(info2)" )
						{
							Destroy( at.gameObject );
						}
					}
					else if(Popup_Mode == Popup_Mode_Style.MAKE_BUILD)
					{
						if( at.name == "_text_(temp)" )
						{
							// The building description text is produced entirely by
							// Setting_Build_CardInfo for this building ID.
							at.GetComponent<UILabel>().text = Setting_Build_CardInfo( Static_Number );
							LocalizeManager.instance.SetLaocalizeFont( at.gameObject );
						}
					}
					else if(Popup_Mode == Popup_Mode_Style.MAP_EXTEND )
					{
						MapCostTable PastMapCostTable = TableManager.instance.GetMapTableOnStaticID( m_Static_Number - 1 );
						// The next map's expansion value is read using the stored m_Static_Number,
						// which was set from Static_Number earlier in this call.
						MapCostTable NextMapCostTable = TableManager.instance.GetMapTableOnStaticID( m_Static_Number );
						
						string tmep3 = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_MAP_NEXT_EXTEND, new object[]{ NextMapCostTable.iExpansion.ToString() } ) ;
						if( at.name == "_text_(temp)" )
						{
							// The description stacks the function heading, the next-extension
							// line, a blank line, the story heading and the extension contents,
							// separated by newlines.
							at.GetComponent<UILabel>().text = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_FUNCTION) +"\n" + tmep3 + "\n\n" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_STORY) + "\n" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_MAP_NEXT_EXTEND_CONTENTS) ;
							LocalizeManager.instance.SetLaocalizeFont( at.gameObject );
						}
						// The barracks text and plain text are removed in map mode, leaving only
						// the composed description.
						if( at.name == "_text_Barrack" )
						{
							Destroy( at.gameObject );							
						}									
						if( at.name == "_text" )
						{
							Destroy( at.gameObject );
						}
					}
					else if(Popup_Mode == Popup_Mode_Style.MAKE_CORP )
					{
						GrainTable GrainTable = TableManager.instance.GetGrainTableOnStaticId( Static_Number ) ;
						
						// The crop line fills the delay-time format with the produce time, turned
						// into a display string by Total_Scroll_Manager, and the coin gain from
						// the grain table.
						string temp = string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_DELAY_TIME) , Total_Scroll_Manager.instance.SetTime_String_Setting( GrainTable.iProduceTime ) , GrainTable.iGetCoin ) ;
						if( at.name == "_text_(temp)" )
						{
							at.GetComponent<UILabel>().text = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_FUNCTION) + "\n" + temp + "\n\n" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_STORY) + "\n" + GrainTable.szContent;
							LocalizeManager.instance.SetLaocalizeFont( at.gameObject );
						}
						
					}
					else if(Popup_Mode == Popup_Mode_Style.BATTLE_ARENA )
					{
						ArenaTable ArenaTable = TableManager.instance.GetArenaTableOnStaticID( Static_Number );
						if( at.name == "_text_(temp)" )
						{
							// The leading spaces in front of the reward heading are part of the
							// label text itself, so changing them will shift where the heading
							// appears.
							at.GetComponent<UILabel>().text = "                                   " + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ARENA_REWARD) + "\n" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ARENA_REWARD_CONTENTS) + "\n\n" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_STORY) ;
							LocalizeManager.instance.SetLaocalizeFont( at.gameObject );
						}
					}
				}
			}
		}
		// The honor-shop card info is set up last, from a record built with the stored static ID.
		// This path passes true, unlike the honor-shop path in Set_Item_Popup, which passes false.
		if(Popup_Mode == Popup_Mode_Style.HONOR_SHOP)
		{
			ItemManager.ItemDto HonorItemInfo = new ItemManager.ItemDto();
			HonorItemInfo.iStaticItemId = m_Static_Number;
			Setting_Item_Equip_CardInfo( Move_Case_Temp , HonorItemInfo, true ) ;	
		}
    }

	#endregion	
}
