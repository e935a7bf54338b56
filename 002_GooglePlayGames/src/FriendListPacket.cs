using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

/// <summary>
/// Reloads the friend list; for a battle's ally choice (bAdventurer) also the adventurers, the
/// other users who may join as allies.
/// </summary>
public class FriendListPacket : MonoBehaviour {
	#region Singleton:FriendListPacket
	private static FriendListPacket s_Instance=null;
	public static FriendListPacket instance{get{
			if(FriendListPacket.s_Instance==null){
				FriendListPacket.s_Instance=FindObjectOfType(typeof(FriendListPacket)) as FriendListPacket;
				if (FriendListPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("FriendListPacket");
					FriendListPacket.s_Instance=obj.AddComponent(typeof(FriendListPacket)) as FriendListPacket;
				}
			}
			return FriendListPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		FriendListPacket.s_Instance=null;
	}
	#endregion

	private bool m_bReceiveSuccessFlag = false;

	void Awake(){
		DontDestroyOnLoad(this);
		m_bReceiveSuccessFlag = false;
	}

	public bool GetReceiveSuccessFlag()
	{
		return m_bReceiveSuccessFlag;
	}

	private sealed class SendPacket
	{
		public long iCommandTime = 0;
		public bool bAdventurer = false;
	}

	private sealed class ReceivePacket
	{
		public int iErrorCode = 0;
		public string szErrorMsg = string.Empty;
		public List<FriendManager.FriendDto> friend_list = new List<FriendManager.FriendDto>();
		public List<ArmyManager.AdventurerDto> adventurer_list = new List<ArmyManager.AdventurerDto>();
	}

	public void FriendListPacketSendMessage(bool bAdventurer)
	{
		SendPacket sendData = new SendPacket();
		sendData.iCommandTime = UserManager.instance.GetCommandTime();
		sendData.bAdventurer = bAdventurer;

		if(SettingManager.instance.GetPostUse() == false)
		{
			string jsonString = JsonWriter.Serialize(sendData);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.FRIEND_LIST, jsonString);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.FRIEND_LIST, sendData);
		}

		m_bReceiveSuccessFlag = false;
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

		if(receivePacket.iErrorCode == 0)
		{
			FriendManager.instance.SetFriendList(receivePacket.friend_list);
			ArmyManager.instance.SetAdventurerList(receivePacket.adventurer_list);
			m_bReceiveSuccessFlag = true;

			// A story team setting already open shows the allies that came.
			if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND_UNIT_SETTING)
			{
				Total_Scroll_Manager.instance.Destroy_Card();
				Total_Scroll_Manager.instance.Create_Setting_Friend_Scroll_Frame();
			}
		}
		else
		{
			m_bReceiveSuccessFlag = false;
			SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
		}
	}
}
