/*
 * Groups shared integer result codes in one static class. Success is zero, common, Facebook and
 * social errors are negative, and server and HUB2 module codes are positive from 1100 upward.
 */
namespace EvneRen
{
    public static class ErrorCode
    {
        // common
        public const int SUCCESS = 0;
        public const int INUSE = -8;
        public const int INVALID = -9;
        public const int NOTSUP = -16;
        public const int NOMEMORY = -17;
        public const int NOTEXIST = -28;

        // facebook error code
        public const int FBNOTOPEN = -100;

        // social error code
        public const int SOCIAL_NOTSUP = -101;

        // server module
        public const int UNKNOWN = 1100;
        /// <summary>
        /// Server codes are grouped by hundreds: 1200 and 1201 share one block, and 1500 and 1501
        /// share another.
        /// </summary>
        public const int NOT_CONNECT_DB = 1101;
        public const int INVALID_URL = 1200;
        public const int INVALID_JSON = 1201;
        public const int AUTH_FAIL = 1300;
        public const int DEVICE_DENIED = 1400;
        public const int USER_DENIED = 1401;
        public const int GATEWAY_TIMEOUT = 1500;
        public const int GATEWAY_BAD_RESPONSE = 1501;
        public const int SERVER_ERROR = 2000;

        // HUB2 module
        public const int DIALOG_CLOSE = 2001;
        public const int SOCIAL_AUTH_FAIL = 2002;
        public const int SOCIAL_ACTION_FAIL = 2003;
    }
}
