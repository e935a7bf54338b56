/*
 * Sends an account reset request holding only the command time, and turns the reply's error code
 * into the success or the failure result popup. The option frame passed to the send is stored,
 * because the reply carries nothing that identifies it and only the failure popup needs it. The
 * request is JSON text, or the packet object when POST is on. The component is a singleton, found
 * in the scene or created, and it persists across loads.
 */
using UnityEngine;

/// <summary>
/// Starts the account over from the option popup's reset button, and shows the reset result popup.
/// </summary>
public class ResetAccountPacket : MonoBehaviour {
	#region Singleton:ResetAccountPacket
	private static ResetAccountPacket s_Instance=null;
	public static ResetAccountPacket instance{get{
			if(ResetAccountPacket.s_Instance==null){
				ResetAccountPacket.s_Instance=FindObjectOfType(typeof(ResetAccountPacket)) as ResetAccountPacket;
				if (ResetAccountPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("ResetAccountPacket");
					ResetAccountPacket.s_Instance=obj.AddComponent(typeof(ResetAccountPacket)) as ResetAccountPacket;
				}
			}
			return ResetAccountPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		ResetAccountPacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// Kept from the last send for the reply's failure branch; a success reply does not use it.
	/// </summary>
	GameObject m_objOptionFrame;

	class SendPacket
	{
		public long iCommandTime;
	}

	/// <summary>
	/// objOptionFrame: the option popup the reset was asked from; a failure closes it.
	/// </summary>
	public void ResetAccountPacketSendMessage(GameObject objOptionFrame)
	{
		SendPacket Msgpkt = new SendPacket();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		m_objOptionFrame = objOptionFrame;
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize(Msgpkt);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.RESET_ACCOUNT, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.RESET_ACCOUNT, Msgpkt);
		}
	}

	class ReceivePacket
	{
		public int iErrorCode;
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		if (Msgpkt.iErrorCode == 0) {
			Popup_UI_Controller.instance.ResetPopup(ResetInfo.RESETTYPE.SUCCESS);
		}else{
			Popup_UI_Controller.instance.ResetPopup(ResetInfo.RESETTYPE.FIAL, m_objOptionFrame);
		}
	}
}
