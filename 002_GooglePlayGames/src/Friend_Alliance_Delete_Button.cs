/// <summary>
/// "Delete" of a friend's info popup: the info popup gives way to the question whether to end the
/// alliance; its OK removes the friend (PopupOK FRIEND_ALLIANCE_DELETE).
/// </summary>
public class Friend_Alliance_Delete_Button : Friend_Alliance_Add_Button
{
	protected override bool IsAdd()
	{
		return false;
	}
}
