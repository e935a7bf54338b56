/// <summary>
/// Game-wide values: gacha costs, hire points, battle scores and draws. The sheet holds one row.
/// </summary>
public class ManageTable
{
	public int iFriendshipPoint;
	public int iGiveHonorPointAlliance;
	public int iFriendshipGachaCost;
	public int iGemGachaCost;
	public int iStraightGachaCost;
	public string iCombineMultiple;
	public string iFriendGift;
	public int FriendHirePt;
	public int RandomHirePt;
	public int iSlotResetGem;
	public int iJewelOpenLevel;
	public int iMasteryDownLevel;
	public int iDownPercent;
	public int iScoreMagic;
	public int iScoreRound;
	public int iScoreLife;
	public int iScoreAlive;
	public float fScoreHeroCost;
	public int iStarScore1;
	public int iStarScore2;
	public int iStarScore3;
	public string fFirstDraw;
	public string fSecondDraw;
	public int iBonusDrawCost;
};
