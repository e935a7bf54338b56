/*
 * Sends a test request that sets the account's item list on the server to the list given, stamped
 * with UserManager's command time. The request goes out as a JSON string or, when POST is in use,
 * as the packet object. ReceiveMessage only reports a failure code; a success changes nothing
 * locally.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Test cheat: replaces the account items with the given list on the server.
/// </summary>
public class TestItemPacket : MonoBehaviour {
	#region Singleton:TestItemPacket
	private static TestItemPacket s_Instance=null;
	public static TestItemPacket instance{get{
			if(TestItemPacket.s_Instance==null){
				TestItemPacket.s_Instance=FindObjectOfType(typeof(TestItemPacket)) as TestItemPacket;
				if (TestItemPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("TestItemPacket");
					TestItemPacket.s_Instance=obj.AddComponent(typeof(TestItemPacket)) as TestItemPacket;
				}
			}
			return TestItemPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		TestItemPacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	class SendPacket
	{
		public long iCommandTime;
		public List<ItemManager.ItemDto> item_list = new List<ItemManager.ItemDto>();
	}

	public void TestItemPacketSendMessage(List<ItemManager.ItemDto> listItem)
	{
		SendPacket Msgpkt = new SendPacket();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		// The caller's list replaces the empty default list, so it is what gets serialized or
		// posted.
		Msgpkt.item_list = listItem;
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize(Msgpkt);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.TS_MOD_ITEM, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.TS_MOD_ITEM, Msgpkt);
		}
	}

	class ReceivePacket
	{
		public int iErrorCode;
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		// A zero code ends here: local item data is not refreshed by this reply.
		if (Msgpkt.iErrorCode != 0) {
			SysComManager.instance.ViewErrorCheck(Msgpkt.iErrorCode);
		}
	}
}
