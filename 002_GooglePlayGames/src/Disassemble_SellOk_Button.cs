/*
 * Holds the item set through SetItemInfo and, on click, plays a sound and sends it with
 * DISASSEMBLE_SELL_INIT. If SetItemInfo was never called, null is sent.
 */
using UnityEngine;

public class Disassemble_SellOk_Button : MonoBehaviour 
{
    private ItemManager.ItemDto m_ItemInfo;

    private void OnClick()
    {
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
        
        Disassemble_Manager.instance.ProcessDisassemble(Disassemble_Manager.DISASSEMBLE_STEP.DISASSEMBLE_SELL_INIT, m_ItemInfo);
    }

    public void SetItemInfo(ItemManager.ItemDto _ItemInfo)
    {
        m_ItemInfo = _ItemInfo;
    }
}
