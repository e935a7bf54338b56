/*
 * Plays a card battle whose whole outcome is worked out before anything is shown. Start loads the
 * background and music. MakeWaveBattleStory then simulates every wave at once on hidden card
 * objects (CreateSlotMeCore and CreateSlotEnemyCore feeding BattleCreateManager.CreateBattleStory)
 * and sends the result to the server. PlayWaveBattle replays the recorded RoundInfo list wave by
 * wave on visible cards built by CreateSlotMe and CreateSlotEnemy. The turn data stores card
 * indices that playback looks up in the shared m_objUseCardArray, so that list must hold my cards
 * first and then the current wave's enemies, in simulation order. After a loss,
 * BattleEndOKBtnProcess waits for the continue reply, and ContinuePlayBattle simulates and replays
 * again from the saved last wave.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;

public class BattlePlayerManager : MonoBehaviour
{
	/// <summary>
	/// Highest speed step the step logic accepts. With the first step at 0, only the first two
	/// entries of m_fBattleSpeedArray (3.0 and 4.0) can be chosen through SpeedButtonSetting,
	/// BattleSpeedStepOnStart and IncreaseGameSpeed.
	/// </summary>
	const int m_iMaxBattleSpeedStep = 1;
	const int m_iFirstBattleSpeedStep = 0;
	
	/// <summary>
	/// Snapshot of one side's cards. It holds references to the CardAniObject components, not
	/// copies, so NowHPValue read later gives the component's value at that moment. iLastWave is
	/// set only by SaveEnemyWaveInfo and tells the continue path which wave to resume.
	/// </summary>
	public class UnitBattleInfo
	{
		public List<CardAniObject> listCardInfo = new List<CardAniObject>();
		public int iLastWave;
	}
	
	private class BattleAttackerInfo
	{
		public BattleManager.ATTACKER_TYPE eAttackerType;
		public ArmyManager.UNIT_BATTLE_TYPE eBattleUnitType;	
	}
	
	/// <summary>
	/// Filled after the final wave of PlayWaveBattle or RePlayWaveBattle with the surviving enemy
	/// cards. ReMakeWaveBattleStory and RePlayWaveBattle read it to resume the battle at that wave
	/// with those enemies' HP.
	/// </summary>
	private UnitBattleInfo m_LastBattleInfo = null;
	


	/// <summary>
	/// Reused hit buffer for the click raycast in MouseUpdate. m_lEventLayer limits that raycast to
	/// the layers set in the inspector.
	/// </summary>
	RaycastHit m_hitRaycast;
	public LayerMask m_lEventLayer;

	
	public GameObject	m_Life_Frame;
	
	/// <summary>
	/// Rage gauges for each side. Their sliderValue is written as 1 minus the fill fraction, so 0.0
	/// is set when a side has no magic left.
	/// </summary>
	public UISlider		m_My_Anger;
	public UISlider		m_Enemy_Anger;
	
	public UILabel 		m_My_Unit_Info_Text;
	public UILabel 		m_Enemy_Unit_Info_Text;
	
	public GameObject m_My_Anger_Effect;
	public GameObject m_Enemy_Anger_Effect;
	
	public GameObject m_objMeIcon;
	public GameObject m_objEnemyIcon;
	
	public GameObject	m_BattleUIAnchor;
	
	public GameObject	m_Attribute_L;
	public GameObject	m_Attribute_R;
	
	public GameObject	m_BoostOnOff;
	
	public UILabel		m_LabelBattleRound;

	/// <summary>
	/// Fields with the r_ prefix hold loaded prefabs used as templates. The m_ fields paired with
	/// them hold the live instances made from those templates.
	/// </summary>
	private GameObject	r_objBattleBG;
	private GameObject	r_objDeadCard;
	private GameObject	r_objBattleCardFrame;
	
		
	private GameObject r_objBattleStart;
	private GameObject r_objBattleStart_Tower;
	/// <summary>
	/// Live start banner. Created and destroyed inside ViewBattleStartTitle, and read by
	/// SetBattleStartItemSlot while it exists.
	/// </summary>
	private GameObject m_objBattleStart;
	
	private GameObject r_objBattleRestart;
	private GameObject m_objBattleRestart;
	
	private GameObject r_objBattleNext;
	private GameObject m_objBattleNext;
	
	private GameObject r_objBattleFinal;
	private GameObject m_objBattleFinal;
	
	/// <summary>
	/// Two instances of the same background, so PlayChangeWave can play a transition on one while
	/// showing the other. B is never created for the tower battle type.
	/// </summary>
	private GameObject m_objBattleBG_A;
	private GameObject m_objBattleBG_B;
	
	/// <summary>
	/// Effect prefabs loaded in one batch. GetEffectObject and GetEffectCharObject index them
	/// directly by the int value of an enum, so the order LoadAll returns must match the enum
	/// order.
	/// </summary>
	private Object[] r_objEffect;
	private Object[] r_objEffectChar;
	private static BattlePlayerManager s_Instance = null;
	
	/// <summary>
	/// Running index given to each visible card as it is created. It is passed to
	/// InitUnitInfoCreate and used in the slot object's name, reset to 0 when playback starts, and
	/// decremented in RemovePlayerEnemyCard.
	/// </summary>
	private int m_iSlotCount;
	
	/// <summary>
	/// Totals from reward items the player clicks during the battle, added up in DropUp. Reset to 0
	/// in Start and read after the battle through the GetBouns methods.
	/// </summary>
	private int 	m_Bouns_Coin;
	private int 	m_Bouns_Mana;
	private int 	m_Bouns_Gem;
	
	/// <summary>
	/// X and Y for the five slots on my side. Slots 0 and 1 stand in front at x = -2.0; slots 2 to
	/// 4 stand behind at x = -5.2. m_fEnemyCardPos mirrors this with positive x.
	/// </summary>
	private float[,]	m_fMyCardPos = new float[5,2] {{-2.0f,1.5f},{-2.0f,-1.7f},{-5.2f,2.8f},{-5.2f,0f},{-5.2f,-2.8f}};
	private float[,]	m_fEnemyCardPos = new float[5,2] {{2.0f,1.5f},{2.0f,-1.7f},{5.2f,2.8f},{5.2f,0f},{5.2f,-2.8f}};

	/// <summary>
	/// Visible cards in playback order: my cards first, then the current wave's enemies. Turn data
	/// indexes this list, and RemovePlayerEnemyCard strips the enemy part between waves.
	/// </summary>
	private List<GameObject> 	m_objUseCardArray;
	
	/// <summary>
	/// Stage status taken from the server in PlayStartScenario for stage battles. PlayEndScenario
	/// skips the end story when it is END; for every other battle type it stays NONE.
	/// </summary>
	private StoryManager.STAGE_STATE 	m_eStageStatus;
	/// <summary>
	/// Filled from the second entry (index 1) of the army list whenever it has two or more units.
	/// Other code reads it through GetAlliesUnitInfo.
	/// </summary>
	private ArmyManager.AlliesUnitDto	m_AlliesUnitInfo = new ArmyManager.AlliesUnitDto();

	/// <summary>
	/// Caches that last for the life of this component. Skill textures are keyed by table file name
	/// and magic effect prefabs by effect name, so each is loaded from Resources only once.
	/// </summary>
	private Dictionary<string, Texture2D> 		m_SkillIconTextureMap = new Dictionary<string, Texture2D>();
	private Dictionary<string, GameObject> 		m_SkillMagicEffect = new Dictionary<string, GameObject>();
	private List<SkillTreeUserManager.SkillDto> m_listMeMagicOnPlayer = new List<SkillTreeUserManager.SkillDto>();
	private List<SkillTreeUserManager.SkillDto> m_listEnemyMagicOnPlayer = new List<SkillTreeUserManager.SkillDto>();
	
	/// <summary>
	/// Position of the next spell in each side's magic list. SetFirstMagicProcess resets them each
	/// wave; PlayMagicCardAction advances them.
	/// </summary>
	private int	m_iMeMagicUseCount;
	private int	m_iEnemyMagicUseCount;
	
	/// <summary>
	/// How many times each side's magic list has wrapped back to its start, compared against the
	/// rotate limits from BattleManager.
	/// </summary>
	private int	m_iMeMagicRotateCount;
	private int	m_iEnemyMagicRotateCount;
	
	/// <summary>
	/// Time.timeScale values chosen by m_iNowBattleSpeedStep. For example, step 1 runs the battle
	/// at 4x.
	/// </summary>
	private float[]  m_fBattleSpeedArray = {3.0f, 4.0f, 5.0f, 6.0f};
	private int 	 m_iNowBattleSpeedStep;
		
	/// <summary>
	/// Backgrounds picked at random for friend battles in SetBattleBGImage.
	/// </summary>
	private string[] m_strBattleBGName = {"0_BattleFieldForest", "1_BattleFieldCity", "2_BattleFieldHarbor", "3_BattleFieldSea", 
		"4_BattleFieldUnderwaterCastle", "5_BattleFieldDesert", "6_BattleFieldTemple", "7_BattleFieldRava", "8_BattleFieldPampareaCastle", 
		"9_BattleFieldSoltaiPlain", "10_BattleFieldCollronVilla", "11_BattleFieldBafian", "12_BattleFieldGhostShip", "13_BattleFieldEllardIceCastle"};
	
	/// <summary>
	/// Lazy singleton. It first looks for an existing component in the scene and otherwise creates
	/// a new GameObject carrying one. A newly added component runs Awake, which loads resources and
	/// touches WinLose_Controller.
	/// </summary>
	public static	BattlePlayerManager instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(	BattlePlayerManager)) as	BattlePlayerManager;
				if(s_Instance == null)
				{
                  	GameObject container = new GameObject("BattlePlayerManager");
                  	s_Instance = container.AddComponent(typeof(BattlePlayerManager)) as BattlePlayerManager;
				}
			}
			
			return s_Instance;
		}
	}
	
	/// <summary>
	/// Drops the static reference on quit, so the next access to instance searches again instead of
	/// returning the component from the session that ended.
	/// </summary>
	void OnApplicationQuit() {
		s_Instance = null;
	}
	
	
	/// <summary>
	/// Loads the prefab from Resources under AssetBundle/battlebg when no CDN is set, and otherwise
	/// from the downloaded "battlebg" bundle. If nothing is found under that name, the cast returns
	/// null.
	/// </summary>
	GameObject LoadBattleBGImage(string strBGName)
	{
		GameObject loadGameObject;
		if(SettingManager.instance.m_eAllowCDN == SettingManager.CURRENT_CDN_TYPE.NONE)
		{
			loadGameObject = Resources.Load("AssetBundle/battlebg/" + strBGName) as GameObject;
		} else		loadGameObject = AssetManager.instance.GetAssetBundle("battlebg").Load (strBGName, typeof(GameObject)) as GameObject;
		
		return loadGameObject;
	}
	
	/// <summary>
	/// Chooses r_objBattleBG from the battle type. Every branch falls back to 0_BattleFieldForest
	/// when no name is given. Awake runs this through LoadBattleResource before Start instantiates
	/// the result.
	/// </summary>
	void SetBattleBGImage()
	{
		string 	strBGName = null;
		
		switch(BattleManager.instance.BattleTypeValue)
		{
			case BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE:
			case BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT:
			case BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER:
			case BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE:
				// Stage-like battles take the background named in the stage story info; a null
				// name means the forest.
				if(BattleManager.instance.GetStageStoryInfo().szBattleBGName == null)
				{
					r_objBattleBG = LoadBattleBGImage("0_BattleFieldForest");
				} else
				{
					r_objBattleBG =	LoadBattleBGImage(BattleManager.instance.GetStageStoryInfo().szBattleBGName);
				}
				
				break;

			case BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP:
				r_objBattleBG = LoadBattleBGImage("0_BattleFieldForest");
				break;
			
			case BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA:
				// Arena battles take the background from the arena table row for the current arena
				// id.
				strBGName = TableManager.instance.GetArenaTableOnStaticID(BattleManager.instance.ArenaIdValue).szArenaBgImage;
				if(strBGName == null)
				{
					r_objBattleBG = LoadBattleBGImage("0_BattleFieldForest");
				} else
				{
					r_objBattleBG = LoadBattleBGImage(strBGName);
				}
				
				break;

			case BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND:
				// Random.Range with int arguments excludes the upper bound, so with 14 names the
				// index falls in 0 to 13 and the two checks below leave it unchanged.
				int iRandomIndex = Random.Range(0, m_strBattleBGName.Length);
				if(iRandomIndex < 0)		iRandomIndex = 0;
				if(iRandomIndex > m_strBattleBGName.Length)		iRandomIndex = m_strBattleBGName.Length;
				
				r_objBattleBG =	LoadBattleBGImage(m_strBattleBGName[iRandomIndex]);
				// If the chosen prefab cannot be loaded, the forest background is used so Start
				// always has something to instantiate.
				if(!r_objBattleBG)	r_objBattleBG =	LoadBattleBGImage("0_BattleFieldForest");
				
				break;
			
			default:	r_objBattleBG =	LoadBattleBGImage("0_BattleFieldForest");
				break;
		}
	}
	
	
	/// <summary>
	/// Called from Awake so every template is loaded before Start and the coroutines instantiate
	/// them.
	/// </summary>
	void LoadBattleResource()
	{
		r_objEffect = Resources.LoadAll("Prefab/Battle/1_UnitEffect", typeof(GameObject));
		r_objEffectChar = Resources.LoadAll("Prefab/Battle/3_EffectChar", typeof(GameObject));

		SetBattleBGImage();
		r_objDeadCard = Resources.Load("Prefab/Battle/unitCard_Death") as GameObject;
		
		r_objBattleCardFrame = Resources.Load("Prefab/Battle/Battle_Card_Case", typeof(GameObject)) as GameObject;
		r_objBattleStart = Resources.Load("Prefab/Battle/Battle_Start") as GameObject;
		r_objBattleStart_Tower = Resources.Load("Prefab/Battle/Battle_Start_Infinity_tower") as GameObject;
		r_objBattleRestart = Resources.Load("Prefab/Battle/Battle_Start_Re") as GameObject;
		r_objBattleNext = Resources.Load("Prefab/Battle/Battle_Start_Next") as GameObject;
		r_objBattleFinal = Resources.Load("Prefab/Battle/Battle_Start_Final") as GameObject;
	}
	
	/// <summary>
	/// No bounds check: the enum value is used directly as the index into the loaded array.
	/// </summary>
	public Object GetEffectObject(BattleManager.EFFECT_ID eEffectID)
	{
		return r_objEffect[(int)eEffectID];
	}
	
	/// <summary>
	/// Loads an effect on first use and caches it. A failed load stores null under that name, so
	/// later calls return null without trying again.
	/// </summary>
	public GameObject GetEffectMagicDynamic(string strSkillEffectName)
	{
		if(m_SkillMagicEffect.ContainsKey(strSkillEffectName) == true)
		{
			return m_SkillMagicEffect[strSkillEffectName];
		}
		
		GameObject objEffect = Resources.Load("Prefab/Battle_UserSkill/" + strSkillEffectName, typeof(GameObject)) as GameObject;
		m_SkillMagicEffect.Add(strSkillEffectName, objEffect);

		return objEffect;
	}
	
	public Object GetEffectCharObject(BattleManager.EFFECT_CHAR_ID eEffectCharId)
	{
		return r_objEffectChar[(int)eEffectCharId];
	}
	
	public GameObject GetDeadCardImage()
	{
		return r_objDeadCard;
	}
	
	/// <summary>
	/// Runs before Start. The skip button is shown only when the current node index is non-zero and
	/// a story is playing; either condition alone hides it.
	/// </summary>
	void Awake()
	{
		LoadBattleResource();
		m_iSlotCount = 0;
		m_eStageStatus = StoryManager.STAGE_STATE.NONE;

		if( UserManager.instance.GetNowNodeIdx() != 0)
		{
			WinLose_Controller.instance.m_Popup_Skip_Button.SetActive(true);
		}
		else
		{
			WinLose_Controller.instance.m_Popup_Skip_Button.SetActive(false);
		}

		if(StoryManager.instance.GetStoryPlay() == false)
		{
			WinLose_Controller.instance.m_Popup_Skip_Button.SetActive(false);
		}
	}
	
	/// <summary>
	/// Does nothing if the step is outside 0 to 1. Otherwise it writes the step plus one after an
	/// asterisk into every active child named Speed_number; step 0 shows "*1" and step 1 shows
	/// "*2".
	/// </summary>
	public	void	SpeedButtonSetting()
	{
		if(m_iNowBattleSpeedStep >  m_iMaxBattleSpeedStep)		return;
		if(m_iNowBattleSpeedStep <  m_iFirstBattleSpeedStep)	return;
		
		Transform[]	transSkillChildArray = m_Life_Frame.GetComponentsInChildren<Transform>();
		foreach(Transform transSkillChild in	transSkillChildArray)
		{
			if(transSkillChild.name == "Speed_number")
			{
				transSkillChild.GetComponent<UILabel>().text = "*" + (m_iNowBattleSpeedStep + 1).ToString();
			}
		}
	}

	
	/// <summary>
	/// Restores the saved speed step, or step 0 if none is stored. A saved value outside 0 to 1 is
	/// clamped and written back. For example, a stored 3 becomes 1 and the preference is rewritten
	/// as 1.
	/// </summary>
	void BattleSpeedStepOnStart()
	{
		m_iNowBattleSpeedStep = m_iFirstBattleSpeedStep;
		
		if(PlayerPrefs.HasKey("BattleSpeedStep"))
		{
			//해당 값이 존재하면...
			m_iNowBattleSpeedStep = PlayerPrefs.GetInt("BattleSpeedStep");
			
			if(m_iNowBattleSpeedStep >  m_iMaxBattleSpeedStep)
			{
				m_iNowBattleSpeedStep = m_iMaxBattleSpeedStep;
				PlayerPrefs.SetInt("BattleSpeedStep", m_iNowBattleSpeedStep);
			}
			else if(m_iNowBattleSpeedStep <  m_iFirstBattleSpeedStep)
			{
				m_iNowBattleSpeedStep = m_iFirstBattleSpeedStep;
				PlayerPrefs.SetInt("BattleSpeedStep", m_iNowBattleSpeedStep);
			}
		}
	}
	
	/// <summary>
	/// Runs when the start title closes. It repeats the node-based skip button rule, applies boost
	/// or step speed, and enables the speed button.
	/// </summary>
	void ControlBattleSpeed()
	{
		if( UserManager.instance.GetNowNodeIdx() != 0)
		{
			WinLose_Controller.instance.m_Popup_Skip_Button.SetActive(true);
		}
		else
		{
			WinLose_Controller.instance.m_Popup_Skip_Button.SetActive(false);
		}

		SetBattleBoostSetting();
		WinLose_Controller.instance.Set_Battle_Speed_Click(true);
	}
	
	/// <summary>
	/// Ignored while a story is playing. Otherwise it reapplies the speed, so turning boost on or
	/// off takes effect at once.
	/// </summary>
	public	void SetBattleSkip()
	{
		if(StoryManager.instance.GetStoryPlay() == true)	return;
		SetBattleBoostSetting();
	}
		
	/// <summary>
	/// Cycles the step 0 → 1 → 0, stores it so later battles start at the same speed, and applies
	/// it unless boost overrides it. Ignored during a story.
	/// </summary>
	public void IncreaseGameSpeed()
	{
		if(StoryManager.instance.GetStoryPlay() == true)	return;
		
		m_iNowBattleSpeedStep = m_iNowBattleSpeedStep + 1;
		if(m_iNowBattleSpeedStep > m_iMaxBattleSpeedStep)	m_iNowBattleSpeedStep = m_iFirstBattleSpeedStep;
		
		PlayerPrefs.SetInt("BattleSpeedStep", m_iNowBattleSpeedStep);
		
		SetBattleBoostSetting();
	}

	/// <summary>
	/// Keyboard control of time scale: up arrow adds 1.0, down arrow subtracts 0.1, backspace
	/// resets to 1.0.
	/// </summary>
	void SetGameSpeed()
	{
		if(Input.GetKeyDown(KeyCode.UpArrow))
		{
			Time.timeScale = Time.timeScale + 1.0f;
		}
		
		if(Input.GetKeyDown(KeyCode.DownArrow))
		{
			Time.timeScale = Time.timeScale - 0.1f;
		}
		
		if(Input.GetKeyDown(KeyCode.Backspace))
		{
			Time.timeScale = 1.0f;
		}
	}
		
	void Start()
	{
		// The background is slightly enlarged (1.05) and placed behind the cards at z = 1 under
		// this manager.
		m_objBattleBG_A = Instantiate(r_objBattleBG, new Vector3(0.0f, 0.0f, 1.0f), Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;
		m_objBattleBG_A.transform.parent = transform;
		m_objBattleBG_A.transform.localScale = new Vector3(1.05f, 1.05f, 1.05f);
		
		// Tower battles keep a single background. Every use of m_objBattleBG_B in this class first
		// checks for the tower type.
		if(BattleManager.instance.BattleTypeValue != BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER)
		{
			m_objBattleBG_B = Instantiate(r_objBattleBG, new Vector3(0.0f, 0.0f, 1.0f), Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;
			m_objBattleBG_B.transform.parent = transform;
			m_objBattleBG_B.transform.localScale = new Vector3(1.05f, 1.05f, 1.05f);
			m_objBattleBG_B.SetActive(false);
		}
		
		switch(BattleManager.instance.BattleTypeValue)
		{
			
			case BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT:
				// Event stages take their music clip from the instantiated background's
				// BattleBGObject, so the clip comes with the stage art.
				BattleManager.instance.SetEventStageAudioClip(m_objBattleBG_A.GetComponent<BattleBGObject>().m_EventBGM);
				Sound_BGM_Manager_fix.instance.EventStageBGMPlay();
				break;
			case BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE:

				Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_BATTLE_02, Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL );
				
				break;			
			case BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE:
				// Stage numbers are divided by 100. For example, 2501 / 100 = 25 is above 24 and
				// plays the ice music, while 2401 / 100 = 24 plays the normal battle music.
				if(StoryManager.instance.GetSelectStageNumber() / 100 > 24)
				{
					Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_ICESTAGE, Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL );
				}
				else
				{
					Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_BATTLE, Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL );
				}
				
				break;
			case BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP:
			case BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND:
				Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_BATTLE, Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL );
				break;
				
			case BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER:
				Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_INFINITYTOWER, Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL );
				break;			
			
			default:
				Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_BATTLE_03, Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL );
				break;
		}

		SetUserProfileImage();
		// Simulates every wave at once and sends the result packet before any card is shown.
		// Playback then only replays this list.
		List<RoundInfo> waveInfoList = MakeWaveBattleStory();
				
		// Hides the loading frame once the simulation, which is the slow part of setup, has
		// finished.
		SysComManager.instance.HideDelayFrame("BattlePlayerManager.Start()");

		// StartCoroutine runs PlayWaveBattle up to its first yield right here, so the wave 0 cards
		// are built before the speed step is restored below. The step is first read when the start
		// title closes.
		StartCoroutine(PlayWaveBattle(waveInfoList));	
		
		BattleSpeedStepOnStart();
		SpeedButtonSetting();
		
		// Reset after playback has started. No click can reach DropUp before this point, because
		// clicks are only handled in LateUpdate.
		m_Bouns_Coin = 0;
		m_Bouns_Mana = 0;
		m_Bouns_Gem = 0;
		
		WinLose_Controller.instance.Set_Get_Reward_Clear();		// 이전 결과 좌표, 시간값 삭제 해주기
		
		// Stage, arena and friend battles hide both wave bars. Tower battles reuse the reward bar:
		// the three named children are toggled, inactive ones included, to show the tower layout.
		if(  BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE 
			|| BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA 
			  || BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND )
		{
			WinLose_Controller.instance.m_Wave_Stage_Bar.gameObject.SetActive(false);
			WinLose_Controller.instance.m_Wave_Reward_Bar.gameObject.SetActive(false);
		}
		else if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER)
		{
			Transform[] transTowerTopBarObjectArray = WinLose_Controller.instance.m_Wave_Reward_Bar.gameObject.GetComponentsInChildren<Transform>(true);
			foreach (Transform transTowerTopBarObject in transTowerTopBarObjectArray)
			{
				if(transTowerTopBarObject.name == "z_back")
				{
					transTowerTopBarObject.gameObject.SetActive(false);
				}
				
				if(transTowerTopBarObject.name == "z_back2")
				{
					transTowerTopBarObject.gameObject.SetActive(true);
				}
				
				
				if(transTowerTopBarObject.name == "box")
				{
					transTowerTopBarObject.gameObject.SetActive(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Sets each visible card of mine to the max and current HP that the simulation recorded at the
	/// start of this wave, matched by static slot id. SetCardHPInfo with a delta of 0 only
	/// refreshes the display, so the card shows those values without a damage number.
	/// </summary>
	void ReSetMyArmyHpInfo(RoundInfo stWaveInfo)
	{
		foreach(GameObject objCard in m_objUseCardArray)
		{
			if(objCard.GetComponent<CardAniObject>().GetCardForce() == BattleManager.FORCE_STATE.ME)
			{
				foreach(MergeCardInfo scCardInfo in stWaveInfo.listWaveStartCardInfo)
				{
					if(objCard.GetComponent<CardAniObject>().GetCardStaticSlotID() == scCardInfo.iStaticSlotID)
					{
						objCard.GetComponent<CardAniObject>().SetMaxHP(scCardInfo.iMaxHP);
						objCard.GetComponent<CardAniObject>().NowHPValue = scCardInfo.iNowHP;
						objCard.GetComponent<CardAniObject>().SetCardHPInfo(0, false, BattleManager.ATTACK_INCOMPATIBLE.NORMAL);		// 변경된 값을 반영하기 위한 기능
					}
				}
			}
		}
	}
	
	void PrintItemInfo()
	{
		foreach(ArmyBufferManager.OptionEffectInfo scEffectInfo in BattleUserManager.instance.GetItemBufferMeInfo().listOptionEffect)
		{
		}
		
		foreach(ItemManager.ItemDto scItemInfo in BattleUserManager.instance.GetItemBufferMeInfo().listEquipItem)
		{
		}
	}
	
	/// <summary>
	/// Builds the list of waves by simulation. The my-side cards for each wave come from the
	/// previous wave's results, and the last RoundInfo's eResult becomes the battle result that is
	/// stored and sent.
	/// </summary>
	List<RoundInfo> MakeWaveBattleStory()
	{
		List<RoundInfo> 			listWaveInfo = new List<RoundInfo>();
		List<GameObject>			objBattleArray = new List<GameObject>();

		// Magic and score state are set up before any card is created, because card creation adds
		// to the stage play totals.
		BattleManager.instance.SetMeMagicOnBattle();
		BattleManager.instance.InitStageScoreInfo();
		
		BattleManager.instance.GetStagePlayInfo().iTotalWave = BattleManager.instance.GetBattleEnemyInfo().iTotalWave;
		
		// Wave정보 만들기
		bool				bFinish = false;
		int					iCount = 0;

		if(SettingManager.instance.m_eBattleSimulator == SettingManager.SWITCH.ON)
		{
			TestBattleSimulator.instance.BattleSimulator(objBattleArray);
		}
		
		// Each pass builds one wave. The loop stops on the first WIN or LOSE, or when the wave
		// index reaches iTotalWave - 1, in which case that last wave is forced to LOSE. With
		// iTotalWave = 3, at most waves 0, 1 and 2 are built, so no more than iTotalWave
		// waves can be created.
		while(bFinish == false)
		{
			if(iCount == 0)
			{
				// On the first wave, bFirstCreate adds each unit's max HP and hero grade to the
				// stage totals. Later waves pass false so the units are not counted twice.
				objBattleArray = CreateSlotMeCore(iCount, true);
			}
			else
			{
				// The previous list still holds last wave's my cards and enemy cards. The snapshot
				// keeps only mine, and RestoreWaveUnitCard copies their current HP into the new
				// cards by static slot id, so damage carries over from one wave to the next.
				UnitBattleInfo	scSaveInfo = SaveMyArmyWaveInfo(objBattleArray);
				objBattleArray.Clear();
				
				objBattleArray = CreateSlotMeCore(iCount);
				RestoreWaveUnitCard(objBattleArray, scSaveInfo);
			}

			// Enemy magic for this wave is set before the enemy cards are built and the wave is
			// simulated.
			BattleManager.instance.SetEnemyMagicOnBattle(iCount);
			
			// Enemy slot indices start right after my cards. With 5 units of mine, the enemies get
			// slots 5 onward, the same numbering CreateSlotEnemy uses when playback appends them
			// to m_objUseCardArray.
			List<GameObject> objEnemyArray = CreateSlotEnemyCore(objBattleArray.Count, iCount);
			
			for (int iLoop = 0; iLoop < objEnemyArray.Count; iLoop++ )
			{
				objBattleArray.Add(objEnemyArray[iLoop]);
			}
			
			// Records every card's HP before the fight. Playback uses this record in
			// ReSetMyArmyHpInfo to line up the visible cards at the start of each later wave.
			List<MergeCardInfo> listCardInfo = new List<MergeCardInfo>();
			foreach(GameObject objCardData in	objBattleArray)
			{
				MergeCardInfo	scCardInfo = new MergeCardInfo();
				
				scCardInfo.iStaticSlotID = objCardData.GetComponent<CardAniObject>().GetCardStaticSlotID();
				scCardInfo.iMaxHP = objCardData.GetComponent<CardAniObject>().GetMaxHPValue;
				scCardInfo.iNowHP = objCardData.GetComponent<CardAniObject>().NowHPValue;
				listCardInfo.Add(scCardInfo);
			}
			// 배틀 만들기
			RoundInfo listBattleStory = BattleCreateManager.instance.CreateBattleStory(objBattleArray, iCount);
			listBattleStory.listWaveStartCardInfo = listCardInfo;
			
			// 양쪽 드라고 있는지 확인해서 Win or Lose로 전환한다.
			if(listBattleStory.eResult == BattleCreateManager.RESULT.WIN || listBattleStory.eResult == BattleCreateManager.RESULT.LOSE)
			{
				bFinish = true;
			}
			else if(iCount >= BattleManager.instance.GetBattleEnemyInfo().iTotalWave - 1)
			{
				bFinish = true;
				listBattleStory.eResult = BattleCreateManager.RESULT.LOSE;
			}
			
			// The wave is added whatever its result, so the list always ends with the wave that
			// decided the battle.
			listWaveInfo.Add(listBattleStory);
			iCount++;
		}
		
		// objBattleArray now holds the last simulated wave's cards, and the final wave's result
		// decides the battle.
		BattleManager.instance.SetBattleResult(objBattleArray, listWaveInfo[listWaveInfo.Count-1].eResult);
		BattleManager.instance.SetBattleScoreResult();
		
		// The result is sent before playback starts. PlayWaveBattle waits for this packet's reply
		// before showing the first title.
		BattleResultPacket.instance.BattleResultPacketSendMessage(false);
		
		return listWaveInfo;
	}
		
	IEnumerator PlayWaveBattle(List<RoundInfo> listWaveInfo, bool bPlayStartStory = true)
	{
		// A fresh list each replay. Visible cards are appended by CreateSlotMe and CreateSlotEnemy
		// in the order the simulation used.
		m_objUseCardArray = new List<GameObject>();
		m_iSlotCount = 0;
		
		for(int iWaveCount = 0; iWaveCount < listWaveInfo.Count; iWaveCount++)
		{
			if(iWaveCount == 0)
			{
				// My cards are built only for wave 0 and stay on the field. Later waves only
				// reapply option buffers for the wave's enemy items.
				CreateSlotMe(iWaveCount);
			}
			else
			{
				OptionBufferProcess(iWaveCount);
			}

			WinLose_Controller.instance.SetWaveStepSlideBar(iWaveCount, BattleManager.instance.GetBattleEnemyInfo().iTotalWave);

			// New enemies are appended after my cards. Between waves, RemovePlayerEnemyCard has
			// already taken the previous wave's enemies out.
			CreateSlotEnemy(iWaveCount);

			if(iWaveCount == 0)
			{
				// Waits one frame at a time until the server has replied to the result packet.
				// Until then, no story, title or turn is played.
				while(true)
				{
					if(BattleResultPacket.instance.GetReceiveSuccessFlag() == true)		break;
					yield return null;
				}
				
				yield return StartCoroutine(PlayStartScenario(bPlayStartStory));
				yield return StartCoroutine("ViewBattleStartTitle");
			}
			else if(iWaveCount >= BattleManager.instance.GetBattleEnemyInfo().iTotalWave-1)
			{
				yield return StartCoroutine("ViewBattleFinalTitle");
				ReSetMyArmyHpInfo(listWaveInfo[iWaveCount]);
			}
			else
			{
				yield return StartCoroutine("ViewBattleNextTitle");
				ReSetMyArmyHpInfo(listWaveInfo[iWaveCount]);
			}

			yield return StartCoroutine("BattlePlay", listWaveInfo[iWaveCount]);
						
			// Between waves: enemies retreat and the background changes, then the old enemy cards
			// are removed so the next pass can append the new wave's enemies.
			if(iWaveCount < listWaveInfo.Count-1)
			{
				yield return StartCoroutine(PlayChangeWave(iWaveCount));
				RemovePlayerEnemyCard(listWaveInfo.Count);
			}
			else
			{
				// After the last wave, the surviving enemy cards and this wave's index are kept so
				// a continue can resume this wave.
				m_LastBattleInfo = SaveEnemyWaveInfo(iWaveCount);
			}
			AlivePacket.instance.AlivePacketSendMessage();
		}
		
		// Started without waiting, so this coroutine ends while the result sequence runs on its
		// own.
		StartCoroutine(EndBattleProcess(listWaveInfo[listWaveInfo.Count-1].eResult));
	}
	
	// 만약 스토리가 이전스테이지나 또는 스토리가 없는경우 Skip한다.
	IEnumerator PlayStartScenario(bool bPlayStartStory) 
	{
		// Callers may pass false to skip the opening story; a restarted play also skips it.
		if(bPlayStartStory == false)	yield break;
		if(BattleManager.instance.PveBattleInfoValue.ePveType == BattleManager.PVE_TYPE.RESTART_PLAY)
		{
			// 재실행인 경우 스토리 플레이를 하지 않는다.
			yield break;
		}
		
		if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE)
		{
			// Stage battles: the start story plays only when the stage has a start scene, the
			// server's stored stage id is not beyond the current stage, and the server reports the
			// stage as BEGIN. The loop then waits frame by frame until the story ends.
			m_eStageStatus = (StoryManager.STAGE_STATE)UserManager.instance.GetStoryInfoOnServer.iStageStatus;

			if(BattleManager.instance.GetStageStoryInfo().iStartScene != 0)
			{
				if(UserManager.instance.GetStoryInfoOnServer.iStaticStageId <= BattleManager.instance.PveBattleInfoValue.iStageId )
				{			
					if( m_eStageStatus == StoryManager.STAGE_STATE.BEGIN)
					{
						StoryManager.instance.SetBackGameState(StoryManager.BACKGROUND_GAMESTATE.GAME_BATTLE);
						StoryManager.instance.EnterStory(BattleManager.instance.GetStageStoryInfo().iStartScene);

						while (StoryManager.instance.GetStoryPlay() == true)
						{
							yield return null;
						}
					}
				}
			}
		} else if( BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER)
		{
			// Tower battles play the start story when the tower status is 1 or less and a start
			// scene exists.
			if(BattleManager.instance.GetTowerStageDto().iStatus <= 1 && BattleManager.instance.GetStageStoryInfo().iStartScene != 0)
			{
				StoryManager.instance.SetBackGameState(StoryManager.BACKGROUND_GAMESTATE.GAME_BATTLE);
				StoryManager.instance.EnterStory(BattleManager.instance.GetStageStoryInfo().iStartScene);

				while (StoryManager.instance.GetStoryPlay() == true)
				{
					yield return null;
				}
			}
		}
	}
	
	IEnumerator PlayEndScenario(BattleCreateManager.RESULT eResultType, bool bPlayLoseStory) 
	{
		// A win picks the win scene; any other result picks the lose scene. A scene id of 0 means
		// no story.
		int	iSelectedScene = 0;
		
		if(eResultType == BattleCreateManager.RESULT.WIN)
		{
			iSelectedScene = BattleManager.instance.GetStageStoryInfo().iWinScene;
		}
		else
		{
			iSelectedScene = BattleManager.instance.GetStageStoryInfo().iLoseScene;
		}
		
		// Stage battles follow the same stage-progress check as the opening and skip the story
		// once the stored status is END. A lose story also needs bPlayLoseStory, which
		// RePlayWaveBattle passes as false after a continue.
		if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE)
		{
			if(UserManager.instance.GetStoryInfoOnServer.iStaticStageId <= BattleManager.instance.PveBattleInfoValue.iStageId )
			{			
				if(iSelectedScene != 0 && m_eStageStatus != StoryManager.STAGE_STATE.END)
				{
					if(eResultType == BattleCreateManager.RESULT.WIN)
					{
						StoryManager.instance.SetBackGameState(StoryManager.BACKGROUND_GAMESTATE.GAME_BATTLE);
						StoryManager.instance.EnterStory(iSelectedScene);

						while (StoryManager.instance.GetStoryPlay() == true)
						{
							yield return null;
						}				
					} else if(eResultType == BattleCreateManager.RESULT.LOSE && bPlayLoseStory == true)
					{
						StoryManager.instance.SetBackGameState(StoryManager.BACKGROUND_GAMESTATE.GAME_BATTLE);
						StoryManager.instance.EnterStory(iSelectedScene);

						while (StoryManager.instance.GetStoryPlay() == true)
						{
							yield return null;
						}
					}
				}
			}
		} else if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER)
		{
			// Tower battles play the end story unless the clear status is 3 or there is no scene.
			// A loss during a restarted play shows no lines.
			if(BattleManager.instance.GetBattleEnemyInfo().iStageClearStatus != 3 && iSelectedScene != 0)
			{
				if(eResultType == BattleCreateManager.RESULT.LOSE && BattleManager.instance.PveBattleInfoValue.ePveType == BattleManager.PVE_TYPE.RESTART_PLAY)
				{
					// 타워의 경우 실행이 죽었을경우. 재시작인경우 대사를 출력하지 않는다.
					yield break;
				}

				StoryManager.instance.SetBackGameState(StoryManager.BACKGROUND_GAMESTATE.GAME_BATTLE);
				StoryManager.instance.EnterStory(iSelectedScene);
	
				while (StoryManager.instance.GetStoryPlay() == true)
				{
					yield return null;
				}				
			} 
		}

	}
	
	IEnumerator PlayChangeWave(int iWaveCount)
	{
		// Resets time scale so the retreat and background change run at normal speed. The speed is
		// set again when the next title closes.
		Time.timeScale = 1.0f;
		
		yield return new WaitForSeconds(0.5f);
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_WAVE_END, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL  );
		foreach(GameObject objEnemyCard in	m_objUseCardArray)
		{
			if(objEnemyCard.GetComponent<CardAniObject>().GetCardForce() == BattleManager.FORCE_STATE.ENEMY)
			{
				// Only enemy cards retreat; mine stay for the next wave.
				objEnemyCard.GetComponent<CardAniObject>().Play_Retreat();
			}
		}
		
		yield return new WaitForSeconds(1.0f);
	
	
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_WAVE_MOVE, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL  );
		// Plays the transition on whichever background is showing, turns on the other, and hides
		// the old one after 2 seconds. A and B therefore swap every wave. Tower battles have only
		// A and skip this.
		if(BattleManager.instance.BattleTypeValue != BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER)
		{
			if(m_objBattleBG_A.activeSelf == true)
			{
				m_objBattleBG_A.GetComponent<BattleBGObject>().PlayAni_ca_Battle_next_fighting();
				m_objBattleBG_B.SetActive(true); 
				
				yield return new WaitForSeconds(2.0f);
				m_objBattleBG_A.SetActive(false);
			}
			else
			{
				m_objBattleBG_B.GetComponent<BattleBGObject>().PlayAni_ca_Battle_next_fighting();
				m_objBattleBG_A.SetActive(true);
				
				yield return new WaitForSeconds(2.0f);
				m_objBattleBG_B.SetActive(false);
			}
		}
		
				
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_WAVE_START, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL  );
	}
	
	/// <summary>
	/// Keeps references to my side's CardAniObject components, not their values. The caller reads
	/// them within the same frame, before Destroy on the hidden cards takes effect.
	/// </summary>
	UnitBattleInfo SaveMyArmyWaveInfo(List<GameObject> objMyArmyList)
	{
		UnitBattleInfo			scUnitBattleInfo = new UnitBattleInfo();
		
		foreach(GameObject objCard in objMyArmyList)
		{
			if(objCard.GetComponent<CardAniObject>().GetCardForce() == BattleManager.FORCE_STATE.ME)
			{
				scUnitBattleInfo.listCardInfo.Add(objCard.GetComponent<CardAniObject>());
			}
		}
		
		return scUnitBattleInfo;
	}
	
	/// <summary>
	/// Snapshot of the enemy cards still in m_objUseCardArray after the final wave. iLastWave
	/// records which wave they came from.
	/// </summary>
	UnitBattleInfo	SaveEnemyWaveInfo(int iLastWave)
	{
		UnitBattleInfo			scUnitBattleInfo = new UnitBattleInfo();
		scUnitBattleInfo.iLastWave = iLastWave;
		
		foreach(GameObject objCard in m_objUseCardArray)
		{
			if(objCard.GetComponent<CardAniObject>().GetCardForce() == BattleManager.FORCE_STATE.ENEMY)
			{
				scUnitBattleInfo.listCardInfo.Add(objCard.GetComponent<CardAniObject>());
			}
		}

		return scUnitBattleInfo;
	}
	
	/// <summary>
	/// For each card in the list, finds a saved card with the same static slot id and sets its HP
	/// from that card's NowHPValue. Cards with no match keep their fresh values. The same list is
	/// returned.
	/// </summary>
	List<GameObject> RestoreWaveUnitCard(List<GameObject> listRestoreCard, UnitBattleInfo stUnitBattleInfo)
	{
		foreach(GameObject objRestoreCard in listRestoreCard)
		{
			foreach(CardAniObject scSaveCardInfo in stUnitBattleInfo.listCardInfo)
			{
				if(objRestoreCard.GetComponent<CardAniObject>().GetCardStaticSlotID() == scSaveCardInfo.GetCardStaticSlotID())
				{
					objRestoreCard.GetComponent<CardAniObject>().ResetWaveCardInfoCreater(scSaveCardInfo.NowHPValue);
				}
			}
		}
		
		return listRestoreCard;
	}
	
	/// <summary>
	/// Builds waves again starting at m_LastBattleInfo.iLastWave instead of 0. On that wave my army
	/// is created fresh, without carried-over HP, while the enemies get the HP saved when the
	/// battle ended. For example, after a loss on wave 1 of 3, waves 1 and 2 are simulated again.
	/// </summary>
	List<RoundInfo> ReMakeWaveBattleStory()
	{
		List<RoundInfo> 			listWaveInfo = new List<RoundInfo>();
		List<GameObject>			objBattleArray = new List<GameObject>();

		BattleManager.instance.SetMeMagicOnBattle();
		BattleManager.instance.InitStageScoreInfo();
		
		BattleManager.instance.GetStagePlayInfo().iTotalWave = BattleManager.instance.GetBattleEnemyInfo().iTotalWave;
		
		// Wave정보 만들기
		bool				bFinish = false;
		// Starting the counter at the saved wave lets the existing checks against iTotalWave - 1
		// mark the final wave correctly.
		int					iCount = m_LastBattleInfo.iLastWave;
		
		while(bFinish == false)
		{
			if(iCount == m_LastBattleInfo.iLastWave)
			{
				objBattleArray = CreateSlotMeCore(iCount, true);
			}
			else
			{
				UnitBattleInfo	scSaveInfo = SaveMyArmyWaveInfo(objBattleArray);
				objBattleArray.Clear();
				
				objBattleArray = CreateSlotMeCore(iCount);
				RestoreWaveUnitCard(objBattleArray, scSaveInfo);
			}

			BattleManager.instance.SetEnemyMagicOnBattle(iCount);
			
			List<GameObject> objEnemyArray = CreateSlotEnemyCore(objBattleArray.Count, iCount);
			
			// 기존정보 Set
			if(iCount == m_LastBattleInfo.iLastWave)
			{
				RestoreWaveUnitCard(objEnemyArray, m_LastBattleInfo);
			}
			
			for (int iLoop = 0; iLoop < objEnemyArray.Count; iLoop++ )
			{
				objBattleArray.Add(objEnemyArray[iLoop]);
			}
			
			List<MergeCardInfo> listCardInfo = new List<MergeCardInfo>();
			foreach(GameObject objCardData in	objBattleArray)
			{
				MergeCardInfo	scCardInfo = new MergeCardInfo();
				
				scCardInfo.iStaticSlotID = objCardData.GetComponent<CardAniObject>().GetCardStaticSlotID();
				scCardInfo.iMaxHP = objCardData.GetComponent<CardAniObject>().GetMaxHPValue;
				scCardInfo.iNowHP = objCardData.GetComponent<CardAniObject>().NowHPValue;
				listCardInfo.Add(scCardInfo);
			}
			
			// 배틀 만들기
			RoundInfo listBattleStory = BattleCreateManager.instance.CreateBattleStory(objBattleArray, iCount);
			listBattleStory.listWaveStartCardInfo = listCardInfo;
			
			// 양쪽 드라고 있는지 확인해서 Win or Lose로 전환한다.
			if(listBattleStory.eResult == BattleCreateManager.RESULT.WIN || listBattleStory.eResult == BattleCreateManager.RESULT.LOSE)
			{
				bFinish = true;
			}
			else if(iCount >= BattleManager.instance.GetBattleEnemyInfo().iTotalWave - 1)
			{
				bFinish = true;
				listBattleStory.eResult = BattleCreateManager.RESULT.LOSE;
			}
			
			listWaveInfo.Add(listBattleStory);
			iCount++;
		}
		
		BattleManager.instance.SetBattleResult(objBattleArray, listWaveInfo[listWaveInfo.Count-1].eResult);
		BattleManager.instance.SetBattleScoreResult();
		
		BattleResultPacket.instance.BattleResultPacketSendMessage(false);

		return listWaveInfo;
	}
	
	/// <summary>
	/// Replays the continued battle with wave numbers offset by m_LastBattleInfo.iLastWave. The
	/// slide bar, titles and enemy data therefore follow the real wave, while listWaveInfo is
	/// indexed from 0.
	/// </summary>
	IEnumerator RePlayWaveBattle(List<RoundInfo> listWaveInfo)
	{
		m_objUseCardArray = new List<GameObject>();
		m_iSlotCount = 0;
		
		// Removes the old cards by destroying the parent slot of every transform whose name
		// contains MeCard or EnemyCard. Destroy takes effect at the end of the frame.
		Transform[] transChildArray = gameObject.GetComponentsInChildren<Transform>();
		foreach(Transform transChild in transChildArray)
		{
			if(transChild.name.Contains("MeCard"))
			{
				Destroy(transChild.parent.gameObject);
			}
			
			if(transChild.name.Contains("EnemyCard"))
			{
				Destroy(transChild.parent.gameObject);
			}
		}
		
		for(int iWaveCount = 0; iWaveCount < listWaveInfo.Count; iWaveCount++)
		{
			WinLose_Controller.instance.SetWaveStepSlideBar(iWaveCount + m_LastBattleInfo.iLastWave, 
				BattleManager.instance.GetBattleEnemyInfo().iTotalWave);

			if(iWaveCount == 0)
			{
				CreateSlotMe(iWaveCount + m_LastBattleInfo.iLastWave);

				// Enemies for the resumed wave start with their idle animation because they are
				// already on the field.
				CreateSlotEnemy(iWaveCount + m_LastBattleInfo.iLastWave, true);
				
				// 마지막 배틀 정보로 리스토어
				foreach(GameObject objEnemyCard in m_objUseCardArray)
				{
					foreach(CardAniObject scEnemyCard in m_LastBattleInfo.listCardInfo)
					{
						if( objEnemyCard.GetComponent<CardAniObject>().GetCardForce() == BattleManager.FORCE_STATE.ENEMY &&
								objEnemyCard.GetComponent<CardAniObject>().GetCardStaticSlotID() == scEnemyCard.GetCardStaticSlotID())
						{
							objEnemyCard.GetComponent<CardAniObject>().RestartEnemyCardInfoOnPlayer(scEnemyCard);
						}
					}
				}
				
				// Waits for the reply to the result packet that ReMakeWaveBattleStory sent, then
				// shows the start title. The opening story is not replayed.
				while(true)
				{
					if(BattleResultPacket.instance.GetReceiveSuccessFlag() == true)		break;
					yield return null;
				}

				yield return StartCoroutine(ViewBattleStartTitle());
			}
			else if(iWaveCount + m_LastBattleInfo.iLastWave >= BattleManager.instance.GetBattleEnemyInfo().iTotalWave-1)
			{
				OptionBufferProcess(iWaveCount + m_LastBattleInfo.iLastWave);
				CreateSlotEnemy(iWaveCount + m_LastBattleInfo.iLastWave);
				yield return StartCoroutine(ViewBattleFinalTitle());
				
				ReSetMyArmyHpInfo(listWaveInfo[iWaveCount]);
			}
			else
			{
				OptionBufferProcess(iWaveCount + m_LastBattleInfo.iLastWave);
				CreateSlotEnemy(iWaveCount + m_LastBattleInfo.iLastWave);
				yield return StartCoroutine(ViewBattleNextTitle());
				
				ReSetMyArmyHpInfo(listWaveInfo[iWaveCount]);
			}

			yield return StartCoroutine("BattlePlay", listWaveInfo[iWaveCount]);
			
			if(iWaveCount < listWaveInfo.Count-1)
			{
				yield return StartCoroutine(PlayChangeWave(iWaveCount));
				RemovePlayerEnemyCard(listWaveInfo.Count);
			}
			else
			{
				// Stores the new final enemy state with the real wave index, so a second continue
				// resumes from the right wave.
				m_LastBattleInfo = SaveEnemyWaveInfo(iWaveCount + m_LastBattleInfo.iLastWave);
			}
		}
		
		// False blocks the lose story after a continue.
		StartCoroutine(EndBattleProcess(listWaveInfo[listWaveInfo.Count-1].eResult, false));
	}
	
	IEnumerator BattlePlay(RoundInfo roundInfo)
	{
		// Resets both sides' magic lists, use counters and gauges for this wave.
		SetFirstMagicProcess(roundInfo);
		
		for(int iRoundCount = 0; iRoundCount < roundInfo.RoundInfoList.Count; iRoundCount++)
		{
			DrawRoundLabel(iRoundCount);
			
			//한턴 시작
			TurnInfo turnList = roundInfo.RoundInfoList[iRoundCount];
			// Cards listed here get their first-attack progress bar set to their place in the
			// list. Dead cards are skipped.
			List<int> FirstAttackList = roundInfo.RoundInfoList[iRoundCount].FirstAttackIndexList;
			
			for (int iFirstLoop = 0; iFirstLoop < FirstAttackList.Count; iFirstLoop++)
			{
				int FirstIndex = FirstAttackList[iFirstLoop];
				GameObject objCard = m_objUseCardArray[FirstIndex];
				CardAniObject scCardAniObject = objCard.GetComponent<CardAniObject>();
				
				if(!scCardAniObject.GetDead())
				{
					scCardAniObject.SetFistAttckProgressIndex(iFirstLoop);
				}
			}

			
			// Waits are in scaled time, so at time scale 4 this 1-second pause lasts 0.25 real
			// seconds.
			yield return new WaitForSeconds(1.0f);
			for(int iTurnCount = 0; iTurnCount < turnList.TurnInfoList.Count; iTurnCount++)
			{
				// Turns marked as not part of the story are skipped and take no time.
				if(turnList.TurnInfoList[iTurnCount].bEnableStory == false)		continue;
				
				ArmyManager.UNIT_BATTLE_TYPE		eBattleUnitType = ArmyManager.UNIT_BATTLE_TYPE.NONE;
				
				switch (turnList.TurnInfoList[iTurnCount].eAttackerType)
				{
					case BattleManager.ATTACKER_TYPE.UNIT:				// 일반공격
					{
						// The attacker's unit category is returned and kept in eBattleUnitType. A
						// later MAGIC turn in this round receives the category of the last unit
						// attack, or NONE if there was none.
						eBattleUnitType= PlayAttackCardAction(turnList.TurnInfoList[iTurnCount].iAttackCard);
						PlayNormalHitCardAction(turnList.TurnInfoList[iTurnCount], eBattleUnitType);
						
						if(iTurnCount + 1 > turnList.TurnInfoList.Count)
						{
							if(turnList.TurnInfoList[iTurnCount + 1].eAttackerType == BattleManager.ATTACKER_TYPE.MAGIC)		break;
						}
						yield return new WaitForSeconds( 1.0f );
						break;
					}
					case BattleManager.ATTACKER_TYPE.UNIT_MAGIC:		// 액티브 스킬
					{
						// An active skill has two phases. First the ready motion plays on the
						// attacker and the targets while every progress bar is paused for 2
						// seconds. Then the attack and hit results play for another 2 seconds.
						PlayActiveSkillReadyCardAction(turnList.TurnInfoList[iTurnCount]);						// 준비동작
						PlayActiveSkillDefenseCardOnlyEffect(turnList.TurnInfoList[iTurnCount]);
						PauseFirstAttackProgresssAllCard();
						yield return new WaitForSeconds(2.0f);
						
						PlayActiveSkillOpenseCardAction(turnList.TurnInfoList[iTurnCount]);
						PlayActiveSkillDefenseCardAction(turnList.TurnInfoList[iTurnCount]);
						yield return new WaitForSeconds( 2.0f );
						
						if(iTurnCount + 1 > turnList.TurnInfoList.Count)
						{
							if(turnList.TurnInfoList[iTurnCount + 1].eAttackerType == BattleManager.ATTACKER_TYPE.MAGIC)		break;
						}
						
						ReleaseFirstAttackProgressAllCard();
						yield return new WaitForSeconds(1.0f);
						break;
					}
					case BattleManager.ATTACKER_TYPE.MAGIC:				// 마법
					{
						// Consumes this side's next spell and pauses every progress bar for 3
						// seconds. The pause after the hit is 5 seconds when the spell hit any
						// card and 1 second otherwise.
						PlayMagicCardAction(turnList.TurnInfoList[iTurnCount].eAttackerForce);
						PauseFirstAttackProgresssAllCard();
						yield return new WaitForSeconds( 3.0f );
				
						bool bMagicEffect = PlayMagicHitCardAction(turnList.TurnInfoList[iTurnCount], eBattleUnitType);
						
						if(iTurnCount + 1 > turnList.TurnInfoList.Count)
						{
							if(turnList.TurnInfoList[iTurnCount + 1].eAttackerType == BattleManager.ATTACKER_TYPE.MAGIC)		break;
						}
						
						if(bMagicEffect == true)	yield return new WaitForSeconds( 5.0f );
						else 						yield return new WaitForSeconds( 1.0f );
						
						ReleaseFirstAttackProgressAllCard();
						break;
					}
					// Turns for dead cards play nothing and take no time.
					case BattleManager.ATTACKER_TYPE.DEAD:
						break;
				}
			}
		}
	}
	
	/// <summary>
	/// Destroys the slot objects that hold enemy cards, then removes enemy entries from
	/// m_objUseCardArray. Walking the list backwards keeps the indices still to be checked in place
	/// as entries are removed. Afterwards the list holds only my cards, so the next enemies land at
	/// the indices the simulation used.
	/// </summary>
	private void	RemovePlayerEnemyCard(int iNumRound)
	{
		Transform[] transChildArray = gameObject.GetComponentsInChildren<Transform>();
		foreach(Transform transChild in transChildArray)
		{
			if(transChild.name.Contains("EnemyCard"))
			{
				Destroy(transChild.parent.gameObject);
				if(m_iSlotCount > 1)
				{
					m_iSlotCount--;
				}
			}
		}
		
		// 에너미 카드 제거
		for (int iLoop = m_objUseCardArray.Count - 1 ; iLoop >= 0; iLoop--)
		{
			GameObject objCard = m_objUseCardArray[iLoop];
			if(objCard.GetComponent<CardAniObject>().GetCardForce() == BattleManager.FORCE_STATE.ENEMY)
			{
				m_objUseCardArray.Remove(m_objUseCardArray[iLoop]);
			}
		}
		
	}
	
	/// <summary>
	/// Asks the server for a tower battle again as a restarted play, reusing the current stage id,
	/// equipped slots and unit list. A restarted play skips the opening story and the tower lose
	/// story.
	/// </summary>
	public void	TowerBattleRestartProcess()
	{
		SysComManager.instance.ViewDelayFrame("TowerBattleRestartProcess");

		WinLose_Controller.instance.Restart_Setting(false);
		BattleStartPacket.instance.ForTowerBattleStartPacketSendMessage(4,
			BattleManager.instance.PveBattleInfoValue.iStageId,
			BattleManager.instance.PveBattleInfoValue.listEquipUnitSlot,
			BattleManager.instance.PveBattleInfoValue.listUnitInfo,
			BattleManager.PVE_TYPE.RESTART_PLAY);
	}
	
	/// <summary>
	/// Called once the continue reply arrives. It simulates again from the saved wave, sends the
	/// new result, and replays it.
	/// </summary>
	void ContinuePlayBattle()
	{
		List<RoundInfo> waveInfoList = ReMakeWaveBattleStory();
		
		StartCoroutine(RePlayWaveBattle(waveInfoList));	
	}
	
	// 배틀 시작 알림창 바꾸기!
	private IEnumerator ViewBattleStartTitle()
	{
		// Each title runs at time scale 1. Closing the banner restores the step speed, and
		// ControlBattleSpeed then applies the boost speed if boost is on.
		Time.timeScale = 1.0f;
		CreateBattleStartUI();
		
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.BATTLE_START, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL  );
		
		// The banner stays for 3.5 seconds before being removed.
		yield return new WaitForSeconds(3.5f);
		DestroyBattleStartUI();
		
		ControlBattleSpeed();
	}
	
	private IEnumerator ViewBattleFinalTitle()
	{
		// Waits 1 second before showing the final banner for 2 seconds. Boost speed is reapplied
		// afterwards.
		Time.timeScale = 1.0f;
		
		yield return new WaitForSeconds(1.0f);
		
		CreateBattleFinalUI();
		
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.BATTLE_FINALBATTLE, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL  );
		
		yield return new WaitForSeconds(2.0f);
		DestroyBattleFinalUI();
		
		SetBattleBoostSetting();
	}
	
	private IEnumerator ViewBattleNextTitle()
	{
		Time.timeScale = 1.0f;
		
		yield return new WaitForSeconds(1.0f);
		
		CreateBattleNextUI();
		
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.BATTLE_NEXT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL  );
		
		yield return new WaitForSeconds(2.0f);

		DestroyBattleNextUI();
		
		// Sets the step speed explicitly even though DestroyBattleNextUI already did;
		// SetBattleBoostSetting then replaces it if boost is on.
		Time.timeScale = m_fBattleSpeedArray[m_iNowBattleSpeedStep];
		SetBattleBoostSetting();
	}
	
	
	/// <summary>
	/// Builds the start banner under the UI anchor. The prefab's local position and scale are
	/// copied after reparenting, because Instantiate sets world values. Item slots and player info
	/// are filled in afterwards.
	/// </summary>
	private void CreateBattleStartUI()
	{
		Time.timeScale = 1;
		
		m_objBattleStart = Instantiate(r_objBattleStart, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;
		m_objBattleStart.transform.parent = m_BattleUIAnchor.transform;
		m_objBattleStart.transform.localPosition = r_objBattleStart.gameObject.transform.localPosition;
		m_objBattleStart.transform.localScale = r_objBattleStart.gameObject.transform.localScale;
		
		m_objBattleStart.SetActive(true);
		
		SetBattleStartItemSlot();
		SetBattleStartInfo(m_objBattleStart.GetComponent<BattleStart>());
	}
	
	private void DestroyBattleStartUI()
	{
		// Destroy only takes effect at the end of the frame, so the banner is deactivated first to
		// hide it right away.
		m_objBattleStart.SetActive(false);
		Destroy(m_objBattleStart);
		
		Time.timeScale = m_fBattleSpeedArray[m_iNowBattleSpeedStep];
	}
	
	
	/// <summary>
	/// Restart banner, set up like the start banner.
	/// </summary>
	private void CreateBattleRestartUI()
	{
		Time.timeScale = 1;
		
		m_objBattleRestart = Instantiate(r_objBattleRestart, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;
		m_objBattleRestart.transform.parent = m_BattleUIAnchor.transform;
		m_objBattleRestart.transform.localPosition = r_objBattleRestart.transform.localPosition;
		m_objBattleRestart.transform.localScale = r_objBattleRestart.transform.localScale;
		
		m_objBattleRestart.SetActive(true);
	}
	
	private void DestroyBattleRestartUI()
	{
		m_objBattleRestart.SetActive(false);
		Destroy(m_objBattleRestart);

		Time.timeScale = m_fBattleSpeedArray[m_iNowBattleSpeedStep];
	}
	
	private void CreateBattleNextUI()
	{
		Time.timeScale = 1;
		
		m_objBattleNext = Instantiate(r_objBattleNext, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;
		m_objBattleNext.transform.parent = m_BattleUIAnchor.transform;
		m_objBattleNext.transform.localPosition = r_objBattleNext.transform.localPosition;
		m_objBattleNext.transform.localScale = r_objBattleNext.transform.localScale;
		
		m_objBattleNext.SetActive(true);
	}
	
	private void DestroyBattleNextUI()
	{
		m_objBattleNext.SetActive(false);
		Destroy(m_objBattleNext);

		Time.timeScale = m_fBattleSpeedArray[m_iNowBattleSpeedStep];
	}
	
	private void CreateBattleFinalUI()
	{
		Time.timeScale = 1;
		
		m_objBattleFinal = Instantiate(r_objBattleFinal, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;
		m_objBattleFinal.transform.parent = m_BattleUIAnchor.transform;
		m_objBattleFinal.transform.localPosition = r_objBattleFinal.transform.localPosition;
		m_objBattleFinal.transform.localScale = r_objBattleFinal.transform.localScale;
		
		m_objBattleFinal.SetActive(true);
	}
	
	private void DestroyBattleFinalUI()
	{
		m_objBattleFinal.SetActive(false);
		Destroy(m_objBattleFinal);
		
		Time.timeScale = m_fBattleSpeedArray[m_iNowBattleSpeedStep];
	}
	
	/// <summary>
	/// Shows the frame colour for hero units: the Card_Case child whose number matches iFrameColor
	/// (1 to 5) is activated and the other cases are destroyed. For example, colour 3 keeps
	/// Card_Case_3. Heroes also hide Info_man_(F). Non-hero units show Card_Case_0 and deactivate
	/// the rest. Inactive children are included in the search.
	/// </summary>
	void SetCardFrameImage(GameObject objCardFrame, ArmyManager.SendBattleUnitInfo stBattleUnitInfo)
	{
		UnitTable	userTableInfo = TableManager.instance.GetUnitTableOnStaticId(stBattleUnitInfo.unitInfo.iStaticUnitId, "SetCardFrameImage");
		
		Transform[] transChildArray = objCardFrame.GetComponentsInChildren<Transform>(true);
		foreach(Transform transChild in transChildArray)
		{			
			// A hero whose frame colour is outside 1 to 5 keeps its case children as the prefab
			// set them.
			if(userTableInfo.bHero == 1)
			{
				if(userTableInfo.iFrameColor == 1)			// white
				{
					if(transChild.name == "Card_Case_0")	Destroy(transChild.gameObject);
					if(transChild.name == "Card_Case_1")	transChild.gameObject.SetActive(true);
					
					if(transChild.name == "Card_Case_2")	Destroy(transChild.gameObject);
					if(transChild.name == "Card_Case_3")	Destroy(transChild.gameObject);
					if(transChild.name == "Card_Case_4")	Destroy(transChild.gameObject);
					if(transChild.name == "Card_Case_5")	Destroy(transChild.gameObject);
				}
				
				else if(userTableInfo.iFrameColor == 2)		// blue
				{
					if(transChild.name == "Card_Case_0")	Destroy(transChild.gameObject);
					if(transChild.name == "Card_Case_1")	Destroy(transChild.gameObject);
					
					if(transChild.name == "Card_Case_2")	transChild.gameObject.SetActive(true);
					if(transChild.name == "Card_Case_3")	Destroy(transChild.gameObject);
					if(transChild.name == "Card_Case_4")	Destroy(transChild.gameObject);
					if(transChild.name == "Card_Case_5")	Destroy(transChild.gameObject);
				}
				
				else if(userTableInfo.iFrameColor == 3)		// red
				{
					if(transChild.name == "Card_Case_0")	Destroy(transChild.gameObject);
					if(transChild.name == "Card_Case_1")	Destroy(transChild.gameObject);
					if(transChild.name == "Card_Case_2")	Destroy(transChild.gameObject);
					
					if(transChild.name == "Card_Case_3")	transChild.gameObject.SetActive(true);
					if(transChild.name == "Card_Case_4")	Destroy(transChild.gameObject);
					if(transChild.name == "Card_Case_5")	Destroy(transChild.gameObject);
				}

				else if(userTableInfo.iFrameColor == 4)		// black
				{
					if(transChild.name == "Card_Case_0")	Destroy(transChild.gameObject);
					if(transChild.name == "Card_Case_1")	Destroy(transChild.gameObject);
					if(transChild.name == "Card_Case_2")	Destroy(transChild.gameObject);
					if(transChild.name == "Card_Case_3")	Destroy(transChild.gameObject);
					
					if(transChild.name == "Card_Case_4")	transChild.gameObject.SetActive(true);
					
					if(transChild.name == "Card_Case_5")	Destroy(transChild.gameObject);
				}

				else if(userTableInfo.iFrameColor == 5)		// Gold
				{
					if(transChild.name == "Card_Case_0")	Destroy(transChild.gameObject);
					if(transChild.name == "Card_Case_1")	Destroy(transChild.gameObject);
					if(transChild.name == "Card_Case_2")	Destroy(transChild.gameObject);
					if(transChild.name == "Card_Case_3")	Destroy(transChild.gameObject);
					if(transChild.name == "Card_Case_4")	Destroy(transChild.gameObject);
					
					if(transChild.name == "Card_Case_5")	transChild.gameObject.SetActive(true);
				}
				
				if(transChild.name == "Info_man_(F)")	transChild.gameObject.SetActive(false);
			} else
			{
				if(transChild.name == "Card_Case_0")	transChild.gameObject.SetActive(true);
				if(transChild.name == "Card_Case_1")	transChild.gameObject.SetActive(false);
				if(transChild.name == "Card_Case_2")	transChild.gameObject.SetActive(false);
				if(transChild.name == "Card_Case_3")	transChild.gameObject.SetActive(false);
				if(transChild.name == "Card_Case_4")	transChild.gameObject.SetActive(false);
				if(transChild.name == "Card_Case_5")	transChild.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Wraps each enemy unit of the given wave from the battle's enemy data in a
	/// SendBattleUnitInfo. Only unitInfo is filled.
	/// </summary>
	private List<ArmyManager.SendBattleUnitInfo> GetEnemyUnitList(int iWaveCount)
	{
		List<ArmyManager.SendBattleUnitInfo> listEnemyUnitList = new List<ArmyManager.SendBattleUnitInfo>();
		
		foreach(ArmyManager.EnemyUnitDto scBattleUnitInfo in BattleManager.instance.GetBattleEnemyInfo().listEnemyWave[iWaveCount].enemyUnit_list)
		{
			ArmyManager.SendBattleUnitInfo scSetUnitInfo	= new ArmyManager.SendBattleUnitInfo();
			
			scSetUnitInfo.unitInfo	=	scBattleUnitInfo.unit;
			
			listEnemyUnitList.Add(scSetUnitInfo);
		}
		
		return listEnemyUnitList;
	}
	
	/// <summary>
	/// Applies the item option effects to both sides for the given wave. My effects apply to my
	/// army list. Online, this wave's enemy items are installed first, so the enemy effects match
	/// that wave.
	/// </summary>
	void OptionBufferProcess(int iWaveCount)
	{
		ArmyBufferManager.instance.SetAllOptionEffectMe(BattleUserManager.instance.GetItemBufferMeInfo().listOptionEffect, 
			ArmyManager.instance.GetArmyUnitListOnBattlePlay());
		
		// Offline there is no enemy wave data, and the enemy side mirrors my own army.
		bool bOffLine = SettingManager.instance.m_eSetNetState == SettingManager.NETWORK.OFF_LINE;
		if(!bOffLine)
			AddEnemyItemBuffer(iWaveCount);
		
		ArmyBufferManager.instance.SetAllOptionEffectEnemy(BattleUserManager.instance.GetItemBufferEnemyInfo().listOptionEffect, 
			bOffLine ? ArmyManager.instance.GetArmyUnitListOnBattlePlay() : GetEnemyUnitList(iWaveCount), iWaveCount);
	}
	
	/// <summary>
	/// Builds hidden cards for the simulation from my army list. They get no frame, art or
	/// position, and they are set to battle-story mode before init.
	/// </summary>
	private List<GameObject> CreateSlotMeCore(int iWaveCount, bool bFirstCreate = false)
	{
		List<GameObject>				objSlotMeCardArray = new List<GameObject>();
		
		List<ArmyManager.SendBattleUnitInfo> listArmyInfo = ArmyManager.instance.GetArmyUnitListOnBattlePlay();
		
		if(listArmyInfo.Count>=2)
		{
			m_AlliesUnitInfo.iStaticUnitId = listArmyInfo[1].unitInfo.iStaticUnitId;
			m_AlliesUnitInfo.iFriendUserId = listArmyInfo[1].lUserID;
		}
		
		// Option buffers are applied before the cards are created, so InitUnitInfoCreate gets the
		// buffered values for this wave.
		OptionBufferProcess(iWaveCount);

		for(int i = 0; i< listArmyInfo.Count; i++)
		{
			GameObject objSlotMe = new GameObject();
			objSlotMe.AddComponent("CardAniObject");
			objSlotMe.GetComponent<CardAniObject>().SetBattleStoryCreateMode();

			objSlotMe.GetComponent<CardAniObject>().InitUnitInfoCreate(
								i, listArmyInfo[i], BattleManager.FORCE_STATE.ME, BattleUserManager.instance.GetItemBufferMeInfo());

			objSlotMe.GetComponent<CardAniObject>().SetSlotType(i);
			
			if(bFirstCreate == true)
			{
				BattleManager.instance.GetStagePlayInfo().iTotalUnitHP += objSlotMe.GetComponent<CardAniObject>().GetMaxHPValue;
				BattleManager.instance.GetStagePlayInfo().iTotalHeroGrade += objSlotMe.GetComponent<CardAniObject>().GetUnitInfo().iHeroGrade;
			}
			
			objSlotMeCardArray.Add(objSlotMe);
			// Unity destroys the object at the end of the frame. The returned cards stay readable
			// while MakeWaveBattleStory simulates in the same frame, and are gone afterwards.
			Destroy(objSlotMe);		// 해줘야지.... 리턴 되서...
		}
		
		return objSlotMeCardArray;
	}
	
	/// <summary>
	/// Hidden enemy cards for the simulation. Slot ids continue from iStartSlotIdx, while
	/// SetSlotType gets the position within the enemy side (0 to n-1).
	/// </summary>
	private List<GameObject> CreateSlotEnemyCore(int iStartSlotIdx, int iWaveCount)
	{
		int iSlotIdx = iStartSlotIdx;
		
		List<GameObject>		objSlotEnemyCardArray = new List<GameObject>();
		List<ArmyManager.SendBattleUnitInfo> listArmyInfo = new List<ArmyManager.SendBattleUnitInfo>();

		
		// Offline there is no enemy wave data, so the enemy side is built from my own army list.
		if(SettingManager.instance.m_eSetNetState == SettingManager.NETWORK.OFF_LINE)
		{
			listArmyInfo = ArmyManager.instance.GetArmyUnitListOnBattlePlay();
		} else
		{
			listArmyInfo = GetEnemyUnitList(iWaveCount);
		}
		
		for(int i = 0; i < listArmyInfo.Count; i++)
		{
			GameObject objSlotEnemy = new GameObject();
			objSlotEnemy.AddComponent("CardAniObject");
			objSlotEnemy.GetComponent<CardAniObject>().SetBattleStoryCreateMode();
			
			objSlotEnemy.GetComponent<CardAniObject>().InitUnitInfoCreate(iSlotIdx, 
										listArmyInfo[i], BattleManager.FORCE_STATE.ENEMY, BattleUserManager.instance.GetItemBufferEnemyInfo());
			objSlotEnemy.GetComponent<CardAniObject>().SetSlotType(i);
			
			objSlotEnemyCardArray.Add(objSlotEnemy);
			Destroy(objSlotEnemy);		// 해줘야지.... 리턴 되서...
			
			iSlotIdx++;
		}
		
		return objSlotEnemyCardArray;
	}
	
	/// <summary>
	/// Builds my visible cards. One empty GameObject is cloned as the slot parent for each unit and
	/// destroyed at the end. Each slot holds a Battle_Card_Case frame with art, attribute and HP
	/// data, and the frame is added to m_objUseCardArray in army order.
	/// </summary>
	private void CreateSlotMe(int iWaveCount)
	{
		GameObject 	objCardSlot = new GameObject();

		List<ArmyManager.SendBattleUnitInfo> listArmyInfo = ArmyManager.instance.GetArmyUnitListOnBattlePlay();
		
		if(listArmyInfo.Count>=2)
		{
			m_AlliesUnitInfo.iStaticUnitId = listArmyInfo[1].unitInfo.iStaticUnitId;
			m_AlliesUnitInfo.iFriendUserId = listArmyInfo[1].lUserID;
		}
		
		OptionBufferProcess(iWaveCount);

		for(int i = 0; i< listArmyInfo.Count; i++)
		{
			Vector3 v3Position = new	Vector3(0.0f, 0.0f, 0.0f); 
			UnitTable userTableInfo = TableManager.instance.GetUnitTableOnStaticId(listArmyInfo[i].unitInfo.iStaticUnitId, "BattlePalyerManger.CreateSlotMe()");
			
			// Front slots 0 and 1 sit at z = 0.5, in front of back slots 2 to 4 at z = 0.75.
			if(i < 2)
			{
				v3Position = new	Vector3(m_fMyCardPos[i,0], m_fMyCardPos[i,1], 0.5f); 
			} else
			{
				v3Position = new	Vector3(m_fMyCardPos[i,0], m_fMyCardPos[i,1], 0.75f); 
			}
			GameObject objCardSlotUnit = Instantiate(objCardSlot, v3Position, 
				Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;
			// Slots are named Slot0, Slot1 and so on, using the running m_iSlotCount.
			objCardSlotUnit.name = "Slot" + m_iSlotCount;
			
			GameObject objCardFrame = Instantiate(r_objBattleCardFrame, new Vector3(0.0f, 0.0f, 0.0001f), 
				Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;

			SetCardFrameImage(objCardFrame, listArmyInfo[i]);			
			objCardFrame.GetComponent<CardAniObject>().InitUnitInfoCreate(m_iSlotCount, listArmyInfo[i], BattleManager.FORCE_STATE.ME, BattleUserManager.instance.GetItemBufferMeInfo());
			
			objCardFrame.GetComponent<CardAniObject>().SetSlotType(i);
			
			objCardFrame.GetComponent<CardAniObject>().AddCardImage(listArmyInfo[i].unitInfo.iStaticUnitId);
			
			objCardFrame.GetComponent<CardAniObject>().AddCardAttributeImage(
					listArmyInfo[i].unitInfo.iStaticUnitId, listArmyInfo[i].unitInfo.iUnitMastery);	
				
			objCardFrame.transform.parent = objCardSlotUnit.transform;
			objCardSlotUnit.transform.parent = transform;		// 이놈이 부모...
			
			// Scale depends on row and unit type. A front hero is 1.1, a back hero 1.0, and every
			// non-hero 0.92.
			if(i < 2)
			{
				if(userTableInfo.bHero == 1)
				{
					objCardSlotUnit.transform.localScale = new Vector3(1.1f, 1.1f, 1.0f);
				} else
				{
					objCardSlotUnit.transform.localScale = new Vector3(0.92f, 0.92f, 1.0f);
				}
			} else
			{
				if(userTableInfo.bHero == 1)
				{
					objCardSlotUnit.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				} else
				{
					objCardSlotUnit.transform.localScale = new Vector3(0.92f, 0.92f, 1.0f);
				}
			}
			
			// Instantiate placed the slot at a world position. After reparenting, the same vector
			// is set as the local position, so the slot sits relative to this manager.
			objCardSlotUnit.transform.localPosition = v3Position;
			
			m_objUseCardArray.Add(objCardFrame);

			// The unit in the FIRST_CHEF slot provides the name and species shown on my side of
			// the HUD.
			if(objCardFrame.GetComponent<CardAniObject>().GetSlotType() == CardAniObject.SLOT_TYPE.FIRST_CHEF)
			{
				SetMyUnitNameSetting(listArmyInfo[i].unitInfo.iStaticUnitId, listArmyInfo[i].unitInfo.iUnitMastery);
			}

			m_iSlotCount++;
			
		}

		Destroy(objCardSlot);

	}
	
	/// <summary>
	/// Builds the visible enemy cards the same way as my cards, mirrored to the right. Stage-type
	/// battles can attach drop rewards to chosen enemy cards.
	/// </summary>
	private void CreateSlotEnemy(int iWaveCount, bool bIdlePlayAnimation = false)
	{
		GameObject 	objCardSlot = new GameObject();

		List<ArmyManager.SendBattleUnitInfo> listArmyInfo = new List<ArmyManager.SendBattleUnitInfo>();
		if(SettingManager.instance.m_eSetNetState == SettingManager.NETWORK.OFF_LINE)
		{
			listArmyInfo = ArmyManager.instance.GetArmyUnitListOnBattlePlay();
		} else
		{
			listArmyInfo = GetEnemyUnitList(iWaveCount);
		}
				
		List<int> listCheckRewardIndex = CheckBattleScenarioReward(listArmyInfo.Count, iWaveCount);
		
		for(int i = 0; i< listArmyInfo.Count; i++)
		{
			Vector3 v3Position = new	Vector3(0.0f, 0.0f, 0.0f); 
			UnitTable userTableInfo = TableManager.instance.GetUnitTableOnStaticId(listArmyInfo[i].unitInfo.iStaticUnitId, "BattlePlayerManger.CreateSlotEnemy()");
			
			if(i < 2)
			{
				v3Position = new	Vector3(m_fEnemyCardPos[i,0], m_fEnemyCardPos[i,1], 0.5f); 
			} else
			{
				v3Position = new	Vector3(m_fEnemyCardPos[i,0], m_fEnemyCardPos[i,1], 0.75f); 
			}
			// Slots are turned 180 degrees about Y so the cards face left.
			GameObject objCardSlotUnit = Instantiate(objCardSlot, v3Position, 
				Quaternion.Euler(0.0f, 180.0f, 0.0f)) as GameObject;
			objCardSlotUnit.name = "Slot" + m_iSlotCount;
			
			GameObject objCardFrame = Instantiate(r_objBattleCardFrame, new Vector3(0.0f, 0.0f, 0.0001f), 
				Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;

			if(bIdlePlayAnimation == true)
			{
				objCardFrame.GetComponent<CardAniObject>().Play_Idle();
			}
			
			// The Y rotation mirrors the card, so the case, attribute, HP and info parts get a
			// negative X scale to read correctly again. Only active children are searched here.
			Transform[]		transChildArray = objCardFrame.GetComponentsInChildren<Transform>();
			foreach(Transform transChild in transChildArray)
			{
				if(transChild.name == "Card_Case_(FR)")
				{
					transChild.transform.localRotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
					transChild.transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
				}

 				if(transChild.name == "attribute_(F)")
				{
					transChild.transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
				}

				if(transChild.name == "HP_(F)")
				{
					transChild.transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
				}

				if(transChild.name == "Info_man_(F)")
				{
					transChild.transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
				}
				
				if(transChild.name == "_info_Hero_(F)")
				{					
					transChild.transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
				}
				
				if(transChild.name == "_info_Unit_(F)")
				{					
					transChild.transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
				}
			}	
			
			// Stage, event and hero battles pick the frame colour inline. This matches
			// SetCardFrameImage except that Info_man_(F) is left as is.
			if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE 
					|| BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT
					|| BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
			{
				
				Transform[] transChildArrayWithInActive = objCardFrame.GetComponentsInChildren<Transform>(true);
				foreach(Transform transChild in transChildArrayWithInActive)
				{
					if(userTableInfo.bHero == 1)
					{
						if(userTableInfo.iFrameColor == 1)			// white
						{
							if(transChild.name == "Card_Case_0")	Destroy(transChild.gameObject);
							if(transChild.name == "Card_Case_1")	transChild.gameObject.SetActive(true);
							
							if(transChild.name == "Card_Case_2")	Destroy(transChild.gameObject);
							if(transChild.name == "Card_Case_3")	Destroy(transChild.gameObject);
							if(transChild.name == "Card_Case_4")	Destroy(transChild.gameObject);
							if(transChild.name == "Card_Case_5")	Destroy(transChild.gameObject);
						}
						
						else if(userTableInfo.iFrameColor == 2)		// blue
						{
							if(transChild.name == "Card_Case_0")	Destroy(transChild.gameObject);
							if(transChild.name == "Card_Case_1")	Destroy(transChild.gameObject);
							
							if(transChild.name == "Card_Case_2")	transChild.gameObject.SetActive(true);
							if(transChild.name == "Card_Case_3")	Destroy(transChild.gameObject);
							if(transChild.name == "Card_Case_4")	Destroy(transChild.gameObject);
							if(transChild.name == "Card_Case_5")	Destroy(transChild.gameObject);
						}					

						else if(userTableInfo.iFrameColor == 3)		// red
						{
							if(transChild.name == "Card_Case_0")	Destroy(transChild.gameObject);
							if(transChild.name == "Card_Case_1")	Destroy(transChild.gameObject);
							if(transChild.name == "Card_Case_2")	Destroy(transChild.gameObject);
							
							if(transChild.name == "Card_Case_3")	transChild.gameObject.SetActive(true);
							if(transChild.name == "Card_Case_4")	Destroy(transChild.gameObject);
							if(transChild.name == "Card_Case_5")	Destroy(transChild.gameObject);
						}

						else if(userTableInfo.iFrameColor == 4)		// black
						{
							if(transChild.name == "Card_Case_0")	Destroy(transChild.gameObject);
							if(transChild.name == "Card_Case_1")	Destroy(transChild.gameObject);
							if(transChild.name == "Card_Case_2")	Destroy(transChild.gameObject);
							if(transChild.name == "Card_Case_3")	Destroy(transChild.gameObject);
							
							if(transChild.name == "Card_Case_4")	transChild.gameObject.SetActive(true);
							
							if(transChild.name == "Card_Case_5")	Destroy(transChild.gameObject);
						}

						else if(userTableInfo.iFrameColor == 5)		// Gold
						{
							if(transChild.name == "Card_Case_0")	Destroy(transChild.gameObject);
							if(transChild.name == "Card_Case_1")	Destroy(transChild.gameObject);
							if(transChild.name == "Card_Case_2")	Destroy(transChild.gameObject);
							if(transChild.name == "Card_Case_3")	Destroy(transChild.gameObject);
							if(transChild.name == "Card_Case_4")	Destroy(transChild.gameObject);
							
							if(transChild.name == "Card_Case_5")	transChild.gameObject.SetActive(true);
						}	
					} else
					{
						if(transChild.name == "Card_Case_0")	transChild.gameObject.SetActive(true);
						if(transChild.name == "Card_Case_1")	transChild.gameObject.SetActive(false);
						if(transChild.name == "Card_Case_2")	transChild.gameObject.SetActive(false);
						if(transChild.name == "Card_Case_3")	transChild.gameObject.SetActive(false);
						if(transChild.name == "Card_Case_4")	transChild.gameObject.SetActive(false);
						if(transChild.name == "Card_Case_5")	transChild.gameObject.SetActive(false);
					}
				}				
			} else
			{
				
				SetCardFrameImage(objCardFrame, listArmyInfo[i]);			
			}
			
			objCardFrame.GetComponent<CardAniObject>().InitUnitInfoCreate(
				m_iSlotCount, listArmyInfo[i], BattleManager.FORCE_STATE.ENEMY, BattleUserManager.instance.GetItemBufferEnemyInfo());
			
			objCardFrame.GetComponent<CardAniObject>().SetSlotType(i);
			
			objCardFrame.GetComponent<CardAniObject>().AddCardImage(listArmyInfo[i].unitInfo.iStaticUnitId);
			objCardFrame.GetComponent<CardAniObject>().AddCardAttributeImage(
					listArmyInfo[i].unitInfo.iStaticUnitId, listArmyInfo[i].unitInfo.iUnitMastery);	
			
			objCardFrame.transform.parent = objCardSlotUnit.transform;
			objCardSlotUnit.transform.parent = transform;		// 이놈이 부모...
			
			if(i < 2)
			{
				if(userTableInfo.bHero == 1)
				{
					objCardSlotUnit.transform.localScale = new Vector3(1.1f,  1.1f, 1.0f);
				} else
				{
					objCardSlotUnit.transform.localScale = new Vector3(0.92f,  0.92f, 1.0f);
				}
			} else
			{
				if(userTableInfo.bHero == 1)
				{
					objCardSlotUnit.transform.localScale = new Vector3(1.0f,  1.0f, 1.0f);
				} else
				{
					objCardSlotUnit.transform.localScale = new Vector3(0.92f,  0.92f, 1.0f);
				}
			}
			
			objCardSlotUnit.transform.localPosition = v3Position;
			
			// Only these battle types have scenario drop rewards to attach.
			if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE 
					|| BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT
					|| BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
			{
				AddBattleScenarioReward(i, objCardFrame, listCheckRewardIndex, iWaveCount);
			}
			
			m_objUseCardArray.Add(objCardFrame);
			
			if(objCardFrame.GetComponent<CardAniObject>().GetSlotType() == CardAniObject.SLOT_TYPE.FIRST_CHEF)
			{
				// The enemy name uses the unit table's level, while my side's label shows the
				// unit's mastery.
				SetEmemyUnitNameSetting(listArmyInfo[i].unitInfo.iStaticUnitId, userTableInfo.iLevel);
			}
			
			m_iSlotCount++;
		}
		
		Destroy(objCardSlot);
	}

	/// <summary>
	/// Gives each enemy slot listed in listRewardNumber the first remaining drop reward of this
	/// wave and removes that reward from the list. The list is sorted and slots are built in
	/// ascending order, so rewards go out in list order. For example, rewards [A, B] with slots [1,
	/// 3] put A on slot 1 and B on slot 3.
	/// </summary>
	private	void	AddBattleScenarioReward(int iEnemySlotIndex, GameObject objCardObject, List<int> listRewardNumber, int iWaveCount)
	{
		// 여기는 매우 마지막으로 처리...
		// 매번 호출되기때문에 무조건 있는 데이터를 eraseします。
		
		foreach(int iRewardIndex in listRewardNumber)
		{
			if(iEnemySlotIndex == iRewardIndex)
			{
				objCardObject.GetComponent<CardAniObject>().AddRewardInfo(true, BattleManager.instance.GetBattleEnemyInfo().DoublelistDropReward[iWaveCount][0] );
				BattleManager.instance.GetBattleEnemyInfo().DoublelistDropReward[iWaveCount].RemoveAt(0);
			}
		}
	}
	
	/// <summary>
	/// Picks which enemy slots carry this wave's drop rewards. The result is empty for battles
	/// other than stage, event and hero, when there are no rewards, or when there are fewer enemies
	/// than rewards.
	/// </summary>
	private List<int>	CheckBattleScenarioReward(int iEnemyNum, int iWaveCount)
	{
		List<int>		listRewardIndex = new List<int>();
		
		if(BattleManager.instance.BattleTypeValue != BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE 
			&& BattleManager.instance.BattleTypeValue != BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT
			&& BattleManager.instance.BattleTypeValue != BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
		{
			return listRewardIndex;
		}
		
		// 시나리오 리워드 판단하기
		int iRewardNum = BattleManager.instance.GetBattleEnemyInfo().DoublelistDropReward[iWaveCount].Count;
				
		if(iRewardNum <= 0)		return listRewardIndex;
		
		// 카운트
		if(iEnemyNum < iRewardNum)		return listRewardIndex;
		
		// Random 돌리기
		listRewardIndex = CheckRandomNum(iEnemyNum, iRewardNum);
		
		return listRewardIndex;
	}
	
	/// <summary>
	/// Draws random slots in 0 to iEnemyNum - 1, skipping repeats, until iRewardNum distinct slots
	/// are found, then sorts them. For example, 5 enemies and 2 rewards might give [0, 3]. The
	/// caller ensures iRewardNum is not more than iEnemyNum, so enough distinct values exist.
	/// </summary>
	private List<int>	CheckRandomNum(int iEnemyNum, int iRewardNum)
	{
		bool		bFlag = false;
		List<int>		listRewardIndex = new List<int>();
		
		while(bFlag == false)
		{
			bool	bCheckDup = false;
			int		iRandomIndex = Random.Range(0, iEnemyNum);
			
			foreach(int iData in listRewardIndex)
			{
				if(iRandomIndex == iData)
				{
					bCheckDup = true;
				}
			}
			
			if(bCheckDup == false)		listRewardIndex.Add(iRandomIndex);
			
			if(listRewardIndex.Count >= iRewardNum)		bFlag = true;
		}
		
		listRewardIndex.Sort();
		
		return listRewardIndex;
	}
		
	/// <summary>
	/// Turns this wave's enemy items into ItemDto entries for the enemy item buffer. A null entry
	/// becomes item id 0 with mastery 0, so it takes a place in the list but is not shown as
	/// equipment.
	/// </summary>
	private void AddEnemyItemBuffer(int iWaveCount)
	{
		List<ItemManager.ItemDto>	taekList = new List<ItemManager.ItemDto>();
		
		foreach(BattleManager.EnemyItemDto scBattleItemInfo in BattleManager.instance.GetBattleEnemyInfo().listEnemyWave[iWaveCount].enemyItem_list)
		{
			ItemManager.ItemDto scItemInfo	= new ItemManager.ItemDto();
		
			if(scBattleItemInfo == null)
			{
				scItemInfo.iStaticItemId = 0;
				scItemInfo.iItemMastery = 0;
			} else
			{
				scItemInfo.iStaticItemId	=	scBattleItemInfo.iStaticItemId;
				scItemInfo.iItemMastery		=	scBattleItemInfo.iItemMastery;
			}
			taekList.Add(scItemInfo);
		}
		
		BattleUserManager.instance.InstallItemBuffer(BattleManager.FORCE_STATE.ENEMY, taekList);
	}
	
	
	/// <summary>
	/// While a story plays, story input is handled and battle clicks are ignored. Otherwise left
	/// clicks may pick up dropped rewards.
	/// </summary>
	void LateUpdate()
	{
		if(StoryManager.instance.GetStoryPlay() == true)
		{
			StoryManager.instance.UpdateProcess();
		} else
		{
			MouseUpdate();
		}
	}
	
	/// <summary>
	/// Writes "name LV level" into my side's label and shows the unit's species icon. Callers pass
	/// the unit's mastery as Level for my side.
	/// </summary>
	void SetMyUnitNameSetting(int UnitID, int Level)
	{
		UnitTable findUnitInfo =	TableManager.instance.GetUnitTableOnStaticId(UnitID, "SetMyUnitNameSetting()");
		m_My_Unit_Info_Text.text = findUnitInfo.szName + " LV" +Level.ToString();
		LocalizeManager.instance.SetLaocalizeFont(m_My_Unit_Info_Text.gameObject);
		
		SetUnitySpecies(m_Attribute_L, findUnitInfo.iSpeciesType);
	}
	
	void SetEmemyUnitNameSetting(int UnitID, int Level)
	{
		UnitTable findUnitInfo =	TableManager.instance.GetUnitTableOnStaticId(UnitID, "SetEmemyUnitNameSetting");
		m_Enemy_Unit_Info_Text.text = findUnitInfo.szName + " LV" +Level.ToString();
		LocalizeManager.instance.SetLaocalizeFont(m_Enemy_Unit_Info_Text.gameObject);
		
		SetUnitySpecies(m_Attribute_R, findUnitInfo.iSpeciesType);
	}
	
	
	/// <summary>
	/// The species type is 1-based and the icon names start at 0, so the value is decremented
	/// first. For example, type 2 activates children named 1_SpeciseHuman, 1_SpeciseSpirit and so
	/// on; other children are hidden except Icon_attribute_L.
	/// </summary>
	void SetUnitySpecies(GameObject objAttribute, int findUnitInfo)
	{
		objAttribute.SetActive(true);
		findUnitInfo --;
		
		Transform[] transChildArray = objAttribute.GetComponentsInChildren<Transform>();
		foreach(Transform transChild in transChildArray)
		{
			if(transChild.name == "Icon_attribute_L")	continue;
			
			if(transChild.name == findUnitInfo + "_SpeciseHuman")
			{
				transChild.gameObject.SetActive(true);
			}
			
			else if(transChild.name == findUnitInfo + "_SpeciseSpirit")
			{
				transChild.gameObject.SetActive(true);
			} 
			
			else if(transChild.name == findUnitInfo + "_SpeciseBeast")
			{
				transChild.gameObject.SetActive(true);
			} 

			else if(transChild.name == findUnitInfo + "_SpeciseDarkness")
			{
				transChild.gameObject.SetActive(true);
			} 
			
			else if(transChild.name == findUnitInfo + "_SpeciseHoly")
			{
				transChild.gameObject.SetActive(true);
			} 
			
			else
			{
				transChild.gameObject.SetActive(false);
			}
		}		
	}
	
	/// <summary>
	/// Clears the old icon material before setting the new one on my skill frame.
	/// </summary>
	void SetMyMagicSetting(int MagicID)
	{
		DeleteMagicImage("skill_icon_my_frame");
		SetMagicImage( m_Life_Frame, "skill_icon_my_frame", MagicID );
	}
	
	void SetEnemyMagicSetting(int MagicID)
	{
		DeleteMagicImage("skill_icon_enemy_frame");
		SetMagicImage( m_Life_Frame, "skill_icon_enemy_frame", MagicID );		
	}

	/// <summary>
	/// Removes the material from every active UITexture named strFrameName under m_Life_Frame.
	/// </summary>
	void DeleteMagicImage(string strFrameName)
	{
		Transform[]		transChildArray = m_Life_Frame.GetComponentsInChildren<Transform>();
		
		foreach(Transform transChild in transChildArray)
		{
			if(transChild.name == strFrameName)
			{
				transChild.gameObject.GetComponent<UITexture>().material = null;
			}
		}
		
	}

	/// <summary>
	/// Creates a new material for each matching frame with the Unlit/Transparent Colored shader and
	/// the cached skill texture, and assigns it to that frame's UITexture.
	/// </summary>
	void SetMagicImage(GameObject objFrame, string strFrameName, int iSkillStaticId)
	{
		Transform[]			transChildArray = objFrame.GetComponentsInChildren<Transform>();
		foreach(Transform transChild in transChildArray)
		{
			if(transChild.name == strFrameName)
			{
				Texture2D tex =	GetSkillTextureDynamic(iSkillStaticId);
				Material 	material = new Material(Shader.Find("Unlit/Transparent Colored"));
				
				material.SetTexture("_MainTex", tex );				
				
				transChild.gameObject.GetComponent<UITexture>().material = material;	
				
				
				material = null;
				tex = null;
			}
		}		
	}
	
	/// <summary>
	/// Stops every card's first-attack progress bar during skill and magic animations.
	/// ReleaseFirstAttackProgressAllCard starts them again.
	/// </summary>
	void PauseFirstAttackProgresssAllCard()
	{
		foreach(GameObject objCard in m_objUseCardArray)
		{
			objCard.GetComponent<CardAniObject>().PauseFSProgressBar();
		}
	}
	
	void ReleaseFirstAttackProgressAllCard()
	{
		foreach(GameObject objCard in m_objUseCardArray)
		{
			objCard.GetComponent<CardAniObject>().PlayFSProgressBar();
		}
	}
	
	/// <summary>
	/// Resets spell counters and starts both gauges at the configured base. For example, a base of
	/// 30 gives a slider value of 1 - 0.30 = 0.7. A side with no magic this wave gets an empty
	/// gauge and no rage effect.
	/// </summary>
	void SetFirstMagicProcess(RoundInfo roundInfo)
	{
		m_iMeMagicUseCount = 0;
		m_iEnemyMagicUseCount = 0;
		
		m_iMeMagicRotateCount = 0;
		m_iEnemyMagicRotateCount = 0;
		
		m_My_Anger.sliderValue = 1.0f - (float)SettingManager.instance.m_iGetAngryBase / 100.0f;
		m_Enemy_Anger.sliderValue = 1.0f - (float)SettingManager.instance.m_iGetAngryBase / 100.0f;
		
		m_listMeMagicOnPlayer	=	roundInfo.meMagicList;
		m_listEnemyMagicOnPlayer	=	roundInfo.enemyMagicList;
		
		// When the list has spells, the first one's icon is shown on the side's skill frame.
		if (m_listMeMagicOnPlayer.Count > 0)
		{
			SetMyMagicSetting(m_listMeMagicOnPlayer[0].iStaticSkillId);
		} else
		{
			m_My_Anger.sliderValue = 0.0f;
			
			if(m_My_Anger_Effect)
			{
				m_My_Anger_Effect.gameObject.SetActive(false);
			}
		}		
		
		if (m_listEnemyMagicOnPlayer.Count > 0)
		{
			SetEnemyMagicSetting(m_listEnemyMagicOnPlayer[0].iStaticSkillId);
		} else
		{
			m_Enemy_Anger.sliderValue = 0.0f;
			
			if(m_Enemy_Anger_Effect)
			{
				m_Enemy_Anger_Effect.gameObject.SetActive(false);
			}
		}		
	}
	
	/// <summary>
	/// Ends playback. It disables the skip and speed buttons, pauses the progress bars, and waits 3
	/// scaled seconds. Then it resets time to 1 and shows the result for the outcome. Drop item
	/// prefabs on every card are removed last.
	/// </summary>
	IEnumerator EndBattleProcess(BattleCreateManager.RESULT eResult, bool bPlayLoseStory = true)
	{
		WinLose_Controller.instance.m_Popup_Skip_Button.SetActive(false);
		WinLose_Controller.instance.Set_Battle_Speed_Click(false);
		PauseFirstAttackProgresssAllCard();
		
		yield return new WaitForSeconds(3.0f);
		
		// 다시 원상복귀
		Time.timeScale = 1;
		
		switch (eResult) 
		{
		case BattleCreateManager.RESULT.DRAW:
			StartCoroutine(WinLose_Controller.instance.Set_WinLose_Popup_Setting(WinLose_Controller.Result.DRAW));		// 결과창 엶
			break;
			
		case BattleCreateManager.RESULT.WIN:
			// The win story plays first, then the result screen opens and the background effects
			// are hidden. In tower battles only background A exists.
			yield return StartCoroutine(PlayEndScenario(BattleCreateManager.RESULT.WIN, bPlayLoseStory));
			WinLose_Controller.instance.Set_Battle_Result(WinLose_Controller.Result.WIN);		// 결과창 엶
			m_objBattleBG_A.GetComponent<BattleBGObject>().HideBattleBGEffect();
			if(BattleManager.instance.BattleTypeValue != BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER)
			{
				m_objBattleBG_B.GetComponent<BattleBGObject>().HideBattleBGEffect();
			}
			break;
			
		case BattleCreateManager.RESULT.LOSE:
			yield return StartCoroutine(PlayEndScenario(BattleCreateManager.RESULT.LOSE, bPlayLoseStory));
			LoseBattleUI();
			break;
			
		case BattleCreateManager.RESULT.CONTINUE:
			break;
		}
		
		foreach(GameObject objCard in m_objUseCardArray)
		{
			objCard.GetComponent<CardAniObject>().Destroy_Battle_Drop_Item();	// 결과가 나타나면서 보상 아이코만 프리팹 삭제 하기
		}
	}
	
	void LoseBattleUI()
	{
		// Sets the Android back button state for the lose screen. All three branches below open
		// the same LOSE result.
		AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.BATTLELOSE);
		
		//맞는 종류 찾기
		if(	BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE && UserManager.instance.GetNowNodeIdx() != 0 ) 
		{
			WinLose_Controller.instance.Set_Battle_Result(WinLose_Controller.Result.LOSE);		// 결과창 엶
		}
		else if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT || BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE  ) 
		{
			WinLose_Controller.instance.Set_Battle_Result(WinLose_Controller.Result.LOSE);		// 결과창 엶
		}
		else
		{
			WinLose_Controller.instance.Set_Battle_Result(WinLose_Controller.Result.LOSE);		// 결과창 엶
		}
	}
	
	/// <summary>
	/// Sends the continue request and subtracts the revive gem cost from the locally held gem count
	/// at once, without waiting for the reply. It then waits for the reply before resuming.
	/// </summary>
	public void BattleEndOKBtnProcess()
	{
		BattleContinuePacket.instance.BattleContinuePacketSendMessage();
		UserManager.instance.UserInfoValue.iUserGem -= SettingManager.instance.m_iReviveGem;   
		WinLose_Controller.instance.Restart_Setting(false);
		StartCoroutine("RestartOKBattleSchedule");
	}
	
	private	IEnumerator	RestartOKBattleSchedule()
	{
		// Waits one frame at a time until the continue reply arrives, then simulates and replays
		// from the saved wave.
		while(true)
		{
			if(BattleContinuePacket.instance.GetReceiveSuccessFlag() == true)		break;
			yield return null;
		}

		ContinuePlayBattle();
	}
	
	/// <summary>
	/// Declines the continue and opens the lose popup.
	/// </summary>
	public void BattleEndNOBtnProcess()
	{
		WinLose_Controller.instance.Restart_Setting(false);

		StartCoroutine(WinLose_Controller.instance.Set_WinLose_Popup_Setting(WinLose_Controller.Result.LOSE));		// 결과창 엶
	}
	
	/// <summary>
	/// First phase of an active skill on the attacking card. It uses up the card's progress bar and
	/// plays the ready motion and effect, then applies self effects from the recorded values.
	/// </summary>
	private void PlayActiveSkillReadyCardAction(StoryInfo stStoryInfo)
	{
		int					iRealHealingValue = 0;
		
		GameObject objCard = m_objUseCardArray[stStoryInfo.iAttackCard];
		CardAniObject scCardAniObject = objCard.GetComponent<CardAniObject>();
		scCardAniObject.UseFirstAttackProgrssBar();
		
		HeroSkillTable					stSkillInfo;
		stSkillInfo = TableManager.instance.GetHeroSkillTableStaticID(stStoryInfo.iActiveSkillId);
		
		scCardAniObject.PlayAction("25_m_Ready");		// 준비 동작
		scCardAniObject.PlayReadyEffect(stSkillInfo.szReadyEffect);
		
		switch((ActiveSkillManager.ACTIVE_SKILL_TYPE)stSkillInfo.iSkillType)
		{
			// ADD_HP sets the new max HP before healing, so the heal is not limited by the old
			// maximum. SetHealingOnBattlePlayer returns the amount actually healed, and that
			// amount is what gets displayed.
			case ActiveSkillManager.ACTIVE_SKILL_TYPE.ADD_HP:				//  최대 체력 증가
				objCard.GetComponent<CardAniObject>().SetMaxHP(stStoryInfo.stActiveSkillOpenseInfo.iOpenseFirstValue);
				iRealHealingValue = objCard.GetComponent<CardAniObject>().SetHealingOnBattlePlayer(stStoryInfo.stActiveSkillOpenseInfo.iOpenseSecondValue);
				objCard.GetComponent<CardAniObject>().SetCardHPInfo(iRealHealingValue, false, BattleNumberDamage.BATTLE_NUMBER_TYPE.ADD_HP);		// 변경된 값을 반영하기 위한 기능
				break;
				
			case ActiveSkillManager.ACTIVE_SKILL_TYPE.SPELL_DAMAGE_ADD_HP:	// 	마법공격 . 지만. 흡혈 있음
				iRealHealingValue = objCard.GetComponent<CardAniObject>().SetHealingOnBattlePlayer(stStoryInfo.stActiveSkillOpenseInfo.iOpenseFirstValue);
				objCard.GetComponent<CardAniObject>().SetCardHPInfo(iRealHealingValue, false, BattleManager.ATTACK_INCOMPATIBLE.NORMAL);		// 변경된 값을 반영하기 위한 기능
				break;

				
			case ActiveSkillManager.ACTIVE_SKILL_TYPE.MELEE_LEECH_ATTACK:	//  근접공격 , 흡혈
				iRealHealingValue = objCard.GetComponent<CardAniObject>().SetHealingOnBattlePlayer(stStoryInfo.stActiveSkillOpenseInfo.iOpenseFirstValue);
				objCard.GetComponent<CardAniObject>().SetCardHPInfo(iRealHealingValue, false, BattleManager.ATTACK_INCOMPATIBLE.NORMAL);		// 변경된 값을 반영하기 위한 기능
				break;						
		}

		// 카드 이미지를 설정 하고난 다음에 유닛복구를 해줘야긴 합니다 주의!!!
		if(scCardAniObject.GetCardForce() == BattleManager.FORCE_STATE.ME)
		{
			SetMyUnitNameSetting(scCardAniObject.GetUnitInfo().iID, scCardAniObject.GetUintMastery());
		} else
		{
			SetEmemyUnitNameSetting(scCardAniObject.GetUnitInfo().iID, scCardAniObject.GetUnitInfo().iLevel);
		}		
	}
	
	/// <summary>
	/// Second phase: the attacker plays the offense motion named in the hero skill table.
	/// </summary>
	private void PlayActiveSkillOpenseCardAction(StoryInfo stStoryInfo)
	{
		GameObject objCard = m_objUseCardArray[stStoryInfo.iAttackCard];
		CardAniObject scCardAniObject = objCard.GetComponent<CardAniObject>();
		scCardAniObject.UseFirstAttackProgrssBar();
		
		HeroSkillTable					stSkillInfo;
		stSkillInfo = TableManager.instance.GetHeroSkillTableStaticID(stStoryInfo.iActiveSkillId);
		
		scCardAniObject.PlayAction(stSkillInfo.szOffenseMotion);
	}
	
	/// <summary>
	/// Runs with the ready phase. Every target plays the be-hit ready motion and the skill's
	/// defense effect before the 2-second wait.
	/// </summary>
	private void PlayActiveSkillDefenseCardOnlyEffect(StoryInfo stStoryInfo)
	{
		HeroSkillTable					stSkillInfo;
		stSkillInfo = TableManager.instance.GetHeroSkillTableStaticID(stStoryInfo.iActiveSkillId);	
		
		foreach(ActiveSkillManager.ActiveSkillInfo	scActiveSkillInfo in	stStoryInfo.listActiveSkillInfo)
		{
			#region 2. 준비동작
			int					iHitCard = scActiveSkillInfo.iReceiveEffectCardIndex;
			GameObject objHitCard = m_objUseCardArray[iHitCard];
			
			objHitCard.GetComponent<CardAniObject>().PlayAction("26_m_ReadyBeHit");		// 3. 타격 준비
			
			objHitCard.GetComponent<CardAniObject>().PlaySkillEffcet(stSkillInfo.szDefenseEffect);
			#endregion
		}	
	}
	
	/// <summary>
	/// Applies each target's recorded value by skill type: the damage types subtract iDelta, the
	/// heal types add the amount actually healed, and ADD_DEFENSE and ADD_AVOID change no HP.
	/// Critical hits add the critical effect. Afterwards the attacker receives any active-skill
	/// lifesteal or reflected damage.
	/// </summary>
	private void PlayActiveSkillDefenseCardAction(StoryInfo stStoryInfo)
	{
		HeroSkillTable					stSkillInfo;
		stSkillInfo = TableManager.instance.GetHeroSkillTableStaticID(stStoryInfo.iActiveSkillId);	
		
		foreach(ActiveSkillManager.ActiveSkillInfo	scActiveSkillInfo in	stStoryInfo.listActiveSkillInfo)
		{
			#region 3.히트 결과	
			int					iRealHealingValue = 0;
			int					iHitCard = scActiveSkillInfo.iReceiveEffectCardIndex;
			int					iDelta = scActiveSkillInfo.iReceiveValue;
			GameObject objHitCard = m_objUseCardArray[iHitCard];

			objHitCard.GetComponent<CardAniObject>().PlayAction(stSkillInfo.szDefenseMotion);
			
			if(scActiveSkillInfo.bCritical == true)
			{
				objHitCard.GetComponent<CardAniObject>().PlayCharEffect("00_Char_Critical");
			}
			
			switch((ActiveSkillManager.ACTIVE_SKILL_TYPE)stSkillInfo.iSkillType)
			{
				// 스킬의 공격 타입에 따라서 나누기 (물리 or 마법 or Heal)
				//=================================물리 데미지=======================================================
			case ActiveSkillManager.ACTIVE_SKILL_TYPE.ADD_PHYSICAL_ATTACK:			// 물리 공격력 증가 => 단순히 공격력 증가시켜주는 버프 => 다음 번 물리 공격 피해량 증가
			case ActiveSkillManager.ACTIVE_SKILL_TYPE.ADD_SPELL_ATTACK:				// 마법 공격력 증가 => 단순히 공격력 증가시켜주는 버프 => 다음 번 마법 공격 피해량 증가
			case ActiveSkillManager.ACTIVE_SKILL_TYPE.PHYSICAL_DAMAGE:				// 물리 고정 피해 => 타겟 우선순위 없이 데미지값만 적용 => Physical 
			case ActiveSkillManager.ACTIVE_SKILL_TYPE.SPELL_DAMAGE:					// 마법 고정 피해 => 타겟 우선순위 없이 데미지값만 적용 => Magic
			case ActiveSkillManager.ACTIVE_SKILL_TYPE.ADD_CRITICAL:					// 치명타율 증가
			case ActiveSkillManager.ACTIVE_SKILL_TYPE.SPELL_DAMAGE_ADD_HP:			// 마법 공격 + 흡혈 => Magic
			case ActiveSkillManager.ACTIVE_SKILL_TYPE.SPELL_DAMAGE_CHOICE:		// 공격력팩터의 30%만큼의 반격 데미지를 입힘 => Magic
			case ActiveSkillManager.ACTIVE_SKILL_TYPE.FIXED_PER_DAMAGE:			// 적 우선순위 + 추가 퍼센트 만큼의 고정 피해 => 이건 스킬 데미지류... 물리에 넣음 => Physical
			case ActiveSkillManager.ACTIVE_SKILL_TYPE.MELEE_LEECH_ATTACK:			// 근접 뱀파이어 공격 => 일반 공격에 흡혈 => Physical 단 흡혈 효과는 선말적용
				objHitCard.GetComponent<CardAniObject>().SetDamageOnBattlePlayer(iDelta);
				objHitCard.GetComponent<CardAniObject>().SetCardHPInfo(iDelta, true, BattleManager.ATTACK_INCOMPATIBLE.NORMAL);		// 변경된 값을 반영하기 위한 기능
				break;
				
				//=================================치유=======================================================
			case ActiveSkillManager.ACTIVE_SKILL_TYPE.HEAL:						// Normal Heal => 팩터의 times 만큼 1회 회복 => Heal
			case ActiveSkillManager.ACTIVE_SKILL_TYPE.ADD_HP:						//  최대 체력 증가 => 유닛진영에 최대체력 증가 및 그 증가량만큼 회복 => Heal	
			case ActiveSkillManager.ACTIVE_SKILL_TYPE.HEAL_CHOICE:			// 타겟 우선순위 1마리 체력 회복 => 타겟 우순순위(memberNo)가 일치하는 캐릭터 찾아서 회복 => Heal
			case ActiveSkillManager.ACTIVE_SKILL_TYPE.PER_HEAL:				// 우선순위 +parameter의 %만큼 회복 => Heal
			case ActiveSkillManager.ACTIVE_SKILL_TYPE.FIXED_HEAL:				// 고정 회복 => Heal
				iRealHealingValue = objHitCard.GetComponent<CardAniObject>().SetHealingOnBattlePlayer(iDelta);
				objHitCard.GetComponent<CardAniObject>().SetCardHPInfo(iRealHealingValue, false, BattleManager.ATTACK_INCOMPATIBLE.NORMAL);		// 변경된 값을 반영하기 위한 기능
				break;
				
				
				//=================================추가공격체력=======================================================
			case ActiveSkillManager.ACTIVE_SKILL_TYPE.ADD_DEFENSE:
				break;
				
			case ActiveSkillManager.ACTIVE_SKILL_TYPE.ADD_AVOID:
				break;
			}
			#endregion
		}
		
		// 상대에게 입혀야되는 흡혈 잇는지 확인 (액티브 새킬 - 방어력 제외)
		PlayVampireEffect(stStoryInfo, ArmyBufferManager.OPTION_EFFECT_TYPE.ACTIVE_ATTACK_VAMPIRE_MULTI_HP);
		PlayMirrorEffect(stStoryInfo, ArmyBufferManager.OPTION_EFFECT_TYPE.ACTIVE_ATTACK_MIRROR_MULTI_HP);
	}
	
	/// <summary>
	/// Plays the attacker's motion and effect for its unit category and shows its name on its side
	/// of the HUD. The category is returned for the hit effects.
	/// </summary>
	private ArmyManager.UNIT_BATTLE_TYPE		PlayAttackCardAction(int iAttackCardIndex)
	{
		GameObject objCard = m_objUseCardArray[iAttackCardIndex];
		CardAniObject scCardAniObject = objCard.GetComponent<CardAniObject>();
		
		scCardAniObject.UseFirstAttackProgrssBar();

		ArmyManager.UNIT_BATTLE_TYPE eBattleUnitType = (ArmyManager.UNIT_BATTLE_TYPE) scCardAniObject.GetUnitInfo().iCategory;
		
		scCardAniObject.AttackAction(eBattleUnitType);
		scCardAniObject.AttackEffect(eBattleUnitType);
		
		if(scCardAniObject.GetCardForce() == BattleManager.FORCE_STATE.ME)
		{
			SetMyUnitNameSetting(scCardAniObject.GetUnitInfo().iID, scCardAniObject.GetUintMastery());
		} else
		{
			SetEmemyUnitNameSetting(scCardAniObject.GetUnitInfo().iID, scCardAniObject.GetUnitInfo().iLevel);
		}
		
		return eBattleUnitType;
	}
	
	
	// 마법
	// 영웅들 액션 스킬
	// 흡혈
	// HP 깍이기
	private void PlayMagicCardAction(BattleManager.FORCE_STATE eAttackerForce)
	{
		// Uses the next spell in this side's list and advances the counter. When the list runs out
		// and the rotate limit allows, the counter goes back to 0. For example, 2 spells with a
		// rotate limit of 1 play spells 0, 1, 0, 1, and then the gauge is emptied and the icon
		// cleared.
		if(eAttackerForce == BattleManager.FORCE_STATE.ME)
		{
			m_My_Unit_Info_Text.text = "Magic Attack !!!";
			Set_Use_My_Magic(m_listMeMagicOnPlayer[m_iMeMagicUseCount].iStaticSkillId);
			
			m_iMeMagicUseCount++;
			if(m_iMeMagicUseCount >= m_listMeMagicOnPlayer.Count && BattleManager.instance.GetMeMagicRotateCount > 0)
			{
				if(BattleManager.instance.GetMeMagicRotateCount > m_iMeMagicRotateCount)
				{
					m_iMeMagicUseCount = 0;
					m_iMeMagicRotateCount++;
				}
			}
			
			if(m_iMeMagicUseCount < m_listMeMagicOnPlayer.Count)
			{
				SetMyMagicSetting(m_listMeMagicOnPlayer[m_iMeMagicUseCount].iStaticSkillId);
				
			} else
			{
				m_My_Anger.sliderValue = 0.0f;
				DeleteMagicImage("skill_icon_my_frame");
				
				if(m_My_Anger_Effect)
				{
					m_My_Anger_Effect.gameObject.SetActive(false);
				}
			}
		} 
		else
		{
			// The enemy side follows the same rule with its own counters and rotate limit.
			m_Enemy_Unit_Info_Text.text = "Magic Attack !!!";		
			Set_Use_Enemy_Magic(m_listEnemyMagicOnPlayer[m_iEnemyMagicUseCount].iStaticSkillId);
				
			m_iEnemyMagicUseCount++;
			if(m_iEnemyMagicUseCount >= m_listEnemyMagicOnPlayer.Count)
			{
				if(BattleManager.instance.GetEnemyMagicRotateCount > 0 && BattleManager.instance.GetEnemyMagicRotateCount > m_iEnemyMagicRotateCount)
				{
					m_iEnemyMagicUseCount = 0;
					m_iEnemyMagicRotateCount++;
				}
			}
			
			if(m_iEnemyMagicUseCount < m_listEnemyMagicOnPlayer.Count)
			{
				SetEnemyMagicSetting(m_listEnemyMagicOnPlayer[m_iEnemyMagicUseCount].iStaticSkillId);
				
			} else
			{
				m_Enemy_Anger.sliderValue = 0.0f;
				DeleteMagicImage("skill_icon_enemy_frame");
				
				if(m_Enemy_Anger_Effect)
				{
					m_Enemy_Anger_Effect.gameObject.SetActive(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Updates both gauges, then plays the hit animation and spell effect on each target. Damage,
	/// healing, max HP changes or revival are applied by spell type, except where the hit was
	/// avoided. Returns true if the spell hit any card, which lengthens the pause in BattlePlay.
	/// </summary>
	private bool PlayMagicHitCardAction(StoryInfo storyInfo, ArmyManager.UNIT_BATTLE_TYPE eBattleUnitType)
	{
		// UI
		int iMe = storyInfo.iMeAngerGage;
		int iEnemy = storyInfo.iEnemyAngerGage;
		
		PlayAngerGage(iMe, iEnemy);
		
		for(int i =0; i< storyInfo.HitCardList.Count; i++)
		{
			int iHitCard = storyInfo.HitCardList[i].iHitCard;
			int iDmg = storyInfo.HitCardList[i].iAttackDmg;
			int iHealing = storyInfo.HitCardList[i].iHealPower;
			int iRealHealingValue = 0;
			BattleManager.MagicBuffInfo	stMagicBuffInfo = storyInfo.HitCardList[i].stMagicBuffInfo;
			
			
			GameObject objCard = m_objUseCardArray[iHitCard];
			
			objCard.GetComponent<CardAniObject>().HitAction(storyInfo.HitCardList[i].eDamageAnimationType);
			
			//이펙트를 위한...
			objCard.GetComponent<CardAniObject>().MagicEffect(storyInfo.HitCardList[i].MagicTableInfo.szEffectname);
			
			if(storyInfo.HitCardList[i].eDamageAnimationType != BattleManager.DAMAGE_ANIMATION_TYPE.AVOID)
			{
				switch ((BattleManager.MAGICSKILL_TYPE)storyInfo.HitCardList[i].MagicTableInfo.iSkillTypeOptionlist)
				{
				case BattleManager.MAGICSKILL_TYPE.NONE:		// 공격, 방어 구분 없음
					break;
					
				// 데미지 입는 류며
				case BattleManager.MAGICSKILL_TYPE.LIGHTNINGBOLT:
				case BattleManager.MAGICSKILL_TYPE.RAINROCK:
				case BattleManager.MAGICSKILL_TYPE.ICEBLADE:
				case BattleManager.MAGICSKILL_TYPE.SHOWEROFGALAXY:
				case BattleManager.MAGICSKILL_TYPE.METEOR:
					objCard.GetComponent<CardAniObject>().SetDamageOnBattlePlayer(iDmg);
					objCard.GetComponent<CardAniObject>().SetCardHPInfo(iDmg, true, BattleManager.ATTACK_INCOMPATIBLE.NORMAL);		// 변경된 값을 반영하기 위한 기능
					break;
					
				// 회복 되시옵니다(하는 류들은 따로 구분해서 넣음)
				case BattleManager.MAGICSKILL_TYPE.HEALING:
				case BattleManager.MAGICSKILL_TYPE.GREATHEALING:
				case BattleManager.MAGICSKILL_TYPE.HOLYWATERFALL:
					iRealHealingValue = objCard.GetComponent<CardAniObject>().SetHealingOnBattlePlayer(iHealing);
					objCard.GetComponent<CardAniObject>().SetCardHPInfo(iRealHealingValue, false, BattleManager.ATTACK_INCOMPATIBLE.NORMAL);		// 변경된 값을 반영하기 위한 기능
					break;
					
				case BattleManager.MAGICSKILL_TYPE.SHOUTOFPATIENCE:
					// SHOUTOFPATIENCE sets the new max HP before healing, so the heal fits under
					// the raised maximum.
					objCard.GetComponent<CardAniObject>().SetMaxHP( stMagicBuffInfo.iSetMaxHP );
					
					iRealHealingValue = objCard.GetComponent<CardAniObject>().SetHealingOnBattlePlayer(stMagicBuffInfo.iDeltaHPValue);
					objCard.GetComponent<CardAniObject>().SetCardHPInfo(iRealHealingValue, false, BattleManager.ATTACK_INCOMPATIBLE.NORMAL);		// 변경된 값을 반영하기 위한 기능
					break;
					
				case BattleManager.MAGICSKILL_TYPE.REVIVAL:
					objCard.GetComponent<CardAniObject>().RevialBattlePlayer();
					break;
					
				case BattleManager.MAGICSKILL_TYPE.SHOUTOFFORCE:
					break;
				
				case BattleManager.MAGICSKILL_TYPE.RUSHOFFORCE:
					break;
				
				case BattleManager.MAGICSKILL_TYPE.DARKCUFFS:
					break;
				}
			}
		}
		
		if(storyInfo.HitCardList.Count <= 0)		return false;
		return true;
	}
	
	/// <summary>
	/// Plays each hit's animation and effect and applies recorded damage unless the hit was
	/// avoided. A recorded damage of 0 shows the avoid effect instead of a number. Lifesteal and
	/// reflection for normal attacks follow.
	/// </summary>
	private void PlayNormalHitCardAction(StoryInfo storyInfo, ArmyManager.UNIT_BATTLE_TYPE eBattleUnitType)
	{
		// UI
		int iMe = storyInfo.iMeAngerGage;
		int iEnemy = storyInfo.iEnemyAngerGage;
		
		PlayAngerGage(iMe, iEnemy);
		
		for(int i =0; i< storyInfo.HitCardList.Count; i++)
		{
			int iHitCard = storyInfo.HitCardList[i].iHitCard;
			int iDmg = storyInfo.HitCardList[i].iAttackDmg;
			
			GameObject objCard = m_objUseCardArray[iHitCard];

			objCard.GetComponent<CardAniObject>().HitAction(storyInfo.HitCardList[i].eDamageAnimationType);
			objCard.GetComponent<CardAniObject>().HitEffect(storyInfo.HitCardList[i].eDamageAnimationType, eBattleUnitType);
			
			if(storyInfo.HitCardList[i].eDamageAnimationType != BattleManager.DAMAGE_ANIMATION_TYPE.AVOID)
			{
				objCard.GetComponent<CardAniObject>().SetDamageOnBattlePlayer(iDmg);
				if(iDmg > 0 )
				{
					objCard.GetComponent<CardAniObject>().SetCardHPInfo(iDmg, true, storyInfo.HitCardList[i].iAttackType);		// 변경된 값을 반영하기 위한 기능
				} else
				{
					objCard.GetComponent<CardAniObject>().HitEffect(BattleManager.DAMAGE_ANIMATION_TYPE.AVOID, eBattleUnitType);
				}
			}
		}
		
		// 상대에게 입혀야되는 흡혈 잇는지 확인 (액티브 새킬 - 방어력 제외)
		PlayVampireEffect(storyInfo, ArmyBufferManager.OPTION_EFFECT_TYPE.ATTACK_VAMPIRE_MULTI_HP);
		PlayMirrorEffect(storyInfo, ArmyBufferManager.OPTION_EFFECT_TYPE.ATTACK_MIRROR_MULTI_HP);
	}
	
	/// <summary>
	/// Adds up the HP deltas of the post-attack buffers of the chosen type and heals the attacker
	/// by that total if it is positive. For example, deltas 30 and 20 heal 50.
	/// </summary>
	void PlayVampireEffect(StoryInfo stStoryInfo, ArmyBufferManager.OPTION_EFFECT_TYPE eTypeSelected)
	{
		int		iDeltaHp = 0;
		
		foreach(BattleManager.PostBufferInfo scPostInfo in stStoryInfo.listPostOptionBuffer)
		{
			if(scPostInfo.eOptionType == eTypeSelected)
			{
				iDeltaHp = iDeltaHp + scPostInfo.iDeltaHp;
			}
		}
		
		if(iDeltaHp > 0)
		{
			GameObject objCard = m_objUseCardArray[stStoryInfo.iAttackCard];
			int		iRealHealingValue = objCard.GetComponent<CardAniObject>().SetHealingOnBattlePlayer(iDeltaHp);
			objCard.GetComponent<CardAniObject>().SetCardHPInfo(iRealHealingValue, false, BattleManager.ATTACK_INCOMPATIBLE.NORMAL);		// 변경된 값을 반영하기 위한 기능
		}
	}
	
	/// <summary>
	/// Adds up the chosen type's deltas the same way and deals the total back to the attacker as
	/// damage.
	/// </summary>
	void PlayMirrorEffect(StoryInfo stStoryInfo, ArmyBufferManager.OPTION_EFFECT_TYPE eTypeSelected)
	{
		int		iDeltaHp = 0;
	
		foreach(BattleManager.PostBufferInfo scPostInfo in stStoryInfo.listPostOptionBuffer)
		{
			if(scPostInfo.eOptionType == eTypeSelected)
			{
				iDeltaHp = iDeltaHp + scPostInfo.iDeltaHp;
			}
		}
		
		if(iDeltaHp > 0)
		{
			GameObject objCard = m_objUseCardArray[stStoryInfo.iAttackCard];
			objCard.GetComponent<CardAniObject>().SetDamageOnBattlePlayer(iDeltaHp);
			objCard.GetComponent<CardAniObject>().SetCardHPInfo(iDeltaHp, true, BattleManager.ATTACK_INCOMPATIBLE.NORMAL);		// 변경된 값을 반영하기 위한 기능
		}
	}
	
	/// <summary>
	/// Gauge values run from 0 to 100 and are shown as slider 1 - value / 100, so 40 becomes 0.6.
	/// The rage effect shows only at exactly 100. A side with no spells left, or with no effect
	/// object assigned, gets an empty gauge.
	/// </summary>
	void PlayAngerGage(int iAngerMeValue, int iAngerEnemyValue)
	{
		#region 거품 처리
		float 	fUiAngerMe = (float)iAngerMeValue / 100.0f;
		float	fUiAngerEnemy = (float)iAngerEnemyValue / 100.0f;
		
		if(m_My_Anger_Effect && m_iMeMagicUseCount < m_listMeMagicOnPlayer.Count)
		{
			m_My_Anger.sliderValue = 1.0f - fUiAngerMe;
			if(iAngerMeValue == 100)
			{
				m_My_Anger_Effect.gameObject.SetActive(true);
			} else
			{
				m_My_Anger_Effect.gameObject.SetActive(false);
			}
		}
		else
		{
			m_My_Anger.sliderValue = 0.0f;
		}
		
		if(m_Enemy_Anger_Effect && m_iEnemyMagicUseCount < m_listEnemyMagicOnPlayer.Count)
		{
			m_Enemy_Anger.sliderValue = 1.0f - fUiAngerEnemy;
			if(iAngerEnemyValue == 100)
			{
				m_Enemy_Anger_Effect.gameObject.SetActive(true);
			} else
			{
				m_Enemy_Anger_Effect.gameObject.SetActive(false);
			}		
		}
		else
		{
			m_Enemy_Anger.sliderValue = 0.0f;
		}
		#endregion		
	}

	// 마법 사용
	void Set_Use_My_Magic(int Magic_ID)
	{
		// Loads the ready-icon prefab, shows the spell's icon on it under m_Life_Frame at the
		// prefab's local position and scale, and destroys the instance after 5 seconds.
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.BATTLE_MAGIC_READY, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL  );
		GameObject Battle_Magic_Ani = Resources.Load("Prefab/Battle/Skill_Icon_Ready_L") as GameObject;
		
		GameObject ins_Battle_Magic_Ani = Instantiate(Battle_Magic_Ani, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;
		SetMagicImage(ins_Battle_Magic_Ani, "my_icon_effect", Magic_ID);
		
		ins_Battle_Magic_Ani.transform.parent = m_Life_Frame.gameObject.transform;
		ins_Battle_Magic_Ani.transform.localPosition = Battle_Magic_Ani.transform.localPosition;
		ins_Battle_Magic_Ani.transform.localScale = Battle_Magic_Ani.transform.localScale;

		Destroy(ins_Battle_Magic_Ani, 5.0f );
	}
	
	void Set_Use_Enemy_Magic(int Magic_ID)
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.BATTLE_MAGIC_READY, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL  );
		GameObject Battle_Magic_Ani = Resources.Load("Prefab/Battle/Skill_Icon_Ready_R") as GameObject;
		
		GameObject ins_Battle_Magic_Ani = Instantiate(Battle_Magic_Ani, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;
		SetMagicImage(ins_Battle_Magic_Ani, "enemy_icon_effect", Magic_ID);
		
		ins_Battle_Magic_Ani.transform.parent = m_Life_Frame.gameObject.transform;
		ins_Battle_Magic_Ani.transform.localPosition = Battle_Magic_Ani.transform.localPosition;
		ins_Battle_Magic_Ani.transform.localScale = Battle_Magic_Ani.transform.localScale;

		Destroy(ins_Battle_Magic_Ani, 5.0f );
	}
	
	/// <summary>
	/// A left click casts a ray from the main camera onto the event layers. Only objects tagged
	/// Money_Ani are handled, by passing them to DropUp.
	/// </summary>
	void MouseUpdate()
	{
		if (Input.GetMouseButtonDown(0)) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			if (Physics.Raycast(ray, out m_hitRaycast, Mathf.Infinity, m_lEventLayer)) {
				
				switch (m_hitRaycast.collider.gameObject.tag) {
				case "Money_Ani":
					DropUp(m_hitRaycast.collider.gameObject);		// 떨어지는 보상 아이템에 대한 이벤트
					break;
				}
			}
		}
	}
	
	
	/// <summary>
	/// Adds the clicked item's coin, gem and mana to the battle totals. Its collider is turned off
	/// so the same item cannot be counted twice. A star effect is then attached, a sound plays, and
	/// the numbers and coin counter are updated.
	/// </summary>
	void DropUp(GameObject obj)	// 떨어지는 보상 아이템에 대한 이벤트
	{
		m_Bouns_Coin = m_Bouns_Coin + obj.GetComponent<BattleAniController>().GetCoin();
		m_Bouns_Gem += obj.GetComponent<BattleAniController>().GetGem();
		m_Bouns_Mana	+= obj.GetComponent<BattleAniController>().GetMana();
		
		obj.GetComponent<BoxCollider>().enabled = false;
		
		// 더이상 클릭 안되게 하기
		GameObject harvest_Star	=	Resources.Load("Prefab/UI/harvest_Icon/Battle/ef_harvest_star") as GameObject;
		GameObject ins_Harvest_star = Instantiate(harvest_Star, new Vector3(0.0f, 0.0f, 0.0001f), 
				Quaternion.Euler(20.0f, 225.0f, 0.0f)) as GameObject;
		
		Vector3 v3Position	=	new Vector3(0.0f, 0.0f, 0.0f);
		ins_Harvest_star.transform.parent = obj.transform;
		ins_Harvest_star.transform.localPosition = v3Position;
		ins_Harvest_star.transform.localRotation = harvest_Star.transform.localRotation;
		ins_Harvest_star.transform.localScale = harvest_Star.transform.localScale;
		
		// Box 먹는 소리.
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_GEM, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL  );
		
		// 그냥 숫자 올라가는거 보여주기
		BattleFieldNumberManager.instance.Box_Drop_Up(obj);
		WinLose_Controller.instance.Set_Middle_Coin_Setting(obj.GetComponent<BattleAniController>().GetCoin());
	}
		
	
	// 마지막 획득 보상 확인하기
	public int GetBounsCoin()
	{
		return m_Bouns_Coin;
	}
	
	public int GetBounsMana()
	{
		return m_Bouns_Mana;
	}
	
	public int GetBounsGem()
	{
		return m_Bouns_Gem;
	}	
	
	/// <summary>
	/// Sets both profile pictures. For PvE types the enemy face is the hero whose unit id is stored
	/// as text in szProfileImageName; Convert.ToInt32 returns 0 for null and throws on non-numeric
	/// text. The uvRect shows the texture from v = 0.145 to 1, cutting off the bottom 14.5 percent.
	/// </summary>
	void SetUserProfileImage()
	{
		Transform[]		transMeChildArray = m_objMeIcon.GetComponentsInChildren<Transform>();
		foreach(Transform transMeChild in transMeChildArray)
		{
			if(transMeChild.name == "profile_icon")
			{
				ImageStreamManager.instance.ChangeTexture(transMeChild.gameObject, UserManager.instance.GetAvataImage());
			}
		}
		
		Transform[]		transEnemyChildArray = m_objEnemyIcon.GetComponentsInChildren<Transform>();
		foreach(Transform transEnemyChild in transEnemyChildArray)
		{
			if(transEnemyChild.name == "profile_icon_enemy")
			{
				if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE 
					|| BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT
					|| BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE
					|| BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER )
				{
					int						iStaticUnitID = System.Convert.ToInt32(BattleManager.instance.GetStageStoryInfo().szProfileImageName);
					UnitTable				userTableInfo = TableManager.instance.GetUnitTableOnStaticId(iStaticUnitID, "GetUnitTableOnStaticId");
					
					ArmyManager.instance.HeroFace_Setting(userTableInfo, transEnemyChild.gameObject, false);
					
					Rect				r = new Rect(0.0f, 0.145f, 1.0f, 0.855f);
					transEnemyChild.GetComponent<UITexture>().uvRect = r;
				} else
				{
					ImageStreamManager.instance.SetFriendImage(transEnemyChild.gameObject, 
						BattleManager.instance.GetBattleEnemyInfo().stEnemyUserInfo.hub_uid, BattleManager.instance.GetBattleEnemyInfo().stEnemyUserInfo.iInflowType);
				}
			}
		}
	}
	
	/// <summary>
	/// Fills the start banner with both players' picture, name and level. PvE battles show the
	/// stage hero and a versus name from the source for that type, and hide the enemy level. Tower
	/// battles also show tower name, best round, best score, stage options and stars.
	/// </summary>
	void SetBattleStartInfo(BattleStart scBattleStartLink)
	{
		// Me
		ImageStreamManager.instance.ChangeTexture(scBattleStartLink.m_objMeIcon, UserManager.instance.GetAvataImage());
		
		scBattleStartLink.m_objMeName.GetComponent<UILabel>().text = UserManager.instance.UserInfoValue.szNickname;
		LocalizeManager.instance.SetLaocalizeFont(scBattleStartLink.m_objMeName.gameObject);
		
		scBattleStartLink.m_objMeLevel.GetComponent<UILabel>().text = "Lv." + UserManager.instance.UserInfoValue.iUserLevel.ToString();
		
		// 스테이지 / PVP 구분.. 하는 곳
		
		scBattleStartLink.m_objInfinity_tower.gameObject.SetActive(false);
		
		if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE 
			|| BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT
			|| BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE
			|| BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER )
		{
			int						iStaticUnitID = System.Convert.ToInt32(BattleManager.instance.GetStageStoryInfo().szProfileImageName);
			UnitTable				userTableInfo = TableManager.instance.GetUnitTableOnStaticId(iStaticUnitID, "GetUnitTableOnStaticId");
			ArmyManager.instance.HeroFace_Setting(userTableInfo, scBattleStartLink.m_EnemyIcon.gameObject, false);
			
			Rect				r = new Rect(0.0f, 0.145f, 1.0f, 0.855f);
			scBattleStartLink.m_EnemyIcon.GetComponent<UITexture>().uvRect = r;
				
			if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE)
			{
				scBattleStartLink.m_objEnemyName.GetComponent<UILabel>().text = BattleManager.instance.GetStageStoryInfo().szVSname;
				LocalizeManager.instance.SetLaocalizeFont(scBattleStartLink.m_objEnemyName.gameObject);
			} else if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT 
				|| BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
			{
				scBattleStartLink.m_objEnemyName.GetComponent<UILabel>().text = TableManager.instance.GetEventVsNameString(BattleManager.instance.GetStageStoryInfo().iStageIndex);
				LocalizeManager.instance.SetLaocalizeFont(scBattleStartLink.m_objEnemyName);
			} else if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER)
			{
				scBattleStartLink.m_objEnemyName.GetComponent<UILabel>().text = BattleManager.instance.GetStageStoryInfo().szVSname;
				LocalizeManager.instance.SetLaocalizeFont(scBattleStartLink.m_objEnemyName.gameObject);
				
				scBattleStartLink.m_objInfinity_tower.gameObject.SetActive(true);
				scBattleStartLink.m_objStartFrame.GetComponent<TweenPosition>().enabled = true;

				// option string 넣기
				string	strOption = string.Empty;
				
				// Formats each tower option string with its effect's iParam01 and joins them with
				// newlines. Two options give "first\nsecond", with no newline at the end.
				for(int iLoop = 0; iLoop < BattleManager.instance.GetStageStoryInfo().listAllOptionEffect.Count; iLoop++)
				{
					string	strTarget = BattleManager.instance.GetStageStoryInfo().listStageOptionString[iLoop];
					
					strOption = strOption + string.Format(strTarget, BattleManager.instance.GetStageStoryInfo().listAllOptionEffect[iLoop].iParam01);
					if(iLoop != BattleManager.instance.GetStageStoryInfo().listAllOptionEffect.Count - 1)
					{
						strOption = strOption + "\n";
					}
				}
				
				scBattleStartLink.m_objTower_Name.GetComponent<UILabel>().text = TableManager.instance.GetStageTowerTableStaticID(BattleManager.instance.GetStageStoryInfo().iStageIndex).szName;
				LocalizeManager.instance.SetLaocalizeFont(scBattleStartLink.m_objTower_Name.gameObject);
				
				LocalizeManager.instance.SetLocalTextKey(scBattleStartLink.m_objTower_Round_Title.gameObject, String_Define.T_String.TB_TOWER_SHOHT_ROUND);
				scBattleStartLink.m_objTower_Round.GetComponent<UILabel>().text = BattleManager.instance.GetBattleEnemyInfo().iMaxRound.ToString();
				
				LocalizeManager.instance.SetLocalTextKey(scBattleStartLink.m_objTower_Score_Title.gameObject, String_Define.T_String.TB_TOWER_BEST_SCORE);
				scBattleStartLink.m_objTower_Score.GetComponent<UILabel>().text = BattleManager.instance.GetBattleEnemyInfo().iMaxScore.ToString();
				
				scBattleStartLink.m_objOptionText.GetComponent<UILabel>().text = strOption;
				LocalizeManager.instance.SetLaocalizeFont(scBattleStartLink.m_objOptionText.gameObject);
				
				scBattleStartLink.m_Star_01.gameObject.SetActive(false);
				scBattleStartLink.m_Star_02.gameObject.SetActive(false);
				scBattleStartLink.m_Star_03.gameObject.SetActive(false);
				
				// iMaxStar of 1 to 3 lights that many stars; any other value leaves all three off.
				if(BattleManager.instance.GetBattleEnemyInfo().iMaxStar == 1)
				{
					scBattleStartLink.m_Star_01.gameObject.SetActive(true);
				} 
				if(BattleManager.instance.GetBattleEnemyInfo().iMaxStar == 2)
				{
					scBattleStartLink.m_Star_01.gameObject.SetActive(true);
					scBattleStartLink.m_Star_02.gameObject.SetActive(true);
				} 
				if(BattleManager.instance.GetBattleEnemyInfo().iMaxStar == 3)
				{
					scBattleStartLink.m_Star_01.gameObject.SetActive(true);
					scBattleStartLink.m_Star_02.gameObject.SetActive(true);
					scBattleStartLink.m_Star_03.gameObject.SetActive(true);
				}
			}
			
			scBattleStartLink.m_objEnemyLevel.SetActive(false);
		} else
		{
			ImageStreamManager.instance.SetFriendImage(scBattleStartLink.m_EnemyIcon, 
				BattleManager.instance.GetBattleEnemyInfo().stEnemyUserInfo.hub_uid, BattleManager.instance.GetBattleEnemyInfo().stEnemyUserInfo.iInflowType);
			
			scBattleStartLink.m_objEnemyName.GetComponent<UILabel>().text = BattleManager.instance.GetBattleEnemyInfo().stEnemyUserInfo.szNickname;
			scBattleStartLink.m_objEnemyLevel.GetComponent<UILabel>().text = "Lv." + BattleManager.instance.GetBattleEnemyInfo().stEnemyUserInfo.iUserLevel;
			LocalizeManager.instance.SetLaocalizeFont(scBattleStartLink.m_objEnemyName.gameObject);
		}
	}

	/// <summary>
	/// Must run after m_objBattleStart exists, because it fills that banner's item slots for both
	/// sides.
	/// </summary>
	void SetBattleStartItemSlot()
	{
		List<ItemManager.ItemDto> listMeItem = BattleUserManager.instance.GetItemBufferMeInfo().listEquipItem;
		List<ItemManager.ItemDto> listEnemyItem = BattleUserManager.instance.GetItemBufferEnemyInfo().listEquipItem;
		
		ViewBattleItem(listMeItem, m_objBattleStart.GetComponent<BattleStart>(), BattleManager.FORCE_STATE.ME);
		ViewBattleItem(listEnemyItem, m_objBattleStart.GetComponent<BattleStart>(), BattleManager.FORCE_STATE.ENEMY);
	}
	
	/// <summary>
	/// Each item with an id above 0 goes into the slot matching its drop-table type, 1 to 5.
	/// Entries with id 0, such as null enemy items turned into blanks, are skipped.
	/// </summary>
	void ViewBattleItem(List<ItemManager.ItemDto> listEquipItem, BattleStart scBattleStartLink, BattleManager.FORCE_STATE		eForceState)
	{
		for( int i = 0; i < listEquipItem.Count; i++ )
		{
			if( listEquipItem[i].iStaticItemId > 0 )			
			{
				ItemManager.DropItemTable	dtInfo = ItemManager.instance.FindDropItemCacheInfo(listEquipItem[i].iStaticItemId);
				
				if(eForceState == BattleManager.FORCE_STATE.ENEMY)
				{
					if(dtInfo.iType == 1)	SetBattleStart_ItemInit(listEquipItem[i], scBattleStartLink.m_objEnemyItem1 );
					if(dtInfo.iType == 2)	SetBattleStart_ItemInit(listEquipItem[i], scBattleStartLink.m_objEnemyItem2 );
					if(dtInfo.iType == 3)	SetBattleStart_ItemInit(listEquipItem[i], scBattleStartLink.m_objEnemyItem3 );
					if(dtInfo.iType == 4)	SetBattleStart_ItemInit(listEquipItem[i], scBattleStartLink.m_objEnemyItem4 );
					if(dtInfo.iType == 5)	SetBattleStart_ItemInit(listEquipItem[i], scBattleStartLink.m_objEnemyItem5 );
				} else
				{
					if(dtInfo.iType == 1)	SetBattleStart_ItemInit(listEquipItem[i], scBattleStartLink.m_objMeItem1	  );
					if(dtInfo.iType == 2)	SetBattleStart_ItemInit(listEquipItem[i], scBattleStartLink.m_objMeItem2	  );
					if(dtInfo.iType == 3)	SetBattleStart_ItemInit(listEquipItem[i], scBattleStartLink.m_objMeItem3	  );
					if(dtInfo.iType == 4)	SetBattleStart_ItemInit(listEquipItem[i], scBattleStartLink.m_objMeItem4	  );
					if(dtInfo.iType == 5)	SetBattleStart_ItemInit(listEquipItem[i], scBattleStartLink.m_objMeItem5	  );
				}
			}
		}
	}
	
	void SetBattleStart_ItemInit(ItemManager.ItemDto _Item, GameObject TransChild_Obj)
	{
		ItemManager.instance.SetItemCaseImage(TransChild_Obj.gameObject, _Item, -15, false, -11);
	}
	
	public ArmyManager.AlliesUnitDto GetAlliesUnitInfo()
	{
		return m_AlliesUnitInfo;
	}
	
	/// <summary>
	/// Caches skill icons by their table file name. A missing file returns a new 1x1 texture that
	/// is not cached, so later calls try the load again.
	/// </summary>
	private Texture2D	GetSkillTextureDynamic(int iSkillId)
	{
		string			strFileName = TableManager.instance.GetUserSkillTableOnStaticId(iSkillId).szFilename;
		
		if(m_SkillIconTextureMap.ContainsKey(strFileName) == true)
		{
			return m_SkillIconTextureMap[strFileName];
		}
		
		Texture2D	skillTexture = Resources.Load("Prefab/UI_Card_(Balloon)/Card_Skill/" + strFileName) as Texture2D;
		if(!skillTexture)
		{
			skillTexture = new Texture2D(1,1);
			return skillTexture;
		}
		
		m_SkillIconTextureMap.Add(strFileName, skillTexture);
		
		return skillTexture;
	}

	public GameObject GetBattleBG_A()
	{
		return m_objBattleBG_A;
	}
	public GameObject GetBattleBG_B()
	{
		return m_objBattleBG_B;
	}

	/// <summary>
	/// With the boost item on, the battle runs at the skip speed from settings and the boost button
	/// is hidden. Otherwise it runs at the current step's speed and the button is shown.
	/// </summary>
	public void	SetBattleBoostSetting()
	{
		if(Boost_Item_Manager.instance.GetUseBoostItemSwitch() == true)
		{
			Time.timeScale = SettingManager.instance.m_fSkipBattleSpeed;
			m_BoostOnOff.gameObject.SetActive(false);
		}
		else
		{
			Time.timeScale = m_fBattleSpeedArray[m_iNowBattleSpeedStep];
			m_BoostOnOff.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Shows "round/max" counting from 1 and capped at the maximum. With a max of 5, round index 2
	/// shows "3/5" and index 7 shows "5/5".
	/// </summary>
	private void	DrawRoundLabel(int iRoundCount)
	{
		if(m_LabelBattleRound)
		{
			int	iTempRound = iRoundCount+1;
			if(iTempRound > BattleManager.instance.m_iMaxRound)		iTempRound = BattleManager.instance.m_iMaxRound;
			
			string	strText = iTempRound + "/" + BattleManager.instance.m_iMaxRound;
			
			m_LabelBattleRound.text = strText;
		}
		
	}
}
