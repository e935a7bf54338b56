/*
 * Sends the static building id and map position of the building in hand, with the command time, as
 * one BUILD request over the JSON or post path that SettingManager.GetPostUse picks. On a
 * successful reply the user record is replaced and the building in hand is dropped through
 * BuildingManager.SetBuildCancle. WorldManager then creates the placed building from the returned
 * record. Quests reload only while NetProcManager reports them running, and the quest panel
 * refreshes only in the NORMAL state. On an error the building in hand is dropped as well before
 * the error shows, so build mode ends either way.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

/// <summary>
/// Places a new building on the town map. The server answers the building with its id and the user
/// record with the cost taken and the building counts raised; the building in hand is replaced by
/// the placed one and build mode ends.
/// </summary>
public class BuildPacket : MonoBehaviour {
	#region Singleton:BuildPacket
	private static BuildPacket s_Instance=null;
	public static BuildPacket instance{get{
			if(BuildPacket.s_Instance==null){
				BuildPacket.s_Instance=FindObjectOfType(typeof(BuildPacket)) as BuildPacket;
				if (BuildPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("BuildPacket");
					BuildPacket.s_Instance=obj.AddComponent(typeof(BuildPacket)) as BuildPacket;
				}
			}
			return BuildPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		BuildPacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	private sealed class SendPacket
	{
		public long iCommandTime = 0;
		/// <summary>
		/// Table id from tb_build, not the per-building id that the server assigns and returns in
		/// building.
		/// </summary>
		public int iStaticBuildingId = 0;
		/// <summary>
		/// Whole map units: BuildingManager.SetBuildEnd truncates the building's local position to
		/// int, so an x of 12.7 is sent as 12.
		/// </summary>
		public int iPosX = 0;
		public int iPosY = 0;
	}

	private sealed class ReceivePacket
	{
		public int iErrorCode = 0;
		public string szErrorMsg = string.Empty;
		public BuildingManager.BuildingDto building = new BuildingManager.BuildingDto();
		public UserManager.UserDto user = new UserManager.UserDto();
		public List<QuestManager.QuestDto> quest_list = new List<QuestManager.QuestDto>();
	}

	public void BuildPacketSendMessage(int iStaticBuildingId, int iPosX, int iPosY)
	{
		SendPacket sendData = new SendPacket();
		sendData.iCommandTime = UserManager.instance.GetCommandTime();
		sendData.iStaticBuildingId = iStaticBuildingId;
		sendData.iPosX = iPosX;
		sendData.iPosY = iPosY;

		if(SettingManager.instance.GetPostUse() == false)
		{
			string jsonString = JsonWriter.Serialize(sendData);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.BUILD, jsonString);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.BUILD, sendData);
		}
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

		if(receivePacket.iErrorCode == 0)
		{
			UserManager.instance.UserInfoValue = receivePacket.user;
			// Destroys the hand copy and sets the game state to NORMAL before the placed building
			// is created.
			BuildingManager.instance.SetBuildCancle();
			// No parent is passed here, unlike the hand copy that BuildingManager.SetBuildStart
			// creates under its own transform.
			WorldManager.instance.CreateBuildObject(receivePacket.building);
			if(NetProcManager.instance.QuestRunStateValue == true)
			{
				QuestManager.instance.Setting_AllQuest(receivePacket.quest_list);
				if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL)
				{
					Game_Ui_Controller.instance.RefreshQuest();
				}
			}
		}
		else
		{
			// Dropping the hand copy on failure too keeps build mode from staying open with a
			// building the server refused.
			BuildingManager.instance.SetBuildCancle();
			SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
		}
	}
}
