/*
 * Edits one account's advanced settings in a window: media, network, recording, logging, codec
 * order and dial plan rules. Changes are written back through AccountViewModel and
 * DialPlanViewModel. The constructor loads the account's dial plan into dp before SetDialPlanList
 * reads it, and SetUI copies each stored account value into its control. Rule edits go into the
 * shared lstDialPlanRules collection through LostFocus handlers, reset and delete; btnSave_Click
 * validates the form, copies that collection into dp, saves the plan and then saves a freshly
 * loaded account. Sending logs zips the log folder and sets isLogSent, so the Closing handler
 * later deletes the zip and the log files.
 */
using ZENROVIK.Helpers;
using ZENROVIK.Models;
using ZENROVIK.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Ionic.Zip;
using ZENROVIK.Properties;

namespace ZENROVIK.Views
{
    public partial class AdvancedSettingsWindow : Window
    {
        /// <summary>
        /// Account being edited. Callers must pass a value: the constructor and btnSave_Click read
        /// .Value, which throws on null.
        /// </summary>
        Int32? currentAccountId;
        /// <summary>
        /// Codecs bound to lbCodecs as (key, display name) pairs. Their order is the priority
        /// order: SetUI arranges it from the stored account, drag and drop changes it, and
        /// btnSave_Click writes the keys in this order.
        /// </summary>
        ObservableCollection<KeyValuePair<int, string>> codecs;
        /// <summary>
        /// The edited account's dial plan, loaded once in the constructor. SetDialPlanList and
        /// SetCurrentDialPlanRuleList read its name and rules, and btnSave_Click replaces its rules
        /// with copies of lstDialPlanRules before saving it.
        /// </summary>
        DialPlan dp;
        /// <summary>
        /// Set by btnSendLog_Click once the zip is written; tells the Closing handler to delete the
        /// zip and the log files.
        /// </summary>
        private bool isLogSent = false;
        /// <summary>
        /// Full path of the last log zip; stays empty until logs are sent.
        /// </summary>
        string zipFile = string.Empty;
        /// <summary>
        /// Working list of dial plan rules bound to lvDialPlanRules. The rule editor's LostFocus
        /// handlers change its items in place, and plan switches, reset and delete refill it
        /// through SetCurrentDialPlanRuleList. Only btnSave_Click persists it.
        /// </summary>
        public ObservableCollection<DialPlanRule> lstDialPlanRules;
        private WebServiceHandler objActivationHandler = null;

