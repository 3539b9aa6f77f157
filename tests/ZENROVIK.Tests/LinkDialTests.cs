using Xunit;
using ZENROVIK.Helpers;

namespace ZENROVIK.Tests
{
    public class LinkDialTests
    {
        /// <summary>
        /// J2: after App.SignalExternalCommandLineArgs strips the scheme and cleans the link, the
        /// text is dialled only if Utils.IsPhoneNumber accepts it; anything else goes to
        /// ProtocolNotificationManager.HighlightUCBrowser.
        /// </summary>
        [Theory]
        [InlineData("15550102000", true)]
        [InlineData("1001pbxexample", false)]
        public void IsPhoneNumber_DecidesWhetherALinkIsDialled(string cleaned, bool dialled)
        {
            Assert.Equal(dialled, Utils.IsPhoneNumber(cleaned));
        }
    }
}
