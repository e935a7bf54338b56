/*
 * Holds one friend hero record and, on click while m_Battle_Finish_Flag is true, plays the menu
 * sound and passes that record to Total_Scroll_Manager.Set_Setting_Friend.
 */
using UnityEngine;

public class Alliance_Select_Controller : MonoBehaviour {
	
	/// <summary>
	/// Starts true; Set_Battle_Finish_Flag(false) makes clicks do nothing until it is set back to
	/// true.
	/// </summary>
	private bool m_Battle_Finish_Flag 							= true;
	private FriendManager.TotalFriendHeroInfo m_Friend_Hero_Info = new FriendManager.TotalFriendHeroInfo();
	
	void OnClick () {
		if(m_Battle_Finish_Flag == true){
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
	
	public void Set_Battle_Finish_Flag(bool Flag){
		m_Battle_Finish_Flag = Flag;	
	}
}
