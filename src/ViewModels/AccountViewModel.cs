/*
 * Stores and loads SIP account rows of tblAccount and turns the active row into the
 * AccountSetting_Wrapper passed to the bizRTCWrapper layer. Writers change the row flagged
 * IsAccountActive, commit, and then call UpdateAppActiveAccount in a finally block, so
 * App.ActiveAccount is reloaded from the table whether or not the write succeeded.
 * getActiveAccount and UpdateActiveAccountRegisterOnce find their row through
 * App.ActiveAccount.AccountId, so that cached entity must already be loaded. Several columns hold
 * lists: Servers, Proxies, USNDomains and Transports are comma-separated, EmergencyCallList uses
 * '$' and ':', and the codec columns use 'q'. UpdateUsernamePassword also reads one-shot
 * credentials from the registry and posts them to the engine.
 */
using bizRTCWrapper;
using ZENROVIK.Helpers;
using ZENROVIK.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Controls;

namespace ZENROVIK.ViewModels
{
   
    /// <summary>
    /// Static account store helpers. Each call opens its own ZENROVIKCatalog on
    /// GlobalVariables.Connection. Most writers pick the row with IsAccountActive set and use
    /// Single, so they need exactly one active row. With zero or several, the exception is logged
    /// and the method returns false, null or empty.
    /// </summary>
    public class AccountViewModel : UserControl
    {


        /// <summary>
        /// Inserts the given entity and commits it, then returns the highest AccountId in the
        /// table. That is read with a second query after the commit, not from the inserted entity.
        /// On any failure, such as a constraint error or an empty table making Max return null so
        /// that .Value throws, the exception is logged and 0 is returned. Callers can therefore
        /// treat 0 as "not added".
        /// </summary>
        public static int AddAccount(Account account)
        {
            int chkaccount = 0;
            try
            {
             
                ZENROVIKCatalog db = new ZENROVIKCatalog(GlobalVariables.Connection);
                db.tblAccount.InsertOnSubmit(account);
                db.SubmitChanges();
                // Max over a nullable column returns null only when no rows exist. After a
                // successful insert at least one row is present, so .Value has a value to read
                // here.
                chkaccount = db.tblAccount.Max(c => c.AccountId).Value;

              
            }
            catch (Exception ex)
            {
                chkaccount = 0;
                Logger.LogException("ACCOUNT ADD", ex);
            }
            return chkaccount;
        }

        /// <summary>
        /// Returns a new list on each call. Each key is the numeric transport value and each string
        /// is its display text. The same three pairs are returned by GetVoiceServerTransports.
        /// </summary>
        public static List<KeyValuePair<int, string>> GetSIPTransports()
        {
            
            return new List<KeyValuePair<int, string>>
            {
                 new KeyValuePair<int, string>(0, "UDP"),
                 new KeyValuePair<int, string>(1, "TCP"),
                 new KeyValuePair<int, string>(2, "TLS")
            };
        }

