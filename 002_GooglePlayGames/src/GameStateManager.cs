using UnityEngine;

/// <summary>
/// Which town screen or popup has the input: every screen sets its state when it opens and NORMAL
/// when it closes; the back button and the per-frame checks read it.
/// </summary>
public class GameStateManager : MonoBehaviour {
	#region Singleton:GameStateManager
	private static GameStateManager s_Instance=null;
	public static GameStateManager instance{get{
			if(GameStateManager.s_Instance==null){
				GameStateManager.s_Instance=FindObjectOfType(typeof(GameStateManager)) as GameStateManager;
				if (GameStateManager.s_Instance==null)
				{
					GameObject obj = new GameObject("GameStateManager");
					GameStateManager.s_Instance=obj.AddComponent(typeof(GameStateManager)) as GameStateManager;
				}
			}
			return GameStateManager.s_Instance;
		}}
	void OnApplicationQuit(){
		GameStateManager.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// NORMAL is the idle town, with no screen open; it is also the state a new game starts in.
	/// </summary>
	public enum GAME_STATE
	{
		NORMAL,
		VIEW_STORYMAP_SCROLL_MODE,
		NORMAL_POPUP,
		LOBBY_NOTICE,
		VIEW_POST,
		VIEW_FRIEND,
		VIEW_GAMBLE,
		VIEW_RANKING,
		VIEW_ITEMENCHANT,
		SUB_MENU,
		VIEW_BUILD_PRODUCE_SELECT,
		VIEW_HONOR_SHOP,
		VIEW_BATTLE_ARENA,
		VIEW_GOODS_PRODUCE_SELECT,
		VIEW_ARMY_PRODUCE_SELECT,
		VIEW_FARM_PRODUCE_SELECT,
		VIEW_FRIEND_ARENA_UNIT_SETTTING,
		VIEW_FRIEND_UNIT_SETTING,
		VIEW_FRIEND_BATTLE,
		VIEW_UNIT_UNIT_SETTING,
		VIEW_HERO_TOWER_SETTING,
		VIEW_SUB_HERO_TOWER_SETTING,
		VIEW_BATTLE_LOBBY_TOWER,
		VIEW_STORYMAP_MODE,
		MODIFY,
		VIEW_UPGRADE_CENTER,
		VIEW_SKILL_PRODUCE_SELECT,
		VIEW_ITEM_INVENTORY,
		VIEW_BATTLE_LOBBY,
		VIEW_ARMY_INVENTORY,
		LEVEL_UP,
		BUILDING,
		VIEW_OPTION,
		RESET_POPUP,
		PUSH_MODE,
		MAIN_MENU,
		HUB_POPUP_FRIEND_MODE,
		QUEST_BUY,
		VIEW_STORY_STAGE,
		VIEW_SECOND_HERO_ARENA_SETTING,
		VIEW_HERO_UNIT_SETTING,
		VIEW_HERO_ARENA_UNIT_SETTTING,
		BATTLE_USER_INFO,
		VIEW_BACK_GROUND,
		VIEW_POWER_UP,
		HUB_POPUP_CASH_MODE,
		QUEST_POPUP,
		VIEW_MAIN_GAME,
		// The main UI is the idle town: the hub login popup is built in it (Popup_UI_Controller.NoticePopup.cs).
		MAINUI = NORMAL,
	}

	GAME_STATE m_eGameState = GAME_STATE.NORMAL;
	GAME_STATE m_eBeforeGameState = GAME_STATE.NORMAL;

	/// <summary>
	/// Setting the state it already has keeps the earlier before-state.
	/// </summary>
	public void SetGameState(GAME_STATE eState)
	{
		if (eState == m_eGameState)
			return;

		m_eBeforeGameState = m_eGameState;
		m_eGameState = eState;
	}

	public GAME_STATE GetGameState()
	{
		return m_eGameState;
	}

	/// <summary>
	/// The state before the last change.
	/// </summary>
	public GAME_STATE GetBeforeGameState()
	{
		return m_eBeforeGameState;
	}
}
