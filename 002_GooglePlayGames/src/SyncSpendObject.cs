using UnityEngine;

/// <summary>
/// What a spend request uses up, as the server counts it.
/// </summary>
public class SyncSpendObject
{
	/// <summary>
	/// Kind of a material in UnitUpgradeManager.MaterialDto.iMaterialType (wire value). Jewels are
	/// sent as 4 by JewelEnchantManager.
	/// </summary>
	public enum MATERIAL_TYPE
	{
		MT_EQUIP = 3,
	}
}