        /// <summary>
        /// Returns the transports offered for the recording server: only keys 0 and 1, unlike the
        /// three-entry SIP transport list.
        /// </summary>
        public static List<KeyValuePair<int, string>> GetRecTransports()
        {
            return new List<KeyValuePair<int, string>>
            {
                 new KeyValuePair<int, string>(0, "UDP"),
                 new KeyValuePair<int, string>(1, "TLS")
            };
        }
        /// <summary>
        /// Loads the row whose AccountId matches the argument and copies almost every field onto
        /// it. It then applies a few overrides and list rules and commits once. The argument is
        /// used only as a value source; its own AccountId picks the target row, so a missing id
        /// makes Single throw and the method returns false. Because UpdateAppActiveAccount runs in
        /// finally, App.ActiveAccount is reloaded from whichever row is flagged active, even when
        /// this update failed.
        /// </summary>
        public static bool UpdateAccount(Account account)
        {
            bool chkaccount = false;
            try {
                ZENROVIKCatalog db = new ZENROVIKCatalog(GlobalVariables.Connection);
                // Single throws if no row, or more than one row, has this id. The catch below
                // turns that into a false result.
                var appactiveaccount = db.tblAccount.Where(a => a.AccountId == account.AccountId).Single();
                appactiveaccount.AccountId = account.AccountId;
                appactiveaccount.AccountName = account.AccountName;
                appactiveaccount.Username = account.Username;
                appactiveaccount.Password = account.Password;
                appactiveaccount.Server = account.Server;
                appactiveaccount.IsProxy = account.IsProxy;
                appactiveaccount.Proxy = account.Proxy;
                appactiveaccount.DisplayName = account.DisplayName;
                appactiveaccount.AuthName = account.AuthName;
                appactiveaccount.VoicemailNumber = account.VoicemailNumber;
                appactiveaccount.VoicemailPass = account.VoicemailPass;
                appactiveaccount.SIPTransport = account.SIPTransport;
                appactiveaccount.RegisterExp = account.RegisterExp;
                appactiveaccount.ClientSIPPort = account.ClientSIPPort;
                appactiveaccount.ConnectivityMode = account.ConnectivityMode;
                appactiveaccount.DTMFMode = account.DTMFMode;
                appactiveaccount.KeepAliveDurationWiFi = account.KeepAliveDurationWiFi;
                appactiveaccount.KeepAliveDurationCellData = account.KeepAliveDurationCellData;
                appactiveaccount.IsSecureRTP = account.IsSecureRTP;
                appactiveaccount.WiFiDisconnectAlert = account.WiFiDisconnectAlert;
                appactiveaccount.HoldType = account.HoldType;
                appactiveaccount.DialPlan = account.DialPlan;
                appactiveaccount.IsVolumeControl = account.IsVolumeControl;
                appactiveaccount.WiFiCodec = account.WiFiCodec;
                appactiveaccount.WiFiCodecValues = account.WiFiCodecValues;
                appactiveaccount.MobileDataCodec = account.MobileDataCodec;
                appactiveaccount.MobileDataCodecValues = account.MobileDataCodecValues;
                appactiveaccount.RTPPacketization = account.RTPPacketization;
                appactiveaccount.ToneLocalization = account.ToneLocalization;
                appactiveaccount.RingTone = account.RingTone;
                appactiveaccount.RingtoneIndex = account.RingtoneIndex;
                // The path is normalised to the bundled default file when the submitted path is
                // "Default" or empty, or when the index equals BizRTC.DEFAULT_RINGTONE_INDEX. A
                // null path with a non-default index falls to the else branch and is stored as
                // null. getActiveAccount later maps that null to the same default file.
                if (account.RingtonePath == "Default" || account.RingtonePath == string.Empty || BizRTC.DEFAULT_RINGTONE_INDEX == account.RingtoneIndex)
                {
                    appactiveaccount.RingtonePath = BizRTC.BIZRTC_TONES + "ringtone.wav";
                }
                else
                {
                    appactiveaccount.RingtonePath = account.RingtonePath;
                }
                appactiveaccount.LogLevel = account.LogLevel;
                appactiveaccount.IsRunInBackground = account.IsRunInBackground;
                appactiveaccount.IsAutoProvisioning = account.IsAutoProvisioning;
                appactiveaccount.MexthuntGroupdId = account.MexthuntGroupdId;
                appactiveaccount.CellNumber = account.CellNumber;
                appactiveaccount.OSType = account.OSType;
                appactiveaccount.ClientMode = account.ClientMode;
                appactiveaccount.ProfileMode = account.ProfileMode;
                appactiveaccount.IsAccountActive = account.IsAccountActive;
                appactiveaccount.AutoServer = account.AutoServer;
                appactiveaccount.AutoUsername = account.AutoUsername;
                appactiveaccount.AutoPassword = account.AutoPassword;
                appactiveaccount.IsUCServer = account.IsUCServer;
                appactiveaccount.UCServer = account.UCServer;
                appactiveaccount.UCUsername = account.UCUsername;
                appactiveaccount.UCPassword = account.UCPassword;
                appactiveaccount.BootIP = account.BootIP;
                appactiveaccount.BootPort = account.BootPort;
                appactiveaccount.BootUserName = account.BootUserName;
                appactiveaccount.BootPassword = account.BootPassword;
                appactiveaccount.IsSoftaec = account.IsSoftaec;
                appactiveaccount.EchoTailLength = account.EchoTailLength;
                appactiveaccount.PlaybackBuffer = account.PlaybackBuffer;
                appactiveaccount.CaptureBuffer = account.CaptureBuffer;
                appactiveaccount.jbPrefetchData = account.jbPrefetchData;
                appactiveaccount.jbMaxDelay = account.jbMaxDelay;
                appactiveaccount.SIPTos = account.SIPTos;
                appactiveaccount.RTPTos = account.RTPTos;
                appactiveaccount.IsBPF = account.IsBPF;
                appactiveaccount.IsEqualizer = account.IsEqualizer;
                appactiveaccount.EBand1 = account.EBand1;
                appactiveaccount.EBand2 = account.EBand2;
                appactiveaccount.EBand3 = account.EBand3;
                appactiveaccount.EBand4 = account.EBand4;
                appactiveaccount.EBand5 = account.EBand5;
                appactiveaccount.OperationMode = account.OperationMode;
                appactiveaccount.MutePKeyValue = account.MutePKeyValue;
                appactiveaccount.EnableICE = account.EnableICE;
                appactiveaccount.EnableMultiSession = account.EnableMultiSession;
                appactiveaccount.LoginPassword = account.LoginPassword;
                appactiveaccount.LoginUsername = account.LoginUsername;
                appactiveaccount.IsOverride = account.IsOverride;
                appactiveaccount.StunServer = account.StunServer;
                appactiveaccount.TurnUser = account.TurnUser;
                appactiveaccount.TurnPassword = account.TurnPassword;
                appactiveaccount.PortForward = account.PortForward;
                appactiveaccount.NotificationServer = account.NotificationServer;
                appactiveaccount.USNDomain = account.USNDomain;
                appactiveaccount.USProxy = account.USProxy;
                appactiveaccount.VoiceServerSubPort = account.VoiceServerSubPort;
                appactiveaccount.USNDeploymentType = account.USNDeploymentType;
                appactiveaccount.TurnServerOnPrimIP = account.TurnServerOnPrimIP;
                appactiveaccount.TurnServerOffPrimIP = account.TurnServerOffPrimIP;
                appactiveaccount.VoiceServerSIPTransport = account.VoiceServerSIPTransport;
                appactiveaccount.ManagementPortal = account.ManagementPortal;
                appactiveaccount.SecuredMedia = account.SecuredMedia;
                appactiveaccount.MLC_DSS_Enable = account.MLC_DSS_Enable;
                appactiveaccount.DSS_WEBURL = account.DSS_WEBURL;
                appactiveaccount.RINGING_DEVICE = account.RINGING_DEVICE;
                appactiveaccount.AudioDevice = account.AudioDevice;
                appactiveaccount.InputAudioDevice = account.InputAudioDevice;
                appactiveaccount.RingDeviceIndex = account.RingDeviceIndex;



                Logger.Log(LogLevel.Debug, "SIPTransport::" + appactiveaccount.SIPTransport, string.Empty);
                Logger.Log(LogLevel.Debug, "ManagementPortal::" + appactiveaccount.ManagementPortal, string.Empty);
                Logger.Log(LogLevel.Debug, "USNDomain::" + appactiveaccount.USNDomain, string.Empty);
                Logger.Log(LogLevel.Debug, "TurnServerOnPrimIP::" + appactiveaccount.TurnServerOnPrimIP, string.Empty);
                Logger.Log(LogLevel.Debug, "TurnServerOffPrimIP::" + appactiveaccount.TurnServerOffPrimIP, string.Empty);
                Logger.Log(LogLevel.Debug, "USNDeploymentType::" + appactiveaccount.USNDeploymentType, string.Empty);
                Logger.Log(LogLevel.Debug, "Management Portal ::" + appactiveaccount.ManagementPortal, string.Empty);

                // These assignments run after the field copies above, so they replace the
                // submitted mobile-data codec lists and the Boot values. The submitted
                // MobileDataCodec, MobileDataCodecValues, BootIP, BootUserName and BootPassword
                // never reach the database through this method.
                appactiveaccount.MobileDataCodec = "0q1q2";
                appactiveaccount.MobileDataCodecValues = "1q1q1";
                appactiveaccount.BootIP = string.Empty;
                appactiveaccount.BootUserName = string.Empty;
                appactiveaccount.BootPassword = string.Empty;


                /*DNS*/
                appactiveaccount.IsDNS = account.IsDNS;
                appactiveaccount.DNSServer = account.DNSServer;
                /*REGISTER*/
                appactiveaccount.RegisterRoute = account.RegisterRoute;

                appactiveaccount.IsHideEmergencyButton = account.IsHideEmergencyButton;
                appactiveaccount.EnableEmergencyCalling = account.EnableEmergencyCalling;
                appactiveaccount.ShareEmergencyLocation = account.ShareEmergencyLocation;
                appactiveaccount.LocationSelectionTimeout = account.LocationSelectionTimeout;
                appactiveaccount.DefaultEmergencyPkeyIndex = account.DefaultEmergencyPkeyIndex;
                appactiveaccount.IsRecordingFeature = account.IsRecordingFeature;

                
                    // The recording columns are copied only while the flag is on. Turning
                    // recording off keeps the previously stored rec* values in the row rather than
                    // clearing them.
                    if (appactiveaccount.IsRecordingFeature)
                    {
                        appactiveaccount.recServer = account.recServer;
                        appactiveaccount.recUser = account.recUser;
                        appactiveaccount.recProxy = account.recProxy;
                        appactiveaccount.recStartRTPPort = account.recStartRTPPort;
                        appactiveaccount.recSourcePort = account.recSourcePort;
                        appactiveaccount.recOptions = account.recOptions;
                        appactiveaccount.recAware = account.recAware;
                        appactiveaccount.recRTPPacketization = account.recRTPPacketization;
                        appactiveaccount.recTransport = account.recTransport;
                        appactiveaccount.recSecuredMedia = account.recSecuredMedia;
                    }
                
            
                appactiveaccount.IsSurvivabilityMode = account.IsSurvivabilityMode;

                // Servers, Proxies and USNDomains are comma-separated lists that getActiveAccount
                // later splits index by index. These locals are working copies used to decide
                // which form gets stored.
                string tempserver = account.Servers;
                string tempproxy = account.Proxies;
                string tempUsnDomain = account.USNDomains;

                Logger.Log(LogLevel.Debug, "tempserver" + tempserver +"tempproxy" + tempproxy, string.Empty);
                Logger.Log(LogLevel.Debug, "tempUsnDomain" + tempUsnDomain + "account.USNDomains" + account.USNDomains, string.Empty);

                // This branch is taken only when both the server list and the proxy list are
                // non-null and non-empty. Otherwise the else branch stores all four list columns
                // exactly as submitted.
                if (tempserver != null && tempproxy != null && tempserver != string.Empty && tempproxy != string.Empty)
                {
                   // Commas are turned into spaces and then trimmed, so a list made only of
                   // separators collapses to "". For example, ", ," becomes "   " and then "".
                   tempserver = tempserver.Replace(',', ' ');
                   tempproxy=     tempproxy.Replace(',', ' ');
                     if (tempUsnDomain == string.Empty && tempUsnDomain != null)
                 { tempUsnDomain = tempUsnDomain.Replace(',', ' '); }
                    tempserver = tempserver.Trim();
                    tempproxy = tempproxy.Trim();
                    // Both trimmed lists empty means the submitted values held only commas and
                    // spaces. The empty proxy string is then written to GlobalVariables.server[0]
                    // and proxy[0], and also stored as both the Servers and Proxies columns.
                    if (tempserver == string.Empty && tempproxy == string.Empty)
                    {
                        GlobalVariables.server[0] = tempproxy;
                        GlobalVariables.proxy[0] = tempproxy;

                        appactiveaccount.Servers = GlobalVariables.server[0] ;
                        appactiveaccount.Proxies = GlobalVariables.proxy[0] ;

                    }
                else
                    {
                        // When real entries remain, the original submitted strings are stored,
                        // commas included. The space-replaced copies are used only for the
                        // emptiness test above.
                        appactiveaccount.Servers = account.Servers;
                        appactiveaccount.Proxies = account.Proxies;
                    }
                    // This is true only for an exactly empty domain list. In that case "" goes
                    // into GlobalVariables.UsnDomain[0] and the column; any other value, null
                    // included, is stored as submitted. Transports is copied unchanged on both
                    // paths.
                    if (tempUsnDomain == string.Empty && tempUsnDomain != null)
                    {
                        GlobalVariables.UsnDomain[0] = tempUsnDomain;
                        appactiveaccount.USNDomains = GlobalVariables.UsnDomain[0];
                        appactiveaccount.Transports = account.Transports;
                    }
                   else {
                        appactiveaccount.Transports = account.Transports;
                        appactiveaccount.USNDomains = account.USNDomains;
                    }
                }
                else
                {
                    // If either list is null or empty, all four list columns are stored unchanged
                    // and no GlobalVariables array is touched.
                    appactiveaccount.Servers = account.Servers;
                    appactiveaccount.Proxies = account.Proxies;
                    appactiveaccount.USNDomains = account.USNDomains;
                    appactiveaccount.Transports = account.Transports;
                }

                appactiveaccount.MLC_DSS_Key_Name = account.MLC_DSS_Key_Name;

                appactiveaccount.EmergencyCallList = account.EmergencyCallList;
                appactiveaccount.EmergencyPKeyList = account.EmergencyPKeyList;
                Logger.Log(LogLevel.Debug, "Commit the account to DB ::", string.Empty);
                // All field changes reach the database in this single SubmitChanges. If it throws,
                // nothing from this call is saved.
                db.SubmitChanges();
                chkaccount = true;
            }
            catch (Exception ex)
            {
                chkaccount = false;
                Logger.LogException("ACCOUNT UPDATE", ex);
            }
            finally
            {
                // Runs on both success and failure, so App.ActiveAccount is re-read from the table
                // after every attempt.
                UpdateAppActiveAccount();
            }
            return chkaccount;
        }


