/*
 * Holds the shared constants of a telephone client in one class: event and message codes, key
 * codes, state codes, SIP response codes, enums, file paths and fixed strings. Code values sit in
 * numeric bands per group (call events in the 800s, ISIP events in the 900s, media events in the
 * 1000s), but bands overlap across groups, so a code means something only once its group is known.
 * Non-const fields are set by static initializers that run once, in textual order, on first use of
 * the type. Any field that is built from another field depends on that order. Fields declared
 * public static, rather than const, can be reassigned at run time by any code.
 */
using System;
using System.IO;
using System.Reflection;

namespace ZENROVIK.Helpers
{
    /// <summary>
    /// Has only static and const members, so callers read every value through the type name and
    /// never need an instance. Values marked const are compiled into each caller and may appear as
    /// switch case labels. Plain static fields are read at run time and cannot be used as case
    /// labels.
    /// </summary>
    public class BizRTC
    {

        public static string MLC_TELEPHONE_CLIENT = "MLC Telephone Client";
        public static string VERSION = "2.0.9";
        public static bool IS_ISIP_NSIP_CLIENT = true;
        public static string BUILD_DATE = "160422";
        /// <summary>
        /// The cast to long on the first factor makes the whole product long: 180 × 24 × 60 × 60 ×
        /// 1000 = 15,552,000,000 milliseconds, which is beyond int.MaxValue (2,147,483,647). Moving
        /// the cast off the first factor would make int overflow at compile time.
        /// </summary>
        public static long EXPIRY_DURATION = (long)180 * 24 * 60 * 60 * 1000;
        public static string SPACE = " ";
        public static char COLON = ':';
        public static string UNDERSCORE = "_";
        public static string EMPTY_STRING = "";
        public static string PASSWORD_STRING = "*******";
        public static string COMMA = ",";
        public static string CRLF = "\r\n";
        public static string NEWLINE = "\n";
        public static string FORWORD_SLASH = "/";
        /// <summary>
        /// In .NET custom formats "hh" is the 12-hour hour and this pattern has no AM/PM
        /// designator, so a time of 13:05 renders its time part as 01:05.
        /// </summary>
        public static string DEFAULT_DATE_TIME_FORMAT = "MM-dd-yyyy hh:mm";
        public static string CALTETIX_MUSIC_ON_HOLD = "MUSIC";
        public static string STOP_TONE = "StopTone";
        public static string IND_SET_TIME_FORMAT = "yyyy:MM:dd:w:HH:mm:ss";
        public static string IP_ADDRESS_ZERO = "0.0.0.0";
        public static string DEFAULT_SUBNET = "255.255.255.255";
        public static string IP_ADDRESS_LOOPBACK = "127.0.0.1";
        /// <summary>
        /// Evaluated once, during type initialization, from IS_ISIP_NSIP_CLIENT, which is declared
        /// above and so already holds true; the result is "5080". Reassigning IS_ISIP_NSIP_CLIENT
        /// later does not recompute this value. If this line moved above that flag, the flag would
        /// still read its default false and the result would be "5060".
        /// </summary>
        public static string DEFAULT_PORT = IS_ISIP_NSIP_CLIENT ? "5080" : "5060";
        public static int maxCount = 4;
        public const int LocationPkeymaxCount = 6;
        public static int DEFAULT_PkeyIndex = 32;
        public static int MAX_IN_CALL_VOLUME = 15;
        public static string ASSETS_DIALPLAN = "dialplans";
        /// <summary>
        /// A sentinel pair: -1 for a lookup miss and 0 for an empty or unset choice. Any real index
        /// or selection therefore has to be positive to stay distinct from both.
        /// </summary>
        public static int NOT_FOUND = -1;
        public static int NONE = 0;
        public static int SERVER_SIP = 0;
        public static int SERVER_SV9100 = 1;
        public static int SERVER_SV9300 = 2;
        public static int SERVER_SV9500 = 3;
        /// <summary>
        /// Mutable shared state rather than a constant. It starts as a copy of SERVER_SIP (0), and
        /// later changes to it are not reflected in the SERVER_* values.
        /// </summary>
        public static int serverType_ = SERVER_SIP;
        public static int HANDSET = 1;
        public static int SPEAKER = 2;
        public static int SPEAKER_RING = 3;

        public static int HEADSET_RING = 7;
        public static int HANDSET_TONE = 9;
        public static int SPEAKER_TONE = 10;
        /// <summary>
        /// Volume directions are kept as digit strings "0" to "3", not ints, so they compare
        /// against text and not against the int codes in this class.
        /// </summary>
        public static string VOLUME_SAME = "0";
        public static string VOLUME_DOWN = "1";
        public static string VOLUME_UP = "2";
        public static string VOLUME_DEFAULT = "3";

	    /// <summary>
	    /// The key layout is self-consistent: NO_OF_PAGE 4 × NO_OF_PKEY_PER_PAGE 8 = NO_OF_PKEY 32.
	    /// Changing one of these three values without the others breaks that product.
	    /// </summary>
	    public static int NO_OF_SOFTKEY = 4;
        public static int NO_OF_PKEY = 32;
        public static int NO_OF_DISPLAY_LINE = 4;
        public static int NO_OF_FKEY = 15;
        public static int NO_OF_PAGE = 4;
        public static int NO_OF_PKEY_PER_PAGE = 8;
       
        /// <summary>
        /// Route codes run 1 to 5, while the matching SPEAKER_STATE_* values run 121 to 125, so a
        /// route value cannot be used as a state value. For example, speaker is route 1 but state
        /// 122.
        /// </summary>
        public static int ROUTE_AUDIO_SPEAKER = 1;
        public static int ROUTE_AUDIO_HANDSET = 2;
        public static int ROUTE_AUDIO_WIRED_HEADSET = 3;
        public static int ROUTE_AUDIO_BLUETOOTH_HEADSET = 4;
        public static int ROUTE_AUDIO_INTERNAL = 5;
        

