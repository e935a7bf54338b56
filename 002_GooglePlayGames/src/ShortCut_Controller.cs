using UnityEngine;

/// <summary>
/// The shortcut of the level-up popup: the level reached may name a menu (tb_user_level
/// iShortCutType, a Game_Ui_Controller.SCROLL_TYPE, 0 for none); its "ShortCut" button then shows,
/// and a touch closes the popup and opens that menu.
/// </summary>
public class ShortCut_Controller : MonoBehaviour
{
	#region Singleton:ShortCut_Controller
	private static ShortCut_Controller s_Instance = null;
	public static ShortCut_Controller instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(ShortCut_Controller)) as ShortCut_Controller;
				if(s_Instance == null)
				{
					GameObject obj = new GameObject("ShortCut_Controller");
					s_Instance = obj.AddComponent(typeof(ShortCut_Controller)) as ShortCut_Controller;
				}
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	#endregion

	private GameObject	m_objLevelUpPopup;
	private int			m_iShortCutType;

	public void SetLevelUpPopup(GameObject objLevelUpPopup)
	{
		m_objLevelUpPopup = objLevelUpPopup;
	}

	/// <summary>
	/// iOldLevel is the level before the level-up, so its table row (index iOldLevel) is the new
	/// level's.
	/// </summary>
	public void ShowShortCutLevelUp(int iOldLevel)
	{
		m_iShortCutType = TableManager.instance.GetUserLevelTableList()[iOldLevel].iShortCutType;

		foreach(Transform transChild in m_objLevelUpPopup.GetComponentsInChildren<Transform>(true))
		{
			if(transChild.name == "ShortCut")
			{
				transChild.gameObject.SetActive(m_iShortCutType != 0);
			}
		}
	}

	public void InitShorCutType()
	{
		m_iShortCutType		= 0;
		m_objLevelUpPopup	= null;
	}

	/// <summary>
	/// Closes the popup as its back button does, then opens the menu.
	/// </summary>
	public void CallShortCutLevelUp()
	{
		int iShortCutType = m_iShortCutType;
		if(iShortCutType == 0 || m_objLevelUpPopup == null)	return;

		Level_Up_Back_Button scBack = m_objLevelUpPopup.GetComponentsInChildren<Level_Up_Back_Button>(true)[0];
		scBack.m_LevelUp_Back_Frame = m_objLevelUpPopup;
		scBack.OnClick();

		Game_Ui_Controller.instance.Set_Open_In_Menu_Bar(iShortCutType);
	}
}
