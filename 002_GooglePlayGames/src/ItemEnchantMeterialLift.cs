/*
 * Clicking this object plays the menu sound and, if SetItem has assigned an item, asks the enchant
 * manager to remove it as a normal-enchant material. InitSetItem clears the item, so later clicks
 * only play the sound.
 */
using UnityEngine;

public class ItemEnchantMeterialLift : MonoBehaviour 
{
    ItemManager.ItemDto m_iItem = null;
    void OnClick()
    {
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
       
        if (m_iItem != null)
            ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_METERIAL_DELETE, m_iItem, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
     
    }

    public void InitSetItem()
    {
        m_iItem = null;
    }

    public void SetItem(ItemManager.ItemDto _Item)
    {
        m_iItem = _Item;
    }
}
