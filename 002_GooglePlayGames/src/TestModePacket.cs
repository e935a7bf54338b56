/*
 * Sends one request carrying thirteen test values, plus the command time, to overwrite the
 * account's values. It then tracks whether the server accepted them. Sending clears
 * m_bReceiveSuccessFlag, and a reply with error code 0 sets it, so polling GetReceiveSuccessFlag
 * after a send tells whether that request has succeeded yet. Failures go to SysComManager and
 * leave the flag false.
 */
using UnityEngine;

/// <summary>
/// Test level: overwrites the account's values with SettingManager's test values right after
/// login, before the full sync reads them back.
/// </summary>
public class TestModePacket : MonoBehaviour {
	#region Singleton:TestModePacket
	private static TestModePacket s_Instance=null;
	public static TestModePacket instance{get{
			if(TestModePacket.s_Instance==null){
				TestModePacket.s_Instance=FindObjectOfType(typeof(TestModePacket)) as TestModePacket;
				if (TestModePacket.s_Instance==null)
				{
					GameObject obj = new GameObject("TestModePacket");
					TestModePacket.s_Instance=obj.AddComponent(typeof(TestModePacket)) as TestModePacket;
				}
			}
			return TestModePacket.s_Instance;
		}}
	void OnApplicationQuit(){
		TestModePacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// False from each send until a reply with error code 0 arrives; it is never set true by
	/// anything else.
	/// </summary>
	bool m_bReceiveSuccessFlag = false;

	/// <summary>
	/// Callers poll this after sending; false means either no reply yet or a failed one.
	/// </summary>
	public bool GetReceiveSuccessFlag()
	{
		return m_bReceiveSuccessFlag;
	}

	class SendPacket
	{
		public long iCommandTime;
		public int iUserLevel;
		public int iUserCoin;
		public int iUserGem;
		public int iUserTurn;
		public int iStaticQuestId;
		public int iStaticLevelQuestId;
		public bool bInitPresentRecord;
		public int iStaticStageId;
		public bool bAcceptAllianceFromFriends;
		public int iUserCoupon;
		public int iUserFriendShipPoint;
		public int iUserTrophyPoint;
		public int iUserMatchPoint;
	}

	/// <summary>
	/// Each parameter is copied unchanged into the field of the same name; nothing is validated or
	/// clamped here.
	/// </summary>
	public void TestModePacketSendMessage(int iUserLevel, int iUserCoin, int iUserGem, int iUserTurn, int iStaticQuestId, int iStaticLevelQuestId,
										 bool bInitPresentRecord, int iStaticStageId, bool bAcceptAllianceFromFriends,
										 int iUserCoupon, int iUserFriendShipPoint, int iUserTrophyPoint, int iUserMatchPoint)
	{
		SendPacket Msgpkt = new SendPacket();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		Msgpkt.iUserLevel = iUserLevel;
		Msgpkt.iUserCoin = iUserCoin;
		Msgpkt.iUserGem = iUserGem;
		Msgpkt.iUserTurn = iUserTurn;
		Msgpkt.iStaticQuestId = iStaticQuestId;
		Msgpkt.iStaticLevelQuestId = iStaticLevelQuestId;
		Msgpkt.bInitPresentRecord = bInitPresentRecord;
		Msgpkt.iStaticStageId = iStaticStageId;
		Msgpkt.bAcceptAllianceFromFriends = bAcceptAllianceFromFriends;
		Msgpkt.iUserCoupon = iUserCoupon;
		Msgpkt.iUserFriendShipPoint = iUserFriendShipPoint;
		Msgpkt.iUserTrophyPoint = iUserTrophyPoint;
		Msgpkt.iUserMatchPoint = iUserMatchPoint;
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize(Msgpkt);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.SET_TEST_MODE, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.SET_TEST_MODE, Msgpkt);
		}
		// Cleared only after the request is queued, so a success left over from an earlier request
		// does not stay visible for the new one.
		m_bReceiveSuccessFlag = false;
	}

	class ReceivePacket
	{
		public int iErrorCode;
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		if (Msgpkt.iErrorCode == 0) {
			m_bReceiveSuccessFlag = true;
		}else{
			// A nonzero code leaves the flag false, so a poller keeps waiting while SysComManager
			// shows the error.
			SysComManager.instance.ViewErrorCheck(Msgpkt.iErrorCode);
		}
	}
}
