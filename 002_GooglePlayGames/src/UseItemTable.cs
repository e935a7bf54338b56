/// <summary>
/// One use item (potion, boost, material, jewel, ...); ids lie below
/// SettingManager.m_ItemCutNumber.
/// </summary>
public class UseItemTable : ItemTable
{
	public int iEventLevel;
	public int iCategory;
	public string szType;
	public int iType;
	public string szParam;
	public int iStack;
	public int bSellable;
	public int iSellCoin;
	public string szItemIcon;
	public int iRelease;
	public string szCashID;
	public int iJewelOption;
	public int iFirstParam01;
	public int iFirstparam02;
	public string szContent;
};
