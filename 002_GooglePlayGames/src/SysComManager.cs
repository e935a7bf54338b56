/*
 * Turns numeric error codes from the server, the hub plugin and the client's own network and
 * download code into a popup, and later into a follow-up action. It also shows and hides the
 * loading overlays. ViewErrorCheck picks a string and button layout for a code and opens the
 * shared alert frame through ViewErrorCheckFrame, which stores the code in m_iErrorCode. A later
 * ErrorProcess call reads that code. It first retries a failed hub request, then quits, returns to
 * the splash scene, restarts a download or does nothing. Finally it hides the popup, resetting the
 * code to -1. ViewAlertFrame opens the same frame and writes the same fields.
 */
using UnityEngine;
using System.Runtime.InteropServices;

/// <summary>
/// One component holds the popup and overlay objects wired in the inspector and keeps all popup
/// state in its fields. HideAlertFrame and HideViewErrorFrame reset fields through the static
/// instance property, so the component they reset is always the singleton, even when they are
/// called on another copy.
/// </summary>
public class SysComManager : MonoBehaviour
{

    /// <summary>
    /// Static ids for the system message table. ViewErrorCheck passes NETWORKDISCONNECT (3) and
    /// SERVICE_DISCONNECT (4) to TableManager.GetSystemMessageTableOnStaticId. The values run 1 to
    /// 6 in declaration order, so inserting a member anywhere shifts every id after it.
    /// </summary>
    public enum SYSTEM_ERROR_MESSAGE
    {
        NEWVERSION = 1,
        //require update dialog message
        WIFIDOWNLOAD,
        NETWORKDISCONNECT,
        SERVICE_DISCONNECT,

        NEWVERSION_TITLE,
        //update title
        WIDIDOWNLOAD_TITLE,
        //download title
    }

    /// <summary>
    /// Button layout of the alert frame: ALERTONEBUTTON (0) shows OK_Button, ALERTTWOBUTTON (1)
    /// shows Two_Button and ALERTNOTBUTTON (2) shows Not_Button. ALERTPOPUPINIT (-1) marks that no
    /// popup is open and is what both hide methods restore. Passed to ViewAlertFrame, it leaves the
    /// three buttons as the previous popup set them.
    /// </summary>
    public enum ALERTPOPUP_TYPE
    {
        ALERTPOPUPINIT = -1,
        ALERTONEBUTTON,
        ALERTTWOBUTTON,
        ALERTNOTBUTTON
    }

    /// <summary>
    /// Kind of alert, kept in m_ErrorType. In ViewAlertFrame, GAMEEXIT swaps the backdrop (z_back
    /// on, PopUp_back_line off) and blanks the title. INAPPERROR makes one extra ModuleManager call
    /// before the title is set, and every other kind only sets the localized title.
    /// ViewErrorCheckFrame always stores INGAMEERROR.
    /// </summary>
    public enum ALERTERROR_TYPE
    {
        DEFAULT = -1,
        INAPPERROR,
        REVIEWTYPE,
        GAMEEXIT,
        RANKSHOP,
        INGAMEERROR,
        FRIENDMAXSLOT
    };
    /// <summary>
    /// Read back through GetPopupBackStyle. This class itself writes only ONEBUTTON, TWOBUTTON and
    /// NONE. MOVINGBUTTON (2) and FREEBUTTON (3) reach m_PopupStyle only through SetPopupBackStyle.
    /// </summary>
    public enum POPUPBACKSTYLE
    {
        NONE = -1,
        ONEBUTTON,
        TWOBUTTON,
        MOVINGBUTTON,
        FREEBUTTON
    };

    /// <summary>
    /// Numeric codes, cast from a raw int in ViewErrorCheck and ErrorProcess and switched on there.
    /// A member without an explicit value is one more than the member written just before it. The
    /// groups below are therefore numbered by their position in the text, and inserting or moving a
    /// member changes every code after it. Several members share a value. C# allows that in an enum
    /// but rejects two case labels with the same value in one switch, so each switch can name only
    /// one of them.
    /// </summary>
    public enum SYSTEM_ERROR
    {
        /// <summary>
        /// Neither switch in this class has a case for 0, so a 0 passed to ViewErrorCheck or stored
        /// for ErrorProcess goes to their default branches.
        /// </summary>
        SERVER_SUCCESS = 0,
        SERVER_UNKNOWN_ERROR = 1,
        SERVER_REQUIRED_PARAM_NOT_EXIST = 2,
        SERVER_COMMAND_NAME_OR_JSON_DATA_NOT_EXIST = 3,
        SERVER_DB_ERROR = 4,
        SERVER_ILLEGAL_LOGIN_KEY = 5,
        SERVER_COMMAND_TIME_ERROR = 6,
        SERVER_NOT_EXIST_COMMAND = 7,
        SERVER_SYSTEM_ILLEGAL_ARGUMENT = 8,
        SERVER_SYSTEM_ILLEGAL_STATE = 9,
        SERVER_SYSTEM_ILLEGAL_RESOURCE_VERSION = 10,
        SERVER_RESOURCE_FILE_NOT_EXIST = 11,
        SERVER_SHUTDOWN_CLIENT = 12,
        SERVER_SESSION_KEY_UNBOUND = 13,
        SERVER_SESSION_KEY_EXPIRE = 14,
        SERVER_HACKING_ERROR = 15,


        /// <summary>
        /// Explicit values outside every other range. Both switches list these two next to the
        /// codes that show the unknown-error popup and then quit.
        /// </summary>
        SERVER_ERROR_NOT_EXIST_MIGRATION_TARGET = 21000,
        SERVER_ERROR_HUB_BIND_NOT_PAIR = 21001, 

// BASE 10000
        SERVER_LACK_COIN = 10000,
        SERVER_LACK_TURN, 
        SERVER_LACK_GEM, 
        SERVER_LACK_COUPON = 10012,
        SERVER_LACK_FP,
        SERVER_LACK_TROPHY,
//Limitation
        SERVER_LIMIT_USER_LEVEL = 10003, 
        SERVER_LIMIT_USER_POPUL, 
        SERVER_LIMIT_CIRCLE_TOWER,
        SERVER_LIMIT_FARM_BUILDING,
        SERVER_LIMIT_LACK_CIRCLE,
        SERVER_LIMIT_FUNCTIONALITY_BUILDING,
        SERVER_LIMIT_BUSINESS_BUILDING, 
        SERVER_LIMIT_GRADE = 10015,
//Bad Condition
        SERVER_INGAME_ILLEGAL_ARGUMENT = 10010,
        SERVER_INGAME_ILLEGAL_STATE = 10011,
        SERVER_UNDEFINED_TYPE = 10016,

//DBWorker//
        SERVER_NOT_EXIST_ACCOUNT = 10100,
        SERVER_NOT_EXIST_BUILDING, 
        SERVER_NOT_EXIST_MAP,
        SERVER_NOT_EXIST_ITEM,
        SERVER_NOT_EXIST_UNIT,
        SERVER_NOT_EXIST_MAGIC,
        SERVER_NOT_EXIST_BATTLE_STEP,
        SERVER_NOT_EXIST_QUEST,
        SERVER_NOT_EXIST_SPEND_ITEM,

//StaticTableManager
        SERVER_NOT_EXIST_STATIC_MAP_COST = 10201,
        SERVER_NOT_EXIST_STATIC_BUILDING,
        SERVER_NOT_EXIST_STATIC_GRAIN,
        SERVER_NOT_EXIST_STATIC_UNIT, 
        SERVER_NOT_EXIST_STATIC_LEVEL,
        SERVER_NOT_EXIST_STATIC_ITEM,
        SERVER_NOT_EXIST_STATIC_PVP_ITEM_DROP,
        SERVER_NOT_EXIST_STATIC_UNIT_TRAINING,
        SERVER_NOT_EXIST_STATIC_MAGIC, 
        SERVER_NOT_EXIST_STATIC_MAGICUP,
        SERVER_NOT_EXIST_STATIC_QUEST, 
        SERVER_NOT_EXIST_STATIC_GLOBAL,
        SERVER_NOT_EXIST_STATIC_SUB_ITEM_DROP,
        SERVER_NOT_EXIST_STATIC_SUB_COIN_DROP, 
	SERVER_NOT_EXIST_STATIC_CASH_PRODUCT,
	SERVER_NOT_EXIST_STATIC_STAGE,
        SERVER_NOT_EXIST_STATIC_CARD_DROP,
	SERVER_NOT_EXIST_STATIC_TREASURE_CHEST,
	SERVER_NOT_EXIST_STATIC_DROP_TREASURE_CHEST,
        SERVER_NOT_EXIST_STATIC_UNIT_COLLECTION,
        SERVER_NOT_EXIST_STATIC_ITEM_SET_OPTION,
        SERVER_NOT_EXIST_STATIC_ITEM_SPEND,
	SERVER_NOT_EXIST_STATIC_MATCH,
        SERVER_NOT_EXIST_STATIC_ARENA,
        SERVER_NOT_EXIST_STATIC_HONOR_PRODUCT,
        SERVER_NOT_EXIST_STATIC_BIRTHSTONE,
        SERVER_NOT_EXIST_STATIC_PVP_BOT,
        SERVER_NOT_EXIST_STATIC_HERO_EXP,
        SERVER_NOT_EXIST_STATIC_UPGRADE_CENTER_SLOT,
        SERVER_NOT_EXIST_STATIC_HERO_GROWTH,
        SERVER_NOT_EXIST_STATIC_SKILL,
	SERVER_NOT_EXIST_STATIC_STAGE_EVENT,
        SERVER_NOT_EXIST_STATIC_DROP_NORMAL,
        SERVER_NOT_EXIST_STATIC_DROP_GACHA,
        SERVER_NOT_EXIST_STATIC_MANAGE,
        SERVER_NOT_EXIST_STATIC_DROP_EVENT,
        SERVER_NOT_EXIST_STATIC_HERO_ANALYZE,
        SERVER_NOT_EXIST_STATIC_GRADE,
        SERVER_NOT_EXIST_STATIC_ADD_SKILL_EFFECT,


// GRID 11000
        SERVER_NOT_ENABLE_GRID = 11001,
        SERVER_ALREADY_USED_GRID,

// BUILDING - BUILD 12000
        SERVER_ILLEGAL_BUILDING_SIZE_IN_GRID = 12000,
        SERVER_ALREADY_BUILD_COMPLETED,
        SERVER_IMPOSSIBLE_BUILDING_UPGRADE,
        SERVER_IMPOSSIBLE_BUILDING_MOVE,
        SERVER_IMPOSSIBLE_BUIDING_SELL,
        SERVER_ALREADY_EXIST_BUILDING,
        SERVER_FAIL_NEXT_BUILD_STEP,


// BUILDING - CONTROll 12100
        SERVER_FAIL_COMPLETE_TIME = 12101,
        SERVER_IMPOSSIBLE_BUILD,
        SERVER_IMPOSSIBLE_PRODUCTION,
        SERVER_ILLEGAL_PRODUCT,
        SERVER_MISS_CONDITION_FOR_PRODUCTION,
//status
        SERVER_ILLEGAL_BUILDING_STATUS = 12200,

        /// <summary>
        /// 12400 sits between the inventory block at 12300 and the explicit 12401 below, so the
        /// three limit-over codes that follow are 12401, 12402 and 12403. This member has no case
        /// in either switch.
        /// </summary>
        IMPOSSIBLE_UNIT_MASTERY_UPGRADE_AT_BUILDING = 12400,

// INVENTORY 12300
        SERVER_INVENTORY_ITEM_CAN_NOT_EQUIP = 12300, 
        SERVER_INVENTORY_ITEM_LIMIT_SLOT,
        SERVER_INVENTORY_ITEM_LIMIT_ACCUMULATE_NUMBER,


        /// <summary>
        /// The first of these (12401) has no case in either switch. The next two (12402 and 12403)
        /// are handled together with the inventory codes.
        /// </summary>
        SERVER_ERROR_LIMIT_OVER_UNIT_SLOT_MAX_COUNT = 12401,
        SERVER_ERROR_LIMIT_OVER_MAX_UNIT_COUNT,
        SERVER_ERROR_LIMIT_OVER_MAX_SINGLE_UNIT_COUNT,

//QUEST manager
        SERVER_ERROR_ALREADY_EXIST_MAIN_QUEST = 12500,
        SERVER_ERROR_ALREADY_EXIST_SUB_QUEST,
        SERVER_ERROR_LIMIT_OVER_SUBQUEST_MAX_COUNT,
        SERVER_ERROR_UNCOMPLETE_QUEST,
        SERVER_ERROR_MAIN_QUEST_START,
        SERVER_ERROR_NOT_RELEASE_QUEST,
        SERVER_ERROR_NOT_EXIST_IN_QUEST_PRODUCT_LIST,

//HttpModule
        INAPPMODULE_ERROR_SUCCESS = 0,
        /// <summary>
        /// 12600 and 12601, then INAPPMODULE_ERROR_GOOGLEINITERROR at -1994. None of the three has
        /// a case in either switch.
        /// </summary>
        SERVER_ERROR_FAIL_BUY_CASH_ITEM = 12600,
        SERVER_ERROR_ALREADY_BUY_CASH_ITEM, //already got package item

