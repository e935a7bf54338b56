/*
 * Draws one inventory card and keeps its sell, lock and disassemble buttons in step with the
 * item's equipped and locked flags. SetItemInfo stores the ItemDto and the player's level, then
 * Item_Card_Setting clears the old icons, updates the sibling Item_Info_Controller and picks one
 * of three layouts. The layouts are a slot-expansion card when iItemMastery equals
 * m_iAddSlotNumber, a drop item (id >= m_ItemCutNumber) with stats and a level check, or any other
 * item with its owned count and a sellable flag. SetItemLock and SetEquipSetting are later toggles
 * that write into the stored DTO and reapply button visibility. ShowBreakButton also hides the
 * disassemble button below a set player level.
 */
using System.Collections.Generic;
using UnityEngine;

public class Item_Card : MonoBehaviour {

	public GameObject m_Item_Need_Level;
	public GameObject m_Item_Name;
	public GameObject m_Item_Info_Text;
	public GameObject m_Item_Sell_Button;
    public GameObject m_Item_Break_Button;
    public GameObject m_Item_LockButton;
    public GameObject m_Item_LockOn;
    public GameObject m_Item_LockOff;
	public GameObject m_Item_Icon;
	public GameObject m_Item_Equip;
    public GameObject m_Item_Slot;
    public GameObject m_Add_Item_Count;
    public GameObject m_Add_Plus_Slot;
    public GameObject m_Add_Add_Price;
    public GameObject m_Add_Slot;
    /// <summary>
    /// The item this card shows. SetItemLock and SetEquipSetting write bLock and bItemEquip here,
    /// and the sell, lock and disassemble buttons are handed this same value.
    /// </summary>
    public ItemManager.ItemDto m_ItemInfoList;

	/// <summary>
	/// Icons created for this card. Item_Card_Setting clears them first so repeated calls don't
	/// stack images.
	/// </summary>
	List<GameObject> m_ItemCaseImage = new List<GameObject> ();

	/// <summary>
	/// Captured in SetItemInfo and compared with the table's iLevel to choose between the "need
	/// level" label and the info text.
	/// </summary>
	private int My_Level;
	private int My_Coin;
	private int My_Gem;

	public void SetItemInfo ( ItemManager.ItemDto Item_Info ) 
	{		
		m_ItemInfoList = Item_Info;

		My_Level = Game_Ui_Controller.instance.GetLevel ();
		My_Coin = Game_Ui_Controller.instance.GetCoin ();
		My_Gem = Game_Ui_Controller.instance.GetGem ();

		Item_Card_Setting ();
	}

    /// <summary>
    /// Net result: equipped items hide lock, sell and break whatever the flag is. A locked,
    /// unequipped item shows the lock button and hides sell and break. An unlocked, unequipped item
    /// shows sell, and shows break only for ids above the cut number. For example, with bLock true
    /// and bItemEquip true, the first branch shows the lock button and the check below then hides
    /// it.
    /// </summary>
    public void SetItemLock( bool flag )
    {
        m_ItemInfoList.bLock = flag;

        if( flag == true )
        {
            m_Item_LockButton.SetActive(true);
            m_Item_LockOn.SetActive(true);
            m_Item_LockOff.SetActive(false);
            ShowBreakButton(false);
            m_Item_Sell_Button.SetActive(false);
        }
        else
        {
            if( m_ItemInfoList.bItemEquip == false )
            {
                m_Item_LockButton.SetActive(true);
                m_Item_LockOn.SetActive(false);
                m_Item_LockOff.SetActive(true);
                // This is only a request: ShowBreakButton can still hide the button based on
                // player level.
                if(m_ItemInfoList.iStaticItemId > SettingManager.instance.m_ItemCutNumber)
                {
                    ShowBreakButton(true);
                }
                m_Item_Sell_Button.SetActive(true);
            }else
            {
                m_Item_LockButton.SetActive(false);
                ShowBreakButton(false);
                m_Item_Sell_Button.SetActive(false);
            }
        }

        // Runs after either branch, so the equipped state always wins over the lock state.
        if( m_ItemInfoList.bItemEquip )
        {
			m_Item_LockButton.SetActive(false);
            ShowBreakButton(false);
            m_Item_Sell_Button.SetActive(false);
        }
    }

    /// <summary>
    /// Same clearing rule as the icon: children not named "_icon" are destroyed, including
    /// m_Item_Icon itself unless it has that name. A null item leaves the icon empty.
    /// </summary>
    public void SetMovingCaseInfo( ItemManager.ItemDto Item_Info )
    {
        Transform[] m_Child = m_Item_Icon.GetComponentsInChildren<Transform>();

        foreach (Transform _Child in m_Child)
        {
            if (_Child.name != "_icon")
            {
                GameObject.Destroy(_Child.gameObject);	
            }
        }


		if (Item_Info != null) 
		{
            m_ItemCaseImage.AddRange(ItemManager.instance.SetItemCaseImage(m_Item_Icon.gameObject, Item_Info, -10, false));	
		}
    }
    

