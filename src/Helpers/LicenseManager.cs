/*
 * Runs the client's license checks against the active account's management portal. Activation and
 * trial requests are built as `key=value&...` bodies and POSTed to `/admin/license` through two
 * separate WebServiceHandler instances, so each reply reaches its own ResponseReceived handler. A
 * handler deserializes the JSON into LicenseResponse and branches on response_code. Each branch
 * updates persisted settings, the local account's activation data, wrapper events and message
 * boxes. On success, the add-ons string sets feature flags, and an optional `url` leads to
 * downloading and parsing an INI file into App.ActiveAccount. Trial checks repeat on a timer that
 * fires once a day, or once an hour in the last 24 remaining hours.
 */
using ZENROVIK.UserControls;
using ZENROVIK.ViewModels;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.ComponentModel;
using Microsoft.Win32;
using System.Windows.Threading;
using System.Security.Cryptography;
using Newtonsoft.Json;
using System.Timers;
using System.Windows.Controls;
using ZENROVIK.Views;
using System.Runtime.CompilerServices;

namespace ZENROVIK.Helpers
{
    /// <summary>
    /// Holds per-instance state that the two handlers read: the site key from the last activation
    /// send, the background flag, the trial-exhausted flag and the trial timer.
    /// </summary>
    public class LicenseManager
    {
        /// <summary>
        /// Each request type has its own handler so that a reply always reaches the matching
        /// `*_ResponseReceived` method; sharing one handler would send activation and trial replies
        /// to both subscribers.
        /// </summary>
        private WebServiceHandler objTrialHandler;
        private WebServiceHandler objActivationHandler;
        /// <summary>
        /// Trial and site-key store used for CheckSitekey, usedHoursTrial, getRemainingHours,
        /// UpdateTrial and CheckForExpiry; the methods here only call it and never read its state
        /// directly.
        /// </summary>
        private SecureTrialManger stm;
        private ViewModels.DialerUC dialer = new ViewModels.DialerUC();
        /// <summary>
        /// siteKey is set by SendActivationRequest and read back by the activation handler in its
        /// 200 and 405 branches, so it always holds the key from the most recent activation send on
        /// this instance.
        /// </summary>
        private string siteKey = string.Empty, port = string.Empty;
        private string VoiceServerPrt = string.Empty;
        
        /// <summary>
        /// When true, the activation success box is suppressed, and the same flag is passed to
        /// every CallWebService call.
        /// </summary>
        private bool isBackground;
        /// <summary>
        /// Read from the registry once, when the instance is created, and sent as `platform_os` in
        /// activation requests; the trial request reads the same value again on each call.
        /// </summary>
        private string ProductName = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ProductName", "").ToString();
        /// <summary>
        /// Set the first time a trial-exhausted reply arrives and never cleared, so the "Trial
        /// Exhausted" box appears at most once per instance.
        /// </summary>
        private bool isTrialExhuased;
        /// <summary>
        /// These are compared with the `response_code` field inside the JSON body, not with the
        /// HTTP status. 411 and 415 have meanings of their own in this exchange.
        /// </summary>
        private const int LICENSE_RESPONCE_CODE_SUCESS = 200;
        private const int LICENSE_RESPONCE_CODE_INVALIDREQUEST = 400;
        private const int LICENSE_RESPONCE_CODE_INVALIDSITEID = 404;
        private const int LICENSE_RESPONCE_CODE_LICENSEEXHAUSTED = 405;
        private const int LICENSE_RESPONCE_CODE_NOT_ACCEPTED = 406;
        private const int LICENSE_RESPONCE_CODE_CONFLICT = 409;
        private const int LICENSE_RESPONCE_CODE_DEVICEALREADYEXISTS = 411;
        private const int LICENSE_RESPONCE_CODE_PRECONDITION_FAILED = 412;
        private const int LICENSE_RESPONCE_CODE_TRIALEXHAUSTED = 415;

        /// <summary>
        /// At most one timer is alive at a time, because setTimerForTrial always calls stopTimer
        /// before it creates a new one.
        /// </summary>
        private System.Timers.Timer licenseTimer;

        /// <summary>
        /// The handlers are subscribed before any request can be sent, so no reply is missed.
        /// IsBackGround decides whether success messages are shown.
        /// </summary>
        public LicenseManager(bool IsBackGround)
        {
            objTrialHandler = new WebServiceHandler();
            objTrialHandler.ResponseReceived += new WebServiceHandler.ValueChnageHandler(objTrialHandler_ResponseReceived);
            objActivationHandler = new WebServiceHandler();
            objActivationHandler.ResponseReceived += new WebServiceHandler.ValueChnageHandler(objActivationHandler_ResponseReceived);
            stm = new SecureTrialManger();
            isBackground = IsBackGround;
        }

