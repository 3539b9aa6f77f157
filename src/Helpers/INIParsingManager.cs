// INIParsingManager.cs
// Used to parse the INI file to fetch all the account details
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using IniParser;
using IniParser.Model;
using ZENROVIK.Models;
using ZENROVIK.ViewModels;
using ZENROVIK.UserControls;
using System.Windows.Controls;

namespace ZENROVIK.Helpers
{
    /// <summary>
    /// Turns one INI account file into settings. ParseFileContent reads the file at the path given
    /// to the constructor and walks its sections by name, then each section's keys by name. It
    /// checks each value with INIValidator and writes accepted values to the Account passed in, to
    /// shared GlobalVariables arrays and flags, to the account's dial plan through
    /// DialPlanViewModel, and to DSS labels through DSS.dssLabel. A rejected value clears the
    /// returned flag, but the walk goes on, so one call can leave a partly updated Account. The
    /// static DownloadINIFile fetches a file over HTTP into GlobalVariables.INIFILEPATH and records
    /// its last-modified time.
    /// </summary>
    public class INIParsingManager
    {
        /// <summary>
        /// Path of the INI file, fixed by the constructor. ParseFileContent reads and may rewrite
        /// the file at this exact string, but hands the parser a trimmed copy. The path must
        /// therefore carry no surrounding whitespace for both steps to reach the same file.
        /// </summary>
        private string filePath = string.Empty;
        /// <summary>
        /// Holds the parts of the last DSS label key name, filled by Split('_') in either DSS label
        /// case and read right away. Because it is a field, its content outlives the call.
        /// </summary>
        private string[] dssLabelKeyParts;
        /// <summary>
        /// Label number taken from part 3 of dssLabelKeyParts and passed to DSS.dssLabel. Like the
        /// parts array, it still holds the last DSS key seen after a parse ends.
        /// </summary>
        private int labelNo;

        #region Section Names

        /// <summary>
        /// Section names are compared with == against SectionData.SectionName, so matching is exact
        /// and case-sensitive. A section with any other name is passed over without touching the
        /// result flag.
        /// </summary>
        private const string SECTION_NAME_INI_DETAILS = "INIDetails";
        /// <summary>
        /// Keys in the DialPlan section are not checked through INIValidator. They rebuild the
        /// account's dial plan rules, and a non-numeric number field there throws into the outer
        /// catch.
        /// </summary>
        private const string SECTION_NAME_DIALPLAN = "DialPlan";
        /// <summary>
        /// Most keys live here, including the recording, survivability, DSS and log level keys. A
        /// key is acted on only in the section whose switch lists it.
        /// </summary>
        private const string SECTION_NAME_ADVANCED = "Advanced";
        /// <summary>
        /// This section reacts only to the sixty MLC0_DSS_KEY_n_LABEL names. Unlike the other
        /// sections, it does not skip empty values.
        /// </summary>
        private const string SECTION_NAME_DSSLABEL = "DSSLabels";
        /// <summary>
        /// Keys in the Emergency section feed GlobalVariables.emergencyCallList and the two
        /// emergency key arrays as well as Account fields.
        /// </summary>
        private const string SECTION_NAME_EMERGENCY = "Emergency";
        #endregion

        #region KeyNames in sections

        /// <summary>
        /// Key names are switch labels, so a key must match its constant text exactly, case
        /// included. It must also appear in the section whose switch handles it; for example,
        /// Password placed under Advanced has no effect.
        /// </summary>
        private const string DISPLAY_NAME = "DisplayName";
        /// <summary>
        /// Password is stored exactly as written, while UCPassword is stored trimmed.
        /// </summary>
        private const string PASSWORD = "Password";
        /// <summary>
        /// Proxy in INIDetails also decides GlobalVariables.proxy[0], falling back to the server
        /// value when no proxy is held on the Account.
        /// </summary>
        private const string PROXY = "Proxy";
        /// <summary>
        /// SipUserName and SipAuthName are both checked with the display-name rule, not a rule of
        /// their own.
        /// </summary>
        private const string SIP_USERNAME = "SipUserName";
        private const string SIP_AUTH_NAME = "SipAuthName";
        /// <summary>
        /// The key text read from the file is Domain, not the constant's name. Its value becomes
        /// Account.Server and GlobalVariables.server[0].
        /// </summary>
        private const string SIP_SERVER = "Domain";
        /// <summary>
        /// Port is never a switch case. It is only looked up inside the Proxy case, to supply a
        /// port when the proxy value carries none.
        /// </summary>
        private const string SIP_PORT = "Port";
        /// <summary>
        /// UCServer, once accepted by isValidProxy, is stored trimmed and also sets
        /// Account.IsUCServer.
        /// </summary>
        private const string SIP_UC_SERVER = "UCServer";
        /// <summary>
        /// UCUserName is checked on its trimmed value but stored as written, while UCServer and
        /// UCPassword are stored trimmed.
        /// </summary>
        private const string SIP_UC_USERNAME = "UCUserName";
        private const string SIP_UC_PASSWORD = "UCPassword";
        private const string SERVER_MODE = "ServerMode";
        private const string OPERATION_MODE = "OperationMode";
        private const string TRANSPORT = "SipTransport";
        private const string MUTE_KEY = "MutePkey";
        /// <summary>
        /// Codec is a comma-separated list of codes. The Codec case turns it into the q-separated
        /// WiFiCodec and WiFiCodecValues strings.
        /// </summary>
        private const string CODEC = "Codec";
        /// <summary>
        /// PTime accepts any value INIValidator.isNumeric passes, with no range check.
        /// </summary>
        private const string PTIME = "PTime";
        private const string AUDIO_MODE = "AudioMode";
        private const string SOFTWARE_AEC = "SoftwareAEC";
        /// <summary>
        /// EchoTailLength, PlaybackBuffer, CaptureBuffer, JBMaxDelay and both keep-alive keys share
        /// the inclusive range 0 to 1000. JBPrefetchDelay alone uses 60 to 240.
        /// </summary>
        private const string ECHO_TAIL_LENGTH = "EchoTailLength";
        private const string PLAY_BACK_BUFFER = "PlaybackBuffer";
        private const string CAPTURE_BUFFER = "CaptureBuffer";
        private const string JB_PREFETCH_DELAY = "JBPrefetchDelay";
        private const string JB_MAX_DELAY = "JBMaxDelay";
        /// <summary>
        /// SipToS and RTPToS are converted with no range check beyond isNumeric.
        /// </summary>
        private const string SIP_TOS = "SipToS";
        private const string RTP_TOS = "RTPToS";
        /// <summary>
        /// LogLevel is not checked by INIValidator. A few values are remapped before
        /// Convert.ToInt32, and a non-numeric value throws into the outer catch.
        /// </summary>
        private const string LOG_LEVEL = "LogLevel";
        /// <summary>
        /// EnableDNSSRV sets IsDNS true only for "1"; any other value isBool accepts sets it false.
        /// </summary>
        private const string ENABLE_DNS = "EnableDNSSRV";
        /// <summary>
        /// DNSServer is trimmed before the isValidProxy check and stored trimmed.
        /// </summary>
        private const string DNS_SERVER = "DNSServer";
        /// <summary>
        /// RegisterRoute must be numeric and pass Utils.IsInRange with the bounds 0 and 3.
        /// </summary>
        private const string REGISTER_ROUTE = "RegisterRoute";
        /// <summary>
        /// KeepAliveWiFi and KeepAliveMobileData fill two separate Account fields,
        /// KeepAliveDurationWiFi and KeepAliveDurationCellData, with the same range check.
        /// </summary>
        private const string WIFI_KEEP_ALIVE_DURATION = "KeepAliveWiFi";
        private const string CELL_DATA_KEEP_ALIVE_DURATION = "KeepAliveMobileData";
        /// <summary>
        /// TurnEnable drives Account.EnableICE, and TurnServer is stored in Account.StunServer, so
        /// these keys and properties do not share names.
        /// </summary>
        private const string TURN_ENABLE = "TurnEnable";
        private const string TURN_SERVER = "TurnServer";
        /// <summary>
        /// TurnUser is checked with the display-name rule, and TurnPassword only needs to be
        /// non-blank after trimming; both are stored as written.
        /// </summary>
        private const string TURN_USER = "TurnUser";
        private const string TURN_PASSWORD = "TurnPassword";
        /// <summary>
        /// PortForward and SecuredMedia only take effect when the Account already has the matching
        /// remote access flag set. This parser reads those flags but never sets them.
        /// </summary>
        private const string PORT_FORWARD = "PortForward";
        private const string SECURED_MEDIA = "SecuredMedia";
        /// <summary>
        /// NotificationServer is checked with isValidProxy and stored trimmed.
        /// </summary>
        private const string NOTIFICATION_SERVER = "NotificationServer";
        /// <summary>
        /// VoiceServerSubPort is checked with isValidPort before conversion.
        /// </summary>
        private const string VOICE_SERVER_SUBPORT = "VoiceServerSubPort";
        private const string VOICE_SERVER_TRANSPORT = "VoiceServerTransport";
        /// <summary>
        /// VoiceServerSIPTransport uses the same bounds as SipTransport but is stored in its own
        /// Account field.
        /// </summary>
        private const string VOICE_SERVER_SIPTRANSPORT = "VoiceServerSIPTransport";
        /// <summary>
        /// USNDomain is checked with isValidUSNDomain rather than the proxy rule, and it also seeds
        /// GlobalVariables.UsnDomain[0].
        /// </summary>
        private const string USN_DOMAIN = "USNDomain";
        /// <summary>
        /// UnifiedProxy is checked with isValidProxy and stored in Account.USProxy without
        /// trimming.
        /// </summary>
        private const string US_PROXY = "UnifiedProxy";
        /// <summary>
        /// USNDeploymentType must pass Utils.IsInRange with the bounds 0 and 2.
        /// </summary>
        private const string USN_DEPLOYMENT_TYPE = "USNDeploymentType";
        /// <summary>
        /// Both TURN server IP keys use the same isValidProxy rule as the SIP server and proxy, and
        /// both are stored untrimmed.
        /// </summary>
        private const string TURN_SERVER_ONPRIM_IP = "TurnServerOnPrimIP";
        private const string TURN_SERVER_OFFPRIM_IP = "TurnServerOffPrimIP";

        //USN Option - Emergency - START
        private const string EMERGENCY_CALL_LIST = "Emergency";
        /// <summary>
        /// The Emergency key above and these three each tag their numbers with a category digit
        /// when appended to GlobalVariables.emergencyCallList: Emergency 0, Police 1, Medical 2,
        /// Fire 3.
        /// </summary>
        private const string POLICE_CALL_LIST = "Police";
        private const string MEDICAL_CALL_LIST = "Medical";
        private const string FIRE_CALL_LIST = "Fire";
        /// <summary>
        /// HideEmergency, EnableEmergencyCall and ShareEmergencyLocation are trimmed before the
        /// isBool check, unlike most flags in the Advanced section.
        /// </summary>
        private const string HIDE_EMERGENCY_BUTTON = "HideEmergency";
        private const string ENABLE_EMERGENCY_CALLING = "EnableEmergencyCall";
        /// <summary>
        /// The key text is EmergencyCallTimeout. Its value, 0 to 60 inclusive, goes to
        /// Account.LocationSelectionTimeout.
        /// </summary>
        private const string LOCATION_SELECTION_TIMEOUT = "EmergencyCallTimeout";
        private const string SHARE_EMERGENCY_LOCATION = "ShareEmergencyLocation";
        /// <summary>
        /// The six index keys fill GlobalVariables.EmergencyPKeyIndex in the order they appear in
        /// the file, not by the digit in their names.
        /// </summary>
        private const string EMERGENCY_LOCATION_PKEY_INDEX1 = "EmergencyLineFeatureIndexKey1";
        /// <summary>
        /// The six label keys, by contrast, use the last character of their name as a one-based
        /// slot in GlobalVariables.EmergencyPKeyLabel.
        /// </summary>
        private const string EMERGENCY_LOCATION_PKEY_LABEL1 = "EmergencyLineFeatureIndexKeyLabel1";
        private const string EMERGENCY_LOCATION_PKEY_INDEX2 = "EmergencyLineFeatureIndexKey2";
        private const string EMERGENCY_LOCATION_PKEY_LABEL2 = "EmergencyLineFeatureIndexKeyLabel2";
        private const string EMERGENCY_LOCATION_PKEY_INDEX3 = "EmergencyLineFeatureIndexKey3";
        private const string EMERGENCY_LOCATION_PKEY_LABEL3 = "EmergencyLineFeatureIndexKeyLabel3";
        private const string EMERGENCY_LOCATION_PKEY_INDEX4 = "EmergencyLineFeatureIndexKey4";
        private const string EMERGENCY_LOCATION_PKEY_LABEL4 = "EmergencyLineFeatureIndexKeyLabel4";
        private const string EMERGENCY_LOCATION_PKEY_INDEX5 = "EmergencyLineFeatureIndexKey5";
        private const string EMERGENCY_LOCATION_PKEY_LABEL5 = "EmergencyLineFeatureIndexKeyLabel5";
        private const string EMERGENCY_LOCATION_PKEY_INDEX6 = "EmergencyLineFeatureIndexKey6";
        private const string EMERGENCY_LOCATION_PKEY_LABEL6 = "EmergencyLineFeatureIndexKeyLabel6";
        /// <summary>
        /// Stored in Account.DefaultEmergencyPkeyIndex after a numeric check. No check ties it to
        /// the filled index slots.
        /// </summary>
        private const string DEFAULT_EMERGENCY_PKEY_INDEX = "DefaultEmergencyLineFeatureIndexKey";

        #endregion

        #region Recording Options

        /// <summary>
        /// IsRecordingFeature writes GlobalVariables.Recording_Enable rather than an Account field,
        /// so its effect is shared beyond the Account passed in.
        /// </summary>
        private const string IS_RECORDING_FEATURE = "IsRecordingFeature";
        private const string RECORDING_USER = "RecordingUser";
        private const string RECORDING_SERVER = "RecordingServer";
        private const string RECORDING_PROXY = "RecordingProxy";
        /// <summary>
        /// The key text is StartRTPPort. The value goes to Account.recStartRTPPort after
        /// isValidPort.
        /// </summary>
        private const string RECORDING_RTP_PORT = "StartRTPPort";
        private const string RECORDING_SRC_PORT = "RecordingSrcPort";
        /// <summary>
        /// EditableRecordingOption sets GlobalVariables.RecordingOptionEnable, which decides
        /// whether RecordingOption is applied.
        /// </summary>
        private const string EDITABLE_RECORDING_OPTION = "EditableRecordingOption";
        private const string RECORDING_AWARE = "RecordingAware";
        /// <summary>
        /// RecordingOption is applied only if RecordingOptionEnable is true when the key is
        /// reached, so key order in the section matters.
        /// </summary>
        private const string RECORDING_OPTION = "RecordingOption";
        /// <summary>
        /// RecordingTransport is narrower than SipTransport: Utils.IsInRange gets the bounds 0 and
        /// 1.
        /// </summary>
        private const string RECORDING_TRANSPORT = "RecordingTransport";
        private const string RECORDING_PTIME = "RecordingPTime";
        /// <summary>
        /// RecordingSecuredMedia follows the same remote access gating as SecuredMedia but writes
        /// Account.recSecuredMedia.
        /// </summary>
        private const string RECORDING_SECURED_MEDIA = "RecordingSecuredMedia";