        /// <summary>
        /// Call directions are plain small ints from 0 to 3. Missed is 0, the same value as NONE.
        /// </summary>
        public static int CALL_DIRECTION_MISSED = 0;
        public static int CALL_DIRECTION_IN = 1;
        public static int CALL_DIRECTION_OUT = 2;
        public static int CALL_DIRECTION_CANCELLED = 3;


        /// <summary>
        /// Each digit key's code equals its digit, so digit d has code d. Hash (10), star (11) and
        /// the call-control keys continue the sequence up to 23.
        /// </summary>
        public static int KEY_CODE_0 = 0;
        public static int KEY_CODE_1 = 1;
        public static int KEY_CODE_2 = 2;
        public static int KEY_CODE_3 = 3;
        public static int KEY_CODE_4 = 4;
        public static int KEY_CODE_5 = 5;
        public static int KEY_CODE_6 = 6;
        public static int KEY_CODE_7 = 7;
        public static int KEY_CODE_8 = 8;
        public static int KEY_CODE_9 = 9;
        public static int KEY_CODE_HASH = 10;
        public static int KEY_CODE_STAR = 11;
        public static int KEY_CODE_ANSWER = 12;
        public static int KEY_CODE_CALL = 13;
        public static int KEY_CODE_DECLINE = 14;
        public static int KEY_CODE_HOLD = 15;
        public static int KEY_CODE_RESUME = 16;
        public static int KEY_CODE_MIC = 17;
        public static int KEY_CODE_SPEAKER = 18;
        public static int KEY_CODE_TRANSFER = 19;
        public static int KEY_CODE_ROUTE_NONE = 20;
        public static int KEY_CODE_BLUETOOTH = 21;
        public static int KEY_CODE_WIRED_HEADSET_ON = 22;
        public static int KEY_CODE_WIRED_HEADSET_OFF = 23;

        /*
         * as per ISIP/NSIP protocol
         */
        public static int ISIP_KEY_CODE_HOLD = 30;
        /// <summary>
        /// ISIP key codes start at 30 and are kept clear of the local KEY_CODE_* range, which ends
        /// at 23, so the two key sets do not collide.
        /// </summary>
        public static int ISIP_KEY_CODE_TRANSFER = 31;
        public static int ISIP_KEY_CODE_SPEAKER = 32;
        public static int ISIP_KEY_CODE_RECALL = 33;
        public static int ISIP_KEY_CODE_FEATURE = 34;
        public static int ISIP_KEY_CODE_ANSWER = 35;
        public static int ISIP_KEY_CODE_MIC = 36;
        public static int ISIP_KEY_CODE_MENU = 37;
        public static int ISIP_KEY_CODE_HANDSET_OFF = 38;
        public static int ISIP_KEY_CODE_HANDSET_ON = 39;
        public static int ISIP_KEY_CODE_SOFTKEY_1 = 40;
        public static int ISIP_KEY_CODE_SOFTKEY_2 = 41;
        public static int ISIP_KEY_CODE_SOFTKEY_3 = 42;
        public static int ISIP_KEY_CODE_SOFTKEY_4 = 43;
        public static int ISIP_KEY_CODE_SOFTKEY_EXIT = 44;
        public static int ISIP_KEY_CODE_SOFTKEY_HELP = 45;
        public static int ISIP_KEY_CODE_JKEY_UP = 46;
        public static int ISIP_KEY_CODE_JKEY_LEFT = 47;
        public static int ISIP_KEY_CODE_JKEY_ENTER = 48;
        public static int ISIP_KEY_CODE_JKEY_RIGHT = 49;
        public static int ISIP_KEY_CODE_JKEY_DOWN = 50;
        public static int ISIP_KEY_CODE_PLACE_CALL = 51;
        public static int ISIP_KEY_CODE_SEND_DTMF = 52;
        public static int ISIP_KEY_CODE_MUTE_UNMUTE = 53;
        public static int ISIP_KEY_CODE_DISCONNECT_CALL = 54;
        public static int ISIP_KEY_CODE_PLACE_CALL_FORCEFULLY = 55;
        /// <summary>
        /// Program key n has code BASE + n. For example, key 5 is 60 + 5 = 65, and keys 1 to 32
        /// fill 61 to 92, matching NO_OF_PKEY.
        /// </summary>
        public static int ISIP_KEY_CODE_PROGRAM_KEY_BASE = 60;
        public static int ISIP_KEY_CODE_PROGRAM_KEY_1 = 61;
        public static int ISIP_KEY_CODE_PROGRAM_KEY_2 = 62;
        public static int ISIP_KEY_CODE_PROGRAM_KEY_3 = 63;
        public static int ISIP_KEY_CODE_PROGRAM_KEY_4 = 64;
        public static int ISIP_KEY_CODE_PROGRAM_KEY_5 = 65;
        public static int ISIP_KEY_CODE_PROGRAM_KEY_6 = 66;
        public static int ISIP_KEY_CODE_PROGRAM_KEY_7 = 67;
        public static int ISIP_KEY_CODE_PROGRAM_KEY_8 = 68;
        public static int ISIP_KEY_CODE_PROGRAM_KEY_9 = 69;
        public static int ISIP_KEY_CODE_PROGRAM_KEY_10 = 70;
        public static int ISIP_KEY_CODE_PROGRAM_KEY_11 = 71;
        public static int ISIP_KEY_CODE_PROGRAM_KEY_12 = 72;
        public static int ISIP_KEY_CODE_PROGRAM_KEY_13 = 73;
        public static int ISIP_KEY_CODE_PROGRAM_KEY_14 = 74;
        public static int ISIP_KEY_CODE_PROGRAM_KEY_15 = 75;
        public static int ISIP_KEY_CODE_PROGRAM_KEY_16 = 76;
        public static int ISIP_KEY_CODE_PROGRAM_KEY_17 = 77;
        public static int ISIP_KEY_CODE_PROGRAM_KEY_18 = 78;
        public static int ISIP_KEY_CODE_PROGRAM_KEY_19 = 79;
        public static int ISIP_KEY_CODE_PROGRAM_KEY_20 = 80;
        public static int ISIP_KEY_CODE_PROGRAM_KEY_21 = 81;
        public static int ISIP_KEY_CODE_PROGRAM_KEY_22 = 82;
        public static int ISIP_KEY_CODE_PROGRAM_KEY_23 = 83;
        public static int ISIP_KEY_CODE_PROGRAM_KEY_24 = 84;
        public static int ISIP_KEY_CODE_PROGRAM_KEY_25 = 85;
        public static int ISIP_KEY_CODE_PROGRAM_KEY_26 = 86;
        public static int ISIP_KEY_CODE_PROGRAM_KEY_27 = 87;
        public static int ISIP_KEY_CODE_PROGRAM_KEY_28 = 88;
        public static int ISIP_KEY_CODE_PROGRAM_KEY_29 = 89;
        public static int ISIP_KEY_CODE_PROGRAM_KEY_30 = 90;
        public static int ISIP_KEY_CODE_PROGRAM_KEY_31 = 91;
        public static int ISIP_KEY_CODE_PROGRAM_KEY_32 = 92;