        /// <summary>
        /// Returns at once when there is no active account. Because the method is `async void`,
        /// callers cannot await it or catch its exceptions; the outcome arrives only through
        /// objActivationHandler_ResponseReceived.
        /// </summary>
        public async void SendActivationRequest(string SiteKey, [CallerMemberName] string Function = "", [CallerFilePath] string FilePath = "")
        {
            if (App.ActiveAccount != null)
            {
                Logger.Log(LogLevel.Debug , "sitekey", "SendActivationRequest", "SendActivationRequest");
                // The checked key is kept in the field, because the reply handler passes it to
                // ActivateLocalAccount later and has no other way to get it.
                siteKey = stm.CheckSitekey(SiteKey);
                Logger.Log(LogLevel.Debug, "sitekey" + siteKey, "SendActivationRequest", "SendActivationRequest");
                Logger.Log(LogLevel.Debug, "Managment Portal URL :: " + App.ActiveAccount.ManagementPortal, "SendActivationRequest", "SendActivationRequest");
                // user_id is the MD5 of "username@server", for example "100@host", but only when
                // both parts are non-null and non-empty; otherwise it is an empty string.
                string userName=(App.ActiveAccount.Server != null && App.ActiveAccount.Username != null && App.ActiveAccount.Server != string.Empty && App.ActiveAccount.Username != string.Empty) 
                    ? Utils.EncryptToMD5((string)(App.ActiveAccount.Username + "@" + App.ActiveAccount.Server)) : string.Empty;
                // ext_name carries the same "username@server" pair as Base64, so the portal gets
                // both a hash and a reversible form. It is empty under the same condition as
                // user_id.
                string extname = "&ext_name=" + ((App.ActiveAccount.Server != null && App.ActiveAccount.Username != null && App.ActiveAccount.Server != string.Empty && App.ActiveAccount.Username != string.Empty) ? Utils.ToBase64String((string)(App.ActiveAccount.Username + "@" + App.ActiveAccount.Server)) : string.Empty);
                // time is UTC in Base64, while launch_date further down is local time in plain
                // `yyyyMMdd-HHmmss` form, so the two can differ by the UTC offset.
                string time = Utils.ToBase64String(DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss"));

                Logger.Log(LogLevel.Warning, "App.ActiveAccount.ManagementPortal" + App.ActiveAccount.ManagementPortal, "SendActivationRequest", "SendActivationRequest");
                // The portal host comes from the account, and the scheme is fixed to https. Every
                // parameter goes in the POST body, not the URL.
                string strBaseURL = "https://" + (string)App.ActiveAccount.ManagementPortal + "/admin/license?";
                string strReqData = "request=activation";

                strReqData += "&device_id=" + App.ClientUniqueId;
                strReqData += "&launch_date=" + DateTime.Now.ToString("yyyyMMdd-HHmmss");
                strReqData += "&user_id=" + userName;
                strReqData += "&site_id=" + siteKey;
                strReqData += "&product=" + "MLC";
                strReqData += "&software_version=" + Utils.GetPublishedVersion();
                strReqData += "&platform_os=" + ProductName;
             
                strReqData += "&platform=" +  "Windows"; 
                strReqData += "&platform_model=" + Environment.MachineName;
                strReqData += extname;
                strReqData += "&market_code=" + "soldatia";
                strReqData += "&region=" + GlobalVariables.systemRegion;
                strReqData += "&time=" + time;
                Logger.Log(LogLevel.Warning, "Activation Request uri:" + strBaseURL + "  parameter string : " + strReqData, "LicenseManager", "SendActivationRequest");
               // Awaiting here only waits for the call. The parsed reply is delivered through the
               // ResponseReceived event.
               await  objActivationHandler.CallWebService(strBaseURL, WebServiceMethods.Post, strReqData, isBackground, null, false, "", "");
            }
        }

        /// <summary>
        /// Handles activation replies. An empty reply or the text "Error" skips all parsing, but
        /// the finally block still refreshes the active account and clears userManuallySendRequest
        /// on every path, including exceptions, which are logged and swallowed.
        /// </summary>
        private async void objActivationHandler_ResponseReceived(object sender, ValueChangeEventArgs e)
        {
            try
            {
                string MLCAddons =  string.Empty;
                if (e.NewValue != string.Empty && e.NewValue != "Error")
                {
                    // Starts as Yes, so settings are applied without a prompt unless one of the
                    // branches below asks the user.
                    MessageBoxResult userPref = MessageBoxResult.Yes;
                    LicenseResponse response = JsonConvert.DeserializeObject<LicenseResponse>(e.NewValue);
                    string jsonString = Convert.ToString(e.NewValue);
                    Logger.Log(LogLevel.Warning, "Activation Response : " + jsonString, "LicenseManager", "objActivationHandler_ResponseReceived");
                    Logger.Log(LogLevel.Warning, "Activation Response : " + response.url, "LicenseManager", "objActivationHandler_ResponseReceived");
                    Logger.Log(LogLevel.Warning, "Activation MLCAddons: " + response.MLCAddons, "LicenseManager", "objActivationHandler_ResponseReceived");
                    Logger.Log(LogLevel.Warning, "message: " + response.message, "LicenseManager", "objActivationHandler_ResponseReceived");
                    Logger.Log(LogLevel.Warning, "Expiry: " + response.expiry_date, "LicenseManager", "objActivationHandler_ResponseReceived");
                    // The message is taken only when the raw JSON text contains "message"
                    // anywhere; otherwise every fallback text below is used.
                    string message = jsonString.Contains("message") ? response.message.ToString() : "";
                    if (response != null)
                    {
                        if (LICENSE_RESPONCE_CODE_SUCESS == response.response_code)
                        {
                            Properties.Settings.Default.ServerReachableCounter = Properties.Settings.Default.ServerReachableCounter + 1; Properties.Settings.Default.Save();
                            // MLCAddons is filled the same way, by a substring check on the whole
                            // reply. UpdateFeatureSet runs only when it is non-empty, so an empty
                            // add-ons value leaves the earlier feature flags as they were.
                            MLCAddons = jsonString.Contains("MLCAddons") ? response.MLCAddons.ToString() : string.Empty;
                            if (MLCAddons != string.Empty)
                            {
                                UpdateFeatureSet(MLCAddons);
                            }
                            Logger.Log(LogLevel.Warning, "MLC Feature :: " + jsonString, "", "objActivationHandler_ResponseReceived");
                            Logger.Log(LogLevel.Warning, "MLC AddOns :: " + MLCAddons, "", "objActivationHandler_ResponseReceived");
                            // A site key in the silent-install registry path means the reply must
                            // grant ZeroTouch. Without it, the client is activated with an empty
                            // key and empty dates, and the wrapper is told to deactivate.
                            if (Registry.GetValue(GlobalVariables.SILENTREGPATH, "SiteKey", null) != null && !jsonString.Contains("ZeroTouch"))
                            {
                                Logger.Log(LogLevel.Warning, "Success but silent feature unavailable", "", "objActivationHandler_ResponseReceived");
                                // Invoke blocks until the UI thread has run the delegate, so the
                                // account is already cleared when the box below appears.
                                Application.Current.Dispatcher.Invoke(new Action(delegate ()
                                {
                                    AccountViewModel.ActivateLocalAccount(true, string.Empty, string.Empty, string.Empty,string.Empty);
                                    Utils.SendEventToWrapper(BizRTC.DEACTIVATE_CLIENT);
                                }), System.Windows.Threading.DispatcherPriority.ContextIdle);
                                System.Windows.MessageBox.Show("Feature is not available on this Sitekey.", "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            }
                            else
                            {
                                // The order matters: credentials are refreshed and the trial
                                // expiry checked first, then the key and expiry dates are stored,
                                // and then IsClientActivated is saved so that setTimerForTrial
                                // stops starting trial timers.
                                AccountViewModel.UpdateUsernamePassword();
                                stm.CheckForExpiry(GlobalVariables.TRIALPASS, GlobalVariables.APPREGPATH);
                                AccountViewModel.ActivateLocalAccount(true, siteKey, response.expiry_date, response.addon_expiry_date, string.Empty);
                                Properties.Settings.Default.IsClientActivated = true;
                                Properties.Settings.Default.Save();
                                // The wrapper gets ACTIVATE_CLIENT only when the user sent this
                                // request by hand; background renewals do not re-send it.
                                await Application.Current.Dispatcher.BeginInvoke(new Action(delegate ()
                                {
                                    if(GlobalVariables.userManuallySendRequest)
                                        Utils.SendEventToWrapper(BizRTC.ACTIVATE_CLIENT);
                                }), System.Windows.Threading.DispatcherPriority.ContextIdle);
                                Logger.Log(LogLevel.Warning, "After Request ::" + GlobalVariables.userManuallySendRequest.ToString(), "", "objActivationHandler_ResponseReceived");
                                // Background checks stay silent on success; failures further down
                                // still show boxes whatever isBackground is.
                                if (!isBackground)
                                {
                                    System.Windows.MessageBox.Show(message.Length > 0 ? message : "MLC Client is successfully activated.", "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                }

                                // A missing url, an empty url, or the literal text "NULL" all mean
                                // there is no settings file to fetch.
                                if (response.url != null && Convert.ToString(response.url) != string.Empty && Convert.ToString(response.url) != "NULL")
                                {
                                    // Only a true result from the download, which is given the
                                    // account's INILastModified, leads to prompting and parsing.
                                    // On false, the current settings stay as they are.
                                    var downloadStatus = await INIParsingManager.DownloadINIFile(Convert.ToString(response.url), App.ActiveAccount.INILastModified); //check-time stamp
                                    if (downloadStatus)
                                    {
 
                                        // Prompt rules: in survivability mode, no prompt when both
                                        // Servers and Proxies are null. Otherwise, no prompt when
                                        // Server, Username, Proxy and UCServer are all exactly "".
                                        // Any other case asks Yes or No. A null field is not "",
                                        // so it leads to the prompt.
                                        if (App.ActiveAccount.IsSurvivabilityMode)
                                        {
                                            if (App.ActiveAccount.Servers == null && App.ActiveAccount.Proxies == null)
                                            {
                                                userPref = MessageBoxResult.Yes;
                                            }
                                            else
                                            {
                                                userPref = MessageBox.Show("New settings are available." + Environment.NewLine + "Do you want to update the settings?", "Confirmation", MessageBoxButton.YesNo);
                                            }
                                        }
                                        else if (App.ActiveAccount.Server == "" && App.ActiveAccount.Username == "" && App.ActiveAccount.Proxy == "" && App.ActiveAccount.UCServer == "")
                                        {
                                            userPref = MessageBoxResult.Yes;

                                        }
                                        else
                                        {
                                            userPref = MessageBox.Show("New settings are available." + Environment.NewLine + "Do you want to update the settings?", "Confirmation", MessageBoxButton.YesNo);
                                        }
                                        // Everything that touches windows, the dialer controls or
                                        // the parsed INI runs together on the UI thread, so no
                                        // other UI work runs in the middle of applying the
                                        // settings.
                                        Application.Current.Dispatcher.Invoke(new Action(delegate ()
                                        {
                                            //check for DSS
                                            if (GlobalVariables.dssVisibility > 0)
                                            {
                                                // When dssVisibility is above zero, the most
                                                // recently opened DSS window is closed before its
                                                // settings may change.
                                                System.Windows.Window win = Application.Current.Windows.OfType<DSS>().LastOrDefault();
                                                win.Close();
                                            }
                                            if (userPref == MessageBoxResult.Yes)
                                            {
                                                INIParsingManager objINIparser = new INIParsingManager(GlobalVariables.INIFILEPATH);
                                                // Parsing writes into App.ActiveAccount and the
                                                // GlobalVariables lists. A failure only shows a
                                                // message: the steps below still run with whatever
                                                // was parsed.
                                                if (!objINIparser.ParseFileContent(App.ActiveAccount))
                                                {
                                                    if (GlobalVariables.InvalidMessage != string.Empty)
                                                    {
                                                        MessageBox.Show(GlobalVariables.InvalidMessage, GlobalVariables.APPLICATION_NAME, MessageBoxButton.OK);
                                                    }
                                                    else
                                                    {
                                                        MessageBox.Show("One or more Invalid Parameters in INI!", GlobalVariables.APPLICATION_NAME, MessageBoxButton.OK);
                                                    }
                                                }

                                                // Cleared here so that the next parse does not show
                                                // this parse's error text.
                                                GlobalVariables.InvalidMessage = string.Empty;
                                                // These must run after parsing, because they read
                                                // the proxy, server, domain, transport and emergency
                                                // key lists that the parse has just filled.
                                                removeSpace();
                                                mergePkeyIndexLabel();
                                                // An empty parsed list leaves the account's existing
                                                // emergency call list in place.
                                                if (GlobalVariables.emergencyCallList.Length > 0)
                                                {
                                                    App.ActiveAccount.EmergencyCallList = GlobalVariables.emergencyCallList; //after parsingini
                                                }

                                                // The DSS panels are shown only when the add-ons
                                                // contain "DSS" and the INI enabled DSS. DssLabeling
                                                // is made visible only with DSS_WEBURL; if
                                                // DSS_WEBURL is false here, DssLabeling keeps
                                                // whatever visibility it had.
                                                if (MLCAddons.Contains("DSS") && GlobalVariables.DSS_Enable)
                                                {
                                                    App.ActiveAccount.MLC_DSS_Enable = true;
                                                    StackPanel PKeyDisplay = ((MainWindow)(Application.Current.MainWindow)).ucDialer.dss_window;
                                                    Image IMGDisplay = ((MainWindow)(Application.Current.MainWindow)).ucDialer.imgDss;
                                                    PKeyDisplay.Visibility = Visibility.Visible;
                                                    IMGDisplay.Visibility = Visibility.Visible;
                                                    if (GlobalVariables.DSS_WEBURL)
                                                    {
                                                        ((MainWindow)(Application.Current.MainWindow)).ucDialer.DssLabeling.Visibility = Visibility.Visible;
                                                    }
                                                }
                                                else
                                                {
                                                    App.ActiveAccount.MLC_DSS_Enable = false;
                                                    StackPanel PKeyDisplay = ((MainWindow)(Application.Current.MainWindow)).ucDialer.dss_window;
                                                    Image IMGDisplay = ((MainWindow)(Application.Current.MainWindow)).ucDialer.imgDss;
                                                    PKeyDisplay.Visibility = Visibility.Collapsed;
                                                    IMGDisplay.Visibility = Visibility.Collapsed;
                                                    ((MainWindow)(Application.Current.MainWindow)).ucDialer.DssLabeling.Visibility = Visibility.Collapsed;
                                                }
                                                // Deleting the settings.ini file.
                                                if (File.Exists(GlobalVariables.INIFILEPATH))
                                                {
                                                    // The INI is deleted once its values are on the
                                                    // account, so the file does not stay on disk after
                                                    // parsing.
                                                    File.Delete(GlobalVariables.INIFILEPATH);
                                                }
                                                // UpdateAccount always runs; the success box appears
                                                // only when it returns true and the user asked for
                                                // this check.
                                                if (AccountViewModel.UpdateAccount(App.ActiveAccount) && GlobalVariables.userManuallySendRequest)
                                                {
                                                    MessageBox.Show("Settings updated successfully!", GlobalVariables.APPLICATION_NAME, MessageBoxButton.OK);
                                                }
                                            }
                                            else
                                            {
                                                // Declining the update turns DSS off and hides all
                                                // three DSS controls.
                                                App.ActiveAccount.MLC_DSS_Enable = false;
                                                StackPanel PKeyDisplay = ((MainWindow)(Application.Current.MainWindow)).ucDialer.dss_window;
                                                Image IMGDisplay = ((MainWindow)(Application.Current.MainWindow)).ucDialer.imgDss;
                                                PKeyDisplay.Visibility = Visibility.Collapsed;
                                                IMGDisplay.Visibility = Visibility.Collapsed;
                                                ((MainWindow)(Application.Current.MainWindow)).ucDialer.DssLabeling.Visibility = Visibility.Collapsed;
                                            }
                                            Logger.Log(LogLevel.Debug, "settings 7::", "", "objActivationHandler_ResponseReceived");
                                            // Runs whether the user accepted or declined, so the
                                            // wrapper always receives the current account after a
                                            // download.
                                            SettingsUC objsett = new SettingsUC();
                                            objsett.sendCurrentAccountToWrapper(App.ActiveAccount);
                                        }), System.Windows.Threading.DispatcherPriority.ContextIdle);
                                    }
                                }
                            }
                        }
                        else if (LICENSE_RESPONCE_CODE_INVALIDSITEID == response.response_code)
                        {
                            // A 404 for an account that already had a site key counts as revoked:
                            // the key and dates are cleared but the grace expiry is kept, and the
                            // wrapper is deactivated. With no prior key, it is only an invalid-tag
                            // error.
                            if (App.ActiveAccount.SiteKey != null && App.ActiveAccount.SiteKey != string.Empty)
                            {
                                Application.Current.Dispatcher.Invoke(new Action(delegate ()
                                {
                                    AccountViewModel.ActivateLocalAccount(true, string.Empty, string.Empty, string.Empty, App.ActiveAccount.GraceExpiryDate);
                                    Utils.SendEventToWrapper(BizRTC.DEACTIVATE_CLIENT);
                                }), System.Windows.Threading.DispatcherPriority.ContextIdle);
                                System.Windows.MessageBox.Show(message.Length > 0 ? message : "Activation from the server has been terminated. Please contact Support.", "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            }
                            else
                            {
                                System.Windows.MessageBox.Show(message.Length > 0 ? message : "Invalid Site Tag!", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                            }
                        }
                        else if (LICENSE_RESPONCE_CODE_LICENSEEXHAUSTED == response.response_code)
                        {
                            // A 405 means no license is free. The user may quit, or continue on a
                            // grace period of 7 days from the first time this happens.
                            Logger.Log(LogLevel.Warning, "Grace Expiry Date :: " + App.ActiveAccount.GraceExpiryDate, "", "objActivationHandler_ResponseReceived");

                            DateTime date2 = DateTime.Now;
                            int numberOfDaysToAdd = 7;
                            string strDate2 = date2.ToString(GlobalVariables.TRIALDATEFORMAT);
                            MessageBoxResult ExitMessageResult = System.Windows.MessageBox.Show("Licence Unavailable! Do you wish to continue?", "Confirmation", MessageBoxButton.YesNo);
                            if (ExitMessageResult == MessageBoxResult.No)
                            {
                                // Answering No ends the whole process at once with exit code 0,
                                // and the finally block does not run.
                                Environment.Exit(0);
                            }
                            else
                            {
                                if (App.ActiveAccount.GraceExpiryDate == null || App.ActiveAccount.GraceExpiryDate.Length <= 0)
                                {
                                    // The round trip through TRIALDATEFORMAT strips the time of
                                    // day, so the grace date is today's calendar date plus 7 days.
                                    DateTime expD = Convert.ToDateTime(Convert.ToDateTime(strDate2).ToString(GlobalVariables.TRIALDATEFORMAT));
                                    expD = expD.AddDays(numberOfDaysToAdd);
                                    var newDateDDMMYYYY = expD.ToString(GlobalVariables.TRIALDATEFORMAT);
                                    Logger.Log(LogLevel.Warning, "Grace Expiry :: " + newDateDDMMYYYY, "", "objActivationHandler_ResponseReceived");
                                    AccountViewModel.ActivateLocalAccount(true, siteKey, App.ActiveAccount.ActivationExpiryDate, App.ActiveAccount.AddOnExpiryDate, newDateDDMMYYYY);
                                }
                                // When a grace date exists, days left = (grace date at midnight −
                                // now).Days, which truncates. Example: at 10:00 with the grace
                                // date five days later, 4 days 14 hours remain, so 4 is shown.
                                if (App.ActiveAccount.GraceExpiryDate != null && App.ActiveAccount.GraceExpiryDate.Length > 0)
                                {
                                    numberOfDaysToAdd = (DateTime.ParseExact(App.ActiveAccount.GraceExpiryDate, GlobalVariables.TRIALDATEFORMAT, null) - date2).Days;
                                    Logger.Log(LogLevel.Warning, "Number days of Grace period remaining  :: " + numberOfDaysToAdd, "", "objActivationHandler_ResponseReceived");
                                    Logger.Log(LogLevel.Warning, "siteKey :: " + siteKey, "", "objActivationHandler_ResponseReceived");
                                    AccountViewModel.ActivateLocalAccount(true, siteKey, App.ActiveAccount.ActivationExpiryDate, App.ActiveAccount.AddOnExpiryDate, App.ActiveAccount.GraceExpiryDate);
                                }

                                // Zero or fewer days left, including a grace date that has already
                                // passed, clears the key and dates, keeps the grace date, and
                                // deactivates the wrapper.
                                if (numberOfDaysToAdd <= 0)
                                {
                                    Application.Current.Dispatcher.Invoke(new Action(delegate ()
                                    {
                                        AccountViewModel.ActivateLocalAccount(true, string.Empty, string.Empty, string.Empty, App.ActiveAccount.GraceExpiryDate);
                                        Utils.SendEventToWrapper(BizRTC.DEACTIVATE_CLIENT);
                                    }), System.Windows.Threading.DispatcherPriority.ContextIdle);
                                    System.Windows.MessageBox.Show(message.Length > 0 ? message : "System Ports Exhausted!", "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                }
                                else
                                {
                                    System.Windows.MessageBox.Show(GlobalVariables.APPLICATION_NAME + " has " + numberOfDaysToAdd + " days left.", "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                }
                            }
                        }
                        else if (LICENSE_RESPONCE_CODE_CONFLICT == response.response_code || LICENSE_RESPONCE_CODE_PRECONDITION_FAILED == response.response_code || LICENSE_RESPONCE_CODE_NOT_ACCEPTED == response.response_code)
                        {
                            Application.Current.Dispatcher.Invoke(new Action(delegate ()
                            {
                                Utils.SendEventToWrapper(BizRTC.DEACTIVATE_CLIENT);
                            }), System.Windows.Threading.DispatcherPriority.ContextIdle);
                            MessageBox.Show(message.Length > 0 ? message : "Invalid Request!", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                        else if (LICENSE_RESPONCE_CODE_DEVICEALREADYEXISTS == response.response_code)
                        {
                            // With no message in the reply, the box shows the constant's own name
                            // as its text.
                            System.Windows.MessageBox.Show(message.Length > 0 ? message : "LICENSE_RESPONCE_CODE_DEVICEALREADYEXISTS", "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        }
                        else if (LICENSE_RESPONCE_CODE_INVALIDREQUEST == response.response_code)
                        {
                            System.Windows.MessageBox.Show(message.Length > 0 ? message : "Invalid Request!", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                        else
                        {
                            System.Windows.MessageBox.Show(message.Length > 0 ? message : "Invalid Request!", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                        }

                        // Runs after every parsed, non-null reply, so the activation and add-on
                        // panels always show the state that the branch above left.
                        await Application.Current.Dispatcher.BeginInvoke(new Action(delegate ()
                        {
                            ((MainWindow)Application.Current.MainWindow).ucActivation.UpdateActivationLayout();
                            ((MainWindow)Application.Current.MainWindow).ucActivation.UpdateAddOnsLayout();
                        }), System.Windows.Threading.DispatcherPriority.ContextIdle);
                    }

                    // ServerReachableCounter is persisted and counts, in a row, the non-200 replies
                    // counted here and the unreachable calls WebServiceHandler counts. Any 200
                    // resets it to 0. The 30th non-200 reply in that count, and each one after it,
                    // deactivates the wrapper. Empty or "Error" replies leave it unchanged.
                    if (response != null && response.response_code != LICENSE_RESPONCE_CODE_SUCESS)
                    {

                        Properties.Settings.Default.ServerReachableCounter = Properties.Settings.Default.ServerReachableCounter+1; Properties.Settings.Default.Save();
                        if (Properties.Settings.Default.ServerReachableCounter >= 30)
                        {
                            Application.Current.Dispatcher.Invoke(new Action(delegate ()
                            {
                                Utils.SendEventToWrapper(BizRTC.DEACTIVATE_CLIENT);
                            }), System.Windows.Threading.DispatcherPriority.ContextIdle);
                        }
                    }
                    else
                    {
                        Properties.Settings.Default.ServerReachableCounter = 0; Properties.Settings.Default.Save();
                    }
                }
                return;
            }
            catch (Exception er)
            {
                Logger.LogException("ACTIVATION RESPONSE", er);
            }
            finally
            {
                AccountViewModel.UpdateAppActiveAccount();
                GlobalVariables.userManuallySendRequest = false;
            }
        }

        /// <summary>
        /// Resets the trial timer first, so every call, including the one made by the timer, sets
        /// the next interval from the current remaining hours. The request is still sent after the
        /// client is activated.
        /// </summary>
        public async void SendTrialRequest([CallerMemberName] string Function = "", [CallerFilePath] string FilePath = "")
        {
            int trialHoursUsed = 0;
            
            setTimerForTrial();
            string userName = (App.ActiveAccount.Server != null && App.ActiveAccount.Username != null && App.ActiveAccount.Server != string.Empty && App.ActiveAccount.Username != string.Empty)
                   ? Utils.EncryptToMD5((string)(App.ActiveAccount.Username + "@" + App.ActiveAccount.Server)) : string.Empty;

            string extname = "&ext_name=" + ((App.ActiveAccount.Server != null && App.ActiveAccount.Username != null && App.ActiveAccount.Server != string.Empty && App.ActiveAccount.Username != string.Empty) ? Utils.ToBase64String((string)(App.ActiveAccount.Username + "@" + App.ActiveAccount.Server)) : string.Empty);

            string time = Utils.ToBase64String(DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss"));

            // trial_usage is the used-hours value from the trial store, or 0 when it cannot be
            // parsed as an integer.
            int.TryParse(stm.usedHoursTrial(), out trialHoursUsed);
           
       
            if (App.ActiveAccount != null)
            {
                string osVersion = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ProductName", "").ToString();
                string strBaseURL = "https://" + (string)App.ActiveAccount.ManagementPortal + "/admin/license?";
                string strReqData = "request=trial";

                strReqData += "&device_id=" + App.ClientUniqueId;
                strReqData += "&trial_usage=" + trialHoursUsed;

                strReqData += "&user_id=" + userName;
                // site_id is the account's stored key as it is, unlike the activation request,
                // which sends the key returned by CheckSitekey.
                strReqData += "&site_id=" + ((App.ActiveAccount.SiteKey != string.Empty) ? App.ActiveAccount.SiteKey : string.Empty);
                strReqData += "&product=" + "MLC";
                strReqData += "&software_version=" + Utils.GetPublishedVersion();
                
                strReqData += "&platform_os=" + osVersion.ToString();
             
                strReqData += "&platform=" + "Windows";
                strReqData += "&platform_model=" + Environment.MachineName.ToString();
                strReqData += extname;
                strReqData += "&market_code=" + "soldatia";
                strReqData += "&region=" + GlobalVariables.systemRegion;
                strReqData += "&time=" + time;
                Logger.Log(LogLevel.Debug, "Trial Request uri:" + strBaseURL + "  parameter string : " + strReqData, "LicenseManager", "SendTrialRequest");
            // The reply is handled by objTrialHandler_ResponseReceived, which, unlike the
            // activation handler, never changes ServerReachableCounter.
            await objTrialHandler.CallWebService(strBaseURL, WebServiceMethods.Post, strReqData, isBackground, null, false, "", "");
        } 
    }

    /// <summary>
    /// Handles trial replies. A 200 stores the allowed hours and always applies the add-ons string,
    /// even an empty one. A 415 or 411 ends the trial only when the account has no site key. The
    /// finally block refreshes the active account but leaves userManuallySendRequest as it is.
    /// </summary>
    private async void objTrialHandler_ResponseReceived(object sender, ValueChangeEventArgs e)
        {
            try
            {
                string MLCAddons = string.Empty;
                MessageBoxResult userPref = MessageBoxResult.Yes;
                if (e.NewValue != string.Empty && e.NewValue != "Error")
                {
                    LicenseResponse response = JsonConvert.DeserializeObject<LicenseResponse>(e.NewValue);
                    string jsonString = Convert.ToString(e.NewValue);
                    if (response != null)
                    {
                        Logger.Log(LogLevel.Warning, "Trial Response :" + response.response_code, "LicenseManager", "objTrialHandler_ResponseReceived");
                        Logger.Log(LogLevel.Warning, "Trial Response Allowed Hours:" + response.allowed_hours, "LicenseManager", "objTrialHandler_ResponseReceived");
                        Logger.Log(LogLevel.Warning, "request" + response.request, "LicenseManager", "objTrialHandler_ResponseReceived");
                        Logger.Log(LogLevel.Warning, "device_id" + response.device_id, "LicenseManager", "objTrialHandler_ResponseReceived");
                        Logger.Log(LogLevel.Warning, "product" + response.product, "LicenseManager", "objTrialHandler_ResponseReceived");
                        Logger.Log(LogLevel.Warning, "url" + response.url, "LicenseManager", "objTrialHandler_ResponseReceived");
                        Logger.Log(LogLevel.Warning, "message" + response.message, "LicenseManager", "objTrialHandler_ResponseReceived");
                        string message = jsonString.Contains("message") ? response.message.ToString() : "";
                        if (LICENSE_RESPONCE_CODE_SUCESS == response.response_code)
                        {
                            // The trial store is updated first, so the next setTimerForTrial call
                            // sees the new remaining hours.
                            stm.UpdateTrial(response.allowed_hours);
                            MLCAddons = jsonString.Contains("MLCAddons") ? response.MLCAddons.ToString() : string.Empty;
                            // Unlike the activation path, this runs with an empty string too,
                            // which turns every feature flag off.
                            UpdateFeatureSet(MLCAddons);
                            Application.Current.Dispatcher.Invoke(new Action(delegate ()
                            {
                                // Deactivating and then activating makes the wrapper reload its
                                // settings with the new feature set.
                                Utils.SendEventToWrapper(BizRTC.DEACTIVATE_CLIENT);   //to apply wrapper setting
                                Utils.SendEventToWrapper(BizRTC.ACTIVATE_CLIENT);
                            }), System.Windows.Threading.DispatcherPriority.ContextIdle);
                            // Same download and prompt rules as the activation path.
                            if (response.url != null && Convert.ToString(response.url) != string.Empty && Convert.ToString(response.url) != "NULL")
                            {
                                var downloadStatus = await INIParsingManager.DownloadINIFile(Convert.ToString(response.url), App.ActiveAccount.INILastModified);//check-time stamp
                                if (downloadStatus)
                                {
                                 
                                    if (App.ActiveAccount.IsSurvivabilityMode)
                                    {
                                        if (App.ActiveAccount.Servers == null && App.ActiveAccount.Proxies == null)
                                        {
                                            userPref = MessageBoxResult.Yes;
                                        }
                                        else
                                        {
                                            userPref = MessageBox.Show("New settings are available." + Environment.NewLine + "Do you want to update the settings?", "Confirmation", MessageBoxButton.YesNo);
                                        }
                                    }
                                    else if (App.ActiveAccount.Server == "" && App.ActiveAccount.Username == "" && App.ActiveAccount.Proxy == "" && App.ActiveAccount.UCServer == "")
                                    {
                                        userPref = MessageBoxResult.Yes;

                                    }
                                    else
                                    {
                                        userPref = MessageBox.Show("New settings are available." + Environment.NewLine + "Do you want to update the settings?", "Confirmation", MessageBoxButton.YesNo);
                                    }
                                    // Applied on the UI thread: a timer's reply arrives on a
                                    // thread-pool thread, and this touches WPF windows.
                                    Application.Current.Dispatcher.Invoke(new Action(delegate ()
                                    {
                                        //check for DSS
                                        if (GlobalVariables.dssVisibility > 0)
                                        {
                                            System.Windows.Window win = Application.Current.Windows.OfType<DSS>().LastOrDefault();
                                            win.Close();
                                        }
                                        if (userPref == MessageBoxResult.Yes)
                                        {
                                            INIParsingManager objINIparser = new INIParsingManager(GlobalVariables.INIFILEPATH);
                                            if (!objINIparser.ParseFileContent(App.ActiveAccount))
                                            {
                                                // Unlike the activation path, this shows only the
                                                // fixed text and does not read or clear
                                                // InvalidMessage.
                                                MessageBox.Show("One or more Invalid Parameters in INI", GlobalVariables.APPLICATION_NAME, MessageBoxButton.OK);
                                            }

                                            removeSpace();
                                            mergePkeyIndexLabel();
                                            if (GlobalVariables.emergencyCallList.Length > 0)
                                            {
                                                App.ActiveAccount.EmergencyCallList = GlobalVariables.emergencyCallList;
                                            }
                                            if (MLCAddons.Contains("DSS") && GlobalVariables.DSS_Enable)
                                            {
                                                App.ActiveAccount.MLC_DSS_Enable = true;
                                                StackPanel PKeyDisplay = ((MainWindow)(Application.Current.MainWindow)).ucDialer.dss_window;
                                                Image IMGDisplay = ((MainWindow)(Application.Current.MainWindow)).ucDialer.imgDss;
                                                PKeyDisplay.Visibility = Visibility.Visible;
                                                IMGDisplay.Visibility = Visibility.Visible;
                                                if (GlobalVariables.DSS_WEBURL)
                                                {
                                                    ((MainWindow)(Application.Current.MainWindow)).ucDialer.DssLabeling.Visibility = Visibility.Visible;
                                                }
                                            }
                                            else
                                            {
                                                App.ActiveAccount.MLC_DSS_Enable = false;
                                                StackPanel PKeyDisplay = ((MainWindow)(Application.Current.MainWindow)).ucDialer.dss_window;
                                                Image IMGDisplay = ((MainWindow)(Application.Current.MainWindow)).ucDialer.imgDss;
                                                PKeyDisplay.Visibility = Visibility.Collapsed;
                                                IMGDisplay.Visibility = Visibility.Collapsed;
                                                ((MainWindow)(Application.Current.MainWindow)).ucDialer.DssLabeling.Visibility = Visibility.Collapsed;
                                            }

                                            // Deleting the settings.ini file.
                                            if (File.Exists(GlobalVariables.INIFILEPATH))
                                            {
                                                File.Delete(GlobalVariables.INIFILEPATH);
                                            }
                                            if (AccountViewModel.UpdateAccount(App.ActiveAccount) && GlobalVariables.userManuallySendRequest)
                                            {
                                                MessageBox.Show("Settings updated successfully!", GlobalVariables.APPLICATION_NAME, MessageBoxButton.OK);
                                            }


                                        }
                                        else
                                        {
                                            App.ActiveAccount.MLC_DSS_Enable = false;
                                            StackPanel PKeyDisplay = ((MainWindow)(Application.Current.MainWindow)).ucDialer.dss_window;
                                            Image IMGDisplay = ((MainWindow)(Application.Current.MainWindow)).ucDialer.imgDss;
                                            PKeyDisplay.Visibility = Visibility.Collapsed;
                                            IMGDisplay.Visibility = Visibility.Collapsed;
                                            ((MainWindow)(Application.Current.MainWindow)).ucDialer.DssLabeling.Visibility = Visibility.Collapsed;
                                        }
                                        Logger.Log(LogLevel.Debug, "settings 7::", "", "objTrialHandler_ResponseReceived");
                                        SettingsUC objsett = new SettingsUC();
                                        objsett.sendCurrentAccountToWrapper(App.ActiveAccount);
                                    }), System.Windows.Threading.DispatcherPriority.ContextIdle);
                                }
                            }
                        }
                        else if (LICENSE_RESPONCE_CODE_TRIALEXHAUSTED == response.response_code)
                        {
                            // Only clients with no site key are moved out of trial. Setting
                            // IsClientActivated to true here makes setTimerForTrial return early,
                            // so the trial timer is not started again.
                            if (App.ActiveAccount.SiteKey == null || App.ActiveAccount.SiteKey == string.Empty)
                            {
                                stm.UpdateTrial(0);
                                Application.Current.Dispatcher.Invoke(new Action(delegate ()
                                {
                                    Utils.SendEventToWrapper(BizRTC.DEACTIVATE_CLIENT);
                                }), System.Windows.Threading.DispatcherPriority.ContextIdle);
                                Properties.Settings.Default.IsClientActivated = true;
                                Properties.Settings.Default.Save();
                                if (!isTrialExhuased)
                                {
                                    isTrialExhuased = true;
                                    System.Windows.MessageBox.Show(message.Length > 0 ? message : "Trial Exhausted!", "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                }
                            }
                        }
                        else if (LICENSE_RESPONCE_CODE_DEVICEALREADYEXISTS == response.response_code)
                        {
                            if (App.ActiveAccount.SiteKey == null || App.ActiveAccount.SiteKey == string.Empty)
                            {
                                // The user may jump to the activation screen; in either case the
                                // trial is then zeroed, the same way as in the 415 branch.
                                if (System.Windows.MessageBox.Show("Ensure the activation with the server. Do you want to activate?", "Information", MessageBoxButton.YesNo, MessageBoxImage.Asterisk) == MessageBoxResult.Yes)
                                {
                                    ((MainWindow)(Application.Current.MainWindow)).SetActivationLayout();
                                }
                                Properties.Settings.Default.IsClientActivated = true;
                                Properties.Settings.Default.Save();
                                stm.UpdateTrial(0);
                                Application.Current.Dispatcher.Invoke(new Action(delegate ()
                                {
                                    Utils.SendEventToWrapper(BizRTC.DEACTIVATE_CLIENT);
                                }), System.Windows.Threading.DispatcherPriority.ContextIdle);

                            }
                        }
                        else if (LICENSE_RESPONCE_CODE_CONFLICT == response.response_code || LICENSE_RESPONCE_CODE_PRECONDITION_FAILED == response.response_code || LICENSE_RESPONCE_CODE_NOT_ACCEPTED == response.response_code)
                        {
                            Application.Current.Dispatcher.Invoke(new Action(delegate ()
                            {
                                Utils.SendEventToWrapper(BizRTC.DEACTIVATE_CLIENT);
                            }), System.Windows.Threading.DispatcherPriority.ContextIdle);
                            // Both calls show the same text when a message was found; the outer
                            // check only picks between the reply's message and "Invalid Request!".
                            if (response.message != null && response.message.Length > 0)
                            {
                                System.Windows.MessageBox.Show(message.Length > 0 ? message : response.message, "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                            }
                            else
                            {
                                System.Windows.MessageBox.Show(message.Length > 0 ? message : "Invalid Request!", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                            }
                        }
                        else
                        {
                            MessageBox.Show(message.Length > 0 ? message : "Invalid Request!", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                        }

                        // Unlike the activation handler, this uses Invoke, so the handler waits
                        // until the panels are refreshed before its finally block runs.
                        Application.Current.Dispatcher.Invoke(new Action(delegate ()
                        {
                            ((MainWindow)Application.Current.MainWindow).ucActivation.UpdateActivationLayout();
                            ((MainWindow)Application.Current.MainWindow).ucActivation.UpdateAddOnsLayout();
                        }), System.Windows.Threading.DispatcherPriority.ContextIdle);
                    }
                }
                return;
            }
            catch (Exception er)
            {
                Logger.LogException("TRIAL RESPONSE", er);
            }
            finally
            {
                AccountViewModel.UpdateAppActiveAccount();
            }

        }

        /// <summary>
        /// Chooses the trial check interval from the remaining hours. Example: 30 hours gives 24h,
        /// 10 gives 1h, and 0, a negative value or an unparsable value gives 0, which deactivates
        /// the wrapper at once instead of starting a timer.
        /// </summary>
        public void setTimerForTrial()
        {
            // The old timer is always stopped first, so calling this again never leaves two timers
            // firing.
            stopTimer();
            if (Properties.Settings.Default.IsClientActivated)
            {
                Logger.Log(LogLevel.Warning, "Client already activated so no trial", GetType().Name, "setTimerForTrial");
                return;
            }
            int remaininghours = 0;
            // A value that cannot be parsed leaves remaininghours at 0, which takes the deactivate
            // path below.
            int.TryParse(stm.getRemainingHours().ToString(), out remaininghours);
            Logger.Log(LogLevel.Debug, "remaininghours" + remaininghours.ToString(), this.GetType().Name, "setTimerForTrial");
            long interval = Utils.convertHoursinMS(24);
            //less than 24hrs remaing then check every hour else once a day
            if (remaininghours <= 24 && remaininghours > 0)
            {
                interval = Utils.convertHoursinMS(1);
            }
            else if(remaininghours <=0)
            {
                interval = 0;
            }
            if (interval > 0)
            {
                licenseTimer = new System.Timers.Timer();
                licenseTimer.Interval = interval;
                licenseTimer.Elapsed += trial_licenseTimer_Elapsed;
                // AutoReset makes the timer repeat at the chosen interval until stopTimer disposes
                // it or SendTrialRequest replaces it.
                licenseTimer.AutoReset = true;
                licenseTimer.Enabled = true;
                licenseTimer.Start();
            }
            else
            {
                Utils.SendEventToWrapper(BizRTC.DEACTIVATE_CLIENT);
            }
           
        }
        /// <summary>
        /// Runs on a thread-pool thread. SendTrialRequest replaces this timer as its first step, so
        /// each tick sets the interval used for the next one.
        /// </summary>
        private  void trial_licenseTimer_Elapsed(object sender, EventArgs e)
        {
            Logger.Log(LogLevel.Debug, "trial licenseTimer Elapsed", GetType().Name, "trial_licenseTimer_Elapsed");
            SendTrialRequest();//check to see if Trial is still running
        }
        /// <summary>
        /// Stops, disposes and clears the field; calling it again, or before any timer exists, does
        /// nothing.
        /// </summary>
        public void stopTimer()
        {
            if (licenseTimer != null)
            {
                Logger.Log(LogLevel.Debug, "Stop timer if valid", this.GetType().Name, "stopTimer");
                licenseTimer.Stop(); 
                licenseTimer.Dispose();
                licenseTimer = null;
            }
        }
        public async void sendUSNPostRequest()
        {
        }

        /// <summary>
        /// Joins the parsed proxy, server, USN domain and transport lists into comma-separated
        /// strings on the account. Example: ["a","b"] becomes "a,b". An empty first element adds no
        /// leading comma, so ["","b"] gives "b", but an empty middle element gives "a,,c".
        /// </summary>
        public  void removeSpace()
        {
            string proxyString = string.Empty, serverString = string.Empty, UsnDomainString = string.Empty,transportString= string.Empty;
            for (int i = 0; i < GlobalVariables.proxy.Count(); i++)
            {
                if (proxyString == string.Empty)
                {
                    proxyString = GlobalVariables.proxy[i];
                }
                else
                {
                    proxyString = proxyString + "," + GlobalVariables.proxy[i];
                }
            }

            App.ActiveAccount.Proxies = proxyString;
            for (int i = 0; i < GlobalVariables.server.Count(); i++)
            {
                if (serverString == string.Empty)
                {
                    serverString = GlobalVariables.server[i];
                }
                else
                {
                    serverString = serverString + "," + GlobalVariables.server[i];
                }
            }
            App.ActiveAccount.Servers = serverString;
            for (int i = 0; i < GlobalVariables.UsnDomain.Count(); i++)
            {
                if (UsnDomainString == string.Empty)
                {
                    UsnDomainString = GlobalVariables.UsnDomain[i];
                }
                else
                {
                    UsnDomainString = UsnDomainString + "," + GlobalVariables.UsnDomain[i];
                }
            }
            App.ActiveAccount.USNDomains = UsnDomainString;          
            App.ActiveAccount.Transports = transportString;
            for (int i = 0; i < GlobalVariables.transport.Count(); i++)
            {
                if (transportString == string.Empty)
                {
                    transportString = GlobalVariables.transport[i];
                }
                else
                {
                    transportString = transportString + "," + GlobalVariables.transport[i];
                }
            }
            App.ActiveAccount.Transports = transportString;

            Logger.Log(LogLevel.Debug, "Servers : " + App.ActiveAccount.Servers, " App.ActiveAccount.Servers", "removeSpace");
            Logger.Log(LogLevel.Debug, "Proxies : " + App.ActiveAccount.Proxies, " App.ActiveAccount.Proxies", "removeSpace");
            Logger.Log(LogLevel.Debug, "USNDomains : " + App.ActiveAccount.USNDomains, " App.ActiveAccount.USNDomains", "removeSpace");
            Logger.Log(LogLevel.Debug, "Transports : " + App.ActiveAccount.Transports, " App.ActiveAccount.Transports", "removeSpace");
        }

        /// <summary>
        /// Builds "index:label" pairs from the emergency key lists, taking each label from the same
        /// position as its index and skipping empty indices. Example: indices ["1","","3"] with
        /// labels ["F","x","P"] give "1:F,3:P" once the trailing comma is dropped.
        /// </summary>
        private void mergePkeyIndexLabel()
        {
            string pkeyString = string.Empty;

            for (int i = 0; i < GlobalVariables.EmergencyPKeyIndex.Count(); i++)
            {
                if(GlobalVariables.EmergencyPKeyIndex[i]!= string.Empty && GlobalVariables.EmergencyPKeyIndex[i] != null)
                {
                    pkeyString = pkeyString + GlobalVariables.EmergencyPKeyIndex[i] + ":" + GlobalVariables.EmergencyPKeyLabel[i] + ",";
                    Logger.Log(LogLevel.Debug, "EmergencyPKeyIndex : " + GlobalVariables.EmergencyPKeyIndex[i] + " EmergencyPKeyLabel" + GlobalVariables.EmergencyPKeyLabel[i], " App.ActiveAccount.EmergencyPKeyList", "mergePkeyIndexLabel");
                }
                Logger.Log(LogLevel.Debug, "pkeystring : " + pkeyString, " ", "mergePkeyIndexLabel");
            }
            // When no pair was added, the string stays empty and the account keeps its previous
            // EmergencyPKeyList.
            if (pkeyString.Length > 2)
            {
                App.ActiveAccount.EmergencyPKeyList = pkeyString.Substring(0, pkeyString.Length - 1);
            }

            Logger.Log(LogLevel.Debug, "EmergencyPKeyList : " + App.ActiveAccount.EmergencyPKeyList, " App.ActiveAccount.EmergencyPKeyList", "mergePkeyIndexLabel");
        }
        /// <summary>
        /// Sets the feature flags by substring checks on the add-ons string. "SecuredRemoteAccess"
        /// also contains "RemoteAccess", so it sets both IsSecuredRemoteAccess and IsRemoteAccess.
        /// Recording is passed to UpdateAddOn but not stored on the account, and Survivability is
        /// stored in a global value.
        /// </summary>
        public void UpdateFeatureSet(string FeatureString)
        {
            bool isRecordingFeature = false;
            // Recording counts only when the add-ons string names it and the global
            // Recording_Enable is also true.
            if (FeatureString.Contains("Recording") && GlobalVariables.Recording_Enable)
            {
                isRecordingFeature = true;
            }

            if (FeatureString.Contains("ZeroTouch"))
            {
                App.ActiveAccount.IsZeroTouch = true;
            }
            else
            {
                App.ActiveAccount.IsZeroTouch = false;
            }
            if (FeatureString.Contains("RemoteAccess"))
            {
                App.ActiveAccount.IsRemoteAccess = true;
            }
            else
            {
                App.ActiveAccount.IsRemoteAccess = false;
            }
            if (FeatureString.Contains("SecuredRemoteAccess"))
            {
                App.ActiveAccount.IsSecuredRemoteAccess = true;
            }
            else
            {
                App.ActiveAccount.IsSecuredRemoteAccess = false;
            }
            if (FeatureString.Contains("Survivability"))
            {
                GlobalVariables.Survivability_Enable = true;
            }
            else
            {
                GlobalVariables.Survivability_Enable = false;
            }
            Logger.Log(LogLevel.Debug, "Survivability_Enable" + GlobalVariables.Survivability_Enable, "LicenseManager", "UpdateFeatureSet");
            
            // All flags are passed together after they are set, so UpdateAddOn always gets one
            // consistent set of values.
            AccountViewModel.UpdateAddOn(App.ActiveAccount.IsZeroTouch, isRecordingFeature, App.ActiveAccount.IsRemoteAccess, App.ActiveAccount.IsSecuredRemoteAccess);
            Logger.Log(LogLevel.Debug, "IsRecordingFeature" + isRecordingFeature, "LicenseManager", "UpdateFeatureSet");
        }
    }
}
