/*
 * Holds battle state across scene loads in one Unity singleton. It keeps the enemy and wave data
 * received at battle start, each side's equipped and special magic, the anger gauges, stage story
 * and tower options, and the end-of-battle damage, score and star results. A battle is set up by
 * setting BattleTypeValue, then calling SetBattleEnemyInfo, then SetMeMagicOnBattle and
 * SetEnemyMagicOnBattle for a wave index. InitStageScoreInfo must run before the play counters are
 * touched. At the end, SetBattleResult walks the card objects to fill the damage list, the
 * live-unit counters and the birthstone count, and SetBattleScoreResult turns those counters and
 * table weights into a tower score and a star count. Most other members are plain getters and
 * setters over these shared fields, and the nested types are data holders for them and for other
 * managers.
 */
using UnityEngine;
using System.Collections.Generic;

using JsonFx.Json;
/// <summary>
/// A MonoBehaviour, so it can live on a GameObject that survives scene loads; other code reaches it
/// through the static instance property.
/// </summary>
public class BattleManager : MonoBehaviour 
{
	public enum FORCE_STATE
	{		
		ME,		
		ENEMY,	
	}
	
	public enum DAMAGE_ANIMATION_TYPE
	{
		NORMAL,			// 흔한 공격

		CRITICAL,		// 크리티컬

		MAGIC,			// 마법

		BUF,			// 버프
		
		AVOID,			// 회피

		RETREAT,		// 회피 후퇴

		ACTIVE_SKILL,	// 액션 스킬
	
	}
	public enum EFFECT_CHAR_ID
	{
		CRITICAL,			//크리티컬	

		MISS,				//빗나감

		BUFF_ATTACK,		//공격력
		
		BUFF_FIRSTSTRIKE,	//선제공격

		BUFF_DEFENSE,		//방어력

		BUFF_HP,			//체력		

		BUFF_MAGICRES,		//마법방어		

		BUFF_AVOID,			//회피		

		BUFF_ATTACKCRIT,	//물리 크리티컬		

		BUFF_MAGICCRIT,		//마법 크리티컬	
		
		DEBUFF_ATTACK,		//디버프 공격력		

		DEBUFF_FIRSTSTRIKE,	//디버프 선제공격		

		DEBUFF_DEFENSE,		//디버프 방어력		

		DEBUFF_HP,			//디버프 체력	

		DEBUFF_MAGICRES,	//디버프 마법저항		

		DEBUFF_AVOID,		//디버프 회피			

		DEBUFF_ATTACKCRIT,	//디버프 물리 크리티컬			

		DEBUFF_MAGICCRIT	//디버프 마법 크리티컬
	}

	public enum EFFECT_ID
	{
		WHITECARD,// 필요없다						
		
		GROUND_BEHIT, // 흔한 공격이펙트 ground						
		
		RANGE_BEHIT, // 흔한 공격이펙트 range						
		
		AIR_BEHIT, // 흔한 공격이펙트 air						
		
		CRITIACL_BEHIT, // 흔한 공격이펙트 critical						

		EFFECT_MOTIONBLUR,	//모션블러						

		EFFECT_SCREENFOCUS	//스크린 포커스		
	}

	public enum EFFECT_SKILL_ID
	{
		HP_UP,//체력상승					
		
		ATTACK_UP,	//공격력상승				
		
		LIGHTBOLT,	//라이트닝볼트				
		
		LIONHEART,	//사자의심장				
		
		RAINROCK,	//라인락				
		
		HEALING,	//힐링				
		
		CUSRE,	//큐어				
		
		SUMMON//서몬
	}

	public enum ATTACKER_TYPE
	{
		NONE,
		UNIT,
		UNIT_MAGIC,
		MAGIC,
		DEAD
	}
	

	public enum MAGIC_TYPE //마법 타입
	{
		NONE,
		ATTACK,	
		BUFF,
		SUMMON,
		CURSE,
		HEALING,
		/// <summary>
		/// COPY is pinned to 7, so no member takes 6 and the members after it take 8 through 12;
		/// keep the explicit number if members are inserted above it.
		/// </summary>
		COPY = 7,
		SWAYED,
		ISOLATE,
		BIND,
		UNDEAD,
		LOWHP,
	};

	public enum MAGICSKILL_TYPE
	{
		/// <summary>
		/// Values are explicit because AddSpecialBattleMagic casts a table integer to this enum.
		/// Only UPSPELL, MEDITATION, PERMANENCE, ADRENALIN and SAFERETURN get special handling
		/// there; the other values pass through that switch untouched.
		/// </summary>
		NONE			= 0,
		
		UPSPELL			= 1014,
		ENLIGHTENMENT	= 1015,
		MEDITATION		= 1016,
		PERMANENCE		= 1017,
		
		LIGHTNINGBOLT	= 1001,
		RAINROCK		= 1002,
		ICEBLADE		= 1003,
		SHOWEROFGALAXY	= 1004,
		METEOR			= 1005,
		HEALING			= 1006,
		GREATHEALING	= 1007,
		HOLYWATERFALL	= 1008,
		REVIVAL			= 1009,
		SHOUTOFFORCE	= 1010,
		SHOUTOFPATIENCE	= 1011,
		RUSHOFFORCE		= 1012,
		DARKCUFFS		= 1013,
		
		ADRENALIN		= 1101,
		
		SAFERETURN		= 1208,
	}


	public enum ATTACK_INCOMPATIBLE //공격 속성
	{
		NORMAL,		//일반

		NORMAL_DOWN,//하락
		
		NORMAL_UP//상승
	}

	public enum PVE_TYPE
	{
		/// <summary>
		/// Numbered explicitly, so the integer form of each value stays fixed if members are
		/// reordered.
		/// </summary>
		FIRST_PLAY = 0,

		RESTART_PLAY = 1
	}


	public enum HERO_TYPE
	{
		UNIT,
		HERO
	}

	public enum BATTLE_TAB
	{
		PVP_BATTLE,
		ARNEA_BATTLE
	}

	public enum BATTLE_TYPE
	{
		BATTLE_TYPE_PVP,
		BATTLE_TYPE_ARENA,
		BATTLE_TYPE_STAGE,
		BATTLE_TYPE_FRIEND,
		BATTLE_TYPE_STAGE_EVENT,
		BATTLE_TYPE_UNLIMITED_TOWER,
		BATTLE_TYPE_HERO_BATTLE
	}

