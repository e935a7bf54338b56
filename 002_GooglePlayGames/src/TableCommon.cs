/// <summary>
/// Values the table rows share.
/// </summary>
public class TableCommon
{
	/// <summary>
	/// What a gacha reward holds; the same codes as a reward's iRewardType (20 item, 21 unit).
	/// </summary>
	public enum TREASURECHEST_TYPE
	{
		ITEM = 20,
		UNIT = 21,
	}
}
