namespace ZENROVIK.Helpers
{
    /// <summary>
    /// The tone and media events the engine sends with utility event type 4 (MEDIA_TONE), handled
    /// by ToneHandler.HandleTone. The values are the engine's media event codes in BizRTC.
    /// </summary>
    public enum BNBRTCEvent
    {
        MEDIA_STARTTONE_RINGING = BizRTC.MEDIA_STARTTONE_RINGING,
        MEDIA_STARTTONE_PROGRESSTONE = BizRTC.MEDIA_STARTTONE_PROGRESS,
        MEDIA_STARTTONE_RINGBACKTONE = BizRTC.MEDIA_STARTTONE_RINGBACK,
        MEDIA_STARTTONE_WAITINGTONE = BizRTC.MEDIA_STARTTONE_WAITING,
        MEDIA_STARTTONE_BUSYTONE = BizRTC.MEDIA_STARTTONE_BUSY,
        /// <summary>A named tone ("name:pattern" in the tone data); stopped by MEDIA_STOPTONE_NECTONE.</summary>
        MEDIA_STARTTONE_OTHERTONE = BizRTC.MEDIA_STARTTONE_TONE,
        MEDIA_STARTTONE_SHORT = BizRTC.MEDIA_STARTTONE_SHORT,
        MEDIA_STARTTONE_SECONDCALL = BizRTC.MEDIA_STARTTONE_SECONDCALL,
        /// <summary>
        /// BizRTC has no code for it; 1009 is the free code after MEDIA_STARTTONE_SECONDCALL.
        /// HandleTone does nothing with it.
        /// </summary>
        TRANSFER_CALLINFO = 1009,

        MEDIA_STOPTONE_NECTONE = BizRTC.MEDIA_STOPTONE_TONE,
        MEDIA_STOPTONE_RINGING = BizRTC.MEDIA_STOPTONE_RINGING,
        MEDIA_STOPTONE_PROGRESSTONE = BizRTC.MEDIA_STOPTONE_PROGRESS,
        MEDIA_STOPTONE_RINGBACKTONE = BizRTC.MEDIA_STOPTONE_RINGBACK,
        MEDIA_STOPTONE_WAITINGTONE = BizRTC.MEDIA_STOPTONE_WAITING,
        MEDIA_STOPTONE_BUSYTONE = BizRTC.MEDIA_STOPTONE_BUSY,

        SET_SERVER_TYPE = BizRTC.SET_SERVER_TYPE,
        PAUSE_MUSIC = BizRTC.MEDIA_MUSIC_PLAYER_PAUSE,
        PLAY_MUSIC = BizRTC.MEDIA_MUSIC_PLAYER_RESUME,
        /// <summary>HandleTone logs its failures as "1029 Exception".</summary>
        GETCURRENTPOSITION = BizRTC.MEDIA_ROUTE_AUDIO,
        MEDIA_STOPTONE_ALLTONES = BizRTC.MEDIA_STOP_ALL_TONE,
    }
}
