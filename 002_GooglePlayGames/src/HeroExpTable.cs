/// <summary>
/// Plain record made only of integer fields, with no methods or logic.
/// </summary>
public class HeroExpTable
{
	public int iType;
	public int iLV;
	public int iLVupEXP;
	public int iLVupEXPSum;
	public int iCost;
	public int iAddATT;
	public int iAddSpell;
	public int iAddHP;
	public int iAddSPD;
};
