/*
 * Holds the program's shared settings and runtime state as public static fields: the SQLite
 * connection, registry key paths, URI protocol prefixes, trial limits, display and timer values,
 * audio device lists and per-server arrays. No method here reads or changes these fields. Other
 * code sets and reads them directly, so any writer changes the value every other reader sees. The
 * static initializers run once, in textual order, the first time the type is used.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ZENROVIK.Helpers
{
    public class GlobalVariables
    {
        /// <summary>
        /// Neither lamp array is given a value in its declaration, so both stay null until
        /// assigned, and callers must check before indexing.
        /// </summary>
        public static ValueType[] Redlamp;
        public static ValueType[] Otherlamp;

        /// <summary>
        /// Each instance gets its own Windows Forms timer. The constructor is empty, so nothing
        /// starts or configures it here.
        /// </summary>
        Timer timer = new Timer();
        public enum RecordingOptions
        {
            AllCall_Recording,
            Optional_CallRecording,
            In_CallRecording,
        }
       
 
        public GlobalVariables()
        {
                      
        }
       
        /// <summary>
        /// The connection object is built once, at type initialization, and is only constructed,
        /// not opened. Path.Combine gets a single string and returns it unchanged, so the
        /// separators come from the concatenation. The database file sits under the per-user local
        /// application data folder.
        /// </summary>
        public static SQLiteConnection Connection = new SQLiteConnection(@"Data Source = " + Path.Combine(new[] { Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + "ZENROVIK\\MLCBOYD.sqlite" }) + "; Version = 3;");

        /// <summary>
        /// HH already gives 24-hour hours, so tt only appends the AM/PM designator. Dates written
        /// with this pattern must be parsed with the same pattern, because the two-digit year and
        /// the day-first order are ambiguous otherwise.
        /// </summary>
        public static string DBDateTimeFormat = "dd/MM/yy HH:mm:ss tt";

        /// <summary>
        /// These keys are computed by Utils.ToBase64String during type initialization, so they hold
        /// the encoded form, not the readable words.
        /// </summary>
        public static string TRIALCURRENTDATEKEY = Utils.ToBase64String("CurrentDate");

        public static string TRIALENDDATEKEY = Utils.ToBase64String("EndDate");

        public static string TRIALREGCHECKKEY = Utils.ToBase64String("Exist");

        public static string APPKEY = Utils.ToBase64String("MLCBOYD");

        public static string TRIALMESSAGE = string.Empty;

        public static string APPREGPATH = @"Software\ZENROVIK";

        public static string SILENTREGPATH = @"HKEY_CURRENT_USER\SOFTWARE\bizkey";

        public static string SILENTREGNAME = @"SOFTWARE\bizkey";

        public static bool ISCALLACTIVE = false;

        public static bool ISREQPENDING = false;

        public static string STARTONBOOTREGPATH = @"Software\\Microsoft\\Windows\\CurrentVersion\\Run\\";

        public static string TRIALPASS = "<TRIAL_PASSWORD>";

        public static string UNIQUEIDKEY = "UniqueKey";

        public static string TRIALEXPIRE = "TrialExpire";

        public static string PROTOCOLMLCREGPATH = @"SOFTWARE\\Classes\\Mlc";

        public static string PROTOCOLREGPATH = @"Software\Classes\bizmlc";

        public static string PROTOCOLSIPREGPATH = @"SOFTWARE\\Classes\\sip";

        public static string PROTOCOLBIZMLCREGPATH = @"SOFTWARE\\Classes\\bizmlc";

        public static string PROTOCOLTELREGPATH = @"SOFTWARE\\Classes\\tel";

        public static string TRIALDATEFORMAT = "yyyy-MM-dd HH:mm:ss";

        public static string defaultDialPlan = "Custom";

        public static string ACTIVATIONSERVICEURL = @"https://license.vendor.example/admin/license?";

        public static string BIZRTCLNPSURI = "https://license.vendor.example";

        public static string LOGFOLDERPATH = Path.Combine(new[] { Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + "ZENROVIK\\Logs" });

        public static string LOCALFOLDERPATH = Path.Combine(new[] { Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + "ZENROVIK\\" });

        public static string INIFILEPATH = Path.Combine(new[] { Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + "ZENROVIK\\config.txt" });

        public static string OTAFILEPATH = Path.Combine(new[] { Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + "ZENROVIK\\detail.txt" });

        public static string INITYPEEXOTA = "externalOTA";

        /// <summary>
        /// Every protocol prefix keeps its trailing colon, so text matched against these values
        /// must include the colon as well.
        /// </summary>
        public static string PROTOCOLNECSL500 = "necsl500:";

        public static string PROTOCOLSIP = "sip:";

        public static string PROTOCOLMLC = "MLC:";

        public static string APPLICATION_NAME = "MLC";

        public static string PROTOCOLBIZMLC = "bizmlc:";

        public static string PROTOCOLTEL = "tel:";

        /// <summary>
        /// The hour total is the day total times 24 (14 × 24 = 336). Changing one of these values
        /// without the other makes the two limits disagree.
        /// </summary>
        public static int TOTALTRIALDAYS = 14;

        public static int TOTALTRAILHOURS = 336;

        public static string HTTPHEADERFORMC550 = "X-Requested-With:com.bridarel.bizrtc";

        /// <summary>
        /// These counters start at zero and are shared, so every reader sees the same running
        /// values.
        /// </summary>
        public static int hours = 0;

        public static int miniute = 0;

        public static int seconds = 0;

        public static int milisecond = 0;

        public static int position = 0;

        public static int line = 0;

        public static bool clear = false;

        public static string displayString_Line1 = string.Empty;

        public static string displayString_Line2 = string.Empty;

        public static string displayString_Line3 = string.Empty;

        public static string displayString_Line4 = string.Empty;

        public static string strPos = string.Empty;

        public static bool userManuallySendRequest = false;

        public static bool setDefault = false;

        public static bool clearTimer = false;

        public static bool talkTimeWithoutHours = false;

        public static bool slide = false;

        public static bool RecordingOptionEnable = false;

        public static bool Recording_Enable = true;

        public static bool dssOpen = false;

        public static bool DSS_Enable = false;

        public static bool IsGreen = false;

        public static bool keyOn = false;

        public static bool DSS_WEBURL = false;

        public static int dssVisibility = 0;

        public static bool dssLabeling = false;

        public static string InvalidMessage = string.Empty;

        /// <summary>
        /// Each device list has exactly 10 slots. An index of 10 or above throws
        /// IndexOutOfRangeException, and unused slots stay null.
        /// </summary>
        public static string[] Ringing_deviceList = new string[10];

        public static string[] Output_deviceList = new string[10];

        public static string[] Input_deviceList = new string[10];

        public static string[] lastListedDevices = new string[10];

        public static bool videoEnable = true;

        public static string RDevice = "";

        public static string ODevice = "";

        public static string IDevice = "";

        public static int RingDeviceIndex = 0;

        public static string emergencyCallList = "";

        /// <summary>
        /// Both emergency arrays take their length from BizRTC.LocationPkeymaxCount at type
        /// initialization, so an index and its label share a position.
        /// </summary>
        public static string[] EmergencyPKeyIndex = new string[BizRTC.LocationPkeymaxCount];

        public static string[] EmergencyPKeyLabel = new string[BizRTC.LocationPkeymaxCount];

        public static bool Survivability_Enable = false;

        /// <summary>
        /// The server, proxy, UsnDomain and transport arrays all have length BizRTC.maxCount, so
        /// one index can address matching entries in all four.
        /// </summary>
        public static string[] server = new string[BizRTC.maxCount];

        public static string[] proxy = new string[BizRTC.maxCount];

        public static string[] UsnDomain = new string[BizRTC.maxCount];

        public static string[] transport = new string[BizRTC.maxCount];

        public static string currentServer = String.Empty;

        public static string systemRegion = "US";
    }
}
