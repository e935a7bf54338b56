// Stand-in for the game server at SettingManager.m_strConnectURL and its CDN at m_strCDNURL: the
// HTTP side and the protocol. One endpoint takes every command, by GET (NetProcManager's query
// string) or by POST (SecretManager's signed, encrypted body; the reply is signed and encrypted the
// same way). A resent request (resend=true, same command_idx) gets the cached answer again. The
// CDN, at the sibling path /cdn/ of the same host and port, serves "bundles.txt" (the folders of
// Resources/AssetBundle) and "<name>.zip" (the files of that folder, at the zip root).
// Loopback only.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	/// <summary>Marks a handler of one command name; bNoLogin handlers answer before a login.</summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class CommandAttribute : Attribute
	{
		public readonly string szName;
		public readonly bool bNoLogin;
		public CommandAttribute(string szName, bool bNoLogin = false) { this.szName = szName; this.bNoLogin = bNoLogin; }
	}

	/// <summary>
	/// One command being answered: its request data, the account, and the reply fields the handler
	/// puts. A handler checks its input first and calls Fail before it changes anything.
	/// </summary>
	public class Call
	{
		public string szCommand;
		public JObject data;
		public Account acc;
		public GameState state;
		public Tables tables;
		public long lNow;
		public string szHubUid;
		public int iErrorCode;
		public readonly JObject reply = new JObject();

		public int Int(string name) { JToken t = data[name]; return t == null || t.Type == JTokenType.Null ? 0 : t.Value<int>(); }
		public long Long(string name) { JToken t = data[name]; return t == null || t.Type == JTokenType.Null ? 0 : t.Value<long>(); }
		public bool Bool(string name) { JToken t = data[name]; return t != null && t.Type != JTokenType.Null && t.Value<bool>(); }
		public string Str(string name) { JToken t = data[name]; return t == null || t.Type == JTokenType.Null ? string.Empty : t.Value<string>(); }
		public List<T> List<T>(string name) { JToken t = data[name]; return t == null || t.Type == JTokenType.Null ? new List<T>() : t.ToObject<List<T>>(); }

		public void Put(string name, object value) { reply[name] = value == null ? JValue.CreateNull() : JToken.FromObject(value); }

		/// <summary>Answers the error code; returns false so a handler can write "return c.Fail(...)"-style checks.</summary>
		public bool Fail(int iCode) { iErrorCode = iCode; return false; }

		public void PutUser() { Put("user", acc.UserView(tables, lNow)); }
		public void PutItems() { Put("itemInventory", new { iItemSlotNumber = acc.iItemSlotNumber, item_list = acc.items }); }
		public void PutUnits() { Put("unitInventory", new { iUnitSlotNumber = acc.iUnitSlotNumber, unit_list = acc.units, equipUnitSlot_list = acc.equipUnitSlots }); }
		/// <summary>
		/// The quest slots as the client reads them: the town's bar draws an icon a live quest, in list
		/// order (Game_Ui_Controller.RefreshQuest), and a tap opens the entry at the icon's place
		/// (Quest_Select_Controller: main 0, level 1, sub quests 2..). So the main slot comes first,
		/// then the level slot while it holds a quest, then the sub quest slots, the running ones first.
		/// </summary>
		public void PutQuests()
		{
			List<QuestDto> list = acc.quests.Where(q => q.iQuestCategory == QuestHandlers.CATEGORY_MAIN || q.iStaticQuestId > 0)
				.OrderBy(q => q.iQuestCategory == QuestHandlers.CATEGORY_MAIN ? 0 : q.iQuestCategory == QuestHandlers.CATEGORY_LEVEL ? 1 : 2).ToList();
			// Without a main quest the bar also turns on the slot after its last icon: every sub quest
			// slot is sent, the empty ones last, so that slot's tap finds its (empty) entry.
			while (list.Count(q => q.iQuestCategory == QuestHandlers.CATEGORY_SUB) < QuestHandlers.SUB_QUEST_MAX)
				list.Add(new QuestDto { iQuestCategory = QuestHandlers.CATEGORY_SUB, iStaticQuestId = -1 });
			// With neither a main nor a level quest the bar shows the first sub quest on the main
			// slot (entry 0) and the next on m_Quest_Sub_01 (entry 2): the empty main slot goes between.
			if (list[0].iStaticQuestId <= 0 && list[1].iStaticQuestId > 0 && list[1].iQuestCategory == QuestHandlers.CATEGORY_SUB)
				list.Reverse(0, 2);
			Put("quest_list", list);
		}
		public void PutSkills() { Put("skillInventory", new { skill_list = acc.skills, equipSkillSlot_list = acc.equipSkillSlots }); }
	}

	public class Server : IDisposable
	{
		public const string DEFAULT_URL = "http://127.0.0.1:5080/game/";
		/// <summary>SettingManager.m_strSecretKey's default.</summary>
		public const string DEFAULT_SECRET = "stand-in-packet-secret";

		static readonly Dictionary<string, KeyValuePair<CommandAttribute, Action<Call>>> s_dicHandler = FindHandlers();

		readonly HttpListener m_Listener = new HttpListener();
		readonly string m_szGamePath;
		readonly string m_szResourcesRoot;
		readonly byte[] m_Secret;
		readonly Dictionary<string, KeyValuePair<int, string>> m_dicLastReply = new Dictionary<string, KeyValuePair<int, string>>();
		readonly Dictionary<string, byte[]> m_dicZip = new Dictionary<string, byte[]>();

		/// <summary>The game endpoint as bound (the port filled in when 0 was asked).</summary>
		public string Url { get; private set; }
		public string CdnUrl { get; private set; }
		/// <summary>The accounts, for a test that looks at what the game changed.</summary>
		public GameState State { get; private set; }
		/// <summary>The commands answered, in order (under the lock of State).</summary>
		public readonly List<string> CommandLog = new List<string>();

		/// <summary>
		/// Starts listening on a loopback URL whose path is the game endpoint, e.g.
		/// "http://127.0.0.1:0/game/" (port 0 takes a free port). resourcesRoot defaults to the
		/// Resources folder beside the program (or 002_GooglePlayGames/Resources above it), seedPath to
		/// seed.json beside it.
		/// </summary>
		public static Server Start(string url = DEFAULT_URL, string secret = DEFAULT_SECRET, string resourcesRoot = null, string seedPath = null)
		{
			return new Server(url, secret, resourcesRoot ?? FindResourcesRoot(), seedPath ?? Path.Combine(AppContext.BaseDirectory, "seed.json"));
		}

		Server(string url, string secret, string resourcesRoot, string seedPath)
		{
			Uri uri = new Uri(url);
			IPAddress address;
			if (!(uri.Host == "localhost" || (IPAddress.TryParse(uri.Host.Trim('[', ']'), out address) && IPAddress.IsLoopback(address))))
				throw new ArgumentException("The game server stand-in listens on loopback only: " + url);
			int iPort = uri.Port != 0 ? uri.Port : FreePort();
			m_szGamePath = uri.AbsolutePath.EndsWith("/") ? uri.AbsolutePath : uri.AbsolutePath + "/";
			m_szResourcesRoot = resourcesRoot;
			m_Secret = Encoding.UTF8.GetBytes(secret);
			Tables tables = new Tables(Path.Combine(resourcesRoot, "AssetBundle", "script"));
			State = new GameState(tables, File.ReadAllText(seedPath));

			string szRoot = uri.Scheme + "://" + uri.Host + ":" + iPort.ToString(CultureInfo.InvariantCulture);
			Url = szRoot + m_szGamePath;
			CdnUrl = szRoot + "/cdn/";
			m_Listener.Prefixes.Add(szRoot + "/");
			m_Listener.Start();
			Task.Run(Listen);
		}

		public void Dispose()
		{
			if (m_Listener.IsListening) m_Listener.Stop();
			m_Listener.Close();
		}

		/// <summary>dotnet run --project stubs/GameServer -- --urls http://127.0.0.1:5080/game/ [--secret KEY]</summary>
		public static int Main(string[] args)
		{
			string url = DEFAULT_URL, secret = DEFAULT_SECRET;
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "--urls") url = args[++i];
				else if (args[i] == "--secret") secret = args[++i];
			}
			using (Server server = Start(url, secret))
			{
				Console.WriteLine("Game server stand-in: game " + server.Url + ", CDN " + server.CdnUrl + " (Ctrl+C stops)");
				ManualResetEvent stop = new ManualResetEvent(false);
				Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
				stop.WaitOne();
			}
			return 0;
		}

		static string FindResourcesRoot()
		{
			string beside = Path.Combine(AppContext.BaseDirectory, "Resources");
			if (Directory.Exists(beside)) return beside;
			for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
			{
				string candidate = Path.Combine(dir.FullName, "002_GooglePlayGames", "Resources");
				if (Directory.Exists(candidate)) return candidate;
			}
			throw new DirectoryNotFoundException("No Resources folder beside the program or above it.");
		}

		static int FreePort()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int iPort = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return iPort;
		}

		static Dictionary<string, KeyValuePair<CommandAttribute, Action<Call>>> FindHandlers()
		{
			Dictionary<string, KeyValuePair<CommandAttribute, Action<Call>>> map = new Dictionary<string, KeyValuePair<CommandAttribute, Action<Call>>>();
			foreach (Type type in typeof(Server).Assembly.GetTypes())
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				{
					CommandAttribute attr = method.GetCustomAttribute<CommandAttribute>();
					if (attr != null)
						map.Add(attr.szName, new KeyValuePair<CommandAttribute, Action<Call>>(attr, (Action<Call>)method.CreateDelegate(typeof(Action<Call>))));
				}
			return map;
		}

		/// <summary>The command names that have a handler.</summary>
		public static IEnumerable<string> CommandNames { get { return s_dicHandler.Keys; } }

		async Task Listen()
		{
			while (m_Listener.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = await m_Listener.GetContextAsync(); }
				catch (Exception) { return; }
				_ = Task.Run(() => Serve(ctx));
			}
		}

		void Serve(HttpListenerContext ctx)
		{
			try
			{
				string path = ctx.Request.Url.AbsolutePath;
				if (path == m_szGamePath || path + "/" == m_szGamePath)
					ServeGame(ctx);
				else if (path.StartsWith("/cdn/") && ctx.Request.HttpMethod == "GET")
					ServeCdn(ctx, path.Substring("/cdn/".Length));
				else
					Send(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("GameServer: " + e);
				try { Send(ctx, 500, "text/plain", Encoding.UTF8.GetBytes("server error")); } catch (Exception) { }
			}
		}

		static void Send(HttpListenerContext ctx, int iStatus, string contentType, byte[] body)
		{
			ctx.Response.StatusCode = iStatus;
			ctx.Response.ContentType = contentType;
			ctx.Response.ContentLength64 = body.Length;
			ctx.Response.OutputStream.Write(body, 0, body.Length);
			ctx.Response.Close();
		}

		//------------------------------------------------------------------
		// The game endpoint
		//------------------------------------------------------------------

		/// <summary>The request fields NetProcManager sends, from the query string or the POST body.</summary>
		class Request
		{
			public string login_key;
			public long account_id;
			public string command;
			public JToken command_jsondata;
			public int command_idx;
			public string hub_uid;
			public bool resend;
		}

		void ServeGame(HttpListenerContext ctx)
		{
			bool bPost = ctx.Request.HttpMethod == "POST";
			Request request;
			if (bPost)
			{
				string body;
				using (StreamReader reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
				string json = Open(ctx.Request.Headers["WZTIME"], ctx.Request.Headers["VKEY"], body);
				if (json == null)
				{
					// Not signed with our secret: the client shows SERVER_HACKING_ERROR.
					SendPost(ctx, new JObject { ["command"] = string.Empty, ["echo"] = false, ["iErrorCode"] = 15 }.ToString(Formatting.None));
					return;
				}
				JObject obj = JObject.Parse(json);
				request = new Request
				{
					login_key = (string)obj["login_key"],
					account_id = obj["account_id"] == null ? 0 : (long)obj["account_id"],
					command = (string)obj["command"],
					command_jsondata = obj["command_jsondata"],
					command_idx = obj["command_idx"] == null ? 0 : (int)obj["command_idx"],
					hub_uid = obj["hub_uid"] == null ? "0" : obj["hub_uid"].ToString(),
					resend = obj["resend"] != null && (bool)obj["resend"],
				};
			}
			else
			{
				Dictionary<string, string> query = ParseQuery(ctx.Request.Url.Query);
				request = new Request
				{
					login_key = Get(query, "login_key"),
					account_id = ParseLong(Get(query, "account_id")),
					command = Get(query, "command"),
					command_jsondata = string.IsNullOrEmpty(Get(query, "command_jsondata")) ? null : JToken.Parse(Get(query, "command_jsondata")),
					command_idx = (int)ParseLong(Get(query, "command_idx")),
					hub_uid = Get(query, "hub_uid") ?? "0",
					resend = Get(query, "resend") == "true",
				};
			}

			string reply = Answer(request);
			if (bPost) SendPost(ctx, reply);
			else Send(ctx, 200, "application/json", Encoding.UTF8.GetBytes(reply));
		}

		/// <summary>The query pairs, URL-decoded; a key given twice (resend=false then resend=true) keeps the last.</summary>
		static Dictionary<string, string> ParseQuery(string query)
		{
			Dictionary<string, string> pairs = new Dictionary<string, string>();
			foreach (string part in query.TrimStart('?').Split('&'))
			{
				if (part.Length == 0) continue;
				int iEq = part.IndexOf('=');
				string key = iEq < 0 ? part : part.Substring(0, iEq);
				pairs[HttpUtility.UrlDecode(key)] = iEq < 0 ? string.Empty : HttpUtility.UrlDecode(part.Substring(iEq + 1));
			}
			return pairs;
		}

		static string Get(Dictionary<string, string> query, string key)
		{
			string value;
			return query.TryGetValue(key, out value) ? value : null;
		}

		static long ParseLong(string value)
		{
			long l;
			return long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out l) ? l : 0;
		}

		/// <summary>Answers one request; a resend of the client's last command_idx gets the cached answer.</summary>
		string Answer(Request request)
		{
			string client = request.login_key + "|" + request.account_id + "|" + request.hub_uid;
			lock (m_dicLastReply)
			{
				KeyValuePair<int, string> last;
				if (request.resend && m_dicLastReply.TryGetValue(client, out last) && last.Key == request.command_idx)
					return last.Value;
			}
			JObject reply = Run(request, request.command, request.command_jsondata as JObject);
			string text = reply.ToString(Formatting.None);
			lock (m_dicLastReply) m_dicLastReply[client] = new KeyValuePair<int, string>(request.command_idx, text);
			return text;
		}

		JObject Run(Request request, string command, JObject data)
		{
			KeyValuePair<CommandAttribute, Action<Call>> handler;
			int iErrorCode = 0;
			Call call = null;
			if (string.IsNullOrEmpty(command))
				iErrorCode = 3;		// SERVER_COMMAND_NAME_OR_JSON_DATA_NOT_EXIST
			else if (!s_dicHandler.TryGetValue(command, out handler))
				iErrorCode = 7;		// SERVER_NOT_EXIST_COMMAND
			else
			{
				lock (State)
				{
					CommandLog.Add(command);
					call = new Call { szCommand = command, data = data ?? new JObject(), state = State, tables = State.tables, lNow = GameState.Now(), szHubUid = request.hub_uid };
					if (!handler.Key.bNoLogin)
					{
						call.acc = State.FindAccount(request.account_id);
						if (call.acc == null || string.IsNullOrEmpty(call.acc.szLoginKey) || call.acc.szLoginKey != request.login_key)
							iErrorCode = 5;		// SERVER_ILLEGAL_LOGIN_KEY
					}
					if (iErrorCode == 0)
					{
						if (call.acc != null) call.acc.Regen(call.tables, call.lNow);
						try
						{
							handler.Value(call);
							iErrorCode = call.iErrorCode;
						}
						catch (Exception e) when (e is FormatException || e is InvalidCastException || e is JsonException || e is OverflowException || e is ArgumentException)
						{
							Console.Error.WriteLine("GameServer: " + command + ": " + e.Message);
							iErrorCode = 10010;		// SERVER_INGAME_ILLEGAL_ARGUMENT
						}
					}
				}
			}
			return Reply(command, iErrorCode, call);
		}

		/// <summary>The reply: the routing fields, then (on success) the fields the handler put.</summary>
		static JObject Reply(string command, int iErrorCode, Call call)
		{
			JObject reply = new JObject { ["command"] = command, ["echo"] = false, ["iErrorCode"] = iErrorCode, ["szErrorMsg"] = string.Empty };
			if (iErrorCode == 0 && call != null)
				foreach (JProperty field in call.reply.Properties())
					reply[field.Name] = field.Value;
			return reply;
		}

		/// <summary>
		/// A batch of the entries queued with addPackPacket: each {szCommandName, param_list} is run for
		/// the same account, and reply_list holds one full reply per entry, in order, which the client
		/// routes like that command's own reply.
		/// </summary>
		[Command("pack")]
		static void Pack(Call c)
		{
			JArray replies = new JArray();
			foreach (JToken entry in (c.data["command_list"] as JArray) ?? new JArray())
			{
				string command = (string)entry["szCommandName"];
				KeyValuePair<CommandAttribute, Action<Call>> handler;
				Call sub = new Call { szCommand = command, data = entry["param_list"] as JObject ?? new JObject(), acc = c.acc, state = c.state, tables = c.tables, lNow = c.lNow, szHubUid = c.szHubUid };
				if (command == null || command == "pack" || !s_dicHandler.TryGetValue(command, out handler)) sub.iErrorCode = 7;
				else handler.Value(sub);
				replies.Add(Reply(command, sub.iErrorCode, sub));
			}
			c.Put("reply_list", replies);
		}

		//------------------------------------------------------------------
		// SecretManager's scheme, mirrored
		//------------------------------------------------------------------

		byte[] Hmac(string message)
		{
			using (HMACSHA256 hmac = new HMACSHA256(m_Secret)) return hmac.ComputeHash(Encoding.UTF8.GetBytes(message));
		}

		string VKey(string ticks, string json) { return Convert.ToHexString(Hmac(ticks + json)).ToLowerInvariant(); }

		Aes CreateAes(string ticks)
		{
			Aes aes = Aes.Create();
			aes.Mode = CipherMode.CBC;
			aes.Padding = PaddingMode.PKCS7;
			aes.Key = Hmac("key:" + ticks);
			aes.IV = Hmac("iv:" + ticks).Take(16).ToArray();
			return aes;
		}

		/// <summary>The request JSON of a signed, encrypted POST body, or null when it fails its check.</summary>
		string Open(string ticks, string vkey, string body)
		{
			if (ticks == null || vkey == null || body == null) return null;
			string json;
			try
			{
				byte[] cipher = Convert.FromBase64String(body.Trim());
				using (Aes aes = CreateAes(ticks))
				using (ICryptoTransform decryptor = aes.CreateDecryptor())
					json = Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
			}
			catch (FormatException) { return null; }
			catch (CryptographicException) { return null; }
			byte[] expected = Encoding.ASCII.GetBytes(VKey(ticks, json));
			byte[] received = Encoding.ASCII.GetBytes(vkey.ToLowerInvariant());
			return CryptographicOperations.FixedTimeEquals(expected, received) ? json : null;
		}

		void SendPost(HttpListenerContext ctx, string json)
		{
			string ticks = DateTime.Now.Ticks.ToString(CultureInfo.InvariantCulture);
			byte[] plain = Encoding.UTF8.GetBytes(json);
			byte[] cipher;
			using (Aes aes = CreateAes(ticks))
			using (ICryptoTransform encryptor = aes.CreateEncryptor())
				cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
			ctx.Response.Headers["WZTIME"] = ticks;
			ctx.Response.Headers["VKEY"] = VKey(ticks, json);
			Send(ctx, 200, "text/html", Encoding.UTF8.GetBytes(Convert.ToBase64String(cipher)));
		}

		//------------------------------------------------------------------
		// The CDN
		//------------------------------------------------------------------

		void ServeCdn(HttpListenerContext ctx, string name)
		{
			string bundles = Path.Combine(m_szResourcesRoot, "AssetBundle");
			if (name == "bundles.txt")
			{
				IEnumerable<string> names = Directory.GetDirectories(bundles).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal);
				Send(ctx, 200, "text/plain", Encoding.UTF8.GetBytes(string.Join("\n", names) + "\n"));
				return;
			}
			string folder = name.EndsWith(".zip") ? Path.Combine(bundles, name.Substring(0, name.Length - 4)) : null;
			if (folder == null || name.Contains("/") || name.Contains("..") || !Directory.Exists(folder))
			{
				Send(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
				return;
			}
			byte[] zip;
			lock (m_dicZip)
			{
				if (!m_dicZip.TryGetValue(name, out zip))
				{
					MemoryStream stream = new MemoryStream();
					using (ZipArchive archive = new ZipArchive(stream, ZipArchiveMode.Create, true))
						foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
							archive.CreateEntryFromFile(file, Path.GetRelativePath(folder, file).Replace('\\', '/'));
					zip = stream.ToArray();
					m_dicZip[name] = zip;
				}
			}
			Send(ctx, 200, "application/zip", zip);
		}
	}

	/// <summary>The error codes of SysComManager.SYSTEM_ERROR the replies use (the client handles each).</summary>
	public static class Err
	{
		public const int IMPOSSIBLE_UNIT_MASTERY_UPGRADE_AT_BUILDING = 12400;
		public const int SERVER_ALREADY_EXIST_BUILDING = 12005;
		public const int SERVER_ERROR_ALREADY_EXIST_SUB_QUEST = 12501;
		public const int SERVER_ERROR_ALREADY_FACEBOOK_BIND = 1003;
		public const int SERVER_ERROR_ALREADY_MARKET_REVIEW = 22000;
		public const int SERVER_ERROR_ALREADY_MAX_ADD_SKILL_EFFECT = 18005;
		public const int SERVER_ERROR_DO_NOT_HAVE_ADD_SKILL_EFFECT = 18004;
		public const int SERVER_ERROR_DUPLECATE_INVITED_FRIEND = 12805;
		public const int SERVER_ERROR_DUPLICATE_RECEIPT = 20004;
		public const int SERVER_ERROR_ENCHANT_ITEM_IS_ALREADY_ENCHANTED = 15020;
		public const int SERVER_ERROR_ENCHANT_ITEM_IS_NOT_MAX_MASTERY = 15019;
		public const int SERVER_ERROR_ENHANCE_DIFFERENT_GEM_COST = 15017;
		public const int SERVER_ERROR_ENHANCE_DIFFERENT_PROBABILITY_EVENT = 15011;
		public const int SERVER_ERROR_ENHANCE_DIFFERENT_SALE_EVENT = 15010;
		public const int SERVER_ERROR_ENHANCE_ILLEGAL_MATERIAL_OBJECT = 15015;
		public const int SERVER_ERROR_ENHANCE_ITEM_IS_MAX_MASTERY = 15009;
		public const int SERVER_ERROR_EQUIPPED_UNIT = 13005;
		public const int SERVER_ERROR_ERROR_ITEM_IS_NOT_ABLE_TO_ANALYZE = 15006;
		public const int SERVER_ERROR_HUB_BIND_NOT_PAIR = 21001;
		public const int SERVER_ERROR_HUB_SESSION_VERIFY_FAILED = 1001;
		public const int SERVER_ERROR_ILLEGAL_EXPANSION_MATERIAL_SLOT_COST = 13006;
		public const int SERVER_ERROR_ILLEGAL_EXPANSION_MATERIAL_SLOT_IDX = 13007;
		public const int SERVER_ERROR_ILLEGAL_MATERIAL_TYPE = 13011;
		public const int SERVER_ERROR_ILLEGAL_NEXT_ITEM_SLOT_NUMBER = 15004;
		public const int SERVER_ERROR_ILLEGAL_NEXT_UNIT_SLOT_NUMBER = 13017;
		public const int SERVER_ERROR_ILLEGAL_PAY_PRICE = 14002;
		public const int SERVER_ERROR_ILLEGAL_PAY_TYPE = 14001;
		public const int SERVER_ERROR_IMPOSSIBLE_TAKE_RANK_REWARD = 24001;
		public const int SERVER_ERROR_INVEST_SKILL_FAIL_NOT_EXIST_CONDITION_SKILL = 18007;
		public const int SERVER_ERROR_INVEST_SKILL_FAIL_NOT_MEET_SKILL_POINT = 18006;
		public const int SERVER_ERROR_IS_NOT_ABLE_TO_EQUIP = 18003;
		public const int SERVER_ERROR_IS_NOT_ABLE_TO_EVOLVE = 13013;
		public const int SERVER_ERROR_IS_NOT_HERO = 13012;
		public const int SERVER_ERROR_ITEM_IS_NOT_ABLE_TO_ENHANCE = 15008;
		public const int SERVER_ERROR_ITEM_IS_NOT_ABLE_TO_RESET_ENCHANT = 15007;
		public const int SERVER_ERROR_ITEM_IS_NOT_ABLE_TO_SELL = 15003;
		public const int SERVER_ERROR_LIMIT_OVER_FRIEND_OTHER = 12801;
		public const int SERVER_ERROR_LIMIT_OVER_FRIEND_USER = 12800;
		public const int SERVER_ERROR_LIMIT_OVER_MATERIAL_LIST = 13008;
		public const int SERVER_ERROR_LIMIT_OVER_SUBQUEST_MAX_COUNT = 12502;
		public const int SERVER_ERROR_LIMIT_OVER_TAKE_BONUS = 12700;
		public const int SERVER_ERROR_LIMIT_OVER_UNIT_MASTERY = 13003;
		public const int SERVER_ERROR_LIMIT_OVER_UNIT_SLOT_MAX_COUNT = 12401;
		public const int SERVER_ERROR_MAIL_ILLEGAL_FUNCTION = 12902;
		public const int SERVER_ERROR_MAIL_NOT_EXIST = 12900;
		public const int SERVER_ERROR_MATERIAL_OBJ_ID_ON_EVOLVE_MATERIAL_SLOT = 13015;
		public const int SERVER_ERROR_MATERIAL_OBJ_NUM_ON_EVOLVE_MATERIAL_SLOT = 13016;
		public const int SERVER_ERROR_MAX_UNIT_LEVEL = 13009;
		public const int SERVER_ERROR_NOT_EXIST_ENEMY = 12702;
		public const int SERVER_ERROR_NOT_EXIST_FRIEND = 12803;
		public const int SERVER_ERROR_NOT_EXIST_IN_QUEST_PRODUCT_LIST = 12506;
		public const int SERVER_ERROR_NOT_EXIST_RECEIPT = 20006;
		public const int SERVER_ERROR_NOT_RELEASED_ARENA = 16001;
		public const int SERVER_ERROR_NOT_RELEASED_SCENARIO_STAGE_ID = 16010;
		public const int SERVER_ERROR_NOT_RELEASED_STAGE_EVENT_ID = 16012;
		public const int SERVER_ERROR_RECEIPT_VERIFY_FAILED = 20003;
		public const int SERVER_ERROR_REMOVED_USER = 23002;
		public const int SERVER_ERROR_REQUEST_FRIEND_SAME_USER = 12802;
		public const int SERVER_ERROR_RESET_SKILL_EMPTY_SKILL_INVENTORY = 18000;
		public const int SERVER_ERROR_RESTRICTION_PRESENT = 12906;
		public const int SERVER_ERROR_SCENARIO_STAGE_STATUS_IS_NOT_REWARD = 19000;
		public const int SERVER_ERROR_SEND_MAIL_TO_ME = 12904;
		public const int SERVER_ERROR_STRENGTHEN_UNIT_COIN_COST = 13010;
		public const int SERVER_ERROR_TIMEOUT_BATTLE_BOOST = 16014;
		public const int SERVER_ERROR_TIMEOUT_STAGE_EVENT_ID = 16013;
		public const int SERVER_ERROR_UNCOMPLETE_QUEST = 12503;
		public const int SERVER_ERROR_UNDEFINED_FUNCTION_TYPE = 12903;
		public const int SERVER_FAIL_COMPLETE_TIME = 12101;
		public const int SERVER_ILLEGAL_BUILDING_STATUS = 12200;
		public const int SERVER_ILLEGAL_PRODUCT = 12104;
		public const int SERVER_IMPOSSIBLE_BUIDING_SELL = 12004;
		public const int SERVER_IMPOSSIBLE_BUILDING_MOVE = 12003;
		public const int SERVER_IMPOSSIBLE_PRODUCTION = 12103;
		public const int SERVER_INGAME_ILLEGAL_ARGUMENT = 10010;
		public const int SERVER_INGAME_ILLEGAL_STATE = 10011;
		public const int SERVER_INVENTORY_ITEM_CAN_NOT_EQUIP = 12300;
		public const int SERVER_INVENTORY_ITEM_LIMIT_SLOT = 12301;
		public const int SERVER_LACK_COIN = 10000;
		public const int SERVER_LACK_COUPON = 10012;
		public const int SERVER_LACK_FP = 10013;
		public const int SERVER_LACK_GEM = 10002;
		public const int SERVER_LACK_TROPHY = 10014;
		public const int SERVER_LACK_TURN = 10001;
		public const int SERVER_LIMIT_USER_LEVEL = 10003;
		public const int SERVER_NOT_EXIST_ACCOUNT = 10100;
		public const int SERVER_NOT_EXIST_BATTLE_STEP = 10106;
		public const int SERVER_NOT_EXIST_BUILDING = 10101;
		public const int SERVER_NOT_EXIST_ITEM = 10103;
		public const int SERVER_NOT_EXIST_QUEST = 10107;
		public const int SERVER_NOT_EXIST_STATIC_BUILDING = 10202;
		public const int SERVER_NOT_EXIST_STATIC_CASH_PRODUCT = 10215;
		public const int SERVER_NOT_EXIST_STATIC_DROP_GACHA = 10234;
		public const int SERVER_NOT_EXIST_STATIC_GRAIN = 10203;
		public const int SERVER_NOT_EXIST_STATIC_HONOR_PRODUCT = 10225;
		public const int SERVER_NOT_EXIST_STATIC_ITEM = 10206;
		public const int SERVER_NOT_EXIST_STATIC_LEVEL = 10205;
		public const int SERVER_NOT_EXIST_STATIC_MAP_COST = 10201;
		public const int SERVER_NOT_EXIST_STATIC_QUEST = 10211;
		public const int SERVER_NOT_EXIST_STATIC_SKILL = 10231;
		public const int SERVER_NOT_EXIST_STATIC_STAGE = 10216;
		public const int SERVER_NOT_EXIST_STATIC_STAGE_EVENT = 10232;
		public const int SERVER_NOT_EXIST_STATIC_UNIT = 10204;
		public const int SERVER_NOT_EXIST_STATIC_UNIT_COLLECTION = 10220;
		public const int SERVER_NOT_EXIST_STATIC_UPGRADE_CENTER_SLOT = 10229;
		public const int SERVER_NOT_EXIST_UNIT = 10104;
		public const int SERVER_REQUIRED_PARAM_NOT_EXIST = 2;
		public const int SERVER_UNDEFINED_TYPE = 10016;
	}
}
