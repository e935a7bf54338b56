/*
 * Main enchant button handler: each click plays a list-click sound. Once SetOffVisible(false)
 * enables it, the click also maps the enchant type from SetEnchantType to an enchant-manager
 * state, covering normal enchant, jewel enchant with and without the level requirement, jewel
 * equip and jewel enchant ready.
 */
using UnityEngine;

public class ItemEnchant_NormalBtn_Click : MonoBehaviour 
{
	ItemEnchantManager.ITEMENCHANT_TYPE		EnchantType;
	bool									m_bOffVisible		= true;

    void OnClick()
	{
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
        // While m_bOffVisible is true, its starting value, only the sound plays.
        if (m_bOffVisible == false)
        {
            // EnchantType holds the enum's zero value until SetEnchantType is called; types with
            // no case here, such as jewel reset, cause no state change.
            switch (EnchantType)
            {
                case ItemEnchantManager.ITEMENCHANT_TYPE.NORMAL_ENCHANT:
                    ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORAML_ENCHANT_BTN_CLICK, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);                    
                    break;
                case ItemEnchantManager.ITEMENCHANT_TYPE.JEWEL_ENCHANT_NOTLEVEL:
                    ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.JEWEL_ENCHANT_NOT_LEVEL, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);                    
                    break;
                case ItemEnchantManager.ITEMENCHANT_TYPE.JEWEL_ENCHANT:
                    ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.JEWEL_ENCHANT_BTN_CLICK, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
                    break;
                case ItemEnchantManager.ITEMENCHANT_TYPE.JEWEL_EQUIP:
                    // Jewel equip sends the material-add confirm state, not a click state, and
                    // jewel enchant ready moves to the loading state.
                    ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.JEWEL_ENCHANT_METERIAL_ADD_CONFIRM, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
                    break;
                case ItemEnchantManager.ITEMENCHANT_TYPE.JEWEL_ENCHANT_READY:
                    ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.JEWEL_ENCHANT_LOADING, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
                    break;
            } 
        }        
	}

	public void SetOffVisible(bool _Visible)
	{
		m_bOffVisible = _Visible;
	}

	public void SetEnchantType(ItemEnchantManager.ITEMENCHANT_TYPE _Type)
	{
		EnchantType = _Type;
	}
}
