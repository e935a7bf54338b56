/// <summary>
/// Plain record pairing an int iID with a string szRewardID.
/// </summary>
public class TutorialRewardTable
{
	public int iID;
	public string szRewardID;
};
