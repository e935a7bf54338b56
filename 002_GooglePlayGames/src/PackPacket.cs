using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reply to a pack request, the batch of the entries queued with NetProcManager.addPackPacket. The
/// reply holds one reply per entry, in order, each shaped and routed like the reply to that
/// command sent alone.
/// </summary>
public class PackPacket : MonoBehaviour {
	#region Singleton:PackPacket
	private static PackPacket s_Instance=null;
	public static PackPacket instance{get{
			if(PackPacket.s_Instance==null){
				PackPacket.s_Instance=FindObjectOfType(typeof(PackPacket)) as PackPacket;
				if (PackPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("PackPacket");
					PackPacket.s_Instance=obj.AddComponent(typeof(PackPacket)) as PackPacket;
				}
			}
			return PackPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		PackPacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	class ReceivePacket
	{
		public int iErrorCode;
		public List<object> reply_list = new List<object>();
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		if (Msgpkt.iErrorCode == 0) {
			foreach(object objReply in Msgpkt.reply_list)
			{
				NetProcManager.instance.ReceivePacketProcess(NetProcManager.NetMessageType.PACK, JsonFx.Json.JsonWriter.Serialize(objReply));
			}
		}else{
			SysComManager.instance.ViewErrorCheck(Msgpkt.iErrorCode);
		}
	}
}