        INAPPMODULE_ERROR_GOOGLEINITERROR = -1994,

	/// <summary>
	/// Restarts at 20002, so the receipt codes run to SERVER_ERROR_NOT_EXIST_RECEIPT at 20006 and
	/// have no cases. The next member jumps back to 12700, and the achievement codes run 12700 to
	/// 12704.
	/// </summary>
	SERVER_ERROR_NOT_EXIST_PRODUCT_ID = 20002,
	SERVER_ERROR_RECEIPT_VERIFY_FAILED,
	SERVER_ERROR_DUPLICATE_RECEIPT,
	SERVER_ERROR_INVALID_HASH_KEY,
	SERVER_ERROR_NOT_EXIST_RECEIPT,
        SERVER_ERROR_LIMIT_OVER_TAKE_BONUS = 12700,
        SERVER_ERROR_NOT_EXIST_TREASURECHEST_IDX,
        SERVER_ERROR_NOT_EXIST_ENEMY,
        SERVER_ERROR_ALREADY_OPENED_TREASURECHEST_IDX,
        SERVER_ERROR_BATTLE_FRIEND_TIME_NOT_ELAPSE,
        

// Mercenary 13000
        SERVER_ERROR_LIMIT_OVER_EMPLOYED_MERCENARY_COUNT = 13000,
        SERVER_ERROR_REQUEST_EMPLOY_MERCENARY_TO_SAME_USER,
        SERVER_ERROR_RESTRICTION_EMPLOY_MERCENARY,
        SERVER_ERROR_LIMIT_OVER_UNIT_MASTERY,
        SERVER_ERROR_FAIL_CLEAR_LIMIT_UNIT_LEVEL,
        SERVER_ERROR_EQUIPPED_UNIT,
        SERVER_ERROR_ILLEGAL_EXPANSION_MATERIAL_SLOT_COST,
        SERVER_ERROR_ILLEGAL_EXPANSION_MATERIAL_SLOT_IDX,
        SERVER_ERROR_LIMIT_OVER_MATERIAL_LIST,
        SERVER_ERROR_MAX_UNIT_LEVEL,
        SERVER_ERROR_STRENGTHEN_UNIT_COIN_COST,
        SERVER_ERROR_ILLEGAL_MATERIAL_TYPE,
        SERVER_ERROR_IS_NOT_HERO,
        SERVER_ERROR_IS_NOT_ABLE_TO_EVOLVE,
        SERVER_ERROR_MATERIAL_TYPE_ON_EVOLVE_MATERIAL_SLOT,
        SERVER_ERROR_MATERIAL_OBJ_ID_ON_EVOLVE_MATERIAL_SLOT,
        SERVER_ERROR_MATERIAL_OBJ_NUM_ON_EVOLVE_MATERIAL_SLOT,
        SERVER_ERROR_ILLEGAL_NEXT_UNIT_SLOT_NUMBER,
        SERVER_ERROR_LIMIT_OVER_NEXT_UNIT_SLOT_NUMBER,
        SERVER_ERROR_IT_IS_HERO_SLOT,

// Item 15000
        SERVER_ERROR_FAIL_CLEAR_LIMIT_ITEM_LEVEL = 15001,
        SERVER_ERROR_FAIL_ITEM_REMOVE,
        SERVER_ERROR_ITEM_IS_NOT_ABLE_TO_SELL,
        SERVER_ERROR_ILLEGAL_NEXT_ITEM_SLOT_NUMBER,
        SERVER_ERROR_LIMIT_OVER_NEXT_ITEM_SLOT_NUMBER,
        SERVER_ERROR_ERROR_ITEM_IS_NOT_ABLE_TO_ANALYZE,
        SERVER_ERROR_ITEM_IS_NOT_ABLE_TO_RESET_ENCHANT,
        SERVER_ERROR_ITEM_IS_NOT_ABLE_TO_ENHANCE,
        SERVER_ERROR_ENHANCE_ITEM_IS_MAX_MASTERY,
        SERVER_ERROR_ENHANCE_DIFFERENT_SALE_EVENT,
        SERVER_ERROR_ENHANCE_DIFFERENT_PROBABILITY_EVENT,
        SERVER_ERROR_ENHANCE_MATERIAL_SLOT_NUM,
        SERVER_ERROR_ENHANCE_DIFFERENT_COIN_COST,
        SERVER_ERROR_ENHANCE_ILLEGAL_MATERIAL_OBJ_NUMBER,
        SERVER_ERROR_ENHANCE_ILLEGAL_MATERIAL_OBJECT,
        SERVER_ERROR_ENHANCE_SAME_TARGET_WITH_MATERIAL,
        SERVER_ERROR_ENHANCE_DIFFERENT_GEM_COST,
        SERVER_ERROR_ENHANCE_DIFFERENT_ENHANCE_SUCCESS_RATE,
        SERVER_ERROR_ENCHANT_ITEM_IS_NOT_MAX_MASTERY,
        SERVER_ERROR_ENCHANT_ITEM_IS_ALREADY_ENCHANTED,

// Pvp 16000
        SERVER_ERROR_FAIL_SEARCH_ENEMY = 16000,
        SERVER_ERROR_NOT_RELEASED_ARENA,
        SERVER_ERROR_LIMIT_OVER_BIRTHSTONE_NUMBER_GROUND_BATTLE,
        SERVER_ERROR_ALLIES_USER_SLOT_NUMBER,
        SERVER_ERROR_ALLIES_SLOT_UNIT_TYPE,
        SERVER_ERROR_ALLIES_SLOT_USER_TYPE,
        SERVER_ERROR_DUPLECATE_UNIT_OF_USER,
        SERVER_ERROR_DUPLECATE_ALLIANCE,
        SERVER_ERROR_DUPLECATE_ADVENTURER,
	SERVER_ERROR_IS_NOT_ABLE_TO_BATTLE_SCENARIO_STAGE_ID,
	SERVER_ERROR_NOT_RELEASED_SCENARIO_STAGE_ID,
	SERVER_ERROR_SCENARIO_STAGE_STATUS_IS_NOT_ABLE_TO_BATTLE,
	SERVER_ERROR_NOT_RELEASED_STAGE_EVENT_ID,
	SERVER_ERROR_TIMEOUT_STAGE_EVENT_ID,
        SERVER_ERROR_TIMEOUT_BATTLE_BOOST,
        /// <summary>
        /// Set to 19000 explicitly. Both switches group it with the not-exist codes, which get the
        /// app-quit popup and then quit.
        /// </summary>
        SERVER_ERROR_SCENARIO_STAGE_STATUS_IS_NOT_REWARD = 19000,

// Friend 12800
        SERVER_ERROR_LIMIT_OVER_FRIEND_USER = 12800,
        SERVER_ERROR_LIMIT_OVER_FRIEND_OTHER,
        SERVER_ERROR_REQUEST_FRIEND_SAME_USER,
        SERVER_ERROR_NOT_EXIST_FRIEND,
        SERVER_ERROR_NOT_EXIST_ADVENTURER,
        SERVER_ERROR_DUPLECATE_INVITED_FRIEND,

// Mail 12900
        SERVER_ERROR_MAIL_NOT_EXIST = 12900,
        SERVER_ERROR_MAIL_PERMISSION,
        SERVER_ERROR_MAIL_ILLEGAL_FUNCTION,
        SERVER_ERROR_UNDEFINED_FUNCTION_TYPE,
        SERVER_ERROR_SEND_MAIL_TO_ME,
        SERVER_ERROR_RESTRICTION_PRESENT = 12906,

// Shop 14000

        SERVER_ERROR_NOT_EXIST_TREASURE_CHEST_RECORD = 14000,
        SERVER_ERROR_ILLEGAL_PAY_TYPE,
	SERVER_ERROR_ILLEGAL_PAY_PRICE,

// Alliance 17000
	SERVER_ERROR_LIMIT_OVER_ALLIANCE_USER = 17000,
        SERVER_ERROR_LIMIT_OVER_ALLIANCE_OTHER,
        SERVER_ERROR_REQUEST_ALLIANCE_SAME_USER,
        SERVER_ERROR_NOT_EXIST_ALLIANCE,
        SERVER_ERROR_NOT_EXIST_ADVENTURERS,

//Skill
        SERVER_ERROR_RESET_SKILL_EMPTY_SKILL_INVENTORY = 18000,
        SERVER_ERROR_NOT_MAX_SKILL_POINT,
        SERVER_ERROR_LIMIT_OVER_EQUIP_SLILL_SLOT,
        SERVER_ERROR_IS_NOT_ABLE_TO_EQUIP,
        SERVER_ERROR_DO_NOT_HAVE_ADD_SKILL_EFFECT,
        SERVER_ERROR_ALREADY_MAX_ADD_SKILL_EFFECT,
        SERVER_ERROR_INVEST_SKILL_FAIL_NOT_MEET_SKILL_POINT,
        SERVER_ERROR_INVEST_SKILL_FAIL_NOT_EXIST_CONDITION_SKILL,
        SERVER_ERROR_ALREADY_MAX_SKILL_POINT,
        SERVER_ERROR_ERROR_ALREADY_MAX_SKILL_POINT,
// etc 20000
        SERVER_ERROR_NOT_EXIST_MARKET = 20000,
        SERVER_ERROR_NOT_EXIST_APPID,

	SERVER_ERROR_ALREADY_MARKET_REVIEW = 22000,

	SERVER_ERROR_EMPTY_PUSH_INFO = 23000,
	SERVER_ERROR_EMPTY_PUSH_MESSAGE_INFO,
	SERVER_ERROR_REMOVED_USER,
	SERVER_ERROR_GUEST_DISABLED,
	SERVER_ERROR_INVALID_PUSH_PARAM_TYPE,
	SERVER_ERROR_EMPTY_NOTIFICATION,
	SERVER_ERROR_OPTION_DISABLED,

	/// <summary>
	/// 24000 and 24001 show the not-matching popup, but ErrorProcess quits the app for them.
	/// </summary>
	SERVER_ERROR_NOT_SAME_RANK_CLASS = 24000,
	SERVER_ERROR_IMPOSSIBLE_TAKE_RANK_REWARD,

// Hub
		SERVER_ERROR_HUB = 1000,
		SERVER_ERROR_HUB_SESSION_VERIFY_FAILED,
		SERVER_ERROR_HUB_GUEST_CHECK_BIND_FAILED,
		SERVER_ERROR_ALREADY_FACEBOOK_BIND,

// Hub
		CLIENT_HUB_GETHUBUSERINFO_ERROR = 2000,
		CLIENT_HUB_GETHUBGAMEFRIEND_ERROR,
		CLIENT_HUB_CREATEGUEST_ERROR,
		CLIENT_HUB_GUESTLOGIN_ERROR,
		CLIENT_HUB_DEVICEREGISTERD_ERROR,
		CLIENT_HUB_REQUESTUID_ERROR,
		CLIENT_HUB_GETHUBOTHERFRIENDCALLBACK_ERROR,
		CLIENT_HUB_FBINVITATIONLISTCALLBACK_ERROR,
		CLIENT_HUB_REQUESTHUBFRIENDCALLBACK_ERROR,
		CLIENT_HUB_ACCEPTHUBFRIENDCALLBACK_ERROR,
		CLIENT_HUB_HUBAPPINVITATIONCALLBACK_ERROR,
		CLIENT_HUB_FBAPPINVITATIONCALLBACK_ERROR,
		CLIENT_HUB_FACEKBOOKBINDHUBWEBCALLBACK_ERROR,

		CLIENT_HUB_LOGOUTCALLBACK_ERROR,
		CLIENT_HUB_DENIED,

//CLIENT_PACKET
		CLIENT_PACKET_ERROR = 3000,
		CLIENT_PACKET_RESEND_COUNTOVER,
		CLIENT_PACKET_RECEIVE_NULL,
		CLIENT_PACKET_FAILCOUNT_OVER = 3100,


		CLIENT_CDN_DOWN_ERROR = 3110,
		CLIENT_CDN_ASSETDOWN_ERROR = 3111,
		CLIENT_TEMP_DEV = 3201,
//CLIENT INGAME
		CLITEN_HACKING_ERROR = 4000 ,
//etc
		CLITENT_GOOGLE_INAPP_ERROR = 3
	}

    //out game error message
    public enum GoogleErrorCode
    {
        /// <summary>
        /// Explicit values 1 to 8, one per member, with no gaps.
        /// </summary>
        UserCanceled = 1,
        Unkown = 2,
        BillingUnavailable = 3,
        ItemUnavaiable = 4,
        DeveloperError = 5,
        Error = 6,
        ItemAlreadyOwned = 7,
        ItemNotOwned = 8,
    }

