/*
 * Sends a request holding only the command time. When the reply's error code is 0, its scenario
 * record goes to UserManager.SetScenarioInfoOnServer, the same setter RewardStagePacket uses.
 * Unlike that packet, this reply has no user record, so only the story progress changes. The
 * request is queued as JSON text, or on the POST transport as the object.
 */
using UnityEngine;

/// <summary>
/// Reloads how far the story has come.
/// </summary>
public class ScenarioInfoPacket : MonoBehaviour {
	#region Singleton:ScenarioInfoPacket
	private static ScenarioInfoPacket s_Instance=null;
	public static ScenarioInfoPacket instance{get{
			if(ScenarioInfoPacket.s_Instance==null){
				ScenarioInfoPacket.s_Instance=FindObjectOfType(typeof(ScenarioInfoPacket)) as ScenarioInfoPacket;
				if (ScenarioInfoPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("ScenarioInfoPacket");
					ScenarioInfoPacket.s_Instance=obj.AddComponent(typeof(ScenarioInfoPacket)) as ScenarioInfoPacket;
				}
			}
			return ScenarioInfoPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		ScenarioInfoPacket.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	class SendPacket
	{
		public long iCommandTime;
	}

	public void ScenarioInfoPacketSendMessage()
	{
		SendPacket Msgpkt = new SendPacket();
		Msgpkt.iCommandTime = UserManager.instance.GetCommandTime();
		if(!SettingManager.instance.GetPostUse())
		{
			string strSend = JsonFx.Json.JsonWriter.Serialize(Msgpkt);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.SCENARIO_INFO, strSend);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.SCENARIO_INFO, Msgpkt);
		}
	}

	class ReceivePacket
	{
		public int iErrorCode;
		/// <summary>
		/// Preset to an empty record, so a success reply missing the field still passes a non-null
		/// scenario to UserManager.
		/// </summary>
		public StoryManager.ScenarioDto scenario = new StoryManager.ScenarioDto();
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket Msgpkt = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		if (Msgpkt.iErrorCode == 0) {
			UserManager.instance.SetScenarioInfoOnServer(Msgpkt.scenario);
		}else{
			SysComManager.instance.ViewErrorCheck(Msgpkt.iErrorCode);
		}
	}
}
