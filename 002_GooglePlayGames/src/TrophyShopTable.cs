/*
 * Describes one trophy-shop entry as plain public fields, with no logic or checks.
 */
using UnityEngine;

public class TrophyShopTable {
	public int iID;
	public string szItemName;
	public int iItemID;
	public int iTrophyPrice;
	public int iCategory;
	public string szType;
	public int iRelease;
}
