/// <summary>
/// One town tutorial step of main quest iQuestStep: the button to press, the kind of press (iState)
/// and the building it concerns.
/// </summary>
public class TutorialTable
{
	public int iID;
	public string szButtonName;
	public int iQuestStep;
	public int iState;
	public int iBuildingID;
	public int iBuildingType;
};
