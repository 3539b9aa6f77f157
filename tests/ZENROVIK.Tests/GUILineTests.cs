using bizRTCWrapper;
using Xunit;
using ZENROVIK.Helpers;
using ZENROVIK.ViewModels;

namespace ZENROVIK.Tests
{
    public class GUILineTests
    {
        /// <summary>
        /// J11: App's line handler turns each engine line event into a display line through
        /// GUILineViewModel.CreateAndCalculateGUILine: status text, hold and mic button states
        /// follow the line state; a proceeding call disables every button. States: 204 proceeding,
        /// 206 connected, 207 holding, 208 held; mic 130 idle, 132 muted; buttons 8000 disabled,
        /// 8002 selected, 8003 normal (BizRTC).
        /// </summary>
        [Theory]
        [InlineData(204, 130, "Outgoing call", 8000, 8000, 8000)]
        [InlineData(206, 132, "Call connected", 8003, 8002, 8003)]
        [InlineData(208, 130, "Call on hold", 8002, 8003, 8003)]
        [InlineData(207, 130, "", 8000, 8003, 8003)]
        public void CreateAndCalculateGUILine_FollowsLineState(int state, int micState, string status, int hold, int mic, int transfer)
        {
            var line = GUILineViewModel.CreateAndCalculateGUILine(new LineInfo_Wrapper { mCallId = 7, mState = state, mMICState = micState, mNumber = "2001" });

            Assert.Equal(7, line.CallID);
            Assert.Equal("2001", line.Number);
            Assert.Equal(status, line.CallDisplayStatus);
            Assert.Equal(hold, line.HoldButtonState);
            Assert.Equal(mic, line.MicButtonState);
            Assert.Equal(transfer, line.TransferButtonState);
        }
    }
}
