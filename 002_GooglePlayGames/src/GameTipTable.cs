/// <summary>
/// One loading tip; ids run from 1.
/// </summary>
public class GameTipTable
{
	public int iID;
	public string szTip;
};
