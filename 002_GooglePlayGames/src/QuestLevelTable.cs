/// <summary>
/// One level quest; iType names what iCount counts.
/// </summary>
public class QuestLevelTable
{
	public int iID;
	public string szTitle;
	public int iLevel;
	public int iNextQuest;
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
	public int iNpc;
	public string szNpcSay;
	public string szQuestContent;
	public int bRelease;
};
