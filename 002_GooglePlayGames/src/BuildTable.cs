/*
 * One building table row; the town code loads its prefab, checks its build cost and times its
 * production from it.
 */
using System.Collections.Generic;

/// <summary>
/// One building row. listGenUnitInfo holds, sorted by unit id, the units the building can produce
/// and their counts.
/// </summary>
public class BuildTable
{
	public int iID;
	/// <summary>
	/// Loaded as Prefab/Building/ plus this name, once per building id, by BuildResourceManager.
	/// </summary>
	public string szFileName;
	public string szName;
	public int bMovable;
	public int iSize;
	public int iTapType;
	public int iBuildingType;
	public string szBuildingTypeName;
	public int iBuildLevel;
	public int iBuildMaxCount;
	public int iBuildCompleteStep;
	/// <summary>
	/// SetBuildEnd drops the building in hand and shows a shortage popup if the player's coin is
	/// below this or their gem is below iBuildGem.
	/// </summary>
	public int iBuildCoin;
	public int iBuildGem;
	public int iUpgradeLevel;
	public int iUpgradeBuildingID;
	public int iUpgradeCost;
	public int iUpgradeSecond;
	public int iUpgradeGem;
	public int bSellable;
	public int iSellCost;
	public int iGetCoin;
	public int iGetMana;
	/// <summary>
	/// BizObject starts a production of its own iID, count 1, with this as its time.
	/// </summary>
	public int iProduceTime;
	public int iCoolTime;
	public int iCoolCleanGem;
	public SortedList<int, int> listGenUnitInfo;
	public int iPH_Popul;
	public int iTC_UnitMinlevel;
	public int iTC_UnitMaxlevel;
	public int iDecoBonusExp;
	public int iOpenUnitID;
	public int iEvent;
	public int iSaleCost;
	public int bRelease;
	public string szContent;
};
