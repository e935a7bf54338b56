/// <summary>
/// Plain data record of public int and string fields, without any methods.
/// </summary>
public class CollectionTable
{
	public int iID;
	public string szName;
	public int iMenu;
	public string szType;
	public string iUnitID;
	public int iUnitCountMax;
	public string iReward;
	public int iComplete;
	public int iRelease;
};
