/*
 * Queues game commands for the server, sends them one request at a time through Unity's WWW,
 * resends a request whose reply does not arrive in time, and routes each reply to a per-command
 * handler by its command name. Callers add commands with the add* methods. The NetProcessSchedule
 * coroutine moves them from m_NetCommandList into m_SendNetCommandList and builds either a GET
 * query string or an encoded POST body, as SettingManager.GetPostUse selects, then waits in
 * RECEIVE for m_WWW. Leading pack commands are merged into one request, while an interrupt or
 * alive command goes alone. The last request is kept so a resend repeats it with the same
 * command_idx.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using System;

/// <summary>
/// Single component that holds one m_WWW request at a time. The instance property finds or creates
/// it, and Awake keeps it alive across scene loads, so its queues and its coroutine outlive scene
/// changes.
/// </summary>
public class NetProcManager : MonoBehaviour
{
	////////////////////////////////////////////////////////////////////////
	// variables

	//	핵심
	public enum NetWorkProcessStatus
	{
		/// <summary>
		/// States of the NetProcessSchedule loop: WAIT collects commands, SEND builds and starts a
		/// request, RECEIVE polls it and dispatches the reply, RESEND repeats the last request
		/// after a timeout.
		/// </summary>
		WAIT	= 0, 
		SEND	= 1, 
		RECEIVE	= 2, 
		RESEND	= 3, 
		/// <summary>
		/// DISCONNECTED takes the next value, 4. The loop does nothing while in it, so traffic
		/// resumes only when outside code sets another state, for example through setInit or
		/// setResendStatus.
		/// </summary>
		DISCONNECTED,
	}
	/// <summary>
	/// Current loop state. It is assigned only inside the set*Status methods, and several of those
	/// also reset the timers and counters that belong to the state being entered.
	/// </summary>
	NetWorkProcessStatus m_NetworkProcessStatus;

	/// <summary>
	/// Delay between passes of NetProcessSchedule, so each state is checked about ten times a
	/// second and every reaction below is delayed by up to this much.
	/// </summary>
	const float m_fPacketWaitTime	= 0.1f;
	/// <summary>
	/// Compared with &gt; in RESEND. With the count starting at 0, the request is resent four times
	/// (counts 0, 1, 2 and 3) before the count-over error is shown at count 4.
	/// </summary>
	const int m_iResendMaxCount		= 3;
	/// <summary>
	/// Resends made for the current request. It is cleared by setWaitStatus and setInit and raised
	/// by one after each resend in RESEND.
	/// </summary>
	int m_iResendCount;
	/// <summary>
	/// Set by the addInterrupt methods so that WAIT sends on its next pass instead of waiting out
	/// its 2 second period. setSendStatus(true) copies it into m_bVeiewNetError and then clears it.
	/// </summary>
	bool m_bInterruptFlush;
	/// <summary>
	/// When true, the second and later resends of a request show the client packet error frame. It
	/// is set for batches taken while an interrupt was pending, and cleared by setWaitStatus.
	/// </summary>
	bool m_bVeiewNetError;

	/// <summary>
	/// Commands added by callers and not yet taken into a batch, kept in the order they were added.
	/// </summary>
	List<NetCommand> m_NetCommandList = new List<NetCommand>();
	/// <summary>
	/// Commands taken for sending. sendPacket and sendPostPacket remove from the front only the
	/// entries they scanned, and any left over are sent straight after the current reply arrives.
	/// </summary>
	List<NetCommand> m_SendNetCommandList = new List<NetCommand>();
	
	/// <summary>
	/// Complete GET query string of the last request, without the server URL. resendPacket rebuilds
	/// its resend from this.
	/// </summary>
	string m_SentPacket;
	/// <summary>
	/// PostBodyJson of the last POST request. resendPostPacket edits this object in place and
	/// serializes it again, so the resend keeps the original command data and index.
	/// </summary>
	object m_SentObjPacket;

	/// <summary>
	/// Holds the request while it is being assembled: the GET query string in GET mode, or the
	/// serialized POST JSON in POST mode.
	/// </summary>
	string m_strMakeSendPacket;

	/// <summary>
	/// Start of the current WAIT period. WAIT sends queued commands once 2 seconds have passed
	/// since this time.
	/// </summary>
	float m_BeginWaitTime;
	/// <summary>
	/// Time the current request or resend began waiting for a reply. It is compared with
	/// GetfPacketResendTime to decide on a resend.
	/// </summary>
	float m_BeginReceiveTime;

	//	패킷전문 인덱싱
	int m_iSendCountIdx;

	//	네트워크 객체(Connect, QueueString, IsDone)
	WWW m_WWW;

	//	서버 퀘스트 가동 여부
	bool m_bQuestRunState;

	/// <summary>
	/// Command kinds that callers queue. GetPacketCommand turns each into the command name sent to
	/// the server. Values skip numbers and are not written in numeric order, so match on names, not
	/// on ranges. A type with no case in GetPacketCommand, such as NONE or FAIL, gets a null
	/// command.
	/// </summary>
	public enum NetMessageType 
	{
		NONE						= -1,
		FAIL						=  0,
		
		BUILD						=  2,
		NEXTBUILDSTEP				=  3,
		EXPANSIONFIELD				=  4,
		MOVEBUILDING				=  5,
		SELLBUILDING				=  6,
		BUILDINFO					=  7,
		USERINFO					=  8,
		ENDPRODUCE					=  9,
		BEGINPRODUCE				= 10,
		ADDTURN						= 11,
		SEARCHENEMYS				= 12,
		HIDDENENEMY					= 13,
		BATTLEENEMY					= 14,
		ARMIESINFO					= 15,
		ITEMSINFO					= 16,
		ITEMIVEN					= 17,
		BATTLERESULT				= 18,
		BATTLEREWARD				= 19,
		ALLBUILDINFO				= 20,
		REMOVEARMY					= 21,
		SET_TEST_MODE				= 23,
		QUESTS_INFO					= 25,
		COMPLETE_QUEST				= 26,
		BUY_SUB_QUEST				= 27,
		START_QUEST					= 28,
		CANCEL_SUB_QUEST			= 29,
		SIMPLE_SYNCHRONIZE			= 31,
		/// <summary>
		/// PACK is the only kind that is merged with others into one request. Consecutive PACK
		/// entries at the front of a batch become one command_list.
		/// </summary>
		PACK						= 32,
		SEARCH_SUB_QUEST_PRODUCT	= 33,
		ACCELERATE_PRODUCE			= 34,
		SEARCH_CASH_PRODUCT			= 35,
		BUY_CASH_PRODUCT			= 36,

		EMULATOR_LOGIN				= 37, 
		NOTICE						= 38, 

		EQUIP_UNIT					= 39, 

		PASS_HUB_LOGIN				= 40, 

		MAIL_LIST					= 41,
		MAIL_FUNCTION				= 42,
		SEARCH_USER					= 43,
		READY_BUY_CASH_PRODUCT		= 44,

		CHECK_VER					= 45,

		CHANGE_PRESENT_OPTION		= 47,

		SEND_MAIL					= 50,
		ENTER_NODE					= 51,
		RESET_ACCOUNT				= 52,

		GACHA						= 53,
		REVIVE_UNIT					= 54,
		BATTLE_BONUS				= 55,

		TRAINING_UNIT				= 56,

		COME_IN_GACHA				= 57,
		
		TS_MOD_UNIT					= 58,
		MAIL_COUNT					= 59,


		/// <summary>
		/// Each CHECK_* login type shares the command name of its counterpart without CHECK in
		/// GetPacketCommand. The reply's echo flag then decides which handler method runs.
		/// </summary>
		CHECK_PASS_HUB_LOGIN		= 60,
		
		TS_MOD_TOWER				= 61,
		CHECK_EMULATOR_LOGIN		= 62,


		FULL_SYNCHRONIZE			= 66,
		SCENARIO_INFO				= 67,

		INFO_PACK					= 68,

		TS_MOD_ITEM					= 69,


		BATTLE_START				= 70,
		SEARCH_BATTLE_ENEMYS		= 71,
		BATTLE_CONTINUE				= 72,
		BATTLE_RECORD				= 73,

		REQUEST_FRIEND				= 74,
		REMOVE_FRIEND				= 75,
		FRIEND_LIST					= 76,

		COME_IN_BATTLE				= 77,

		SEARCH_TROPHY_PRODUCT		= 78,
		BUY_TROPHY_PRODUCT			= 79,


		STRENGTHEN_UNIT				= 80,
		EVOLVE_UNIT					= 81,
		EXP_MATERIAL_SLOT			= 82,
		SKILL_INFO					= 83,
		RESET_SKILL_POINT			= 84,
		SET_SKILL					= 85,
		INVEST_ADD_SKILL_EFFECT		= 86,
		COME_IN_STRENGTHEN_UNIT		= 87,
		TAKE_REWARD_STAGE_MISSION	= 88,
		STAGE_EVENT_INFO			= 89,
		LEVEL_UP					= 90,
		SELL_UNIT					= 91,

		HUB2_GUEST_LOGIN			= 92,	
		CHECK_HUB2_GUEST_LOGIN		= 93,	
		HUB2_LOGIN					= 94,	
		CHECK_HUB2_LOGIN			= 95,	

		BIND_HUB2					= 96,
		CHECK_BIND_HUB2				= 97,
		BIND_FACEBOOK				= 98,

		INVITE_FRIEND				= 99,
		COME_IN_INVITE				= 100,

		COME_IN_COLLECTION			= 115,
		COME_IN_TOWER				= 124,
		TAKE_TOWER_BATTLE_REWARD	= 127,
		TAKE_COLLECTION_REWARD		= 116,

		RECOMMEND_SEARCH_USER		= 101,

		REVIEW_REWARD				= 102,

		SERVER_PUSH					= 103,
		CHANGE_OPTION				= 104,
		OPTION_SYNC					= 105,

		EXPANSION_ITEM_SLOT			= 106,
		EXPANSION_UNIT_SLOT			= 107,

		HERO_DISASSEMBLE			= 108,
		RANKING_CONNECT				= 109,

		TAKE_BATTLE_SOCIAL_POINT	= 110,

		BUY_GEM_PRODUCT				= 111,

		/// <summary>
		/// ALIVE is sent alone and no reply is awaited for it: SEND goes straight back to WAIT
		/// after starting it.
		/// </summary>
		ALIVE						= 112,

		COME_IN_RANK_REWARD			= 113,
		TAKE_RANK_REWARD			= 114,

		COME_INT_ENCHANT_ITEM		= 117,
		TS_MOD_SKILL				= 125,

		ENCHANCE_ITEM				= 118,
		ENCHANT_ITEM				= 121,

		ITEM_DISASSEMBLE			= 119,
		ITEM_SELL					= 120,
		ENCHANT_RESET_ITEM			= 122,

		TAKE_TUTORIAL_REWARD		= 123,

		HERO_ITEM_LOCK				= 126,	//	아이템 장벽 설정.

		SEARCH_SINGLE_CASDH_PRODUCT	= 128,	//	캐쉬샵 '오늘의 재료 상품' 선별.

	}
	
	public enum INFLOW_TYPE
	{
		INFLOW_TYPE_EMULATOR		= 0,
		INFLOW_TYPE_DUMY			= 1,
		INFLOW_TYPE_GALRAREX_HUB		= 2,
	}


	static Dictionary<string, int> ht;

	////////////////////////////////////////////////////////////////////////
	// public

	private static NetProcManager s_Instance = null;
	/// <summary>
	/// Lazily resolves the singleton. It first looks for an existing component in the loaded
	/// scenes, and otherwise creates a GameObject named NetProcManager carrying a new one.
	/// </summary>
	public static NetProcManager instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(NetProcManager)) as NetProcManager;
				if(s_Instance == null)
				{
					GameObject container = new GameObject("NetProcManager");
					s_Instance =container.AddComponent(typeof(NetProcManager)) as NetProcManager;
				}
			}
			return s_Instance;
		}
	}
	
	void OnApplicationQuit() {
		// Clearing the cached reference makes the next access search the scenes or create a new
		// object again.
		s_Instance = null;
	}
	void Awake()
	{
		// Keeps this object, its queues and its running coroutine across scene loads.
		DontDestroyOnLoad(this);
		// Starts with empty queues in WAIT. The sequence index then starts at 0 and rises by one
		// for each request built. Resends do not build a new request, so they keep the index of
		// the request they repeat.
		setInit();
		m_iSendCountIdx = 0;
	}

	// Use this for initialization
	void Start () 
	{
		// Started by name. The coroutine runs for the life of the object and drives all sending
		// and receiving.
		StartCoroutine("NetProcessSchedule");
	}
	
	/// <summary>
	/// Drops every queued and in-flight command and returns to WAIT with the resend count at 0. A
	/// request already started in m_WWW is not disposed here.
	/// </summary>
	public void setInit()
	{
		m_iResendCount = 0;
		m_NetCommandList.Clear();
		m_SendNetCommandList.Clear();
		setWaitStatus();
	}
	
	/// <summary>
	/// Enters WAIT: hides the delay frame where allowed, hides any error frame, clears the resend
	/// count and the error-view flag, and restarts the 2 second period.
	/// </summary>
	void setWaitStatus()
	{
		if (SysComManager.instance.m_DelayFrameNet.activeSelf) {
			// On the splash scene the delay frame is always hidden. In other scenes it stays up
			// while CallDRATADEXGetInAppSwitchFlag returns true.
			if (Application.loadedLevel == (int)GameLoopManager.GAME_SCENE.SPLASH) {
				SysComManager.instance.HideNetDelayFrame("NetProcManager.setWaitStatus");
			}
			else if(ModuleManager.instance.CallDRATADEXGetInAppSwitchFlag() == false) {
				SysComManager.instance.HideNetDelayFrame("NetProcManager.setWaitStatus");
			}
		}

		if (SysComManager.instance.m_NetErrorFrame.activeSelf) {
			SysComManager.instance.HideViewErrorFrame();
		}
		m_iResendCount = 0;
		m_bVeiewNetError = false;

		m_BeginWaitTime = Time.time;

		m_NetworkProcessStatus = NetWorkProcessStatus.WAIT;
	}
	
	/// <summary>
	/// bWaitToSend is true when coming from WAIT. The queue is then appended to the batch in order
	/// and emptied, and the error-view flag follows whether an interrupt was pending. From RECEIVE
	/// it is false, so only the leftover batch is sent and newer commands wait for the next WAIT
	/// pass.
	/// </summary>
	void setSendStatus(bool bWaitToSend)
	{
		m_NetworkProcessStatus = NetWorkProcessStatus.SEND;

		if (bWaitToSend) {
			if (m_bInterruptFlush) {
				m_bVeiewNetError = true;
			}
			else {
				m_bVeiewNetError = false;
			}
			m_bInterruptFlush = false;

			m_SendNetCommandList.AddRange(m_NetCommandList);
			m_NetCommandList.Clear();
		}
	}
	
	/// <summary>
	/// Starts the reply timer. It is called after both first sends and resends, so each resend gets
	/// a full timeout.
	/// </summary>
	void setReceiveStatus()
	{
		m_NetworkProcessStatus = NetWorkProcessStatus.RECEIVE;

		m_BeginReceiveTime = Time.time;
	}
	
	/// <summary>
	/// Public, so outside code can force a repeat of the last request on the next pass. RESEND
	/// needs m_SentPacket or m_SentObjPacket from an earlier send in the current mode.
	/// </summary>
	public void setResendStatus()
	{
		m_NetworkProcessStatus = NetWorkProcessStatus.RESEND;
	}

	void setDisconnectStatus()
	{
		m_NetworkProcessStatus = NetWorkProcessStatus.DISCONNECTED;
	}

	/// <summary>
	/// POST form of a pack request. JsonFx writes the field names as keys, the same keys that
	/// AddPackCommand writes as text in GET mode.
	/// </summary>
	public class addPackSend
	{
		public long	iCommandTime;
		public List<object> command_list;
	}
	
	/// <summary>
	/// POST counterpart of sendPacket. It picks the same leading commands, but collects their
	/// objects into a list instead of joining text, then builds and sends the PostBodyJson and
	/// returns the request type.
	/// </summary>
	NetMessageType sendPostPacket()
	{
		NetMessageType eSendMessageType = NetMessageType.NONE;
		
		int iIndexTemp = 0;
		object strMessageObj = null;
		
		List<object> m_SendJsonList = new List<object>();
		
		// Scans from the front. An interrupt or ALIVE command is taken only if nothing was
		// collected yet, and either way ends the scan, so it travels alone. Example: [PACK a, PACK
		// b, interrupt x] sends a and b, removes two entries and leaves x for the next send; [x,
		// PACK a] sends x alone.
		for (int i = 0; i < m_SendNetCommandList.Count; i++) {
			NetCommand nc = m_SendNetCommandList[i];
			if (nc.isInterrupt()) {
				if (m_SendJsonList.Count < 1) {
					eSendMessageType = nc.getMessageType();
					strMessageObj = nc.getObject();
					iIndexTemp++;
				}
				break;
			}
			else if (nc.getMessageType() == NetMessageType.ALIVE) {
				if (m_SendJsonList.Count < 1) {
					eSendMessageType = nc.getMessageType();
					strMessageObj = nc.getObject();
					iIndexTemp++;
				}
				break;
			}
			else if (nc.getMessageType() == NetMessageType.PACK) {
				if (m_SendJsonList.Count < 1) {
					eSendMessageType = NetMessageType.PACK;
					m_SendJsonList.Add(nc.getObject());
				}
				else {
					m_SendJsonList.Add( nc.getObject() );
				}
			}
			
			// A command that is not an interrupt, ALIVE or PACK also reaches this line, so it is
			// counted into the removed range without being added to the request.
			iIndexTemp++;
		}
		
		// Removes exactly the entries scanned, so the batch shrinks only from the front and the
		// order of the rest is kept.
		m_SendNetCommandList.RemoveRange(0, iIndexTemp);
		
		// Only a PACK request is wrapped with the command time and list. An interrupt or ALIVE
		// request sends its own object as command_jsondata.
		if (eSendMessageType == NetMessageType.PACK) {
			strMessageObj = AddPackPostCommand(m_SendJsonList);
		}
		
		
		// MakeSendPacketPosyType also stores the body in m_SentObjPacket and advances the sequence
		// index.
		m_strMakeSendPacket = MakeSendPacketPosyType(eSendMessageType, strMessageObj);
		
		sendPost(m_strMakeSendPacket);
		
		// The caller uses this type to choose WAIT for ALIVE and RECEIVE for everything else.
		return eSendMessageType;
	}
	
	//	GET패킷 전송.
	NetMessageType sendPacket()
	{
		// GET path. It uses the same front-of-batch selection as sendPostPacket, but joins PACK
		// texts with commas, so entries A and B become "A,B", which AddPackCommand later wraps
		// into a JSON array.
		NetMessageType eSendMessageType = NetMessageType.NONE;

		int iIndexTemp = 0;
		// Null marks that nothing has been taken yet. It plays the role that the empty list plays
		// in sendPostPacket.
		m_strMakeSendPacket = null;
		
		for (int i = 0; i < m_SendNetCommandList.Count; i++) {
			NetCommand nc = m_SendNetCommandList[i];
			if (nc.isInterrupt()) {
				if (m_strMakeSendPacket == null) {
					m_strMakeSendPacket = nc.getPacket();
					eSendMessageType = nc.getMessageType();
					iIndexTemp++;
				}
				break;
			}
			else if (nc.getMessageType() == NetMessageType.ALIVE) {
				if (m_strMakeSendPacket == null) {
					m_strMakeSendPacket = nc.getPacket();
					eSendMessageType = nc.getMessageType();
					iIndexTemp++;
				}
				break;
			}
			else if (nc.getMessageType() == NetMessageType.PACK) {
				if (m_strMakeSendPacket == null) {
					m_strMakeSendPacket = nc.getPacket();
					eSendMessageType = NetMessageType.PACK;
				}
				else {
					StringBuilder strMakeSendPacket = new StringBuilder();
					strMakeSendPacket.Append(m_strMakeSendPacket) ;
					strMakeSendPacket.Append(",");
					strMakeSendPacket.Append(nc.getPacket()) ;
					m_strMakeSendPacket = strMakeSendPacket.ToString( );
				}
			}
			
			iIndexTemp++;
		}
		
		m_SendNetCommandList.RemoveRange(0, iIndexTemp);
		
		if (eSendMessageType == NetMessageType.PACK) {
			m_strMakeSendPacket = AddPackCommand(m_strMakeSendPacket);
		}
		
		
		// Escapes the text and adds the account fields, the command, the index, optional quest
		// data, the resend flag and the client time.
		m_strMakeSendPacket = MakeSendPacketGetType(eSendMessageType, m_strMakeSendPacket);
		
		// send prefixes the server URL only to its own copy, so the m_SentPacket stored next holds
		// the query string alone, and resendPacket passes it through send again.
		send(m_strMakeSendPacket);

		
		//	resend 패킷 조합을 위한 보관.
		m_SentPacket = m_strMakeSendPacket;
		
		return eSendMessageType;
	}
	
	/// <summary>
	/// Rebuilds the last GET request. The final 25 characters are "&amp;client_time=" (13) plus the
	/// 12-character time written with the format 000000000.00, so 12.5 seconds gives 000000012.50.
	/// Only that tail is cut before the resend flag and a fresh time are appended. The count of 25
	/// holds while realtimeSinceStartup stays below 1e9 seconds, and command_idx is unchanged.
	/// </summary>
	void resendPacket()
	{
		string strMakeSendPacket = m_SentPacket.Remove(m_SentPacket.Length - 25);
		StringBuilder buffer = new StringBuilder();
		buffer.Append(strMakeSendPacket);
		buffer.Append("&resend=true");
		buffer.Append("&client_time=");
		buffer.Append(string.Format("{0:000000000.00}", Time.realtimeSinceStartup));
		strMakeSendPacket = buffer.ToString();
		send(strMakeSendPacket);
	}
	
	/// <summary>
	/// Marks the stored body as a resend, stamps a new client_time and sends it again. command_idx
	/// and command_jsondata are those of the original request. The casts need m_SentObjPacket to
	/// have been set by MakeSendPacketPosyType.
	/// </summary>
	void resendPostPacket()
	{
		((PostBodyJson)m_SentObjPacket).resend = true;
		((PostBodyJson)m_SentObjPacket).client_time = string.Format("{0:000000000.00}", Time.realtimeSinceStartup);
		string strSentObjPacket = JsonFx.Json.JsonWriter.Serialize(m_SentObjPacket);
		sendPost(strSentObjPacket);
	}
	
	/// <summary>
	/// Any earlier request is disposed first, since m_WWW holds one request at a time. The new WWW
	/// starts a GET to the connect URL followed by the query string.
	/// </summary>
	void send(string sendPacket)
	{
		if(m_WWW!=null){
			m_WWW.Dispose();
			m_WWW = null;
		}
		
		sendPacket = SettingManager.instance.GetConnectURL() + sendPacket;

		m_WWW = new WWW(sendPacket);
	}

	//	포스트 패킷 전송
	void sendPost(string sendPacket)
	{

		// Same one-request rule as send: the previous request is disposed before the new one is
		// created.
		if(m_WWW!=null){
			m_WWW.Dispose();
			m_WWW = null;
		}

		// The form is used only for its header table. The body is built separately and passed to
		// WWW directly, which makes the request a POST.
		WWWForm form = new WWWForm();
		Hashtable headers = form.headers;
		// One tick value, in local DateTime ticks of 100 nanoseconds, feeds the WZTIME header, the
		// VKEY header and the body encoding, so all three are computed from the same value.
		long lServerTime = System.DateTime.Now.Ticks;
		headers["WZTIME"] = lServerTime.ToString();
		headers["VKEY"] = SecretManager.instance.GetPostHeader_VKEY( sendPacket , lServerTime.ToString());
		headers["Content-Type"] = "text/html";
		byte [] body = SecretManager.instance.GetPostBody( sendPacket , lServerTime );
		// SecretManager turns the JSON into bytes. These are Base64 encoded and the resulting text
		// is sent as UTF-8.
		string bodyString = Convert.ToBase64String( body );
		m_WWW = new WWW( SettingManager.instance.GetConnectURL() , System.Text.Encoding.UTF8.GetBytes(bodyString), headers);
	}
	
	/// <summary>
	/// True only once the request has finished without an error. A failed request reports false,
	/// the same as one still running, so failures are handled by the RECEIVE timeout and resend
	/// rather than here.
	/// </summary>
	bool isExistReceivePacket()
	{
		if (m_WWW.error != null) 
			return false;
		
		if (m_WWW.isDone == true)
			return true;
		
		if (m_WWW == null)
			return false;
		
		return false;
	}
	//	get 수신.
	void processReceivePacket()
	{
		// GET replies are plain JSON text, passed to the dispatcher with no expected type.
		ReceivePacketProcess(NetMessageType.NONE, m_WWW.text);
		
		m_WWW.Dispose();
		m_WWW = null;
	}
	
	void processReceivePostPacket()
	{
		// SecretManager reads the response headers together with the body text. A null result is
		// reported as the hacking error code and nothing is dispatched, but the request is still
		// disposed below.
		Dictionary<string, string> responseHeaders = m_WWW.responseHeaders;
		
		string responseBody = SecretManager.instance.GetResponseJsonBody(responseHeaders, m_WWW.text);
		
		if (responseBody != null) {
			ReceivePacketProcess(NetMessageType.NONE, responseBody);
		}
		else {
			SysComManager.instance.ViewErrorCheck((int)SysComManager.SYSTEM_ERROR.CLITEN_HACKING_ERROR);
		}
		
		m_WWW.Dispose();
		m_WWW = null;
	}
	
	bool isExistHaveToSendPacket()
	{
		if (m_SendNetCommandList.Count > 0)
			return true;
		else
			return false;
	}
	
	/// <summary>
	/// State-check commands wait in the queue for the next 2 second WAIT pass and show no delay
	/// frame.
	/// </summary>
	public void addStateCheckPacket(NetMessageType eMessageType, string strPacket)
	{
		m_NetCommandList.Add(new NetCommand(false, eMessageType, strPacket));
	}

	public void addStateCheckPostPacket(NetMessageType eMessageType, object ObjPacket)
	{
		m_NetCommandList.Add(new NetCommand(false, eMessageType, ObjPacket));
	}
	
	/// <summary>
	/// Interrupt commands show the delay frame and set the flush flag, so WAIT sends on its next
	/// pass, about 0.1 seconds later. They travel in a request of their own, after any PACK
	/// commands queued before them.
	/// </summary>
	public void addInterruptPacket(NetMessageType eMessageType, string strPacket)
	{
		m_NetCommandList.Add(new NetCommand(true, eMessageType, strPacket));
		SysComManager.instance.ViewNetDelayFrame("NetProcManager.addInterruptPacket");
		m_bVeiewNetError = true;
		m_bInterruptFlush = true;
	}
	
	/// <summary>
	/// POST form of addInterruptPacket. The object becomes command_jsondata unchanged.
	/// </summary>
	public void addInterruptPostPacket(NetMessageType eMessageType, object ObjPacket)
	{
		m_NetCommandList.Add(new NetCommand(true, eMessageType, ObjPacket));
		SysComManager.instance.ViewNetDelayFrame("NetProcManager.addInterruptPostPacket");
		m_bVeiewNetError = true;
		m_bInterruptFlush = true;
	}



	//	Pack Message. 동일 Interface.
	public class addPacket
	{
		/// <summary>
		/// Field names are written as JSON keys and match the text built by addPackPacket, so both
		/// modes send the same pack entry shape.
		/// </summary>
		public string szCommandName;
		public object param_list;
	}

	/// <summary>
	/// Wraps one command into a pack entry text. strPacket is inserted unquoted, so it must already
	/// be JSON, and strCommandName is inserted without escaping. Example: build with {"x":1} gives
	/// {"szCommandName":"build", "param_list":{"x":1}}.
	/// </summary>
	public void addPackPacket(string strCommandName, string strPacket)
	{
		//	패킷 재조합.
		StringBuilder makePacketBuffer = new StringBuilder( );

		makePacketBuffer.Append("{\"szCommandName\":\"") ;
		makePacketBuffer.Append( strCommandName );
		makePacketBuffer.Append("\", \"param_list\":") ;
		makePacketBuffer.Append( strPacket ) ;
		makePacketBuffer.Append("}") ;

		strPacket = makePacketBuffer.ToString( );

		m_NetCommandList.Add(new NetCommand(false, NetMessageType.PACK, strPacket));
	}

	/// <summary>
	/// POST form. It keeps the object itself, so JsonFx serializes it together with the rest of the
	/// body.
	/// </summary>
	public void addPackPostPacket(string strCommandName, object ObjPacket)
	{
		addPacket ObjSendPack = new addPacket();
		ObjSendPack.szCommandName = strCommandName;
		ObjSendPack.param_list = ObjPacket;
		m_NetCommandList.Add(new NetCommand(false, NetMessageType.PACK, ObjSendPack));
	}


	/// <summary>
	/// Main loop, one step every 0.1 seconds. WAIT moves queued commands into a batch, SEND starts
	/// one request from it, RECEIVE dispatches the reply or times out, and RESEND repeats the last
	/// request. Leftover batch entries go out right after each reply, before the loop returns to
	/// WAIT.
	/// </summary>
	IEnumerator NetProcessSchedule()
	{
		setWaitStatus();
		// Clears any flush flag raised before the coroutine started. Commands queued by then still
		// go out on the first 2 second pass.
		m_bInterruptFlush = false;

		while (true) {

			switch (m_NetworkProcessStatus){
				//	0 Idle 대기
				case NetWorkProcessStatus.WAIT:
				{
					// Example: with m_BeginWaitTime at 10.0, a state-check command added at 10.5
					// goes out on the first pass at or after 12.0, while an interrupt goes out on
					// the next pass.
					if (((Time.time - m_BeginWaitTime) >= 2.0f)
					||	m_bInterruptFlush == true) {
						if (m_NetCommandList.Count > 0) {
							setSendStatus(true);
						}
						else {
							// Nothing is queued: restart the 2 second period and drop the flush
							// flag.
							setWaitStatus();
							m_bInterruptFlush = false;
						}
					}
				}
				break;
				//	1 질문 송신.
				case NetWorkProcessStatus.SEND:
				{
					// An empty batch returns to WAIT without sending anything.
					if (isExistHaveToSendPacket()) {

						NetMessageType eSendMessageType;

						if (SettingManager.instance.GetPostUse() == false) {
							eSendMessageType = sendPacket();
						}
						else {
							eSendMessageType = sendPostPacket();
						}
						
						// No reply is awaited for ALIVE, so its reply is never dispatched. The
						// next send disposes its request.
						if (eSendMessageType == NetMessageType.ALIVE) {
							setWaitStatus();
						}
						else {
							setReceiveStatus();
						}

					}
					else {
						setWaitStatus();
					}
				}
				break;
				//	2 답변 수신.
				case NetWorkProcessStatus.RECEIVE:
				{
					// A finished reply is decoded for the current mode. The mode is read again
					// here, so send and receive use matching formats only if GetPostUse does not
					// change in between.
					if (isExistReceivePacket()) {

						if (SettingManager.instance.GetPostUse() == false) {
							processReceivePacket();
						}
						else {
							processReceivePostPacket();
						}

						// Leftover entries from the same batch go out next without a WAIT pause,
						// for example an interrupt left behind by a pack request.
						if (isExistHaveToSendPacket()) {
							setSendStatus(false);
						}
						else {
							setWaitStatus();
						}

					}
					else if ((Time.time - m_BeginReceiveTime) >= SettingManager.instance.GetfPacketResendTime()) {
						setResendStatus();
					}

				}
				break;
				//	3 재송신.
				case NetWorkProcessStatus.RESEND:
				{
					// Past the limit, the in-app flags are reset outside the splash scene, the
					// count-over error is shown and the back button handling is reset. The status
					// stays RESEND, so this branch runs again on each pass until outside code,
					// such as setInit, changes the state.
					if (m_iResendCount > m_iResendMaxCount) {
						
						if (Application.loadedLevel != (int)GameLoopManager.GAME_SCENE.SPLASH) {
							if (ModuleManager.instance.CallDRATADEXGetInAppSwitchFlag()) {
								ModuleManager.instance.CallDRATADEXInAppResendProcess(false);
								ModuleManager.instance.CallDRATADEXInAppSwitchProcess(false);
							}
						}
						SysComManager.instance.ViewErrorCheck( (int)SysComManager.SYSTEM_ERROR.CLIENT_PACKET_RESEND_COUNTOVER);
						AndroidBackBtnManager.instance.AndroidBackBtnInit();
						
						//	mopub 숨김.
						if (Application.loadedLevel >= (int)GameLoopManager.GAME_SCENE.GAME_INGAME) {
							ModuleManager.instance.CallDRATADEXMopubHiddenSize( );
						}
						
					}
					else {

						// The first resend (count 0) is silent. From the second on, a batch that
						// carried the error-view flag shows the packet error frame, after
						// resetting the in-app flags outside the splash scene.
						if (m_bVeiewNetError) {
							if (m_iResendCount != 0) {
								if (Application.loadedLevel != (int)GameLoopManager.GAME_SCENE.SPLASH) {
									if (ModuleManager.instance.CallDRATADEXGetInAppSwitchFlag()) {
										ModuleManager.instance.CallDRATADEXInAppResendProcess(false);
										ModuleManager.instance.CallDRATADEXInAppSwitchProcess(false);
									}
								}
								SysComManager.instance.ViewErrorCheck((int)SysComManager.SYSTEM_ERROR.CLIENT_PACKET_ERROR);
							}
						}
						// The resend follows the current mode. resendPacket needs m_SentPacket,
						// and resendPostPacket needs m_SentObjPacket from a send in the same mode.
						if (SettingManager.instance.GetPostUse() == false) {
							resendPacket();
						}
						else {
							resendPostPacket();
						}
						// Waits again with a fresh timer. The count rises after the resend, so
						// counts 0 to 3 each produce one resend.
						setReceiveStatus();

						m_iResendCount++;
					}
				}
				break;
				
				// Nothing happens in DISCONNECTED. The loop keeps ticking and the queues keep
				// growing.
				case NetWorkProcessStatus.DISCONNECTED:
				{
				}
				break;
			}
			yield return new WaitForSeconds(m_fPacketWaitTime);
		}
	}

	/// <summary>
	/// Read by both packet builders. While it is true, the quest-related command types carry
	/// req_jsondata set to {"bQuestList":true}.
	/// </summary>
	public bool QuestRunStateValue
	{
		get{ return m_bQuestRunState; }
		set{ m_bQuestRunState = value; } 
	}

	//	quest paccket	//QuestWork
	private class AddQuestPacketInfo
	{
		/// <summary>
		/// Serializes to {"bQuestList":true}, the same text that AddQuestPacket escapes into the
		/// GET query.
		/// </summary>
		public bool bQuestList = true;
	}
	/// <summary>
	/// Returns the flag object for the 17 command types listed and null for every other type, which
	/// leaves req_jsondata null in the body. PACK is in the list, so every pack request carries the
	/// flag while quests run.
	/// </summary>
	object AddQuestPostPacket(NetMessageType eSendMessageType)
	{
		//	quest
		AddQuestPacketInfo addQuestInfo;
		
		switch ( eSendMessageType )
		{
		case NetMessageType.BUILD:
		case NetMessageType.NEXTBUILDSTEP:
		case NetMessageType.EXPANSIONFIELD:
		case NetMessageType.MOVEBUILDING:
		case NetMessageType.SELLBUILDING:
		case NetMessageType.ENDPRODUCE:
		case NetMessageType.BEGINPRODUCE:
		case NetMessageType.ITEMIVEN:
		case NetMessageType.BATTLEREWARD:
		case NetMessageType.REMOVEARMY:

		case NetMessageType.STRENGTHEN_UNIT:
		case NetMessageType.EVOLVE_UNIT:
		case NetMessageType.SET_SKILL:

		case NetMessageType.GACHA:
		case NetMessageType.TRAINING_UNIT:
		case NetMessageType.PACK:
		case NetMessageType.EQUIP_UNIT:

			addQuestInfo = new AddQuestPacketInfo();
			return addQuestInfo;
		}
		return null;
	}

	/// <summary>
	/// GET counterpart with the same 17 types. It appends an escaped req_jsondata field before the
	/// resend and time fields are added, which keeps the 25-character tail that resendPacket cuts.
	/// </summary>
	string AddQuestPacket(NetMessageType eSendMessageType, string strSendMessage)	//QuestWork
	{
		//	quest
		switch ( eSendMessageType )
		{
		case NetMessageType.BUILD:
		case NetMessageType.NEXTBUILDSTEP:
		case NetMessageType.EXPANSIONFIELD:
		case NetMessageType.MOVEBUILDING:
		case NetMessageType.SELLBUILDING:
		case NetMessageType.ENDPRODUCE:
		case NetMessageType.BEGINPRODUCE:
		case NetMessageType.ITEMIVEN:
		case NetMessageType.BATTLEREWARD:
		case NetMessageType.REMOVEARMY:

		case NetMessageType.STRENGTHEN_UNIT:
		case NetMessageType.EVOLVE_UNIT:
		case NetMessageType.SET_SKILL:

		case NetMessageType.GACHA:
		case NetMessageType.TRAINING_UNIT:
		case NetMessageType.PACK:
		case NetMessageType.EQUIP_UNIT:

			string strData = WWW.EscapeURL("{\"bQuestList\":true}");
			StringBuilder strSearchBuffer = new StringBuilder( );
			strSearchBuffer.Append(strSendMessage) ;
			strSearchBuffer.Append("&req_jsondata=") ;
			strSearchBuffer.Append(strData) ;
			strSendMessage = strSearchBuffer.ToString( );
			break;
		}
		return strSendMessage;
	}

	/// <summary>
	/// Wraps comma-joined pack entries in the pack envelope. Example: entries A,B with a command
	/// time of 500 give {"iCommandTime":500, "command_list":[A,B]}.
	/// </summary>
	string AddPackCommand( string strMessage )
	{
		StringBuilder strSearchBuffer = new StringBuilder( );
		strSearchBuffer.Append("{\"iCommandTime\":");
		strSearchBuffer.Append(UserManager.instance.GetCommandTime());
		strSearchBuffer.Append(", \"command_list\":[") ;
		strSearchBuffer.Append( strMessage ) ;
		strSearchBuffer.Append("]}") ;
		strMessage = strSearchBuffer.ToString( );
		return strMessage;
	}


	/// <summary>
	/// Object form of the same envelope. The list stored is the one sendPostPacket built.
	/// </summary>
	object AddPackPostCommand( List<object> objMessage )
	{
		addPackSend objPack = new addPackSend();
		objPack.iCommandTime = UserManager.instance.GetCommandTime();
		objPack.command_list = objMessage;
		return objPack;
	}
	
	///////////////// packet generate

	private class PostBodyJson
	{
		/// <summary>
		/// Field names become the JSON keys of the POST body and match the GET query parameter
		/// names.
		/// </summary>
		public string login_key;
		public long account_id;
		public string command;
		public object command_jsondata;
		public object req_jsondata;
		public int command_idx;
		public long hub_uid;
		public bool resend;
		public string client_time;
	};

	/// <summary>
	/// Fills the POST body from UserManager and DRATADEXHub2Manager, stores it for resendPostPacket
	/// and returns its JSON text. The sequence index is read first and then advanced, so
	/// consecutive requests carry 0, 1, 2 and so on.
	/// </summary>
	string MakeSendPacketPosyType(NetMessageType eMessageType, object strMessageObj)
	{
		PostBodyJson m_PostBodyJsonObj = new PostBodyJson();
			
		m_PostBodyJsonObj.login_key = UserManager.instance.GetLoginKey();
		m_PostBodyJsonObj.account_id = UserManager.instance.GetAccountKey();
		m_PostBodyJsonObj.command = GetPacketCommand(eMessageType);
		m_PostBodyJsonObj.command_jsondata = strMessageObj;
		m_PostBodyJsonObj.command_idx = m_iSendCountIdx;
		m_PostBodyJsonObj.hub_uid = DRATADEXHub2Manager.instance.GetHubUIDForNetProcess();
		m_PostBodyJsonObj.resend = false;
		// Example: 12.5 seconds since startup gives "000000012.50".
		m_PostBodyJsonObj.client_time = string.Format("{0:000000000.00}", Time.realtimeSinceStartup);
		if (instance.QuestRunStateValue) {
			m_PostBodyJsonObj.req_jsondata = AddQuestPostPacket(eMessageType);
		}
		
		m_iSendCountIdx++;
		
		m_SentObjPacket = m_PostBodyJsonObj;
		string strMakeSendPacket = JsonFx.Json.JsonWriter.Serialize(m_PostBodyJsonObj);
				
		return strMakeSendPacket;
	}
	
	//	GET패킷 조합
	string MakeSendPacketGetType(NetMessageType eMessageType, string strMessage)
	{
		// Escapes the JSON so that braces, quotes, commas and ampersands stay inside one query
		// parameter.
		strMessage = WWW.EscapeURL(strMessage);

		StringBuilder strSearchBuffer = new StringBuilder( );
		strSearchBuffer.Append("?") ;
		strSearchBuffer.Append("login_key=") ;
		strSearchBuffer.Append(UserManager.instance.GetLoginKey()) ;
		strSearchBuffer.Append("&account_id=") ;
		strSearchBuffer.Append(UserManager.instance.GetAccountKey()) ;
		strSearchBuffer.Append("&") ;
		// In GET mode GetPacketCommand returns "command=name", so it is appended as a whole
		// key=value pair.
		strSearchBuffer.Append(GetPacketCommand(eMessageType)) ;
		strSearchBuffer.Append("&command_jsondata=") ;
		strSearchBuffer.Append(strMessage) ;
		strSearchBuffer.Append("&command_idx=") ;
		strSearchBuffer.Append(m_iSendCountIdx) ;
		strSearchBuffer.Append("&hub_uid=") ;
		strSearchBuffer.Append(DRATADEXHub2Manager.instance.GetHubUIDForNetProcess()) ;
		strMessage = strSearchBuffer.ToString( );
		
		// Advanced after use, so the query carries the value from before this increment.
		m_iSendCountIdx++;
		

		//	quest set
		if (instance.QuestRunStateValue) {
			//	quest info.
			strMessage = AddQuestPacket(eMessageType, strMessage);
		}

		// These two fields must stay last, because resendPacket cuts the client_time field by its
		// length.
		strSearchBuffer = new StringBuilder( );
		strSearchBuffer.Append(strMessage) ;
		strSearchBuffer.Append("&resend=false") ;
		strSearchBuffer.Append("&client_time=") ;
		strSearchBuffer.Append(string.Format("{0:000000000.00}", Time.realtimeSinceStartup)) ;
		strMessage = strSearchBuffer.ToString( );

		return strMessage;
	}

	
	///////////////// receive & process
	

	//	responce check class
	private class ReceiveCommandType
	{
		/// <summary>
		/// echo selects CheckReceiveMessage over ReceiveMessage for the login commands, and
		/// iErrorCode is used only by the default branch.
		/// </summary>
		public string command;
		public bool echo;
		public int iErrorCode;
	};

	/// <summary>
	/// Only command, echo and iErrorCode are read here. The full reply text goes to the matching
	/// handler. PackPacket routes each reply of a pack through here as well.
	/// </summary>
	public void ReceivePacketProcess(NetMessageType eReceiveMessageType, string strReceiveMessage)
	{
		// Runs before parsing, so it happens even for replies rejected below.
		SysComManager.instance.CheckNetworkErrorFrame();

		ReceiveCommandType ObjReceiveMessage = JsonFx.Json.JsonReader.Deserialize<ReceiveCommandType>(strReceiveMessage);
		// A null header is reported as the hacking error code and nothing is dispatched.
		if (ObjReceiveMessage == null) {
			SysComManager.instance.ViewErrorCheck((int)SysComManager.SYSTEM_ERROR.CLITEN_HACKING_ERROR);
			return;
		}

		// Case labels use the same names GetPacketCommand sends. A reply whose command has no
		// case, including "alive" or a missing command, goes to the default branch, which passes
		// its iErrorCode to ViewErrorCheck.
		switch ( ObjReceiveMessage.command )
		{
		default:
			SysComManager.instance.ViewErrorCheck(ObjReceiveMessage.iErrorCode);
			break;
		case "notice":
			NoticePacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "pack":
			// Pack replies are dropped while the game state is INIT_BATTLE, INGAME_BATTLE or
			// HERO_COLLECTION. The request still counts as answered, and the loop moves on.
			if( GameLoopManager.instance.GetGameState() != GameLoopManager.INIT_STEP.INIT_BATTLE
			&& GameLoopManager.instance.GetGameState() != GameLoopManager.INIT_STEP.INGAME_BATTLE
			&& GameLoopManager.instance.GetGameState() != GameLoopManager.INIT_STEP.HERO_COLLECTION)
			{
				PackPacket.instance.ReceiveMessage( strReceiveMessage ); // Received Packet Check.
			}
			break;
		// When echo is true, the reply goes to the check handler. CHECK_EMULATOR_LOGIN requests
		// use this same command name.
		case "emulator_login":
			//	클라체크패킷일 경우.
			if (ObjReceiveMessage.echo) {
				EmulatorLoginPacket.instance.CheckReceiveMessage( strReceiveMessage );
			}
			else {
				EmulatorLoginPacket.instance.ReceiveMessage( strReceiveMessage );
			}
			break;
		case "pass_hub_login":
			//	클라체크패킷일 경우.
			if (ObjReceiveMessage.echo) {
				PassHubLoginPacket.instance.CheckReceiveMessage( strReceiveMessage );
			}
			else {
				PassHubLoginPacket.instance.ReceiveMessage( strReceiveMessage );
			}
			break;
		case "full_synchronize":
			FullSyncPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "build":
			BuildPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "user_info":
			UserInfoPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "next_build_step":
			NextBuildStepPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "expansion_field":
			ExpansionFieldPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "sell_building":
			SellBuildingPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "move_building":
			MoveBuildingPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "end_produce":
			EndProducePacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "begin_produce":
			BeginProducePacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "add_turn":
			AddTurnPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "hidden_enemy_info":
			HiddenEnemyPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "units_info":
			ArmiesInfoPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "items_info":
			ItemsInfoPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "item_inventory_function":
			ItemInvenFuncPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "battle_result":
			BattleResultPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "remove_unit":
			RemoveArmyPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "ts_mod_user_info":
			TestModePacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "quests_info":
			QuestsInfoPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "complete_quest":
			CompleteQuestPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "buy_sub_quest":
			BuySubQuestPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "start_quest":
			StartQuest.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "cancel_sub_quest":
			CancelQuestPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "simple_synchronize":
			SyncPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "search_sub_quest_product":
			SearchQuestPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "accelerate_produce":
			AccelProducePacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "search_cash_product":
			SearchCashPodPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "buy_cash_product":
			BuyCashPodPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "ready_buy_cash_product":
			ReadyCashPodPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "check_ver":
			CheckVerPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "mail_list":
			MailListPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "mail_function":
			MailFucPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "search_user":
			SearchUserPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "change_present_option":
			PresentOptionPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "send_mail":
			SendMailPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "enter_node":
			EnterNodePacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "reset_account":
			ResetAccountPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "gacha":
			GachaPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "training_unit":
			TrainingUnitPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "come_in_gacha":
			ComeInGachaPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "ts_mod_unit":
			TestUnitPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "ts_mod_tower":
			TestTowerPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "mail_count":
			MailCountPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
			
		case "scenario_info":
			ScenarioInfoPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "equip_unit":
			EquipUnitPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "info_pack":
			InfoPackPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "ts_mod_item":
			TestItemPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "ts_mod_skill":
			TestSkillPacket.instance.ReceiveMessage(strReceiveMessage);
			break;
		case "battle_start":
			BattleStartPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "search_battle_enemys":
			SearchGroundPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "scenario_battle_continue":
			BattleContinuePacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "battle_record":
			BattleRecordPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "request_friend":
			RequestFriendPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "remove_friend":
			RemoveFriendPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "friend_list":
			FriendListPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "come_in_battle":
			ComeInBattlePacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "search_trophy_product":
			SearchHonorPodPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "buy_trophy_product":
			BuyTrophyPodPacket.instance.ReceiveMessage( strReceiveMessage );
			break;

		case "strengthen_unit":
			StrengthUnitPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "evolve_unit":
			EvolveUnitPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "expansion_material_slot":
			ExpMaterialSlotPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "skill_info":
			SkillInfoPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "reset_skill_point":
			ResetSkillPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "set_skill":
			SetSkillPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "invest_add_skill_effect":
			InvestSkillPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "come_in_strengthen_unit":
			ComeInStrengthPacket.instance.ReceiveMessage( strReceiveMessage );
			break;

		case "take_reward_stage_mission":
			RewardStagePacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "stage_event_info":
			StageEventPacket.instance.ReceiveMessage( strReceiveMessage );
			break;

		case "level_up":
			LevelUpPacket.instance.ReceiveMessage( strReceiveMessage );
			break;

		case "sell_unit":
			SellUnitPacket.instance.ReceiveMessage( strReceiveMessage );
			break;

		// Same echo split as the other login replies. CHECK_HUB2_GUEST_LOGIN requests share this
		// command name.
		case "hub2_guest_login":
			if (ObjReceiveMessage.echo) {
				Hub2GuestLoginPacket.instance.CheckReceiveMessage( strReceiveMessage );
			}
			else {
				Hub2GuestLoginPacket.instance.ReceiveMessage( strReceiveMessage );
			}
			break;
		case "hub2_login":
			//	클라체크패킷일 경우.
			if (ObjReceiveMessage.echo) {
				Hub2LoginPacket.instance.CheckReceiveMessage( strReceiveMessage );
			}
			else {
				Hub2LoginPacket.instance.ReceiveMessage( strReceiveMessage );
			}
			break;

		case "bind_hub2":
			BindHub2Packet.instance.ReceiveMessage( strReceiveMessage );

			break;
		case "check_bind_hub2":
			CheckBindHub2Packet.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "bind_facebook":
			BindFBPacket.instance.ReceiveMessage( strReceiveMessage );
			break;

		case "invite_friend":
			InvFriendPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "come_in_invite":
			ComeInInvitePacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "come_in_collection":
			ComeInCollectionPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "come_in_tower":
			ComeInTowerPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "take_tower_battle_reward":
			TakeTowerBattleRewardPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "take_collection_reward":
			TakeCollectionRewardPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "recommend_search_user":
			RecomFriendPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "complete_review":
			ReviewPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		// Push replies use the handler's CallDRATADEXServerRecivePacket entry point instead of
		// ReceiveMessage.
		case "send_push":
			ServerPushPacket.instance.CallDRATADEXServerRecivePacket(strReceiveMessage);
			break;
		case "change_option":
			OptionPacket.instance.ReceiveMessage(strReceiveMessage);
			break;
		case "push_option_info":		//	옵션 push syncronize
			OptionInfoSync.instance.ReceiveMessage(strReceiveMessage);
			break;

		case "expansion_item_slot":	//	장벽 슬롯.
			ItemExpansionSlotPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "expansion_unit_slot":	//	장벽 슬롯.
			UnitExpansionSlotPacket.instance.ReceiveMessage( strReceiveMessage );
			break;

		case "analyze_unit":
			HeroDisassemblePacket.instance.ReceiveMessage(strReceiveMessage);
			break;

		case "ranking":
			RankingPacket.instance.ReceiveMessage( strReceiveMessage );
			break;

		case "take_battle_social_point":
			TakePointPacket.instance.ReceiveMessage( strReceiveMessage );
			break;

		case "buy_gem_product":
			BuyGemPodPacket.instance.ReceiveMessage( strReceiveMessage );
			break;

		case "come_in_rank_reward":
			Come_In_Rank_Reward_Packet.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "take_rank_reward":
			Take_Rank_Reward_Packet.instance.ReceiveMessage( strReceiveMessage );
			break;

		case "come_in_enchant_item":	//	아이템 tap 진입.
			ComeInEnchantItemPacket.instance.ReceiveMessage( strReceiveMessage );
			break;

		case "enhance_item":	//	강화 tap
			ItemEnchancePacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "enchant_item":	//	옵션 tap
			ItemEnchantPacket.instance.ReceiveMessage( strReceiveMessage );
			break;
		case "reset_enchant_item":	//	옵션 리셋 tap
			ItemResetEnchantPacket.instance.ReceiveMessage( strReceiveMessage );
			break;

		case "analyze_item":	//	분해 tap
			ItemDisassemblePakcet.instance.ReceiveMessage( strReceiveMessage );
			break;

		case "sell_item":	//	판매 tap
			ItemSellPacket.instance.ReceiveMessage( strReceiveMessage );
			break;

		case "take_tutorial_reward":
			TakeTutorialRewardPacket.instance.ReceiveMessage( strReceiveMessage );
			break;

		case "set_lock_item_unit":	//	아이템 장벽 설정.
			ItemLockPacket.instance.ReceiveMessage( strReceiveMessage );
			break;

		case "search_single_cash_product":
			SearchSingleCashProduct.instance.ReceiveMessage( strReceiveMessage );
			break;

		}
	}
	
	/// <summary>
	/// Maps a type to its server command name in two forms: "command=name" for a GET query and the
	/// bare name for the POST command field. GetPostUse picks which one is returned. A type with no
	/// case, such as NONE or FAIL, yields null.
	/// </summary>
	string GetPacketCommand(NetMessageType eSendMessageType)
	{
		string strCommand = null;
		string strCommand_json = null;
		switch ( eSendMessageType )
		{
		case NetMessageType.NOTICE:
		{
			strCommand = "command=notice";
			strCommand_json = "notice";
			break;
		}
		case NetMessageType.PACK:
		{
			strCommand = "command=pack";
			strCommand_json = "pack";
			break;
		}
		// Both login types map to one command, and the reply's echo flag tells them apart on
		// return.
		case NetMessageType.CHECK_EMULATOR_LOGIN:
		case NetMessageType.EMULATOR_LOGIN:
		{
			strCommand = "command=emulator_login";
			strCommand_json = "emulator_login";
			break;
		}
		case NetMessageType.CHECK_PASS_HUB_LOGIN:
		case NetMessageType.PASS_HUB_LOGIN:
		{
			strCommand = "command=pass_hub_login";
			strCommand_json = "pass_hub_login";
			break;
		}
		case NetMessageType.FULL_SYNCHRONIZE:
		{
			strCommand = "command=full_synchronize";
			strCommand_json = "full_synchronize";
			break;
		}
		case NetMessageType.BUILD:
		{
			strCommand = "command=build";
			strCommand_json = "build";
			break;
		}
		case NetMessageType.USERINFO:
		{
			strCommand = "command=user_info";
			strCommand_json = "user_info";
			break;
		}
		case NetMessageType.NEXTBUILDSTEP:
		{
			strCommand = "command=next_build_step";
			strCommand_json = "next_build_step";
			break;
		}
		case NetMessageType.EXPANSIONFIELD:
		{
			strCommand = "command=expansion_field";
			strCommand_json = "expansion_field";
			break;
		}
		case NetMessageType.SELLBUILDING:
		{
			strCommand = "command=sell_building";
			strCommand_json = "sell_building";
			break;
		}
		case NetMessageType.MOVEBUILDING:
		{
			strCommand = "command=move_building";
			strCommand_json = "move_building";
			break;
		}
		case NetMessageType.ENDPRODUCE:
		{
			strCommand = "command=end_produce";
			strCommand_json = "end_produce";
			break;
		}
		case NetMessageType.BEGINPRODUCE:
		{
			strCommand = "command=begin_produce";
			strCommand_json = "begin_produce";
			break;
		}
		case NetMessageType.ADDTURN:
		{
			strCommand = "command=add_turn";
			strCommand_json = "add_turn";
			break;
		}
		case NetMessageType.HIDDENENEMY:
		{
			strCommand = "command=hidden_enemy_info";
			strCommand_json = "hidden_enemy_info";
			break;
		}
		// Several names differ from their enum names: ARMIESINFO sends units_info, REMOVEARMY
		// sends remove_unit and HIDDENENEMY sends hidden_enemy_info. Search by the command string
		// when matching a request to its reply handler.
		case NetMessageType.ARMIESINFO:
		{
			strCommand = "command=units_info";
			strCommand_json = "units_info";
			break;
		}
		case NetMessageType.ITEMSINFO:
		{
			strCommand = "command=items_info";
			strCommand_json = "items_info";
			break;
		}
		case NetMessageType.ITEMIVEN:
		{
			strCommand = "command=item_inventory_function";
			strCommand_json = "item_inventory_function";
			break;
		}
		case NetMessageType.BATTLERESULT:
		{
			strCommand = "command=battle_result";
			strCommand_json = "battle_result";
			break;
		}
		case NetMessageType.REMOVEARMY:
		{
			strCommand = "command=remove_unit";
			strCommand_json = "remove_unit";
			break;
		}
		case NetMessageType.SET_TEST_MODE:
		{
			strCommand = "command=ts_mod_user_info";
			strCommand_json = "ts_mod_user_info";
			break;
		}
		case NetMessageType.QUESTS_INFO:
		{
			strCommand = "command=quests_info";
			strCommand_json = "quests_info";
			break;
		}
		case NetMessageType.COMPLETE_QUEST:
		{
			strCommand = "command=complete_quest";
			strCommand_json = "complete_quest";
			break;
		}
		case NetMessageType.BUY_SUB_QUEST:
		{
			strCommand = "command=buy_sub_quest";
			strCommand_json = "buy_sub_quest";
			break;
		}
		case NetMessageType.START_QUEST:
		{
			strCommand = "command=start_quest";
			strCommand_json = "start_quest";
			break;
		}
		case NetMessageType.CANCEL_SUB_QUEST:
		{
			strCommand = "command=cancel_sub_quest";
			strCommand_json = "cancel_sub_quest";
			break;
		}
		case NetMessageType.SIMPLE_SYNCHRONIZE:
		{
			strCommand = "command=simple_synchronize";
			strCommand_json = "simple_synchronize";
			break;
		}
		case NetMessageType.SEARCH_SUB_QUEST_PRODUCT:
		{
			strCommand = "command=search_sub_quest_product";
			strCommand_json = "search_sub_quest_product";
			break;
		}
		case NetMessageType.ACCELERATE_PRODUCE:
		{
			strCommand = "command=accelerate_produce";
			strCommand_json = "accelerate_produce";
			break;
		}
		case NetMessageType.SEARCH_CASH_PRODUCT:
		{
			strCommand = "command=search_cash_product";
			strCommand_json = "search_cash_product";
			break;
		}
		case NetMessageType.BUY_CASH_PRODUCT:
		{
			strCommand = "command=buy_cash_product";
			strCommand_json = "buy_cash_product";
			break;
		}
		case NetMessageType.READY_BUY_CASH_PRODUCT:
		{
			strCommand = "command=ready_buy_cash_product";
			strCommand_json = "ready_buy_cash_product";
			break;
		}
		case NetMessageType.CHECK_VER:
		{
			strCommand = "command=check_ver";
			strCommand_json = "check_ver";
			break;
		}
		case NetMessageType.MAIL_LIST:
		{
			strCommand = "command=mail_list";
			strCommand_json = "mail_list";
			break;
		}
		case NetMessageType.MAIL_FUNCTION:
		{
			strCommand = "command=mail_function";
			strCommand_json = "mail_function";
			break;
		}
		case NetMessageType.SEARCH_USER:
		{
			strCommand = "command=search_user";
			strCommand_json = "search_user";
			break;
		}
		case NetMessageType.CHANGE_PRESENT_OPTION:
		{
			strCommand = "command=change_present_option";
			strCommand_json = "change_present_option";
			break;
		}
		case NetMessageType.SEND_MAIL:
		{
			strCommand = "command=send_mail";
			strCommand_json = "send_mail";
			break;
		}
		case NetMessageType.ENTER_NODE:
		{
			strCommand = "command=enter_node";
			strCommand_json = "enter_node";
			break;
		}
		case NetMessageType.RESET_ACCOUNT:
		{
			strCommand = "command=reset_account";
			strCommand_json = "reset_account";
			break;
		}
		case NetMessageType.GACHA:
		{
			strCommand = "command=gacha";
			strCommand_json = "gacha";
			break;
		}
		case NetMessageType.TRAINING_UNIT:
		{
			strCommand = "command=training_unit";
			strCommand_json = "training_unit";
			break;
		}
		case NetMessageType.COME_IN_GACHA:
		{
			strCommand = "command=come_in_gacha";
			strCommand_json = "come_in_gacha";
			break;
		}
		case NetMessageType.TS_MOD_UNIT:
		{
			strCommand = "command=ts_mod_unit";
			strCommand_json = "ts_mod_unit";
			break;
		}
		case NetMessageType.TS_MOD_TOWER:
		{
			strCommand = "command=ts_mod_tower";
			strCommand_json = "ts_mod_tower";
			break;
		}
		case NetMessageType.MAIL_COUNT:
		{
			strCommand = "command=mail_count";
			strCommand_json = "mail_count";
			break;
		}
		case NetMessageType.SCENARIO_INFO:
		{
			strCommand = "command=scenario_info";
			strCommand_json = "scenario_info";
			break;
		}
		case NetMessageType.EQUIP_UNIT:
		{
			strCommand = "command=equip_unit";
			strCommand_json = "equip_unit";
			break;
		}
		case NetMessageType.INFO_PACK:
		{
			strCommand = "command=info_pack";
			strCommand_json = "info_pack";
			break;
		}

		case NetMessageType.TS_MOD_ITEM:
		{
			strCommand = "command=ts_mod_item";
			strCommand_json = "ts_mod_item";
			break;
		}
		case NetMessageType.TS_MOD_SKILL:
		{
			strCommand = "command=ts_mod_skill";
			strCommand_json = "ts_mod_skill";
			break;
		}


		case NetMessageType.BATTLE_START:
		{
			strCommand = "command=battle_start";
			strCommand_json = "battle_start";
			break;
		}
		case NetMessageType.SEARCH_BATTLE_ENEMYS:
		{
			strCommand = "command=search_battle_enemys";
			strCommand_json = "search_battle_enemys";
			break;
		}
		// BATTLE_CONTINUE sends scenario_battle_continue, which is the label the receive switch
		// uses.
		case NetMessageType.BATTLE_CONTINUE:
		{
			strCommand = "command=scenario_battle_continue";
			strCommand_json = "scenario_battle_continue";
			break;
		}
		case NetMessageType.BATTLE_RECORD:
		{
			strCommand = "command=battle_record";
			strCommand_json = "battle_record";
			break;
		}
		case NetMessageType.REQUEST_FRIEND:
		{
			strCommand = "command=request_friend";
			strCommand_json = "request_friend";
			break;
		}
		case NetMessageType.REMOVE_FRIEND:
		{
			strCommand = "command=remove_friend";
			strCommand_json = "remove_friend";
			break;
		}
		case NetMessageType.FRIEND_LIST:
		{
			strCommand = "command=friend_list";
			strCommand_json = "friend_list";
			break;
		}
		case NetMessageType.COME_IN_BATTLE:
		{
			strCommand = "command=come_in_battle";
			strCommand_json = "come_in_battle";
			break;
		}
		case NetMessageType.SEARCH_TROPHY_PRODUCT:
		{
			strCommand = "command=search_trophy_product";
			strCommand_json = "search_trophy_product";
			break;
		}
		case NetMessageType.BUY_TROPHY_PRODUCT:
		{
			strCommand = "command=buy_trophy_product";
			strCommand_json = "buy_trophy_product";
			break;
		}
		case NetMessageType.STRENGTHEN_UNIT:
		{
			strCommand = "command=strengthen_unit";
			strCommand_json = "strengthen_unit";
			break;
		}
		case NetMessageType.EVOLVE_UNIT:
		{
			strCommand = "command=evolve_unit";
			strCommand_json = "evolve_unit";
			break;
		}
		case NetMessageType.EXP_MATERIAL_SLOT:
		{
			strCommand = "command=expansion_material_slot";
			strCommand_json = "expansion_material_slot";
			break;
		}
		case NetMessageType.SKILL_INFO:
		{
			strCommand = "command=skill_info";
			strCommand_json = "skill_info";
			break;
		}
		case NetMessageType.RESET_SKILL_POINT:
		{
			strCommand = "command=reset_skill_point";
			strCommand_json = "reset_skill_point";
			break;
		}
		case NetMessageType.SET_SKILL:
		{
			strCommand = "command=set_skill";
			strCommand_json = "set_skill";
			break;
		}
		case NetMessageType.INVEST_ADD_SKILL_EFFECT:
		{
			strCommand = "command=invest_add_skill_effect";
			strCommand_json = "invest_add_skill_effect";
			break;
		}
		case NetMessageType.COME_IN_STRENGTHEN_UNIT:
		{
			strCommand = "command=come_in_strengthen_unit";
			strCommand_json = "come_in_strengthen_unit";
			break;
		}
		case NetMessageType.TAKE_REWARD_STAGE_MISSION:
		{
			strCommand = "command=take_reward_stage_mission";
			strCommand_json = "take_reward_stage_mission";
			break;
		}

		case NetMessageType.STAGE_EVENT_INFO:
		{
			strCommand = "command=stage_event_info";
			strCommand_json = "stage_event_info";
			break;
		}
		case NetMessageType.LEVEL_UP:
		{
			strCommand = "command=level_up";
			strCommand_json = "level_up";
			break;
		}
		case NetMessageType.SELL_UNIT:
		{
			strCommand = "command=sell_unit";
			strCommand_json = "sell_unit";
			break;
		}

		case NetMessageType.CHECK_HUB2_GUEST_LOGIN:
		case NetMessageType.HUB2_GUEST_LOGIN:
		{
			strCommand = "command=hub2_guest_login";
			strCommand_json = "hub2_guest_login";
			break;
		}
		case NetMessageType.CHECK_HUB2_LOGIN:
		case NetMessageType.HUB2_LOGIN:
		{
			strCommand = "command=hub2_login";
			strCommand_json = "hub2_login";
			break;
		}


		case NetMessageType.BIND_HUB2:
		{
			strCommand = "command=bind_hub2";
			strCommand_json = "bind_hub2";
			break;
		}
		case NetMessageType.CHECK_BIND_HUB2:
		{
			strCommand = "command=check_bind_hub2";
			strCommand_json = "check_bind_hub2";
			break;
		}
		case NetMessageType.BIND_FACEBOOK:
		{
			strCommand = "command=bind_facebook";
			strCommand_json = "bind_facebook";
			break;
		}


		case NetMessageType.INVITE_FRIEND:
		{
			strCommand = "command=invite_friend";
			strCommand_json = "invite_friend";
			break;
		}
		case NetMessageType.COME_IN_INVITE:
		{
			strCommand = "command=come_in_invite";
			strCommand_json = "come_in_invite";
			break;
		}
		case NetMessageType.COME_IN_COLLECTION:
		{
			strCommand = "command=come_in_collection";
			strCommand_json = "come_in_collection";
			break;
		}
		case NetMessageType.COME_IN_TOWER:
		{
			strCommand = "command=come_in_tower";
			strCommand_json = "come_in_tower";
			break;
		}
		case NetMessageType.TAKE_TOWER_BATTLE_REWARD:
		{
			strCommand = "command=take_tower_battle_reward";
			strCommand_json = "take_tower_battle_reward";
			break;
		}
		case NetMessageType.TAKE_COLLECTION_REWARD:
		{
			strCommand = "command=take_collection_reward";
			strCommand_json = "take_collection_reward";
			break;
		}
		case NetMessageType.RECOMMEND_SEARCH_USER:
		{
			strCommand = "command=recommend_search_user";
			strCommand_json = "recommend_search_user";
			break;
		}
		// REVIEW_REWARD sends complete_review, SERVER_PUSH sends send_push and OPTION_SYNC sends
		// push_option_info. The receive switch uses these same strings.
		case NetMessageType.REVIEW_REWARD:
		{
			strCommand = "command=complete_review";
			strCommand_json = "complete_review";
			break;
		}
		case NetMessageType.SERVER_PUSH:
		{
			strCommand = "command=send_push";
			strCommand_json = "send_push";
			break;
		}
		case NetMessageType.CHANGE_OPTION:
		{
			strCommand = "command=change_option";
			strCommand_json = "change_option";
			break;
		}
		case NetMessageType.OPTION_SYNC:
		{
			strCommand = "command=push_option_info";
			strCommand_json = "push_option_info";
			break;
		}
		case NetMessageType.EXPANSION_ITEM_SLOT:
		{
			strCommand = "command=expansion_item_slot";
			strCommand_json = "expansion_item_slot";
			break;
		}
		case NetMessageType.EXPANSION_UNIT_SLOT:
		{
			strCommand = "command=expansion_unit_slot";
			strCommand_json = "expansion_unit_slot";
			break;
		}
		// HERO_DISASSEMBLE and ITEM_DISASSEMBLE send analyze_unit and analyze_item respectively.
		case NetMessageType.HERO_DISASSEMBLE:
		{
			strCommand = "command=analyze_unit";
			strCommand_json = "analyze_unit";
			break;
		}
		case NetMessageType.RANKING_CONNECT:
		{
			strCommand = "command=ranking";
			strCommand_json = "ranking";
			break;
		}
		case NetMessageType.TAKE_BATTLE_SOCIAL_POINT:
		{
			strCommand = "command=take_battle_social_point";
			strCommand_json = "take_battle_social_point";
			break;
		}
		case NetMessageType.BUY_GEM_PRODUCT:
		{
			strCommand = "command=buy_gem_product";
			strCommand_json = "buy_gem_product";
			break;
		}
		// ALIVE has a command name but no case in ReceivePacketProcess. Its reply is never
		// dispatched anyway, since SEND skips RECEIVE for it.
		case NetMessageType.ALIVE:
		{
			strCommand = "command=alive";
			strCommand_json = "alive";
			break;
		}

		case NetMessageType.COME_IN_RANK_REWARD:
		{
			strCommand = "command=come_in_rank_reward";
			strCommand_json = "come_in_rank_reward";
			break;
		}
		case NetMessageType.TAKE_RANK_REWARD:
		{
			strCommand = "command=take_rank_reward";
			strCommand_json = "take_rank_reward";
			break;
		}
		
		// COME_INT_ENCHANT_ITEM sends come_in_enchant_item and ENCHANCE_ITEM sends enhance_item.
		case NetMessageType.COME_INT_ENCHANT_ITEM:
		{
			strCommand = "command=come_in_enchant_item";
			strCommand_json = "come_in_enchant_item";
			break;
		}
		case NetMessageType.ENCHANCE_ITEM:
		{
			strCommand = "command=enhance_item";
			strCommand_json = "enhance_item";
			break;
		}
		case NetMessageType.ENCHANT_ITEM:
		{
			strCommand = "command=enchant_item";
			strCommand_json = "enchant_item";
			break;
		}
		case NetMessageType.ITEM_DISASSEMBLE:
		{
			strCommand = "command=analyze_item";
			strCommand_json = "analyze_item";
			break;
		}
		case NetMessageType.ENCHANT_RESET_ITEM:
		{
			strCommand = "command=reset_enchant_item";
			strCommand_json = "reset_enchant_item";
			break;
		}
		case NetMessageType.ITEM_SELL:	//	판매 비표시.
		{
			strCommand = "command=sell_item";
			strCommand_json = "sell_item";
			break;
		}
		case NetMessageType.TAKE_TUTORIAL_REWARD:	//	튜토리얼 보상.
		{
			strCommand = "command=take_tutorial_reward";
			strCommand_json = "take_tutorial_reward";
			break;
		}
		case NetMessageType.HERO_ITEM_LOCK:	//	아이템 장벽 설정.
		{
			strCommand = "command=set_lock_item_unit";
			strCommand_json = "set_lock_item_unit";
			break;
		}
		case NetMessageType.SEARCH_SINGLE_CASDH_PRODUCT:	//	캐쉬샵 '오늘의 재료 상품' 선별.
		{
			strCommand = "command=search_single_cash_product";
			strCommand_json = "search_single_cash_product";
			break;
		}
		}
		//	json 전환 포스트 사용 여부에 따라.
		if (SettingManager.instance.GetPostUse() == false) {
			return strCommand;
		}
		return strCommand_json;
	}
}
