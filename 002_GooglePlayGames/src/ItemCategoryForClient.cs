/// <summary>
/// iCategory of an equipment item: the main stat it carries, as ItemManager.GetItemMainStatue reads it.
/// </summary>
public enum ItemCategoryForClient
{
	OATK_AND_OMATK = 31,
	OMATK_AND_OATK = 32,
	DEFM_AND_DEFP = 33,
	AS_PLUS = 34,
	DEFP_AND_DEFM = 35,
}
