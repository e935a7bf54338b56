/*
 * Sends a building's new map position to the server and handles the reply. The request carries
 * UserManager's command time, the building id and the position. It is queued on NetProcManager as
 * an interrupt: as JsonFx text when SettingManager's POST use is off, and as the SendPacket object
 * itself when it is on. The reply is read back into ReceivePacket. Error code 0 passes its quest
 * list to QuestsInfoPacket while quests run, and any other code goes to SysComManager's error
 * view.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Moves a placed building to another map position.
/// </summary>
public class MoveBuildingPacket : MonoBehaviour {
	#region Singleton:MoveBuildingPacket
	private static MoveBuildingPacket s_Instance=null;
	/// <summary>
	/// The getter first looks for a MoveBuildingPacket already in the scene and creates a new
	/// GameObject holding one only if none is found.
	/// </summary>
	public static MoveBuildingPacket instance{get{
			if(MoveBuildingPacket.s_Instance==null){
				MoveBuildingPacket.s_Instance=FindObjectOfType(typeof(MoveBuildingPacket)) as MoveBuildingPacket;
				if (MoveBuildingPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("MoveBuildingPacket");
					MoveBuildingPacket.s_Instance=obj.AddComponent(typeof(MoveBuildingPacket)) as MoveBuildingPacket;
				}
			}
			return MoveBuildingPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		MoveBuildingPacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	class SendPacket
	{
		public long iCommandTime;
		public long iBuildingId;
		public int iPosX;
		public int iPosY;
	}

	public void MoveBuildingPacketSendMessage(long lBuildingId, int iPosX, int iPosY)
	{
		SendPacket Msgpkt = new SendPacket();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		Msgpkt.iBuildingId = lBuildingId;
		Msgpkt.iPosX = iPosX;
		Msgpkt.iPosY = iPosY;
		// Both branches queue the request under MOVEBUILDING; only the payload form differs, text
		// for GET and the object for POST.
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize(Msgpkt);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.MOVEBUILDING, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.MOVEBUILDING, Msgpkt);
		}
	}

	class ReceivePacket
	{
		public int iErrorCode;
		public List<QuestManager.QuestDto> quest_list = new List<QuestManager.QuestDto>();
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		if (Msgpkt.iErrorCode == 0) {
			if(NetProcManager.instance.QuestRunStateValue == true)
			{
				QuestsInfoPacket.instance.SetQuestList(Msgpkt.quest_list);
			}
		}else{
			SysComManager.instance.ViewErrorCheck(Msgpkt.iErrorCode);
		}
	}
}
