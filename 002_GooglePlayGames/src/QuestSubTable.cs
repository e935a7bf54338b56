/// <summary>
/// One sub quest (a quest bought from the quest board). iType names what iCount counts; iQuestPrice
/// is its coin price.
/// </summary>
public class QuestSubTable
{
	public int iID;
	public string szTitle;
	public int iLevel;
	public int iType;
	public string szType;
	public int iCount;
	public int iBuilding;
	public int iGrain;
	public int iUnit;
	public int iMagic;
	public int iStageID;
	public string iReward;
	public string szQuestIcon;
	public int iQuestPrice;
	public string szQuestContent;
	public int bRelease;
};
