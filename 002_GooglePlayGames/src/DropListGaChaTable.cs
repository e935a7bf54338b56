/// <summary>
/// One gacha drop row for a level and a gacha type. iDropID lists the drops, ';'-separated, and
/// iMaxRate is the row's weight.
/// </summary>
public class DropListGaChaTable
{
	public int iLV;
	public int iGachaType;
	public int iMaxRate;
	public string iDropID;
};