        /*
         * State Constant
        */
        public static int NETWORK_STATE_IDLE = 100;

        /// <summary>
        /// Network states use the 100s, network types the 110s, speaker states the 120s and mic
        /// states the 130s, so these state families never share a value.
        /// </summary>
        public static int NETWORK_STATE_SIP = 101;

        
        public static int NETWORK_TYPE_IDLE = 110;
        public static int NETWORK_TYPE_WIFI = 111;
        public static int NETWORK_TYPE_ETHERNET = 112;
        public static int NETWORK_TYPE_CELL_DATA = 113;
        public static int NETWORK_TYPE_LTE = 114;
        public static int NETWORK_TYPE_VPN = 115;
        /// <summary>
        /// These are const with values 0 and 1, unlike the static network codes around them, so
        /// they can serve as switch case labels.
        /// </summary>
        public const int NETWORK_DISABLE = 0;
        public const int NETWORK_ENABLE = 1;
        
        /// <summary>
        /// Speaker states start at an idle value of 120 and then follow the same device order as
        /// the ROUTE_AUDIO_* codes, offset by different numbers.
        /// </summary>
        public static int SPEAKER_STATE_IDLE = 120;
        public static int SPEAKER_STATE_INTERNAL = 121;
        public static int SPEAKER_STATE_SPEAKER = 122;
        public static int SPEAKER_STATE_WIRED_HEADSET = 123;
        public static int SPEAKER_STATE_BLUETOOTH_HEADSET = 124;
        public static int SPEAKER_STATE_HANDSET = 125;

        /// <summary>
        /// The GUI mute flags (133 and 134) are separate from the core mic states (130 to 132), so
        /// a UI toggle and the audio mic state are tracked with different codes.
        /// </summary>
        public static int MIC_STATE_IDLE = 130;
        public static int MIC_STATE_ACTIVE = 131;
        public static int MIC_STATE_MUTE = 132;
        public static int MIC_GUI_STATE_MUTE = 133;
        public static int MIC_GUI_STATE_UNMUTE = 134;

        /*
         * Event constant for process api
         */
        public const int NETWORK_EVENT_SIP_ENABLE = 300;
        /// <summary>
        /// Only the SIP enable and disable events (300 and 301) are const. The network events from
        /// 302 up are static fields and cannot be case labels in a switch.
        /// </summary>
        public const int NETWORK_EVENT_SIP_DISABLE = 301;

        public static int NETWORK_EVENT_WIFI_READY = 302;
        public static int NETWORK_EVENT_WIFI_GONE = 303;
        public static int NETWORK_EVENT_ETHERNET_READY = 304;
        public static int NETWORK_EVENT_ETHERNET_GONE = 305;
        public static int NETWORK_EVENT_CELL_DATA_READY = 306;
        public static int NETWORK_EVENT_CELL_DATA_GONE = 307;
        public static int NETWORK_EVENT_VPN_READY = 308;
        public static int NETWORK_EVENT_VPN_GONE = 309;
        public static int NETWORK_EVENT_IP_CHANGE = 310;
        public static int NETWORK_EVENT_IP_INVALID = 311;

        /// <summary>
        /// Line states are consecutive from 200 to 210, idle through disconnected. They do not
        /// overlap the network event band that ends at 311.
        /// </summary>
        public static int GUI_LINE_STATE_IDLE = 200;
        public static int GUI_LINE_STATE_OUTGOING = 201;
        public static int GUI_LINE_STATE_INCOMING = 202;
        public static int GUI_LINE_STATE_WAITING = 203;
        public static int GUI_LINE_STATE_PROCEEDING = 204;
        public static int GUI_LINE_STATE_ANSWERING = 205;
        public static int GUI_LINE_STATE_CONNECTED = 206;
        public static int GUI_LINE_STATE_HOLDING = 207;
        public static int GUI_LINE_STATE_HELD = 208;
        public static int GUI_LINE_STATE_RESUMING = 209;
        public static int GUI_LINE_STATE_DISCONNECTED = 210;
        
        /// <summary>
        /// GUI events share the 350s band. The ISIP key press (351) is kept separate from the plain
        /// key press (350), so a handler can tell which key-code table to read.
        /// </summary>
        public static int GUI_EVENT_KEY_PRESS = 350;
        public static int GUI_EVENT_ISIP_KEY_PRESS = 351;
        public static int GUI_EVENT_STOP = 352;


