using UnityEngine;
using JsonFx.Json;

/// <summary>
/// Opens one more material slot of the upgrade center for its gem price (tb_upgrade_center_slot).
/// The reply brings the user record with the gems taken and the new slot count.
/// </summary>
public class ExpMaterialSlotPacket : MonoBehaviour {
	#region Singleton:ExpMaterialSlotPacket
	private static ExpMaterialSlotPacket s_Instance=null;
	public static ExpMaterialSlotPacket instance{get{
			if(ExpMaterialSlotPacket.s_Instance==null){
				ExpMaterialSlotPacket.s_Instance=FindObjectOfType(typeof(ExpMaterialSlotPacket)) as ExpMaterialSlotPacket;
				if (ExpMaterialSlotPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("ExpMaterialSlotPacket");
					ExpMaterialSlotPacket.s_Instance=obj.AddComponent(typeof(ExpMaterialSlotPacket)) as ExpMaterialSlotPacket;
				}
			}
			return ExpMaterialSlotPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		ExpMaterialSlotPacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	private sealed class SendPacket
	{
		public long iCommandTime = 0;
		public int iMaterialSlotIdx = 0;
		public int iGemCost = 0;
	}

	private sealed class ReceivePacket
	{
		public int iErrorCode = 0;
		public string szErrorMsg = string.Empty;
		public int iMaterialSlotNumber = 0;
		public UserManager.UserDto user = new UserManager.UserDto();
	}

	/// <summary>
	/// iMaterialSlotIdx is the 0-based row of tb_upgrade_center_slot of the slot to open.
	/// </summary>
	public void ExpMaterialSlotPacketSendMessage(int iMaterialSlotIdx, int iGemCost)
	{
		SendPacket sendData = new SendPacket();
		sendData.iCommandTime = UserManager.instance.GetCommandTime();
		sendData.iMaterialSlotIdx = iMaterialSlotIdx;
		sendData.iGemCost = iGemCost;

		if(SettingManager.instance.GetPostUse() == false)
		{
			string jsonString = JsonWriter.Serialize(sendData);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.EXP_MATERIAL_SLOT, jsonString);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.EXP_MATERIAL_SLOT, sendData);
		}
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

		if(receivePacket.iErrorCode == 0)
		{
			UserManager.instance.UserInfoValue = receivePacket.user;
			UnitUpgradeManager.instance.SetMaterialSlotNumber(receivePacket.iMaterialSlotNumber);
			// The upgrade center shows the reply.
			if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_UPGRADE_CENTER)
				UnitUpgradeManager.instance.Set_Upgrade_Center();
		}
		else
		{
			SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
		}
	}
}
