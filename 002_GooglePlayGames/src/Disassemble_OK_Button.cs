/*
 * Plays a click sound and sends DISASSEMBLE_READY, and the manager's stored step decides what that
 * confirms or closes.
 */
using UnityEngine;

public class Disassemble_OK_Button : MonoBehaviour 
{
    private void OnClick()
    {
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
        
        Disassemble_Manager.instance.ProcessDisassemble(Disassemble_Manager.DISASSEMBLE_STEP.DISASSEMBLE_READY);
    }
}
