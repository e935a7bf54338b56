/*
 * Sends a STAGE_EVENT_INFO request stamped with the user's command time and handles the reply. The
 * send step stores the redraw flag in shared state that ReceiveMessage reads later. On a zero
 * error code the reply's list replaces StoryManager's event stages; any other code goes to the
 * error display.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Loads the event stages that are open now. After an event stage timed out, the reply also
/// redraws the event stage list.
/// </summary>
public class StageEventPacket : MonoBehaviour {
	#region Singleton:StageEventPacket
	private static StageEventPacket s_Instance=null;
	public static StageEventPacket instance{get{
			if(StageEventPacket.s_Instance==null){
				StageEventPacket.s_Instance=FindObjectOfType(typeof(StageEventPacket)) as StageEventPacket;
				if (StageEventPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("StageEventPacket");
					StageEventPacket.s_Instance=obj.AddComponent(typeof(StageEventPacket)) as StageEventPacket;
				}
			}
			return StageEventPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		StageEventPacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// Set by each send and read by ReceiveMessage, so a second send before the reply arrives
	/// overwrites it.
	/// </summary>
	bool m_bViewEventStage;

	class SendPacket
	{
		public long iCommandTime;
	}

	/// <summary>
	/// bViewEventStage: redraw the event stage scroll with the reply.
	/// </summary>
	public void StageEventPacketSendMessage(bool bViewEventStage)
	{
		SendPacket Msgpkt = new SendPacket();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		m_bViewEventStage = bViewEventStage;
		// Without post use the packet is serialized to JSON here; with it, the object itself goes
		// to NetProcManager.
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize(Msgpkt);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.STAGE_EVENT_INFO, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.STAGE_EVENT_INFO, Msgpkt);
		}
	}

	class ReceivePacket
	{
		public int iErrorCode;
		public List<StoryManager.StageEventDto> stageEvent_list = new List<StoryManager.StageEventDto>();
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		if (Msgpkt.iErrorCode == 0) {
			StoryManager.instance.SetStageEventList(Msgpkt.stageEvent_list);
			if(m_bViewEventStage)
			{
				// Old cards are destroyed before the event stage scroll is rebuilt from the list
				// just stored.
				Total_Scroll_Manager.instance.Destroy_Card();
				Total_Scroll_Manager.instance.Create_Event_Stage_Scroll(true);
			}
		}else{
			SysComManager.instance.ViewErrorCheck(Msgpkt.iErrorCode);
		}
	}
}
