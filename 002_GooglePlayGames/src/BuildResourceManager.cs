using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The town's building art: m_objWorldBuild is the root every placed building ("BaseBuild(Clone)")
/// hangs under; building views are loaded once per building id and kept.
/// </summary>
public class BuildResourceManager : MonoBehaviour
{
	#region Singleton:BuildResourceManager
	private static BuildResourceManager s_Instance = null;
	public static BuildResourceManager instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(BuildResourceManager)) as BuildResourceManager;
				if(s_Instance == null)
				{
					GameObject obj = new GameObject("BuildResourceManager");
					s_Instance = obj.AddComponent(typeof(BuildResourceManager)) as BuildResourceManager;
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

	public GameObject	m_objWorldBuild;

	private GameObject						r_objBaseBuild;
	private Dictionary<int, GameObject>		m_BuildResourceMap = new Dictionary<int, GameObject>();

	/// <summary>
	/// The frame every building is made from; it is named BaseBuild, so a placed one is
	/// "BaseBuild(Clone)".
	/// </summary>
	public GameObject GetBaseBuild()
	{
		if(!r_objBaseBuild)
		{
			r_objBaseBuild = Resources.Load("Prefab/Building/BaseBuild") as GameObject;
		}
		return r_objBaseBuild;
	}

	/// <summary>
	/// The building's own view, Prefab/Building/ and the table file name.
	/// </summary>
	public GameObject GetBuildResourceDynamic(int iStaticBuildId)
	{
		if(m_BuildResourceMap.ContainsKey(iStaticBuildId))
		{
			return m_BuildResourceMap[iStaticBuildId];
		}

		BuildTable	stTable = TableManager.instance.GetBuildTableOnStaticId(iStaticBuildId);
		GameObject	objBuild = Resources.Load("Prefab/Building/" + stTable.szFileName) as GameObject;
		m_BuildResourceMap.Add(iStaticBuildId, objBuild);

		return objBuild;
	}
}
