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
			// The arena lobby's battle button (Soldier_Setting_Controller) asked for them: the arena
			// team setting opens on its ally tab, for the arena and the squad size (3 or 5) the
			// button left as the popup's numbers; the battle is against the opponent it kept.
			else if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BATTLE_LOBBY)
			{
				Ui_Link.instance.Destroy_Popup_Card();
				Total_Scroll_Manager.instance.Destroy_Card();
				Game_Ui_Controller.instance.Set_Close_In_Menu_Bar();
				Total_Scroll_Manager.instance.Setting_Unit_EquipList(ArmyManager.instance.GetUnitInfoEquipList());
				Game_Ui_Controller.instance.Set_Open_Out_Menu_Bar((int)Game_Ui_Controller.SCROLL_TYPE.MENU_ARENA_SOLDIER_SETTING, Popup_UI_Controller.instance.GetStaticNumber(), FriendManager.instance.GetEnemyUserInfo());
				Game_Ui_Controller.instance.Reset_Setting_Scroll();
				Total_Scroll_Manager.instance.Setting_Tab_Arena_Friend();
				Total_Scroll_Manager.instance.Destroy_Unit_Setting_EquipImage();
				Total_Scroll_Manager.instance.Create_Arena_Setting_Equip_Frame(Popup_UI_Controller.instance.GetSecondStaticNumber());
			}
		}
		else
		{
			m_bReceiveSuccessFlag = false;
			SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
		}
	}
}
