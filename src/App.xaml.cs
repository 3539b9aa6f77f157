/*
 * Runs a single-instance WPF telephony client. Main lets only the first launch start the
 * application, and a later launch's command line goes to SignalExternalCommandLineArgs, which
 * brings the window forward and dials a number taken from a recognised link scheme.
 * Application_Startup loads the active account and starts a watcher batch process. It then sets up
 * the setting manager, the core logger and the network listener, attaches the handlers to the
 * wrapper's static callback events and starts the core. Most callback handlers re-enter themselves
 * on the UI thread through Dispatcher.Invoke, then update the main window, GlobalVariables and the
 * static counters. App_Exit writes a manual-exit flag file, kills the watcher and stops the core.
 */
using bizRTCWrapper;
using Ionic.Zip;
using Microsoft.Win32;
using ZENROVIK.Helpers;
using ZENROVIK.Models;
using ZENROVIK.UserControls;
using ZENROVIK.ViewModels;
using ZENROVIK.Views;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Device.Location;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Threading;

namespace ZENROVIK
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>

    public partial class App : System.Windows.Application, Microsoft.Shell.ISingleInstanceApp
    {
        private Timer timer;


        public static int counter;
        /// <summary>
        /// Created and initialised in Application_Startup after the setting manager and before any
        /// wrapper callbacks are attached.
        /// </summary>
        private NetworkListener objNetworkListener;
        /// <summary>
        /// Holds the core engine. Application_Startup first creates one for the logger setup, then
        /// replaces it with the instance that starts the core. App_Exit stops whichever instance is
        /// held and skips the stop when none was created.
        /// </summary>
        private CommunicationEngine objCommunicationEngine;
        /// <summary>
        /// Built and initialised in Application_Startup right after the account is loaded, before
        /// the core logger path is set.
        /// </summary>
        private SettingManager objSettingManager;

        private DispatcherTimer inCallTimer = new DispatcherTimer();
        /// <summary>
        /// Last user name reported by the UPDATE_USER_NAME utility event. The network handler puts
        /// it on the status bar for event 300. It stays empty until that event arrives.
        /// </summary>
        private string username = string.Empty;

        /// <summary>
        /// Public and static, so every user of App shares one map from call ID to the time that
        /// call started.
        /// </summary>
        public static Dictionary<int, DateTime> CallIDToCallStartTimeMapping = new Dictionary<int, DateTime>();
        /// <summary>
        /// Incremented once per missed call in HandleUpdateCallLogNotificationOnUI, and the main
        /// window's missed-call badge is set from its value.
        /// </summary>
        public static int MissedCallCounter = 0;
        /// <summary>
        /// Set from AccountViewModel.getActiveAccount at startup. Its loglevel becomes the level
        /// passed to the core logger.
        /// </summary>
        public static AccountSetting_Wrapper currentActiveAccount;
        /// <summary>
        /// Used only at startup, to generate a replacement client ID when none is stored or the
        /// stored one equals the device MAC address.
        /// </summary>
        private NetworkManagerWrapper networkManager = new NetworkManagerWrapper();
        UserControls.DialerUC dialer;

        /// <summary>
        /// Created empty in the constructor, before the core is started and before any line event
        /// can add to it.
        /// </summary>
        public static ObservableCollection<GUILine> GUILines;
        /// <summary>
        /// Loaded at startup by AccountViewModel.GetCurrentAccount. When it is null, the network
        /// handler ignores events 300 and 301.
        /// </summary>
        public static Models.Account ActiveAccount;
        /// <summary>
        /// Read at startup through Utils.GetUniuqeID. It is replaced by a generated value when it
        /// is empty or matches the MAC address.
        /// </summary>
        public static string ClientUniqueId;
        OverrideWindow overridewindow = new OverrideWindow();

        //TO know how many instances running
        private const string Unique = "WindowsMLCBOYDClient";


        /// <summary>
        /// App's Constructor
        /// </summary>
        public App()
        {
            // Both handlers are attached in the constructor, before Run. Unhandled UI-thread
            // exceptions are therefore logged, and exit cleanup runs when the application shuts
            // down.
            DispatcherUnhandledException += App_DispatcherUnhandledException;
            Exit += App_Exit;
            GUILines = new ObservableCollection<Models.GUILine>();
            Logger.LogFunction("Application Constructor");
            Console.WriteLine("Region Name:", RegionInfo.CurrentRegion.Name);
        }

        /// <Main  of Application>
        [STAThread]
        public static void Main()
        {
            // Only FileNotFoundException is caught here. It is logged and Main then returns.
            try
            {
                // InitializeAsFirstInstance returns false for a second launch, which then ends
                // without creating an App. The running instance receives that launch's arguments
                // through its ISingleInstanceApp.SignalExternalCommandLineArgs.
                if (Microsoft.Shell.SingleInstance<App>.InitializeAsFirstInstance(Unique))
                {
                    App application = new App();
                    application.InitializeComponent();
                    // Run blocks until the application shuts down, so the logging, Cleanup and
                    // region lines below run only after exit.
                    application.Run();
                    Logger.LogFunction("Application Initilized");
                    Microsoft.Shell.SingleInstance<App>.Cleanup();
                    GlobalVariables.systemRegion = RegionInfo.CurrentRegion.ThreeLetterISORegionName;
                }
            }
            catch (FileNotFoundException ex)
            {
                Logger.LogException("Exception ::", ex);
            }
        }
        /// <summary>
        /// Called on the running instance with another launch's arguments, and at startup with this
        /// process's own arguments. Every path returns true, whether or not a number was dialled.
        /// </summary>
        public bool SignalExternalCommandLineArgs(IList<string> args)
        {
            MainWindow.Activate();

            // Restores the window when it is minimised or closed to the tray. A window that is
            // merely behind others is just activated.
            if (MainWindow.WindowState == WindowState.Minimized || !MainWindow.IsVisible)
            {
                MainWindow.WindowState = WindowState.Normal;
                MainWindow.Show();
                Logger.Log(LogLevel.Debug, "OTA Link : " + args, "", "SignalExternalCommandLineArgs");
            }
            // When a DSS window has been opened, setting Topmost and then clearing it raises that
            // window above others without leaving it pinned on top.
            if (GlobalVariables.dssVisibility > 0)
            {
                DSS d = Application.Current.Windows.OfType<DSS>().LastOrDefault();
                d.Topmost = true;
                if (d.Topmost)
                    d.Topmost = false;
            }
            // Activated again after the DSS window is raised, so the main window ends up as the
            // active one.
            MainWindow.Activate();

            // focus our main window   
            #region Open Call Using Url

            if (args != null && args.Count > 1)
            {
                // Application_Startup passes Environment.GetCommandLineArgs, where element 0 is
                // the program path, so the link is element 1 and at least two elements are needed.
                string phoneNumber = args[1];//this gives entire compleat url...:)
                string mUri = "";
                // Prefixes are tried in this order and the first match wins. If one scheme's text
                // began with another's, the earlier one in the chain would be chosen.
                if (phoneNumber.StartsWith(GlobalVariables.PROTOCOLSIP))
                {
                    mUri = GlobalVariables.PROTOCOLSIP;
                }
                else if (phoneNumber.StartsWith(GlobalVariables.PROTOCOLMLC))
                {
                    mUri = GlobalVariables.PROTOCOLMLC;
                }
                else if (phoneNumber.StartsWith(GlobalVariables.PROTOCOLBIZMLC))
                {
                    mUri = GlobalVariables.PROTOCOLBIZMLC;
                }
                else if (phoneNumber.StartsWith(GlobalVariables.PROTOCOLTEL))
                {
                    mUri = GlobalVariables.PROTOCOLTEL;
                }
                else if (phoneNumber.StartsWith(GlobalVariables.PROTOCOLBIZMLCREGPATH))
                {
                    mUri = GlobalVariables.PROTOCOLBIZMLCREGPATH;
                }
                else if (phoneNumber.StartsWith(GlobalVariables.PROTOCOLNECSL500))
                {
                    mUri = GlobalVariables.PROTOCOLNECSL500;
                }

                // When no scheme matched, mUri stays empty, the link is ignored and true is still
                // returned.
                if (mUri.Length <= 0)
                {
                    return true;
                }
                // The remaining length after the scheme. For example, a 20-character link with a
                // 4-character scheme leaves 16, so Substring(4, 16) keeps everything after the
                // scheme.
                var lengthAfterScheme = phoneNumber.Length - mUri.Length;

                phoneNumber = phoneNumber.Substring(mUri.Length, lengthAfterScheme);
                // Removes every run of characters other than ASCII letters, digits, colon and
                // comma. For example, "+1 (555) 010-9999" becomes "15550109999".
                phoneNumber = System.Text.RegularExpressions.Regex.Replace(phoneNumber, "[^0-9a-zA-Z:,]+", "");

                // Only a value that passes Utils.IsPhoneNumber is dialled. Anything else is handed
                // to the protocol notification manager with the complete original link, not the
                // cleaned text.
                if (Utils.IsPhoneNumber(phoneNumber))
                {
                    Utils.MakeCall(phoneNumber);
                    return true;
                }
                else
                {
                    ProtocolNotificationManager.HighlightUCBrowser(args[1]);
                    Logger.Log(LogLevel.Debug, "1.OTA Link:", this.GetType().Name, "SignalExternalCommandLineArgs");
                }
            }
            #endregion
            return true;
        }

        /// <summary>
        /// Notification recived from a wrapper for Call Logs/History.. New call log is sent for every newly started call
        /// we have to add this new calllog to user interface
        /// </summary>
        /// <param name="callId"></param>
        /// <param name="contactNumber"></param>
        /// <param name="contactName"></param>
        /// <param name="direction"></param>
        /// <param name="duration"></param>
        private void HandleUpdateCallLogNotificationOnUI(int callId, string contactNumber, string contactName, int direction, uint duration)
        {
            try
            {
                // The wrapper may raise this on its own thread. Invoke re-runs the method
                // synchronously on the UI thread with the same arguments, and the return stops the
                // off-thread call from touching controls.
                if (!Dispatcher.CheckAccess())
                {
                    // need to invoke UI thread so that we can dispacth this task to the UI thread...
                    Dispatcher.Invoke(new UIUpdateCallLogNotificationSender(HandleUpdateCallLogNotificationOnUI), new object[] { callId, contactNumber, contactName, direction, duration });
                    return;
                }
                MainWindow oMain = Application.Current.MainWindow as MainWindow;
                // The new entry is added before UpdateUI refreshes the call log view for this
                // contact.
                oMain.ucCallLogs.AddCallLog(callId, contactNumber, contactName, direction, duration);
                oMain.ucCallLogs.UpdateUI(contactNumber, contactName);
                if (direction == BizRTC.CALL_DIRECTION_MISSED)
                {
                    // Each missed call adds one, and the total is written to the badge. For
                    // example, the third missed call shows "3" and makes the badge panel visible.
                    MissedCallCounter++;
                    oMain.txtxMissedCall.Text = Convert.ToString(MissedCallCounter);
                    oMain.spMisedCall.Visibility = Visibility.Visible;
                    // The popup appears only when the NotificationBadge setting is on. It names
                    // the contact, or the number when the name is null or empty.
                    if (ZENROVIK.Properties.Settings.Default.NotificationBadge)
                    {
                        MissedCallPopup missedCallPopup = new MissedCallPopup();
                        missedCallPopup.lblText.Content = "Missed call from " + (string.IsNullOrEmpty(contactName) ? contactNumber : contactName);
                        missedCallPopup.Show();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and not rethrown, so nothing propagates back to the
                // Invoke caller or the wrapper.
                Logger.LogException("SEND UPDATE CALLLOG CALLBACK", ex);
            }

        }

        /// <summary>
        /// function to Handle Utility call back from wrapper
        /// </summary>
        /// <param name="EventValue"></param>
        /// <param name="EventType"></param>
        /// <param name="Event"></param>
        private async void HandleUtilityEventNotificationOnUI(UIUtilityEventToUI_Wrapper EventValue, int EventType, int Event)
        {
            // async void, so it returns to the wrapper at the await while the device lists are
            // rebuilt on a thread-pool thread. No task is returned, and errors are caught inside
            // the worker.
            await Task.Run(() => UtilityEventNotificationToUI_async(EventValue, EventType, Event));
        }

        /// <summary>
        /// Runs on a thread-pool thread and writes only the GlobalVariables device arrays, never
        /// controls, so it needs no dispatcher.
        /// </summary>
        private void UtilityEventNotificationToUI_async(UIUtilityEventToUI_Wrapper EventValue, int EventType, int Event)
        {
            try
            {
                switch (Event)
                {
                    case BizRTC.AUDIO_OUTPUT_DEVICE:
                        {
                            // The ringing and output lists are rebuilt as fresh 10-slot arrays
                            // from the same reported names. Blank names leave null slots, so
                            // indexes match the wrapper's. For example, {"Speakers", " ",
                            // "Headset"} gives Speakers, null, Headset. An index of 10 or more
                            // throws, and the catch below logs it, leaving the arrays partly
                            // filled.
                            GlobalVariables.Ringing_deviceList = new string[10];

                            GlobalVariables.Output_deviceList = new string[10];
                            for (int i = 0; i < EventValue.mOutList.Length; i++)
                            {
                                if (EventValue.mOutList[i].Trim() != "")
                                {
                                    GlobalVariables.Ringing_deviceList[i] = EventValue.mOutList[i];
                                    GlobalVariables.Output_deviceList[i] = EventValue.mOutList[i];
                                }
                            }
                            break;
                        }
                    case BizRTC.AUDIO_INPUT_DEVICE:
                        {
                            // The same index-preserving rule applies to input device names, which
                            // for this event are also read from mOutList.
                            GlobalVariables.Input_deviceList = new string[10];
                            for (int i = 0; i < EventValue.mOutList.Length; i++)
                            {
                                if (EventValue.mOutList[i].Trim() != "")
                                {
                                    GlobalVariables.Input_deviceList[i] = EventValue.mOutList[i];
                                }
                            }
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("SEND UITILITY EVENT CALLBACK", ex);
            }
        }

        /// <summary>
        /// Overload for string-valued utility events. EventType 1 handles only UPDATE_USER_NAME,
        /// EventType 4 passes tone events on, and other types are ignored.
        /// </summary>
        private void HandleUtilityEventNotificationOnUI(int EventType, int Event, string EventValue, string toneData)
        {
            try
            {
                // Same UI-thread marshalling as the call-log handler: the call is re-run through
                // Invoke, then the off-thread call returns.
                if (!Dispatcher.CheckAccess())
                {
                    // need to invoke UI thread so that we can dispacth this task to the UI thread...
                    Dispatcher.Invoke(new UIUtilityEventNotificationSender(HandleUtilityEventNotificationOnUI), new object[] { EventType, Event, EventValue, toneData });
                    return;
                }

                switch (EventType)
                {
                    case 1:
                        {

                            if (Event == BizRTC.UPDATE_USER_NAME)
                            {
                                // The name is kept for the status bar, pushed to the account view
                                // model, and then the settings list is rebuilt so it shows the new
                                // name.
                                username = EventValue;
                                AccountViewModel.UpdateUsername(EventValue);
                                MainWindow oMain = Application.Current.MainWindow as MainWindow;
                                oMain.ucSettings.setList();
                            }
                            break;
                        }
                    case 4:
                        {
                            // A new ToneHandler is made for each tone event and receives the event
                            // code, value and tone data unchanged.
                            ToneHandler objhandler = new ToneHandler();
                            objhandler.HandleTone(Event, EventValue, toneData);
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("SEND UITILITY EVENT CALLBACK", ex);
            }
        }

        /// <summary>
        /// function to Handle network callbacks from wrapper
        /// </summary>
        /// <param name="nwDataToUI"></param>
        /// <param name="infotype"></param>
        /// <param name="iEvent"></param>
        private void HandleNetworkNotificationOnUI(NetworkInfoToUI_Wrapper nwDataToUI, INFOTYPE_Wrapper infotype, int iEvent)
        {
            try
            {
                // Re-run synchronously on the UI thread when raised elsewhere, because every
                // branch below updates main window controls.
                if (!Dispatcher.CheckAccess())
                {
                    // need to invoke UI thread so that we can dispacth this task to the UI thread...
                    Dispatcher.Invoke(new UINetwokNotificationSender(HandleNetworkNotificationOnUI), new object[] { nwDataToUI, infotype, iEvent });
                    return;
                }
                // Both managers are created on every call, including events other than 300 and
                // 301.
                LicenseManager objLicenseManager = new LicenseManager(true);
                SecureTrialManger objSecuretTrialManager = new SecureTrialManger();
                MainWindow oMain = Application.Current.MainWindow as MainWindow;
                // Only 300 and 301 are acted on. In 300 the status bar and settings item are set
                // with true, in 301 with false or shown inactive.
                switch (iEvent)
                {
                    case 300:
                        {
                            // With no active account, neither event changes anything.
                            if (ActiveAccount != null)
                            {
                                // An activated client with a site key runs the location check,
                                // marks the account registered once, may show the location dialog,
                                // refreshes settings and status, and then sends an activation
                                // request. Without a site key it is shown inactive.
                                if (ZENROVIK.Properties.Settings.Default.IsClientActivated)
                                {
                                    if (ActiveAccount.SiteKey != null && ActiveAccount.SiteKey != string.Empty)
                                    {
                                        // Runs before showSv9100LocationPopUp, which requires
                                        // ActiveAccount.IsRegistredOnce to be above zero.
                                        // checkLocationPermission may sleep briefly on the UI
                                        // thread.
                                        checkLocationPermission();
                                        AccountViewModel.UpdateActiveAccountRegisterOnce(1);
                                        showSv9100LocationPopUp();
                                        oMain.ucSettings.setList();
                                        oMain.ucStatusBar.UpdateStatus(true, username);
                                        oMain.ucSettings.UpdateItemStatus(true);

                                        // The site key is first passed through CheckSitekey, and
                                        // its result is what the activation request carries.
                                        string preKey = objSecuretTrialManager.CheckSitekey(ActiveAccount.SiteKey);
                                        // The second argument names the calling method. The third
                                        // is a source path string that is passed along as given.
                                        objLicenseManager.SendActivationRequest(preKey, "HandleNetworkNotificationOnUI", "E:\\VB\\developer\\developer\\x.2.0.2\\ZENROVIK\\ZENROVIK\\App.xaml.cs");
                                    }
                                    else
                                    {
                                        oMain.ucStatusBar.SetInActive();
                                        oMain.ucSettings.UpdateItemStatusToInActive();
                                    }
                                }
                                else
                                {
                                    //Trial Version

                                    if (ActiveAccount.SiteKey != null && ActiveAccount.SiteKey != string.Empty)
                                    {
                                        // In the trial case, a site key alone gives the same
                                        // location check and status refresh, but no activation
                                        // request is sent.
                                        checkLocationPermission();
                                        AccountViewModel.UpdateActiveAccountRegisterOnce(1);
                                        showSv9100LocationPopUp();
                                        oMain.ucSettings.setList();
                                        oMain.ucStatusBar.UpdateStatus(true, username);
                                        oMain.ucSettings.UpdateItemStatus(true);
                                    }
                                    else if (objSecuretTrialManager.CheckForFirstTime(GlobalVariables.APPREGPATH) == "First")//New user: first time the MLC is used
                                    {
                                        // For a first-time user without a site key, the core is
                                        // sent DEACTIVATE_CLIENT and the UI shows the client as
                                        // inactive.
                                        Utils.SendEventToWrapper(BizRTC.DEACTIVATE_CLIENT);
                                        oMain.ucStatusBar.SetInActive();
                                        oMain.ucSettings.UpdateItemStatusToInActive();
                                    }
                                    else if (objSecuretTrialManager.CheckForExpiry(GlobalVariables.TRIALPASS, GlobalVariables.APPREGPATH))
                                    {
                                        // When CheckForExpiry returns true, the client is shown
                                        // active without the location steps or an activation
                                        // request.
                                        oMain.ucStatusBar.UpdateStatus(true, username);
                                        oMain.ucSettings.UpdateItemStatus(true);
                                    }
                                    else
                                    {
                                        //if trial version expires kick off the client...
                                        Utils.SendEventToWrapper(BizRTC.DEACTIVATE_CLIENT);
                                        // Every remaining trial case sends DEACTIVATE_CLIENT to
                                        // the core and shows the client inactive.
                                        oMain.ucStatusBar.SetInActive();
                                        oMain.ucSettings.UpdateItemStatusToInActive();
                                    }
                                }
                            }
                            break;
                        }

                    case 301:
                        {
                            if (ActiveAccount != null)
                            {

                                if (ZENROVIK.Properties.Settings.Default.IsClientActivated)
                                {
                                    if (ActiveAccount.SiteKey != null && ActiveAccount.SiteKey != string.Empty)
                                    {
                                        // Event 301 shows the user name stored on the account, not
                                        // the username field filled by the utility event.
                                        string tempUsername = ActiveAccount.Username;
                                        oMain.ucStatusBar.UpdateStatus(false, tempUsername);
                                        oMain.ucSettings.UpdateItemStatus(false);
                                    }
                                    else
                                    {
                                        oMain.ucStatusBar.SetInActive();
                                        oMain.ucSettings.UpdateItemStatusToInActive();
                                    }
                                }
                                else
                                {
                                    //Trial Version
                                    if (ActiveAccount.SiteKey != null && ActiveAccount.SiteKey != string.Empty)
                                    {
                                        string tempUsername = ActiveAccount.Username;
                                        oMain.ucStatusBar.UpdateStatus(false, tempUsername);
                                        oMain.ucSettings.UpdateItemStatus(false);
                                    }
                                    else if (objSecuretTrialManager.CheckForFirstTime(GlobalVariables.APPREGPATH) == "First")//New user: first time the MLC is used
                                    {
                                        // Same first-time rule as in event 300: deactivate the
                                        // core and show the client inactive.
                                        Utils.SendEventToWrapper(BizRTC.DEACTIVATE_CLIENT);
                                        oMain.ucStatusBar.SetInActive();
                                        oMain.ucSettings.UpdateItemStatusToInActive();
                                    }
                                    else if (objSecuretTrialManager.CheckForExpiry(GlobalVariables.TRIALPASS, GlobalVariables.APPREGPATH))
                                    {
                                        // When CheckForExpiry returns true, the account name is
                                        // shown with status false.
                                        string tempUsername = ActiveAccount.Username;
                                        oMain.ucStatusBar.UpdateStatus(false, tempUsername);
                                        oMain.ucSettings.UpdateItemStatus(false);
                                    }
                                    else if (objSecuretTrialManager.CheckForExpiry(GlobalVariables.TRIALPASS, GlobalVariables.APPREGPATH) == false)
                                    {
                                        // A false CheckForExpiry result and the final else both
                                        // show the client inactive, and neither sends
                                        // DEACTIVATE_CLIENT, unlike the matching case in event
                                        // 300.
                                        oMain.ucStatusBar.SetInActive();
                                        oMain.ucSettings.UpdateItemStatusToInActive();
                                    }
                                    else
                                    {
                                        oMain.ucStatusBar.SetInActive();
                                        oMain.ucSettings.UpdateItemStatusToInActive();
                                    }
                                }
                            }
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("SEND NETWORK CALLBACK", ex);
            }
        }

        /// <summary>
        /// function to Handle Line callbacks from wrapper
        /// </summary>
        /// <param name="lineInfoDataUI"></param>
        /// <param name="infotype"></param>
        /// <param name="iEvent"></param>
        private void HandleLineInfoNotificationOnUI(LineInfo_Wrapper lineInfoDataUI, INFOTYPE_Wrapper infotype, int iEvent)
        {
            Logger.Log(LogLevel.Info, ">> HandleLineInfoNotificationOnUI iEvent :: " + iEvent);
            try
            {
                Logger.Log(LogLevel.Debug, "Events::" + iEvent);

                // Marshalled to the UI thread the same way. This handler is attached to the same
                // event as HandleLineInfoEvents and runs before it.
                if (!Dispatcher.CheckAccess())
                {
                    // need to invoke UI thread so that we can dispacth this task to the UI thread...
                    Dispatcher.Invoke(new UILineInfoNotificationSender(HandleLineInfoNotificationOnUI), new object[] { lineInfoDataUI, infotype, iEvent });
                    return;
                }

                switch (iEvent)
                {
                    // Mute and unmute share one branch, and the event code tells UpdateCustomKeys
                    // which state to show.
                    case BizRTC.CALL_MUTE:
                    case BizRTC.CALL_UNMUTE:
                        {
                            MainWindow oMain = Application.Current.MainWindow as MainWindow;
                            oMain.ucDialer.UpdateCustomKeys(iEvent);
                            break;
                        }
                    case BizRTC.CALL_ANSWERED_OK:
                        {
                            // Marks a call as active. HandleLineInfoEvents clears the flag on
                            // disconnect only when an activation request is pending.
                            GlobalVariables.ISCALLACTIVE = true;
                            // Recording starts only when the account has the recording feature and
                            // recAware set. HandleLineInfoEvents uses the same test to stop it on
                            // disconnect.
                            if (ActiveAccount.IsRecordingFeature && ActiveAccount.recAware)
                            {
                                /// Starting the call recording service....
                                MainWindow oMain = Application.Current.MainWindow as MainWindow;
                                oMain.startRecording();
                            }
                            break;
                        }

                    case BizRTC.UPDATE_CURRENT_SERVER:
                        {
                            Logger.Log(LogLevel.Debug, "Current Server" + lineInfoDataUI.mName.ToString());
                            // The line data's mName is kept as the current server for the rest of
                            // the session.
                            GlobalVariables.currentServer = lineInfoDataUI.mName;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("SEND LINE CALLBACK", ex);
            }

            Logger.Log(LogLevel.Info, "<< HandleLineInfoNotificationOnUI");
        }


        /// <summary>
        /// Methord to Handle iSIP call back from wrapper
        /// </summary>
        /// <param name="iSIPDataToUI"></param>
        /// <param name="infotype"></param>
        /// <param name="iEvent"></param>

        private void HandleISIPNotificationOnUI(iSIPDetails_Wrapper iSIPDataToUI, INFOTYPE_Wrapper infotype, int iEvent)
        {
            try
            {
                // Re-run on the UI thread when raised elsewhere, because each case reaches into
                // the main window's dialer or status bar.
                if (!Dispatcher.CheckAccess())
                {
                    // need to invoke UI thread so that we can dispacth this task to the UI thread...
                    Dispatcher.Invoke(new UIISIPInfoNotificationSender(HandleISIPNotificationOnUI), new object[] { iSIPDataToUI, infotype, iEvent });
                    return;
                }
                // Each case passes the iSIP data to the matching dialer or main window method, and
                // unlisted events are ignored.
                switch (iEvent)
                {
                    case BizRTC.UPDATE_TIME:
                        {
                            MainWindow oDialer = Application.Current.MainWindow as MainWindow;
                            oDialer.ucDialer.updateTime(iSIPDataToUI);
                            break;
                        }
                    case BizRTC.UPDATE_DISPLAY_LINE:
                    case BizRTC.UPDATE_DATE_TIME_FORMAT:
                    case BizRTC.UPDATE_DISPLAY_DATE_TIME:
                        {
                            MainWindow oDialer = Application.Current.MainWindow as MainWindow;
                            oDialer.ucDialer.UpdateDisplayLines(iSIPDataToUI);
                            break;
                        }
                    case BizRTC.UPDATE_PKEYS:
                    case BizRTC.UPDATE_PKEYS_LAMP:
                    case BizRTC.UPDATE_PKEYS_ICON:
                        {
                            MainWindow oDialer = Application.Current.MainWindow as MainWindow;
                            // The key labels, lamp states and icons arrive together, so one update
                            // covers all three events.
                            oDialer.ucDialer.UpdatePKeys(iSIPDataToUI.mPKeys, iSIPDataToUI.mPKeysLamp, iSIPDataToUI.mPKeysIcon);
                            break;
                        }
                    case BizRTC.UPDATE_FKEYS_LAMP:
                        {
                            MainWindow oDialer = Application.Current.MainWindow as MainWindow;
                            oDialer.ucDialer.UpdateFKeys(iSIPDataToUI.mFixLampStatus, iSIPDataToUI.mFKeysLamp);

                            break;
                        }
                    case BizRTC.UPDATE_DSS_KEY:
                        {
                            // With DSS disabled, the method returns here and the update is
                            // dropped.
                            if (GlobalVariables.DSS_Enable)
                            {

                                // A dssVisibility of 0 means no DSS window has been opened yet.
                                // The lamp arrays are cached, the flag is set to 1, and a new
                                // window is created and shown. Otherwise the most recently opened
                                // DSS window is updated.
                                if (GlobalVariables.dssVisibility == 0)
                                {
                                    GlobalVariables.Redlamp = iSIPDataToUI.mDSSKeysRedLamp;
                                    GlobalVariables.Otherlamp = iSIPDataToUI.mDSSKeysOtherLamp;

                                    GlobalVariables.dssVisibility = 1;
                                    DSS objDssWindow = new DSS();
                                    MainWindow oDss = Application.Current.MainWindow as MainWindow;
                                    oDss.ucDialer.dss_window.Visibility = Visibility.Visible;
                                    // The new window's keys are filled from the lamp arrays before
                                    // it is first shown.
                                    objDssWindow.UpdateDSSKeys(GlobalVariables.Redlamp, iSIPDataToUI.mDSSKeysOtherLamp);
                                    objDssWindow.ShowInTaskbar = true;
                                    objDssWindow.Show();

                                    // With the IncomingCall setting off, the new window is closed
                                    // again when the main window is hidden or minimised.
                                    if (!ZENROVIK.Properties.Settings.Default.IncomingCall)
                                    {
                                        if (MainWindow.IsVisible == false || MainWindow.WindowState == WindowState.Minimized)
                                        {
                                            objDssWindow.Close();
                                        }
                                    }

                                    // With IncomingCall on, both windows are brought forward.
                                    // Topmost is set and then cleared, which raises them without
                                    // keeping them pinned, and a minimised main window is restored
                                    // first.
                                    if (ZENROVIK.Properties.Settings.Default.IncomingCall)
                                    {
                                        objDssWindow.Show();
                                        objDssWindow.Topmost = true;
                                        if (objDssWindow.Topmost)
                                            objDssWindow.Topmost = false;

                                        if (MainWindow.WindowState == WindowState.Minimized || MainWindow.Topmost == false)
                                        {
                                            if (MainWindow.WindowState == WindowState.Minimized)
                                                MainWindow.WindowState = WindowState.Normal;

                                            MainWindow.Topmost = true;
                                        }
                                        if (MainWindow.Topmost)
                                            MainWindow.Topmost = false;
                                    }
                                }
                                else
                                {
                                    // Reuses the last DSS window in the application's window list.
                                    DSS objDssWindowOpen = Application.Current.Windows.OfType<DSS>().LastOrDefault();
                                    if (ZENROVIK.Properties.Settings.Default.IncomingCall)
                                    {
                                        objDssWindowOpen.Topmost = true;

                                        if (MainWindow.WindowState == WindowState.Minimized || MainWindow.Topmost == false)
                                        {
                                            if (MainWindow.WindowState == WindowState.Minimized)
                                                MainWindow.WindowState = WindowState.Normal;

                                            MainWindow.Topmost = true;
                                        }
                                        if (objDssWindowOpen.Topmost)
                                            objDssWindowOpen.Topmost = false;
                                        if (MainWindow.Topmost)
                                            MainWindow.Topmost = false;
                                    }
                                    else if (!ZENROVIK.Properties.Settings.Default.IncomingCall)
                                    {
                                        // With IncomingCall off, the open DSS window is closed
                                        // when the main window is hidden or minimised.
                                        if (MainWindow.IsVisible == false || MainWindow.WindowState == WindowState.Minimized)
                                        {
                                            objDssWindowOpen.Close();
                                        }
                                    }

                                    // The lamps are updated and cached after the focus handling,
                                    // so GlobalVariables always holds the latest values.
                                    objDssWindowOpen.UpdateDSSKeys(iSIPDataToUI.mDSSKeysRedLamp, iSIPDataToUI.mDSSKeysOtherLamp);
                                    GlobalVariables.Redlamp = iSIPDataToUI.mDSSKeysRedLamp;
                                    GlobalVariables.Otherlamp = iSIPDataToUI.mDSSKeysOtherLamp;
                                }
                            }
                            else
                            {
                                //do nothing
                                return;
                            }
                            break;
                        }
                    case BizRTC.UPDATE_FIX_LAMP_STATUS:
                        {
                            MainWindow oMain = Application.Current.MainWindow as MainWindow;
                            // The fix-lamp state goes to the status bar. UPDATE_FKEYS_LAMP passes
                            // the same field to the dialer instead.
                            oMain.ucStatusBar.UpdateFixLampStatus(iSIPDataToUI.mFixLampStatus);
                            break;
                        }
                    case BizRTC.SHOW_TALK_TIME: //BUSY TALK BOX SHOW
                        {

                            Logger.Log(LogLevel.Debug, "Show Talk time Position " + Convert.ToString(iSIPDataToUI.pos));
                            Logger.Log(LogLevel.Debug, "Show Talk time Line Numaber " + Convert.ToString(iSIPDataToUI.line));
                            // SHOW_TALK_TIME only records position and line. HIDE_TALK_TIME later
                            // clears the line stored here, not the one in its own data.
                            GlobalVariables.position = iSIPDataToUI.pos;
                            GlobalVariables.line = iSIPDataToUI.line;
                            break;
                        }

                    case BizRTC.HIDE_TALK_TIME: //BUSY TALK BOX HIDE
                        {
                            Logger.Log(LogLevel.Debug, "Hide Talk time Line Number " + Convert.ToString(iSIPDataToUI.line));
                            MainWindow oDialerClear = Application.Current.MainWindow as MainWindow;
                            oDialerClear.ucDialer.clearLine(GlobalVariables.line);
                            break;
                        }
                    case BizRTC.START_COUNT_TALK_TIME: //Busy Talk box display time 
                        {
                            Logger.Log(LogLevel.Debug, "Show Talk time Time " + string.Concat(iSIPDataToUI.mDisplayLines));
                            // START_COUNT_TALK_TIME also overwrites the stored line before the
                            // dialer shows the running time.
                            GlobalVariables.line = iSIPDataToUI.line;
                            MainWindow oDialerDisplayTime = Application.Current.MainWindow as MainWindow;
                            oDialerDisplayTime.ucDialer.UpdateDisplayTime(iSIPDataToUI);
                            break;
                        }
                    case BizRTC.STOP_COUNT_TALK_TIME: //STOP the timer when the call is disconnected
                        {
                            Logger.Log(LogLevel.Debug, "Stop Timer");
                            MainWindow oDss = Application.Current.MainWindow as MainWindow;
                            // Stops the dialer's talk-time timer when the call ends.
                            oDss.ucDialer.stopTimer();
                            break;
                        }


                    case BizRTC.UPDATE_PLAYRING_DATA:
                        {
                            Logger.Log(LogLevel.Debug, "UPDATE_PLAYRING_DATA");
                            MainWindow oMain = Application.Current.MainWindow as MainWindow;
                            // The number is converted to a string before it is handed to the main
                            // window's ring-data update.
                            oMain.UpdatePlayRingData(Convert.ToString(iSIPDataToUI.mNumber));
                            break;
                        }
                    case BizRTC.PROMPT_USER:
                        {

                            Logger.Log(LogLevel.Debug, "PROMPT USER");
                            MainWindow oMain = Application.Current.MainWindow as MainWindow;
                            oMain.PromptUser();

                            break;
                        }
                    case BizRTC.PROMPT_OVERRIDE:
                        MainWindow objMain = Application.Current.MainWindow as MainWindow;
                        // PROMPT_OVERRIDE and PROMPT_USER each open their prompt through the main
                        // window.
                        objMain.PromptOverride();
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("SEND ISIP CALLBACK", ex);
            }
        }

        /// <summary>
        /// method to handle UtilityCommand Notification from wrapper...
        /// </summary>
        /// <param name="EventType"></param>
        /// <param name="Event"></param>
        /// <param name="EventValue"></param>
        /// <param name="retData"></param>
        /// 
        private void HandleUtilityCommandNotificationOnUI(int EventType, int Event, string EventValue, CommonUtility_Wrapper retData)
        {
            Logger.Log(LogLevel.Debug, ">> EventType :: " + EventType + " Event ::" + Event);
            try
            {
                // Invoke is synchronous, so the reply written into retData is in place when
                // control returns to the wrapper's caller.
                if (!Dispatcher.CheckAccess())
                {
                    Logger.Log(LogLevel.Debug, ">> NO Access - invoke ");
                    // need to invoke UI thread so that we can dispacth this task to the UI thread...
                    Dispatcher.Invoke(new UIUtilityCommandNotificationSender(HandleUtilityCommandNotificationOnUI), new object[] { EventType, Event, EventValue, retData });
                    return;
                }
                // EventType 5 answers queries. GET_VERSION_NAME returns the published version, and
                // every other event, like every other type, echoes EventValue. For example,
                // GET_NAME with "x" returns "x".
                if (EventType == 5)
                {
                    switch (Event)
                    {
                        case BizRTC.GET_NAME:
                            retData.chReturndata = EventValue;
                            break;
                        case BizRTC.GET_VERSION_NAME:
                            retData.chReturndata = Utils.GetPublishedVersion();
                            break;
                        default:
                            retData.chReturndata = EventValue;
                            break;
                    }
                }
                else
                {
                    retData.chReturndata = EventValue;
                }
                // Logs the reply that was written into retData.
                Logger.LogFunction("<< SendUtilityCommandNotificationToUI return :: " + retData.chReturndata);
            }
            catch (Exception ex)
            {
                Logger.LogException("UTILITY COMMAND", ex);
            }
        }

        /// <summary>
        /// App Start Up function
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Application_Startup(object sender, System.Windows.StartupEventArgs e)
        {
            string MacAddress, macAddr;
            try
            {
                // Stops a watcher left from an earlier run, if one is found, before starting a new
                // one.
                StopMonitoringBatchFile();
                StartMonitoringBatchFile();

                WindowsInterop.Hook();

                Logger.LogFunction("Application StartUp Start");
                Utils.InitilizeBasicCofiguration();

                #region ACCOUNTHANDLING
                /// To Get Active Account Details
                /// 
                ActiveAccount = AccountViewModel.GetCurrentAccount();
                // The stored unique ID is read here and checked against the MAC address near the
                // end of startup.
                ClientUniqueId = Utils.GetUniuqeID();
                GlobalVariables.userManuallySendRequest = true;
                if (ActiveAccount != null)
                {
                    //At Starting initialize Ringing device , Output Device And Input Device
                    ActiveAccount.RINGING_DEVICE = "Default";
                    // The three device names are reset to Default on every start, while the ring
                    // device index is kept from the account.
                    ActiveAccount.AudioDevice = "Default";
                    ActiveAccount.InputAudioDevice = "Default";


                    // The index is logged before and after it is copied from the account.
                    Logger.Log(LogLevel.Debug, "RingDeviceIndex::" + GlobalVariables.RingDeviceIndex);
                    GlobalVariables.RingDeviceIndex = ActiveAccount.RingDeviceIndex;
                    Logger.Log(LogLevel.Debug, "RingDeviceIndex:: " + GlobalVariables.RingDeviceIndex + " RingDeviceIndex:: " + ActiveAccount.RingDeviceIndex);
                    // The main window is created from StartupUri after this handler returns, so
                    // the dialer's DSS panel is set once it exists.
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // MLC_DSS_Enable decides whether the DSS panel, its image and its labels
                        // are shown or collapsed.
                        if (ActiveAccount.MLC_DSS_Enable)
                        {
                            StackPanel dssPanel = ((MainWindow)System.Windows.Application.Current.MainWindow).ucDialer.dss_window;
                            Image img = ((MainWindow)System.Windows.Application.Current.MainWindow).ucDialer.imgDss;
                            dssPanel.Visibility = Visibility.Visible;
                            img.Visibility = Visibility.Visible;

                            ((MainWindow)System.Windows.Application.Current.MainWindow).ucDialer.DssLabeling.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            StackPanel dssPanel = ((MainWindow)System.Windows.Application.Current.MainWindow).ucDialer.dss_window;
                            Image img = ((MainWindow)System.Windows.Application.Current.MainWindow).ucDialer.imgDss;
                            dssPanel.Visibility = Visibility.Collapsed;
                            img.Visibility = Visibility.Collapsed;

                            ((MainWindow)System.Windows.Application.Current.MainWindow).ucDialer.DssLabeling.Visibility = Visibility.Collapsed;
                        }
                    }));
                }

                #endregion ACCOUNTHANDLING
            }
            catch (Exception ex)
            {
                // An exception here skips the rest of the account block, but startup continues
                // with the stages below.
                Logger.LogException("APP STARTUP", ex);
            }

            /// Initilize the wrapper..

            try
            {
                // currentActiveAccount comes from a separate lookup than ActiveAccount, and its
                // loglevel is used for the core logger.
                currentActiveAccount = AccountViewModel.getActiveAccount();

                objSettingManager = new SettingManager();
                objSettingManager.InitializeSettingManager();
            }
            catch (Exception ex)
            {
                Logger.LogException("INITIALIZE SETTING MANAGER", ex);
            }

            try
            {
                /* Must Initialize Core Logger Path and Level  before other wrapper threads get initialized */
                objCommunicationEngine = new CommunicationEngine();
                // If currentActiveAccount is null or its loglevel cannot be converted to an int,
                // this throws and is logged. The core is still started in a later block with a new
                // engine.
                objCommunicationEngine.SetLoggerPath(BizRTC.PROPERTYFILE_PATH, BizRTC.LOG_FILE_PATH, BizRTC.STACKLOG_FILE_PATH, BizRTC.STACKLOGLEVEL, Convert.ToInt32(currentActiveAccount.loglevel));
                Logger.Log(LogLevel.Debug, "LOG LEVEL SET BY CURRENT USER IS :" + Convert.ToString(currentActiveAccount.loglevel), "APP.XAML", "Application_Startup");
            }
            catch (Exception ex)
            {
                Logger.LogException("SET CORE LOGGER PATH AND LEVEL", ex);
            }

            try
            {
                /** start thread for network status monitoring **/
                objNetworkListener = new NetworkListener();
                // The network listener starts before the callbacks are attached and before the
                // core starts.
                objNetworkListener.InitializeNetwrokListener();
            }
            catch (Exception ex)
            {
                Logger.LogException("INITIALIZE NETWROK LISTENER", ex);
            }

            try
            {
                // Every callback is attached before the core starts, so the events it raises
                // while starting reach their handlers.
                SettingCallbackWrapper.SendUtilityCommandNotificationToUI += HandleUtilityCommandNotificationOnUI;
                /**
               * @Registering callback for commmon UI that are not referencing any button return in context handler @Vx.1.11.1
               * **/
                SettingCallbackWrapper.SendUtilityEventNotificationToUI += HandleUtilityEventNotificationOnUI;
                // Two overloads with the same name go to two different events. Each event gets the
                // overload whose parameters match its delegate type.
                SettingCallbackWrapper.UtilityEventNotificationToUI += HandleUtilityEventNotificationOnUI;
                SettingCallbackWrapper.SendUpdateCallLogNotificationToUI += HandleUpdateCallLogNotificationOnUI;
                /* Network Callback */
                CommunicationEngine.SendNetworkNotificationToUI += HandleNetworkNotificationOnUI;
                /* ISIP Callback */
                CommunicationEngine.SendISIPNotificationToUI += HandleISIPNotificationOnUI;
                /* LineInfo Callback */
                CommunicationEngine.SendLineInfoNotificationToUI += HandleLineInfoNotificationOnUI;
                // Two handlers on one line-info event run in the order attached. The first handles
                // mute, answer and server updates, and the second maintains GUILines.
                CommunicationEngine.SendLineInfoNotificationToUI += HandleLineInfoEvents;
                // A new engine replaces the one used for the logger setup. This is the instance
                // that starts the core and that App_Exit stops.
                objCommunicationEngine = new bizRTCWrapper.CommunicationEngine();
                objCommunicationEngine.StartBizRTCCore();
            }
            catch (Exception ex)
            {
                Logger.LogException("INITIALIZE CORE", ex);
            }

             MacAddress = Utils.GetMacAddress();

            Logger.Log(LogLevel.Debug, "Device MAC Address::" + MacAddress);
            macAddr = null;

            // A new ID is generated and stored when the stored one is empty or equals the device
            // MAC. Colons are removed, so "01:23:45:67:89:AB" becomes "0123456789AB".
            if (ClientUniqueId == "" || ClientUniqueId == MacAddress)
            {
                macAddr = networkManager.generateMacAddress();
                macAddr = macAddr.Replace(":", "");
                Logger.Log(LogLevel.Debug, "MAC Address::" + macAddr);
                Utils.setUniuqeID(macAddr);
                ClientUniqueId = macAddr;
            }
            // A link that started the program is dialled as a second launch's is, once the main
            // window exists.
            if (e.Args.Length > 0)
            {
                // e.Args leaves out the program path, but the full Environment.GetCommandLineArgs
                // is passed so that element 1 is the link, as SignalExternalCommandLineArgs
                // expects.
                Dispatcher.BeginInvoke(new Action(() => SignalExternalCommandLineArgs(Environment.GetCommandLineArgs())));
            }
            Logger.Log(LogLevel.Info, "Application StartUp End", this.GetType().Name, "Application_Startup");
        }

        /// <summary>
        /// Launches the batch file at BizRTC.BIZRTC_BATCHFILE as a hidden child process without the
        /// shell. StopMonitoringBatchFile later finds it by that path in cmd.exe command lines.
        /// </summary>
        public static void StartMonitoringBatchFile()
        {
            try
            {
                // The monitor starts only when BatchFileEnabled is true.
                if (!ZENROVIK.Properties.Settings.Default.BatchFileEnabled)
                {
                    Logger.Log(LogLevel.Info, "Batch file execution is disabled.", "App.xml.cs", "StartMonitoringBatchFile");
                    return; 
                }
                // Get the batch file path from BizRTC
                string batchFile = ZENROVIK.Helpers.BizRTC.BIZRTC_BATCHFILE;
                 Logger.Log(LogLevel.Debug, "> start BIZRTC_Batch " + batchFile + " MlcAppMonitor.bat " + batchFile, "App.xml.cs", "StartMonitoringBatchFile");
 
                // A missing file is logged as a warning and startup continues without a watcher.
                if (File.Exists(batchFile))
                {
                    ProcessStartInfo startInfo = new ProcessStartInfo
                    {
                        FileName = batchFile,
                        UseShellExecute = false,
                        CreateNoWindow = true
                    };
                    // The returned Process is not kept. The watcher is found again through WMI
                    // when it has to be stopped.
                    Process.Start(startInfo);
                }
                else
                {
                    Logger.Log(LogLevel.Warning, "Monitoring batch file not found: " + batchFile, "App.xaml.cs", "StartMonitoringBatchFile");
                }
            }
            catch (Exception ex)
            {
                // Start failures are logged and never stop the application from starting.
                Logger.LogException("Failed to start monitoring batch file", ex, "StartMonitoringBatchFile");
            }
        }

        /// <summary>
        /// Called at startup before a new watcher is launched and again at exit.
        /// </summary>
        public static void StopMonitoringBatchFile()
        {
            try
            {
                // Use WMI to find and kill the batch process with the specific arguments
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT CommandLine, ProcessId FROM Win32_Process WHERE Name = 'cmd.exe'"))
                {
                    foreach (ManagementObject process in searcher.Get())
                    {
                        // CommandLine may be null. The ?. operator turns that into null, which the
                        // test below skips.
                        string commandLine = process["CommandLine"]?.ToString();
                        int processId = Convert.ToInt32(process["ProcessId"]);

                        // Check if the process matches the batch file arguments
                        if (!string.IsNullOrEmpty(commandLine) && commandLine.Contains(ZENROVIK.Helpers.BizRTC.BIZRTC_BATCHFILE))
                        {
                            Process proc = Process.GetProcessById(processId);
                            proc.Kill(); // Stop the batch file process
                            Logger.Log(LogLevel.Info, $"Stopped monitoring batch file process: {commandLine}", "App.xaml.cs", "StopMonitoringBatchFile");
                            // Returns after the first match, so one process is killed per call.
                            // The warning below is logged only when nothing matched.
                            return;
                        }
                    }
                }
                Logger.Log(LogLevel.Warning, "No matching batch file process found to stop.", "App.xaml.cs", "StopMonitoringBatchFile");
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, including GetProcessById throwing when the
                // process has already exited.
                Logger.LogException("Error stopping batch file process", ex, "StopMonitoringBatchFile");
            }
        }




        /// <summary>
        /// function to Handle Line Info callbacks from wrapper
        /// </summary>
        /// <param name="lineInfoDataUI"></param>
        /// <param name="infotype"></param>
        /// <param name="iEvent"></param>
        private void HandleLineInfoEvents(LineInfo_Wrapper lineInfoDataUI, INFOTYPE_Wrapper infotype, int iEvent)
        {
            Logger.Log(LogLevel.Info, ">> HandleLineInfoEvents iEvent :: " + iEvent);

            try
            {
                if (!Dispatcher.CheckAccess())
                {
                    // Marshalled to the UI thread like the other handlers, because GUILines
                    // changes must happen there.
                    Dispatcher.Invoke(new UILineInfoNotificationSender(HandleLineInfoEvents), new object[] { lineInfoDataUI, infotype, iEvent });
                    return;
                }
                #region GUILine handling

                // A GUILine is built from the line data for every event before the switch,
                // including events not handled below.
                GUILine lineItem = GUILineViewModel.CreateAndCalculateGUILine(lineInfoDataUI);
                switch (iEvent)
                {
                    case BizRTC.CALL_CONNECTED_ACK:
                        {
                            Logger.Log(LogLevel.Debug, "CALL_CONNECTED_ACK" + lineItem.CallID);
                            /* Add or Update GUILine Object Based on LineItem.Status */
                            GUILineViewModel.AddOrUpdateGUILine(lineItem, iEvent);
                            break;
                        }
                    case BizRTC.CALL_DISCONNECTED:
                        /* Every Disconnection will have a ***** potential **** aggergateable line ID , so we can remove GUILine before/After line buffer is cleared*/
                        GUILineViewModel.RemoveGUILine(lineItem.CallID, iEvent);
                        // When ISREQPENDING is set, ISCALLACTIVE and ISREQPENDING are both cleared
                        // and the activation request is sent with the current account's site key.
                        if (GlobalVariables.ISREQPENDING)
                        {
                            LicenseManager objLicenseManager = new LicenseManager(true);
                            GlobalVariables.ISCALLACTIVE = false;
                            GlobalVariables.ISREQPENDING = false;
                            objLicenseManager.SendActivationRequest(AccountViewModel.GetSiteKeyForCurrentAccount(), "HandleLineInfoEvents", "E:\\VB\\developer\\developer\\x.2.0.2\\ZENROVIK\\ZENROVIK\\App.xaml.cs");
                        }

                        // Same recording test as on answer, so a recording started there is
                        // stopped here.
                        if (ActiveAccount.IsRecordingFeature && ActiveAccount.recAware)
                        {
                            MainWindow oMain = Application.Current.MainWindow as MainWindow;
                            oMain.stopRecording();
                        }
                        break;
                }

                #endregion GUILine handling

            }
            catch (Exception ex)
            {
                Logger.LogException("HANDLE LINE CALLBACK", ex);
            }
            Logger.Log(LogLevel.Info, "<< HandleLineInfoEvents ");
        }

        /// <summary>
        /// Catch Unhandled App Exceptions
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void App_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            // Only logs. e.Handled is not set, so WPF's default handling of the exception still
            // applies.
            Logger.LogException("UN-HANDLED EX", e.Exception);
        }

        /// <summary>
        /// All Your Clean up function,Called at the time of closing the appliaction
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private  void App_Exit(object sender, ExitEventArgs e)
        {
            try
            {
                Logger.Log(LogLevel.Info, "Application Exit", GetType().Name, "App_Exit");
                // manual_exit.flag is created in the program folder if it is absent. The using
                // block disposes File.Create's stream at once, leaving an empty file.
                string flagFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "manual_exit.flag");
                if (!File.Exists(flagFilePath))
                {
                    using (File.Create(flagFilePath))
                    {
                        Logger.Log(LogLevel.Info, $"Manual exit flag created at: {flagFilePath}", "App.xaml.cs", "App_Exit");
                    }
                }
                // The watcher is killed before the core is stopped. The null-conditional call
                // skips the stop if the engine was never created.
                StopMonitoringBatchFile();
                objCommunicationEngine?.StopBizRTCCore();
            }
            catch (Exception ex)
            {
                Logger.LogException("Error during application exit", ex, "App_Exit");
                 
            }

        }
        /// <summary>
        /// Clears Topmost when the application loses focus, so the main window no longer stays
        /// above other windows.
        /// </summary>
        private void Application_Deactivated(object sender, EventArgs e)
        {
            /// Handing Top level window...
            ///  If application lost focus  make this false
            MainWindow oMain = Application.Current.MainWindow as MainWindow;
            oMain.Topmost = false;

        }
        /// <summary>
        /// Starts a high-accuracy GeoCoordinateWatcher. A blocking message box is shown only when
        /// the account shares emergency location and location permission is Denied.
        /// </summary>
        private void checkLocationPermission()
        {
            Logger.Log(LogLevel.Warning, "Check Location  Permission share Emergency Location " + ActiveAccount.ShareEmergencyLocation, this.GetType().Name, "checkLocationPermission");
            var watcher = new GeoCoordinateWatcher(GeoPositionAccuracy.High); // using high accuracy
            watcher.Start();
            // If the watcher is not Ready, the calling thread sleeps once for 200 ms, with no
            // retry. From the network handler that is the UI thread. Permission is then read
            // whatever the status is.
            if (watcher.Status != GeoPositionStatus.Ready)
            {
                System.Threading.Thread.Sleep(200);
            }
            if (ActiveAccount.ShareEmergencyLocation)
            {
                if (watcher.Permission == GeoPositionPermission.Denied)
                {
                     Logger.Log(LogLevel.Warning, "Location Permission Denied", this.GetType().Name, "checkLocationPermission");
                    MessageBox.Show("Location service required please switch it on.Location for this device is off.", "Location Permission", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
            else
            {
                Logger.Log(LogLevel.Warning, "Share Emergency Location off", this.GetType().Name, "checkLocationPermission");
            }

        }

        private void showSv9100LocationPopUp()
        {
            Logger.Log(LogLevel.Warning, "serverType:" + BizRTC.serverType_ + " Isregister:" + ActiveAccount.IsRegistredOnce
                + "  EmergencyLocationConfirmation:" + ZENROVIK.Properties.Settings.Default.EmergencyLocationConfirmation + " Enable Emergency Calling:" + ActiveAccount.EnableEmergencyCalling, this.GetType().Name, "showSv9100LocationPopUp");
            // The modal dialog, owned by the main window, appears only when four conditions hold:
            // server type SV9100, registered at least once, the EmergencyLocationConfirmation
            // setting on, and emergency calling enabled.
            if (BizRTC.serverType_ == BizRTC.SERVER_SV9100 && ActiveAccount.IsRegistredOnce > 0 && ZENROVIK.Properties.Settings.Default.EmergencyLocationConfirmation && ActiveAccount.EnableEmergencyCalling)
            {
                LocationConfirmationSv9100 locationConfirmation = new LocationConfirmationSv9100();
                locationConfirmation.ShowInTaskbar = false;
                locationConfirmation.Owner = Application.Current.MainWindow;
                locationConfirmation.ShowDialog();
            }
        }
    }
}
