using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Singleton keeping the post box the server sent, split into the presents tab and the messages
/// tab (friend requests, mail type 1), and the tab on screen.
/// </summary>
public class MailManager : MonoBehaviour
{
	public enum POST_TAB
	{
		POST_PRESENT,
		POST_MESSAGE,
	}

	/// <summary>
	/// One mail; iMailType picks its log text (szParam fills it) and reward is what a present gives.
	/// iReceiveTime is server seconds.
	/// </summary>
	public class MailDto
	{
		public long iMailId;
		public int iMailType;
		public long iFromUserId;
		public long iFromUserHubUid;
		public int iFromUserInflowType;
		public string szFromUserCountry;
		public string szNickname = string.Empty;
		public long iReceiveTime;
		public string szParam = string.Empty;
		public TreasureManager.RewardDto reward = new TreasureManager.RewardDto();
	}

	/// <summary>
	/// One action on one mail (MailFucPacket.MAIL_FUNC_TYPE).
	/// </summary>
	public class MailFunction
	{
		public int iMailFunctionType;
		public long iMailId;
	}

	const int MAIL_TYPE_FRIEND_REQUEST = 1;

	List<MailDto> m_listPresentMail = new List<MailDto>();
	List<MailDto> m_listPostMail = new List<MailDto>();
	POST_TAB m_ePostTab = POST_TAB.POST_PRESENT;
	GameObject m_objPostFrame = null;

	#region Singleton:MailManager
	private static MailManager s_Instance=null;
	public static MailManager instance{get{
			if(MailManager.s_Instance==null){
				MailManager.s_Instance=FindObjectOfType(typeof(MailManager)) as MailManager;
				if (MailManager.s_Instance==null)
				{
					GameObject obj = new GameObject("MailManager");
					MailManager.s_Instance=obj.AddComponent(typeof(MailManager)) as MailManager;
				}
			}
			return MailManager.s_Instance;
		}}
	void OnApplicationQuit(){
		MailManager.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// Replaces the post box with the server's mail list, keeping its order in each tab.
	/// </summary>
	public void SetMailList(List<MailDto> listMail)
	{
		MailClear();
		foreach (MailDto mail in listMail)
		{
			if (mail.iMailType == MAIL_TYPE_FRIEND_REQUEST)
				m_listPostMail.Add(mail);
			else
				m_listPresentMail.Add(mail);
		}
	}

	public void MailClear()
	{
		m_listPresentMail.Clear();
		m_listPostMail.Clear();
	}

	public List<MailDto> GetPresentMailList()
	{
		return m_listPresentMail;
	}

	public List<MailDto> GetPostMailList()
	{
		return m_listPostMail;
	}

	public void SetPostTab(POST_TAB ePostTab)
	{
		m_ePostTab = ePostTab;
	}

	public POST_TAB GetPostTab()
	{
		return m_ePostTab;
	}

	/// <summary>
	/// Opens the post box frame (Ui_Link's m_Post_Frame) over the bar frame, after clearing the
	/// cards on screen. It is a card of Ui_Link, so Destroy_Card closes it again.
	/// </summary>
	public void ViewPostFrame()
	{
		Ui_Link.instance.Destroy_Card();
		Total_Scroll_Manager.instance.Destroy_Card();

		GameObject post_Frame = Ui_Link.instance.m_Post_Frame;
		m_objPostFrame = Instantiate(post_Frame, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
		m_objPostFrame.transform.parent = Ui_Link.instance.m_Bar_Frame.transform;
		m_objPostFrame.transform.localPosition = post_Frame.transform.localPosition;
		m_objPostFrame.transform.localScale = post_Frame.transform.localScale;
		Ui_Link.instance.Set_Card(m_objPostFrame);
	}

	/// <summary>
	/// The open post box frame; null before the first ViewPostFrame or once it was destroyed.
	/// </summary>
	public GameObject GetPostFrame()
	{
		return m_objPostFrame;
	}
}
