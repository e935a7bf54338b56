/*
 * Responds to a click by switching to the hero collection scene, but only while the game state is
 * NORMAL. The switch runs as a coroutine.
 */
using UnityEngine;
using System.Collections;

public class Collection_Controller : MonoBehaviour {

	private void OnClick(){
		if ( GameStateManager.instance.GetGameState() != GameStateManager.GAME_STATE.NORMAL )
			return;

		EnterHeroCollection ();
	}



	private void EnterHeroCollection(){
		this.StartCoroutine ("EnterHeroCollectionProcess");
	}

	private IEnumerator EnterHeroCollectionProcess(){
		SysComManager.instance.ViewDelayFrame("EnterHeroCollection()", false);
		// Yields so at least one frame passes after the delay view is requested and before the
		// scene loads.
		yield return new WaitForSeconds(0.001f);
		GameLoopManager.instance.SetGameState(GameLoopManager.INIT_STEP.HERO_COLLECTION);
		Application.LoadLevel((int)GameLoopManager.GAME_SCENE.COLLECTION);
	}
}
