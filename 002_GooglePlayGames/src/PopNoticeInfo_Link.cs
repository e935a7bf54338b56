/*
 * Builds the item-enchant confirmation popup inside a notice window. Only the enchant page is
 * shown; its title, text, cost, chance and slot widgets are switched on or off and filled
 * according to the popup mode passed in. Awake first groups the jewel slot objects into lists, and
 * the slot helpers need those lists. Slot helpers then lay out either the registered material
 * items or the tutorial reward icons in one of three slot layouts (one, two or three images). Data
 * comes from the enchant, setting, table and treasure managers at the moment the popup opens.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using String_Define;

public class PopNoticeInfo_Link : MonoBehaviour
{
	public GameObject m_ObjHub;

	//SNS페이지.
	public GameObject m_ObjSocialInfo;
	
	//다운로드 페이지.
	public GameObject m_ObjDownLoadInfo;

	//업그레이드 정보(커플링시스템)
	public GameObject m_ObjUpgradeCenter;

	//아이템 인챈트
	public GameObject m_ObjUpgradeItem;		//더블업 확인 팝업
	public GameObject m_ObjClearResultInfo;	//아티팩 제작 결과

	public GameObject m_LabelPopupTitle;		//팝업 타이틀
	public GameObject m_LabelPopupContents;		//팝업 메인 문구

	public GameObject m_ObjCost;					//비용 슬롯
	public GameObject m_ObjPopupCostCoin;		//비용: 코인형
	public GameObject m_ObjPopupCostGem;			//비용: 젬
	public GameObject m_LabelPopupCostText;		//비용: 텍스트

	public GameObject m_LabelPopupBottomTitle;	//하단 서브 문구

	public GameObject m_ObjUseGemEnchance;		//젬 인챈트 시 적용되는 슬롯
	public GameObject m_LabelUseGemEnchanceTitle;//젬 인챈트 시 확률 안내 타이틀
	public GameObject m_LabelNormalChance;		//젬 인챈트 시 노멀 강화 확률
	public GameObject m_LabelGemChance;			//젬 인챈트 시 젬 강화 확률

	public GameObject m_ObjJewelReset;			//보석합성 시 등록된 재료 아이템 슬롯

	public GameObject m_ObjJewelSlot1;			//보석합성 시 등록된 재료 슬롯(1개)
	public GameObject m_ObjJewelSlot1_Item1;		//보석합성 시 등록된 재료 슬롯(1개) 아이템 이미지

	public GameObject m_ObjJewelSlot2;			//보석합성 시 등록된 재료 슬롯
	public GameObject m_ObjJewelSlot2_Item1;		//보석합성 시 등록된 재료 슬롯 아이템 이미지 1
	public GameObject m_ObjJewelSlot2_Item2;		//보석합성 시 등록된 재료 슬롯 아이템 이미지 2

	public GameObject m_ObjJewelSlot3;			//보석합성 시 등록된 재료 슬롯(3개)
	public GameObject m_ObjJewelSlot3_Item1;		//보석합성 시 등록된 재료 슬롯(3개) 아이템 이미지 1
	public GameObject m_ObjJewelSlot3_Item2;		//보석합성 시 등록된 재료 슬롯(3개) 아이템 이미지 2
	public GameObject m_ObjJewelSlot3_Item3;		//보석합성 시 등록된 재료 슬롯(3개) 아이템 이미지 3

	public GameObject m_ObjBtButton;			//일반과 튜토리얼의 버튼 변경시 구분하는 팝업
	public GameObject m_ObjBtOKCanCel;			//일반팝업 이미지
	public GameObject m_ObjBtTutorial;			//튜토리얼 팝업 이미지

	/// <summary>
	/// Holds the case images made for the material slots, so the next call to SlotJewelCaseImage
	/// can clear them before adding new ones.
	/// </summary>
	private List<GameObject> m_ItemCaseImage = new List<GameObject>();

	/// <summary>
	/// Index 0, 1 and 2 hold the one-, two- and three-image slot objects, so a zero-based index
	/// equals the image count minus one.
	/// </summary>
	private List<GameObject> m_ItemSlot = new List<GameObject>();
	private List<GameObject> m_ItemSlot1_Img = new List<GameObject>();
	private List<GameObject> m_ItemSlot2_Img = new List<GameObject>();
	private List<GameObject> m_ItemSlot3_Img = new List<GameObject>();

	/// <summary>
	/// Fills the lists from the inspector fields; the slot helpers read only these lists, so this
	/// has to run before any popup is built.
	/// </summary>
	void Awake()
	{
		m_ItemSlot.Add(m_ObjJewelSlot1);
		m_ItemSlot.Add(m_ObjJewelSlot2);
		m_ItemSlot.Add(m_ObjJewelSlot3);

		m_ItemSlot1_Img.Add(m_ObjJewelSlot1_Item1);
		m_ItemSlot2_Img.Add(m_ObjJewelSlot2_Item1);
		m_ItemSlot2_Img.Add(m_ObjJewelSlot2_Item2);
		m_ItemSlot3_Img.Add(m_ObjJewelSlot3_Item1);
		m_ItemSlot3_Img.Add(m_ObjJewelSlot3_Item2);
		m_ItemSlot3_Img.Add(m_ObjJewelSlot3_Item3);
	}

	
	/// <summary>
	/// Each call first puts the popup into a common state and then lets the switch set the parts
	/// that differ by mode. A mode with no case keeps only that common state.
	/// </summary>
	public void ItemEnchantPopup(Popup_UI_Controller.Popup_Mode_Style _PopupMode)
	{
		// The other pages are hidden so that only the enchant page shows in the shared window.
		m_ObjHub.SetActive(false);
		m_ObjSocialInfo.SetActive(false);
		m_ObjDownLoadInfo.SetActive(false);
		m_ObjUpgradeCenter.SetActive(false);

		m_ObjUpgradeItem.SetActive(true);
		
		m_ObjBtButton.SetActive(false);

		m_ObjClearResultInfo.SetActive(false);

		// The localized font is set on every label that a case may fill, before any text key is
		// assigned.
		LocalizeManager.instance.SetLaocalizeFont(m_LabelPopupTitle.gameObject);
		LocalizeManager.instance.SetLaocalizeFont(m_LabelPopupContents.gameObject);
		LocalizeManager.instance.SetLaocalizeFont(m_LabelPopupBottomTitle.gameObject);
		LocalizeManager.instance.SetLaocalizeFont(m_LabelUseGemEnchanceTitle.gameObject);

		// OK/Cancel is the default; only the tutorial cases switch to the tutorial button.
		m_ObjBtTutorial.SetActive(false);
		m_ObjBtOKCanCel.SetActive(true);
		
		switch (_PopupMode)
		{
			// The two high-grade warnings share the same body text and hide the cost, sub text,
			// chance block and material block. Only their titles differ.
			case Popup_UI_Controller.Popup_Mode_Style.ITEMENCHANT_HIGH_ITEM_WARN:
				//타이틀
				LocalizeManager.instance.SetLocalTextKey(m_LabelPopupTitle.gameObject, T_String.TB_ITEMENCHANT_NORMALENCHANT_TITLE);

				//메인 문구
				LocalizeManager.instance.SetLocalTextKey(m_LabelPopupContents.gameObject, T_String.TB_ITEMENCHANT_AGRADE_WARN);

				//숨김 오브젝트 처리
				m_ObjCost.SetActive(false);
				m_LabelPopupBottomTitle.SetActive(false);
				m_ObjUseGemEnchance.SetActive(false);
				m_ObjJewelReset.SetActive(false);
				break;
			case Popup_UI_Controller.Popup_Mode_Style.ITEMENCHANT_HIGH_ITEM_GEM_WARN:
				//타이틀
				LocalizeManager.instance.SetLocalTextKey(m_LabelPopupTitle.gameObject, T_String.TB_ITEMENCHANT_GEM_ENCHANT_TITLE);

				//메인 문구
				LocalizeManager.instance.SetLocalTextKey(m_LabelPopupContents.gameObject, T_String.TB_ITEMENCHANT_AGRADE_WARN);

				//숨김 오브젝트 처리
				m_ObjCost.SetActive(false);
				m_LabelPopupBottomTitle.SetActive(false);
				m_ObjUseGemEnchance.SetActive(false);
				m_ObjJewelReset.SetActive(false);
				break;
			case  Popup_UI_Controller.Popup_Mode_Style.ITEMENCHANT_GEM_WARN:
				//타이틀
				LocalizeManager.instance.SetLocalTextKey(m_LabelPopupTitle.gameObject, T_String.TB_ITEMENCHANT_GEM_ENCHANT_TITLE);

				//메인 문구
				LocalizeManager.instance.SetLocalTextKey(m_LabelPopupContents.gameObject, T_String.TB_ITEMENCHANT_GEM_ENCHANT_CONTENTS, ItemEnchantManager.instance.GetSelectedItemUserGrowthTable().iDoubleupGem);

				//비용 슬롯
				m_ObjCost.SetActive(true);
				m_ObjPopupCostCoin.SetActive(false);
				m_ObjPopupCostGem.SetActive(true);
				// The cost label shows an asterisk before the number, e.g. "*50" for a doubleup
				// cost of 50.
				m_LabelPopupCostText.GetComponent<UILabel>().text = "*"+ItemEnchantManager.instance.GetSelectedItemUserGrowthTable().iDoubleupGem.ToString();

				//하단 서브 문구
				m_LabelPopupBottomTitle.SetActive(true);
				LocalizeManager.instance.SetLocalTextKey(m_LabelPopupBottomTitle.gameObject, T_String.TB_ITEMENCHANT_GEMENCHANT_TEXT);

				//젬 강화 확률
				m_ObjUseGemEnchance.SetActive(true);
				LocalizeManager.instance.SetLocalTextKey(m_LabelUseGemEnchanceTitle.gameObject, T_String.TB_ITEMENCHANT_GEM_CHANCE);

				//젬 & 노멀 확률 계산
				int iNormalChance = (ItemEnchantManager.instance.GetNormalEnchantManager().GetTotalNormalEnchantChance() > 100) ? 100 : ItemEnchantManager.instance.GetNormalEnchantManager().GetTotalNormalEnchantChance();
				m_LabelNormalChance.GetComponent<UILabel>().text = iNormalChance.ToString()+"%";
				int iGemChance = (ItemEnchantManager.instance.GetNormalEnchantManager().GetTotalGemEnchantChance() > 100) ? 100 : ItemEnchantManager.instance.GetNormalEnchantManager().GetTotalGemEnchantChance();
				// The percent sign on the gem chance is wrapped in NGUI color markup so it is
				// drawn in white.
				m_LabelGemChance.GetComponent<UILabel>().text = iGemChance.ToString() + "[FFFFFF]%[-]";

				//숨김 오브젝트 처리
				m_ObjJewelReset.SetActive(false);
				break;

			// Jewel enchant shows the coin cost and fills the material slots from the current
			// material list.
			case Popup_UI_Controller.Popup_Mode_Style.ITEMENCHANT_JEWEL_WARN:
				//타이틀
				LocalizeManager.instance.SetLocalTextKey(m_LabelPopupTitle.gameObject, T_String.TB_ITEMENCHANT_JEWELENCHANT_BTN_TEXT);

				//메인 문구
				LocalizeManager.instance.SetLocalTextKey(m_LabelPopupContents.gameObject, T_String.TB_JEWELENCHANT_POPUP_CONTENTS);

				//비용 슬롯
				m_ObjCost.SetActive(true);
				m_ObjPopupCostCoin.SetActive(true);
				m_ObjPopupCostGem.SetActive(false);
				m_LabelPopupCostText.GetComponent<UILabel>().text = "*"+ItemEnchantManager.instance.GetJewelEnchantManager().GetJewelEnchantGold();

				//하단 서브 문구
				m_LabelPopupBottomTitle.SetActive(true);
				LocalizeManager.instance.SetLocalTextKey(m_LabelPopupBottomTitle.gameObject, T_String.TB_JEWELENCHANT_ONCE);

				//숨김 오브젝트 처리
				m_ObjUseGemEnchance.SetActive(false);
				m_ObjJewelReset.SetActive(true);
				// This call comes after m_ObjJewelReset is switched on, so its default branch can
				// hide that block again when the list has fewer than one or more than three items.
				SlotJewelCaseImage(ItemEnchantManager.instance.GetJewelEnchantManager().GetJewelMeterialList());
				break;

			// The reset warning charges gems from the settings value and shows the confirm
			// material list instead of the current material list.
			case Popup_UI_Controller.Popup_Mode_Style.ITEMENCHANT_JEWEL_RESET_WARN:
				//타이틀
				LocalizeManager.instance.SetLocalTextKey(m_LabelPopupTitle.gameObject, T_String.TB_ITEMENCHANT_JEWELENCHANT_BTN_TEXT);

				//메인 문구
				LocalizeManager.instance.SetLocalTextKey(m_LabelPopupContents.gameObject, T_String.TB_JEWEENCHANT_RESET_WARN_TEXT, SettingManager.instance.m_iSlotResetGem);

				//비용 슬롯
				m_ObjCost.SetActive(true);
				m_ObjPopupCostCoin.SetActive(false);
				m_ObjPopupCostGem.SetActive(true);
				m_LabelPopupCostText.GetComponent<UILabel>().text = "*"+SettingManager.instance.m_iSlotResetGem.ToString();

				//하단 서브 문구
				m_LabelPopupBottomTitle.SetActive(true);
				LocalizeManager.instance.SetLocalTextKey(m_LabelPopupBottomTitle.gameObject, T_String.TB_SLOT_RESET_WARN_TEXT);
				
				//숨김 오브젝트 처리
				m_ObjUseGemEnchance.SetActive(false);
				m_ObjJewelReset.SetActive(true);
				SlotJewelCaseImage(ItemEnchantManager.instance.GetJewelEnchantManager().GetConfirmMaterialList());
				break;

			// Both tutorial modes share one body; the text depends on the manager's current
			// tutorial type, not on which mode value arrived.
			case Popup_UI_Controller.Popup_Mode_Style.ITEM_ENCHANT_TUTORIAL_POPUP:
			case Popup_UI_Controller.Popup_Mode_Style.JEWEL_ENCHANT_TUTORIAL_POPUP:

				if(ItemEnchantManager.instance.GetTutorialType() == TutorialQuickInfo.TUTORIAL_TYPE.ITEMENCHANT)
				{
					//타이틀
					LocalizeManager.instance.SetLocalTextKey(m_LabelPopupTitle.gameObject, T_String.TB_ITEMENCHANT_TUTORIAL_TEXT);
					
					//메인 문구
					LocalizeManager.instance.SetLocalTextKey(m_LabelPopupContents.gameObject, T_String.TB_ITEMENCHANT_TUTORIAL);
				}
				else if(ItemEnchantManager.instance.GetTutorialType() == TutorialQuickInfo.TUTORIAL_TYPE.JEWELENCHANT)
				{
					//타이틀
					LocalizeManager.instance.SetLocalTextKey(m_LabelPopupTitle.gameObject, T_String.TB_JEWELENCHANT_TUTORIAL_TEXT);
					
					//메인 문구
					LocalizeManager.instance.SetLocalTextKey(m_LabelPopupContents.gameObject, T_String.TB_JEWELENCHANT_TUTORAIL);
				}
				
				// The tutorial button replaces OK/Cancel even when the tutorial type is NONE, and
				// then no title or body text is set here.
				m_ObjBtTutorial.SetActive(true);
				m_ObjBtOKCanCel.SetActive(false);
				
				if(ItemEnchantManager.instance.GetTutorialType() != TutorialQuickInfo.TUTORIAL_TYPE.NONE)
				{
					//숨김 오브젝트 처리
					m_ObjCost.SetActive(false);
					m_ObjPopupCostGem.SetActive(false);
					
					//하단 서브 문구
					m_LabelPopupBottomTitle.SetActive(true);
					LocalizeManager.instance.SetLocalTextKey(m_LabelPopupBottomTitle.gameObject, T_String.TB_ITEMENCHANT_TUTORIAL_WARN);
					
					//숨김 오브젝트 처리
					m_ObjUseGemEnchance.SetActive(false);
					m_ObjJewelReset.SetActive(true);
					
					//보석합성 재료 리워드 정보
					TutorialRewardTable TableInfo = TableManager.instance.GetTutorialRewardOnStaticID((int)ItemEnchantManager.instance.GetTutorialType());
					List<TreasureManager.RewardDto> TempRewardList = new List<TreasureManager.RewardDto>();
					
					if(TableInfo != null)
					{
						string[] sPieceRewardName = null;
						string sPieceContentsTempInfo = TableInfo.szRewardID;
						// Reward entries are separated by ';', e.g. "a;b" gives two pieces. Split
						// always returns at least one piece.
						sPieceRewardName = sPieceContentsTempInfo.Split(';');
						
						// The piece count selects the layout: two pieces give index 1, the
						// two-image slot. More than three pieces would index past the three slots.
						SlotView(sPieceRewardName.Length -1);
						
						for(int i =0; i < sPieceRewardName.Length; i++)
						{
							TreasureManager.REWARDTYPE RewardType = TreasureManager.instance.GetRewardType(sPieceRewardName[i]);
							
							TreasureManager.RewardDto Temp = new TreasureManager.RewardDto();
							
							Temp.iRewardType = (int)RewardType;
							
							// The first character of each piece is dropped and the rest must parse
							// as an integer; Convert.ToInt32 throws on non-numeric text, and a
							// piece needs at least one character.
							string ConvertData = sPieceRewardName[i].Substring(1, sPieceRewardName[i].Length -1);
							
							// Only the field that matches the reward type is set; the RewardDto's
							// other fields keep their defaults.
							switch(RewardType)
							{
							case TreasureManager.REWARDTYPE.REWARD_COIN:			Temp.iCoin = Convert.ToInt32(ConvertData);					break;
							case TreasureManager.REWARDTYPE.REWARD_COUPON:			Temp.iCoupon = Convert.ToInt32(ConvertData);				break;
							case TreasureManager.REWARDTYPE.REWARD_EXP:			Temp.iExp = Convert.ToInt32(ConvertData);				break;
							case TreasureManager.REWARDTYPE.REWARD_FRIENDSHIP_POINT:	Temp.iFriendshipPoint = Convert.ToInt32(ConvertData);			break;
							case TreasureManager.REWARDTYPE.REWARD_GEM:			Temp.iGem = Convert.ToInt32(ConvertData);				break;
							case TreasureManager.REWARDTYPE.REWARD_MANA:			Temp.iMana = Convert.ToInt32(ConvertData);				break;
							case TreasureManager.REWARDTYPE.REWARD_TROPHY_POINT:		Temp.iTrophy = Convert.ToInt32(ConvertData);				break;
							// An item reward is built with a count of 1 and attached to the DTO.
							case TreasureManager.REWARDTYPE.REWARD_ITEM:			
								ItemManager.ItemDto Item = new ItemManager.ItemDto();	
								Item.iStaticItemId = Convert.ToInt32(ConvertData);	
								Item.iItemNumber = 1;				
								Temp.item = Item;																	
								break;
							case TreasureManager.REWARDTYPE.REWARD_UNIT:			
								ArmyManager.UnitDto Unit = new ArmyManager.UnitDto();	
								Unit.iStaticUnitId = Convert.ToInt32(ConvertData);		
								break;
							}
							
							TempRewardList.Add(Temp);
						}
						
						// The full piece count, not the index, is passed here, so SlotRewardItem
						// takes 1 to 3.
						SlotRewardItem(sPieceRewardName.Length, TempRewardList);
					}
				}
				
				break;
		}
	}

	/// <summary>
	/// Hides every slot and then shows only the chosen one. Callers pass a zero-based index from 0
	/// to 2.
	/// </summary>
	private void SlotView(int _Idx)
	{
		for(int i = 0; i < m_ItemSlot.Count; i++)
		{
			m_ItemSlot[i].SetActive(false);
		}

		m_ItemSlot[_Idx].SetActive(true);
	}
	
	/// <summary>
	/// _Idx is the image count (1 to 3); values outside that range change nothing.
	/// </summary>
	private void SlotRewardItem(int _Idx, List<TreasureManager.RewardDto> _TempRewardList)
	{
		switch(_Idx)
		{
		case 1: 
			// The loop runs over the slot's image count and reads the reward at the same index, so
			// the reward list needs at least that many entries.
			for(int i = 0; i < m_ItemSlot1_Img.Count; i++) 
			{ 
				// Each reward icon is set to 0.8 scale on X and Y, with Z unchanged, before it is
				// filled.
				m_ItemSlot1_Img[i].transform.localScale = new Vector3(0.8f, 0.8f, 1f);
				TreasureManager.instance.SetRewardBox(m_ItemSlot1_Img[i], _TempRewardList[i], 0); 
			}										break;
		case 2: 
			for(int i = 0; i < m_ItemSlot2_Img.Count; i++) 
			{ 
				m_ItemSlot2_Img[i].transform.localScale = new Vector3(0.8f, 0.8f, 1f);
				TreasureManager.instance.SetRewardBox(m_ItemSlot2_Img[i], _TempRewardList[i], 0); 
			} 										break;
		case 3: 
			for(int i = 0; i < m_ItemSlot3_Img.Count; i++) 
			{ 
				m_ItemSlot3_Img[i].transform.localScale = new Vector3(0.8f, 0.8f, 1f);
				TreasureManager.instance.SetRewardBox(m_ItemSlot3_Img[i], _TempRewardList[i], 0); 
			}										break;
		}
	}

	/// <summary>
	/// Shows the slot that matches the number of material items and draws one case image per item.
	/// </summary>
	private void SlotJewelCaseImage(List<ItemManager.ItemDto> _TempItemList)
	{
		// A null list changes nothing, so slot visibility and earlier case images stay as they
		// were.
		if(_TempItemList != null)
		{
			int itemCountForSlot = _TempItemList.Count;
			
			// Images from the last call are cleared first so that repeated openings do not pile up
			// case images in the list.
			ItemManager.instance.ClearItemCaseImage(m_ItemCaseImage);
			
			// Here slots are switched through their own fields rather than through SlotView, but
			// these are the same objects stored in m_ItemSlot.
			switch(itemCountForSlot)
			{
			case 1:
				m_ObjJewelSlot1.SetActive(true);
				m_ObjJewelSlot2.SetActive(false);
				m_ObjJewelSlot3.SetActive(false);

				m_ItemCaseImage.AddRange(ItemManager.instance.SetItemCaseImage(m_ObjJewelSlot1_Item1.gameObject, _TempItemList[0], -10, false, -10));
				break;
			case 2:
				m_ObjJewelSlot1.SetActive(false);
				m_ObjJewelSlot2.SetActive(true);
				m_ObjJewelSlot3.SetActive(false);

				m_ItemCaseImage.AddRange(ItemManager.instance.SetItemCaseImage(m_ObjJewelSlot2_Item1.gameObject, _TempItemList[0], -10, false, -10));
				m_ItemCaseImage.AddRange(ItemManager.instance.SetItemCaseImage(m_ObjJewelSlot2_Item2.gameObject, _TempItemList[1], -10, false, -10));
				break;
			case 3:
				m_ObjJewelSlot1.SetActive(false);
				m_ObjJewelSlot2.SetActive(false);
				m_ObjJewelSlot3.SetActive(true);

				m_ItemCaseImage.AddRange(ItemManager.instance.SetItemCaseImage(m_ObjJewelSlot3_Item1.gameObject, _TempItemList[0], -10, false, -10));
				m_ItemCaseImage.AddRange(ItemManager.instance.SetItemCaseImage(m_ObjJewelSlot3_Item2.gameObject, _TempItemList[1], -10, false, -10));
				m_ItemCaseImage.AddRange(ItemManager.instance.SetItemCaseImage(m_ObjJewelSlot3_Item3.gameObject, _TempItemList[2], -10, false, -10));
				break;
			// A count of 0 or above 3 hides the sub text, the chance block and the whole material
			// block, overriding what the caller switched on.
			default:
				m_LabelPopupBottomTitle.SetActive(false);
				m_ObjUseGemEnchance.SetActive(false);
				m_ObjJewelReset.SetActive(false);
				break;
			}
		}
	}
}
