using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The town tutorial. Its steps are the tutorial table rows of the running main quest
/// (iQuestStep = main quest id), in table order: each names the button to press (szButtonName),
/// the kind of press (iState = TUTORIAL_TYPE) and, if any, the building it concerns. A pointer
/// ("tutorial_point") sits on the town's button of the current step until that press comes.
/// </summary>
public class Tutorial : MonoBehaviour
{
	/// <summary>
	/// Kind of a tutorial press; the number is the table's iState.
	/// </summary>
	public enum TUTORIAL_TYPE
	{
		NONE	= 0,
		QUEST	= 1,
		BUILD	= 2,
		FARM	= 3,
		STORY	= 4,
		BATTLE	= 5,
		SKILL	= 6,
		SOLDIER	= 7,
	}

	#region Singleton:Tutorial
	private static Tutorial s_Instance = null;
	public static Tutorial instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(Tutorial)) as Tutorial;
				if(s_Instance == null)
				{
					GameObject obj = new GameObject("Tutorial");
					s_Instance = obj.AddComponent(typeof(Tutorial)) as Tutorial;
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

	void Awake()
	{
		DontDestroyOnLoad(this);
	}

	private int					m_iQuestId = -1;
	private int					m_iStep;
	private List<TutorialTable>	m_listStep = new List<TutorialTable>();
	private GameObject			m_objPoint;

	/// <summary>
	/// True while the running main quest has tutorial steps left.
	/// </summary>
	public bool Tutorial_Mode_Flag()
	{
		UpdateStepList();
		return m_iStep < m_listStep.Count;
	}

	/// <summary>
	/// Takes the main quest as it is now and puts the pointer on the current step's button.
	/// </summary>
	public void RefreshTutorialMode()
	{
		UpdateStepList();
		ShowPoint();
	}

	/// <summary>
	/// A press of the given kind (on the given building, for a step that names one) completes the
	/// current step. With bRefresh the quest state is read again first.
	/// </summary>
	public void Push_Button(TUTORIAL_TYPE eType, bool bRefresh = false, int iStaticNumber = 0)
	{
		if(Tutorial_Mode_Flag() == false)	return;

		TutorialTable stStep = m_listStep[m_iStep];
		if(stStep.iState != (int)eType)	return;
		if(stStep.iBuildingID != 0 && stStep.iBuildingID != iStaticNumber)	return;

		m_iStep++;

		if(bRefresh)
		{
			RefreshTutorialMode();
		}
		else
		{
			ShowPoint();
		}
	}

	private void UpdateStepList()
	{
		int iQuestId = QuestManager.instance.GetMainQuestInfo().iStaticQuestId;
		if(iQuestId == m_iQuestId)	return;

		m_iQuestId	= iQuestId;
		m_iStep		= 0;
		m_listStep.Clear();
		foreach(TutorialTable stRow in TableManager.instance.GetTutorialTableMap())
		{
			if(stRow.iQuestStep == iQuestId)	m_listStep.Add(stRow);
		}
	}

	private void ShowPoint()
	{
		if(m_objPoint)	Destroy(m_objPoint);
		m_objPoint = null;

		if(m_iStep >= m_listStep.Count)	return;

		foreach(Transform transChild in Game_Ui_Controller.instance.GetComponentsInChildren<Transform>())
		{
			if(transChild.name != m_listStep[m_iStep].szButtonName)	continue;

			GameObject objPoint = Resources.Load("Prefab/UI/tutorial_point") as GameObject;
			m_objPoint = Instantiate(objPoint, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;
			m_objPoint.transform.parent = transChild;
			m_objPoint.transform.localPosition = objPoint.transform.localPosition;
			m_objPoint.transform.localScale = objPoint.transform.localScale;
			break;
		}
	}
}
