/// <summary>
/// One class of the story stages' enemy camps, with its icon file and rate.
/// </summary>
public class ClassTable
{
	public int iID;
	public string szFilname;
	public string szClassName;
	public int iCalssNum;
	public float fClassRate;
};
