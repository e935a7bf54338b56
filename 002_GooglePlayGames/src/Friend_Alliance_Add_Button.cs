using UnityEngine;

/// <summary>
/// "Add" of a user's info popup: the info popup gives way to the question whether to ask the user
/// to be an ally (a friend); its OK sends the friend request (PopupOK FRIEND_ALLIANCE_ADD).
/// </summary>
public class Friend_Alliance_Add_Button : MonoBehaviour
{
	private FriendManager.Friend_Detail_Info m_FriendInfo = new FriendManager.Friend_Detail_Info();

	void OnClick()
	{
		if (m_FriendInfo.iUserId <= 0)
			return;

		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONOK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		Ui_Link.instance.Destroy_Popup_Card();
		FriendManager.instance.Set_Friend_Alliance_Add_Delete(m_FriendInfo, IsAdd());

		Popup_UI_Controller.instance.SetlongStaticNumber(m_FriendInfo.iUserId);
		Popup_UI_Controller.instance.SetModeStyle(IsAdd() ? Popup_UI_Controller.Popup_Mode_Style.FRIEND_ALLIANCE_ADD : Popup_UI_Controller.Popup_Mode_Style.FRIEND_ALLIANCE_DELETE);
		Popup_UI_Controller.instance.SetViewButtonMode(Popup_UI_Controller.Button_Mode.TWO_BUTTON_OK_CANCEL);
		Popup_UI_Controller.instance.SetPopupBackStyle(Popup_UI_Controller.POPUPBACKSTYLE.TWOBUTTON);
	}

	/// <summary>
	/// True for the add question, false for the delete one.
	/// </summary>
	protected virtual bool IsAdd()
	{
		return true;
	}

	public void SetFriendUserID(FriendManager.Friend_Detail_Info FriendInfo)
	{
		m_FriendInfo = FriendInfo;
	}
}
