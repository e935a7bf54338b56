/*
 * Clicking this object plays the menu sound and, if SetItem has assigned an item, sends it to the
 * enchant manager in the normal-enchant item-lift state; with no item, only the sound plays.
 */
using UnityEngine;

public class ItemEnchantSelectedItemLift : MonoBehaviour 
{
    ItemManager.ItemDto m_iItem = null;

    void OnClick()
    {
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
        if (m_iItem != null)
            ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_ITEM_LIFT, m_iItem, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
    }

    public void SetItem(ItemManager.ItemDto _Item)
    {
        m_iItem = _Item;
    }

    

}
