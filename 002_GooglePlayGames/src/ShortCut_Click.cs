/*
 * On click, plays the menu sound on the main channel, then calls the shortcut level-up.
 */
using UnityEngine;

public class ShortCut_Click : MonoBehaviour {
	

	public void OnClick() {
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		ShortCut_Controller.instance.CallShortCutLevelUp();
	}
}
