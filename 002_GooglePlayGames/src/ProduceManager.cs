using UnityEngine;

/// <summary>
/// Starts production in the building the player touched last: a crop in a farm, troops in a troop
/// building. The coin is taken by the caller.
/// </summary>
public class ProduceManager : MonoBehaviour
{
	#region Singleton:ProduceManager
	private static ProduceManager s_Instance = null;
	public static ProduceManager instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(ProduceManager)) as ProduceManager;
				if(s_Instance == null)
				{
					GameObject obj = new GameObject("ProduceManager");
					s_Instance = obj.AddComponent(typeof(ProduceManager)) as ProduceManager;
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

	private BaseBuildObject m_scSelectBuild;

	public void SetSelectBuildObject(BaseBuildObject scBuild)
	{
		m_scSelectBuild = scBuild;
	}

	public BaseBuildObject GetSelectBuildObject()
	{
		return m_scSelectBuild;
	}

	/// <summary>The crop grows for its tb_grain produce time.</summary>
	public void StartFarmSeeding(int iStaticGrainId)
	{
		GrainTable stGrain = TableManager.instance.GetGrainTableOnStaticId(iStaticGrainId);
		m_scSelectBuild.StartProduce(iStaticGrainId, 1, stGrain.iProduceTime);
	}

	/// <summary>Training takes the unit's produce time once per unit.</summary>
	public void StartArmySeeding(int iStaticUnitId, int iMakeCount)
	{
		UnitTable stUnit = TableManager.instance.GetUnitTableOnStaticId(iStaticUnitId, "ProduceManager.StartArmySeeding");
		m_scSelectBuild.StartProduce(iStaticUnitId, iMakeCount, stUnit.iProduceTime * iMakeCount);
	}
}