        /*
         * Response constants
         */
        public static int SIP_ERROR = 399;
        /// <summary>
        /// Explicit member values mean that casting a stored int maps straight to a mode.
        /// Reordering the members does not change those values, but editing a number would.
        /// </summary>
        public enum CONNECTIVITYMODE { WiFiOnly = 0, MobileDataOnly = 1, WiFi_MobileData = 2, SignallingOnly = 3, WiFiVoIP_MobileDataSignalling=4};
        /// <summary>
        /// UDP, TCP and TLS map to 0, 1 and 2, so a transport chosen by index resolves directly.
        /// </summary>
        public enum SIPTRANSPORT { UDP = 0, TCP = 1, TLS = 2 };
        /// <summary>
        /// Route values run 0 to 3. DEFAULTMULTIPROXY is numbered last and is not the zero default;
        /// default(REGISTERROUTE) is MULTIPROXY.
        /// </summary>
        public enum REGISTERROUTE { MULTIPROXY = 0, ALWAYSPROXY = 1, ALWAYSAVOIDPROXY=2, DEFAULTMULTIPROXY =3 };

        /// <summary>
        /// Each SIP response constant equals the status number in its name (404 is 404), so a
        /// numeric SIP status can be compared with these fields directly.
        /// </summary>
        public static int SIP_400_BAD_REQUEST = 400;
        public static int SIP_401_UNAUTHORIZED = 401;
        public static int SIP_403_FORBIDDEN = 403;
        public static int SIP_404_NOT_FOUND = 404;
        public static int SIP_405_METHOD_NOT_FOUND = 405;
        public static int SIP_407_PROXY_AUTHORIZATION_REQUIRED = 407;
        public static int SIP_408_REQUEST_TIMEOUT = 408;
        public static int SIP_423_INTERVAL_TOO_BRIEF = 423;
        public static int SIP_486_BUSY_HERE = 486;
        public static int SIP_488_NOT_ACCEPTABLE = 488;
        public static int SIP_489_UNKNOWN_CONTENT = 489;
        public static int SIP_491_REQUEST_PENDING = 491;
        public static int SIP_500_SERVER_INTERNAL_ERROR = 500;
        public static int SIP_603_BUSY_DECLINE = 603;

        
        /// <summary>
        /// Call events share the 800s band. The const members in it (806, 807, 817, 827, 828) are
        /// the ones usable as switch case labels.
        /// </summary>
        public static int INCOMING_CALL = 800;
        public static int OUTGOING_CALL = 801;
        public static int CALL_WAITING = 802;
        public static int CALL_PROCEEDING = 803;
        public static int CALL_RINGING = 804;
        public static int CALL_RINGBACK = 805;
        public const int CALL_ANSWERED_OK = 806;
        public const int CALL_CONNECTED_ACK = 807;
        public static int CALL_HOLD = 808;
        public static int CALL_HOLD_OK = 809;
        public static int CALL_HOLD_FAILURE = 810;
        public static int CALL_UNHOLD = 811;
        public static int CALL_UNHOLD_OK = 812;
        public static int CALL_UNHOLD_FAILURE = 813;
        public static int CALL_REMOTE_HOLD = 814;
        public static int CALL_REMOTE_UNHOLD = 815;
        public static int CALL_CANCELLED = 816;
        public const int CALL_DISCONNECTED = 817;
        public static int CALL_REMOTE_DISCONNECTED = 818;
        public static int CALL_FAILURE = 819;
        public static int CALL_MISSED = 820;
        public static int CALL_TRANSFER = 821;
        public static int CALL_TRANSFER_OK = 822;
        public static int CALL_TRANSFER_FAILURE = 823;
        public static int CALL_REFERRED = 824;
        public static int CALL_REPLACED = 825;
        public static int CALL_DTMF = 826;
        public const int CALL_MUTE = 827;
        public const int CALL_UNMUTE = 828;
        public static int CALL_ROUTE_CHANGE = 829;

        public static int ACTIVATE_ACCOUNT = 830;
        public static int DEACTIVATE_ACCOUNT = 831;

        /// <summary>
        /// Register, success and failure are consecutive (832 to 834). Deregister (845 and 846) and
        /// register timeout (863) sit elsewhere in the band.
        /// </summary>
        public static int SIP_REGISTER = 832;
        public static int SIP_REGISTER_OK = 833;
        public static int SIP_REGISTER_FAILURE = 834;

        public static int CALL_RINGBACK_REMOTEMEDIA = 835;

        public static int CLEAR_LINE = 836;
        public static int UPDATE_LINES = 837;

        public static int VOICEMAIL_RECEIVED = 838;
        public static int UPDATE_CONTACT_INFO = 839;

        public static int OUTGOING_REPLACE_CALL = 840;
        public static int OUTGOING_REFER_BY_CALL = 841;

        public static int TRANSFER_NOTIFY = 842;
        public static int TRANSFER_REFER = 843;

        public static int STOP_CORE = 844;

        public static int SIP_DEREGISTER = 845;
        public static int SIP_DEREGISTER_OK = 846;
        public static int UPDATE_ACCOUNT = 847;

        public static int NO_VOICEMAIL = 848;

        public static int SERVER_SUBSCRIBE_TERMINATE = 849;
        public static int CLIENT_SUBSCRIBE_TERMINATE = 850;
        public static int INVALID_EVENT = 851;
        public static int CLIENT_SUBSCRIBE_ACTIVATE = 862;
        public static int REGISTER_TIMEOUT = 863;

        /*
         * ISIP Event
         */

