/*
 * Sends the stage id with the command time. On success the user record and the scenario progress
 * are both replaced with the server's copies; on failure only the error code is shown. Both stores
 * come from the one reply, so user values and story progress update together. Requests are JSON
 * text, or the packet object when the POST transport is on.
 */
using UnityEngine;

/// <summary>
/// Takes the reward of a cleared story stage.
/// </summary>
public class RewardStagePacket : MonoBehaviour {
	#region Singleton:RewardStagePacket
	private static RewardStagePacket s_Instance=null;
	public static RewardStagePacket instance{get{
			if(RewardStagePacket.s_Instance==null){
				RewardStagePacket.s_Instance=FindObjectOfType(typeof(RewardStagePacket)) as RewardStagePacket;
				if (RewardStagePacket.s_Instance==null)
				{
					GameObject obj = new GameObject("RewardStagePacket");
					RewardStagePacket.s_Instance=obj.AddComponent(typeof(RewardStagePacket)) as RewardStagePacket;
				}
			}
			return RewardStagePacket.s_Instance;
		}}
	void OnApplicationQuit(){
		RewardStagePacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	class SendPacket
	{
		public long iCommandTime;
		public int iStaticStageId;
	}

	/// <summary>
	/// The stage id is sent as given; a refusal comes back as a nonzero error code and is handled
	/// in ReceiveMessage.
	/// </summary>
	public void RewardStagePacketSendMessage(int iStaticStageId)
	{
		SendPacket Msgpkt = new SendPacket();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		Msgpkt.iStaticStageId = iStaticStageId;
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize(Msgpkt);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.TAKE_REWARD_STAGE_MISSION, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.TAKE_REWARD_STAGE_MISSION, Msgpkt);
		}
	}

	class ReceivePacket
	{
		public int iErrorCode;
		public UserManager.UserDto user = new UserManager.UserDto();
		public StoryManager.ScenarioDto scenario = new StoryManager.ScenarioDto();
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		if (Msgpkt.iErrorCode == 0) {
			UserManager.instance.UserInfoValue = Msgpkt.user;
			UserManager.instance.SetScenarioInfoOnServer(Msgpkt.scenario);
		}else{
			SysComManager.instance.ViewErrorCheck(Msgpkt.iErrorCode);
		}
	}
}
