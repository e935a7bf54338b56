using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The story map over the town: entering it hides the town's buildings and shows a balloon on each
/// node opened so far; a node's stage list is then shown by the town UI for GetNodeNumber.
/// </summary>
public class StoryMapManager : MonoBehaviour
{
	public enum STORY_STAGE_TYPE
	{
		STORY_MODE,
		EVENT_MODE,
		HERO_MODE,
	}

	#region Singleton:StoryMapManager
	private static StoryMapManager s_Instance = null;
	public static StoryMapManager instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(StoryMapManager)) as StoryMapManager;
				if(s_Instance == null)
				{
					GameObject obj = new GameObject("StoryMapManager");
					s_Instance = obj.AddComponent(typeof(StoryMapManager)) as StoryMapManager;
				}
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	#endregion

	public GameObject	m_objStoryMap;
	public GameObject	m_objCamera;
	public UILabel		m_LabelGameTip;
	public GameObject	m_objStoryModeButton;
	public GameObject	m_objEventModeButton;
	public GameObject	m_objHeroModeButton;

	private STORY_STAGE_TYPE	m_eStoryStageType = STORY_STAGE_TYPE.STORY_MODE;
	private int					m_iNodeNumber = 1;
	private bool				m_bReBattle;
	private Vector3				m_v3TownCameraPos;
	private List<GameObject>	m_listBalloon = new List<GameObject>();
	private List<int>			m_listBalloonNode = new List<int>();

	void Awake()
	{
		m_v3TownCameraPos = m_objCamera.transform.localPosition;
		m_objStoryMap.SetActive(false);
	}

	public int GetNodeNumber()							{ return m_iNodeNumber; }
	public STORY_STAGE_TYPE GetStoryStageType()			{ return m_eStoryStageType; }
	public void SetStoryStageType(STORY_STAGE_TYPE eType)	{ m_eStoryStageType = eType; }

	/// <summary>
	/// Set before entering the map after a battle to open it on the node of that battle's stage.
	/// </summary>
	public bool ReBattleValue
	{
		get{ return m_bReBattle; }
		set{ m_bReBattle = value; }
	}

	/// <summary>
	/// Shows a tip from the game tip table, or hides it.
	/// </summary>
	public void SetGameTip(bool bView)
	{
		m_LabelGameTip.gameObject.SetActive(bView);
		if(bView)
		{
			m_LabelGameTip.text = TableManager.instance.GetGameTipString();
			LocalizeManager.instance.SetLaocalizeFont(m_LabelGameTip.gameObject);
		}
	}

	/// <summary>
	/// Marks the tab of the stage type shown.
	/// </summary>
	public void SetStoryButton(STORY_STAGE_TYPE eType)
	{
		m_objStoryModeButton.SetActive(eType == STORY_STAGE_TYPE.STORY_MODE);
		m_objEventModeButton.SetActive(eType == STORY_STAGE_TYPE.EVENT_MODE);
		m_objHeroModeButton.SetActive(eType == STORY_STAGE_TYPE.HERO_MODE);
	}

	/// <summary>
	/// Opens the map on the user's latest node, or after a rebattle on the node of the battle's
	/// stage; the town's buildings are hidden meanwhile.
	/// </summary>
	public void EnterStoryMapMode()
	{
		if(m_bReBattle)
		{
			m_bReBattle = false;
			m_iNodeNumber = TableManager.instance.GetStoryStageTableOnStaticId(BattleManager.instance.GetReStartBattleInfo().iStaticStageId).iNode;
		}
		else
		{
			m_iNodeNumber = System.Math.Max(1, UserManager.instance.GetNowNodeIdx());
		}

		m_objStoryMap.SetActive(true);
		BuildResourceManager.instance.m_objWorldBuild.SetActive(false);
		GameLoopManager.instance.SetViewStoryWorld(true);
		Game_Ui_Controller.instance.SetStoryBackBarView(true);

		CreateBalloon();
		SetStoryButton(m_eStoryStageType);
	}

	/// <summary>
	/// Opens the stage list of the node holding the stage, with that stage selected.
	/// </summary>
	public void EnterScenarioScrollSelected(STORY_STAGE_TYPE eType, int iStaticStageId)
	{
		SetStoryStageType(eType);
		SelectNode(TableManager.instance.GetStoryStageTableOnStaticId(iStaticStageId).iNode);
		StoryManager.instance.SelectStageNumber(iStaticStageId);
	}

	/// <summary>
	/// A balloon was touched: a node past the user's latest one is not open yet, any other opens
	/// its stage list.
	/// </summary>
	void OnClickBalloon(GameObject objNode)
	{
		int iNode = m_listBalloonNode[m_listBalloon.IndexOf(objNode)];
		if(iNode > GetLastOpenNode())
		{
			GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);
			Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.NOT_OPEN_STAGE_NODE, iNode);
			return;
		}
		SelectNode(iNode);
	}

	/// <summary>
	/// The tabs over the stage list: the story stages of the node shown, the event stages and the
	/// hero battles the server has opened.
	/// </summary>
	public void SelectStoryTab()
	{
		BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE;
		SetStoryStageType(STORY_STAGE_TYPE.STORY_MODE);
		SelectNode(m_iNodeNumber);
	}

	public void SelectEventTab()
	{
		BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT;
		SetStoryStageType(STORY_STAGE_TYPE.EVENT_MODE);
		SetStoryButton(m_eStoryStageType);
		GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_STORYMAP_SCROLL_MODE);
		StageEventPacket.instance.StageEventPacketSendMessage(true);
	}

	public void SelectHeroTab()
	{
		BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE;
		SetStoryStageType(STORY_STAGE_TYPE.HERO_MODE);
		SetStoryButton(m_eStoryStageType);
		GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_STORYMAP_SCROLL_MODE);
		Total_Scroll_Manager.instance.Destroy_Card();
		Total_Scroll_Manager.instance.Create_Hero_Stage_Scroll();
	}

	/// <summary>
	/// Opens the stage list of a node.
	/// </summary>
	public void SelectNode(int iNode)
	{
		m_iNodeNumber = iNode;

		GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_STORYMAP_SCROLL_MODE);
		SetStoryButton(m_eStoryStageType);
		Total_Scroll_Manager.instance.Destroy_Card();
		Total_Scroll_Manager.instance.Create_Story_Stage_Scroll(m_iNodeNumber, true, true);
	}

	public void ExitStoryMapMode()
	{
		m_objStoryMap.SetActive(false);
		Game_Ui_Controller.instance.SetStoryBackBarView(false);
		BuildResourceManager.instance.m_objWorldBuild.SetActive(true);
		CameraView();
	}

	/// <summary>
	/// Puts the camera back on the town.
	/// </summary>
	public void CameraView()
	{
		m_objCamera.transform.localPosition = m_v3TownCameraPos;
	}

	/// <summary>
	/// One balloon "Node_Balloon_N" on the map for each released node, a touch on it handled by
	/// OnClickBalloon; the ones past the user's latest node show their lock.
	/// </summary>
	private void CreateBalloon()
	{
		DestroyBalloon();

		GameObject objBalloon = Resources.Load("Prefab/StoryMap/Node_Balloon") as GameObject;
		int iLastNode = GetLastOpenNode();

		foreach(StoryNodeTable stNode in TableManager.instance.GetStoryNodeTableMap().Values)
		{
			if(stNode.bRelease != 1)	continue;

			GameObject objNode = Instantiate(objBalloon, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;
			objNode.name = "Node_Balloon_" + stNode.iID;
			objNode.transform.parent = m_objStoryMap.transform;
			objNode.transform.localPosition = objBalloon.transform.localPosition;
			objNode.transform.localScale = objBalloon.transform.localScale;

			foreach(Transform child in objNode.GetComponentsInChildren<Transform>(true))
			{
				if(child.name == "_name")	child.GetComponent<UILabel>().text = stNode.szNodeName;
				if(child.name == "lock")	child.gameObject.SetActive(stNode.iID > iLastNode);
			}

			UIButtonMessage button = objNode.AddComponent<UIButtonMessage>();
			button.target = gameObject;
			button.functionName = "OnClickBalloon";

			m_listBalloon.Add(objNode);
			m_listBalloonNode.Add(stNode.iID);
		}
	}

	/// <summary>
	/// The furthest node open: the user's latest one, or the node shown if that lies further.
	/// </summary>
	int GetLastOpenNode()
	{
		return System.Math.Max(m_iNodeNumber, UserManager.instance.GetNowNodeIdx());
	}

	public void DestroyBalloon()
	{
		foreach(GameObject objNode in m_listBalloon)
		{
			if(objNode)	Destroy(objNode);
		}
		m_listBalloon.Clear();
		m_listBalloonNode.Clear();
	}

	/// <summary>
	/// Building colliders take touches only while the story map is closed.
	/// </summary>
	public void Setting_Collider_ViewSetting()
	{
		bool bTownTouch = (m_objStoryMap.activeSelf == false);

		foreach(BoxCollider collider in BuildResourceManager.instance.m_objWorldBuild.GetComponentsInChildren<BoxCollider>(true))
		{
			collider.enabled = bTownTouch;
		}
	}
}
