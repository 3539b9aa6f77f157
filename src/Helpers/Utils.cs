using Microsoft.Win32;
using bizRTCWrapper;
using ZENROVIK.Models;
using ZENROVIK.Views;
using System;
using System.Data.OleDb;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

using System.Net.NetworkInformation;
using System.IO;
using System.Data.SQLite;
using System.Configuration;
using ZENROVIK.ViewModels;
using ZENROVIK.Properties;
using System.Security.Cryptography;
using System.Windows.Automation.Peers;
using ZENROVIK.Helpers;
using System.Net.Sockets;

namespace ZENROVIK.Helpers
{
    /// <summary>
    /// Holds only static members and one nested enum, so it is used as Utils.Member and never needs
    /// an instance.
    /// </summary>
    public class Utils
    {
        /// <summary>
        /// Account.recOptions values: no recording, optional (the user switches it), always on.
        /// </summary>
        public enum RecOptions
        {
            /// <summary>
            /// These numbers are what the Account.recOptions column stores. 0 is both the column
            /// default and the value the default account gets, so the first account starts with no
            /// recording.
            /// </summary>
            RECORDING_METHOD_NONE = 0,
            RECORDING_METHOD_MANUAL = 1,
            RECORDING_METHOD_AUTOMATIC = 2
        }

        #region Fields
        /// <summary>
        /// Process-wide slot for one Account, shared by every caller of Utils. No method in this
        /// class reads or assigns it, so it stays null until outside code sets it.
        /// </summary>
        public static Account activeaccount;
        /// <summary>
        /// Matches a backslash, a 'u' and exactly four hex digits, capturing the four as Value.
        /// It is compiled once and shared by every Decoder call.
        /// </summary>
        private static Regex _regex = new Regex(@"\\u(?<Value>[0-9a-fA-F]{4})", RegexOptions.Compiled);

        #endregion

        #region Functions