    public Camera m_camSysCamera = null;
    /// <summary>
    /// Overlay and popup objects assigned in the inspector. A component created by the instance
    /// getter has none of them set. Only ViewAlertFrame and ViewErrorCheckFrame test m_AlertFrame
    /// for null, and ViewErrorCheckFrame also tests the three overlays it hides. The other show and
    /// hide methods expect their objects to be assigned.
    /// </summary>
    public GameObject m_DelayFrame = null;
    public GameObject m_DelayBlackFrame = null;
    /// <summary>
    /// Network wait overlay. ViewNetDelayFrame shows it unless m_bDisableNetDealyFrame is set, and
    /// ViewErrorCheckFrame always hides it.
    /// </summary>
    public GameObject m_DelayFrameNet = null;
    public GameObject m_ErrorFrame = null;
    public GameObject m_NetErrorFrame = null;
    public GameObject m_objOKButton = null;
    public GameObject m_objNOButton = null;

    /// <summary>
    /// Shared by ViewAlertFrame and ViewErrorCheckFrame. Its children are found by name: z_back,
    /// PopUp_back_line, _Title_Contents, error_code, _bt_facebook and the button roots OK_Button,
    /// Two_Button and Not_Button. Renaming one in the prefab stops it from being toggled, with no
    /// error.
    /// </summary>
    public GameObject m_AlertFrame = null;
    public GameObject m_AlertBackFrame = null;
    /// <summary>
    /// Layout of the open popup, or ALERTPOPUPINIT when none is open. Both hide methods reset it
    /// through the instance property.
    /// </summary>
    public ALERTPOPUP_TYPE m_PopupType = ALERTPOPUP_TYPE.ALERTPOPUPINIT;


    public ALERTERROR_TYPE m_ErrorType = ALERTERROR_TYPE.DEFAULT;
    /// <summary>
    /// Code of the popup last opened by ViewAlertFrame or ViewErrorCheckFrame, read by ErrorProcess
    /// and GetAlertErrorCode. It is -1 after HideViewErrorFrame, and -9999 after ViewErrorCheck
    /// meets a code it does not list.
    /// </summary>
    private int m_iErrorCode = -1;
    /// <summary>
    /// The T_String index passed to ViewErrorCheckFrame, stored as an int, or -1.
    /// CheckNetworkErrorFrame compares it with the reconnect string. ViewAlertFrame never changes
    /// it, so it can still hold the value from an earlier error popup.
    /// </summary>
    private int m_StrIdx = -1;
    /// <summary>
    /// Set to ONEBUTTON or TWOBUTTON when a popup opens and to NONE by HideViewErrorFrame.
    /// HideAlertFrame leaves it unchanged.
    /// </summary>
    private POPUPBACKSTYLE m_PopupStyle = POPUPBACKSTYLE.NONE;

    /// <summary>
    /// When true, ViewNetDelayFrame returns at once, but HideNetDelayFrame does not check it. Awake
    /// starts it at false.
    /// </summary>
    private bool m_bDisableNetDealyFrame = false;
    /// <summary>
    /// An id kept for other code. Inside this class it is only written and read by the two methods
    /// below.
    /// </summary>
    private int SysPopupStaticId = 0;
    public void SetPopupStaticId(int _StatidId)
    {
        SysPopupStaticId = _StatidId;
    }

    public int GetPopupStaticId()
    {
        return SysPopupStaticId;
    }

    public POPUPBACKSTYLE GetPopupBackStyle()
    {
        return m_PopupStyle;
    }
    public void SetPopupBackStyle(POPUPBACKSTYLE style)
    {
        m_PopupStyle = style;
    }

