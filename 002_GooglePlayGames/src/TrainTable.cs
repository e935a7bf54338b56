/*
 * Plain record of eight public integer fields, with no logic or validation.
 */
using UnityEngine;
using JsonFx.Json;

public class TrainTable {
    public int iID;
    public int iMasteryType;
    public int iUnitMastery;
    public int iNextMasteryExp;
    public int iMasteryMinExp;
    public int iMasteryMaxExp;
    public int iMasteryGemCost;
    public int iMasteryCoinCost;

    /// <summary>
    /// Leaves every field at zero until a caller assigns it.
    /// </summary>
    public TrainTable() {
    }
}
