using UnityEngine;

namespace EvneRen
{
	/// <summary>
	/// Bridge to the HUB2 sign-in SDK. Every request answers asynchronously: the SDK sends a JSON
	/// text with at least "error_code" (see ErrorCode) to the method strCallback of the GameObject
	/// given, by its name.
	/// </summary>
	public class DRATADEXHub : DRATADEXCommonPluginInterface
	{
		private static DRATADEXHub s_Plugin = null;

		/// <summary>
		/// The one bridge, made on first use; the SDK lives as long as the program.
		/// </summary>
		public static DRATADEXHub plugin
		{
			get
			{
				if (s_Plugin == null)
				{
					s_Plugin = new DRATADEXHub();
				}
				return s_Plugin;
			}
		}

		private AndroidJavaObject m_Hub;

		private DRATADEXHub()
		{
			m_Hub = CreatePlugin("com.galrarex.hub2.Hub2Plugin");
		}

		public void Initialize()
		{
			m_Hub.Call("initialize");
		}

		/// <summary>
		/// Sends a request to an SDK path such as "device/registered" or "user/me"; strBody is the
		/// request's JSON or parameter text, null or empty for none.
		/// </summary>
		public void AsyncRequest(string strPath, string strBody, GameObject objCallback, string strCallback)
		{
			m_Hub.Call("asyncRequest", strPath, strBody, objCallback.name, strCallback);
		}

		/// <summary>
		/// Signs in the account bound to this device.
		/// </summary>
		public void Auth(GameObject objCallback, string strCallback)
		{
			m_Hub.Call("auth", objCallback.name, strCallback);
		}

		public void Logout(GameObject objCallback, string strCallback)
		{
			m_Hub.Call("logout", objCallback.name, strCallback);
		}

		/// <summary>
		/// Asks the user to sign in to a real account and answers its uid, to bind the guest to.
		/// </summary>
		public void GuestAcquireUid(GameObject objCallback, string strCallback)
		{
			m_Hub.Call("guestAcquireUid", objCallback.name, strCallback);
		}

		public void GuestBind(string strGuestUid, string strUid, GameObject objCallback, string strCallback)
		{
			m_Hub.Call("guestBind", strGuestUid, strUid, objCallback.name, strCallback);
		}

		/// <summary>
		/// Opens an SDK web page such as "home" or "game"; closing it answers DIALOG_CLOSE.
		/// </summary>
		public void ShowDialog(string strPage, GameObject objCallback, string strCallback)
		{
			m_Hub.Call("showDialog", strPage, objCallback.name, strCallback);
		}

		/// <summary>
		/// A request through a linked social network (strSocial, e.g. "facebook").
		/// </summary>
		public void SocialRequest(string strSocial, string strPath, string strBody, GameObject objCallback, string strCallback)
		{
			m_Hub.Call("socialRequest", strSocial, strPath, strBody, objCallback.name, strCallback);
		}
	}
}
