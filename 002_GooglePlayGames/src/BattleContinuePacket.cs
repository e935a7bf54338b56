/*
 * Queues a revive request with NetProcManager and keeps a flag for whether its reply succeeded.
 * Sending clears the flag, and ReceiveMessage sets it only when the error code is zero, so callers
 * read GetReceiveSuccessFlag after a send to learn the outcome.
 */
using UnityEngine;
using JsonFx.Json;

/// <summary>
/// Revives the lost story battle for SettingManager.m_iReviveGem gems. The battle replays once the
/// reply has come; the user record it brings replaces the client's.
/// </summary>
public class BattleContinuePacket : MonoBehaviour {
	#region Singleton:BattleContinuePacket
	private static BattleContinuePacket s_Instance=null;
	public static BattleContinuePacket instance{get{
			if(BattleContinuePacket.s_Instance==null){
				// Reuses a component already in the scene, or else creates a GameObject to hold
				// one.
				BattleContinuePacket.s_Instance=FindObjectOfType(typeof(BattleContinuePacket)) as BattleContinuePacket;
				if (BattleContinuePacket.s_Instance==null)
				{
					GameObject obj = new GameObject("BattleContinuePacket");
					BattleContinuePacket.s_Instance=obj.AddComponent(typeof(BattleContinuePacket)) as BattleContinuePacket;
				}
			}
			return BattleContinuePacket.s_Instance;
		}}
	void OnApplicationQuit(){
		BattleContinuePacket.s_Instance=null;
	}
	#endregion

	private bool m_bReceiveSuccessFlag = false;

	void Awake(){
		// Keeps the instance and its flag alive across scene loads.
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
		public int iGemCost = 0;
	}

	private sealed class ReceivePacket
	{
		public int iErrorCode = 0;
		public string szErrorMsg = string.Empty;
		public UserManager.UserDto user = new UserManager.UserDto();
	}

	public void BattleContinuePacketSendMessage()
	{
		SendPacket sendData = new SendPacket();
		sendData.iCommandTime = UserManager.instance.GetCommandTime();
		sendData.iGemCost = SettingManager.instance.m_iReviveGem;

		// With GetPostUse false the payload goes out as a JSON string; otherwise the object itself
		// is handed over.
		if(SettingManager.instance.GetPostUse() == false)
		{
			string jsonString = JsonWriter.Serialize(sendData);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.BATTLE_CONTINUE, jsonString);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.BATTLE_CONTINUE, sendData);
		}

		// Cleared after queuing, so an earlier success is not read as this request's result.
		m_bReceiveSuccessFlag = false;
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

		if(receivePacket.iErrorCode == 0)
		{
			UserManager.instance.UserInfoValue = receivePacket.user;
			m_bReceiveSuccessFlag = true;
		}
		else
		{
			m_bReceiveSuccessFlag = false;
			// A nonzero error code leaves the user record untouched.
			SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
		}
	}
}
