/* WINDOW
    CodeBehind file for MainWindow.xaml
*/


namespace ZENROVIK.Views
{
    using ZENROVIK.Helpers;
    using System;
    using System.Windows;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Dynamic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows.Input;
    using ZENROVIK.ViewModels;
    using Microsoft.Win32;
    using Properties;
    using UserControls;
    using bizRTCWrapper;
    using System.Windows.Threading;
    using System.Media;
    using NAudio.CoreAudioApi;
    using System.Threading.Tasks;
    using System.Windows.Media.Animation;
    using NAudio.Wave;
    using System.Device.Location;
    using Brushes = System.Windows.Media.Brushes;
    using DrawingIcon = System.Drawing.Icon;
    using System.IO.Ports;
    using System.Management;

    public partial class MainWindow : System.Windows.Window
    {

        /* Notify Icon for the APP Under System Tray */
        public System.Windows.Forms.NotifyIcon notifyicon = new System.Windows.Forms.NotifyIcon();

        /* ContextStrip when notify icon is clicked */
        private System.Windows.Forms.ContextMenuStrip notifycontextmenustrip = new System.Windows.Forms.ContextMenuStrip();

        private System.EventArgs e = new System.EventArgs();

        /* Timer which is set for 24 hours for trial DeActivation */
        private System.Timers.Timer licenseTimer;
        /* Timer which checks the trial's remaining hours every hour */
        private System.Timers.Timer hoursCheckTimer;

        /// <summary>
        /// Built once with true and shared by MainWindow_ContentRendered and the 24-hour timer,
        /// which both send activation or trial requests through it.
        /// </summary>
        private Helpers.LicenseManager licenseManager;

        /// <summary>
        /// Gates ucDialer_KeyUp, which maps and posts keys only while this is true.
        /// SetInitialLayout and the dialer tab set it true. Every other tab and SetActivationLayout
        /// set it false.
        /// </summary>
        public bool isDialerFocused;
        /// <summary>
        /// Held in a field so the watcher started in the constructor stays referenced for the life
        /// of the window. Its only handler logs each movement.
        /// </summary>
        private GeoCoordinateWatcher watcher;

        /// <summary>
        /// These three fields are used together by PostLineEventToWrapper, which sends objUIInfo
        /// and lineData through communicationEngine.
        /// </summary>
        UIInfo_Wrapper objUIInfo;
        LineData lineData;
        CommunicationEngine communicationEngine;

        /// <summary>
        /// Win32 WM_APPCOMMAND values carry the command in the high word of lParam. So 0xa0000 is
        /// 10 shifted left by 16 (volume up) and 0x90000 is 9 shifted left by 16 (volume down). The
        /// key handler sends them to this process's main window.
        /// </summary>
        private const int APPCOMMAND_VOLUME_MUTE = 0x80000;
        private const int APPCOMMAND_VOLUME_UP = 0xa0000;
        private const int APPCOMMAND_VOLUME_DOWN = 0x90000;
        private const int WM_APPCOMMAND = 0x319;

        /// <summary>
        /// These are recording option codes, compared with App.ActiveAccount.recOptions in the
        /// constructor and in startRecording. CallRecording has no initializer, so it holds 0
        /// unless it is set elsewhere in the class. The other two are 1 and 2.
        /// </summary>
        private int CallRecording;

        private int optionalCallRecording = 1; // optional for call recording

        private int InCallRecording = 2;

        /* Initialization of WINDOW */
        public MainWindow()
        {
            // InitializeComponent must run first. It creates the named controls, such as ucDialer,
            // that the rest of the constructor touches.
            InitializeComponent();
            this.Loaded += MainWindow_Loaded;
            this.ContentRendered += MainWindow_ContentRendered;
            // The dialer shortcuts are live from construction until Loaded, which removes this
            // subscription and lets SetInitialLayout attach it again, leaving a single
            // subscription.
            this.KeyUp += ucDialer_KeyUp;

            // 86,400,000 ms is 24 × 60 × 60 × 1000, so the first tick comes a full day after
            // start, not at start-up. System.Timers.Timer raises Elapsed on a thread-pool thread,
            // not on the UI thread.
            licenseTimer = new System.Timers.Timer();
            licenseTimer.Interval = 86400000;
            licenseTimer.Elapsed += licenseTimer_Elapsed;
            licenseTimer.Start();
            // 3,600,000 ms is one hour, so the remaining trial hours are rechecked hourly, also
            // off the UI thread.
            hoursCheckTimer = new System.Timers.Timer();
            hoursCheckTimer.Interval = 3600000;
            hoursCheckTimer.Elapsed += hoursCheckTimer_Elapsed;
            hoursCheckTimer.Start();
            licenseManager = new Helpers.LicenseManager(true);
            // Builds the tray icon and its menu during construction and reads App.ActiveAccount,
            // so the active account must already be set when the window is created.
            AppSystemTray();

            // The per-call recording button appears only for option 1 (optional recording), and
            // only when the account also has the recording feature.
            if (App.ActiveAccount.recOptions == optionalCallRecording && App.ActiveAccount.IsRecordingFeature)
                ucDialer.brdrCallRecording.Visibility = Visibility.Visible;


            watcher = new GeoCoordinateWatcher(GeoPositionAccuracy.High);

            // MovementThreshold is in meters, so PositionChanged fires only after a move of at
            // least 200 m from the last reported position.
            watcher.MovementThreshold = 200;

            watcher.PositionChanged += watcher_PositionChanged;
            // Passing false means the location permission prompt is not suppressed.
            watcher.Start(false);

        }

        private void watcher_PositionChanged(object sender, GeoPositionChangedEventArgs<GeoCoordinate> e)
        {
            // Only logs the change. The new coordinate in e is not read.
            Helpers.Logger.Log(LogLevel.Debug, "Location changed", this.GetType().Name);
        }

        /// <summary>
        /// Callers fire this async void method and forget it. After the await it resumes on the UI
        /// thread through the dispatcher's context, so NotificationPanel can be touched again.
        /// </summary>
        async void ShowNotification() // used for showing notification that "their is no audio output device"
        {
            Helpers.Logger.Log(LogLevel.Info, "Notification outputDevice", this.GetType().Name, "ShowNotification", 99);
            // The panel starts hidden. The fade-in Completed handler makes it Visible only when
            // the 0.5 s animation ends.
            NotificationPanel.Visibility = Visibility.Hidden;

            DoubleAnimation fadeInAnimation = new DoubleAnimation(0, 1, TimeSpan.FromSeconds(.5));
            fadeInAnimation.Completed += (s, e) => { NotificationPanel.Visibility = Visibility.Visible; };

            NotificationPanel.BeginAnimation(OpacityProperty, fadeInAnimation);

            // The delay starts right after the fade-in begins. The fade-out therefore starts about
            // 3 s in, and the panel is hidden again at about 3.5 s.
            await Task.Delay(3000);

            DoubleAnimation fadeOutAnimation = new DoubleAnimation(1, 0, TimeSpan.FromSeconds(.5));
            fadeOutAnimation.Completed += (s, e) => { NotificationPanel.Visibility = Visibility.Hidden; };

            NotificationPanel.BeginAnimation(OpacityProperty, fadeOutAnimation);

        }