	public enum HP_VALUE_TYPE
	{
		ATTACK,
		HEALING
	}


	//시뮬레이션 정보

	public class WaveDto
	{
		/// <summary>
		/// Holds one wave's enemy units, skill inventory and items. SetEnemyMagicOnBattle reads
		/// enemySkillInventory from the wave it picks by index.
		/// </summary>
		public List<ArmyManager.EnemyUnitDto>					enemyUnit_list = new List<ArmyManager.EnemyUnitDto>();
		public SkillTreeUserManager.SkillInventoryDto			enemySkillInventory  = new SkillTreeUserManager.SkillInventoryDto();
		public List<EnemyItemDto>								enemyItem_list = new List<EnemyItemDto>();
	}

	public class StageOptionDto
	{
		public int					iStageOption;				
		public int					iOptionParam;
	}

	public class RunTimeOpEffectInfo
	{
		public int					iPysicalAttackVampireMultiHP;		//물리 어벤트지 멀티 흡혈 퍼센트
		public int					iMagicAttackVampireMultiHP;			//마법 어벤즈 멀티 흡혈 퍼센트
		public int					iPysicalAttackMirrorMultiDamage;	//물리 어벤즈 멀티 미러 퍼센트
		public int					iMagicAtackMirrorMultiDamage;		//마법 어벤즈 멀티 미러 퍼센트
	}

	public class BattleUnitInfo
	{
		public int						iID;
		public string					szFileName;
		public string					szName;
		public int						iLevel;
		public int						iCategory;
		public int						iSpeciesType;
		public string					szSpeciesType;
		public float					fAttHero;
		public int						iAttack;
		public int						iSpell;
		public float					fDefense;
		public int						iFirstStrike;
		public float					fMagicRes;
		public int						iAttackCrit;
		public int						iAccuracy;
		public float					fHP;
		public int						iAvoid;
		public int						iElasticity;
		public int						iPower;
		public int						iHero;
		public int						iPercent;
		public int						iActiveSkill;
		public int						iHeroGrade;
		/// <summary>
		/// Created together with each BattleUnitInfo, so this field is not null unless it is
		/// replaced.
		/// </summary>
		public RunTimeOpEffectInfo		stRunTimeOpEffect = new RunTimeOpEffectInfo();
		

	}

	public class AttackInfo
	{
		public int			iDamage;
		public bool			bCritical;
	}

	public class PostBufferInfo
	{
		public int									iDeltaHp;
		public ArmyBufferManager.OPTION_EFFECT_TYPE	eOptionType;
	}

	public class DamageInfo
	{
		public int						iDamage;
		public DAMAGE_ANIMATION_TYPE	eDamageAnimationType;
	}

	public class HitInfo
	{
		public int						iHitCard = -1;
		public int						iAttackDmg;
		public int						iHealPower;
		public ATTACK_INCOMPATIBLE		iAttackType;
		public DAMAGE_ANIMATION_TYPE	eDamageAnimationType;
		public UserSkillTable			MagicTableInfo;
		public MagicBuffInfo			stMagicBuffInfo;
	}

	public class BattleEnemyInfo 
	{
		public ArmyManager.EnemyDto									stEnemyUserInfo;
		public int													iTotalWave;
		/// <summary>
		/// SetBattleEnemyInfo replaces this list with the packet's own wave list instead of copying
		/// into it.
		/// </summary>
		public List<WaveDto>										listEnemyWave = new List<WaveDto>();
		/// <summary>
		/// Holds one reward list per wave. It is filled only for the stage, stage event and hero
		/// battle types and stays empty for all other types.
		/// </summary>
		public List<List<TreasureManager.RewardDto>>				DoublelistDropReward = new List<List<TreasureManager.RewardDto>>();
		/// <summary>
		/// Together with the four fields below, filled only when the battle type is the unlimited
		/// tower; for other types these keep their defaults (an empty list and zeros).
		/// </summary>
		public List<StageOptionDto>									stageOption_list = new List<StageOptionDto>();
		public int													iMaxScore;
		public int													iMaxStar;
		public int													iMaxRound;
		public int													iStageClearStatus;
	}
	public class EnemyMagic
	{
		public int				iStaticMagicId;
		public int				iMagicMastery;
	}

	public class EnemyItemDto
	{
		public int					iStaticItemId;
		public List<int>			iEnchantStaticItemIdList = new List<int>();
		public List<int>			iHiddenEnchantStaticItemIdList = new List<int>();
		public int					iItemMastery;
	}

	public class DamageUnitInfo 
	{
		public long			iStaticUnitId;
		public float		fUnitDamage;
	};

	public class ResultDamageInfo
	{
		public int				iSlotIdx;
		public int				iUnitDamage;
	}

	//=====================================================================================

	public class MagicBuffInfo
	{
		public int				iAttack = 0;
		public int				iFirstStrike = 0;	
		public int				iDefense = 0;		
		public int				iDeltaHPValue = 0;		
		public int				iMagicRes = 0;		
		public int				iAvoid = 0;			
		public int				iAttackCrit = 0;	
		public int				iSlotID	= 0;		
		public int				iSkillPercent = 0;	
		public int				iSetMaxHP = 0;
	};

	// ============= 스토리 데이터 저장용 

	public class StageStoryInfo
	{		
		public int			iStageIndex;	
		public int			iStartScene;	
		public int			iLoseScene;	
		public int			iWinScene;	
		public string		szVSname;	
		public string		szProfileImageName;	
		public string		szBattleBGName;
		/// <summary>
		/// Kept index-aligned with listAllOptionEffect by SetTowerStageOption, which always adds to
		/// both lists together.
		/// </summary>
		public List<string>	listStageOptionString = new List<string>();
		public List<ArmyBufferManager.OptionEffectInfo>		listAllOptionEffect = new List<ArmyBufferManager.OptionEffectInfo>();
	}

	public class StagePlayInfo
	{		
		/// <summary>
		/// Filled during play and by SetBattleResult (iLiveUnitHP and iLiveUnitCount), then read by
		/// SetBattleScoreResult. iClearRound and iTotalUnitHP are used as divisors there.
		/// </summary>
		public int			iMagicRunCount;	
		public int			iClearRound;	
		public int			iTotalWave;	
		public int			iLiveUnitHP;	
		public int			iTotalUnitHP;	
		public int			iLiveUnitCount;		
		public int			iTotalHeroGrade;		
	}

