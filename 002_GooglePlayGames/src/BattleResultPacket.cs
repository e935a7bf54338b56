/*
 * Builds the battle-result request from BattleManager's outcome, queues it on NetProcManager, and
 * later applies the server's reply. BattleResultPacketSendMessage records the win flag and clears
 * the success flag. ReceiveMessage, called with the reply text, sets the flag again only when the
 * error code is 0, and then hands the rewards to WinLose_Controller. GetReceiveSuccessFlag
 * therefore reads false from each send until a successful reply arrives. One instance is shared
 * through the instance property and survives scene loads.
 */
using UnityEngine;
using JsonFx.Json;
using System.Collections.Generic;

public class BattleResultPacket : MonoBehaviour
{
	private bool            m_bReceiveSuccessFlag;
	private static BattleResultPacket m_Instance = null;
    private bool m_bUserWin;

    #region CLASS_DEFINE

    /// <summary>
    /// Request body. For non-tower battles battleStageTower keeps its freshly constructed instance,
    /// so its three counters are sent as 0.
    /// </summary>
    private class SendPacket
	{
		public long				  iCommandTime;
		public bool				  bWin;
        
        public List<BattleManager.ResultDamageInfo> userDamage_list = new List<BattleManager.ResultDamageInfo>();

        public BattleStageTowerInfo		   battleStageTower = new BattleStageTowerInfo();    //타워

	}

    public class BattleStageTowerInfo     //타워
    {
        public int iScore;
        public int iStar;
        public int iRound;
    }

    /// <summary>
    /// Reply body. An iErrorCode of 0 marks success, and which reward fields are read depends on
    /// the battle type at receive time.
    /// </summary>
    private class ReceivePacket
    {
        public int				    		iErrorCode;
        public int						iRewardRankPoint;
        public int						iStraightVictoriesInArena;				// 아레나 -> 연승, 승리할때만 세팅된다.
        public int                      iCntOfAddBonusStraightVictories;	    // 아레나 -> 연승, 추가 보상 카운트, 아레나 연승 카운트가 '11 -> 101' 또는 '30 -> 300'로 바뀔때 세팅된다.
        public string			    	szErrorMsg = string.Empty;

        public List<TreasureManager.RewardDto>      battleReward_list   = new List<TreasureManager.RewardDto>();
        public List<TreasureManager.RewardDto>      resultReward_list   = new List<TreasureManager.RewardDto>();

        public List<long>			    adventurerUserId_list = new List<long>();

        public ResBattleStageTowerInfo	  resBattleStageTower = new ResBattleStageTowerInfo();     //타워

    }

    public class ResBattleStageTowerInfo    //타워
    {
        public int iChoiceIdx ;
        public List<TreasureManager.RewardDto>      trickReward_list   = new List<TreasureManager.RewardDto>();    //지금은 의미 없음
    }

    #endregion
    #region INSTANCE & FUNCTION

    /// <summary>
    /// Reuses a component already in the scene when one exists and creates a new GameObject holding
    /// one only when the lookup finds none, so callers get an instance even if none was placed in
    /// the scene.
    /// </summary>
    public static BattleResultPacket instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = FindObjectOfType(typeof(BattleResultPacket)) as BattleResultPacket;
				if (m_Instance == null)
				{
					GameObject go = new GameObject("BattleResultPacket");
					m_Instance = go.AddComponent(typeof(BattleResultPacket)) as BattleResultPacket;
				}
			}
			return m_Instance;
		}
	}
	
	void OnApplicationQuit()
	{
		m_Instance = null;
	}
	
	void Awake()
	{
		DontDestroyOnLoad(this);
		m_bReceiveSuccessFlag  = false;
	}
	
	public void BattleResultPacketSendMessage(bool bDefaultWin = false)
	{
		SendPacket sendPacket = new SendPacket();
		
		sendPacket.iCommandTime = UserManager.instance.GetCommandTime();

		if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER)      //타워 - 상세 내용 보내기
            sendPacket.battleStageTower = BattleManager.instance.GetBattleScoreResult();

	    // A default win ignores BattleManager's state and reports a win with an empty damage list.
	    if(bDefaultWin) {
			sendPacket.bWin = true;
			sendPacket.userDamage_list = new List<BattleManager.ResultDamageInfo>();            
            //자동전투에서 보스가 살아 있을 경우 성공 처리
		} else {
			sendPacket.bWin                = BattleManager.instance.GetBattleWin();
			sendPacket.userDamage_list     = BattleManager.instance.GetResultDamageList();
		}
	   
	    // Cached at send time because the reply carries no win flag. ReceiveMessage reads this to
	    // decide whether to call CallDRATADEXServerPushFriendBattle.
	    m_bUserWin = sendPacket.bWin == true;

		// With post use off, the packet is serialized to a JSON string here. With it on, the
		// object itself is handed to NetProcManager.
		if(SettingManager.instance.GetPostUse() == false)
		{
			string sendMessage = JsonWriter.Serialize(sendPacket);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.BATTLERESULT, sendMessage);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.BATTLERESULT, sendPacket);
		}
		
		// Cleared after queuing, so a flag left over from an earlier successful reply is not taken
		// as the answer to this request.
		m_bReceiveSuccessFlag  = false;
	}
	
	
    public void ReceiveMessage(string strMessage)
    {
        ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);
		if(receivePacket.iErrorCode == 0)
		{
			m_bReceiveSuccessFlag  = true;

		    if (m_bUserWin)
		    {
		        ValrefenPushManager.instance.CallDRATADEXServerPushFriendBattle();
		    }

		    // The battle type is read again now, not at send time, to choose between the tower
		    // reward and the normal reward set.
		    if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER)
		    {   //타워
                WinLose_Controller.instance.Set_Tower_Reward_Setting(receivePacket.resBattleStageTower.trickReward_list, receivePacket.resBattleStageTower.iChoiceIdx);
		    }
		    else
		    {
                WinLose_Controller.instance.Set_Reward_Setting(receivePacket.battleReward_list, receivePacket.resultReward_list, receivePacket.iRewardRankPoint, receivePacket.iStraightVictoriesInArena, receivePacket.iCntOfAddBonusStraightVictories);
            }
		}
		else
		{
			// On failure only the error is shown, and no reward is passed to WinLose_Controller.
			SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
			m_bReceiveSuccessFlag  = false;
		}
    }

	public bool GetReceiveSuccessFlag()
	{
		return m_bReceiveSuccessFlag;
	}
    #endregion
}
