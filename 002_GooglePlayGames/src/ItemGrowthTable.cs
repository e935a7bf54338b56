/*
 * Plain record of int fields with no methods; iMaterialSuccessRate starts as an empty list rather
 * than null.
 */
using System.Collections.Generic;

public class ItemGrowthTable
{
	public int iID;
	public int iEnchantCost;
	public int iJewelEnchantCost;
	public int iBasicupParam;
	public int iBonusFirstOption;
	public int iBonusSececondOption;
	public int iDoubleupGem;
	public List<int> iMaterialSuccessRate =new List<int>();
};
