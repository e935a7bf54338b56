/// <summary>
/// Plain record pairing an int iID with one string, szErrorMessage.
/// </summary>
public class SysteMessageTable
{
	public int iID;
	public string szErrorMessage;
};
