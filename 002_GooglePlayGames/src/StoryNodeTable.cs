/// <summary>
/// One node of the story map; its stages carry its iID in iNode.
/// </summary>
public class StoryNodeTable
{
	public int iID;
	public string szNodeName;
	public int iStartScene;
	public int iNodeImage;
	public int iStageNumber;
	public int bRelease;
};
