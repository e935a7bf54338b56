/// <summary>
/// One arena row. iWarType picks the kind of battle; the Down/Top pairs bound the points a win or a
/// loss gives. GetArenaTableOnStaticID falls back to the row with iID 0.
/// </summary>
public class ArenaTable
{
	public int iID;
	public string szArenaName;
	public int iLv;
	public string szWarType;
	public int iWarType;
	public int iManaCost;
	public string szArenaImageMain;
	public string szArenaImageSub;
	public string szArenaBgImage;
	public int iTrophyWin;
	public int iTrophyLose;
	public int iTrophyStreak;
	public int iDownMatchPoint_Win;
	public int iTopMatchPoint_Win;
	public int iDownMatchPoint_Lose;
	public int iTopMatchPoint_Lose;
	public int iMatchPointStreak;
	public int iDownRankPointWin;
	public int iTopRankPointWin;
	public int iDownRankPointLose;
	public int iTopRankPointLose;
	public int iRankPointStreak;
	public int iOrderValue;
	public int bRelease;
};
