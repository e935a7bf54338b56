/*
 * Toggle button for the enchant list's sort setting, stored in PlayerPrefs under "ItemEnchantSort"
 * as 1 or 0. Awake reads the stored value, defaulting to 1 (on), and passes it to the status
 * indicator and the enchant manager. Each click flips the flag, saves it, and asks the manager to
 * re-sort the list for the current enchant type.
 */
using UnityEngine;

public class ItemEnchantSort_Btn : MonoBehaviour 
{
    public GameObject m_ObjSortStatus;

    bool m_bSort = true;

    void Awake()
    {
        // Any stored value other than 1 counts as off.
        if (PlayerPrefs.GetInt("ItemEnchantSort", 1) == 1)
            m_bSort = true;
        else
            m_bSort = false;

        m_ObjSortStatus.SetActive(m_bSort);
        ItemEnchantManager.instance.SetSort(m_bSort);
    }

    void OnClick()
    {
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
        SetSortBtn();

        // SetSortBtn runs first, so the manager already holds the new flag when sorting is
        // requested; other enchant types only get the toggle.
        if (ItemEnchantManager.instance.GetEnchantType() == ItemEnchantManager.ITEMENCHANT_TYPE.NORMAL_ENCHANT)
            ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.ETC_ITEM_SORTING, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);
        else if (ItemEnchantManager.instance.GetEnchantType() == ItemEnchantManager.ITEMENCHANT_TYPE.JEWEL_ENCHANT || ItemEnchantManager.instance.GetEnchantType() == ItemEnchantManager.ITEMENCHANT_TYPE.JEWEL_RESET)
            ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.ETC_JEWEL_SORTING, null, Tutorial_ItemEnchant.ITEMENCHANT_TOUCHSTEP.NONE, Tutorial_ItemEnchant.JEWELENCHANT_TOUCHSTEP.NONE);

    }

    void SetSortBtn()
    {
        m_bSort = !m_bSort;
        ItemEnchantManager.instance.SetSort(m_bSort);
        
        if (m_bSort)
        {
            PlayerPrefs.SetInt("ItemEnchantSort", 1);
            m_ObjSortStatus.SetActive(true);
        }
        else
        {
            PlayerPrefs.SetInt("ItemEnchantSort", 0);
            m_ObjSortStatus.SetActive(false);
        }

        
    }
}
