/*
 * Handles a click on a jewel slot in the enchant screen. It plays the menu sound and then, if
 * SetItem has stored an item and the enchant type is not JEWEL_RESET, sends ItemEnchantManager the
 * JEWEL_ENCHANT_METERIAL_DELETE state with that item.
 */
using UnityEngine;


public class ItemEnchantJewelLift : MonoBehaviour 
{
	private ItemManager.ItemDto m_iItem;

	void OnClick()
	{
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT,
            Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		// During a jewel reset, a click only plays the sound.
		if(m_iItem != null && ItemEnchantManager.instance.GetEnchantType() != ItemEnchantManager.ITEMENCHANT_TYPE.JEWEL_RESET)
		{
			ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.JEWEL_ENCHANT_METERIAL_DELETE,
			                                                m_iItem,
			                                                Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE,
			                                                Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
		}
	}
	
	public void SetItem(ItemManager.ItemDto _iItem)
	{
		m_iItem = _iItem;
	}
}
