using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

/// <summary>
/// One summon (single or ten) on the summon screen. The server draws the rewards and answers them
/// with the inventories that now hold them and the user record with the price taken; the summon
/// animation then plays the rewards.
/// </summary>
public class GachaPacket : MonoBehaviour {
	#region Singleton:GachaPacket
	private static GachaPacket s_Instance=null;
	public static GachaPacket instance{get{
			if(GachaPacket.s_Instance==null){
				GachaPacket.s_Instance=FindObjectOfType(typeof(GachaPacket)) as GachaPacket;
				if (GachaPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("GachaPacket");
					GachaPacket.s_Instance=obj.AddComponent(typeof(GachaPacket)) as GachaPacket;
				}
			}
			return GachaPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		GachaPacket.s_Instance=null;
	}
	#endregion

	/// <summary>
	/// The summon of the latest request; a second send before the reply overwrites it.
	/// </summary>
	private GaChaManager.GACHA_TYPE m_eGachaType;
	private GaChaManager.GACHA_DROP_TYPE m_eDropType;

	void Awake(){
		DontDestroyOnLoad(this);
	}

	private sealed class SendPacket
	{
		public long iCommandTime = 0;
		public int iGachaType = 0;
		public int iDropType = 0;
		public int iPayType = 0;
		public int iPayValue = 0;
	}

	private sealed class ReceivePacket
	{
		public int iErrorCode = 0;
		public string szErrorMsg = string.Empty;
		public UserManager.UserDto user = new UserManager.UserDto();
		public List<TreasureManager.RewardDto> reward_list = new List<TreasureManager.RewardDto>();
		public ItemManager.ItemInventoryDto itemInventory = new ItemManager.ItemInventoryDto();
		public ArmyManager.UnitInventoryDto unitInventory = new ArmyManager.UnitInventoryDto();
		public List<QuestManager.QuestDto> quest_list = new List<QuestManager.QuestDto>();
	}

	/// <summary>
	/// iPayType is a GaChaManager.GACHA_PAYTYPE value and iPayValue the price in that currency.
	/// </summary>
	public void GachaPacketSendMessage(GaChaManager.GACHA_TYPE eGachaType, GaChaManager.GACHA_DROP_TYPE eDropType, int iPayType, int iPayValue)
	{
		SendPacket sendData = new SendPacket();
		sendData.iCommandTime = UserManager.instance.GetCommandTime();
		sendData.iGachaType = (int)eGachaType;
		sendData.iDropType = (int)eDropType;
		sendData.iPayType = iPayType;
		sendData.iPayValue = iPayValue;
		m_eGachaType = eGachaType;
		m_eDropType = eDropType;

		if(SettingManager.instance.GetPostUse() == false)
		{
			string jsonString = JsonWriter.Serialize(sendData);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.GACHA, jsonString);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.GACHA, sendData);
		}
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

		if(receivePacket.iErrorCode == 0)
		{
			UserManager.instance.UserInfoValue = receivePacket.user;
			if(receivePacket.itemInventory.item_list.Count > 0)
			{
				ItemManager.instance.SetItemInfoReceiveOnServer(receivePacket.itemInventory);
			}
			if(receivePacket.unitInventory.unit_list.Count > 0)
			{
				ArmyManager.instance.SetArmyUnitInfoReceiveOnServer(receivePacket.unitInventory.unit_list);
				ArmyManager.instance.SetUnitInfoReceiveOnServer(receivePacket.unitInventory.equipUnitSlot_list);
			}
			if(NetProcManager.instance.QuestRunStateValue == true)
			{
				QuestManager.instance.Setting_AllQuest(receivePacket.quest_list);
			}
			GaChaManager.instance.PlayGachaReward(receivePacket.reward_list, m_eGachaType, m_eDropType);
		}
		else if(receivePacket.iErrorCode == ModuleManager.instance.GetItemLimitError() || receivePacket.iErrorCode == ModuleManager.instance.GetUnitLimitError())
		{
			// Full slots: the slot popups, as the start-up summary's way and the battle start show them.
			Popup_UI_Controller.instance.Set_Popup_Normal(receivePacket.iErrorCode == ModuleManager.instance.GetItemLimitError() ? Popup_UI_Controller.Popup_Mode_Style.ITEM_LIMIT_SLOT : Popup_UI_Controller.Popup_Mode_Style.UNIT_LIMIT_SLOT, 0);
		}
		else
		{
			SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
		}
	}
}
