using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class StoryInfo
{
	public bool		bEnableStory;

	public int		iMeAngerGage;
	public int		iEnemyAngerGage;

	/// <summary>
	/// List fields start empty, not null, so a fresh record can be added to and serialized
	/// directly.
	/// </summary>
	public List< BattleManager.HitInfo >	HitCardList = new List< BattleManager.HitInfo >();

	//攻撃者
	public int		iBattleTurnCount			= -1;
	/// <summary>
	/// Minus one means no attacking card has been chosen.
	/// </summary>
	public int		iAttackCard					= -1;	//攻撃カード


	public int		iActiveSkillId;
	public List< BattleManager.PostBufferInfo > listPostOptionBuffer = new List< BattleManager.PostBufferInfo >();

	public List< ActiveSkillManager.ActiveSkillInfo > listActiveSkillInfo = new List< ActiveSkillManager.ActiveSkillInfo >();
	public ActiveSkillManager.ActiveSkillOpenseInfo stActiveSkillOpenseInfo = new ActiveSkillManager.ActiveSkillOpenseInfo();

	public BattleManager.FORCE_STATE			eAttackerForce;
	public BattleManager.ATTACKER_TYPE			eAttackerType;
}

[System.Serializable]
public class TurnInfo
{
	public List< StoryInfo >	TurnInfoList		= new List<StoryInfo>();
	/// <summary>
	/// Kept beside TurnInfoList; each entry is an int index for a step that attacks first.
	/// </summary>
	public List< int >			FirstAttackIndexList= new List<int>();
}

[System.Serializable]
public class RoundInfo
{
	/// <summary>
	/// 勝敗判定
	/// </summary>
	public BattleCreateManager.RESULT			eResult;

	public List< TurnInfo >					RoundInfoList		= new List<TurnInfo>();

	public List< SkillTreeUserManager.SkillDto >		meMagicList			= new List< SkillTreeUserManager.SkillDto >();
	public List< SkillTreeUserManager.SkillDto >		enemyMagicList		= new List< SkillTreeUserManager.SkillDto >();

	/// <summary>
	/// Card HP at the start of the wave, one entry per slot.
	/// </summary>
	public List< MergeCardInfo >			listWaveStartCardInfo = new List< MergeCardInfo >();
	
}

[System.Serializable]
public class MergeCardInfo
{
	/// <summary>
	/// Minus one on these fields means the value has not been filled in.
	/// </summary>
	public int iStaticSlotID = -1;
    public int iMaxHP		= -1;
	public int iNowHP		= -1;
}

[System.Serializable]
public class CardInfo
{
	/// <summary>
	/// Minus one means the card has not been placed in a slot.
	/// </summary>
	public int						m_iSlotIndex			= -1;
	public BattleManager.BattleUnitInfo			m_tableCardInfo			= new BattleManager.BattleUnitInfo();
	public bool						m_bCheckAttackFlag;
	public BattleManager.FORCE_STATE				eAttackerForce;			//味方かどうか
}

/// <summary>
/// Computes one wave of a battle ahead of time from the cards' values: round by round each living
/// card acts in first-strike order (a hero may use its active skill instead of attacking), and a
/// side whose anger gauge is full casts its next spell. BattlePlayerManager then plays the story
/// back on the shown cards with the same HP calls, so both end in the same state.
/// </summary>
public class BattleCreateManager : MonoBehaviour
{
	public enum RESULT
	{
		WIN,
		LOSE,
		DRAW,
		CONTINUE,
	}

