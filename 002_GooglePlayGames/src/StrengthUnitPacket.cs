/*
 * Sends a hero strengthening request (the unit id, the coin cost and the chosen materials) and
 * applies the reply to the client's managers. StrengthUnitPacketSendMessage builds the packet and
 * queues it on NetProcManager as an interrupt packet. ReceiveMessage takes the reply's JSON text
 * and, on success, replaces the user record, the unit and item inventories and the upgraded hero.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Levels a hero up in the upgrade center by feeding it the chosen materials for coins.
/// </summary>
public class StrengthUnitPacket : MonoBehaviour {
	#region Singleton:StrengthUnitPacket
	private static StrengthUnitPacket s_Instance=null;
	/// <summary>
	/// Lazy singleton: the first call looks for a StrengthUnitPacket in the scene, and only if
	/// there is none creates a GameObject carrying one. The result is cached until the application
	/// quits.
	/// </summary>
	public static StrengthUnitPacket instance{get{
			if(StrengthUnitPacket.s_Instance==null){
				StrengthUnitPacket.s_Instance=FindObjectOfType(typeof(StrengthUnitPacket)) as StrengthUnitPacket;
				if (StrengthUnitPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("StrengthUnitPacket");
					StrengthUnitPacket.s_Instance=obj.AddComponent(typeof(StrengthUnitPacket)) as StrengthUnitPacket;
				}
			}
			return StrengthUnitPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		StrengthUnitPacket.s_Instance=null;
	}
	#endregion

	/// <summary>
	/// Keeps the component alive across scene loads, so the cached instance stays valid.
	/// </summary>
	void Awake(){
		DontDestroyOnLoad(this);
	}

	class SendPacket
	{
		public long iCommandTime;
		public long iUnitId;
		public int iCoinCost;
		public List<UnitUpgradeManager.MaterialDto> material_list = new List<UnitUpgradeManager.MaterialDto>();
	}

	/// <summary>
	/// With GetPostUse false the packet goes out as a JSON string, otherwise as the object itself;
	/// both use STRENGTHEN_UNIT. iCommandTime comes from UserManager at build time.
	/// </summary>
	public void StrengthUnitPacketSendMessage(long lUnitId, List<UnitUpgradeManager.MaterialDto> listMaterial, int iCoinCost)
	{
		SendPacket Msgpkt = new SendPacket();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		Msgpkt.iUnitId = lUnitId;
		Msgpkt.iCoinCost = iCoinCost;
		Msgpkt.material_list = listMaterial;
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize(Msgpkt);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.STRENGTHEN_UNIT, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.STRENGTHEN_UNIT, Msgpkt);
		}
	}

	class ReceivePacket
	{
		public int iErrorCode;
		public UserManager.UserDto user = new UserManager.UserDto();
		public ArmyManager.UnitDto unit = new ArmyManager.UnitDto();
		public ArmyManager.UnitInventoryDto unitInventory = new ArmyManager.UnitInventoryDto();
		public ItemManager.ItemInventoryDto itemInventory = new ItemManager.ItemInventoryDto();
		public List<QuestManager.QuestDto> quest_list = new List<QuestManager.QuestDto>();
	}

	/// <summary>
	/// The materials are used up, so the hero stays set in the upgrade center with none chosen.
	/// </summary>
	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		// Error code 0 is success. Any other code goes only to ViewErrorCheck, and no client state
		// changes.
		if (Msgpkt.iErrorCode == 0) {
			UserManager.instance.UserInfoValue = Msgpkt.user;
			// The unit list and the equip slot list both come from the reply's unitInventory.
			ArmyManager.instance.SetArmyUnitInfoReceiveOnServer(Msgpkt.unitInventory.unit_list);
			ArmyManager.instance.SetUnitInfoReceiveOnServer(Msgpkt.unitInventory.equipUnitSlot_list);
			ItemManager.instance.SetItemInfoReceiveOnServer(Msgpkt.itemInventory);
			UnitUpgradeManager.instance.Set_Equip_Hero_Info(Msgpkt.unit);
			UnitUpgradeManager.instance.SetUpgradeMaterialList(new List<UnitUpgradeManager.MaterialDto>());
			// The upgrade center shows the reply.
			if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_UPGRADE_CENTER)
				UnitUpgradeManager.instance.Set_Upgrade_Center();
			// The reply's quest list is used only while QuestRunStateValue is true; otherwise it
			// is dropped.
			if(NetProcManager.instance.QuestRunStateValue == true)
			{
				QuestsInfoPacket.instance.SetQuestList(Msgpkt.quest_list);
			}
		}else{
			SysComManager.instance.ViewErrorCheck(Msgpkt.iErrorCode);
		}
	}
}