        /// <summary>
        /// Returns a flag, but each later step overwrites it, so the result reports only the last
        /// block that ran (the RingDeviceIndex step) unless the outer catch fires first. The order
        /// is protocol registration, one-time settings upgrade, folders, first-run database
        /// creation, then every migration block on every start. Schema statements go through
        /// ZENROVIKCatalog.ExecuteCommand on GlobalVariables.Connection, while the default rows go
        /// through the view models' Add methods.
        /// </summary>
        public static bool InitilizeBasicCofiguration()
        {
            // Starts false so that a throw before any step sets it still yields false.
            bool isCompleted = false;
            try
            {
                Logger.LogFunction("INITILIZE BASIC COFIGURATION", "Utils", "InitilizeBasicCofiguration", 41);
                // Runs before any settings or file work. A throw here lands in the outer catch,
                // which skips folder creation and all database setup and returns false.
                AppProtocolManager.RegisterForProtocol();
                #region SETTINGS UPGRATION           

                // Upgrade copies the user settings saved by a previous application version into
                // the current one, and Reload reads them back into memory. Only after both is the
                // flag cleared and saved, so later starts skip the copy.
                if (Settings.Default.CallUpgrade)
                {
                    try
                    {
                        Settings.Default.Upgrade();
                        Settings.Default.Reload();
                        Settings.Default.CallUpgrade = false;
                        Settings.Default.Save();
                    }
                    catch (Exception ex)
                    {
                        // If Upgrade, Reload or Save throws, the cleared flag is never saved and
                        // the copy is tried again on the next start. Startup carries on either
                        // way.
                        Logger.LogException("update exception", ex, "InitilizeBasicCofiguration", 56);
                    }
                }
                #endregion

                // Path.Combine with a single argument returns it unchanged, so the folder is built
                // by concatenation, e.g. "...\AppData\Local" + "\ZENROVIK".
                string Path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\ZENROVIK");
                // Ringtones sits inside the ZENROVIK folder. CreateDirectory also makes any
                // missing parent folders, so the checks below produce both folders whichever order
                // they run in.
                string RingtonePath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\ZENROVIK\\Ringtones");
                if (!Directory.Exists(Path))
                {
                    Directory.CreateDirectory(Path);
                }
                if (!Directory.Exists(GlobalVariables.LOGFOLDERPATH))
                {
                    Directory.CreateDirectory(GlobalVariables.LOGFOLDERPATH);
                }

                if (!Directory.Exists(RingtonePath))
                {
                    Directory.CreateDirectory(RingtonePath);
                }
                // The database file sits directly in the ZENROVIK folder. Whether it exists
                // decides between first-run creation and the existing-database path, and it also
                // gates every migration block below.
                string filePath = System.IO.Path.Combine(Path) + "\\MLCBOYD.sqlite";
                string path1 = GlobalVariables.Connection.ConnectionString.Split(';')[1];
                // First run, with no database file yet. The CREATE TABLE statements in this branch
                // have no IF NOT EXISTS guard, so they rely on the file being new and empty.
                if (!File.Exists(filePath))
                {
                    Logger.LogFunction("CREATE DB FILE", "Utils", "InitilizeBasicCofiguration", 83);
                    // OpenExeConfiguration with PerUserRoamingAndLocal gives the path of the local
                    // user.config file. That file lives in a per-version folder, which in turn
                    // sits under a per-application folder.
                    string strExeConfigFile = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath;
                    if (File.Exists(strExeConfigFile))
                    {
                        FileInfo info = new FileInfo(strExeConfigFile);
                        // info.Directory is the per-version folder, and its Parent is the folder
                        // holding the settings of every version.
                        DirectoryInfo parent = info.Directory.Parent;
                        if (Directory.Exists(parent.FullName))
                        {
                            // The recursive delete removes the saved user settings of all
                            // versions, so a missing database also resets stored settings on disk.
                            // Values already loaded into Settings.Default during this run stay in
                            // memory.
                            Directory.Delete(parent.FullName, true);
                        }

                    }
                    // CreateFile makes an empty database file. The tables are then created through
                    // GlobalVariables.Connection, so that connection's data source has to be this
                    // same file for the schema to land in it.
                    SQLiteConnection.CreateFile(filePath);
                    // The catalog wraps the shared connection, and each DDL string below is passed
                    // to ExecuteCommand one table at a time.
                    ZENROVIKCatalog ZENROVIK = new ZENROVIKCatalog(GlobalVariables.Connection);

                    string strSQL = string.Empty;
                    #region Account

                    // Account holds one row per configured account, with its SIP, media,
                    // licensing, recording and emergency settings. Column DEFAULTs apply only when
                    // an INSERT leaves a column out. The default account below sets most columns
                    // explicitly, and several of its values differ from these defaults.
                    strSQL = string.Empty;
                    strSQL += " CREATE TABLE Account";
                    strSQL += " (";
                    strSQL += " AccountId integer  NOT NULL primary key,";
                    strSQL += " AccountName text,";
                    strSQL += " Username text,";
                    strSQL += " Password text,";
                    strSQL += " Server text,";
                    strSQL += " USNDomain text,";
                    strSQL += " USProxy text,";
                    strSQL += " IsProxy bool default 0,";
                    strSQL += " Proxy text,";
                    strSQL += " DisplayName text,";
                    strSQL += " AuthName text,";
                    strSQL += " VoicemailNumber text,";
                    strSQL += " VoicemailPass text,";
                    strSQL += " SIPTransport integer default 0,";
                    strSQL += " RegisterExp integer default 3600,";
                    strSQL += " ClientSIPPort integer default 5090,";
                    strSQL += " ConnectivityMode integer default 2,";
                    strSQL += " DTMFMode integer default 0,";
                    strSQL += " KeepAliveDurationWiFi integer default 30,";
                    strSQL += " KeepAliveDurationCellData integer default 60,";
                    strSQL += " IsSecureRTP bool default 0,";
                    strSQL += " WiFiDisconnectAlert bool default 0,";
                    strSQL += " HoldType integer default 0,";
                    strSQL += " DialPlan  integer default 0,";
                    // NOT NULL with a DEFAULT means an INSERT that omits the column gets the
                    // default text, but one that passes null is rejected. The default account
                    // below supplies the same strings explicitly.
                    strSQL += " WiFiCodec text NOT NULL DEFAULT '0q1q2',";
                    strSQL += " WiFiCodecValues text NOT NULL DEFAULT '1q1q1',";
                    strSQL += " MobileDataCodec text NOT NULL DEFAULT '0q1q2',";
                    strSQL += " MobileDataCodecValues text  NOT NULL DEFAULT '1q1q1',";
                    strSQL += " RTPPacketization integer default 0,";
                    strSQL += " ToneLocalization integer default 0,";
                    strSQL += " RingTone  text default 'default',";
                    strSQL += " LogLevel integer default 0,";
                    strSQL += " IsRunInBackground bool default 0,";
                    strSQL += " IsAutoProvisioning bool default 0,";
                    strSQL += " MexthuntGroupdId text,";
                    strSQL += " CellNumber text,";
                    strSQL += " StunServer text,";
                    strSQL += " TurnUser text,";
                    strSQL += " TurnPassword text,";
                    strSQL += " PortForward bool default 0,";
                    strSQL += " SecuredMedia bool default 0,";
                    strSQL += " NotificationServer text,";
                    strSQL += " VoiceServerSubPort integer default 0,";
                    strSQL += " USNDeploymentType interger default 0,";
                    strSQL += " TurnServerOnPrimIP text,";
                    strSQL += " TurnServerOffPrimIP text,";
                    strSQL += " VoiceServerSIPTransport integer default 0,";
                    strSQL += " EnableICE bool default 0,";
                    strSQL += " OSType integer default 0 ,";
                    strSQL += " ClientMode integer default 1,";
                    strSQL += " ProfileMode integer default 0 ,";
                    strSQL += " IsAccountActive bool,";
                    strSQL += " AutoServer text,";
                    strSQL += " AutoUsername text,";
                    strSQL += " AutoPassword text,";
                    strSQL += " UCServer text,";
                    strSQL += " IsVolumeControl bool default 1,";
                    strSQL += " UCUsername text,";
                    strSQL += " UCPassword text,";
                    // Same NOT NULL rule as the codec columns. The default account passes empty
                    // strings, not null, for BootIP, BootUserName and BootPassword.
                    strSQL += " BootIP text NOT NULL DEFAULT '',";
                    strSQL += " BootPort integer default 21,";
                    strSQL += " BootUserName text NOT NULL DEFAULT '',";
                    strSQL += " BootPassword text NOT NULL DEFAULT '',";
                    strSQL += " IsSoftaec bool default 0,";
                    strSQL += " EchoTailLength integer default 0,";
                    strSQL += " PlaybackBuffer integer default 0,";
                    strSQL += " CaptureBuffer integer default 0,";
                    strSQL += " jbPrefetchData integer default 0,";
                    strSQL += " jbMaxDelay integer default 0,";
                    strSQL += " SIPTos integer default 192,";
                    strSQL += " RTPTos integer default 160,"; // A0 Hex
                    strSQL += " IsBPF bool default 0,";
                    strSQL += " IsEqualizer bool default 0,";
                    strSQL += " EBand1 real default 0.0,";
                    strSQL += " EBand2 real default 0.0,";
                    strSQL += " EBand3 real default 0.0,";
                    strSQL += " EBand4 real default 0.0,";
                    strSQL += " EBand5 real default 0.0,";
                    strSQL += " OperationMode integer default 1,"; // 1 means Default
                    strSQL += " MutePKeyValue integer default 16,";
                    strSQL += " SiteKey text,";
                    strSQL += " ManagementPortal text,";
                    strSQL += " ActivationExpiryDate text,";
                    strSQL += " AddOnExpiryDate text,";
                    strSQL += " GraceExpiryDate text,";
                    strSQL += " DialPlanOption integer default 0,";
                    strSQL += " IsRegistredOnce integer default 0,";
                    strSQL += " INILastModified text DEFAULT '',";
                    strSQL += " LastModifed text,";
                    strSQL += "LoginUsername text,";
                    strSQL += "LoginPassword text,";
                    strSQL += "IsOverride bool DEFAULT 0,";
                    // A row inserted without user_version gets 2, while the default account below
                    // sets 1 explicitly.
                    strSQL += "user_version integer DEFAULT 2,";
                    strSQL += "MLC_DSS_Enable bool DEFAULT 0,";
                    strSQL += "MLC_DSS_Key_Name text,";
                    strSQL += "DSS_WEBURL text default Empty,";
                    strSQL += "RINGING_DEVICE text DEFAULT 'Default',";
                    strSQL += " RingtonePath text DEFAULT 'Default',";
                    strSQL += " RingtoneIndex integer DEFAULT 1,";
                    strSQL += " AudioDevice text DEFAULT 'Default',";
                    strSQL += " InputAudioDevice text DEFAULT 'Default',";
                    strSQL += " IsUCServer bool default 0,";
                    strSQL += "IsRecordingFeature bool default 0,";
                    strSQL += " recUser text,";
                    strSQL += " recServer text,";
                    strSQL += " recProxy text,";
                    strSQL += " recStartRTPPort integer default 0,";
                    strSQL += " recSourcePort integer default 0,";
                    // Holds a RecOptions value, so 0 here means no recording.
                    strSQL += " recOptions integer default 0,";
                    strSQL += " recAware bool default 0,";
                    strSQL += " recRTPPacketization integer default 20,";
                    strSQL += " recTransport integer default 0,";
                    strSQL += " recSecuredMedia bool default 0,";
                    strSQL += "IsSurvivabilityMode bool DEFAULT 0,";
                    strSQL += " Proxies text,";
                    strSQL += " Servers text,";
                    strSQL += " USNDomains text,";
                    strSQL += " Transports text,";
                    strSQL += " EnableMultiSession bool default 0 ,";
                    strSQL += " IsSecuredRemoteAccess bool default 0 ,";
                    strSQL += "IsRemoteAccess bool default 0,";
                    strSQL += "IsZeroTouch bool default 0,";
                    strSQL += "IsDNS bool DEFAULT 0,";
                    strSQL += "DNSServer Text,";
                    strSQL += "RegisterRoute integer default 0, ";
                    strSQL += "EmergencyCallList text DEFAULT '911:0$',";
                    strSQL += "IsHideEmergencyButton bool default 0,";
                    strSQL += "EnableEmergencyCalling bool default 1,";
                    strSQL += "LocationSelectionTimeout integer default 5,";
                    strSQL += "ShareEmergencyLocation bool default 0,";
                    strSQL += "DefaultEmergencyPkeyIndex integer default 32,";
                    strSQL += "EmergencyPKeyList text DEFAULT '',";
                    strSQL += "RingDeviceIndex integer default 0";
                    strSQL += ")";
                    // Account is created before DialPlan and DialPlanRule, following the direction
                    // of their foreign keys.
                    ZENROVIK.ExecuteCommand(strSQL);
                    #endregion



                    #region CallHistory               
                    // CallHistory stands alone, with no AccountId and no foreign key, so deleting
                    // an account leaves its history rows in place.
                    strSQL = string.Empty;
                    strSQL += " CREATE TABLE CallHistory";
                    strSQL += " (";
                    strSQL += " CallHistoryId integer  NOT NULL primary key,";
                    strSQL += " Number text,"; // Recived from
                    strSQL += " Name text,";
                    strSQL += " CallCount integer,";
                    strSQL += " Direction text,";
                    strSQL += " Date text,";
                    strSQL += " Duration text)"; ;
                    ZENROVIK.ExecuteCommand(strSQL);
                    #endregion

                    #region DialPlan 
                    strSQL = string.Empty;
                    strSQL += " CREATE TABLE DialPlan";
                    strSQL += " (";
                    strSQL += " DialPlanID integer  NOT NULL primary key,";
                    strSQL += " AccountId integer, ";
                    strSQL += " DialPlanName text,";
                    strSQL += " ActiveDialPlan bool default 0,";
                    strSQL += " PresetType integer default -1,";
                    strSQL += " FOREIGN KEY (AccountId)  REFERENCES Account(AccountId) ON DELETE CASCADE)";
                    ZENROVIK.ExecuteCommand(strSQL);

                    #endregion
                    #region DialPlanRule

                    // Rules hang off a dial plan by DialPlanID. With foreign keys enforced,
                    // deleting an account cascades to its plans and from there to their rules.
                    strSQL = string.Empty;
                    strSQL += " CREATE TABLE DialPlanRule";
                    strSQL += " (";
                    strSQL += " DialPlanRuleId integer  NOT NULL primary key,";
                    strSQL += " DialPlanRuleName text,";
                    strSQL += " EnableRule integer default 0,";
                    strSQL += " Type integer default 0,";
                    strSQL += " Pattern text,";
                    strSQL += " Prefix text,";
                    strSQL += " DialPlanID integer,";
                    strSQL += " FOREIGN KEY (DialPlanID) REFERENCES DialPlan(DialPlanID) ON DELETE CASCADE)";
                    ZENROVIK.ExecuteCommand(strSQL);

                    #endregion
                    #region Contact
                    // Contacts carry no AccountId or foreign key, so they are shared by all
                    // accounts.
                    strSQL = string.Empty;
                    strSQL += " CREATE TABLE Contact";
                    strSQL += " (";
                    strSQL += " ContactId integer  NOT NULL primary key,";
                    strSQL += " FirstName text,";
                    strSQL += " LastName text,";
                    strSQL += " Home text,";
                    strSQL += " Mobile text,";
                    strSQL += "Path text,";
                    strSQL += " Work text,";
                    strSQL += " Other text,";
                    strSQL += " AddedFromThirdParty integer default 0,";
                    strSQL += " ThirdPartyName text)";
                    ZENROVIK.ExecuteCommand(strSQL);
                    #endregion


                    // The first Account row. Its explicit values override the column defaults for
                    // this row: ClientSIPPort is 0 against the column's 5090, RTPPacketization 20
                    // against 0, LogLevel 30000 against 0, and user_version 1 against 2.
                    // IsAccountActive, which has no column default, is set true here.
                    Account objAccount = new Account
                    {
                        AccountName = "Default",
                        Username = "",
                        Password = "",
                        DisplayName = "",
                        AuthName = "",
                        UCPassword = "",
                        UCUsername = "",
                        UCServer = "",
                        IsUCServer = false,
                        Server = "203.0.113.16",
                        Proxy = "203.0.113.16:5080",
                        IsProxy = true,
                        USNDomain = "",
                        USProxy = String.Empty,
                        WiFiCodec = "0q1q2",
                        WiFiCodecValues = "1q1q1",
                        MobileDataCodec = "0q1q2",
                        MobileDataCodecValues = "1q1q1",
                        BootIP = "",
                        BootUserName = "",
                        BootPassword = "",
                        IsAccountActive = true,
                        IsVolumeControl = true,
                        RingTone = "default",
                        RingtonePath = "Default",
                        INILastModified = String.Empty,
                        IsRegistredOnce = 0,
                        LoginUsername = "",
                        LoginPassword = "",
                        IsOverride = true,
                        IsSurvivabilityMode = false,
                        OperationMode = 1,
                        MutePKeyValue = 16,
                        RTPPacketization = 20,
                        PlaybackBuffer = 60,
                        CaptureBuffer = 40,
                        jbPrefetchData = 60,
                        jbMaxDelay = 160,
                        LogLevel = 30000,
                        SIPTos = 28,
                        RTPTos = 30,
                        IsSoftaec = true,
                        EchoTailLength = 35,
                        SIPTransport = 0,
                        EnableICE = true,
                        StunServer = "stun.example:23078",
                        TurnUser = "TURN_USER",
                        TurnPassword = "TURN_PASSWORD",
                        IsDNS = false,
                        DNSServer = String.Empty,
                        RegisterRoute = 0,
                        KeepAliveDurationWiFi = 30,
                        KeepAliveDurationCellData = 60,
                        PortForward = false,
                        NotificationServer = String.Empty,
                        VoiceServerSubPort = 0,
                        USNDeploymentType = 0,
                        TurnServerOnPrimIP = String.Empty,
                        TurnServerOffPrimIP = String.Empty,
                        VoiceServerSIPTransport = 0,
                        SecuredMedia = false,
                        ClientSIPPort = 0,
                        user_version = 1,
                        MLC_DSS_Enable = false,
                        MLC_DSS_Key_Name = " , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , ",
                        DSS_WEBURL = String.Empty,
                        RINGING_DEVICE = "Default",
                        AudioDevice = "Default",
                        InputAudioDevice = "Default",
                        EnableMultiSession = false,
                        ManagementPortal = "license.example",
                        IsRecordingFeature = false,
                        recUser = String.Empty,
                        recServer = String.Empty,
                        recProxy = String.Empty,
                        recStartRTPPort = 0,
                        recSourcePort = 0,
                        recOptions = 0,
                        recAware = false,
                        recRTPPacketization = 20,
                        recTransport = 0,
                        recSecuredMedia = false,
                        Servers = String.Empty,
                        Proxies = String.Empty,
                        USNDomains = String.Empty,
                        Transports = "0,0,0,0",
                        IsRemoteAccess = false,
                        IsZeroTouch = false,
                        IsSecuredRemoteAccess = false,
                        EmergencyCallList = "911:0$",
                        IsHideEmergencyButton = false,
                        EnableEmergencyCalling = true,
                        LocationSelectionTimeout = 5,
                        ShareEmergencyLocation = false,
                        DefaultEmergencyPkeyIndex = 32,
                        EmergencyPKeyList = "",
                        RingDeviceIndex = 0
                    };
                    // AddAccount returns the new row id, and 0 or less is treated as failure. In
                    // that case neither the dial plan nor its rule is created, no error is raised,
                    // and isCompleted is still set true below.
                    int AccountId = AccountViewModel.AddAccount(objAccount);
                    if (AccountId > 0)
                    {
                        // The plan is tied to the new account and named from
                        // GlobalVariables.defaultDialPlan. ActiveDialPlan and PresetType are left
                        // unset here.
                        DialPlan objDailPlan = new DialPlan() { AccountId = AccountId, DialPlanName = GlobalVariables.defaultDialPlan };
                        int DialPlanId = DialPlanViewModel.AddDialPlan(objDailPlan);
                        if (DialPlanId > 0)
                        {
                            // Creates one rule named Exception: disabled (EnableRule 0), with an
                            // empty pattern and prefix and Type 3. It is added only when the dial
                            // plan insert returned a positive id.
                            DialPlanRule objDialPlanRule = new DialPlanRule()
                            {
                                DialPlanID = DialPlanId,
                                DialPlanRuleName = "Exception",
                                EnableRule = 0,
                                Pattern = string.Empty,
                                Type = 3,
                                Prefix = string.Empty
                            };
                            DialPlanRuleViewModel.AddDialPlanRule(objDialPlanRule);

                        }
                    }
                    // Marks first-run creation as done, but every migration block below runs
                    // afterwards and overwrites this value.
                    isCompleted = true;
                }
                else
                {

                    isCompleted = false;

                }

                // Migration starts here and runs on every start, including right after first-run
                // creation. Every column added below also appears in the CREATE TABLE Account
                // statement, and SQLite refuses to add a column that already exists. So on a
                // database this method created, each ALTER fails, and the blocks change only
                // databases made from an older schema. If ExecuteCommand throws on such a failure,
                // the rest of that try is skipped, which is why the columns are spread over many
                // separate tries.
                if (File.Exists(filePath))
                {
                    try
                    {
                        // Each block builds its own catalog over the same shared connection.
                        ZENROVIKCatalog dbCatlog = new ZENROVIKCatalog(GlobalVariables.Connection);

                        Account objAccount = new Account();
                        // Opened here and closed on both the success path and the catch path. An
                        // ADO.NET connection throws when Open is called while it is already open,
                        // so the Close in each catch is what lets the next block's Open succeed.
                        GlobalVariables.Connection.Open();
                        string strSQL = String.Empty;
                        #region Account
                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "ManagementPortal text default 'license.example'";
                        // ADD COLUMN with a DEFAULT fills every existing Account row with that
                        // value, so older accounts get the default text without a separate UPDATE.
                        dbCatlog.ExecuteCommand(strSQL);
                        objAccount.ManagementPortal = "license.example";
                        //USN
                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "USNDomain text default ''";
                        dbCatlog.ExecuteCommand(strSQL);
                        objAccount.USNDomain = String.Empty;

                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "USProxy text default ''";
                        dbCatlog.ExecuteCommand(strSQL);
                        objAccount.USProxy = String.Empty;

                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "NotificationServer text default ''";
                        dbCatlog.ExecuteCommand(strSQL);
                        objAccount.NotificationServer = String.Empty;

                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "VoiceServerSubPort integer default 0";
                        dbCatlog.ExecuteCommand(strSQL);
                        objAccount.VoiceServerSubPort = 0;

                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "USNDeploymentType integer default 0";
                        dbCatlog.ExecuteCommand(strSQL);
                        objAccount.USNDeploymentType = 0;

                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "TurnServerOnPrimIP text default ''";
                        dbCatlog.ExecuteCommand(strSQL);
                        objAccount.TurnServerOnPrimIP = String.Empty;

                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "TurnServerOffPrimIP text default ''";
                        dbCatlog.ExecuteCommand(strSQL);
                        objAccount.TurnServerOffPrimIP = String.Empty;

                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "VoiceServerSIPTransport integer default 0";
                        dbCatlog.ExecuteCommand(strSQL);
                        objAccount.VoiceServerSIPTransport = 0;
                        #endregion

                        GlobalVariables.Connection.Close();

                        isCompleted = true;

                    }
                    catch (Exception)
                    {
                        GlobalVariables.Connection.Close();
                        isCompleted = false;
                    }
                    // USNDomains and Transports came later than the columns above, so they have a
                    // try of their own: a database that already has those columns still gets them.
                    try
                    {
                        ZENROVIKCatalog dbCatlog = new ZENROVIKCatalog(GlobalVariables.Connection);
                        Account objAccount = new Account();
                        GlobalVariables.Connection.Open();
                        string strSQL = String.Empty;
                        #region Account
                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "USNDomains text default ''";
                        dbCatlog.ExecuteCommand(strSQL);
                        objAccount.USNDomains = String.Empty;

                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "Transports text default '0,0,0,0'";
                        dbCatlog.ExecuteCommand(strSQL);
                        objAccount.Transports = "0,0,0,0";
                        #endregion



                        GlobalVariables.Connection.Close();

                        isCompleted = true;

                    }
                    catch (Exception)
                    {
                        GlobalVariables.Connection.Close();
                        isCompleted = false;
                    }

                }

                // PortForward, SecuredMedia and the two TURN credential columns share one try.
                // Existing rows get 0, 0 and the same credential text the default account uses.
                if (File.Exists(filePath))
                {
                    try
                    {
                        ZENROVIKCatalog dbCatlog = new ZENROVIKCatalog(GlobalVariables.Connection);
                        Account objAccount = new Account();
                        GlobalVariables.Connection.Open();
                        String strSQL = String.Empty;
                        #region Account
                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "PortForward bool default 0";
                        dbCatlog.ExecuteCommand(strSQL);
                        objAccount.PortForward = false;


                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "SecuredMedia bool DEFAULT 0";
                        dbCatlog.ExecuteCommand(strSQL);
                        objAccount.SecuredMedia = false;

                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "TurnUser text DEFAULT 'TURN_USER'";
                        dbCatlog.ExecuteCommand(strSQL);
                        objAccount.TurnUser = "TURN_USER";

                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "TurnPassword text DEFAULT 'TURN_PASSWORD'";
                        dbCatlog.ExecuteCommand(strSQL);
                        objAccount.TurnPassword = "TURN_PASSWORD";
                        #endregion

                        GlobalVariables.Connection.Close();

                        isCompleted = true;

                    }
                    catch (Exception)
                    {
                        GlobalVariables.Connection.Close();
                        isCompleted = false;
                    }

                }
                if (File.Exists(filePath))
                {
                    try
                    {
                        ZENROVIKCatalog dbCatlog = new ZENROVIKCatalog(GlobalVariables.Connection);
                        Account objAccount = new Account();
                        GlobalVariables.Connection.Open();
                        String strSQL = String.Empty;

                        #region Recording

                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "IsRecordingFeature bool default 0";
                        dbCatlog.ExecuteCommand(strSQL);
                        objAccount.IsRecordingFeature = false;

                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "recUser text default ''";
                        dbCatlog.ExecuteCommand(strSQL);
                        objAccount.recUser = String.Empty;

                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "recServer text default ''";
                        dbCatlog.ExecuteCommand(strSQL);
                        objAccount.recServer = String.Empty;

                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "recProxy text default ''";
                        objAccount.recProxy = String.Empty;
                        dbCatlog.ExecuteCommand(strSQL);

                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "recStartRTPPort integer default 0";
                        dbCatlog.ExecuteCommand(strSQL);
                        objAccount.recStartRTPPort = 0;

                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "recSourcePort integer default 0";
                        dbCatlog.ExecuteCommand(strSQL);
                        objAccount.recSourcePort = 0;

                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        // Existing rows get 0, which is RecOptions.RECORDING_METHOD_NONE.
                        strSQL += "recOptions integer DEFAULT 0";
                        dbCatlog.ExecuteCommand(strSQL);
                        objAccount.recOptions = 0;

                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "recAware bool DEFAULT 0";
                        dbCatlog.ExecuteCommand(strSQL);
                        objAccount.recAware = false;


                        #endregion

                        GlobalVariables.Connection.Close();

                        isCompleted = true;

                    }
                    catch (Exception)
                    {
                        GlobalVariables.Connection.Close();
                        isCompleted = false;
                    }

                }
                // recRTPPacketization gets a try of its own. Its default of 20 matches both the
                // CREATE TABLE column and the default account.
                if (File.Exists(filePath))
                {
                    try
                    {
                        ZENROVIKCatalog dbCatlog = new ZENROVIKCatalog(GlobalVariables.Connection);
                        Account objAccount = new Account();
                        GlobalVariables.Connection.Open();
                        String strSQL = String.Empty;
                        #region Recording
                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "recRTPPacketization integer  DEFAULT 20";
                        dbCatlog.ExecuteCommand(strSQL);
                        objAccount.recRTPPacketization = 20;


                        #endregion

                        GlobalVariables.Connection.Close();

                        isCompleted = true;

                    }
                    catch (Exception)
                    {
                        GlobalVariables.Connection.Close();
                        isCompleted = false;
                    }

                }
                if (File.Exists(filePath))
                {

                    try
                    {
                        ZENROVIKCatalog dbCatlog = new ZENROVIKCatalog(GlobalVariables.Connection);
                        Account objAccount = new Account();
                        GlobalVariables.Connection.Open();
                        String strSQL = String.Empty;


                        #region Recording
                        strSQL = string.Empty;
                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        // SQLite accepts ADD COLUMN with NOT NULL only when a non-null default is
                        // given, as here, and existing rows receive 0.
                        strSQL += "recTransport integer NOT NULL DEFAULT 0";
                        dbCatlog.ExecuteCommand(strSQL);
                        objAccount.recTransport = 0;

                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "recSecuredMedia bool  DEFAULT 0";
                        dbCatlog.ExecuteCommand(strSQL);
                        objAccount.recSecuredMedia = false;


                        #endregion

                        GlobalVariables.Connection.Close();

                        isCompleted = true;

                    }
                    catch (Exception)
                    {
                        GlobalVariables.Connection.Close();
                        isCompleted = false;
                    }
                }
                // IsRemoteAccess, IsZeroTouch and IsSecuredRemoteAccess each get a separate block,
                // so the attempt for one does not depend on how the others went.
                if (File.Exists(filePath))
                {
                    try
                    {
                        ZENROVIKCatalog dbCatlog = new ZENROVIKCatalog(GlobalVariables.Connection);
                        Account objAccount = new Account();
                        GlobalVariables.Connection.Open();
                        String strSQL = String.Empty;
                        #region Access
                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "IsRemoteAccess  bool default 0 ";
                        dbCatlog.ExecuteCommand(strSQL);
                        objAccount.IsRemoteAccess = false;

                        GlobalVariables.Connection.Close();

                        isCompleted = true;
                        #endregion
                    }
                    catch (Exception)
                    {
                        GlobalVariables.Connection.Close();
                        isCompleted = false;
                    }
                }
                //     IsZeroTouch,IsSecuredRemoteAccess
                if (File.Exists(filePath))
                {

                    try
                    {
                        ZENROVIKCatalog dbCatlog = new ZENROVIKCatalog(GlobalVariables.Connection);
                        Account objAccount = new Account();
                        GlobalVariables.Connection.Open();
                        String strSQL = String.Empty;
                        #region Access
                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "IsZeroTouch  bool default 0 ";
                        dbCatlog.ExecuteCommand(strSQL);
                        objAccount.IsZeroTouch = false;

                        GlobalVariables.Connection.Close();

                        isCompleted = true;
                        #endregion
                    }
                    catch (Exception)
                    {
                        GlobalVariables.Connection.Close();
                        isCompleted = false;
                    }
                }
                if (File.Exists(filePath))
                {
                    try
                    {
                        ZENROVIKCatalog dbCatlog = new ZENROVIKCatalog(GlobalVariables.Connection);
                        Account objAccount = new Account();
                        GlobalVariables.Connection.Open();
                        String strSQL = String.Empty;
                        #region Access
                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "IsSecuredRemoteAccess bool default 0 ";
                        dbCatlog.ExecuteCommand(strSQL);
                        objAccount.IsSecuredRemoteAccess = false;
                        GlobalVariables.Connection.Close();
                        isCompleted = true;
                        #endregion
                    }
                    catch (Exception)
                    {
                        GlobalVariables.Connection.Close();
                        isCompleted = false;
                    }
                }
                // Existing rows get EnableMultiSession 0, the same as the CREATE TABLE default.
                if (File.Exists(filePath))
                {
                    try
                    {
                        ZENROVIKCatalog dbCatlog = new ZENROVIKCatalog(GlobalVariables.Connection);
                        Account objAccount = new Account();
                        GlobalVariables.Connection.Open();
                        String strSQL = String.Empty;
                        #region Multi Session Calling

                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "EnableMultiSession bool default 0 ";
                        dbCatlog.ExecuteCommand(strSQL);
                        objAccount.EnableMultiSession = false;
                        GlobalVariables.Connection.Close();

                        isCompleted = true;
                        #endregion

                    }
                    catch (Exception)
                    {
                        GlobalVariables.Connection.Close();
                        isCompleted = false;
                    }
                }
                if (File.Exists(filePath))
                {
                    try
                    {
                        ZENROVIKCatalog dbCatlog = new ZENROVIKCatalog(GlobalVariables.Connection);
                        Account objAccount = new Account();
                        GlobalVariables.Connection.Open();
                        String strSQL = String.Empty;
                        #region Audio Configration

                        // Audio Changes

                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        // The default is written as the text '1'. A bool column has numeric
                        // affinity in SQLite, so the default is stored as the number 1.
                        strSQL += "IsVolumeControl bool default '1'";
                        dbCatlog.ExecuteCommand(strSQL);
                        objAccount.IsVolumeControl = true;
                        GlobalVariables.Connection.Close();

                        isCompleted = true;
                        #endregion

                    }
                    catch (Exception)
                    {
                        GlobalVariables.Connection.Close();
                        isCompleted = false;
                    }
                }
                // The ringing device, ringtone path and ringtone index columns share this try, and
                // each defaults as in the CREATE TABLE.
                if (File.Exists(filePath))
                {
                    try
                    {
                        ZENROVIKCatalog dbCatlog = new ZENROVIKCatalog(GlobalVariables.Connection);
                        Account objAccount = new Account();
                        GlobalVariables.Connection.Open();
                        String strSQL = String.Empty;
                        #region Ringing Device Selection

                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "RINGING_DEVICE text DEFAULT 'Default'";
                        dbCatlog.ExecuteCommand(strSQL);
                        objAccount.RINGING_DEVICE = "Default";

                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "RingtonePath text DEFAULT 'Default'";
                        dbCatlog.ExecuteCommand(strSQL);
                        objAccount.RingtonePath = "Default";
                        // The connection is closed here, before this try runs the RingtoneIndex
                        // statement below.
                        GlobalVariables.Connection.Close();
                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "RingtoneIndex integer DEFAULT 1";
                        dbCatlog.ExecuteCommand(strSQL);
                        objAccount.RingtoneIndex = 1;
                        GlobalVariables.Connection.Close();
                        isCompleted = true;
                        #endregion
                    }
                    catch (Exception)
                    {
                        GlobalVariables.Connection.Close();
                        isCompleted = false;
                    }
                    // Repeats the RingtoneIndex column alone, with its own Open and Close, so that
                    // column is attempted whatever happened in the try above.
                    try
                    {
                        ZENROVIKCatalog dbCatlog = new ZENROVIKCatalog(GlobalVariables.Connection);
                        GlobalVariables.Connection.Open();
                        String strSQL = String.Empty;
                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "RingtoneIndex integer DEFAULT 1";
                        dbCatlog.ExecuteCommand(strSQL);
                        GlobalVariables.Connection.Close();
                        isCompleted = true;
                    }
                    catch (Exception)
                    {
                        GlobalVariables.Connection.Close();
                        isCompleted = false;
                    }
                }
                if (File.Exists(filePath))
                {
                    try
                    {
                        ZENROVIKCatalog dbCatlog = new ZENROVIKCatalog(GlobalVariables.Connection);
                        Account objAccount = new Account();
                        GlobalVariables.Connection.Open();
                        String strSQL = String.Empty;
                        #region user_version

                        // Ksoap DSS Changes

                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        // Rows that existed before this ALTER get user_version 1, whereas a
                        // database created by this method has a column default of 2. The declared
                        // type int gets integer affinity in SQLite.
                        strSQL += "user_version int default 1";
                        dbCatlog.ExecuteCommand(strSQL);

                        //LoginUsername ,LoginPassword ,IsOverride ,user_version ,MLC_DSS_Enable ,MLC_DSS_Key_Name
                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "LoginUsername text";
                        dbCatlog.ExecuteCommand(strSQL);

                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "LoginPassword text";
                        dbCatlog.ExecuteCommand(strSQL);

                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "IsOverride bool default 1";
                        dbCatlog.ExecuteCommand(strSQL);

                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "MLC_DSS_Enable bool default 0 ";
                        dbCatlog.ExecuteCommand(strSQL);

                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "MLC_DSS_Key_Name text";
                        dbCatlog.ExecuteCommand(strSQL);

                        // These assignments only fill the local Account object and do not reach
                        // the database.
                        objAccount.LoginUsername = String.Empty;
                        objAccount.LoginPassword = String.Empty;
                        objAccount.IsOverride = true;
                        objAccount.user_version = 2;
                        objAccount.MLC_DSS_Enable = false;
                        objAccount.MLC_DSS_Key_Name = " , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , ";


                        GlobalVariables.Connection.Close();

                        isCompleted = true;
                        #endregion
                    }
                    catch (Exception)
                    {
                        GlobalVariables.Connection.Close();
                        isCompleted = false;
                    }
                }
                if (File.Exists(filePath))
                {

                    try
                    {
                        ZENROVIKCatalog dbCatlog = new ZENROVIKCatalog(GlobalVariables.Connection);
                        Account objAccount = new Account();
                        GlobalVariables.Connection.Open();
                        String strSQL = String.Empty;
                        #region DSS_WEBURL
                        // Ksoap url Changes
                        strSQL = string.Empty;
                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "DSS_WEBURL text default Empty";
                        dbCatlog.ExecuteCommand(strSQL);
                        objAccount.DSS_WEBURL = String.Empty;

                        isCompleted = true;
                        GlobalVariables.Connection.Close();
                        #endregion

                    }
                    catch (Exception)
                    {
                        GlobalVariables.Connection.Close();
                        isCompleted = false;
                    }

                }
                // Output and input audio device columns are added in separate blocks, and both
                // default to the text 'Default'.
                if (File.Exists(filePath))
                {
                    try
                    {
                        ZENROVIKCatalog dbCatlog = new ZENROVIKCatalog(GlobalVariables.Connection);
                        Account objAccount = new Account();
                        GlobalVariables.Connection.Open();
                        String strSQL = String.Empty;
                        #region AudioDevice

                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += " AudioDevice text DEFAULT 'Default'";
                        dbCatlog.ExecuteCommand(strSQL);
                        objAccount.AudioDevice = "Default";

                        GlobalVariables.Connection.Close();
                        isCompleted = true;

                        #endregion
                    }
                    catch (Exception)
                    {
                        GlobalVariables.Connection.Close();
                        isCompleted = false;

                    }

                }
                if (File.Exists(filePath))
                {

                    try
                    {
                        ZENROVIKCatalog dbCatlog = new ZENROVIKCatalog(GlobalVariables.Connection);
                        Account objAccount = new Account();
                        GlobalVariables.Connection.Open();
                        String strSQL = String.Empty;
                        #region InputAudioDevice

                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += " InputAudioDevice text DEFAULT 'Default'";
                        dbCatlog.ExecuteCommand(strSQL);
                        objAccount.InputAudioDevice = "Default";

                        GlobalVariables.Connection.Close();

                        isCompleted = true;
                        #endregion
                    }
                    catch (Exception)
                    {
                        GlobalVariables.Connection.Close();
                        isCompleted = false;
                    }

                }
                if (File.Exists(filePath))
                {
                    #region IsUCServer
                    // This try and the ones up to RegisterRoute, plus the emergency-list try, call
                    // neither Open nor Close. The InputAudioDevice block before them left the
                    // connection closed on both of its paths, so these statements depend on how
                    // ExecuteCommand handles a closed connection.
                    try
                    {
                        ZENROVIKCatalog dbCatlog = new ZENROVIKCatalog(GlobalVariables.Connection);
                        Account objAccount = new Account();
                        string strSQL = string.Empty;
                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += " IsUCServer bool default 0";
                        dbCatlog.ExecuteCommand(strSQL);


                        objAccount.IsUCServer = false;
                        isCompleted = true;
                    }
                    catch (Exception Ex)
                    {

                        isCompleted = false;
                    }
                    #endregion
                }
                if (File.Exists(filePath))
                {
                    #region AddOnExpiryDate
                    try
                    {
                        ZENROVIKCatalog dbCatlog = new ZENROVIKCatalog(GlobalVariables.Connection);
                        Account objAccount = new Account();
                        string strSQL = string.Empty;
                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        // With no DEFAULT, existing rows hold null in AddOnExpiryDate. The
                        // GraceExpiryDate block below works the same way.
                        strSQL += " AddOnExpiryDate TEXT";
                        dbCatlog.ExecuteCommand(strSQL);


                        objAccount.AddOnExpiryDate = String.Empty;
                        isCompleted = true;
                    }
                    catch (Exception Ex)
                    {

                        isCompleted = false;
                    }
                    #endregion
                }
                if (File.Exists(filePath))
                {
                    #region GraceExpiryDate
                    try
                    {
                        ZENROVIKCatalog dbCatlog = new ZENROVIKCatalog(GlobalVariables.Connection);
                        Account objAccount = new Account();
                        string strSQL = string.Empty;
                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += " GraceExpiryDate TEXT";
                        dbCatlog.ExecuteCommand(strSQL);


                        objAccount.GraceExpiryDate = String.Empty;
                        isCompleted = true;
                    }
                    catch (Exception Ex)
                    {

                        isCompleted = false;
                    }
                    #endregion
                }
                if (File.Exists(filePath))
                {
                    try
                    {
                        ZENROVIKCatalog dbCatlog = new ZENROVIKCatalog(GlobalVariables.Connection);
                        Account objAccount = new Account();
                        String strSQL = String.Empty;

                        #region IsSurvivabilityMode
                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "IsSurvivabilityMode bool default 0";
                        // IsSurvivabilityMode defaults to 0. Servers and Proxies have no default,
                        // so existing rows hold null in them.
                        dbCatlog.ExecuteCommand(strSQL);

                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "Servers text";
                        dbCatlog.ExecuteCommand(strSQL);

                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "Proxies text";
                        dbCatlog.ExecuteCommand(strSQL);

                        objAccount.IsSurvivabilityMode = false;
                        objAccount.Servers = string.Empty;
                        objAccount.Proxies = string.Empty;
                        #endregion

                        isCompleted = true;

                    }
                    catch (Exception)
                    {
                        isCompleted = false;
                    }

                }
                if (File.Exists(filePath))
                {
                    try
                    {
                        ZENROVIKCatalog dbCatlog = new ZENROVIKCatalog(GlobalVariables.Connection);
                        Account objAccount = new Account();
                        String strSQL = String.Empty;

                        #region IsDNS ,DNSServer
                        // Existing rows get IsDNS 0 and a null DNSServer.
                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += " IsDNS bool DEFAULT 0";
                        dbCatlog.ExecuteCommand(strSQL);

                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += " DNSServer Text";
                        dbCatlog.ExecuteCommand(strSQL);

                        objAccount.IsDNS = false;
                        objAccount.DNSServer = String.Empty;

                        #endregion

                        isCompleted = true;

                    }
                    catch (Exception)
                    {
                        isCompleted = false;
                    }

                }
                if (File.Exists(filePath))
                {
                    try
                    {
                        ZENROVIKCatalog dbCatlog = new ZENROVIKCatalog(GlobalVariables.Connection);
                        Account objAccount = new Account();
                        String strSQL = String.Empty;

                        #region RegisterRoute
                        // Existing rows get RegisterRoute 0, the same as the CREATE TABLE default.
                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += " RegisterRoute integer DEFAULT 0";
                        dbCatlog.ExecuteCommand(strSQL);

                        objAccount.RegisterRoute = 0;

                        #endregion

                        isCompleted = true;

                    }
                    catch (Exception)
                    {
                        isCompleted = false;
                    }

                }

                if (File.Exists(filePath))
                {
                    try
                    {
                        ZENROVIKCatalog dbCatlog = new ZENROVIKCatalog(GlobalVariables.Connection);

                        Account objAccount = new Account();
                        // Unlike the blocks just above it, this one opens and closes the
                        // connection itself.
                        GlobalVariables.Connection.Open();
                        string strSQL = String.Empty;
                        #region Account
                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += "IsHideEmergencyButton bool default '0'";
                        dbCatlog.ExecuteCommand(strSQL);
                        objAccount.IsHideEmergencyButton = false;
                        #endregion


                        GlobalVariables.Connection.Close();

                        isCompleted = true;
                    }

                    catch (Exception)
                    {
                        GlobalVariables.Connection.Close();
                        isCompleted = false;
                    }
                }
                if (File.Exists(filePath))
                {
                    try
                    {
                        ZENROVIKCatalog dbCatlog = new ZENROVIKCatalog(GlobalVariables.Connection);

                        Account objAccount = new Account();
                        string strSQL = String.Empty;
                        #region Account


                        // Six emergency columns in one try. Existing rows get the same values the
                        // default account uses: the same call-list text, calling enabled, a
                        // timeout of 5, location sharing off, key index 32 and an empty key list.
                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += " EmergencyCallList text DEFAULT '911:0$'";
                        dbCatlog.ExecuteCommand(strSQL);

                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += " EnableEmergencyCalling bool default 1";
                        dbCatlog.ExecuteCommand(strSQL);

                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += " LocationSelectionTimeout interger default 5";
                        dbCatlog.ExecuteCommand(strSQL);

                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += " ShareEmergencyLocation bool default 0";
                        dbCatlog.ExecuteCommand(strSQL);

                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += " DefaultEmergencyPkeyIndex integer default 32";
                        dbCatlog.ExecuteCommand(strSQL);

                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        strSQL += " EmergencyPKeyList text DEFAULT ''";
                        dbCatlog.ExecuteCommand(strSQL);

                        objAccount.EmergencyCallList = "911:0$";
                        objAccount.EnableEmergencyCalling = true;
                        objAccount.LocationSelectionTimeout = 5;
                        objAccount.ShareEmergencyLocation = false;
                        objAccount.DefaultEmergencyPkeyIndex = 32;
                        objAccount.EmergencyPKeyList = "";
                        #endregion
                        isCompleted = true;
                    }

                    catch (Exception)
                    {
                        isCompleted = false;
                    }

                }
                if (File.Exists(filePath))
                {
                    try
                    {
                        ZENROVIKCatalog dbCatlog = new ZENROVIKCatalog(GlobalVariables.Connection);
                        Account objAccount = new Account();
                        GlobalVariables.Connection.Open();
                        String strSQL = String.Empty;
                        #region RingDeviceIndex

                        // Audio Changes
                        strSQL = string.Empty;
                        strSQL += " alter table Account add ";
                        // Databases that gain RingDeviceIndex here give -1 to existing rows and to
                        // later rows inserted without a value. A database created by this method
                        // uses the CREATE TABLE default of 0 instead.
                        strSQL += "RingDeviceIndex integer  DEFAULT -1";
                        dbCatlog.ExecuteCommand(strSQL);
                        objAccount.RingDeviceIndex = 0;
                        GlobalVariables.Connection.Close();

                        // This is the last block, so this true or the catch's false becomes the
                        // method's result whenever nothing escaped to the outer catch.
                        isCompleted = true;
                        #endregion
                    }
                    catch (Exception)
                    {
                        GlobalVariables.Connection.Close();
                        isCompleted = false;
                    }
                }
            }

            catch (Exception err)
            {
                // Reached by a throw outside the per-block tries: protocol registration, folder
                // creation, or any step of first-run creation. All remaining steps, including
                // every migration block, are skipped.
                isCompleted = false;
                Logger.LogException("DATABASE CREATION & INITILIZATION", err, "InitilizeBasicCofiguration", 1308);
            }
            return isCompleted;

        }

