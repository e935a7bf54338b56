/*
 * Plain record of one integer and two public string fields, with no logic or validation.
 */
using UnityEngine;
using JsonFx.Json;

public class EventNameTable {
    public int iID;
    public string szTitle;
    public string svName;

    public EventNameTable() {
    }
}
