/// <summary>
/// One unit (hero or troop) with its grade, stats, production values and hero skill.
/// </summary>
public class UnitTable
{
	public int iID;
	public string szFileName;
	public string szName;
	public int iLevel;
	public int iMaxLv;
	public int iHeroGrade;
	public int iHeroGradeMax;
	public int iHeroGrowth;
	public int iHeroExpType;
	public int iCategory;
	public int iSpeciesType;
	public string szSpeciesType;
	public int iBattleType;
	public float fAttHero;
	public int iAttack;
	public int iSpell;
	public int iDefense;
	public int iFirstStrike;
	public int iMagicRes;
	public int iAttackCrit;
	public int iAccuracy;
	public int iHP;
	public int iAvoid;
	public int iElasticity;
	public int iPower;
	public int iPowerMaxCount;
	public int iProduceCoin;
	public int iProduceTime;
	public int iSellCoin;
	public int iUnitExp;
	/// <summary>
	/// Held as an int, like bRelease, not as a bool.
	/// </summary>
	public int bHero;
	public int iPercent;
	public int iActiveSkill;
	public int iHeroSkill;
	public int iObjectType;
	public int iHeroSkillParam1;
	public int iHeroSkillParam2;
	/// <summary>
	/// Get_Reward_Box_Img uses this as a unit reward's box grade, clamped to 1 to 6. A value of 9
	/// picks Box_Reward_Close_6, and 0 picks Box_Reward_Close_1.
	/// </summary>
	public int iFrameColor;
	public int szUnitMap;
	public string szTooltip;
	public int bRelease;
};
