/// <summary>
/// Promotion of hero iUnitID into iGrowthUnitID: the material units and their counts (iSlot and
/// iNum, ';'-separated) and the coin cost.
/// </summary>
public class HeroGrowthTable
{
	public int iUnitID;
	public string szUnitName;
	public string iSlot;
	public string iNum;
	public int iGrowthUnitID;
	public int iCost;
};
