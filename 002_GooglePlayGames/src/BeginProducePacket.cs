using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

/// <summary>
/// Starts a production on a town building: crops on a farm, units at a barracks, business on a
/// business building. The building keeps its own timer; the reply brings the user record with the
/// cost taken.
/// </summary>
public class BeginProducePacket : MonoBehaviour {
	#region Singleton:BeginProducePacket
	private static BeginProducePacket s_Instance=null;
	public static BeginProducePacket instance{get{
			if(BeginProducePacket.s_Instance==null){
				BeginProducePacket.s_Instance=FindObjectOfType(typeof(BeginProducePacket)) as BeginProducePacket;
				if (BeginProducePacket.s_Instance==null)
				{
					GameObject obj = new GameObject("BeginProducePacket");
					BeginProducePacket.s_Instance=obj.AddComponent(typeof(BeginProducePacket)) as BeginProducePacket;
				}
			}
			return BeginProducePacket.s_Instance;
		}}
	void OnApplicationQuit(){
		BeginProducePacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	private sealed class SendPacket
	{
		public long iCommandTime = 0;
		public long iBuildingId = 0;
		public int iProduceStaticId = 0;
		public int iProduceNumber = 0;
	}

	private sealed class ReceivePacket
	{
		public int iErrorCode = 0;
		public string szErrorMsg = string.Empty;
		public UserManager.UserDto user = new UserManager.UserDto();
		public List<QuestManager.QuestDto> quest_list = new List<QuestManager.QuestDto>();
	}

	public void BeginProducePacketSendMessage(long iBuildingId, int iProduceStaticId, int iProduceNumber)
	{
		SendPacket sendData = new SendPacket();
		sendData.iCommandTime = UserManager.instance.GetCommandTime();
		sendData.iBuildingId = iBuildingId;
		sendData.iProduceStaticId = iProduceStaticId;
		sendData.iProduceNumber = iProduceNumber;

		if(SettingManager.instance.GetPostUse() == false)
		{
			string jsonString = JsonWriter.Serialize(sendData);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.BEGINPRODUCE, jsonString);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.BEGINPRODUCE, sendData);
		}
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

		if(receivePacket.iErrorCode == 0)
		{
			UserManager.instance.UserInfoValue = receivePacket.user;
			// As in the other town packets, quests come back only while quests are running.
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
			SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
		}
	}
}
