/*
 * Sends a finished building's id to the server and applies the reply. The packet is queued through
 * NetProcManager's interrupt queue, either as serialized JSON text or as the object itself,
 * depending on SettingManager.GetPostUse; ReceiveMessage then handles the reply text. On success
 * the user record is replaced outright. Army units and equip slots are replaced only when units
 * came back, and quests only while NetProcManager's quest run state is on.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

/// <summary>
/// Takes a finished production of a town building in. The reply brings the gains: the user record
/// (coins of a crop or a business) and, after training, the army with the new units.
/// </summary>
public class EndProducePacket : MonoBehaviour {
	#region Singleton:EndProducePacket
	private static EndProducePacket s_Instance=null;
	/// <summary>
	/// Lazy singleton: it uses a component already in the scene, or else creates a GameObject to
	/// host one; Awake's DontDestroyOnLoad keeps it across scene loads.
	/// </summary>
	public static EndProducePacket instance{get{
			if(EndProducePacket.s_Instance==null){
				EndProducePacket.s_Instance=FindObjectOfType(typeof(EndProducePacket)) as EndProducePacket;
				if (EndProducePacket.s_Instance==null)
				{
					GameObject obj = new GameObject("EndProducePacket");
					EndProducePacket.s_Instance=obj.AddComponent(typeof(EndProducePacket)) as EndProducePacket;
				}
			}
			return EndProducePacket.s_Instance;
		}}
	void OnApplicationQuit(){
		EndProducePacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	private sealed class SendPacket
	{
		public long iCommandTime = 0;
		public long iBuildingId = 0;
	}

	private sealed class ReceivePacket
	{
		public int iErrorCode = 0;
		public string szErrorMsg = string.Empty;
		public UserManager.UserDto user = new UserManager.UserDto();
		public ArmyManager.UnitInventoryDto unitInventory = new ArmyManager.UnitInventoryDto();
		public List<QuestManager.QuestDto> quest_list = new List<QuestManager.QuestDto>();
	}

	public void EndProducePacketSendMessage(long iBuildingId)
	{
		SendPacket sendData = new SendPacket();
		// Every request carries UserManager's command time, which login sets from the server time.
		sendData.iCommandTime = UserManager.instance.GetCommandTime();
		sendData.iBuildingId = iBuildingId;

		// With post use off the packet is serialized here and queued as text; with it on, the
		// SendPacket object itself is handed to NetProcManager.
		if(SettingManager.instance.GetPostUse() == false)
		{
			string jsonString = JsonWriter.Serialize(sendData);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.ENDPRODUCE, jsonString);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.ENDPRODUCE, sendData);
		}
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

		if(receivePacket.iErrorCode == 0)
		{
			// The record is replaced whole, not merged, so coin totals are the server's count.
			UserManager.instance.UserInfoValue = receivePacket.user;
			// An empty unit list means the production made no units; the army stays as it is.
			if(receivePacket.unitInventory.unit_list.Count > 0)
			{
				// Units go in before equip slots; both lists come from the same inventory reply.
				ArmyManager.instance.SetArmyUnitInfoReceiveOnServer(receivePacket.unitInventory.unit_list);
				ArmyManager.instance.SetUnitInfoReceiveOnServer(receivePacket.unitInventory.equipUnitSlot_list);
			}
			if(NetProcManager.instance.QuestRunStateValue == true)
			{
				// The quest list is replaced in any game state, but the quest UI is redrawn only
				// in the NORMAL state.
				QuestManager.instance.Setting_AllQuest(receivePacket.quest_list);
				if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL)
				{
					Game_Ui_Controller.instance.RefreshQuest();
				}
			}
		}
		else
		{
			// On an error nothing local changes; the code goes to SysComManager for display.
			SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
		}
	}
}
