/// <summary>
/// One map expansion step: the user level it needs and its coin and gem cost.
/// </summary>
public class MapCostTable
{
	public int iID;
	public int iExpansion;
	public int iMinimumUserLevel;
	public int iCoinCost;
	public int iGemCost;
	public int iSize;
	public string szImageFile;
};
