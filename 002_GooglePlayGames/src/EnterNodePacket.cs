/*
 * Sends the chosen story node id and, on a zero error code, hands the reply's scenario to
 * UserManager. GetReceiveSuccessFlag reads false from each send until a successful reply has been
 * applied, and stays false after an error reply. As with the other request classes, the packet is
 * queued as JSON text or as the object, depending on SettingManager.GetPostUse.
 */
using UnityEngine;
using JsonFx.Json;

/// <summary>
/// Enters a node (region) of the story map. The server records it and answers the account's story
/// progress, which UserManager keeps.
/// </summary>
public class EnterNodePacket : MonoBehaviour {
	#region Singleton:EnterNodePacket
	private static EnterNodePacket s_Instance=null;
	public static EnterNodePacket instance{get{
			if(EnterNodePacket.s_Instance==null){
				EnterNodePacket.s_Instance=FindObjectOfType(typeof(EnterNodePacket)) as EnterNodePacket;
				if (EnterNodePacket.s_Instance==null)
				{
					GameObject obj = new GameObject("EnterNodePacket");
					EnterNodePacket.s_Instance=obj.AddComponent(typeof(EnterNodePacket)) as EnterNodePacket;
				}
			}
			return EnterNodePacket.s_Instance;
		}}
	void OnApplicationQuit(){
		EnterNodePacket.s_Instance=null;
	}
	#endregion

	/// <summary>
	/// Cleared by Awake and by every send; set true only at the end of a successful ReceiveMessage.
	/// </summary>
	private bool m_bReceiveSuccessFlag = false;

	void Awake(){
		DontDestroyOnLoad(this);
		m_bReceiveSuccessFlag = false;
	}

	public bool GetReceiveSuccessFlag()
	{
		return m_bReceiveSuccessFlag;
	}

	private sealed class SendPacket
	{
		public long iCommandTime = 0;
		public int iStaticNodeId = 0;
	}

	private sealed class ReceivePacket
	{
		public int iErrorCode = 0;
		public string szErrorMsg = string.Empty;
		public StoryManager.ScenarioDto scenario = new StoryManager.ScenarioDto();
	}

	/// <summary>
	/// iStaticNodeId is a tb_storynode id.
	/// </summary>
	public void EnterNodePacketSendMessage(int iStaticNodeId)
	{
		SendPacket sendData = new SendPacket();
		sendData.iCommandTime = UserManager.instance.GetCommandTime();
		sendData.iStaticNodeId = iStaticNodeId;

		if(SettingManager.instance.GetPostUse() == false)
		{
			string jsonString = JsonWriter.Serialize(sendData);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.ENTER_NODE, jsonString);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.ENTER_NODE, sendData);
		}

		// Cleared on every send, so a true left over from an earlier node entry does not read as
		// this entry's success.
		m_bReceiveSuccessFlag = false;
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

		if(receivePacket.iErrorCode == 0)
		{
			// The scenario is stored before the flag turns true, so a reader that sees true also
			// finds the new story progress in UserManager.
			UserManager.instance.SetScenarioInfoOnServer(receivePacket.scenario);
			m_bReceiveSuccessFlag = true;
		}
		else
		{
			// An error reply sets the flag to false explicitly and leaves the stored scenario
			// untouched.
			m_bReceiveSuccessFlag = false;
			SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
		}
	}
}
