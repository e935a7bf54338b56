using UnityEngine;

/// <summary>
/// Closes the hero info popup of the hero collection.
/// </summary>
public class Collection_Popup_Close_Button : MonoBehaviour
{
	public void OnClick()
	{
		AndroidBackBtnManager.instance.SetBtnIdxInit();
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		HeroCollectionManager.instance.Destroy_Hero_Info();
	}
}