	public class StagePlayScroeInfo
	{
		public int			iScoreMagic;	
		public int			iScoreRound;	
		public int			iScoreLife;	
		public int			iScoreAlive;	
		public float		fScoreHeroCost;	
		public int			iTotalScore;
		public int			iStarNum;
	}

	public class BattleMagicInfo	//마법 사용에 대한 정보 모음
	{
		/// <summary>
		/// Stored unclamped by AddAnger and the setters; the AngerValue getters cap it at 100 when
		/// it is read.
		/// </summary>
		public int												iAngerValue;
		/// <summary>
		/// Added on top of every AddAnger call; it is set from the MEDITATION skill.
		/// </summary>
		public int												iAddAngerEffect;
		/// <summary>
		/// Number of equipped skills that SetBattleMagic found in the inventory.
		/// </summary>
		public int												iMagicInstallNum;
		public int												iRotationCount;
		public int												iUpSpellValue;
		public int												iAdrenalinDamage;
		public int												iSafeRateValue;
		public List<SkillTreeUserManager.SkillDto>				ListMagicInfo = new List<SkillTreeUserManager.SkillDto>();
		public List<SkillTreeUserManager.SkillDto>				ListSpecialMagicInfo = new List<SkillTreeUserManager.SkillDto>();
	}

	public class PveBattleInfo
	{
		public PVE_TYPE ePveType;
		/// <summary>
		/// Starts at 1 rather than 0 until a caller sets it.
		/// </summary>
		public int		iStageId = 1;
		public Dictionary<int, ArmyManager.AlliesUnitDto>			listUnitInfo = new Dictionary<int, ArmyManager.AlliesUnitDto>();
		public List<ArmyManager.EquipUnitSlotDto>					listEquipUnitSlot =	new List<ArmyManager.EquipUnitSlotDto>();
	}

	public class ReStartBattleInfo
	{
		public int					iStaticStageId;
		public int					iTowerStageId;
		public BATTLE_TYPE			m_BattleType = BATTLE_TYPE.BATTLE_TYPE_STAGE;
	}
	