        /// <summary>
        /// Returns every row in the table. An empty table gives an empty list, while a query
        /// failure gives null, so callers must handle both cases.
        /// </summary>
        public static List<Account> GetAllAccounts() {

            List<Account> account = new List<Account>();
            try
            {
                ZENROVIKCatalog db = new ZENROVIKCatalog(GlobalVariables.Connection);
                account = db.tblAccount.Select(c => c).ToList();


            }
            catch (Exception ex)
            {
                account = null;
                Logger.LogException("ACCOUNT UPDATE", ex);
            }
            return account;
        }

        /// <summary>
        /// Get active account
        /// </summary>
        /// <returns></returns>
        public static AccountSetting_Wrapper getActiveAccount()
        {
            
            // Builds a fresh engine settings wrapper from the row whose AccountId matches
            // App.ActiveAccount. Some fields come from the row with defaults applied, while others
            // are fixed constants whatever is stored. Any exception anywhere in the mapping,
            // including a null App.ActiveAccount or a malformed list column, is logged and the
            // method returns null instead of a partly filled wrapper.
            Logger.Log(LogLevel.Debug, "GET ACTIVE WRAPPER ACCOUNT", "AccountViewModel", "getActiveAccount");
            var account = new AccountSetting_Wrapper();
            try
            {

               // Reads the row through App.ActiveAccount.AccountId rather than the IsAccountActive
               // flag. If the cached entity is null, the NullReferenceException is caught below
               // and null is returned.
               var activeAccount = (from a in new ZENROVIKCatalog(GlobalVariables.Connection).tblAccount
                                     where a.AccountId == App.ActiveAccount.AccountId
                                      select a).Single();

                // Each text field is normalised so that a null column becomes string.Empty; the
                // wrapper never receives null for these seven values.
                account.chAccountname = activeAccount.AccountName == null || activeAccount.AccountName == string.Empty ? string.Empty : activeAccount.AccountName;
                account.chUsername = activeAccount.Username == null || activeAccount.Username == string.Empty ? string.Empty : activeAccount.Username;
                account.chAuthname = activeAccount.AuthName == null || activeAccount.AuthName == string.Empty ? string.Empty : activeAccount.AuthName;
                account.chDisplayname = activeAccount.DisplayName == null || activeAccount.DisplayName == string.Empty ? string.Empty : activeAccount.DisplayName;
                account.chPassword = activeAccount.Password == null || activeAccount.Password == string.Empty ? string.Empty : activeAccount.Password;
                account.chServer = activeAccount.Server == null || activeAccount.Server == string.Empty ? string.Empty : activeAccount.Server;
                account.chProxy = activeAccount.Proxy == null || activeAccount.Proxy == string.Empty ? string.Empty : activeAccount.Proxy;
                account.bProxy = activeAccount.IsProxy;
                // The wrapper's ringtone number is always 0 here; the ringtone is conveyed through
                // mRingtonePath below.
                account.ringtone = 0;

                // Unlike the check in UpdateAccount, this test also covers null. A stored null
                // path, "Default", "", or the default index all select the bundled ringtone file.
                if (activeAccount.RingtonePath == null || activeAccount.RingtonePath == "Default" || activeAccount.RingtonePath == string.Empty || BizRTC.DEFAULT_RINGTONE_INDEX == activeAccount.RingtoneIndex)
                {
                    account.mRingtonePath = BizRTC.BIZRTC_TONES + "ringtone.wav";
                }
                else
                {
                    account.mRingtonePath = activeAccount.RingtonePath;
                }
               
            

                #region Audio Settings Changes
                account.chLoginUser = activeAccount.LoginUsername == null || activeAccount.LoginUsername == string.Empty ? string.Empty : activeAccount.LoginUsername;
                account.chLoginPassword = activeAccount.LoginPassword == null || activeAccount.LoginPassword == string.Empty ? string.Empty : activeAccount.LoginPassword;
                account.mIsDSSConsoleEnable = activeAccount.MLC_DSS_Enable;

                // "Default", an empty or a null name maps to "Wave mapper", the Windows default
                // audio device. The same rule applies to the output and input devices below.
                if (activeAccount.RINGING_DEVICE == null || activeAccount.RINGING_DEVICE == "" || activeAccount.RINGING_DEVICE == string.Empty || activeAccount.RINGING_DEVICE == "Default")
                {
                    account.mAudioDevice = "Wave mapper";
                }
                else
                {
                    account.mAudioDevice = activeAccount.RINGING_DEVICE;
                }
                if (activeAccount.AudioDevice == null || activeAccount.AudioDevice == "" || activeAccount.AudioDevice == string.Empty || activeAccount.AudioDevice == "Default")
                {
                    account.mOutputAudioDevice = "Wave mapper";
                }
                else
                {
                    account.mOutputAudioDevice = activeAccount.AudioDevice;
                }
                if (activeAccount.InputAudioDevice == null || activeAccount.InputAudioDevice == "" || activeAccount.InputAudioDevice == string.Empty || activeAccount.InputAudioDevice == "Default")
                {
                    account.mInputAudioDevice = "Wave mapper";
                }
                else
                {
                    account.mInputAudioDevice = activeAccount.InputAudioDevice;
                }
                // A stored mute key of 0 is replaced with 16. Any other value passes through
                // unchanged.
                account.iMutePkey = activeAccount.MutePKeyValue == 0 ? 16 : activeAccount.MutePKeyValue;
                #endregion
                // Registration expiry, connectivity mode, DTMF type, Wi-Fi disconnection alert and
                // both volumes are fixed values here. The stored RegisterExp, ConnectivityMode,
                // DTMFMode and WiFiDisconnectAlert columns are not read by this method.
                account.iRegisterExp = 3600;
                account.connnectivityMode = 2;
                account.dtmftype = (DTMFTYPE)0;
                account.wifikeepalivetime = activeAccount.KeepAliveDurationWiFi;
                account.cellkeepaliveTime = activeAccount.KeepAliveDurationCellData;
                account.bWiFiDisconnectionAlert = false;
                             
                account.micVolume = 1;
                account.speakerVolume = 1;
                account.isVolumeControl = activeAccount.IsVolumeControl;

                // Besides filling the wrapper, this sets the process-wide
                // GlobalVariables.DSS_Enable flag as a side effect. The disabled path also clears
                // GlobalVariables.DSS_WEBURL.
                if (activeAccount.MLC_DSS_Enable)
                {
                    account.mIsDSSConsoleEnable = activeAccount.MLC_DSS_Enable;
                    GlobalVariables.DSS_Enable = true; 
                }
                else
                {
                    GlobalVariables.DSS_Enable = false;
                    GlobalVariables.DSS_WEBURL = false;
                }
                Logger.Log(LogLevel.Debug, " Wrapper DSS ENable" + account.mIsDSSConsoleEnable.ToString(), string.Empty);


                account.ipTime = activeAccount.RTPPacketization;
                account.mAEC = activeAccount.IsSoftaec;

                // The echo tail length is passed on only when software echo cancellation is on;
                // otherwise 0 is sent whatever is stored.
                if (account.mAEC)
                {
                    account.mEchoTailLength = activeAccount.EchoTailLength;
                }
                else
                {
                    account.mEchoTailLength = 0;
                }
         
                // A stored 0 means "not set" for both jitter-buffer values and is replaced by the
                // BizRTC defaults. Any non-zero value is used as is.
                account.mJBMaxDelay = activeAccount.jbMaxDelay == 0 ? BizRTC.DEFAULT_JB_MAX_DELAY : activeAccount.jbMaxDelay;
                account.mJBPrefetchDelay = activeAccount.jbPrefetchData == 0 ? BizRTC.DEFAULT_JB_PREFETCH_DELAY : activeAccount.jbPrefetchData;
                account.mPlayBackBuffer = activeAccount.PlaybackBuffer;
                account.mCaptureBuffer = activeAccount.CaptureBuffer;

                // Recording is reported as enabled only when the flag is set and a recording
                // server is stored. With the flag on but recServer empty, the wrapper gets false
                // and none of the rec_* fields are filled.
                if (activeAccount.IsRecordingFeature && activeAccount.recServer != null && activeAccount.recServer != string.Empty )
                {
                    account.IsRecordingFeature = true;
                }
                else
                {
                    account.IsRecordingFeature = false;
                }

                if (account.IsRecordingFeature)
                {
                    account.rec_server = activeAccount.recServer;
                    account.rec_user = activeAccount.recUser;
                    account.rec_proxy = activeAccount.recProxy;
                    account.rec_StartRTPPort = activeAccount.recStartRTPPort;
                    account.rec_SourcePort = activeAccount.recSourcePort;
                    account.rec_aware = activeAccount.recAware;
                    account.rec_options = activeAccount.recOptions;
                    account.rec_RTPPacketization = activeAccount.recRTPPacketization;
                    account.rec_Transport = activeAccount.recTransport;
                    // Secured media for recording is copied only when secured remote access is on.
                    // Otherwise rec_SecuredMedia keeps the wrapper's initial value.
                    if (activeAccount.IsSecuredRemoteAccess)
                    {
                        account.rec_SecuredMedia = activeAccount.recSecuredMedia;
                    }
                }
                // The Wi-Fi codec list is derived from the two 'q'-separated columns (see
                // GetWifiCodecString). A null in either column throws there and makes this whole
                // method return null.
                account.chWiFiAudioCodec = GetWifiCodecString(activeAccount.WiFiCodecValues, activeAccount.WiFiCodec);
                // The cellular codec list, client mode and OS type are fixed values, independent
                // of the stored MobileDataCodec, ClientMode and OSType columns.
                account.chCellAudioCodec = "0,1";
                account.iClientmode = (CLIENTMODE)0;
                account.iOStype =  0;
                account.loglevel = activeAccount.LogLevel;
                Console.WriteLine("Active Account  " + activeAccount.LogLevel);
                Console.WriteLine("Account Log level" + account.loglevel);
                account.bisActive = activeAccount.IsAccountActive;
                account.mRTPToS = activeAccount.RTPTos;
                account.mSIPTos = activeAccount.SIPTos;
                // The MAC address field carries App.ClientUniqueId rather than a value from the
                // account row.
                account.chMacAddress = App.ClientUniqueId;
                account.bEnableTurn = activeAccount.EnableICE;
                account.EnableMultiSession = activeAccount.EnableMultiSession;
                account.sipTransport = activeAccount.SIPTransport;
                account.TurnServer = activeAccount.StunServer;
                account.TurnUser = activeAccount.TurnUser;
                account.TurnPassword = activeAccount.TurnPassword;

                account.iSiplocalport = activeAccount.ClientSIPPort;
                /* Set DNS config*/


                
                account.bEnableDNS = activeAccount.IsDNS;
                account.mDNSServer = activeAccount.DNSServer;

                /* Set Register Route Config */
                account.iRegisterRoute = activeAccount.RegisterRoute;

                /* Survivability MOde */

                account.bSurvivability = activeAccount.IsSurvivabilityMode;

                Logger.Log(LogLevel.Debug, " account.bSurvivability " + account.bSurvivability.ToString(), string.Empty);
                account.iVoiceServerSubPort = activeAccount.VoiceServerSubPort;
                account.iUSNDeploymentType = activeAccount.USNDeploymentType;
              account.chTurnServerOnPrim = activeAccount.TurnServerOnPrimIP;
                account.chTurnServerOffPrim = activeAccount.TurnServerOffPrimIP;
                account.bPortForward = activeAccount.PortForward;
                account.bSecuredMedia = activeAccount.SecuredMedia;

                // Multi-proxy mode is switched on when either remote-access flag is set in the
                // row.
                if (activeAccount.IsRemoteAccess || activeAccount.IsSecuredRemoteAccess )
                {
                    account.bMultiproxy = true;
                }
                else
                {
                    account.bMultiproxy = false;
                }

                Logger.Log(LogLevel.Debug, " activeAccount.IsRemoteAccess " + activeAccount.IsRemoteAccess.ToString(), string.Empty);
                Logger.Log(LogLevel.Debug, " account.bMultiproxy " + account.bMultiproxy.ToString(), string.Empty);

                account.chuSProxy = activeAccount.USProxy;
                account.chClientSipDomain = activeAccount.USNDomain;

                account.isHideEmergencyButton = activeAccount.IsHideEmergencyButton;
                account.bEnableEmergencyCalling = activeAccount.EnableEmergencyCalling;
                account.bShareLocation = activeAccount.ShareEmergencyLocation;
               
                // Dial-plan rules are attached only when the row has an id and at least one rule
                // exists. Otherwise dialRule keeps the wrapper's initial value.
                if (activeAccount.AccountId.HasValue)
                {
                    List<DialPlanRule> dialPlanRules = DialPlanRuleViewModel.GetDialPlanRules(activeAccount.AccountId.Value);
                    if (dialPlanRules != null && dialPlanRules.Count > 0)
                    {
                        List<string> dialRules = new List<string>();
                        string rule = string.Empty;
                        for (int i = 0; i < dialPlanRules.Count ; i++)
                        {
                            // Each rule is flattened into one string, with the four parts
                            // separated by the letter S. For instance, values 1, 0, "9" and "0"
                            // give "1S0S9S0". Rule order follows the list returned by
                            // GetDialPlanRules.
                            rule = dialPlanRules[i].EnableRule + "S" + dialPlanRules[i].Type + "S" + dialPlanRules[i].Pattern + "S" + dialPlanRules[i].Prefix;                            
                            dialRules.Add(rule);
                        }
                        account.dialRule = dialRules;
                    }

                }


                // Emergency numbers are extracted only when a list is stored and emergency calling
                // is enabled. Otherwise chEmergencyList is left at its initial value.
                if (activeAccount.EmergencyCallList!=null && activeAccount.EmergencyCallList != string.Empty && activeAccount.EnableEmergencyCalling )
                {


                    // The stored list is expected to end in one separator character, which is cut
                    // off before splitting. For example, "911:Police$112:EU$" becomes
                    // "911:Police$112:EU".
                    string emList = activeAccount.EmergencyCallList.Substring(0,activeAccount.EmergencyCallList.Length-1);
                    string tempEmergencyList = "";
                    foreach(string s in emList.Split('$'))
                    {
                        // Everything before the first ':' of each '$' entry is kept. The example
                        // above yields "911,112," and then "911,112" after the last character is
                        // dropped. An entry with no ':' makes IndexOf return -1, so Substring
                        // throws and the whole method returns null.
                        int n = s.IndexOf(':');
                        tempEmergencyList = tempEmergencyList + s.Substring(0, n) + ",";
                    }


                    Logger.Log(LogLevel.Warning, "tempEmergencyList" + tempEmergencyList, string.Empty);
                    account.chEmergencyList = tempEmergencyList.Substring(0, tempEmergencyList.Length-1);
                }

                // The list is always created, so callers get an empty list rather than null when
                // survivability is off or no entry qualifies.
                account.RedundantServer = new List<string>();
                //To check the Survivability Enabled
                if (activeAccount.IsSurvivabilityMode && activeAccount.Proxies != null)
                {
                    // The four columns are parallel comma-separated lists read by the same index.
                    // If Servers, USNDomains or Transports is null or has fewer entries than
                    // Proxies, the access throws and the method returns null.
                    var servers = activeAccount.Servers.Split(',');
                    var proxies = activeAccount.Proxies.Split(',');
                    var usndomains = activeAccount.USNDomains.Split(',');
                    var usntransport = activeAccount.Transports.Split(',');


                    // The proxy count drives the loop. Entries whose server, proxy or transport is
                    // empty are skipped, while an empty domain is still accepted.
                    for (int i = 0; i < proxies.Count(); i++)
                    {
                        if (servers[i] != null && proxies[i] != null && proxies[i] != string.Empty && servers[i] != string.Empty && usntransport[i] != null && usntransport[i] != string.Empty)
                        {
                            // Each entry is joined as server,proxy,domain,USProxy,transport. For
                            // example, Servers "a,b", Proxies "p,q", USNDomains "d,e", Transports
                            // "0,1" and USProxy "u" give "a,p,d,u,0" and "b,q,e,u,1".
                            account.RedundantServer.Add(servers[i] + "," + proxies[i] + "," + usndomains[i] + "," + activeAccount.USProxy + "," + usntransport[i]);

                        }
                    }

                    Console.WriteLine("Servers Proxies count:" + account.RedundantServer.Count());
                }



            }
            catch (Exception ex)
            {
                // Any failure discards the partly built wrapper so that callers only ever see a
                // complete result or null.
                account = null;
                Logger.LogException("GET ACTIVE ACCOUNT", ex);
            }
            return account;
        }

