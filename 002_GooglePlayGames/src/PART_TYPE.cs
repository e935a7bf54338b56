/// <summary>
/// Item grades, as iItemRank holds them (1 to 6).
/// </summary>
public enum PART_TYPE
{
	GRADE04 = 4,
}
