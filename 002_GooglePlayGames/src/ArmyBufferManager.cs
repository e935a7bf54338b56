using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Turns the option effects of a side (item options, set options, a tower stage's options) into
/// the stat bonus each card of that side's army gets. The leech and mirror options are run-time
/// effects that the cards take from the option list themselves, so they add no stat here.
/// </summary>
public class ArmyBufferManager : MonoBehaviour
{
	#region Singleton:ArmyBufferManager
	private static ArmyBufferManager s_Instance=null;
	public static ArmyBufferManager instance{get{
			if(ArmyBufferManager.s_Instance==null){
				ArmyBufferManager.s_Instance=FindObjectOfType(typeof(ArmyBufferManager)) as ArmyBufferManager;
				if (ArmyBufferManager.s_Instance==null)
				{
					GameObject obj = new GameObject("ArmyBufferManager");
					ArmyBufferManager.s_Instance=obj.AddComponent(typeof(ArmyBufferManager)) as ArmyBufferManager;
				}
			}
			return ArmyBufferManager.s_Instance;
		}}
	void OnApplicationQuit(){
		ArmyBufferManager.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// The option ids of tb_optionlist. The stat options raise one stat; GREAT_WARRIER raises
	/// attack by iParam01 while the army has at least iParam02 cards.
	/// </summary>
	public enum OPTION_EFFECT_TYPE
	{
		NONE							= 0,
		ADD_ATTACK						= 1,
		ADD_SPELL						= 2,
		ADD_DEFENSE						= 3,
		ADD_HP							= 4,
		ADD_FIRSTSTRIKE					= 5,
		ADD_ATTACKCRIT					= 6,
		ADD_AVOID						= 7,
		ADD_MAGICRES					= 8,
		ATTACK_VAMPIRE_MULTI_HP			= 9,	// % of normal attack damage healed
		ATTACK_MIRROR_MULTI_HP			= 10,	// % of normal attack damage sent back
		ACTIVE_ATTACK_VAMPIRE_MULTI_HP	= 11,	// the same for active skill damage
		ACTIVE_ATTACK_MIRROR_MULTI_HP	= 12,	// the same for active skill damage
		GREAT_WARRIER					= 13,
		ADD_ACCURACY					= 14,
	}

	/// <summary>
	/// Which cards an option reaches: heroes, troops (non-heroes) or both.
	/// </summary>
	public enum OPTION_APPLY_TYPE
	{
		ALL,
		HERO,
		UNIT,
	}

	public class OptionEffectInfo
	{
		public OPTION_EFFECT_TYPE	eOptionType;
		public int					iParam01;
		public int					iParam02;
		public OPTION_APPLY_TYPE	eApplyType;
		public int					iSetOptionIndex;	// set id for a set option, else 0
	}

	List<BattleUserManager.BattleUserInfo> m_listMeArmyBuffer = new List<BattleUserManager.BattleUserInfo>();
	List<BattleUserManager.BattleUserInfo> m_listEnemyArmyBuffer = new List<BattleUserManager.BattleUserInfo>();

	/// <summary>
	/// One stat bonus per unit of my army, in list order (= card slot).
	/// </summary>
	public void SetAllOptionEffectMe(List<OptionEffectInfo> listOptionEffect, List<ArmyManager.SendBattleUnitInfo> listArmyUnit)
	{
		m_listMeArmyBuffer = MakeArmyBuffer(listOptionEffect, listArmyUnit);
	}

	/// <summary>
	/// One stat bonus per enemy of the wave, in list order (card slot = my army count + index).
	/// In the tower the stage's options join the enemy's item options on every wave.
	/// </summary>
	public void SetAllOptionEffectEnemy(List<OptionEffectInfo> listOptionEffect, List<ArmyManager.SendBattleUnitInfo> listEnemyUnit, int iWaveCount)
	{
		List<OptionEffectInfo> listAllOption = new List<OptionEffectInfo>(listOptionEffect);
		if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_UNLIMITED_TOWER)
			listAllOption.AddRange(BattleManager.instance.GetStageStoryInfo().listAllOptionEffect);

		m_listEnemyArmyBuffer = MakeArmyBuffer(listAllOption, listEnemyUnit);
	}

	/// <summary>
	/// The stat bonus of the card in the slot, zero for a slot without one.
	/// </summary>
	public BattleUserManager.BattleUserInfo GetOptionEffectBuffer(BattleManager.FORCE_STATE eForce, int iSlotIndex)
	{
		List<BattleUserManager.BattleUserInfo> listBuffer = m_listMeArmyBuffer;
		int iIndex = iSlotIndex;
		if(eForce == BattleManager.FORCE_STATE.ENEMY)
		{
			listBuffer = m_listEnemyArmyBuffer;
			iIndex = iSlotIndex - m_listMeArmyBuffer.Count;
		}

		if(iIndex < 0 || iIndex >= listBuffer.Count)
			return new BattleUserManager.BattleUserInfo();
		return listBuffer[iIndex];
	}

	/// <summary>
	/// Adds the slot's option bonus to a card's battle values.
	/// </summary>
	public void AddOptionEffectBuffer(BattleManager.FORCE_STATE eForce, int iSlotIndex, BattleManager.BattleUnitInfo stUnitInfo)
	{
		BattleUserManager.BattleUserInfo stBuffer = GetOptionEffectBuffer(eForce, iSlotIndex);

		stUnitInfo.iAttack		+= (int)stBuffer.fAttack;
		stUnitInfo.iSpell		+= (int)stBuffer.fSpell;
		stUnitInfo.fDefense		+= stBuffer.fDefense;
		stUnitInfo.fHP			+= stBuffer.fHP;
		stUnitInfo.iFirstStrike	+= (int)stBuffer.fFirstStrike;
		stUnitInfo.fMagicRes	+= stBuffer.fMagicRes;
		stUnitInfo.iAvoid		+= (int)stBuffer.fAvoid;
		stUnitInfo.iAttackCrit	+= (int)stBuffer.fAttackCrit;
		stUnitInfo.iAccuracy	+= (int)stBuffer.fAccuracy;
	}

	List<BattleUserManager.BattleUserInfo> MakeArmyBuffer(List<OptionEffectInfo> listOptionEffect, List<ArmyManager.SendBattleUnitInfo> listArmyUnit)
	{
		List<BattleUserManager.BattleUserInfo> listBuffer = new List<BattleUserManager.BattleUserInfo>();

		foreach(ArmyManager.SendBattleUnitInfo stUnit in listArmyUnit)
		{
			UnitTable table = TableManager.instance.GetUnitTableOnStaticId(stUnit.unitInfo.iStaticUnitId, "ArmyBufferManager.MakeArmyBuffer");
			BattleUserManager.BattleUserInfo stBuffer = new BattleUserManager.BattleUserInfo();

			foreach(OptionEffectInfo stOption in listOptionEffect)
			{
				if(stOption.eApplyType == OPTION_APPLY_TYPE.HERO && table.bHero != 1)	continue;
				if(stOption.eApplyType == OPTION_APPLY_TYPE.UNIT && table.bHero == 1)	continue;

				AddOptionStat(stBuffer, stOption, table, stUnit.unitInfo, listArmyUnit.Count);
			}
			listBuffer.Add(stBuffer);
		}
		return listBuffer;
	}

	/// <summary>
	/// A stat option's param is a percent of the unit's own value (PERCENTAGE), a percent in
	/// hundredths (TENTHOUSAND) or a plain amount (INTEGER), as its tb_optionlist row says.
	/// </summary>
	void AddOptionStat(BattleUserManager.BattleUserInfo stBuffer, OptionEffectInfo stOption, UnitTable table, ArmyManager.UnitDto stUnitInfo, int iArmyCount)
	{
		int iOptionNum = TableManager.instance.GetOptionEffectTableStaticID((int)stOption.eOptionType).iOptionNum;

		switch(stOption.eOptionType)
		{
			case OPTION_EFFECT_TYPE.ADD_ATTACK:			stBuffer.fAttack		+= OptionValue(iOptionNum, table.iAttack + stUnitInfo.iUnitAddAtt, stOption.iParam01);		break;
			case OPTION_EFFECT_TYPE.ADD_SPELL:			stBuffer.fSpell			+= OptionValue(iOptionNum, table.iSpell + stUnitInfo.iUnitAddSpell, stOption.iParam01);	break;
			case OPTION_EFFECT_TYPE.ADD_DEFENSE:		stBuffer.fDefense		+= OptionValue(iOptionNum, table.iDefense, stOption.iParam01);								break;
			case OPTION_EFFECT_TYPE.ADD_HP:				stBuffer.fHP			+= OptionValue(iOptionNum, table.iHP + stUnitInfo.iUnitAddHp, stOption.iParam01);			break;
			case OPTION_EFFECT_TYPE.ADD_FIRSTSTRIKE:	stBuffer.fFirstStrike	+= OptionValue(iOptionNum, table.iFirstStrike + stUnitInfo.iUnitAddSpd, stOption.iParam01);	break;
			case OPTION_EFFECT_TYPE.ADD_MAGICRES:		stBuffer.fMagicRes		+= OptionValue(iOptionNum, table.iMagicRes, stOption.iParam01);							break;
			case OPTION_EFFECT_TYPE.ADD_AVOID:			stBuffer.fAvoid			+= OptionValue(iOptionNum, table.iAvoid, stOption.iParam01);								break;
			case OPTION_EFFECT_TYPE.ADD_ATTACKCRIT:		stBuffer.fAttackCrit	+= OptionValue(iOptionNum, table.iAttackCrit, stOption.iParam01);							break;
			case OPTION_EFFECT_TYPE.ADD_ACCURACY:		stBuffer.fAccuracy		+= OptionValue(iOptionNum, table.iAccuracy, stOption.iParam01);							break;
			case OPTION_EFFECT_TYPE.GREAT_WARRIER:
				if(iArmyCount >= stOption.iParam02)
					stBuffer.fAttack	+= OptionValue(iOptionNum, table.iAttack + stUnitInfo.iUnitAddAtt, stOption.iParam01);
				break;
		}
	}

	float OptionValue(int iOptionNum, int iBaseValue, int iParam)
	{
		switch((ItemEnchantManager.OPTION_TYPE)iOptionNum)
		{
			case ItemEnchantManager.OPTION_TYPE.PERCENTAGE:		return iBaseValue * iParam / 100f;
			case ItemEnchantManager.OPTION_TYPE.TENTHOUSAND:	return iBaseValue * iParam / 10000f;
		}
		return iParam;
	}
}
