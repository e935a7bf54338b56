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
