/// <summary>
/// The fields every item row shares.
/// </summary>
public class ItemTable
{
	public int iID;
	public string szName;
	public int iItemRank;
	public int iLevel;
};