	//=====================================================================================
	private static BattleManager	s_Instance		= null;
	/// <summary>
	/// Lazy singleton. It first looks for an existing BattleManager in the loaded scenes and
	/// creates a new GameObject only if none is found, so a scene-placed instance is preferred.
	/// </summary>
	public static BattleManager instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = (BattleManager)FindObjectOfType(typeof(BattleManager));
				if (s_Instance == null) 
				{
					GameObject container		= new GameObject("BattleManager");
					s_Instance					= (BattleManager)container.AddComponent(typeof(BattleManager));
				}
			}
			return s_Instance;	
		}
	}

	void OnApplicationQuit()
	{ 
		s_Instance = null; 
	} 

	//=====================================================================================

	public int																		m_iMaxRound;
	
	/// <summary>
	/// Null until SetBattleEnemyInfo runs, so SetBattleEnemyUserInfo and SetEnemyMagicOnBattle
	/// depend on that call having been made first.
	/// </summary>
	private BattleEnemyInfo															m_stBattleEnemyInfo;		//상대편 모든 정보

	//실저적인 전투유저정보
	//1.유저정보용
	//AllianceDto 정보에 이미 User 정보 들어 있음
	private int																		m_Alliance_Count;
	private List<ArmyManager.AdventurerDto>											m_AdventurerUserInfo	= new List<ArmyManager.AdventurerDto>();
	//2. 마법사의 신탁
	private BattleMagicInfo															m_MeBattleMagicInfo;
	private BattleMagicInfo															m_EnemyBattleMagicInfo;



	//승패 결과
	private bool																	m_bBattleResult;
	

	//데미지 결과
	private List<ResultDamageInfo>													m_listResultDamage			= new List<ResultDamageInfo>();

	//Pve
	private PveBattleInfo															m_stPveBattleInfo			= new PveBattleInfo();

	//탭에 활성화 돼 있는 것을 표시하기 위한 인덱스
	private int																		m_iTabMagicSlot;

	///스테이지 => 덱 편성화면으로 넘어 갈시 스테이지를 찾을 인덱스
	private int																		m_iArenaId;

	/// <summary>
	/// Number of dead enemy cards counted by the last SetBattleResult call.
	/// </summary>
	private int																		m_BirthstoneCount			=	0;
	//이벤트 씬용 이펙트

	private AudioClip																m_audioEventStage;

	private StageTowerManager.TowerStageDto											m_stStageTowerInfo			=	new StageTowerManager.TowerStageDto();

	//스토리, 이벤트 스테이지 정보
	private StageStoryInfo				m_stStageStoryInfo			= new StageStoryInfo();

	/// <summary>
	/// These three stay null until InitStageScoreInfo, which SetBattleResult and
	/// SetBattleScoreResult rely on.
	/// </summary>
	private StagePlayInfo				m_stStagePlayInfo;

	private StagePlayScroeInfo			m_LastTowerStageScroe;

	private BattleResultPacket.BattleStageTowerInfo		m_TowerBattelResult;

	private ReStartBattleInfo			m_stReStartBattleInfo		= new ReStartBattleInfo();

	/// <summary>
	/// Reset to PVP again in Awake, so a stage or tower battle must set BattleTypeValue explicitly.
	/// </summary>
	private BATTLE_TYPE					m_eBattleType				= BATTLE_TYPE.BATTLE_TYPE_PVP;
	private BATTLE_TAB					m_eBattleTab;

	private int							m_iMeLeaderSpell;
	private int							m_iEnemyLeaderSpell;

	void Awake()
	{
		// Keeps this component and its battle data alive when a new scene loads.
		DontDestroyOnLoad(this);
		m_BirthstoneCount = 0;
		m_eBattleType = BATTLE_TYPE.BATTLE_TYPE_PVP;
	}

	void Start()
	{
		// The cap of 30 rounds feeds the round score in SetBattleScoreResult. It is public, so
		// other code can change it after Start runs.
		m_iMaxRound = 30;
	}

	/// <summary>
	/// Replaces all three score objects with fresh zeroed ones. Call this before a battle whose
	/// counters and score will be used; otherwise SetBattleResult dereferences null.
	/// </summary>
	public void InitStageScoreInfo()
	{
		m_stStagePlayInfo = new StagePlayInfo();
		m_LastTowerStageScroe = new StagePlayScroeInfo();	
		m_TowerBattelResult = new BattleResultPacket.BattleStageTowerInfo();	
	}

	public StagePlayInfo GetStagePlayInfo()
	{
		return m_stStagePlayInfo;
	}

	public StagePlayScroeInfo GetLastTowerStageScroe()
	{
		return m_LastTowerStageScroe;
	}

	public void SetEventStageAudioClip(AudioClip audioEventStage)
	{
		m_audioEventStage = audioEventStage;
	}

	public AudioClip GetEventStageAudioClip()
	{
		return m_audioEventStage;
	}
	/// <summary>
	/// Fills the shared story info from the story table for a stage. The option lists are replaced
	/// with new empty lists rather than cleared, so lists handed out earlier by GetStageStoryInfo
	/// keep their old contents, and story stages carry no stage options.
	/// </summary>
	public void CheckStoryOnBattle(int iStageIndex)
	{		
		StoryStageTable			StoryInfo		=	TableManager.instance.GetStoryStageTableOnStaticId(iStageIndex);
		
		m_stStageStoryInfo.iStageIndex			=	iStageIndex;		
		m_stStageStoryInfo.szVSname				=	StoryInfo.szVSname;
		m_stStageStoryInfo.iStartScene			=	StoryInfo.iStartScene;
		m_stStageStoryInfo.iLoseScene			=	StoryInfo.iLoseScene;
		m_stStageStoryInfo.iWinScene			=	StoryInfo.iWinScene;		
		m_stStageStoryInfo.szProfileImageName	=	StoryInfo.szStageImage;
		m_stStageStoryInfo.szBattleBGName		=	StoryInfo.szBgImage;

		m_stStageStoryInfo.listAllOptionEffect	= new List<ArmyBufferManager.OptionEffectInfo>();
		m_stStageStoryInfo.listStageOptionString = new List<string>();

	}

	public void CheckEventStageOnBattle(int iStageIndex)
	{		
		// Event stages take title and images from StoryManager and have no scene ids, so all three
		// scene fields are set to 0.
		StoryManager.StageEventDto StoryInfo		= StoryManager.instance.GetStageEventOnStaticId(iStageIndex);
		
		m_stStageStoryInfo.iStageIndex			= iStageIndex;		
		m_stStageStoryInfo.szVSname				= StoryInfo.szTitle;
		m_stStageStoryInfo.iStartScene			= 0;
		m_stStageStoryInfo.iLoseScene			= 0;
		m_stStageStoryInfo.iWinScene			= 0;		
		m_stStageStoryInfo.szProfileImageName	= StoryInfo.szStageImage;
		m_stStageStoryInfo.szBattleBGName		= StoryInfo.szBgImage;

		m_stStageStoryInfo.listAllOptionEffect	= new List<ArmyBufferManager.OptionEffectInfo>();
		m_stStageStoryInfo.listStageOptionString = new List<string>();
	}

	public void CheckUnlimetedTowerOnBattle(int iStageIndex)
	{		
		// Same fill as for story stages, but it reads the tower table and then adds up to three
		// stage options.
		StageTowerTable				StoryInfo		= TableManager.instance.GetStageTowerTableStaticID(iStageIndex);
		
		m_stStageStoryInfo.iStageIndex				= iStageIndex;		
		m_stStageStoryInfo.szVSname					= StoryInfo.szVSname;
		m_stStageStoryInfo.iStartScene				= StoryInfo.iStartScene;
		m_stStageStoryInfo.iLoseScene				= StoryInfo.iLoseScene;
		m_stStageStoryInfo.iWinScene				= StoryInfo.iWinScene;		
		m_stStageStoryInfo.szProfileImageName		= StoryInfo.szStageImage;
		m_stStageStoryInfo.szBattleBGName			= StoryInfo.szBgImage;

		m_stStageStoryInfo.listAllOptionEffect		= new List<ArmyBufferManager.OptionEffectInfo>();
		m_stStageStoryInfo.listStageOptionString	= new List<string>();

		// The three slots are added in order, and an empty slot (type 0) is skipped. A tower entry
		// with one empty slot therefore yields two effects, not three, and the strings stay
		// aligned with the effects.
		SetTowerStageOption(m_stStageStoryInfo, StoryInfo.iStageOption1, StoryInfo.iOptionParam1, StoryInfo.szStageString1);
		SetTowerStageOption(m_stStageStoryInfo, StoryInfo.iStageOption2, StoryInfo.iOptionParam2, StoryInfo.szStageString2);
		SetTowerStageOption(m_stStageStoryInfo, StoryInfo.iStageOption3, StoryInfo.iOptionParam3, StoryInfo.szStageString3);
		
	}

	//무한의 탑 최고기록 세팅
	public void SetTowerStageDto(StageTowerManager.TowerStageDto m_StageDto)
	{
		// Copies field by field into the instance this manager owns, so later changes to the
		// caller's DTO do not reach the stored record.
		m_stStageTowerInfo.iRound = m_StageDto.iRound;
		m_stStageTowerInfo.iScore = m_StageDto.iScore;
		m_stStageTowerInfo.iStar = m_StageDto.iStar;
		m_stStageTowerInfo.iStatus = m_StageDto.iStatus;
		m_stStageTowerInfo.iStaticStageTowerId = m_StageDto.iStaticStageTowerId;
		m_stStageTowerInfo.iStaticTowerId = m_StageDto.iStaticTowerId;
	
	}
	//무한의 탑 최고기록을 가져오기
	public StageTowerManager.TowerStageDto GetTowerStageDto()
	{
		return m_stStageTowerInfo;
	}
	
	// 무한의 탑 + instance 넣기
	private void SetTowerStageOption(StageStoryInfo stStageStoryInfo, int iOpEffectType, int iFirstOptionParam, string strStageOption)
	{
		// A type of 0 marks an empty option slot, so nothing is added to either list.
		if(iOpEffectType == 0)
			return;

		ArmyBufferManager.OptionEffectInfo Armyinfo;
		Armyinfo					= new ArmyBufferManager.OptionEffectInfo();
		// The integer is cast straight to OPTION_EFFECT_TYPE. The second parameter is always 0,
		// and every tower option applies to heroes.
		Armyinfo.eOptionType		= (ArmyBufferManager.OPTION_EFFECT_TYPE)iOpEffectType;
		Armyinfo.iParam01			= iFirstOptionParam;
		Armyinfo.iParam02			= 0;
		Armyinfo.eApplyType			= ArmyBufferManager.OPTION_APPLY_TYPE.HERO;

		stStageStoryInfo.listAllOptionEffect.Add(Armyinfo);
		stStageStoryInfo.listStageOptionString.Add(strStageOption);
	}

	public PveBattleInfo PveBattleInfoValue
	{
		get{return m_stPveBattleInfo;}
		set{m_stPveBattleInfo = value;}
	}

	public StageStoryInfo GetStageStoryInfo()
	{
		return m_stStageStoryInfo;
	}

	public BATTLE_TYPE BattleTypeValue
	{
		get{return m_eBattleType;}
		set{m_eBattleType = value;}
	}

	public int ArenaIdValue
	{
		get{return m_iArenaId;}
		set{m_iArenaId = value;}
	}

	public int TabMagicSlotValue
	{
		get{return m_iTabMagicSlot;}
		set{m_iTabMagicSlot = value;}
	}

	/// <summary>
	/// TowerID defaults to 0, so non-tower restarts can omit it.
	/// </summary>
	public void SetReStartBattleInfo(BATTLE_TYPE m_BattleType, int StaticID ,int TowerID = 0)
	{
		m_stReStartBattleInfo.m_BattleType = m_BattleType;
		m_stReStartBattleInfo.iStaticStageId = StaticID;
		m_stReStartBattleInfo.iTowerStageId = TowerID;
	}

	public ReStartBattleInfo GetReStartBattleInfo()
	{
		return m_stReStartBattleInfo;
	}