    private static SysComManager s_Instance = null; 
    /// <summary>
    /// Returns the cached component if there is one. Otherwise it searches the loaded scenes with
    /// FindObjectOfType, and if that finds nothing it creates a GameObject named SysComManager and
    /// adds the component. AddComponent runs Awake at once, so a created instance is already kept
    /// across scene loads and has its AndroidBackBtnManager, but its inspector fields are null.
    /// </summary>
    public static SysComManager instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(SysComManager)) as SysComManager;
                if (s_Instance == null)
                {
                    GameObject obj = new GameObject("SysComManager");
                    s_Instance = obj.AddComponent(typeof(SysComManager)) as SysComManager;
                }
            }

            return s_Instance;
        }
    }

    /// <summary>
    /// Drops the static reference when the app quits, so any later access through instance searches
    /// again instead of reusing the cached component.
    /// </summary>
    void OnApplicationQuit()
    {
        s_Instance = null;
    }

    void Awake()
    {
        // Keeps this object across scene loads, including the Application.LoadLevel call to the
        // splash scene made in ErrorProcess, so the popup state survives that load.
        DontDestroyOnLoad(this);
        
        m_bDisableNetDealyFrame = false;

        // Each Awake adds one AndroidBackBtnManager to this GameObject. The popup and overlay
        // methods then reach a back-button manager through AndroidBackBtnManager.instance.
        this.gameObject.AddComponent<AndroidBackBtnManager>();
    }

    /// <summary>
    /// Sets the flag read by ViewNetDelayFrame. Passing true suppresses the network overlay until
    /// false is passed again; hiding it still works either way.
    /// </summary>
    public void SetForceDealyFrame( bool bFlag )
    {
        m_bDisableNetDealyFrame = bFlag;
    }    

    /// <summary>
    /// Shows the network wait overlay. Outside the in-game UI scene it first calls OutOfVillage on
    /// the back-button manager. HideNetDelayFrame makes the matching InitVillage call, so the two
    /// are meant to be called in pairs.
    /// </summary>
    public void ViewNetDelayFrame( string strFuncName = null )
    {
        if (m_bDisableNetDealyFrame)
            return;

        // Application.loadedLevel is the build index of the current scene, compared here with the
        // GAME_INGAME_UI value of GameLoopManager's scene enum. Inside that scene the back-button
        // manager is not told anything.
        if (Application.loadedLevel != (int)GameLoopManager.GAME_SCENE.GAME_INGAME_UI)
        {
            AndroidBackBtnManager.instance.OutOfVillage();
        }

        m_DelayFrameNet.gameObject.SetActive(true);        
    }

    /// <summary>
    /// Hides the network overlay even when the disable flag is set. It still calls InitVillage
    /// outside the in-game UI scene, even if the matching show call returned early without calling
    /// OutOfVillage.
    /// </summary>
    public void HideNetDelayFrame( string strFuncName = null )
    {
        if (Application.loadedLevel != (int)GameLoopManager.GAME_SCENE.GAME_INGAME_UI)
        {
            AndroidBackBtnManager.instance.InitVillage();
        }

        m_DelayFrameNet.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Shows the general wait overlay, with the same back-button handling as the network overlay.
    /// With bBlackFrameEnable it also starts the SceneBlack fade on m_DelayBlackFrame.
    /// </summary>
    public void ViewDelayFrame(string strFuncName = null, bool bBlackFrameEnable = false )
    {
        if (Application.loadedLevel != (int)GameLoopManager.GAME_SCENE.GAME_INGAME_UI)
        {
            AndroidBackBtnManager.instance.OutOfVillage();
        }

        if (bBlackFrameEnable)
            m_DelayBlackFrame.GetComponent<SceneBlack>().FadeEnable();

        m_DelayFrame.gameObject.SetActive(true);
    }

    public void HideDelayFrame(string strFuncName = null, bool bBlackFrameEnable = false)
    {
        if (Application.loadedLevel != (int)GameLoopManager.GAME_SCENE.GAME_INGAME_UI)
        {
            AndroidBackBtnManager.instance.InitVillage();
        }

        // The fade is reversed only when the same flag is passed here, so a caller that showed the
        // overlay with the flag must hide it with the flag too, or the fade stays on.
        if (bBlackFrameEnable)
            m_DelayBlackFrame.GetComponent<SceneBlack>().FadeDisable();

        m_DelayFrame.gameObject.SetActive(false);
    }

    /// <summary>
    /// Only records the alert kind in m_ErrorType. It shows nothing, and the next ViewAlertFrame or
    /// ViewErrorCheckFrame overwrites the value.
    /// </summary>
    public void SetViewAlerFrame(ALERTERROR_TYPE errortype)
    {
        m_ErrorType = errortype;
    }

    /// <summary>
    /// Closes the alert frame and resets the popup type and error type on the singleton. It leaves
    /// m_iErrorCode, m_StrIdx and m_PopupStyle as they were, so GetAlertErrorCode still returns the
    /// old code afterwards. HideViewErrorFrame is the method that clears those fields.
    /// </summary>
    public void HideAlertFrame()
    {
        m_AlertFrame.SetActive(false);

        instance.m_PopupType = ALERTPOPUP_TYPE.ALERTPOPUPINIT;
        instance.m_ErrorType = ALERTERROR_TYPE.DEFAULT;

    }
    
    /// <summary>
    /// Opens the shared alert frame for a general message whose title uses errorcode as the
    /// localization key, with addMsg passed on to LocalizeManager. It records type, errortype and
    /// errorcode for ErrorProcess and GetAlertErrorCode, and hands the frame to the back-button
    /// manager through SetParentObj. When m_AlertFrame is unassigned it returns before changing any
    /// field.
    /// </summary>
    public void ViewAlertFrame(int errorcode, ALERTPOPUP_TYPE type, ALERTERROR_TYPE errortype, params string[] addMsg)
    {
        if ( null == m_AlertFrame)
            return;

        m_AlertFrame.SetActive(true);
        m_PopupType = type;
        m_ErrorType = errortype;
        m_iErrorCode = errorcode;

        AndroidBackBtnManager.instance.SetParentObj(m_AlertFrame);

        // The true argument includes inactive children. That is needed because each call turns
        // children on as well as off. The array also holds m_AlertFrame's own transform and every
        // nested child, and every entry is checked against every name below.
        Transform[] MsgList = m_AlertFrame.GetComponentsInChildren<Transform>(true);
        foreach (Transform Child in MsgList)
        {            
            // Both backdrops are set on every call, in both directions, so nothing left from the
            // previous popup remains. z_back is on only for GAMEEXIT, and PopUp_back_line is on
            // for every other kind.
            if (errortype != ALERTERROR_TYPE.GAMEEXIT && Child.name == "z_back")
            {
                Child.gameObject.SetActive(false);

            }
            else if (errortype == ALERTERROR_TYPE.GAMEEXIT && Child.name == "z_back")
            {
                Child.gameObject.SetActive(true);
            }

            if (errortype == ALERTERROR_TYPE.GAMEEXIT && Child.name == "PopUp_back_line")
            {
                Child.gameObject.SetActive(false);

            }
            else if (errortype != ALERTERROR_TYPE.GAMEEXIT && Child.name == "PopUp_back_line")
            {
                Child.gameObject.SetActive(true);
            }

            // The share button appears only for code 5202, and only while SocialPostManager
            // reports the HONORSHOP post as active. For any other code it is hidden.
            if (Child.name == "_bt_facebook")
            {
                if (errorcode == 5202)//not enough honor shop point
                {
                    if (SocialPostManager.instance.HonorShopAndFriendInvitePostActive(SocialPostManager.SOCIALSHARETYPE.HONORSHOP))
                    {
                        Child.gameObject.SetActive(true);
                    }
                    else
                    {
                        Child.gameObject.SetActive(false);
                    }
                    
                }
                else
                {
                    Child.gameObject.SetActive(false);
                }
                
            }

            // Clears the number label that ViewErrorCheckFrame fills, so a general alert never
            // shows the code of an earlier error popup.
            if ( Child.name == "error_code" )
            {
                Child.GetComponent<UILabel>().text = string.Empty;
            }

            // GAMEEXIT blanks the title. INAPPERROR first calls ModuleManager's
            // CallDRATADEXMopubHiddenSize and then sets the title the same way as REVIEWTYPE and
            // the default, through SetLocalTextKey with errorcode and addMsg.
            if (Child.name == "_Title_Contents")
            {
                switch (errortype)
                {
                    case ALERTERROR_TYPE.INAPPERROR:
                        ModuleManager.instance.CallDRATADEXMopubHiddenSize();                        
                        LocalizeManager.instance.SetLocalTextKey(Child.gameObject, errorcode, addMsg);
                        break;
                    case ALERTERROR_TYPE.REVIEWTYPE: 
                        LocalizeManager.instance.SetLocalTextKey(Child.gameObject, errorcode, addMsg);
                        break;
                    case ALERTERROR_TYPE.GAMEEXIT:
                        Child.gameObject.GetComponent<UILabel>().text = string.Empty;
                        break;
                    default:
                        LocalizeManager.instance.SetLocalTextKey(Child.gameObject, errorcode, addMsg);
                        break;
                }
                
            }
            // Runs once per child, so only the child whose name matches changes, while
            // m_PopupStyle is written again on every pass with the same value. ALERTNOTBUTTON also
            // counts as ONEBUTTON. ALERTPOPUPINIT has no case, which leaves the three button roots
            // and m_PopupStyle as the previous popup left them.
            switch (type)
            {
                case ALERTPOPUP_TYPE.ALERTNOTBUTTON:
                    if (Child.name == "OK_Button") Child.gameObject.SetActive(false);
                    if (Child.name == "Two_Button") Child.gameObject.SetActive(false);
                    if (Child.name == "Not_Button") Child.gameObject.SetActive(true);
                    m_PopupStyle = POPUPBACKSTYLE.ONEBUTTON;
                    break;
                case ALERTPOPUP_TYPE.ALERTONEBUTTON:
                    if (Child.name == "Not_Button") Child.gameObject.SetActive(false);
                    if (Child.name == "Two_Button") Child.gameObject.SetActive(false);
                    if (Child.name == "OK_Button") Child.gameObject.SetActive(true);
                    m_PopupStyle = POPUPBACKSTYLE.ONEBUTTON;
                    break;
                case ALERTPOPUP_TYPE.ALERTTWOBUTTON:
                    if (Child.name == "Not_Button") Child.gameObject.SetActive(false);
                    if (Child.name == "OK_Button") Child.gameObject.SetActive(false);
                    if (Child.name == "Two_Button") Child.gameObject.SetActive(true);
                    m_PopupStyle = POPUPBACKSTYLE.TWOBUTTON;
                    break;
            }

        }
        

    }

    //SERVER TYPE
    
    public void ViewErrorCheckFrame( int iErrorCode, String_Define.T_String strIdx, bool bButton = true, string Message = null)
    {
        // Opens the shared alert frame as an error popup with a single button. It returns before
        // touching any overlay when m_AlertFrame is unassigned.
        if (null == m_AlertFrame)
            return;

        // Closes the other overlays first, so the error popup is the only one showing. The general
        // delay overlay stays up for TB_GAMEERROR_NETWORK_RECONNECT, for example when
        // ViewErrorCheck handles CLIENT_PACKET_ERROR by calling ViewDelayFrame just before this.
        // CheckNetworkErrorFrame later hides both together.
        if (null != m_NetErrorFrame)
            m_NetErrorFrame.gameObject.SetActive(false);

        if (null != m_DelayFrame && strIdx != String_Define.T_String.TB_GAMEERROR_NETWORK_RECONNECT)
            m_DelayFrame.gameObject.SetActive(false);

        if (null != m_DelayFrameNet)
            m_DelayFrameNet.gameObject.SetActive(false);

        // Every error popup uses the one-button layout and the INGAMEERROR kind. m_iErrorCode is
        // what ErrorProcess acts on and m_StrIdx is what CheckNetworkErrorFrame tests, so both are
        // set before the children are updated. Unlike ViewAlertFrame, this path does not call
        // SetParentObj on the back-button manager.
        m_AlertFrame.SetActive(true);
        m_PopupType = ALERTPOPUP_TYPE.ALERTONEBUTTON;
        m_ErrorType = ALERTERROR_TYPE.INGAMEERROR;
        m_iErrorCode = iErrorCode;
        m_StrIdx = (int)strIdx;

        Transform[] MsgList = m_AlertFrame.GetComponentsInChildren<Transform>(true);
        foreach (Transform Child in MsgList)
        {            
            // Unlike ViewAlertFrame, the backdrop here is always z_back with PopUp_back_line off,
            // whatever the error.
            if (Child.name == "z_back")
                Child.gameObject.SetActive(true);

            if (Child.name == "PopUp_back_line")
                Child.gameObject.SetActive(false);

            if (Child.name == "_Title_Contents")
            {                
                // A non-null Message is shown as given, with the localized font applied, and
                // strIdx then only feeds m_StrIdx and the overlay check above. For most codes
                // ViewErrorCheck passes a system message table entry here, so those popups show
                // that table text. Only when Message is null is the strIdx key localized instead.
                if (null != Message)//recevie server msg
                {
                    Child.GetComponent<UILabel>().text = Message;
                    LocalizeManager.instance.SetLaocalizeFont(Child.gameObject);
                }                
                else
                {
                    LocalizeManager.instance.SetLocalTextKey(Child.gameObject, strIdx);
                }
  
            }

            // Shows the raw number, for example 13005 for SERVER_ERROR_EQUIPPED_UNIT, or -9999 for
            // a code ViewErrorCheck does not list.
            if (Child.name == "error_code")
                Child.GetComponent<UILabel>().text = iErrorCode.ToString();
            
            if (Child.name == "_bt_facebook")
                Child.gameObject.SetActive(false);
            
            // True shows OK_Button and false shows Not_Button. The other two roots are hidden
            // either way, and m_PopupStyle becomes ONEBUTTON for both.
            if (bButton)//Cancel X
            {
                if (Child.name == "Not_Button") Child.gameObject.SetActive(false);
                if (Child.name == "Two_Button") Child.gameObject.SetActive(false);
                if (Child.name == "OK_Button")
                    Child.gameObject.SetActive(true);
            }

            else
            {
                if (Child.name == "OK_Button") Child.gameObject.SetActive(false);
                if (Child.name == "Two_Button") Child.gameObject.SetActive(false);
                if (Child.name == "Not_Button") Child.gameObject.SetActive(true);
            }
        }
        m_PopupStyle = POPUPBACKSTYLE.ONEBUTTON;
    }

    /// <summary>
    /// Closes the popup and clears every field a popup set: type, back style, stored code and
    /// string index. It then resets the back-button manager's index. Because m_iErrorCode becomes
    /// -1 here, ErrorProcess has to read the code before calling this, which is why it calls it
    /// last. m_ErrorType is left unchanged.
    /// </summary>
    public void HideViewErrorFrame()
    {
        m_AlertFrame.SetActive(false);

        instance.m_PopupType = ALERTPOPUP_TYPE.ALERTPOPUPINIT;
        instance.SetPopupBackStyle(POPUPBACKSTYLE.NONE);

        m_iErrorCode = -1;
        m_StrIdx = -1;

        AndroidBackBtnManager.instance.SetBtnIdxInit();
    }
    
    /// <summary>
    /// Closes the popup only when it is still active and was opened by ViewErrorCheckFrame with
    /// TB_GAMEERROR_NETWORK_RECONNECT. It also hides the delay overlay that ViewErrorCheckFrame
    /// kept visible for that string. Any other popup is left open.
    /// </summary>
    public void CheckNetworkErrorFrame()
    {
        if (m_AlertFrame.activeSelf && m_StrIdx == (int)String_Define.T_String.TB_GAMEERROR_NETWORK_RECONNECT)
        {
            HideDelayFrame();
            HideViewErrorFrame();
        }
    }

    /// <summary>
    /// Maps a raw code to a popup. Each case chooses the T_String, or the table text that replaces
    /// it, and whether the popup gets OK_Button (true) or Not_Button (false). It only opens the
    /// popup; ErrorProcess decides what happens next by switching on the same codes separately, so
    /// a code added here needs a matching case there.
    /// </summary>
    public void ViewErrorCheck(int iErrorCode)
    {
        switch ((SYSTEM_ERROR)iErrorCode)
        {

            // CLIENT ERROR RECEIPT
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_MAP_COST:
            // Static-table, in-game argument and not-exist codes share the TB_GAMEERROR_APPQUIT
            // popup, and ErrorProcess quits the app for each of them.
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_BUILDING:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_GRAIN:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_UNIT:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_LEVEL:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_ITEM:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_PVP_ITEM_DROP:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_UNIT_TRAINING:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_MAGIC:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_MAGICUP:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_QUEST:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_GLOBAL:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_SUB_ITEM_DROP:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_SUB_COIN_DROP:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_CASH_PRODUCT:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_STAGE:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_CARD_DROP:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_TREASURE_CHEST:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_DROP_TREASURE_CHEST:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_UNIT_COLLECTION:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_ITEM_SET_OPTION:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_ITEM_SPEND:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_MATCH:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_ARENA:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_HONOR_PRODUCT:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_BIRTHSTONE:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_PVP_BOT:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_HERO_EXP:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_UPGRADE_CENTER_SLOT:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_HERO_GROWTH:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_SKILL:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_STAGE_EVENT:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_DROP_NORMAL:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_DROP_GACHA:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_MANAGE:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_DROP_EVENT:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_HERO_ANALYZE:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_GRADE:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_ADD_SKILL_EFFECT:

            case SYSTEM_ERROR.SERVER_INGAME_ILLEGAL_ARGUMENT: 
            case SYSTEM_ERROR.SERVER_INGAME_ILLEGAL_STATE:
            case SYSTEM_ERROR.SERVER_UNDEFINED_TYPE:

            //ERROR FOR BUG
            case SYSTEM_ERROR.SERVER_NOT_EXIST_ACCOUNT:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_BUILDING: 
            case SYSTEM_ERROR.SERVER_NOT_EXIST_MAP:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_ITEM:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_UNIT:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_MAGIC:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_BATTLE_STEP:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_QUEST:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_SPEND_ITEM:
            case SYSTEM_ERROR.SERVER_ERROR_SCENARIO_STAGE_STATUS_IS_NOT_REWARD:
                // Message is the table entry for static id 3 (NETWORKDISCONNECT), so the visible
                // title comes from the table whenever that lookup returns text.
                ViewErrorCheckFrame(iErrorCode, String_Define.T_String.TB_GAMEERROR_APPQUIT, true, TableManager.instance.GetSystemMessageTableOnStaticId((int)SYSTEM_ERROR_MESSAGE.NETWORKDISCONNECT));
                
                break;

            // Hub invitation and logout failures and the quest codes share the server-error popup.
            // ErrorProcess takes no action for them beyond closing it.
            case SYSTEM_ERROR.CLIENT_HUB_HUBAPPINVITATIONCALLBACK_ERROR:
            case SYSTEM_ERROR.CLIENT_HUB_FBAPPINVITATIONCALLBACK_ERROR:
            case SYSTEM_ERROR.CLIENT_HUB_LOGOUTCALLBACK_ERROR:
            case SYSTEM_ERROR.SERVER_ERROR_ALREADY_EXIST_MAIN_QUEST:
            case SYSTEM_ERROR.SERVER_ERROR_ALREADY_EXIST_SUB_QUEST:
            case SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_SUBQUEST_MAX_COUNT:
            case SYSTEM_ERROR.SERVER_ERROR_UNCOMPLETE_QUEST:
            case SYSTEM_ERROR.SERVER_ERROR_MAIN_QUEST_START:
            case SYSTEM_ERROR.SERVER_ERROR_NOT_RELEASE_QUEST:
            case SYSTEM_ERROR.SERVER_ERROR_NOT_EXIST_IN_QUEST_PRODUCT_LIST:
                ViewErrorCheckFrame(iErrorCode, String_Define.T_String.TB_GAMEERROR_SERVER, true, TableManager.instance.GetSystemMessageTableOnStaticId((int)SYSTEM_ERROR_MESSAGE.NETWORKDISCONNECT));
                break;

            // Unbound and expired session keys each get their own string with no table text.
            // ErrorProcess quits the app for UNBOUND but returns to the splash scene for EXPIRE.
            case SYSTEM_ERROR.SERVER_SESSION_KEY_UNBOUND:
                ViewErrorCheckFrame(iErrorCode, String_Define.T_String.TB_GAMEERROR_DUPLICATION_LOGIN, true);
            break;
            case SYSTEM_ERROR.SERVER_SESSION_KEY_EXPIRE:
            ViewErrorCheckFrame(iErrorCode, String_Define.T_String.TB_GAMEERROR_SEESION_ERROR, true);
            break;
            
            case SYSTEM_ERROR.SERVER_ERROR_TIMEOUT_BATTLE_BOOST :
            // Passes the enum constant instead of iErrorCode; both are 16014 in this case.
            // ErrorProcess then calls Boost_Item_Manager.BattleBoostCheck.
            ViewErrorCheckFrame((int)SYSTEM_ERROR.SERVER_ERROR_TIMEOUT_BATTLE_BOOST, String_Define.T_String.TB_GAMEERROR_BOOST_ITEM_ILEGAL, true);
            break;

            //SEND TO SERVER ERROR 
            case SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_EMPLOYED_MERCENARY_COUNT:
            case SYSTEM_ERROR.SERVER_ERROR_REQUEST_EMPLOY_MERCENARY_TO_SAME_USER:
            case SYSTEM_ERROR.SERVER_ERROR_RESTRICTION_EMPLOY_MERCENARY:
            case SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_UNIT_MASTERY:
            case SYSTEM_ERROR.SERVER_ERROR_FAIL_CLEAR_LIMIT_UNIT_LEVEL:
            case SYSTEM_ERROR.SERVER_ERROR_EQUIPPED_UNIT:
            case SYSTEM_ERROR.SERVER_ERROR_ILLEGAL_EXPANSION_MATERIAL_SLOT_COST:
            case SYSTEM_ERROR.SERVER_ERROR_ILLEGAL_EXPANSION_MATERIAL_SLOT_IDX:
            case SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_MATERIAL_LIST:
            case SYSTEM_ERROR.SERVER_ERROR_MAX_UNIT_LEVEL:
            case SYSTEM_ERROR.SERVER_ERROR_STRENGTHEN_UNIT_COIN_COST:
            case SYSTEM_ERROR.SERVER_ERROR_ILLEGAL_MATERIAL_TYPE:
            case SYSTEM_ERROR.SERVER_ERROR_IS_NOT_HERO:
            case SYSTEM_ERROR.SERVER_ERROR_IS_NOT_ABLE_TO_EVOLVE:
            case SYSTEM_ERROR.SERVER_ERROR_MATERIAL_TYPE_ON_EVOLVE_MATERIAL_SLOT:
            case SYSTEM_ERROR.SERVER_ERROR_MATERIAL_OBJ_ID_ON_EVOLVE_MATERIAL_SLOT:
            case SYSTEM_ERROR.SERVER_ERROR_MATERIAL_OBJ_NUM_ON_EVOLVE_MATERIAL_SLOT:
            case SYSTEM_ERROR.SERVER_ERROR_ILLEGAL_NEXT_UNIT_SLOT_NUMBER:
            case SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_NEXT_UNIT_SLOT_NUMBER:


            case SYSTEM_ERROR.SERVER_ERROR_IT_IS_HERO_SLOT:
            // Item 15000
            case SYSTEM_ERROR.SERVER_ERROR_FAIL_CLEAR_LIMIT_ITEM_LEVEL:
            case SYSTEM_ERROR.SERVER_ERROR_FAIL_ITEM_REMOVE:
            case SYSTEM_ERROR.SERVER_ERROR_ITEM_IS_NOT_ABLE_TO_SELL:
            case SYSTEM_ERROR.SERVER_ERROR_ILLEGAL_NEXT_ITEM_SLOT_NUMBER:
            case SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_NEXT_ITEM_SLOT_NUMBER:
            case SYSTEM_ERROR.SERVER_ERROR_ERROR_ITEM_IS_NOT_ABLE_TO_ANALYZE:
            case SYSTEM_ERROR.SERVER_ERROR_ITEM_IS_NOT_ABLE_TO_RESET_ENCHANT: 
            case SYSTEM_ERROR.SERVER_ERROR_ITEM_IS_NOT_ABLE_TO_ENHANCE:
            case SYSTEM_ERROR.SERVER_ERROR_ENHANCE_ITEM_IS_MAX_MASTERY:
            case SYSTEM_ERROR.SERVER_ERROR_ENHANCE_MATERIAL_SLOT_NUM:
            case SYSTEM_ERROR.SERVER_ERROR_ENHANCE_DIFFERENT_COIN_COST:
            case SYSTEM_ERROR.SERVER_ERROR_ENHANCE_ILLEGAL_MATERIAL_OBJ_NUMBER:
            case SYSTEM_ERROR.SERVER_ERROR_ENHANCE_ILLEGAL_MATERIAL_OBJECT:
            case SYSTEM_ERROR.SERVER_ERROR_ENHANCE_SAME_TARGET_WITH_MATERIAL:
            case SYSTEM_ERROR.SERVER_ERROR_ENHANCE_DIFFERENT_GEM_COST:
            case SYSTEM_ERROR.SERVER_ERROR_ENHANCE_DIFFERENT_ENHANCE_SUCCESS_RATE:
            case SYSTEM_ERROR.SERVER_ERROR_ENCHANT_ITEM_IS_NOT_MAX_MASTERY:
            case SYSTEM_ERROR.SERVER_ERROR_ENCHANT_ITEM_IS_ALREADY_ENCHANTED:

            //status
            case SYSTEM_ERROR.SERVER_LACK_COIN:
            case SYSTEM_ERROR.SERVER_LACK_TURN: 
            case SYSTEM_ERROR.SERVER_LACK_GEM:
            case SYSTEM_ERROR.SERVER_LIMIT_USER_LEVEL: 
            case SYSTEM_ERROR.SERVER_LIMIT_USER_POPUL: 
            case SYSTEM_ERROR.SERVER_LIMIT_CIRCLE_TOWER: 
            case SYSTEM_ERROR.SERVER_LIMIT_FARM_BUILDING:
            case SYSTEM_ERROR.SERVER_LIMIT_LACK_CIRCLE: 
            case SYSTEM_ERROR.SERVER_LIMIT_FUNCTIONALITY_BUILDING:
            case SYSTEM_ERROR.SERVER_LIMIT_BUSINESS_BUILDING: 

            case SYSTEM_ERROR.SERVER_LACK_COUPON: 
            case SYSTEM_ERROR.SERVER_LACK_FP: 
            case SYSTEM_ERROR.SERVER_LACK_TROPHY: 

            //skill ex
            case SYSTEM_ERROR.SERVER_LIMIT_GRADE:
            case SYSTEM_ERROR.SERVER_ERROR_RESET_SKILL_EMPTY_SKILL_INVENTORY:
            case SYSTEM_ERROR.SERVER_ERROR_NOT_MAX_SKILL_POINT:
            case SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_EQUIP_SLILL_SLOT:
            case SYSTEM_ERROR.SERVER_ERROR_IS_NOT_ABLE_TO_EQUIP:
            case SYSTEM_ERROR.SERVER_ERROR_DO_NOT_HAVE_ADD_SKILL_EFFECT:
            case SYSTEM_ERROR.SERVER_ERROR_ALREADY_MAX_ADD_SKILL_EFFECT:
            case SYSTEM_ERROR.SERVER_ERROR_INVEST_SKILL_FAIL_NOT_MEET_SKILL_POINT:
            case SYSTEM_ERROR.SERVER_ERROR_INVEST_SKILL_FAIL_NOT_EXIST_CONDITION_SKILL:
            case SYSTEM_ERROR.SERVER_ERROR_ALREADY_MAX_SKILL_POINT:
            case SYSTEM_ERROR.SERVER_ERROR_ERROR_ALREADY_MAX_SKILL_POINT:

            // INVENTORY
            case SYSTEM_ERROR.SERVER_INVENTORY_ITEM_CAN_NOT_EQUIP:
            case SYSTEM_ERROR.SERVER_INVENTORY_ITEM_LIMIT_SLOT:
            case SYSTEM_ERROR.SERVER_INVENTORY_ITEM_LIMIT_ACCUMULATE_NUMBER:

            case SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_MAX_UNIT_COUNT:
            case SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_MAX_SINGLE_UNIT_COUNT:

            case SYSTEM_ERROR.SERVER_ERROR_NOT_SAME_RANK_CLASS:
            case SYSTEM_ERROR.SERVER_ERROR_IMPOSSIBLE_TAKE_RANK_REWARD:
                ViewErrorCheckFrame(iErrorCode, String_Define.T_String.TB_GAMEERROR_NOTMATCHING, true, TableManager.instance.GetSystemMessageTableOnStaticId((int)SYSTEM_ERROR_MESSAGE.NETWORKDISCONNECT));
                break;
            //mail
            case SYSTEM_ERROR.SERVER_ERROR_MAIL_NOT_EXIST:
            case SYSTEM_ERROR.SERVER_ERROR_MAIL_PERMISSION:
            case SYSTEM_ERROR.SERVER_ERROR_MAIL_ILLEGAL_FUNCTION:
            case SYSTEM_ERROR.SERVER_ERROR_UNDEFINED_FUNCTION_TYPE:
            case SYSTEM_ERROR.SERVER_ERROR_SEND_MAIL_TO_ME:
            case SYSTEM_ERROR.SERVER_ERROR_RESTRICTION_PRESENT:
                ViewErrorCheckFrame(iErrorCode, String_Define.T_String.TB_GAMEERROR_MAIL , true);
                break; 

            //setter
            case SYSTEM_ERROR.CLIENT_HUB_FBINVITATIONLISTCALLBACK_ERROR:
            case SYSTEM_ERROR.SERVER_ERROR_EMPTY_PUSH_INFO:
            case SYSTEM_ERROR.SERVER_ERROR_EMPTY_PUSH_MESSAGE_INFO:
            case SYSTEM_ERROR.SERVER_ERROR_REMOVED_USER:
            case SYSTEM_ERROR.SERVER_ERROR_GUEST_DISABLED:
            case SYSTEM_ERROR.SERVER_ERROR_INVALID_PUSH_PARAM_TYPE:
            case SYSTEM_ERROR.SERVER_ERROR_EMPTY_NOTIFICATION:
            case SYSTEM_ERROR.SERVER_ERROR_OPTION_DISABLED:
            case SYSTEM_ERROR.SERVER_ERROR_ALREADY_MARKET_REVIEW:
                // do nothing, do not quit
                break;

            // General server failures, PvP, friend, achievement, alliance, pay, migration and
            // client fail-count or cheat codes all show the unknown-error popup. ErrorProcess
            // quits the app for each of them.
            case SYSTEM_ERROR.SERVER_UNKNOWN_ERROR:
            case SYSTEM_ERROR.SERVER_REQUIRED_PARAM_NOT_EXIST:
            case SYSTEM_ERROR.SERVER_COMMAND_NAME_OR_JSON_DATA_NOT_EXIST:
            case SYSTEM_ERROR.SERVER_DB_ERROR:
            case SYSTEM_ERROR.SERVER_ILLEGAL_LOGIN_KEY:
            case SYSTEM_ERROR.SERVER_COMMAND_TIME_ERROR:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_COMMAND:
            case SYSTEM_ERROR.SERVER_SYSTEM_ILLEGAL_ARGUMENT:
            case SYSTEM_ERROR.SERVER_SYSTEM_ILLEGAL_STATE:
            case SYSTEM_ERROR.SERVER_SYSTEM_ILLEGAL_RESOURCE_VERSION:
            case SYSTEM_ERROR.SERVER_RESOURCE_FILE_NOT_EXIST:
            case SYSTEM_ERROR.SERVER_HACKING_ERROR:

            //PVP
            case SYSTEM_ERROR.SERVER_ERROR_FAIL_SEARCH_ENEMY:
            case SYSTEM_ERROR.SERVER_ERROR_NOT_RELEASED_ARENA:
            case SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_BIRTHSTONE_NUMBER_GROUND_BATTLE:
            case SYSTEM_ERROR.SERVER_ERROR_ALLIES_USER_SLOT_NUMBER:
            case SYSTEM_ERROR.SERVER_ERROR_ALLIES_SLOT_UNIT_TYPE:
            case SYSTEM_ERROR.SERVER_ERROR_ALLIES_SLOT_USER_TYPE:
            case SYSTEM_ERROR.SERVER_ERROR_DUPLECATE_UNIT_OF_USER:
            case SYSTEM_ERROR.SERVER_ERROR_DUPLECATE_ALLIANCE:
            case SYSTEM_ERROR.SERVER_ERROR_DUPLECATE_ADVENTURER:

            //FRINED
            case SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_FRIEND_USER:
            case SYSTEM_ERROR.SERVER_ERROR_DUPLECATE_INVITED_FRIEND:

            //ACHIEVEMENT
            case SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_TAKE_BONUS:
            case SYSTEM_ERROR.SERVER_ERROR_NOT_EXIST_TREASURECHEST_IDX:
            case SYSTEM_ERROR.SERVER_ERROR_NOT_EXIST_ENEMY:
            case SYSTEM_ERROR.SERVER_ERROR_ALREADY_OPENED_TREASURECHEST_IDX:
            case SYSTEM_ERROR.SERVER_ERROR_BATTLE_FRIEND_TIME_NOT_ELAPSE:
			
			//ALLIANCE 
			case SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_ALLIANCE_USER:
            
            //PAY
            case SYSTEM_ERROR.CLIENT_PACKET_RECEIVE_NULL:
            case SYSTEM_ERROR.SERVER_ERROR_ILLEGAL_PAY_TYPE:
            case SYSTEM_ERROR.SERVER_ERROR_ILLEGAL_PAY_PRICE:

            //new user
            case SYSTEM_ERROR.SERVER_ERROR_NOT_EXIST_MIGRATION_TARGET:
            case SYSTEM_ERROR.SERVER_ERROR_HUB_BIND_NOT_PAIR:
            // CLIENT ERROR SYSTEM
            case SYSTEM_ERROR.CLIENT_PACKET_FAILCOUNT_OVER:
            case SYSTEM_ERROR.CLITEN_HACKING_ERROR :
                ViewErrorCheckFrame(iErrorCode, String_Define.T_String.TB_GAMEERROR_UNKNOWN, true, TableManager.instance.GetSystemMessageTableOnStaticId((int)SYSTEM_ERROR_MESSAGE.NETWORKDISCONNECT));
                break;

            //Network Manager 
            case SYSTEM_ERROR.CLIENT_PACKET_RESEND_COUNTOVER:
                // Closes any open popup first, then resets NetProcManager and opens the
                // network-end popup. ErrorProcess later sends the game back to the splash scene.
                HideViewErrorFrame();
                NetProcManager.instance.setInit();
                ViewErrorCheckFrame(iErrorCode, String_Define.T_String.TB_GAMEERROR_NETWORK_END, true, TableManager.instance.GetSystemMessageTableOnStaticId((int)SYSTEM_ERROR_MESSAGE.NETWORKDISCONNECT));
                break;

            //Alert Data
            case SYSTEM_ERROR.SERVER_ERROR_REQUEST_FRIEND_SAME_USER:
            // The friend and alliance codes here share one string per pair of the same meaning,
            // with no table text. ErrorProcess takes no action for any of these eight codes.
            case SYSTEM_ERROR.SERVER_ERROR_REQUEST_ALLIANCE_SAME_USER:
                ViewErrorCheckFrame(iErrorCode, String_Define.T_String.TB_GAMEERROR_ALREAY_FRIEND, true);
                break;

            case SYSTEM_ERROR.SERVER_ERROR_NOT_EXIST_FRIEND:
            case SYSTEM_ERROR.SERVER_ERROR_NOT_EXIST_ALLIANCE:
                ViewErrorCheckFrame(iErrorCode, String_Define.T_String.TB_GAMEERROR_NOT_FRIEND, true);
                break;

            case SYSTEM_ERROR.SERVER_ERROR_NOT_EXIST_ADVENTURER:
            case SYSTEM_ERROR.SERVER_ERROR_NOT_EXIST_ADVENTURERS:
                ViewErrorCheckFrame(iErrorCode, String_Define.T_String.TB_GAMEERROR_ALREAY_NOT_ADVENTURE, true);
                break;
            case SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_FRIEND_OTHER:
            case SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_ALLIANCE_OTHER:
                ViewErrorCheckFrame(iErrorCode, String_Define.T_String.TB_GAMEERROR_MAX_FRIEND, true);
                break;

            // need to HUB session init
            case SYSTEM_ERROR.SERVER_ERROR_HUB:
            // Hub failures reported by the server show only Not_Button, with the
            // service-disconnect text (static id 4). ErrorProcess does nothing further for them.
            case SYSTEM_ERROR.SERVER_ERROR_HUB_SESSION_VERIFY_FAILED: 
            case SYSTEM_ERROR.SERVER_ERROR_HUB_GUEST_CHECK_BIND_FAILED:
            case SYSTEM_ERROR.SERVER_ERROR_ALREADY_FACEBOOK_BIND:
                ViewErrorCheckFrame(iErrorCode, String_Define.T_String.TB_GAMEERROR_NETWORK_END, false, TableManager.instance.GetSystemMessageTableOnStaticId((int)SYSTEM_ERROR_MESSAGE.SERVICE_DISCONNECT));
                break;

                
            //GameLpp Out
            case SYSTEM_ERROR.CLIENT_CDN_DOWN_ERROR:
            // CDN failures also get Not_Button and the service-disconnect text. ErrorProcess stops
            // this component's coroutines and restarts the matching download.
            case SYSTEM_ERROR.CLIENT_CDN_ASSETDOWN_ERROR:               
                ViewErrorCheckFrame(iErrorCode, String_Define.T_String.TB_GAMEERROR_NETWORK_END, false, TableManager.instance.GetSystemMessageTableOnStaticId((int)SYSTEM_ERROR_MESSAGE.SERVICE_DISCONNECT));
                break;

            // CLIENT ERROR HUB CALLBACKMAN
            case SYSTEM_ERROR.CLIENT_HUB_GETHUBUSERINFO_ERROR:
            // Hub callback failures use TB_GAMEERROR_NETWORK_RECONNECT, which keeps the delay
            // overlay up and lets CheckNetworkErrorFrame close the popup. Hub2ErrorProcess
            // re-sends most of these requests when ErrorProcess runs.
            case SYSTEM_ERROR.CLIENT_HUB_GETHUBGAMEFRIEND_ERROR:
            case SYSTEM_ERROR.CLIENT_HUB_CREATEGUEST_ERROR:
            case SYSTEM_ERROR.CLIENT_HUB_GUESTLOGIN_ERROR:
            case SYSTEM_ERROR.CLIENT_HUB_DEVICEREGISTERD_ERROR:
            case SYSTEM_ERROR.CLIENT_HUB_REQUESTUID_ERROR:
            case SYSTEM_ERROR.CLIENT_HUB_GETHUBOTHERFRIENDCALLBACK_ERROR:
            case SYSTEM_ERROR.CLIENT_HUB_REQUESTHUBFRIENDCALLBACK_ERROR:
            case SYSTEM_ERROR.CLIENT_HUB_ACCEPTHUBFRIENDCALLBACK_ERROR:
            case SYSTEM_ERROR.CLIENT_HUB_FACEKBOOKBINDHUBWEBCALLBACK_ERROR:
                ViewErrorCheckFrame(iErrorCode, String_Define.T_String.TB_GAMEERROR_NETWORK_RECONNECT, false, TableManager.instance.GetSystemMessageTableOnStaticId((int)SYSTEM_ERROR_MESSAGE.NETWORKDISCONNECT)); 
                break;

            //CLIENT PACKET RESEND 
            case SYSTEM_ERROR.CLIENT_PACKET_ERROR:
                // The delay overlay is shown first and survives the popup because of the reconnect
                // string. ErrorProcess closes only the popup for this code, so the overlay stays
                // until HideDelayFrame is called.
                ViewDelayFrame("SYSTEM_ERROR.CLIENT_PACKET_ERROR");
                ViewErrorCheckFrame(iErrorCode, String_Define.T_String.TB_GAMEERROR_NETWORK_RECONNECT, false, TableManager.instance.GetSystemMessageTableOnStaticId((int)SYSTEM_ERROR_MESSAGE.NETWORKDISCONNECT));
                break;
                                                
            //Server Shut Down    
            case SYSTEM_ERROR.SERVER_SHUTDOWN_CLIENT :
                // Server shutdown uses the service-check string but shows the table's
                // service-disconnect text, with Not_Button. ErrorProcess then quits.
                ViewErrorCheckFrame(iErrorCode, String_Define.T_String.TB_GAMEERROR_SERVER_SERVICE_CHECKING, false, TableManager.instance.GetSystemMessageTableOnStaticId((int)SYSTEM_ERROR_MESSAGE.SERVICE_DISCONNECT));
                break;

            //device denied
            case SYSTEM_ERROR.CLIENT_HUB_DENIED:
                // Device denial has no table text, so the localized TB_HUBERROR_DEVICE_USER_DENIED
                // string is shown. When ErrorProcess runs, Hub2ErrorProcess quits the app.
                ViewErrorCheckFrame(iErrorCode, String_Define.T_String.TB_HUBERROR_DEVICE_USER_DENIED, false);
                break;

            case SYSTEM_ERROR.SERVER_ERROR_ENHANCE_DIFFERENT_SALE_EVENT:
            case SYSTEM_ERROR.SERVER_ERROR_ENHANCE_DIFFERENT_PROBABILITY_EVENT:
                // Enchant event mismatches get TB_ITEMENCHANT_EVENT_END. ErrorProcess then resends
                // the enchant request through ComeInEnchantItemPacket.
                ViewErrorCheckFrame(iErrorCode, String_Define.T_String.TB_ITEMENCHANT_EVENT_END, true);
                break;
                
            default:
                // Every unlisted code, such as the building, grid, receipt and scenario codes or
                // 0, is shown and stored as -9999 with Not_Button, and the original code is not
                // stored. ErrorProcess then reaches its default and quits.
                ViewErrorCheckFrame(-9999, String_Define.T_String.TB_GAMEERROR_UNKNOWN, false , TableManager.instance.GetSystemMessageTableOnStaticId((int)SYSTEM_ERROR_MESSAGE.NETWORKDISCONNECT));
                break;
        }
    }

    /// <summary>
    /// Returns the stored popup code, or -1 after HideViewErrorFrame. HideAlertFrame does not reset
    /// it.
    /// </summary>
    public int GetAlertErrorCode()
    {
        return m_iErrorCode;
    }

    /// <summary>
    /// Counts the GetHubUserInfo retries made by Hub2ErrorProcess. InitHubErrorCount sets it back
    /// to 0 from outside, and the retry branch resets it itself once the limit is reached.
    /// </summary>
    private int m_iHubErrorCount = 0;
    public void InitHubErrorCount()
    {
        m_iHubErrorCount = 0;

    }

    /// <summary>
    /// Retries the hub request that failed, chosen by the code, and shows the delay overlay while
    /// the request is pending. The last argument of each request names the method DRATADEXHub2Manager's
    /// GameObject receives as its callback, so it must match that method name exactly. Codes
    /// without a case fall through with no effect.
    /// </summary>
    void Hub2ErrorProcess( SYSTEM_ERROR eHubErrorCode )
    {
        switch (eHubErrorCode)
        {

            case SYSTEM_ERROR.CLIENT_HUB_DEVICEREGISTERD_ERROR:
                ViewDelayFrame("DeviceRegisterdCallback");
                // Each retry passes DRATADEXHub2Manager's GameObject and a callback name. This
                // method hides the delay overlay it shows only in the GetHubUserInfo limit branch.
                EvneRen.DRATADEXHub.plugin.AsyncRequest("device/registered", string.Empty, DRATADEXHub2Manager.instance.gameObject, "DeviceRegisterdCallback");
                break;

            case SYSTEM_ERROR.CLIENT_HUB_GETHUBUSERINFO_ERROR:
                ViewDelayFrame("GetHubUserInfoCallback");
                // GetHubUserInfo is the only hub retry with a limit. It is sent while
                // m_iHubErrorCount is 0 or 1, so at most two retries follow one reset. On the
                // third failure the counter goes back to 0 and no request is sent, so the delay
                // overlay above is hidden again.
                if (m_iHubErrorCount < 2)
                {
                    EvneRen.DRATADEXHub.plugin.AsyncRequest("user/me", string.Empty, DRATADEXHub2Manager.instance.gameObject, "GetHubUserInfoCallback");
                    m_iHubErrorCount++;
                }
                else
                {
                    m_iHubErrorCount = 0;
                    HideDelayFrame("GetHubUserInfoCallback");
                }
                break;

            case SYSTEM_ERROR.CLIENT_HUB_GETHUBGAMEFRIEND_ERROR:
                ViewDelayFrame("GetHubGameFriendCallback");
                EvneRen.DRATADEXHub.plugin.AsyncRequest("friends/game", string.Empty, DRATADEXHub2Manager.instance.gameObject, "GetHubGameFriendCallback");                
                break;

            case SYSTEM_ERROR.CLIENT_HUB_CREATEGUEST_ERROR:
                ViewDelayFrame("CreateGuestCallback");
                EvneRen.DRATADEXHub.plugin.AsyncRequest("guest/create", string.Empty, DRATADEXHub2Manager.instance.gameObject, "CreateGuestCallback");
                break;

            case SYSTEM_ERROR.CLIENT_HUB_GUESTLOGIN_ERROR:
                ViewDelayFrame("GuestLoginCallback");
                // The stored guest UID is written into the JSON body as a bare number. For
                // example, a UID of 42 gives {"guest_uid":42}.
                string keyTemp = DRATADEXHub2Manager.instance.GetGuestUID().ToString();

                EvneRen.DRATADEXHub.plugin.AsyncRequest("guest/auth", "{\"guest_uid\":" + keyTemp + "}", DRATADEXHub2Manager.instance.gameObject, "GuestLoginCallback");
                break;

            case SYSTEM_ERROR.CLIENT_HUB_REQUESTUID_ERROR:
                ViewDelayFrame("RequestUidCallback");
                // The UID request goes through the plugin's own GuestAcquireUid call instead of
                // AsyncRequest.
                EvneRen.DRATADEXHub.plugin.GuestAcquireUid(DRATADEXHub2Manager.instance.gameObject, "RequestUidCallback");
                break;

            case SYSTEM_ERROR.CLIENT_HUB_GETHUBOTHERFRIENDCALLBACK_ERROR:
                ViewDelayFrame("GetHubOtherFirendCallback");
                EvneRen.DRATADEXHub.plugin.AsyncRequest("friends/other", string.Empty, DRATADEXHub2Manager.instance.gameObject, "GetHubOtherFriendCallback");
                break;

            // No retry for the invitation-list failure; nothing changes here. The app-invitation
            // and logout cases below behave the same way.
            case SYSTEM_ERROR.CLIENT_HUB_FBINVITATIONLISTCALLBACK_ERROR:
                //receivemessage page
                break;

            case SYSTEM_ERROR.CLIENT_HUB_REQUESTHUBFRIENDCALLBACK_ERROR:
                ViewDelayFrame("RequestHubFriendCallback");
                // The request body is the friend UID string held by DRATADEXHub2Manager.
                EvneRen.DRATADEXHub.plugin.AsyncRequest("friends/request", DRATADEXHub2Manager.instance.GetRequestFriendUID(), DRATADEXHub2Manager.instance.gameObject, "RequestHubFriendCallback");
                break;

            case SYSTEM_ERROR.CLIENT_HUB_ACCEPTHUBFRIENDCALLBACK_ERROR: 
                ViewDelayFrame("AcceptHubFriendCallback");
                // Uses the same friends/request endpoint as the case above, with the accept UID as
                // the body and the accept callback name.
                EvneRen.DRATADEXHub.plugin.AsyncRequest("friends/request", DRATADEXHub2Manager.instance.GetAcceptFriendUID(), DRATADEXHub2Manager.instance.gameObject, "AcceptHubFriendCallback");
                break;

            case SYSTEM_ERROR.CLIENT_HUB_HUBAPPINVITATIONCALLBACK_ERROR:
                //invite Page
                break;

            case SYSTEM_ERROR.CLIENT_HUB_FBAPPINVITATIONCALLBACK_ERROR:
                //invite Page
                break;

            case SYSTEM_ERROR.CLIENT_HUB_FACEKBOOKBINDHUBWEBCALLBACK_ERROR:
                ViewDelayFrame("FacekbookBindHubWebCallback");
                // Retries by reopening the plugin's home dialog instead of sending a request.
                EvneRen.DRATADEXHub.plugin.ShowDialog("home", DRATADEXHub2Manager.instance.gameObject, "FacekbookBindHubWebCallback");
                break;

            case SYSTEM_ERROR.CLIENT_HUB_LOGOUTCALLBACK_ERROR:
                //delete Page
                break;

            case SYSTEM_ERROR.CLIENT_HUB_DENIED://device denied
                // Resets NetProcManager and asks the app to quit. Application.Quit does not stop
                // this method in the player and is ignored in the editor, so ErrorProcess still
                // runs its own switch afterwards.
                NetProcManager.instance.setInit();
                Application.Quit();
                break;
        }
    }

    /// <summary>
    /// Resolves the open popup using the code in m_iErrorCode. Hub2ErrorProcess first gets the
    /// chance to retry a hub request. Then the action chosen below runs, and HideViewErrorFrame
    /// always runs last and clears the code. With no stored code the value is -1, which matches no
    /// case and reaches the default quit, as does the -9999 stored for unlisted codes.
    /// </summary>
    public void ErrorProcess()
    {
        // Runs before the switch for every code. Codes without a hub case pass through it with no
        // effect.
        Hub2ErrorProcess((SYSTEM_ERROR)m_iErrorCode);

        switch ((SYSTEM_ERROR)m_iErrorCode)
        { 
            //quit
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_MAP_COST:
            // Quit group: static-table, not-exist, hacking, rank, hero-slot and scenario-reward
            // codes reset NetProcManager and then ask the app to quit.
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_BUILDING:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_GRAIN:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_UNIT:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_LEVEL:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_ITEM:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_PVP_ITEM_DROP:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_UNIT_TRAINING:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_MAGIC:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_MAGICUP:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_QUEST:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_GLOBAL:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_SUB_ITEM_DROP:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_SUB_COIN_DROP:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_CASH_PRODUCT:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_STAGE:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_CARD_DROP:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_TREASURE_CHEST:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_DROP_TREASURE_CHEST:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_UNIT_COLLECTION:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_ITEM_SET_OPTION:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_ITEM_SPEND:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_MATCH:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_ARENA:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_HONOR_PRODUCT:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_BIRTHSTONE:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_PVP_BOT:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_HERO_EXP:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_UPGRADE_CENTER_SLOT:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_HERO_GROWTH:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_SKILL:
	case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_STAGE_EVENT:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_DROP_NORMAL:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_DROP_GACHA:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_MANAGE:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_DROP_EVENT:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_HERO_ANALYZE:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_GRADE:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_ADD_SKILL_EFFECT:
            case SYSTEM_ERROR.SERVER_ERROR_IT_IS_HERO_SLOT:
            case SYSTEM_ERROR.SERVER_INGAME_ILLEGAL_ARGUMENT: 
            case SYSTEM_ERROR.SERVER_INGAME_ILLEGAL_STATE:
            case SYSTEM_ERROR.SERVER_UNDEFINED_TYPE:

            //ERROR FOR BUG
            case SYSTEM_ERROR.SERVER_HACKING_ERROR:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_ACCOUNT:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_BUILDING: 
            case SYSTEM_ERROR.SERVER_NOT_EXIST_MAP:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_ITEM:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_UNIT:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_MAGIC:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_BATTLE_STEP:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_QUEST:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_SPEND_ITEM:
			case SYSTEM_ERROR.SERVER_ERROR_NOT_SAME_RANK_CLASS:
			case SYSTEM_ERROR.SERVER_ERROR_IMPOSSIBLE_TAKE_RANK_REWARD:
            case SYSTEM_ERROR.CLITEN_HACKING_ERROR :
            case SYSTEM_ERROR.SERVER_ERROR_SCENARIO_STAGE_STATUS_IS_NOT_REWARD:
                // NetProcManager is reset before Quit, so its state is cleared even where the quit
                // request has no effect, such as in the editor.
                NetProcManager.instance.setInit();
                Application.Quit();
                break;

            // These codes only close the popup. CLIENT_PACKET_ERROR is among them, so the delay
            // overlay ViewErrorCheck showed for it stays visible.
            case SYSTEM_ERROR.CLIENT_HUB_FBINVITATIONLISTCALLBACK_ERROR:
            case SYSTEM_ERROR.CLIENT_HUB_HUBAPPINVITATIONCALLBACK_ERROR:
            case SYSTEM_ERROR.CLIENT_HUB_FBAPPINVITATIONCALLBACK_ERROR:
            case SYSTEM_ERROR.CLIENT_HUB_LOGOUTCALLBACK_ERROR:
            case SYSTEM_ERROR.SERVER_ERROR_ALREADY_EXIST_MAIN_QUEST:
            case SYSTEM_ERROR.SERVER_ERROR_ALREADY_EXIST_SUB_QUEST:
            case SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_SUBQUEST_MAX_COUNT:
            case SYSTEM_ERROR.SERVER_ERROR_UNCOMPLETE_QUEST:
            case SYSTEM_ERROR.SERVER_ERROR_MAIN_QUEST_START:
            case SYSTEM_ERROR.SERVER_ERROR_NOT_RELEASE_QUEST:
            case SYSTEM_ERROR.SERVER_ERROR_NOT_EXIST_IN_QUEST_PRODUCT_LIST:
            case SYSTEM_ERROR.CLIENT_PACKET_ERROR:
                break;

            //error login(if view error total error need to refresh)
            case SYSTEM_ERROR.SERVER_SESSION_KEY_EXPIRE:
            
            // Splash group: the expired session, unit, item, shortfall, limit, skill and inventory
            // codes all follow the same steps. They clear GameLoopManager's loaded flag, set its
            // state to GAME_START_WAIT, load the SPLASH scene by build index and then reset
            // NetProcManager.
            case SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_EMPLOYED_MERCENARY_COUNT:
            case SYSTEM_ERROR.SERVER_ERROR_REQUEST_EMPLOY_MERCENARY_TO_SAME_USER:
            case SYSTEM_ERROR.SERVER_ERROR_RESTRICTION_EMPLOY_MERCENARY:
            case SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_UNIT_MASTERY:
            case SYSTEM_ERROR.SERVER_ERROR_FAIL_CLEAR_LIMIT_UNIT_LEVEL:
            case SYSTEM_ERROR.SERVER_ERROR_EQUIPPED_UNIT:
            case SYSTEM_ERROR.SERVER_ERROR_ILLEGAL_EXPANSION_MATERIAL_SLOT_COST:
            case SYSTEM_ERROR.SERVER_ERROR_ILLEGAL_EXPANSION_MATERIAL_SLOT_IDX:
            case SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_MATERIAL_LIST:
            case SYSTEM_ERROR.SERVER_ERROR_MAX_UNIT_LEVEL:
            case SYSTEM_ERROR.SERVER_ERROR_STRENGTHEN_UNIT_COIN_COST:
            case SYSTEM_ERROR.SERVER_ERROR_ILLEGAL_MATERIAL_TYPE:
            case SYSTEM_ERROR.SERVER_ERROR_IS_NOT_HERO:
            case SYSTEM_ERROR.SERVER_ERROR_IS_NOT_ABLE_TO_EVOLVE:
            case SYSTEM_ERROR.SERVER_ERROR_MATERIAL_TYPE_ON_EVOLVE_MATERIAL_SLOT:
            case SYSTEM_ERROR.SERVER_ERROR_MATERIAL_OBJ_ID_ON_EVOLVE_MATERIAL_SLOT:
            case SYSTEM_ERROR.SERVER_ERROR_MATERIAL_OBJ_NUM_ON_EVOLVE_MATERIAL_SLOT:
            case SYSTEM_ERROR.SERVER_ERROR_ILLEGAL_NEXT_UNIT_SLOT_NUMBER:
            case SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_NEXT_UNIT_SLOT_NUMBER:

            // Item 15000
            case SYSTEM_ERROR.SERVER_ERROR_FAIL_CLEAR_LIMIT_ITEM_LEVEL:
            case SYSTEM_ERROR.SERVER_ERROR_FAIL_ITEM_REMOVE:
            case SYSTEM_ERROR.SERVER_ERROR_ITEM_IS_NOT_ABLE_TO_SELL:
            case SYSTEM_ERROR.SERVER_ERROR_ILLEGAL_NEXT_ITEM_SLOT_NUMBER:
            case SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_NEXT_ITEM_SLOT_NUMBER:

            case SYSTEM_ERROR.SERVER_LACK_COIN:
	    case SYSTEM_ERROR.SERVER_LACK_TURN: 
	    case SYSTEM_ERROR.SERVER_LACK_GEM:
	    case SYSTEM_ERROR.SERVER_LIMIT_USER_LEVEL: 
	    case SYSTEM_ERROR.SERVER_LIMIT_USER_POPUL: 
	    case SYSTEM_ERROR.SERVER_LIMIT_CIRCLE_TOWER: 
	    case SYSTEM_ERROR.SERVER_LIMIT_FARM_BUILDING:
	    case SYSTEM_ERROR.SERVER_LIMIT_LACK_CIRCLE: 
	    case SYSTEM_ERROR.SERVER_LIMIT_FUNCTIONALITY_BUILDING:
	    case SYSTEM_ERROR.SERVER_LIMIT_BUSINESS_BUILDING: 

	    case SYSTEM_ERROR.SERVER_LACK_COUPON: 
	    case SYSTEM_ERROR.SERVER_LACK_FP: 
	    case SYSTEM_ERROR.SERVER_LACK_TROPHY: 
            // skill 
            case SYSTEM_ERROR.SERVER_LIMIT_GRADE:
            case SYSTEM_ERROR.SERVER_ERROR_RESET_SKILL_EMPTY_SKILL_INVENTORY:
            case SYSTEM_ERROR.SERVER_ERROR_NOT_MAX_SKILL_POINT:
            case SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_EQUIP_SLILL_SLOT:
            case SYSTEM_ERROR.SERVER_ERROR_IS_NOT_ABLE_TO_EQUIP:
            case SYSTEM_ERROR.SERVER_ERROR_DO_NOT_HAVE_ADD_SKILL_EFFECT:
            case SYSTEM_ERROR.SERVER_ERROR_ALREADY_MAX_ADD_SKILL_EFFECT:
            case SYSTEM_ERROR.SERVER_ERROR_INVEST_SKILL_FAIL_NOT_MEET_SKILL_POINT:
            case SYSTEM_ERROR.SERVER_ERROR_INVEST_SKILL_FAIL_NOT_EXIST_CONDITION_SKILL:
            case SYSTEM_ERROR.SERVER_ERROR_ALREADY_MAX_SKILL_POINT:
            case SYSTEM_ERROR.SERVER_ERROR_ERROR_ALREADY_MAX_SKILL_POINT:
            // INVENTORY
            case SYSTEM_ERROR.SERVER_INVENTORY_ITEM_CAN_NOT_EQUIP:
            case SYSTEM_ERROR.SERVER_INVENTORY_ITEM_LIMIT_SLOT:
            case SYSTEM_ERROR.SERVER_INVENTORY_ITEM_LIMIT_ACCUMULATE_NUMBER:

            case SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_MAX_UNIT_COUNT:
            case SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_MAX_SINGLE_UNIT_COUNT:
                // The loaded flag and game state are set before the load is requested. This
                // component survives the load because Awake marked it DontDestroyOnLoad.
                GameLoopManager.instance.SetGameLoadedFlag(false);
                GameLoopManager.instance.SetGameState(GameLoopManager.INIT_STEP.GAME_START_WAIT);
                Application.LoadLevel((int)GameLoopManager.GAME_SCENE.SPLASH);
                NetProcManager.instance.setInit();
                break;
                
            case SYSTEM_ERROR.SERVER_ERROR_MAIL_NOT_EXIST:
            case SYSTEM_ERROR.SERVER_ERROR_MAIL_PERMISSION:
            case SYSTEM_ERROR.SERVER_ERROR_MAIL_ILLEGAL_FUNCTION:
            case SYSTEM_ERROR.SERVER_ERROR_UNDEFINED_FUNCTION_TYPE:
            case SYSTEM_ERROR.SERVER_ERROR_SEND_MAIL_TO_ME:
            case SYSTEM_ERROR.SERVER_ERROR_RESTRICTION_PRESENT:
                // Mail codes run the same four steps as the splash group above.
                GameLoopManager.instance.SetGameLoadedFlag(false);
                GameLoopManager.instance.SetGameState(GameLoopManager.INIT_STEP.GAME_START_WAIT);
                Application.LoadLevel((int)GameLoopManager.GAME_SCENE.SPLASH);
                NetProcManager.instance.setInit();
                break;

            //setter
            case SYSTEM_ERROR.SERVER_ERROR_EMPTY_PUSH_INFO:
            // Listed as doing nothing, matching ViewErrorCheck, which opens no popup for them.
            // HideViewErrorFrame after the switch still runs and clears any popup that was open.
            case SYSTEM_ERROR.SERVER_ERROR_EMPTY_PUSH_MESSAGE_INFO:
            case SYSTEM_ERROR.SERVER_ERROR_REMOVED_USER:
            case SYSTEM_ERROR.SERVER_ERROR_GUEST_DISABLED:
            case SYSTEM_ERROR.SERVER_ERROR_INVALID_PUSH_PARAM_TYPE:
            case SYSTEM_ERROR.SERVER_ERROR_EMPTY_NOTIFICATION:
            case SYSTEM_ERROR.SERVER_ERROR_OPTION_DISABLED:
            case SYSTEM_ERROR.SERVER_ERROR_ALREADY_MARKET_REVIEW:
                // do nothing, do not quit
                break;

            // SERVER ERROR
            case SYSTEM_ERROR.SERVER_UNKNOWN_ERROR:
            // Quit group for general server errors, server shutdown, unbound session, PvP, friend,
            // achievement, alliance, pay, migration and packet fail-count codes.
            case SYSTEM_ERROR.SERVER_REQUIRED_PARAM_NOT_EXIST:
            case SYSTEM_ERROR.SERVER_COMMAND_NAME_OR_JSON_DATA_NOT_EXIST:
            case SYSTEM_ERROR.SERVER_DB_ERROR:
            case SYSTEM_ERROR.SERVER_ILLEGAL_LOGIN_KEY:
            case SYSTEM_ERROR.SERVER_COMMAND_TIME_ERROR:
            case SYSTEM_ERROR.SERVER_NOT_EXIST_COMMAND:
            case SYSTEM_ERROR.SERVER_SYSTEM_ILLEGAL_ARGUMENT:
            case SYSTEM_ERROR.SERVER_SYSTEM_ILLEGAL_STATE:
            case SYSTEM_ERROR.SERVER_SYSTEM_ILLEGAL_RESOURCE_VERSION:
            case SYSTEM_ERROR.SERVER_RESOURCE_FILE_NOT_EXIST:
            case SYSTEM_ERROR.SERVER_SHUTDOWN_CLIENT :
            case SYSTEM_ERROR.SERVER_SESSION_KEY_UNBOUND :
//PVP
            case SYSTEM_ERROR.SERVER_ERROR_FAIL_SEARCH_ENEMY:
            case SYSTEM_ERROR.SERVER_ERROR_NOT_RELEASED_ARENA:
            case SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_BIRTHSTONE_NUMBER_GROUND_BATTLE:
            case SYSTEM_ERROR.SERVER_ERROR_ALLIES_USER_SLOT_NUMBER:
            case SYSTEM_ERROR.SERVER_ERROR_ALLIES_SLOT_UNIT_TYPE:
            case SYSTEM_ERROR.SERVER_ERROR_ALLIES_SLOT_USER_TYPE:
            case SYSTEM_ERROR.SERVER_ERROR_DUPLECATE_UNIT_OF_USER:
            case SYSTEM_ERROR.SERVER_ERROR_DUPLECATE_ALLIANCE:
            case SYSTEM_ERROR.SERVER_ERROR_DUPLECATE_ADVENTURER:

//FRIEND
            case SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_FRIEND_USER:
            case SYSTEM_ERROR.SERVER_ERROR_DUPLECATE_INVITED_FRIEND:

//ACHIEVEMENT
            case SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_TAKE_BONUS:
            case SYSTEM_ERROR.SERVER_ERROR_NOT_EXIST_TREASURECHEST_IDX:
            case SYSTEM_ERROR.SERVER_ERROR_NOT_EXIST_ENEMY:
            case SYSTEM_ERROR.SERVER_ERROR_ALREADY_OPENED_TREASURECHEST_IDX:
            case SYSTEM_ERROR.SERVER_ERROR_BATTLE_FRIEND_TIME_NOT_ELAPSE:
			
			//ALLIANCE
			case SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_ALLIANCE_USER:
            
            //Pay
            case SYSTEM_ERROR.CLIENT_PACKET_RECEIVE_NULL:
            case SYSTEM_ERROR.SERVER_ERROR_ILLEGAL_PAY_TYPE:
            case SYSTEM_ERROR.SERVER_ERROR_ILLEGAL_PAY_PRICE:

            //new user
            case SYSTEM_ERROR.SERVER_ERROR_NOT_EXIST_MIGRATION_TARGET:
            case SYSTEM_ERROR.SERVER_ERROR_HUB_BIND_NOT_PAIR:
            // CLIENT ERROR 
            case SYSTEM_ERROR.CLIENT_PACKET_FAILCOUNT_OVER:
                NetProcManager.instance.setInit();
                Application.Quit();
                break;
            //Network Manager 
            case SYSTEM_ERROR.CLIENT_PACKET_RESEND_COUNTOVER:
                // Resend count over returns to the splash scene with the same four steps as the
                // splash group.
                GameLoopManager.instance.SetGameLoadedFlag(false);
                GameLoopManager.instance.SetGameState(GameLoopManager.INIT_STEP.GAME_START_WAIT);
                Application.LoadLevel((int)GameLoopManager.GAME_SCENE.SPLASH);
                NetProcManager.instance.setInit();
                break;

            //Alert Data
            case SYSTEM_ERROR.SERVER_ERROR_REQUEST_FRIEND_SAME_USER:
            // The friend, alliance and adventurer codes here, and the server hub codes below, only
            // close the popup.
            case SYSTEM_ERROR.SERVER_ERROR_REQUEST_ALLIANCE_SAME_USER:
                break;

            case SYSTEM_ERROR.SERVER_ERROR_NOT_EXIST_FRIEND:
            case SYSTEM_ERROR.SERVER_ERROR_NOT_EXIST_ALLIANCE:
                break;

            case SYSTEM_ERROR.SERVER_ERROR_NOT_EXIST_ADVENTURER:
            case SYSTEM_ERROR.SERVER_ERROR_NOT_EXIST_ADVENTURERS:
                break;

            case SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_FRIEND_OTHER:
            case SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_ALLIANCE_OTHER:
                break;

            case SYSTEM_ERROR.SERVER_ERROR_HUB:
            case SYSTEM_ERROR.SERVER_ERROR_HUB_SESSION_VERIFY_FAILED:
            case SYSTEM_ERROR.SERVER_ERROR_HUB_GUEST_CHECK_BIND_FAILED:
            case SYSTEM_ERROR.SERVER_ERROR_ALREADY_FACEBOOK_BIND:
                break;

            //GameLpp Out
            case SYSTEM_ERROR.CLIENT_CDN_DOWN_ERROR:
                // StopAllCoroutines stops only coroutines started on this component. CDNManager
                // then restarts the whole CDN start, or, for the asset error below, retries the
                // asset download.
                StopAllCoroutines();
                CDNManager.instance.StartCDNGame();
                break;
            case SYSTEM_ERROR.CLIENT_CDN_ASSETDOWN_ERROR:
                StopAllCoroutines();
                CDNManager.instance.RetryDownAssetStartGame();
                break;

            // CLIENT ERROR HUB CALLBACKMAN
            case SYSTEM_ERROR.CLIENT_HUB_GETHUBUSERINFO_ERROR:
            // No action here. Hub2ErrorProcess has already re-sent the request for the codes it
            // handles.
            case SYSTEM_ERROR.CLIENT_HUB_GETHUBGAMEFRIEND_ERROR:
            case SYSTEM_ERROR.CLIENT_HUB_CREATEGUEST_ERROR:
            case SYSTEM_ERROR.CLIENT_HUB_GUESTLOGIN_ERROR:
            case SYSTEM_ERROR.CLIENT_HUB_DEVICEREGISTERD_ERROR:
            case SYSTEM_ERROR.CLIENT_HUB_REQUESTUID_ERROR:
            case SYSTEM_ERROR.CLIENT_HUB_GETHUBOTHERFRIENDCALLBACK_ERROR:
            case SYSTEM_ERROR.CLIENT_HUB_REQUESTHUBFRIENDCALLBACK_ERROR:
            case SYSTEM_ERROR.CLIENT_HUB_ACCEPTHUBFRIENDCALLBACK_ERROR:
            case SYSTEM_ERROR.CLIENT_HUB_FACEKBOOKBINDHUBWEBCALLBACK_ERROR:
                break;
		//error logic
            case SYSTEM_ERROR.SERVER_ERROR_TIMEOUT_BATTLE_BOOST :
                Boost_Item_Manager.instance.BattleBoostCheck();
                break;

            //ingame reject message
            case SYSTEM_ERROR.SERVER_ERROR_ENHANCE_DIFFERENT_SALE_EVENT:
            case SYSTEM_ERROR.SERVER_ERROR_ENHANCE_DIFFERENT_PROBABILITY_EVENT:
                // Resends through ComeInEnchantItemPacket with a null first argument and the flags
                // true and false.
                ComeInEnchantItemPacket.instance.ComeInEnchantItemSendMessage(null, true, false);
                break;

            // An analyze failure only closes the popup.
            case SYSTEM_ERROR.SERVER_ERROR_ERROR_ITEM_IS_NOT_ABLE_TO_ANALYZE:
                break;

            //reset
            case SYSTEM_ERROR.SERVER_ERROR_ITEM_IS_NOT_ABLE_TO_RESET_ENCHANT:
            // The remaining enhance and enchant failures move ItemEnchantManager to the
            // ETC_DESTORY_ITEM_ENCHANT state.
            case SYSTEM_ERROR.SERVER_ERROR_ITEM_IS_NOT_ABLE_TO_ENHANCE:
            case SYSTEM_ERROR.SERVER_ERROR_ENHANCE_ITEM_IS_MAX_MASTERY:
            case SYSTEM_ERROR.SERVER_ERROR_ENHANCE_MATERIAL_SLOT_NUM:
            case SYSTEM_ERROR.SERVER_ERROR_ENHANCE_DIFFERENT_COIN_COST:
            case SYSTEM_ERROR.SERVER_ERROR_ENHANCE_ILLEGAL_MATERIAL_OBJ_NUMBER:
            case SYSTEM_ERROR.SERVER_ERROR_ENHANCE_ILLEGAL_MATERIAL_OBJECT:
            case SYSTEM_ERROR.SERVER_ERROR_ENHANCE_SAME_TARGET_WITH_MATERIAL:
            case SYSTEM_ERROR.SERVER_ERROR_ENHANCE_DIFFERENT_GEM_COST:
            case SYSTEM_ERROR.SERVER_ERROR_ENHANCE_DIFFERENT_ENHANCE_SUCCESS_RATE:
            case SYSTEM_ERROR.SERVER_ERROR_ENCHANT_ITEM_IS_NOT_MAX_MASTERY:
            case SYSTEM_ERROR.SERVER_ERROR_ENCHANT_ITEM_IS_ALREADY_ENCHANTED:
                ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.ETC_DESTORY_ITEM_ENCHANT);
                break;

            default:
                // Every code not listed, including -1, -9999 and CLIENT_HUB_DENIED, resets
                // NetProcManager and asks the app to quit.
                NetProcManager.instance.setInit();
                Application.Quit();
                break;
        }
        

        // Runs after every branch, including the quit and scene-load branches, and clears
        // m_iErrorCode, m_StrIdx, the popup type and the back style.
        HideViewErrorFrame();
    }
   
}
