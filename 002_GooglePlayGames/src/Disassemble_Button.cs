/*
 * Sends a disassemble lock request carrying the item info stored on this button and the step
 * chosen in the inspector. Set_Disassemble_Info must be called before a click, or null is sent.
 */
using UnityEngine;

public class Disassemble_Button : MonoBehaviour {

    private object m_Info = null;
    public Disassemble_Manager.DISASSEMBLE_STEP DisassembleType;

    void OnClick()
    {
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
        // The request goes through the lock packet path rather than calling the disassemble
        // manager directly.
        ItemLockPacket.instance.ItemLockPacketSendMessage(ItemLockPacket.LOCKFUNCTION_TYPE.DISASSEMBLE_TYPE, m_Info, DisassembleType);
    }

    public void Set_Disassemble_Info(object _Info)
    {
        m_Info = _Info;
    }
}
