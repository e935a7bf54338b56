/*
 * Asks the server for an arena's rank reward and handles its reply. The component is a scene-wide
 * singleton that survives scene loads. Take_Rank_Reward_PacketSendMessage queues the request and
 * stores the arena id in m_iArenaId. ReceiveMessage later reads that id to pick the popup, so a
 * second send before the reply arrives changes which popup the first reply opens.
 */
using UnityEngine;

/// <summary>
/// Takes an arena's rank reward for last week and tells the player the rank it was for.
/// </summary>
public class Take_Rank_Reward_Packet : MonoBehaviour {
	#region Singleton:Take_Rank_Reward_Packet
	private static Take_Rank_Reward_Packet s_Instance=null;
	/// <summary>
	/// Looks for an existing component in the scene first, and builds a new GameObject carrying one
	/// only when none is found.
	/// </summary>
	public static Take_Rank_Reward_Packet instance{get{
			if(Take_Rank_Reward_Packet.s_Instance==null){
				Take_Rank_Reward_Packet.s_Instance=FindObjectOfType(typeof(Take_Rank_Reward_Packet)) as Take_Rank_Reward_Packet;
				if (Take_Rank_Reward_Packet.s_Instance==null)
				{
					GameObject obj = new GameObject("Take_Rank_Reward_Packet");
					Take_Rank_Reward_Packet.s_Instance=obj.AddComponent(typeof(Take_Rank_Reward_Packet)) as Take_Rank_Reward_Packet;
				}
			}
			return Take_Rank_Reward_Packet.s_Instance;
		}}
	void OnApplicationQuit(){
		// Clearing the cached reference at quit makes any later getter call search again rather
		// than return the old object.
		Take_Rank_Reward_Packet.s_Instance=null;
	}
	#endregion

	void Awake(){
		// Kept across scene loads, so a reply processed after a scene change still reaches this
		// component.
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// Arena ids of the two ranked arenas.
	/// </summary>
	const int TAREN_ARENA_ID = 1;
	const int LORENSIA_ARENA_ID = 2;

	/// <summary>
	/// The arena of the last request sent; ReceivePacket carries no arena field, so this is the
	/// only way the reply's popup is chosen.
	/// </summary>
	int m_iArenaId;

	class SendPacket
	{
		public long iCommandTime;
		public int iArenaId;
	}

	public void Take_Rank_Reward_PacketSendMessage(int iArenaId)
	{
		SendPacket Msgpkt = new SendPacket();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		Msgpkt.iArenaId = iArenaId;
		m_iArenaId = iArenaId;
		// Without POST the request goes out as a JSON string; with POST the packet object itself
		// is handed over.
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize(Msgpkt);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.TAKE_RANK_REWARD, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.TAKE_RANK_REWARD, Msgpkt);
		}
	}

	class ReceivePacket
	{
		public int iErrorCode;
		public int iRank;
		public UserManager.UserDto user = new UserManager.UserDto();
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		if (Msgpkt.iErrorCode == 0) {
			UserManager.instance.UserInfoValue = Msgpkt.user;
			// Arena 1 shows the Taren popup and arena 2 the Lorensia popup; any other id still
			// replaces the user data but shows no popup.
			if(m_iArenaId == TAREN_ARENA_ID)
				Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.RANKINGREWARD_TAREN, Msgpkt.iRank);
			else if(m_iArenaId == LORENSIA_ARENA_ID)
				Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.RANKINGREWARD_LORENSIA, Msgpkt.iRank);
		}else{
			SysComManager.instance.ViewErrorCheck(Msgpkt.iErrorCode);
		}
	}
}
