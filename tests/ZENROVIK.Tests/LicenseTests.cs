using Microsoft.Win32;
using Xunit;
using ZENROVIK.Helpers;

namespace ZENROVIK.Tests
{
    /// <summary>
    /// The device id the licence requests send as device_id (J5). The reply handling and the
    /// unreachable counter cannot run under Mono (LicenseManager's handlers and
    /// WebServiceHandler.CallWebService use App, MessageBox and Application.Current), nor can
    /// Utils.GetUniuqeID (it logs with Logger.Log and returns ""), so the value is read from the
    /// registry.
    /// </summary>
    public class LicenseTests
    {
        [Fact]
        public void GeneratedDeviceIdReplacesTheStoredOne()
        {
            // App.Application_Startup stores a generated id when the stored one is the real MAC.
            Utils.setUniuqeID("0A1B2C3D4E5F");
            Utils.setUniuqeID("02AB34CD56EF");

            Assert.Equal("02AB34CD56EF", Registry.CurrentUser.OpenSubKey(GlobalVariables.APPREGPATH).GetValue(GlobalVariables.UNIQUEIDKEY));
        }
    }
}
