/*
 * Back button for the collection screen: offline it goes straight to the next scene; online it
 * shows the delay frame, clears unit images and requests a full sync back into town.
 */
using UnityEngine;

public class Collection_Back_Button : MonoBehaviour {
	
	public void OnClick ()
	{	
		if( SettingManager.instance.m_eSetNetState == SettingManager.NETWORK.OFF_LINE )
		{
	        GameLoopManager.instance.SetGameState(GameLoopManager.INIT_STEP.NEXTSCENE);
			return;
		}

		EnterTownProcess();	
	}
	
	
	void EnterTownProcess()
	{
        SysComManager.instance.ViewDelayFrame("HeroCollectionManager.EnterTownProcess()", false);
		
		// bugfix : 마을 나갈때 유닛 이미지 지워주기
		ArmyManager.instance.ClearUnitImage();

		GameLoopManager.instance.SetGameState(GameLoopManager.INIT_STEP.FULLSYNC_RECOME_TOWN);
	}
}
