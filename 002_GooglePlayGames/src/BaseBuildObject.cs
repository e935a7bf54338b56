using UnityEngine;

/// <summary>
/// One placed building of the town: its server record and table row, and for a producing building
/// the running production (start and end in command-time seconds).
/// </summary>
public class BaseBuildObject : MonoBehaviour
{
	protected BuildingManager.BuildingDto	m_stBuildingInfo = new BuildingManager.BuildingDto();
	protected BuildTable					m_stBuildTable;

	private GameObject	m_objProduceTimer;
	private UILabel		m_labProduceTime;

	/// <summary>
	/// Takes the server record and shows the building's name ("_name"); "Produce_Timer" is the
	/// mark that shows a running production's time left.
	/// </summary>
	public virtual void InitBuildObject(BuildingManager.BuildingDto stBuilding)
	{
		m_stBuildingInfo	= stBuilding;
		m_stBuildTable		= TableManager.instance.GetBuildTableOnStaticId(stBuilding.iStaticBuildingId);

		foreach(Transform transChild in GetComponentsInChildren<Transform>(true))
		{
			if(transChild.name == "_name")				transChild.GetComponent<UILabel>().text = m_stBuildTable.szName;
			if(transChild.name == "Produce_Timer")		m_objProduceTimer = transChild.gameObject;
			if(transChild.name == "_text_time")			m_labProduceTime = transChild.GetComponent<UILabel>();
		}
	}

	void Update()
	{
		if(m_objProduceTimer == null)	return;

		m_objProduceTimer.SetActive(GetProduceState());
		if(GetProduceState())
		{
			m_labProduceTime.text = Total_Scroll_Manager.instance.SetTime_String_Setting((int)(GetTotalTime() - GetPassTime()));
		}
	}

	public BuildTable GetBuildTableInfo()
	{
		return m_stBuildTable;
	}

	public BuildingManager.BuildingDto GetBuildingInfo()
	{
		return m_stBuildingInfo;
	}

	//=====================================================================================
	// 생산

	public bool GetProduceState()
	{
		return m_stBuildingInfo.iProduceStaticId > 0;
	}

	/// <summary>Seconds the running production takes in all.</summary>
	public float GetTotalTime()
	{
		return m_stBuildingInfo.iProduceEndTime - m_stBuildingInfo.iProduceStartTime;
	}

	/// <summary>Seconds of it gone by, at most the total.</summary>
	public float GetPassTime()
	{
		float fPass = UserManager.instance.GetCommandTime() - m_stBuildingInfo.iProduceStartTime;
		return Mathf.Clamp(fPass, 0.0f, GetTotalTime());
	}

	public bool GetProduceFinish()
	{
		return GetProduceState() && GetPassTime() >= GetTotalTime();
	}

	/// <summary>
	/// Starts producing from now; the server is told through BeginProducePacket.
	/// </summary>
	public void StartProduce(int iProduceStaticId, int iProduceNumber, int iProduceSecond)
	{
		long lNow = UserManager.instance.GetCommandTime();

		m_stBuildingInfo.iProduceStaticId	= iProduceStaticId;
		m_stBuildingInfo.iProduceNumber		= iProduceNumber;
		m_stBuildingInfo.iProduceStartTime	= lNow;
		m_stBuildingInfo.iProduceEndTime	= lNow + iProduceSecond;

		BeginProducePacket.instance.BeginProducePacketSendMessage(m_stBuildingInfo.iBuildingId, iProduceStaticId, iProduceNumber);
	}

	/// <summary>
	/// Finishes the running production now (paid with gems by the caller); the total time stays.
	/// </summary>
	public void AccelProduce()
	{
		long lNow	= UserManager.instance.GetCommandTime();
		long lLeft	= m_stBuildingInfo.iProduceEndTime - lNow;

		if(lLeft > 0)
		{
			m_stBuildingInfo.iProduceStartTime	-= lLeft;
			m_stBuildingInfo.iProduceEndTime	= lNow;
		}

		AccelProducePacket.instance.AccelProducePacketSendMessage(m_stBuildingInfo.iBuildingId);
	}

	/// <summary>
	/// Takes a finished production in; the reply of EndProducePacket brings the gains.
	/// </summary>
	public void EndProduce()
	{
		EndProducePacket.instance.EndProducePacketSendMessage(m_stBuildingInfo.iBuildingId);

		m_stBuildingInfo.iProduceStaticId	= 0;
		m_stBuildingInfo.iProduceNumber		= 0;
		m_stBuildingInfo.iProduceStartTime	= 0;
		m_stBuildingInfo.iProduceEndTime	= 0;
	}

	//=====================================================================================
	// 터치

	/// <summary>
	/// The building in hand is placed by a touch. A producing building offers to finish with gems
	/// until its time is up, then takes the production in; an idle one opens what it makes.
	/// </summary>
	public virtual void OnClick()
	{
		if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.BUILDING && BuildingManager.instance.GetBuildObject() == gameObject)
		{
			BuildingManager.instance.SetBuildEnd();
			return;
		}
		if(GameStateManager.instance.GetGameState() != GameStateManager.GAME_STATE.NORMAL)	return;

		if(m_stBuildTable.iBuildingType == WorldManager.BUILD_TYPE_ENCHANT)
		{
			ComeInEnchantItemPacket.instance.ComeInEnchantItemSendMessage(gameObject);
			return;
		}

		if(GetProduceState() == false)
		{
			OnClickIdle();
		}
		else if(GetProduceFinish())
		{
			EndProduce();
		}
		else if(GetUseGemMode() != Popup_UI_Controller.Popup_Mode_Style.POPUP_NORMAL)
		{
			Popup_UI_Controller.instance.Set_Popup_UseGem(GetUseGemMode(), gameObject);
		}
	}

	protected virtual void OnClickIdle()
	{
	}

	/// <summary>The popup that finishes this building's production with gems.</summary>
	protected virtual Popup_UI_Controller.Popup_Mode_Style GetUseGemMode()
	{
		return Popup_UI_Controller.Popup_Mode_Style.POPUP_NORMAL;
	}
}
