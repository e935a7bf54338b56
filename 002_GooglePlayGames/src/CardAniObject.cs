using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One card on the battle field. It holds the unit's battle values, HP, slot and side, the damage it
/// took and its drop reward. In story-create mode (a bare card built only for BattleCreateManager's
/// computation) it keeps the numbers only; on the shown card it also plays the animations and effects.
/// </summary>
public class CardAniObject : MonoBehaviour
{
	/// <summary>
	/// Place of the card in its side's list. The first two are the front row, the others the back row.
	/// </summary>
	public enum SLOT_TYPE
	{
		FIRST_CHEF,
		SECOND_CHEF,
		FIRST_SOLDIER,
		SECOND_SOLDIER,
		THIRD_SOLDIER,
	}

	const float EFFECT_LIFE_TIME = 3.0f;

	public Animation	m_aniCard;
	public GameObject	m_objCardImage;
	public GameObject	m_objAttribute;
	public UILabel		m_LabelLevel;
	public UISlider		m_HPBar;
	public UILabel		m_LabelHP;
	public UISlider		m_FSProgressBar;

	private bool								m_bStoryCreateMode;
	private int									m_iSlotIndex;
	private SLOT_TYPE							m_eSlotType;
	private BattleManager.FORCE_STATE			m_eForce;
	private BattleManager.BattleUnitInfo		m_stUnitInfo = new BattleManager.BattleUnitInfo();
	private int									m_iUnitMastery;
	private bool								m_bMercenary;

	private int									m_iBaseUnitHP;
	private int									m_iMaxHP;
	private int									m_iNowHP;
	private int									m_iTotalDamage;
	private bool								m_bDead;

	private bool								m_bReward;
	private TreasureManager.RewardDto			m_stRewardInfo;
	private GameObject							m_objDropItem;
	private GameObject							m_objDeadCard;

	private int									m_iFirstAttackIndex;
	private float								m_fFSProgressTime;
	private bool								m_bFSProgressPause;
	private bool								m_bFSProgressUsed = true;

	void Update()
	{
		if(m_bStoryCreateMode || m_bFSProgressUsed || m_bFSProgressPause || m_FSProgressBar == null)	return;

		// Each card ahead in the round's order takes about one second of play, so card N's bar
		// fills over N + 1 seconds.
		m_fFSProgressTime += Time.deltaTime;
		m_FSProgressBar.sliderValue = Mathf.Clamp(m_fFSProgressTime / (m_iFirstAttackIndex + 1), 0.0f, 1.0f);
	}

	//=====================================================================================
	// 생성

	public void SetBattleStoryCreateMode()
	{
		m_bStoryCreateMode = true;
	}

