/*
 * Holds the friend-screen state as one persistent Unity component and drives the friend UI built
 * from prefabs that Ui_Link provides. Setters from other code store the friend list, recommended
 * users, invite data, rewards and the slot-purchase offer. The view methods instantiate frames and
 * then walk every child Transform, switching objects on or off and filling labels by object name.
 * ViewFriendFrame_New must run first, because ViewFriend_Scroll and the button helpers read
 * m_Friend_Frame and m_Friend_Back_Frame, and each tab redraw is gated by a loading flag that
 * SetFriendScorllLoadingFlag re-arms. GetTotalFriendHeroList merges usable friends and adventurers
 * into one ally list bounded by the friend slot number.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

public class FriendManager : MonoBehaviour
{
	/// <summary>
	/// Working friend list. SetFriendList refills this same object instead of replacing it, so a
	/// reference taken from GetFriendList keeps seeing later updates; GetTotalFriendHeroList also
	/// sorts it in place.
	/// </summary>
	public List<FriendManager.FriendDto> m_Friend_list = new List<FriendManager.FriendDto>();

	/// <summary>
	/// Tab last drawn by ViewFriend_Scroll, read back through GetFriendTab; before the first redraw
	/// it holds the enum default TAB_1_MY_FRIEND.
	/// </summary>
	private FriendManager.FRIEND_TAB_NEW m_Friend_Tab;

	/// <summary>
	/// Gate for ViewFriend_Scroll: a true value lets exactly one redraw run, which sets it false,
	/// and only SetFriendScorllLoadingFlag(true) allows the next one.
	/// </summary>
	private bool m_Friend_Scroll_Loading = true;

	/// <summary>
	/// Find popup made by Set_Friend_Find_Popup as a child of m_Friend_Frame; each tab redraw
	/// destroys it.
	/// </summary>
	private GameObject m_Friend_Find_Frame;

	/// <summary>
	/// Second frame built next to m_Friend_Frame in ViewFriendFrame_New; ViewFriend_Scroll reads
	/// its children with no null check, so it must exist before any redraw.
	/// </summary>
	private GameObject m_Friend_Back_Frame;

	/// <summary>
	/// Last single search result, replaced by reference through SetSearchFriendInfo.
	/// </summary>
	public FriendManager.SearchUserDto m_SearchUser_Info = new FriendManager.SearchUserDto();

	/// <summary>
	/// Recommended users; SetRecomFriendList stores the caller's list itself, so DeleteRecomFriend
	/// edits that same list.
	/// </summary>
	public List<FriendManager.SearchUserDto> m_RecomFriend = new List<FriendManager.SearchUserDto>();

	/// <summary>
	/// Invite counter shown on the invite tab's "_info_invite" label.
	/// </summary>
	public FriendManager.InviteDto m_invite = new FriendManager.InviteDto();

	public List<FriendManager.InviteRewardDto> m_invitedReward_list = new List<FriendManager.InviteRewardDto>();

	public List<FriendManager.InviteFriendDto> m_invitedFriend_list = new List<FriendManager.InviteFriendDto>();

	public List<TreasureManager.RewardDto> m_reward_list = new List<TreasureManager.RewardDto>();

	/// <summary>
	/// Stored and returned by reference through SetInviteSuccessList and GetInviteSuccessList.
	/// </summary>
	public List<InvFriendPacket.InviteInfo> m_invite_Success_list = new List<InvFriendPacket.InviteInfo>();

	/// <summary>
	/// Social users currently ticked on the invite tab, keyed by strSocialUID; SetAddFriendCheck
	/// toggles entries and each tab redraw empties it.
	/// </summary>
	public List<DRATADEXHub2Manager.FriendDataInfo> m_AddCheckFriendList = new List<DRATADEXHub2Manager.FriendDataInfo>();

	public bool m_bLoading;

	/// <summary>
	/// Invite label and button below are cached by ViewFriendFrame_New and recoloured by
	/// SetAddFriendCheck to show whether any user is ticked.
	/// </summary>
	private GameObject m_Friend_Invite_Text;

	private GameObject m_Friend_Invite_Button;

	/// <summary>
	/// Order used by GetTotalFriendHeroList: true lists friends before adventurers, false lists
	/// adventurers first.
	/// </summary>
	private bool m_bFriend_Sorting = true;

	/// <summary>
	/// Offer for extra friend slots; while it is null every slot-max method falls back to its
	/// default (false, 0, empty string, or no purchase).
	/// </summary>
	private CashManager.CashProductDto m_FriendSlotMaxAddDto;

	public GameObject m_Post_Frame;

	private ArmyManager.EnemyDto m_stEnemyUserInfo = new ArmyManager.EnemyDto();

	private GameObject m_Friend_Frame;

	/// <summary>
	/// Cache behind the instance property.
	/// </summary>
	private static FriendManager s_Instance = null;

	/// <summary>
	/// Flag only stored and returned here; Awake resets it to false.
	/// </summary>
	private bool m_bViewRankAniFlag;

	/// <summary>
	/// Lazy singleton: the first access looks for an existing FriendManager in the loaded scenes,
	/// and only when none is found creates a new GameObject carrying one; the result is cached in
	/// s_Instance.
	/// </summary>
	public static FriendManager instance
	{
		get
		{
			if (FriendManager.s_Instance == null)
			{
				FriendManager.s_Instance = (UnityEngine.Object.FindObjectOfType(typeof(FriendManager)) as FriendManager);
				if (FriendManager.s_Instance == null)
				{
					GameObject gameObject = new GameObject("FriendManager");
					FriendManager.s_Instance = (gameObject.AddComponent(typeof(FriendManager)) as FriendManager);
				}
			}
			return FriendManager.s_Instance;
		}
	}

	/// <summary>
	/// Drops the cached reference on quit so a later access does a fresh lookup instead of
	/// returning an object Unity is tearing down.
	/// </summary>
	private void OnApplicationQuit()
	{
		FriendManager.s_Instance = null;
	}

	private void Awake()
	{
		// Keeps this object across scene loads, so the friend data set here outlives scene
		// changes.
		UnityEngine.Object.DontDestroyOnLoad(this);
		this.m_bViewRankAniFlag = false;
	}

	public void SetEnemyUserInfo(ArmyManager.EnemyDto stEnemyUserInfo)
	{
		this.m_stEnemyUserInfo = stEnemyUserInfo;
	}

	public ArmyManager.EnemyDto GetEnemyUserInfo()
	{
		return this.m_stEnemyUserInfo;
	}

	public GameObject GetFriendFindFrame()
	{
		return this.m_Friend_Find_Frame;
	}

	public FriendManager.FRIEND_TAB_NEW GetFriendTab()
	{
		return this.m_Friend_Tab;
	}

	/// <summary>
	/// Copies the entries into the existing list rather than keeping the argument, so a caller may
	/// reuse or change its own list afterwards. An empty argument leaves the list empty; a null
	/// argument throws in the foreach.
	/// </summary>
	public void SetFriendList(List<FriendManager.FriendDto> listFriendInfo)
	{
		this.m_Friend_list.Clear();
		foreach (FriendManager.FriendDto current in listFriendInfo)
		{
			this.m_Friend_list.Add(current);
		}
	}

	public List<FriendManager.FriendDto> GetFriendList()
	{
		return this.m_Friend_list;
	}

	/// <summary>
	/// Linear scan that matches on iUserId and removes the matching entry by index.
	/// </summary>
	public void RemoveFriend(long UserID)
	{
		for (int i = 0; i < this.m_Friend_list.Count; i++)
		{
			if (this.m_Friend_list[i].iUserId == UserID)
			{
				this.m_Friend_list.RemoveAt(i);
			}
		}
	}

	public void SetFriendListClear()
	{
		this.m_Friend_list.Clear();
	}

	/// <summary>
	/// Restores the search area's idle look: shows the "Label(Find_Text)" hint and hides
	/// "Search_Friend_Card", the reverse of Set_Search_Friend_Info_View. Passing true to
	/// GetComponentsInChildren also finds inactive children, which is needed to switch hidden
	/// objects back on. Nothing happens before the friend frame is built.
	/// </summary>
	public void SearchFriendReset()
	{
		if (this.m_Friend_Frame != null)
		{
			Transform[] componentsInChildren = this.m_Friend_Frame.GetComponentsInChildren<Transform>(true);
			Transform[] array = componentsInChildren;
			for (int i = 0; i < array.Length; i++)
			{
				Transform transform = array[i];
				if (transform.name == "Label(Find_Text)")
				{
					transform.gameObject.SetActive(true);
				}
				if (transform.name == "Search_Friend_Card")
				{
					transform.gameObject.SetActive(false);
				}
			}
		}
	}

	public void SetViewRankAniFlag(bool bViewRankAniFlag)
	{
		this.m_bViewRankAniFlag = bViewRankAniFlag;
	}

	public bool GetViewRankAniFlag()
	{
		return this.m_bViewRankAniFlag;
	}

	/// <summary>
	/// Replaces each stored friend whose iUserId matches an entry in friendInfo with that incoming
	/// object. Users not already in the list are not added, and when friendInfo holds the same id
	/// twice the later entry wins because the inner loop keeps overwriting.
	/// </summary>
	public void SetPresentTimeSetting(List<FriendManager.FriendDto> friendInfo)
	{
		for (int i = 0; i < this.m_Friend_list.Count; i++)
		{
			for (int j = 0; j < friendInfo.Count; j++)
			{
				if (this.m_Friend_list[i].iUserId == friendInfo[j].iUserId)
				{
					this.m_Friend_list[i] = friendInfo[j];
				}
			}
		}
	}

	public void SetMyPresentSetting(bool bPresentFlag)
	{
	}

    /// <summary>
    /// Shows one search result: hides the hint, shows the card, writes the nickname and applies the
    /// localized font, and loads the avatar from hub_uid and iInflowType. The card name is matched
    /// by two checks, one activating it and one handing the DTO to its Friend_Add_Button.
    /// </summary>
    public void Set_Search_Friend_Info_View(FriendManager.SearchUserDto searchUser)
    {
        if (this.m_Friend_Frame != null)
        {
            Transform[] componentsInChildren = this.m_Friend_Frame.GetComponentsInChildren<Transform>(true);
            Transform[] array = componentsInChildren;
            for (int i = 0; i < array.Length; i++)
            {
                Transform transform = array[i];
                if (transform.name == "Label(Find_Text)")
                {
                    transform.gameObject.SetActive(false);
                }
                if (transform.name == "Search_Friend_Card")
                {
                    transform.gameObject.SetActive(true);
                }
                if (transform.name == "Search_id")
                {
                    transform.GetComponent<UILabel>().text = searchUser.szNickname;
                    LocalizeManager.instance.SetLaocalizeFont(transform.gameObject);
                }
                if (transform.name == "Search_User")
                {
                    ImageStreamManager.instance.SetFriendImage(transform.gameObject, searchUser.hub_uid, searchUser.iInflowType);
                }
                if (transform.name == "Search_Friend_Card")
                {
                    transform.GetComponent<Friend_Add_Button>().SetFriendInfo(searchUser);
                }
            }
        }
    }

	/// <summary>
	/// Writes "count/slots" into the "_text(Alliance)" label, with the friend count taken as the
	/// list size minus one; for example 11 entries and iFriendSlotNumber 20 show "10/20".
	/// </summary>
	public void ViewFriend_Count()
	{
		if (this.m_Friend_Frame != null)
		{
			Transform[] componentsInChildren = this.m_Friend_Frame.GetComponentsInChildren<Transform>(true);
			Transform[] array = componentsInChildren;
			for (int i = 0; i < array.Length; i++)
			{
				Transform transform = array[i];
				if (transform.name == "_text(Alliance)")
				{
					int num = FriendManager.instance.GetFriendList().Count - 1;
					transform.GetComponent<UILabel>().text = num.ToString() + "/" + UserManager.instance.UserInfoValue.iFriendSlotNumber.ToString();
				}
			}
		}
	}

	/// <summary>
	/// Redraws the friend frame for one tab. It runs only when the frame exists and the loading
	/// flag is set, and clears the flag first so repeated calls are ignored until something re-arms
	/// it. Three passes over child objects set tab-specific visibility, title colours and texts,
	/// and the back frame's tip; then the find popup is destroyed, the invite checklist is cleared,
	/// and the tab's content is built.
	/// </summary>
	public void ViewFriend_Scroll(FriendManager.FRIEND_TAB_NEW FriendTab)
	{
		if (this.m_Friend_Frame != null && this.m_Friend_Scroll_Loading)
		{
			this.m_Friend_Scroll_Loading = false;
			// Existing scroll cards are destroyed before any tab rebuilds its content.
			Total_Scroll_Manager.instance.Destroy_Card();
			if (FriendTab == FriendManager.FRIEND_TAB_NEW.TAB_1_MY_FRIEND)
			{
				this.ViewFriend_Count();
			}
			Transform[] componentsInChildren = this.m_Friend_Frame.GetComponentsInChildren<Transform>(true);
			Transform[] array = componentsInChildren;
			for (int i = 0; i < array.Length; i++)
			{
				Transform transform = array[i];
				// The "count" object is visible only on the my-friend tab, which is also the only
				// tab that refreshes it through ViewFriend_Count.
				if (transform.name == "count")
				{
					if (FriendTab == FriendManager.FRIEND_TAB_NEW.TAB_1_MY_FRIEND)
					{
						transform.gameObject.SetActive(true);
					}
					else
					{
						transform.gameObject.SetActive(false);
					}
				}
				if (transform.name == "_invite_Text")
				{
					LocalizeManager.instance.SetLocalTextKey(transform.gameObject, String_Define.T_String.TB_SOCIAL_FRIEND_REQUEST, new object[0]);
				}
				if (transform.name == "info_login")
				{
					transform.gameObject.SetActive(false);
				}
				// The "info" placeholder shows only when the friend list is empty, whatever tab is
				// drawn.
				if (transform.name == "info")
				{
					if (FriendManager.instance.GetFriendList().Count == 0)
					{
						transform.gameObject.SetActive(true);
					}
					else
					{
						transform.gameObject.SetActive(false);
					}
				}
				// Each tab shows exactly one of the z_back1 to z_back4 backgrounds, the one whose
				// number matches its enum position.
				if (FriendTab == FriendManager.FRIEND_TAB_NEW.TAB_1_MY_FRIEND)
				{
					if (transform.name == "z_back1")
					{
						transform.gameObject.SetActive(true);
					}
					if (transform.name == "z_back2")
					{
						transform.gameObject.SetActive(false);
					}
					if (transform.name == "z_back3")
					{
						transform.gameObject.SetActive(false);
					}
					if (transform.name == "z_back4")
					{
						transform.gameObject.SetActive(false);
					}
				}
				else if (FriendTab == FriendManager.FRIEND_TAB_NEW.TAB_2_INVITE_FRIEND)
				{
					if (transform.name == "_info_invite")
					{
						transform.GetComponent<UILabel>().text = FriendManager.instance.GetFriendInviteCount().iInviteCount.ToString();
					}
					if (transform.name == "z_back1")
					{
						transform.gameObject.SetActive(false);
					}
					if (transform.name == "z_back2")
					{
						transform.gameObject.SetActive(true);
					}
					if (transform.name == "z_back3")
					{
						transform.gameObject.SetActive(false);
					}
					if (transform.name == "z_back4")
					{
						transform.gameObject.SetActive(false);
					}
				}
				else if (FriendTab == FriendManager.FRIEND_TAB_NEW.TAB_3_FIND_FRIEND)
				{
					if (transform.name == "z_back1")
					{
						transform.gameObject.SetActive(false);
					}
					if (transform.name == "z_back2")
					{
						transform.gameObject.SetActive(false);
					}
					if (transform.name == "z_back3")
					{
						transform.gameObject.SetActive(true);
					}
					if (transform.name == "z_back4")
					{
						transform.gameObject.SetActive(false);
					}
				}
				else if (FriendTab == FriendManager.FRIEND_TAB_NEW.TAB_4_OPTION)
				{
					if (transform.name == "z_back1")
					{
						transform.gameObject.SetActive(false);
					}
					if (transform.name == "z_back2")
					{
						transform.gameObject.SetActive(false);
					}
					if (transform.name == "z_back3")
					{
						transform.gameObject.SetActive(false);
					}
					if (transform.name == "z_back4")
					{
						transform.gameObject.SetActive(true);
					}
				}
			}
			// The tab is recorded after the visibility pass and before content is built, so
			// GetFriendTab already reports the new tab while the content code runs.
			this.m_Friend_Tab = FriendTab;
			Ui_Link.instance.m_Scroll_Main_Frame.SetActive(true);
			// Highlight colour for the selected tab title; the other three titles are set to white
			// in the pass below.
			Color green = new Color(0.54f, 0.89f, 0f, 1f);
			Transform[] componentsInChildren2 = this.m_Friend_Frame.GetComponentsInChildren<Transform>(true);
			Transform[] array2 = componentsInChildren2;
			for (int j = 0; j < array2.Length; j++)
			{
				Transform transform2 = array2[j];
				// "Have_Not_Friend" is only hidden here, on the find tab; other tabs leave it as
				// it was.
				if (FriendTab == FriendManager.FRIEND_TAB_NEW.TAB_3_FIND_FRIEND && transform2.name == "Have_Not_Friend")
				{
					transform2.gameObject.SetActive(false);
				}
				if (transform2.name == "_Title1")
				{
					LocalizeManager.instance.SetLocalTextKey(transform2.gameObject, String_Define.T_String.TB_SUB_SOCIAL_FRIEND, new object[0]);
					if (FriendTab == FriendManager.FRIEND_TAB_NEW.TAB_1_MY_FRIEND)
					{
						transform2.GetComponent<UILabel>().color = green;
					}
					else
					{
						transform2.GetComponent<UILabel>().color = Color.white;
					}
				}
				if (transform2.name == "_Title2")
				{
					LocalizeManager.instance.SetLocalTextKey(transform2.gameObject, String_Define.T_String.TB_SOCIAL_FRIEND_ADD, new object[0]);
					if (FriendTab == FriendManager.FRIEND_TAB_NEW.TAB_2_INVITE_FRIEND)
					{
						transform2.GetComponent<UILabel>().color = green;
					}
					else
					{
						transform2.GetComponent<UILabel>().color = Color.white;
					}
				}
				if (transform2.name == "_Title3")
				{
					LocalizeManager.instance.SetLocalTextKey(transform2.gameObject, String_Define.T_String.TB_SOCIAL_FRIEDN_SEARCH, new object[0]);
					if (FriendTab == FriendManager.FRIEND_TAB_NEW.TAB_3_FIND_FRIEND)
					{
						transform2.GetComponent<UILabel>().color = green;
					}
					else
					{
						transform2.GetComponent<UILabel>().color = Color.white;
					}
				}
				if (transform2.name == "_Title4")
				{
					if (FriendTab == FriendManager.FRIEND_TAB_NEW.TAB_4_OPTION)
					{
						transform2.GetComponent<UILabel>().color = green;
					}
					else
					{
						transform2.GetComponent<UILabel>().color = Color.white;
					}
				}
				// Both this label and the back frame's "_info_tip" insert m_iFacebookLoginBonus as
				// the text argument.
				if (transform2.name == "_result_gem")
				{
					LocalizeManager.instance.SetLocalTextKey(transform2.gameObject, String_Define.T_String.TB_POPUP_REWARD_TEXT, new object[]
					{
						SettingManager.instance.m_iFacebookLoginBonus.ToString()
					});
				}
			}
			Transform[] componentsInChildren3 = this.m_Friend_Back_Frame.GetComponentsInChildren<Transform>(true);
			Transform[] array3 = componentsInChildren3;
			for (int k = 0; k < array3.Length; k++)
			{
				Transform transform3 = array3[k];
				if (transform3.name == "_info_tip")
				{
					LocalizeManager.instance.SetLocalTextKey(transform3.gameObject, String_Define.T_String.TB_FRIEND_TIP_FACEBOOK, new object[]
					{
						SettingManager.instance.m_iFacebookLoginBonus.ToString()
					});
				}
			}
			// Unity destroys the object at the end of the frame and the field keeps its reference;
			// afterwards Unity's == null comparison treats it as null.
			if (this.m_Friend_Find_Frame != null)
			{
				UnityEngine.Object.Destroy(this.m_Friend_Find_Frame.gameObject);
			}
			// Ticked invite users are dropped on every tab change, so a selection never carries
			// over to another tab.
			this.ClearCheckFriendList();
			// The my-friend tab builds the friend list scroll and sets the VIEW_FRIEND game state.
			// The invite tab hides the add button and either starts the hub friend coroutine or
			// builds the invite scroll directly. The find tab requests recommended users through
			// RecomFriendPacket, and the option tab re-arms the loading flag itself.
			if (FriendTab == FriendManager.FRIEND_TAB_NEW.TAB_1_MY_FRIEND)
			{
				Game_Ui_Controller.instance.Reset_Friend_Scroll();
				Total_Scroll_Manager.instance.Create_Friend_List_Scroll_Frame();
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_FRIEND);
				this.SetFriendAddBtnUI(true);
				this.SetFaceBookRewardUI(true);
			}
			else if (FriendTab == FriendManager.FRIEND_TAB_NEW.TAB_2_INVITE_FRIEND)
			{
				Game_Ui_Controller.instance.Reset_Friend_Scroll();
				this.SetFriendAddBtnUI(false);
				if (SettingManager.instance.m_eDRATADEXHub == SettingManager.SWITCH.ON)
				{
					// The coroutine runs on this component, so it is tied to this persistent
					// object rather than to the friend frame.
					base.StartCoroutine(DRATADEXHub2Manager.instance.GetAllOtherFriendListSchedule());
				}
				else
				{
					Total_Scroll_Manager.instance.Create_Friend_Invite_Scroll_Frame();
				}
			}
			else if (FriendTab == FriendManager.FRIEND_TAB_NEW.TAB_3_FIND_FRIEND)
			{
				this.SetFriendAddBtnUI(true);
				this.SetFaceBookRewardUI(true);
				RecomFriendPacket.instance.RecomFriendPacketSendMessage();
			}
			else if (FriendTab == FriendManager.FRIEND_TAB_NEW.TAB_4_OPTION)
			{
				this.SetFriendAddBtnUI(true);
				this.SetFriendScorllLoadingFlag(true);
				this.SetFaceBookRewardUI(true);
			}
		}
	}

	/// <summary>
	/// Hides every "bt_login" child of the friend frame and refreshes the add-friend button through
	/// SetFriendAddBtnUI(true) once per child visited. It expects m_Friend_Frame to exist.
	/// </summary>
	public void SetFaceBookRewardUI(bool bViewFaceBookRewardUI)
	{
		Transform[] componentsInChildren = this.m_Friend_Frame.GetComponentsInChildren<Transform>(true);
		Transform[] array = componentsInChildren;
		for (int i = 0; i < array.Length; i++)
		{
			Transform transform = array[i];
			if (transform.name == "bt_login")
			{
				transform.gameObject.SetActive(false);
			}
			this.SetFriendAddBtnUI(true);
		}
	}

	/// <summary>
	/// Sets the add-friend button, its "color" child and its localized text. The button follows
	/// _Visible only while CheckBuySlotMaxPossible reports room to buy more slots; otherwise it is
	/// hidden whatever is passed. Expects m_Friend_Frame to exist.
	/// </summary>
	public void SetFriendAddBtnUI(bool _Visible)
	{
		Transform[] componentsInChildren = this.m_Friend_Frame.GetComponentsInChildren<Transform>(true);
		Transform[] array = componentsInChildren;
		for (int i = 0; i < array.Length; i++)
		{
			Transform transform = array[i];
			if (transform.name == "bt_add_friend")
			{
				if (FriendManager.instance.CheckBuySlotMaxPossible())
				{
					transform.gameObject.SetActive(_Visible);
				}
				else
				{
					transform.gameObject.SetActive(false);
				}
			}
			if (transform.name == "color")
			{
				transform.gameObject.SetActive(true);
			}
			if (transform.name == "_bt_friend_add_text")
			{
				LocalizeManager.instance.SetLocalTextKey(transform.gameObject, String_Define.T_String.TB_FRIENDADDBTN_TEXT, new object[0]);
			}
		}
	}

	/// <summary>
	/// Re-arms ViewFriend_Scroll so its next call redraws.
	/// </summary>
	public void SetFriendScorllLoadingFlag(bool flag)
	{
		this.m_Friend_Scroll_Loading = flag;
	}

	/// <summary>
	/// Builds the friend screen: clears both card managers, instantiates the friend frame and the
	/// back frame under the bar frame, and registers each with Ui_Link.Set_Card. The invite button
	/// and its text are cached and given the grey-and-black look that SetAddFriendCheck uses for an
	/// empty selection. Must run before ViewFriend_Scroll, Set_Friend_Find_Popup or the button
	/// helpers.
	/// </summary>
	public void ViewFriendFrame_New()
	{
		Ui_Link.instance.Destroy_Card();
		Total_Scroll_Manager.instance.Destroy_Card();
		GameObject bar_Frame = Ui_Link.instance.m_Bar_Frame;
		GameObject friend_Frame_New = Ui_Link.instance.m_Friend_Frame_New;
		this.m_Friend_Frame = (UnityEngine.Object.Instantiate(friend_Frame_New, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject);
		// Setting transform.parent keeps the world transform, so the prefab's local position and
		// scale are copied back right after re-parenting; the same pattern is repeated for every
		// instantiated prefab in this class.
		this.m_Friend_Frame.transform.parent = bar_Frame.transform;
		this.m_Friend_Frame.transform.localPosition = friend_Frame_New.gameObject.transform.localPosition;
		this.m_Friend_Frame.transform.localScale = friend_Frame_New.gameObject.transform.localScale;
		Ui_Link.instance.Set_Card(this.m_Friend_Frame);
		Transform[] componentsInChildren = this.m_Friend_Frame.GetComponentsInChildren<Transform>(true);
		Transform[] array = componentsInChildren;
		for (int i = 0; i < array.Length; i++)
		{
			Transform transform = array[i];
			if (transform.name == "_invite_back")
			{
				this.m_Friend_Invite_Button = transform.gameObject;
				this.m_Friend_Invite_Button.GetComponent<UISlicedSprite>().color = new Color(0.5f, 0.5f, 0.5f);
			}
			if (transform.name == "_invite_Text")
			{
				this.m_Friend_Invite_Text = transform.gameObject;
				this.m_Friend_Invite_Text.GetComponent<UILabel>().color = new Color(0f, 0f, 0f);
			}
		}
		GameObject friend_Back_Frame = Ui_Link.instance.m_Friend_Back_Frame;
		this.m_Friend_Back_Frame = (UnityEngine.Object.Instantiate(friend_Back_Frame, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject);
		this.m_Friend_Back_Frame.transform.parent = bar_Frame.transform;
		this.m_Friend_Back_Frame.transform.localPosition = friend_Back_Frame.gameObject.transform.localPosition;
		this.m_Friend_Back_Frame.transform.localScale = friend_Back_Frame.gameObject.transform.localScale;
		Ui_Link.instance.Set_Card(this.m_Friend_Back_Frame);
	}

	public GameObject FriendFrame_New()
	{
		return this.m_Friend_Frame;
	}

	/// <summary>
	/// Builds the present popup under the popup frame and hides its info, profile and unit
	/// sections. The info text is formatted with the friend's nickname and the manage table's
	/// iFriendGift, and "_present" shows that amount with a plus sign, e.g. iFriendGift 10 gives
	/// "+10". GetComponentsInChildren is called without true here, so only active children are
	/// searched.
	/// </summary>
	public void Set_Friend_Present_Popup(FriendManager.FriendDto FriendInfo)
	{
		GameObject popup_Frame = Ui_Link.instance.m_Popup_Frame;
		GameObject popup_Present_Frame = Ui_Link.instance.m_Popup_Present_Frame;
		GameObject gameObject = UnityEngine.Object.Instantiate(popup_Present_Frame, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
		gameObject.transform.parent = popup_Frame.gameObject.transform;
		gameObject.transform.localPosition = popup_Present_Frame.gameObject.transform.localPosition;
		gameObject.transform.localScale = popup_Present_Frame.gameObject.transform.localScale;
		Transform[] componentsInChildren = gameObject.GetComponentsInChildren<Transform>();
		Transform[] array = componentsInChildren;
		for (int i = 0; i < array.Length; i++)
		{
			Transform transform = array[i];
			if (transform.name == "1_info")
			{
				transform.gameObject.SetActive(false);
			}
			if (transform.name == "0_profile_friend")
			{
				transform.gameObject.SetActive(false);
			}
			if (transform.name == "1_profile")
			{
				transform.gameObject.SetActive(false);
			}
			if (transform.name == "2_unit")
			{
				transform.gameObject.SetActive(false);
			}
			if (transform.name == "Label_(info)")
			{
				LocalizeManager.instance.SetLocalTextKey(transform.gameObject, String_Define.T_String.TB_FRIEND_PRESENT_TEXT, new object[]
				{
					FriendInfo.szNickname,
					TableManager.instance.GetManageTable().iFriendGift
				});
			}
			if (transform.name == "_present")
			{
				transform.GetComponent<UILabel>().text = "+" + TableManager.instance.GetManageTable().iFriendGift.ToString();
			}
			if (transform.name == "_title")
			{
				LocalizeManager.instance.SetLocalTextKey(transform.gameObject, String_Define.T_String.TB_FRIEND_PRESENT_TEXT_TITLE, new object[0]);
			}
		}
		Ui_Link.instance.Set_Popup_Card(gameObject);
	}

	/// <summary>
	/// Creates the find popup as a child of m_Friend_Frame, so the friend frame must already exist.
	/// It registers the popup as a card, sets the hint text and builds the recommended-friend
	/// scroll inside it; the next tab redraw destroys it.
	/// </summary>
	public void Set_Friend_Find_Popup()
	{
		GameObject friend_Find_Frame = Ui_Link.instance.m_Friend_Find_Frame;
		this.m_Friend_Find_Frame = (UnityEngine.Object.Instantiate(friend_Find_Frame, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject);
		this.m_Friend_Find_Frame.transform.parent = this.m_Friend_Frame.gameObject.transform;
		this.m_Friend_Find_Frame.transform.localPosition = friend_Find_Frame.gameObject.transform.localPosition;
		this.m_Friend_Find_Frame.transform.localScale = friend_Find_Frame.gameObject.transform.localScale;
		Ui_Link.instance.Set_Card(this.m_Friend_Find_Frame);
		Transform[] componentsInChildren = this.m_Friend_Find_Frame.GetComponentsInChildren<Transform>(true);
		Transform[] array = componentsInChildren;
		for (int i = 0; i < array.Length; i++)
		{
			Transform transform = array[i];
			if (transform.name == "Label(Find_Text)")
			{
				LocalizeManager.instance.SetLocalTextKey(transform.gameObject, String_Define.T_String.TB_FRIEND_FIND_TEXT, new object[0]);
			}
		}
		Total_Scroll_Manager.instance.Create_Recom_Friend_Scroll_Frame(this.m_Friend_Find_Frame);
	}

	/// <summary>
	/// Stores the caller's list by reference, with no copy.
	/// </summary>
	public void SetRecomFriendList(List<FriendManager.SearchUserDto> searchUser_list)
	{
		this.m_RecomFriend = searchUser_list;
	}

	public void SetSearchFriendInfo(FriendManager.SearchUserDto searchUser_list)
	{
		this.m_SearchUser_Info = searchUser_list;
	}

	public List<FriendManager.SearchUserDto> GetRecomFriendList()
	{
		return this.m_RecomFriend;
	}

	public FriendManager.SearchUserDto GetSearchFriendInfo()
	{
		return this.m_SearchUser_Info;
	}

	/// <summary>
	/// Same index-based scan as RemoveFriend, applied to the recommended list.
	/// </summary>
	public void DeleteRecomFriend(long UserID)
	{
		for (int i = 0; i < this.m_RecomFriend.Count; i++)
		{
			if (this.m_RecomFriend[i].iUserId == UserID)
			{
				this.m_RecomFriend.RemoveAt(i);
			}
		}
	}

    /// <summary>
    /// Coroutine, so its body runs only when started with StartCoroutine. Ids of zero or less build
    /// nothing. With the hub switch on it waits one frame before building. The popup prefab is
    /// loaded from Resources on each call and filled by Friend_Info_Popup.ViewFriendInfo, then
    /// registered with the two-button back style.
    /// </summary>
    public IEnumerator Set_Friend_UserInfo_Popup(FriendManager.Friend_Detail_Info friendInfo, bool bViewRanking)
    {
        if (friendInfo.iUserId > 0L)
        {
            if (SettingManager.instance.m_eDRATADEXHub == SettingManager.SWITCH.ON)
            {
                yield return null;
            }

            GameObject Popup_Frame = Ui_Link.instance.m_Popup_Frame;
            GameObject IconImg = Resources.Load("Prefab/UI_Prefrb/[POPUP]Popup/Popup/Popup_Friend") as GameObject;
            GameObject objImg = UnityEngine.Object.Instantiate(IconImg, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
            objImg.transform.parent = Popup_Frame.gameObject.transform;
            objImg.transform.localPosition = IconImg.gameObject.transform.localPosition;
            objImg.transform.localScale = IconImg.gameObject.transform.localScale;

            var component = objImg.gameObject.GetComponent<Friend_Info_Popup>();
            component.ViewFriendInfo(friendInfo, bViewRanking);

            Ui_Link.instance.Set_Popup_Card(objImg);
            Popup_UI_Controller.instance.SetPopupBackStyle(Popup_UI_Controller.POPUPBACKSTYLE.TWOBUTTON);
        }
    }

    /// <summary>
    /// Builds the add or remove confirmation from the same popup prefab by toggling its sections by
    /// name: warning and profile are shown; info, present, inventory and class are hidden. A hero
    /// card built from UnitInfo goes into "2_unit". AddFlag picks the join text, otherwise the
    /// leave text formatted with the nickname; ids of zero or less build nothing.
    /// </summary>
    public void Set_Friend_Alliance_Add_Delete(FriendManager.Friend_Detail_Info friendInfo, bool AddFlag)
    {
        if (friendInfo.iUserId > 0L)
        {
            GameObject popup_Frame = Ui_Link.instance.m_Popup_Frame;
            GameObject gameObject = Resources.Load("Prefab/UI_Prefrb/[POPUP]Popup/Popup/Popup_Friend") as GameObject;
            GameObject gameObject2 = UnityEngine.Object.Instantiate(gameObject, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
            gameObject2.transform.parent = popup_Frame.gameObject.transform;
            gameObject2.transform.localPosition = gameObject.gameObject.transform.localPosition;
            gameObject2.transform.localScale = gameObject.gameObject.transform.localScale;
            Transform[] componentsInChildren = gameObject2.GetComponentsInChildren<Transform>(true);
            Transform[] array = componentsInChildren;
            for (int i = 0; i < array.Length; i++)
            {
                Transform transform = array[i];
                if (transform.name == "1_info")
                {
                    transform.gameObject.SetActive(false);
                }
                if (transform.name == "2_warning")
                {
                    transform.gameObject.SetActive(true);
                }
                if (transform.name == "0_profile_friend")
                {
                    transform.gameObject.SetActive(false);
                }
                if (transform.name == "1_profile")
                {
                    transform.gameObject.SetActive(true);
                }
                if (transform.name == "3_present")
                {
                    transform.gameObject.SetActive(false);
                }
                if (transform.name == "1_inven")
                {
                    transform.gameObject.SetActive(false);
                }
                if (transform.name == "User_1")
                {
                    ImageStreamManager.instance.SetFriendImage(transform.gameObject, friendInfo.hub_uid, friendInfo.iInflowType);
                }
                if (transform.name == "Label(name)")
                {
                    transform.GetComponent<UILabel>().text = friendInfo.szNickname;
                    LocalizeManager.instance.SetLaocalizeFont(transform.gameObject);
                }
                if (transform.name == "Label(class)")
                {
                    transform.gameObject.SetActive(false);
                }
                if (transform.name == "2_unit")
                {
                    transform.gameObject.SetActive(true);
                    // A fresh hero card is loaded and instantiated under the unit slot on each
                    // call.
                    GameObject original = Resources.Load("Prefab/UI/Card_Prefab/[Card]43_Hero_(fix)") as GameObject;
                    GameObject gameObject3 = UnityEngine.Object.Instantiate(original, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
                    gameObject3.transform.parent = transform;
                    gameObject3.transform.localPosition = original.gameObject.transform.localPosition;
                    gameObject3.transform.localScale = original.gameObject.transform.localScale;
                    ArmyManager.UnitDto unitInfo = friendInfo.UnitInfo;
                    gameObject3.GetComponent<Hero_Card>().SetBattleHeroInfo(unitInfo, true, string.Empty, 0L, 0);
                }
                if (transform.name == "Label(info)")
                {
                    LocalizeManager.instance.SetLocalTextKey(transform.gameObject, String_Define.T_String.TB_POPUP_FRIEND_DELETE_SUBJECT, new object[0]);
                }
                if (transform.name == "Label(info)2")
                {
                    if (AddFlag)
                        LocalizeManager.instance.SetLocalTextKey(transform.gameObject, String_Define.T_String.TB_ALLIANCE_HELP_USER_JOIN, new object[0]);
                    else
                        LocalizeManager.instance.SetLocalTextKey(transform.gameObject, String_Define.T_String.TB_ALLIANCE_USER_OUT, new object[]{friendInfo.szNickname});
                }
                if (transform.name == "_tip")
                {
                    LocalizeManager.instance.SetLocalTextKey(transform.gameObject, String_Define.T_String.TB_FREIND_INFO_TIP, new object[0]);
                }
            }
            Ui_Link.instance.Set_Popup_Card(gameObject2);
        }
    }

	/// <summary>
	/// Builds the ally list. Both source lists are sorted in place, so their callers see the new
	/// order. A friend is included only if it is not the owner entry and the command time is past
	/// its iUseOffExpireDate; adventurers are added only while the list is shorter than
	/// iFriendSlotNumber. With 5 slots, 3 usable friends and 4 adventurers, friends-first yields 3
	/// friends plus 2 adventurers, while adventurers-first yields 4 adventurers plus all 3 friends,
	/// because friends appended last are not capped.
	/// </summary>
	public List<FriendManager.TotalFriendHeroInfo> GetTotalFriendHeroList()
	{
		bool friendSorting = FriendManager.instance.GetFriendSorting();
		List<FriendManager.TotalFriendHeroInfo> list = new List<FriendManager.TotalFriendHeroInfo>();
		if (friendSorting)
		{
			List<FriendManager.FriendDto> friendList = FriendManager.instance.GetFriendList();
			friendList.Sort(SortingManager.instance.FriendSort);
			List<ArmyManager.AdventurerDto> adventurerList = ArmyManager.instance.GetAdventurerList();
			adventurerList.Sort(SortingManager.instance.AdvenFriendSort);
			foreach (FriendManager.FriendDto current in friendList)
			{
				if (!current.bOwner)
				{
					// Strictly positive difference required: command time 1000 with expiry 900
					// gives 100 and the friend is included; equal values give 0 and the friend is
					// skipped.
					long num = UserManager.instance.GetCommandTime() - current.iUseOffExpireDate;
					if (num > 0L)
					{
						FriendManager.TotalFriendHeroInfo totalFriendHeroInfo = new FriendManager.TotalFriendHeroInfo();
						totalFriendHeroInfo.m_Unit_Type = ArmyManager.UNIT_ALLY_TYPE.FRIEND;
						totalFriendHeroInfo.m_FriendList = current;
						list.Add(totalFriendHeroInfo);
					}
				}
			}
			foreach (ArmyManager.AdventurerDto current2 in adventurerList)
			{
				if (list.Count < UserManager.instance.UserInfoValue.iFriendSlotNumber)
				{
					FriendManager.TotalFriendHeroInfo totalFriendHeroInfo2 = new FriendManager.TotalFriendHeroInfo();
					totalFriendHeroInfo2.m_Unit_Type = ArmyManager.UNIT_ALLY_TYPE.ADVENTURE;
					totalFriendHeroInfo2.m_AdventurerList = current2;
					list.Add(totalFriendHeroInfo2);
				}
			}
		}
		else
		{
			List<FriendManager.FriendDto> friendList2 = FriendManager.instance.GetFriendList();
			friendList2.Sort(SortingManager.instance.FriendSort);
			List<ArmyManager.AdventurerDto> adventurerList2 = ArmyManager.instance.GetAdventurerList();
			adventurerList2.Sort(SortingManager.instance.AdvenFriendSort);
			foreach (ArmyManager.AdventurerDto current3 in adventurerList2)
			{
				if (list.Count < UserManager.instance.UserInfoValue.iFriendSlotNumber)
				{
					FriendManager.TotalFriendHeroInfo totalFriendHeroInfo3 = new FriendManager.TotalFriendHeroInfo();
					totalFriendHeroInfo3.m_Unit_Type = ArmyManager.UNIT_ALLY_TYPE.ADVENTURE;
					totalFriendHeroInfo3.m_AdventurerList = current3;
					list.Add(totalFriendHeroInfo3);
				}
			}
			foreach (FriendManager.FriendDto current4 in friendList2)
			{
				if (!current4.bOwner)
				{
					long num2 = UserManager.instance.GetCommandTime() - current4.iUseOffExpireDate;
					if (num2 > 0L)
					{
						FriendManager.TotalFriendHeroInfo totalFriendHeroInfo4 = new FriendManager.TotalFriendHeroInfo();
						totalFriendHeroInfo4.m_Unit_Type = ArmyManager.UNIT_ALLY_TYPE.FRIEND;
						totalFriendHeroInfo4.m_FriendList = current4;
						list.Add(totalFriendHeroInfo4);
					}
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Both invite values are stored by reference; GetFriendInviteCount and GetInviteRewardList
	/// return them as given.
	/// </summary>
	public void SetInviteInfo(FriendManager.InviteDto invite, List<FriendManager.InviteRewardDto> inviteReward_list)
	{
		this.m_invite = invite;
		this.m_invitedReward_list = inviteReward_list;
	}

	public void SetInviteSuccessRewardInfo(List<TreasureManager.RewardDto> reward_list)
	{
		this.m_reward_list = reward_list;
	}

	public List<TreasureManager.RewardDto> GetInviteSuccessRewardList()
	{
		return this.m_reward_list;
	}

	public FriendManager.InviteDto GetFriendInviteCount()
	{
		return this.m_invite;
	}

	public List<FriendManager.InviteRewardDto> GetInviteRewardList()
	{
		return this.m_invitedReward_list;
	}

	public void SetInviteFriendList(List<FriendManager.InviteFriendDto> invitedFriend_list)
	{
		this.m_invitedFriend_list = invitedFriend_list;
	}

	public List<FriendManager.InviteFriendDto> GetFriendInviteList()
	{
		return this.m_invitedFriend_list;
	}

	public void SetInviteSuccessList(List<InvFriendPacket.InviteInfo> listInviteInfo)
	{
		this.m_invite_Success_list = listInviteInfo;
	}

	public List<InvFriendPacket.InviteInfo> GetInviteSuccessList()
	{
		return this.m_invite_Success_list;
	}

	/// <summary>
	/// Turns each ticked user into an InviteFriendDto carrying only strSocialUID, so iInviteType
	/// keeps its first enum value and the expiry stays 0. The entries are appended without checking
	/// for uids already in the list, and the checklist is then emptied.
	/// </summary>
	public void SetInviteFriendPlusList()
	{
		List<DRATADEXHub2Manager.FriendDataInfo> addCheckFriendList = FriendManager.instance.GetAddCheckFriendList();
		for (int i = 0; i < addCheckFriendList.Count; i++)
		{
			FriendManager.InviteFriendDto inviteFriendDto = new FriendManager.InviteFriendDto();
			inviteFriendDto.szInviteFriendUid = addCheckFriendList[i].strSocialUID;
			this.m_invitedFriend_list.Add(inviteFriendDto);
		}
		FriendManager.instance.ClearCheckFriendList();
	}

	/// <summary>
	/// Toggles a user in the checklist by strSocialUID: a present entry is removed (if several
	/// match, the last matching index is removed), otherwise the user is added. It then recolours
	/// the invite button, green with white text while at least one user is ticked and grey with
	/// black text when none are. Returns true when the user was added and false when removed.
	/// </summary>
	public bool SetAddFriendCheck(DRATADEXHub2Manager.FriendDataInfo UserInfo)
	{
		int num = 0;
		bool flag = false;
		for (int i = 0; i < this.m_AddCheckFriendList.Count; i++)
		{
			if (this.m_AddCheckFriendList[i].strSocialUID == UserInfo.strSocialUID)
			{
				num = i;
				flag = true;
			}
		}
		if (flag)
		{
			this.m_AddCheckFriendList.RemoveAt(num);
		}
		else
		{
			this.m_AddCheckFriendList.Add(UserInfo);
		}
		if (this.m_AddCheckFriendList.Count > 0)
		{
			if (this.m_Friend_Invite_Button != null)
			{
				this.m_Friend_Invite_Button.GetComponent<UISlicedSprite>().color = new Color(0f, 1f, 0.007f);
			}
			if (this.m_Friend_Invite_Text != null)
			{
				this.m_Friend_Invite_Text.GetComponent<UILabel>().color = new Color(1f, 1f, 1f);
			}
		}
		else
		{
			if (this.m_Friend_Invite_Button != null)
			{
				this.m_Friend_Invite_Button.GetComponent<UISlicedSprite>().color = new Color(0.5f, 0.5f, 0.5f);
			}
			if (this.m_Friend_Invite_Text != null)
			{
				this.m_Friend_Invite_Text.GetComponent<UILabel>().color = new Color(0f, 0f, 0f);
			}
		}
		return !flag;
	}

	public List<DRATADEXHub2Manager.FriendDataInfo> GetAddCheckFriendList()
	{
		return this.m_AddCheckFriendList;
	}

	public void ClearCheckFriendList()
	{
		this.m_AddCheckFriendList.Clear();
	}

	public void SetFriendSorting(bool bSorting)
	{
		this.m_bFriend_Sorting = bSorting;
	}

	public bool GetFriendSorting()
	{
		return this.m_bFriend_Sorting;
	}

	public void SetFriedSlotMaxDto(CashManager.CashProductDto _FriendSlotMaxAddDto)
	{
		this.m_FriendSlotMaxAddDto = _FriendSlotMaxAddDto;
	}

	/// <summary>
	/// True only when an offer exists and the friend list already fills the slots, e.g. 20 entries
	/// with 20 slots gives true and 19 gives false.
	/// </summary>
	public bool GetFriendSlotMaxShow()
	{
		return this.m_FriendSlotMaxAddDto != null && FriendManager.instance.GetFriendList().Count >= UserManager.instance.UserInfoValue.iFriendSlotNumber;
	}

	/// <summary>
	/// Gem price of the slot offer, or 0 when no offer is set.
	/// </summary>
	public int GetFriendSlotMaxGemCost()
	{
		if (this.m_FriendSlotMaxAddDto != null)
		{
			return this.m_FriendSlotMaxAddDto.iRealBuyGem;
		}
		return 0;
	}

	/// <summary>
	/// Checks the gem balance locally before sending the purchase packet with the product id and
	/// price; a short balance opens the gem shortage popup, and no offer means nothing happens.
	/// </summary>
	public void BuyFriendSlotMaxItem()
	{
		if (this.m_FriendSlotMaxAddDto != null)
		{
			if (UserManager.instance.UserInfoValue.iUserGem >= this.m_FriendSlotMaxAddDto.iRealBuyGem)
			{
				BuyGemPodPacket.instance.BuyGemPodSendMessage(this.m_FriendSlotMaxAddDto.iStaticCashProductId, this.m_FriendSlotMaxAddDto.iRealBuyGem);
			}
			else
			{
				Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE, 0);
			}
		}
	}

	/// <summary>
	/// Looks up the offer's item name by static item id, returning an empty string when there is no
	/// offer or no matching table row.
	/// </summary>
	public string GetFriendSlotMaxItemName()
	{
		if (this.m_FriendSlotMaxAddDto != null)
		{
			UseItemTable useItemTableOnStaticId = TableManager.instance.GetUseItemTableOnStaticId(this.m_FriendSlotMaxAddDto.iStaticItemId);
			if (useItemTableOnStaticId != null)
			{
				return useItemTableOnStaticId.szName;
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// The buyable ceiling is iInstant * iRealGiveFriendSlot + m_iMaxFriendCnt, and buying is
	/// possible only while that ceiling is above the current slot count. For example 2 * 5 + 30 =
	/// 40 against 35 slots gives true, against 40 slots false.
	/// </summary>
	public bool CheckBuySlotMaxPossible()
	{
		if (this.m_FriendSlotMaxAddDto != null)
		{
			int num = this.m_FriendSlotMaxAddDto.iInstant * this.m_FriendSlotMaxAddDto.iRealGiveFriendSlot + SettingManager.instance.m_iMaxFriendCnt;
			if (num > UserManager.instance.UserInfoValue.iFriendSlotNumber)
			{
				return true;
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// Searched or recommended user; hub_uid and iInflowType feed the avatar lookup, and the DTO is
	/// handed to Friend_Add_Button on the search card.
	/// </summary>
	public class SearchUserDto
	{
		public long iUserId;

		public int iInflowType;

		public long hub_uid;

		public string szNickname;

		public string szCountry;

		public int iUserLevel;

		public int iWinCount;

		public int iLoseCount;

		public bool bFriend;
	}

	/// <summary>
	/// Friend entry. GetTotalFriendHeroList skips bOwner entries and compares iUseOffExpireDate
	/// against the command time; SetPresentTimeSetting swaps whole entries matched by iUserId.
	/// </summary>
	public class FriendDto
	{
		public long iUserId;

		public int iInflowType;

		public long hub_uid;

		public string szNickname;

		public string szCountry;

		public int iUserLevel;

		public int iLastLoginDateTime;

		public long iUseOffExpireDate;

		public long iBattleOffExpireDate;

		public long iGiftOffExpireDate;

		public ArmyManager.UnitDto unit = new ArmyManager.UnitDto();

		public int iTrophy;

		public bool bOwner;
	}

	public class InviteDto
	{
		public int iInviteCount;
	}

	/// <summary>
	/// Built by SetInviteFriendPlusList with only szInviteFriendUid filled in.
	/// </summary>
	public class InviteFriendDto
	{
		public FriendManager.InviteType iInviteType;

		public string szInviteFriendUid;

		public long iInviteOffExpireDate;
	}

	public class InviteRewardDto
	{
		public int iInviteCount;

		public TreasureManager.RewardDto reward = new TreasureManager.RewardDto();
	}

	public class BattleSocialPointDto
	{
		public int iFriendBattleCount;

		public int iFriendBattleWinCount;

		public int iFriendBattleLoseCount;

		public int iUsedCount;

		public int iFriendshipPoint;

		public int iTrophy;
	}

	/// <summary>
	/// Input to both friend popups, which build nothing unless iUserId is above zero; UnitInfo
	/// feeds the hero card in the add or remove popup.
	/// </summary>
	public class Friend_Detail_Info
	{
		public long iUserId;

		public int iUserLevel;

		public int iInflowType;

		public long hub_uid;

		public string szNickname = string.Empty;

		public string szCountry = string.Empty;

		public ArmyManager.UnitDto UnitInfo = new ArmyManager.UnitDto();

		public int iHighestWinningPointInArena;

		public int iWinCountInArena;

		public int iLoseCountInArena;

		public bool bFriend;

		public long lMailID;

		public List<BattleManager.EnemyItemDto> enemyItem_list = new List<BattleManager.EnemyItemDto>();

		public List<RankingManager.UserArenaRanking> userRanking_list = new List<RankingManager.UserArenaRanking>();
	}

	/// <summary>
	/// One slot of the ally list: m_Unit_Type says which of the two DTO fields was set from real
	/// data, while the other keeps its freshly constructed default object.
	/// </summary>
	public class TotalFriendHeroInfo
	{
		public ArmyManager.UNIT_ALLY_TYPE m_Unit_Type;

		public FriendManager.FriendDto m_FriendList = new FriendManager.FriendDto();

		public ArmyManager.AdventurerDto m_AdventurerList = new ArmyManager.AdventurerDto();
	}

	public enum Friend_Tab
	{
		ALLIANCE_1_TAB,
		FRIEND_2_TAB,
		BATTLE_LOG_3_TAB,
		POST_4_TAB
	}

	/// <summary>
	/// Enum order matches the number suffixes of the z_back and _Title objects that
	/// ViewFriend_Scroll toggles for each tab.
	/// </summary>
	public enum FRIEND_TAB_NEW
	{
		TAB_1_MY_FRIEND,
		TAB_2_INVITE_FRIEND,
		TAB_3_FIND_FRIEND,
		TAB_4_OPTION
	}

	/// <summary>
	/// hub is the first value, so it is what a new InviteFriendDto holds until set otherwise.
	/// </summary>
	public enum InviteType
	{
		hub,
		facebook,
		sms,
		kakao
	}
}
