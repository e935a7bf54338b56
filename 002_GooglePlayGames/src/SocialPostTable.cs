/// <summary>
/// Plain record of public fields with no methods; every uLink field and both text fields are
/// strings.
/// </summary>
public class SocialPostTable
{
	public int iID;
	public int iShareType;
	public int iShareStage;
	public string uLinkiOS;
	public string uLinkAndroid;
	public string uLinkTstore;
	public string uLinkOlleh;
	public string uLinkUplus;
	public string uLinkPicture;
	public string szDescription;
	public string szCaption;
	public int iRelease;
};
