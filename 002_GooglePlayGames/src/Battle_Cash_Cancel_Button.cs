/*
 * Cancel in the battle cash popup ends the in-app flow, closes the gem shop and puts the back key
 * into the BATTLELOSE state.
 */
using UnityEngine;

public class Battle_Cash_Cancel_Button : MonoBehaviour 
{
	public void OnClick()
	{
		ModuleManager.instance.CallDRATADEXInAppEnd();
		
		WinLose_Controller.instance.Open_Gem_Shop( false );
		
		AndroidBackBtnManager.instance.SetAndroidBackState( AndroidBackBtnManager.ANDROIDBACKINDEX.BATTLELOSE );
	}

}
