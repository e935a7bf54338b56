using UnityEngine;

/// <summary>
/// Singleton holding the player's own record: the user values every reply carries, the login keys
/// every request sends, the server clock, the story progress, the mail and collection badges and
/// the player's face and flag images.
/// </summary>
public class UserManager : MonoBehaviour
{
	/// <summary>
	/// The player's record as the server sends it ("user" in the replies). Times are server seconds,
	/// the same clock as GetCommandTime.
	/// </summary>
	public class UserDto
	{
		public string szNickname;
		public int iUserLevel;
		public int iUserExp;
		public int iUserCoin;
		public int iUserGem;
		public int iUserEnergy;
		public long iNextToAddTurnTime;			// when the next energy point comes; 0 while energy is full
		public int iManaCrystalBuildingCount;
		public int iFarmBuildingCount;
		public int iBusinessBuildingCount;
		public int iPopulBuildingCount;
		public int iTotalUnitsNumber;
		public int iMaxUnitsNumber;
		public int iTrophy;
		public int iFriendshipPoint;
		public int iFriendSlotNumber;
		public int iCoupon;
		public int iBonusEnhanceSuccessRate;
		public bool isAbleToSetSkill;
		public int iUserStatus;					// safe mode, shown until iUserStatusEndTime
		public long iUserStatusEndTime;
		public int iUserExpansionCount;
		public long iBattleBoostEndTime;
		public long iExpUpEndTime;
		public int iBirthStoneNumber;			// birthstones of the battle event held
		public int iBirthStoneMonth;			// the event's birthstone month
	}

	UserDto m_UserInfo = new UserDto();
	StoryManager.ScenarioDto m_ScenarioInfo = new StoryManager.ScenarioDto();

	string m_szLoginKey = string.Empty;
	long m_lAccountKey = 0;

	// Server time at the last SetCommandTime and the real time it was set at.
	long m_lCommandTime = 0;
	float m_fCommandTimeSetRealTime = 0.0f;

	int m_iMailCount = 0;
	bool m_bCollectionComplete = false;
	bool m_bNewCollectionUnit = false;

	Texture2D m_texAvata = null;
	Texture2D m_texFlag = null;

	#region Singleton:UserManager
	private static UserManager s_Instance=null;
	public static UserManager instance{get{
			if(UserManager.s_Instance==null){
				UserManager.s_Instance=FindObjectOfType(typeof(UserManager)) as UserManager;
				if (UserManager.s_Instance==null)
				{
					GameObject obj = new GameObject("UserManager");
					UserManager.s_Instance=obj.AddComponent(typeof(UserManager)) as UserManager;
				}
			}
			return UserManager.s_Instance;
		}}
	void OnApplicationQuit(){
		UserManager.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	public UserDto UserInfoValue
	{
		get { return m_UserInfo; }
		set { m_UserInfo = value; }
	}

	//------------------------------------------------------------------
	// login keys and the server clock
	//------------------------------------------------------------------

	public void SetLoginKey(string szLoginKey)	{ m_szLoginKey = szLoginKey; }
	public string GetLoginKey()					{ return m_szLoginKey; }

	public void SetAccountKey(long lAccountKey)	{ m_lAccountKey = lAccountKey; }
	public long GetAccountKey()					{ return m_lAccountKey; }

	/// <summary>
	/// The key the player's own saved settings are kept under: the account id.
	/// </summary>
	public long GetUserKey()					{ return m_lAccountKey; }

	/// <summary>
	/// Takes the server's time (seconds) from the login reply. GetCommandTime runs on from it with
	/// the real clock.
	/// </summary>
	public void SetCommandTime(long lServerTime)
	{
		m_lCommandTime = lServerTime;
		m_fCommandTimeSetRealTime = Time.realtimeSinceStartup;
	}

	/// <summary>
	/// The server's time now, in seconds: the time last given by SetCommandTime plus the real
	/// seconds passed since.
	/// </summary>
	public long GetCommandTime()
	{
		return m_lCommandTime + (long)(Time.realtimeSinceStartup - m_fCommandTimeSetRealTime);
	}

	//------------------------------------------------------------------
	// energy
	//------------------------------------------------------------------

	/// <summary>
	/// Energy cap of the player's level, from the level table.
	/// </summary>
	public int GetUserMaxEnergy()
	{
		return TableManager.instance.GetUserLevelTableList()[m_UserInfo.iUserLevel - 1].iMaxEnergy;
	}

	/// <summary>
	/// Seconds until the next energy point. Negative when none is pending (energy full, time 0).
	/// </summary>
	public float GetNextToAddTurnTimeValue()
	{
		return m_UserInfo.iNextToAddTurnTime - GetCommandTime();
	}

	//------------------------------------------------------------------
	// story
	//------------------------------------------------------------------

	public void SetScenarioInfoOnServer(StoryManager.ScenarioDto stScenarioInfo)
	{
		m_ScenarioInfo = stScenarioInfo;
	}

	public StoryManager.ScenarioDto GetStoryInfoOnServer
	{
		get { return m_ScenarioInfo; }
	}

	/// <summary>
	/// Story node of the furthest stage reached, from the stage table; 0 before the first stage.
	/// </summary>
	public int GetNowNodeIdx()
	{
		StoryStageTable stageTable = TableManager.instance.GetStoryStageTableOnStaticId(m_ScenarioInfo.iStaticStageId);
		if (stageTable == null)
			return 0;
		return stageTable.iNode;
	}

	//------------------------------------------------------------------
	// mail, collection
	//------------------------------------------------------------------


	public void SetUserMailCount(int iMailCount)	{ m_iMailCount = iMailCount; }
	public int GetUserMailCount()					{ return m_iMailCount; }

	public void SetCollectionComplete(bool bCollectionComplete, bool bNewCollectionUnit)
	{
		m_bCollectionComplete = bCollectionComplete;
		m_bNewCollectionUnit = bNewCollectionUnit;
	}
	public bool GetCollectionComplete()	{ return m_bCollectionComplete; }
	public bool GetNewCollectionUnit()	{ return m_bNewCollectionUnit; }

	//------------------------------------------------------------------
	// face and flag
	//------------------------------------------------------------------

	public void SetAvataImage(Texture2D texAvata)	{ m_texAvata = texAvata; }

	/// <summary>
	/// The player's face; the default face until one is set.
	/// </summary>
	public Texture2D GetAvataImage()
	{
		if (m_texAvata == null)
			return ImageStreamManager.instance.GetDefaultFaceTexture();
		return m_texAvata;
	}

	public void SetFlagIamage(Texture2D texFlag)	{ m_texFlag = texFlag; }
	public Texture2D GetFlagIamage()				{ return m_texFlag; }
}
