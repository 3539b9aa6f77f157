using Xunit;
using ZENROVIK.Helpers;

namespace ZENROVIK.Tests
{
    public class EmergencyTests
    {
        /// <summary>
        /// J18: the numbers of an account's emergency list, in order. More than one number makes
        /// check911.EmergencyCheck offer EmergencyCallList, one goes to LocationConfirmation, and
        /// checkNumberInEmergencyList matches a dialled number against them. Lists built from the
        /// INI file keep spaces beside inner commas ("911, 112" gives "911:0$ 112:0$").
        /// </summary>
        [Theory]
        [InlineData("911:0$ 112:0$", "911,112")]
        [InlineData("", "")]
        public void GetEmergencyNumbers_ReadsTheList(string emergencyCallList, string expected)
        {
            Assert.Equal(expected, string.Join(",", check911.getEmergencyNumbers(emergencyCallList)));
        }
    }
}
