/*
 * Sells one unit by id through the same steps as the other request classes. It queues a command
 * time and the unit id on NetProcManager under SELL_UNIT, either as a JSON string or as the
 * object, depending on the post switch. On reply code 0 it stores the returned user, then passes
 * the inventory's unit list and its equip slot list to ArmyManager. Any other code is shown
 * through SysComManager's error view.
 */
using UnityEngine;

/// <summary>
/// Sells one hero for coins.
/// </summary>
public class SellUnitPacket : MonoBehaviour {
	#region Singleton:SellUnitPacket
	private static SellUnitPacket s_Instance=null;
	/// <summary>
	/// Returns the component found in the scene, or a new one on its own GameObject when there is
	/// none.
	/// </summary>
	public static SellUnitPacket instance{get{
			if(SellUnitPacket.s_Instance==null){
				SellUnitPacket.s_Instance=FindObjectOfType(typeof(SellUnitPacket)) as SellUnitPacket;
				if (SellUnitPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("SellUnitPacket");
					SellUnitPacket.s_Instance=obj.AddComponent(typeof(SellUnitPacket)) as SellUnitPacket;
				}
			}
			return SellUnitPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		SellUnitPacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	class SendPacket
	{
		public long iCommandTime;
		public long iUnitId;
	}

	public void SellUnitPacketSendMessage(long lUnitId)
	{
		SendPacket Msgpkt = new SendPacket();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		Msgpkt.iUnitId = lUnitId;
		// The SELL_UNIT type tells NetProcManager to route the reply to this class's
		// ReceiveMessage.
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize(Msgpkt);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.SELL_UNIT, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.SELL_UNIT, Msgpkt);
		}
	}

	class ReceivePacket
	{
		public int iErrorCode;
		public UserManager.UserDto user = new UserManager.UserDto();
		/// <summary>
		/// The initializer keeps unitInventory non-null when the reply omits it, so the two
		/// ArmyManager calls below do not start from a null inventory.
		/// </summary>
		public ArmyManager.UnitInventoryDto unitInventory = new ArmyManager.UnitInventoryDto();
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		if (Msgpkt.iErrorCode == 0) {
			UserManager.instance.UserInfoValue = Msgpkt.user;
			// Both lists come from the same reply and are applied one after the other, the units
			// first and the equip slots second.
			ArmyManager.instance.SetArmyUnitInfoReceiveOnServer(Msgpkt.unitInventory.unit_list);
			ArmyManager.instance.SetUnitInfoReceiveOnServer(Msgpkt.unitInventory.equipUnitSlot_list);
		}else{
			SysComManager.instance.ViewErrorCheck(Msgpkt.iErrorCode);
		}
	}
}