        public static int SUBSCRIBE_ISIP_SERVICE = 900;
        /// <summary>
        /// ISIP terminal events start at 900, right after the call band, so the two families are
        /// told apart by range.
        /// </summary>
        public static int TERM_CAPACITY_INFO = 901;
        public static int TERM_STATUS_INFO = 902;
        public static int TERM_OPTIONAL_INFO = 903;
        public static int TERM_WAKE_UP = 904;
        public static int KEY_PRESS = 905;
        public static int PLAY_TONE = 906;
        public static int PLAY_RING = 907;
        public static int STOP_RING = 908;
        public static int UPDATE_MUSIC_ON_HOLD = 909;

        public static int VOLUMN_LEVEL = 910;
        public static int UPDATE_MIC_STATUS = 911;
        public static int PROMPT_USER_OK = 912;
        public static int PROMPT_USER_CANCEL = 913;
        public static int PROMPT_OVERRRIDE_YES = 914;
        public static int PROMPT_OVERRRIDE_NO = 915;
        public static int SEND_NOTIFY = 916;
        public static int SEND_PENDING_NOTIFY = 917;

        /// <summary>
        /// These display and key updates are const, unlike most of the 900s band, so they can be
        /// case labels in a dispatcher switch.
        /// </summary>
        public const int UPDATE_DISPLAY_LINE = 920;
        public const int UPDATE_PKEYS = 921;
        public const int UPDATE_PKEYS_LAMP = 922;
        public const int UPDATE_PKEYS_ICON = 923;
        public const int UPDATE_FKEYS_LAMP = 924;

        public static int ADD_INCOMING_CALL = 925;
        public static int REMOVE_INCOMING_CALL = 926;
        public const int UPDATE_DATE_TIME_FORMAT = 927;
        public const int UPDATE_DISPLAY_DATE_TIME = 928;
        public const int UPDATE_TIME = 929;
        public static int UPDATE_KEY_UP_INFO = 930;
        public const int UPDATE_FIX_LAMP_STATUS = 931;
        public const int UPDATE_TALK_TIME = 932;
        public const int PROMPT_USER = 933;
        public const int PROMPT_OVERRIDE = 934;
        public static int PROMPT_HEADSET = 935;
        public static int VOLUME_GUI = 936;
        public static int UPDATE_SKEY_DISPLAY_IMAGE = 937;
        public static int UPDATE_HANDSET = 938;
        public static int UPDATE_GROUPLISTENING = 939;
        public static int SEND_UTILITY_EVENT = 940;
        public static int ADD_TO_CALL_LOG = 941;
        public static int PLACE_CALL_IMMEDIATE = 942;
        public const int SHOW_TALK_TIME = 943;
        public const int HIDE_TALK_TIME = 944;
        public const int START_COUNT_TALK_TIME = 945;
        public const int STOP_COUNT_TALK_TIME = 946;
        public const int UPDATE_DSS_KEY = 947;
        /// <summary>
        /// The 940s to 950s run skips 948, 957 and 958, so these values are not one contiguous
        /// block.
        /// </summary>
        public const int UPDATE_PLAYRING_DATA = 949;
        public const int UPDATE_CURRENT_SERVER = 950;
        public const int START_CALL_REC_SESSION = 951;
        public const int STOP_CALL_REC_SESSION = 952;
        public const int RESUME_CALL_RECORDING = 953;
        public const int PAUSE_CALL_RECORDING = 954;
        public const int CLIENT_CALLRECORDING_ON = 955;
        public const int CLIENT_CALLRECORDING_OFF = 956;
        public const int UPDATE_LOCATION_COORDINATES = 959;

        public static int LAST_EVENT = 941;

        /*
         * Media Event
         */

        public const int MEDIA_STARTTONE_RINGING = 1000;
        /// <summary>
        /// Start-tone media events run from 1000 to 1008 and stop-tone events from 1011 to 1017.
        /// </summary>
        public const int MEDIA_STARTTONE_PROGRESS = 1001;
        public const int MEDIA_STARTTONE_RINGBACK = 1002;
        public const int MEDIA_STARTTONE_WAITING = 1003;
        public const int MEDIA_STARTTONE_BUSY = 1004;
        public const int MEDIA_STARTTONE_ERROR = 1005;
        public const int MEDIA_STARTTONE_TONE = 1006;
        public const int MEDIA_STARTTONE_SHORT = 1007;
        public const int MEDIA_STARTTONE_SECONDCALL = 1008;

        /// <summary>
        /// Stop codes are not start code plus one fixed offset. Ringing goes 1000 to 1012 (+12),
        /// but the generic tone goes 1006 to 1011 (+5), so each pair must be looked up by name.
        /// </summary>
        public const int MEDIA_STOPTONE_TONE = 1011;
        public const int MEDIA_STOPTONE_RINGING = 1012;
        public const int MEDIA_STOPTONE_PROGRESS = 1013;
        public const int MEDIA_STOPTONE_RINGBACK = 1014;
        public const int MEDIA_STOPTONE_WAITING = 1015;
        public const int MEDIA_STOPTONE_BUSY = 1016;
        public const int MEDIA_STOPTONE_ERROR = 1017;

        public const int MEDIA_ENABLE_SPEAKER = 1018;
        public const int MEDIA_DISABLE_SPEAKER = 1019;
        public const int MEDIA_TONE_NONE = 1020;
        /// <summary>
        /// SET_SERVER_TYPE sits in the media band even though it selects the server, and its value
        /// is 1021.
        /// </summary>
        public const int SET_SERVER_TYPE = 1021;
        public const int MEDIA_GET_VOLUME_LEVEL = 1022;
        public const int MEDIA_MAX_VOLUME_LEVEL = 1023;
        public const int MEDIA_SET_VOLUME_LEVEL = 1024;
        public const int MEDIA_MUSIC_PLAYER_PAUSE = 1025;
        public const int MEDIA_MUSIC_PLAYER_RESUME = 1026;
        public const int MEDIA_SET_AUDIO_MODE = 1027;
        public const int MEDIA_GET_AUDIO_MODE = 1028;
        public const int MEDIA_ROUTE_AUDIO = 1029;