        private void CheckAudioDevices() // checks whether speaker(output device) is found/connected or not
        {
            try
            {

                Helpers.Logger.Log(LogLevel.Info, "Started checking output device...", this.GetType().Name, "CheckAudioDevices", 125);
                var enumerator = new MMDeviceEnumerator();
                // Only playback (Render) endpoints in the Active state are counted. Disabled or
                // unplugged devices are left out, so a count of 0 means nothing can currently play
                // audio.
                var devices = enumerator.EnumerateAudioEndPoints(DataFlow.Render, DeviceState.Active);

                if (devices.Count == 0)
                {
                    Helpers.Logger.Log(LogLevel.Info, "No active audio output devices detected.", this.GetType().Name, "CheckAudioDevices", 136);

                    // InvokeAsync queues the banner and the message box on the window's dispatcher
                    // instead of running them inside this method. MessageBox.Show then blocks that
                    // queued callback until it is dismissed.
                    this.Dispatcher.InvokeAsync(() =>
                    {
                        ShowNotification();
                        MessageBox.Show("No audio output devices detected.");
                    });

                }
                else
                {
                    // With one or more active endpoints, the count is logged and the user sees
                    // nothing.
                    Helpers.Logger.Log(LogLevel.Info, "Audio output devices found: " + devices.Count, this.GetType().Name, "CheckAudioDevices", 147);
                }
            }
            catch (Exception ex)
            {
                // Any failure while enumerating devices is only logged, so start-up goes on
                // without the warning.
                Helpers.Logger.Log(LogLevel.Info, "Error checking audio devices: " + ex.Message, this.GetType().Name, "CheckAudioDevices", 153);
            }
        }