	void Item_Card_Setting () 
	{
		ItemManager.instance.ClearItemCaseImage (m_ItemCaseImage);

		gameObject.GetComponent<Item_Info_Controller> ().Set_Item_Info (m_ItemInfoList);

        // Keeps the info controller's equip flag in step with the DTO before any layout is chosen.
        if (m_ItemInfoList.bItemEquip == true)
        {
            this.gameObject.GetComponent<Item_Info_Controller>().Set_Item_Equip_Flag( true );
        }
        else
        {
            this.gameObject.GetComponent<Item_Info_Controller>().Set_Item_Equip_Flag( false );
        }

		// A placeholder card for buying more slots. It shows "owned/max", the "+N" expansion text
		// and the gem price, then returns before any item-table lookup. For example, 48 items, a
		// maximum of 50 and 5 added slots give "48/50" and "+5".
		if (m_ItemInfoList.iItemMastery == SettingManager.instance.m_iAddSlotNumber) 
		{
			m_Item_Slot.gameObject.SetActive (false);
			m_Add_Slot.gameObject.SetActive (true);
            m_Item_Equip.gameObject.SetActive(false);

            m_Add_Item_Count.GetComponent<UILabel>().text = ItemManager.instance.m_AllItemInfoList.Count + "/" + SettingManager.instance.m_iNowMaxItemSlot; 
            LocalizeManager.instance.SetLocalTextKey( m_Add_Plus_Slot , "" , String_Define.T_String.TB_POPUP_MAGICSLOT_EXPANSION_SUBJECT , "+" + SettingManager.instance.m_iAddSlotCnt );
            m_Add_Add_Price.GetComponent<UILabel>().text = SettingManager.instance.m_iAddSlotGem.ToString();

			return;
		} 
		else 
		{
			m_Item_Slot.gameObject.SetActive (true);
			m_Add_Slot.gameObject.SetActive (false);
		}


        // Unlike the strict test for the break button, an id equal to the cut number counts as a
        // drop item here.
        if( m_ItemInfoList.iStaticItemId >= SettingManager.instance.m_ItemCutNumber )
        {
            // The id must exist in the drop cache, because the result's fields are read without a
            // null check.
            ItemManager.DropItemTable Drop_Item_Table = ItemManager.instance.FindDropItemCacheInfo(m_ItemInfoList.iStaticItemId);

			int iRank = Drop_Item_Table.iItemRank;

            m_Item_Name.GetComponent<UILabel>().text = ItemManager.instance.GetItemName(m_ItemInfoList.iStaticItemId, m_ItemInfoList.iItemMastery, Drop_Item_Table.iItemRank, Drop_Item_Table.szName);
            LocalizeManager.instance.SetLaocalizeFont(m_Item_Name.gameObject);

            // Below the required level, the "need level N" label replaces the stat text. The stat
            // text is still written further down but stays hidden.
            if (My_Level < Drop_Item_Table.iLevel)
            {
                
                m_Item_Need_Level.gameObject.SetActive(true);
                m_Item_Need_Level.GetComponent<UILabel>().text = LocalizeManager.instance.GetLocalTextLanguage( String_Define.T_String.TB_CARD_NEED_LEVEL ) + " " + Drop_Item_Table.iLevel.ToString();
                LocalizeManager.instance.SetLaocalizeFont(m_Item_Need_Level.gameObject);
				m_Item_Info_Text.gameObject.SetActive (false);

            }else {
				m_Item_Need_Level.gameObject.SetActive (false);
				m_Item_Info_Text.gameObject.SetActive (true);
            }

            m_Item_Info_Text.GetComponent<UILabel>().text = ItemManager.instance.GetItemMainStatue(m_ItemInfoList, Drop_Item_Table.iCategory, "+");
            LocalizeManager.instance.SetLaocalizeFont(m_Item_Info_Text.gameObject);

            // This is only a first pass on the buttons. SetItemLock, called at the end, adjusts
            // them for the lock state.
            if (m_ItemInfoList.bItemEquip == true)
            {
				m_Item_Equip.gameObject.SetActive (true);
                m_Item_Sell_Button.gameObject.SetActive(false);
                m_Item_LockButton.SetActive(false);
                ShowBreakButton(false);
            }else {
				m_Item_Equip.gameObject.SetActive (false);
                m_Item_Sell_Button.gameObject.SetActive(true);
                m_Item_LockButton.SetActive(true);
                ShowBreakButton(true);
            }

            // The sell and lock buttons receive the DTO. The lock button also receives this card.
            m_Item_Sell_Button.GetComponent<Item_Delete_Button>().Set_Item_Info(m_ItemInfoList);
            m_Item_LockButton.GetComponent<Item_Lock_Button>().SetItemInfo(m_ItemInfoList, this);

			m_ItemCaseImage.AddRange(ItemManager.instance.SetItemCaseImage(m_Item_Icon.gameObject, m_ItemInfoList, -10, false));	
            // Applied last so that the lock state overrides the button visibility just set.
            SetItemLock( m_ItemInfoList.bLock );
        }
        else
        {
            UseItemTable Table = TableManager.instance.GetUseItemTableOnStaticId(m_ItemInfoList.iStaticItemId);// 판매가능여부에 따른 버튼 제어
            // A sellable item shows only the sell button. The lock button is turned on and then
            // off again, so it ends hidden, and break stays hidden for these items.
            if( Table.bSellable == 1)
            {
                m_Item_LockButton.SetActive(true);
                m_Item_Sell_Button.gameObject.SetActive(true);
                m_Item_Sell_Button.GetComponent<Item_Delete_Button>().Set_Item_Info(m_ItemInfoList);
                ShowBreakButton(false);
                m_Item_LockButton.SetActive(false);
            }
            else
            {
                m_Item_LockButton.SetActive(false);
                m_Item_Sell_Button.gameObject.SetActive(false);
                ShowBreakButton(false);
            }
            int iRank = Table.iItemRank;

            m_Item_Name.GetComponent<UILabel>().text = ItemManager.instance.GetItemName(m_ItemInfoList.iStaticItemId, m_ItemInfoList.iItemMastery, Table.iItemRank, Table.szName);
            LocalizeManager.instance.SetLaocalizeFont(m_Item_Name.gameObject);

            if (My_Level < Table.iLevel)
            {
                m_Item_Need_Level.gameObject.SetActive(true);
                m_Item_Need_Level.GetComponent<UILabel>().text = LocalizeManager.instance.GetLocalTextLanguage( String_Define.T_String.TB_CARD_NEED_LEVEL ) + " " + Table.iLevel.ToString();
                LocalizeManager.instance.SetLaocalizeFont(m_Item_Need_Level.gameObject);
                m_Item_Info_Text.gameObject.SetActive(false);

            }else {
				m_Item_Need_Level.gameObject.SetActive (false);
				m_Item_Info_Text.gameObject.SetActive (true);
            }

            // Items on this path show the owned count (iItemNumber) instead of stats.
            m_Item_Info_Text.GetComponent<UILabel>().text = LocalizeManager.instance.GetLocalTextLanguage( String_Define.T_String.TB_ITEM_HAVEITEM ) + " " + m_ItemInfoList.iItemNumber.ToString();
            LocalizeManager.instance.SetLaocalizeFont(m_Item_Info_Text.gameObject);

			m_Item_Equip.gameObject.SetActive (false);

			m_ItemCaseImage.AddRange(ItemManager.instance.SetItemCaseImage(m_Item_Icon.gameObject, m_ItemInfoList, -10, false));	
        }	
	}
    public ItemManager.ItemDto GetItemInfo( )
    {
        return m_ItemInfoList;
    }

