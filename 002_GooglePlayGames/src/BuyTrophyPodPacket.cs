/*
 * Sends a trophy-shop purchase to the server and records whether it succeeded.
 * BuyTrophyPodPacketSendMessage queues the command time, product id and price as
 * BUY_TROPHY_PRODUCT and clears the success flag. ReceiveMessage applies the reply and sets the
 * flag, which callers read through GetReceiveSuccessFlag. The flag is the only state carried
 * between the two calls.
 */
using UnityEngine;
using JsonFx.Json;

/// <summary>
/// Buys a product of the honor (trophy) shop with trophies. The reply brings the user record with
/// the trophies taken and the inventory that now holds the product.
/// </summary>
public class BuyTrophyPodPacket : MonoBehaviour {
	#region Singleton:BuyTrophyPodPacket
	private static BuyTrophyPodPacket s_Instance=null;
	/// <summary>
	/// Finds the scene's BuyTrophyPodPacket or creates one on a new GameObject, then caches it
	/// until OnApplicationQuit.
	/// </summary>
	public static BuyTrophyPodPacket instance{get{
			if(BuyTrophyPodPacket.s_Instance==null){
				BuyTrophyPodPacket.s_Instance=FindObjectOfType(typeof(BuyTrophyPodPacket)) as BuyTrophyPodPacket;
				if (BuyTrophyPodPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("BuyTrophyPodPacket");
					BuyTrophyPodPacket.s_Instance=obj.AddComponent(typeof(BuyTrophyPodPacket)) as BuyTrophyPodPacket;
				}
			}
			return BuyTrophyPodPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		BuyTrophyPodPacket.s_Instance=null;
	}
	#endregion

	/// <summary>
	/// False from Awake and after each send until a reply with error code 0 arrives. An error reply
	/// sets it false again.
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
		public int iStaticTrophyProductId = 0;
		public int iTrophyPrice = 0;
	}

	private sealed class ReceivePacket
	{
		public int iErrorCode = 0;
		public string szErrorMsg = string.Empty;
		public UserManager.UserDto user = new UserManager.UserDto();
		public ItemManager.ItemInventoryDto itemInventory = new ItemManager.ItemInventoryDto();
		public ArmyManager.UnitInventoryDto unitInventory = new ArmyManager.UnitInventoryDto();
	}

	public void BuyTrophyPodPacketSendMessage(int iStaticTrophyProductId, int iTrophyPrice)
	{
		SendPacket sendData = new SendPacket();
		sendData.iCommandTime = UserManager.instance.GetCommandTime();
		sendData.iStaticTrophyProductId = iStaticTrophyProductId;
		sendData.iTrophyPrice = iTrophyPrice;

		// The POST transport takes the packet object; the other transport takes it serialized by
		// JsonWriter.
		if(SettingManager.instance.GetPostUse() == false)
		{
			string jsonString = JsonWriter.Serialize(sendData);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.BUY_TROPHY_PRODUCT, jsonString);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.BUY_TROPHY_PRODUCT, sendData);
		}

		m_bReceiveSuccessFlag = false;
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

		if(receivePacket.iErrorCode == 0)
		{
			UserManager.instance.UserInfoValue = receivePacket.user;
			// A product is an item or a hero; only the inventory that got it comes back.
			if(receivePacket.itemInventory.item_list.Count > 0)
			{
				ItemManager.instance.SetItemInfoReceiveOnServer(receivePacket.itemInventory);
			}
			if(receivePacket.unitInventory.unit_list.Count > 0)
			{
				// Both the owned-unit list and the equipped-slot list are applied, but only when
				// the reply's unit_list is non-empty. An empty unit_list skips equipUnitSlot_list
				// as well.
				ArmyManager.instance.SetArmyUnitInfoReceiveOnServer(receivePacket.unitInventory.unit_list);
				ArmyManager.instance.SetUnitInfoReceiveOnServer(receivePacket.unitInventory.equipUnitSlot_list);
			}
			// Set only after the user record and any returned inventories have been applied.
			m_bReceiveSuccessFlag = true;
		}
		else
		{
			m_bReceiveSuccessFlag = false;
			SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
		}
	}
}
