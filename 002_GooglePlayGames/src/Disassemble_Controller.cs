/*
 * Drives one popup that shows a hero or item before disassembly or sale, then plays the
 * disassemble result. Callers pick a setup method (hero, item, sell item or sell hero), each of
 * which fills the labels and item case visuals and then resets the buttons. The SetDisassemble
 * coroutine later swaps the preview for the reward and reports REWARD_ANIMATION_END back to
 * Disassemble_Manager. Item visuals created along the way are kept in a list so the next setup or
 * the result animation can destroy them. The Show/Hide methods each set the whole button layout so
 * no state carries over from a previous one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Disassemble_Controller : MonoBehaviour {

	public GameObject m_LabelDisassembleName = null;                                                //분해될 아이템 명칭
	public GameObject m_LabelDisassembleConfirmText = null;                                         //분해 확인
	public GameObject m_LabelDisassembleTipText = null;                                             //분해될 아이템 정보
	public GameObject m_ObjDisassembleBtn = null;                                                   //분해 버튼
	public GameObject m_ObjDisassembleBtnColor = null;                                              //분해 버튼 보라색
	public GameObject m_LabelDisassembleBtnText = null;                                             //분해 버튼 텍스트
	public GameObject m_LabelDisassembleBtnText_BackGround = null;                                  //분해 버튼 텍스트 뒤에 배경
	public GameObject m_ObjDisassembleObjImg = null;                                                //분해될 아이템 캐스 되는 위치
	public GameObject m_AniDisassemble = null;                                                      //분해 애니메이션
	public GameObject m_ObjDisassembleItemCase = null;                                              //분해 애니메이션 후 생성되는 아이템 캐스
	public GameObject m_ObjDisassembleZback = null;
	public GameObject m_ObjDisassembleOkBtn = null;                                                 //확인 버튼
	public GameObject m_ObjDisassembleOkBtnText = null;                                             //확인 버튼 텍스트
	public GameObject m_ObjDisassembleOkBtnText_BackGround = null;                                  //확인 버튼 텍스트 뒤에 배경
	public GameObject m_ObjDisassembleSellBtn = null;                                               //판매 버튼    
	public GameObject m_ObjDisassembleSellText = null;                                              //판매 버튼 텍스트
	public GameObject m_ObjDisassembleSellText_BackGround = null;                                   //판매 버튼 텍스트 뒤에 배경
	public GameObject m_ObjDisassembleCancelBtn = null;                                             //취소 버튼
	public GameObject m_ObjDisassembleCancelText = null;                                            //취소 버튼 텍스트
	public GameObject m_ObjDisassembleCancelText_BackGround = null;                                 //취소 버튼 뒤에 배경
	public GameObject m_ObjSellItemInfo = null;                                                     //판매 아이템 정보
	public GameObject m_LabelSellItemCost = null;                                                   //판매 아이템 가격
	public GameObject m_LabelSellItemText = null;                                                   //판매 아이템 판매 확인 텍스트
	public GameObject m_ObjDisassembleSellOk = null;                                                //판매 아이템 판매 버튼
	public GameObject m_LabelSellOKText = null;                                                     //판매 아이템 판매 버튼 텍스트
	public GameObject m_LabelSellOkText_Background = null;                                          //판매 아이템 판매 버튼 텍스트 뒤에 배경
	/// <summary>
	/// Set only by the hero setup, and read by the coroutine so the hero card can be hidden when
	/// the result appears.
	/// </summary>
	private GameObject HeroCaseObj = null;                                                          //영웅 카드 오브젝트
	/// <summary>
	/// Holds objects returned by SetItemCaseImage so that ClearItemList can destroy them before new
	/// visuals are built.
	/// </summary>
	private List<GameObject> m_ItemList = new List<GameObject>();                                   //생성된 아이템 리스트

	//공통적 으로 설정
	void Set_Common_Disassemble()
	{
		// Resets the popup to its pre-disassemble state: the animation is hidden, every button
		// label is relocalized, and only the disassemble button and the backing object stay
		// visible. Because the setup methods call this after filling in the name and texts, this
		// reset owns the button layout and also undoes the OK relabel done by
		// ShowDisassembleOKButton.
		m_AniDisassemble.SetActive(false);
		LocalizeManager.instance.SetLaocalizeFont(m_LabelDisassembleName.gameObject);

		LocalizeManager.instance.SetLocalTextKey(m_LabelDisassembleBtnText.gameObject, String_Define.T_String.TB_BUTTON_DISASSEMBLE);
		LocalizeManager.instance.SetLocalTextKey(m_LabelDisassembleBtnText_BackGround.gameObject, String_Define.T_String.TB_BUTTON_DISASSEMBLE);
		LocalizeManager.instance.SetLocalTextKey(m_ObjDisassembleOkBtnText.gameObject, String_Define.T_String.TB_BUTTON_OK);                                                                                
		LocalizeManager.instance.SetLocalTextKey(m_ObjDisassembleOkBtnText_BackGround.gameObject, String_Define.T_String.TB_BUTTON_OK);              

		LocalizeManager.instance.SetLocalTextKey(m_ObjDisassembleSellText.gameObject, String_Define.T_String.TB_ITEM_DISASSEMBLE_SELL_BTN);                                                                                
		LocalizeManager.instance.SetLocalTextKey(m_ObjDisassembleSellText_BackGround.gameObject, String_Define.T_String.TB_ITEM_DISASSEMBLE_SELL_BTN);              

		LocalizeManager.instance.SetLocalTextKey(m_ObjDisassembleCancelText.gameObject, String_Define.T_String.TB_BUTTON_CANCEL);                                                                                
		LocalizeManager.instance.SetLocalTextKey(m_ObjDisassembleCancelText_BackGround.gameObject, String_Define.T_String.TB_BUTTON_CANCEL);

		LocalizeManager.instance.SetLocalTextKey(m_LabelSellOKText.gameObject, String_Define.T_String.TB_BUTTON_OK);
		LocalizeManager.instance.SetLocalTextKey(m_LabelSellOkText_Background.gameObject, String_Define.T_String.TB_BUTTON_OK);

		LocalizeManager.instance.SetLocalTextKey(m_LabelSellItemText.gameObject, String_Define.T_String.TB_ITEM_DISASSEMBLE_SELL_TEXT);

		m_ObjDisassembleBtn.SetActive(true);
		m_ObjDisassembleZback.SetActive(true);
		m_ObjDisassembleOkBtn.SetActive(false);
		m_ObjDisassembleSellBtn.SetActive(false);
		m_ObjDisassembleBtnColor.SetActive(false);
		m_ObjDisassembleCancelBtn.SetActive(false);
		m_ObjSellItemInfo.SetActive(false);
		m_ObjDisassembleSellOk.SetActive(false);

	}
	//히어로 분해를 위한 설정
	public void Set_Hero_Disassemble(ArmyManager.UnitDto Hero)
	{
		// Looks up the hero's name by its static unit id.
		UnitTable ReturnTable = TableManager.instance.GetUnitTableOnStaticId(Hero.iStaticUnitId);
		ArmyManager.UnitDto Equip_Info_Dto = new ArmyManager.UnitDto();
		m_LabelDisassembleName.GetComponent<UILabel>().text = ReturnTable.szName;
		// The card built here is kept in HeroCaseObj rather than in m_ItemList, so ClearItemList
		// leaves it alone and the coroutine hides it instead.
		HeroCaseObj = ArmyManager.instance.Set_Unit_Equip_Case_Setting(m_ObjDisassembleItemCase.gameObject, Hero, false, true, false);
		LocalizeManager.instance.SetLocalTextKey(m_LabelDisassembleConfirmText.gameObject, String_Define.T_String.TB_DISASSEMBLE_HERO);
		LocalizeManager.instance.SetLocalTextKey(m_LabelDisassembleTipText.gameObject, String_Define.T_String.TB_DISASSEMBLE_HERO2);
		// Runs last so that it sets the final button state after the hero texts are in place.
		Set_Common_Disassemble();
	}
	//장비아이템(아이템) 분해를 위한 설정
	public void Set_Item_Disassemble(ItemManager.ItemDto _Item)
	{
		// Item names come from the drop item cache, keyed by the item's static id.
		ItemManager.DropItemTable ReturnTable = ItemManager.instance.FindDropItemCacheInfo(_Item.iStaticItemId);
		// Appends the new case visuals to the tracked list without clearing existing ones first.
		m_ItemList.AddRange( ItemManager.instance.SetItemCaseImage(m_ObjDisassembleItemCase.gameObject, _Item, -20, false, -20));
		m_LabelDisassembleName.GetComponent<UILabel>().text = ReturnTable.szName;
		LocalizeManager.instance.SetLocalTextKey(m_LabelDisassembleConfirmText.gameObject, String_Define.T_String.TB_DISASSEMBLE_SECLECT);
		LocalizeManager.instance.SetLocalTextKey(m_LabelDisassembleTipText.gameObject, String_Define.T_String.TB_DISASSEMBLE_TIP);
		Set_Common_Disassemble();
	}
	//장비아이템(아이템) 판매를 위한 설정
	public void SetDisassembleSellItem(ItemManager.ItemDto _Item)
	{
		// Resets first, then removes earlier item visuals, so the sell layout starts from a clean
		// case.
		Set_Common_Disassemble();
		ClearItemList();
		m_LabelDisassembleConfirmText.SetActive(false);
		m_LabelDisassembleTipText.SetActive(false);

		// Static ids above m_ItemCutNumber are resolved in the drop item cache, and ids at or
		// below it in the use-item table. For example, with a cut number of 1000, id 1500 goes to
		// the drop cache and id 800 to the use-item table. Both branches show the name, the case
		// image and the table's iSellCoin as the price.
		if (_Item.iStaticItemId > SettingManager.instance.m_ItemCutNumber )
		{
			ItemManager.DropItemTable ReturnTable = ItemManager.instance.FindDropItemCacheInfo(_Item.iStaticItemId);
			m_LabelDisassembleName.GetComponent<UILabel>().text = ReturnTable.szName;
			LocalizeManager.instance.SetLaocalizeFont(m_LabelDisassembleName.gameObject);
			m_ItemList.AddRange(ItemManager.instance.SetItemCaseImage(m_ObjDisassembleItemCase.gameObject, _Item, -20, false, -20));
			m_LabelSellItemCost.GetComponent<UILabel>().text = ReturnTable.iSellCoin.ToString();
			
		}
		else
		{
			UseItemTable ReturnTable = TableManager.instance.GetUseItemTableOnStaticId(_Item.iStaticItemId);
			m_LabelDisassembleName.GetComponent<UILabel>().text = ReturnTable.szName;
			LocalizeManager.instance.SetLaocalizeFont(m_LabelDisassembleName.gameObject);
			m_ItemList.AddRange(ItemManager.instance.SetItemCaseImage(m_ObjDisassembleItemCase.gameObject, _Item, -20, false, -20));
			m_LabelSellItemCost.GetComponent<UILabel>().text = ReturnTable.iSellCoin.ToString();
		}
		// The sell confirm button keeps its own reference to the item, so its later click knows
		// what to sell.
		m_ObjDisassembleSellOk.GetComponent<Disassemble_SellOk_Button>().SetItemInfo(_Item);
		// Switches from the disassemble layout set by the common reset to the sell-info, confirm
		// and cancel layout.
		ShowSellButton();

	}
	//히어로 판매를 위한 설정
	public void SetDisassembleSellHero(ItemManager.ItemDto _Item)
	{
		// Works like SetDisassembleSellItem and also takes an ItemDto. The only difference is the
		// third offset passed to SetItemCaseImage, which is -10 here instead of -20.
		Set_Common_Disassemble();
		ClearItemList();
		m_LabelDisassembleConfirmText.SetActive(false);
		m_LabelDisassembleTipText.SetActive(false);
		// Uses the same split on m_ItemCutNumber to choose the drop cache or the use-item table.
		if (_Item.iStaticItemId > SettingManager.instance.m_ItemCutNumber)
		{
			ItemManager.DropItemTable ReturnTable = ItemManager.instance.FindDropItemCacheInfo(_Item.iStaticItemId);
			m_LabelDisassembleName.GetComponent<UILabel>().text = ReturnTable.szName;
			LocalizeManager.instance.SetLaocalizeFont(m_LabelDisassembleName.gameObject);
			m_ItemList.AddRange(ItemManager.instance.SetItemCaseImage(m_ObjDisassembleItemCase.gameObject, _Item, -10, false, -20));
			m_LabelSellItemCost.GetComponent<UILabel>().text = ReturnTable.iSellCoin.ToString();
		
		}
		else
		{
			UseItemTable ReturnTable = TableManager.instance.GetUseItemTableOnStaticId(_Item.iStaticItemId);
			m_LabelDisassembleName.GetComponent<UILabel>().text = ReturnTable.szName;
			LocalizeManager.instance.SetLaocalizeFont(m_LabelDisassembleName.gameObject);
			m_ItemList.AddRange(ItemManager.instance.SetItemCaseImage(m_ObjDisassembleItemCase.gameObject, _Item, -10, false, -20));
			m_LabelSellItemCost.GetComponent<UILabel>().text = ReturnTable.iSellCoin.ToString();
		}
		m_ObjDisassembleSellOk.GetComponent<Disassemble_SellOk_Button>().SetItemInfo(_Item);
		ShowSellButton();
	}
	//분해를 위한 코루틴 펑션
	public IEnumerator SetDisassemble(TreasureManager.RewardDto Reward ,Disassemble_Manager.DISASSEMBLE_STEP _Step = Disassemble_Manager.DISASSEMBLE_STEP.HERO_REWARD_INIT)
	{
		// Starts the result sequence: it shows the animation, hides the name, and destroys the
		// preview item visuals so only the reward remains afterwards.
		m_AniDisassemble.SetActive(true);
		m_LabelDisassembleName.SetActive(false);
		ClearItemList();
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_HEROENCHANCE02, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		// Waits 1.3 seconds of scaled time so the animation plays before the reward replaces the
		// preview.
		yield return new WaitForSeconds(1.3f);
		// HeroCaseObj is only set by the hero setup. In an item-only flow before any hero setup it
		// is null and this step is skipped.
		if (HeroCaseObj != null)
		{
			HeroCaseObj.SetActive(false);
		}
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_CARDLEVELUP, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		m_LabelDisassembleName.SetActive(true);
		// Currency, stat, use-item and costume reward types share the generic reward box and the
		// single OK button. ITEM rewards get a named case with a tooltip and the OK and sell
		// buttons. Any other type matches no case, so no reward is drawn, but the success text and
		// the end notification below still run.
		switch (Reward.iRewardType)
		{
			case (int)TreasureManager.REWARD_TYPE.GOLD:
			case (int)TreasureManager.REWARD_TYPE.DIAMOND:
			case (int)TreasureManager.REWARD_TYPE.EXP:
			case (int)TreasureManager.REWARD_TYPE.USERLV:
			case (int)TreasureManager.REWARD_TYPE.SKILLPOINT:
			case (int)TreasureManager.REWARD_TYPE.USE_ITEM_ARMOR:
			case (int)TreasureManager.REWARD_TYPE.USE_ITEM_WEAPON:
			case (int)TreasureManager.REWARD_TYPE.USE_ITEM_RING:
			case (int)TreasureManager.REWARD_TYPE.STAMINA:
			case (int)TreasureManager.REWARD_TYPE.COSTUME_ITEM:
				// The name, tip and image slot are hidden here because the reward box draws its
				// own display.
				TreasureManager.instance.SetRewardBox(m_ObjDisassembleItemCase, Reward, 0);
				m_ObjDisassembleObjImg.SetActive(false);
				m_LabelDisassembleName.SetActive(false);
				m_LabelDisassembleTipText.SetActive(false);
				ShowDisassembleOKButton();
				break;
			case (int)TreasureManager.REWARD_TYPE.ITEM:
				m_LabelDisassembleTipText.SetActive(true);
				// Splits on m_ItemCutNumber in the same way as the sell setups. Drop-cache items
				// use the table tooltip as the tip text.
				if (Reward.item.iStaticItemId > SettingManager.instance.m_ItemCutNumber)
				{
					ItemManager.DropItemTable RewardItem = ItemManager.instance.FindDropItemCacheInfo(Reward.item.iStaticItemId);
					m_LabelDisassembleName.GetComponent<UILabel>().text = RewardItem.szName;
					LocalizeManager.instance.SetLaocalizeFont(m_LabelDisassembleName.gameObject);
					m_ItemList.AddRange(ItemManager.instance.SetItemCaseImage(m_ObjDisassembleItemCase.gameObject, Reward.item, 0, false, -50));
					m_LabelDisassembleTipText.GetComponent<UILabel>().text = RewardItem.szTooltip;
					

				}
				else
				{
					UseItemTable RewardItem = TableManager.instance.GetUseItemTableOnStaticId(Reward.item.iStaticItemId);
					m_LabelDisassembleName.GetComponent<UILabel>().text = RewardItem.szName;
					LocalizeManager.instance.SetLaocalizeFont(m_LabelDisassembleName.gameObject);
					m_ItemList.AddRange(ItemManager.instance.SetItemCaseImage(m_ObjDisassembleItemCase.gameObject, Reward.item, -25, false, -50));
					// Use-items with a jewel option show the option's format string filled with
					// the item's two params; otherwise the item's content text is shown. For
					// example, a format of "{0}/{1}" with params 5 and 10 displays "5/10".
					if (RewardItem.iJewelOption > 0)
					{
						OptionEffectTable TempOption = TableManager.instance.GetOptionEffectTableStaticID(RewardItem.iJewelOption);
						m_LabelDisassembleTipText.GetComponent<UILabel>().text = string.Format(TempOption.szOptionString ,RewardItem.iFirstParam01, RewardItem.iFirstparam02);
					}
					else
						m_LabelDisassembleTipText.GetComponent<UILabel>().text = RewardItem.szContent;
				}
				// Gives the reward item to the sell button so the player can sell it from the
				// result screen.
				ShowDisassembleButton(Reward.item);
				break;
		}
		// Runs for every reward type once the result is shown, then tells the manager the
		// animation has finished so it can move to its next step.
		LocalizeManager.instance.SetLocalTextKey(m_LabelDisassembleConfirmText.gameObject, String_Define.T_String.TB_SUCESS_DISASSEMBLE);
		Disassemble_Manager.instance.ProcessDisassemble(Disassemble_Manager.DISASSEMBLE_STEP.REWARD_ANIMATION_END,null ,null);



	}
	//아이템 분해 및 판매 버튼 을 넘겨줄때 존재하는 아이템 없애기
	private void ClearItemList()
	{
		// Unity's Destroy removes the objects at the end of the frame. Clearing the list
		// afterwards stops a later call from destroying the same entries again.
		for (int i = 0; i < m_ItemList.Count; i++)
		{
			Destroy(m_ItemList[i]);
		}
		m_ItemList.Clear();
	}

	//버튼들 을 숨겨 놓음
	public void HideDisassembleButton()
	{
		// Hides every button and panel, including the backing object, for example while the result
		// animation plays.
		m_ObjDisassembleBtn.SetActive(false);
		m_ObjDisassembleOkBtn.SetActive(false);
		m_ObjDisassembleSellBtn.SetActive(false);
		m_ObjDisassembleBtnColor.SetActive(false);
		m_ObjDisassembleCancelBtn.SetActive(false);
		m_ObjSellItemInfo.SetActive(false);
		m_ObjDisassembleSellOk.SetActive(false);
		m_ObjDisassembleZback.SetActive(false);
	}
	//교환,판매 버튼 활성화
	public void ShowDisassembleButton(ItemManager.ItemDto _Item)
	{
		// Result layout for an item reward: only the OK and sell buttons stay visible, and the
		// sell button gets the item it will act on.
		m_ObjDisassembleBtn.SetActive(false);
		m_ObjDisassembleOkBtn.SetActive(true);
		m_ObjDisassembleSellBtn.SetActive(true);
		m_ObjDisassembleBtnColor.SetActive(false);
		m_ObjDisassembleCancelBtn.SetActive(false);
		m_ObjSellItemInfo.SetActive(false);
		m_ObjDisassembleSellOk.SetActive(false);
		m_ObjDisassembleZback.SetActive(false);
		m_ObjDisassembleSellBtn.GetComponent<Disassemble_Sell_Button>().SetItemInfo(_Item);

	}
	//확인 버튼 활성화
	public void ShowDisassembleOKButton()
	{
		// The OK button object itself stays hidden. Instead, the disassemble button is reused as
		// OK by turning on its colored overlay and relabeling both text layers with the OK key.
		// The common reset puts back the disassemble label on the next setup.
		m_ObjDisassembleBtn.SetActive(true);
		m_ObjDisassembleOkBtn.SetActive(false);
		m_ObjDisassembleSellBtn.SetActive(false);
		m_ObjDisassembleCancelBtn.SetActive(false);
		m_ObjSellItemInfo.SetActive(false);
		m_ObjDisassembleSellOk.SetActive(false);
		m_ObjDisassembleZback.SetActive(false);
		m_ObjDisassembleBtnColor.SetActive(true);
		LocalizeManager.instance.SetLocalTextKey(m_LabelDisassembleBtnText.gameObject, String_Define.T_String.TB_BUTTON_OK);
		LocalizeManager.instance.SetLocalTextKey(m_LabelDisassembleBtnText_BackGround.gameObject, String_Define.T_String.TB_BUTTON_OK);
	}
	//판매 버튼 출력
	public void ShowSellButton()
	{
		// Sell confirmation layout: it shows the price panel, the confirm button and cancel, and
		// hides all disassemble and result buttons.
		m_ObjSellItemInfo.SetActive(true);
		m_ObjDisassembleCancelBtn.SetActive(true);
		m_ObjDisassembleSellOk.SetActive(true);
		m_ObjDisassembleBtn.SetActive(false);
		m_ObjDisassembleSellBtn.SetActive(false);
		m_ObjDisassembleBtnColor.SetActive(false);
		m_ObjDisassembleOkBtn.SetActive(false);
		m_ObjDisassembleZback.SetActive(false);
	}
}
