using UnityEngine;

/// <summary>
/// The build's settings, as the inspector would hold them: server and network mode, login mode,
/// test values, costs and caps. ModifyManageSetting copies the costs the manage table carries.
/// </summary>
public class SettingManager : MonoBehaviour {
	#region Singleton:SettingManager
	private static SettingManager s_Instance=null;
	public static SettingManager instance{get{
			if(SettingManager.s_Instance==null){
				SettingManager.s_Instance=FindObjectOfType(typeof(SettingManager)) as SettingManager;
				if (SettingManager.s_Instance==null)
				{
					GameObject obj = new GameObject("SettingManager");
					SettingManager.s_Instance=obj.AddComponent(typeof(SettingManager)) as SettingManager;
				}
			}
			return SettingManager.s_Instance;
		}}
	void OnApplicationQuit(){
		SettingManager.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	public enum NETWORK
	{
		ON_LINE,
		OFF_LINE,
	}

	public enum SWITCH
	{
		OFF,
		ON,
	}

	/// <summary>
	/// NONE logs in as the emulator with the test UDID; any other value indexes m_lHubUid.
	/// </summary>
	public enum C2SHUB_PASS_ID
	{
		NONE,
		PASS_1,
	}

	/// <summary>
	/// NONE: no CDN, assets and sheets load from Resources/AssetBundle. CDN: they come from the
	/// bundles CDNManager downloads from m_strCDNURL.
	/// </summary>
	public enum CURRENT_CDN_TYPE
	{
		NONE,
		CDN,
	}

	// Server
	public NETWORK			m_eSetNetState			= NETWORK.ON_LINE;
	public string			m_strConnectURL			= "http://127.0.0.1:5080/game/";
	public string			m_strCDNURL				= "http://127.0.0.1:5080/cdn/";
	/// <summary>
	/// The secret SecretManager signs and encrypts POST bodies with; the server holds the same.
	/// </summary>
	public string			m_strSecretKey			= "stand-in-packet-secret";
	public SWITCH			m_ePostUse				= SWITCH.ON;
	public float			m_fPacketResendTime		= 5.0f;
	public CURRENT_CDN_TYPE	m_eAllowCDN				= CURRENT_CDN_TYPE.NONE;

	// Login
	/// <summary>
	/// The sign-in SDK is an Android plugin the editor does not have, so the editor runs with the hub
	/// off and logs in as the emulator.
	/// </summary>
	public SWITCH			m_eDRATADEXHub			= Application.isEditor ? SWITCH.OFF : SWITCH.ON;
	public C2SHUB_PASS_ID	m_eDRATADEXPassID		= C2SHUB_PASS_ID.NONE;
	public long[]			m_lHubUid				= { 0, 2000001 };
	public string			m_strTestUDID			= "1000001";

	// Test mode (ts_mod_user_info after login)
	public SWITCH			m_eLevelTest			= SWITCH.OFF;
	public int				m_iTestLevel			= 10;
	public int				m_iUserCoin				= 100000;
	public int				m_iUserGem				= 1000;
	public int				m_iUserTurn				= 30;
	public int				m_iStaticQuestId		= 1;
	public int				m_iStaticLevelQuestId	= 1001;
	public bool				m_bInitPresentRecord	= false;
	public int				m_iStaticStageId		= 101;
	public bool				m_bAcceptAllianceFromFriends = true;
	public int				m_iUserCoupon			= 0;
	public int				m_iUserFriendShipPoint	= 0;
	public int				m_iUserTrophyPoint		= 0;
	public int				m_iUserMatchPoint		= 0;

	// Debug
	public SWITCH			m_eBattleSimulator		= SWITCH.OFF;
	public int				m_iBattleSimulatorCount	= 1;
	public SWITCH			m_ePrintConsole			= SWITCH.OFF;
	public bool				m_bTitleImageFlag		= true;

	// Items and slots
	/// <summary>
	/// Static item ids above this are equipment from the drop tables; the others are use items.
	/// </summary>
	public int				m_ItemCutNumber			= 4000000;
	public int				m_iNowMaxItemSlot;
	public int				m_iNowMaxUnitSlot;
	public int				m_iAddSlotCnt			= 5;
	public int				m_iAddSlotGem			= 10;
	/// <summary>
	/// The mastery value that marks the "add slot" card in the item and hero lists.
	/// </summary>
	public int				m_iAddSlotNumber		= -1;

	// Costs (the gacha costs, slot reset, jewel level and tower draw come from the manage table)
	public int				m_iFriendshipGachaCost	= 200;
	public int				m_iGemGachaCost			= 30;
	public int				m_iStraightGachaCost	= 270;
	public int				m_iSlotResetGem			= 10;
	public int				m_iJewelOpenLevel		= 20;
	public int				m_iTowerBonusDrawCost	= 10;
	public int				m_iReviveGem			= 10;
	public int				m_iSkillPointResetCost	= 10;
	public int				m_iSubQuestRefreshGem	= 5;
	public int				m_iOpenUserCoin			= 100;

	// Caps and levels
	public int				m_iMaxCoin				= 99999999;
	public int				m_iMaxGem				= 99999;
	public int				m_iMaxPostCnt			= 99;
	public int				m_iMaxFriendCnt			= 20;
	public int				m_iCurrentMaxLevel		= 50;
	/// <summary>
	/// Levels that open the skill, hero and unit mastery, ';'-separated.
	/// </summary>
	public string			m_iMasteryPossibleLv	= "10;20;30";
	public int				m_iGateOpen				= 10;
	public int				m_iResetOpen			= 10;
	public int				m_iRecoveryEnergyTime	= 300;

	// Rewards shown in texts
	public int				m_iHubLoginBonus		= 10;
	public int				m_iFacebookLoginBonus	= 10;

	// Battle
	public int				m_iGetAngryBase			= 50;
	public float			m_fBattleLoseWaitTime	= 10.0f;
	public float			m_fSkipBattleSpeed		= 3.0f;

	// Screen
	public float			m_fScreen_Width			= 1280.0f;
	public float			m_fScreen_Height		= 720.0f;

	/// <summary>
	/// Row index of the first unreleased story node, written while the story node sheet loads.
	/// </summary>
	public int MaxNodeIndexValue { get; set; }

	public bool GetPostUse()
	{
		return m_ePostUse == SWITCH.ON;
	}

	public string GetConnectURL()
	{
		return m_strConnectURL;
	}

	public float GetfPacketResendTime()
	{
		return m_fPacketResendTime;
	}

	public bool GetTitleImageFlag()
	{
		return m_bTitleImageFlag;
	}

	/// <summary>
	/// Takes the manage table's values for the settings that mirror it; called once the sheet is read.
	/// </summary>
	public void ModifyManageSetting()
	{
		ManageTable table = TableManager.instance.GetManageTable();
		m_iFriendshipGachaCost	= table.iFriendshipGachaCost;
		m_iGemGachaCost			= table.iGemGachaCost;
		m_iStraightGachaCost	= table.iStraightGachaCost;
		m_iSlotResetGem			= table.iSlotResetGem;
		m_iJewelOpenLevel		= table.iJewelOpenLevel;
		m_iTowerBonusDrawCost	= table.iBonusDrawCost;
	}
}
