using System.Data.Linq.Mapping;

namespace ZENROVIK.Models
{
    /// <summary>
    /// One row of the Account table (Utils.InitilizeBasicCofiguration creates it and adds the later
    /// columns with ALTER TABLE). AccountId is left null on insert so that SQLite assigns the rowid;
    /// the new id is read back with Max(). Only the key is checked on UPDATE and DELETE, so a row
    /// read in one context can be attached to another and deleted by its id.
    /// </summary>
    [Table(Name = "Account")]
    public class Account
    {
        [Column(IsPrimaryKey = true)]
        public int? AccountId { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string AccountName { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Username { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Password { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Server { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string USNDomain { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string USProxy { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public bool IsProxy { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Proxy { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string DisplayName { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string AuthName { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string VoicemailNumber { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string VoicemailPass { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int SIPTransport { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int RegisterExp { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int ClientSIPPort { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int ConnectivityMode { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int DTMFMode { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int KeepAliveDurationWiFi { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int KeepAliveDurationCellData { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public bool IsSecureRTP { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public bool WiFiDisconnectAlert { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int HoldType { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int DialPlan { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string WiFiCodec { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string WiFiCodecValues { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string MobileDataCodec { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string MobileDataCodecValues { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int RTPPacketization { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int ToneLocalization { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string RingTone { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int LogLevel { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public bool IsRunInBackground { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public bool IsAutoProvisioning { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string MexthuntGroupdId { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string CellNumber { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string StunServer { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string TurnUser { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string TurnPassword { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public bool PortForward { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public bool SecuredMedia { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NotificationServer { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int VoiceServerSubPort { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int USNDeploymentType { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string TurnServerOnPrimIP { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string TurnServerOffPrimIP { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int VoiceServerSIPTransport { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public bool EnableICE { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int OSType { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int ClientMode { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int ProfileMode { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public bool IsAccountActive { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string AutoServer { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string AutoUsername { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string AutoPassword { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string UCServer { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public bool IsVolumeControl { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string UCUsername { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string UCPassword { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string BootIP { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int BootPort { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string BootUserName { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string BootPassword { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public bool IsSoftaec { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int EchoTailLength { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int PlaybackBuffer { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int CaptureBuffer { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int jbPrefetchData { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int jbMaxDelay { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int SIPTos { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int RTPTos { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public bool IsBPF { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public bool IsEqualizer { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public double EBand1 { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public double EBand2 { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public double EBand3 { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public double EBand4 { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public double EBand5 { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int OperationMode { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int MutePKeyValue { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string SiteKey { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string ManagementPortal { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string ActivationExpiryDate { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string AddOnExpiryDate { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string GraceExpiryDate { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IsRegistredOnce { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string INILastModified { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string LoginUsername { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string LoginPassword { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public bool IsOverride { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int user_version { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public bool MLC_DSS_Enable { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string MLC_DSS_Key_Name { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string DSS_WEBURL { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string RINGING_DEVICE { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string RingtonePath { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int RingtoneIndex { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string AudioDevice { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string InputAudioDevice { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public bool IsUCServer { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public bool IsRecordingFeature { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string recUser { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string recServer { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string recProxy { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int recStartRTPPort { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int recSourcePort { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int recOptions { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public bool recAware { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int recRTPPacketization { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int recTransport { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public bool recSecuredMedia { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public bool IsSurvivabilityMode { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Proxies { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Servers { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string USNDomains { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Transports { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public bool EnableMultiSession { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public bool IsSecuredRemoteAccess { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public bool IsRemoteAccess { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public bool IsZeroTouch { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public bool IsDNS { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string DNSServer { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int RegisterRoute { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string EmergencyCallList { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public bool IsHideEmergencyButton { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public bool EnableEmergencyCalling { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int LocationSelectionTimeout { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public bool ShareEmergencyLocation { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int DefaultEmergencyPkeyIndex { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string EmergencyPKeyList { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int RingDeviceIndex { get; set; }
    }
}
