/*
 * Sends the command time and the refresh choice. On success the reply's user record replaces
 * UserManager's, and the product list goes to QuestManager.Sub_Quest_Setting. The quest scroll is
 * rebuilt only when RefreshMode(true) was set beforehand, so a load made without that flag changes
 * data only. Requests go as JSON text, or on the POST transport as the packet object.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Loads the products of the sub-quest shop, optionally as a paid refresh for new ones. While the
/// shop is open (RefreshMode true) the reply redraws it.
/// </summary>
public class SearchQuestPacket : MonoBehaviour {
	#region Singleton:SearchQuestPacket
	private static SearchQuestPacket s_Instance=null;
	public static SearchQuestPacket instance{get{
			if(SearchQuestPacket.s_Instance==null){
				SearchQuestPacket.s_Instance=FindObjectOfType(typeof(SearchQuestPacket)) as SearchQuestPacket;
				if (SearchQuestPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("SearchQuestPacket");
					SearchQuestPacket.s_Instance=obj.AddComponent(typeof(SearchQuestPacket)) as SearchQuestPacket;
				}
			}
			return SearchQuestPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		SearchQuestPacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// Nothing in this class resets it after a reply; each reply reads whatever value was set last.
	/// </summary>
	bool m_bRefreshMode = false;

	public void RefreshMode(bool bRefreshMode)
	{
		m_bRefreshMode = bRefreshMode;
	}

	class SendPacket
	{
		public long iCommandTime;
		public bool bRefresh;
	}

	/// <summary>
	/// bRefresh: new products for SettingManager.m_iSubQuestRefreshGem gems.
	/// </summary>
	public void SearchQuestSendMessage(bool bRefresh)
	{
		SendPacket Msgpkt = new SendPacket();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		Msgpkt.bRefresh = bRefresh;
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize(Msgpkt);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.SEARCH_SUB_QUEST_PRODUCT, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.SEARCH_SUB_QUEST_PRODUCT, Msgpkt);
		}
	}

	class ReceivePacket
	{
		public int iErrorCode;
		public UserManager.UserDto user = new UserManager.UserDto();
		public List<QuestManager.QuestProductDto> questProduct_list = new List<QuestManager.QuestProductDto>();
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		if (Msgpkt.iErrorCode == 0) {
			UserManager.instance.UserInfoValue = Msgpkt.user;
			QuestManager.instance.Sub_Quest_Setting(Msgpkt.questProduct_list);
			if(m_bRefreshMode)
			{
				// Existing cards are destroyed first, so the new frame is built from the updated
				// product list alone.
				Total_Scroll_Manager.instance.Destroy_Card();
				Total_Scroll_Manager.instance.Create_Quest_Scroll_Frame();
			}
		}else{
			SysComManager.instance.ViewErrorCheck(Msgpkt.iErrorCode);
		}
	}
}
