namespace ZENROVIK.Helpers
{
    /// <summary>
    /// Direction of a call-log entry, as the engine reports it in the call-log callback and the
    /// call log stores it: BizRTC.CALL_DIRECTION_MISSED 0, CALL_DIRECTION_IN 1,
    /// CALL_DIRECTION_OUT 2 and CALL_DIRECTION_CANCELLED 3.
    /// </summary>
    public enum CallDirection
    {
        Missed = 0,
        Incoming = 1,
        Outcoming = 2,
        Completed = 3
    }
}
