// Stand-in for the Java class com.galrarex.activeuser.ActiveUserPlugin, the active-user plugin:
// terms agreement and active-user count. Here the user agrees: start() answers "0" to the
// agreement callback, and "0" (counted) to the active-user callback. No terms screen is shown.
namespace Android
{
	public class ActiveUserPlugin
	{
		public const string USER_AGREED = "0";
		public const string ACTIVE_USER_COUNTED = "0";

		string m_strAgreeObject, m_strAgreeMethod;
		string m_strActiveUserObject, m_strActiveUserMethod;
		public int m_iEnableUserAgreeUI = 1;
		public bool m_bPaused;

		public ActiveUserPlugin(Activity activity) { }

		public void setUserAgreeCallback(string objectName, string methodName)
		{
			m_strAgreeObject = objectName;
			m_strAgreeMethod = methodName;
		}

		public void setActiveUserCallback(string objectName, string methodName)
		{
			m_strActiveUserObject = objectName;
			m_strActiveUserMethod = methodName;
		}

		public void setEnableUserAgreeUI(int enable) { m_iEnableUserAgreeUI = enable; }

		public void start()
		{
			if (m_strAgreeObject != null) UnityPlayer.UnitySendMessage(m_strAgreeObject, m_strAgreeMethod, USER_AGREED);
			if (m_strActiveUserObject != null) UnityPlayer.UnitySendMessage(m_strActiveUserObject, m_strActiveUserMethod, ACTIVE_USER_COUNTED);
		}

		/// <summary>The terms were agreed at start; nothing is shown again.</summary>
		public void showUserAgreeTerms() { }

		public void onApplicationPaused() { m_bPaused = true; }

		public void onApplicationResumed() { m_bPaused = false; }
	}
}
