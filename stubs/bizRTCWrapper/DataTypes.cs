// Stand-in for the vendor's native SIP and media engine (bizRTCWrapper); not the real engine.
// The data types passed between the program and the engine, with the members the program uses.
using System;

namespace bizRTCWrapper
{
    public class UIInfo_Wrapper
    {
        public int iEvent;
        public int iKeyCode;
    }

    public unsafe struct LineData
    {
        public sbyte* Number;
        public sbyte* Name;
        public int CallId;
        public int TransferId;
    }

    public enum INFOTYPE_Wrapper
    {
    }

    public class NetworkInfoToUI_Wrapper
    {
    }

    public class LineInfo_Wrapper
    {
        public int mCallId;
        public long mCallConnectedTime;
        public int mCallDisconnectedCode;
        public string mCallDisconnectedReason;
        public int mTransferId;
        public int mLineNumber;
        public int mState;
        public string mName;
        public string mNumber;
        public int mMICState;
    }

    public class iSIPDetails_Wrapper
    {
        public string[] mPKeys;
        public ValueType[] mPKeysLamp;
        public ValueType[] mPKeysIcon;
        public ValueType[] mFKeysLamp;
        public string mFixLampStatus;
        public ValueType[] mDSSKeysRedLamp;
        public ValueType[] mDSSKeysOtherLamp;
        public int pos;
        public int line;
        public string[] mDisplayLines;
        public string mNumber;
        public string mTalkTime;
        public string mSysDateTime;
        public string mDateTimeFormat;
        public bool mIsDisplayTime;
    }

    public class UIUtilityEventToUI_Wrapper
    {
        public string[] mOutList;
    }

    public class CommonUtility_Wrapper
    {
        public string chReturndata;
    }
}