	/// <summary>
	/// Takes the unit's table values plus its own bonuses. A hero card also takes the side's item
	/// values; the stat options come from ArmyBufferManager for the slot, and the leech and mirror
	/// options go to heroes (HERO), troops (UNIT) or every card (ALL).
	/// </summary>
	public void InitUnitInfoCreate(int iSlotIndex, ArmyManager.SendBattleUnitInfo stSendUnitInfo, BattleManager.FORCE_STATE eForce, BattleUserManager.BattleUserInfo stItemBuffer)
	{
		m_iSlotIndex	= iSlotIndex;
		m_eForce		= eForce;
		m_iUnitMastery	= stSendUnitInfo.unitInfo.iUnitMastery;
		m_bMercenary	= (eForce == BattleManager.FORCE_STATE.ME && stSendUnitInfo.lUserID != 0);

		UnitTable	tableInfo	= TableManager.instance.GetUnitTableOnStaticId(stSendUnitInfo.unitInfo.iStaticUnitId, "CardAniObject.InitUnitInfoCreate");

		m_stUnitInfo					= new BattleManager.BattleUnitInfo();
		m_stUnitInfo.iID				= tableInfo.iID;
		m_stUnitInfo.szFileName			= tableInfo.szFileName;
		m_stUnitInfo.szName				= tableInfo.szName;
		m_stUnitInfo.iLevel				= tableInfo.iLevel;
		m_stUnitInfo.iCategory			= tableInfo.iCategory;
		m_stUnitInfo.iSpeciesType		= tableInfo.iSpeciesType;
		m_stUnitInfo.szSpeciesType		= tableInfo.szSpeciesType;
		m_stUnitInfo.fAttHero			= tableInfo.fAttHero;
		m_stUnitInfo.iAttack			= tableInfo.iAttack + stSendUnitInfo.unitInfo.iUnitAddAtt;
		m_stUnitInfo.iSpell				= tableInfo.iSpell + stSendUnitInfo.unitInfo.iUnitAddSpell;
		m_stUnitInfo.fDefense			= tableInfo.iDefense;
		m_stUnitInfo.iFirstStrike		= tableInfo.iFirstStrike + stSendUnitInfo.unitInfo.iUnitAddSpd;
		m_stUnitInfo.fMagicRes			= tableInfo.iMagicRes;
		m_stUnitInfo.iAttackCrit		= tableInfo.iAttackCrit;
		m_stUnitInfo.iAccuracy			= tableInfo.iAccuracy;
		m_stUnitInfo.fHP				= tableInfo.iHP + stSendUnitInfo.unitInfo.iUnitAddHp;
		m_stUnitInfo.iAvoid				= tableInfo.iAvoid;
		m_stUnitInfo.iElasticity		= tableInfo.iElasticity;
		m_stUnitInfo.iPower				= tableInfo.iPower;
		m_stUnitInfo.iHero				= tableInfo.bHero;
		m_stUnitInfo.iPercent			= tableInfo.iPercent;
		m_stUnitInfo.iActiveSkill		= tableInfo.iActiveSkill;
		m_stUnitInfo.iHeroGrade			= tableInfo.iHeroGrade;

		m_iBaseUnitHP	= (int)m_stUnitInfo.fHP;

		if(stItemBuffer != null)
		{
			if(m_stUnitInfo.iHero == 1)
			{
				m_stUnitInfo.iAttack		+= (int)stItemBuffer.fAttack;
				m_stUnitInfo.iSpell			+= (int)stItemBuffer.fSpell;
				m_stUnitInfo.fDefense		+= stItemBuffer.fDefense;
				m_stUnitInfo.iFirstStrike	+= (int)stItemBuffer.fFirstStrike;
				m_stUnitInfo.fMagicRes		+= stItemBuffer.fMagicRes;
				m_stUnitInfo.iAttackCrit	+= (int)stItemBuffer.fAttackCrit;
				m_stUnitInfo.iAccuracy		+= (int)stItemBuffer.fAccuracy;
				m_stUnitInfo.fHP			+= stItemBuffer.fHP;
				m_stUnitInfo.iAvoid			+= (int)stItemBuffer.fAvoid;
				m_stUnitInfo.iElasticity	+= (int)stItemBuffer.fElasticity;
			}

			if(stItemBuffer.listOptionEffect != null)
			{
				foreach(ArmyBufferManager.OptionEffectInfo stOption in stItemBuffer.listOptionEffect)
				{
					if(stOption.eApplyType == ArmyBufferManager.OPTION_APPLY_TYPE.HERO && m_stUnitInfo.iHero != 1)	continue;
					if(stOption.eApplyType == ArmyBufferManager.OPTION_APPLY_TYPE.UNIT && m_stUnitInfo.iHero == 1)	continue;

					AddRunTimeOptionEffect(stOption);
				}
			}
		}

		ArmyBufferManager.instance.AddOptionEffectBuffer(eForce, iSlotIndex, m_stUnitInfo);

		m_iMaxHP		= (int)m_stUnitInfo.fHP;
		m_iNowHP		= m_iMaxHP;
		m_iTotalDamage	= 0;
		m_bDead			= false;

		if(m_bStoryCreateMode == false)
		{
			// BattlePlayerManager finds a shown card by this name ("MeCard" / "EnemyCard") and
			// removes the card's slot with it between waves.
			gameObject.name = (eForce == BattleManager.FORCE_STATE.ME ? "MeCard" : "EnemyCard") + iSlotIndex;
			SetCardHPInfo(0, false, BattleManager.ATTACK_INCOMPATIBLE.NORMAL);
		}
	}

