/// <summary>
/// One roll range of a user skill: a draw between iMinRate and iMaxRate gives iResult.
/// </summary>
public class UserSkillAddTable
{
	public int iID;
	public int iMinRate;
	public int iMaxRate;
	public int iResult;
};
