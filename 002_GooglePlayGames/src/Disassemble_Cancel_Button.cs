/*
 * Closes the disassemble popup: it plays the cancel sound, then asks the manager to run the close
 * step with no item or reward.
 */
using UnityEngine;

public class Disassemble_Cancel_Button : MonoBehaviour {

	public void OnClick () {
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
        Disassemble_Manager.instance.ProcessDisassemble(Disassemble_Manager.DISASSEMBLE_STEP.DISASSEMBLE_CLOSE, null, null);
	}
}
