/*
 * Switches a banner area between a game promotion and a cooling-off notice based on the device
 * language, and routes clicks to an external page. Awake runs once per object. OnClick is shared
 * by several objects and branches on which object it sits on.
 */
using UnityEngine;

public class CoolingOffBanner : MonoBehaviour {

    public GameObject coolingOffText;
    public GameObject coolingOffButton;
    public GameObject coolingOffBackground;
    public GameObject gameBanner;

	// Use this for initialization
	void Awake ()
    {
        // SystemLanguage.ToString() gives the enum member name, so only a Korean system language
        // swaps the promo banner for the notice, button and background. Other languages keep the
        // scene's inspector state.
        if (Application.systemLanguage.ToString().Equals("Korean"))
        {
            gameBanner.SetActive(false);
            coolingOffText.SetActive(true);
            coolingOffButton.SetActive(true);
            coolingOffBackground.SetActive(true);
        }
	}
	
    public void OnClick ()
    {
        // The same component may sit on several objects. Clicks on objects other than the button
        // or banner, such as the text or background, do nothing.
        if (this.gameObject == coolingOffButton)
        {
            Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
            // Opens a fixed external page through the system's URL handler.
            Application.OpenURL("http://terms.example/terms/policy/view/M31");
        }
        else if(this.gameObject == gameBanner)
        {
            Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.golfgame.android");
        }
    }
}
