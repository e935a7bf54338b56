/*
 * Asks the server to move a building under construction on to its next step, then applies the
 * reply. The request holds UserManager's command time, the building id and whether gems are spent.
 * It is queued with NetProcManager as an interrupt: as JsonFx text when SettingManager's POST use
 * is off, and as the object itself when it is on. On error code 0 the reply's user record replaces
 * UserManager.UserInfoValue, and while quests run its quest list goes to QuestsInfoPacket. Any
 * other code is shown through SysComManager.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Moves a building under construction on to its next step, at once for gems when bUseGem.
/// </summary>
public class NextBuildStepPacket : MonoBehaviour {
	#region Singleton:NextBuildStepPacket
	private static NextBuildStepPacket s_Instance=null;
	public static NextBuildStepPacket instance{get{
			if(NextBuildStepPacket.s_Instance==null){
				NextBuildStepPacket.s_Instance=FindObjectOfType(typeof(NextBuildStepPacket)) as NextBuildStepPacket;
				if (NextBuildStepPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("NextBuildStepPacket");
					NextBuildStepPacket.s_Instance=obj.AddComponent(typeof(NextBuildStepPacket)) as NextBuildStepPacket;
				}
			}
			return NextBuildStepPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		NextBuildStepPacket.s_Instance=null;
	}
	#endregion

	/// <summary>
	/// The object is kept across scene loads, so this same instance is still there when the reply
	/// is handled.
	/// </summary>
	void Awake(){
		DontDestroyOnLoad(this);
	}

	class SendPacket
	{
		public long iCommandTime;
		public long iBuildingId;
		public bool bUseGem;
	}

	public void NextBuildStepPacketSendMessage(long lBuildingId, bool bUseGem)
	{
		SendPacket Msgpkt = new SendPacket();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		Msgpkt.iBuildingId = lBuildingId;
		Msgpkt.bUseGem = bUseGem;
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize(Msgpkt);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.NEXTBUILDSTEP, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.NEXTBUILDSTEP, Msgpkt);
		}
	}

	class ReceivePacket
	{
		public int iErrorCode;
		public UserManager.UserDto user = new UserManager.UserDto();
		public List<QuestManager.QuestDto> quest_list = new List<QuestManager.QuestDto>();
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		if (Msgpkt.iErrorCode == 0) {
			// The whole user record is swapped for the one in the reply; its fields are not merged
			// one by one.
			UserManager.instance.UserInfoValue = Msgpkt.user;
			if(NetProcManager.instance.QuestRunStateValue == true)
			{
				QuestsInfoPacket.instance.SetQuestList(Msgpkt.quest_list);
			}
		}else{
			SysComManager.instance.ViewErrorCheck(Msgpkt.iErrorCode);
		}
	}
}
