/*
 * Plays the menu sound and then shows the system error view with the CLIENT_TEMP_DEV code on every
 * click.
 */
using UnityEngine;

public class Friend_SMS_Button : MonoBehaviour
{
    void OnClick()
    {
	Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
	SysComManager.instance.ViewErrorCheck((int)SysComManager.SYSTEM_ERROR.CLIENT_TEMP_DEV);
    }
}
