/*
 * Wraps a Java plugin object built on the Unity player's current activity and forwards each call
 * to the Java method with the same name, passing arguments through unchanged. The constructor must
 * finish before any other method is used, because every method goes through the stored Java
 * object.
 */
using UnityEngine;

public class DRATADEXTapjoyPlugin : DRATADEXTapjoyPluginInterface
{
    /// <summary>
    /// Java-side plugin instance. It is set once in the constructor and used by every call below.
    /// </summary>
    private AndroidJavaObject tapjoy;

    public DRATADEXTapjoyPlugin()
    {
        // Reads UnityPlayer.currentActivity so that the running activity can be passed as the Java
        // plugin's constructor argument. AndroidJavaClass works only on an Android runtime.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");

        tapjoy = new AndroidJavaObject("com.galrarex.tapjoy.plugin.TapjoyUnityPlugin", activity);
    }

    public override int getVersion()
    {
        string version = tapjoy.Call<string>("getVersion");

        return -1;
    }

    public override void setLog(bool isLog)
    {
        tapjoy.Call("setLog", isLog);
    }

    public override void setNotifier(string unityObjName, string unityFuncName)
    {
        // Hands a Unity object name and function name to the Java side. The call returns void, so
        // nothing comes back to C# here.
        tapjoy.Call("setNotifier", unityObjName, unityFuncName);
    }

    public override void setUserID(string userID)
    {
        tapjoy.Call("setUserID", userID);
    }

    public override void setVideo(bool isEnable)
    {
        tapjoy.Call("setVideo", isEnable);
    }

    public override void setActionID(string actionID)
    {
        tapjoy.Call("setActionID", actionID);
    }


    public override void setConnectInfo(string appID, string secretKey)
    {
        // Both values are passed to Java as given. Nothing is checked or stored on the C# side.
        tapjoy.Call("setConnectInfo", appID, secretKey);
    }

    public override void tapjoyConnect()
    {
        tapjoy.Call("tapjoyConnect");
    }

    public override void showOffers()
    {
        tapjoy.Call("showOffers");
    }

    public override void showOffersWithCurrencyID(string currencyID, bool enableCurrencySelector)
    {
        tapjoy.Call("showOffersWithCurrencyID", currencyID, enableCurrencySelector);
    }

    public override void getFeaturedApp()
    {
        tapjoy.Call("getFeaturedApp");
    }

    public override void getPoints()
    {
        // Returns nothing to C#, so no balance is available from this call itself.
        tapjoy.Call("getPoints");
    }

    public override void spendPoints(int pnt)
    {
        // The amount is passed as a plain int. No range or sign check is made before it reaches
        // Java.
        tapjoy.Call("spendPoints", pnt);
    }

    public override void awardPoints(int pnt)
    {
        tapjoy.Call("awardPoints", pnt);
    }

    public override void pause()
    {
        tapjoy.Call("pause");
    }

    public override void resume()
    {
        tapjoy.Call("resume");
    }
}