        public const int MEDIA_GET_SAMPLE_RATE = 1030;
        public const int MEDIA_STOP_ALL_TONE = 1031;
        public const int AUDIO_OUTPUT_DEVICE = 1032;
        public const int AUDIO_INPUT_DEVICE = 1033;

        /// <summary>
        /// The amplify events take 1036 and 1037, leaving 1034 and 1035 unused after the audio
        /// device events.
        /// </summary>
        public const int MEDIA_AMPLIFY_SPEAKER = 1036;
        public const int MEDIA_AMPLIFY_MIC = 1037;

        /*
         * Utility Event
         */

        public static int UPDATE_CALL_LOG = 1050;

        /// <summary>
        /// The enum starts at 1, so default(UtilityEventType), which is 0, names no member.
        /// </summary>
        public enum UtilityEventType { DATABASE=1, CONTACT=2, CALLLOG=3, MEDIA_TONE=4, COMMON=5 };

        /*
         * Node Event
         */
        public static int GET_ACTIVE_ACCOUNT = 2000;
        /// <summary>
        /// Node events use the 2000s. Device queries start at 2050, leaving room in between.
        /// </summary>
        public static int UPDATE_USER_NAME = 2001;
        public static int ACTIVATE_CLIENT = 2002;
        public static int DEACTIVATE_CLIENT = 2003;

        public static int GET_DEVICE_MAC = 2050;
        public static int GET_DEVICE_TYPE = 2051;
        /*
         * GUI Event
         */

        public static int CALL_LOG_REFRESH = 01;
        /// <summary>
        /// GUI navigation events run from 1 to 19, the same values as KEY_CODE_* and
        /// CALL_DIRECTION_*. A receiver must know which group a message belongs to before comparing
        /// values. The value 01 above is decimal 1, because C# has no octal literals.
        /// </summary>
        public static int NAVIGATE_TO_DIALER = 2;
        public static int NAVIGATE_TO_MISSED_CALL_LOG = 3;
        public static int CONTACTS_LIST_REFRESH_FOR_UPDATE = 4;
        public static int NAVIGATE_TO_DIAL_PAD = 5;
        public static int NAVIGATE_TO_KEY_PAD = 6;
        public static int CALTETIX_GRID_VIEW_UPDATE = 7;

        public static int ANIMATE_TITLE_BAR = 8;

        public static int KEY_GAURD_LOCK = 9;
        public static int KEY_GAURD_UNLOCK = 10;
        public static int SHOW_ALERT_DIALOG = 11;
        public static int NAVIGATE_TO_MORE = 12;
        public static int BYPASS_SCREEN_LOCK = 13;
        public static int DISMISS_SCREEN = 14;
        public static int SHOW_LICENSE_MODE = 15;
        public static int SHOW_TOAST = 16;
        public static int DO_PROVISIONING = 17;
        public static int QUIT_APP = 18;
        public static int SHOW_EULA = 19;

        /*
         * Hardware Interaction
         */

        public static int WIRED_HEADSET_CONNECTED = 50;
        /// <summary>
        /// Hardware events take 50 to 55, the same numbers as ISIP_KEY_CODE_JKEY_DOWN through
        /// ISIP_KEY_CODE_PLACE_CALL_FORCEFULLY, so these too are only distinct within their own
        /// group.
        /// </summary>
        public static int WIRED_HEADSET_DISCONNECTED = 51;
        public static int BLUETOOTH_HEADSET_CONNECTED = 52;
        public static int BLUETOOTH_HEADSET_DISCONNECTED = 53;
        public static int SPEAKER_STATE_CHANGE = 54;
        public static int MIC_MUTE_STATE_CHANGE = 55;

        /* Backend constant*/
        public const int GET_NAME = 3000;
        /// <summary>
        /// The backend queries are const and sit in the 3000s, apart from every other band here.
        /// </summary>
        public const int GET_VERSION_NAME = 3001;


        /* DSS key definition */
        public static int ISIP_DSS_PROGRAM_KEY_BASE = 6000;
        /// <summary>
        /// DSS key n has code 6000 + n. For example, key 12 is 6012.
        /// </summary>
        public static int ISIP_DSS_PROGRAM_KEY_BASE_1 = 6001;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_2 = 6002;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_3 = 6003;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_4 = 6004;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_5 = 6005;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_6 = 6006;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_7 = 6007;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_8 = 6008;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_9 = 6009;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_10 = 6010;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_11 = 6011;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_12 = 6012;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_13 = 6013;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_14 = 6014;    
        public static int ISIP_DSS_PROGRAM_KEY_BASE_15 = 6015;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_16 = 6016;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_17 = 6017;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_18 = 6018;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_19 = 6019;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_20 = 6020;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_21 = 6021;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_22 = 6022;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_23 = 6023;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_24 = 6024;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_25 = 6025;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_26 = 6026;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_27 = 6027;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_28 = 6028;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_29 = 6029;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_30 = 6030;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_31 = 6031;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_32 = 6032;

        /// <summary>
        /// DSS keys continue past 32 up to 60 (6060), beyond NO_OF_PKEY, so the DSS range is larger
        /// than the program-key range that ends at 92.
        /// </summary>
        public static int ISIP_DSS_PROGRAM_KEY_BASE_33 = 6033;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_34 = 6034;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_35 = 6035;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_36 = 6036;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_37 = 6037;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_38 = 6038;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_39 = 6039;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_40 = 6040;    
        public static int ISIP_DSS_PROGRAM_KEY_BASE_41 = 6041;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_42 = 6042;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_43 = 6043;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_44 = 6044;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_45 = 6045;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_46 = 6046;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_47 = 6047;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_48 = 6048;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_49 = 6049;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_50 = 6050;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_51 = 6051;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_52 = 6052;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_53 = 6053;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_54 = 6054;    
        public static int ISIP_DSS_PROGRAM_KEY_BASE_55 = 6055;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_56 = 6056;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_57 = 6057;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_58 = 6058;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_59 = 6059;
        public static int ISIP_DSS_PROGRAM_KEY_BASE_60 = 6060;

