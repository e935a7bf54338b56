/// <summary>
/// One story stage of node iNode; iDroplistID holds the iID of its drop list as text.
/// </summary>
public class StoryStageTable
{
	public int iID;
	public int iNextID;
	public int iZone;
	public string szTitle;
	public int iNode;
	public int iStartScene;
	public int iLoseScene;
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
	public int bRelease;
};