//=====================================================================================
	//마법 스킬 정보 셋팅
	public void SetMeMagicOnBattle()
	{
		// A fresh BattleMagicInfo resets anger, rotation, up-spell, adrenalin and safe-return
		// values to 0 before the special skills are applied again, so calling this starts the
		// player's gauge from zero.
		m_MeBattleMagicInfo = new BattleMagicInfo();
		m_MeBattleMagicInfo.iMagicInstallNum = SetBattleMagic(m_MeBattleMagicInfo.ListMagicInfo , SkillTreeUserManager.instance.GetSkillInventoryInfo());
		AddSpecialBattleMagic(SkillTreeUserManager.instance.GetSkillInventoryInfo(), FORCE_STATE.ME);
	}

	//상대의 마법 스킬 정보 셋팅
	public void SetEnemyMagicOnBattle(int iWaveCount)
	{
		m_EnemyBattleMagicInfo = new BattleMagicInfo();
		// iWaveCount is a zero-based index into listEnemyWave and must be below iTotalWave. The
		// enemy's magic, including its anger, is rebuilt from scratch for that wave.
		m_EnemyBattleMagicInfo.iMagicInstallNum = SetBattleMagic(m_EnemyBattleMagicInfo.ListMagicInfo , m_stBattleEnemyInfo.listEnemyWave[iWaveCount].enemySkillInventory);
		AddSpecialBattleMagic(m_stBattleEnemyInfo.listEnemyWave[iWaveCount].enemySkillInventory, FORCE_STATE.ENEMY);
	}

	/// <summary>
	/// Clears the target list, then for each equipped slot in slot order appends every inventory
	/// skill with the same id, and returns the resulting count. If two slots hold the same id, that
	/// skill is added twice; if the inventory has no match, the slot adds nothing.
	/// </summary>
	private int SetBattleMagic(List<SkillTreeUserManager.SkillDto> listMagicInfo, SkillTreeUserManager.SkillInventoryDto stSkillInventoryInfo)
	{
		listMagicInfo.Clear();

		foreach(SkillTreeUserManager.EquipSkillSlotDto ss in stSkillInventoryInfo.equipSkillSlot_list)
		{
			// An id of -1 marks an empty equip slot.
			if(ss.iStaticSkillId != -1)
			{
				foreach(SkillTreeUserManager.SkillDto s in stSkillInventoryInfo.skill_list)
				{
					if(s.iStaticSkillId == ss.iStaticSkillId)
					{
						listMagicInfo.Add(s);
					}
				}
			}
		}
		return listMagicInfo.Count;
	}
	

	//=====================================================
	//특수 마법셋팅 => 분노게이지 등

	private void AddSpecialBattleMagic(SkillTreeUserManager.SkillInventoryDto stSkillInventoryInfo, FORCE_STATE eForceState)
	{		
		// Scans every owned skill, not just the equipped ones, and looks up its table row to
		// decide which battle-wide value it sets. If two owned skills share a type, the later one
		// in skill_list overwrites the earlier value.
		foreach(SkillTreeUserManager.SkillDto s in stSkillInventoryInfo.skill_list)
		{
			UserSkillTable	sTableInfo	= TableManager.instance.GetUserSkillTableOnStaticId(s.iStaticSkillId);

			switch((MAGICSKILL_TYPE)sTableInfo.iSkillTypeOptionlist)
			{
				case MAGICSKILL_TYPE.UPSPELL:
					SetSkillTreeMagicUpSpell(s, sTableInfo, eForceState);
				break;
				case MAGICSKILL_TYPE.MEDITATION:
					SetSkillTreeMagicMeditation(s, sTableInfo, eForceState);
				break;		
				case MAGICSKILL_TYPE.PERMANENCE:
					SetSkillTreeMagicPermanence(s, sTableInfo, eForceState);
				break;	
				case MAGICSKILL_TYPE.ADRENALIN:
					SetSkillTreeMagicAdrenalin(s, sTableInfo, eForceState);
				break;	
				case MAGICSKILL_TYPE.SAFERETURN:
					SetSkillTreeMagicSafeReturn(s, sTableInfo, eForceState);
				break;	
			}
		}
	}

	private void SetSkillTreeMagicAdrenalin(SkillTreeUserManager.SkillDto stSkillInfo, UserSkillTable userSkillInfo, FORCE_STATE eForceState)
	{		
		// The adrenalin damage comes from the skill's total parameter, which includes
		// iAddSkillEffect.
		int iParam				= GetUserSkillTotalParam(stSkillInfo, userSkillInfo);	
		
		if(eForceState == FORCE_STATE.ME)
		{
			m_MeBattleMagicInfo.iAdrenalinDamage		= iParam;
		}
		else
		{
			m_EnemyBattleMagicInfo.iAdrenalinDamage	= iParam;
		}
	}

	private void SetSkillTreeMagicUpSpell(SkillTreeUserManager.SkillDto stSkillInfo, UserSkillTable userSkillInfo, FORCE_STATE eForceState)
	{		
		int iParam				= GetUserSkillTotalParam(stSkillInfo, userSkillInfo);	
		
		if(eForceState == FORCE_STATE.ME)
		{
			m_MeBattleMagicInfo.iUpSpellValue		= iParam;
		}
		else
		{
			m_EnemyBattleMagicInfo.iUpSpellValue	= iParam;
		}
	}

	private void SetSkillTreeMagicPermanence(SkillTreeUserManager.SkillDto stSkillInfo, UserSkillTable userSkillInfo, FORCE_STATE eForceState)
	{		
		// Permanence uses GetUserSkillParam, so unlike the other special skills its rotation count
		// ignores iAddSkillEffect.
		int iParam				= GetUserSkillParam(stSkillInfo.iSkillPoint, userSkillInfo);	
		
		if(eForceState == FORCE_STATE.ME)
		{
			m_MeBattleMagicInfo.iRotationCount		= iParam;
		}
		else
		{
			m_EnemyBattleMagicInfo.iRotationCount	= iParam;
		}
	}

	private void SetSkillTreeMagicMeditation(SkillTreeUserManager.SkillDto stSkillInfo, UserSkillTable userSkillInfo, FORCE_STATE eForceState)
	{
		int iParam				= GetUserSkillTotalParam(stSkillInfo, userSkillInfo);
		
		if(eForceState == FORCE_STATE.ME)
		{
			m_MeBattleMagicInfo.iAddAngerEffect			= iParam;
		}
		else
		{
			m_EnemyBattleMagicInfo.iAddAngerEffect		= iParam;
		}
	}
	private void SetSkillTreeMagicSafeReturn(SkillTreeUserManager.SkillDto stSkillInfo, UserSkillTable userSkillInfo, FORCE_STATE eForceState)
	{
		int iParam				= GetUserSkillTotalParam(stSkillInfo, userSkillInfo);
		
		if(eForceState == FORCE_STATE.ME)
		{
			m_MeBattleMagicInfo.iSafeRateValue			= iParam;
		}
		else
		{
			m_EnemyBattleMagicInfo.iSafeRateValue		= iParam;
		}
	}
	
	/// <summary>
	/// Only skill point 1 maps to a table value (iParam1); any other point, including 0, gives 0.
	/// </summary>
	public int GetUserSkillParam(int iSkillPoint,UserSkillTable stUserSkillTableInfo) //1스킬 개별 위력치 
	{
		int iParam	= 0;
		
		switch(iSkillPoint)
		{
			case 1:	iParam = stUserSkillTableInfo.iParam1;
				break;
		}
		
		return iParam;
	}

	/// <summary>
	/// Takes the same point-based value as GetUserSkillParam and adds the skill's iAddSkillEffect.
	/// For example, point 1 with iParam1 5 and bonus 2 gives 7, while point 2 with bonus 2 gives 0
	/// + 2 = 2.
	/// </summary>
	public int GetUserSkillTotalParam(SkillTreeUserManager.SkillDto stSkillinfo, UserSkillTable stUserSkillTableInfo) //스킬 총 위력치
	{
		int iParam	= 0;
		
		switch(stSkillinfo.iSkillPoint)
		{
			case 1:	iParam = stUserSkillTableInfo.iParam1;;
				break;
		}
		
		iParam	+= stSkillinfo.iAddSkillEffect;

		return iParam;
	}

	public List<SkillTreeUserManager.SkillDto> GetListMeMagicInfo
	{
		get{return m_MeBattleMagicInfo.ListMagicInfo;}
	}

	public List<SkillTreeUserManager.SkillDto> GetListEnemyMagicInfo
	{
		get{return m_EnemyBattleMagicInfo.ListMagicInfo;}
	}

	public int GetMeMagicInstallNum
	{
		get{return m_MeBattleMagicInfo.iMagicInstallNum;}
	}

	public int GetEnemyMagicInstallNum
	{
		get{return m_EnemyBattleMagicInfo.iMagicInstallNum;}
	}

	public int GetMeMagicRotateCount
	{
		get{return m_MeBattleMagicInfo.iRotationCount;}
	}

	public int GetEnemyMagicRotateCount
	{
		get{return m_EnemyBattleMagicInfo.iRotationCount;}
	}

	public int GetMeMagicUpSpellValue
	{
		get{return m_MeBattleMagicInfo.iUpSpellValue;}
	}

	public int GetEnemyMagicUpSpellValue
	{
		get{return m_EnemyBattleMagicInfo.iUpSpellValue;}
	}

	public int GetMeAdrenalinDamageValue
	{
		get{return m_MeBattleMagicInfo.iAdrenalinDamage;}
	}

	public int GetEnemyAdrenalinDamageValue
	{
		get{return m_EnemyBattleMagicInfo.iAdrenalinDamage;}
	}
	
	public void SetMeLeaderSpell(int iSpell)
	{
		m_iMeLeaderSpell = iSpell;
	}
	
	public void SetEnemyLeaderSpell(int iSpell)
	{
		m_iEnemyLeaderSpell = iSpell;
	}
	
	public int GetMeLeaderSpell()
	{
		return m_iMeLeaderSpell;
	}
	
	public int GetEnemyLeaderSpell()
	{
		return m_iEnemyLeaderSpell;
	}
