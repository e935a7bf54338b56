using UnityEngine;
using JsonFx.Json;

/// <summary>
/// Asks the game server whether the hub account the guest is about to be bound to already has game
/// data. If it has, the player chooses which data to keep (the guest's or the hub account's)
/// before BindHub2Packet is sent.
/// </summary>
public class CheckBindHub2Packet : MonoBehaviour {
	#region Singleton:CheckBindHub2Packet
	private static CheckBindHub2Packet s_Instance=null;
	public static CheckBindHub2Packet instance{get{
			if(CheckBindHub2Packet.s_Instance==null){
				CheckBindHub2Packet.s_Instance=FindObjectOfType(typeof(CheckBindHub2Packet)) as CheckBindHub2Packet;
				if (CheckBindHub2Packet.s_Instance==null)
				{
					GameObject obj = new GameObject("CheckBindHub2Packet");
					CheckBindHub2Packet.s_Instance=obj.AddComponent(typeof(CheckBindHub2Packet)) as CheckBindHub2Packet;
				}
			}
			return CheckBindHub2Packet.s_Instance;
		}}
	void OnApplicationQuit(){
		CheckBindHub2Packet.s_Instance=null;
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
		public long iCandidateHubUid = 0;
	}

	private sealed class ReceivePacket
	{
		public int iErrorCode = 0;
		public string szErrorMsg = string.Empty;
		public bool bExistAccount = false;
	}

	public void CheckBindHub2PacketSendMessage()
	{
		SendPacket sendData = new SendPacket();
		sendData.iCommandTime = UserManager.instance.GetCommandTime();
		sendData.iCandidateHubUid = DRATADEXHub2Manager.instance.GetCandidateUid();

		if(SettingManager.instance.GetPostUse() == false)
		{
			string jsonString = JsonWriter.Serialize(sendData);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.CHECK_BIND_HUB2, jsonString);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.CHECK_BIND_HUB2, sendData);
		}

		m_bReceiveSuccessFlag = false;
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

		if(receivePacket.iErrorCode == 0)
		{
			// The bind waits while the choice popup is open; its OK keeps the guest's data.
			if(receivePacket.bExistAccount)
			{
				DRATADEXHub2Manager.instance.SetOpenExistCandidateUI(true);
				Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.GUESTLOGIN_SELECT_NOW_DATA, 0);
			}
			m_bReceiveSuccessFlag = true;
		}
		else
		{
			m_bReceiveSuccessFlag = false;
			SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
		}
	}
}
