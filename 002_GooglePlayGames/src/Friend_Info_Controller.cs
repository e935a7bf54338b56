/*
 * On click sends a BattleRecordPacket request built from the stored view-mode flag, user ID and
 * mail ID, which stay false/0 until their setters are called.
 */
using UnityEngine;

public class Friend_Info_Controller : MonoBehaviour {

	private long UserID;
	private bool bViewMode;
	private long MailID;
	
	void OnClick () {
		BattleRecordPacket.instance.BattleRecordPacketSendMessage(bViewMode, UserID, MailID, false);
	}
	public void SetFriendUserID(long FriendUserID)
	{
		UserID = FriendUserID;
	}
	public void SetViewMode(bool AllianceFlag)
	{
		bViewMode = AllianceFlag;
	}
	public void SetMailID(long iID)
	{
		MailID = iID;
	}
}
