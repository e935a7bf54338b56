/*
 * Asks the server for the reward of a hero collection, given the collection's static id, and
 * applies the reply. The request is queued on NetProcManager as an interrupt packet.
 * ReceiveMessage deserializes the reply, replaces the user record and passes the two collection
 * flags to UserManager.
 */
using UnityEngine;

/// <summary>
/// Takes the reward for a completed hero collection.
/// </summary>
public class TakeCollectionRewardPacket : MonoBehaviour {
	#region Singleton:TakeCollectionRewardPacket
	private static TakeCollectionRewardPacket s_Instance=null;
	public static TakeCollectionRewardPacket instance{get{
			if(TakeCollectionRewardPacket.s_Instance==null){
				TakeCollectionRewardPacket.s_Instance=FindObjectOfType(typeof(TakeCollectionRewardPacket)) as TakeCollectionRewardPacket;
				if (TakeCollectionRewardPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("TakeCollectionRewardPacket");
					TakeCollectionRewardPacket.s_Instance=obj.AddComponent(typeof(TakeCollectionRewardPacket)) as TakeCollectionRewardPacket;
				}
			}
			return TakeCollectionRewardPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		TakeCollectionRewardPacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	class SendPacket
	{
		public long iCommandTime;
		public int iStaticCollectionId;
	}

	/// <summary>
	/// iCommandTime is taken from UserManager when the packet is built.
	/// </summary>
	public void TakeCollectionRewardPacketSendMessage(int iStaticCollectionId)
	{
		SendPacket Msgpkt = new SendPacket();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		Msgpkt.iStaticCollectionId = iStaticCollectionId;
		// With GetPostUse false the packet is serialized to a JSON string; otherwise the object
		// itself is queued. Both paths use TAKE_COLLECTION_REWARD.
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize(Msgpkt);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.TAKE_COLLECTION_REWARD, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.TAKE_COLLECTION_REWARD, Msgpkt);
		}
	}

	class ReceivePacket
	{
		public int iErrorCode;
		public UserManager.UserDto user = new UserManager.UserDto();
		public bool bCompleteCollection;
		public bool bNewCollectionUnit;
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		// Error code 0 is success. Any other code goes only to ViewErrorCheck, leaving the user
		// record unchanged.
		if (Msgpkt.iErrorCode == 0) {
			// The whole user record is replaced with the server's.
			UserManager.instance.UserInfoValue = Msgpkt.user;
			UserManager.instance.SetCollectionComplete(Msgpkt.bCompleteCollection, Msgpkt.bNewCollectionUnit);
		}else{
			SysComManager.instance.ViewErrorCheck(Msgpkt.iErrorCode);
		}
	}
}