        /// <summary>
        /// Reads the stored SiteKey of the active row and returns whatever
        /// SecureTrialManger.CheckSitekey makes of it. Both log lines record only whether the key
        /// is empty or present, never its text. Any exception, including zero or several active
        /// rows, yields string.Empty.
        /// </summary>
        public static string GetSiteKeyForCurrentAccount()
        {
            string sk = string.Empty;
            try
            {
                var db = new ZENROVIKCatalog(GlobalVariables.Connection);
                SecureTrialManger securetria = new SecureTrialManger();
                var tempsk = (from a in db.tblAccount
                              where a.IsAccountActive == true
                              select a.SiteKey).Single();
                Logger.Log(LogLevel.Warning, "in get site key for current account temp sitekey" + (string.IsNullOrEmpty(tempsk) ? " empty" : " present"), "GetSiteKeyForCurrentAccount", "GetSiteKeyForCurrentAccount");
               
                    
                
                // The raw column value is passed in as stored, null included; the check decides
                // the returned key.
                sk = securetria.CheckSitekey(tempsk);
                Logger.Log(LogLevel.Warning, "in get site key for current account result sitekey" + (string.IsNullOrEmpty(sk) ? " empty" : " present"), "GetSiteKeyForCurrentAccount", "GetSiteKeyForCurrentAccount");
           }
            catch (Exception ex)
            {
                Logger.LogException("GET SITE KEY", ex);
                sk = string.Empty;
            }
            return sk;
        }
        /// <summary>
        /// Returns the entity flagged IsAccountActive, or null when the lookup fails. The three
        /// audio device fields are set to "Default" on the returned object only; this method does
        /// not call SubmitChanges.
        /// </summary>
        public static Account GetCurrentAccount()
        {
            Account account = new Account();

            try
            {
                var db = new ZENROVIKCatalog(GlobalVariables.Connection);
                account = (from a in db.tblAccount
                           where a.IsAccountActive == true
                           select a).Single();

                // "Default" is the value that getActiveAccount maps to "Wave mapper" when it reads
                // the same three columns from the table.
                account.RINGING_DEVICE = "Default";
                account.AudioDevice = "Default";
                account.InputAudioDevice = "Default";
            }
            catch (Exception ex)
            {
                account = null;
                Logger.LogException("GET CURRENT ACCONUT", ex);
            }
            Logger.LogFunction("GET CURRENT ACTIVE DB ACCOUNT", "ACCOUNTVIEWMODEL", "GetCurrentAccount");
            return account;
        }

