/*
 * Clickable arena friend slot: callers store a friend hero's info and an equip flag, and a click
 * plays the menu sound and passes both to Total_Scroll_Manager.Set_Arena_Friend_Setting.
 */
using UnityEngine;

public class Friend_Arena_Equip_Controller : MonoBehaviour {

    private FriendManager.TotalFriendHeroInfo m_Friend_Hero_Info = new FriendManager.TotalFriendHeroInfo();
    /// <summary>
    /// Defaults to false until Setting_Equip_Flag is called.
    /// </summary>
    bool bFriend_Equip;
	void OnClick()
	{
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
        Total_Scroll_Manager.instance.Set_Arena_Friend_Setting(m_Friend_Hero_Info, bFriend_Equip);
	}

	public void SetTotalUnitInfo(FriendManager.TotalFriendHeroInfo HeroInfo)
	{
		m_Friend_Hero_Info = HeroInfo;
	}
	public FriendManager.TotalFriendHeroInfo GetTotalFriendHeroInfo()
	{
		return m_Friend_Hero_Info;
	}

    public void Setting_Equip_Flag(bool flag)
    {
        bFriend_Equip = flag;
    }
}