	/// <summary>
	/// Leech and mirror options are percents of the damage dealt or taken, applied after each hit.
	/// </summary>
	private void AddRunTimeOptionEffect(ArmyBufferManager.OptionEffectInfo stOption)
	{
		switch(stOption.eOptionType)
		{
		case ArmyBufferManager.OPTION_EFFECT_TYPE.ATTACK_VAMPIRE_MULTI_HP:
			m_stUnitInfo.stRunTimeOpEffect.iPysicalAttackVampireMultiHP += stOption.iParam01;
			break;
		case ArmyBufferManager.OPTION_EFFECT_TYPE.ACTIVE_ATTACK_VAMPIRE_MULTI_HP:
			m_stUnitInfo.stRunTimeOpEffect.iMagicAttackVampireMultiHP += stOption.iParam01;
			break;
		case ArmyBufferManager.OPTION_EFFECT_TYPE.ATTACK_MIRROR_MULTI_HP:
			m_stUnitInfo.stRunTimeOpEffect.iPysicalAttackMirrorMultiDamage += stOption.iParam01;
			break;
		case ArmyBufferManager.OPTION_EFFECT_TYPE.ACTIVE_ATTACK_MIRROR_MULTI_HP:
			m_stUnitInfo.stRunTimeOpEffect.iMagicAtackMirrorMultiDamage += stOption.iParam01;
			break;
		}
	}

	public void SetSlotType(int iSlotPos)
	{
		m_eSlotType = (SLOT_TYPE)iSlotPos;
	}

	public SLOT_TYPE GetSlotType()
	{
		return m_eSlotType;
	}

	/// <summary>
	/// A card rebuilt for a later wave keeps the HP the unit had at the end of the last one; the
	/// HP it lacks counts as damage taken.
	/// </summary>
	public void ResetWaveCardInfoCreater(int iNowHP)
	{
		m_iNowHP		= Mathf.Clamp(iNowHP, 0, m_iMaxHP);
		m_iTotalDamage	= m_iMaxHP - m_iNowHP;
		m_bDead			= (m_iNowHP <= 0);
	}

	/// <summary>
	/// Gives a shown enemy card the state its twin had when the battle ended, for a revived fight.
	/// </summary>
	public void RestartEnemyCardInfoOnPlayer(CardAniObject scSaveCard)
	{
		m_iMaxHP		= scSaveCard.GetMaxHPValue;
		m_iNowHP		= scSaveCard.NowHPValue;
		m_iTotalDamage	= scSaveCard.GetTotalDamage();
		m_bDead			= scSaveCard.GetDead();

		SetCardHPInfo(0, false, BattleManager.ATTACK_INCOMPATIBLE.NORMAL);
		if(m_bDead)		ShowDeadCard();
	}

	//=====================================================================================
	// 정보

	public BattleManager.FORCE_STATE GetCardForce()		{ return m_eForce;			}
	public int GetCardStaticSlotID()					{ return m_iSlotIndex;		}
	public bool GetDead()								{ return m_bDead;			}
	public bool GetMercenaryFlag()						{ return m_bMercenary;		}
	public BattleManager.BattleUnitInfo GetUnitInfo()	{ return m_stUnitInfo;		}
	public int GetUintMastery()							{ return m_iUnitMastery;	}
	public int GetBaseUnitHP()							{ return m_iBaseUnitHP;		}
	public int GetTotalDamage()							{ return m_iTotalDamage;	}
	public void SetTotlaDamge(int iTotalDamage)			{ m_iTotalDamage = iTotalDamage; }

