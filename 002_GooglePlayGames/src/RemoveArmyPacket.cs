using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sells a troop of the army for coins: every unit of its kind goes.
/// </summary>
public class RemoveArmyPacket : MonoBehaviour {
	#region Singleton:RemoveArmyPacket
	private static RemoveArmyPacket s_Instance=null;
	public static RemoveArmyPacket instance{get{
			if(RemoveArmyPacket.s_Instance==null){
				RemoveArmyPacket.s_Instance=FindObjectOfType(typeof(RemoveArmyPacket)) as RemoveArmyPacket;
				if (RemoveArmyPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("RemoveArmyPacket");
					RemoveArmyPacket.s_Instance=obj.AddComponent(typeof(RemoveArmyPacket)) as RemoveArmyPacket;
				}
			}
			return RemoveArmyPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		RemoveArmyPacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	class SendPacket
	{
		public long iCommandTime;
		public int iStaticUnitId;
		public bool bHero;
	}

	/// <summary>
	/// Sells a kind from the hero list; the line-up set there reaches the server first, as leaving sends it,
	/// so a troop taken out of the team on the screen is out of it on the server too.
	/// </summary>
	public void RemoveArmyPacketSendMessage(int iStaticUnitId, bool bHero)
	{
		EquipUnitPacket.instance.EquipUnitPacketSendMessage(ArmyManager.instance.GetEquipList());
		SendPacket Msgpkt = new SendPacket();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		Msgpkt.iStaticUnitId = iStaticUnitId;
		Msgpkt.bHero = bHero;
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize(Msgpkt);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.REMOVEARMY, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.REMOVEARMY, Msgpkt);
		}
	}

	class ReceivePacket
	{
		public int iErrorCode;
		public UserManager.UserDto user = new UserManager.UserDto();
		public ArmyManager.UnitInventoryDto unitInventory = new ArmyManager.UnitInventoryDto();
		public List<QuestManager.QuestDto> quest_list = new List<QuestManager.QuestDto>();
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		if (Msgpkt.iErrorCode == 0) {
			UserManager.instance.UserInfoValue = Msgpkt.user;
			ArmyManager.instance.SetArmyUnitInfoReceiveOnServer(Msgpkt.unitInventory.unit_list);
			ArmyManager.instance.SetUnitInfoReceiveOnServer(Msgpkt.unitInventory.equipUnitSlot_list);
			// The list the unit was sold from is drawn again without it.
			if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY)
				Total_Scroll_Manager.instance.Open_Unit_Tab(Game_Ui_Controller.instance.Get_Unit_Hero_Tab());
			if(NetProcManager.instance.QuestRunStateValue == true)
			{
				QuestsInfoPacket.instance.SetQuestList(Msgpkt.quest_list);
			}
		}else{
			SysComManager.instance.ViewErrorCheck(Msgpkt.iErrorCode);
		}
	}
}
