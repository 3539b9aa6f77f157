/*
 * Checks, case by case, which INI values INIValidator accepts for proxies, USN domains, emergency
 * lists, flags, numbers and display names.
 */
using Xunit;
using ZENROVIK.Helpers;

namespace ZENROVIK.Tests
{
    /// <summary>
    /// The rules that provisioning (J7) applies to each value of the INI file.
    /// </summary>
    public class INIValidatorTests
    {
        /// <summary>
        /// A proxy passes as an IPv4 address or domain with an optional port; an octet of 300, port
        /// 70000, the loopback address, a hyphen-edged label and an empty string all fail.
        /// </summary>
        [Theory]
        [InlineData("10.1.2.3", true)]
        [InlineData("10.1.2.3:5060", true)]
        [InlineData("sip.example.com:5080", true)]
        [InlineData("10.1.2.300", false)]
        [InlineData("10.1.2.3:70000", false)]
        [InlineData("127.0.0.1", false)]
        [InlineData("-bad-.com", false)]
        [InlineData("", false)]
        public void ProxyIsAnAddressOrDomainWithAnOptionalPort(string proxy, bool valid)
        {
            Assert.Equal(valid, INIValidator.isValidProxy(proxy));
        }

        /// <summary>
        /// Unlike a proxy, a USN domain takes its port after an underscore, and the port must be
        /// digits.
        /// </summary>
        [Theory]
        [InlineData("usn.example.com", true)]
        [InlineData("usn.example.com_5060", true)]
        [InlineData("usn.example.com_x", false)]
        [InlineData("usn.example.com:5060", false)]
        public void UsnDomainTakesItsPortAfterAnUnderscore(string domain, bool valid)
        {
            Assert.Equal(valid, INIValidator.isValidUSNDomain(domain));
        }

        [Fact]
        public void NumbersFlagsAndNamesKeepToTheirCharacters()
        {
            Assert.True(INIValidator.isValidEmergencyNumber("911,112"));
            // Emergency numbers are split only by commas, so a semicolon fails the whole list.
            Assert.False(INIValidator.isValidEmergencyNumber("911;112"));
            Assert.True(INIValidator.isBool("1"));
            Assert.False(INIValidator.isBool("2"));
            Assert.True(INIValidator.isNumeric("2001"));
            Assert.False(INIValidator.isNumeric("20a1"));
            Assert.True(INIValidator.isValidDisplayName("Front Desk 2"));
            Assert.False(INIValidator.isValidDisplayName("Front-Desk"));
            // A null display name returns false instead of throwing.
            Assert.False(INIValidator.isValidDisplayName(null));
        }
    }
}