        #endregion
        /// <summary>
        /// DSSWebURL is stored without validation and also sets GlobalVariables.DSS_WEBURL.
        /// </summary>
        private const string DSS_WEB_URL = "DSSWebURL";
        #region DSS constant

        /// <summary>
        /// MLC0_DSS_ENABLE sets GlobalVariables.DSS_Enable true only for a trimmed "1".
        /// </summary>
        private const string MLC_DSS_ENABLE = "MLC0_DSS_ENABLE";
        /// <summary>
        /// The sixty label keys share one layout, so splitting a name on '_' puts the number at
        /// index 3, which both DSS label cases rely on. For MLC0_DSS_KEY_7_LABEL the parts are
        /// MLC0, DSS, KEY, 7, LABEL, and the label number is 7.
        /// </summary>
        private const string MLC_DSS_KEY1 = "MLC0_DSS_KEY_1_LABEL";
        private const string MLC_DSS_KEY2 = "MLC0_DSS_KEY_2_LABEL";
        private const string MLC_DSS_KEY3 = "MLC0_DSS_KEY_3_LABEL";
        private const string MLC_DSS_KEY4 = "MLC0_DSS_KEY_4_LABEL";
        private const string MLC_DSS_KEY5 = "MLC0_DSS_KEY_5_LABEL";
        private const string MLC_DSS_KEY6 = "MLC0_DSS_KEY_6_LABEL";
        private const string MLC_DSS_KEY7 = "MLC0_DSS_KEY_7_LABEL";
        private const string MLC_DSS_KEY8 = "MLC0_DSS_KEY_8_LABEL";
        private const string MLC_DSS_KEY9 = "MLC0_DSS_KEY_9_LABEL";
        private const string MLC_DSS_KEY10 = "MLC0_DSS_KEY_10_LABEL";
        private const string MLC_DSS_KEY11 = "MLC0_DSS_KEY_11_LABEL";
        private const string MLC_DSS_KEY12 = "MLC0_DSS_KEY_12_LABEL";
        private const string MLC_DSS_KEY13 = "MLC0_DSS_KEY_13_LABEL";
        private const string MLC_DSS_KEY14 = "MLC0_DSS_KEY_14_LABEL";
        private const string MLC_DSS_KEY15 = "MLC0_DSS_KEY_15_LABEL";
        private const string MLC_DSS_KEY16 = "MLC0_DSS_KEY_16_LABEL";
        private const string MLC_DSS_KEY17 = "MLC0_DSS_KEY_17_LABEL";
        private const string MLC_DSS_KEY18 = "MLC0_DSS_KEY_18_LABEL";
        private const string MLC_DSS_KEY19 = "MLC0_DSS_KEY_19_LABEL";
        private const string MLC_DSS_KEY20 = "MLC0_DSS_KEY_20_LABEL";
        private const string MLC_DSS_KEY21 = "MLC0_DSS_KEY_21_LABEL";
        private const string MLC_DSS_KEY22 = "MLC0_DSS_KEY_22_LABEL";
        private const string MLC_DSS_KEY23 = "MLC0_DSS_KEY_23_LABEL";
        private const string MLC_DSS_KEY24 = "MLC0_DSS_KEY_24_LABEL";
        private const string MLC_DSS_KEY25 = "MLC0_DSS_KEY_25_LABEL";
        private const string MLC_DSS_KEY26 = "MLC0_DSS_KEY_26_LABEL";
        private const string MLC_DSS_KEY27 = "MLC0_DSS_KEY_27_LABEL";
        private const string MLC_DSS_KEY28 = "MLC0_DSS_KEY_28_LABEL";
        private const string MLC_DSS_KEY29 = "MLC0_DSS_KEY_29_LABEL";
        private const string MLC_DSS_KEY30 = "MLC0_DSS_KEY_30_LABEL";
        private const string MLC_DSS_KEY31 = "MLC0_DSS_KEY_31_LABEL";
        private const string MLC_DSS_KEY32 = "MLC0_DSS_KEY_32_LABEL";
        private const string MLC_DSS_KEY33 = "MLC0_DSS_KEY_33_LABEL";
        private const string MLC_DSS_KEY34 = "MLC0_DSS_KEY_34_LABEL";
        private const string MLC_DSS_KEY35 = "MLC0_DSS_KEY_35_LABEL";
        private const string MLC_DSS_KEY36 = "MLC0_DSS_KEY_36_LABEL";
        private const string MLC_DSS_KEY37 = "MLC0_DSS_KEY_37_LABEL";
        private const string MLC_DSS_KEY38 = "MLC0_DSS_KEY_38_LABEL";
        private const string MLC_DSS_KEY39 = "MLC0_DSS_KEY_39_LABEL";
        private const string MLC_DSS_KEY40 = "MLC0_DSS_KEY_40_LABEL";
        private const string MLC_DSS_KEY41 = "MLC0_DSS_KEY_41_LABEL";
        private const string MLC_DSS_KEY42 = "MLC0_DSS_KEY_42_LABEL";
        private const string MLC_DSS_KEY43 = "MLC0_DSS_KEY_43_LABEL";
        private const string MLC_DSS_KEY44 = "MLC0_DSS_KEY_44_LABEL";
        private const string MLC_DSS_KEY45 = "MLC0_DSS_KEY_45_LABEL";
        private const string MLC_DSS_KEY46 = "MLC0_DSS_KEY_46_LABEL";
        private const string MLC_DSS_KEY47 = "MLC0_DSS_KEY_47_LABEL";
        private const string MLC_DSS_KEY48 = "MLC0_DSS_KEY_48_LABEL";
        private const string MLC_DSS_KEY49 = "MLC0_DSS_KEY_49_LABEL";
        private const string MLC_DSS_KEY50 = "MLC0_DSS_KEY_50_LABEL";
        private const string MLC_DSS_KEY51 = "MLC0_DSS_KEY_51_LABEL";
        private const string MLC_DSS_KEY52 = "MLC0_DSS_KEY_52_LABEL";
        private const string MLC_DSS_KEY53 = "MLC0_DSS_KEY_53_LABEL";
        private const string MLC_DSS_KEY54 = "MLC0_DSS_KEY_54_LABEL";
        private const string MLC_DSS_KEY55 = "MLC0_DSS_KEY_55_LABEL";
        private const string MLC_DSS_KEY56 = "MLC0_DSS_KEY_56_LABEL";
        private const string MLC_DSS_KEY57 = "MLC0_DSS_KEY_57_LABEL";
        private const string MLC_DSS_KEY58 = "MLC0_DSS_KEY_58_LABEL";
        private const string MLC_DSS_KEY59 = "MLC0_DSS_KEY_59_LABEL";
        private const string MLC_DSS_KEY60 = "MLC0_DSS_KEY_60_LABEL";
        private string[] LABEL_POS;

        #endregion

        #region Survivability Key constants

        /// <summary>
        /// A DP_Exception value has two comma-separated fields, enable then pattern. An empty value
        /// adds a placeholder rule instead.
        /// </summary>
        private const string DP_EXCEPTION = "DP_Exception";
        /// <summary>
        /// Rule keys are this prefix plus a running number starting at 1 (DP_Rule1, DP_Rule2 and so
        /// on). Each value has five comma-separated fields.
        /// </summary>
        private const string DP_RULE = "DP_Rule";
        /// <summary>
        /// SurvivabilityMode is read in INIDetails, not Advanced. It only counts when
        /// GlobalVariables.Survivability_Enable is already true.
        /// </summary>
        private const string MLC_SURVIVABILITY_MODE = "SurvivabilityMode";
        /// <summary>
        /// ServerSystem values are appended to GlobalVariables.server from slot 1 upward, because
        /// slot 0 belongs to the Domain key.
        /// </summary>
        private const string SERVER_1 = "ServerSystem1";
        private const string SERVER_2 = "ServerSystem2";
        private const string SERVER_3 = "ServerSystem3";
        private const string SERVER_4 = "ServerSystem4";
        /// <summary>
        /// ProxySystem values fill GlobalVariables.proxy from slot 1. Slot 0 comes from the Proxy
        /// key or its server fallback.
        /// </summary>
        private const string PROXY_1 = "ProxySystem1";
        private const string PROXY_2 = "ProxySystem2";
        private const string PROXY_3 = "ProxySystem3";
        private const string PROXY_4 = "ProxySystem4";

        /// <summary>
        /// USNDomainSystem values fill GlobalVariables.UsnDomain from slot 1 and also touch the
        /// proxy and transport slots at the same index.
        /// </summary>
        private const string USNDOMAIN_1 = "USNDomainSystem1";
        private const string USNDOMAIN_2 = "USNDomainSystem2";
        private const string USNDOMAIN_3 = "USNDomainSystem3";
        private const string USNDOMAIN_4 = "USNDomainSystem4";

        /// <summary>
        /// TransportSystem values fill GlobalVariables.transport from slot 1, but only while
        /// survivability is enabled.
        /// </summary>
        private const string TRANSPORT_1 = "TransportSystem1";
        private const string TRANSPORT_2 = "TransportSystem2";
        private const string TRANSPORT_3 = "TransportSystem3";
        private const string TRANSPORT_4 = "TransportSystem4";

        #endregion

        /// <summary>
        /// Only records the path; the file is not opened until ParseFileContent runs.
        /// </summary>
        public INIParsingManager(string FilePath)
        {
            this.filePath = FilePath;
        }