//=====================================================================================



	public int AngerValueMe
	{
		// The getter writes the clamp back into the stored value. For example, 95 plus
		// AddAngerMe(10) with iAddAngerEffect 3 stores 108, and the next read stores and returns
		// 100.
		get{
			if(m_MeBattleMagicInfo.iAngerValue >100)
			{
				m_MeBattleMagicInfo.iAngerValue = 100;
			}
            return m_MeBattleMagicInfo.iAngerValue;
            }
		set{
            m_MeBattleMagicInfo.iAngerValue = value;
            }
	}

	public void AddAngerMe(int iAnger)
	{
        // Adds no clamp here, so the stored value can exceed 100 until the getter is read. The
        // meditation bonus is added on every call, even when iAnger is 0.
        m_MeBattleMagicInfo.iAngerValue = m_MeBattleMagicInfo.iAngerValue + iAnger + m_MeBattleMagicInfo.iAddAngerEffect;
    }

    public int AngerValueEnemy
    {
        get {			
			if(m_EnemyBattleMagicInfo.iAngerValue >100)
			{
				m_EnemyBattleMagicInfo.iAngerValue = 100;
			}
			return m_EnemyBattleMagicInfo.iAngerValue; 
		}
        set { m_EnemyBattleMagicInfo.iAngerValue = value; }
    }

    public void AddAngerEnemy(int iAnger)
    {
        m_EnemyBattleMagicInfo.iAngerValue = m_EnemyBattleMagicInfo.iAngerValue + iAnger + m_EnemyBattleMagicInfo.iAddAngerEffect;
    }

