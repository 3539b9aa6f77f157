using System;
using System.Globalization;
using Microsoft.Win32;
using Xunit;
using ZENROVIK.Helpers;

namespace ZENROVIK.Tests
{
    /// <summary>
    /// Trial use (J6): SecureTrialManger keeps the trial in HKCU\Software\ZENROVIK (Mono's
    /// file-backed registry here). Under Mono, dayDifPutPresent and getRemainingHours reach
    /// Logger.Log before they return, so they give "Error" and -1 whatever the dates; the
    /// running/expired decision of a second CheckForExpiry cannot be tested here.
    /// </summary>
    public class TrialTests
    {
        private static RegistryKey CleanTrialKey()
        {
            var key = Registry.CurrentUser.CreateSubKey(GlobalVariables.APPREGPATH);
            foreach (var name in new[] { "Install", "Use", GlobalVariables.TRIALEXPIRE, "Black", "Password" })
            {
                key.DeleteValue(name, false);
            }
            return key;
        }

        private static DateTime Stored(RegistryKey key, string name)
        {
            return DateTime.ParseExact((string)key.GetValue(name), GlobalVariables.TRIALDATEFORMAT, CultureInfo.InvariantCulture);
        }

        [Fact]
        public void FirstUseStartsAFourteenDayTrial()
        {
            var key = CleanTrialKey();
            var manager = new SecureTrialManger();

            Assert.Equal("First", manager.CheckForFirstTime(GlobalVariables.APPREGPATH));
            Assert.True(manager.CheckForExpiry(GlobalVariables.TRIALPASS, GlobalVariables.APPREGPATH));

            DateTime install = Stored(key, "Install");
            Assert.InRange(install, DateTime.Now.AddMinutes(-1), DateTime.Now);
            Assert.Equal(14 * 24, Math.Round((Stored(key, GlobalVariables.TRIALEXPIRE) - install).TotalHours));
            Assert.Null(key.GetValue("Black"));
            // From now on the program takes the returning-user path.
            Assert.Equal(key.GetValue("Install"), manager.CheckForFirstTime(GlobalVariables.APPREGPATH));
        }

        [Fact]
        public void TrialReplySetsTheExpiryFromTheAllowedHours()
        {
            int allowedHours = 48;
            var key = CleanTrialKey();
            new SecureTrialManger().CheckForExpiry(GlobalVariables.TRIALPASS, GlobalVariables.APPREGPATH);

            // LicenseManager passes the reply's allowed_hours, or 0 to end the trial.
            new SecureTrialManger().UpdateTrial(allowedHours);

            DateTime expected = DateTime.Now.AddHours(allowedHours);
            Assert.InRange(Stored(key, GlobalVariables.TRIALEXPIRE), expected.AddMinutes(-1), expected);
            Assert.InRange(Stored(key, "Use"), DateTime.Now.AddMinutes(-1), DateTime.Now);
        }

        [Fact]
        public void TrialUsageIsTheHoursSinceInstall()
        {
            var key = CleanTrialKey();
            key.SetValue("Install", DateTime.Now.AddHours(-30).ToString(GlobalVariables.TRIALDATEFORMAT));

            // Sent as trial_usage by LicenseManager.SendTrialRequest.
            Assert.Equal("30", new SecureTrialManger().usedHoursTrial());
        }
    }
}
