/*
 * Supplies the native core with the active account's settings on demand. InitializeSettingManager
 * hooks SendAccountObjectToCore onto the wrapper's SendAccountObject event. On each raise of that
 * event, the handler fills the AccountSetting_Wrapper it receives, mostly from
 * App.currentActiveAccount, with a few values from App.ActiveAccount and the volume levels from
 * Settings.Default. Some fields are written only under conditions and otherwise keep whatever the
 * wrapper already held.
 */
using bizRTCWrapper;
using ZENROVIK.Properties;
using ZENROVIK.ViewModels;
using System;
using System.Linq;

namespace ZENROVIK.Helpers
{
    public class SettingManager
    {
        /// <summary>
        /// Must run before the wrapper raises SendAccountObject, or the handler misses those
        /// raises. Each call adds another subscription, so calling it twice runs the handler twice
        /// per event.
        /// </summary>
        public void InitializeSettingManager()
        {
            bizRTCWrapper.SettingCallbackWrapper.SendAccountObject += new ObjectSender(SendAccountObjectToCore);
        }
        /// <summary>
        /// Send account object to MLClibrary assigning values to sturct
        /// This function will get called by Settingcallback wrapper from UI side
        /// </summary>
        /// <param name="accountSettings">Pointer of MLClibrary AccountSetting_Wrapper struct</param>
        private void SendAccountObjectToCore(AccountSetting_Wrapper accountSettings)
        {
            // All copying sits in one try block. An exception, such as from a null
            // App.currentActiveAccount, is logged, and every field after the failing line keeps
            // its previous value.
            try { 
            accountSettings.chAccountname = App.currentActiveAccount.chAccountname;
            accountSettings.chUsername = App.currentActiveAccount.chUsername;
            accountSettings.chAuthname = App.currentActiveAccount.chAuthname;
            accountSettings.chPassword = App.currentActiveAccount.chPassword;
            accountSettings.chServer = App.currentActiveAccount.chServer;
            accountSettings.chProxy = App.currentActiveAccount.chProxy;
            accountSettings.chDisplayname = App.currentActiveAccount.chDisplayname;
            // Volume control comes from App.ActiveAccount and the levels from saved application
            // settings, not from currentActiveAccount.
            accountSettings.isVolumeControl = App.ActiveAccount.IsVolumeControl;
            accountSettings.speakerVolume = Settings.Default.SpeakerVol;
            accountSettings.micVolume = Settings.Default.MicVol;
            // The port is the text after the last colon: "host:5080" gives 5080. With no colon,
            // LastIndexOf returns -1, so the whole string "host" is parsed, fails, and the port
            // becomes 0.
            if (!string.IsNullOrEmpty(App.currentActiveAccount.chProxy))
            {
                string portText = App.currentActiveAccount.chProxy.Substring(App.currentActiveAccount.chProxy.LastIndexOf(":") + 1);
                int port = 0;
                if (int.TryParse(portText, out port))
                {
                    accountSettings.iProxyPort = port;
                }
                else
                    accountSettings.iProxyPort = 0;

            }
            accountSettings.ringtone = App.currentActiveAccount.ringtone;
            accountSettings.mRingtonePath = App.currentActiveAccount.mRingtonePath;
            accountSettings.bProxy = App.currentActiveAccount.bProxy;
            accountSettings.bSurvivability = App.currentActiveAccount.bSurvivability;
            // The client's unique id is sent in the MAC address field.
            accountSettings.chMacAddress = App.ClientUniqueId;
            // chProxy was just copied from the account, so this covers the case the parse above
            // skipped: with no proxy, the port falls back to BizRTC.DEFAULT_PORT.
            if (accountSettings.chProxy == null || accountSettings.chProxy == "")
            {
                accountSettings.iProxyPort = Convert.ToInt32(BizRTC.DEFAULT_PORT);
            }

            // dialRule is copied only when set, so a null leaves whatever the wrapper already
            // held.
            if (App.currentActiveAccount.dialRule != null)
            {
                accountSettings.dialRule = App.currentActiveAccount.dialRule;
            }
            accountSettings.iMutePkey = App.currentActiveAccount.iMutePkey;
            accountSettings.chLoginUser = App.currentActiveAccount.chLoginUser;
            accountSettings.chLoginPassword = App.currentActiveAccount.chLoginPassword;
            // The DSS console flag is copied only when App.ActiveAccount enables it; otherwise the
            // wrapper keeps its prior value.
            if (App.ActiveAccount.MLC_DSS_Enable)
            {
                accountSettings.mIsDSSConsoleEnable = App.currentActiveAccount.mIsDSSConsoleEnable;
            }

            accountSettings.mJBMaxDelay = App.currentActiveAccount.mJBMaxDelay;
            accountSettings.mJBPrefetchDelay = App.currentActiveAccount.mJBPrefetchDelay;
            accountSettings.ipTime = App.currentActiveAccount.ipTime;
            accountSettings.mPlayBackBuffer = App.currentActiveAccount.mPlayBackBuffer;
            accountSettings.mCaptureBuffer = App.currentActiveAccount.mCaptureBuffer;
            accountSettings.mAEC = App.currentActiveAccount.mAEC;
            accountSettings.sipTransport = App.currentActiveAccount.sipTransport;
            accountSettings.bEnableTurn = App.currentActiveAccount.bEnableTurn;
            accountSettings.TurnServer = App.currentActiveAccount.TurnServer;
            accountSettings.TurnUser = App.currentActiveAccount.TurnUser;
            accountSettings.TurnPassword = App.currentActiveAccount.TurnPassword;
            accountSettings.bPortForward = App.currentActiveAccount.bPortForward;
            accountSettings.bSecuredMedia = App.currentActiveAccount.bSecuredMedia;
            accountSettings.chuSProxy = App.currentActiveAccount.chuSProxy;
            accountSettings.chClientSipDomain = App.currentActiveAccount.chClientSipDomain;
            accountSettings.bMultiproxy = App.currentActiveAccount.bMultiproxy;
            accountSettings.iVoiceServerSubPort = App.currentActiveAccount.iVoiceServerSubPort;
            accountSettings.iUSNDeploymentType = App.currentActiveAccount.iUSNDeploymentType;
            accountSettings.chTurnServerOnPrim = App.currentActiveAccount.chTurnServerOnPrim;
            accountSettings.chTurnServerOffPrim = App.currentActiveAccount.chTurnServerOffPrim;
            accountSettings.bEnableDNS = App.currentActiveAccount.bEnableDNS;
            accountSettings.mDNSServer = App.currentActiveAccount.mDNSServer;
            accountSettings.iRegisterRoute = App.currentActiveAccount.iRegisterRoute;
            accountSettings.isHideEmergencyButton = App.currentActiveAccount.isHideEmergencyButton;
            accountSettings.bEnableEmergencyCalling = App.currentActiveAccount.bEnableEmergencyCalling;
            accountSettings.bShareLocation = App.currentActiveAccount.bShareLocation;
            accountSettings.wifikeepalivetime = App.currentActiveAccount.wifikeepalivetime;
            accountSettings.cellkeepaliveTime = App.currentActiveAccount.cellkeepaliveTime;
            accountSettings.mEchoTailLength = App.currentActiveAccount.mEchoTailLength;
            accountSettings.iSiplocalport = App.currentActiveAccount.iSiplocalport;
            accountSettings.mRTPToS = App.currentActiveAccount.mRTPToS;
            accountSettings.mSIPTos = App.currentActiveAccount.mSIPTos;
            accountSettings.loglevel = App.currentActiveAccount.loglevel;
            System.Console.WriteLine("Log Level in ui" + accountSettings.loglevel);

            accountSettings.bisActive = App.currentActiveAccount.bisActive;
            accountSettings.chWiFiAudioCodec = App.currentActiveAccount.chWiFiAudioCodec;
            accountSettings.chCellAudioCodec = App.currentActiveAccount.chCellAudioCodec;
            accountSettings.iRegisterExp = App.currentActiveAccount.iRegisterExp;
            accountSettings.connnectivityMode = App.currentActiveAccount.connnectivityMode;
            accountSettings.dtmftype = App.currentActiveAccount.dtmftype;
            accountSettings.bWiFiDisconnectionAlert = App.currentActiveAccount.bWiFiDisconnectionAlert;
            accountSettings.iClientmode = App.currentActiveAccount.iClientmode;
            accountSettings.iOStype = App.currentActiveAccount.iOStype;
            accountSettings.bICE = App.currentActiveAccount.bICE;

            accountSettings.mAudioDevice = App.currentActiveAccount.mAudioDevice;
            accountSettings.mOutputAudioDevice = App.currentActiveAccount.mOutputAudioDevice;
            accountSettings.mInputAudioDevice = App.currentActiveAccount.mInputAudioDevice;

            accountSettings.EnableMultiSession = App.currentActiveAccount.EnableMultiSession;
            accountSettings.chEmergencyList = App.currentActiveAccount.chEmergencyList;

            // Recording counts as on only when the flag is set and rec_server is non-empty. A true
            // flag with an empty server sends false and skips every rec_ field below.
            if (App.currentActiveAccount.IsRecordingFeature &&
               App.currentActiveAccount.rec_server != null &&
               App.currentActiveAccount.rec_server != string.Empty)
            {
                accountSettings.IsRecordingFeature = true;
            }
            else
            {
                accountSettings.IsRecordingFeature = false;
            }

            // When recording is off, all rec_ fields are left untouched rather than cleared.
            if (accountSettings.IsRecordingFeature)
            {

                accountSettings.rec_server = App.currentActiveAccount.rec_server;
                accountSettings.rec_user = App.currentActiveAccount.rec_user;
                accountSettings.rec_proxy = App.currentActiveAccount.rec_proxy;
                accountSettings.rec_StartRTPPort = App.currentActiveAccount.rec_StartRTPPort;
                accountSettings.rec_SourcePort = App.currentActiveAccount.rec_SourcePort;
                accountSettings.rec_aware = App.currentActiveAccount.rec_aware;
                accountSettings.rec_options = App.currentActiveAccount.rec_options;
                accountSettings.rec_RTPPacketization = App.currentActiveAccount.rec_RTPPacketization;
                accountSettings.rec_Transport = App.currentActiveAccount.rec_Transport;
                accountSettings.rec_SecuredMedia = App.currentActiveAccount.rec_SecuredMedia;
            }


            // RedundantServer follows the same keep-if-null rule as dialRule.
            if (App.currentActiveAccount.RedundantServer != null)
            {
                accountSettings.RedundantServer = App.currentActiveAccount.RedundantServer;
            }
        }
        catch (Exception e) { Logger.LogException("SEND ACCOUNT OBJECT TO CORE", e); }
        }
    }
}
