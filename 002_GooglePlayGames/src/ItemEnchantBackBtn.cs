/*
 * Handles the enchant back button. It resets the back-button index, plays a sound, and asks the
 * enchant manager to move to ETC_DESTORY_ITEM_ENCHANT.
 */
using UnityEngine;

public class ItemEnchantBackBtn : MonoBehaviour {
    public void OnClick()
    {
        AndroidBackBtnManager.instance.SetBtnIdxInit();
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

        ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.ETC_DESTORY_ITEM_ENCHANT);
    }
}
