// Stand-in for the Java class com.galrarex.tapjoy.plugin.TapjoyUnityPlugin, the offer-wall plugin:
// it connects, keeps a point balance in memory that starts at 0, and shows nothing (no offer wall,
// no featured app). Results go to the notifier as "<code>|<points>", with the TAPJOY_* codes of
// DRATADEXTapjoyPluginInterface; a request before tapjoyConnect fails.
namespace Android
{
	public class TapjoyUnityPlugin
	{
		public const int TAPJOY_GETPOINTS = 1;
		public const int TAPJOY_FEATUREDAPP = 2;
		public const int TAPJOY_SPENDPOINTS = 3;
		public const int TAPJOY_AWARDPOINTS = 4;
		public const int TAPJOY_CLOSE = 5;

		string m_strNotifierObject, m_strNotifierMethod;
		public bool m_bConnected;
		public int m_iPoints;
		public string m_strAppID, m_strSecretKey, m_strUserID, m_strActionID;
		public bool m_bLog, m_bVideo, m_bPaused;

		public TapjoyUnityPlugin(Activity activity) { }

		public string getVersion() { return "0"; }

		public void setLog(bool isLog) { m_bLog = isLog; }

		public void setNotifier(string unityObjName, string unityFuncName)
		{
			m_strNotifierObject = unityObjName;
			m_strNotifierMethod = unityFuncName;
		}

		public void setUserID(string userID) { m_strUserID = userID; }

		public void setVideo(bool isEnable) { m_bVideo = isEnable; }

		public void setActionID(string actionID) { m_strActionID = actionID; }

		public void setConnectInfo(string appID, string secretKey)
		{
			m_strAppID = appID;
			m_strSecretKey = secretKey;
		}

		public void tapjoyConnect() { m_bConnected = true; }

		/// <summary>Nothing is shown: the wall closes at once.</summary>
		public void showOffers() { Notify(TAPJOY_CLOSE); }

		public void showOffersWithCurrencyID(string currencyID, bool enableCurrencySelector) { Notify(TAPJOY_CLOSE); }

		/// <summary>There is no featured app to show.</summary>
		public void getFeaturedApp() { Notify(-TAPJOY_FEATUREDAPP); }

		public void getPoints() { Notify(m_bConnected ? TAPJOY_GETPOINTS : -TAPJOY_GETPOINTS); }

		public void spendPoints(int pnt)
		{
			if (!m_bConnected || pnt < 0 || pnt > m_iPoints)
			{
				Notify(-TAPJOY_SPENDPOINTS);
				return;
			}
			m_iPoints -= pnt;
			Notify(TAPJOY_SPENDPOINTS);
		}

		public void awardPoints(int pnt)
		{
			if (!m_bConnected || pnt < 0)
			{
				Notify(-TAPJOY_AWARDPOINTS);
				return;
			}
			m_iPoints += pnt;
			Notify(TAPJOY_AWARDPOINTS);
		}

		public void pause() { m_bPaused = true; }

		public void resume() { m_bPaused = false; }

		void Notify(int code)
		{
			if (m_strNotifierObject != null) UnityPlayer.UnitySendMessage(m_strNotifierObject, m_strNotifierMethod, code + "|" + m_iPoints);
		}
	}
}
