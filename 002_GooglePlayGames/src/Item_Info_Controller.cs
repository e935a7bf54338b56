using UnityEngine;

/// <summary>
/// Click on an item card of the item inventory: the slot expansion card asks to buy slots, an
/// equipment card opens its equip or unequip popup (or the low-level notice), a use item its info
/// popup.
/// </summary>
public class Item_Info_Controller : MonoBehaviour
{
	private ItemManager.ItemDto m_ItemInfo = null;
	private bool m_bEquip = false;

	void OnClick()
	{
		if (m_ItemInfo == null)
			return;

		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		if (m_ItemInfo.iItemMastery == SettingManager.instance.m_iAddSlotNumber)
		{
			Popup_UI_Controller.instance.Set_Popup_Other(Popup_UI_Controller.Popup_Mode_Style.ITEM_SLOT_PLUS, 0);
			return;
		}

		Popup_UI_Controller.Popup_Mode_Style ePopupMode = Popup_UI_Controller.Popup_Mode_Style.ITEM_INFO;
		if (m_ItemInfo.iStaticItemId > SettingManager.instance.m_ItemCutNumber)
		{
			if (m_bEquip)
			{
				ePopupMode = Popup_UI_Controller.Popup_Mode_Style.ITEM_UNEQUIP;
			}
			else if (Game_Ui_Controller.instance.GetLevel() < ItemManager.instance.FindDropItemCacheInfo(m_ItemInfo.iStaticItemId).iLevel)
			{
				Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.ITEM_NOT_EQUIP_LOW_LEVEL, 0);
				return;
			}
			else
			{
				ePopupMode = Popup_UI_Controller.Popup_Mode_Style.ITEM_EQUIP;
			}
		}

		// The popup is opened from the inventory screen, which comes back when it closes.
		GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.PUSH_MODE);
		Popup_UI_Controller.instance.Set_Item_Popup(gameObject, ePopupMode, m_ItemInfo);

		// The card hides while its copy is in the popup.
		transform.localScale = new Vector3(Card_Resize.HIDDEN_SCALE, Card_Resize.HIDDEN_SCALE, 1.0f);
	}

	public void Set_Item_Info(ItemManager.ItemDto ItemInfo)
	{
		m_ItemInfo = ItemInfo;
	}

	public void Set_Item_Equip_Flag(bool bEquip)
	{
		m_bEquip = bEquip;
	}
}
