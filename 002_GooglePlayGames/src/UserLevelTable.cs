/// <summary>
/// One user level: the exp it needs and the caps it brings.
/// </summary>
public class UserLevelTable
{
	public int iLevel;
	public int iNeedExp;
	public int iGiftGemNum;
	public int iMaxEnergy;
	public int iComBDMax;
	public int iFarmMax;
	public int iManaCrystalMax;
	public int iUserskillPoint;
	public int iPopupMax;
	public int iShortCutType;
	public string szNoticeIconFile;
	public string szTip;
	public int iRelease;
};
