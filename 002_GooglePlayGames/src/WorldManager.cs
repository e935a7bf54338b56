using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The town's world: the map size from the expansion level, and one building object per building
/// the server sent in the full sync.
/// </summary>
public class WorldManager : MonoBehaviour
{
	#region Singleton:WorldManager
	private static WorldManager s_Instance = null;
	public static WorldManager instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(WorldManager)) as WorldManager;
				if(s_Instance == null)
				{
					GameObject obj = new GameObject("WorldManager");
					s_Instance = obj.AddComponent(typeof(WorldManager)) as WorldManager;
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

	/// <summary>Building types that run their own object (tb_build iBuildingType).</summary>
	public const int BUILD_TYPE_BUSINESS	= 3;
	public const int BUILD_TYPE_FARM		= 4;
	public const int BUILD_TYPE_ARMY		= 6;
	public const int BUILD_TYPE_MAGE_TOWER	= 11;
	public const int BUILD_TYPE_ENCHANT		= 14;

	public GameObject	m_objGround;

	private int					m_iMapLevel;
	private int					m_iMapSize;
	private List<GameObject>	m_listBuildObject = new List<GameObject>();

	/// <summary>
	/// Empties the world and sizes the map for the user's expansion count.
	/// </summary>
	public void Initialize()
	{
		foreach(GameObject objBuild in m_listBuildObject)
		{
			if(objBuild)	Destroy(objBuild);
		}
		m_listBuildObject.Clear();

		SetMapLevel(UserManager.instance.UserInfoValue.iUserExpansionCount);
	}

	public void LoadBuildingInfo()
	{
		foreach(BuildingManager.BuildingDto stBuilding in FullSyncPacket.instance.GetAllBuildigInfoList())
		{
			CreateBuildObject(stBuilding);
		}
	}

	/// <summary>
	/// Grows the map to the level the town UI has just counted up to.
	/// </summary>
	public void IncreaseMap()
	{
		SetMapLevel(Game_Ui_Controller.instance.GetMapExtendLevel());
	}

	private void SetMapLevel(int iLevel)
	{
		m_iMapLevel	= iLevel;
		m_iMapSize	= TableManager.instance.GetMapCostTableList()[iLevel].iSize;

		m_objGround.transform.localScale = new Vector3(m_iMapSize, m_iMapSize, 1.0f);
	}

	public int GetMapLevel()	{ return m_iMapLevel; }
	public int GetMapSize()		{ return m_iMapSize; }

	/// <summary>
	/// Places a building of the town under the world root.
	/// </summary>
	public GameObject CreateBuildObject(BuildingManager.BuildingDto stBuilding)
	{
		GameObject objBuild = CreateBuildObject(stBuilding, BuildResourceManager.instance.m_objWorldBuild.transform);
		m_listBuildObject.Add(objBuild);
		return objBuild;
	}

	/// <summary>
	/// Makes a "BaseBuild(Clone)" under the parent at the building's map place, with the building's
	/// view inside and the object for its kind (farm, business, army, mage tower). A building still
	/// in hand is kept out of the world root, so the caps count it only once.
	/// </summary>
	public GameObject CreateBuildObject(BuildingManager.BuildingDto stBuilding, Transform transParent)
	{
		GameObject	objBase		= BuildResourceManager.instance.GetBaseBuild();
		GameObject	objBuild	= Instantiate(objBase, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;

		objBuild.transform.parent			= transParent;
		objBuild.transform.localPosition	= new Vector3(stBuilding.iPosX, stBuilding.iPosY, 0.0f);
		objBuild.transform.localScale		= objBase.transform.localScale;

		GameObject	objView		= BuildResourceManager.instance.GetBuildResourceDynamic(stBuilding.iStaticBuildingId);
		GameObject	objImage	= Instantiate(objView, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;
		objImage.transform.parent			= objBuild.transform;
		objImage.transform.localPosition	= objView.transform.localPosition;
		objImage.transform.localScale		= objView.transform.localScale;

		BaseBuildObject scBuild;
		switch(TableManager.instance.GetBuildTableOnStaticId(stBuilding.iStaticBuildingId).iBuildingType)
		{
		case BUILD_TYPE_FARM:		scBuild = objBuild.AddComponent<FarmObject>();		break;
		case BUILD_TYPE_BUSINESS:	scBuild = objBuild.AddComponent<BizObject>();		break;
		case BUILD_TYPE_ARMY:		scBuild = objBuild.AddComponent<ArmyObject>();		break;
		case BUILD_TYPE_MAGE_TOWER:	scBuild = objBuild.AddComponent<MageTowerObject>();	break;
		default:					scBuild = objBuild.AddComponent<BaseBuildObject>();	break;
		}
		scBuild.InitBuildObject(stBuilding);

		return objBuild;
	}

	/// <summary>
	/// The first placed building of the type, or null.
	/// </summary>
	public GameObject GetBuildObjectOnType(int iBuildingType)
	{
		foreach(GameObject objBuild in m_listBuildObject)
		{
			if(objBuild && objBuild.GetComponent<BaseBuildObject>().GetBuildTableInfo().iBuildingType == iBuildingType)
			{
				return objBuild;
			}
		}
		return null;
	}
}
