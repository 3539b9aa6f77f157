using System.Linq;
using bizRTCWrapper;
using Xunit;
using ZENROVIK.Helpers;

namespace ZENROVIK.Tests
{
    public class CallTests
    {
        /// <summary>
        /// J12: Utils.MakeCall posts one place-call key press (event 351, key 51) carrying the
        /// trimmed number, NUL-terminated and read while pinned, with no call or transfer id.
        /// Switching to the dialer afterwards needs WPF and fails inside MakeCall's own catch.
        /// </summary>
        [Fact]
        public void MakeCall_PostsPlaceCallWithNumber()
        {
            EngineLog.Entries.Clear();

            // Eight digits fill the byte array's slot exactly, so without the NUL terminator the
            // engine would read past the number.
            Utils.MakeCall(" 55501020 ");

            var entry = Assert.Single(EngineLog.Entries);
            Assert.Equal("PostEventToWrapper", entry.Member);
            Assert.Equal(BizRTC.GUI_EVENT_ISIP_KEY_PRESS, entry.Event);
            Assert.Equal(BizRTC.ISIP_KEY_CODE_PLACE_CALL, entry.KeyCode);
            Assert.True(entry.HasLineData);
            Assert.Equal("55501020", entry.Number);
            Assert.Equal(BizRTC.NOT_FOUND, entry.CallId);
            Assert.Equal(BizRTC.NOT_FOUND, entry.TransferId);
        }
    }
}