	public int NowHPValue
	{
		get{ return m_iNowHP; }
		set{ m_iNowHP = value; }
	}

	public int GetMaxHPValue
	{
		get{ return m_iMaxHP; }
	}

	public void SetMaxHP(int iMaxHP)
	{
		m_iMaxHP = iMaxHP;
	}

	//=====================================================================================
	// HP

	/// <summary>
	/// Takes the damage off the HP (not below 0) and adds it to the damage taken. A card at 0 HP is
	/// dead; a shown card then turns into the dead card and drops its reward.
	/// </summary>
	public void SetDamageOnBattlePlayer(int iDamage)
	{
		if(m_bDead || iDamage <= 0)	return;

		m_iTotalDamage	+= iDamage;
		m_iNowHP		-= iDamage;

		if(m_iNowHP <= 0)
		{
			m_iNowHP	= 0;
			m_bDead		= true;

			if(m_bStoryCreateMode == false)
			{
				ShowDeadCard();
				DropBattleRewardItem();
			}
		}
	}

	/// <summary>
	/// Heals a living card up to its max HP and returns what was really healed.
	/// </summary>
	public int SetHealingOnBattlePlayer(int iHealing)
	{
		if(m_bDead || iHealing <= 0)	return 0;

		return BattleManager.instance.AddRevisionTotalHP(iHealing, this);
	}

	/// <summary>
	/// Brings a dead card back with full HP.
	/// </summary>
	public void RevialBattlePlayer()
	{
		if(m_bDead == false)	return;

		m_bDead = false;
		int iRealHealing = BattleManager.instance.AddRevisionTotalHP(m_iMaxHP, this);

		if(m_bStoryCreateMode == false)
		{
			if(m_objDeadCard)	Destroy(m_objDeadCard);
			SetCardHPInfo(iRealHealing, false, BattleNumberDamage.BATTLE_NUMBER_TYPE.HEAL);
		}
	}

	/// <summary>
	/// Shows the HP and, for a change, its number: a damage number of the given kind, or a heal.
	/// </summary>
	public void SetCardHPInfo(int iValue, bool bDamage, BattleManager.ATTACK_INCOMPATIBLE eIncompatible)
	{
		if(m_bStoryCreateMode)	return;

		DrawHP();
		if(iValue == 0 && bDamage == false)	return;

		if(bDamage)
		{
			BattleNumberManager.instance.Battle_Number_Setting(GetCardPosition(), iValue, eIncompatible);
		}
		else
		{
			BattleNumberManager.instance.Battle_Number_Setting(GetCardPosition(), iValue, BattleNumberDamage.BATTLE_NUMBER_TYPE.HEAL);
		}
	}

	public void SetCardHPInfo(int iValue, bool bDamage, BattleNumberDamage.BATTLE_NUMBER_TYPE eNumberType)
	{
		if(m_bStoryCreateMode)	return;

		DrawHP();
		if(iValue == 0 && bDamage == false)	return;

		BattleNumberManager.instance.Battle_Number_Setting(GetCardPosition(), iValue, eNumberType);
	}

	private void DrawHP()
	{
		if(m_HPBar)		m_HPBar.sliderValue = (m_iMaxHP > 0) ? (float)m_iNowHP / (float)m_iMaxHP : 0.0f;
		if(m_LabelHP)	m_LabelHP.text = m_iNowHP.ToString();
	}

	private Vector3 GetCardPosition()
	{
		if(transform.parent != null)	return transform.parent.localPosition;
		return transform.localPosition;
	}

