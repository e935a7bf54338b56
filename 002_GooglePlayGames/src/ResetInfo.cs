using UnityEngine;

/// <summary>
/// The account reset result popups: one for a reset done, one for a reset that failed. The type
/// of the popup last handed out is kept for its close button.
/// </summary>
public class ResetInfo : MonoBehaviour
{
	public enum RESETTYPE
	{
		SUCCESS,
		FIAL,
	}

	public GameObject m_ObjResetSuccess;
	public GameObject m_ObjResetFail;

	private RESETTYPE m_eResetType = RESETTYPE.FIAL;

	public GameObject GetResetPopupImg(RESETTYPE eType)
	{
		m_eResetType = eType;
		return (eType == RESETTYPE.SUCCESS) ? m_ObjResetSuccess : m_ObjResetFail;
	}

	public RESETTYPE GetResetType()
	{
		return m_eResetType;
	}
}
