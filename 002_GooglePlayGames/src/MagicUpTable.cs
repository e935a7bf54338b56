/// <summary>
/// One magic mastery step with its cost.
/// </summary>
public class MagicUpTable
{
	public int iID;
	public int iMasteryType;
	public int iMagicMastery;
	public int iCost;
	public int iGem;
	public int iTime;
};