        /// <summary>
        /// Reloads the shared App.ActiveAccount from the row flagged IsAccountActive. The writers
        /// in this class call it after every commit attempt. It returns false when zero or several
        /// rows are flagged.
        /// </summary>
        public static bool UpdateAppActiveAccount()
        {
            bool chkaccount = false;
            try
            {
                var db = new ZENROVIKCatalog(GlobalVariables.Connection);


                // The cache is cleared before the query, so a failed lookup leaves
                // App.ActiveAccount null rather than holding an outdated entity. Later calls that
                // dereference it, such as getActiveAccount, then fail inside their own try blocks.
                App.ActiveAccount = null;
                App.ActiveAccount = (from a in db.tblAccount
                                     where a.IsAccountActive == true
                                     select a).Single();

                chkaccount = true;

            }
            catch (Exception ex)
            {
                chkaccount = false;
                Logger.LogException("UPDATE ACTIVE ACCONUT IN APP.XAML.CS", ex);
            }

            return chkaccount;

        }

        /// <summary>
        /// Overwrites only the Username column of the active row and commits. The cache is
        /// refreshed in finally either way.
        /// </summary>
        public static bool UpdateUsername(string Username)
        {

            bool chkaccount = false;
            try
            {
                ZENROVIKCatalog db = new ZENROVIKCatalog(GlobalVariables.Connection);

                var appactiveaccount = (from a in db.tblAccount
                                        where a.IsAccountActive == true
                                        select a).Single();


                appactiveaccount.Username = Username;
               
                db.SubmitChanges();
                chkaccount = true;
            }
            catch (Exception ex)
            {
                Logger.LogException("UPDATE USERNAME", ex);
                chkaccount = false;
            }
            finally
            {
                UpdateAppActiveAccount();
            }
            return chkaccount;
        }

