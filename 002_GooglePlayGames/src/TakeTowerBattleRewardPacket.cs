/*
 * Asks the server for a tower battle reward and, in unlimited tower battles, passes the returned
 * reward list and chosen index to the win/lose screen. TakeTowerBattleRewardPacketSendMessage
 * queues a request carrying the command time and clears the success flag. ReceiveMessage sets the
 * flag true on error code 0 and shows the error otherwise.
 */
using UnityEngine;
using JsonFx.Json;
using System.Collections.Generic;

public class TakeTowerBattleRewardPacket : MonoBehaviour {
	#region Instance
	// 객체를 담을 변수를 하나 만든다.
	private static TakeTowerBattleRewardPacket s_Instance = null;
	// 외부에서 접근 가능하도록
	public static TakeTowerBattleRewardPacket instance {
		// Finds an existing component or creates a GameObject named TakeTowerBattleRewardPacket
		// with one attached, then caches it.
		get {
			// 변수가 비어있다면
			if(s_Instance == null) {
				// 자기 자신의 인스턴스를 얻는다.
				s_Instance = FindObjectOfType(typeof (TakeTowerBattleRewardPacket)) as TakeTowerBattleRewardPacket;
				
				// 이 프로젝트에 TakeTowerBattleRewardPacket 클래스를 가진 객체가 없다면
				if(s_Instance == null)
				{
					// TakeTowerBattleRewardPacket 이름의 빈 객체를 만들어 instance 변수에 담는다.
					GameObject obj = new GameObject("TakeTowerBattleRewardPacket");
					s_Instance =  obj.AddComponent(typeof(TakeTowerBattleRewardPacket)) as TakeTowerBattleRewardPacket;
				}
			}
			
			return s_Instance;
		}
	}
	
	void OnApplicationQuit() 
	{
		s_Instance = null;	
	}
	#endregion
	/// <summary>
	/// Starts false from its initializer, and Awake in this class does not reset it.
	/// </summary>
	private bool m_bReceiveSuccessFlag = false;
	
	private sealed class SendPacket
	{
		public long iCommandTime = 0;
	}
	
	
	private sealed class ReceivePacket
	{
		public int iErrorCode = 0;
		public int iChoiceIdx = 0;

		public List<TreasureManager.RewardDto> trickReward_list                 = new List<TreasureManager.RewardDto>();
	}
	
	void Awake()
	{
		GameObject.DontDestroyOnLoad(this);
	}
	
	public void TakeTowerBattleRewardPacketSendMessage()
	{
		SendPacket sendData = new SendPacket();
		sendData.iCommandTime = UserManager.instance.GetCommandTime();
		

		
		// The post setting picks between queuing a JSON string and queuing the packet object.
		if(SettingManager.instance.GetPostUse() == false)
		{
			string jsonString = JsonWriter.Serialize(sendData);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.TAKE_TOWER_BATTLE_REWARD , jsonString);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.TAKE_TOWER_BATTLE_REWARD, sendData);
		}
		
		m_bReceiveSuccessFlag = false;
	}
	
	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket infoPacket = JsonReader.Deserialize<ReceivePacket>(strMessage);
		
		if(infoPacket.iErrorCode == 0)
		{			
			// In any other battle type the rewards are not shown, but the flag still becomes true.
			if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER)
			{
				WinLose_Controller.instance.SetSecondSelect();
				// SetSecondSelect runs before the rewards and the choice index are handed over.
				WinLose_Controller.instance.Set_Tower_2nd_Reward_Setting( infoPacket.trickReward_list, infoPacket.iChoiceIdx);
			}
			m_bReceiveSuccessFlag = true;
		}
		else
		{
			SysComManager.instance.ViewErrorCheck(infoPacket.iErrorCode);
			m_bReceiveSuccessFlag = false;
		}
		
	}

	public bool GetReceiveSuccessFlag()	{	return m_bReceiveSuccessFlag;	}
}
