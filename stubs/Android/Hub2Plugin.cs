// Stand-in for the Java class com.galrarex.hub2.Hub2Plugin, the HUB2 sign-in SDK behind
// EvneRen.DRATADEXHub. This device is not registered to an account, so only guests sign in:
// guest/create makes a guest uid and guest/auth signs in the guest uid it is given; the stand-in
// keeps that guest in memory and answers user/me and user/<guest uid> with it. The guest has no hub
// friends. Social requests, dialogs, account sign-in and binding answer "not supported". Every
// answer is a JSON text with "error_code" (the values of EvneRen.ErrorCode) and "type" (the
// request), sent to the callback on the next frame.
using System.Collections.Generic;
using System.Text.Json;

namespace Android
{
	public class Hub2Plugin
	{
		// EvneRen.ErrorCode
		public const int SUCCESS = 0;
		public const int NOTSUP = -16;
		public const int NOTEXIST = -28;
		public const int SOCIAL_NOTSUP = -101;
		public const int INVALID_JSON = 1201;
		public const int AUTH_FAIL = 1300;

		/// <summary>This machine's device id at the SDK.</summary>
		public const string DEVICE_ID = "1";
		public const string GUEST_COUNTRY = "US";

		static long s_lNextGuestUid = 100000001;

		/// <summary>The signed-in guest; null when signed out.</summary>
		public string m_strGuestUid;

		public Hub2Plugin(Activity activity) { }

		public void initialize() { }

		public void asyncRequest(string path, string body, string objectName, string methodName)
		{
			Dictionary<string, object> reply;
			if (path == "device/registered")
			{
				reply = Reply(path, SUCCESS);
				reply["is_registered"] = false;
			}
			else if (path == "guest/create")
			{
				m_strGuestUid = (s_lNextGuestUid++).ToString();
				reply = GuestReply(path);
			}
			else if (path == "guest/auth")
			{
				m_strGuestUid = ReadGuestUid(body);
				reply = m_strGuestUid == null ? Reply(path, INVALID_JSON) : GuestReply(path);
			}
			else if (m_strGuestUid == null)
				reply = Reply(path, AUTH_FAIL);
			else if (path == "user/me" || path == "user/" + m_strGuestUid)
				reply = UserReply(path);
			else if (path.StartsWith("user/"))
				reply = Reply(path, NOTEXIST);
			else if (path == "friends/game" || path == "friends/other")
			{
				reply = Reply(path, SUCCESS);
				reply["friend_list"] = new object[0];
			}
			else if (path == "friends/receive_list")
			{
				reply = Reply(path, SUCCESS);
				reply["receive_list"] = new object[0];
			}
			else
				reply = Reply(path, NOTSUP);
			Send(objectName, methodName, reply);
		}

		/// <summary>No account is bound to this device.</summary>
		public void auth(string objectName, string methodName) { Send(objectName, methodName, Reply("auth", AUTH_FAIL)); }

		public void logout(string objectName, string methodName)
		{
			m_strGuestUid = null;
			Send(objectName, methodName, Reply("logout", SUCCESS));
		}

		/// <summary>Signing in to a real account needs the SDK's own screens, which are not here.</summary>
		public void guestAcquireUid(string objectName, string methodName) { Send(objectName, methodName, Reply("guest/acquire_uid", NOTSUP)); }

		public void guestBind(string guestUid, string uid, string objectName, string methodName) { Send(objectName, methodName, Reply("guest/bind", NOTSUP)); }

		public void showDialog(string page, string objectName, string methodName) { Send(objectName, methodName, Reply(page, NOTSUP)); }

		public void socialRequest(string social, string path, string body, string objectName, string methodName) { Send(objectName, methodName, Reply(path, SOCIAL_NOTSUP)); }

		static Dictionary<string, object> Reply(string type, int errorCode)
		{
			Dictionary<string, object> reply = new Dictionary<string, object>();
			reply["error_code"] = errorCode;
			reply["type"] = type;
			return reply;
		}

		Dictionary<string, object> GuestReply(string type)
		{
			Dictionary<string, object> reply = Reply(type, SUCCESS);
			reply["guest_uid"] = m_strGuestUid;
			reply["did"] = DEVICE_ID;
			return reply;
		}

		Dictionary<string, object> UserReply(string type)
		{
			Dictionary<string, object> reply = Reply(type, SUCCESS);
			reply["uid"] = m_strGuestUid;
			reply["id"] = "guest" + m_strGuestUid;
			reply["country"] = GUEST_COUNTRY;
			reply["picture"] = string.Empty;
			reply["fbid"] = string.Empty;
			return reply;
		}

		/// <summary>The guest uid of a {"guest_uid":N} body, or null.</summary>
		static string ReadGuestUid(string body)
		{
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(body ?? string.Empty))
				{
					JsonElement uid;
					if (doc.RootElement.ValueKind == JsonValueKind.Object && doc.RootElement.TryGetProperty("guest_uid", out uid) && uid.ValueKind == JsonValueKind.Number)
						return uid.GetRawText();
				}
			}
			catch (JsonException) { }
			return null;
		}

		static void Send(string objectName, string methodName, Dictionary<string, object> reply)
		{
			UnityPlayer.UnitySendMessage(objectName, methodName, JsonSerializer.Serialize(reply));
		}
	}
}
