/*
 * Sends the account's new level to the server through NetProcManager, as JSON text or as the
 * packet object depending on SettingManager's post setting. The reply only carries an error code,
 * and a non-zero code is shown to the user.
 */
using UnityEngine;

/// <summary>
/// Tells the server the account reached a level. The town has already applied the level-up
/// (gift gems, full energy) itself.
/// </summary>
public class LevelUpPacket : MonoBehaviour {
	#region Singleton:LevelUpPacket
	private static LevelUpPacket s_Instance=null;
	/// <summary>
	/// Uses the instance already in the scene, or creates a new object to hold one.
	/// </summary>
	public static LevelUpPacket instance{get{
			if(LevelUpPacket.s_Instance==null){
				LevelUpPacket.s_Instance=FindObjectOfType(typeof(LevelUpPacket)) as LevelUpPacket;
				if (LevelUpPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("LevelUpPacket");
					LevelUpPacket.s_Instance=obj.AddComponent(typeof(LevelUpPacket)) as LevelUpPacket;
				}
			}
			return LevelUpPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		LevelUpPacket.s_Instance=null;
	}
	#endregion

	/// <summary>
	/// Survives scene loads, so the reply still finds this object after the scene changes.
	/// </summary>
	void Awake(){
		DontDestroyOnLoad(this);
	}

	class SendPacket
	{
		public long iCommandTime;
		public int iUserLevel;
	}

	public void LevelUpPacketSendMessage(int iUserLevel)
	{
		SendPacket Msgpkt = new SendPacket();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		Msgpkt.iUserLevel = iUserLevel;
		// With posting off, the packet is serialized to a string here; with it on, NetProcManager
		// gets the object itself.
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize(Msgpkt);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.LEVEL_UP, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.LEVEL_UP, Msgpkt);
		}
	}

	class ReceivePacket
	{
		public int iErrorCode;
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		// Error code 0 needs nothing further, since the level-up is already applied on the client.
		if (Msgpkt.iErrorCode != 0) {
			SysComManager.instance.ViewErrorCheck(Msgpkt.iErrorCode);
		}
	}
}
