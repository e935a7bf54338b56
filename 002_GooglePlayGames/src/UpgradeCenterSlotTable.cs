/// <summary>
/// One slot of the upgrade center: the level that opens it, its exp and gem cost.
/// </summary>
public class UpgradeCenterSlotTable
{
	public int iSlotID;
	public int iOpenSlotLv;
	public float iSlotExp;
	public float iSlotExpSum;
	public int iOpenSlotGem;
	public int iSlotNum;
};