//=====================================================================================

	public bool GetBattleResult()
	{
		return m_bBattleResult;
	}

//=====================================================================================
	
	public void SetBattleEnemyUserInfo(ArmyManager.EnemyDto stEnemyUserInfo)
	{
		m_stBattleEnemyInfo.stEnemyUserInfo	= stEnemyUserInfo;
	}
//=====================================================================================
	//전투 적 정보 셋팅
	public void SetBattleEnemyInfo(BattleStartPacket.ReceivePacket stEnemyInfo)
	{
		m_stBattleEnemyInfo = new BattleEnemyInfo();

		//	생성된 상대 기사,용병 정보
		m_stBattleEnemyInfo.stEnemyUserInfo		= stEnemyInfo.enemy;
		m_stBattleEnemyInfo.iTotalWave			= stEnemyInfo.wave_list.Count;
		m_stBattleEnemyInfo.listEnemyWave		= stEnemyInfo.wave_list;

		if(instance.BattleTypeValue == BATTLE_TYPE.BATTLE_TYPE_STAGE)
		{				
			m_stBattleEnemyInfo.DoublelistDropReward = stEnemyInfo.resBattleScenario.rewardListForEachWave;			
		}
		
		if(instance.BattleTypeValue == BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT)
		{				
			m_stBattleEnemyInfo.DoublelistDropReward = stEnemyInfo.resBattleStageEvent.rewardListForEachWave;				
		}

		if(instance.BattleTypeValue == BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
		{				
			m_stBattleEnemyInfo.DoublelistDropReward = stEnemyInfo.resBattleStageEvent.rewardListForEachWave;				
		}

		if(instance.BattleTypeValue == BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER)
		{				
			m_stBattleEnemyInfo.stageOption_list	= stEnemyInfo.resBattleStageTower.stageOption_list;
			m_stBattleEnemyInfo.iMaxScore			= stEnemyInfo.resBattleStageTower.iScore;
			m_stBattleEnemyInfo.iMaxStar			= stEnemyInfo.resBattleStageTower.iStar;
			m_stBattleEnemyInfo.iMaxRound			= stEnemyInfo.resBattleStageTower.iRound;
			m_stBattleEnemyInfo.iStageClearStatus	= stEnemyInfo.resBattleStageTower.iStatus;
		}
	}

	public BattleEnemyInfo GetBattleEnemyInfo()
	{
		return m_stBattleEnemyInfo;
	}

	public bool GetBattleWin()
	{
		return m_bBattleResult;
	}

	public List<ResultDamageInfo> GetResultDamageList()
	{
		return m_listResultDamage;
	}

	public int GetBirthstoneCount()
	{
		return m_BirthstoneCount;
	}

	/// <summary>
	/// Call this once per battle end, after InitStageScoreInfo and SetMeMagicOnBattle. It rebuilds
	/// the damage list and birthstone count from scratch, but it adds onto the live HP and count
	/// already in the play info, so a second call would count them twice.
	/// </summary>
	public void SetBattleResult(List<GameObject> listCardObject, BattleCreateManager.RESULT eResult)
	{	
		m_listResultDamage.Clear();
		m_BirthstoneCount	=	0;
		
		if(eResult == BattleCreateManager.RESULT.WIN)
		{
			m_bBattleResult = true;
		}
		else
		{
			m_bBattleResult = false;
		}

		foreach(GameObject o in listCardObject)
		{
			// Every object in the list must carry a CardAniObject, since co is used without a null
			// check.
			CardAniObject	co = o.GetComponent<CardAniObject>();

			if(co.GetCardForce() == FORCE_STATE.ENEMY)
			{
				if(co.GetDead() == true)
				{
					// Each dead enemy card adds one birthstone; living enemies add nothing.
					m_BirthstoneCount++;
				}
			}
			else
			{
				// Mercenary cards are skipped entirely, so they add nothing to live HP, the
				// survivor count or the damage list.
				if(co.GetMercenaryFlag() == true)
					continue;
				
				// Live HP and the survivor count are added before the safe-return roll, so a unit
				// spared by that roll still counts toward the score.
				instance.GetStagePlayInfo().iLiveUnitHP += co.NowHPValue;
	
				if(co.GetDead() == false)
				{
					instance.GetStagePlayInfo().iLiveUnitCount++;
				}
				
				if(m_MeBattleMagicInfo.iSafeRateValue > 0)
				{
					// Random.Range on ints excludes the upper bound, giving 0 to 9999. With
					// iSafeRateValue 25 the test is 2500 > roll, true about 25% of the time, and a
					// successful roll leaves that unit out of the damage list.
					int iRandVal = Random.Range(0,10000);
					if(m_MeBattleMagicInfo.iSafeRateValue*100 > iRandVal)
					{
						continue;
					}
				}
				
				// Damage is clamped to between 0 and max HP, then expressed as a multiple of base
				// HP. For example, total damage 150 with max HP 200 and base HP 100 gives 1.5.
				float	fDmg		= Mathf.Clamp(co.GetTotalDamage(),0,co.GetMaxHPValue);
				float	fDmgVal		= fDmg / co.GetBaseUnitHP() ;//데미지 비율( fDmgVal 값 )
	
				if(fDmgVal < 0)
					fDmgVal = 0;
				
				ResultDamageInfo m_DamageInfo = new ResultDamageInfo(); 
				
				m_DamageInfo.iSlotIdx		= co.GetCardStaticSlotID();
				// The cast truncates toward zero, so the 1.5 from that example is stored as 1, and
				// any ratio below 1 is stored as 0.
				m_DamageInfo.iUnitDamage	= (int)fDmgVal;			
					
				m_listResultDamage.Add(m_DamageInfo);	
			}
		}
	}
	
	/// <summary>
	/// Fills the last tower score from the play counters and the manage table's weights, then
	/// derives the star count stored in the tower result packet.
	/// </summary>
	public void SetBattleScoreResult()
	{
		m_LastTowerStageScroe.iScoreMagic		= m_stStagePlayInfo.iMagicRunCount * TableManager.instance.GetManageTable().iScoreMagic;
		// Evaluated in integer order from left to right, so iClearRound must be nonzero. For
		// example, 3 waves × 30 / 9 cleared rounds = 10 (after truncating 90 / 9), and that is
		// multiplied by the table weight.
		m_LastTowerStageScroe.iScoreRound		= m_stStagePlayInfo.iTotalWave * instance.m_iMaxRound / m_stStagePlayInfo.iClearRound * TableManager.instance.GetManageTable().iScoreRound;		

		// Surviving HP as a fraction, rounded down to a tenth. For example, 730 / 1000 gives 7.3,
		// which floors to 7, giving 0.7; the result is then capped at 1.
		float	fLifePer				= Mathf.Floor((float)m_stStagePlayInfo.iLiveUnitHP / (float)m_stStagePlayInfo.iTotalUnitHP * 10)*0.1f;


		if(fLifePer > 1)
			fLifePer = 1;
		
		m_LastTowerStageScroe.iScoreLife		= (int)(fLifePer * TableManager.instance.GetManageTable().iScoreLife);
		m_LastTowerStageScroe.iScoreAlive		= m_stStagePlayInfo.iLiveUnitCount * TableManager.instance.GetManageTable().iScoreAlive;		
		// A multiplier that starts at 2 and drops with the team's total hero grade. It is floored
		// at 0, so a very high grade zeroes the whole score.
		m_LastTowerStageScroe.fScoreHeroCost	= 2 - m_stStagePlayInfo.iTotalHeroGrade * TableManager.instance.GetManageTable().fScoreHeroCost;
		

		if(m_LastTowerStageScroe.fScoreHeroCost < 0)
			m_LastTowerStageScroe.fScoreHeroCost = 0;

		// The four partial scores are summed, scaled by the hero-cost multiplier, and truncated to
		// int. For example, (100 + 200 + 70 + 40) × 1.5 = 615.
		int		iTotalScore = (int)((m_LastTowerStageScroe.iScoreMagic + m_LastTowerStageScroe.iScoreRound + m_LastTowerStageScroe.iScoreLife + m_LastTowerStageScroe.iScoreAlive) * m_LastTowerStageScroe.fScoreHeroCost);
			
		m_LastTowerStageScroe.iTotalScore		= iTotalScore;

		// Each threshold is exclusive. A score equal to iStarScore1 already earns one star, and a
		// score at or above iStarScore3 earns three.
		if(iTotalScore < TableManager.instance.GetManageTable().iStarScore1)
		{
			m_TowerBattelResult.iStar = 0;
		}
		else if(iTotalScore < TableManager.instance.GetManageTable().iStarScore2)
		{
			m_TowerBattelResult.iStar = 1;
		}
		else if(iTotalScore < TableManager.instance.GetManageTable().iStarScore3)
		{
			m_TowerBattelResult.iStar = 2;
		}
		else
		{
			m_TowerBattelResult.iStar = 3;
		}	

		m_TowerBattelResult.iScore = iTotalScore;
		m_TowerBattelResult.iRound = m_stStagePlayInfo.iClearRound;
		// The star count is mirrored into the score info so UI code reading GetLastTowerStageScroe
		// sees the same value as the result packet.
		m_LastTowerStageScroe.iStarNum = m_TowerBattelResult.iStar;
	}

	public BattleResultPacket.BattleStageTowerInfo GetBattleScoreResult()
	{
		return m_TowerBattelResult;
	}

	//HP + DamageValue
	//최대 생명력 + 흡혈효과
	public int AddRevisionTotalHP(int iAddHp, CardAniObject objTargetCard)
	{
		// Applies the HP change, caps current HP at max, and shrinks iAddHp to the amount actually
		// applied. For example, HP 80 of 100 plus 30 becomes 100, and iAddHp becomes 20.
		objTargetCard.NowHPValue += iAddHp;
		if(objTargetCard.NowHPValue >= objTargetCard.GetMaxHPValue)
		{
			int		iOverVal = objTargetCard.NowHPValue - objTargetCard.GetMaxHPValue;
			
			iAddHp -= iOverVal;
			
			objTargetCard.NowHPValue	= objTargetCard.GetMaxHPValue;
		}

		int		iTotalDmg = objTargetCard.GetTotalDamage();

		// Recorded damage drops by the applied heal but never below 0. Taking the example, total
		// damage 50 becomes 30. A negative iAddHp clamps back to the old total, so recorded damage
		// is unchanged, while current HP still drops.
		iTotalDmg	= Mathf.Clamp(iTotalDmg - iAddHp, 0, iTotalDmg);

		objTargetCard.SetTotlaDamge(iTotalDmg);		

		// Returns the healing actually applied. It is 0 for a negative input or a target already
		// above max.
		if(iAddHp < 0)
		{
			iAddHp = 0;
		}

		return iAddHp;
	}

	public int MultiAddRevisionTotalHP(int iMultiAddHP, CardAniObject objTargetCard)
	{
		return 0;
	}



	/////////////////////////////////
	///      전투용 탭 정보        //
	////////////////////////////////
	public void SetBattleTab(BATTLE_TAB tab)
	{
		m_eBattleTab = tab;
	}

	public BATTLE_TAB GetBattleTab()
	{
		return m_eBattleTab;
	}

	/////////////////////////////////
	///          용병단            //
	////////////////////////////////
	public void SetAdventureList(List<ArmyManager.AdventurerDto> adventure_list, int AllianceCount = 0)
	{
        // Stores the caller's list itself, so later changes the caller makes to that list show up
        // through GetAdventureList.
        m_AdventurerUserInfo	= adventure_list;//수집해온 용병단 정보
		m_Alliance_Count		= AllianceCount;
	}

	public List<ArmyManager.AdventurerDto> GetAdventureList()
	{
		return m_AdventurerUserInfo;
	}

	public int GetAllianceCount()
	{
		return m_Alliance_Count;
	}

}
