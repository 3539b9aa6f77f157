// Stand-in for the vendor's native SIP and media engine (bizRTCWrapper); not the real engine.
// The callback delegate types, as the program's handlers use them.
namespace bizRTCWrapper
{
    public delegate void UIUpdateCallLogNotificationSender(int callId, string contactNumber, string contactName, int direction, uint duration);

    public delegate void UIUtilityEventNotificationSender(int EventType, int Event, string EventValue, string toneData);

    // The engine's own name for this one does not appear in the program; this name is the stand-in's.
    public delegate void UIUtilityEventToUINotificationSender(UIUtilityEventToUI_Wrapper EventValue, int EventType, int Event);

    public delegate void UINetwokNotificationSender(NetworkInfoToUI_Wrapper nwDataToUI, INFOTYPE_Wrapper infotype, int iEvent);

    public delegate void UILineInfoNotificationSender(LineInfo_Wrapper lineInfoDataUI, INFOTYPE_Wrapper infotype, int iEvent);

    public delegate void UIISIPInfoNotificationSender(iSIPDetails_Wrapper iSIPDataToUI, INFOTYPE_Wrapper infotype, int iEvent);

    public delegate void UIUtilityCommandNotificationSender(int EventType, int Event, string EventValue, CommonUtility_Wrapper retData);

    public delegate void ObjectSender(AccountSetting_Wrapper accountSettings);
}
