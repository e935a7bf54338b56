/*
 * Sends the four push option switches to the server. The request carries UserManager's command
 * time and the four flags. It is queued with NetProcManager as an interrupt, as JsonFx text when
 * SettingManager's POST use is off and as the object when it is on. The reply carries only an
 * error code: zero changes nothing here, and any other code is shown through SysComManager.
 */
using UnityEngine;

/// <summary>
/// Stores the four push options (gift, battle, friend, other) chosen in the option popup.
/// </summary>
public class OptionPacket : MonoBehaviour {
	#region Singleton:OptionPacket
	private static OptionPacket s_Instance=null;
	public static OptionPacket instance{get{
			if(OptionPacket.s_Instance==null){
				OptionPacket.s_Instance=FindObjectOfType(typeof(OptionPacket)) as OptionPacket;
				if (OptionPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("OptionPacket");
					OptionPacket.s_Instance=obj.AddComponent(typeof(OptionPacket)) as OptionPacket;
				}
			}
			return OptionPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		OptionPacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	class SendPacket
	{
		public long iCommandTime;
		public bool bGiftPush;
		public bool bBattlePush;
		public bool bFriendPush;
		public bool bEtcPush;
	}

	/// <summary>
	/// Each flag is sent exactly as passed, with no check or default applied.
	/// </summary>
	public void OptionPacketSendMessage(bool bGiftPush, bool bBattlePush, bool bFriendPush, bool bEtcPush)
	{
		SendPacket Msgpkt = new SendPacket();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		Msgpkt.bGiftPush = bGiftPush;
		Msgpkt.bBattlePush = bBattlePush;
		Msgpkt.bFriendPush = bFriendPush;
		Msgpkt.bEtcPush = bEtcPush;
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize(Msgpkt);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.CHANGE_OPTION, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.CHANGE_OPTION, Msgpkt);
		}
	}

	class ReceivePacket
	{
		public int iErrorCode;
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		// This class keeps no option state, so a success needs nothing done.
		if (Msgpkt.iErrorCode != 0) {
			SysComManager.instance.ViewErrorCheck(Msgpkt.iErrorCode);
		}
	}
}
