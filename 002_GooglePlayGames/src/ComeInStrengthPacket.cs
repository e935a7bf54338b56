/*
 * Queues the upgrade-center request and handles its reply. On error code 0 it pushes the unit slot
 * count, the unit list and the equip slots to ArmyManager and the material slot count to
 * UnitUpgradeManager, then raises the success flag. The screen is rebuilt from that stored data
 * only when the game is already in the upgrade-center state; otherwise callers poll
 * GetReceiveSuccessFlag. A failed reply leaves all stored data as it was and hands the error code
 * to SysComManager.
 */
using UnityEngine;
using JsonFx.Json;

/// <summary>
/// Entering the upgrade center: the server answers the army and how many material slots the
/// account has opened.
/// </summary>
public class ComeInStrengthPacket : MonoBehaviour {
	#region Singleton:ComeInStrengthPacket
	private static ComeInStrengthPacket s_Instance=null;
	public static ComeInStrengthPacket instance{get{
			if(ComeInStrengthPacket.s_Instance==null){
				ComeInStrengthPacket.s_Instance=FindObjectOfType(typeof(ComeInStrengthPacket)) as ComeInStrengthPacket;
				if (ComeInStrengthPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("ComeInStrengthPacket");
					ComeInStrengthPacket.s_Instance=obj.AddComponent(typeof(ComeInStrengthPacket)) as ComeInStrengthPacket;
				}
			}
			return ComeInStrengthPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		ComeInStrengthPacket.s_Instance=null;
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
	}

	private sealed class ReceivePacket
	{
		public int iErrorCode = 0;
		public string szErrorMsg = string.Empty;
		/// <summary>
		/// Stays 0 if the reply leaves it out, and that 0 is passed on to UnitUpgradeManager.
		/// </summary>
		public int iMaterialSlotNumber = 0;
		public ArmyManager.UnitInventoryDto unitInventory = new ArmyManager.UnitInventoryDto();
	}

	public void ComeInStrengthPacketSendMessage()
	{
		SendPacket sendData = new SendPacket();
		sendData.iCommandTime = UserManager.instance.GetCommandTime();

		// Same transport choice as the other packets: a serialized JSON string or the packet
		// object, by GetPostUse.
		if(SettingManager.instance.GetPostUse() == false)
		{
			string jsonString = JsonWriter.Serialize(sendData);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.COME_IN_STRENGTHEN_UNIT, jsonString);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.COME_IN_STRENGTHEN_UNIT, sendData);
		}

		// Cleared after queuing, so the flag reads false until ReceiveMessage stores a successful
		// reply.
		m_bReceiveSuccessFlag = false;
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

		if(receivePacket.iErrorCode == 0)
		{
			// All stores happen before Set_Upgrade_Center below, so the screen it builds reads
			// this reply's units and slot counts rather than the previous ones.
			ArmyManager.instance.SetNowUnitSlot(receivePacket.unitInventory.iUnitSlotNumber);
			ArmyManager.instance.SetArmyUnitInfoReceiveOnServer(receivePacket.unitInventory.unit_list);
			ArmyManager.instance.SetUnitInfoReceiveOnServer(receivePacket.unitInventory.equipUnitSlot_list);
			UnitUpgradeManager.instance.SetMaterialSlotNumber(receivePacket.iMaterialSlotNumber);
			m_bReceiveSuccessFlag = true;
			// The upgrade center shows the reply.
			if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_UPGRADE_CENTER)
				UnitUpgradeManager.instance.Set_Upgrade_Center();
		}
		else
		{
			m_bReceiveSuccessFlag = false;
			SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
		}
	}
}
