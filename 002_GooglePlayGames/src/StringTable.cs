/// <summary>
/// Plain record pairing an int iID with a single string field.
/// </summary>
public class StringTable
{
	public int iID;
	public string szName_Kr;
};
