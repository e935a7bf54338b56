using UnityEngine;

/// <summary>
/// Placement of a new building in the town: SetBuildStart puts the chosen building in the player's
/// hand, the cancel calls drop it. BuildingDto is one placed building as the server sends it.
/// </summary>
public class BuildingManager : MonoBehaviour
{
	#region Singleton:BuildingManager
	private static BuildingManager s_Instance = null;
	public static BuildingManager instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(BuildingManager)) as BuildingManager;
				if(s_Instance == null)
				{
					GameObject obj = new GameObject("BuildingManager");
					s_Instance = obj.AddComponent(typeof(BuildingManager)) as BuildingManager;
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

	/// <summary>
	/// One placed building (full_synchronize building_list). Times are command times in seconds;
	/// a building that produces nothing has iProduceStaticId 0.
	/// </summary>
	public class BuildingDto
	{
		public long		iBuildingId;			// 건물 고유 번호
		public int		iStaticBuildingId;		// tb_build id
		public int		iPosX;					// 맵 위치
		public int		iPosY;
		public int		iProduceStaticId;		// 생산 중인 작물(tb_grain) 또는 유닛(tb_unit) id
		public int		iProduceNumber;			// 생산 수량
		public long		iProduceStartTime;		// 생산 시작 시간
		public long		iProduceEndTime;		// 생산 완료 시간
	}

	private int			m_iBuildStaticId;
	private GameObject	m_objBuildObject;

	public int GetBuildStaticId()
	{
		return m_iBuildStaticId;
	}

	/// <summary>
	/// Puts the building in hand at the map origin (under this manager, not the world root). The caps were checked by
	/// the popup (BuildingLevelMaxCheck); the town UI's Check* count the building in hand as placed, so they would drop the last one a cap allows.
	/// </summary>
	public void SetBuildStart(int iStaticBuildId)
	{
		SetBuildCancleNoCorsor();

		BuildingDto stBuilding = new BuildingDto();
		stBuilding.iStaticBuildingId = iStaticBuildId;

		m_iBuildStaticId	= iStaticBuildId;
		m_objBuildObject	= WorldManager.instance.CreateBuildObject(stBuilding, transform);
	}

	public GameObject GetBuildObject()
	{
		return m_objBuildObject;
	}

	/// <summary>
	/// A touch on the building in hand places it where it stands: short of its coin or gem cost,
	/// it is dropped and the shortage popup shows; else the server is asked to build it
	/// (BuildPacket, whose reply puts it in the world).
	/// </summary>
	public void SetBuildEnd()
	{
		BuildTable stTable = TableManager.instance.GetBuildTableOnStaticId(m_iBuildStaticId);

		if(Game_Ui_Controller.instance.GetCoin() < stTable.iBuildCoin || Game_Ui_Controller.instance.GetGem() < stTable.iBuildGem)
		{
			SetBuildCancle();
			GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);
			Popup_UI_Controller.instance.Set_Popup_Normal(Game_Ui_Controller.instance.GetCoin() < stTable.iBuildCoin ? Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE : Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE, 0);
			return;
		}

		Vector3 v3Pos = m_objBuildObject.transform.localPosition;
		BuildPacket.instance.BuildPacketSendMessage(m_iBuildStaticId, (int)v3Pos.x, (int)v3Pos.y);
	}

	/// <summary>
	/// Drops the building in hand, back to the normal town screen.
	/// </summary>
	public void SetBuildCancle()
	{
		SetBuildCancleNoCorsor();

		Game_Ui_Controller.instance.MainBar_Up_Button();
		Game_Ui_Controller.instance.TopBar_Down_Button();
		Game_Ui_Controller.instance.LMainBar_View();
		GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
	}

	/// <summary>
	/// Drops the building in hand only; the caller puts the screen back.
	/// </summary>
	public void SetBuildCancleNoCorsor()
	{
		if(m_objBuildObject)
		{
			Destroy(m_objBuildObject);
		}
		m_objBuildObject	= null;
		m_iBuildStaticId	= 0;
	}
}
