/*
 * Clickable friend hero slot: callers store a friend hero's info, and a click plays the menu sound
 * and passes it to Total_Scroll_Manager.Set_Setting_Friend, but only while the battle-finish flag
 * is true.
 */
using UnityEngine;

public class Friend_Equip_Controller : MonoBehaviour {
	private FriendManager.TotalFriendHeroInfo m_Friend_Hero_Info = new FriendManager.TotalFriendHeroInfo();
    /// <summary>
    /// Starts true, so clicks work until Set_Battle_Finish_Flag(false) blocks them.
    /// </summary>
    bool m_Battle_Finish_Flag = true;
	void OnClick()
	{
        if (m_Battle_Finish_Flag)
        {
            Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
            Total_Scroll_Manager.instance.Set_Setting_Friend(m_Friend_Hero_Info);
        }
	}

	public void SetTotalUnitInfo(FriendManager.TotalFriendHeroInfo HeroInfo)
	{
		m_Friend_Hero_Info = HeroInfo;
	}
	public FriendManager.TotalFriendHeroInfo GetTotalFriendHeroInfo()
	{
		return m_Friend_Hero_Info;
	}

    public void Set_Battle_Finish_Flag(bool Flag)
    {
        m_Battle_Finish_Flag = Flag;
    }
}
