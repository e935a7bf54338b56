/*
 * Sends the target hero's unit id with its material list, then applies the reply across several
 * managers. The packet is queued through NetProcManager as JSON text or as the object, depending
 * on SettingManager.GetPostUse, and m_bReceiveSuccessFlag is cleared. On success the user record,
 * army units, equip slots, item inventory and the upgrade center's hero are all replaced from the
 * reply. Quests are replaced only while quest running is on. The flag turns true before the
 * upgrade center redraws.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

/// <summary>
/// Evolves the hero set in the upgrade center with its growth materials. The reply brings the
/// evolved hero, the army and the item inventory with the materials used up, and the user record.
/// </summary>
public class EvolveUnitPacket : MonoBehaviour {
	#region Singleton:EvolveUnitPacket
	private static EvolveUnitPacket s_Instance=null;
	public static EvolveUnitPacket instance{get{
			if(EvolveUnitPacket.s_Instance==null){
				EvolveUnitPacket.s_Instance=FindObjectOfType(typeof(EvolveUnitPacket)) as EvolveUnitPacket;
				if (EvolveUnitPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("EvolveUnitPacket");
					EvolveUnitPacket.s_Instance=obj.AddComponent(typeof(EvolveUnitPacket)) as EvolveUnitPacket;
				}
			}
			return EvolveUnitPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		EvolveUnitPacket.s_Instance=null;
	}
	#endregion

	/// <summary>
	/// Reads false from each send until a reply with error code 0 has been fully applied.
	/// </summary>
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
		public long iTargetUnitId = 0;
		public List<UnitUpgradeManager.MaterialDto> material_list = new List<UnitUpgradeManager.MaterialDto>();
	}

	private sealed class ReceivePacket
	{
		public int iErrorCode = 0;
		public string szErrorMsg = string.Empty;
		public UserManager.UserDto user = new UserManager.UserDto();
		public ArmyManager.UnitDto targetUnit = new ArmyManager.UnitDto();
		public ArmyManager.UnitInventoryDto unitInventory = new ArmyManager.UnitInventoryDto();
		public ItemManager.ItemInventoryDto itemInventory = new ItemManager.ItemInventoryDto();
		public List<QuestManager.QuestDto> quest_list = new List<QuestManager.QuestDto>();
	}

	public void EvolveUnitPacketSendMessage(long iTargetUnitId, List<UnitUpgradeManager.MaterialDto> listMaterial)
	{
		SendPacket sendData = new SendPacket();
		sendData.iCommandTime = UserManager.instance.GetCommandTime();
		sendData.iTargetUnitId = iTargetUnitId;
		// The list goes out as given; afterwards, the inventories in the reply determine which
		// materials are gone.
		sendData.material_list = listMaterial;

		if(SettingManager.instance.GetPostUse() == false)
		{
			string jsonString = JsonWriter.Serialize(sendData);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.EVOLVE_UNIT, jsonString);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.EVOLVE_UNIT, sendData);
		}

		m_bReceiveSuccessFlag = false;
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

		if(receivePacket.iErrorCode == 0)
		{
			UserManager.instance.UserInfoValue = receivePacket.user;
			// Unlike EndProducePacket, the army and slots are applied even when the reply's unit
			// list is empty.
			ArmyManager.instance.SetArmyUnitInfoReceiveOnServer(receivePacket.unitInventory.unit_list);
			ArmyManager.instance.SetUnitInfoReceiveOnServer(receivePacket.unitInventory.equipUnitSlot_list);
			// Materials may use up every item, so an empty list is applied too.
			ItemManager.instance.SetItemInfoReceiveOnServer(receivePacket.itemInventory);
			// The evolved hero from the reply becomes the upgrade center's hero, so the redraw
			// below shows it.
			UnitUpgradeManager.instance.Set_Equip_Hero_Info(receivePacket.targetUnit);
			if(NetProcManager.instance.QuestRunStateValue == true)
			{
				// Quests are replaced here, but this method does not redraw the quest UI.
				QuestManager.instance.Setting_AllQuest(receivePacket.quest_list);
			}
			// The flag is set only after every manager holds the reply's data.
			m_bReceiveSuccessFlag = true;
			// The upgrade center shows the reply.
			if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_UPGRADE_CENTER)
				UnitUpgradeManager.instance.Set_Upgrade_Center();
		}
		else
		{
			m_bReceiveSuccessFlag = false;
			// On an error the flag is set false and no manager is touched.
			SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
		}
	}
}
