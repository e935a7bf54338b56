/*
 * Sends a request to break one hero down and handles the server's answer. The send packs the
 * command time and both unit ids, and queues the request on NetProcManager as a JSON string or as
 * the object itself. On success the answered item inventory goes to ItemManager and the reward
 * goes to Disassemble_Manager's HERO_REWARD_INIT step; on any error the disassemble screen is
 * closed and the error code is shown.
 */
using UnityEngine;
using JsonFx.Json;

/// <summary>
/// Breaks a hero down into a reward item. The reward goes to the disassemble screen; the hero
/// itself leaves the army when that screen is closed.
/// </summary>
public class HeroDisassemblePacket : MonoBehaviour {
	#region Singleton:HeroDisassemblePacket
	private static HeroDisassemblePacket s_Instance=null;
	/// <summary>
	/// Uses the instance already in the scene, or else makes a GameObject to hold a new one.
	/// </summary>
	public static HeroDisassemblePacket instance{get{
			if(HeroDisassemblePacket.s_Instance==null){
				HeroDisassemblePacket.s_Instance=FindObjectOfType(typeof(HeroDisassemblePacket)) as HeroDisassemblePacket;
				if (HeroDisassemblePacket.s_Instance==null)
				{
					GameObject obj = new GameObject("HeroDisassemblePacket");
					HeroDisassemblePacket.s_Instance=obj.AddComponent(typeof(HeroDisassemblePacket)) as HeroDisassemblePacket;
				}
			}
			return HeroDisassemblePacket.s_Instance;
		}}
	void OnApplicationQuit(){
		HeroDisassemblePacket.s_Instance=null;
	}
	#endregion

	/// <summary>
	/// The object survives scene loads, so an answer arriving after a scene change still reaches
	/// this instance.
	/// </summary>
	void Awake(){
		DontDestroyOnLoad(this);
	}

	private sealed class SendPacket
	{
		public long iCommandTime = 0;
		public long iTargetUnitId = 0;
		public int iStaticUnitId = 0;
	}

	private sealed class ReceivePacket
	{
		public int iErrorCode = 0;
		public string szErrorMsg = string.Empty;
		public ItemManager.ItemInventoryDto itemInventory = new ItemManager.ItemInventoryDto();
		public TreasureManager.RewardDto reward = new TreasureManager.RewardDto();
	}

	public void HeroDisassemblePacketSendMessage(long iTargetUnitId, int iStaticUnitId)
	{
		SendPacket sendData = new SendPacket();
		sendData.iCommandTime = UserManager.instance.GetCommandTime();
		sendData.iTargetUnitId = iTargetUnitId;
		sendData.iStaticUnitId = iStaticUnitId;

		// Only the form of the queued request depends on the post setting; both paths use the
		// HERO_DISASSEMBLE message type.
		if(SettingManager.instance.GetPostUse() == false)
		{
			string jsonString = JsonWriter.Serialize(sendData);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.HERO_DISASSEMBLE, jsonString);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.HERO_DISASSEMBLE, sendData);
		}
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

		if(receivePacket.iErrorCode == 0)
		{
			// The reward item is already in the inventory the server answers.
			if(receivePacket.itemInventory.item_list.Count > 0)
			{
				// Runs only when the answer carries items, so an empty list leaves the current
				// inventory as it was.
				ItemManager.instance.SetItemInfoReceiveOnServer(receivePacket.itemInventory);
			}
			Disassemble_Manager.instance.ProcessDisassemble(Disassemble_Manager.DISASSEMBLE_STEP.HERO_REWARD_INIT, receivePacket.reward);
		}
		else
		{
			// Any nonzero code closes the screen with no reward, before the error view is asked
			// for.
			Disassemble_Manager.instance.ProcessDisassemble(Disassemble_Manager.DISASSEMBLE_STEP.DISASSEMBLE_CLOSE, null, null);
			SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
		}
	}
}
