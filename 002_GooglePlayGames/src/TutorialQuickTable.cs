/// <summary>
/// Plain record of int fields plus three string fields, szNPCFile, szNPCName and szTipText, without
/// methods.
/// </summary>
public class TutorialQuickTable
{
	public int iID;
	public int iCommand;
	public string szNPCFile;
	public string szNPCName;
	public int iTutorialStep;
	public int iGuidePosition;
	public int iNPCPosition;
	public int iPositionDown;
	public int iDelay;
	public int iTouchPosition;
	public string szTipText;
};
