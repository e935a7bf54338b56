/// <summary>
/// One drop row; rows are kept in file order and several may share iID. iDropID lists the drops,
/// ';'-separated: 'i' and an item id, or 'u' and a unit id.
/// </summary>
public class DropListTable
{
	public int iID;
	public int iMaxRate;
	public string iDropID;
};
