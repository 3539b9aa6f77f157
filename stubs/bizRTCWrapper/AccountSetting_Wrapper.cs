// Stand-in for the vendor's native SIP and media engine (bizRTCWrapper); not the real engine.
// The account settings the program hands to the engine, with the fields the program writes and reads.
using System.Collections.Generic;

namespace bizRTCWrapper
{
    public enum DTMFTYPE
    {
        Default = 0
    }

    public enum CLIENTMODE
    {
        Default = 0
    }

    public class AccountSetting_Wrapper
    {
        public string chAccountname;
        public string chUsername;
        public string chAuthname;
        public string chPassword;
        public string chDisplayname;
        public string chServer;
        public string chProxy;
        public bool bProxy;
        public bool isVolumeControl;
        public int speakerVolume;
        public int micVolume;
        public int iProxyPort;
        public int ringtone;
        public string mRingtonePath;
        public bool bSurvivability;
        public string chMacAddress;
        public List<string> dialRule;
        public int iMutePkey;
        public string chLoginUser;
        public string chLoginPassword;
        public bool mIsDSSConsoleEnable;
        public int mJBMaxDelay;
        public int mJBPrefetchDelay;
        public int ipTime;
        public int mPlayBackBuffer;
        public int mCaptureBuffer;
        public bool mAEC;
        public int sipTransport;
        public bool bEnableTurn;
        public string TurnServer;
        public string TurnUser;
        public string TurnPassword;
        public bool bPortForward;
        public bool bSecuredMedia;
        public string chuSProxy;
        public string chClientSipDomain;
        public bool bMultiproxy;
        public int iVoiceServerSubPort;
        public int iUSNDeploymentType;
        public string chTurnServerOnPrim;
        public string chTurnServerOffPrim;
        public bool bEnableDNS;
        public string mDNSServer;
        public int iRegisterRoute;
        public bool isHideEmergencyButton;
        public bool bEnableEmergencyCalling;
        public bool bShareLocation;
        public int wifikeepalivetime;
        public int cellkeepaliveTime;
        public int mEchoTailLength;
        public int iSiplocalport;
        public int mRTPToS;
        public int mSIPTos;
        public int loglevel;
        public bool bisActive;
        public string chWiFiAudioCodec;
        public string chCellAudioCodec;
        public string mAudioDevice;
        public string mOutputAudioDevice;
        public string mInputAudioDevice;
        public bool EnableMultiSession;
        public string chEmergencyList;
        public bool IsRecordingFeature;
        public string rec_server;
        public string rec_user;
        public string rec_proxy;
        public int rec_StartRTPPort;
        public int rec_SourcePort;
        public bool rec_aware;
        public int rec_options;
        public int rec_RTPPacketization;
        public int rec_Transport;
        public bool rec_SecuredMedia;
        public List<string> RedundantServer;
        public int iRegisterExp;
        public int connnectivityMode;
        public DTMFTYPE dtmftype;
        public bool bWiFiDisconnectionAlert;
        public bool bICE;
        public CLIENTMODE iClientmode;
        public int iOStype;
    }
}
