/// <summary>
/// One item option. szOptionString is a format string for the option's two params.
/// </summary>
public class OptionEffectTable
{
	public int iID;
	public string szOtionkind;
	public string szOptionString;
	public int iOptionNum;
	public int iGrowthRate;
};
