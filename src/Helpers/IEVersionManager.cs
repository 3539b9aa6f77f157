using System;
using System.IO;
using Microsoft.Win32;

namespace ZENROVIK.Helpers
{
    /// <summary>
    /// Internet Explorer version and the WebBrowser control's emulation mode for this program
    /// (FEATURE_BROWSER_EMULATION, one value per executable name under the current user).
    /// </summary>
    public static class IEVersionManager
    {
        private const string INTERNET_EXPLORER_ROOT_KEY = @"Software\Microsoft\Internet Explorer";
        private const string BROWSER_EMULATION_KEY = INTERNET_EXPLORER_ROOT_KEY + @"\Main\FeatureControl\FEATURE_BROWSER_EMULATION";

        /// <summary>
        /// Major version of the installed Internet Explorer, or 0 when it cannot be read. IE 10 and
        /// later keep their real version in svcVersion; Version holds it for older ones.
        /// </summary>
        public static int GetInternetExplorerMajorVersion()
        {
            int majorVersion = 0;
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(INTERNET_EXPLORER_ROOT_KEY))
                {
                    if (key != null)
                    {
                        object value = key.GetValue("svcVersion", null) ?? key.GetValue("Version", null);
                        if (value != null)
                        {
                            string version = value.ToString();
                            int separator = version.IndexOf('.');
                            int.TryParse(separator != -1 ? version.Substring(0, separator) : version, out majorVersion);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("READ INTERNET EXPLORER VERSION", ex);
            }
            return majorVersion;
        }

        /// <summary>
        /// True when an emulation mode is set for this program's executable.
        /// </summary>
        public static bool IsBrowserEmulationSet()
        {
            bool isSet = false;
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(BROWSER_EMULATION_KEY))
                {
                    if (key != null)
                    {
                        object value = key.GetValue(GetProgramName(), null);
                        isSet = value != null;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("READ BROWSER EMULATION", ex);
            }
            return isSet;
        }

        /// <summary>
        /// Sets this program's emulation mode. Returns false when the registry cannot be written.
        /// </summary>
        public static bool SetBrowserEmulationVersion(BrowserEmulationVersion browserEmulationVersion)
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(BROWSER_EMULATION_KEY))
                {
                    key.SetValue(GetProgramName(), (int)browserEmulationVersion, RegistryValueKind.DWord);
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.LogException("SET BROWSER EMULATION", ex);
                return false;
            }
        }

        /// <summary>
        /// The executable's file name, e.g. "ZENROVIK.exe", which names the emulation value.
        /// </summary>
        private static string GetProgramName()
        {
            return Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location);
        }
    }
}
