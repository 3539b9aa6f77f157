/*
 * Collects a new account's settings, builds an account record from the inputs plus a fixed set of
 * default values, and stores it with an optional dial plan and its rules through the view-model
 * classes. The constructor fixes a per-window file name and path for a custom ringtone. The
 * ringtone selection handler fills that path with the first 30 seconds of a chosen WAV file. The
 * save handler stores that path when a non-default tone is selected and sets isSaved on success.
 * The closing handler reads isSaved and deletes the trimmed file when nothing was saved, so the
 * file is kept only after a successful save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using ZENROVIK.Helpers;
using ZENROVIK.Models;
using ZENROVIK.ViewModels;
using Microsoft.Win32;
using System.Windows.Controls;

namespace ZENROVIK.Views
{
    /// <summary>
    /// Interaction logic for AccountWindow.xaml
    /// </summary>
    public partial class AccountWindow : Window
    {
        /// <summary>
        /// Device names copied into the account on save; they are public so other code can set
        /// them, and null, empty or "Default" all end up stored as "Default".
        /// </summary>
        public string ringingDevice = "Default";
        public string Output_audioDevice = "Default";
        public string Input_audioDevice = "Default";
        /// <summary>
        /// Set only after a successful save, just before Close, so Window_Closing knows whether to
        /// keep the trimmed ringtone file.
        /// </summary>
        private bool isSaved = false;
        /// <summary>
        /// Path of the WAV file last picked in the file dialog; it is only the source for trimming,
        /// while outputFile is the path that gets saved.
        /// </summary>
        string inputFile = String.Empty;
        /// <summary>
        /// Readonly, so both names are fixed in the constructor and every custom pick during this
        /// window's life targets the same output file.
        /// </summary>
        readonly string filename = String.Empty;
        readonly string outputFile = String.Empty;
        public AccountWindow()
        {
            InitializeComponent();
            Loaded += AccountWindow_Loaded;
            // Fills the dial plan combo before the user can act; on failure the error is logged
            // and the combo stays empty.
            SetDialPlanList();
            // The save handler treats index 0 as the default tone; the change handler is not
            // attached yet, so this selection does not open the file dialog.
            cmbRingTones.SelectedIndex = 0;
            txtAccountName.Focus();
            // The tick count makes the name differ per window, e.g. 638000000000000000 ticks gives
            // "638000000000000000.wav".
            filename = DateTime.Now.Ticks + ".wav";
            // Full target path of the trimmed ringtone: the file name inside a Ringtones folder
            // under the user's local application data folder.
            outputFile = Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + "\\ZENROVIK\\Ringtones\\", filename);
        }
        #region CALLBACKS FOR CONTROLS

        private void AccountWindow_Loaded(object sender, RoutedEventArgs e)
        {
            txtAccountName.Focus();
            // Attached here rather than in the constructor, so the selection made there does not
            // run the handler.
            cmbRingTones.SelectionChanged += cmbRingTones_SelectionChanged;
        }
        /// <summary>
        /// Save new account configuration provided by user.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // Holds AddAccount's result; a value above zero counts as success and is used as the
            // new account's id when the dial plan is linked.
            int status = 0;
            // Stays true when there is no plan, or no rule, to add.
            bool isDialPlanRuleAdded = true;
            try
            {
                // Nothing is validated or written unless the user answers Yes.
                if (MessageBox.Show("Are you sure you want to save settings?","Confirmation",MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    // The server is checked before the account object is built; a failure focuses
                    // the field and leaves the window open with nothing stored.
                    if (!Utils.IsValidServername(txtServer.Text.Trim()))
                    {
                        MessageBox.Show("Invalid Server.");
                        txtServer.Focus();
                        return;
                    }
                    Account account = new Account()
                    {
                        AccountName = txtAccountName.Text.Trim(),
                        Username = txtUsername.Text.Trim(),
                        AuthName = txtAuthname.Text.Trim(),
                        DisplayName = txtDisplayname.Text.Trim(),
                        Password = txtPassword.Password.Trim(),
                        Server = txtServer.Text.Trim(),
                        IsProxy = chkProxyEnabled.IsChecked != null && chkProxyEnabled.IsChecked == true,
                        Proxy = txtProxy.Text.Trim()                        
                    };

                    // Null, empty and "Default" all normalise to "Default"; any other value is
                    // stored as given. The two audio device fields below follow the same rule.
                    if (ringingDevice == null || ringingDevice=="" || ringingDevice =="Default")
                    {
                        account.RINGING_DEVICE = "Default"; 
                    }
                    else
                    {
                        account.RINGING_DEVICE = ringingDevice; 
                    }
                    if (Output_audioDevice == null || Output_audioDevice == "" || Output_audioDevice == "Default")
                    {
                        account.AudioDevice = "Default"; 
                    }
                    else
                    {
                        account.AudioDevice = Output_audioDevice; 
                    }
                    if (Input_audioDevice == null || Input_audioDevice == "" || Input_audioDevice == "Default")
                    {
                        account.InputAudioDevice = "Default"; 
                    }
                    else
                    {
                        account.InputAudioDevice = Input_audioDevice; 
                    }
                    // Proxy text is checked only when the proxy box is ticked; with the box
                    // unticked the proxy text is stored without any check.
                    if (account.IsProxy && !Utils.IsValidServername(txtProxy.Text.Trim()))
                    {
                        MessageBox.Show("Invalid Proxy.");
                        txtProxy.Focus();
                        return;
                    }


                    // IsChecked is a nullable bool, so the indeterminate state counts as
                    // unchecked, the same as for the proxy box.
                    account.IsUCServer = chkUCServerEnable.IsChecked != null && chkUCServerEnable.IsChecked == true;
                    account.UCServer = txtUCServer.Text.Trim();
                    account.UCUsername = txtUCUsername.Text.Trim();
                    account.UCPassword = txtUCPassword.Password.Trim();
                    // With no selection the tone fields stay unset, and the null-coalescing
                    // fallback after this block fills in the default ringtone path.
                    if (cmbRingTones != null && cmbRingTones.SelectedIndex > -1)
                    {
                        if (cmbRingTones.SelectedIndex == 0 || cmbRingTones.SelectedIndex == -1) //Default Tone
                        {
                            // The default tone stores the literal name "default" and the bundled
                            // ringtone.wav path.
                            account.RingTone = "default";
                            account.RingtonePath = BizRTC.BIZRTC_TONES + "ringtone.wav";
                            cmbRingTones.SelectedIndex = 0;
                        }
                        else //On Tune
                        {
                            // The file name and the path of the trimmed file in the Ringtones
                            // folder (outputFile) are stored.
                            account.RingTone = filename;
                            account.RingtonePath = outputFile;
                            cmbRingTones.SelectedIndex = 1;
                        }
                    }
                    #region Legacy Properties
                    // No configuration for these property in UI, should be stored in db with these value.
                    // A custom ringtone keeps the path set above.
                    account.RingtonePath = account.RingtonePath ?? BizRTC.BIZRTC_TONES + "ringtone.wav";
                    account.WiFiCodec = "0q1q2";
                    account.WiFiCodecValues = "1q1q1";
                    account.MobileDataCodec = "0q1q2";
                    account.MobileDataCodecValues = "1q1q1";
                    account.recUser = string.Empty;
                    account.recServer = string.Empty;
                    account.recProxy = string.Empty;
                    account.recStartRTPPort = 0;
                    account.recSourcePort = 0;
                    account.recOptions = 0;
                    account.recAware = false;
                    account.IsRecordingFeature = false;
                    account.recRTPPacketization = 20;
                    account.recTransport = 0;
                    account.recSecuredMedia = false;
                    account.BootIP = string.Empty;
                    account.BootUserName = string.Empty;
                    account.BootPassword = string.Empty;
                    account.IsAccountActive = false;
                    account.INILastModified = string.Empty;
                    account.IsRegistredOnce = 0;
                    account.IsVolumeControl = true;
                    account.OperationMode = 1;
                    account.MutePKeyValue = 16;
                    account.MobileDataCodec = "1,2,0";
                    account.MobileDataCodecValues = "1,1,0";
                    account.RTPPacketization = 20;
                    account.PlaybackBuffer = 60;
                    account.CaptureBuffer = 40;
                    account.jbPrefetchData = 60;
                    account.jbMaxDelay = 160;
                    // The enum is stored as its integer value.
                    account.LogLevel = (int)LogLevel.Warning;
                    account.SIPTos = 28;
                    account.RTPTos = 30;
                    account.SIPTransport = 0;
                    account.StunServer = "turn.voiceclient.example:23078";
                    account.TurnUser = "<TURN_USER>";
                    account.TurnPassword = "<TURN_PASSWORD>";
                    account.PortForward = false;
                    account.SecuredMedia = false;
                    account.USNDomain = string.Empty;
                    account.USProxy = string.Empty;
                    account.EnableICE = true;
                    account.EnableMultiSession = false;
                    account.IsSoftaec = true;
                    account.EchoTailLength = 35;
                    account.ClientSIPPort = 0;
                    account.LoginUsername = string.Empty;
                    account.LoginPassword = string.Empty;
                    account.IsOverride = true;
                    account.MLC_DSS_Enable = false;
                    account.ManagementPortal = "license.voiceclient.example";
                    account.DSS_WEBURL = string.Empty;
                    account.MLC_DSS_Key_Name = " , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , , ";
                    account.IsSurvivabilityMode = false;
                    account.NotificationServer = string.Empty;
                    account.VoiceServerSubPort = 0;
                    account.USNDeploymentType = 0;
                    account.TurnServerOnPrimIP = string.Empty;
                    account.TurnServerOffPrimIP = string.Empty;
                    account.VoiceServerSIPTransport = 0;
                    account.Servers = string.Empty;
                    account.Proxies = string.Empty;
                    account.USNDomains = string.Empty;
                    account.Transports = "0,0,0,0";
                    account.IsDNS = false;
                    account.DNSServer = string.Empty;
                    account.RegisterRoute = 0;
                    account.KeepAliveDurationWiFi = 30;
                    account.KeepAliveDurationCellData = 60;
                    account.EmergencyCallList = "911:0$";
                    account.IsHideEmergencyButton = false;
                    account.EmergencyPKeyList = "";
                    account.EnableEmergencyCalling = true;
                    account.ShareEmergencyLocation = false;
                    account.LocationSelectionTimeout = 5;
                    account.DefaultEmergencyPkeyIndex = 32;
                    account.RingDeviceIndex = 0;
                    #endregion Legacy Properties

                    // Inserts the account; the dial plan step below runs only when this returns a
                    // positive value and a plan is selected in the combo.
                    status = AccountViewModel.AddAccount(account);
                    if (status > 0 && cmbDialPlan.SelectedIndex > -1)
                    {
                        DialPlan dialPlan = cmbDialPlan.SelectedItem as DialPlan;
                        if (dialPlan != null)
                        {
                            // Links the plan to the new account by the id returned from AddAccount
                            // before the plan itself is inserted.
                            dialPlan.AccountId = status;
                            int dialPlanStatus = DialPlanViewModel.AddDialPlan(dialPlan);
                            // A failed plan insert marks the save as failed even though the
                            // account row was already added.
                            isDialPlanRuleAdded = dialPlanStatus > 0;
                            if (dialPlanStatus > 0)
                            {
                                // The returned value is the new plan's id; it is also passed to
                                // the rule insert so each rule is attached to this plan.
                                dialPlan.DialPlanID = dialPlanStatus;
                                if (dialPlan.DialPlanRules != null && dialPlan.DialPlanRules.Count > 0)
                                {
                                    // Rules are inserted only when the plan has at least one;
                                    // otherwise the flag keeps the plan insert's success value.
                                    isDialPlanRuleAdded = DialPlanRuleViewModel.AddDialPlanRule(dialPlan.DialPlanRules, dialPlanStatus);
                                }
                            }
                        }
                    }
                    // Success requires the account insert and, for a selected plan, its plan insert
                    // and the insert of its rules, if it has any. After a failed plan or rule
                    // insert the error message shows and the window stays open.
                    if (status > 0 & isDialPlanRuleAdded)
                    {
                        // Reached only when the account insert returned a positive id and any plan
                        // and rule inserts also succeeded.
                        Logger.Log(LogLevel.Info, "New account added.", this.GetType().Name);
                        MessageBox.Show("MLC Settings Saved!", GlobalVariables.APPLICATION_NAME, System.Windows.MessageBoxButton.OK, MessageBoxImage.Information);

                        ((MainWindow)System.Windows.Application.Current.MainWindow).ucSettings.setList();
                        // Set before Close so the closing handler keeps the trimmed ringtone file
                        // instead of deleting it.
                        isSaved = true;
                        Close();
                    }
                    else
                    {
                        // The account row may already exist at this point when only the plan or
                        // rule insert failed.
                        MessageBox.Show("Invalid configurations!", GlobalVariables.APPLICATION_NAME, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            catch (Exception exception)
            {
                // Any exception during save is only logged; the user sees no message and the
                // window stays open.
                Logger.LogException("CREATE NEW ACCOUNT", exception);
            }
        }
        #endregion

        #region HELPER METHODS

        /// <summary>
        /// Select ringer sound file for client.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbRingTones_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Guards against a call before the combo exists or while it has no selection.
            if (cmbRingTones == null)
            {
                return;
            }
            if (cmbRingTones.SelectedIndex == -1)
            {
                return;
            }
            // Only the item whose content reads "Custom" opens the file picker; other items do
            // nothing here, and the save handler reads the index instead.
            if (System.Convert.ToString((cmbRingTones.SelectedItem as ComboBoxItem).Content) == "Custom")
            {
                var openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = "Media Files(*.wav)|*.wav";
                openFileDialog.Multiselect = false;
                openFileDialog.InitialDirectory = "::{20D04FE0-3AEA-1069-A2D8-08002B30309D}"; //This CLSID opens This PC
                if (openFileDialog.ShowDialog() == true)
                {
                    inputFile = openFileDialog.FileName;
                    // Copies the section from 0 to 30 seconds of the chosen file to outputFile,
                    // the path the save handler stores for a custom tone.
                    WavFileManager.TrimWavFile(inputFile, outputFile, TimeSpan.FromSeconds(00), TimeSpan.FromSeconds(30));
                }
                else
                {
                    // A cancelled dialog reverts the selection to the default tone, so the combo
                    // does not keep showing Custom without a chosen file.
                    cmbRingTones.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Delete unsaved ringtone while closing account window.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                // Runs on every close, including the Close call after saving; only an unsaved
                // window, whether cancelled or after a failed save, removes the file.
                if (!isSaved)
                {
                    if (File.Exists(outputFile))
                    {
                        File.Delete(outputFile);
                    }
                }
            }
            catch (Exception exception)
            {
                // A failed delete is logged and does not cancel the close.
                Logger.LogException("CLOSE ACCOUNT WINDOW", exception);
            }
        }

        /// <summary>
        /// Set all available dial plans into combobox for binding of dial plan to account.
        /// </summary>
        private void SetDialPlanList()
        {
            try
            {
                List<DialPlan> dialPlans = DialPlanViewModel.GetDialPlanList();
                // When the list is null or empty the combo stays unbound, so the account is
                // saved without a dial plan.
                if (dialPlans != null && dialPlans.Count > 0)
                {
                    // Clearing ItemsSource first makes the combo rebind to the freshly loaded
                    // list.
                    cmbDialPlan.ItemsSource = null;
                    cmbDialPlan.ItemsSource = dialPlans;
                    cmbDialPlan.DisplayMemberPath = "DialPlanName";
                    // The first plan is preselected, so a save attaches it unless the user picks
                    // another.
                    cmbDialPlan.SelectedIndex = 0;
                }
            }
            catch (Exception exception)
            {
                Logger.LogException("SETTINGS DIAL PLAN LIST FOR NEW ACCOUNT", exception);
            }
        }
        #endregion

        /// <summary>
        /// Open popup window of audio settings to set audio device for account.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAudioSettings_Click(object sender, RoutedEventArgs e)
        {
            // Opens modally with this window as owner, so this window waits until the popup
            // closes.
            new AccountAudioSettingsPopup()
            {
                ShowInTaskbar = false,
                Owner = this

            }.ShowDialog();
        }
    }
}