	/// <summary>
	/// Equipping hides sell, lock and break. Unequipping reads the lock state from
	/// ItemManager.GetLockInfo by iItemId rather than from the DTO, then lets SetItemLock redo the
	/// buttons.
	/// </summary>
	public void SetEquipSetting ( bool Equip )
	{
        m_ItemInfoList.bItemEquip = Equip;
        this.gameObject.GetComponent<Item_Info_Controller>().Set_Item_Equip_Flag( Equip );

		if (Equip) 
		{
			m_Item_Equip.gameObject.SetActive (true);
            m_Item_Sell_Button.gameObject.SetActive(false);
            m_Item_LockButton.SetActive(false);
            ShowBreakButton(false);
        } else 
		{
			m_Item_Equip.gameObject.SetActive (false);
            SetItemLock(ItemManager.instance.GetLockInfo(m_ItemInfoList.iItemId));
        }
	}

    /// <summary>
    /// Visible only when _Show is true and the user's level is at least m_iJewelOpenLevel. If the
    /// level is high enough, the item is passed to Disassemble_Button before a false _Show hides
    /// it. For example, at level 9 with an open level of 10, the button is hidden either way.
    /// </summary>
    void ShowBreakButton( bool _Show = true )
    {
        if( UserManager.instance.UserInfoValue.iUserLevel >= SettingManager.instance.m_iJewelOpenLevel )
        {
            m_Item_Break_Button.SetActive(true);
            m_Item_Break_Button.GetComponent<Disassemble_Button>().Set_Disassemble_Info( m_ItemInfoList );
        }
        else
        {
            m_Item_Break_Button.SetActive(false);
        }

        if( !_Show )
        {
            m_Item_Break_Button.SetActive(false);
        }
    }
}
