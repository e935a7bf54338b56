/*
 * Keeps one Global_Ui_Controller alive across scenes, found or created on first access, that shows
 * and hides a delay box object. The box starts hidden in Awake, and both toggles do nothing while
 * m_ObjDelayBox is unassigned.
 */
using UnityEngine;

public class Global_Ui_Controller : MonoBehaviour {
	
	private static Global_Ui_Controller sInstance = null;
	
	public static Global_Ui_Controller instance
	{
		get 
		{
			if(sInstance == null)
			{
				sInstance = FindObjectOfType(typeof(Global_Ui_Controller)) as Global_Ui_Controller;
				if( sInstance == null )
				{
					GameObject obj = new GameObject("Global_Ui_Controller");
					sInstance = obj.AddComponent(typeof(Global_Ui_Controller)) as Global_Ui_Controller;
				}
			}
			return sInstance;
		}
	}
	
	void OnApplicationQuit()
	{
		sInstance = null;
	}
	
	void Awake()
	{
		DontDestroyOnLoad(this);
		if (m_ObjDelayBox != null)
			m_ObjDelayBox.SetActiveRecursively(false);
	}
	
	public GameObject m_ObjDelayBox;
	
	public void ViewDelayBox()
	{
		if (m_ObjDelayBox != null)
			m_ObjDelayBox.SetActiveRecursively(true);
	}
	public void HideDelayBox()
	{
		if (m_ObjDelayBox != null)
			m_ObjDelayBox.SetActiveRecursively(false);
	}
}
