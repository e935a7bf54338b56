/// <summary>
/// Mail text for one mail type: the title (iRewardTitle) and the body (iLogText, a format string).
/// </summary>
public class LogStringTable
{
	public int iLogType;
	public int iMsgType;
	public string iRewardTitle;
	public string iLogText;
	public int iRelease;
};
