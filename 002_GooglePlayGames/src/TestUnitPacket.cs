/*
 * Sends a test request that sets the account's unit list on the server to the list given, stamped
 * with UserManager's command time. The packet goes out as JSON text, or as the object itself when
 * POST is in use. The reply is checked only for an error code, which SysComManager reports when
 * nonzero.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Test cheat: replaces the account units with the given list on the server.
/// </summary>
public class TestUnitPacket : MonoBehaviour {
	#region Singleton:TestUnitPacket
	private static TestUnitPacket s_Instance=null;
	public static TestUnitPacket instance{get{
			if(TestUnitPacket.s_Instance==null){
				TestUnitPacket.s_Instance=FindObjectOfType(typeof(TestUnitPacket)) as TestUnitPacket;
				if (TestUnitPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("TestUnitPacket");
					TestUnitPacket.s_Instance=obj.AddComponent(typeof(TestUnitPacket)) as TestUnitPacket;
				}
			}
			return TestUnitPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		TestUnitPacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	class SendPacket
	{
		public long iCommandTime;
		public List<ArmyManager.UnitDto> unit_list = new List<ArmyManager.UnitDto>();
	}

	public void TestUnitPacketSendMessage(List<ArmyManager.UnitDto> listUnit)
	{
		SendPacket Msgpkt = new SendPacket();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		// The list passed in takes the place of the field's empty default and is sent as given.
		Msgpkt.unit_list = listUnit;
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize(Msgpkt);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.TS_MOD_UNIT, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.TS_MOD_UNIT, Msgpkt);
		}
	}

	class ReceivePacket
	{
		public int iErrorCode;
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		// On success nothing more happens; the local army data is not updated from this reply.
		if (Msgpkt.iErrorCode != 0) {
			SysComManager.instance.ViewErrorCheck(Msgpkt.iErrorCode);
		}
	}
}
