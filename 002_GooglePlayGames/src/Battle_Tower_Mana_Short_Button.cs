/*
 * Hides WinLose_Controller's adventure popup frame on OnClick.
 */
using UnityEngine;

public class Battle_Tower_Mana_Short_Button : MonoBehaviour {

	void OnClick()
	{

		WinLose_Controller.instance.m_Adverture_Popup_Frame.SetActive(false);
	}
}
