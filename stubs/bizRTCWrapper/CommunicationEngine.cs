// Stand-in for the vendor's native SIP and media engine (bizRTCWrapper); not the real engine.
// Every instance is a front for the one process-wide core (EngineLog). It raises no event by
// itself and does no SIP.
namespace bizRTCWrapper
{
    public class CommunicationEngine
    {
        public static event UINetwokNotificationSender SendNetworkNotificationToUI;
        public static event UIISIPInfoNotificationSender SendISIPNotificationToUI;
        public static event UILineInfoNotificationSender SendLineInfoNotificationToUI;

        public CommunicationEngine()
        {
        }

        public void SetLoggerPath(string propertyFilePath, string logFilePath, string stackLogFilePath, int stackLogLevel, int logLevel)
        {
            EngineLog.Add(new EngineLogEntry { Member = "SetLoggerPath" });
        }

        public void StartBizRTCCore()
        {
            EngineLog.Add(new EngineLogEntry { Member = "StartBizRTCCore" });
        }

        public void StopBizRTCCore()
        {
            EngineLog.Add(new EngineLogEntry { Member = "StopBizRTCCore" });
        }

        public void PostEventToWrapper(UIInfo_Wrapper info)
        {
            EngineLog.Add(new EngineLogEntry
            {
                Member = "PostEventToWrapper",
                Event = info.iEvent,
                KeyCode = info.iKeyCode
            });
        }

        /// <summary>
        /// The number is read at the moment of the call, as the engine copies it.
        /// </summary>
        public unsafe void PostEventToWrapper(UIInfo_Wrapper info, LineData data)
        {
            EngineLog.Add(new EngineLogEntry
            {
                Member = "PostEventToWrapper",
                Event = info.iEvent,
                KeyCode = info.iKeyCode,
                HasLineData = true,
                Number = data.Number == null ? null : new string(data.Number),
                CallId = data.CallId,
                TransferId = data.TransferId
            });
        }
    }
}
