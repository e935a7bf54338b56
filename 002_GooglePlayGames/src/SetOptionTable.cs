/// <summary>
/// One item set: the pieces it needs and the option it grants.
/// </summary>
public class SetOptionTable
{
	public int iID;
	public string szSetName;
	public int iSetNeedNum;
	public int iSetOption;
	public int iSetParam01;
	public int iSetParam02;
};