        public static string Decoder(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                // int.Parse cannot fail here, because the regex admits exactly four hex digits.
                // The value is therefore between 0 and 0xFFFF and always fits in a char.
                return _regex.Replace(
                    value,
                    m => ((char)int.Parse(m.Groups["Value"].Value,
                                      System.Globalization.NumberStyles.HexNumber)).ToString());
            }
            return string.Empty;
        }

        public static string GetMacAddress()
        {
            string macAddresses = string.Empty;

            // Interfaces are not filtered by type. The first one whose status is Up decides the
            // result, and its address comes back as hex digits with no separators, such as
            // 001A2B3C4D5E for an Ethernet card.
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.OperationalStatus == OperationalStatus.Up)
                {
                    macAddresses += nic.GetPhysicalAddress().ToString();
                    // Stopping at the first Up interface keeps the result to one address, never
                    // several joined together.
                    break;
                }
            }
            // Empty when no interface is Up, or when the first Up one has no hardware address.
            // Either way a random 12-character id is returned instead, and nothing here stores it.
            if (macAddresses == string.Empty)
            {
                macAddresses = GenerateUniqueId(12);
            }

            return macAddresses;
        }
        public static string ToBase64String(string NormalString)
        {
            // Encodes the trimmed input as UTF-8 Base64, so "  hi " becomes hi and then aGk=.
            // Whitespace-only input trims to empty and encodes to an empty string. A null input
            // passes this check and then throws at Trim.
            if (NormalString != string.Empty)
            {
                var NormalBytes = System.Text.Encoding.UTF8.GetBytes(NormalString.Trim());

                return System.Convert.ToBase64String(NormalBytes);
            }
            return string.Empty;

        }
        public static string FromBase64String(string Base64String)
        {
            // The inverse of ToBase64String: trims, decodes and reads the bytes as UTF-8, so aGk=
            // gives hi. Text that is not valid Base64 makes Convert.FromBase64String throw
            // FormatException, which nothing here catches.
            if (Base64String != string.Empty)
            {
                var Base64Bytes = Convert.FromBase64String(Base64String.Trim());

                return System.Text.Encoding.UTF8.GetString(Base64Bytes);
            }
            return string.Empty;

        }
        public static bool IsRunningAsAdministrator()
        {
            // Checks whether the current process token is in the local Administrators role. Under
            // UAC, a process started without elevation reports false even for an administrator
            // account.
            var principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        public static void RunAppAsAdmin()
        {
            // Starts a second copy of the entry executable through the shell with the runas verb,
            // which asks Windows for elevation. The verb takes effect only when UseShellExecute is
            // true.
            var startInfo = new ProcessStartInfo(Assembly.GetEntryAssembly().CodeBase)
            {
                UseShellExecute = true,
                Verb = "runas"
            };
            // If the elevation prompt is cancelled, Process.Start throws Win32Exception, which is
            // not caught here. Shutdown is then never reached, so the unelevated instance keeps
            // running.
            Process.Start(startInfo);
            Application.Current.Shutdown();
        }

       

        public static async Task WriteTextAsync(string filePath, string text)
        {
            // Encoding.Unicode is UTF-16 little-endian with two bytes per char and no byte-order
            // mark from GetBytes, so "ab" is written as 4 bytes.
            byte[] encodedText = Encoding.Unicode.GetBytes(text);

            // FileMode.Append creates the file if it is missing and writes at its end.
            // FileShare.None keeps other opens out during the write, so a concurrent call on the
            // same path fails with IOException rather than interleaving.
            using (var sourceStream = new FileStream(filePath,
                FileMode.Append, FileAccess.Write, FileShare.None,
                bufferSize: 4096, useAsync: true))
            {
                await sourceStream.WriteAsync(encodedText, 0, encodedText.Length);
                sourceStream.Close();
                sourceStream.Dispose();
            };
        }

        public static async Task<string> ReadTextAsync(string filePath)
        {
            // FileMode.Open throws FileNotFoundException for a missing file. FileShare.Read lets
            // other readers in, but a WriteTextAsync on the same path cannot get its
            // FileShare.None while this stream is open.
            using (var sourceStream = new FileStream(filePath,
                FileMode.Open, FileAccess.Read, FileShare.Read,
                bufferSize: 4096, useAsync: true))
            {
                StringBuilder sb = new StringBuilder();

                byte[] buffer = new byte[0x1000];
                int numRead;
                // ReadAsync returns 0 only at end of file, which ends the loop. Each chunk of
                // numRead bytes is decoded on its own with the same UTF-16 encoding that
                // WriteTextAsync uses.
                while ((numRead = await sourceStream.ReadAsync(buffer, 0, buffer.Length)) != 0)
                {
                    string text = Encoding.Unicode.GetString(buffer, 0, numRead);
                    sb.Append(text);
                }
                sourceStream.Close();
                sourceStream.Dispose();
                return sb.ToString();
            };
        }

        /// <summary>
        /// To Make a call to a number
        /// </summary>
        /// <param name="Number"></param>
        public static void MakeCall(string Number)
        {
            // A null Number throws at Trim, lands in the catch and is only logged, and
            // MoveToDialer is then skipped.
            try
            {
                UIInfo_Wrapper ObjuiInfoWrap = new UIInfo_Wrapper();

                // The call is requested as a key press with the place-call key code, the same
                // event type that amplifyMic and amplifySpeaker use with their own key codes.
                ObjuiInfoWrap.iEvent = BizRTC.GUI_EVENT_ISIP_KEY_PRESS;
                ObjuiInfoWrap.iKeyCode = BizRTC.ISIP_KEY_CODE_PLACE_CALL;

                LineData objLineData = new LineData();
                // ASCII with a trailing NUL gives the native side a C-style string, and characters
                // outside ASCII become '?'. For example, " 1001 " is sent as the four bytes of
                // 1001 followed by a zero byte.
                byte[] messageBytes = System.Text.Encoding.ASCII.GetBytes(Number.Trim() + "\0");
                unsafe
                {
                    // fixed pins the array so the garbage collector cannot move it. The pointer
                    // copied into LineData is meaningful only until this block ends.
                    fixed (byte* ptr = messageBytes)
                    {
                        objLineData.Number = (sbyte*)ptr;
                        // Posted while the number's bytes are pinned.
                        // NOT_FOUND for both ids marks that the event refers to no existing call or
                        // transfer.
                        objLineData.CallId = BizRTC.NOT_FOUND;
                        objLineData.TransferId = BizRTC.NOT_FOUND;
                        CommunicationEngine objCommunicationEngine = new CommunicationEngine();
                        objCommunicationEngine.PostEventToWrapper(ObjuiInfoWrap, objLineData);
                    }
                }
                // Runs only when the post above completed without throwing.
                Utils.MoveToDialer();
            }
            catch (Exception err)
            {
                Logger.LogException("UTILS MKAE CALL", err, "MakeCall", 1607);
            }
        }
        /// <summary>
        /// To Show Dialer
        /// </summary>
        public static void MoveToDialer()
        {
            ((MainWindow)Application.Current.MainWindow).SetInitialLayout();
        }
        /// <summary>
        /// To get Plain text to Base64
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string EncodeTobase64(string text)
        {
            // Same encoding as ToBase64String, but without the trim or the empty check, so " hi"
            // keeps its space and becomes IGhp. A null text makes GetBytes throw
            // ArgumentNullException.
            return Convert.ToBase64String(
                             Encoding.UTF8.GetBytes(text));
        }
        /// <summary>
        /// To Encrypt Plain Text to MD5
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string EncryptToMD5(string text)
        {
            try
            {
                // Hashes the ASCII bytes of the text with MD5 and writes the 16-byte digest as 32
                // lowercase hex characters; for example, abc gives
                // 900150983cd24fb0d6963f7d28e17f72. Non-ASCII characters become '?' before
                // hashing, so texts that differ only in such characters hash alike.
                MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                md5.ComputeHash(ASCIIEncoding.ASCII.GetBytes(text));
                // ComputeHash also stores the digest in md5.Hash, which is read here instead of
                // using the method's return value.
                byte[] result = md5.Hash;
                StringBuilder strBuilder = new StringBuilder();
                for (int i = 0; i < result.Length; i++)
                {
                    //change it into 2 hexadecimal digits
                    //for each byte
                    strBuilder.Append(result[i].ToString("x2"));
                }
                return strBuilder.ToString();
            }
            catch (Exception ex)
            {
                // On any exception the caller gets the Base64 of the text instead of a hex digest,
                // so the result is not always 32 hex characters. A null text fails again inside
                // EncodeTobase64, and that exception leaves this method.
                Logger.Log(LogLevel.Warning, "Expection" + ex, " Utils ", "EncryptToMD5", 1655);
                return EncodeTobase64(text);
            }
        }

        /// <summary>
        /// TO Generate Unique ID
        /// </summary>
        /// <param name="Length"></param>
        /// <returns></returns>
        private static string GenerateUniqueId(int Length)
        {
            // Draws Length characters from the allowed set with a new Random on each call, then
            // upper-cases the whole string, so the result holds only A-Z and 0-9. A Length of 0 or
            // less returns an empty string because the loop never runs.
            Random Rnd = new Random();
            string _allowedChars = "ABCDFEFGHIJKLMNOPQRSTUVWXYZabcdefghjijklmnopqrstuvwxyz0123456789";
            StringBuilder result = new StringBuilder();
            while (result.Length < Length)
            {
                result.Append(_allowedChars[Rnd.Next(_allowedChars.Length)]);
            }
            return result.ToString().ToUpper();
        }
        /// <summary>
        /// To Get Current Assembly Version
        /// </summary>
        /// <returns></returns>
        public static string GetPublishedVersion()
        {
            string PublishedVersion = "0.0.0.0";
            try
            {
                PublishedVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
            catch (Exception)
            {
                PublishedVersion = "0.0.0.0";
            }
            return PublishedVersion;
        }

        /// <summary>
        /// To Get Port from url 
        /// </summary>
        /// <param name="notificationServer"></param>
        /// <returns></returns>
        public static string GetPort(string notificationServer)
        {
            string[] parts = notificationServer.Split(':');
            if (parts.Length < 2)
            {
                return "8443";
            }
            if (parts[1] == null || parts[1] == string.Empty)
            {
                parts[1] = "8443";
            }
            return parts[1];
        }

        /// <summary>
        /// To Get Voice Server Port from url 
        /// </summary>
        /// <param name="notificationServer"></param>
        /// <returns></returns>
        public static string GetVoiceServerPort(string notificationServer)
        {
            // Has no fallback. Without a colon the array has one element and index 1 throws
            // IndexOutOfRangeException. host:5060 gives 5060, and an empty port after the colon
            // comes back as an empty string.
            return notificationServer.Split(':')[1];
        }

        public static void SendEventToWrapper(int Event)
        {
            Logger.Log(LogLevel.Info, " SendEventToWrapper Event :: " + Event, "", "SendEventToWrapper", 1726);
            // Posts a bare event with only iEvent set, through the PostEventToWrapper overload
            // that takes no LineData. A new CommunicationEngine is built for each post, as in the
            // other senders here.
            UIInfo_Wrapper ObjuiInfoWrap = new UIInfo_Wrapper();
            ObjuiInfoWrap.iEvent = Event;
            CommunicationEngine objCommunicationEngine = new CommunicationEngine();
            objCommunicationEngine.PostEventToWrapper(ObjuiInfoWrap);

        }

        /// <summary>
        /// To Upper First Letter Of String and Lower All others
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        public static string ToTitleCase(string Value)
        {
            try
            {
                System.Globalization.TextInfo textInfo = new System.Globalization.CultureInfo("en-US", false).TextInfo;
                // Lower-cases first, because TextInfo.ToTitleCase leaves words written entirely in
                // capitals unchanged; with that step, jOHN SMITH becomes John Smith. The en-US
                // culture with user overrides off keeps the casing independent of machine
                // settings. Null input throws at ToLower, is logged, and yields an empty string.
                return textInfo.ToTitleCase(Value.ToLower());
            }
            catch (Exception err)
            {
                Logger.LogException("TO TITLE CASE", err, "ToTitleCase", 1747);
                return String.Empty;
            }
        }

        /// <summary>
        /// To Check If String is Integer
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static bool ContainsNonDigit(string text)
        {
            // True when at least one character is outside ASCII 0-9, so 12a gives true and 123
            // gives false. An empty string gives false, which makes empty input count as all
            // digits. A new Regex is built on each call.
            Regex regex = new Regex("[^0-9]+");
            return regex.IsMatch(text);
        }

        /// <summary>
        /// To Chech if Sting is IsPhoneNumber
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static bool IsPhoneNumber(string text)
        {
            // Accepts one or more digits, *, # or + in any order, so +1*2#3 passes while 1-2 and
            // an empty string fail. $ also matches before a final newline, so a trailing newline
            // is let through.
            Regex regex = new Regex(@"^[0-9*#+]+$");
            return regex.IsMatch(text);
        }

        /// <summary>
        /// To Chech if Sting is IsHex
        /// </summary>
        /// <param name="Hex"></param>
        /// <returns></returns>
        public static bool IsHexadecimal(string Hex)
        {
            // Trims, then requires the whole string to be hex digits. 1aF passes, 0x1A fails on
            // the x, and an empty or blank string fails because \b needs a word character. Null
            // throws at Trim.
            return Regex.IsMatch(Hex.Trim(), @"\A\b[0-9a-fA-F]+\b\Z");
        }

        /// <summary>
        /// To Check If Number is between 2 number
        /// </summary>
        /// <param name="Number"></param>
        /// <param name="Minimum"></param>
        /// <param name="Maximum"></param>
        /// <returns></returns>
        public static bool IsInRange(int Number, int Minimum, int Maximum)
        {
            // A number within Minimum..Maximum inclusive returns true at once. Otherwise the test
            // is repeated with Minimum cut down to its leading digit: IsInRange(3, 10, 20) fails
            // first, Minimum 10 becomes 1, and 3 lies in 1..20, so the result is true.
            if (Number >= Minimum && Number <= Maximum)
            {
                return true;
            }
            else
            {
                // Math.Abs followed by repeated division by 10 leaves the first digit of the
                // magnitude, so -250 becomes 250, then 25, then 2.
                Minimum = Math.Abs(Minimum);
                while (Minimum >= 10)
                {
                    Minimum = Minimum / 10;
                }

                if (Number >= Minimum && Number <= Maximum)
                {
                    return true;
                }
                else
                {

                    // Last test: Maximum is cut down the same way and only the upper bound is
                    // checked. IsInRange(0, 10, 20) fails against Minimum 1, then passes with 0 <=
                    // 2. IsInRange(25, 10, 20) fails against both 1..20 and 2, so it returns
                    // false.
                    Maximum = Math.Abs(Maximum);
                    while (Maximum >= 10)
                    {
                        Maximum = Maximum / 10;
                    }
                    if (Number <= Maximum)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }

        public static bool IsWindowOpen<T>(string name = "") where T : System.Windows.Window
        {
            // With a name, a window of type T must also have Window.Name exactly equal to it
            // (ordinal, case-sensitive). A null or empty name matches any open window of that
            // type.
            if (!string.IsNullOrEmpty(name))
            {
                return System.Windows.Application.Current.Windows.OfType<T>().Any(w => w.Name.Equals(name));
            }
            return System.Windows.Application.Current.Windows.OfType<T>().Any();
        }

        public static bool IsValidServername(string Server)
        {
            try
            {
                if (Server == null || Server.Trim() == string.Empty)
                {
                    return true;
                }
                else if (new Regex(@"^(http(s)?://)?([\w-]+\.)+[\w-]+(:\d+)?(/[\w- ;,./?%&=]*)?$", RegexOptions.IgnoreCase).IsMatch(Server.Trim()))
                {
                    // URL
                    return true;
                }
                else if (Server.Trim().Contains(":"))
                {
                    // IP WITH PORT 
                    String[] part = Server.Trim().Split(':');
                    Double intVal;
                    if (part.Count() > 2)
                    {
                        return false;
                    }
                    else if (part[0].Trim() == String.Empty || part[1].Trim() == String.Empty)
                    {
                        return false;
                    }
                    else if (!Double.TryParse(part[1].Trim(), out intVal))
                    {
                        return false;
                    }
                    else if (Double.TryParse(part[0].Trim(), out intVal))
                    {
                        return false;
                    }
                    else if (new Regex(@"^(([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5]).){3}([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])$", RegexOptions.IgnoreCase).IsMatch(part[0].Trim()))
                    {
                        return true;
                    }
                }
                else
                {
                    double intVal;
                    // IP
                    if (Double.TryParse(Server.Trim(), out intVal))
                    {
                        return false;
                    }
                    else if (new Regex(@"^(([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5]).){3}([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])$", RegexOptions.IgnoreCase).IsMatch(Server.Trim()))
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception err)
            {
                Logger.LogException("CHECKING SERVER NAME", err, "IsValidServername", 1885);
                return false;
            }
        }

        /// <summary>
        /// To Save Mac Adddress
        /// </summary>
        /// <param name="macAddress"></param>
        public static void setUniuqeID(string macAddress)
        {
            try
            {
                // Writes under HKEY_CURRENT_USER, so the id is kept per Windows user. CreateSubKey
                // opens the key writable or creates it. The value is replaced, so an id generated
                // in place of the real MAC address stays. Failures are logged and swallowed.
                RegistryKey key = Registry.CurrentUser;
                key = key.CreateSubKey(GlobalVariables.APPREGPATH);
                if (key != null)
                {
                    key.SetValue(GlobalVariables.UNIQUEIDKEY, macAddress);

                }
            }
            catch (Exception err)
            {
                Logger.LogException("SET UNIQUEID FROM REGISTRY", err, "setUniuqeID", 1909);
            }
        }


        public static unsafe void amplifyMic(string Number)
        {
            try
            {
                // The request is sent only when no GUI line is in the proceeding state. While one
                // is, it is dropped with a debug log, and nothing is queued for later.
                if (
                                      App.GUILines
                                       .Where(o => o.LineState == BizRTC.GUI_LINE_STATE_PROCEEDING).FirstOrDefault() == null
                                      )
                {

                    UIInfo_Wrapper objuiInfoWrap = new UIInfo_Wrapper();

                    objuiInfoWrap.iEvent = BizRTC.GUI_EVENT_ISIP_KEY_PRESS;
                    objuiInfoWrap.iKeyCode = BizRTC.MEDIA_AMPLIFY_MIC;

                    LineData objLineData = new LineData();
                    // The number travels the same way as in MakeCall, pinned and NUL-terminated. A
                    // null Number throws at Trim, and that or a failure while searching
                    // App.GUILines is logged by the catch.
                    byte[] messageBytes = System.Text.Encoding.ASCII.GetBytes(Number.Trim() + "\0");
                    unsafe
                    {
                        fixed (byte* ptr = messageBytes)
                        {
                            objLineData.Number = (sbyte*)ptr;
                            // Posted while the number's bytes are pinned.
                            objLineData.CallId = BizRTC.NOT_FOUND;
                            objLineData.TransferId = BizRTC.NOT_FOUND;
                            CommunicationEngine objCommunicationEngine = new CommunicationEngine();
                            objCommunicationEngine.PostEventToWrapper(objuiInfoWrap, objLineData);
                        }
                    }

                }
                else
                {
                    Logger.Log(LogLevel.Debug, "Proceeding line available", "Utils", "amplifyMic", 1946);
                }
            }
            catch (Exception err)
            {
                Logger.LogException("UTILS AMPLIFY MIC", err, "amplifyMic", 1952);
            }
        }
        public static unsafe void amplifySpeaker(string Number)
        {
            try
            {
                // Same gate and pinned-number post as amplifyMic, but with the speaker key code.
                // Unlike amplifyMic, an exception here is swallowed without a log entry.
                if (
                                      App.GUILines
                                       .Where(o => o.LineState == BizRTC.GUI_LINE_STATE_PROCEEDING).FirstOrDefault() == null
                                      )
                {

                    UIInfo_Wrapper objuiInfoWrap = new UIInfo_Wrapper();

                    objuiInfoWrap.iEvent = BizRTC.GUI_EVENT_ISIP_KEY_PRESS;
                    objuiInfoWrap.iKeyCode = BizRTC.MEDIA_AMPLIFY_SPEAKER;

                    LineData objLineData = new LineData();
                    byte[] messageBytes = System.Text.Encoding.ASCII.GetBytes(Number.Trim() + "\0");
                    unsafe
                    {
                        fixed (byte* ptr = messageBytes)
                        {
                            objLineData.Number = (sbyte*)ptr;
                            // Posted while the number's bytes are pinned.
                            objLineData.CallId = BizRTC.NOT_FOUND;
                            objLineData.TransferId = BizRTC.NOT_FOUND;
                            CommunicationEngine objCommunicationEngine = new CommunicationEngine();
                            objCommunicationEngine.PostEventToWrapper(objuiInfoWrap, objLineData);
                        }
                    }

                }
                else
                {
                    Logger.Log(LogLevel.Debug, "Proceeding line available", "Utils", "amplifySpeaker", 1989);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// To Get Unique ID
        /// </summary>
        /// <returns></returns>
        public static string GetUniuqeID()
        {
            // Reads back the id written by setUniuqeID from the same HKEY_CURRENT_USER key, opened
            // read-only. A missing key, a missing value or any registry error all return an empty
            // string.
            string macAddress = string.Empty;
            try
            {
                RegistryKey key = Registry.CurrentUser;
                key = key.OpenSubKey(GlobalVariables.APPREGPATH);
                Logger.Log(LogLevel.Debug, ">>>>Get regiter key", "", "GetUniuqeID", 2009);
                if (key != null)
                {
                    Logger.Log(LogLevel.Debug, ">>>>Getting value", "", "GetUniuqeID", 2012);
                    if (key.GetValue(GlobalVariables.UNIQUEIDKEY) != null)
                    {
                        // Convert.ToString turns the stored value into text whatever its registry
                        // type. setUniuqeID writes a string, so that string comes back as is.
                        macAddress = Convert.ToString(key.GetValue(GlobalVariables.UNIQUEIDKEY));
                        Logger.Log(LogLevel.Debug, "GET UNIUQE ID : " + macAddress, "UTILS", "GetUniuqeID", 2016);
                    }

                    Logger.Log(LogLevel.Debug, "<<<<Getting value", "", "GetUniuqeID", 2019);
                }
                Logger.Log(LogLevel.Debug, "<<<<Get regiter key", "", "GetUniuqeID", 2021);
            }
            catch (Exception err)
            {
                Logger.LogException("GET UNIQUEID FROM REGISTRY", err, "GetUniuqeID", 2025);
                macAddress = string.Empty;
            }
            return macAddress;
        }

        public static long convertHoursinMS(int hours)
        {
            // Casting to long before multiplying keeps large products from overflowing int. 1000
            // hours is 3,600,000,000 ms, above int.MaxValue (2,147,483,647), while 24 hours gives
            // 86,400,000. Negative hours give a negative result.
            return (long)hours * 60 * 60 * 1000;
        }
        #endregion


    }
}