        /// <summary>
        /// To Parse the INI file data into Account object
        /// </summary>
        /// <param name="Account">Account object</param>
        public bool ParseFileContent(Account Account)
        {
            // Starts true and is only ever set to false, by a rejected value or by the outer
            // catch. The result therefore reports that no checked value was rejected and nothing
            // threw, not that anything was applied; a file with no sections returns true.
            bool isParsingSuccess = true;

            // Everything from the global resets onward runs inside this try. An exception from
            // file access, Convert.ToInt32 or the dial plan calls stops the walk mid-file and is
            // logged, and the method returns false. Whatever was already written to Account, the
            // globals and the dial plan stays in place.
            try
            {
                // These globals are rebuilt on every parse, so emergency numbers, emergency keys
                // and the server, proxy, domain and transport tables never mix with values from
                // the previous file.
                GlobalVariables.emergencyCallList = string.Empty;
                // Index slots start null. The emergency index keys fill the first null or empty
                // slot, so a fresh array makes their positions depend only on this file.
                GlobalVariables.EmergencyPKeyIndex = new string[BizRTC.LocationPkeymaxCount];//this method assures that the values are emptied out
                // Labels default to Unknown, so a slot without an accepted label key still has
                // text. The array has six entries, matching the six label keys.
                GlobalVariables.EmergencyPKeyLabel = new string[] { "Unknown", "Unknown", "Unknown", "Unknown", "Unknown", "Unknown" };//this method assures that the values are emptied out

                // Slot 0 takes the primary value from INIDetails; slots 1 to BizRTC.maxCount - 1
                // take survivability values in file order.
                GlobalVariables.server = new string[BizRTC.maxCount];//Multiple instance
                GlobalVariables.proxy = new string[BizRTC.maxCount];//Multiple instance
                // UsnDomain slot 0 comes from the USNDomain key in Advanced, and the transport
                // slot 0 from SipTransport.
                GlobalVariables.UsnDomain = new string[BizRTC.maxCount];
                GlobalVariables.transport = new string[BizRTC.maxCount];
                // A new parser is made for each call, so the configuration set below applies only
                // to this read.
                IniParser.FileIniDataParser iniParser = new IniParser.FileIniDataParser();
                IniData data = null;

                //An INI file may end with an empty '[]' section, which the INI parser cannot handle,
                //so that empty section is removed from the file before it is parsed

                string fileContent = File.ReadAllText(filePath);
                // Every "[]" in the text is replaced by a space, including any inside a key value.
                // The cleaned text is written back to the same file before parsing, because the
                // parser reads from the path, not from this string.
                if (fileContent.Contains("[]"))
                {
                    Logger.Log(LogLevel.Debug, "Empty section received in INI file", this.GetType().Name, "ParseFileContent", 246);
                    fileContent = fileContent.Replace("[]", " ");
                    // The rewrite is permanent: the file on disk keeps the change after the call,
                    // whatever the parse result.
                    File.WriteAllText(filePath, fileContent);
                }
                try
                {
                    // A file the parser cannot read returns false at once, before any account
                    // value is set.
                    // Relaxed read: duplicate keys and sections do not stop the parse.
                    iniParser.Parser.Configuration.AllowDuplicateKeys = true;
                    iniParser.Parser.Configuration.AllowDuplicateSections = true;
                    // The path is trimmed only here. Any failure in reading or parsing lands in
                    // the inner catch below.
                    data = iniParser.ReadFile(filePath.Trim());
                }
                catch (Exception ex)
                {
                    Logger.Log(LogLevel.Debug, "Unknown INI file formate, cannot parse the value " + ex.ToString(), this.GetType().Name, "ParseFileContent", 256);
                    // Returning here skips the outer result log line. The global arrays reset
                    // above stay empty, and Account is unchanged.
                    return false;
                }
                // A null result or a file without sections skips all handling, and the method
                // returns true.
                if (data != null && data.Sections.Count > 0)
                {
                    //Loop through all the sections
                    foreach (SectionData section in data.Sections)
                    {
                        #region INIDetails section

                        // INIDetails holds identity and server keys. This branch and those below
                        // form one if/else chain, so each section goes to at most one branch.
                        if (section.SectionName == SECTION_NAME_INI_DETAILS)
                        {
                            //Loop through key values pairs
                            foreach (KeyData setting in section.Keys)
                            {
                                // Empty values are skipped without failing the parse, so a blank
                                // key leaves its Account field as it was. For the same reason the
                                // null and empty tests inside some cases below are already met,
                                // and only a whitespace-only value reaches their else branch.
                                if (!string.IsNullOrEmpty(setting.Value))//Null condition check
                                {
                                    #region Display Name

                                    switch (setting.KeyName)
                                    {
                                        #region DISPLAY_NAME Case

                                        case DISPLAY_NAME:
                                            // Display name, SIP user name, auth name, UC user
                                            // name, TURN user and recording user all use
                                            // isValidDisplayName as their check.
                                            bool isValidDisplayName = INIValidator.isValidDisplayName(setting.Value);
                                            if (isValidDisplayName == true)
                                            {
                                                Account.DisplayName = setting.Value;
                                            }
                                            else
                                            {
                                                isParsingSuccess = false;
                                                Logger.Log(LogLevel.Debug, "Bad DisplayName: " + setting.Value, this.GetType().Name, "ParseFileContent", 280);
                                            }
                                            break;

                                        #endregion

                                        #region PASSWORD Case

                                        case PASSWORD:
                                            if (setting.Value != null && setting.Value != String.Empty && setting.Value.Trim().Length > 0)
                                            {
                                                // Stored exactly as written, including any
                                                // surrounding spaces.
                                                Account.Password = setting.Value;
                                            }
                                            else
                                            {
                                                isParsingSuccess = false;
                                                Logger.Log(LogLevel.Debug, "Bad Password", this.GetType().Name, "ParseFileContent", 291);
                                            }
                                            break;

                                        #endregion

                                        #region PROXY Case

                                        case PROXY:
                                            string proxy = BizRTC.EMPTY_STRING;//This local variable is just to make the code readable, otherwise the IF condition operations will make this line very long.
                                            proxy = setting.Value;
                                            // Proxy and server values share the isValidProxy rule.
                                            if (INIValidator.isValidProxy(proxy))
                                            {
                                                // IsProxy is set as soon as the value is accepted,
                                                // before the port is settled.
                                                Account.IsProxy = true;
                                                // The port is settled in order: a port already in
                                                // the value wins, then a valid Port key from this
                                                // section, then BizRTC.DEFAULT_PORT. With Proxy=prx
                                                // and Port=5080, Account.Proxy becomes prx:5080;
                                                // with Proxy=prx:5070, Port is ignored.
                                                if (isContainPort(proxy) == true)
                                                {
                                                    Account.Proxy = proxy;
                                                }
                                                else if (!String.IsNullOrEmpty(section.Keys[SIP_PORT]) && INIValidator.isValidPort(section.Keys[SIP_PORT]))
                                                {
                                                    Account.Proxy = setting.Value + BizRTC.COLON.ToString() + section.Keys[SIP_PORT];
                                                }
                                                else
                                                {
                                                    // Reached when Port is missing or empty or is
                                                    // rejected by isValidPort.
                                                    Account.Proxy = setting.Value + BizRTC.COLON.ToString() + BizRTC.DEFAULT_PORT;
                                                }

                                            }
                                            else
                                            {
                                                isParsingSuccess = false;
                                                Logger.Log(LogLevel.Debug, "bad proxy", this.GetType().Name, "ParseFileContent", 317);
                                                // InvalidMessage is shared state. It is overwritten
                                                // by the next rejected proxy or server and is not
                                                // cleared by this method.
                                                GlobalVariables.InvalidMessage = "Invalid SIP Proxy in INI";
                                            }
                                            Logger.Log(LogLevel.Debug, "sip proxy" + Account.Proxy, "", "ParseFileContent", 348);
                                            Logger.Log(LogLevel.Debug, "sip server" + Account.Server, "", "ParseFileContent", 349);
                                            // proxy[0] is derived after the check from whatever
                                            // Account holds at this moment. It takes a non-empty
                                            // Account.Proxy, possibly left from before this parse
                                            // if the new value was rejected, and otherwise
                                            // Account.Server as it stands. A Domain key later in
                                            // the section changes server[0] but does not revisit
                                            // proxy[0].
                                            if (Account.Proxy != null && Account.Proxy != String.Empty)
                                            {
                                                GlobalVariables.proxy[0] = Account.Proxy;
                                            }
                                            else if (Account.Server.Contains(':'))
                                            {
                                                GlobalVariables.proxy[0] = Account.Server;
                                            }
                                            else
                                            {
                                                // Otherwise the default port is appended: a server
                                                // of srv gives srv, a colon, then
                                                // BizRTC.DEFAULT_PORT.
                                                GlobalVariables.proxy[0] = Account.Server +BizRTC.COLON.ToString()+  BizRTC.DEFAULT_PORT;
                                            }
                                            Logger.Log(LogLevel.Debug, ("proxy" + GlobalVariables.proxy[0]), "", "ParseFileContent", 360);
                                            break;

                                        #endregion

                                        #region SIP_USERNAME Case

                                        case SIP_USERNAME:
                                            bool isValidUsername = INIValidator.isValidDisplayName(setting.Value);
                                            if (isValidUsername == true)
                                            {
                                                Account.Username = setting.Value;
                                            }
                                            else
                                            {
                                                isParsingSuccess = false;
                                                Logger.Log(LogLevel.Debug, "Bad Username", this.GetType().Name, "ParseFileContent", 372);
                                            }
                                            break;

                                        #endregion

                                        #region SIP_AUTH_NAME Case

                                        case SIP_AUTH_NAME:
                                            bool isValidAuthName = INIValidator.isValidDisplayName(setting.Value);
                                            if (isValidAuthName == true)
                                            {
                                                Account.AuthName = setting.Value;
                                            }
                                            else
                                            {
                                                isParsingSuccess = false;
                                                Logger.Log(LogLevel.Debug, "Bad SIP Auth Name", this.GetType().Name, "ParseFileContent", 383);
                                            }
                                            break;

                                        #endregion

                                        #region SIP_SERVER Case

                                        case SIP_SERVER:
                                            // Domain uses the same isValidProxy check as the proxy
                                            // keys.
                                            if (INIValidator.isValidProxy(setting.Value))
                                            {
                                                Account.Server = setting.Value;
                                            }
                                            else
                                            {
                                                isParsingSuccess = false;
                                                Logger.Log(LogLevel.Debug, "Bad SIP Server", this.GetType().Name, "ParseFileContent", 394);
                                                GlobalVariables.InvalidMessage = "Invalid SIP Server in INI";
                                            }
                                            // server[0] is copied from Account.Server even when
                                            // this value was rejected, so a previously stored
                                            // server stays primary in that case.
                                            if (Account.Server != null && Account.Server != String.Empty)
                                            {
                                                GlobalVariables.server[0] = Account.Server;
                                            }
                                            Logger.Log(LogLevel.Debug, "server[0]" + GlobalVariables.server[0], "", "ParseFileContent", 400);
                                            break;

                                        #endregion

                                        #region SIP_UC_SERVER Case

                                        case SIP_UC_SERVER:
                                            if (INIValidator.isValidProxy(setting.Value))
                                            {
                                                // Trimmed before storing; IsUCServer marks that a UC
                                                // server is configured.
                                                Account.UCServer = setting.Value.Trim();
                                                Account.IsUCServer = true;
                                            }
                                            else
                                            {
                                                isParsingSuccess = false;
                                                Logger.Log(LogLevel.Debug, "Bad UC server", this.GetType().Name, "ParseFileContent", 418);
                                            }
                                            break;

                                        #endregion

                                        #region SIP_UC_USERNAME Case

                                        case SIP_UC_USERNAME:
                                            // The check runs on the trimmed value, but the
                                            // untrimmed value is stored.
                                            bool isvalidUCusername = INIValidator.isValidDisplayName(setting.Value.Trim());
                                            if (isvalidUCusername == true)
                                            {
                                                Account.UCUsername = setting.Value;
                                            }
                                            else
                                            {
                                                isParsingSuccess = false;
                                                Logger.Log(LogLevel.Debug, "Bad UC Username: " + setting.Value, this.GetType().Name, "ParseFileContent", 430);
                                            }
                                            break;

                                        #endregion

                                        #region SIP_UC_PASSWORD Case

                                        case SIP_UC_PASSWORD:
                                            if (setting.Value != null && setting.Value != String.Empty && setting.Value.Trim().Length > 0)
                                            {
                                                // Unlike Password, the UC password is stored
                                                // trimmed.
                                                Account.UCPassword = setting.Value.Trim();
                                            }
                                            else
                                            {
                                                isParsingSuccess = false;
                                                Logger.Log(LogLevel.Debug, "Bad UC Password", this.GetType().Name, "ParseFileContent", 441);
                                            }
                                            break;

                                        case MLC_SURVIVABILITY_MODE:
                                            // Only the exact string "1" turns the mode on, and
                                            // only when survivability is enabled globally. Every
                                            // other value, "true" included, sets it false without
                                            // failing the parse.
                                            if (setting.Value == "1" && GlobalVariables.Survivability_Enable)
                                            {
                                                Account.IsSurvivabilityMode = true;
                                            }
                                            else
                                            {
                                                Account.IsSurvivabilityMode = false;
                                            }
                                            Logger.Log(LogLevel.Debug, "INI parsing Survivability Mode::" + Account.IsSurvivabilityMode.ToString(), "", "ParseFileContent", 453);
                                            break;

                                            #endregion
                                    }

                                    #endregion
                                }
                            }
                        }

                        #endregion

                        #region Dialplan section

                        else if (section.SectionName == SECTION_NAME_DIALPLAN)
                        {
                            #region Logic

                            // Loads the account's existing dial plan object so it can be renamed,
                            // emptied and refilled from this section.
                            DialPlan dp = DialPlanViewModel.GetDialPlan((int)Account.AccountId);
                            
                            // The plan is renamed Custom whenever a DialPlan section is present,
                            // even if the section holds no keys.
                            dp.DialPlanName = "Custom";
                            #region Clear Rules

                            if (dp.DialPlanRules != null)
                            {
                                dp.DialPlanRules.Clear();//Clears all Method as MLC Requirement Dialplan Overwrite.
                            }
                            
                            #endregion

                            // AddDialPlan runs with the emptied plan before any rule is added. Its
                            // returned id is used only for blank exception rules, while the other
                            // rules take dp.DialPlanID.
                            int dpID = DialPlanViewModel.AddDialPlan(dp);

                            // Number of the next DP_Rule key to accept. It only advances when that
                            // exact key is met.
                            int iDpNo = 1;
                            //Get Exceptions And Rules
                            foreach (KeyData dialPlanKey in section.Keys)
                            {
                                #region KeyName is Exceptions

                                // Exception keys are handled wherever they appear, independent of
                                // the rule counter.
                                if (dialPlanKey.KeyName == DP_EXCEPTION)
                                {
                                    if (dialPlanKey.Value != "")
                                    {
                                        // The value must split into exactly two fields. With
                                        // 1,1800xxx the rule gets EnableRule 1, Pattern 1800xxx
                                        // and Type 0. A pattern holding a comma makes three
                                        // fields, and the key is dropped without failing the
                                        // parse.
                                        string[] rule = dialPlanKey.Value.Split(',');
                                        if (2 == rule.Length)
                                        {
                                            DialPlanRule newObj = new DialPlanRule();
                                            newObj.DialPlanRuleName = "Exception";
                                            newObj.DialPlanID = (int)dp.DialPlanID;
                                            // "pattren":"1800xxx",
                                            if (rule[1] == null)
                                            {
                                                rule[1] = BizRTC.EMPTY_STRING;
                                            }
                                            newObj.Pattern = rule[1];
                                            newObj.Type = 0;
                                            // "rule enable":"0",
                                            if (rule[0] == null)
                                            {
                                                rule[0] = BizRTC.EMPTY_STRING;
                                            }
                                            // Convert.ToInt32 throws on a non-numeric or empty
                                            // enable field. That jumps to the outer catch and ends
                                            // the whole parse with false.
                                            newObj.EnableRule = Convert.ToInt32(rule[0]);

                                            dp.DialPlanRules.Add(newObj);
                                        }
                                    }
                                    else
                                    {
                                        // An empty DP_Exception value still adds a disabled
                                        // placeholder rule with an empty pattern and prefix and
                                        // Type 3.
                                        DialPlanRule newObj = new DialPlanRule();
                                        newObj.DialPlanID = dpID;
                                        newObj.DialPlanRuleName = "Exception";
                                        newObj.EnableRule = 0;
                                        newObj.Pattern = string.Empty;
                                        newObj.Type = 3;
                                        newObj.Prefix = string.Empty;

                                        dp.DialPlanRules.Add(newObj);
                                    }
                                }

                                #endregion

                                #region KeyName Dialplan rule is DP_RULE and increments

                                // Rule keys must come in numeric order with no gaps. With DP_Rule1
                                // then DP_Rule3, the counter waits at 2, so DP_Rule3 and every
                                // later rule key are ignored; a DP_Rule2 placed before DP_Rule1 is
                                // ignored too.
                                if (dialPlanKey.KeyName == DP_RULE + iDpNo)
                                {
                                    // The five fields are, in order, name, enable, type, pattern
                                    // and prefix. Long Distance,1,1,1800xxx, splits into five with
                                    // an empty last field, giving Name Long Distance, EnableRule
                                    // 1, Type 1, Pattern 1800xxx and an empty Prefix. Any other
                                    // field count drops the rule without failing the parse.
                                    string[] rule = dialPlanKey.Value.Split(',');
                                    //  "name":"Long Distance",
                                    // "rule enable":"0",
                                    //    "type":"1",
                                    // "pattren":"1800xxx",
                                    // "Prefix":""
                                    if (5 == rule.Length)
                                    {
                                        DialPlanRule newObj = new DialPlanRule();
                                        newObj.DialPlanID = (int)dp.DialPlanID;
                                        if (rule[0] == null)
                                        {
                                            rule[0] = BizRTC.EMPTY_STRING;
                                        }
                                        newObj.DialPlanRuleName = rule[0];

                                        // "pattren":"1800xxx",
                                        if (rule[3] == null)
                                        {
                                            rule[3] = BizRTC.EMPTY_STRING;
                                        }
                                        newObj.Pattern = rule[3];
                                        // "type":"1",
                                        if (rule[2] != null)
                                        {
                                            // Type and enable go through Convert.ToInt32, so a
                                            // non-numeric or empty field throws into the outer
                                            // catch.
                                            newObj.Type = Convert.ToInt32(rule[2]);
                                        }
                                        // "rule enable":"0",
                                        if (rule[1] != null)
                                        {
                                            newObj.EnableRule = Convert.ToInt32(rule[1]);
                                        }
                                        //"Prefix":""
                                        if (rule[4] == null)
                                        {
                                            rule[4] = BizRTC.EMPTY_STRING;
                                        }
                                        newObj.Prefix = rule[4];
                                        dp.DialPlanRules.Add(newObj);
                                    }
                                    // The counter advances even when the field count is wrong, so
                                    // a malformed rule does not block the numbers after it.
                                    iDpNo++;
                                }

                                #endregion
                            }

                            // The rebuilt plan is saved once, after all keys of the section are
                            // read.
                            DialPlanViewModel.SaveDialPlan(dp);

                            #endregion
                        }

                        #endregion

                        #region Advanced Section

                        else if (section.SectionName == SECTION_NAME_ADVANCED)
                        {
                            #region Logic

                            foreach (KeyData setting in section.Keys)
                            {
                                // As in INIDetails, an empty value is skipped without failing the
                                // parse.
                                if (!String.IsNullOrEmpty(setting.Value)) //Null condition check
                                {
                                    switch (setting.KeyName)
                                    {
                                        #region Case CODEC

                                        case CODEC:
                                            if (setting.Value != null && setting.Value != String.Empty)
                                            {
                                                // For a single code, the array keeps three slots:
                                                // the code in slot 0 and nulls after it. A comma
                                                // list replaces it with the split result, of any
                                                // length. Split entries are not trimmed, so a code
                                                // written with a space around it is not matched.
                                                string[] codec = new string[3];
                                                if (setting.Value.Contains(","))
                                                {
                                                    codec = setting.Value.Split(',');
                                                }
                                                else
                                                {
                                                    codec[0] = setting.Value.Trim();
                                                }
                                                Logger.Log(LogLevel.Debug, "Codec::" + codec, this.GetType().Name, "ParseFileContent", 584);

                                                string strCodec = null;
                                                string strCodecVal = null;

                                                if (codec.Count() > 0)//Some kind of collection check
                                                {
                                                    #region For loop

                                                    // Builds two strings in list order, joined with q.
                                                    // strCodec holds an id for each recognised code (18
                                                    // gives 0, 0 gives 1, 8 gives 2), and strCodecVal
                                                    // holds a 1 for each. Unrecognised codes add
                                                    // nothing. With 8,18 the loop gives strCodec 2q0 and
                                                    // strCodecVal 1q1.
                                                    for (int i = 0; i < codec.Count(); i++)//Some kind of collection check
                                                    {
                                                        // strCodec stays null until the first recognised
                                                        // code, which starts both strings without a leading
                                                        // q; later codes are appended after a q.
                                                        if (strCodec == null)
                                                        {
                                                            #region IF condition

                                                            //Codec Control for sipXecs v9.2 required 
                                                            if (codec[i] == "18")
                                                            {
                                                                strCodec = "0";
                                                                strCodecVal = "1";
                                                            }
                                                            if (codec[i] == "0")
                                                            {
                                                                strCodec = "1";
                                                                strCodecVal = "1";
                                                            }
                                                            if (codec[i] == "8")
                                                            {
                                                                strCodec = "2";
                                                                strCodecVal = "1";
                                                            }

                                                            #endregion
                                                        }
                                                        else
                                                        {
                                                            #region Else condition

                                                            // A code listed twice is appended twice, so 18,18
                                                            // yields 0q0 before the missing codes are added.
                                                            if (codec[i] == "18")
                                                            {
                                                                strCodec += "q0";
                                                                strCodecVal += "q1";
                                                            }
                                                            if (codec[i] == "0")
                                                            {
                                                                strCodec += "q1";
                                                                strCodecVal += "q1";
                                                            }
                                                            if (codec[i] == "8")
                                                            {
                                                                strCodec += "q2";
                                                                strCodecVal += "q1";
                                                            }

                                                            #endregion
                                                        }
                                                    }

                                                    #endregion
                                                    Logger.Log(LogLevel.Debug, "Codec::" + strCodecVal, this.GetType().Name, "ParseFileContent", 631);

                                                    //Codec Control for sipXecs v9.2 required 
                                                    if (!codec.Contains("18"))
                                                    {
                                                        strCodec += "q0";
                                                        strCodecVal += "q0";
                                                    }
                                                    //Codec Control for sipXecs v9.2 required 
                                                    if (!codec.Contains("0"))
                                                    {
                                                        strCodec += "q1";
                                                        strCodecVal += "q0";
                                                    }
                                                    //Codec Control for sipXecs v9.2 required
                                                    if (!codec.Contains("8"))
                                                    {
                                                        strCodec += "q2";
                                                        strCodecVal += "q0";
                                                    }

                                                    if(strCodec != null)
                                                    {
                                                        // Trim removes only whitespace; the q separators
                                                        // stay.
                                                        Account.WiFiCodec = strCodec.Trim();
                                                        Account.WiFiCodecValues = strCodecVal.Trim();
                                                    }

                                                    Logger.Log(LogLevel.Debug, "Codec::" + Account.WiFiCodec, this.GetType().Name, "ParseFileContent", 655);
                                                }
                                                else
                                                {
                                                    isParsingSuccess = false;
                                                    Logger.Log(LogLevel.Info, "No valid codec", this.GetType().Name, "ParseFileContent", 660);
                                                }
                                            }
                                            else
                                            {
                                                isParsingSuccess = false;
                                                Logger.Log(LogLevel.Debug, "No valid codec", this.GetType().Name, "ParseFileContent", 666);
                                            }
                                            break;

                                        #endregion

                                        #region Case PTIME

                                        case PTIME:
                                            string ptime = setting.Value;
                                            // Ptime has no range check; whatever isNumeric accepts
                                            // is converted.
                                            if (INIValidator.isNumeric(ptime))
                                            {
                                                Account.RTPPacketization = Convert.ToInt32(ptime);
                                            }
                                            else
                                            {
                                                isParsingSuccess = false;
                                                Logger.Log(LogLevel.Debug, "Bad Ptime", this.GetType().Name, "ParseFileContent", 679);
                                            }
                                            break;

                                        #endregion

                                        #region Case SOFTWARE_AEC

                                        case SOFTWARE_AEC: // Software AEC = (0-NO, 1-YES)

                                            string softwareAEC = setting.Value;
                                            // Only "0" and "1" change IsSoftaec. Any other value
                                            // isBool accepts leaves it as it was, and a value
                                            // isBool rejects fails the parse.
                                            if (INIValidator.isBool(softwareAEC))
                                            {
                                                if (softwareAEC == "0")
                                                {
                                                    Account.IsSoftaec = false;
                                                }
                                                else if (softwareAEC == "1")
                                                {
                                                    Account.IsSoftaec = true;
                                                }
                                            }
                                            else
                                            {
                                                isParsingSuccess = false;
                                                Logger.Log(LogLevel.Debug, "Bad Software AEC", this.GetType().Name, "ParseFileContent", 702);
                                            }
                                            break;

                                        #endregion

                                        #region Case ECHO_TAIL_LENGTH

                                        case ECHO_TAIL_LENGTH:
                                            string echoTailLength = setting.Value;
                                            if (INIValidator.isNumeric(echoTailLength))
                                            {
                                                int length = Convert.ToInt32(echoTailLength);
                                                // The range is inclusive: 0 and 1000 are accepted,
                                                // while 1001 fails the parse and leaves
                                                // EchoTailLength unchanged.
                                                if (length >= 0 && length <= 1000)
                                                {
                                                    Account.EchoTailLength = length;
                                                }
                                                else
                                                {
                                                    Logger.Log(LogLevel.Debug, "Bad Echo tail length ,length not in range", this.GetType().Name, "ParseFileContent", 716);
                                                    isParsingSuccess = false;
                                                }
                                            }
                                            else
                                            {
                                                Logger.Log(LogLevel.Debug, "Bad Echo tail length ", this.GetType().Name, "ParseFileContent", 722);
                                                isParsingSuccess = false;
                                            }
                                            break;

                                        #endregion

                                        #region Case TRANSPORT

                                        case TRANSPORT: // Transport = (0-UDP, 1-TCP)
                                            if (INIValidator.isNumeric(setting.Value))
                                            {
                                                int transport = Convert.ToInt32(setting.Value);
                                                // The bounds 0 and 2 are passed to Utils.IsInRange.
                                                // An out-of-range number fails the parse and keeps
                                                // the previous SIPTransport.
                                                if (Utils.IsInRange(transport, 0, 2))
                                                {
                                                    Account.SIPTransport = transport;
                                                    Logger.Log(LogLevel.Debug, "Transport :" + Account.SIPTransport, "", "ParseFileContent", 735);
                                                }
                                                else
                                                {
                                                    Logger.Log(LogLevel.Debug, "Bad Transport, Not in Rage", this.GetType().Name, "ParseFileContent", 739);
                                                    isParsingSuccess = false;
                                                }
                                            }
                                            else
                                            {
                                                Logger.Log(LogLevel.Debug, "Bad Transport", this.GetType().Name, "ParseFileContent", 746);
                                                isParsingSuccess = false;
                                            }

                                            // transport[0] is written whether or not the value was
                                            // accepted, mirroring Account.SIPTransport as it now
                                            // stands.
                                            GlobalVariables.transport[0] = Account.SIPTransport.ToString();
                                            break;

                                        #endregion

                                        #region Case ENABLE_DNS

                                        case ENABLE_DNS: // Enable DNS SRV = (0-NO, 1-YES)
                                            Logger.Log(LogLevel.Debug, "Enable dns :" + setting.Value, "", "ParseFileContent", 760);
                                            string enableDNS = setting.Value;
                                            if (INIValidator.isBool(enableDNS))
                                            {
                                                // Any isBool-accepted value other than "1" turns DNS
                                                // SRV off, unlike Software AEC, which leaves its
                                                // field alone for such values.
                                                if (enableDNS == "1")
                                                {
                                                    Account.IsDNS = true;
                                                }
                                                else
                                                {
                                                    Account.IsDNS = false;
                                                }
                                            }
                                            else
                                            {
                                                Logger.Log(LogLevel.Debug, "Bad Enable DNS", this.GetType().Name, "ParseFileContent", 771);
                                                isParsingSuccess = false;
                                            }
                                            break;

                                        #endregion

                                        #region Case DNS_SERVER

                                        case DNS_SERVER:
                                            // Trimmed before the check, so the stored server has
                                            // no surrounding spaces.
                                            string dnsServer = setting.Value.Trim();
                                            if (INIValidator.isValidProxy(dnsServer))
                                            {
                                                Account.DNSServer = dnsServer;
                                            }
                                            else
                                            {
                                                Logger.Log(LogLevel.Debug, "Bad DNS server", this.GetType().Name, "ParseFileContent", 787);
                                                isParsingSuccess = false;
                                            }
                                            break;

                                        #endregion

                                        #region Case REGISTER_ROUTE

                                        case REGISTER_ROUTE: // Register Route = (0-UDP, 1-Configured Proxy, 2-Configured Registar, 3-Others)
                                            if (INIValidator.isNumeric(setting.Value))
                                            {
                                                int registerRoute = Convert.ToInt32(setting.Value);
                                                if (Utils.IsInRange(registerRoute, 0, 3))
                                                {
                                                    Account.RegisterRoute = registerRoute;
                                                }
                                                else
                                                {
                                                    Logger.Log(LogLevel.Debug, "Bad Register Route, Not in Rage", this.GetType().Name, "ParseFileContent", 805);
                                                    isParsingSuccess = false;
                                                }
                                            }
                                            else
                                            {
                                                Logger.Log(LogLevel.Debug, "Bad Register Route", this.GetType().Name, "ParseFileContent", 811);
                                                isParsingSuccess = false;
                                            }
                                            break;

                                        #endregion

                                        #region Case WIFI_KEEP_ALIVE_DURATION

                                        case WIFI_KEEP_ALIVE_DURATION:
                                            string wifiKeepAliveDuration = setting.Value;
                                            if (INIValidator.isNumeric(wifiKeepAliveDuration))
                                            {
                                                int duration = Convert.ToInt32(wifiKeepAliveDuration);
                                                // Same inclusive 0 to 1000 range as the echo tail
                                                // length. The cellular keep-alive case below repeats
                                                // this logic for its own field.
                                                if (duration >= 0 && duration <= 1000)
                                                {
                                                    Account.KeepAliveDurationWiFi = duration;
                                                }
                                                else
                                                {
                                                    Logger.Log(LogLevel.Debug, "Bad WIFI Keep Alive Duration Not in Range",this.GetType().Name, "ParseFileContent", 826);
                                                    isParsingSuccess = false;
                                                }
                                            }
                                            else
                                            {
                                                Logger.Log(LogLevel.Debug, "Bad WIFI Keep Alive Duration", this.GetType().Name, "ParseFileContent", 832);
                                                isParsingSuccess = false;
                                            }
                                            break;

                                        #endregion

                                        #region Case CELL_DATA_KEEP_ALIVE_DURATION

                                        case CELL_DATA_KEEP_ALIVE_DURATION:
                                            string cellDataKeepAliveDuration = setting.Value;
                                            if (INIValidator.isNumeric(cellDataKeepAliveDuration))
                                            {
                                                int duration = Convert.ToInt32(cellDataKeepAliveDuration);
                                                if (duration >= 0 && duration <= 1000)
                                                {
                                                    Account.KeepAliveDurationCellData = duration;
                                                }
                                                else
                                                {
                                                    Logger.Log(LogLevel.Debug, "Bad Cell Data Keep Alive Duration Not in Range", this.GetType().Name, "ParseFileContent", 847);
                                                    isParsingSuccess = false;
                                                }
                                            }
                                            else
                                            {
                                                Logger.Log(LogLevel.Debug, "Bad Cell Data Keep Alive Duration", this.GetType().Name, "ParseFileContent", 853);
                                                isParsingSuccess = false;
                                            }
                                            break;
                                        #endregion

                                        #region Case TURN_ENABLE

                                        case TURN_ENABLE: // Turn Enable = (0-NO, 1-YES)
                                            Logger.Log(LogLevel.Debug, "Turn Enable :" + setting.Value, "", "ParseFileContent", 861);
                                            string turnEnable = setting.Value;
                                            if (INIValidator.isBool(turnEnable))
                                            {
                                                // "0" and "1" are the only values that change
                                                // Account.EnableICE; another value isBool accepts
                                                // leaves it as it was.
                                                if (turnEnable == "0")
                                                {
                                                    Account.EnableICE = false;
                                                }
                                                else if (turnEnable == "1")
                                                {
                                                    Account.EnableICE = true;
                                                }
                                            }
                                            else
                                            {
                                                Logger.Log(LogLevel.Debug, "Bad Turn Enable", this.GetType().Name, "ParseFileContent", 876);
                                                isParsingSuccess = false;
                                            }
                                            break;

                                        #endregion

                                        #region Case TURN_SERVER

                                        case TURN_SERVER:
                                            if (INIValidator.isValidProxy(setting.Value))
                                            {
                                                // The TURN server value is stored trimmed in
                                                // Account.StunServer.
                                                Account.StunServer = setting.Value.Trim();
                                            }
                                            else
                                            {
                                                Logger.Log(LogLevel.Debug, "Bad Turn server", this.GetType().Name, "ParseFileContent", 890);
                                                isParsingSuccess = false;
                                            }
                                            break;

                                        #endregion

                                        #region  Case TURN_USER

                                        case TURN_USER:
                                            Logger.Log(LogLevel.Debug, "Turn user:" + setting.Value, "", "ParseFileContent", 898);
                                            if (INIValidator.isValidDisplayName(setting.Value))
                                            {
                                                // Stored untrimmed after the display-name check.
                                                Account.TurnUser = setting.Value;
                                            }
                                            else
                                            {
                                                Logger.Log(LogLevel.Debug, "Bad Turn User", this.GetType().Name, "ParseFileContent", 903);
                                                isParsingSuccess = false;
                                            }
                                            break;

                                        #endregion

                                        #region Case TURN_PASSWORD

                                        case TURN_PASSWORD:
                                            if (setting.Value != null && setting.Value != String.Empty && setting.Value.Trim().Length > 0)
                                            {
                                                // Stored untrimmed, like Password; a whitespace-only
                                                // value fails the parse.
                                                Account.TurnPassword = setting.Value;
                                            }
                                            else
                                            {
                                                Logger.Log(LogLevel.Debug, "Bad Turn Password", this.GetType().Name, "ParseFileContent", 913);
                                                isParsingSuccess = false;
                                            }
                                            break;

                                        #endregion

                                        #region Case PORT_FORWARD

                                        case PORT_FORWARD:
                                            Logger.Log(LogLevel.Debug, "Port Forward Enable :" + setting.Value + "Account.IsRemoteAccess" + Account.IsRemoteAccess.ToString(), "", "ParseFileContent", 919);
                                            // The remote access flags are read from Account as
                                            // they stand when the key is reached. Without either
                                            // flag, PortForward is forced false even for "1". With
                                            // one of them, "1" turns it on and "0" turns it off.
                                            if (Account.IsRemoteAccess == true || Account.IsSecuredRemoteAccess == true)
                                            {
                                                if (INIValidator.isBool(setting.Value))
                                                {
                                                    if (setting.Value == "0")
                                                    {
                                                        Account.PortForward = false;
                                                    }
                                                    else if (setting.Value == "1")
                                                    {
                                                        Account.PortForward = true;
                                                    }
                                                }
                                                else
                                                {
                                                    Account.PortForward = false;
                                                }
                                            }
                                            else
                                            {
                                                Account.PortForward = false;
                                            }

                                            // Validity is judged apart from the flag logic. A
                                            // value isBool rejects fails the parse whether or not
                                            // remote access is set, while an accepted value never
                                            // fails it.
                                            if (INIValidator.isBool(setting.Value))
                                            {

                                            }
                                            else
                                            {
                                                Logger.Log(LogLevel.Debug, "Bad Port Forward", this.GetType().Name, "ParseFileContent", 936);
                                                isParsingSuccess = false;
                                            }
                                            break;

                                        #endregion

                                        #region Case NOTIFICATION_SERVER

                                        case NOTIFICATION_SERVER:
                                            if (INIValidator.isValidProxy(setting.Value))
                                            {
                                                // Stored trimmed after isValidProxy accepts it.
                                                Account.NotificationServer = setting.Value.Trim();
                                            }
                                            else
                                            {
                                                Logger.Log(LogLevel.Debug, "Bad Notification Turn server", this.GetType().Name, "ParseFileContent", 950);
                                                isParsingSuccess = false;
                                            }
                                            break;
                                        #endregion

                                        #region Case VOICE_SERVER_SUBPORT

                                        case VOICE_SERVER_SUBPORT:
                                            if (INIValidator.isValidPort(setting.Value))
                                            {
                                                // isValidPort runs before Convert.ToInt32, so only
                                                // values it accepts are converted.
                                                Account.VoiceServerSubPort = Convert.ToInt32(setting.Value);
                                            }
                                            else
                                            {
                                                Logger.Log(LogLevel.Debug, "Bad Voice server subport", this.GetType().Name, "ParseFileContent", 960);
                                                isParsingSuccess = false;
                                            }
                                            break;
                                        #endregion

                                        #region Case VOICE_SERVER_SIPTRANSPORT

                                        case VOICE_SERVER_SIPTRANSPORT: // Transport = (0-UDP, 1-TCP, 2-TLS)
                                            if (INIValidator.isNumeric(setting.Value))
                                            {
                                                int transport = Convert.ToInt32(setting.Value);
                                                // Same bounds as SipTransport, 0 and 2, but stored
                                                // separately in VoiceServerSIPTransport.
                                                if (Utils.IsInRange(transport, 0, 2))
                                                {
                                                    Account.VoiceServerSIPTransport = transport;
                                                    Logger.Log(LogLevel.Debug, "Voice server Transport :" + Account.VoiceServerSIPTransport, "", "ParseFileContent", 972);
                                                }
                                                else
                                                {
                                                    Logger.Log(LogLevel.Debug, "Bad voice server Transport, Not in Rage", this.GetType().Name, "ParseFileContent", 976);
                                                    isParsingSuccess = false;
                                                }
                                            }
                                            else
                                            {
                                                Logger.Log(LogLevel.Debug, "Bad voice server Transport", this.GetType().Name, "ParseFileContent", 982);
                                                isParsingSuccess = false;
                                            }
                                            break;
                                        #endregion

                                        #region Case USN_DOMAIN

                                        case USN_DOMAIN:
                                            // The USN domain uses its own check, isValidUSNDomain,
                                            // and is stored untrimmed.
                                            if (INIValidator.isValidUSNDomain(setting.Value))
                                            {
                                                Account.USNDomain = setting.Value;
                                            }
                                            else
                                            {
                                                Logger.Log(LogLevel.Debug, "Bad USN Domain Server", this.GetType().Name, "ParseFileContent", 992);
                                                isParsingSuccess = false;
                                            }
                                            // UsnDomain[0] copies Account.USNDomain even when this
                                            // value was rejected, so an earlier stored domain
                                            // stays in slot 0.
                                            if (Account.USNDomain != null && Account.USNDomain != String.Empty)
                                            {
                                                GlobalVariables.UsnDomain[0] = Account.USNDomain;
                                            }
                                            break;
                                        #endregion

                                        #region Case US_PROXY

                                        case US_PROXY: // US Proxy
                                            if (INIValidator.isValidProxy(setting.Value))
                                            {
                                                // Stored untrimmed, unlike most server values in
                                                // this section.
                                                Account.USProxy = setting.Value;
                                            }
                                            else
                                            {
                                                Logger.Log(LogLevel.Debug, "Bad US Proxy", this.GetType().Name, "ParseFileContent", 1006);
                                                isParsingSuccess = false;
                                            }
                                            break;

                                        #endregion

                                        #region Case USN_DEPLOYMENT_TYPE

                                        case USN_DEPLOYMENT_TYPE: // Deployment type = (0-2)
                                            if (INIValidator.isNumeric(setting.Value))
                                            {
                                                int deploymentType = Convert.ToInt32(setting.Value);
                                                // The deployment type must pass Utils.IsInRange with
                                                // the bounds 0 and 2; otherwise the previous value
                                                // stays.
                                                if (Utils.IsInRange(deploymentType, 0, 2))
                                                {
                                                    Account.USNDeploymentType = deploymentType;
                                                    Logger.Log(LogLevel.Debug, "USNDeploymentType :" + Account.USNDeploymentType,"","ParseFileContent",1020);
                                                }
                                                else
                                                {
                                                    isParsingSuccess = false;
                                                    Logger.Log(LogLevel.Debug, "Bad USNDeploymentType, Not in Rage", this.GetType().Name, "ParseFileContent", 1025);
                                                }
                                            }
                                            else
                                            {
                                                Logger.Log(LogLevel.Debug, "Bad USNDeploymentType", this.GetType().Name, "ParseFileContent", 1030);
                                                isParsingSuccess = false;
                                            }
                                            break;
                                        #endregion

                                        #region Case TURN_SERVER_OFFPRIM_IP

                                        case TURN_SERVER_OFFPRIM_IP:
                                            Logger.Log(LogLevel.Debug, "TurnServerOffPrimIP :" + setting.Value, "", "ParseFileContent", 1038);
                                            if (INIValidator.isValidProxy(setting.Value))
                                            {
                                                // Both TURN server IP values are stored untrimmed
                                                // once isValidProxy accepts them.
                                                Account.TurnServerOffPrimIP = setting.Value;
                                            }
                                            else
                                            {
                                                Logger.Log(LogLevel.Debug, "Bad TurnServerOffPrimIP", this.GetType().Name, "ParseFileContent", 1043);
                                                isParsingSuccess = false;
                                            }
                                            break;
                                        #endregion

                                        #region Case TURN_SERVER_ONPRIM_IP

                                        case TURN_SERVER_ONPRIM_IP:
                                            Logger.Log(LogLevel.Debug, "TURN_SERVER_ONPRIM_IP :" + setting.Value, "", "ParseFileContent", 1050);
                                            if (INIValidator.isValidProxy(setting.Value))
                                            {
                                                Account.TurnServerOnPrimIP = setting.Value;
                                            }
                                            else
                                            {
                                                Logger.Log(LogLevel.Debug, "Bad TurnServerOnPrimIP", this.GetType().Name, "ParseFileContent", 1055);
                                                isParsingSuccess = false;
                                            }
                                            break;
                                        #endregion

                                        #region Case SECURED_MEDIA

                                        case SECURED_MEDIA:
                                            Logger.Log(LogLevel.Debug, "Secured Media  Enable :" + setting.Value + "Account.IsSecuredRemoteAccess" + Account.IsSecuredRemoteAccess.ToString(), "", "ParseFileContent", 1062);
                                            // SecuredMedia can only be turned on when
                                            // Account.IsSecuredRemoteAccess is already true. With
                                            // that flag unset, or with a value isBool rejects, it
                                            // is set false.
                                            if (Account.IsSecuredRemoteAccess == true && INIValidator.isBool(setting.Value))
                                            {
                                                if (setting.Value == "0")
                                                {
                                                    Account.SecuredMedia = false;
                                                }
                                                else if (setting.Value == "1")
                                                {
                                                    Account.SecuredMedia = true;
                                                }
                                            }
                                            else
                                            {
                                                Account.SecuredMedia = false;
                                            }
                                            // As with PortForward, the parse fails only for a
                                            // value isBool rejects.
                                            if (INIValidator.isBool(setting.Value))
                                            {

                                            }
                                            else
                                            {
                                                Logger.Log(LogLevel.Debug, "Bad secured media", this.GetType().Name, "ParseFileContent", 1079);
                                                isParsingSuccess = false;
                                            }
                                            break;
                                        #endregion

                                        #region Case DSS_WEB_URL

                                        case DSS_WEB_URL:
                                            // The value is already known to be non-empty here, so
                                            // this key sets the global flag true and stores the
                                            // URL as written. A blank DSSWebURL is skipped and
                                            // leaves both unchanged.
                                            if (setting.Value != null)
                                            {
                                                GlobalVariables.DSS_WEBURL = true;
                                                Account.DSS_WEBURL = setting.Value;
                                            }
                                            else
                                            {
                                                GlobalVariables.DSS_WEBURL = false;
                                                Account.DSS_WEBURL = String.Empty;
                                            }
                                            
                                            break;
                                        #endregion

                                        #region Case PLAY_BACK_BUFFER

                                        case PLAY_BACK_BUFFER:
                                            string playbackBuffer = setting.Value;
                                            if (INIValidator.isNumeric(playbackBuffer))
                                            {
                                                int buffer = Convert.ToInt32(playbackBuffer);
                                                // Playback and capture buffers share the inclusive 0
                                                // to 1000 range.
                                                if (buffer >= 0 && buffer <= 1000)
                                                {
                                                    Account.PlaybackBuffer = buffer;
                                                }
                                                else
                                                {
                                                    isParsingSuccess = false;
                                                    Logger.Log(LogLevel.Debug, "Bad Playback Buffer  not in range", this.GetType().Name, "ParseFileContent", 1107);
                                                }
                                            }
                                            else
                                            {
                                                isParsingSuccess = false;
                                                Logger.Log(LogLevel.Debug, "Bad Playback Buffer ", this.GetType().Name, "ParseFileContent", 1113);
                                            }
                                            break;

                                        #endregion

                                        #region Case CAPTURE_BUFFER

                                        case CAPTURE_BUFFER:
                                            string captureBuffer = setting.Value;
                                            if (INIValidator.isNumeric(captureBuffer))
                                            {
                                                int buffer = Convert.ToInt32(captureBuffer);
                                                if (buffer >= 0 && buffer <= 1000)
                                                {
                                                    Account.CaptureBuffer = buffer;
                                                }
                                                else
                                                {
                                                    Logger.Log(LogLevel.Debug, "Bad Capture Buffer  not in range", this.GetType().Name, "ParseFileContent", 1127);
                                                    isParsingSuccess = false;
                                                }
                                            }
                                            else
                                            {
                                                Logger.Log(LogLevel.Debug, "Bad Capture Buffer ", this.GetType().Name, "ParseFileContent", 1133);
                                                isParsingSuccess = false;
                                            }
                                            break;

                                        #endregion

                                        #region Case JB_PREFETCH_DELAY

                                        case JB_PREFETCH_DELAY:
                                            string JBPrefetchDelay = setting.Value;
                                            if (INIValidator.isNumeric(JBPrefetchDelay))
                                            {
                                                int jbPrefetch = Convert.ToInt32(JBPrefetchDelay);
                                                // Prefetch delay is the one buffer setting with a
                                                // lower bound above zero: 59 and 241 fail, while 60
                                                // and 240 pass.
                                                if (jbPrefetch >= 60 && jbPrefetch <= 240)
                                                {
                                                    Account.jbPrefetchData = jbPrefetch;
                                                }
                                                else
                                                {
                                                    Logger.Log(LogLevel.Debug, "Bad jb Prefetch Data  not in range", this.GetType().Name, "ParseFileContent", 1148);
                                                    isParsingSuccess = false;
                                                }
                                            }
                                            else
                                            {
                                                isParsingSuccess = false;
                                                Logger.Log(LogLevel.Debug, "Bad jb Prefetch Data ", this.GetType().Name, "ParseFileContent", 1155);
                                            }
                                            break;

                                        #endregion

                                        #region Case JB_MAX_DELAY

                                        case JB_MAX_DELAY:
                                            string JBMaxDelay = setting.Value;
                                            if (INIValidator.isNumeric(JBMaxDelay))
                                            {
                                                int jbMax = Convert.ToInt32(JBMaxDelay);
                                                if (jbMax >= 0 && jbMax <= 1000)
                                                {
                                                    Account.jbMaxDelay = jbMax;
                                                }
                                                else
                                                {
                                                    isParsingSuccess = false;
                                                    Logger.Log(LogLevel.Debug, "Bad jb Max Delay not in range", this.GetType().Name, "ParseFileContent", 1170);
                                                }
                                            }
                                            else
                                            {
                                                isParsingSuccess = false;
                                                Logger.Log(LogLevel.Debug, "Bad jb Max Delay", this.GetType().Name, "ParseFileContent", 1176);
                                            }
                                            break;

                                        #endregion

                                        #region  Case SIP_TOS

                                        case SIP_TOS:
                                            if (INIValidator.isNumeric(setting.Value))
                                            {
                                                // ToS values are converted without a range check.
                                                Account.SIPTos = Convert.ToInt32(setting.Value);
                                            }
                                            else
                                            {
                                                isParsingSuccess = false;
                                                Logger.Log(LogLevel.Debug, "Bad SIP ToS", this.GetType().Name, "ParseFileContent", 1186);
                                            }
                                            break;

                                        #endregion

                                        #region Case RTP_TOS

                                        case RTP_TOS:
                                            if (INIValidator.isNumeric(setting.Value))
                                            {
                                                Account.RTPTos = Convert.ToInt32(setting.Value);
                                            }
                                            else
                                            {
                                                isParsingSuccess = false;
                                                Logger.Log(LogLevel.Debug, "Bad RTP ToS", this.GetType().Name, "ParseFileContent", 1195);
                                            }
                                            break;

                                        #endregion

                                        #region Case IS_RECORDING_FEATURE

                                        case IS_RECORDING_FEATURE:		// Is Recording Feature Enable = (0-NO, 1-YES)
                                            string recEnable = setting.Value;
                                            // Only "0" and "1" change
                                            // GlobalVariables.Recording_Enable. The flag is global
                                            // and is not reset at the start of a parse.
                                            if (INIValidator.isBool(recEnable))
                                            {
                                                if (recEnable == "0")
                                                {
                                                    GlobalVariables.Recording_Enable = false;
                                                }
                                                else if (recEnable == "1")
                                                {
                                                    GlobalVariables.Recording_Enable = true;
                                                }
                                            }
                                            else
                                            {
                                                isParsingSuccess = false;
                                                Logger.Log(LogLevel.Debug, "Bad rec Enable", this.GetType().Name, "ParseFileContent", 1216);
                                            }
                                            break;

                                        #endregion

                                        #region Case RECORDING_USER 

                                        case RECORDING_USER:
                                            Logger.Log(LogLevel.Debug, "recUser:" + setting.Value, "", "ParseFileContent", 1222);
                                            if (INIValidator.isValidDisplayName(setting.Value))
                                            {
                                                Account.recUser = setting.Value;
                                            }
                                            else
                                            {
                                                Logger.Log(LogLevel.Debug, "Bad rec User", this.GetType().Name, "ParseFileContent", 1227);
                                                isParsingSuccess = false;
                                            }
                                            break;
                                        #endregion

                                        #region Case RECORDING_SERVER

                                        case RECORDING_SERVER:
                                            if (INIValidator.isValidProxy(setting.Value))
                                            {
                                                // Recording server and recording proxy are stored
                                                // trimmed after isValidProxy.
                                                Account.recServer = setting.Value.Trim();
                                            }
                                            else
                                            {
                                                Logger.Log(LogLevel.Debug, "Bad Recording server", this.GetType().Name, "ParseFileContent", 1239);
                                                isParsingSuccess = false;
                                            }
                                            break;
                                        #endregion

                                        #region Case RECORDING_PROXY

                                        case RECORDING_PROXY:
                                            if (INIValidator.isValidProxy(setting.Value))
                                            {
                                                Account.recProxy = setting.Value.Trim();
                                            }
                                            else
                                            {
                                                Logger.Log(LogLevel.Debug, "Bad Recording Proxy", this.GetType().Name, "ParseFileContent", 1250);
                                                isParsingSuccess = false;
                                            }
                                            break;
                                        #endregion

                                        #region Case RECORDING_RTP_PORT

                                        case RECORDING_RTP_PORT:
                                            if (INIValidator.isValidPort(setting.Value))
                                            {
                                                // Recording ports are checked with isValidPort
                                                // before conversion.
                                                Account.recStartRTPPort = Convert.ToInt32(setting.Value);
                                            }
                                            else
                                            {
                                                Logger.Log(LogLevel.Debug, "Bad Recording RTP Port", this.GetType().Name, "ParseFileContent", 1259);
                                                isParsingSuccess = false;
                                            }
                                            break;
                                        #endregion

                                        #region Case RECORDING_SRC_PORT

                                        case RECORDING_SRC_PORT:
                                            if (INIValidator.isValidPort(setting.Value))
                                            {
                                                Account.recSourcePort = Convert.ToInt32(setting.Value);
                                            }
                                            else
                                            {
                                                Logger.Log(LogLevel.Debug, "Bad Recording Source Port", this.GetType().Name, "ParseFileContent", 1268);
                                                isParsingSuccess = false;
                                            }
                                            break;
                                        #endregion

                                        #region Case RECORDING_AWARE

                                        case RECORDING_AWARE:// Recording Aware = (0-FALSE, 1-TRUE)
                                            if (INIValidator.isBool(setting.Value))
                                            {
                                                // Compares the trimmed value: "1", or "true" in any
                                                // case, gives true, and any other value isBool
                                                // accepts gives false.
                                                Account.recAware = setting.Value.Trim() == "1" || setting.Value.Trim().Equals("true", StringComparison.OrdinalIgnoreCase);
                                            }
                                            else
                                            {
                                                Logger.Log(LogLevel.Debug, "Bad Recording Aware", this.GetType().Name, "ParseFileContent", 1286);
                                                isParsingSuccess = false;
                                            }
                                            break;
                                        #endregion

                                        #region Case EDITABLE_RECORDING_OPTION 

                                        case EDITABLE_RECORDING_OPTION://Editable = (0-FALSE, 1-TRUE)
                                            // Not validated and never fails the parse: a trimmed
                                            // "1", or "true" in any case, enables editing, and
                                            // anything else disables it. The flag is global and is
                                            // not reset at the start of a parse.
                                            GlobalVariables.RecordingOptionEnable = setting.Value.Trim() == "1" || setting.Value.Trim().Equals("true", StringComparison.OrdinalIgnoreCase);
                                            break;

                                        #endregion

                                        #region Case RECORDING_OPTION

                                        case RECORDING_OPTION://Recording Option = (0-Peer, 1-All)
                                            if (GlobalVariables.RecordingOptionEnable)
                                            {
                                                // RecordingOption must come after
                                                // EditableRecordingOption in the section to see this
                                                // parse's flag; otherwise it follows whatever the
                                                // flag held before. The value is known to be
                                                // non-null here, and a non-numeric one throws into
                                                // the outer catch.
                                                Account.recOptions = (setting.Value != null) ? Convert.ToInt32(setting.Value) : 0;
                                            }
                                            break;
                                        #endregion

                                        #region Case RECORDING_PTIME

                                        case RECORDING_PTIME:
                                            string recPtime = setting.Value;
                                            if (INIValidator.isNumeric(recPtime))
                                            {
                                                Account.recRTPPacketization = Convert.ToInt32(recPtime);
                                            }
                                            else
                                            {
                                                Logger.Log(LogLevel.Debug, "Bad Recording Ptime", this.GetType().Name, "ParseFileContent", 1304);
                                                isParsingSuccess = false;
                                            }
                                            break;

                                        #endregion

                                        #region Case RECORDING_TRANSPORT
                                        case RECORDING_TRANSPORT: // Transport = (0-UDP, 1-TCP)
                                            if (INIValidator.isNumeric(setting.Value))
                                            {
                                                int recTransport = Convert.ToInt32(setting.Value);
                                                // Recording transport accepts only the bounds 0 and
                                                // 1, narrower than the SIP transport.
                                                if (Utils.IsInRange(recTransport, 0, 1))
                                                {
                                                    Account.recTransport = recTransport;
                                                    Logger.Log(LogLevel.Debug, "Rec Transport :" + Account.recTransport, "", "ParseFileContent", 1316);
                                                }
                                                else
                                                {
                                                    isParsingSuccess = false;
                                                    Logger.Log(LogLevel.Debug, "Bad Rec Transport, Not in Rage", this.GetType().Name, "ParseFileContent", 1321);
                                                }
                                            }
                                            else
                                            {
                                                isParsingSuccess = false;
                                                Logger.Log(LogLevel.Debug, "Bad Rec Transport", this.GetType().Name, "ParseFileContent", 1328);
                                            }
                                            break;
                                        #endregion

                                        #region Case RECORDING_SECURED_MEDIA

                                        case RECORDING_SECURED_MEDIA: //Secured Recording = (0-NO, 1-YES)
                                            Logger.Log(LogLevel.Debug, "Recording Secured Media  Enable :" + setting.Value + "Account.IsSecuredRemoteAccess" + Account.IsSecuredRemoteAccess.ToString(), "", "ParseFileContent", 1334);
                                            // Same gating as SecuredMedia: only an account with
                                            // IsSecuredRemoteAccess already set can enable secured
                                            // recording media.
                                            if (Account.IsSecuredRemoteAccess == true && INIValidator.isBool(setting.Value))
                                            {
                                                if (setting.Value == "0")
                                                {
                                                    Account.recSecuredMedia = false;
                                                }
                                                else if (setting.Value == "1")
                                                {
                                                    Account.recSecuredMedia = true;
                                                }
                                            }
                                            else
                                            {
                                                Account.recSecuredMedia = false;
                                            }
                                            if (INIValidator.isBool(setting.Value))
                                            {

                                            }
                                            else
                                            {
                                                Logger.Log(LogLevel.Debug, "Bad rec secured medida", this.GetType().Name, "ParseFileContent", 1351);
                                                isParsingSuccess = false;
                                            }
                                            break;
                                        #endregion

                                        #region Case SERVER_1, SERVER_2, SERVER_3

                                        case SERVER_1:
                                        case SERVER_2:
                                        case SERVER_3:
                                            // Validity is computed up front, so a rejected value
                                            // fails the parse even when survivability is disabled.
                                            bool isValidServerSystem = INIValidator.isValidProxy(setting.Value);
                                            Logger.Log(LogLevel.Debug, "server ", "", "ParseFileContent", 1363);
                                            // When survivability is disabled, accepted server
                                            // values are ignored without failing the parse.
                                            if (GlobalVariables.Survivability_Enable & isValidServerSystem && setting.Value != null)
                                            {
                                                // Takes the first null or empty slot from 1 upward,
                                                // so keys land in file order whatever digit their
                                                // names carry. ServerSystem2 followed by
                                                // ServerSystem1 puts the first in server[1] and the
                                                // second in server[2]. If every slot is taken, the
                                                // value is dropped without failing the parse.
                                                for (int i = 1; i < BizRTC.maxCount; i++)
                                                {
                                                    if (GlobalVariables.server[i] == null || GlobalVariables.server[i] == String.Empty)
                                                    {
                                                        GlobalVariables.server[i] = setting.Value.Trim();
                                                        Logger.Log(LogLevel.Debug, "server index" + i + "server" + GlobalVariables.server[i], "", "ParseFileContent", 1372);
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        Logger.Log(LogLevel.Debug, "outside  index" + i + "server" + GlobalVariables.server[i], "", "ParseFileContent", 1375);
                                                        continue;
                                                    }
                                                }
                                            }
                                            if (isValidServerSystem == false)
                                            {
                                                isParsingSuccess = false;
                                                Logger.Log(LogLevel.Debug, "Bad survivability Server", "", "ParseFileContent", 1382);
                                            }

                                            break;

                                        #endregion

                                        #region Case PROXY_1, PROXY_2, PROXY_3

                                        case PROXY_1:
                                        case PROXY_2:
                                        case PROXY_3:
                                            bool isValidProxySystem = INIValidator.isValidProxy(setting.Value);
                                            Logger.Log(LogLevel.Debug, "proxy ", "", "ParseFileContent", 1391);
                                            if (GlobalVariables.Survivability_Enable & isValidProxySystem && setting.Value != null)
                                            {
                                                // Same slot rule as the server keys, filling
                                                // GlobalVariables.proxy from slot 1.
                                                for (int i = 1; i < BizRTC.maxCount; i++)
                                                {
                                                    if (GlobalVariables.proxy[i] == null || GlobalVariables.proxy[i] == String.Empty)
                                                    {
                                                        GlobalVariables.proxy[i] = setting.Value.Trim();
                                                        Logger.Log(LogLevel.Debug, "proxy index" + i + "proxy" + GlobalVariables.proxy[i], "", "ParseFileContent", 1400);
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        Logger.Log(LogLevel.Debug, "outside  index" + i + "proxy" + GlobalVariables.proxy[i], "", "ParseFileContent", 1403);
                                                        continue;
                                                    }
                                                }
                                            }
                                            if (isValidProxySystem == false)
                                            {
                                                isParsingSuccess = false;
                                                Logger.Log(LogLevel.Debug, "Bad survivability Proxy", "", "ParseFileContent", 1410);
                                            }
                                            break;

                                        #endregion

                                        #region Case USNDOMAIN_1, USNDOMAIN_2, USNDOMAIN_3

                                        case USNDOMAIN_1:
                                        case USNDOMAIN_2:
                                        case USNDOMAIN_3:
                                            Logger.Log(LogLevel.Debug, "usndomain ", "", "ParseFileContent", 1418);
                                            bool isValidusndomainSystem = INIValidator.isValidProxy(setting.Value);
                                            // Besides filling the next UsnDomain slot, this copies
                                            // Account.Proxy into the proxy slot with the same
                                            // index if that slot is still empty. It also
                                            // overwrites the transport slot with the same index
                                            // with Account.SIPTransport.
                                            if (GlobalVariables.Survivability_Enable & isValidusndomainSystem && setting.Value != null)
                                            {
                                                for (int i = 1; i < BizRTC.maxCount; i++)
                                                {
                                                    if (GlobalVariables.UsnDomain[i] == null || GlobalVariables.UsnDomain[i] == String.Empty)
                                                    {
                                                        GlobalVariables.UsnDomain[i] = setting.Value.Trim();
                                                        Logger.Log(LogLevel.Debug, "UsnDomain index" + i + "UsnDomain" + GlobalVariables.UsnDomain[i], "", "ParseFileContent", 1428);
                                                        // A ProxySystem key read earlier keeps its value
                                                        // here. A ProxySystem key read later finds this slot
                                                        // filled and takes the next empty one.
                                                        if (GlobalVariables.proxy[i] == null || GlobalVariables.proxy[i].Length <= 0)
                                                        {
                                                            GlobalVariables.proxy[i] = Account.Proxy;
                                                        }
                                                        // Because this fills transport[i], a TransportSystem
                                                        // key read afterwards lands one slot further.
                                                        // USNDomainSystem1 followed by TransportSystem1=1
                                                        // gives transport[1] from Account.SIPTransport and
                                                        // transport[2] = 1.
                                                        GlobalVariables.transport[i] = Account.SIPTransport.ToString();
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        Logger.Log(LogLevel.Debug, "outside  index" + i + "UsnDomain" + GlobalVariables.UsnDomain[i], "", "ParseFileContent", 1435);
                                                        continue;
                                                    }
                                                }
                                            }
                                            if (isValidusndomainSystem == false)
                                            {
                                                isParsingSuccess = false;
                                                Logger.Log(LogLevel.Debug, "Bad survivability USN Domain", "", "ParseFileContent", 1448);
                                            }
                                            break;

                                        #endregion
                                        
                                        #region Case TRANSPORT_1, TRANSPORT_2, TRANSPORT_3

                                        case TRANSPORT_1:
                                        case TRANSPORT_2:
                                        case TRANSPORT_3:
                                            Logger.Log(LogLevel.Debug, "transport ", "", "ParseFileContent", 1456);
                                            // With survivability disabled, these keys are ignored
                                            // entirely and never fail the parse.
                                            if (GlobalVariables.Survivability_Enable == true)
                                            {
                                                if (setting.Value == null || setting.Value == String.Empty || INIValidator.isNumeric(setting.Value) == false)
                                                {
                                                    // The replacement is written onto the KeyData
                                                    // itself, so the "0" is what gets stored below while
                                                    // the parse is still marked failed.
                                                    setting.Value = "0";//by default UDP
                                                    isParsingSuccess = false;
                                                    Logger.Log(LogLevel.Debug, "Bad Survivability Transport", this.GetType().Name, "ParseFileContent", 1463);
                                                }
                                                // Same first-free-slot rule from 1 as the other
                                                // survivability arrays. A numeric value is stored
                                                // without a range check.
                                                for (int i = 1; i < BizRTC.maxCount; i++)
                                                {
                                                    if (GlobalVariables.transport[i] == null || GlobalVariables.transport[i] == String.Empty)
                                                    {
                                                        GlobalVariables.transport[i] = setting.Value;
                                                        Logger.Log(LogLevel.Debug, "transport index" + i + "transport" + GlobalVariables.transport[i], "", "ParseFileContent", 1470);
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        Logger.Log(LogLevel.Debug, " outside  index" + i + "transport" + GlobalVariables.transport[i], "", "ParseFileContent", 1473);
                                                        continue;
                                                    }
                                                }
                                            }
                                            break;

                                        #endregion

                                        #region Case LOG_LEVEL

                                        case LOG_LEVEL:
                                            #region Log Value set

                                            // The value is remapped in place before conversion:
                                            // 10000 becomes 0, and 50000 or 40000 become 30000.
                                            // Every other value is converted as written, and a
                                            // non-numeric one throws into the outer catch.
                                            if(setting.Value == "10000")
                                            {
                                                setting.Value = "0";
                                            }else if(setting.Value == "50000" || setting.Value == "40000")
                                            {
                                                setting.Value = "30000";
                                            }
                                            
                                            #endregion
                                            Account.LogLevel = Convert.ToInt32(setting.Value);
                                            break;

                                        #endregion

                                        #region Case MLC_DSS_ENABLE

                                        case MLC_DSS_ENABLE:
                                            // isBool checks the raw value, but only a trimmed "1"
                                            // enables DSS; any other accepted value disables it.
                                            if (INIValidator.isBool(setting.Value))
                                            {
                                                if (setting.Value.Trim() == "1")
                                                {
                                                    GlobalVariables.DSS_Enable = true;
                                                }
                                                else
                                                {
                                                    GlobalVariables.DSS_Enable = false;
                                                }
                                            }
                                            else
                                            {
                                                Logger.Log(LogLevel.Debug, "Bad DSS Enable","", "ParseFileContent",1499);
                                                isParsingSuccess = false;
                                            }
                                            break;
                                        #endregion

                                        #region Case MLC_DSS_KEY

                                        case MLC_DSS_KEY1:
                                        case MLC_DSS_KEY2:
                                        case MLC_DSS_KEY3:
                                        case MLC_DSS_KEY4:
                                        case MLC_DSS_KEY5:
                                        case MLC_DSS_KEY6:
                                        case MLC_DSS_KEY7:
                                        case MLC_DSS_KEY8:
                                        case MLC_DSS_KEY9:
                                        case MLC_DSS_KEY10:
                                        case MLC_DSS_KEY11:
                                        case MLC_DSS_KEY12:
                                        case MLC_DSS_KEY13:
                                        case MLC_DSS_KEY14:
                                        case MLC_DSS_KEY15:
                                        case MLC_DSS_KEY16:
                                        case MLC_DSS_KEY17:
                                        case MLC_DSS_KEY18:
                                        case MLC_DSS_KEY19:
                                        case MLC_DSS_KEY20:
                                        case MLC_DSS_KEY21:
                                        case MLC_DSS_KEY22:
                                        case MLC_DSS_KEY23:
                                        case MLC_DSS_KEY24:
                                        case MLC_DSS_KEY25:
                                        case MLC_DSS_KEY26:
                                        case MLC_DSS_KEY27:
                                        case MLC_DSS_KEY28:
                                        case MLC_DSS_KEY29:
                                        case MLC_DSS_KEY30:
                                        case MLC_DSS_KEY31:
                                        case MLC_DSS_KEY32:
                                        case MLC_DSS_KEY33:
                                        case MLC_DSS_KEY34:
                                        case MLC_DSS_KEY35:
                                        case MLC_DSS_KEY36:
                                        case MLC_DSS_KEY37:
                                        case MLC_DSS_KEY38:
                                        case MLC_DSS_KEY39:
                                        case MLC_DSS_KEY40:
                                        case MLC_DSS_KEY41:
                                        case MLC_DSS_KEY42:
                                        case MLC_DSS_KEY43:
                                        case MLC_DSS_KEY44:
                                        case MLC_DSS_KEY45:
                                        case MLC_DSS_KEY46:
                                        case MLC_DSS_KEY47:
                                        case MLC_DSS_KEY48:
                                        case MLC_DSS_KEY49:
                                        case MLC_DSS_KEY50:
                                        case MLC_DSS_KEY51:
                                        case MLC_DSS_KEY52:
                                        case MLC_DSS_KEY53:
                                        case MLC_DSS_KEY54:
                                        case MLC_DSS_KEY55:
                                        case MLC_DSS_KEY56:
                                        case MLC_DSS_KEY57:
                                        case MLC_DSS_KEY58:
                                        case MLC_DSS_KEY59:
                                        case MLC_DSS_KEY60:
                                            // Splitting on '_' puts the number at index 3:
                                            // MLC0_DSS_KEY_12_LABEL gives 12, which DSS.dssLabel
                                            // receives along with the label text.
                                            dssLabelKeyParts = setting.KeyName.Split('_');
                                            labelNo = Convert.ToInt32(dssLabelKeyParts[3]);
                                            Logger.Log(LogLevel.Debug, "Label no :" + labelNo, "", "ParseFileContent", 1566);
                                            // Empty values are filtered out earlier in this
                                            // section, so the label passed on is the non-empty
                                            // value from the file.
                                            if (setting.Value == null)
                                            {
                                                setting.Value = " ";
                                            }
                                            DSS.dssLabel(labelNo, setting.Value);
                                            Logger.Log(LogLevel.Debug, "Label name :"+setting.Value, "", "ParseFileContent", 1573);
                                            break;

                                        #endregion
                                    }
                                }
                            }

                            #endregion
                        }

                        #endregion

                        #region DSS_Label

                        else if (section.SectionName == SECTION_NAME_DSSLABEL)
                        {
                            #region Logic
                            // There is no empty-value filter here. An empty label reaches
                            // DSS.dssLabel as an empty string, while a null one is first replaced
                            // by a single space. Keys other than the sixty label names are
                            // ignored.
                            foreach (KeyData setting in section.Keys)
                            {
                                switch (setting.KeyName)
                                {
                                    #region Case MLC_DSS_KEY

                                    case MLC_DSS_KEY1:
                                    case MLC_DSS_KEY2:
                                    case MLC_DSS_KEY3:
                                    case MLC_DSS_KEY4:
                                    case MLC_DSS_KEY5:
                                    case MLC_DSS_KEY6:
                                    case MLC_DSS_KEY7:
                                    case MLC_DSS_KEY8:
                                    case MLC_DSS_KEY9:
                                    case MLC_DSS_KEY10:
                                    case MLC_DSS_KEY11:
                                    case MLC_DSS_KEY12:
                                    case MLC_DSS_KEY13:
                                    case MLC_DSS_KEY14:
                                    case MLC_DSS_KEY15:
                                    case MLC_DSS_KEY16:
                                    case MLC_DSS_KEY17:
                                    case MLC_DSS_KEY18:
                                    case MLC_DSS_KEY19:
                                    case MLC_DSS_KEY20:
                                    case MLC_DSS_KEY21:
                                    case MLC_DSS_KEY22:
                                    case MLC_DSS_KEY23:
                                    case MLC_DSS_KEY24:
                                    case MLC_DSS_KEY25:
                                    case MLC_DSS_KEY26:
                                    case MLC_DSS_KEY27:
                                    case MLC_DSS_KEY28:
                                    case MLC_DSS_KEY29:
                                    case MLC_DSS_KEY30:
                                    case MLC_DSS_KEY31:
                                    case MLC_DSS_KEY32:
                                    case MLC_DSS_KEY33:
                                    case MLC_DSS_KEY34:
                                    case MLC_DSS_KEY35:
                                    case MLC_DSS_KEY36:
                                    case MLC_DSS_KEY37:
                                    case MLC_DSS_KEY38:
                                    case MLC_DSS_KEY39:
                                    case MLC_DSS_KEY40:
                                    case MLC_DSS_KEY41:
                                    case MLC_DSS_KEY42:
                                    case MLC_DSS_KEY43:
                                    case MLC_DSS_KEY44:
                                    case MLC_DSS_KEY45:
                                    case MLC_DSS_KEY46:
                                    case MLC_DSS_KEY47:
                                    case MLC_DSS_KEY48:
                                    case MLC_DSS_KEY49:
                                    case MLC_DSS_KEY50:
                                    case MLC_DSS_KEY51:
                                    case MLC_DSS_KEY52:
                                    case MLC_DSS_KEY53:
                                    case MLC_DSS_KEY54:
                                    case MLC_DSS_KEY55:
                                    case MLC_DSS_KEY56:
                                    case MLC_DSS_KEY57:
                                    case MLC_DSS_KEY58:
                                    case MLC_DSS_KEY59:
                                    case MLC_DSS_KEY60:
                                        // Same index-3 split as in the Advanced section; the two
                                        // cases keep identical logic, so a change to one belongs
                                        // in both.
                                        dssLabelKeyParts = setting.KeyName.Split('_');
                                        labelNo = Convert.ToInt32(dssLabelKeyParts[3]);
                                        Logger.Log(LogLevel.Debug, "Label no :" + labelNo, "", "ParseFileContent", 1649);
                                        if (setting.Value == null)
                                        {
                                            setting.Value = " ";
                                        }
                                        DSS.dssLabel(labelNo, setting.Value);
                                        Logger.Log(LogLevel.Debug, "Label name :" + setting.Value, "", "ParseFileContent", 1656);
                                        break;

                                    #endregion
                                }
                            }

                            #endregion
                        }

                        #endregion

                        #region Emergency path

                        else if (section.SectionName == SECTION_NAME_EMERGENCY)
                        {
                            #region logic

                            //Loop through key values pairs
                            foreach (KeyData setting in section.Keys)
                            {
                                // Empty values are skipped here too, without failing the parse.
                                if (!string.IsNullOrEmpty(setting.Value))//Null condition check
                                {
                                    #region Emergency List

                                    switch (setting.KeyName)
                                    {
                                        #region EMERGENCY_CALL_LIST 
                                        case EMERGENCY_CALL_LIST:
                                            Logger.Log(LogLevel.Warning, "EMERGENCY_CALL_LIST Key.value" + setting.Value, "", "ParseFileContent", 1671);
                                            // The whole comma list is checked as one value. A
                                            // rejected list fails the parse without a log line and
                                            // adds nothing.
                                            var isValidemergencyCallList = INIValidator.isValidEmergencyNumber(setting.Value);
                                            if (isValidemergencyCallList == true)
                                            {
                                                // Each number gets :0$ after it, so 123,456 becomes
                                                // 123:0$456:0$. The four list keys append in file
                                                // order to the same global string, which starts
                                                // empty on every parse.
                                                string callListEntries = setting.Value.Trim();
                                                callListEntries = callListEntries.Replace(",", ":0$");
                                                callListEntries = callListEntries + ":0$";
                                                Logger.Log(LogLevel.Warning, "Key.value" + setting.Value, "", "ParseFileContent", 1678);
                                                Logger.Log(LogLevel.Warning, "temp" + callListEntries, "", "ParseFileContent", 1680);
                                                if (GlobalVariables.emergencyCallList != "")
                                                {
                                                    GlobalVariables.emergencyCallList += callListEntries;
                                                }
                                                else
                                                {
                                                    GlobalVariables.emergencyCallList = callListEntries;
                                                }
                                                Logger.Log(LogLevel.Warning, " emergencyCallList" + GlobalVariables.emergencyCallList, "EMERGENCY_CALL_LIST", "ParseFileContent", 1686);
                                            }
                                            else
                                            {
                                                isParsingSuccess = false;
                                            }
                                            break;
                                        #endregion

                                        #region POLICE_CALL_LIST
                                        case POLICE_CALL_LIST:
                                            Logger.Log(LogLevel.Warning, "POLICE_CALL_LIST Key.value" + setting.Value, "", "ParseFileContent", 1695);
                                            var isValidpoliceCallList = INIValidator.isValidEmergencyNumber(setting.Value);
                                            if (isValidpoliceCallList == true)
                                            {
                                                string callListEntries = setting.Value.Trim();
                                                // Police numbers carry :1$, so 123,456 becomes
                                                // 123:1$456:1$, appended after any earlier entries.
                                                callListEntries = callListEntries.Replace(",", ":1$");
                                                callListEntries = callListEntries + ":1$";
                                                Logger.Log(LogLevel.Warning, "temp" + callListEntries, "", "ParseFileContent", 1703);
                                                if (GlobalVariables.emergencyCallList != "")
                                                {
                                                    GlobalVariables.emergencyCallList += callListEntries;
                                                }
                                                else
                                                {
                                                    GlobalVariables.emergencyCallList = callListEntries;
                                                }
                                                Logger.Log(LogLevel.Warning, " emergencyCallList" + GlobalVariables.emergencyCallList, "POLICE_CALL_LIST", "ParseFileContent", 1709);
                                            }
                                            else
                                            {
                                                isParsingSuccess = false;
                                            }
                                            break;
                                        #endregion

                                        #region MEDICAL_CALL_LIST
                                        case MEDICAL_CALL_LIST:
                                            Logger.Log(LogLevel.Warning, "MEDICAL_CALL_LIST Key.value" + setting.Value, "", "ParseFileContent", 1717);
                                            var isValidmedicalCallList = INIValidator.isValidEmergencyNumber(setting.Value);
                                            if (isValidmedicalCallList == true)
                                            {
                                                string callListEntries = setting.Value.Trim();
                                                // Medical numbers carry :2$, appended in the same
                                                // way after any earlier entries.
                                                callListEntries = callListEntries.Replace(",", ":2$");
                                                callListEntries = callListEntries + ":2$";
                                                Logger.Log(LogLevel.Warning, "temp" + callListEntries, "", "ParseFileContent", 1725);
                                                if (GlobalVariables.emergencyCallList != "")
                                                {
                                                    GlobalVariables.emergencyCallList += callListEntries;
                                                }
                                                else
                                                {
                                                    GlobalVariables.emergencyCallList = callListEntries;
                                                }
                                                Logger.Log(LogLevel.Warning, " emergencyCallList" + GlobalVariables.emergencyCallList, "MEDICAL_CALL_LIST", "ParseFileContent", 1731);
                                            }
                                            else
                                            {
                                                isParsingSuccess = false;
                                            }
                                            break;
                                        #endregion

                                        #region FIRE_CALL_LIST
                                        case FIRE_CALL_LIST:
                                            Logger.Log(LogLevel.Warning, "FIRE_CALL_LIST Key.value" + setting.Value, "", "ParseFileContent", 1739);
                                            var isValidfireCallList = INIValidator.isValidEmergencyNumber(setting.Value);
                                            if (isValidfireCallList == true)
                                            {
                                                string callListEntries = setting.Value.Trim();
                                                // Fire numbers carry :3$, appended in the same way
                                                // after any earlier entries.
                                                callListEntries = callListEntries.Replace(",", ":3$");
                                                callListEntries = callListEntries + ":3$";
                                                Logger.Log(LogLevel.Warning, "temp" + callListEntries, "", "ParseFileContent", 1747);
                                                if (GlobalVariables.emergencyCallList != "")
                                                {
                                                    GlobalVariables.emergencyCallList += callListEntries;
                                                }
                                                else
                                                {
                                                    GlobalVariables.emergencyCallList = callListEntries;
                                                }
                                                Logger.Log(LogLevel.Warning, " emergencyCallList" + GlobalVariables.emergencyCallList, "FIRE_CALL_LIST", "ParseFileContent", 1753);
                                            }
                                            else
                                            {
                                                isParsingSuccess = false;
                                            }
                                            break;
                                        #endregion

                                        #region HIDE_EMERGENCY_BUTTON
                                        case HIDE_EMERGENCY_BUTTON:
                                            // The trimmed value is the one both checked and
                                            // compared.
                                            string enableHideEmergencyButton = setting.Value.Trim();
                                            if (INIValidator.isBool(enableHideEmergencyButton))
                                            {
                                                if (enableHideEmergencyButton == "1")
                                                {
                                                    Account.IsHideEmergencyButton = true;
                                                }
                                                else if (enableHideEmergencyButton == "0")
                                                {
                                                    Account.IsHideEmergencyButton = false;
                                                }
                                                Logger.Log(LogLevel.Warning, "IsHideEmergencyButton" + Account.IsHideEmergencyButton.ToString(), "", "ParseFileContent", 1774);
                                            }
                                            else
                                            {
                                                isParsingSuccess = false;
                                                Logger.Log(LogLevel.Debug, "Bad Enable Emergency  calling", this.GetType().Name, "ParseFileContent", 1779);
                                            }
                                            break;
                                        #endregion

                                        #region isEnableEmergencyCalling
                                        case ENABLE_EMERGENCY_CALLING:
                                            // Only "0" and "1" change EnableEmergencyCalling; the
                                            // log line runs for any value isBool accepts.
                                            string isEnableEmergencyCalling = setting.Value.Trim();
                                            if (INIValidator.isBool(isEnableEmergencyCalling))
                                            {
                                                if (isEnableEmergencyCalling == "0")
                                                {
                                                    Account.EnableEmergencyCalling = false;
                                                }
                                                else if (isEnableEmergencyCalling == "1")
                                                {
                                                    Account.EnableEmergencyCalling = true;
                                                }
                                                Logger.Log(LogLevel.Warning, "EnableEmergencyCalling" + Account.EnableEmergencyCalling.ToString(), "", "ParseFileContent", 1798);
                                            }
                                            else
                                            {
                                                isParsingSuccess = false;
                                                Logger.Log(LogLevel.Debug, "Bad Enable Emergency  calling", this.GetType().Name, "ParseFileContent", 1803);
                                            }
                                            break;
                                        #endregion

                                        #region SHARE_EMERGENCY_LOCATION
                                        case SHARE_EMERGENCY_LOCATION:
                                            // Only "0" and "1" change ShareEmergencyLocation; a
                                            // value isBool rejects fails the parse and leaves it
                                            // unchanged.
                                            string shareEmergencyLocation = setting.Value.Trim();
                                            if (INIValidator.isBool(shareEmergencyLocation))
                                            {
                                                if (shareEmergencyLocation == "0")
                                                {
                                                    Account.ShareEmergencyLocation = false;
                                                }
                                                else if (shareEmergencyLocation == "1")
                                                {
                                                    Account.ShareEmergencyLocation = true;
                                                }
                                            }
                                            else
                                            {
                                                isParsingSuccess = false;
                                                Logger.Log(LogLevel.Debug, "Bad Share Emergency Location", this.GetType().Name, "ParseFileContent", 1826);
                                            }
                                            break;
                                        #endregion

                                        #region LOCATION_SELECTION_TIMEOUT
                                        case LOCATION_SELECTION_TIMEOUT:
                                            string locationSelectionTimeout = setting.Value;
                                            if (INIValidator.isNumeric(locationSelectionTimeout))
                                            {
                                                int timeout = Convert.ToInt32(locationSelectionTimeout);
                                                // The range is inclusive, 0 to 60; 61 fails the
                                                // parse and leaves the timeout unchanged.
                                                if (timeout >= 0 && timeout <= 60)
                                                {
                                                    Account.LocationSelectionTimeout = timeout;
                                                }
                                                else
                                                {
                                                    isParsingSuccess = false;
                                                    Logger.Log(LogLevel.Debug, "Bad Location selection timeout not in range", this.GetType().Name, "ParseFileContent", 1842);
                                                }
                                            }
                                            else
                                            {
                                                isParsingSuccess = false;
                                                Logger.Log(LogLevel.Debug, "Bad Location selection timeout ", this.GetType().Name, "ParseFileContent", 1848);
                                            }
                                            break;
                                        #endregion

                                        #region EMERGENCY_CALL_LIST_INDEX
                                        case EMERGENCY_LOCATION_PKEY_INDEX1:
                                        case EMERGENCY_LOCATION_PKEY_INDEX2:
                                        case EMERGENCY_LOCATION_PKEY_INDEX3:
                                        case EMERGENCY_LOCATION_PKEY_INDEX4:
                                        case EMERGENCY_LOCATION_PKEY_INDEX5:
                                        case EMERGENCY_LOCATION_PKEY_INDEX6:
                                            if (INIValidator.isNumeric(setting.Value))
                                            {
                                                // Each index key takes the first null or empty slot
                                                // from 0, so slots follow file order: Key3 then Key1
                                                // puts the Key3 value in slot 0 and the Key1 value
                                                // in slot 1. When all LocationPkeymaxCount slots are
                                                // filled, further values are dropped without failing
                                                // the parse.
                                                for (int i = 0; i < BizRTC.LocationPkeymaxCount; i++)
                                                {
                                                    if (GlobalVariables.EmergencyPKeyIndex[i] == null || GlobalVariables.EmergencyPKeyIndex[i] == String.Empty)
                                                    {
                                                        // isNumeric sees the raw value, but the trimmed
                                                        // value is what gets stored.
                                                        GlobalVariables.EmergencyPKeyIndex[i] = setting.Value.Trim();
                                                        Logger.Log(LogLevel.Warning, "i " + i + "EmergencyPKeyIndex" + GlobalVariables.EmergencyPKeyIndex[i], "", "ParseFileContent", 1868);
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        Logger.Log(LogLevel.Warning, "outside  index" + i + "EmergencyPKeyIndex" + GlobalVariables.EmergencyPKeyIndex[i], "", "ParseFileContent", 1871);
                                                        continue;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                isParsingSuccess = false;
                                                Logger.Log(LogLevel.Debug, "Bad Emergency Location PKeyIndex", "", "ParseFileContent", 1878);
                                            }
                                            break;
                                        #endregion

                                        #region DEFAULT_EMERGENCY_PKEY_INDEX
                                        case DEFAULT_EMERGENCY_PKEY_INDEX:
                                            Logger.Log(LogLevel.Warning, "DEFAULT_EMERGENCY_PKEY_INDEX" + setting.Value, "", "ParseFileContent", 1884);
                                            if (INIValidator.isNumeric(setting.Value))
                                            {
                                                // Trimmed before conversion, so surrounding spaces
                                                // in the file do not reach Convert.ToInt32.
                                                Account.DefaultEmergencyPkeyIndex = Convert.ToInt32(setting.Value.Trim());
                                            }
                                            else
                                            {
                                                isParsingSuccess = false;
                                                Logger.Log(LogLevel.Debug, "Bad Default Emergency PKeyIndex", "", "ParseFileContent", 1893);
                                            }
                                            break;
                                        #endregion

                                        #region EMERGENCY_LOCATION_PKEY_LABEL
                                        case EMERGENCY_LOCATION_PKEY_LABEL1:
                                        case EMERGENCY_LOCATION_PKEY_LABEL2:
                                        case EMERGENCY_LOCATION_PKEY_LABEL3:
                                        case EMERGENCY_LOCATION_PKEY_LABEL4:
                                        case EMERGENCY_LOCATION_PKEY_LABEL5:
                                        case EMERGENCY_LOCATION_PKEY_LABEL6:
                                            // The slot comes from the key name's last character
                                            // minus one: EmergencyLineFeatureIndexKeyLabel4 gives
                                            // slot 3. The label array was reset to six Unknown
                                            // entries, so a rejected label leaves Unknown in its
                                            // slot.
                                            int Index = Convert.ToInt32(setting.KeyName.Substring((setting.KeyName).Length - 1, 1)) - 1;
                                            if (INIValidator.isValidDisplayName(setting.Value))
                                            {
                                                GlobalVariables.EmergencyPKeyLabel[Index] = setting.Value.Trim();

                                                Logger.Log(LogLevel.Debug, "i " + Index + ":" + GlobalVariables.EmergencyPKeyLabel[Index], "", "ParseFileContent", 1914);
                                            }
                                            else
                                            {
                                                isParsingSuccess = false;
                                                Logger.Log(LogLevel.Debug, "Bad Emergency Location PKeyLabel", "", "ParseFileContent", 1924);
                                            }
                                            break;
                                        #endregion
                                    }

                                    #endregion
                                }
                            }

                            #endregion
                        }

                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception in the walk ends here, and later sections and keys are not read.
                // Values already applied to Account, the globals and the dial plan stay.
                Logger.LogException("PARSING INI FILE", ex,"ParseFileContent",1938);
                isParsingSuccess = false;
            }
            // Logged for both outcomes; the early return on an unreadable file skips this line and
            // logs its own.
            Logger.Log(LogLevel.Warning, "INI parsing return result" + isParsingSuccess.ToString(), this.GetType().Name, "ParseFileContent", 1941);
            return isParsingSuccess;
        }


        /// <summary>
        /// Check ":" is present in proxy or not.
        /// </summary>  
        /// <param name="proxy">proxy content from ini file</param>
        /// <returns>boolean.true if ":" present, false if proxy does not contain ":"</returns> 
        private static bool isContainPort(string proxy)
        {
            // Returns true only when the value has a colon and the text after the first colon
            // passes isValidPort. prx:5070 gives true, while prx:abc gives false, so the Proxy
            // case then appends a port to the whole string.
            bool isContainPort = false;
            if (proxy.Contains(BizRTC.COLON))
            {
                // Only element 1 is checked, so with several colons the text between the first and
                // second colon decides.
                String[] proxyData = proxy.Split(BizRTC.COLON);
                if (proxyData[1] != null && INIValidator.isValidPort(proxyData[1]) == true)
                {
                    isContainPort = true;
                }
            }
            return isContainPort;
        }

        /// <summary>
        /// Downloads the INI file and stores it locally.
        /// </summary>  
        /// <param name="FileUri">Path of the file location</param>
        /// <param name="LastModifiedDate">Last modified date of the file</param>
        /// <returns>boolean.true if downloaded successfully</returns> 
        public static async Task<bool> DownloadINIFile(string FileUri, string LastModifiedDate)
        {
            // Every path either reaches the assignment of true after the write or sets false in a
            // catch.
            bool isDownloaded = true;
            try
            {
                // The request and the response read run synchronously on the calling thread; only
                // the file write is awaited.
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(FileUri);
                // A non-empty date is sent as If-Modified-Since. Convert.ToDateTime parses it with
                // the current culture, and a string it cannot parse throws into the general catch.
                if (LastModifiedDate != String.Empty)
                {
                    httpWebRequest.IfModifiedSince = Convert.ToDateTime(LastModifiedDate);
                }
                // HttpWebRequest reports non-success statuses, including 304 Not Modified, by
                // throwing WebException. An unchanged file therefore returns false, and the local
                // copy is left as it was.
                HttpWebResponse iniFileResponse = (HttpWebResponse)httpWebRequest.GetResponse();

                Logger.Log(LogLevel.Debug, "Status Code" + iniFileResponse.StatusCode, "", "DownloadINIFile", 1980);
                // The body is read whole as text and written to GlobalVariables.INIFILEPATH,
                // replacing any earlier file at that path.
                StreamReader reader = new StreamReader(iniFileResponse.GetResponseStream());
                string content = reader.ReadToEnd();
                using (StreamWriter outputFile = new StreamWriter(GlobalVariables.INIFILEPATH))
                {
                    await outputFile.WriteAsync(content);
                }
                // The server's Last-Modified value is stored as a string, which a later call can
                // pass back as LastModifiedDate. It is recorded only after the file has been
                // written.
                AccountViewModel.UpdateINILastModifed(Convert.ToString(iniFileResponse.LastModified));
                isDownloaded = true;
                reader.Dispose();
                iniFileResponse.Dispose();
            }
            catch (WebException)
            {
                // A WebException, whether from a status code or from the network, returns false
                // without a log line.
                isDownloaded =false;
            }
            catch (Exception ex)
            {
                isDownloaded = false;
                // Other failures, such as date parsing or writing the file, are logged and return
                // false.
                Logger.LogException("DOWNLOAD INI FILE", ex, "DownloadINIFile", 2009);
            }
            return isDownloaded;
        }
    }
}
