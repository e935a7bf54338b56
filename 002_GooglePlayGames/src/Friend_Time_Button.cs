/*
 * Opens a popup showing the time left until a stored moment: it removes the previous popup card,
 * instantiates the Friend_Time prefab under this object, writes the remaining time into its
 * "_Label(Time)2" label and registers it with Ui_Link as the new popup card.
 */
using UnityEngine;

public class Friend_Time_Button : MonoBehaviour {

    long m_DelayTime;

	void OnClick()
	{
        Ui_Link.instance.Destroy_Popup_Card();

		GameObject Friend_PresentPrefab = Resources.Load("Prefab/UI/Friend/Friend_Time") as GameObject;
		GameObject objtime = Instantiate(Friend_PresentPrefab, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
		// Setting transform.parent keeps world coordinates, so the prefab's local position and
		// scale are reapplied after parenting.
		objtime.transform.parent = gameObject.transform;
		objtime.transform.localPosition = Friend_PresentPrefab.gameObject.transform.localPosition;
        objtime.transform.localScale = Friend_PresentPrefab.gameObject.transform.localScale;

        // Remaining time is clamped at 0, e.g. delay 500 at command time 800 gives -300, shown as
        // 0; the long is cast to int for formatting.
        long PresentDelayTime = m_DelayTime - UserManager.instance.GetCommandTime();
        if (PresentDelayTime < 0)
            PresentDelayTime = 0;
        Transform[] children = objtime.GetComponentsInChildren<Transform>();
        foreach (Transform child in children)
        {
            if (child.name == "_Label(Time)2")
            {
                child.GetComponent<UILabel>().text = Total_Scroll_Manager.instance.GetTime_HourMin_Setting((int)PresentDelayTime);
            }
        }


        Ui_Link.instance.Set_Popup_Card(objtime);
	}
    public void Friend_Delay_Time(long delay_time)
    {
        m_DelayTime = delay_time;
    }
}
