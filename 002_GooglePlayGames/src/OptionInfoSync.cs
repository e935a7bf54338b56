using UnityEngine;

/// <summary>
/// Reads the account push options (gift, battle, friend, other) from the server and, when asked,
/// opens the option popup with them.
/// </summary>
public class OptionInfoSync : MonoBehaviour {
	#region Singleton:OptionInfoSync
	private static OptionInfoSync s_Instance=null;
	public static OptionInfoSync instance{get{
			if(OptionInfoSync.s_Instance==null){
				OptionInfoSync.s_Instance=FindObjectOfType(typeof(OptionInfoSync)) as OptionInfoSync;
				if (OptionInfoSync.s_Instance==null)
				{
					GameObject obj = new GameObject("OptionInfoSync");
					OptionInfoSync.s_Instance=obj.AddComponent(typeof(OptionInfoSync)) as OptionInfoSync;
				}
			}
			return OptionInfoSync.s_Instance;
		}}
	void OnApplicationQuit(){
		OptionInfoSync.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	bool m_bViewOption;

	class SendPacket
	{
		public long iCommandTime;
		public bool bInitOption;
	}

	/// <summary>
	/// bViewOption: open the option popup on the reply. bInitOption: the server first puts every
	/// option back on.
	/// </summary>
	public void OptionInfoSendMessage(bool bViewOption, bool bInitOption)
	{
		SendPacket Msgpkt = new SendPacket();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		Msgpkt.bInitOption = bInitOption;
		m_bViewOption = bViewOption;
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize(Msgpkt);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.OPTION_SYNC, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.OPTION_SYNC, Msgpkt);
		}
	}

	class ReceivePacket
	{
		public int iErrorCode;
		public bool bGiftPush;
		public bool bBattlePush;
		public bool bFriendPush;
		public bool bEtcPush;
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		if (Msgpkt.iErrorCode == 0) {
			if(m_bViewOption)
			{
				Game_Ui_Controller.instance.Set_Open_Option_PopUP(Msgpkt.bGiftPush, Msgpkt.bBattlePush, Msgpkt.bFriendPush, Msgpkt.bEtcPush);
			}
		}else{
			SysComManager.instance.ViewErrorCheck(Msgpkt.iErrorCode);
		}
	}
}
