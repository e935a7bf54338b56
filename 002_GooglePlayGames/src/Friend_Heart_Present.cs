/*
 * Keeps the friend record passed to SetFriendInfo; a click only plays the menu sound effect.
 */
using UnityEngine;

public class Friend_Heart_Present : MonoBehaviour
{
    FriendManager.FriendDto FriendInfo;
	void OnClick()
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay (Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
	}

    public void SetFriendInfo(FriendManager.FriendDto info)
    {
        FriendInfo = info;
    }
}
