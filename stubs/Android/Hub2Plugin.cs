// Stand-in for the Java class com.galrarex.hub2.Hub2Plugin, the HUB2 sign-in SDK behind
// EvneRen.DRATADEXHub. This device is not registered to an account, so a start signs in a guest:
// guest/create makes a guest uid and guest/auth signs in the guest uid it is given; the stand-in
// keeps that guest in memory and answers user/me and user/<guest uid> with it. The guest has no hub
// friends. The SDK's own sign-in screens end at once: guestAcquireUid signs the user in to the hub
// account HUB_UID, and guestBind binds the guest to it for the rest of the session (until logout or
// the next guest sign-in): user/me is then that account, friends/game its hub friends who play this
// game (the seed's hub uids), friends/other those who do not, and message/write (the invitations)
// succeeds. A web page of the SDK (showDialog) is closed by the user at once (DIALOG_CLOSE). Social
// network requests answer "not supported". Every answer is a JSON text with "error_code" (the
// values of EvneRen.ErrorCode) and "type" (the request), sent to the callback on the next frame.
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
		public const int DIALOG_CLOSE = 2001;

		/// <summary>This machine's device id at the SDK.</summary>
		public const string DEVICE_ID = "1";
		public const string GUEST_COUNTRY = "US";

		/// <summary>The hub account the user signs in to, and its hub friends: uid, id, country.</summary>
		public const string HUB_UID = "2000001", HUB_ID = "veteran", HUB_COUNTRY = "US";
		static readonly string[] GAME_FRIEND_UIDS = { "90001", "90002" };
		static readonly string[][] OTHER_FRIENDS = { new[] { "3000001", "gale", "KR" }, new[] { "3000002", "hana", "JP" }, new[] { "3000003", "ivo", "DE" }, new[] { "3000004", "juno", "FR" } };

		static long s_lNextGuestUid = 100000001;

		/// <summary>The signed-in guest; null when signed out.</summary>
		public string m_strGuestUid;
		/// <summary>The hub account the guest is bound to; null while a guest.</summary>
		public string m_strUid;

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
				m_strUid = null;
				reply = GuestReply(path);
			}
			else if (path == "guest/auth")
			{
				m_strGuestUid = ReadGuestUid(body);
				m_strUid = null;
				reply = m_strGuestUid == null ? Reply(path, INVALID_JSON) : GuestReply(path);
			}
			else if (m_strGuestUid == null)
				reply = Reply(path, AUTH_FAIL);
			else if (path == "user/me" || path == "user/" + m_strGuestUid || (m_strUid != null && path == "user/" + m_strUid))
				reply = UserReply(path);
			else if (path.StartsWith("user/"))
				reply = Reply(path, NOTEXIST);
			else if (path == "friends/game" || path == "friends/other")
			{
				reply = Reply(path, SUCCESS);
				List<object> friends = new List<object>();
				if (m_strUid != null && path == "friends/game")
					foreach (string uid in GAME_FRIEND_UIDS) friends.Add(new Dictionary<string, object> { { "uid", uid } });
				if (m_strUid != null && path == "friends/other")
					foreach (string[] friend in OTHER_FRIENDS) friends.Add(new Dictionary<string, object> { { "uid", friend[0] }, { "id", friend[1] }, { "picture", string.Empty }, { "country", friend[2] } });
				reply["friend_list"] = friends;
			}
			else if (path == "message/write")
				reply = Reply(path, m_strUid != null ? SUCCESS : AUTH_FAIL);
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
			m_strUid = null;
			Send(objectName, methodName, Reply("logout", SUCCESS));
		}

		/// <summary>The signed-in guest signs in to the hub account in the SDK's screens.</summary>
		public void guestAcquireUid(string objectName, string methodName)
		{
			Dictionary<string, object> reply = Reply("guest/acquire_uid", m_strGuestUid == null ? AUTH_FAIL : SUCCESS);
			if (m_strGuestUid != null) reply["uid"] = HUB_UID;
			Send(objectName, methodName, reply);
		}

		public void guestBind(string guestUid, string uid, string objectName, string methodName)
		{
			if (m_strGuestUid == null || guestUid != m_strGuestUid || uid != HUB_UID) { Send(objectName, methodName, Reply("guest/bind", AUTH_FAIL)); return; }
			m_strUid = uid;
			Dictionary<string, object> reply = Reply("guest/bind", SUCCESS);
			reply["uid"] = m_strUid;
			reply["did"] = DEVICE_ID;
			reply["sessionkey"] = "session" + m_strUid;
			Send(objectName, methodName, reply);
		}

		public void showDialog(string page, string objectName, string methodName) { Send(objectName, methodName, Reply(page, DIALOG_CLOSE)); }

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
			reply["uid"] = m_strUid ?? m_strGuestUid;
			reply["id"] = m_strUid != null ? HUB_ID : "guest" + m_strGuestUid;
			reply["country"] = m_strUid != null ? HUB_COUNTRY : GUEST_COUNTRY;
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
