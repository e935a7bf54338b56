/// <summary>
/// One birthstone per month and the reward it gives.
/// </summary>
public class BirthStoneTable
{
	public int iMonth;
	public string szFileName;
	public string szName;
	public int iGetNum;
	public int iRewardType;
	public int iRewardParam;
	public int iRelease;
};
