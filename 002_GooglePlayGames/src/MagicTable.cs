/// <summary>
/// One magic (spell) row with its attributes and research cost.
/// </summary>
public class MagicTable
{
	/// <summary>
	/// Plain data with no logic: nothing here checks ranges or ties fields to one another. The
	/// id-like fields (iSummonID, iMagicTrainID, iMagicEffectID, iEffectCharID) are bare numbers.
	/// fHealPower is the only float, and bRelease is an int despite its prefix.
	/// </summary>
	public int iID;
	public string szFileName;
	public string szName;
	public string szMagicCategory;
	public int iMagicCategory;
	public int iType;
	public int iTypeParam;
	public int iLevel;
	public int iAffectRange;
	public int iAttackDmg;
	public float fHealPower;
	public string szSummonName;
	public int iSummonID;
	public int iSummonNum;
	public int iAttr_Attack;
	public int iAttr_FirstStrike;
	public int iAttr_Defense;
	public int iAttr_HP;
	public int iAttr_MagicRes;
	public int iAttr_Avoid;
	public int iAttr_AttackCrit;
	public int iUseCirclePower;
	public int iResearchCoin;
	public int iResearchTime;
	public int iMagicTargetType;
	public int iMagicTrainID;
	public int iMagicEffectID;
	public int iEffectCharID;
	public string szContent;
	public string szTooltip;
	public int bRelease;
};