        /// <summary>
        /// Stores a new ringing device index on the active row, then refreshes App.ActiveAccount,
        /// even when the update fails.
        /// </summary>
        public static bool UpdateRingDeviceIndex(int RingDeviceIndex)
        {

            bool chkaccount = false;
            try
            {
                ZENROVIKCatalog db = new ZENROVIKCatalog(GlobalVariables.Connection);

                var appactiveaccount = (from a in db.tblAccount
                                        where a.IsAccountActive == true
                                        select a).Single();


                appactiveaccount.RingDeviceIndex = RingDeviceIndex;

                db.SubmitChanges();
                chkaccount = true;
            }
            catch (Exception ex)
            {
                Logger.LogException("UPDATE RingDeviceIndex", ex);
                chkaccount = false;
            }
            finally
            {
                UpdateAppActiveAccount();
            }
            return chkaccount;
        }


        /// <summary>
        /// Writes four feature flags onto the active row in one commit. The argument order differs
        /// from the order of assignment, so callers must pass the zero-touch flag first.
        /// getActiveAccount later reads IsRecordingFeature, IsRemoteAccess and
        /// IsSecuredRemoteAccess from this row.
        /// </summary>
        public static bool UpdateAddOn(bool ZeroTouchFlag,bool RecordingFlag, bool RemoteAccessFlag, bool SecreureAcessFlag)
        { 
            bool chkaccount = false;
            try
            {
                ZENROVIKCatalog db = new ZENROVIKCatalog(GlobalVariables.Connection);

                var appactiveaccount = (from a in db.tblAccount
                                        where a.IsAccountActive == true
                                        select a).Single();


                appactiveaccount.IsRecordingFeature = RecordingFlag;
                appactiveaccount.IsRemoteAccess = RemoteAccessFlag;
                appactiveaccount.IsSecuredRemoteAccess = SecreureAcessFlag;
                appactiveaccount.IsZeroTouch = ZeroTouchFlag;         
                
                db.SubmitChanges();
                chkaccount = true;
            }
            catch (Exception ex)
            {
                Logger.LogException("UPDATE UpdateRecordingFeature", ex);
                chkaccount = false;
            }
            finally
            {
                UpdateAppActiveAccount();
            }
            return chkaccount;
        }
        /// <summary>
        /// Applies one-shot credentials left in the current user's registry key to the active row
        /// and removes them afterwards. Nothing is applied unless a non-empty SiteKey value is
        /// present. With both UserName and Password present, the account is updated and the engine
        /// is sent a PROMPT_USER_OK event carrying them. With only ProvisioningURL present, just
        /// ManagementPortal is updated. It returns true whenever no exception occurs, including
        /// when nothing was changed.
        /// </summary>
        public static bool UpdateUsernamePassword()
        {

            var uiEventInfo = new UIInfo_Wrapper();
            var data = new LineData();
            /* Update Username and Password */
            CommunicationEngine engine = new CommunicationEngine();
            bool isUpdated = false;
            // CreateSubKey opens the subkey for writing, creating it if absent. Write access is
            // needed for the DeleteValue calls in finally.
            var regKey = Microsoft.Win32.Registry.CurrentUser;
            regKey = regKey.CreateSubKey(GlobalVariables.SILENTREGNAME);

            try
            {

                if (regKey.GetValue("SiteKey") != null)
                {
                    string sk = regKey.GetValue("SiteKey").ToString();
                    if (sk != null && sk.Length > 0)
                    {
                        Logger.Log(LogLevel.Warning, "site key not null", "Accountviewmodel", "UpdateUsernamePassword");

                        string uName = (string)regKey.GetValue("UserName");
                        string pwd = (string)regKey.GetValue("Password");
                        string sip = (string)regKey.GetValue("Server");
                        string prov = (string)regKey.GetValue("ProvisioningURL");
                        // Both values must be non-empty before the account credentials are
                        // replaced. With only one of them present, control falls to the
                        // ProvisioningURL branch.
                        if (uName != null && uName.Length > 0 && pwd != null && pwd.Length > 0)
                        {
                            Logger.Log(LogLevel.Warning, "user name password not null", "Accountviewmodel", "UpdateUsernamePassword");

                            // This gate reads the cached App.ActiveAccount. If the cache is null,
                            // the dereference throws, the catch returns false, and the registry
                            // values are still deleted in finally.
                            if (App.ActiveAccount.Username != null && App.ActiveAccount.Password != null)
                            {
                                Logger.Log(LogLevel.Warning, "saving account details account not null", "Accountviewmodel", "UpdateUsernamePassword");

                                var db = new ZENROVIKCatalog(GlobalVariables.Connection);

                                var appactiveaccount = (from a in db.tblAccount
                                                        where a.IsAccountActive == true
                                                        select a).Single();


                                appactiveaccount.Username = uName;
                                appactiveaccount.Password = pwd;
                                appactiveaccount.LoginUsername = uName;
                                appactiveaccount.LoginPassword = pwd;

                                if (sip != null && sip.Length > 0)
                                {
                                    appactiveaccount.Server = sip;
                                }

                                if (prov != null && prov.Length > 0)
                                {
                                    appactiveaccount.ManagementPortal = prov;
                                }

                                
                                db.SubmitChanges();
                                UpdateAppActiveAccount();
                                uiEventInfo.iEvent = BizRTC.PROMPT_USER_OK;
                                // The strings are trimmed and given an explicit NUL terminator for
                                // the native side. ASCII encoding turns any character outside that
                                // range into '?'.
                                byte[] user_name = System.Text.Encoding.ASCII.GetBytes(uName.Trim() + "\0");
                                byte[] password = System.Text.Encoding.ASCII.GetBytes(pwd.Trim() + "\0");
                                unsafe
                                {
                                    // Posted while both strings' bytes are pinned.
                                    fixed (byte* ptr = user_name, ptr2 = password)
                                    {
                                        // Name and Number point into the pinned arrays, so they
                                        // stay valid only until the fixed block ends; the event
                                        // must be posted inside it.
                                        data.Name = (sbyte*)ptr;
                                        data.Number = (sbyte*)ptr2;
                                        engine.PostEventToWrapper(uiEventInfo, data);
                                    }
                                }

                            }
                        }
                        else if (prov != null && prov.Length > 0)
                        {
                            // Reached when the credentials are incomplete but a provisioning URL
                            // exists. Only ManagementPortal changes, and the inner repeat of the
                            // non-empty test always holds at this point.
                            Logger.Log(LogLevel.Warning, "user name password not null", "Accountviewmodel", "UpdateUsernamePassword");

                            Logger.Log(LogLevel.Warning, "saving account details account not null", "Accountviewmodel", "UpdateUsernamePassword");

                            var db = new ZENROVIKCatalog(GlobalVariables.Connection);

                            var appactiveaccount = (from a in db.tblAccount
                                                    where a.IsAccountActive == true
                                                    select a).Single();


                            if (prov != null && prov.Length > 0)
                            {
                                appactiveaccount.ManagementPortal = prov;
                            }

                            db.SubmitChanges();
                            UpdateAppActiveAccount();
                        }

                    }
                }
                // Success is reported even when no SiteKey was found and nothing was written.
                isUpdated = true;
            }
            catch (Exception ex)
            {
                Logger.LogException("UPDATE UpdateUsernamePassword", ex);
                isUpdated = false;
            }
            finally
            {
                // Runs on every path, removing the four one-shot values so that they are applied
                // at most once. The SiteKey value is left in place. Passing false means a value
                // that is already missing is not an error.
                if (regKey != null)
                {
                    regKey.DeleteValue("UserName", false);
                    regKey.DeleteValue("Password", false);
                    regKey.DeleteValue("Server", false);
                    regKey.DeleteValue("ProvisioningURL", false);
                    regKey.Close();
                }
            }
            return isUpdated;


        }
        /// <summary>
        /// Stores the given string as the active row's INILastModified value, unparsed, and then
        /// refreshes the cache.
        /// </summary>
        public static bool UpdateINILastModifed(string Date)
        {

            bool chkaccount = false;
            try
            {
                ZENROVIKCatalog db = new ZENROVIKCatalog(GlobalVariables.Connection);

                var appactiveaccount = (from a in db.tblAccount
                                        where a.IsAccountActive == true
                                        select a).Single();


                appactiveaccount.INILastModified = Date;
                

                db.SubmitChanges();
                chkaccount = true;
            }
            catch (Exception ex)
            {
                Logger.LogException("UPDATE INILASTMODIFIED", ex);
                chkaccount = false;
            }
            finally
            {
                UpdateAppActiveAccount();
            }
            return chkaccount;
        }
   
