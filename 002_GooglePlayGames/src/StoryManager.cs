using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the story scenes (the talk lines of tb_scenario) over the town or a battle, and keeps the
/// story selections: the chosen stage and the event stages the server opened.
/// </summary>
public class StoryManager : MonoBehaviour
{
	#region Singleton:StoryManager
	private static StoryManager s_Instance=null;
	public static StoryManager instance{get{
			if(StoryManager.s_Instance==null){
				StoryManager.s_Instance=FindObjectOfType(typeof(StoryManager)) as StoryManager;
				if (StoryManager.s_Instance==null)
				{
					GameObject obj = new GameObject("StoryManager");
					StoryManager.s_Instance=obj.AddComponent(typeof(StoryManager)) as StoryManager;
				}
			}
			return StoryManager.s_Instance;
		}}
	void OnApplicationQuit(){
		StoryManager.s_Instance=null;
	}
	#endregion

	void Awake(){
		DontDestroyOnLoad(this);
		r_objStoryScene = Resources.Load("Prefab/UI/Story/Story_Scene") as GameObject;
	}

	/// <summary>
	/// The server's iStageStatus of the current story stage.
	/// </summary>
	public enum STAGE_STATE
	{
		NONE	= 0,
		BEGIN	= 1,	// the start scene has not been seen
		END		= 2,	// the end scene has been seen
	}

	/// <summary>
	/// What runs under the story: the town (the story restores its bars at the end and drives
	/// itself) or a battle (BattlePlayerManager drives the story).
	/// </summary>
	public enum BACKGROUND_GAMESTATE
	{
		GAME_NORMAL,
		GAME_BATTLE,
	}

	/// <summary>
	/// The player's story progress on the server.
	/// </summary>
	public class ScenarioDto
	{
		public int iStaticStageId;		// furthest story stage reached
		public int iStageStatus;		// STAGE_STATE of that stage
	}

	/// <summary>
	/// One event or hero-battle stage the server has opened.
	/// </summary>
	public class StageEventDto
	{
		public int iStaticStageEventId;
		public int iCategory;
		public string szTitle = string.Empty;
		public string iEnemyTip = string.Empty;		// "species;..." of the enemy
		public string szStageImage = string.Empty;
		public string szBgImage = string.Empty;
		public int iManaCost;
		public int iStageLevel;
	}

	/// <summary>
	/// One talk line of a scene. iEvent 1 opens the story summon after the line, 2 the first
	/// (start) summon.
	/// </summary>
	class ScenarioLine
	{
		public int iStep;
		public int iPosition;		// 1 left, 2 right
		public string szIllust;		// Prefab/Illust/<name>, empty for none
		public string szName;
		public string szTalk;
		public int iEvent;
	}

	const int SCENARIO_EVENT_STORY_GACHA = 1;
	const int SCENARIO_EVENT_START_GACHA = 2;

	Dictionary<int, List<ScenarioLine>> m_dicScenario = null;
	List<StageEventDto> m_listStageEvent = new List<StageEventDto>();

	BACKGROUND_GAMESTATE m_eBackGameState = BACKGROUND_GAMESTATE.GAME_NORMAL;
	int m_iSelectStageNumber = 0;

	bool m_bStoryPlay = false;
	bool m_bWaitEvent = false;
	List<ScenarioLine> m_listPlayLine = null;
	int m_iPlayLineIndex = 0;
	GameObject r_objStoryScene = null;
	GameObject m_objStoryScene = null;
	GameObject m_objIllust = null;

	//------------------------------------------------------------------
	// stage choice, event stages
	//------------------------------------------------------------------

	public void SelectStageNumber(int iStageNumber)
	{
		m_iSelectStageNumber = iStageNumber;
	}

	public int GetSelectStageNumber()
	{
		return m_iSelectStageNumber;
	}

	public void SetStageEventList(List<StageEventDto> listStageEvent)
	{
		m_listStageEvent = listStageEvent;
	}

	public List<StageEventDto> GetStageEventList()
	{
		return m_listStageEvent;
	}

	/// <summary>
	/// The opened event stage with this id, or null.
	/// </summary>
	public StageEventDto GetStageEventOnStaticId(int iStaticId)
	{
		foreach(StageEventDto stEvent in m_listStageEvent)
		{
			if(stEvent.iStaticStageEventId == iStaticId)
				return stEvent;
		}
		return null;
	}

