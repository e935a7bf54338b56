/*
 * Sends a review-reward claim holding only the command time. On success the reply's user record
 * replaces UserManager's, and the module is told through CallDRATADEXReivew(true). Any nonzero
 * error code goes to the shared error view instead and leaves the user data untouched. The request
 * is queued as JSON text, or as the packet object on the POST transport.
 */
using UnityEngine;

/// <summary>
/// Claims the reward for reviewing the game on the market, once.
/// </summary>
public class ReviewPacket : MonoBehaviour {
	#region Singleton:ReviewPacket
	private static ReviewPacket s_Instance=null;
	public static ReviewPacket instance{get{
			if(ReviewPacket.s_Instance==null){
				ReviewPacket.s_Instance=FindObjectOfType(typeof(ReviewPacket)) as ReviewPacket;
				if (ReviewPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("ReviewPacket");
					ReviewPacket.s_Instance=obj.AddComponent(typeof(ReviewPacket)) as ReviewPacket;
				}
			}
			return ReviewPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		ReviewPacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	class SendPacket
	{
		public long iCommandTime;
	}

	public void ReviewPacketSendMessage()
	{
		SendPacket Msgpkt = new SendPacket();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize(Msgpkt);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.REVIEW_REWARD, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.REVIEW_REWARD, Msgpkt);
		}
	}

	class ReceivePacket
	{
		public int iErrorCode;
		public UserManager.UserDto user = new UserManager.UserDto();
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		if (Msgpkt.iErrorCode == 0) {
			// The user record is replaced whole, so the reward shows up through the server's
			// values rather than through any local arithmetic.
			UserManager.instance.UserInfoValue = Msgpkt.user;
			ModuleManager.instance.CallDRATADEXReivew(true);
		}else{
			SysComManager.instance.ViewErrorCheck(Msgpkt.iErrorCode);
		}
	}
}
