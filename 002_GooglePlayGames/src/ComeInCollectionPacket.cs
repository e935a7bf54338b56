/*
 * Queues the collection request and handles its reply. A reply with error code 0 stores its
 * collection list, passes its completion flags to UserManager and raises the success flag; any
 * other code goes to SysComManager. Callers poll GetReceiveSuccessFlag, which the send clears,
 * before they read GetCollectionList.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

/// <summary>
/// Entering the hero collection: the server answers, for every collection of tb_collection, the
/// heroes of it the account has owned and whether its reward was taken, and the collection marks
/// of the town.
/// </summary>
public class ComeInCollectionPacket : MonoBehaviour {
	#region Singleton:ComeInCollectionPacket
	private static ComeInCollectionPacket s_Instance=null;
	public static ComeInCollectionPacket instance{get{
			if(ComeInCollectionPacket.s_Instance==null){
				ComeInCollectionPacket.s_Instance=FindObjectOfType(typeof(ComeInCollectionPacket)) as ComeInCollectionPacket;
				if (ComeInCollectionPacket.s_Instance==null)
				{
					GameObject obj = new GameObject("ComeInCollectionPacket");
					ComeInCollectionPacket.s_Instance=obj.AddComponent(typeof(ComeInCollectionPacket)) as ComeInCollectionPacket;
				}
			}
			return ComeInCollectionPacket.s_Instance;
		}}
	void OnApplicationQuit(){
		ComeInCollectionPacket.s_Instance=null;
	}
	#endregion

	/// <summary>
	/// One collection's entry from the reply; iStaticUnitId_list starts as an empty list rather
	/// than null.
	/// </summary>
	public class CollectionDto
	{
		public int iStaticCollectionId;
		public List<int> iStaticUnitId_list = new List<int>();
		public bool bTakeReward;
	}

	private bool m_bReceiveSuccessFlag = false;
	/// <summary>
	/// Holds the last successful reply's list; a failed reply leaves it unchanged.
	/// </summary>
	private List<CollectionDto> m_listCollection = new List<CollectionDto>();

	void Awake(){
		DontDestroyOnLoad(this);
		m_bReceiveSuccessFlag = false;
	}

	public bool GetReceiveSuccessFlag()
	{
		return m_bReceiveSuccessFlag;
	}

	public List<CollectionDto> GetCollectionList()
	{
		return m_listCollection;
	}

	private sealed class SendPacket
	{
		public long iCommandTime = 0;
	}

	private sealed class ReceivePacket
	{
		public int iErrorCode = 0;
		public string szErrorMsg = string.Empty;
		public List<CollectionDto> collection_list = new List<CollectionDto>();
		/// <summary>
		/// Flags for the town's collection marks, forwarded to UserManager.SetCollectionComplete
		/// rather than kept here.
		/// </summary>
		public bool bCompleteCollection = false;
		public bool bNewCollectionUnit = false;
	}

	public void ComeInCollectionPacketSendMessage()
	{
		SendPacket sendData = new SendPacket();
		sendData.iCommandTime = UserManager.instance.GetCommandTime();

		if(SettingManager.instance.GetPostUse() == false)
		{
			string jsonString = JsonWriter.Serialize(sendData);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.COME_IN_COLLECTION, jsonString);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.COME_IN_COLLECTION, sendData);
		}

		// Reset after queuing, so the flag reads false until this request's reply succeeds.
		m_bReceiveSuccessFlag = false;
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

		if(receivePacket.iErrorCode == 0)
		{
			// The reply's own list object is stored and GetCollectionList returns it by reference,
			// so all callers share one list. The next successful reply replaces it rather than
			// merging with it.
			m_listCollection = receivePacket.collection_list;
			UserManager.instance.SetCollectionComplete(receivePacket.bCompleteCollection, receivePacket.bNewCollectionUnit);
			m_bReceiveSuccessFlag = true;
		}
		else
		{
			m_bReceiveSuccessFlag = false;
			SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
		}
	}
}