        /// <summary>
        /// The order of steps matters: dp must be loaded before SetDialPlanList, which copies dp's
        /// rules into the working list. SetUI fills the combos before it selects the account's
        /// stored values in them.
        /// </summary>
        public AdvancedSettingsWindow(Int32? CurrentAccountId)
        {
            InitializeComponent();
            LoadBatchFileSetting();
            this.Closing += new CancelEventHandler(this.AdvancedSettingsWindow_Closing);
            currentAccountId = CurrentAccountId;
            dp = DialPlanViewModel.GetDialPlan(currentAccountId.Value);
            SetUI(currentAccountId);
            SetDialPlanList();
            objActivationHandler = new WebServiceHandler();
            SetRuleTypeList();

            // A second lookup of the same account, used only for the feature flags that enable or
            // disable controls below.
            Account account = AccountViewModel.GetAccountById(CurrentAccountId);

            // Survivability mode can be toggled only when the global flag allows it. The checkbox
            // still shows the value SetUI loaded, and save stores its check state either way.
            if (GlobalVariables.Survivability_Enable == true)
            {
                chkSurvivabilityMode.IsEnabled = true;
            }
            else
            {
                chkSurvivabilityMode.IsEnabled = false;
            }

            Call_Recording.Visibility = System.Windows.Visibility.Visible;
            // The recording option combo is always read-only here. Its value is still shown from
            // the account and written back on save when the recording feature is on.
            cmbRecordingOptions.IsEnabled = false;
            // Recording fields are editable only when the account has the recording feature.
            if (account.IsRecordingFeature == false)
            {
                txtRecordinUser.IsEnabled = false;
                txtRecordingServer.IsEnabled = false;
                txtRecordingProxy.IsEnabled = false;
                txtRTPStartPort.IsEnabled = false;
                txtSourcePort.IsEnabled = false;
                cmbRecordingPktInterval.IsEnabled = false;
                cmbRecTransport.IsEnabled = false;
                chkRecSecuredMedia.IsEnabled = false;
            }
            else
            {
                txtRecordinUser.IsEnabled = true;
                txtRecordingServer.IsEnabled = true;
                txtRecordingProxy.IsEnabled = true;
                txtRTPStartPort.IsEnabled = true;
                txtSourcePort.IsEnabled = true;
                cmbRecordingPktInterval.IsEnabled = true;
                cmbRecTransport.IsEnabled = true;
                // Secured recording media also needs secured remote access. Without it, this
                // checkbox's enabled state is left as it was.
                if (account.IsSecuredRemoteAccess == true)
                {
                    chkRecSecuredMedia.IsEnabled = true;
                }
            }
            // This test uses App.ActiveAccount and the global server type, not the account being
            // edited. The hidden timeout box keeps the value SetUI put in it, and save still
            // validates and stores that value.
            if ((BizRTC.serverType_ == BizRTC.SERVER_SV9100) && (App.ActiveAccount.IsRegistredOnce > 0))
            {
                txtLocationSelectionTimeout.Visibility = System.Windows.Visibility.Hidden;
                textblockLocationSelection.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// Only sets the checkbox from saved settings. Starting or stopping the monitor is left to
        /// SaveBatchFileSetting.
        /// </summary>
        private void LoadBatchFileSetting()
        {
            chkEnableBatchFile.IsChecked = ZENROVIK.Properties.Settings.Default.BatchFileEnabled;
        }
        /// <summary>
        /// Cleans up after a log send when the window closes. The zip is deleted first, then every
        /// file in the log folder. A file that cannot be deleted is skipped so the rest still go.
        /// Without a send, nothing is touched.
        /// </summary>
        private void AdvancedSettingsWindow_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                if (this.isLogSent)
                {
                    // Cleared first, so the cleanup runs once for each send.
                    this.isLogSent = false;
                    if (File.Exists(this.zipFile))
                    {
                        File.Delete(this.zipFile);
                    }
                    string[] logFiles = Directory.GetFiles(GlobalVariables.LOGFOLDERPATH);
                    if (logFiles != null && logFiles.Count() > 0)
                    {
                        for (int i = 0; i < logFiles.Length; i++)
                        {
                            string file = logFiles[i];
                            try
                            {
                                File.Delete(file);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("Log File Deleted!", ex, "AdvancedSettingsWindow_Closing", 173);
            }
        }

        /// <summary>
        /// Validates the fields in a fixed order and stops at the first failure. Each failure puts
        /// a message in lblError, usually switches to the field's tab, and focuses the field. Only
        /// after every check passes does it save the dial plan, then build and save the account,
        /// then refresh the main window and close. The account is read fresh from AccountViewModel,
        /// so fields this form does not show keep their stored values.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {

            
            {
                lblError.Text = string.Empty;
                // If the user answers No, nothing is validated or saved and the window stays open.
                if (MessageBox.Show("Are you sure you want to save settings?", "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    bool dialPlanSave = false;

                    // Echo tail length is required, and range-checked to 0–1000, only while
                    // Software AEC is on. With it off, an empty, non-numeric (pasted) or
                    // out-of-range value passes and is not stored. In every numeric box below,
                    // pasted text that is not all digits is reported like an empty box.
                    if (txtEchoTailLength.Text.Trim() != string.Empty && !Utils.ContainsNonDigit(txtEchoTailLength.Text.Trim()))
                    {
                        int echoTail = Convert.ToInt32(txtEchoTailLength.Text.Trim());
                        if (echoTail < 0 || echoTail > 1000)
                        {
                            if (chkSoftwareAEC.IsChecked == true)
                            {
                                lblError.Text = "Invalid Echo Tail Length value!";
                                tabSettings.SelectedIndex = 1;
                                txtEchoTailLength.Focus();
                                return;
                            }
                        }
                    }
                    else
                    {
                        // Unlike the other failures, this branch leaves the current tab as it is.
                        if (chkSoftwareAEC.IsChecked == true)
                        {
                            lblError.Text = "Invalid Echo Length!";
                            txtEchoTailLength.Focus();
                            return;
                        }
                    }
                    if (txtPlaybackBuffer.Text.Trim() != string.Empty && !Utils.ContainsNonDigit(txtPlaybackBuffer.Text.Trim()))
                    {
                        int playbackBuffer = Convert.ToInt32(txtPlaybackBuffer.Text.Trim());
                        // Playback and capture buffers are required whatever the AEC setting, and
                        // must lie in 0–1000.
                        if (playbackBuffer < 0 || playbackBuffer > 1000)
                        {
                            lblError.Text = "Invalid Playback Buffer value!";
                            tabSettings.SelectedIndex = 1;
                            txtPlaybackBuffer.Focus();
                            return;
                        }
                    }
                    else
                    {
                        lblError.Text = "Invalid Playback Buffer value!";
                        tabSettings.SelectedIndex = 1;
                        txtPlaybackBuffer.Focus();
                        return;
                    }
                    if (txtCaptureBuffer.Text.Trim() != string.Empty && !Utils.ContainsNonDigit(txtCaptureBuffer.Text.Trim()))
                    {
                        int captureBuffer = Convert.ToInt32(txtCaptureBuffer.Text.Trim());
                        if (captureBuffer < 0 || captureBuffer > 1000)
                        {
                            lblError.Text = "Invalid Capture Buffer value!";
                            tabSettings.SelectedIndex = 1;
                            txtCaptureBuffer.Focus();
                            return;
                        }
                    }
                    else
                    {
                        lblError.Text = "Invalid Capture Buffer value!";
                        tabSettings.SelectedIndex = 1;
                        txtCaptureBuffer.Focus();
                        return;
                    }
                    if (txtJBDelay.Text.Trim() != string.Empty && !Utils.ContainsNonDigit(txtJBDelay.Text.Trim()))
                    {
                        int jbPrefetchDelay = Convert.ToInt32(txtJBDelay.Text.Trim());
                        // The JB prefetch delay has a narrower range, 60–240. The typing filter
                        // uses the same bounds.
                        if (jbPrefetchDelay < 60 || jbPrefetchDelay > 240)
                        {
                            lblError.Text = "Invalid JB Prefetch Delay value!";
                            tabSettings.SelectedIndex = 1;
                            txtJBDelay.Focus();
                            return;
                        }
                    }
                    else
                    {
                        lblError.Text = "Invalid JB Prefetch Delay value!";
                        tabSettings.SelectedIndex = 1;
                        txtJBDelay.Focus();
                        return;
                    }
                    if (txtJBMaxDelay.Text.Trim() != string.Empty && !Utils.ContainsNonDigit(txtJBMaxDelay.Text.Trim()))
                    {
                        int jbMaxDelay = Convert.ToInt32(txtJBMaxDelay.Text.Trim());
                        if (jbMaxDelay < 0 || jbMaxDelay > 1000)
                        {
                            lblError.Text = "Invalid JB Max Delay value!";
                            tabSettings.SelectedIndex = 1;
                            txtJBMaxDelay.Focus();
                            return;
                        }
                    }
                    else
                    {
                        lblError.Text = "Invalid JB Max Delay value!";
                        tabSettings.SelectedIndex = 1;
                        txtJBMaxDelay.Focus();
                        return;
                    }
                    // The DSCP boxes hold hexadecimal text, which save parses with base 16; for
                    // example 2E is stored as 46.
                    if (txtSipDscp.Text.Trim() == string.Empty)
                    {
                        lblError.Text = "Invalid SIP DSCP value!";
                        tabSettings.SelectedIndex = 3;
                        txtSipDscp.Focus();
                        return;
                    }
                    else
                    {
                        if (!Utils.IsHexadecimal(txtSipDscp.Text.Trim()))
                        {
                            lblError.Text = "Invalid SIP DSCP Hexadecimal value!";
                            tabSettings.SelectedIndex = 3;
                            txtSipDscp.Focus();
                            return;
                        }
                    }
                    if (txtRtpDscp.Text.Trim() == string.Empty)
                    {
                        lblError.Text = "Invalid RTP DSCP Hexadecimal value!";
                        tabSettings.SelectedIndex = 3;
                        txtRtpDscp.Focus();
                        return;
                    }
                    else
                    {
                        if (!Utils.IsHexadecimal(txtRtpDscp.Text.Trim()))
                        {
                            lblError.Text = "Invalid RTP DSCP value!";
                            tabSettings.SelectedIndex = 3;
                            txtRtpDscp.Focus();
                            return;
                        }
                    }
                    // The client SIP port must be digits only; ContainsNonDigit is true for text that
                    // holds anything else.
                    if (txtClientSIPPort.Text.Trim() == string.Empty || Utils.ContainsNonDigit(txtClientSIPPort.Text.Trim()))
                    {
                        lblError.Text = "Invalid Client SIP Port!";
                        tabSettings.SelectedIndex = 3;
                        txtClientSIPPort.Focus();
                        return;
                    }
                    // At least one codec must be selected. Unselected codecs are still saved, with
                    // the value 0.
                    if (lbCodecs.SelectedItems != null && lbCodecs.SelectedItems.Count == 0)
                    {
                        lblError.Text = "Select at least one codec.";
                        tabSettings.SelectedIndex = 1;
                        lbCodecs.Focus();
                        return;
                    }
                    // This only checks that the TURN server box is not empty.
                    // Utils.IsValidServername checks the name later, after the dial plan has
                    // already been saved.
                    if (chkEnableTURN.IsChecked == true && txtTurnServer.Text == "")
                    {
                        lblError.Text = "Please Enter Turn Server.";
                        tabSettings.SelectedIndex = 3;
                        txtTurnServer.Focus();
                        return;
                    }
                    // Keep-alive durations are checked for non-digits, then for emptiness, then
                    // for the 0–1000 range. All three failures give the same message.
                    if (!Utils.ContainsNonDigit(txtKeepAliveDurationWiFi.Text.Trim()))
                    {
                        if (txtKeepAliveDurationWiFi.Text.Trim() != string.Empty)
                        {
                            int _keepAliveDurationWiFi = Convert.ToInt32(txtKeepAliveDurationWiFi.Text.Trim());
                            if (_keepAliveDurationWiFi < 0 || _keepAliveDurationWiFi > 1000)
                            {
                                lblError.Text = "Invalid WiFi Keep Alive Duration!";
                                tabSettings.SelectedIndex = 3;
                                txtKeepAliveDurationWiFi.Focus();
                                return;
                            }
                        }
                        else
                        {
                            lblError.Text = "Invalid WiFi Keep Alive Duration!";
                            tabSettings.SelectedIndex = 3;
                            txtKeepAliveDurationWiFi.Focus();
                            return;
                        }
                    }
                    else
                    {
                        lblError.Text = "Invalid WiFi Keep Alive Duration!";
                        tabSettings.SelectedIndex = 3;
                        txtKeepAliveDurationWiFi.Focus();
                        return;
                    }
                    // The cell data keep-alive goes through the same three checks and the same
                    // range.
                    if (!Utils.ContainsNonDigit(txtKeepAliveDurationCellData.Text.Trim()))
                    {
                        if (txtKeepAliveDurationCellData.Text.Trim() != string.Empty)
                        {
                            int _keepAliveDurationCellData = Convert.ToInt32(txtKeepAliveDurationCellData.Text.Trim());
                            if (_keepAliveDurationCellData < 0 || _keepAliveDurationCellData > 1000)
                            {
                                lblError.Text = "Invalid Cell Data Keep Alive Duration!";
                                tabSettings.SelectedIndex = 3;
                                txtKeepAliveDurationCellData.Focus();
                                return;
                            }
                        }
                        else
                        {
                            lblError.Text = "Invalid Cell Data Keep Alive Duration!";
                            tabSettings.SelectedIndex = 3;
                            txtKeepAliveDurationCellData.Focus();
                            return;
                        }
                    }
                    else
                    {
                        lblError.Text = "Invalid Cell Data Keep Alive Duration!";
                        tabSettings.SelectedIndex = 3;
                        txtKeepAliveDurationCellData.Focus();
                        return;
                    }
                    // The location selection timeout must lie in 0–60 here, while the typing
                    // filter accepts up to 1000. So 75, for example, can be typed but fails this
                    // check.
                    if (!Utils.ContainsNonDigit(txtLocationSelectionTimeout.Text.Trim()))
                    {
                        if (txtLocationSelectionTimeout.Text.Trim() != string.Empty)
                        {
                            int locationSelectionTimeoutValue = Convert.ToInt32(txtLocationSelectionTimeout.Text.Trim());
                            if (locationSelectionTimeoutValue < 0 || locationSelectionTimeoutValue > 60)
                            {
                                lblError.Text = "Invalid Location Selection Timout!";
                                tabSettings.SelectedIndex = 1;
                                txtLocationSelectionTimeout.Focus();
                                return;
                            }
                        }
                        else
                        {
                            lblError.Text = "Invalid Location Selection Timout!";
                            tabSettings.SelectedIndex = 1;
                            txtLocationSelectionTimeout.Focus();
                            return;
                        }
                    }
                    else
                    {
                        lblError.Text = "Invalid Location Selection Timout!";
                        tabSettings.SelectedIndex = 1;
                        txtLocationSelectionTimeout.Focus();
                        return;
                    }
                    // From here on the input is valid. The plan's name comes from the combo text,
                    // and its rules are rebuilt from the working list.
                    dp.AccountId = currentAccountId.Value;
                    dp.DialPlanName = cmbDialPlan.Text.Trim();
                    if (dp.DialPlanRules != null)
                    {
                        dp.DialPlanRules.Clear();
                    }
                    // Each working rule gets dp's id, so rules taken from another plan's list are
                    // saved under this account's plan. ToList copies only the references, so the
                    // id lands on the rule objects themselves.
                    lstDialPlanRules.ToList().ForEach(c => c.DialPlanID = dp.DialPlanID.Value);
                    // The saved list gets new rule objects with the same fields, so dp does not
                    // share objects with the list the editor keeps changing.
                    foreach (var item in lstDialPlanRules)
                    {
                        dp.DialPlanRules.Add(new DialPlanRule()
                        {
                            DialPlanID = item.DialPlanID,
                            DialPlanRuleName = item.DialPlanRuleName,
                            EnableRule = item.EnableRule,
                            Pattern = item.Pattern,
                            Prefix = item.Prefix,
                            Type = item.Type
                        });
                    }

                    // The dial plan is saved before the account. If a later step returns or the
                    // account save fails, the plan stays saved.
                    dialPlanSave = DialPlanViewModel.SaveDialPlan(dp);

                    // Loaded again rather than reused from the constructor, so every field the
                    // form does not edit is written back unchanged.
                    Account account = AccountViewModel.GetAccountById(currentAccountId);

                    #region Account Selected
                    // Each codec is written in display order as its key followed by q. The value
                    // string holds 1 for selected and 0 otherwise, in the same positions. Example:
                    // order 0, 8, 18 with only 8 selected gives 0q8q18q, trimmed to 0q8q18, and
                    // values 0q1q0. SetUI reads the same format back.
                    if (lbCodecs.SelectedItems != null)
                    {
                        string codec = string.Empty;
                        string codecVal = string.Empty;

                        foreach (var item in codecs)
                        {
                            if (lbCodecs.SelectedItems.Contains(item))
                            {
                                codec += item.Key + "q";
                                codecVal += "1q";
                            }
                            else
                            {
                                codec += item.Key + "q";
                                codecVal += "0q";
                            }
                        }
                        codec = codec.Trim('q');
                        codecVal = codecVal.Trim('q');
                        // The WiFi codec fields are the only codec fields this window writes.
                        account.WiFiCodec = codec;
                        account.WiFiCodecValues = codecVal;
                    }
                    #endregion

                    // Packetization index 0 means 20 and any other index means 40. SetUI maps 20
                    // back to index 0 and every other stored value to 1.
                    account.RTPPacketization = (cmbPktInterval.SelectedIndex == 0) ? 20 : 40;
                    account.PlaybackBuffer = Convert.ToInt32(txtPlaybackBuffer.Text.Trim());
                    account.CaptureBuffer = Convert.ToInt32(txtCaptureBuffer.Text.Trim());
                    account.jbPrefetchData = Convert.ToInt32(txtJBDelay.Text.Trim());
                    account.jbMaxDelay = Convert.ToInt32(txtJBMaxDelay.Text.Trim());
                    account.SIPTos = Convert.ToInt32(txtSipDscp.Text.Trim(), 16);
                    account.EnableICE = (chkEnableTURN.IsChecked == true) ? true : false;
                    account.SIPTransport = cmbSIPTransport.SelectedIndex;
                    account.StunServer = txtTurnServer.Text.Trim();
                    account.PortForward = chkPortForward.IsChecked == true;
                    account.SecuredMedia = chkSecuredMedia.IsChecked == true;
                    account.NotificationServer = txtNotificationServer.Text.Trim();
                    account.USNDomain = txtUSNDomain.Text.Trim();
                    account.USProxy = txtUSProxy.Text.Trim();
                    account.RTPTos = Convert.ToInt32(txtRtpDscp.Text.Trim(), 16);
                    account.LogLevel = Convert.ToInt32(cmbLogLevel.SelectedValue);
                    account.IsSoftaec = chkSoftwareAEC.IsChecked == true;
                    account.IsVolumeControl = chkAudioControl.IsChecked == true;
                    account.ClientSIPPort = Convert.ToInt32(txtClientSIPPort.Text.Trim());
                    account.LoginUsername = txtUser.Text.Trim();
                    account.LoginPassword = txtPassword.Password;
                    account.EnableEmergencyCalling = chkEmergencyCalling.IsChecked == true;
                    account.LocationSelectionTimeout =Convert.ToInt32(txtLocationSelectionTimeout.Text.Trim());

                    // Recording values are written only for accounts with the feature, the same
                    // fields SetUI fills. Empty port boxes are stored as 0. recAware is true
                    // unless its box is unchecked, so an indeterminate box counts as true.
                    if (account.IsRecordingFeature == true)
                    {
                        account.recUser = txtRecordinUser.Text;
                        account.recServer = txtRecordingServer.Text;
                        account.recProxy= txtRecordingProxy.Text;
                        account.recStartRTPPort = (txtRTPStartPort.Text != string.Empty) ? Convert.ToInt32(txtRTPStartPort.Text) : 0;
                        account.recSourcePort = (txtSourcePort.Text != string.Empty) ? Convert.ToInt32(txtSourcePort.Text) : 0;
                        account.recOptions = Convert.ToInt32(cmbRecordingOptions.SelectedValue);
                        account.recAware = chkRecordingAware.IsChecked != false;
                        account.recRTPPacketization = (cmbRecordingPktInterval.SelectedIndex == 0) ? 20 : 40; 
                        account.recTransport =  cmbRecTransport.SelectedIndex;
                        account.recSecuredMedia = chkRecSecuredMedia.IsChecked == true;
                            
                    }
                    account.IsSurvivabilityMode = chkSurvivabilityMode.IsChecked == true;
                    account.EnableMultiSession = chkMultiSession.IsChecked == true;
                    // Only the Always radio button makes IsOverride false. Any other state,
                    // including neither button checked, stores true.
                    if(radioOverAlways.IsChecked == true)
                    {
                        account.IsOverride = false;
                    }
                    else {
                        account.IsOverride = true;
                    }

                    // TURN server syntax is checked only now, after the dial plan has been saved
                    // and most account fields copied. Returning here leaves the account unsaved
                    // and the window open.
                    if (account.EnableICE && !Utils.IsValidServername(txtTurnServer.Text.Trim()))
                    {
                        MessageBox.Show("Invalid Server.");
                        txtTurnServer.Focus();
                        return;
                    }
                    // Echo tail length is written only while AEC is on or indeterminate; AEC on is
                    // when validation guaranteed a number. Otherwise the stored value is kept.
                    if (chkSoftwareAEC.IsChecked != false)
                    {
                        account.EchoTailLength = Convert.ToInt32(txtEchoTailLength.Text.Trim());
                    }
                    Logger.Log(LogLevel.Info, "EchoTailLength: " + account.EchoTailLength,"", "btnSave_Click", 580);
                    // DNS can be on only while its checkbox is enabled; a disabled box stores
                    // false whatever its check state. The DNS server text is stored in both cases.
                    if (chkEnableDNS.IsEnabled == true)
                    {
                        account.IsDNS = (chkEnableDNS.IsChecked == true) ? true : false;
                    }
                    else
                        account.IsDNS = false;

                    account.DNSServer = txtDNSServer.Text.Trim();
                    Logger.Log(LogLevel.Debug, "IsDNS: " + account.IsDNS + "DNS Server" + account.DNSServer, "", "btnSave_Click", 592);
                    account.RegisterRoute = cmbRegisterRoute.SelectedIndex;
                    account.KeepAliveDurationWiFi = Convert.ToInt32(txtKeepAliveDurationWiFi.Text.Trim());
                    account.KeepAliveDurationCellData = Convert.ToInt32(txtKeepAliveDurationCellData.Text.Trim());
                    Logger.Log(LogLevel.Debug, "IsSurvivabilityMode" + account.IsSurvivabilityMode, "AccountViewModel", "btnSave_Click", 597);
                    // In survivability mode the account must carry server, proxy and domain lists.
                    // These are filled from the single values when the server list is empty.
                    if (account.IsSurvivabilityMode == true)
                    {
                        string tempserver = account.Servers;
                            string tempproxy = account.Proxies;
                        string tempUsnDomain = account.USNDomains;
                        Logger.Log(LogLevel.Debug, "account.Transports" + account.Transports, "", "btnSave_Click", 604);
                        // An all-zero transport list gets the chosen SIP transport in its first
                        // slot; for example, transport 2 gives 2,0,0,0.
                        if (account.Transports == "0,0,0,0")
                        {
                            account.Transports = account.SIPTransport.ToString() + ",0,0,0";
                        }
                        Logger.Log(LogLevel.Debug, "tempserver" + tempserver + "tempproxy" + tempproxy, "", "btnSave_Click", 607);
                        Logger.Log(LogLevel.Debug, "tempUsnDomain" + tempUsnDomain + "account.USNDomains" + account.USNDomains, "", "btnSave_Click", 608);
                        // The server list is tested after commas become spaces and the result is
                        // trimmed, so a list of separators only, such as ",,", counts as empty.
                        // The converted strings serve only that test; a non-empty list is stored
                        // unchanged.
                        if (tempserver != null && tempserver != string.Empty)
                        {
                            tempserver = tempserver.Replace(',', ' ');
                            if (tempproxy != string.Empty && tempproxy != null)
                            {
                                tempproxy = tempproxy.Replace(',', ' ');
                            }
                            if (tempUsnDomain != string.Empty && tempUsnDomain != null)
                            {
                                tempUsnDomain = tempUsnDomain.Replace(',', ' ');
                            }
                        
                        tempserver=tempserver.Trim();
                        // The proxy and USN domain lists may be null.
                        tempproxy=tempproxy?.Trim();
                        tempUsnDomain = tempUsnDomain?.Trim();
                            // With no real servers listed, slot 0 of the shared global arrays and
                            // the account's lists are set to the account's single server, proxy
                            // and domain.
                            if (tempserver == string.Empty)
                            {
                                GlobalVariables.server[0] = account.Server;
                                GlobalVariables.proxy[0] = account.Proxy;
                                GlobalVariables.UsnDomain[0] = account.USNDomain;
                                account.Servers = GlobalVariables.server[0];
                                account.Proxies = GlobalVariables.proxy[0];
                                account.USNDomains = GlobalVariables.UsnDomain[0];
                            }

                        }
                        else
                        {
                            // A null or empty server list is filled the same way as a list of
                            // separators only.
                            Logger.Log(LogLevel.Debug, " account.Server" + account.Server + "account.Proxy" + account.Proxy, "", "btnSave_Click", 639);
                            GlobalVariables.server[0] = account.Server;
                            GlobalVariables.proxy[0] = account.Proxy;
                            GlobalVariables.UsnDomain[0] = account.USNDomain;
                            Logger.Log(LogLevel.Debug, " GlobalVariables.server[0]" + GlobalVariables.server[0] + "GlobalVariables.proxy[0]" + GlobalVariables.proxy[0], "", "btnSave_Click", 644);
                            account.Servers = GlobalVariables.server[0];
                            account.Proxies = GlobalVariables.proxy[0];
                            account.USNDomains = GlobalVariables.UsnDomain[0];
                            Logger.Log(LogLevel.Debug, "account.Servers " + account.Servers + "account.Proxies" + account.Proxies, "", "btnSave_Click", 649);
                         
                        }
                    }

                    // Stores the batch-file choice and starts or stops the monitor even if the
                    // account save below fails.
                    SaveBatchFileSetting(chkEnableBatchFile.IsChecked == true);

                    bool accountSave = AccountViewModel.UpdateAccount(account);
                    Logger.Log(LogLevel.Info, "account.servers outside: " + account.Servers, this.GetType().Name, "btnSave_Click", 663);
                    // Both saves have run by now. The message and the settings list refresh happen
                    // only when both succeeded, and the account goes to the wrapper only while it
                    // is marked active.
                    if (dialPlanSave & accountSave)
                    {
                        Logger.Log(LogLevel.Info, "Advanced settings saved : " + account.Username, this.GetType().Name, "btnSave_Click", 667);
                        MessageBox.Show("MLC Settings Saved!", GlobalVariables.APPLICATION_NAME, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        ((MainWindow)System.Windows.Application.Current.MainWindow).ucSettings.setList();
                        if (account.IsAccountActive == true)
                        {
                            ((MainWindow)Application.Current.MainWindow).ucSettings.sendCurrentAccountToWrapper(account);
                        }
                    }
                    // Dialer recording controls follow App.ActiveAccount, not the account just
                    // edited. Option 0 or 2 hides the recording border. Option 1 hides the
                    // recording-on image if it is showing and shows the border. Other values
                    // change nothing.
                    if (App.ActiveAccount.IsRecordingFeature == true)
                    {
                        if (App.ActiveAccount.recOptions == 0 || App.ActiveAccount.recOptions == 2)
                        {
                            ((MainWindow)Application.Current.MainWindow).ucDialer.brdrCallRecording.Visibility = System.Windows.Visibility.Hidden;
                        }
                        if (App.ActiveAccount.recOptions == 1)
                        {
                            if(((MainWindow)Application.Current.MainWindow).ucDialer.imgRecordingOn.Visibility == System.Windows.Visibility.Visible)
                            {
                                ((MainWindow)Application.Current.MainWindow).ucDialer.imgRecordingOn.Visibility = System.Windows.Visibility.Hidden;
                            }
                         ((MainWindow)Application.Current.MainWindow).ucDialer.brdrCallRecording.Visibility = System.Windows.Visibility.Visible;
                        }
                    }
                    // The window closes after any confirmed, validated save, whether or not the
                    // saves reported success.
                    Close();
                }
            }

        }
       
        /// <summary>
        /// Applies the flag at once by starting or stopping the app's batch-file monitor.
        /// </summary>
        private void SaveBatchFileSetting(bool isEnabled)
        {
            // Save the setting to configuration
            ZENROVIK.Properties.Settings.Default.BatchFileEnabled = isEnabled;
            ZENROVIK.Properties.Settings.Default.Save();
            ApplyBatchFileSetting(isEnabled);
        }
        private void ApplyBatchFileSetting(bool isEnabled)
        {
            if (isEnabled)
            {
                App.StartMonitoringBatchFile();
            }
            else
            {
                App.StopMonitoringBatchFile();
            }
        }
        /// <summary>
        /// Toggling the box saves and applies the setting immediately, without Save or
        /// confirmation; Save later applies the same value again.
        /// </summary>
        private void chkEnableBatchFile_Checked(object sender, RoutedEventArgs e)
        {
            SaveBatchFileSetting(true);
        }

        private void chkEnableBatchFile_Unchecked(object sender, RoutedEventArgs e)
        {
            SaveBatchFileSetting(false);
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Filters typing into numeric boxes, and setting e.Handled to true cancels the keystroke.
        /// Typed text with a non-digit is always refused. For the named boxes, the typed digits are
        /// appended to the end of the current text, whatever the caret position, and refused when
        /// that value fails IsInRange. Example: JB delay 12 plus 0 gives 120 and is kept; 24 plus 1
        /// gives 241 and is refused. Any other box using this handler gets only the digit filter,
        /// and pasted text does not pass through it.
        /// </summary>
        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            TextBox txtBox = sender as TextBox;
            if (!Utils.ContainsNonDigit(e.Text.Trim()))
            {
                switch (txtBox.Name)
                {
                    case "txtEchoTailLength":
                        if (Utils.IsInRange(Convert.ToInt32((txtEchoTailLength.Text.Trim() + e.Text.Trim())), 0, 1000))
                            e.Handled = false;
                        else
                            e.Handled = true;
                        break;
                    case "txtPlaybackBuffer":
                        if (Utils.IsInRange(Convert.ToInt32((txtPlaybackBuffer.Text.Trim() + e.Text.Trim())), 0, 1000))
                            e.Handled = false;
                        else
                            e.Handled = true;
                        break;
                    case "txtCaptureBuffer":
                        if (Utils.IsInRange(Convert.ToInt32((txtCaptureBuffer.Text.Trim() + e.Text.Trim())), 0, 1000))
                            e.Handled = false;
                        else
                            e.Handled = true;
                        break;
                    case "txtJBDelay":
                        if (Utils.IsInRange(Convert.ToInt32((txtJBDelay.Text.Trim() + e.Text.Trim())), 60, 240))
                            e.Handled = false;
                        else
                            e.Handled = true;
                        break;
                    case "txtJBMaxDelay":
                        if (Utils.IsInRange(Convert.ToInt32((txtJBMaxDelay.Text.Trim() + e.Text.Trim())), 0, 1000))
                            e.Handled = false;
                        else
                            e.Handled = true;
                        break;
                    case "txtLocationSelectionTimeout":
                        // The location box is filtered against 0–1000 here, a wider range than the
                        // 0–60 that save accepts.
                        if (Utils.IsInRange(Convert.ToInt32((txtLocationSelectionTimeout.Text.Trim() + e.Text.Trim())), 0, 1000))
                            e.Handled = false;
                        else
                            e.Handled = true;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Fills the combos with their (key, name) lists, then copies each stored value of the
        /// account into its control. Any exception, such as a stored codec key not found in the
        /// codec list, is logged and leaves the remaining controls unfilled.
        /// </summary>
        public void SetUI(Int32? Id)
        {
            try
            {
                #region Logging

                var list = AccountViewModel.GetLogLevels();
                cmbLogLevel.ItemsSource = list;
                cmbLogLevel.SelectedValuePath = "Key";
                cmbLogLevel.DisplayMemberPath = "Value";
                #endregion
                #region Call Recording
                cmbRecordingOptions.ItemsSource = AccountViewModel.GetOptions();
                cmbRecordingOptions.SelectedValuePath = "Key";
                cmbRecordingOptions.DisplayMemberPath = "Value";
                cmbRecTransport.ItemsSource = AccountViewModel.GetRecTransports();
                cmbRecTransport.SelectedValuePath = "Key";
                cmbRecTransport.DisplayMemberPath = "Value";
                #endregion
                #region SIP Proxy
                // codecs is assigned here, so the drag handlers and btnSave_Click depend on SetUI
                // having run.
                codecs = AccountViewModel.GetCodecs();
                lbCodecs.ItemsSource = codecs;
                lbCodecs.SelectedValuePath = "Key";
                lbCodecs.DisplayMemberPath = "Value";
                #endregion
                #region Communication
                cmbSIPTransport.ItemsSource = AccountViewModel.GetSIPTransports();
                cmbSIPTransport.SelectedValuePath = "Key";
                cmbSIPTransport.DisplayMemberPath = "Value";
                
                #endregion

                Account account = AccountViewModel.GetAccountById(Id);

                if (account != null)
                {
                    #region SIP Proxy
                    // Reorders codecs to the stored key order by moving each stored key to
                    // position i. Example: list 0, 8, 18 with stored 18q0q8 becomes 18, 0, 8.
                    // Single throws if a key matches no codec or several. Codecs missing from the
                    // stored string end up after the listed ones.
                    var codec = account.WiFiCodec.Split('q');
                    var codecVal = account.WiFiCodecValues.Split('q');

                    for (int i = 0; i < codec.Length; i++)
                    {
                        KeyValuePair<int, string> select = codecs.Where(c => c.Key == Convert.ToInt32(codec[i])).Single();
                        codecs.Remove(select);
                        codecs.Insert(i, select);
                    }

                    // Values are matched by position after the reordering, so 1q0q1 with the order
                    // above selects 18 and 8.
                    for (int i = 0; i < codecVal.Length; i++)
                    {
                        if (codecVal[i] == "1")
                        {
                            lbCodecs.SelectedItems.Add(codecs[i]);
                        }
                    }

                    cmbPktInterval.SelectedIndex = (account.RTPPacketization == 20) ? 0 : 1;
                    chkSoftwareAEC.IsChecked = account.IsSoftaec;
                    chkAudioControl.IsChecked = account.IsVolumeControl;
                    txtEchoTailLength.Text = Convert.ToString(account.EchoTailLength);
                    txtPlaybackBuffer.Text = Convert.ToString(account.PlaybackBuffer);
                    txtCaptureBuffer.Text = Convert.ToString(account.CaptureBuffer);
                    txtJBDelay.Text = Convert.ToString(account.jbPrefetchData);
                    txtJBMaxDelay.Text = Convert.ToString(account.jbMaxDelay);
                    cmbSIPTransport.SelectedValue = account.SIPTransport;
                    // DSCP values are shown as lowercase hex, which save parses back with base 16;
                    // for example 46 shows as 2e.
                    txtSipDscp.Text = Convert.ToString(account.SIPTos, 16);
                    txtTurnServer.Text = account.StunServer;
                    txtLocationSelectionTimeout.Text = Convert.ToString(account.LocationSelectionTimeout);
                    chkEmergencyCalling.IsChecked = account.EnableEmergencyCalling;
                    #endregion
                    #region Other Settings
                    chkPortForward.IsChecked = account.PortForward;
                    #endregion
                    #region Notification
                    txtNotificationServer.Text = account.NotificationServer;
                    #endregion
                    #region USN
                    txtUSNDomain.Text = account.USNDomain;
                    txtUSProxy.Text = account.USProxy;
                    #endregion
                    #region Secured Media
                    chkSecuredMedia.IsChecked = account.SecuredMedia;
                    #endregion
                    #region DSCP
                    txtClientSIPPort.Text = Convert.ToString(account.ClientSIPPort);
                    chkEnableTURN.IsChecked = account.EnableICE;
                    chkMultiSession.IsChecked = account.EnableMultiSession;
                    txtRtpDscp.Text = Convert.ToString(account.RTPTos, 16);
                    #endregion
                    #region Logging
                    cmbLogLevel.SelectedValue = account.LogLevel;
                    #endregion
                    #region User Registration
                    // Set again below: the later if/else also checks the Always button when
                    // IsOverride is false.
                    radioOverPrompt.IsChecked = account.IsOverride;
                    txtUser.Text = account.LoginUsername;
                    txtPassword.Password = account.LoginPassword;
                    #endregion
                    #region Access Method Features
                    // Port forwarding and secured media can be changed only for accounts with
                    // remote or secured remote access. The stored check state is shown either way.
                    if (account.IsRemoteAccess == false)
                    {
                        chkPortForward.IsEnabled = false;
                    }
                    else
                    {
                        chkPortForward.IsEnabled = true;
                    }

                    if (account.IsSecuredRemoteAccess == false)
                    {
                        chkSecuredMedia.IsEnabled = false;
                    }
                    else
                    {
                        chkSecuredMedia.IsEnabled = true;
                    }

                    chkEnableDNS.IsChecked = account.IsDNS;

                    txtDNSServer.Text = account.DNSServer;
                    #endregion
                    #region Special Software Features

                    cmbRegisterRoute.SelectedIndex = account.RegisterRoute;

                    txtKeepAliveDurationWiFi.Text = Convert.ToString(account.KeepAliveDurationWiFi);
                    txtKeepAliveDurationCellData.Text = Convert.ToString(account.KeepAliveDurationCellData);
                    #endregion
                    #region Call Recording
                    // Recording fields are filled only when the edited account has the recording
                    // feature, the same test the save handler uses before writing them back.
                    if (account.IsRecordingFeature == true)
                    {
                        txtRecordinUser.Text = account.recUser;
                        txtRecordingServer.Text = account.recServer;
                        txtRecordingProxy.Text = account.recProxy;
                        txtRTPStartPort.Text = Convert.ToString(account.recStartRTPPort);
                        txtSourcePort.Text = Convert.ToString(account.recSourcePort);
                        cmbRecordingOptions.SelectedIndex = account.recOptions;
                        chkRecordingAware.IsChecked = account.recAware;
                        cmbRecordingPktInterval.SelectedIndex = (account.recRTPPacketization == 20) ? 0 : 1;
                        cmbRecTransport.SelectedValue=account.recTransport;
                        chkRecSecuredMedia.IsChecked =account.recSecuredMedia;
                    }
                    #endregion
                    chkSurvivabilityMode.IsChecked = account.IsSurvivabilityMode;
                    if (account.IsOverride)
                    {
                        radioOverPrompt.IsChecked = true;
                    }
                    else
                    {
                        radioOverAlways.IsChecked = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("SET ADVANCE SETTINGS UI", ex, "SetUI", 930);
            }
        }

        /// <summary>
        /// Loads the rule type choices and selects the first. A null or empty list leaves the combo
        /// untouched. ItemsSource is cleared first so the new list rebinds.
        /// </summary>
        private void SetRuleTypeList()
        {
            try
            {
                List<KeyValuePair<int, string>> list = DialPlanRuleViewModel.GetDialPlanRuleType();
                if (list != null && list.Count > 0)
                {
                    cmbRuleType.ItemsSource = null;
                    cmbRuleType.ItemsSource = list;
                    cmbRuleType.SelectedValuePath = "Key";
                    cmbRuleType.DisplayMemberPath = "Value";
                    cmbRuleType.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("SET RULE TYPE LIST", ex, "SetRuleTypeList", 960);
            }
        }

        /// <summary>
        /// Lists every dial plan by name. When an account is set, it shows that account's plan and
        /// loads dp's rules into the working list, creating the list if needed, and selects the
        /// first rule. With no plans at all, or no account, lstDialPlanRules is not created here.
        /// </summary>
        private void SetDialPlanList()
        {
            try
            {
                List<DialPlan> dpList = DialPlanViewModel.GetDialPlanList();
                if (dpList != null && dpList.Count > 0)
                {
                    cmbDialPlan.ItemsSource = null;
                    cmbDialPlan.ItemsSource = dpList;
                    cmbDialPlan.DisplayMemberPath = "DialPlanName";
                    if (currentAccountId > 0 && dp != null)
                    {
                        cmbDialPlan.Text = dp.DialPlanName;
                        if (lstDialPlanRules == null)
                        {
                            lstDialPlanRules = new ObservableCollection<DialPlanRule>();
                        }
                        lstDialPlanRules.Clear();
                        // The working list holds the same rule objects as dp, so editor changes to
                        // a rule's fields also appear in dp's rules before saving.
                        dp.DialPlanRules.ForEach(lstDialPlanRules.Add);
                        lvDialPlanRules.ItemsSource = null;
                        lvDialPlanRules.ItemsSource = lstDialPlanRules;
                        lvDialPlanRules.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("SETTINGS DIAL PLAN LIST", ex, "SetDialPlanList", 1000);
            }
        }

        /// <summary>
        /// Rebuilds the working rule list for the plan selected in cmbDialPlan and rebinds the list
        /// view. Normally the list is cleared first: the account's own plan, matched by trimmed
        /// name, reloads dp's rules, and any other plan loads its own. With IsFromDelete true the
        /// list keeps its edited contents and is refilled from the selected plan only if it has
        /// become empty. Without a valid account id and dp, nothing is loaded.
        /// </summary>
        public void SetCurrentDialPlanRuleList(bool IsFromDelete = false)
        {
            try
            {
                if (cmbDialPlan.SelectedIndex > -1)
                {
                    DialPlan dp1 = cmbDialPlan.SelectedItem as DialPlan;
                    if (dp1 != null)
                    {
                        if (lstDialPlanRules == null)
                        {
                            lstDialPlanRules = new ObservableCollection<DialPlanRule>();
                        }
                        if (!IsFromDelete)
                        {
                            lstDialPlanRules.Clear();
                        }
                        if (currentAccountId > 0 && dp != null)
                        {
                            // Reloading from dp brings back the same rule objects, so field edits
                            // made earlier remain, while added or removed rules return to dp's
                            // membership.
                            if (dp.DialPlanName.Trim() == dp1.DialPlanName.Trim() && !IsFromDelete)
                            {
                                dp.DialPlanRules.ForEach(lstDialPlanRules.Add);
                            }
                            else
                            {
                                // Only an empty list is refilled: after a delete or reset this
                                // keeps the edited list.
                                if (lstDialPlanRules.Count == 0)
                                {
                                    dp1.DialPlanRules.ForEach(lstDialPlanRules.Add);
                                }
                            }
                        }
                        lvDialPlanRules.ItemsSource = null;
                        lvDialPlanRules.ItemsSource = lstDialPlanRules;
                        lvDialPlanRules.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("SET CURRENT DIAL PLAN RULE LIST", ex, "SetCurrentDialPlanRuleList", 1044);
            }
        }

        /// <summary>
        /// Each change of selected plan clears and reloads the working rules, so rules added or
        /// removed but not saved are dropped from the list.
        /// </summary>
        private void cmbDialPlan_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetCurrentDialPlanRuleList();
        }

        /// <summary>
        /// Shows the selected rule in the editor fields; edits flow back through the LostFocus
        /// handlers below. The delete menu item is disabled while index 0 is selected, so the first
        /// rule cannot be deleted.
        /// </summary>
        private void lvDialPlanRules_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
			if (lvDialPlanRules == null) return;
			if (lvDialPlanRules.SelectedIndex == -1) return;
            try
            {
                if (lvDialPlanRules.SelectedIndex == 0)
                {
                    cntxtDelete.IsEnabled = false;
                }
                else
                {
                    cntxtDelete.IsEnabled = true;
                }

                // Only a single newly selected rule fills the editor. Each rebind resets the
                // selection to index 0, which also lands here.
                if (e.AddedItems.Count == 1)
                {
                    DialPlanRule rule = e.AddedItems[0] as DialPlanRule;

                    #region Set Value To Controls
                    txtRuleName.Text = rule.DialPlanRuleName;
                    if (rule.EnableRule == 1)
                    {
                        chkRuleEnabled.IsChecked = true;
                    }
                    else
                    {
                        chkRuleEnabled.IsChecked = false;
                    }
                    txtRulePattern.Text = rule.Pattern;
                    txtRulePrefix.Text = rule.Prefix;
                    cmbRuleType.SelectedValue = rule.Type;
                    #endregion

                    #region Hide Fields - Exception
                    // A rule named Exception shows only its pattern and enabled state; name,
                    // prefix and type are hidden.
                    if (rule.DialPlanRuleName == "Exception")
                    {
                        lblRuleName.Visibility = System.Windows.Visibility.Collapsed;
                        txtRuleName.Visibility = System.Windows.Visibility.Collapsed;
                        lblRulePrefix.Visibility = System.Windows.Visibility.Collapsed;
                        txtRulePrefix.Visibility = System.Windows.Visibility.Collapsed;
                        lblRuleType.Visibility = System.Windows.Visibility.Collapsed;
                        cmbRuleType.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    else
                    {
                        lblRuleName.Visibility = System.Windows.Visibility.Visible;
                        txtRuleName.Visibility = System.Windows.Visibility.Visible;
                        lblRulePrefix.Visibility = System.Windows.Visibility.Visible;
                        txtRulePrefix.Visibility = System.Windows.Visibility.Visible;
                        lblRuleType.Visibility = System.Windows.Visibility.Visible;
                        cmbRuleType.Visibility = System.Windows.Visibility.Visible;
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("DIAL PLAN RULE SELECTION", ex, "lvDialPlanRules_SelectionChanged", 1113);
            }
        }

        /// <summary>
        /// Before the rule dialog opens, the selected plan's rule list is replaced with the working
        /// list, so that plan object holds the current, unsaved rules while the dialog is open. The
        /// local dp is the combo's item and hides the field of the same name.
        /// </summary>
        private void btnAddRule_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cmbDialPlan.SelectedIndex > -1)
                {
                    DialPlan dp = cmbDialPlan.SelectedItem as DialPlan;
                    if (dp != null && currentAccountId.HasValue)
                    {
                        dp.DialPlanRules.Clear();
                        dp.DialPlanRules.AddRange(lstDialPlanRules.ToList());
                        DialPlanRuleWindow dpr = new DialPlanRuleWindow();
                        dpr.ShowInTaskbar = false;
                        dpr.Owner = this;
                        // ShowDialog blocks until the rule dialog closes.
                        dpr.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("OPEN DIAL PLAN RULE WINDOW", ex, "btnAddRule_Click", 1138);
            }
        }

        /// <summary>
        /// Writes the trimmed name into the selected rule when the box loses focus. That rule is
        /// the object in the working list, so btnSave_Click picks up the edit with no further step.
        /// The next four handlers do the same for their fields.
        /// </summary>
        private void txtRuleName_LostFocus(object sender, RoutedEventArgs e)
        {
			if (lvDialPlanRules == null) return;
			if (lvDialPlanRules.SelectedIndex == -1) return;
            DialPlanRule selectedRule = lvDialPlanRules.SelectedItem as DialPlanRule;
            if (selectedRule != null)
            {
                lstDialPlanRules[lstDialPlanRules.IndexOf(selectedRule)].DialPlanRuleName = this.txtRuleName.Text.Trim();
            }
        }

        private void chkRuleEnabled_LostFocus(object sender, RoutedEventArgs e)
        {
			if (lvDialPlanRules == null) return;
			if (lvDialPlanRules.SelectedIndex == -1) return;
            DialPlanRule selectedRule = lvDialPlanRules.SelectedItem as DialPlanRule;
            if (selectedRule != null)
            {
                // Stored as 1 or 0, the form lvDialPlanRules_SelectionChanged reads back.
                lstDialPlanRules[lstDialPlanRules.IndexOf(selectedRule)].EnableRule = (bool)chkRuleEnabled.IsChecked ? 1 : 0;
            }
        }

        private void cmbRuleType_LostFocus(object sender, RoutedEventArgs e)
        {
			if (lvDialPlanRules == null) return;
			if (lvDialPlanRules.SelectedIndex == -1) return;
            DialPlanRule selectedRule = lvDialPlanRules.SelectedItem as DialPlanRule;
            if (selectedRule != null)
            {
                
                // SelectedValue is the rule type key, because SetRuleTypeList sets
                // SelectedValuePath to Key.
                lstDialPlanRules[lstDialPlanRules.IndexOf(selectedRule)].Type = (int)cmbRuleType.SelectedValue;
            }
        }

        private void txtRulePattern_LostFocus(object sender, RoutedEventArgs e)
        {
			if (lvDialPlanRules == null) return;
			if (lvDialPlanRules.SelectedIndex == -1) return;
            DialPlanRule selectedRule = lvDialPlanRules.SelectedItem as DialPlanRule;
            if (selectedRule != null)
            {
                lstDialPlanRules[lstDialPlanRules.IndexOf(selectedRule)].Pattern = this.txtRulePattern.Text.Trim();
            }
        }

        private void txtRulePrefix_LostFocus(object sender, RoutedEventArgs e)
        {
			if (lvDialPlanRules == null) return;
			if (lvDialPlanRules.SelectedIndex == -1) return;
            DialPlanRule selectedRule = lvDialPlanRules.SelectedItem as DialPlanRule;
            if (selectedRule != null)
            {
                lstDialPlanRules[lstDialPlanRules.IndexOf(selectedRule)].Prefix = this.txtRulePrefix.Text.Trim();
            }
        }

        /// <summary>
        /// Restores the selected plan's rules from a fresh GetDialPlanList call, matching names
        /// trimmed and case-insensitively. A fresh list is used because btnAddRule_Click may have
        /// replaced the rules of the combo's plan objects. The rebind passes IsFromDelete true so
        /// the restored list is kept; if the stored plan has no rules, the combo item's rules are
        /// loaded instead. Nothing is saved until Save.
        /// </summary>
        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (MessageBox.Show("Are you sure you want to reset this dial plan?", "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    Logger.Log(LogLevel.Info, "Dial plan reset.", this.GetType().Name, "btnReset_Click", 1231);
                    if (cmbDialPlan.SelectedIndex > -1)
                    {
                        DialPlan dp1 = cmbDialPlan.SelectedItem as DialPlan;
                        if (dp1 != null)
                        {
                            List<DialPlan> dpList = DialPlanViewModel.GetDialPlanList();
                            for (int i = 0; i < dpList.Count; i++)
                            {
                                if (string.Equals(dp1.DialPlanName.Trim(), dpList[i].DialPlanName.Trim(), StringComparison.InvariantCultureIgnoreCase))
                                {
                                    this.lstDialPlanRules.Clear();
                                    dpList[i].DialPlanRules.ForEach(this.lstDialPlanRules.Add);
                                    SetCurrentDialPlanRuleList(true);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("RESET DIAL PLAN RULE", ex, "btnReset_Click", 1257);
            }
        }

        /// <summary>
        /// Removes the selected rule from the working list only; Save persists the removal with
        /// everything else. The rebind keeps the shortened list unless it is now empty, in which
        /// case the selected plan's rules are loaded again.
        /// </summary>
        private void cntxtDelete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
				if (lvDialPlanRules == null) return;
				if (lvDialPlanRules.SelectedIndex == -1) return;
                if (lvDialPlanRules.SelectedItem != null)
                {
                    lstDialPlanRules.Remove(lvDialPlanRules.SelectedItem as DialPlanRule);
                    SetCurrentDialPlanRuleList(true);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("DELETE DIAL PLAN RULE", ex, "cntxtDelete_Click", 1284);
            }
        }

        #region ListBox SwapItem With Drag Drop
        /// <summary>
        /// Moves the dragged codec to the index the target held before the removal. Example: with
        /// A, B, C, D, dropping A on C removes A (leaving B, C, D) and inserts it at 2, giving B,
        /// C, A, D, just after C. Dropping D on B gives A, D, B, C, just before B. btnSave_Click
        /// writes the new order.
        /// </summary>
        private void lbCodecs_Drop(object sender, DragEventArgs e)
        {
            ListBox box = sender as ListBox;
            KeyValuePair<int, string> draggedCodec = (KeyValuePair<int, string>)e.Data.GetData(typeof(KeyValuePair<int, string>));
            object target = GetObjectDataFromPoint(box, e.GetPosition(box));
            // A drop on empty space below the last item hits no item and moves nothing.
            if (target == null)
            {
                return;
            }
            KeyValuePair<int, string> targetCodec = (KeyValuePair<int, string>)target;

            int currentIndex = codecs.IndexOf(targetCodec);

            codecs.Remove(draggedCodec);
            codecs.Insert(currentIndex, draggedCodec);

            this.lbCodecs.SelectedItem = draggedCodec;
        }

        /// <summary>
        /// Starts a move drag with the codec under the pointer on each left press; DoDragDrop
        /// returns only when the drag ends. A press on no item yields null, and the cast of null to
        /// the pair type throws. The catch logs it and no drag starts.
        /// </summary>
        private void lbCodecs_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                ListBox lb = sender as ListBox;
                KeyValuePair<int, string> data = (KeyValuePair<int, string>)GetObjectDataFromPoint(lb, e.GetPosition(lb));
                DragDrop.DoDragDrop(lb, data, DragDropEffects.Move);
            }
            catch (Exception ex)
            {
                Logger.LogException("DRAG CODECS", ex, "lbCodecs_PreviewMouseLeftButtonDown", 1320);
            }
        }

        /// <summary>
        /// Finds the list item under a point. It walks up the visual tree from the hit element
        /// until ItemContainerGenerator maps an element to an item; UnsetValue means the element is
        /// not an item container. Returns null if nothing is hit or the walk reaches the ListBox
        /// itself, as for blank space below the items.
        /// </summary>
        private static object GetObjectDataFromPoint(ListBox source, System.Windows.Point point)
        {
            UIElement element = source.InputHitTest(point) as UIElement;
            if (element != null)
            {
                object data = DependencyProperty.UnsetValue;
                while (data == DependencyProperty.UnsetValue)
                {
                    data = source.ItemContainerGenerator.ItemFromContainer(element);
                    if (data == DependencyProperty.UnsetValue)
                    {
                        element = VisualTreeHelper.GetParent(element) as UIElement;
                    }
                    if (element == source)
                    {
                        return null;
                    }
                }

                if (data != DependencyProperty.UnsetValue)
                {
                    return data;
                }
            }

            return null;
        }
        #endregion

        /// <summary>
        /// Packs every file in the log folder into a new encrypted zip in the local folder, then
        /// opens a mail dialog with the zip attached. The tick count in the file name keeps each
        /// zip unique. With no log files nothing happens and no message is shown.
        /// </summary>
        private void btnSendLog_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string[] logFiles = Directory.GetFiles(GlobalVariables.LOGFOLDERPATH);
                if (logFiles != null && logFiles.Count() > 0)
                {
                    zipFile = GlobalVariables.LOCALFOLDERPATH + "ZENROVIKLOGS" + DateTime.Now.Ticks + ".zip";
                    using (ZipFile zip = new ZipFile())
                    {
						zip.Password = "ZIP_PASSWORD_PLACEHOLDER";
                        zip.Encryption = EncryptionAlgorithm.WinZipAes128;

                        foreach (var file in logFiles)
                        {
                            // The empty directory name puts every file at the root of the archive.
                            zip.AddFile(file, "");
                        }

                        zip.Save(zipFile);
                        // Set before the mail dialog opens, so closing the window deletes the zip
                        // and the logs even if mailing fails or is cancelled.
                        this.isLogSent = true;
                        new MapiMailMessage("Windows MLC v" + Utils.GetPublishedVersion() + " LOGS " + DateTime.Now, "Support Team,<br/><br/>Find attached file for getting details of logs.<br/><br/>Sent from,<br/>MLC BYOD v" + Utils.GetPublishedVersion())
                        {
                            Recipients =
                                {
                                    "support@vendor.example"
                                },
                            Files =
                                {
                                   zipFile
                                }
                        }.ShowDialog();
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.LogException("SEND LOGS", ex, "btnSendLog_Click", 1381);
            }
        }
    }
}