	private void ShowDeadCard()
	{
		if(m_objDeadCard)	return;

		GameObject objDead = BattlePlayerManager.instance.GetDeadCardImage();
		m_objDeadCard = Instantiate(objDead, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;
		m_objDeadCard.transform.parent = transform;
		m_objDeadCard.transform.localPosition = objDead.transform.localPosition;
		m_objDeadCard.transform.localScale = objDead.transform.localScale;
	}

	//=====================================================================================
	// 보상

	public void AddRewardInfo(bool bReward, TreasureManager.RewardDto stRewardInfo)
	{
		m_bReward		= bReward;
		m_stRewardInfo	= stRewardInfo;
	}

	/// <summary>
	/// A dead card with a reward leaves a box that is picked up by touch (tag "Money_Ani"); it
	/// carries the reward's coin, gem and mana.
	/// </summary>
	private void DropBattleRewardItem()
	{
		if(m_bReward == false || m_stRewardInfo == null || m_objDropItem)	return;

		GameObject objBox = Resources.Load("Prefab/Battle/Battle_Drop_Item") as GameObject;
		m_objDropItem = Instantiate(objBox, GetCardPosition(), Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;
		m_objDropItem.transform.parent = transform.parent;
		m_objDropItem.transform.localPosition = objBox.transform.localPosition;
		m_objDropItem.tag = "Money_Ani";

		BattleAniController scAni = m_objDropItem.GetComponent<BattleAniController>();
		if(scAni == null)	scAni = m_objDropItem.AddComponent<BattleAniController>();
		scAni.SetCoin(m_stRewardInfo.iCoin);
		scAni.SetGem(m_stRewardInfo.iGem);
		scAni.SetMana(m_stRewardInfo.iMana);

		if(m_objDropItem.GetComponent<BoxCollider>() == null)	m_objDropItem.AddComponent<BoxCollider>();

		// The wave reward bar counts the box (and, on a loss, the result lists it).
		WinLose_Controller.instance.Set_Middle_Setting(m_stRewardInfo);
	}

	public void Destroy_Battle_Drop_Item()
	{
		if(m_objDropItem)
		{
			Destroy(m_objDropItem);
			m_objDropItem = null;
		}
	}

	//=====================================================================================
	// 선공 게이지

	public void SetFistAttckProgressIndex(int iIndex)
	{
		m_iFirstAttackIndex	= iIndex;
		m_fFSProgressTime	= 0.0f;
		m_bFSProgressUsed	= false;
		if(m_FSProgressBar)	m_FSProgressBar.sliderValue = 0.0f;
	}

	public void UseFirstAttackProgrssBar()
	{
		m_bFSProgressUsed = true;
		if(m_FSProgressBar)	m_FSProgressBar.sliderValue = 1.0f;
	}

	public void PauseFSProgressBar()	{ m_bFSProgressPause = true;	}
	public void PlayFSProgressBar()		{ m_bFSProgressPause = false;	}

	//=====================================================================================
	// 이미지

	public void AddCardImage(int iStaticUnitId)
	{
		ArmyManager.instance.SetUnitImage(m_objCardImage.transform, iStaticUnitId);
	}

	/// <summary>
	/// Species icons are children named "N_Specise..." with N = species type - 1.
	/// </summary>
	public void AddCardAttributeImage(int iStaticUnitId, int iUnitMastery)
	{
		UnitTable	tableInfo = TableManager.instance.GetUnitTableOnStaticId(iStaticUnitId, "CardAniObject.AddCardAttributeImage");
		string		strSpecies = (tableInfo.iSpeciesType - 1) + "_Specise";

		foreach(Transform transChild in m_objAttribute.GetComponentsInChildren<Transform>(true))
		{
			if(transChild.name.Contains("_Specise"))
			{
				transChild.gameObject.SetActive(transChild.name.StartsWith(strSpecies));
			}
		}

		m_LabelLevel.text = "LV" + iUnitMastery;
	}

	//=====================================================================================
	// 애니메이션, 이펙트

	public void PlayAction(string strClipName)
	{
		if(m_bStoryCreateMode)	return;
		m_aniCard.Play(strClipName);
	}

	public void Play_Idle()						{ PlayAction("00_m_Idle");		}
	public void Play_Retreat()					{ PlayAction("30_m_Retreat");	}

	public void AttackAction(ArmyManager.UNIT_BATTLE_TYPE eBattleUnitType)
	{
		PlayAction("10_m_Attack_" + (int)eBattleUnitType);
	}

	public void HitAction(BattleManager.DAMAGE_ANIMATION_TYPE eDamageAnimationType)
	{
		if(eDamageAnimationType == BattleManager.DAMAGE_ANIMATION_TYPE.AVOID)
		{
			PlayAction("21_m_Avoid");
		}
		else
		{
			PlayAction("20_m_BeHit");
		}
	}

	public void AttackEffect(ArmyManager.UNIT_BATTLE_TYPE eBattleUnitType)
	{
		if(m_bStoryCreateMode)	return;
		AttachEffect(BattlePlayerManager.instance.GetEffectObject(BattleManager.EFFECT_ID.EFFECT_MOTIONBLUR) as GameObject);
	}

	/// <summary>
	/// The hit effect follows the attacker's kind (unit categories 1 to 3 are ground, range and air,
	/// in EFFECT_ID order); a critical or a miss adds its letters.
	/// </summary>
	public void HitEffect(BattleManager.DAMAGE_ANIMATION_TYPE eDamageAnimationType, ArmyManager.UNIT_BATTLE_TYPE eBattleUnitType)
	{
		if(m_bStoryCreateMode)	return;

		switch(eDamageAnimationType)
		{
		case BattleManager.DAMAGE_ANIMATION_TYPE.AVOID:
			AttachEffect(BattlePlayerManager.instance.GetEffectCharObject(BattleManager.EFFECT_CHAR_ID.MISS) as GameObject);
			break;
		case BattleManager.DAMAGE_ANIMATION_TYPE.CRITICAL:
			AttachEffect(BattlePlayerManager.instance.GetEffectObject(BattleManager.EFFECT_ID.CRITIACL_BEHIT) as GameObject);
			AttachEffect(BattlePlayerManager.instance.GetEffectCharObject(BattleManager.EFFECT_CHAR_ID.CRITICAL) as GameObject);
			break;
		default:
			int iEffect = (int)eBattleUnitType;
			if(iEffect < (int)BattleManager.EFFECT_ID.GROUND_BEHIT || iEffect > (int)BattleManager.EFFECT_ID.AIR_BEHIT)
			{
				iEffect = (int)BattleManager.EFFECT_ID.GROUND_BEHIT;
			}
			AttachEffect(BattlePlayerManager.instance.GetEffectObject((BattleManager.EFFECT_ID)iEffect) as GameObject);
			break;
		}
	}

	public void MagicEffect(string strEffectName)		{ PlaySkillEffcet(strEffectName); }
	public void PlayReadyEffect(string strEffectName)	{ PlaySkillEffcet(strEffectName); }

	public void PlaySkillEffcet(string strEffectName)
	{
		if(m_bStoryCreateMode || string.IsNullOrEmpty(strEffectName))	return;
		AttachEffect(BattlePlayerManager.instance.GetEffectMagicDynamic(strEffectName));
	}

	public void PlayCharEffect(string strEffectName)
	{
		if(m_bStoryCreateMode)	return;
		AttachEffect(Resources.Load("Prefab/Battle/3_EffectChar/" + strEffectName) as GameObject);
	}

	private void AttachEffect(GameObject objEffect)
	{
		GameObject objInstance = Instantiate(objEffect, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;
		objInstance.transform.parent = transform;
		objInstance.transform.localPosition = objEffect.transform.localPosition;
		objInstance.transform.localScale = objEffect.transform.localScale;

		Destroy(objInstance, EFFECT_LIFE_TIME);
	}
}
