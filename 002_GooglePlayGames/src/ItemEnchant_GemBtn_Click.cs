/*
 * Gem button handler: each click plays a list-click sound. Once SetOffVisible(false) has enabled
 * the button, the click is also routed to the enchant manager according to the type given by
 * SetEnchantType.
 */
using UnityEngine;

public class ItemEnchant_GemBtn_Click : MonoBehaviour 
{
	ItemEnchantManager.ITEMENCHANT_TYPE		EnchantType;
	bool									m_bOffVisible		= true;

    void OnClick()
	{
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
        // m_bOffVisible starts true, so clicks only play the sound until a caller clears it; types
        // other than normal enchant and jewel reset do nothing further.
        if (m_bOffVisible == false)
        {
            switch (EnchantType)
            {
                case ItemEnchantManager.ITEMENCHANT_TYPE.NORMAL_ENCHANT:
                    ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORAML_ENCHANT_GEMBTN_CLICK, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
                break;
                case ItemEnchantManager.ITEMENCHANT_TYPE.JEWEL_RESET:
                    ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.JEWEL_RESET_BTN_CLICK, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE); // 보석에서 보석 리셋. 버튼 누를때. 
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