	#region Singleton:BattleCreateManager
	private static BattleCreateManager s_Instance = null;
	public static BattleCreateManager instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(BattleCreateManager)) as BattleCreateManager;
				if(s_Instance == null)
				{
					GameObject obj = new GameObject("BattleCreateManager");
					s_Instance = obj.AddComponent(typeof(BattleCreateManager)) as BattleCreateManager;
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

	void Awake()
	{
		DontDestroyOnLoad(this);
	}

	/// <summary>Anger a side gains with each attack or skill of its cards; a full gauge (100) casts a spell.</summary>
	const int	ANGER_PER_ATTACK	= 10;
	const int	MAX_ANGER			= 100;
	/// <summary>Slots 0 and 1 of a side are its front row, which is attacked first.</summary>
	const int	FRONT_ROW_COUNT		= 2;
	const float	CRITICAL_RATE		= 1.5f;
	/// <summary>A skill or spell with this target type hits one card; any other value hits the whole side.</summary>
	const int	TARGET_TYPE_SINGLE	= 1;

	private List<CardAniObject>	m_listCard = new List<CardAniObject>();

	private int		m_iMeMagicUseCount;
	private int		m_iEnemyMagicUseCount;
	private int		m_iMeMagicRotateCount;
	private int		m_iEnemyMagicRotateCount;

	/// <summary>
	/// listCardObject holds my cards, then the enemy's; a card's index there is the index the story
	/// uses. The cards' HP changes as the story is made. The result is LOSE when my side falls or the
	/// round limit passes, WIN when the last wave's enemies fall, and CONTINUE when an earlier
	/// wave's enemies fall.
	/// </summary>
	public RoundInfo CreateBattleStory(List<GameObject> listCardObject, int iWaveCount)
	{
		RoundInfo stRoundInfo = new RoundInfo();

		m_listCard.Clear();
		foreach(GameObject objCard in listCardObject)
		{
			m_listCard.Add(objCard.GetComponent<CardAniObject>());
		}

		stRoundInfo.meMagicList.AddRange(BattleManager.instance.GetListMeMagicInfo);
		stRoundInfo.enemyMagicList.AddRange(BattleManager.instance.GetListEnemyMagicInfo);

		m_iMeMagicUseCount			= 0;
		m_iEnemyMagicUseCount		= 0;
		m_iMeMagicRotateCount		= 0;
		m_iEnemyMagicRotateCount	= 0;

		BattleManager.instance.AngerValueMe		= SettingManager.instance.m_iGetAngryBase;
		BattleManager.instance.AngerValueEnemy	= SettingManager.instance.m_iGetAngryBase;

		bool	bFinish		= IsForceDefeated(BattleManager.FORCE_STATE.ME) || IsForceDefeated(BattleManager.FORCE_STATE.ENEMY);
		int		iPlayRound	= 0;

		for(int iRound = 0; bFinish == false && iRound < BattleManager.instance.m_iMaxRound; iRound++)
		{
			TurnInfo	stTurnInfo = new TurnInfo();
			stTurnInfo.FirstAttackIndexList = GetFirstAttackOrder();

			foreach(int iCardIndex in stTurnInfo.FirstAttackIndexList)
			{
				if(m_listCard[iCardIndex].GetDead())	continue;

				PlayCardTurn(stTurnInfo, iCardIndex, iRound);
				CheckMagicTurn(stTurnInfo, BattleManager.FORCE_STATE.ME, iRound);
				CheckMagicTurn(stTurnInfo, BattleManager.FORCE_STATE.ENEMY, iRound);

				if(IsForceDefeated(BattleManager.FORCE_STATE.ME) || IsForceDefeated(BattleManager.FORCE_STATE.ENEMY))
				{
					bFinish = true;
					break;
				}
			}

			stRoundInfo.RoundInfoList.Add(stTurnInfo);
			iPlayRound++;
		}

		BattleManager.instance.GetStagePlayInfo().iClearRound += System.Math.Max(1, iPlayRound);

		if(IsForceDefeated(BattleManager.FORCE_STATE.ME))
		{
			stRoundInfo.eResult = RESULT.LOSE;
		}
		else if(IsForceDefeated(BattleManager.FORCE_STATE.ENEMY))
		{
			bool bLastWave = (iWaveCount >= BattleManager.instance.GetBattleEnemyInfo().iTotalWave - 1);
			stRoundInfo.eResult = bLastWave ? RESULT.WIN : RESULT.CONTINUE;
		}
		else
		{
			stRoundInfo.eResult = RESULT.LOSE;
		}

		return stRoundInfo;
	}

	//=====================================================================================
	// 순서, 대상

	private bool IsForceDefeated(BattleManager.FORCE_STATE eForce)
	{
		foreach(CardAniObject scCard in m_listCard)
		{
			if(scCard.GetCardForce() == eForce && scCard.GetDead() == false)	return false;
		}
		return true;
	}

	/// <summary>
	/// Living cards by first strike, highest first; equal first strikes keep the card order.
	/// </summary>
	private List<int> GetFirstAttackOrder()
	{
		List<int> listOrder = new List<int>();
		for(int i = 0; i < m_listCard.Count; i++)
		{
			if(m_listCard[i].GetDead())	continue;

			int iPos = listOrder.Count;
			while(iPos > 0 && m_listCard[listOrder[iPos - 1]].GetUnitInfo().iFirstStrike < m_listCard[i].GetUnitInfo().iFirstStrike)
			{
				iPos--;
			}
			listOrder.Insert(iPos, i);
		}
		return listOrder;
	}

	private static BattleManager.FORCE_STATE GetOtherForce(BattleManager.FORCE_STATE eForce)
	{
		return (eForce == BattleManager.FORCE_STATE.ME) ? BattleManager.FORCE_STATE.ENEMY : BattleManager.FORCE_STATE.ME;
	}

	/// <summary>
	/// The first living front-row card of the side, else its first living card; -1 when all fell.
	/// </summary>
	private int GetAttackTarget(BattleManager.FORCE_STATE eForce)
	{
		int iBackTarget = -1;
		for(int i = 0; i < m_listCard.Count; i++)
		{
			CardAniObject scCard = m_listCard[i];
			if(scCard.GetCardForce() != eForce || scCard.GetDead())	continue;

			if((int)scCard.GetSlotType() < FRONT_ROW_COUNT)	return i;
			if(iBackTarget < 0)	iBackTarget = i;
		}
		return iBackTarget;
	}

	private List<int> GetLiveCards(BattleManager.FORCE_STATE eForce)
	{
		List<int> listCard = new List<int>();
		for(int i = 0; i < m_listCard.Count; i++)
		{
			if(m_listCard[i].GetCardForce() == eForce && m_listCard[i].GetDead() == false)	listCard.Add(i);
		}
		return listCard;
	}

	/// <summary>
	/// The living card of the side with the lowest share of its max HP; -1 when all fell.
	/// </summary>
	private int GetHealTarget(BattleManager.FORCE_STATE eForce)
	{
		int		iTarget	= -1;
		float	fLowest	= float.MaxValue;
		foreach(int i in GetLiveCards(eForce))
		{
			float fRate = (float)m_listCard[i].NowHPValue / (float)System.Math.Max(1, m_listCard[i].GetMaxHPValue);
			if(fRate < fLowest)
			{
				fLowest	= fRate;
				iTarget	= i;
			}
		}
		return iTarget;
	}

	private List<int> GetDamageTargets(BattleManager.FORCE_STATE eForce, int iTargetType)
	{
		if(iTargetType != TARGET_TYPE_SINGLE)	return GetLiveCards(eForce);

		List<int> listTarget = new List<int>();
		int iTarget = GetAttackTarget(eForce);
		if(iTarget >= 0)	listTarget.Add(iTarget);
		return listTarget;
	}

	private List<int> GetHealTargets(BattleManager.FORCE_STATE eForce, int iTargetType)
	{
		if(iTargetType != TARGET_TYPE_SINGLE)	return GetLiveCards(eForce);

		List<int> listTarget = new List<int>();
		int iTarget = GetHealTarget(eForce);
		if(iTarget >= 0)	listTarget.Add(iTarget);
		return listTarget;
	}

	//=====================================================================================
	// 데미지 규칙

	/// <summary>
	/// Defense takes its share off: damage = power * 100 / (100 + defense), at least 1. A unit with
	/// an attack-against-hero factor deals that many times the damage to a hero.
	/// </summary>
	private static int GetReducedDamage(float fPower, float fDefense, BattleManager.BattleUnitInfo stAttacker, BattleManager.BattleUnitInfo stTarget)
	{
		float fDamage = fPower * 100.0f / (100.0f + System.Math.Max(0.0f, fDefense));
		if(stTarget.iHero == 1 && stAttacker.fAttHero > 0.0f)
		{
			fDamage *= stAttacker.fAttHero;
		}
		return System.Math.Max(1, (int)fDamage);
	}

	private static bool RollPercent(int iPercent)
	{
		return Random.Range(0, 100) < iPercent;
	}

	private void AddAnger(BattleManager.FORCE_STATE eForce, int iAnger)
	{
		if(eForce == BattleManager.FORCE_STATE.ME)	BattleManager.instance.AddAngerMe(iAnger);
		else										BattleManager.instance.AddAngerEnemy(iAnger);
	}

	private StoryInfo NewStoryInfo(BattleManager.ATTACKER_TYPE eType, BattleManager.FORCE_STATE eForce, int iAttackCard, int iRound)
	{
		StoryInfo stStory			= new StoryInfo();
		stStory.bEnableStory		= true;
		stStory.iBattleTurnCount	= iRound;
		stStory.iAttackCard			= iAttackCard;
		stStory.eAttackerType		= eType;
		stStory.eAttackerForce		= eForce;
		return stStory;
	}

	//=====================================================================================
	// 유닛 행동

	/// <summary>
	/// A hero with an active skill uses it with its unit percent as the chance; otherwise the card
	/// attacks the other side's front.
	/// </summary>
	private void PlayCardTurn(TurnInfo stTurnInfo, int iCardIndex, int iRound)
	{
		CardAniObject	scAttacker	= m_listCard[iCardIndex];
		HeroSkillTable	stSkill		= null;

		AddAnger(scAttacker.GetCardForce(), ANGER_PER_ATTACK);

		if(scAttacker.GetUnitInfo().iActiveSkill > 0)
		{
			stSkill = TableManager.instance.GetHeroSkillTableStaticID(scAttacker.GetUnitInfo().iActiveSkill);
		}

		if(stSkill != null && RollPercent(scAttacker.GetUnitInfo().iPercent))
		{
			stTurnInfo.TurnInfoList.Add(PlayActiveSkill(iCardIndex, stSkill, iRound));
		}
		else
		{
			stTurnInfo.TurnInfoList.Add(PlayNormalAttack(iCardIndex, iRound));
		}
	}

	/// <summary>
	/// Target's avoid less the attacker's accuracy is the chance to miss; the attacker's critical is
	/// the chance of one and a half times the damage.
	/// </summary>
	private StoryInfo PlayNormalAttack(int iCardIndex, int iRound)
	{
		CardAniObject	scAttacker	= m_listCard[iCardIndex];
		StoryInfo		stStory		= NewStoryInfo(BattleManager.ATTACKER_TYPE.UNIT, scAttacker.GetCardForce(), iCardIndex, iRound);

		int iTarget = GetAttackTarget(GetOtherForce(scAttacker.GetCardForce()));
		if(iTarget >= 0)
		{
			CardAniObject	scTarget	= m_listCard[iTarget];
			BattleManager.HitInfo stHit	= new BattleManager.HitInfo();
			stHit.iHitCard		= iTarget;
			stHit.iAttackType	= BattleManager.ATTACK_INCOMPATIBLE.NORMAL;

			if(RollPercent(scTarget.GetUnitInfo().iAvoid - scAttacker.GetUnitInfo().iAccuracy))
			{
				stHit.eDamageAnimationType = BattleManager.DAMAGE_ANIMATION_TYPE.AVOID;
			}
			else
			{
				float fPower = scAttacker.GetUnitInfo().iAttack;
				stHit.eDamageAnimationType = BattleManager.DAMAGE_ANIMATION_TYPE.NORMAL;
				if(RollPercent(scAttacker.GetUnitInfo().iAttackCrit))
				{
					fPower *= CRITICAL_RATE;
					stHit.eDamageAnimationType = BattleManager.DAMAGE_ANIMATION_TYPE.CRITICAL;
				}

				stHit.iAttackDmg = GetReducedDamage(fPower, scTarget.GetUnitInfo().fDefense, scAttacker.GetUnitInfo(), scTarget.GetUnitInfo());
				scTarget.SetDamageOnBattlePlayer(stHit.iAttackDmg);
			}
			stStory.HitCardList.Add(stHit);
		}

		ApplyPostOptionBuffer(stStory, BattleManager.ATTACKER_TYPE.UNIT);

		stStory.iMeAngerGage	= BattleManager.instance.AngerValueMe;
		stStory.iEnemyAngerGage	= BattleManager.instance.AngerValueEnemy;
		return stStory;
	}

	/// <summary>
	/// After a unit attack or an active skill, the attacker heals its leech share of the damage it
	/// dealt and takes each target's mirror share back, in that order, as the playback does.
	/// </summary>
	private void ApplyPostOptionBuffer(StoryInfo stStory, BattleManager.ATTACKER_TYPE eType)
	{
		CardAniObject	scAttacker	= m_listCard[stStory.iAttackCard];
		bool			bUnit		= (eType == BattleManager.ATTACKER_TYPE.UNIT);
		int				iVampire	= bUnit ? scAttacker.GetUnitInfo().stRunTimeOpEffect.iPysicalAttackVampireMultiHP : scAttacker.GetUnitInfo().stRunTimeOpEffect.iMagicAttackVampireMultiHP;
		int				iHealSum	= 0;
		int				iMirrorSum	= 0;

		List<KeyValuePair<int, int>> listDamage = new List<KeyValuePair<int, int>>();
		if(bUnit)
		{
			foreach(BattleManager.HitInfo stHit in stStory.HitCardList)
			{
				if(stHit.eDamageAnimationType != BattleManager.DAMAGE_ANIMATION_TYPE.AVOID)	listDamage.Add(new KeyValuePair<int, int>(stHit.iHitCard, stHit.iAttackDmg));
			}
		}
		else
		{
			foreach(ActiveSkillManager.ActiveSkillInfo stInfo in stStory.listActiveSkillInfo)
			{
				if(m_listCard[stInfo.iReceiveEffectCardIndex].GetCardForce() != scAttacker.GetCardForce())	listDamage.Add(new KeyValuePair<int, int>(stInfo.iReceiveEffectCardIndex, stInfo.iReceiveValue));
			}
		}

		foreach(KeyValuePair<int, int> pair in listDamage)
		{
			BattleManager.RunTimeOpEffectInfo stTargetOption = m_listCard[pair.Key].GetUnitInfo().stRunTimeOpEffect;
			int iMirror = bUnit ? stTargetOption.iPysicalAttackMirrorMultiDamage : stTargetOption.iMagicAtackMirrorMultiDamage;

			iHealSum	+= pair.Value * iVampire / 100;
			iMirrorSum	+= pair.Value * iMirror / 100;
		}

		if(iHealSum > 0)
		{
			BattleManager.PostBufferInfo stPost = new BattleManager.PostBufferInfo();
			stPost.iDeltaHp		= iHealSum;
			stPost.eOptionType	= bUnit ? ArmyBufferManager.OPTION_EFFECT_TYPE.ATTACK_VAMPIRE_MULTI_HP : ArmyBufferManager.OPTION_EFFECT_TYPE.ACTIVE_ATTACK_VAMPIRE_MULTI_HP;
			stStory.listPostOptionBuffer.Add(stPost);
			scAttacker.SetHealingOnBattlePlayer(iHealSum);
		}

		if(iMirrorSum > 0)
		{
			BattleManager.PostBufferInfo stPost = new BattleManager.PostBufferInfo();
			stPost.iDeltaHp		= iMirrorSum;
			stPost.eOptionType	= bUnit ? ArmyBufferManager.OPTION_EFFECT_TYPE.ATTACK_MIRROR_MULTI_HP : ArmyBufferManager.OPTION_EFFECT_TYPE.ACTIVE_ATTACK_MIRROR_MULTI_HP;
			stStory.listPostOptionBuffer.Add(stPost);
			scAttacker.SetDamageOnBattlePlayer(iMirrorSum);
		}
	}

	//=====================================================================================
	// 액티브 스킬

	/// <summary>
	/// Skill values come from the hero skill table: damage skills deal attack (physical) or spell
	/// times fParamFirst, the fixed-percent one fParamFirst percent of the target's max HP; leech
	/// skills heal the caster fParamSecond percent of that damage first. Heals give spell times
	/// fParamFirst, fParamFirst percent of max HP, or fParamFirst itself; ADD_HP raises the
	/// caster's max HP by fParamFirst percent and heals the gain. Defense and avoid skills add
	/// fParamFirst to the caster's side.
	/// </summary>
	private StoryInfo PlayActiveSkill(int iCardIndex, HeroSkillTable stSkill, int iRound)
	{
		CardAniObject				scCaster	= m_listCard[iCardIndex];
		BattleManager.BattleUnitInfo stCaster	= scCaster.GetUnitInfo();
		BattleManager.FORCE_STATE	eOwn		= scCaster.GetCardForce();
		BattleManager.FORCE_STATE	eOther		= GetOtherForce(eOwn);
		StoryInfo					stStory		= NewStoryInfo(BattleManager.ATTACKER_TYPE.UNIT_MAGIC, eOwn, iCardIndex, iRound);

		stStory.iActiveSkillId = stSkill.iID;

		ActiveSkillManager.ACTIVE_SKILL_TYPE eType = (ActiveSkillManager.ACTIVE_SKILL_TYPE)stSkill.iSkillType;
		switch(eType)
		{
		case ActiveSkillManager.ACTIVE_SKILL_TYPE.ADD_HP:
			{
				int iAddHP = (int)(scCaster.GetMaxHPValue * stSkill.fParamFirst / 100.0f);
				stStory.stActiveSkillOpenseInfo.iOpenseFirstValue	= scCaster.GetMaxHPValue + iAddHP;
				stStory.stActiveSkillOpenseInfo.iOpenseSecondValue	= iAddHP;
				scCaster.SetMaxHP(stStory.stActiveSkillOpenseInfo.iOpenseFirstValue);
				scCaster.SetHealingOnBattlePlayer(iAddHP);
			}
			break;

		case ActiveSkillManager.ACTIVE_SKILL_TYPE.PHYSICAL_DAMAGE:
		case ActiveSkillManager.ACTIVE_SKILL_TYPE.ADD_PHYSICAL_ATTACK:
		case ActiveSkillManager.ACTIVE_SKILL_TYPE.ADD_CRITICAL:
		case ActiveSkillManager.ACTIVE_SKILL_TYPE.MELEE_LEECH_ATTACK:
		case ActiveSkillManager.ACTIVE_SKILL_TYPE.FIXED_PER_DAMAGE:
		case ActiveSkillManager.ACTIVE_SKILL_TYPE.SPELL_DAMAGE:
		case ActiveSkillManager.ACTIVE_SKILL_TYPE.ADD_SPELL_ATTACK:
		case ActiveSkillManager.ACTIVE_SKILL_TYPE.SPELL_DAMAGE_ADD_HP:
		case ActiveSkillManager.ACTIVE_SKILL_TYPE.SPELL_DAMAGE_CHOICE:
			{
				bool bSingle = (eType == ActiveSkillManager.ACTIVE_SKILL_TYPE.MELEE_LEECH_ATTACK
								|| eType == ActiveSkillManager.ACTIVE_SKILL_TYPE.FIXED_PER_DAMAGE
								|| eType == ActiveSkillManager.ACTIVE_SKILL_TYPE.SPELL_DAMAGE_CHOICE);
				bool bSpell = (eType == ActiveSkillManager.ACTIVE_SKILL_TYPE.SPELL_DAMAGE
								|| eType == ActiveSkillManager.ACTIVE_SKILL_TYPE.ADD_SPELL_ATTACK
								|| eType == ActiveSkillManager.ACTIVE_SKILL_TYPE.SPELL_DAMAGE_ADD_HP
								|| eType == ActiveSkillManager.ACTIVE_SKILL_TYPE.SPELL_DAMAGE_CHOICE);

				int iTotalDamage = 0;
				foreach(int iTarget in GetDamageTargets(eOther, bSingle ? TARGET_TYPE_SINGLE : stSkill.iTargetType))
				{
					BattleManager.BattleUnitInfo stTarget = m_listCard[iTarget].GetUnitInfo();
					ActiveSkillManager.ActiveSkillInfo stInfo = new ActiveSkillManager.ActiveSkillInfo();
					stInfo.iReceiveEffectCardIndex = iTarget;

					if(eType == ActiveSkillManager.ACTIVE_SKILL_TYPE.FIXED_PER_DAMAGE)
					{
						stInfo.iReceiveValue = System.Math.Max(1, (int)(m_listCard[iTarget].GetMaxHPValue * stSkill.fParamFirst / 100.0f));
					}
					else if(bSpell)
					{
						stInfo.iReceiveValue = GetReducedDamage(stCaster.iSpell * stSkill.fParamFirst, stTarget.fMagicRes, stCaster, stTarget);
					}
					else
					{
						float fPower = stCaster.iAttack * stSkill.fParamFirst;
						stInfo.bCritical = (eType == ActiveSkillManager.ACTIVE_SKILL_TYPE.ADD_CRITICAL) || RollPercent(stCaster.iAttackCrit);
						if(stInfo.bCritical)	fPower *= CRITICAL_RATE;
						stInfo.iReceiveValue = GetReducedDamage(fPower, stTarget.fDefense, stCaster, stTarget);
					}

					iTotalDamage += stInfo.iReceiveValue;
					stStory.listActiveSkillInfo.Add(stInfo);
				}

				if(eType == ActiveSkillManager.ACTIVE_SKILL_TYPE.MELEE_LEECH_ATTACK || eType == ActiveSkillManager.ACTIVE_SKILL_TYPE.SPELL_DAMAGE_ADD_HP)
				{
					stStory.stActiveSkillOpenseInfo.iOpenseFirstValue = (int)(iTotalDamage * stSkill.fParamSecond / 100.0f);
					scCaster.SetHealingOnBattlePlayer(stStory.stActiveSkillOpenseInfo.iOpenseFirstValue);
				}

				foreach(ActiveSkillManager.ActiveSkillInfo stInfo in stStory.listActiveSkillInfo)
				{
					m_listCard[stInfo.iReceiveEffectCardIndex].SetDamageOnBattlePlayer(stInfo.iReceiveValue);
				}
			}
			break;

		case ActiveSkillManager.ACTIVE_SKILL_TYPE.HEAL:
		case ActiveSkillManager.ACTIVE_SKILL_TYPE.HEAL_CHOICE:
		case ActiveSkillManager.ACTIVE_SKILL_TYPE.PER_HEAL:
		case ActiveSkillManager.ACTIVE_SKILL_TYPE.FIXED_HEAL:
			{
				int iTargetType = (eType == ActiveSkillManager.ACTIVE_SKILL_TYPE.HEAL_CHOICE) ? TARGET_TYPE_SINGLE : stSkill.iTargetType;
				foreach(int iTarget in GetHealTargets(eOwn, iTargetType))
				{
					ActiveSkillManager.ActiveSkillInfo stInfo = new ActiveSkillManager.ActiveSkillInfo();
					stInfo.iReceiveEffectCardIndex = iTarget;

					if(eType == ActiveSkillManager.ACTIVE_SKILL_TYPE.PER_HEAL)			stInfo.iReceiveValue = (int)(m_listCard[iTarget].GetMaxHPValue * stSkill.fParamFirst / 100.0f);
					else if(eType == ActiveSkillManager.ACTIVE_SKILL_TYPE.FIXED_HEAL)	stInfo.iReceiveValue = (int)stSkill.fParamFirst;
					else																stInfo.iReceiveValue = (int)(stCaster.iSpell * stSkill.fParamFirst);

					m_listCard[iTarget].SetHealingOnBattlePlayer(stInfo.iReceiveValue);
					stStory.listActiveSkillInfo.Add(stInfo);
				}
			}
			break;

		case ActiveSkillManager.ACTIVE_SKILL_TYPE.ADD_DEFENSE:
		case ActiveSkillManager.ACTIVE_SKILL_TYPE.ADD_AVOID:
			foreach(int iTarget in GetLiveCards(eOwn))
			{
				ActiveSkillManager.ActiveSkillInfo stInfo = new ActiveSkillManager.ActiveSkillInfo();
				stInfo.iReceiveEffectCardIndex = iTarget;

				if(eType == ActiveSkillManager.ACTIVE_SKILL_TYPE.ADD_DEFENSE)	m_listCard[iTarget].GetUnitInfo().fDefense += stSkill.fParamFirst;
				else															m_listCard[iTarget].GetUnitInfo().iAvoid += (int)stSkill.fParamFirst;

				stStory.listActiveSkillInfo.Add(stInfo);
			}
			break;
		}

		ApplyPostOptionBuffer(stStory, BattleManager.ATTACKER_TYPE.UNIT_MAGIC);

		stStory.iMeAngerGage	= BattleManager.instance.AngerValueMe;
		stStory.iEnemyAngerGage	= BattleManager.instance.AngerValueEnemy;
		return stStory;
	}

	//=====================================================================================
	// 마법

	/// <summary>
	/// A side with a full gauge and a spell left casts it and its gauge empties. Spells go in slot
	/// order; after the last one the list starts again while the side has rotations (Permanence)
	/// left, as BattlePlayerManager counts them.
	/// </summary>
	private void CheckMagicTurn(TurnInfo stTurnInfo, BattleManager.FORCE_STATE eForce, int iRound)
	{
		bool	bMe			= (eForce == BattleManager.FORCE_STATE.ME);
		int		iAnger		= bMe ? BattleManager.instance.AngerValueMe : BattleManager.instance.AngerValueEnemy;
		List<SkillTreeUserManager.SkillDto> listMagic = bMe ? BattleManager.instance.GetListMeMagicInfo : BattleManager.instance.GetListEnemyMagicInfo;
		int		iUseCount	= bMe ? m_iMeMagicUseCount : m_iEnemyMagicUseCount;

		if(iAnger < MAX_ANGER || iUseCount >= listMagic.Count)	return;
		if(IsForceDefeated(eForce) || IsForceDefeated(GetOtherForce(eForce)))	return;

		SkillTreeUserManager.SkillDto stMagic = listMagic[iUseCount];

		iUseCount++;
		int iRotateMax	= bMe ? BattleManager.instance.GetMeMagicRotateCount : BattleManager.instance.GetEnemyMagicRotateCount;
		int iRotate		= bMe ? m_iMeMagicRotateCount : m_iEnemyMagicRotateCount;
		if(iUseCount >= listMagic.Count && iRotateMax > 0 && iRotateMax > iRotate)
		{
			iUseCount = 0;
			iRotate++;
		}

		if(bMe)
		{
			m_iMeMagicUseCount		= iUseCount;
			m_iMeMagicRotateCount	= iRotate;
			BattleManager.instance.AngerValueMe = 0;
			BattleManager.instance.GetStagePlayInfo().iMagicRunCount++;
		}
		else
		{
			m_iEnemyMagicUseCount	= iUseCount;
			m_iEnemyMagicRotateCount= iRotate;
			BattleManager.instance.AngerValueEnemy = 0;
		}

		stTurnInfo.TurnInfoList.Add(PlayMagic(stMagic, eForce, iRound));
	}

	/// <summary>
	/// Spell power is the skill's total param raised by the side's Up Spell percent. Attack spells
	/// deal it less magic resistance, heals give it, Shout of Patience raises max HP by that
	/// percent and heals the gain, Revival brings back a fallen card, Shout of Force raises attack
	/// and Rush of Force first strike of the caster's side by it (percent and points), Dark Cuffs
	/// takes it off the other side's first strike.
	/// </summary>
	private StoryInfo PlayMagic(SkillTreeUserManager.SkillDto stMagic, BattleManager.FORCE_STATE eForce, int iRound)
	{
		StoryInfo		stStory		= NewStoryInfo(BattleManager.ATTACKER_TYPE.MAGIC, eForce, -1, iRound);
		UserSkillTable	stTable		= TableManager.instance.GetUserSkillTableOnStaticId(stMagic.iStaticSkillId);
		bool			bMe			= (eForce == BattleManager.FORCE_STATE.ME);
		int				iUpSpell	= bMe ? BattleManager.instance.GetMeMagicUpSpellValue : BattleManager.instance.GetEnemyMagicUpSpellValue;
		int				iPower		= BattleManager.instance.GetUserSkillTotalParam(stMagic, stTable) * (100 + iUpSpell) / 100;
		BattleManager.FORCE_STATE eOther = GetOtherForce(eForce);

		stStory.iActiveSkillId = stMagic.iStaticSkillId;

		switch((BattleManager.MAGICSKILL_TYPE)stTable.iSkillTypeOptionlist)
		{
		case BattleManager.MAGICSKILL_TYPE.LIGHTNINGBOLT:
		case BattleManager.MAGICSKILL_TYPE.RAINROCK:
		case BattleManager.MAGICSKILL_TYPE.ICEBLADE:
		case BattleManager.MAGICSKILL_TYPE.SHOWEROFGALAXY:
		case BattleManager.MAGICSKILL_TYPE.METEOR:
			foreach(int iTarget in GetDamageTargets(eOther, stTable.iTargetType))
			{
				BattleManager.HitInfo stHit = NewMagicHit(iTarget, stTable, BattleManager.DAMAGE_ANIMATION_TYPE.MAGIC);
				stHit.iAttackDmg = System.Math.Max(1, (int)(iPower * 100.0f / (100.0f + System.Math.Max(0.0f, m_listCard[iTarget].GetUnitInfo().fMagicRes))));
				m_listCard[iTarget].SetDamageOnBattlePlayer(stHit.iAttackDmg);
				stStory.HitCardList.Add(stHit);
			}
			break;

		case BattleManager.MAGICSKILL_TYPE.HEALING:
		case BattleManager.MAGICSKILL_TYPE.GREATHEALING:
		case BattleManager.MAGICSKILL_TYPE.HOLYWATERFALL:
			foreach(int iTarget in GetHealTargets(eForce, stTable.iTargetType))
			{
				BattleManager.HitInfo stHit = NewMagicHit(iTarget, stTable, BattleManager.DAMAGE_ANIMATION_TYPE.BUF);
				stHit.iHealPower = iPower;
				m_listCard[iTarget].SetHealingOnBattlePlayer(stHit.iHealPower);
				stStory.HitCardList.Add(stHit);
			}
			break;

		case BattleManager.MAGICSKILL_TYPE.SHOUTOFPATIENCE:
			foreach(int iTarget in GetHealTargets(eForce, stTable.iTargetType))
			{
				CardAniObject			scTarget	= m_listCard[iTarget];
				BattleManager.HitInfo	stHit		= NewMagicHit(iTarget, stTable, BattleManager.DAMAGE_ANIMATION_TYPE.BUF);
				int						iAddHP		= scTarget.GetMaxHPValue * iPower / 100;

				stHit.stMagicBuffInfo.iSetMaxHP		= scTarget.GetMaxHPValue + iAddHP;
				stHit.stMagicBuffInfo.iDeltaHPValue	= iAddHP;
				scTarget.SetMaxHP(stHit.stMagicBuffInfo.iSetMaxHP);
				scTarget.SetHealingOnBattlePlayer(iAddHP);
				stStory.HitCardList.Add(stHit);
			}
			break;

		case BattleManager.MAGICSKILL_TYPE.REVIVAL:
			for(int i = 0; i < m_listCard.Count; i++)
			{
				if(m_listCard[i].GetCardForce() != eForce || m_listCard[i].GetDead() == false)	continue;

				stStory.HitCardList.Add(NewMagicHit(i, stTable, BattleManager.DAMAGE_ANIMATION_TYPE.BUF));
				m_listCard[i].RevialBattlePlayer();
				break;
			}
			break;

		case BattleManager.MAGICSKILL_TYPE.SHOUTOFFORCE:
		case BattleManager.MAGICSKILL_TYPE.RUSHOFFORCE:
			foreach(int iTarget in GetLiveCards(eForce))
			{
				BattleManager.BattleUnitInfo	stUnit	= m_listCard[iTarget].GetUnitInfo();
				BattleManager.HitInfo			stHit	= NewMagicHit(iTarget, stTable, BattleManager.DAMAGE_ANIMATION_TYPE.BUF);

				if((BattleManager.MAGICSKILL_TYPE)stTable.iSkillTypeOptionlist == BattleManager.MAGICSKILL_TYPE.SHOUTOFFORCE)
				{
					stHit.stMagicBuffInfo.iAttack = stUnit.iAttack * iPower / 100;
					stUnit.iAttack += stHit.stMagicBuffInfo.iAttack;
				}
				else
				{
					stHit.stMagicBuffInfo.iFirstStrike = iPower;
					stUnit.iFirstStrike += iPower;
				}
				stStory.HitCardList.Add(stHit);
			}
			break;

		case BattleManager.MAGICSKILL_TYPE.DARKCUFFS:
			foreach(int iTarget in GetDamageTargets(eOther, stTable.iTargetType))
			{
				BattleManager.HitInfo stHit = NewMagicHit(iTarget, stTable, BattleManager.DAMAGE_ANIMATION_TYPE.MAGIC);
				stHit.stMagicBuffInfo.iFirstStrike = -iPower;
				m_listCard[iTarget].GetUnitInfo().iFirstStrike -= iPower;
				stStory.HitCardList.Add(stHit);
			}
			break;
		}

		stStory.iMeAngerGage	= BattleManager.instance.AngerValueMe;
		stStory.iEnemyAngerGage	= BattleManager.instance.AngerValueEnemy;
		return stStory;
	}

	private BattleManager.HitInfo NewMagicHit(int iTarget, UserSkillTable stTable, BattleManager.DAMAGE_ANIMATION_TYPE eAnimation)
	{
		BattleManager.HitInfo stHit		= new BattleManager.HitInfo();
		stHit.iHitCard					= iTarget;
		stHit.iAttackType				= BattleManager.ATTACK_INCOMPATIBLE.NORMAL;
		stHit.eDamageAnimationType		= eAnimation;
		stHit.MagicTableInfo			= stTable;
		stHit.stMagicBuffInfo			= new BattleManager.MagicBuffInfo();
		stHit.stMagicBuffInfo.iSlotID	= m_listCard[iTarget].GetCardStaticSlotID();
		stHit.stMagicBuffInfo.iSkillPercent = stTable.iParam1;
		return stHit;
	}
}
