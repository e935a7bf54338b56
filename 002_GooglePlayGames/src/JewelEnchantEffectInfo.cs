/*
 * Drives the jewel enchant result panel and its three jewel slots. Awake collects the slot objects
 * into parallel lists indexed 0 to 2, then resets them: lack markers shown, slot texts and info
 * labels hidden, effects and rings off. JewelEnchantEffectSet is a coroutine that shows the
 * selected item and each material jewel with checks, effects and rings. It waits 1.5 seconds and
 * clears the slot images and checks, then waits 5.5 seconds more. Finally it shows the result item
 * with one option label per jewel. SetItemInfo passes the result item on to the confirm button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class JewelEnchantEffectInfo : MonoBehaviour 
{
	public	GameObject									m_ObjJewelEnchantItem				= null;
	public	GameObject									m_ObjJewelEnchantItemName			= null;

	public	GameObject		m_ObjJewelSlot01				= null;
	public	GameObject		m_ObjJewelSlot01_Check			= null;
	public	GameObject		m_ObjJewelSlot01_Lack			= null;
	public	GameObject		m_ObjJewelSlot01_Text			= null;
	public	GameObject		m_ObjJewelSlot01_ItemImg		= null;

	public	GameObject		m_ObjJewelSlot02				= null;
	public	GameObject		m_ObjJewelSlot02_Check			= null;
	public	GameObject		m_ObjJewelSlot02_Lack			= null;
	public	GameObject		m_ObjJewelSlot02_Text			= null;
	public	GameObject		m_ObjJewelSlot02_ItemImg		= null;

	public	GameObject		m_ObjJewelSlot03				= null;
	public	GameObject		m_ObjJewelSlot03_Check			= null;
	public	GameObject		m_ObjJewelSlot03_Lack			= null;
	public	GameObject		m_ObjJewelSlot03_Text			= null;
	public	GameObject		m_ObjJewelSlot03_ItemImg		= null;

	public	GameObject		m_ObjJewelEnchantText			= null;
	public	GameObject		m_ObjJewelEnchantInfo			= null;
	public	GameObject		m_ObjJewelEnchantInfoTitle		= null;
	public	GameObject		m_ObjJewelEnchantButton			= null;
	public	GameObject		m_ObjJewelEnchantButton_Text	= null;
	public	GameObject		m_ObjJewelEnchantInfo01			= null;
	public	GameObject		m_ObjJewelEnchantInfo02			= null;
	public	GameObject		m_ObjJewelEnchantInfo03			= null;

	public	GameObject		m_objJewelEnchantEffectSlot01	= null;
	public	GameObject		m_objJewelEnchantEffectSlot02	= null;
	public	GameObject		m_objJewelEnchantEffectSlot03	= null;

	public	GameObject		m_objJewelEnchantEffectRing01	= null;
	public	GameObject		m_objJewelEnchantEffectRing02	= null;
	public	GameObject		m_objJewelEnchantEffectRing03	= null;

	/// <summary>
	/// The slot lists are indexed by slot position 0 to 2 and filled in Awake; m_ItemCaseImage and
	/// m_JewelItemImage instead collect the image objects made by SetItemCaseImage so they can be
	/// cleared later.
	/// </summary>
	List<GameObject>		m_ItemCaseImage					= new List<GameObject>();
	List<GameObject>		m_JewelSlotLack					= new List<GameObject>();
	List<GameObject>		m_JewelSlotText					= new List<GameObject>();
	List<GameObject>		m_JewelSlotImage				= new List<GameObject>();
	List<GameObject>		m_JewelSlotInfo					= new List<GameObject>();
	List<GameObject>		m_JewelSlotEffect				= new List<GameObject>();
	List<GameObject>		m_JewelSlotCheck				= new List<GameObject>();
	List<GameObject>		m_JewelItemImage				= new List<GameObject>();
	List<GameObject>		m_JewelSlotRing					= new List<GameObject>();

	void InitJewelSlotLack()
	{
		for( int i = 0; i < m_JewelSlotLack.Count; ++i )
		{
			m_JewelSlotLack[i].SetActive(true);
		}
	}

	void InitJewelSlotText()
	{
		for( int i = 0; i < m_JewelSlotText.Count; ++i )
		{
			m_JewelSlotText[i].SetActive(false);
            LocalizeManager.instance.SetLocalTextKey(m_JewelSlotText[i].gameObject, String_Define.T_String.TB_USE_ITEM);				
		}
	}

	/// <summary>
	/// Unlocks the first _SlotCount slots by hiding their lack marker and showing their text; a
	/// count above three would index past these lists and throw.
	/// </summary>
	void SetJewelSlot(int _SlotCount)
	{
		for( int i = 0; i < _SlotCount; ++i )
		{
			m_JewelSlotLack[i].SetActive(false);
			m_JewelSlotText[i].SetActive(true);
		}
	}

	void InitJewelConfirmBtn()
	{
		LocalizeManager.instance.SetLocalTextKey(m_ObjJewelEnchantButton_Text.gameObject, String_Define.T_String.TB_BUTTON_OK);
	}

	void SetJewelConfirmBtn(bool _Visible)
	{
		m_ObjJewelEnchantButton.SetActive(_Visible);
	}

	void SetJewelEnchantInfo(bool _Visible)
	{
		m_ObjJewelEnchantInfo.SetActive(_Visible);
	}

	void SetJewelEnchantText(bool _Visible)
	{
		LocalizeManager.instance.SetLocalTextKey(m_ObjJewelEnchantText.gameObject, String_Define.T_String.TB_JEWELENCHANT_SUCCESS);
		m_ObjJewelEnchantText.SetActive(_Visible);
	}

	void InitJewelSlotInfo()
	{
		for( int i = 0; i < m_JewelSlotInfo.Count; ++i )
		{
			m_JewelSlotInfo[i].GetComponent<UILabel>().text		= string.Empty;
			LocalizeManager.instance.SetLaocalizeFont(m_JewelSlotInfo[i]);
			m_JewelSlotInfo[i].SetActive(false);
		}
	}

	void InitJewelSlotEffect()
	{
		for( int i = 0; i < m_JewelSlotEffect.Count; ++i )
		{
			m_JewelSlotEffect[i].SetActive(false);
		}
	}

	void InitJewelSlotCheck()
	{
		for( int i = 0; i < m_JewelSlotEffect.Count; ++i )
		{
			m_JewelSlotCheck[i].SetActive(false);
		}
	}

	void InitJewelSlotRing()
	{
		for( int i = 0; i < m_JewelSlotEffect.Count; ++i )
		{
			m_JewelSlotRing[i].SetActive(false);
		}
	}

	/// <summary>
	/// Each list is filled before its Init method runs, because the Init methods only loop over
	/// entries already present; the check list is filled but not reset here.
	/// </summary>
	void Awake()
	{
		m_JewelSlotLack.Add(m_ObjJewelSlot01_Lack);
		m_JewelSlotLack.Add(m_ObjJewelSlot02_Lack);
		m_JewelSlotLack.Add(m_ObjJewelSlot03_Lack);
		InitJewelSlotLack();

		m_JewelSlotText.Add(m_ObjJewelSlot01_Text);
		m_JewelSlotText.Add(m_ObjJewelSlot02_Text);
		m_JewelSlotText.Add(m_ObjJewelSlot03_Text);
		InitJewelSlotText();

		m_JewelSlotImage.Add(m_ObjJewelSlot01_ItemImg);
		m_JewelSlotImage.Add(m_ObjJewelSlot02_ItemImg);
		m_JewelSlotImage.Add(m_ObjJewelSlot03_ItemImg);

		LocalizeManager.instance.SetLocalTextKey(m_ObjJewelEnchantInfoTitle.gameObject, String_Define.T_String.TB_ITEMENCHANT_JEWEL_EFFECT_OPTION_TITLE);
		InitJewelConfirmBtn();

		// The success text is given its key and shown once here, so it is visible as soon as the
		// panel wakes.
		SetJewelEnchantText(true);

		m_JewelSlotInfo.Add(m_ObjJewelEnchantInfo01);
		m_JewelSlotInfo.Add(m_ObjJewelEnchantInfo02);
		m_JewelSlotInfo.Add(m_ObjJewelEnchantInfo03);
		InitJewelSlotInfo();

		m_JewelSlotEffect.Add(m_objJewelEnchantEffectSlot01);
		m_JewelSlotEffect.Add(m_objJewelEnchantEffectSlot02);
		m_JewelSlotEffect.Add(m_objJewelEnchantEffectSlot03);
		InitJewelSlotEffect();

		m_JewelSlotCheck.Add(m_ObjJewelSlot01_Check);
		m_JewelSlotCheck.Add(m_ObjJewelSlot02_Check);
		m_JewelSlotCheck.Add(m_ObjJewelSlot03_Check);

		m_JewelSlotRing.Add(m_objJewelEnchantEffectRing01);
		m_JewelSlotRing.Add(m_objJewelEnchantEffectRing02);
		m_JewelSlotRing.Add(m_objJewelEnchantEffectRing03);
		InitJewelSlotRing();
	}

	public IEnumerator JewelEnchantEffectSet(ItemManager.ItemDto _Item)
	{
		// The item shown first is the one still selected in the enchant manager; its images go
		// into m_JewelItemImage so they can be replaced after the waits.
		if( ItemEnchantManager.instance.GetSelectedItem() != null )
		{
			m_JewelItemImage.AddRange(ItemManager.instance.SetItemCaseImage(m_ObjJewelEnchantItem, ItemEnchantManager.instance.GetSelectedItem(), 0, false, 0));
			m_ObjJewelEnchantItemName.GetComponent<UILabel>().text		= ItemManager.instance.GetItemName(ItemEnchantManager.instance.GetSelectedItem());
            LocalizeManager.instance.SetLaocalizeFont(m_ObjJewelEnchantItemName);
		}

		// The material list sets how many slots take part: slot i shows jewel i.
		List<ItemManager.ItemDto> m_SlotItemList = ItemEnchantManager.instance.GetJewelEnchantManager().GetJewelMeterialList();
		if( m_SlotItemList != null && m_SlotItemList.Count > 0 )
			SetJewelSlot(m_SlotItemList.Count);

		for( int i = 0; i < m_SlotItemList.Count; ++i )
		{
			m_ItemCaseImage.AddRange(ItemManager.instance.SetItemCaseImage(m_JewelSlotImage[i], m_SlotItemList[i], -10, false, 0));

            m_JewelSlotText[i].SetActive(false);
			m_JewelSlotEffect[i].SetActive(true);
            m_JewelSlotText[i].SetActive(false);
            m_JewelSlotCheck[i].SetActive(true);
            m_JewelSlotRing[i].SetActive(true);
		}
		// The first phase holds the slot effects for 1.5 seconds before the slot images and check
		// marks are cleared.
		yield return new WaitForSeconds(1.5f);

		ItemManager.instance.ClearItemCaseImage(m_ItemCaseImage);
		InitJewelSlotCheck();

        // A second wait of 5.5 seconds, so the result appears 7 seconds after the coroutine
        // starts.
        yield return new WaitForSeconds(5.5f);

		// In the jewel enchant tutorial the result shown is not _Item but the manager's tutorial
		// item, given a fixed list of two enchanted jewel ids before display.
		if( ItemEnchantManager.instance.GetTutorialType() == TutorialQuickInfo.TUTORIAL_TYPE.JEWELENCHANT )
		{
			ItemManager.ItemDto _TempItem = new ItemManager.ItemDto();
			_TempItem = ItemEnchantManager.instance.GetJewelEnchantManager().GetTutorialItem(0);
	
			List<int> _TempJewelList = new List<int>();
			_TempJewelList.Add(3000703);
			_TempJewelList.Add(3001153);		
			_TempItem.iEnchantStaticItemIdList = _TempJewelList;
			
			_Item = _TempItem;
		}

		// The first-phase item images are cleared before the result item is drawn into the same
		// holder.
		ItemManager.instance.ClearItemCaseImage(m_JewelItemImage);
		m_JewelItemImage.AddRange(ItemManager.instance.SetItemCaseImage(m_ObjJewelEnchantItem, _Item, 0, false, 0));
		m_ObjJewelEnchantItemName.GetComponent<UILabel>().text			= ItemManager.instance.GetItemName(_Item);

		// Slot images are drawn again because they were cleared after the first wait; the check
		// marks return, while the effects and rings keep the state set in the first loop.
		for( int i = 0; i < m_SlotItemList.Count; ++i )
		{ 
			m_ItemCaseImage.AddRange(ItemManager.instance.SetItemCaseImage(m_JewelSlotImage[i], m_SlotItemList[i], -10, false, 0));
			m_JewelSlotText[i].SetActive(false);
			m_JewelSlotCheck[i].SetActive(true);
			m_JewelSlotText[i].SetActive(false);

		}

		// Each slot's info label shows the option text GetJewelAndHidenOption returns for that
		// slot's jewel.
		for( int i = 0; i < m_SlotItemList.Count; ++i )
		{
			m_JewelSlotInfo[i].SetActive(true);
			m_JewelSlotInfo[i].GetComponent<UILabel>().text = ItemManager.instance.GetJewelAndHidenOption(m_SlotItemList[i]);
		}

		// If a tutorial controller exists, it is notified that the jewel effect has been shown.
		if( ItemEnchantManager.instance.GetTutorialController() != null )
			ItemEnchantManager.instance.GetTutorialController().SetJewelEffect(true);
	}
    /// <summary>
    /// Passes the result item to the JewelEnchantSuccess_Btn component on the confirm button, so
    /// that button must carry the component.
    /// </summary>
    public void SetItemInfo(ItemManager.ItemDto _Item)
    {        
        m_ObjJewelEnchantButton.GetComponent<JewelEnchantSuccess_Btn>().SetItemInfo(_Item);
    }
}
