/// <summary>
/// Codes of a reply's iErrorCode; 0 is success, as SysComManager.SYSTEM_ERROR.SERVER_SUCCESS.
/// </summary>
public class ErrorManager
{
	public enum ERROR_CODE
	{
		ERROR_CODE_NONE = 0,
	}
}
