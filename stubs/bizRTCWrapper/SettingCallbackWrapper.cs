// Stand-in for the vendor's native SIP and media engine (bizRTCWrapper); not the real engine.
// Only the static callback events the program subscribes to; the stand-in raises none of them.
namespace bizRTCWrapper
{
    public class SettingCallbackWrapper
    {
        public static event UIUtilityCommandNotificationSender SendUtilityCommandNotificationToUI;
        public static event UIUtilityEventNotificationSender SendUtilityEventNotificationToUI;
        public static event UIUtilityEventToUINotificationSender UtilityEventNotificationToUI;
        public static event UIUpdateCallLogNotificationSender SendUpdateCallLogNotificationToUI;
        public static event ObjectSender SendAccountObject;
    }
}
