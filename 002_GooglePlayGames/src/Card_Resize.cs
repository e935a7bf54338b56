using UnityEngine;

/// <summary>
/// Frame of a card in a list. The card sits under the scale frame; the frame is what an info
/// popup hides (shrinks to near-zero scale) while a copy of the card rides the popup, and what
/// gets its size back when the popup closes.
/// </summary>
public class Card_Resize : MonoBehaviour
{
	/// <summary>
	/// The scale a card, or its frame, is shrunk to while its popup is open.
	/// </summary>
	public const float HIDDEN_SCALE = 0.0001f;

	public GameObject m_Scale_Frame;

	private GameObject m_Card_Frame = null;
	private Vector3 m_v3Scale = Vector3.one;

	/// <summary>
	/// The list has placed and sized the frame by now.
	/// </summary>
	void Start()
	{
		m_v3Scale = transform.localScale;
	}

	public GameObject GetScaleFrame()
	{
		return m_Scale_Frame;
	}

	public void SetCardFrame(GameObject obj)
	{
		m_Card_Frame = obj;
	}

	/// <summary>
	/// The card put under the scale frame; null until SetCardFrame.
	/// </summary>
	public GameObject GetCardFrame()
	{
		return m_Card_Frame;
	}

	/// <summary>
	/// Gives every card of the lists that was hidden for a popup its size back: a card frame its
	/// own scale, any other card or part of one the scale 1 the lists give them.
	/// </summary>
	public static void Show_Hidden_Cards()
	{
		foreach (GameObject objCard in Total_Scroll_Manager.instance.m_Card_Array)
		{
			if (objCard == null)
				continue;

			foreach (Transform trans in objCard.GetComponentsInChildren<Transform>(true))
			{
				if (trans.localScale.x != HIDDEN_SCALE)
					continue;

				Card_Resize Resize = trans.GetComponent<Card_Resize>();
				trans.localScale = (Resize != null) ? Resize.m_v3Scale : Vector3.one;
			}
		}
	}
}