    /// <summary>
    /// Records activation data on the active row: the site key and three expiry strings, stored as
    /// given. Status is only logged. The site key is logged only as empty or present.
    /// </summary>
    public static bool ActivateLocalAccount(bool Status,string SiteKey,string ExpiryDate, string  AddOnExpiryDate,string GraceExpiryDate)
        {
            Logger.Log(LogLevel.Debug, "=>", string.Empty);
            Logger.Log(LogLevel.Debug, "Status :: " + Status.ToString() + ", SiteKey :: " + (string.IsNullOrEmpty(SiteKey) ? "empty" : "present") + ", ExpiryDate :: " + ExpiryDate + ", AddOnExpiryDate :: " + AddOnExpiryDate + ", GraceExpiryDate " + GraceExpiryDate, string.Empty);
            bool chkaccount = false;
            try
            {
                ZENROVIKCatalog db = new ZENROVIKCatalog(GlobalVariables.Connection);

                var appactiveaccount = (from a in db.tblAccount
                                        where a.IsAccountActive == true
                                        select a).Single();


                appactiveaccount.SiteKey = SiteKey;
                appactiveaccount.ActivationExpiryDate = ExpiryDate;
                appactiveaccount.AddOnExpiryDate = AddOnExpiryDate;
                appactiveaccount.GraceExpiryDate = GraceExpiryDate;

                db.SubmitChanges();
                chkaccount = true;
            }
            catch (Exception ex)
            {
                Logger.LogException("UPDATE USERNAME", ex);
                chkaccount = false;
            }
            finally
            {
                UpdateAppActiveAccount();
            }
            Logger.Log(LogLevel.Debug, "<=", string.Empty);
            return chkaccount;
        }
        /// <summary>
        /// Sets IsRegistredOnce on the row matched through App.ActiveAccount.AccountId rather than
        /// the IsAccountActive flag. A null cache therefore fails the lookup and returns false.
        /// </summary>
        public static bool UpdateActiveAccountRegisterOnce( int Status)
        { 

            bool chkaccount = false;
            try
            {
                ZENROVIKCatalog db = new ZENROVIKCatalog( GlobalVariables.Connection );

                // If App.ActiveAccount is stale and points at a row that has since been deleted,
                // Single throws here and nothing is written.
                var appactiveaccount = (from a in db.tblAccount
                                        where a.AccountId == App.ActiveAccount.AccountId
                                        select a).Single();

                appactiveaccount.IsRegistredOnce = Status;
              
                db.SubmitChanges();
                chkaccount = true;
            }
            catch (Exception ex)
            {
                Logger.LogException("UPDATE USERNAME", ex);
                chkaccount = false;
            }
            finally
            {
                UpdateAppActiveAccount();
            }
            return chkaccount;
        }

