/*
 * On click, and only while the game state is VIEW_BATTLE_ARENA, switches the state to PUSH_MODE;
 * clicks in any other state are ignored.
 */
using UnityEngine;

public class Battle_Arena_Controller : MonoBehaviour {
	
	private int Arena_ID;
	
	void OnClick () {
		if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BATTLE_ARENA){
			GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.PUSH_MODE);
			
			int level = Game_Ui_Controller.instance.GetLevel();
			int mana = Game_Ui_Controller.instance.GetMana();
			ArenaTable arenatable = TableManager.instance.GetArenaTableOnStaticID(Arena_ID);
		}
	}
	
	public void Set_Arena_ID(int ID){
		Arena_ID = ID;
	}
}