        /* Closing MainWindow Event on clicking 'X' */
        private void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                // A dssVisibility of 1 marks a DSS window as open. The last DSS window found is
                // closed along with the main window.
                if (GlobalVariables.dssVisibility == 1)
                {
                    DSS dss = Application.Current.Windows.OfType<DSS>().LastOrDefault();
                    if (dss.Visibility == Visibility.Visible)
                    {
                        dss.Close();
                    }
                }
                // Cancelling turns the close button into hide-to-tray. The window object stays
                // alive and comes back through the tray icon's double-click, its Open item or a
                // balloon-tip click. Leaving the app goes through the tray's Exit item.
                e.Cancel = true;
                this.Hide();
            }
            catch (Exception ex)
            {
                Logger.LogException("MAIN WINDOW CLOSING", ex);
            }
        }

        /// <summary>
        /// Runs after the window's content is first drawn, so any modal license window opens over a
        /// visible main window. The path depends on three things: whether this is the first run
        /// under the app registry path, the saved IsClientActivated flag, and whether the current
        /// account has a site key.
        /// </summary>
        private void MainWindow_ContentRendered(object sender, EventArgs e)
        {
            SecureTrialManger manager = new SecureTrialManger();
            try
            {
                // The site key is read once up front. Null and empty are treated the same in every
                // branch below.
                string accountSiteKey = AccountViewModel.GetSiteKeyForCurrentAccount();
                // On the first run the only action is the license options window. It is skipped
                // when a site key was assigned automatically.
                if (manager.CheckForFirstTime(GlobalVariables.APPREGPATH) == "First")
                {

                    //show license options window if site key is not auto assigned
                    if (!manager.CheckForAutoSiteKey())
                    {
                        ShowLicenseOptionsWindow();
                    }

                }
                else
                {

                    // The saved activation flag picks between refreshing an activated client and
                    // deciding whether a trial is still usable.
                    if (Properties.Settings.Default.IsClientActivated)
                    {
                        // The client is marked activated but has no site key. It is deactivated,
                        // and trial credentials are requested again.
                        if (accountSiteKey == null || accountSiteKey == string.Empty)
                        {

                            Utils.SendEventToWrapper(BizRTC.DEACTIVATE_CLIENT);
                            licenseManager.SendTrialRequest("MainWindow_ContentRendered", "E:\\Dev\\devuser\\devuser\\x.2.0.2\\ZENROVIK\\ZENROVIK\\Views\\MainWindow.xaml.cs");
                            // resend trial credentials 

                        }
                        else
                        {

                            licenseManager.SendActivationRequest(accountSiteKey, "MainWindow_ContentRendered", "E:\\Dev\\devuser\\devuser\\x.2.0.2\\ZENROVIK\\ZENROVIK\\Views\\MainWindow.xaml.cs");

                            // ACTIVATE_CLIENT is sent once right away and once more through the
                            // dispatcher at ContextIdle, which runs after pending layout and
                            // render work. Both follow the activation request above.
                            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                Utils.SendEventToWrapper(BizRTC.ACTIVATE_CLIENT);
                            }), DispatcherPriority.ContextIdle);

                            Utils.SendEventToWrapper(BizRTC.ACTIVATE_CLIENT);
                        }

                    }
                    else if (!Properties.Settings.Default.IsClientActivated)
                    {
                        // A client that is not activated but has a site key only sends an
                        // activation request. The status bar and the settings list are left as
                        // they are.
                        if (accountSiteKey != null && accountSiteKey != String.Empty)
                        {

                            licenseManager.SendActivationRequest(accountSiteKey, "MainWindow_ContentRendered", "E:\\Dev\\devuser\\devuser\\x.2.0.2\\ZENROVIK\\ZENROVIK\\Views\\MainWindow.xaml.cs");
                        }
                        else
                        {
                            if (accountSiteKey == null || accountSiteKey == string.Empty)
                            {
                                // CheckForExpiry decides whether the trial credentials can still
                                // be used. If it returns false, the client goes straight to
                                // deactivation and the license options window opens.
                                bool isTrialCredentialSent = manager.CheckForExpiry(GlobalVariables.TRIALPASS, GlobalVariables.APPREGPATH);
                                if (isTrialCredentialSent == true)
                                {
                                    int remainingHours = manager.getRemainingHours();
                                    licenseManager.SendTrialRequest("MainWindow_ContentRendered", "E:\\Dev\\devuser\\devuser\\x.2.0.2\\ZENROVIK\\ZENROVIK\\Views\\MainWindow.xaml.cs");
                                    // Remaining-hours bands: 25 to 48 shows the day message, above
                                    // 48 shows nothing, and 1 to 24 shows the hour count (12 gives
                                    // "12 Hour(s) is/are remain of activation."). 0 and -1 match
                                    // none of these and fall to the final else, which deactivates.
                                    if (remainingHours != -1 && (remainingHours <= 48) && (remainingHours > 24))
                                        MessageBox.Show("1/2day(s) is/are remain of activation.", GlobalVariables.APPLICATION_NAME, MessageBoxButton.OK);
                                    else if (remainingHours != -1 && (remainingHours > 48))
                                    {
                                        // don't show anything
                                    }
                                    else if (remainingHours != -1 && (remainingHours <= 24) && (remainingHours > 0))
                                        MessageBox.Show($"{remainingHours} Hour(s) is/are remain of activation.", GlobalVariables.APPLICATION_NAME, MessageBoxButton.OK);
                                    else
                                    {
                                        // On expiry the status bar and the settings list are
                                        // marked inactive before the core is told to deactivate.
                                        MessageBox.Show("DEACTIVATING CLIENT Trial has been expired!", "Alert", MessageBoxButton.OK, MessageBoxImage.Warning);
                                        ucStatusBar.SetInActive();
                                        ucSettings.UpdateItemStatusToInActive();
                                        Utils.SendEventToWrapper(BizRTC.DEACTIVATE_CLIENT);
                                    }

                                }
                                else
                                {
                                    // When the trial cannot be used, the client is deactivated and
                                    // the user is asked to choose a license option.
                                    ucStatusBar.SetInActive();
                                    ucSettings.UpdateItemStatusToInActive();
                                    Utils.SendEventToWrapper(BizRTC.DEACTIVATE_CLIENT);
                                    ShowLicenseOptionsWindow();
                                }
                            }
                        }
                    }
                    else
                    {
                        ucStatusBar.SetInActive();
                        ucSettings.UpdateItemStatusToInActive();
                        Utils.SendEventToWrapper(BizRTC.DEACTIVATE_CLIENT);
                        ShowLicenseOptionsWindow();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("MAIN WINDOW CONTENT RENDERED", ex);
            }
        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e) // used when app is started and window is loaded
        {
            // The constructor attached ucDialer_KeyUp. Removing it here lets SetInitialLayout
            // attach it exactly once.
            this.KeyUp -= ucDialer_KeyUp;
            SetInitialLayout();
            CheckAudioDevices();  // checks for connected speakers to pc
        }

        /// <summary>
        /// Handles clicks on the tab bar; the sender's Name picks the tab. Each branch gives the
        /// chosen tab its active image and black label, gives the others inactive images and gray
        /// labels, then makes exactly one of the five user controls visible and collapses the rest.
        /// </summary>
        private void Tabheader_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Sent on every tab click before the tab is identified, including a click on the
                // tab already shown.
                Utils.SendEventToWrapper(BizRTC.AUDIO_OUTPUT_DEVICE);

                StackPanel stackPanel = sender as StackPanel;
                if (sender != null)
                {
                    if (stackPanel.Name == "spContacts")
                    {
                        // Leaving the dialer detaches the shortcuts and clears isDialerFocused, so
                        // digits typed in the contacts view are not posted to the core as key
                        // presses.
                        this.KeyUp -= ucDialer_KeyUp;
                        isDialerFocused = false;
                        Uri uri = new Uri("/Images/ic_contacts.png", UriKind.Relative);
                        (spContacts.Children[0] as Image).Source = new BitmapImage(uri);

                        (spContacts.Children[1] as TextBlock).Foreground = Application.Current.Resources["BlackBrush"] as SolidColorBrush;

                        uri = new Uri("/Images/dialpadicon_Inactive.png", UriKind.Relative);
                        (spDialer.Children[0] as Image).Source = new BitmapImage(uri);

                        (spDialer.Children[1] as TextBlock).Foreground = Application.Current.Resources["GrayBrush"] as SolidColorBrush;

                        uri = new Uri("/Images/ic_history_Inactive.png", UriKind.Relative);
                        (spLogs.Children[0] as Image).Source = new BitmapImage(uri);

                        (spLogs.Children[1] as TextBlock).Foreground = Application.Current.Resources["GrayBrush"] as SolidColorBrush;

                        uri = new Uri("/Images/activation_Inactive.png", UriKind.Relative);
                        (spActivation.Children[0] as Image).Source = new BitmapImage(uri);

                        (spActivation.Children[1] as TextBlock).Foreground = Application.Current.Resources["GrayBrush"] as SolidColorBrush;

                        uri = new Uri("/Images/setting_Inactive.png", UriKind.Relative);
                        (spSettings.Children[0] as Image).Source = new BitmapImage(uri);

                        ucDialer.Visibility = Visibility.Collapsed;
                        ucSettings.Visibility = Visibility.Collapsed;
                        ucCallLogs.Visibility = Visibility.Collapsed;
                        ucContacts.Visibility = Visibility.Visible;
                        ucActivation.Visibility = Visibility.Collapsed;

                        uri = new Uri("/Images/af4589c1-00fb-47a9-aaad-de0546040116.png", UriKind.Relative);

                        // The Outlook import is offered only once, and only when Outlook is
                        // detected. The flag is saved after either a Yes or a No answer. The
                        // contact list is reloaded only after a Yes import.
                        if (!Properties.Settings.Default.IsContactOpenedOnce && OutlookManager.IsOutlookInstalled())
                        {
                            var result = MessageBox.Show("Do you want to copy all contacts from Outlook to MLC Client?", "Confirmation", MessageBoxButton.YesNo);
                            if (result == MessageBoxResult.Yes)
                            {
                                ContactViewModel.AddContactsFromOutlookToLocalDB();
                                ucContacts.setList();
                            }
                            Properties.Settings.Default.IsContactOpenedOnce = true;
                            Properties.Settings.Default.Save();
                        }
                    }
                    else if (stackPanel.Name == "spDialer")
                    {
                        // This is the only tab that attaches the key handler, so dialer shortcuts
                        // work only while the dialer is showing. It is detached first, so a click
                        // while the dialer already shows keeps a single subscription.
                        this.KeyUp -= ucDialer_KeyUp;
                        this.KeyUp += ucDialer_KeyUp;
                        ucDialer.imgUCclient.Visibility = Visibility.Visible;
                        ucDialer.txtUCclient.Visibility = Visibility.Visible;
                        isDialerFocused = true;
                        Uri uri = new Uri("/Images/ic_contacts_Inactive.png", UriKind.Relative);
                        (spContacts.Children[0] as Image).Source = new BitmapImage(uri);

                        (spContacts.Children[1] as TextBlock).Foreground = Application.Current.Resources["GrayBrush"] as SolidColorBrush;

                        uri = new Uri("/Images/dialpadicon.png", UriKind.Relative);
                        (spDialer.Children[0] as Image).Source = new BitmapImage(uri);

                        (spDialer.Children[1] as TextBlock).Foreground = Application.Current.Resources["BlackBrush"] as SolidColorBrush;

                        uri = new Uri("/Images/ic_history_Inactive.png", UriKind.Relative);
                        (spLogs.Children[0] as Image).Source = new BitmapImage(uri);

                        (spLogs.Children[1] as TextBlock).Foreground = Application.Current.Resources["GrayBrush"] as SolidColorBrush;

                        uri = new Uri("/Images/activation_Inactive.png", UriKind.Relative);
                        (spActivation.Children[0] as Image).Source = new BitmapImage(uri);

                        (spActivation.Children[1] as TextBlock).Foreground = Application.Current.Resources["GrayBrush"] as SolidColorBrush;

                        uri = new Uri("/Images/setting_Inactive.png", UriKind.Relative);
                        (spSettings.Children[0] as Image).Source = new BitmapImage(uri);

                        uri = new Uri("/Images/af4589c1-00fb-47a9-aaad-de0546040116.png", UriKind.Relative);

                        // If the services panel is expanded, it is folded back, the up arrow is
                        // shown and the key list returns to a height of 479. The dialer therefore
                        // reopens in its compact layout.
                        if (ucDialer.GridServices.Visibility == Visibility.Visible)
                        {
                            ucDialer.GridServices.Visibility = Visibility.Hidden;
                            ucDialer.imgUpArrow.Visibility = Visibility.Visible;
                            ucDialer.lvPKeys.Height = 479;
                            ucDialer.GridVolumeControl.Visibility = Visibility.Hidden;

                        }

                        // Resets the amplification and the volume button background each time the
                        // dialer tab is chosen.
                        ucDialer.setDefaultMediaAmplificationValue();
                        ucDialer.brdrVolumeControl.Background = System.Windows.Media.Brushes.White;

                        ucDialer.Visibility = Visibility.Visible;
                        ucSettings.Visibility = Visibility.Collapsed;
                        ucCallLogs.Visibility = Visibility.Collapsed;
                        ucContacts.Visibility = Visibility.Collapsed;
                        ucActivation.Visibility = Visibility.Collapsed;
                    }
                    else if (stackPanel.Name == "spLogs")
                    {
                        this.KeyUp -= ucDialer_KeyUp;
                        isDialerFocused = false;
                        Uri uri = new Uri("/Images/ic_contacts_Inactive.png", UriKind.Relative);
                        (spContacts.Children[0] as Image).Source = new BitmapImage(uri);

                        (spContacts.Children[1] as TextBlock).Foreground = Application.Current.Resources["GrayBrush"] as SolidColorBrush;

                        uri = new Uri("/Images/dialpadicon_Inactive.png", UriKind.Relative);
                        (spDialer.Children[0] as Image).Source = new BitmapImage(uri);

                        (spDialer.Children[1] as TextBlock).Foreground = Application.Current.Resources["GrayBrush"] as SolidColorBrush;

                        uri = new Uri("/Images/ic_history.png", UriKind.Relative);
                        (spLogs.Children[0] as Image).Source = new BitmapImage(uri);

                        (spLogs.Children[1] as TextBlock).Foreground = Application.Current.Resources["BlackBrush"] as SolidColorBrush;

                        uri = new Uri("/Images/activation_Inactive.png", UriKind.Relative);
                        (spActivation.Children[0] as Image).Source = new BitmapImage(uri);

                        (spActivation.Children[1] as TextBlock).Foreground = Application.Current.Resources["GrayBrush"] as SolidColorBrush;

                        uri = new Uri("/Images/setting_Inactive.png", UriKind.Relative);
                        (spSettings.Children[0] as Image).Source = new BitmapImage(uri);

                        uri = new Uri("/Images/af4589c1-00fb-47a9-aaad-de0546040116.png", UriKind.Relative);

                        ucDialer.Visibility = Visibility.Collapsed;
                        ucSettings.Visibility = Visibility.Collapsed;
                        ucCallLogs.Visibility = Visibility.Visible;
                        ucContacts.Visibility = Visibility.Collapsed;
                        ucActivation.Visibility = Visibility.Collapsed;
                        // The call log list is rebuilt on every visit, so calls made while another
                        // tab was open appear.
                        ucCallLogs.SetCallLogList();
                    }
                    else if (stackPanel.Name == "spActivation")
                    {

                        this.KeyUp -= ucDialer_KeyUp;
                        isDialerFocused = false;
                        Uri uri = new Uri("/Images/ic_contacts_Inactive.png", UriKind.Relative);
                        (spContacts.Children[0] as Image).Source = new BitmapImage(uri);

                        (spContacts.Children[1] as TextBlock).Foreground = Application.Current.Resources["GrayBrush"] as SolidColorBrush;

                        uri = new Uri("/Images/dialpadicon_Inactive.png", UriKind.Relative);
                        (spDialer.Children[0] as Image).Source = new BitmapImage(uri);

                        (spDialer.Children[1] as TextBlock).Foreground = Application.Current.Resources["GrayBrush"] as SolidColorBrush;


                        uri = new Uri("/Images/ic_history_Inactive.png", UriKind.Relative);
                        (spLogs.Children[0] as Image).Source = new BitmapImage(uri);

                        (spLogs.Children[1] as TextBlock).Foreground = Application.Current.Resources["GrayBrush"] as SolidColorBrush;


                        uri = new Uri("/Images/activation.png", UriKind.Relative);
                        (spActivation.Children[0] as Image).Source = new BitmapImage(uri);

                        (spActivation.Children[1] as TextBlock).Foreground = Application.Current.Resources["BlackBrush"] as SolidColorBrush;

                        uri = new Uri("/Images/setting_Inactive.png", UriKind.Relative);
                        (spSettings.Children[0] as Image).Source = new BitmapImage(uri);

                        uri = new Uri("/Images/af4589c1-00fb-47a9-aaad-de0546040116.png", UriKind.Relative);

                        ucDialer.Visibility = Visibility.Collapsed;
                        ucSettings.Visibility = Visibility.Collapsed;
                        ucCallLogs.Visibility = Visibility.Collapsed;
                        ucContacts.Visibility = Visibility.Collapsed;
                        ucActivation.Visibility = Visibility.Visible;
                        // The trial text and both layouts are refreshed on every visit, so they
                        // match the current activation state.
                        ucActivation.lblMessage.Text = GlobalVariables.TRIALMESSAGE;
                        ucActivation.UpdateActivationLayout();
                        ucActivation.UpdateAddOnsLayout();
                    }
                    else if (stackPanel.Name == "spSettings")
                    {
                        this.KeyUp -= ucDialer_KeyUp;
                        isDialerFocused = false;
                        Uri uri = new Uri("/Images/ic_contacts_Inactive.png", UriKind.Relative);
                        (spContacts.Children[0] as Image).Source = new BitmapImage(uri);

                        (spContacts.Children[1] as TextBlock).Foreground = Application.Current.Resources["GrayBrush"] as SolidColorBrush;

                        uri = new Uri("/Images/dialpadicon_Inactive.png", UriKind.Relative);
                        (spDialer.Children[0] as Image).Source = new BitmapImage(uri);

                        (spDialer.Children[1] as TextBlock).Foreground = Application.Current.Resources["GrayBrush"] as SolidColorBrush;

                        uri = new Uri("/Images/ic_history_Inactive.png", UriKind.Relative);
                        (spLogs.Children[0] as Image).Source = new BitmapImage(uri);

                        (spLogs.Children[1] as TextBlock).Foreground = Application.Current.Resources["GrayBrush"] as SolidColorBrush;

                        uri = new Uri("/Images/activation_Inactive.png", UriKind.Relative);
                        (spActivation.Children[0] as Image).Source = new BitmapImage(uri);

                        (spActivation.Children[1] as TextBlock).Foreground = Application.Current.Resources["GrayBrush"] as SolidColorBrush;

                        uri = new Uri("/Images/setting.png", UriKind.Relative);
                        (spSettings.Children[0] as Image).Source = new BitmapImage(uri);

                        ucDialer.Visibility = Visibility.Collapsed;
                        ucSettings.Visibility = Visibility.Visible;
                        ucCallLogs.Visibility = Visibility.Collapsed;
                        ucContacts.Visibility = Visibility.Collapsed;
                        ucActivation.Visibility = Visibility.Collapsed;
                        // The settings list is rebuilt on every visit.
                        ucSettings.setList();
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure part-way through leaves the tab images and visibilities as far as they
                // were updated before it.
                Logger.LogException("", ex);
            }
        }

        /// <summary>
        /// Daily license refresh, run on a thread-pool thread. With a site key and no active call
        /// it sends an activation request. During a call it only sets ISREQPENDING, so nothing is
        /// sent mid-call. With no site key and no call it sends a trial request.
        /// </summary>
        private void licenseTimer_Elapsed(object sender, EventArgs e)
        {
            try
            {
                {
                    // The test reads App.ActiveAccount.SiteKey, but the key actually sent is the
                    // one AccountViewModel returns for the current account.
                    if (App.ActiveAccount.SiteKey != null && App.ActiveAccount.SiteKey != string.Empty && !GlobalVariables.ISCALLACTIVE)
                        licenseManager.SendActivationRequest(AccountViewModel.GetSiteKeyForCurrentAccount(), "licenseTimer_Elapsed", "E:\\Dev\\devuser\\devuser\\x.2.0.2\\ZENROVIK\\ZENROVIK\\Views\\MainWindow.xaml.cs");
                    else if (GlobalVariables.ISCALLACTIVE)
                        GlobalVariables.ISREQPENDING = true;
                    else
                        licenseManager.SendTrialRequest("licenseTimer_Elapsed", "E:\\Dev\\devuser\\devuser\\x.2.0.2\\ZENROVIK\\ZENROVIK\\Views\\MainWindow.xaml.cs");
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("24 HRS TIMER", ex);
            }
        }

        /// <summary>
        /// Hourly check on a thread-pool thread, using a new SecureTrialManger each time. A client
        /// that is not activated is deactivated only when exactly 0 hours remain. -1 and any
        /// positive count leave it as it is.
        /// </summary>
        private void hoursCheckTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            SecureTrialManger manager = new SecureTrialManger();
            int remainingHours = manager.getRemainingHours();
            if (!Properties.Settings.Default.IsClientActivated && remainingHours != -1 && (remainingHours == 0))
            {
                Utils.SendEventToWrapper(BizRTC.DEACTIVATE_CLIENT);
            }
        }


        /// <summary>
        /// Declares Win32 SendMessageW, which the key handler uses to send volume app commands to
        /// this process's main window.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr SendMessageW(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);
        /// <summary>
        /// Maps keyboard keys to the core's dialer key codes and posts them as a
        /// GUI_EVENT_ISIP_KEY_PRESS event. Nothing happens unless isDialerFocused is true. Past
        /// that check the event is marked handled before any mapping, so keys with no mapping are
        /// swallowed too.
        /// </summary>
        public void ucDialer_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (!isDialerFocused) return;

            e.Handled = true;

            try
            {
                // A new UIInfo_Wrapper and CommunicationEngine are made for each key. This local
                // hides the objUIInfo field.
                UIInfo_Wrapper objUIInfo = new UIInfo_Wrapper();
                objUIInfo.iEvent = BizRTC.GUI_EVENT_ISIP_KEY_PRESS;
                CommunicationEngine commEngine = new CommunicationEngine();

                // Releasing Shift on its own posts nothing. Shift matters only as a modifier for #
                // and *.
                if (e.Key == Key.LeftShift || e.Key == Key.RightShift)
                {
                    return;
                }
                else if (e.Key == Key.D3 && (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
                {
                    // Shift+3 must be tested before the plain 3 branch below, or it would post
                    // digit 3 instead of #. The modifier is read from Keyboard.Modifiers at
                    // key-up, so Shift must still be held when 3 is released.
                    objUIInfo.iKeyCode = BizRTC.KEY_CODE_HASH;
                }
                else if (((e.Key == Key.D8 && (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)) || (e.Key == Key.Multiply))
                {
                    // Shift+8 and the numeric keypad's multiply key both give *. As with #, this
                    // test must come before the plain 8 branch.
                    objUIInfo.iKeyCode = BizRTC.KEY_CODE_STAR;
                }
                else if (e.Key == Key.NumPad0 || e.Key == Key.D0)
                {
                    // Top-row digits and numeric-keypad digits map to the same code.
                    objUIInfo.iKeyCode = BizRTC.KEY_CODE_0;
                }
                else if (e.Key == Key.NumPad1 || e.Key == Key.D1)
                {
                    objUIInfo.iKeyCode = BizRTC.KEY_CODE_1;
                }
                else if (e.Key == Key.NumPad2 || e.Key == Key.D2)
                {
                    objUIInfo.iKeyCode = BizRTC.KEY_CODE_2;
                }
                else if (e.Key == Key.NumPad3 || e.Key == Key.D3)
                {
                    objUIInfo.iKeyCode = BizRTC.KEY_CODE_3;
                }
                else if (e.Key == Key.NumPad4 || e.Key == Key.D4)
                {
                    objUIInfo.iKeyCode = BizRTC.KEY_CODE_4;
                }
                else if (e.Key == Key.NumPad5 || e.Key == Key.D5)
                {
                    objUIInfo.iKeyCode = BizRTC.KEY_CODE_5;
                }
                else if (e.Key == Key.NumPad6 || e.Key == Key.D6)
                {
                    objUIInfo.iKeyCode = BizRTC.KEY_CODE_6;
                }
                else if (e.Key == Key.NumPad7 || e.Key == Key.D7)
                {
                    objUIInfo.iKeyCode = BizRTC.KEY_CODE_7;
                }
                else if (e.Key == Key.NumPad8 || e.Key == Key.D8)
                {
                    objUIInfo.iKeyCode = BizRTC.KEY_CODE_8;
                }
                else if (e.Key == Key.NumPad9 || e.Key == Key.D9)
                {
                    objUIInfo.iKeyCode = BizRTC.KEY_CODE_9;
                }
                else if (e.Key == Key.Return)
                {
                    // Enter toggles the speaker. The letters H, M, T, A, R and F below are
                    // single-key call shortcuts.
                    objUIInfo.iKeyCode = BizRTC.ISIP_KEY_CODE_SPEAKER;
                }
                else if (e.Key == Key.H)
                {
                    objUIInfo.iKeyCode = BizRTC.ISIP_KEY_CODE_HOLD;
                }
                else if (e.Key == Key.M)
                {
                    objUIInfo.iKeyCode = BizRTC.ISIP_KEY_CODE_MIC;
                }
                else if (e.Key == Key.T)
                {
                    objUIInfo.iKeyCode = BizRTC.ISIP_KEY_CODE_TRANSFER;
                }
                else if (e.Key == Key.A)
                {
                    objUIInfo.iKeyCode = BizRTC.ISIP_KEY_CODE_ANSWER;
                }
                else if (e.Key == Key.Escape || e.Key == Key.Back)
                {
                    // Escape, Backspace and E all post the same soft-key exit code.
                    objUIInfo.iKeyCode = BizRTC.ISIP_KEY_CODE_SOFTKEY_EXIT;
                }
                else if (e.Key == Key.F1)
                {
                    // F1 to F4 map to the four soft keys in order.
                    objUIInfo.iKeyCode = BizRTC.ISIP_KEY_CODE_SOFTKEY_1;
                }
                else if (e.Key == Key.F2)
                {
                    objUIInfo.iKeyCode = BizRTC.ISIP_KEY_CODE_SOFTKEY_2;
                }
                else if (e.Key == Key.F3)
                {
                    objUIInfo.iKeyCode = BizRTC.ISIP_KEY_CODE_SOFTKEY_3;
                }
                else if (e.Key == Key.F4)
                {
                    objUIInfo.iKeyCode = BizRTC.ISIP_KEY_CODE_SOFTKEY_4;
                }
                else if (e.Key == Key.E)
                {
                    objUIInfo.iKeyCode = BizRTC.ISIP_KEY_CODE_SOFTKEY_EXIT;
                }
                else if (e.Key == Key.R)
                {
                    objUIInfo.iKeyCode = BizRTC.ISIP_KEY_CODE_RECALL;
                }
                else if (e.Key == Key.F)
                {
                    objUIInfo.iKeyCode = BizRTC.ISIP_KEY_CODE_FEATURE;
                }
                else if (e.Key == Key.Up)
                {
                    // Up and Down do two things. They change the system volume through
                    // WM_APPCOMMAND sent to this process's main window, and they still post the
                    // navigation key to the core.
                    IntPtr MainWindowHandle = Process.GetCurrentProcess().MainWindowHandle;
                    SendMessageW(MainWindowHandle, WM_APPCOMMAND, MainWindowHandle, (IntPtr)APPCOMMAND_VOLUME_UP);
                    objUIInfo.iKeyCode = BizRTC.ISIP_KEY_CODE_JKEY_UP;
                }
                else if (e.Key == Key.Down)
                {
                    IntPtr MainWindowHandle = Process.GetCurrentProcess().MainWindowHandle;
                    SendMessageW(MainWindowHandle, WM_APPCOMMAND, MainWindowHandle, (IntPtr)APPCOMMAND_VOLUME_DOWN);
                    objUIInfo.iKeyCode = BizRTC.ISIP_KEY_CODE_JKEY_DOWN;
                }
                else
                {
                    // Any other key posts nothing, even though it was already marked handled
                    // above.
                    return;
                }


                // Reached only after one of the branches above has set iKeyCode.
                commEngine.PostEventToWrapper(objUIInfo);
            }
            catch (Exception ex)
            {
                Logger.LogException("KEY DOWN EVENT OF ALL KEYS", ex);
            }

        }

        /// <summary>
        /// Clears Topmost when the window loses focus. This undoes the Topmost set by
        /// UpdatePlayRingData, so the window does not stay above other applications.
        /// </summary>
        private void Window_Deactivated(object sender, EventArgs e)
        {
            Topmost = false;
        }

        /// <summary>
        /// Puts the window in its dialer state: dialer tab highlighted, only ucDialer visible and
        /// shortcuts enabled. It is called from MainWindow_Loaded and is public so other code can
        /// return to the dialer.
        /// </summary>
        public void SetInitialLayout()
        {
            Uri uri = new Uri("/Images/ic_contacts_Inactive.png", UriKind.Relative);
            (spContacts.Children[0] as Image).Source = new BitmapImage(uri);

            (spContacts.Children[1] as TextBlock).Foreground = Application.Current.Resources["GrayBrush"] as SolidColorBrush;

            uri = new Uri("/Images/dialpadicon.png", UriKind.Relative);
            (spDialer.Children[0] as Image).Source = new BitmapImage(uri);

            (spDialer.Children[1] as TextBlock).Foreground = Application.Current.Resources["BlackBrush"] as SolidColorBrush;

            uri = new Uri("/Images/ic_history_Inactive.png", UriKind.Relative);
            (spLogs.Children[0] as Image).Source = new BitmapImage(uri);

            (spLogs.Children[1] as TextBlock).Foreground = Application.Current.Resources["GrayBrush"] as SolidColorBrush;

            uri = new Uri("/Images/activation_Inactive.png", UriKind.Relative);
            (spActivation.Children[0] as Image).Source = new BitmapImage(uri);

            (spActivation.Children[1] as TextBlock).Foreground = Application.Current.Resources["GrayBrush"] as SolidColorBrush;
            uri = new Uri("/Images/setting_Inactive.png", UriKind.Relative);
            (spSettings.Children[0] as Image).Source = new BitmapImage(uri);

            uri = new Uri("/Images/af4589c1-00fb-47a9-aaad-de0546040116.png", UriKind.Relative);

            ucDialer.Visibility = Visibility.Visible;
            ucSettings.Visibility = Visibility.Collapsed;
            ucCallLogs.Visibility = Visibility.Collapsed;
            ucContacts.Visibility = Visibility.Collapsed;
            ucActivation.Visibility = Visibility.Collapsed;

            isDialerFocused = true;

            // The handler is detached before it is attached, so calls while the dialer already
            // shows (a call placed, the UC button) keep a single subscription.
            this.KeyUp -= ucDialer_KeyUp;
            this.KeyUp += ucDialer_KeyUp;
        }

        /// <summary>
        /// Counterpart of SetInitialLayout for the activation tab: only ucActivation is visible and
        /// the dialer shortcuts are off. Unlike a click on the activation tab, it does not refresh
        /// the trial message or the activation layouts.
        /// </summary>
        public void SetActivationLayout()
        {
            Uri uri = new Uri("/Images/ic_contacts_Inactive.png", UriKind.Relative);
            (spContacts.Children[0] as Image).Source = new BitmapImage(uri);

            (spContacts.Children[1] as TextBlock).Foreground = Application.Current.Resources["GrayBrush"] as SolidColorBrush;

            uri = new Uri("/Images/dialpadicon_Inactive.png", UriKind.Relative);
            (spDialer.Children[0] as Image).Source = new BitmapImage(uri);

            (spDialer.Children[1] as TextBlock).Foreground = Application.Current.Resources["GrayBrush"] as SolidColorBrush;

            uri = new Uri("/Images/ic_history_Inactive.png", UriKind.Relative);
            (spLogs.Children[0] as Image).Source = new BitmapImage(uri);

            (spLogs.Children[1] as TextBlock).Foreground = Application.Current.Resources["GrayBrush"] as SolidColorBrush;

            uri = new Uri("/Images/activation.png", UriKind.Relative);
            (spActivation.Children[0] as Image).Source = new BitmapImage(uri);

            (spActivation.Children[1] as TextBlock).Foreground = Application.Current.Resources["BlackBrush"] as SolidColorBrush;

            uri = new Uri("/Images/setting_Inactive.png", UriKind.Relative);
            (spSettings.Children[0] as Image).Source = new BitmapImage(uri);

            uri = new Uri("/Images/af4589c1-00fb-47a9-aaad-de0546040116.png", UriKind.Relative);

            ucDialer.Visibility = Visibility.Collapsed;
            ucSettings.Visibility = Visibility.Collapsed;
            ucCallLogs.Visibility = Visibility.Collapsed;
            ucContacts.Visibility = Visibility.Collapsed;
            ucActivation.Visibility = Visibility.Visible;

            isDialerFocused = false;
            this.KeyUp -= ucDialer_KeyUp;
        }

        /// <summary>
        /// Keeps at most one UCClientWindow in use. If none is open, a new one is shown. Otherwise
        /// the existing one is restored from minimized and activated. Single throws if more than
        /// one is found, and the catch logs it.
        /// </summary>
        public void OpenUCClient()
        {
            try
            {
                if (!Utils.IsWindowOpen<UCClientWindow>())
                {
                    UCClientWindow uCClientWindow = new UCClientWindow();
                    uCClientWindow.ShowInTaskbar = true;
                    uCClientWindow.Show();
                }
                else
                {
                    if (Application.Current.Windows.OfType<UCClientWindow>().Any())
                    {
                        UCClientWindow uCClientWindow = Application.Current.Windows.OfType<UCClientWindow>().Single();
                        uCClientWindow.WindowState = WindowState.Normal;
                        if (!uCClientWindow.IsActive)
                        {
                            uCClientWindow.Activate();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("OPEN UCCLIENT", ex);
            }
        }

        public void PromptOverride()
        {
            try
            {
                // When the account has override enabled, the modal OverrideWindow decides.
                // Otherwise a yes answer goes to the core straight away without asking.
                if (App.ActiveAccount.IsOverride == true)
                {
                    OverrideWindow overridewindow = new OverrideWindow();
                    overridewindow.ShowInTaskbar = false;
                    overridewindow.Owner = System.Windows.Application.Current.MainWindow;
                    overridewindow.ShowDialog();
                }
                else
                {
                    Utils.SendEventToWrapper(BizRTC.PROMPT_OVERRRIDE_YES);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("SHOW OVERRIDE PROMPT", ex);
            }
        }

        /// <summary>
        /// Shows the incoming-call popup for mNumber. Any visible earlier popup is closed first, so
        /// only the newest call's popup remains.
        /// </summary>
        public void UpdatePlayRingData(string mNumber)
        {

            try
            {
                // An open volume panel on the dialer is folded away when a call rings.
                if (ucDialer.GridVolumeControl.Visibility == Visibility.Visible)
                {
                    ucDialer.GridVolumeControl.Visibility = Visibility.Hidden;
                    ucDialer.brdrVolumeControl.Background = System.Windows.Media.Brushes.White;
                }

                IncomingCallPopup ICP = Application.Current.Windows.OfType<IncomingCallPopup>().LastOrDefault();
                if (ICP != null)
                {
                    if (ICP.Visibility == Visibility.Visible)
                    {
                        ICP.Close();
                    }
                }

                IncomingCallPopup callIndicationWindow = new IncomingCallPopup();

                // The caller text is the contact name found for the number, else the number
                // itself, else a generic label. Only the part before the first comma is used, so a
                // stored "Sales,Support" shows as "Sales Calling....".
                string phonename = ContactViewModel.GetNameFromNumber(mNumber);
                if (phonename != null && phonename.Length > 0)
                {

                    string[] phNames = phonename.Split(',');
                    if (phNames != null)
                        callIndicationWindow.lblName.Content = phNames[0] + " Calling....";
                    else
                        callIndicationWindow.lblName.Content = mNumber + " Calling....";
                }
                else if (mNumber != null && mNumber != string.Empty)
                    callIndicationWindow.lblName.Content = mNumber + " Calling....";
                else
                    callIndicationWindow.lblName.Content = " MLC User Calling....";

                // The popup appears only when the Notification Badge tray option is on. The main
                // window is then raised with Topmost, which Window_Deactivated clears when focus
                // moves away. With the option off, the popup is created but not shown.
                if (Settings.Default.NotificationBadge)
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).Topmost = true;
                    ((MainWindow)System.Windows.Application.Current.MainWindow).Activate();
                    callIndicationWindow.Show();
                }

            }
            catch (Exception ex)
            {
                Logger.LogException("Update play ring data", ex);
            }
        }

        /// <summary>
        /// Shows the login window modally, owned by the main window. ShowDialog blocks the caller
        /// until the window closes.
        /// </summary>
        public void PromptUser()
        {
            try
            {
                LoginWindow loginWindow = new LoginWindow();
                loginWindow.ShowInTaskbar = false;
                loginWindow.Owner = System.Windows.Application.Current.MainWindow;
                loginWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                Logger.LogException("SHOW USER PROMPT", ex);
            }
        }

        /// <summary>
        /// Called by MainWindow_ContentRendered on the first run and when the trial cannot be used.
        /// The window is modal and owned by the main window.
        /// </summary>
        private void ShowLicenseOptionsWindow()
        {
            try
            {
                LicenseOptionsWindow licenseOptionsWindow = new LicenseOptionsWindow();
                licenseOptionsWindow.ShowInTaskbar = false;
                licenseOptionsWindow.Owner = System.Windows.Application.Current.MainWindow;
                licenseOptionsWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                Logger.LogException("SHOW LICENSE WINDOW", ex);
            }
        }

        /// <summary>
        /// Shows the emergency-call warning as a modal window owned by the main window.
        /// </summary>
        public void Show911MessagesWindow()
        {
            try
            {
                Warning911 warning911 = new Warning911();
                warning911.ShowInTaskbar = false;
                warning911.Owner = System.Windows.Application.Current.MainWindow;
                warning911.ShowDialog();
            }
            catch (Exception ex)
            {
                Logger.LogException("SHOW 911 MESSAGE WINDOW", ex);
            }
        }

        /// <summary>
        /// Builds the tray icon and its context menu. The order of the Add calls fixes the indices:
        /// 0 username, 1 pop-up, 3 notification badge, 5 open, 7 start on boot, 9 exit and, for a
        /// registered SV9100 server, 11 emergency confirmation. The even indices after 0 are
        /// separators. Checkmarks and handlers look items up by these numbers, so adding an entry
        /// earlier in the list shifts every later index.
        /// </summary>
        public void AppSystemTray()
        {

            try
            {
                // Removes the old entries so that calling this again does not stack a second set
                // of items.
                notifycontextmenustrip.Items.Clear();

                /* [BELOW LINE TO GET THE APP PATH] */
                string appPath = System.Windows.Forms.Application.StartupPath;

                // The icon file is read from the executable's folder. If it is missing, the Icon
                // constructor throws, the catch below logs it, and the rest of the tray setup is
                // skipped.
                Helpers.Logger.Log(LogLevel.Info, "AppSystemTray StartUp path:: " + appPath, this.GetType().Name, "AppSystemTray", 1135);
                /* [LINE TO ADD ICON/IMAGE OF LOGO] */
                notifyicon.Icon = new System.Drawing.Icon(appPath + "\\icon_caltetix.ico");


                /* [LINE TO DISPLAY THE NOTIFY ICON TO USER] */
                notifyicon.Visible = true;

                // Double-click, the Open item and a balloon-tip click all restore the window.
                // Setting Topmost to true and then false brings it to the front without keeping it
                // always on top.
                notifyicon.DoubleClick += (sender1, args) =>
                {
                    this.Show();
                    this.WindowState = WindowState.Normal;
                    this.Topmost = true;
                    this.Topmost = false;
                };
                /* [LINE TO TAKE APP TITLE OR NAME AS A NOTIFY ICON MOUSEOVER MESSAGE] */
                notifyicon.Text = GlobalVariables.APPLICATION_NAME;

                // Index 0 is filled with a blank entry when there is no username, so the indices
                // of the other entries do not move.
                if (App.ActiveAccount.Username.Length > 0)
                {
                    string username = App.ActiveAccount.Username;     /* Current-Username */
                    notifycontextmenustrip.Items.Add(username);
                }
                else
                {
                    notifycontextmenustrip.Items.Add("  ");     /* empty-1-Username */
                }

                notifycontextmenustrip.Items.Add("Pop-up on Incoming call");  /* 1 */
                // With "-" as its text, the menu adds a separator rather than a menu item. That is
                // why only odd indices are cast to ToolStripMenuItem.
                notifycontextmenustrip.Items.Add("-");
                notifycontextmenustrip.Items.Add("Notification Badge");       /* 3 */
                notifycontextmenustrip.Items.Add("-");
                notifycontextmenustrip.Items.Add("Open");                     /* 5 */
                notifycontextmenustrip.Items.Add("-");
                notifycontextmenustrip.Items.Add("Start on Boot");            /* 7 */
                notifycontextmenustrip.Items.Add("-");
                notifycontextmenustrip.Items.Add("Exit");                     /* 9 */
                notifycontextmenustrip.Items.Add("-");

                Helpers.Logger.Log(LogLevel.Warning, "serverType_" + BizRTC.serverType_, nameof(AppSystemTray), nameof(AppSystemTray), 1168);
                // The emergency entry exists only for an SV9100 server on an account registered at
                // least once. The same test guards each later use of index 11.
                if (BizRTC.serverType_ == BizRTC.SERVER_SV9100 && App.ActiveAccount.IsRegistredOnce != 0)
				{
                    notifycontextmenustrip.Items.Add("Emergency Location Confrimation");    /* 11 */
                    notifycontextmenustrip.Items.Add("-");
                }
                notifyicon.ContextMenuStrip = notifycontextmenustrip;

                // Checkmarks are restored from saved settings. For Start on Boot, they come from
                // the RunAtSystemStartup DWORD in the app's registry key, where 1 means checked.
                if (Settings.Default.IncomingCall == true)
                {
                    (notifycontextmenustrip.Items[1] as System.Windows.Forms.ToolStripMenuItem).Checked = true;
                }
                if (Settings.Default.NotificationBadge == true)
                {
                    (notifycontextmenustrip.Items[3] as System.Windows.Forms.ToolStripMenuItem).Checked = true;
                }
                if (BizRTC.serverType_ == BizRTC.SERVER_SV9100 && App.ActiveAccount.IsRegistredOnce != 0 && Settings.Default.EmergencyLocationConfirmation == true)
				{
                    (notifycontextmenustrip.Items[11] as System.Windows.Forms.ToolStripMenuItem).Checked = true;
                }
                // Opened writable here and captured by the Start on Boot handler, which writes
                // through it later.
                RegistryKey MLC = Registry.CurrentUser.OpenSubKey(GlobalVariables.APPREGPATH, true);
                if ((MLC != null) && (MLC.GetValueNames().Contains("RunAtSystemStartup")) && ((int)(MLC.GetValue("RunAtSystemStartup")) == 1))
                {
                    (notifycontextmenustrip.Items[7] as System.Windows.Forms.ToolStripMenuItem).Checked = true;
                }


                // Exit ends the app after a confirmation. It hides the tray icon, stops the core
                // and the batch-file monitoring, then closes the window and shuts the application
                // down.
                notifycontextmenustrip.Items[9].Click += (sender1, args) =>
                {
                    this.Show();
                    this.WindowState = WindowState.Normal;
                    var result = MessageBox.Show("Are you sure you want to Exit " + GlobalVariables.APPLICATION_NAME + "?", "Confirmation", MessageBoxButton.YesNo);
                    if (result == MessageBoxResult.Yes)
                    {
                        notifyicon.Visible = false;

                        bizRTCWrapper.CommunicationEngine Engine = new bizRTCWrapper.CommunicationEngine();

                        Engine.StopBizRTCCore();
                        App.StopMonitoringBatchFile();

                        this.Close();
                        Application.Current.Shutdown();
                    }
                };


                // Toggles Start on Boot. Checking writes the running assembly's path as the value
                // "MLC" in the startup key and stores 1. Unchecking deletes that value if present
                // and stores 0. Both writes need the app key MLC to exist, but the checkmark flips
                // either way.
                notifycontextmenustrip.Items[7].Click += (sender1, args) =>
                {
                    RegistryKey startupkey = Registry.CurrentUser.OpenSubKey(GlobalVariables.STARTONBOOTREGPATH, true);
                    if (!(notifycontextmenustrip.Items[7] as System.Windows.Forms.ToolStripMenuItem).Checked == true)
                    {
                        (notifycontextmenustrip.Items[7] as System.Windows.Forms.ToolStripMenuItem).Checked = true;
                        if (MLC != null)
                        {
                            if (startupkey != null)
                            {
                                string appath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                                startupkey.SetValue("MLC", appath);
                            }
                            MLC.SetValue("RunAtSystemStartup", 1, RegistryValueKind.DWord);
                        }
                    }
                    else
                    {
                        (notifycontextmenustrip.Items[7] as System.Windows.Forms.ToolStripMenuItem).Checked = false;
                        if (MLC != null)
                        {
                            if (startupkey != null && (startupkey.GetValueNames().Contains("MLC")))
                            {
                                startupkey.DeleteValue("MLC");
                            }
                            MLC.SetValue("RunAtSystemStartup", 0, RegistryValueKind.DWord);
                        }
                    }
                };

                notifycontextmenustrip.Items[5].Click += (sender1, args) =>
                {
                    this.Show();
                    this.WindowState = WindowState.Normal;
                    this.Topmost = true;
                    this.Topmost = false;
                };

                // The badge, emergency and pop-up toggles each flip their checkmark and save the
                // matching setting at once, so the choice carries over to the next start.
                notifycontextmenustrip.Items[3].Click += (sender1, args) =>
                {
                    if (!(notifycontextmenustrip.Items[3] as System.Windows.Forms.ToolStripMenuItem).Checked == true)
                    {
                        (notifycontextmenustrip.Items[3] as System.Windows.Forms.ToolStripMenuItem).Checked = true;
                        Settings.Default.NotificationBadge = true;
                        Settings.Default.Save();
                    }
                    else
                    {
                        (notifycontextmenustrip.Items[3] as System.Windows.Forms.ToolStripMenuItem).Checked = false;
                        Settings.Default.NotificationBadge = false;
                        Settings.Default.Save();
                    }
                };

                if (BizRTC.serverType_ == BizRTC.SERVER_SV9100 && App.ActiveAccount.IsRegistredOnce != 0)
				{
                    notifycontextmenustrip.Items[11].Click += (sender1, args) =>
                    {
                        if ((notifycontextmenustrip.Items[11] as System.Windows.Forms.ToolStripMenuItem).Checked == true)
                        {
                            (notifycontextmenustrip.Items[11] as System.Windows.Forms.ToolStripMenuItem).Checked = false;
                            Settings.Default.EmergencyLocationConfirmation = false;
                            Settings.Default.Save();
                        }
                        else
                        {
                            (notifycontextmenustrip.Items[11] as System.Windows.Forms.ToolStripMenuItem).Checked = true;
                            Settings.Default.EmergencyLocationConfirmation = true;
                            Settings.Default.Save();
                        }
                    };
                }

                notifycontextmenustrip.Items[1].Click += (sender1, args) =>
                {
                    if ((notifycontextmenustrip.Items[1] as System.Windows.Forms.ToolStripMenuItem).Checked == true)
                    {
                        (notifycontextmenustrip.Items[1] as System.Windows.Forms.ToolStripMenuItem).Checked = false;
                        Settings.Default.IncomingCall = false;
                        Settings.Default.Save();
                    }
                    else
                    {
                        (notifycontextmenustrip.Items[1] as System.Windows.Forms.ToolStripMenuItem).Checked = true;
                        Settings.Default.IncomingCall = true;
                        Settings.Default.Save();
                    }
                };

                notifyicon.BalloonTipClicked += (sender1, args) =>
                {
                    this.Show();
                    this.WindowState = WindowState.Normal;
                    this.Topmost = true;
                    this.Topmost = false;
                };
            }
            catch (Exception ex)
            {
                Helpers.Logger.LogException("Apllication in System tray", ex);
            }
        }

        /// <summary>
        /// Shows the status-bar recording indicator. Options CallRecording and 2 always show it,
        /// and option 2 also gives the text a hand cursor. Option 1 follows the dialer's recording
        /// toggle and shows the indicator only while imgRecordingOn is visible.
        /// </summary>
        public void startRecording()
        {
            if (App.ActiveAccount.recOptions == CallRecording || App.ActiveAccount.recOptions == InCallRecording)
            {
                ucStatusBar.tbRecording.Visibility = Visibility.Visible;
                ucStatusBar.imgRecordingStatusON.Visibility = Visibility.Visible;

                if (App.ActiveAccount.recOptions == InCallRecording)
                    ucStatusBar.tbRecording.Cursor = Cursors.Hand;
            }
            if (App.ActiveAccount.recOptions == optionalCallRecording)
            {
                if (ucDialer.imgRecordingOn.Visibility == Visibility.Visible)
                {
                    ucStatusBar.tbRecording.Visibility = Visibility.Visible;
                    ucStatusBar.imgRecordingStatusON.Visibility = Visibility.Visible;
                }
                else
                {
                    ucStatusBar.tbRecording.Visibility = Visibility.Hidden;
                    ucStatusBar.imgRecordingStatusON.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Hides all three status-bar recording elements, whatever the recording option.
        /// </summary>
        public void stopRecording()
        {
            ucStatusBar.tbRecording.Visibility = Visibility.Hidden;
            ucStatusBar.imgRecordingStatusON.Visibility = Visibility.Hidden;
            ucStatusBar.imgRecordingStatusOFF.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Removes the tray menu entry at index. For index 0, the username entry is rebuilt from
        /// the current App.ActiveAccount username and placed back at the top.
        /// </summary>
        public void updateUser(int index)
        {
            notifycontextmenustrip.Items.RemoveAt(index);
            if (index == 0)
            {
                string username = App.ActiveAccount.Username;     /* Current-Username */
                notifycontextmenustrip.Items.Insert(0, notifycontextmenustrip.Items.Add(username));
            }
        }

        /// <summary>
        /// Minimizing the main window also minimizes an open DSS window (dssVisibility == 1). Only
        /// minimizing is mirrored, not restoring.
        /// </summary>
        private void Window_StateChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.WindowState == WindowState.Minimized)
                {
                    if (GlobalVariables.dssVisibility == 1)
                    {
                        DSS dss = Application.Current.Windows.OfType<DSS>().LastOrDefault();
                        if (dss.Visibility == Visibility.Visible)
                        {
                            dss.WindowState = WindowState.Minimized;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("Window State", ex);
            }
        }

        /// <summary>
        /// Sends the stored objUIInfo and lineData fields together through the communicationEngine
        /// field. The key handler, by contrast, builds its own engine and info for each key.
        /// </summary>
        private void PostLineEventToWrapper()
        {
            communicationEngine.PostEventToWrapper(objUIInfo, lineData);
        }
    }
}
