using Xunit;
using ZENROVIK.Helpers;

namespace ZENROVIK.Tests
{
    public class ServerNameTests
    {
        /// <summary>
        /// J8, J23: AccountWindow, SettingsUC, AdvancedSettingsWindow and SurvivabilityWindow save
        /// a server, proxy or TURN server only if Utils.IsValidServername accepts it. One row for
        /// each branch: empty, a name with a dot, then "host:port" with too many parts, an empty
        /// part, a port that is not a number, a host that is a number and a plain host, then a
        /// bare number and a plain name.
        /// </summary>
        [Theory]
        [InlineData("", true)]
        [InlineData("pbx.example.com", true)]
        [InlineData("pbx:5060:1", false)]
        [InlineData("pbx:", false)]
        [InlineData("pbx:sip", false)]
        [InlineData("1234:5060", false)]
        [InlineData("pbx:5060", false)]
        [InlineData("1234", false)]
        [InlineData("pbx", false)]
        public void IsValidServername_DecidesWhetherAServerIsSaved(string server, bool valid)
        {
            Assert.Equal(valid, Utils.IsValidServername(server));
        }
    }
}
