/*
 * Requests the player's unit inventory and loads it into ArmyManager. ArmiesInfoPacketSendMessage
 * queues a request stamped with the command time, as JSON text or, when SettingManager has POST
 * on, as the object. ReceiveMessage decodes the reply; on error code 0 it stores the slot count,
 * the unit list and the equip slots. It then rebuilds the hero scroll only when the make-soldier
 * flag is set and the game state is VIEW_ARMY_INVENTORY. A nonzero code goes to
 * SysComManager.ViewErrorCheck and leaves ArmyManager as it was.
 */
using UnityEngine;
using JsonFx.Json;

/// <summary>
/// Reloads the army (units, equip slots, slot count) from the server. While the hero list is on
/// screen (make-soldier mode, set by the screen that shows it) the list is rebuilt on the tab it
/// shows.
/// </summary>
public class ArmiesInfoPacket : MonoBehaviour {
	#region Singleton:ArmiesInfoPacket
	private static ArmiesInfoPacket s_Instance=null;
	public static ArmiesInfoPacket instance{get{
			if(ArmiesInfoPacket.s_Instance==null){
				ArmiesInfoPacket.s_Instance=FindObjectOfType(typeof(ArmiesInfoPacket)) as ArmiesInfoPacket;
				if (ArmiesInfoPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("ArmiesInfoPacket");
					ArmiesInfoPacket.s_Instance=obj.AddComponent(typeof(ArmiesInfoPacket)) as ArmiesInfoPacket;
				}
			}
			return ArmiesInfoPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		ArmiesInfoPacket.s_Instance=null;
	}
	#endregion

	/// <summary>
	/// Stays as last set until a caller changes it, so the game state check in ReceiveMessage also
	/// guards a reply that arrives after the list has left the screen.
	/// </summary>
	private bool m_bMakeSoldierMode = false;
	/// <summary>
	/// Kept as an int and cast back to Game_Ui_Controller.UNIT_TAB when the list is rebuilt.
	/// </summary>
	private int m_iMakeSoldierTab = 0;

	void Awake(){
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// iUnitTab is a Game_Ui_Controller.UNIT_TAB value.
	/// </summary>
	public void SetMakeSoldierModeFlag(bool bMakeSoldierMode, int iUnitTab)
	{
		m_bMakeSoldierMode = bMakeSoldierMode;
		m_iMakeSoldierTab = iUnitTab;
	}

	private sealed class SendPacket
	{
		public long iCommandTime = 0;
	}

	private sealed class ReceivePacket
	{
		public int iErrorCode = 0;
		public string szErrorMsg = string.Empty;
		public ArmyManager.UnitInventoryDto unitInventory = new ArmyManager.UnitInventoryDto();
	}

	public void ArmiesInfoPacketSendMessage()
	{
		SendPacket sendData = new SendPacket();
		sendData.iCommandTime = UserManager.instance.GetCommandTime();

		if(SettingManager.instance.GetPostUse() == false)
		{
			string jsonString = JsonWriter.Serialize(sendData);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.ARMIESINFO, jsonString);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.ARMIESINFO, sendData);
		}
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

		if(receivePacket.iErrorCode == 0)
		{
			ArmyManager.instance.SetNowUnitSlot(receivePacket.unitInventory.iUnitSlotNumber);
			ArmyManager.instance.SetArmyUnitInfoReceiveOnServer(receivePacket.unitInventory.unit_list);
			ArmyManager.instance.SetUnitInfoReceiveOnServer(receivePacket.unitInventory.equipUnitSlot_list);

			if(m_bMakeSoldierMode && GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY)
			{
				// The current cards are removed first, then the scroll is built again from the
				// units just stored, on the saved tab.
				Total_Scroll_Manager.instance.Destroy_Card();
				Total_Scroll_Manager.instance.Create_Hero_Scroll_Frame((Game_Ui_Controller.UNIT_TAB)m_iMakeSoldierTab);
			}
		}
		else
		{
			SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
		}
	}
}
