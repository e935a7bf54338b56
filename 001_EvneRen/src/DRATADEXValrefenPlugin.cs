/*
 * Declares a device-information interface and an Android implementation that creates a Java plugin
 * object on the current Unity activity. Each getter returns the result of a Java method whose name
 * starts with CS_. Only getMacAddress changes the returned value, by stripping colons.
 */
using System;
using UnityEngine;

public abstract class DRATADEXValrefenInterface
{
    public abstract string getVersion();
    public abstract string getOSVersion();
    public abstract string getDeviceModel();
    public abstract string getMacAddress();
    public abstract int getLanguageCode();
}

public class DRATADEXValrefenPugin : DRATADEXValrefenInterface
{
    /// <summary>
    /// Created once in the constructor. Every getter calls through it.
    /// </summary>
    private AndroidJavaObject Valrefen;

    public DRATADEXValrefenPugin()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");

        Valrefen = new AndroidJavaObject("com.galrarex.Valrefen.ValrefenPlugin", activity);
    }

    public override string getVersion()
    {
        return Valrefen.Call<string>("CS_GetAppVersion");
    }

    public override string getOSVersion()
    {
        return Valrefen.Call<string>("CS_GetOSVersion");
    }

    public override string getDeviceModel()
    {
        return Valrefen.Call<string>("CS_GetDeviceModel");
    }

    public override string getMacAddress()
    {
        string uuid = Valrefen.Call<string>("CS_GetMacAddress");

        // Removes every colon, so "AA:BB:CC" becomes "AABBCC".
        return uuid.Replace(":", string.Empty);
    }

    public override int getLanguageCode()
    {
        // The int is returned exactly as the Java side supplies it. No mapping is applied here.
        return Valrefen.Call<int>("CS_GetLanguageCode");
    }
}
