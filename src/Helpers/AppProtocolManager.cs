/*
 * Registers per-user URL protocol handlers under HKEY_CURRENT_USER so that links for the
 * configured schemes start this program with the link as its argument. It can also record a
 * start-on-boot entry. A single static method writes the keys in a fixed order: first a key that
 * is created only if missing, then two keys written only when the application name is "MLC", then
 * the keys named for sip and tel, which are written every time. After that come the startup
 * settings. Any exception stops the remaining steps and is only logged.
 */
using Microsoft.Win32;
using System;

namespace ZENROVIK.Helpers
{
    public class AppProtocolManager
    {
        /// <summary>
        /// Method to call when to start the application through Protocol Handler (eg:onclick of a link(tel/sip/..)).
        /// </summary>
        public static void RegisterForProtocol()
        {
            // Every registry write shares this one try block, so a failure partway through (for
            // example a denied write) leaves the earlier keys in place and skips all later ones.
            try
            {
                Logger.Log(LogLevel.Info, UserMessage: "RegisterForProtocol", CallerClass: "AppProtocolManager", Function: "RegisterForProtocol", Line: 24);
                // The MLC, sip and tel keys use this assembly location, while the first block and
                // the startup entry use Application.ExecutablePath; the two values come from
                // separate sources.
                string CustomProtocolAppExecutablePath = typeof(App).Assembly.Location;

                //For bizmlc
                if (Registry.CurrentUser.OpenSubKey(GlobalVariables.PROTOCOLREGPATH, true) == null)
                {
                    Logger.LogFunction("CREATE BIZMLC PROTOCOL", "APPPROTOCOLMANAGER", "RegisterForProtocol");
                    // This is reached only when the key is absent, so an existing registration
                    // under this path is never rewritten.
                    RegistryKey BizmlcKeyCurrentUser = Registry.CurrentUser.CreateSubKey(GlobalVariables.PROTOCOLREGPATH, RegistryKeyPermissionCheck.ReadWriteSubTree);
                    // The empty-named default value holds the description text, and the empty "URL
                    // Protocol" value is what makes Windows treat the key as a URL scheme handler.
                    BizmlcKeyCurrentUser.SetValue(name: "", value: "URL:bizmlc Protocol");
                    BizmlcKeyCurrentUser.SetValue(name: "URL Protocol", value: "");
                    // Only the file name is stored here, not the full path.
                    BizmlcKeyCurrentUser.CreateSubKey(subkey: "DefaultIcon").SetValue(name: "", value: System.IO.Path.GetFileName(System.Windows.Forms.Application.ExecutablePath));
                    // Windows replaces "%1" with the whole clicked link, so the program receives
                    // it as its first argument; the quotes keep paths with spaces in one piece.
                    BizmlcKeyCurrentUser.CreateSubKey(subkey: "shell").CreateSubKey(subkey: "open").CreateSubKey(subkey: "command").SetValue(name: "", "\"" + System.Windows.Forms.Application.ExecutablePath + "\"  \"%1\"");
                }

                //For bizmlc
                if (GlobalVariables.APPLICATION_NAME == "MLC")
                {
                    Microsoft.Win32.RegistryKey BizmlcKeyCurrentUser = Registry.CurrentUser.OpenSubKey(GlobalVariables.PROTOCOLBIZMLCREGPATH, true);

                    Logger.LogFunction(UserMessage: "CREATE BIZMLC PROTOCOL", "APPPROTOCOLMANAGER", "RegisterForProtocol");
                    // CreateSubKey opens the key if it exists and creates it otherwise, so the key
                    // opened above is replaced and these values are rewritten on every call when
                    // the name is "MLC".
                    BizmlcKeyCurrentUser = Registry.CurrentUser.CreateSubKey(GlobalVariables.PROTOCOLBIZMLCREGPATH, RegistryKeyPermissionCheck.ReadWriteSubTree);

                    BizmlcKeyCurrentUser.SetValue(name: "", value: "URL:bizmlc Protocol");
                    BizmlcKeyCurrentUser.SetValue(name: "URL Protocol", value: "");
                    BizmlcKeyCurrentUser.CreateSubKey(subkey: "DefaultIcon").SetValue(name: "", value: CustomProtocolAppExecutablePath + "1");
                    // A backslash-separated subkey path creates the nested shell, open and command
                    // keys in one call, the same result as the chained calls in the first block.
                    BizmlcKeyCurrentUser.CreateSubKey(subkey: "shell\\open\\command").SetValue(name: "", value: "\"" + CustomProtocolAppExecutablePath + "\"  \"%1\"");
                }

                //For MLC
                if (GlobalVariables.APPLICATION_NAME == "MLC")
                {
                    Microsoft.Win32.RegistryKey MlcKeyCurrentUser = Registry.CurrentUser.OpenSubKey(GlobalVariables.PROTOCOLMLCREGPATH, true);

                    Logger.LogFunction(UserMessage: "CREATE MLC PROTOCOL", "APPPROTOCOLMANAGER", "RegisterForProtocol");
                    MlcKeyCurrentUser = Registry.CurrentUser.CreateSubKey(GlobalVariables.PROTOCOLMLCREGPATH, RegistryKeyPermissionCheck.ReadWriteSubTree);

                    MlcKeyCurrentUser.SetValue(name: "", value: "URL:Mlc Protocol");
                    MlcKeyCurrentUser.SetValue(name: "URL Protocol", value: "");
                    MlcKeyCurrentUser.CreateSubKey(subkey: "DefaultIcon").SetValue(name: "", value: CustomProtocolAppExecutablePath + "1");
                    MlcKeyCurrentUser.CreateSubKey(subkey: "shell\\open\\command").SetValue(name: "", value: "\"" + CustomProtocolAppExecutablePath + "\"  \"%1\"");
                }


                // For SIP PROTOCOL
                Microsoft.Win32.RegistryKey SipKeyCurrentUser = Registry.CurrentUser.OpenSubKey(GlobalVariables.PROTOCOLSIPREGPATH, true);
                // The sip key is written whatever the application name. Only the description
                // differs: "MLC" gets the Mlc text, and any other name, including a different
                // casing of MLC, gets the other text.
                SipKeyCurrentUser = Registry.CurrentUser.CreateSubKey(GlobalVariables.PROTOCOLSIPREGPATH, RegistryKeyPermissionCheck.ReadWriteSubTree);

                if (GlobalVariables.APPLICATION_NAME == "MLC")
                {
                    SipKeyCurrentUser.SetValue(name: "", value: "URL:Mlc Protocol");
                }
                else
                {
                    SipKeyCurrentUser.SetValue(name: "", value: "URL:CALTETIX SL500 Protocol");
                }
                SipKeyCurrentUser.SetValue(name: "URL Protocol", value: "");
                SipKeyCurrentUser.CreateSubKey(subkey: "DefaultIcon").SetValue(name: "", value: CustomProtocolAppExecutablePath + "1");
                SipKeyCurrentUser.CreateSubKey(subkey: "shell\\open\\command").SetValue(name: "", value: "\"" + CustomProtocolAppExecutablePath + "\"  \"%1\"");

                // For tel PROTOCOL
                Microsoft.Win32.RegistryKey telKeyCurrentUser = Registry.CurrentUser.OpenSubKey(GlobalVariables.PROTOCOLTELREGPATH, true);
                // The tel key follows the same rules as the sip key above.
                telKeyCurrentUser = Registry.CurrentUser.CreateSubKey(GlobalVariables.PROTOCOLTELREGPATH, RegistryKeyPermissionCheck.ReadWriteSubTree);

                if (GlobalVariables.APPLICATION_NAME == "MLC")
                {
                    telKeyCurrentUser.SetValue(name: "", value: "URL:Mlc Protocol");
                }
                else
                {
                    telKeyCurrentUser.SetValue(name: "", value: "URL:CALTETIX SL500 Protocol");
                }
                telKeyCurrentUser.SetValue(name: "URL Protocol", value: "");
                telKeyCurrentUser.CreateSubKey(subkey: "DefaultIcon").SetValue(name: "", value: CustomProtocolAppExecutablePath + "1");
                telKeyCurrentUser.CreateSubKey(subkey: "shell\\open\\command").SetValue(name: "", value: "\"" + CustomProtocolAppExecutablePath + "\"  \"%1\"");
                //tel end

                RegistryKey AppKeyCurrentUser = Registry.CurrentUser.OpenSubKey(GlobalVariables.APPREGPATH, true);

                // Startup settings are written only if the app's own key already exists (nothing
                // here creates it) and start on boot was not switched off in the tray menu.
                if (AppKeyCurrentUser != null && !Equals(AppKeyCurrentUser.GetValue("RunAtSystemStartup"), 0))
                {
                    // If this key is missing, no path is written, but the flag below is still set
                    // to 1.
                    RegistryKey StartOnBootKeyCurrentUser = Registry.CurrentUser.OpenSubKey(GlobalVariables.STARTONBOOTREGPATH, true);
                    if (StartOnBootKeyCurrentUser != null)
                    {
                        string path = System.Windows.Forms.Application.ExecutablePath;
                        // The value name is always "MLC", whatever APPLICATION_NAME holds.
                        StartOnBootKeyCurrentUser.SetValue("MLC", path);
                    }

                    // Only a boxed integer 0 disables startup in the check above. A missing value,
                    // or a string "0", counts as enabled and is overwritten here with DWord 1.
                    AppKeyCurrentUser.SetValue("RunAtSystemStartup", 1, Microsoft.Win32.RegistryValueKind.DWord);

                }
            }
            catch (Exception ex)
            {
                // Nothing is rethrown, so the caller cannot tell from this method whether
                // registration succeeded.
                Logger.LogException(UserMessage: "ADD PROTOCOL REGISTRY", ex, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }

        }


    }
}
