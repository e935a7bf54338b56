/// <summary>
/// One user skill of the skill tree, with its open condition and cost.
/// </summary>
public class UserSkillTable
{
	public int iID;
	public string szFilename;
	public string szEffectname;
	public string iNamekor;
	public int iUICategory;
	public int iSkillType;
	public int iSkillTypeOptionlist;
	public int iObjectType;
	public int iBaseSpell;
	public int iParam1;
	public int iTargetType;
	public int iOpenConditionPoint;
	public int iOpenConditionSkillID;
	public int iAddType;
	public int iCostFP;
	public int iCostGem;
	public int iAddIntType;
	public int iAddMax;
	public int bRelease;
};
