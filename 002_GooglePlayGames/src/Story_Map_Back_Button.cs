/*
 * Leaves the story map for the town view: restores the bars, hides story map panels and balloons,
 * turns off the story world view, resets battle type and sets NORMAL.
 */
using UnityEngine;

public class Story_Map_Back_Button : MonoBehaviour {
	
	public void OnClick ()
	{
		// While a story is playing, the button does nothing.
		if( StoryManager.instance.GetStoryPlay() == true ){	return;	}
		AndroidBackBtnManager.instance.SetBtnIdxInit();
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		Game_Ui_Controller.instance.SetPushMenuBar(false);
		Game_Ui_Controller.instance.MainBar_Up_Button ();
		Game_Ui_Controller.instance.TopBar_Down_Button ();
		Game_Ui_Controller.instance.LMainBar_View ();

		// 스토리맵 퀘스트 생성된거 삭제		
		Total_Scroll_Manager.instance.Hide_Panel();
		StoryMapManager.instance.ExitStoryMapMode ();
		StoryMapManager.instance.DestroyBalloon ();
		StoryMapManager.instance.Setting_Collider_ViewSetting();
		GameLoopManager.instance.SetViewStoryWorld( false );
		
		// 배틀 타입을 리셋 시킨다.
		BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP;
		// With the battle type left at PVP, the stage-type checks in Menu_Bar_Back_Button no
		// longer send back presses to the story map.
		GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.NORMAL );
	}

}
