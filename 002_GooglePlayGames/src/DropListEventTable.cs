/// <summary>
/// One event drop row; rows are kept in file order and several may share iID. iDropID lists the
/// drops, ';'-separated.
/// </summary>
public class DropListEventTable
{
	public int iID;
	public int iMaxRate;
	public string iDropID;
};