	//------------------------------------------------------------------
	// story scenes
	//------------------------------------------------------------------

	public void SetBackGameState(BACKGROUND_GAMESTATE eState)
	{
		m_eBackGameState = eState;
	}

	public bool GetStoryPlay()
	{
		return m_bStoryPlay;
	}

	/// <summary>
	/// Starts scene iScene. A scene without lines plays nothing, so GetStoryPlay stays false.
	/// </summary>
	public void EnterStory(int iScene)
	{
		LoadScenario();
		if(m_dicScenario.ContainsKey(iScene) == false)
			return;

		m_listPlayLine = m_dicScenario[iScene];
		m_iPlayLineIndex = 0;
		m_bWaitEvent = false;
		m_bStoryPlay = true;
		AndroidBackBtnManager.instance.SetSenarioFlag(true);

		Transform transParent = (m_eBackGameState == BACKGROUND_GAMESTATE.GAME_BATTLE)
			? BattlePlayerManager.instance.m_BattleUIAnchor.transform
			: Ui_Link.instance.m_Popup_Frame.transform;
		m_objStoryScene = Instantiate(r_objStoryScene, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
		m_objStoryScene.transform.parent = transParent;
		m_objStoryScene.transform.localPosition = r_objStoryScene.transform.localPosition;
		m_objStoryScene.transform.localScale = r_objStoryScene.transform.localScale;

		ShowLine(m_listPlayLine[0]);
	}

	/// <summary>
	/// A touch moves the scene on: to the line's event if it has one, else to the next line; after
	/// the last line the scene ends. Nothing moves while an event runs.
	/// </summary>
	public void UpdateProcess()
	{
		if(m_bStoryPlay == false || m_bWaitEvent == true)
			return;
		if(Input.GetMouseButtonDown(0) == false)
			return;

		ScenarioLine stLine = m_listPlayLine[m_iPlayLineIndex];
		if(stLine.iEvent != 0 && m_eBackGameState == BACKGROUND_GAMESTATE.GAME_NORMAL)
		{
			m_bWaitEvent = true;
			m_objStoryScene.SetActive(false);
			if(stLine.iEvent == SCENARIO_EVENT_START_GACHA)
				GaChaManager.instance.Set_GaCha_Button(GaChaManager.GACHA_TYPE.GACHA_START_STORY_MODE);
			else
				GaChaManager.instance.Set_GaCha_Button(GaChaManager.GACHA_TYPE.GACHA_STORY_MODE);
			return;
		}

		NextLine();
	}

	/// <summary>
	/// The scene's event (a story summon) is over: the scene goes on with its next line.
	/// </summary>
	public void SetContineEvent()
	{
		if(m_bWaitEvent == false)
			return;

		m_bWaitEvent = false;
		m_objStoryScene.SetActive(true);
		NextLine();
	}

	void Update()
	{
		// In a battle BattlePlayerManager.LateUpdate drives the scene.
		if(m_eBackGameState == BACKGROUND_GAMESTATE.GAME_NORMAL)
			UpdateProcess();
	}

	void NextLine()
	{
		m_iPlayLineIndex++;
		if(m_iPlayLineIndex < m_listPlayLine.Count)
			ShowLine(m_listPlayLine[m_iPlayLineIndex]);
		else
			EndStory();
	}

	/// <summary>
	/// The speaker's side frame shows its illustration; the other side is hidden. The centre
	/// frame holds the name and the line, its balloon arrow pointing at the speaker.
	/// </summary>
	void ShowLine(ScenarioLine stLine)
	{
		if(m_objIllust != null)
			Destroy(m_objIllust);

		string szSide = (stLine.iPosition == 2) ? "Right_Frame" : "Left_Frame";
		foreach(Transform child in m_objStoryScene.GetComponentsInChildren<Transform>(true))
		{
			if(child.name == "Left_Frame" || child.name == "Right_Frame")
				child.gameObject.SetActive(child.name == szSide);
			if(child.name == "log_balloon_arrowL")
				child.gameObject.SetActive(stLine.iPosition != 2);
			if(child.name == "log_balloon_arrowR")
				child.gameObject.SetActive(stLine.iPosition == 2);
			if(child.name == "Name")
			{
				child.GetComponent<UILabel>().text = stLine.szName;
				LocalizeManager.instance.SetLaocalizeFont(child.gameObject);
			}
			if(child.name == "Story")
			{
				child.GetComponent<UILabel>().text = stLine.szTalk;
				LocalizeManager.instance.SetLaocalizeFont(child.gameObject);
			}
			if(child.name == "_img" && child.parent.name == szSide && string.IsNullOrEmpty(stLine.szIllust) == false)
			{
				GameObject objIllust = Resources.Load("Prefab/Illust/" + stLine.szIllust) as GameObject;
				m_objIllust = Instantiate(objIllust, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
				m_objIllust.transform.parent = child;
				m_objIllust.transform.localPosition = objIllust.transform.localPosition;
				m_objIllust.transform.localScale = objIllust.transform.localScale;
			}
		}
	}

	/// <summary>
	/// Over the town the bars the scene hid come back and the game returns to the normal state.
	/// </summary>
	void EndStory()
	{
		Destroy(m_objStoryScene);
		m_objStoryScene = null;
		m_objIllust = null;
		m_listPlayLine = null;
		m_bStoryPlay = false;
		AndroidBackBtnManager.instance.SetSenarioFlag(false);

		if(m_eBackGameState == BACKGROUND_GAMESTATE.GAME_NORMAL)
		{
			Ui_Link.instance.m_Top_Frame.gameObject.SetActive(true);
			Ui_Link.instance.m_UnderBar_Frame.gameObject.SetActive(true);
			Game_Ui_Controller.instance.SetBarView(true);
			Game_Ui_Controller.instance.SetPostBarView(true);
			Game_Ui_Controller.instance.TopBar_Down_Button();
			Game_Ui_Controller.instance.MainBar_Up_Button();
			Game_Ui_Controller.instance.LMainBar_View();
			GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);

			// The intro, played while the player stands before the first node, ends with the
			// player entering that node: the server starts the story at its first stage, so the
			// intro plays once.
			if(UserManager.instance.GetNowNodeIdx() == 0)
				EnterNodePacket.instance.EnterNodePacketSendMessage(GetFirstNode());
		}
	}

	/// <summary>
	/// The lowest released node of the story map.
	/// </summary>
	int GetFirstNode()
	{
		int iFirstNode = int.MaxValue;
		foreach(StoryNodeTable stNode in TableManager.instance.GetStoryNodeTableMap().Values)
		{
			if(stNode.bRelease == 1)
				iFirstNode = System.Math.Min(iFirstNode, stNode.iID);
		}
		return iFirstNode;
	}

	/// <summary>
	/// Reads tb_scenario once: scene id, step, position, illustration, name, line, event. Each
	/// scene's lines are kept in step order.
	/// </summary>
	void LoadScenario()
	{
		if(m_dicScenario != null)
			return;

		m_dicScenario = new Dictionary<int, List<ScenarioLine>>();
		TextAsset csv = TableManager.instance.TextAssetLoader("tb_scenario_csv_" + ValrefenModuleManager.instance.CallDRATADEXGetLanguage());
		string[,] grid = CSVManager.instance.SplitCsvGrid(csv.text);

		for(int iGridIndex = 0; iGridIndex < grid.GetUpperBound(1) - 1; iGridIndex++)
		{
			int iScene = System.Convert.ToInt32(grid[0, iGridIndex]);
			ScenarioLine stLine = new ScenarioLine();
			stLine.iStep = System.Convert.ToInt32(grid[1, iGridIndex]);
			stLine.iPosition = System.Convert.ToInt32(grid[2, iGridIndex]);
			stLine.szIllust = grid[3, iGridIndex];
			stLine.szName = grid[4, iGridIndex];
			stLine.szTalk = grid[5, iGridIndex];
			stLine.iEvent = System.Convert.ToInt32(grid[6, iGridIndex]);

			if(m_dicScenario.ContainsKey(iScene) == false)
				m_dicScenario.Add(iScene, new List<ScenarioLine>());
			m_dicScenario[iScene].Add(stLine);
		}

		foreach(List<ScenarioLine> listLine in m_dicScenario.Values)
		{
			listLine.Sort(delegate(ScenarioLine m1, ScenarioLine m2)
			{
				return m1.iStep.CompareTo(m2.iStep);
			});
		}
	}
}
