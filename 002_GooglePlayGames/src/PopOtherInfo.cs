using UnityEngine;

/// <summary>
/// The "other" popup frame, which holds one content group for each kind of popup; the groups
/// are handed out by index.
/// </summary>
public class PopOtherInfo : MonoBehaviour
{
	public enum PopOtherInfoIndex
	{
		OPTIONEXIT,
	}

	/// <summary>
	/// The group of the index (the game exit one is "Option_EXIT"), or null when the frame has none.
	/// </summary>
	public GameObject GetPopOtherGameObject(PopOtherInfoIndex eIndex)
	{
		string szName = string.Empty;
		switch (eIndex)
		{
			case PopOtherInfoIndex.OPTIONEXIT:	szName = "Option_EXIT";	break;
		}

		foreach (Transform child in GetComponentsInChildren<Transform>(true))
		{
			if (child.name == szName)
				return child.gameObject;
		}
		return null;
	}
}