        public static string MANUFACTURER_MOIMSTONE = "Moimstone";
        public static string MODEL_UT880_PROTO = "UT880_PROTO";
        public static string MANUFACTURER_MOIMSTONE_NEW = "Apivio";
        public static string MODEL_UT880_PROTO_NEW = "UT880";
        public static string MODEL_CALTETIX_G966 = "G966";

        /*
         * OBNOFEN File path
         */
        public static string OBNOFEN_EXTERNAL_PATH = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location));
        /// <summary>
        /// This relies on initializer order. If this line sat above OBNOFEN_EXTERNAL_PATH,
        /// concatenating the still-null field would yield the bare relative "\\Tones\\".
        /// </summary>
        public static string BIZRTC_TONES = OBNOFEN_EXTERNAL_PATH + "\\Tones\\";
        /// <summary>
        /// Built once from OBNOFEN_EXTERNAL_PATH with a trailing backslash, so a file name appends
        /// directly. For example, a base of "&lt;dir&gt;" gives "&lt;dir&gt;\DialPlans\".
        /// </summary>
        public static string BIZRTC_DIALPLANS = OBNOFEN_EXTERNAL_PATH + "\\DialPlans\\";
        public static string OBNOFEN_CONTACTIMAGES = OBNOFEN_EXTERNAL_PATH + "\\ContactImages\\";
        /// <summary>
        /// Unlike the folder fields above it, this is a full path to a single file next to the
        /// executable, with no trailing separator.
        /// </summary>
        public static string BIZRTC_BATCHFILE = OBNOFEN_EXTERNAL_PATH + "\\MlcAppMonitor.bat"; 
        /// <summary>
        /// These are bare file names with no folder part. Locating them needs a folder such as
        /// BIZRTC_TONES.
        /// </summary>
        public static string BIZRTC_TONES_DEFAULT = "ringtone.wav";
        public static string BIZRTC_TONES_1 = "DefaultRingtone1.wav";
        public static string BIZRTC_TONES_2 = "DefaultRingtone2.wav";
        public static string BIZRTC_TONES_3 = "DefaultRingtone3.wav";
        public static string BIZRTC_TONES_4 = "DefaultRingtone4.wav";
        public static string BIZRTC_TONES_5 = "DefaultRingtone5.wav";
        public static string BIZRTC_TONES_6 = "DefaultRingtone6.wav";
        public static string BIZRTC_TONES_7 = "DefaultRingtone7.wav";

        public static int DEFAULT_RINGTONE_INDEX = 1;
        /// <summary>
        /// The count of 8 matches the tone names declared here: one default name plus seven
        /// numbered ones.
        /// </summary>
        public static int NO_OF_DEFAULT_RINGTONS = 8;
        public static string LOG_FILE_EXTENSION = ".log";
        /// <summary>
        /// Composed from LOG_FILE_EXTENSION, declared just above, so the extension is already set
        /// when this line runs.
        /// </summary>
        public static string LOG_FILE_NAME = "bizrtclog" + LOG_FILE_EXTENSION;
        /// <summary>
        /// LocalApplicationData is per user, so each Windows account keeps its own logs under
        /// ZENROVIK\logs.
        /// </summary>
        public static string LOG_FILE_PATH = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)) + "\\ZENROVIK\\logs\\" + LOG_FILE_NAME;
        /// <summary>
        /// Uses the same per-user base folder as the log path. Path.Combine with one argument
        /// returns that argument unchanged, so the backslash segments are what build the path.
        /// </summary>
        public static string IMAGE_FILE_PATH = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)) + "\\ZENROVIK\\Image\\";
        public static string PROPERTY_FILE_EXTENSION = ".properties";
        public static string PROPERTY_FILE_NAME = "logger" + PROPERTY_FILE_EXTENSION;
        /// <summary>
        /// Sits next to the executable rather than in the per-user folder, so every Windows account
        /// reads the same property file.
        /// </summary>
        public static string PROPERTYFILE_PATH = OBNOFEN_EXTERNAL_PATH + "\\" + PROPERTY_FILE_NAME;
        /// <summary>
        /// The timestamp is taken once, during type initialization, so one process run keeps a
        /// single stack log name. UtcNow.ToLocalTime() gives local time, and the pattern has no
        /// colons, so the name is valid on Windows.
        /// </summary>
        public static string STACKLOG_FILE_NAME = "obnofenStacklog"+ System.DateTime.UtcNow.ToLocalTime().ToString("yyyy-MM-dd_HHmmss") + LOG_FILE_EXTENSION;
        /// <summary>
        /// Goes in the same logs folder as LOG_FILE_PATH. Only the timestamped file name differs.
        /// </summary>
        public static string STACKLOG_FILE_PATH = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)) + "\\ZENROVIK\\logs\\" + STACKLOG_FILE_NAME;
        public static int STACKLOGLEVEL = 8;
        public static string LOG_ZIP_FILE_NAME = "BizRTCMLCLogs.zip";
        public static string LOG_EMAIL_ADDRESS = "";
        public static string LOG_EMAIL_SUBJECT = "ObnoFen MLC Logs";


        /** Device type constants */

        public static int SMART_PHONE = 0;
        public static int TABLET = 1;
        public static int HARD_PHONE = 2;
        /// <summary>
        /// Mutable shared state starting at SMART_PHONE (0). Changing it does not alter the three
        /// device-type constants.
        /// </summary>
        public static int deviceType_ = SMART_PHONE;
        /**
        * MDGC10 TAC Provisioning Constant
        */
        public static string ACTION_MDGC_PROVISION_START = "com.moimstone.mdgc10.PROVISION_START";
        public static string ACTION_MDGC_PROVISION_REQ_STARTED = "com.moimstone.mdgc10.PROVISION_REQ_IS_STARTED";
        public static string ACTION_MDGC_PROVISION_RES_STARTED = "com.moimstone.mdgc10.PROVISION_RES_IS_STARTED";
        /// <summary>
        /// A rooted forward-slash path, unlike the backslash paths built from OBNOFEN_EXTERNAL_PATH
        /// earlier in this class.
        /// </summary>
        public static string MDGC_CONFIG_FILE_PATH = "/nvdata/config.cfg";

        /** MusicService pause music constant*/
        public static string ACTION_MUSICAPP = "com.android.music.musicservicecommand";
        /// <summary>
        /// MUSICAPP_CMDNAME is a key name, and the MUSICAPP_CMD* strings below it are plain command
        /// words.
        /// </summary>
        public static string MUSICAPP_CMDNAME = "command";
        public static string MUSICAPP_CMDTOGGLEPAUSE = "togglepause";
        public static string MUSICAPP_CMDSTOP = "stop";
        public static string MUSICAPP_CMDPAUSE = "pause";
        public static string MUSICAPP_CMDPLAY = "play";
        public static string MUSICAPP_CMDPREVIOUS = "previous";
        public static string MUSICAPP_CMDNEXT = "next";
        
        /**Emergency Call Constant*/
        public static string ACTION_EMERGENCY_LIST = "com.vendor.Emergency.LIST";
        
        public static string ACTION_EXTRA_DIALER = "DIALER";
        public static string ACTION_EXTRA_CALTETIX_DIALER="CALTETIX_DIALER";
        public static string ACTION_EXTRA_MISS_CALL_LOG = "MISS_CALL_LOG";
	    public static string ACTION_EXTRA_CALL_MISSED = "CALL_MISSED"; 
        public static string ACTION_EXTRA_PROMPT_HEADSET = "PROMPT_HEADSET";
        public static string ACTION_EXTRA_EULA = "EULA";

        /*
         * codec constant
         */
        
        public static string G711U ="2";
        /// <summary>
        /// Codec identifiers are digit strings, while the *_STR fields hold display names. The ids
        /// are not in the same order as CODEC_LISTS.
        /// </summary>
        public static string G711A = "1" ;
        public static string G729 = "3";

        public static string G711U_STR = "G711U" ;
        public static string G711A_STR = "G711A" ;
        public static string G729_STR = "G729"  ;
                
        /// <summary>
        /// Computed once from the names above, giving "G729,G711U,G711A". Reassigning one of those
        /// name fields later leaves this list unchanged.
        /// </summary>
        public static string CODEC_LISTS = G729_STR + COMMA + G711U_STR + COMMA + G711A_STR;

        /// <summary>
        /// Boolean flags kept as the strings "1" and "0". They compare as text and are not parsed
        /// as bool.
        /// </summary>
        public static string TRUE = "1";
        public static string FALSE = "0";

        public static string LICENSE_TRAIL_MODE = "trial";
        public static string LICENSE_ACTIVE_MODE = "activation";

        public static string MLC_PREFERENCE = "MLCPref";
        public static string PREF_DIALOG_COUNT = "count";
        public static string PREF_EULA_ACCEPTED = "eula";
        public static string PREF_LAST_MODIFIED = "lastMod";
        /// <summary>
        /// 0x00080000 is 524,288, a single bit (bit 19), so it can be combined with other flags
        /// using bitwise OR.
        /// </summary>
        public static int FLAG_ACTIVITY_NEW_DOCUMENT = 0x00080000;
        public static string INTENT_PHONE_NUMBER = "android.intent.extra.PHONE_NUMBER";
        public static string INTENT_Call_TYPE = "android.phone.extra.calltype";
        /// <summary>
        /// These status words are compared as exact, case-sensitive text wherever an ordinary
        /// string comparison is used.
        /// </summary>
        public static string STATUS_ONLINE = "Online";
        public static string STATUS_OFFLINE = "Offline";
        public static string STATUS_INACTIVE = "Inactive";

        /**
         * WME Constants
         */
        public static int DEFAULT_RTP_TOS = 48;
        /// <summary>
        /// Host and port are held in one "host:port" string, so a consumer that needs them apart
        /// must split it at the colon.
        /// </summary>
        public static string DEFAULT_TURN = "relay.example:23078";
        public static int DEFAULT_JB_MAX_DELAY = 360;
        public static int DEFAULT_JB_PREFETCH_DELAY = 150;

        /** Debug flag */
        public const int LOG_FATAL= 50000;

        /// <summary>
        /// A const int, unlike DEFAULT_PORT, which is a string. The two ports also differ: 5090
        /// here against 5080 or 5060 there.
        /// </summary>
        public const int DEFAULT_LOCALPORT = 5090;

        /**
        * Color codes
        */
        public static string COLOR_CYAN = "#FF00FFFF";
        /// <summary>
        /// Colors are "#AARRGGBB" hex strings with alpha first. Each one here has alpha FF, which
        /// is fully opaque.
        /// </summary>
        public static string COLOR_RED = "#FFED4337";
        public static string COLOR_GREEN = "#FF00FF00";
        public static string COLOR_YELLOW = "#FFFFFF00";
        public static string COLOR_BLUE = "#FF0000FF";
        public static string COLOR_GRAY = "#FF888888";
        public static string COLOR_MAGENTA = "#FFFF00FF";
        public static string COLOR_WHITE = "#FFFFFFFF";
        /// <summary>
        /// Button states take 8000 to 8003, a band no other group in this class uses.
        /// </summary>
        public static int BTDISABLED = 8000;
        public static int BTENABLED = 8001;
        public static int BTSELECTED = 8002;
        public static int BTNORMAL = 8003;

    }
}
