using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

/// <summary>
/// Saves the hero and unit equip slots (the team) on the server when a screen that changes them
/// is left.
/// </summary>
public class EquipUnitPacket : MonoBehaviour {
	#region Singleton:EquipUnitPacket
	private static EquipUnitPacket s_Instance=null;
	public static EquipUnitPacket instance{get{
			if(EquipUnitPacket.s_Instance==null){
				EquipUnitPacket.s_Instance=FindObjectOfType(typeof(EquipUnitPacket)) as EquipUnitPacket;
				if (EquipUnitPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("EquipUnitPacket");
					EquipUnitPacket.s_Instance=obj.AddComponent(typeof(EquipUnitPacket)) as EquipUnitPacket;
				}
			}
			return EquipUnitPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		EquipUnitPacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// The slots of the last request; a second send before the reply overwrites them.
	/// </summary>
	List<ArmyManager.EquipUnitSlotDto> m_listSendEquipUnitSlot = new List<ArmyManager.EquipUnitSlotDto>();

	private sealed class SendPacket
	{
		public long iCommandTime = 0;
		public List<ArmyManager.EquipUnitSlotDto> equipUnitSlot_list = new List<ArmyManager.EquipUnitSlotDto>();
	}

	private sealed class ReceivePacket
	{
		public int iErrorCode = 0;
		public string szErrorMsg = string.Empty;
		public List<QuestManager.QuestDto> quest_list = new List<QuestManager.QuestDto>();
	}

	public void EquipUnitPacketSendMessage(List<ArmyManager.EquipUnitSlotDto> listEquipUnitSlot)
	{
		SendPacket sendData = new SendPacket();
		sendData.iCommandTime = UserManager.instance.GetCommandTime();
		sendData.equipUnitSlot_list = listEquipUnitSlot;
		m_listSendEquipUnitSlot = listEquipUnitSlot;

		if(SettingManager.instance.GetPostUse() == false)
		{
			string jsonString = JsonWriter.Serialize(sendData);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.EQUIP_UNIT, jsonString);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.EQUIP_UNIT, sendData);
		}
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

		if(receivePacket.iErrorCode == 0)
		{
			// The server keeps the team as sent; the screens build the next line-up from it.
			ArmyManager.instance.SetUnitInfoReceiveOnServer(m_listSendEquipUnitSlot);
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
