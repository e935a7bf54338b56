/// <summary>
/// One farm crop: the coin it takes, the seconds it grows and the coin it gives.
/// </summary>
public class GrainTable
{
	public int iID;
	public int ImageIndex;
	public string szFileName;
	public string szName;
	public int iLevel;
	public int iProduceTime;
	public int iInvestCoin;
	public int iGetCoin;
	public int iNetIncome;
	public string ImageFile;
	public string szContent;
	public int iRelease;
};
