/*
 * Clears the reward box images and then hides the win result frame.
 */
using UnityEngine;

public class Battle_ReBattle_Button : MonoBehaviour 
{
	void OnClick()
	{
		WinLose_Controller.instance.Destroy_Box_Image();
		WinLose_Controller.instance.m_Result_Win_Frame.gameObject.SetActive ( false );
	}
}
