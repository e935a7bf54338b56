/// <summary>
/// Plain record of public fields with no methods. Drop lists are three ints numbered First to
/// Third. Stage options are three pairs of iStageOptionN with iOptionParamN, next to three
/// szStageStringN strings. iClearRewardID, iShowDroplist and iEnemyTip are strings.
/// </summary>
public class StageTowerTable
{
	public int iID;
	public int iNextID;
	public string szName;
	public int iStartScene;
	public int iLoseScene;
	public int iWinScene;
	public string iEnemyTip;
	public string szVSname;
	public int iWaveNum;
	public int iDroplistFirst;
	public int iDroplistSecond;
	public int iDroplistThird;
	public string szStageImage;
	public string szBgImage;
	public string iClearRewardID;
	public string iShowDroplist;
	public int iStageOption1;
	public int iOptionParam1;
	public int iStageOption2;
	public int iOptionParam2;
	public int iStageOption3;
	public int iOptionParam3;
	public int iStageLevel;
	public string szStageString1;
	public string szStageString2;
	public string szStageString3;
	public int bRelease;


	
	
};
