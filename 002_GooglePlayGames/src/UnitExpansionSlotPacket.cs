/*
 * Requests more hero slots. UnitExpansionSlotPacketSendMessage works out the new slot count, keeps
 * it in m_iNextSlotNumber and queues the request with NetProcManager. ReceiveMessage reads the
 * JSON reply. On success it replaces the user record, gives ArmyManager the stored count and opens
 * a success popup. A gem shortage opens the gem-shortage popup, and other errors go to
 * SysComManager.
 */
using UnityEngine;

/// <summary>
/// Buys more hero slots with gems, SettingManager.m_iAddSlotCnt at a time.
/// </summary>
public class UnitExpansionSlotPacket : MonoBehaviour {
	#region Singleton:UnitExpansionSlotPacket
	private static UnitExpansionSlotPacket s_Instance=null;
	public static UnitExpansionSlotPacket instance{get{
			if(UnitExpansionSlotPacket.s_Instance==null){
				UnitExpansionSlotPacket.s_Instance=FindObjectOfType(typeof(UnitExpansionSlotPacket)) as UnitExpansionSlotPacket;
				if (UnitExpansionSlotPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("UnitExpansionSlotPacket");
					UnitExpansionSlotPacket.s_Instance=obj.AddComponent(typeof(UnitExpansionSlotPacket)) as UnitExpansionSlotPacket;
				}
			}
			return UnitExpansionSlotPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		UnitExpansionSlotPacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// Worked out at send time and applied on success; a second send before the reply overwrites it.
	/// </summary>
	int m_iNextSlotNumber = 0;

	class SendPacket
	{
		public long iCommandTime;
		public int iNextUnitSlotNumber;
	}

	public void UnitExpansionSlotPacketSendMessage()
	{
		SendPacket Msgpkt = new SendPacket();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		// The current maximum plus the step: with 20 slots now and a step of 5, this asks for 25.
		m_iNextSlotNumber = SettingManager.instance.m_iNowMaxUnitSlot + SettingManager.instance.m_iAddSlotCnt;
		Msgpkt.iNextUnitSlotNumber = m_iNextSlotNumber;
		// In post mode the packet object is queued; otherwise it is serialized to JSON first.
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize(Msgpkt);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.EXPANSION_UNIT_SLOT, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.EXPANSION_UNIT_SLOT, Msgpkt);
		}
	}

	class ReceivePacket
	{
		public int iErrorCode;
		public UserManager.UserDto user = new UserManager.UserDto();
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		if (Msgpkt.iErrorCode == 0) {
			UserManager.instance.UserInfoValue = Msgpkt.user;
			// Uses the count stored at send time, because the reply carries only the user record
			// and no slot number.
			ArmyManager.instance.SetNowUnitSlot(m_iNextSlotNumber);
			Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.SLOT_PLUS_SUCCESS);
		}else if(Msgpkt.iErrorCode == (int)SysComManager.SYSTEM_ERROR.SERVER_LACK_GEM){
			Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE, 0);
		}else{
			SysComManager.instance.ViewErrorCheck(Msgpkt.iErrorCode);
		}
	}
}
