/*
 * On click, sends an ItemLockPacket request of type GOTO_UNIT with both other arguments null.
 */
using UnityEngine;

public class GoTo_Unit : MonoBehaviour {
	
	
	void OnClick ()
	{
		ItemLockPacket.instance.ItemLockPacketSendMessage(ItemLockPacket.LOCKFUNCTION_TYPE.GOTO_UNIT, null, null);
	}
}
