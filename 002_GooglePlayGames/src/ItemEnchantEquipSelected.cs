/*
 * Handles a click on an equipment entry in the enchant screen. It plays the menu sound and then,
 * only if SetItem has stored an item, moves ItemEnchantManager to the normal-enchant item-selected
 * state with that item and no tutorial step.
 */
using UnityEngine;

public class ItemEnchantEquipSelected : MonoBehaviour
{
	private ItemManager.ItemDto m_iItem;
	
	void OnClick()
	{
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT,
            Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		if(m_iItem != null)
		{
			ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_ITEM_SELECTED,
			                                                m_iItem,
			                                                Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE,
			                                                Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
		}
	}
	
	public void SetItem(ItemManager.ItemDto _Item)
	{
		m_iItem = _Item;
	}
}
