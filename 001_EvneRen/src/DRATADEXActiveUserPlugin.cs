using UnityEngine;

/// <summary>
/// Bridge to the active-user plugin: the terms agreement shown at the first start and the count of
/// active users. Results come back through the callbacks set below; the agreement answers "0" when
/// the user agrees.
/// </summary>
public class DRATADEXActiveUserPlugin : DRATADEXCommonPluginInterface
{
	private AndroidJavaObject m_ActiveUser;

	public DRATADEXActiveUserPlugin()
	{
		m_ActiveUser = CreatePlugin("com.galrarex.activeuser.ActiveUserPlugin");
	}

	public void setUserAgreeCallback(string strObjName, string strFuncName)
	{
		m_ActiveUser.Call("setUserAgreeCallback", strObjName, strFuncName);
	}

	public void setActiveUserCallback(string strObjName, string strFuncName)
	{
		m_ActiveUser.Call("setActiveUserCallback", strObjName, strFuncName);
	}

	/// <summary>
	/// 1 lets the plugin show its own terms screen, 0 hides it.
	/// </summary>
	public void setEnableUserAgreeUI(int iEnable)
	{
		m_ActiveUser.Call("setEnableUserAgreeUI", iEnable);
	}

	public void start()
	{
		m_ActiveUser.Call("start");
	}

	public void showUserAgreeTerms()
	{
		m_ActiveUser.Call("showUserAgreeTerms");
	}

	public void onApplicationPaused()
	{
		m_ActiveUser.Call("onApplicationPaused");
	}

	public void onApplicationResumed()
	{
		m_ActiveUser.Call("onApplicationResumed");
	}
}
