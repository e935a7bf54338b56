/// <summary>
/// Plain record of public fields with no methods. Start and end are each split into month and date
/// ints plus a string time field, and iEnemyTip and both droplist fields are strings too.
/// </summary>
public class EventTable
{
	public int iID;
	public string szTitle;
	public int iCategory;
	public int iEventType;
	public int iDay;
	public int iStartMonth;
	public int iStartDate;
	public string iStartTime;
	public int iEndMonth;
	public int iEndDate;
	public string iEndTime;
	public int iStartScene;
	public int iWinScene;
	public string iEnemyTip;
	public string szVSname;
	public int iWaveNum;
	public string iDroplistID;
	public string iDroplistNum;
	public string szStageImage;
	public string szBgImage;
	public int iRewardExp;
	public int iManaCost;
	public int iStageLevel;
	public int bRelease;
};
