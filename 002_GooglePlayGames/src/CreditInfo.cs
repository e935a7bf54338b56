using UnityEngine;

/// <summary>
/// The credits popup: its back button, and the option popup it was opened from.
/// </summary>
public class CreditInfo : MonoBehaviour
{
	public GameObject objBackBtn;

	private GameObject m_objOptionFrame;

	public void SetOptionFrame(GameObject obj)
	{
		m_objOptionFrame = obj;
	}
}