        /// <summary>
        /// Deletes one account by id and returns whether it succeeded. It does not refresh
        /// App.ActiveAccount, so deleting the active row leaves the cache holding the removed
        /// entity until another writer refreshes it.
        /// </summary>
        public static bool DeleteAccountById(int? AccountId)
        {

            bool ChkAccount = false;
            Account account = null;
            try
            {


                // The row is loaded in a context that is disposed at once. The entity is then
                // attached to a second context, whose DeleteOnSubmit needs it to be tracked there.
                using (var db = new ZENROVIKCatalog(GlobalVariables.Connection))
                {
                    account = (from c in db.tblAccount where c.AccountId == AccountId select c).Single();
                }

                // Single above throws when no row has this id, so this block is reached only for
                // an existing account.
                using (var db = new ZENROVIKCatalog(GlobalVariables.Connection))
                {
                    db.tblAccount.Attach(account);
                    db.tblAccount.DeleteOnSubmit(account);
                    db.SubmitChanges();
                    ChkAccount = true;
                }
            }
            catch (Exception ex)
            {
                ChkAccount = false;
                Logger.LogException("DELETE SINGLE ACCOUNT", ex);
            }
            return ChkAccount;
        }

        /// <summary>
        /// Makes the given account the only active one. It first clears the flag on every row,
        /// commits, then sets the flag on the chosen row and commits again.
        /// </summary>
        public static bool SetDefaultAccountById(int? AccountId)
        {

            bool ChkAccount = false;
            try
            {
                using (var db = new ZENROVIKCatalog(GlobalVariables.Connection))
                {
                    // Every row is loaded into memory to clear its flag, so the cost grows with
                    // the number of accounts.
                    var accounts = (from c in db.tblAccount select c).ToList();
                    foreach (var account in accounts)
                    {
                        account.IsAccountActive = false;
                    }
                    // This first commit is kept even if the later lookup fails. An unknown id
                    // therefore leaves no row active, and the finally refresh sets
                    // App.ActiveAccount to null.
                    db.SubmitChanges();
                    // Single throws if the id matches no row; the catch reports false.
                    var chooseAccount = (from c in db.tblAccount where c.AccountId == AccountId select c).Single();
                    chooseAccount.IsAccountActive = true;
                    db.SubmitChanges();
                    ChkAccount = true;
                }
            }
            catch (Exception ex)
            {
                ChkAccount = false;
                Logger.LogException("DELETE SINGLE ACCOUNT", ex);

            }
            finally
            {
                UpdateAppActiveAccount();
            }
            return ChkAccount;
        }

        /// <summary>
        /// Returns the row with this id, or null when no row, or more than one, matches or the
        /// query fails.
        /// </summary>
        public static Account GetAccountById(int? AccountId)
        {
            Account account = new Account();

            try
            {
                var db = new ZENROVIKCatalog(GlobalVariables.Connection);
                account = (from a in db.tblAccount
                           where a.AccountId == AccountId
                           select a).Single();
            }
            catch (Exception ex)
            {
                account = null;
                Logger.LogException("GET CURRENT ACCONUT", ex);
            }
            return account;
        }

        /// <summary>
        /// Keys are the numeric log levels and strings are their display names. getActiveAccount
        /// passes the stored LogLevel value straight to the wrapper's loglevel.
        /// </summary>
        public static List<KeyValuePair<int, string>> GetLogLevels()
        {
            return new List<KeyValuePair<int, string>>
            {                
                 new KeyValuePair<int, string>(0,"Debug"),
                 new KeyValuePair<int, string>(20000,"Info"),
                 new KeyValuePair<int, string>(30000,"Warning"),
                 new KeyValuePair<int, string>(60000,"Off")
            };
        }

        /// <summary>
        /// Returns the same three transport pairs as GetSIPTransports, as a separate list.
        /// </summary>
        public static List<KeyValuePair<int, string>> GetVoiceServerTransports()
        {
            return new List<KeyValuePair<int, string>>
            {
                 new KeyValuePair<int, string>(0, "UDP"),
                 new KeyValuePair<int, string>(1, "TCP"),
                 new KeyValuePair<int, string>(2, "TLS")
            };
        }
        /// <summary>
        /// Key/name pairs for the voice-server SIP transport, the column that UpdateAccount copies
        /// as VoiceServerSIPTransport.
        /// </summary>
        public static List<KeyValuePair<int, string>> GetVoiceServerSIPTransports()
        {
            return new List<KeyValuePair<int, string>>
            {
                 new KeyValuePair<int, string>(0, "nSip"),
                 new KeyValuePair<int, string>(1, "iSip"),
                 new KeyValuePair<int, string>(2, "StdSip")
            };
        }

        /// <summary>
        /// Key/name pairs for the recording option choices, the values held in recOptions.
        /// </summary>
        public static List<KeyValuePair<int, string>> GetOptions()
        {
            return new List<KeyValuePair<int, string>>
            {
                 new KeyValuePair<int, string>(0, "Call recording"),
                 new KeyValuePair<int, string>(1, "Optional call recording"),
                 new KeyValuePair<int, string>(2, "In-call recording")
            };
        }

        /// <summary>
        /// Returns an ObservableCollection rather than a List, unlike the other lookup helpers,
        /// with a new instance on each call.
        /// </summary>
        public static ObservableCollection<KeyValuePair<int, string>> GetCodecs()
        {
            return new ObservableCollection<KeyValuePair<int, string>>
            {
                 new KeyValuePair<int, string>(0, "G729"),
                 new KeyValuePair<int, string>(1, "G711U"),
                 new KeyValuePair<int, string>(2, "G711A")
            };
        }

        /// <summary>
        /// Returns the two key/name pairs for user operation mode.
        /// </summary>
        public static List<KeyValuePair<int, string>> GetUserOperations()
        {
            return new List<KeyValuePair<int, string>>
            {
                 new KeyValuePair<int, string>(0, "DTerm"),
                 new KeyValuePair<int, string>(1, "Mobile")
            };
        }

        /// <summary>
        /// Index 0 is the "Default" entry. UpdateAccount and getActiveAccount treat a RingtoneIndex
        /// equal to BizRTC.DEFAULT_RINGTONE_INDEX as a request for the bundled ringtone file.
        /// </summary>
        public static List<KeyValuePair<int, string>> GetRingtones()
        {
            return new List<KeyValuePair<int, string>>
            {
                 new KeyValuePair<int, string>(0,"Default"),
                 new KeyValuePair<int, string>(1,"Custom")
            };
        }
        /// <summary>
        /// Builds a comma-separated list of the codecs whose matching flag is "1". Both arguments
        /// are parallel lists separated by the letter 'q'. For example, codecs "AqBqC" with values
        /// "1q0q1" give "A,C". If no flag is "1", the result is empty. A null argument throws, and
        /// so does a codec list shorter than the value list.
        /// </summary>
        public static string GetWifiCodecString(string WiFiCodecValues,string WiFiCodec)
        {          
            string codecList = string.Empty;
            // Split on 'q' keeps empty entries, so a trailing 'q' adds one extra empty item to the
            // loop.
            string[] values = WiFiCodecValues.Split('q');
            string[] codecs = WiFiCodec.Split('q');
            // The value list drives the loop; codecs[i] is read only for entries whose flag is
            // exactly "1".
            for (int i = 0; i < values.Length; i++)
            {
                if (values[i] == "1")
                {
                    codecList = codecList + codecs[i] + ",";                    
                }
            }
            // Trim removes the trailing comma added by the last match, as well as any leading one
            // that an empty codec entry would produce.
            codecList = codecList.Trim(',');
            return codecList;
            
        }
    }
}
