/*
 * Declares the operations a platform plugin must provide on top of the common plugin base, plus
 * paired integer codes for those operations.
 */
using UnityEngine;

public abstract class DRATADEXTapjoyPluginInterface : DRATADEXCommonPluginInterface
{
    /// <summary>
    /// Operation codes count up from 1. TAPJOY_CLOSE (5) has no failure partner.
    /// </summary>
    public const int TAPJOY_GETPOINTS = 1;
    public const int TAPJOY_FEATUREDAPP = 2;
    public const int TAPJOY_SPENDPOINTS = 3;
    public const int TAPJOY_AWARDPOINTS = 4;
    public const int TAPJOY_CLOSE = 5;

    /// <summary>
    /// Each failure code is the negation of its operation code. For example, TAPJOY_SPENDPOINTS 3
    /// pairs with TAPJOY_SPENDPOINTS_FAILED -3, so the sign tells the two apart and Math.Abs gives
    /// the operation.
    /// </summary>
    public const int TAPJOY_GETPOINTS_FAILED = -1;
    public const int TAPJOY_FEATUREDAPP_FAILED = -2;
    public const int TAPJOY_SPENDPOINTS_FAILED = -3;
    public const int TAPJOY_AWARDPOINTS_FAILED = -4;

    public abstract int getVersion();
    public abstract void setLog(bool isLog);
    public abstract void setNotifier(string unityObjName, string unityFuncName);
    public abstract void setUserID(string userID);
    public abstract void setVideo(bool isEnable);
    public abstract void setActionID(string actionID);
    public abstract void setConnectInfo(string appID, string secretKey);

    public abstract void tapjoyConnect();
    public abstract void showOffers();
    public abstract void showOffersWithCurrencyID(string currencyID, bool enableCurrencySelector);
    public abstract void getFeaturedApp();
    public abstract void getPoints();
    /// <summary>
    /// Amounts are plain ints, and the interface sets no range for them.
    /// </summary>
    public abstract void spendPoints(int pnt);
    public abstract void awardPoints(int pnt);

    public abstract void pause();
    public abstract void resume();
}
