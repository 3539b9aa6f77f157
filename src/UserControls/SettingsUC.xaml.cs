/*
 * Backs a WPF settings panel for SIP accounts. It lists the stored accounts, loads the selected
 * one into the form and writes edits back through AccountViewModel, and it runs the ringtone and
 * dial-plan combo boxes. setList rebuilds the ringtone items and the account list and then selects
 * the active account's row; that selection raises lvAccounts_SelectionChanged, which fills the
 * form. btnSave_Click and cntxtSetDefault_Click save changes and, for the active account, call
 * sendCurrentAccountToWrapper. That method copies the account into the shared
 * App.currentActiveAccount via setCurrentActiveAccount and then sends activation events. The
 * ringtone combo layout shared by these methods is: index 0 is "+ Add new", then the built-in
 * tones, then a disabled header, then one entry per uploaded file.
 */
using ZENROVIK.Helpers;
using ZENROVIK.Models;
using ZENROVIK.Properties;
using ZENROVIK.ViewModels;
using ZENROVIK.Views;
using Ionic.Zip;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

using System.Windows.Media.Imaging;
using Microsoft.Win32;
using bizRTCWrapper;
using Path = System.IO.Path;
using System.IO;
using NAudio.CoreAudioApi;

namespace ZENROVIK.UserControls
{
    /// <summary>
    /// Interaction logic for SettingsUC.xaml
    /// </summary>
    public partial class SettingsUC : UserControl
    {
        DialerUC dialer;
        /// <summary>
        /// Three-state status of the active account's row: true is online, false is offline and
        /// null is inactive. UpdateItemStatus and UpdateItemStatusToInActive set it.
        /// ItemContainerGenerator_StatusChanged reads it to redraw the row after the list
        /// regenerates, so a status set while the rows do not exist is still drawn later.
        /// </summary>
        private System.Nullable<bool> accountStatus = false;
        public static Account ActiveAccount;
        public static AccountSetting_Wrapper currentActiveAccount;

        /// <summary>
        /// Font used only by cmbRingTones_DrawItem, size 10, regular style.
        /// </summary>
        System.Drawing.Font myFont = new System.Drawing.Font("Aerial", 10, System.Drawing.FontStyle.Regular);
        /// <summary>
        /// Held true while code assigns cmbRingTones.SelectedIndex during an account switch. This
        /// stops cmbRingTones_SelectionChanged from treating a landing on index 0 as a request to
        /// add a file.
        /// </summary>
        bool ringtoneCodeTriggered = false;
        /// <summary>
        /// Used only by sendCurrentAccountToWrapper, for the first-run and trial-expiry checks
        /// against GlobalVariables.APPREGPATH.
        /// </summary>
        SecureTrialManger scr;
        /// <summary>
        /// Order matters here. The XAML controls must exist before the handlers are hooked and
        /// before setList and SetDialPlanList fill them. The StatusChanged hook lets the status dot
        /// be redrawn each time setList rebinds the list.
        /// </summary>
        public SettingsUC()
        {
            InitializeComponent();
            Loaded += SettingsUC_Loaded;
            lvAccounts.ItemContainerGenerator.StatusChanged += ItemContainerGenerator_StatusChanged;
            scr = new SecureTrialManger();
            // Hooked before setList so that the indices setList assigns reach this handler. The
            // handler ignores them because ringToneComboClicked is still false at that point.
            cmbRingTones.SelectionChanged += cmbRingTones_SelectionChanged;
            // setList reads App.ActiveAccount.AccountId, so App.ActiveAccount must be set before
            // the first instance is built. Otherwise the lookup throws inside setList's try, it is
            // logged, and the list is left without a selected row.
            setList();
            // Selects the first plan when plans exist; with none, the combo stays empty.
            SetDialPlanList();
        }
        /// <summary>
        /// The single shared instance handed out by getInstance.
        /// </summary>
        static SettingsUC mSettingsUC;
        /// <summary>
        /// Creates the control lazily on the first call and returns the same object after that.
        /// There is no locking, and the constructor builds WPF controls, so the first call must
        /// come from the UI thread.
        /// </summary>
        public static SettingsUC getInstance()
        {
            if (mSettingsUC == null)
            {
                mSettingsUC = new SettingsUC();
            }
            return mSettingsUC;
        }

        /// <summary>
        /// Loaded can fire each time the control re-enters the visual tree. Each time, it copies
        /// the selected account's output, input and ringing devices into GlobalVariables. With no
        /// list or no selected row, the globals keep their values.
        /// </summary>
        private void SettingsUC_Loaded(object sender, RoutedEventArgs e)
        {

            if (lvAccounts == null)
            {
                return;
            }

            if (lvAccounts.SelectedItem == null)
            {
                return;
            }

            Account account = lvAccounts.SelectedItem as Account;
            GlobalVariables.ODevice = account.AudioDevice;
            GlobalVariables.IDevice = account.InputAudioDevice;
            GlobalVariables.RDevice = account.RINGING_DEVICE;
        }

        /// <summary>
        /// Redraws the status dot and label of the active account's row once the list has built its
        /// row containers. The generator reports several statuses, and only ContainersGenerated is
        /// acted on. The row is found by matching App.ActiveAccount.AccountId. Single throws when
        /// no account or more than one account matches, and the empty catch then leaves the row as
        /// the template drew it.
        /// </summary>
        private void ItemContainerGenerator_StatusChanged(object sender, EventArgs e)
        {
            try
            {
                if (lvAccounts.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated)
                {
                    List<Account> accounts = lvAccounts.ItemsSource as List<Account>;
                    ListViewItem lvi =
                        (ListViewItem)lvAccounts.ItemContainerGenerator.
                                      ContainerFromIndex(
                                      accounts.IndexOf(accounts.Where(c => c.AccountId == App.ActiveAccount.AccountId).Single()));


                    // The template parts are looked up by name against the first ContentPresenter
                    // inside the row. FindName needs the presenter the template was applied to,
                    // not the ListViewItem itself.
                    ContentPresenter myContentPresenter = FindVisualChild<ContentPresenter>(lvi);
                    DataTemplate myDataTemplate = myContentPresenter.ContentTemplate;
                    Image imgStatus = (Image)myDataTemplate.FindName("imgStatus", myContentPresenter);
                    TextBlock lblStatus = (TextBlock)myDataTemplate.FindName("lblStatus", myContentPresenter);
                    // The nullable comparisons pick exactly one branch. A true status is online,
                    // false is offline, and a null status fails the first two tests and is drawn
                    // as inactive.
                    if (accountStatus == true)
                    {
                        lblStatus.Text = BizRTC.STATUS_ONLINE;
                        imgStatus.Source = new BitmapImage(new Uri("pack://application:,,,/Images/green_dot.png"));
                    }
                    else if (accountStatus == false)
                    {
                        lblStatus.Text = BizRTC.STATUS_OFFLINE;
                        imgStatus.Source = new BitmapImage(new Uri("pack://application:,,,/Images/grey_dot.png"));
                    }
                    else if (accountStatus == null)
                    {
                        lblStatus.Text = BizRTC.STATUS_INACTIVE;
                        imgStatus.Source = new BitmapImage(new Uri("pack://application:,,,/Images/inactive.png"));
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Saves the form into the selected account. The steps run in order: stop any preview,
        /// refuse during a call, ask for confirmation, validate the server, copy the fields, fill
        /// the values the form lacks, normalise the ringtone, validate the proxy, write the
        /// account, then store the dial plan. The success message needs both the account write and
        /// the dial-plan step to succeed.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // A ringtone preview started from the combo would otherwise keep playing under the
            // dialogs below.
            if (WavFileManager.isPlaying())
            {
                WavFileManager.stopWavFile();
            }
            bool isUpdated = false;
            // Any entry in App.GUILines blocks the save, before the confirmation dialog is shown.
            if (App.GUILines.Count > 0)
            {

                System.Windows.MessageBox.Show("Can not change account setting while in call", "Alert", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            try
            {
                if (System.Windows.MessageBox.Show("Are you sure you want to save settings?", "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {

                    // The server is checked before the selected account is touched, so a rejected
                    // server leaves the list object unchanged.
                    if (Utils.IsValidServername(txtServer.Text.Trim()) == false)
                    {
                        System.Windows.MessageBox.Show("Invalid Server.");
                        txtServer.Focus();
                        return;
                    }

                    if (lvAccounts == null)
                    {
                        return;
                    }

                    if (lvAccounts.SelectedItem == null)
                    {
                        return;
                    }

                    // The object in the list itself is edited. Values assigned from here on stay
                    // on it even when the proxy check below returns before UpdateAccount runs,
                    // until setList reloads the list from the database.
                    Account account = lvAccounts.SelectedItem as Account;
                    account.AccountName = txtAccountName.Text.Trim();
                    account.Username = txtUsername.Text.Trim();
                    account.AuthName = txtAuthname.Text.Trim();
                    // Trimming also strips leading and trailing spaces from the password and the
                    // UC password.
                    account.Password = txtPassword.Password.Trim();
                    account.Server = txtServer.Text.Trim();
                    account.Proxy = txtProxy.Text.Trim();
                    account.DisplayName = txtDisplayname.Text.Trim();
                    account.UCServer = txtUCServer.Text.Trim();
                    // Comparing to true maps an unchecked or indeterminate checkbox to false.
                    account.IsUCServer = (chkUCServerEnable.IsChecked == true);
                    account.UCUsername = txtUCUsername.Text.Trim();
                    account.UCPassword = txtUCPassword.Password.Trim();
                    // The form has no USN or transport fields: the active account takes them from
                    // the engine's live configuration, other accounts keep their own stored values.
                    if (account.IsAccountActive)
                    {
                        account.USNDomain = App.currentActiveAccount.chClientSipDomain;
                        account.USProxy = App.currentActiveAccount.chuSProxy;
                        account.USNDeploymentType = Convert.ToInt32(App.currentActiveAccount.iUSNDeploymentType);
                        account.SIPTransport = Convert.ToInt32(App.currentActiveAccount.sipTransport);
                    }
                    // The active account takes its audio devices from the engine configuration.
                    // Other accounts keep the devices stored for them, which AudioSettingPopup
                    // writes straight to the database.
                    if (account.IsAccountActive)
                    {
                        account.RINGING_DEVICE = App.currentActiveAccount.mAudioDevice;
                        account.AudioDevice = App.currentActiveAccount.mOutputAudioDevice;
                        account.InputAudioDevice = App.currentActiveAccount.mInputAudioDevice;
                    }
                    else
                    {
                        Account storedAccount = AccountViewModel.GetAccountById(account.AccountId);
                        account.RINGING_DEVICE = storedAccount.RINGING_DEVICE;
                        account.AudioDevice = storedAccount.AudioDevice;
                        account.InputAudioDevice = storedAccount.InputAudioDevice;
                    }

                    account.IsUCServer = (chkUCServerEnable.IsChecked == true);

                    // Index 0 ("+ Add new") and the default index are both saved as the built-in
                    // "default" tone, and the combo is moved to the default entry. Any other index
                    // was already written onto this account by cmbRingTones_SelectionChanged when
                    // the user picked it, so those values are only logged here.
                    if (cmbRingTones != null && cmbRingTones.SelectedIndex > -1)
                    {
                        if (cmbRingTones.SelectedIndex == 0 || cmbRingTones.SelectedIndex == BizRTC.DEFAULT_RINGTONE_INDEX)
                        {
                            account.RingTone = "default";
                            account.RingtonePath = BizRTC.BIZRTC_TONES + "ringtone.wav";
                            // This assignment raises cmbRingTones_SelectionChanged. The handler
                            // ignores it unless a mouse-down on the combo has set
                            // ringToneComboClicked since the last change.
                            cmbRingTones.SelectedIndex = BizRTC.DEFAULT_RINGTONE_INDEX;
                        }
                        else
                        {
                            Logger.Log(LogLevel.Info, "account.RingtoneIndex :: " + account.RingtoneIndex, "");
                            Logger.Log(LogLevel.Info, "account.RingtonePath :: " + account.RingtonePath, "");
                            Logger.Log(LogLevel.Info, "account.RingTone :: " + account.RingTone, "");
                        }
                    }

                    account.IsProxy = (chkProxyEnabled.IsChecked == true);

                    // An enabled proxy always unlocks its text box, even for an account whose
                    // fields were locked by IsRegistredOnce.
                    if (account.IsProxy)
                    {
                        txtProxy.IsEnabled = true;
                    }

                    // The proxy is checked only when the proxy checkbox is ticked, so a malformed
                    // address in a disabled proxy is saved as typed.
                    if (account.IsProxy && Utils.IsValidServername(txtProxy.Text.Trim()) == false)
                    {
                        System.Windows.MessageBox.Show("Invalid Proxy.");
                        txtProxy.Focus();
                        return;
                    }


                    // The result is kept and combined with isUpdated at the end. A failed write is
                    // reported only through the final message.
                    bool accountUpdated = AccountViewModel.UpdateAccount(account);

                    // isUpdated becomes true only inside this block. With no plan selected, or
                    // when AddDialPlan returns 0 or less, the save ends in the "Invalid
                    // configurations!" message even if UpdateAccount succeeded.
                    if (cmbDialPlan.SelectedIndex > -1)
                    {
                        DialPlan dial = cmbDialPlan.SelectedItem as DialPlan;
                        if (dial != null)
                        {
                            // AccountId.Value throws on an account without an id; the outer catch
                            // logs it and no message is shown.
                            dial.AccountId = account.AccountId.Value;
                            int dialPlanId = DialPlanViewModel.AddDialPlan(dial);
                            if (dialPlanId > 0)
                            {
                                dial.DialPlanID = dialPlanId;
                                // Rules are added only when the selected plan index differs from
                                // the one stored on the account, and a failed insert of them
                                // shows the error.
                                isUpdated = true;
                                if (dial.DialPlanRules != null && dial.DialPlanRules.Count > 0
                                    && account.DialPlan != cmbDialPlan.SelectedIndex)
                                {
                                    isUpdated = DialPlanRuleViewModel.AddDialPlanRule(dial.DialPlanRules, dialPlanId);
                                }
                                // The account stores the combo index, not the plan id, and the
                                // rule check above compares against that stored index on the next
                                // save.
                                account.DialPlan = cmbDialPlan.SelectedIndex;
                                // A second write persists the new DialPlan index. Its result does
                                // not affect the message below.
                                AccountViewModel.UpdateAccount(account);
                            }
                        }
                    }


                    if (accountUpdated && isUpdated)
                    {
                        Logger.Log(LogLevel.Info, "Profile Settings saved.", GetType().Name);
                        System.Windows.MessageBox.Show("MLC Settings Saved!", GlobalVariables.APPLICATION_NAME, MessageBoxButton.OK, MessageBoxImage.Information);
                        // setList reloads every account and reselects the active account's row, so
                        // after editing another account the selection moves back to the active
                        // one.
                        setList();
                        if (account.IsAccountActive)//check active account
                        {
                            Logger.Log(LogLevel.Info, "Account sent to wrapper.", GetType().Name);
                            // App.ActiveAccount is passed here, not the list object edited above,
                            // and its fields are copied into the engine configuration.
                            sendCurrentAccountToWrapper(App.ActiveAccount);
                        }
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Invalid configurations!", GlobalVariables.APPLICATION_NAME, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception in the save path is logged and swallowed, with no message to the
                // user.
                Logger.LogException("SAVE ACCOUNT", ex);
            }
        }

        /// <summary>
        /// Opens AccountWindow modally, owned by the main window. The account list is not reloaded
        /// here after the window closes.
        /// </summary>
        private void imgAdd_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                AccountWindow accountWindow = new AccountWindow();
                accountWindow.ShowInTaskbar = false;
                accountWindow.Owner = System.Windows.Application.Current.MainWindow;
                accountWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                Logger.LogException("OPEN ADD ACCOUNT", ex);
            }
        }

        /// <summary>
        /// Opens PasswordWindow for the selected account under the same in-call guard as saving.
        /// With no selection it returns silently.
        /// </summary>
        private void btnAdvSettings_Click(object sender, RoutedEventArgs e)
        {
            if (App.GUILines.Count > 0)
            {

                System.Windows.MessageBox.Show("Can not change account setting while in call", "Alert", MessageBoxButton.OK);
                return;
            }
            try
            {
                if (lvAccounts == null)
                {
                    return;
                }

                if (lvAccounts.SelectedIndex == -1)
                {
                    return;
                }

                if (lvAccounts.SelectedItem != null)
                {
                    PasswordWindow passwordWindow = new PasswordWindow((lvAccounts.SelectedItem as Account).AccountId);
                    passwordWindow.ShowInTaskbar = false;
                    passwordWindow.Owner = System.Windows.Application.Current.MainWindow;
                    passwordWindow.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("OPEN ADVANCED PASSWORD", ex);
            }
        }

        /// <summary>
        /// Fills the form from the newly selected account. Both branches do the same work and
        /// differ only in which entry of AddedItems they read. An event that only removes items,
        /// with none added, leaves the form as it was.
        /// </summary>
        private void lvAccounts_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (lvAccounts == null)
            {
                return;
            }

            if (lvAccounts.SelectedIndex == -1)
            {
                return;
            }

            try
            {
                // With more than one added item, the account is picked from AddedItems by the
                // list's current SelectedIndex.
                if (e.AddedItems.Count > 1)
                {
                    Account account = e.AddedItems[lvAccounts.SelectedIndex] as Account;
                    // Survivability visibility is set first, so the server and proxy controls are
                    // shown or hidden before their values change.
                    servivabilityMode(account);
                    txtAccountName.Text = account.AccountName;
                    txtUsername.Text = account.Username;
                    txtAuthname.Text = account.AuthName;
                    txtDisplayname.Text = account.DisplayName;
                    txtPassword.Password = account.Password;
                    txtServer.Text = account.Server;
                    chkProxyEnabled.IsChecked = account.IsProxy;
                    txtProxy.Text = account.Proxy;
                    txtUCServer.Text = account.UCServer;
                    chkUCServerEnable.IsChecked = account.IsUCServer;
                    txtUCUsername.Text = account.UCUsername;
                    txtUCPassword.Password = account.UCPassword;
                    // The combo shows the account's stored tone as setList does: a null or
                    // "default" ringtone, or index 1, is the Default entry. The flag is held true
                    // around this assignment so that landing on index 0 is not taken as a request
                    // to add a file.
                    ringtoneCodeTriggered = true;
                    cmbRingTones.SelectedIndex = (account.RingTone == null) || (account.RingTone == "default") || (BizRTC.DEFAULT_RINGTONE_INDEX == account.RingtoneIndex) ? BizRTC.DEFAULT_RINGTONE_INDEX : account.RingtoneIndex;
                    ringtoneCodeTriggered = false;
                    // An account registered once keeps its username, server and proxy locked.
                    // Otherwise the proxy box follows the account's proxy flag, and the other
                    // three are unlocked.
                    if (account.IsRegistredOnce == 1)
                    {
                        txtProxy.IsEnabled = false;
                        txtUsername.IsEnabled = false;
                        txtServer.IsEnabled = false;
                        chkProxyEnabled.IsEnabled = false;
                    }
                    else
                    {
                        if (account.IsProxy)
                        {
                            txtProxy.IsEnabled = true;
                        }
                        else
                        {
                            txtProxy.IsEnabled = false;
                        }
                        txtUsername.IsEnabled = true;
                        txtServer.IsEnabled = true;
                        chkProxyEnabled.IsEnabled = true;
                    }

                    // An account with no stored dial plan leaves the combo showing whatever plan
                    // name it last had.
                    if (account.AccountId.HasValue)
                    {
                        DialPlan dialPlan = DialPlanViewModel.GetDialPlan(account.AccountId.Value);
                        if (dialPlan != null)
                        {
                            cmbDialPlan.Text = dialPlan.DialPlanName;
                        }
                    }

                }
                else if (e.AddedItems.Count == 1) // AutoSelect Caused by Deleting an account
                {
                    Account account = e.AddedItems[0] as Account;
                    // Same filling and locking as the branch above, reading the single added
                    // account.
                    servivabilityMode(account);
                    txtPassword.Password = account.Password;
                    txtAccountName.Text = account.AccountName;
                    txtUsername.Text = account.Username;
                    txtAuthname.Text = account.AuthName;
                    txtDisplayname.Text = account.DisplayName;
                    txtServer.Text = account.Server;
                    chkProxyEnabled.IsChecked = account.IsProxy;
                    txtProxy.Text = account.Proxy;
                    txtUCServer.Text = account.UCServer;
                    chkUCServerEnable.IsChecked = account.IsUCServer;
                    txtUCUsername.Text = account.UCUsername;
                    txtUCPassword.Password = account.UCPassword;
                    // The flag is held around the assignment for the same reason as in the branch
                    // above.
                    ringtoneCodeTriggered = true;
                    cmbRingTones.SelectedIndex = (account.RingTone == null) || (account.RingTone == "default") || (BizRTC.DEFAULT_RINGTONE_INDEX == account.RingtoneIndex) ? BizRTC.DEFAULT_RINGTONE_INDEX : account.RingtoneIndex;
                    ringtoneCodeTriggered = false;
                    if (account.IsRegistredOnce == 1)
                    {
                        txtProxy.IsEnabled = false;
                        txtUsername.IsEnabled = false;
                        txtServer.IsEnabled = false;
                        chkProxyEnabled.IsEnabled = false;
                    }
                    else
                    {
                        if (account.IsProxy)
                        {
                            txtProxy.IsEnabled = true;
                        }
                        else
                        {
                            txtProxy.IsEnabled = false;
                        }
                        txtUsername.IsEnabled = true;
                        txtServer.IsEnabled = true;
                        chkProxyEnabled.IsEnabled = true;
                    }

                    if (account.AccountId.HasValue)
                    {
                        DialPlan dialPlan = DialPlanViewModel.GetDialPlan(account.AccountId.Value);
                        if (dialPlan != null)
                        {
                            cmbDialPlan.Text = dialPlan.DialPlanName;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("CONTACT SELECTION", ex);
            }
        }
        /// <summary>
        /// Switches the form between normal and survivability layouts. In survivability mode the
        /// server and proxy controls are Hidden, which keeps their layout space, and the
        /// survivability label and image are shown. Otherwise those two are Collapsed and take no
        /// space. Any exception, such as a null account, is swallowed.
        /// </summary>
        public void servivabilityMode(Account account)
        {
            try
            {
                if (account.IsSurvivabilityMode == true)
                {
                    txtServer.Visibility = Visibility.Hidden;
                    chkProxyEnabled.Visibility = Visibility.Hidden;
                    txtProxy.Visibility = Visibility.Hidden;
                    tbProxy.Visibility = Visibility.Hidden;
                    tbSurvivability.Visibility = Visibility.Visible;
                    imgSurvivability.Visibility = Visibility.Visible;
                }
                else
                {
                    txtServer.Visibility = Visibility.Visible;
                    chkProxyEnabled.Visibility = Visibility.Visible;
                    txtProxy.Visibility = Visibility.Visible;
                    tbProxy.Visibility = Visibility.Visible;
                    tbSurvivability.Visibility = Visibility.Collapsed;
                    imgSurvivability.Visibility = Visibility.Collapsed;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Makes the selected account the default one. The lamp and server globals are cleared, the
        /// DSS window is closed and the request flags are set before the in-call check, so these
        /// resets happen even when the method then refuses.
        /// </summary>
        private void cntxtSetDefault_Click(object sender, RoutedEventArgs e)
        {
            GlobalVariables.Redlamp = null;
            GlobalVariables.Otherlamp = null;
            GlobalVariables.currentServer = null;
            if (GlobalVariables.dssVisibility == 1)
            {

                // When dssVisibility is 1, the last DSS window in the application's window list is
                // closed.
                var openedDSS = Application.Current.Windows.OfType<DSS>().LastOrDefault();
                openedDSS.Close();
            }
            GlobalVariables.userManuallySendRequest = true;
            GlobalVariables.setDefault = false;
            if (App.GUILines.Count > 0)
            {

                System.Windows.MessageBox.Show("Can not set as default while in call", "Alert", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            if (lvAccounts == null)
            {
                return;
            }

            if (lvAccounts.SelectedIndex == -1)
            {
                return;
            }
            try
            {
                if (lvAccounts.SelectedItem != null)
                {
                    // The stored login username and password are cleared and saved before the
                    // active check, so choosing the already-active account still wipes them and
                    // then stops.
                    Account account = lvAccounts.SelectedItem as Account;
                    account.LoginUsername = string.Empty;
                    account.LoginPassword = string.Empty;
                    AccountViewModel.UpdateAccount(account);

                    if (account.IsAccountActive)
                        return;

                    // All later steps run only when the database accepts the new default.
                    if (AccountViewModel.SetDefaultAccountById(account.AccountId))
                    {
                        Logger.Log(LogLevel.Info, "Account set as default : " + account.Username, GetType().Name);
                        // The password comes from the text box, which may hold an unsaved edit
                        // instead of the stored value.
                        account.Password = txtPassword.Password;
                        // The list object is the one sent, so it takes the flag the DB now holds.
                        account.IsAccountActive = true;
                        GlobalVariables.currentServer = null;
                        // The engine receives the configuration before the main window and the
                        // list are refreshed.
                        sendCurrentAccountToWrapper(account);
                        //dss window═════
                        (System.Windows.Application.Current.MainWindow as MainWindow).updateUser(0);
                        // setList reselects the row of App.ActiveAccount.
                        setList();

                        // The DSS panel, its icon and its label on the main window's dialer are
                        // hidden when the new default has DSS disabled, and shown otherwise.
                        if (account.MLC_DSS_Enable == false)
                        {

                            DialerUC ucDialer = new DialerUC();

                            StackPanel dss_window = (Application.Current.MainWindow as MainWindow).ucDialer.dss_window;
                            Image imgDss = (Application.Current.MainWindow as MainWindow).ucDialer.imgDss;

                            dss_window.Visibility = System.Windows.Visibility.Hidden;
                            imgDss.Visibility = System.Windows.Visibility.Hidden;
                            (Application.Current.MainWindow as MainWindow).ucDialer.DssLabeling.Visibility = System.Windows.Visibility.Hidden;

                        }
                        else
                        {
                            DialerUC ucDialer = new DialerUC();

                            StackPanel dss_window = (Application.Current.MainWindow as MainWindow).ucDialer.dss_window;
                            Image imgDss = (Application.Current.MainWindow as MainWindow).ucDialer.imgDss;

                            dss_window.Visibility = System.Windows.Visibility.Visible;
                            imgDss.Visibility = System.Windows.Visibility.Visible;
                            (Application.Current.MainWindow as MainWindow).ucDialer.DssLabeling.Visibility = System.Windows.Visibility.Visible;

                        }
                        //═══════════════
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("CALL LOG CONTEXT MENU DELETE", ex);
            }
        }

        /// <summary>
        /// Deletes the selected account unless it is the active one, which is refused with a
        /// message.
        /// </summary>
        private void cntxtDelete_Click(object sender, RoutedEventArgs e)
        {
            if (lvAccounts == null)
            {
                return;
            }

            if (lvAccounts.SelectedIndex == -1)
            {
                return;
            }

            try
            {
                if (lvAccounts.SelectedItem != null)
                {
                    Account account = lvAccounts.SelectedItem as Account;
                    if (account.IsAccountActive)
                    {
                        System.Windows.MessageBox.Show("Can not delete active account.", GlobalVariables.APPLICATION_NAME, MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }
                    AccountViewModel.DeleteAccountById(account.AccountId);
                    Logger.Log(LogLevel.Info, "Account deleted : " + account.Username, GetType().Name);
                    // Moves the selection up one row, so deleting row 3 selects row 2 and row 0
                    // stays at 0. setList then reselects the active account's row whenever that
                    // account is in the list.
                    lvAccounts.SelectedIndex = lvAccounts.SelectedIndex > 0 ? lvAccounts.SelectedIndex - 1 : 0;
                    setList();
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("CALL LOG CONTEXT MENU DELETE", ex);
            }
        }


        /// <summary>
        /// Set by a mouse-down on the ringtone combo and cleared by the next selection change. It
        /// separates user picks from indices assigned in code. If the drop-down closes without a
        /// change, the flag stays true until the next change, whatever its source.
        /// </summary>
        bool ringToneComboClicked = false;
        /// <summary>
        /// Arms the user-pick flag and stops any preview before the drop-down opens.
        /// </summary>
        private void onComboClickPrevoiusMouseDown(object sender, MouseButtonEventArgs e)
        {
            Logger.Log(LogLevel.Info, "=>: ",GetType().Name);
            ringToneComboClicked = true;
            if (WavFileManager.isPlaying())
            {
                WavFileManager.stopWavFile();
            }
            Logger.Log(LogLevel.Info,"<=: ", GetType().Name);
        }

        /// <summary>
        /// Reacts only to selections the user made, as marked by ringToneComboClicked. Index 0
        /// opens a file picker and uploads a WAV file. Any other index writes that tone onto the
        /// selected account in memory and plays it; btnSave_Click later persists it.
        /// </summary>
        private void cmbRingTones_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Logger.Log(LogLevel.Info, "=>: click Event :: " + ringToneComboClicked,GetType().Name);
            // Marking the event handled stops it from bubbling to parent elements.
            e.Handled = true;
            if (ringToneComboClicked)
            {
                // The flag is cleared at once, so the index assignments this handler makes below
                // are not treated as new user picks.
                ringToneComboClicked = false;
                if (cmbRingTones == null)
                {
                    return;
                }
                if (cmbRingTones.SelectedIndex == -1)
                {
                    return;
                }
                Logger.Log(LogLevel.Info, "=>: selected index :: " + cmbRingTones.SelectedIndex, GetType().Name);
                try
                {

                    // Uploaded ringtones live in this folder, the same one countUploadedRingtones
                    // counts.
                    string path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)
                            + "\\ZENROVIK\\Ringtones\\";

                    // "+ Add new" only opens the picker when the change came from the user, not
                    // from an account switch.
                    if (ringtoneCodeTriggered == false && cmbRingTones.SelectedIndex == 0)
                    {
                        var openFileDialog = new OpenFileDialog();
                        openFileDialog.Filter = "Media Files(*.wav)|*.wav";
                        openFileDialog.Multiselect = false;
                        openFileDialog.InitialDirectory = (@"::{20D04FE0-3AEA-1069-A2D8-08002B30309D}");


                        bool? result = openFileDialog.ShowDialog();
                        if (result == true)
                        {
                            // The new file is named after the combo index it will occupy. With 8
                            // built-in tones and no uploads, the index is 0 + 8 + 2 = 10, which
                            // gives Ringtone10.wav. resetRings then lays out "+ Add new" at 0, the
                            // tones at 1 to 8, the header at 9 and the first upload at 10.
                            int uploadedRingtoneCount = countUploadedRingtones();
                            string sourceFileName = openFileDialog.FileName;
                            int customRingtoneIndex = uploadedRingtoneCount + BizRTC.NO_OF_DEFAULT_RINGTONS + 2;
                            string customRingtoneName = @"Ringtone" + (customRingtoneIndex) + ".wav";
                            string dirfilename = path + customRingtoneName;
                            Logger.Log(LogLevel.Info, "Custom ringtone selected" , GetType().Name);

                            // Only the first 30 seconds of the chosen file are copied into the
                            // ringtone folder.
                            TimeSpan start = TimeSpan.FromSeconds(0);
                            TimeSpan duration = TimeSpan.FromSeconds(30);

                            // If trimming fails, nothing is saved and the combo stays on index 0.
                            if (WavFileManager.TrimWavFile(sourceFileName, dirfilename, start, duration) == false)
                            {
                               return;
                            }



                            if (lvAccounts.SelectedItem != null )
                            {
                                Account account = lvAccounts.SelectedItem as Account;
                                account.RingTone = customRingtoneName.Trim() ;
                                account.RingtonePath = dirfilename;
                                account.RingtoneIndex = customRingtoneIndex;

                                
                                // The account is written straight to the database here, unlike
                                // built-in picks, which wait for btnSave_Click.
                                if (AccountViewModel.UpdateAccount(account))
                                {
                                    Logger.Log(LogLevel.Info, "Custom ringtone added : " + account.Username + " @ index :: " + uploadedRingtoneCount, GetType().Name);
                                    WavFileManager.playWavFile(dirfilename);
                                    // resetRings must run before the index is set so that the new
                                    // entry exists. Clearing the items here raises a selection
                                    // change, which is ignored because the flag is already false.
                                    resetRings();
                                    cmbRingTones.SelectedIndex = customRingtoneIndex;
                                }
                            }
                        }
                        else
                        {
                            // Cancelling the picker leaves the combo on "+ Add new".
                            cmbRingTones.SelectedIndex = 0;
                        }
                    }
                    else
                    {
                        // Built-in and uploaded picks only change the account in memory and play a
                        // preview. The selected account must exist.
                        Account account = lvAccounts.SelectedItem as Account;
                        string path1 = "";
                        // Built-in positions map to fixed files through the switch. The label is
                        // "Default" for the first position and "Tone n" for the others.
                        if ((cmbRingTones.SelectedIndex >= 1) && (cmbRingTones.SelectedIndex <= BizRTC.NO_OF_DEFAULT_RINGTONS))
                        {
                            switch (cmbRingTones.SelectedIndex)
                            {
                                case 1:
                                    path1 = BizRTC.BIZRTC_TONES + BizRTC.BIZRTC_TONES_DEFAULT;
                                    account.RingTone = "Default";
                                    account.RingtonePath = path1;
                                    account.RingtoneIndex = cmbRingTones.SelectedIndex;
                                    break;
                                case 2:
                                    path1 = BizRTC.BIZRTC_TONES + BizRTC.BIZRTC_TONES_1;
                                    account.RingTone = "Tone " + 1;
                                    account.RingtonePath = path1;
                                    account.RingtoneIndex = cmbRingTones.SelectedIndex;
                                    break;
                                case 3:
                                    path1 = BizRTC.BIZRTC_TONES + BizRTC.BIZRTC_TONES_2;
                                    account.RingTone = "Tone " + 2;
                                    account.RingtonePath = path1;
                                    account.RingtoneIndex = cmbRingTones.SelectedIndex;
                                    break;
                                case 4:
                                    path1 = BizRTC.BIZRTC_TONES + BizRTC.BIZRTC_TONES_3;
                                    account.RingTone = "Tone " + 3;
                                    account.RingtonePath = path1;
                                    account.RingtoneIndex = cmbRingTones.SelectedIndex;
                                    break;
                                case 5:
                                    path1 = BizRTC.BIZRTC_TONES + BizRTC.BIZRTC_TONES_4;
                                    account.RingTone = "Tone " + 4;
                                    account.RingtonePath = path1;
                                    account.RingtoneIndex = cmbRingTones.SelectedIndex;
                                    break;
                                case 6:
                                    path1 = BizRTC.BIZRTC_TONES + BizRTC.BIZRTC_TONES_5;
                                    account.RingTone = "Tone " + 5;
                                    account.RingtonePath = path1;
                                    account.RingtoneIndex = cmbRingTones.SelectedIndex;
                                    break;
                                case 7:
                                    path1 = BizRTC.BIZRTC_TONES + BizRTC.BIZRTC_TONES_6;
                                    account.RingTone = "Tone" + 6;
                                    account.RingtonePath = path1;
                                    account.RingtoneIndex = cmbRingTones.SelectedIndex;
                                    break;
                                case 8:
                                    path1 = BizRTC.BIZRTC_TONES + BizRTC.BIZRTC_TONES_7;
                                    account.RingTone = "Tone" + 7;
                                    account.RingtonePath = path1;
                                    account.RingtoneIndex = cmbRingTones.SelectedIndex;
                                    break;
                            }
                        }
                        else
                        {
                            // An uploaded entry's combo index is also its file number, matching
                            // the naming used when uploading. For example, index 10 reads
                            // Ringtone10.wav from the upload folder.
                            string pathfile = @"Ringtone" + (cmbRingTones.SelectedIndex) + ".wav";
                            path1 = path + pathfile;
                            account.RingTone = "Ringtone " + cmbRingTones.SelectedIndex;
                            account.RingtonePath = path1;
                            account.RingtoneIndex = cmbRingTones.SelectedIndex;
                        }

                        // The preview keeps playing until the next mouse-down on the combo or a
                        // save stops it.
                        WavFileManager.playWavFile(path1);
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogException("OPEN FILE DIAL LOG AND SEND FILE FOR TRIM", ex);
                }
            }
        }
        /// <summary>
        /// Owner-draw routine with Windows Forms event arguments. Item 1 is drawn in light gray
        /// with no background or focus rectangle. Every other item gets the normal background,
        /// black text and a focus rectangle.
        /// </summary>
        private void cmbRingTones_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            if (e.Index == 1)
            {
                // Draw the text on a colored background
                e.Graphics.DrawString(cmbRingTones.Items[e.Index].ToString(), myFont,
                    System.Drawing.Brushes.LightGray, e.Bounds);
            }
            else
            {
                e.DrawBackground();
                e.Graphics.DrawString(cmbRingTones.Items[e.Index].ToString(), myFont,
                    System.Drawing.Brushes.Black, e.Bounds);
                e.DrawFocusRectangle();
            }
        }

        /// <summary>
        /// Loads every dial plan into the combo and shows each by DialPlanName. On a null or empty
        /// list, the combo keeps its earlier items.
        /// </summary>
        private void SetDialPlanList()
        {
            try
            {
                List<DialPlan> dialPlans = DialPlanViewModel.GetDialPlanList();
                if (dialPlans != null && dialPlans.Count > 0)
                {
                    // Clearing ItemsSource first makes the combo rebind even when the same list
                    // reference comes back.
                    cmbDialPlan.ItemsSource = null;
                    cmbDialPlan.ItemsSource = dialPlans;
                    cmbDialPlan.DisplayMemberPath = "DialPlanName";
                    cmbDialPlan.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("SETTINGS DIAL PLAN LIST", ex);
            }

        }

        /// <summary>
        /// Counts every file in the upload folder, whatever its extension. Directory.GetFiles
        /// throws DirectoryNotFoundException when the folder does not exist, and this method does
        /// not catch it.
        /// </summary>
        public int countUploadedRingtones()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)
                            + "\\ZENROVIK\\Ringtones\\";
            return Directory.GetFiles(path).Length;
        }
        /// <summary>
        /// Rebuilds the ringtone items to the layout the selection and upload code expect. Clearing
        /// the items drops the current selection, so callers set the index afterwards.
        /// </summary>
        public void resetRings()
        {
            Logger.Log(LogLevel.Info, "==>", GetType().Name);
            cmbRingTones.Items.Clear();
            ComboBoxItem item0 = new ComboBoxItem();
            item0.Content = "+ Add new";
            item0.Background = System.Windows.Media.Brushes.LightBlue;
            cmbRingTones.Items.Add(item0);

            // Built-in entries fill indices 1 to NO_OF_DEFAULT_RINGTONS. The default position is
            // labelled "Default", and the others "Tone" plus their index minus one. With the
            // default at 1, index 2 reads "Tone 1", the label the selection switch gives it.
            int no = BizRTC.NO_OF_DEFAULT_RINGTONS;

            for (int i = 1; i <= no; i++)
            {
                ComboBoxItem item = new ComboBoxItem();
                item.FontStyle = FontStyles.Italic;
                if (i == BizRTC.DEFAULT_RINGTONE_INDEX)
                {
                    item.Content = " Default";
                }
                else
                {
                    int j = i - 1;

                    item.Content = " Tone " + j;
                }
                cmbRingTones.Items.Add(item);
            }

            no = countUploadedRingtones();
            // The header and the upload entries appear only when at least one file exists. The
            // header is disabled so it cannot be picked, and each upload is added as a plain
            // string numbered from 1.
            if (no > 0)
            {
                ComboBoxItem itemuploaded = new ComboBoxItem();
                itemuploaded.Content = "Uploaded Ringtones";
                itemuploaded.IsEnabled = false;
                cmbRingTones.Items.Add(itemuploaded);


                no = countUploadedRingtones();
                for (int i = 1; i <= no; i++)
                {
                    cmbRingTones.Items.Add(" Ringtone " + (i));
                }
            }
            Logger.Log(LogLevel.Info, "<==", GetType().Name);
        }
        /// <summary>
        /// Reloads the ringtone items and all accounts, then selects the active account. When the
        /// active account is found, selecting its row raises lvAccounts_SelectionChanged, which
        /// fills the form, and the method returns early. Otherwise the form is filled here from the
        /// previously selected index, or 0. Exceptions are logged and swallowed.
        /// </summary>
        public void setList()
        {
            Logger.Log(LogLevel.Info, "=>", GetType().Name);
            try
            {
                resetRings();
                List<Account> lstAccounts = AccountViewModel.GetAllAccounts();
                if (lstAccounts != null && lstAccounts.Count > 0)
                {
                    // The current selection is remembered before the rebind, because setting
                    // ItemsSource clears it.
                    int accountIndex = 0;
                    if (lvAccounts != null)
                    {
                        if (lvAccounts.SelectedIndex > -1)
                        {
                            accountIndex = lvAccounts.SelectedIndex;
                        }
                    }
                    // Resetting ItemsSource regenerates the rows, which raises
                    // ItemContainerGenerator_StatusChanged and redraws the status dot.
                    lvAccounts.ItemsSource = null;
                    lvAccounts.ItemsSource = lstAccounts;

                    int j = 0;
                    // When no account matches App.ActiveAccount, the loop ends with j equal to the
                    // list count, which selects the fallback branch.
                    for (j = 0; j < lstAccounts.Count(); j++)
                    {
                        if (lstAccounts[j].AccountId == App.ActiveAccount.AccountId)
                        {
                            break;
                        }
                    }
                    Logger.Log(LogLevel.Info, "=> j :: " + j + " lstAccounts.Count :: " + lstAccounts.Count, GetType().Name);
                    if (j < lstAccounts.Count)
                    {
                        accountIndex = j;
                        lvAccounts.SelectedIndex = accountIndex;

                        // A null or "default" tone, or the default index, shows the Default entry.
                        // Any other stored index is used as it stands. For example, an upload
                        // saved with index 10 selects Ringtone10.wav's entry.
                        cmbRingTones.SelectedIndex = (((lstAccounts[accountIndex].RingTone == null) ||
                            (lstAccounts[accountIndex].RingTone == "default")) ||
                            (BizRTC.DEFAULT_RINGTONE_INDEX == lstAccounts[accountIndex].RingtoneIndex)) ? BizRTC.DEFAULT_RINGTONE_INDEX : lstAccounts[accountIndex].RingtoneIndex;
                        Logger.Log(LogLevel.Info, "<< cmbRingTones.SelectedIndex  from DB ::" + cmbRingTones.SelectedIndex, GetType().Name);
                        return;
                    }
                    else
                    {
                        // A null or empty account name is shown as "Unnamed Account".
                        txtAccountName.Text = (lstAccounts[accountIndex].AccountName == null || lstAccounts[accountIndex].AccountName == string.Empty) ? "Unnamed Account" : lstAccounts[accountIndex].AccountName;
                        txtUsername.Text = lstAccounts[accountIndex].Username;
                        txtAuthname.Text = lstAccounts[accountIndex].AuthName;
                        txtPassword.Password = lstAccounts[accountIndex].Password;
                        txtServer.Text = lstAccounts[accountIndex].Server;
                        txtProxy.Text = lstAccounts[accountIndex].Proxy;
                        txtDisplayname.Text = lstAccounts[accountIndex].DisplayName;
                        txtUCServer.Text = lstAccounts[accountIndex].UCServer;
                        txtUCUsername.Text = lstAccounts[accountIndex].UCUsername;
                        txtUCPassword.Password = lstAccounts[accountIndex].UCPassword;
                        cmbRingTones.SelectedIndex = (((lstAccounts[accountIndex].RingTone == null) ||
                            (lstAccounts[accountIndex].RingTone == "default") ) ||
                            (BizRTC.DEFAULT_RINGTONE_INDEX == lstAccounts[accountIndex].RingtoneIndex)) ? BizRTC.DEFAULT_RINGTONE_INDEX : lstAccounts[accountIndex].RingtoneIndex;

                        chkProxyEnabled.IsChecked = lstAccounts[accountIndex].IsProxy;
                        chkUCServerEnable.IsChecked = lstAccounts[accountIndex].IsUCServer;
                        Logger.Log(LogLevel.Info, "cmbRingTones.SelectedIndex  from DB ::" + cmbRingTones.SelectedIndex, GetType().Name);
                        // In this branch, only the username box is unlocked for an account never
                        // registered. The server, proxy and checkbox keep whatever enabled state
                        // they had.
                        if (lstAccounts[accountIndex].IsRegistredOnce == 1)
                        {
                            txtUsername.IsEnabled = false;
                            txtServer.IsEnabled = false;
                            txtProxy.IsEnabled = false;
                            chkProxyEnabled.IsEnabled = false;
                        }
                        else
                        {
                            txtUsername.IsEnabled = true;
                        }

                        // The dial-plan combo shows the account's plan by name when one is stored.
                        if (lstAccounts[accountIndex].AccountId != null)
                        {
                            DialPlan dialPlan = DialPlanViewModel.GetDialPlan((int)lstAccounts[accountIndex].AccountId);
                            if (dialPlan != null)
                            {
                                cmbDialPlan.Text = dialPlan.DialPlanName;
                            }
                        }

                        lvAccounts.SelectedIndex = accountIndex;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("SETTINGS LIST", ex);
            }
            Logger.Log(LogLevel.Info, "<=", GetType().Name);
        }
        /// <summary>
        /// Records the online or offline status and redraws the active account's row when its
        /// containers exist. When they do not, only the field changes, and
        /// ItemContainerGenerator_StatusChanged draws it later. Any exception is swallowed.
        /// </summary>
        public void UpdateItemStatus(bool Status)
        {
            try
            {
                // A bool argument is never null, so accountStatus ends up equal to Status.
                if (Status == true)
                    accountStatus = true;
                else if (Status == false)
                    accountStatus = false;

                if (lvAccounts.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated)
                {
                    List<Account> accounts = lvAccounts.ItemsSource as List<Account>;
                    LicenseManager lmgr = new LicenseManager(true);
                    ListViewItem lvi =
                        (ListViewItem)lvAccounts.ItemContainerGenerator.
                                      ContainerFromIndex(
                                      accounts.IndexOf(accounts.Where(c => c.AccountId == App.ActiveAccount.AccountId).Single()));

                    ContentPresenter myContentPresenter = FindVisualChild<ContentPresenter>(lvi);
                    DataTemplate myDataTemplate = myContentPresenter.ContentTemplate;
                    Image imgStatus = (Image)myDataTemplate.FindName("imgStatus", myContentPresenter);
                    TextBlock lblStatus = (TextBlock)myDataTemplate.FindName("lblStatus", myContentPresenter);
                    if (accountStatus == true)
                    {
                        lblStatus.Text = BizRTC.STATUS_ONLINE;
                        imgStatus.Source = new BitmapImage(new Uri("pack://application:,,,/Images/green_dot.png"));
                        // A USN POST request is sent each time an online status is drawn, not only
                        // on the first one.
                        lmgr.sendUSNPostRequest();
                        
                    }

                    else if (accountStatus == false)
                    {
                        lblStatus.Text = BizRTC.STATUS_OFFLINE;
                        imgStatus.Source = new BitmapImage(new Uri("pack://application:,,,/Images/grey_dot.png"));
                    }

                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Marks the active account's row inactive. The field is set before the generator check, so
        /// a later regeneration also draws the inactive state.
        /// </summary>
        public void UpdateItemStatusToInActive()
        {
            try
            {
                accountStatus = null;
                if (lvAccounts.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated)
                {
                    List<Account> accounts = lvAccounts.ItemsSource as List<Account>;
                    ListViewItem lvi =
                        (ListViewItem)lvAccounts.ItemContainerGenerator.
                                      ContainerFromIndex(
                                      accounts.IndexOf(accounts.Where(c => c.AccountId == App.ActiveAccount.AccountId).Single()));


                    ContentPresenter myContentPresenter = FindVisualChild<ContentPresenter>(lvi);
                    DataTemplate myDataTemplate = myContentPresenter.ContentTemplate;
                    Image imgStatus = (Image)myDataTemplate.FindName("imgStatus", myContentPresenter);
                    TextBlock lblStatus = (TextBlock)myDataTemplate.FindName("lblStatus", myContentPresenter);

                    lblStatus.Text = BizRTC.STATUS_INACTIVE;
                    imgStatus.Source = new BitmapImage(new Uri("pack://application:,,,/Images/inactive.png"));

                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Depth-first, pre-order search that returns the first descendant of the requested type,
        /// or null when none exists. Recursion goes as deep as the visual tree.
        /// </summary>
        private childItem FindVisualChild<childItem>(DependencyObject obj)
                where childItem : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);

                if (child != null && child is childItem)
                    return (childItem)child;

                else
                {
                    childItem childOfChild = FindVisualChild<childItem>(child);
                    if (childOfChild != null)
                        return childOfChild;
                }
            }

            return null;
        }
        /// <summary>
        /// Copies an account into the shared engine configuration App.currentActiveAccount, mixing
        /// account values, application settings and fixed values. Fields this method does not set
        /// keep their earlier values, and btnSave_Click reads back the audio devices, USN values
        /// and transport from them.
        /// </summary>
        public void setCurrentActiveAccount(Account account)
        {
            App.currentActiveAccount.chAccountname = account.AccountName;
            App.currentActiveAccount.chUsername = account.Username;
            App.currentActiveAccount.chAuthname = account.AuthName;
            App.currentActiveAccount.chDisplayname = account.DisplayName;
            App.currentActiveAccount.chPassword = account.Password;
            App.currentActiveAccount.chServer = account.Server;
            App.currentActiveAccount.chProxy = account.Proxy;
            App.currentActiveAccount.bProxy = account.IsProxy;
            // Mic and speaker volumes come from the application settings, not from the account.
            App.currentActiveAccount.micVolume = Settings.Default.MicVol;
            App.currentActiveAccount.speakerVolume = Settings.Default.SpeakerVol;
            App.currentActiveAccount.isVolumeControl = account.IsVolumeControl;
            App.currentActiveAccount.ringtone = 0;
            // The built-in ringtone file is used when the path reads "Default" or the index is the
            // default one. Otherwise the account's own path is sent.
            if(account.RingtonePath== "Default" || BizRTC.DEFAULT_RINGTONE_INDEX == account.RingtoneIndex)
                App.currentActiveAccount.mRingtonePath = BizRTC.BIZRTC_TONES + "ringtone.wav";
            else
                App.currentActiveAccount.mRingtonePath = account.RingtonePath;

            App.currentActiveAccount.chMacAddress = Utils.GetUniuqeID();
            // The local port set here is replaced further down by the account's ClientSIPPort.
            App.currentActiveAccount.iRegisterExp = 3600;
            App.currentActiveAccount.iSiplocalport = BizRTC.DEFAULT_LOCALPORT;
            // Without secured remote access, a stored transport of 2 is sent as 0 and other values
            // pass unchanged. With secured remote access, the stored value is always sent.
            if (account.IsSecuredRemoteAccess == false)
            {
                if (account.SIPTransport == 2)
                {
                    App.currentActiveAccount.sipTransport = 0;
                }
                else
                {
                    App.currentActiveAccount.sipTransport = account.SIPTransport;
                }
            }
            else
            {
                App.currentActiveAccount.sipTransport = account.SIPTransport;
            }
            App.currentActiveAccount.connnectivityMode = 2;
            App.currentActiveAccount.dtmftype = (DTMFTYPE)0;
            App.currentActiveAccount.wifikeepalivetime = account.KeepAliveDurationWiFi;
            App.currentActiveAccount.cellkeepaliveTime = account.KeepAliveDurationCellData;

            App.currentActiveAccount.bWiFiDisconnectionAlert = false;
            App.currentActiveAccount.bICE = false;
            App.currentActiveAccount.chLoginUser = account.LoginUsername;
            App.currentActiveAccount.chLoginPassword = account.LoginPassword;
            App.currentActiveAccount.ipTime = account.RTPPacketization;
            App.currentActiveAccount.mAEC = account.IsSoftaec;

            App.currentActiveAccount.mEchoTailLength = account.EchoTailLength;

            // Zero means unset, so zero delays fall back to the BizRTC defaults. For example,
            // jbMaxDelay 0 sends DEFAULT_JB_MAX_DELAY, while 120 sends 120.
            App.currentActiveAccount.mJBMaxDelay = account.jbMaxDelay == 0 ? BizRTC.DEFAULT_JB_MAX_DELAY : account.jbMaxDelay;
            App.currentActiveAccount.mJBPrefetchDelay = account.jbPrefetchData == 0 ? BizRTC.DEFAULT_JB_PREFETCH_DELAY : account.jbPrefetchData;
            App.currentActiveAccount.mPlayBackBuffer = account.PlaybackBuffer;
            App.currentActiveAccount.mCaptureBuffer = account.CaptureBuffer;
            // No audio device field is assigned in this method. The engine configuration keeps the
            // devices it already holds, and this logs one of them.
            Logger.Log(LogLevel.Debug, "Audio Device Name:" + App.currentActiveAccount.mAudioDevice, "");
            App.currentActiveAccount.chWiFiAudioCodec = AccountViewModel.GetWifiCodecString(account.WiFiCodecValues, account.WiFiCodec);
            App.currentActiveAccount.chCellAudioCodec = "0,1";
            App.currentActiveAccount.iClientmode = (CLIENTMODE)0;
            App.currentActiveAccount.iOStype = 0;
            App.currentActiveAccount.loglevel = account.LogLevel;
            Console.WriteLine("Log Level to wrapper" + account.LogLevel);


            #region Recording feature
            // Recording is on only with the feature flag and a non-empty recording server. The
            // recording fields are copied only then, so a disabled account leaves earlier values
            // in place.
            if (account.IsRecordingFeature == true && account.recServer != null && account.recServer != string.Empty)
            {
                App.currentActiveAccount.IsRecordingFeature = true;
            }
            else
            {
                App.currentActiveAccount.IsRecordingFeature = false;

            }

            Logger.Log(LogLevel.Info, "changes sending to wrapper IsRecordingFeature: %d "
                                    + App.currentActiveAccount.IsRecordingFeature.ToString(), "Account view model");
            if (App.currentActiveAccount.IsRecordingFeature == true)
            {
                App.currentActiveAccount.rec_server = account.recServer;
                App.currentActiveAccount.rec_user = account.recUser;
                App.currentActiveAccount.rec_proxy = account.recProxy;
                App.currentActiveAccount.rec_options = account.recOptions;
                App.currentActiveAccount.rec_aware = account.recAware;
                App.currentActiveAccount.rec_StartRTPPort = account.recStartRTPPort;
                App.currentActiveAccount.rec_SourcePort = account.recSourcePort;
                App.currentActiveAccount.rec_RTPPacketization = account.recRTPPacketization;
                App.currentActiveAccount.rec_Transport = account.recTransport;
                // Secured recording media is copied only for accounts with secured remote access.
                if (account.IsSecuredRemoteAccess == true)
                {
                    App.currentActiveAccount.rec_SecuredMedia = account.recSecuredMedia;
                }
            }
            #endregion

            #region DSS Console
            // DSS is written only when enabled, so a disabled account leaves the previous value in
            // the configuration.
            if (account.MLC_DSS_Enable == true)
            {
                App.currentActiveAccount.mIsDSSConsoleEnable = account.MLC_DSS_Enable;
                Logger.Log(LogLevel.Debug, " CurrentActiveAccount DSS Enable" + account.MLC_DSS_Enable, "");
            }
            #endregion

            // A mute key value of 0 counts as unassigned and sends 16.
            App.currentActiveAccount.iMutePkey = account.MutePKeyValue == 0 ? 16 : account.MutePKeyValue;// if mute pkey value not assigned (0) then default pkey assigned

            // An RTP ToS of 0 sends the BizRTC default. The SIP ToS is sent as stored, zero
            // included.
            App.currentActiveAccount.mRTPToS = account.RTPTos == 0 ? BizRTC.DEFAULT_RTP_TOS : account.RTPTos;
            App.currentActiveAccount.mSIPTos = account.SIPTos;

            App.currentActiveAccount.bEnableTurn = account.EnableICE;
            App.currentActiveAccount.TurnServer = account.StunServer;
            App.currentActiveAccount.TurnUser = account.TurnUser;
            App.currentActiveAccount.TurnPassword = account.TurnPassword;

            App.currentActiveAccount.bPortForward = account.PortForward;
            App.currentActiveAccount.bSecuredMedia = account.SecuredMedia;

            // Multi-proxy is on when either remote access flag is set.
            if (account.IsRemoteAccess || account.IsSecuredRemoteAccess)
            {
                App.currentActiveAccount.bMultiproxy = true;
            }
            else
            {
                App.currentActiveAccount.bMultiproxy = false;
            }
            // USN domain, proxy, subscription port and deployment type are copied when either
            // remote flag is set or a notification server exists. Otherwise they are cleared,
            // which btnSave_Click then reads back into the active account.
            if (account.IsRemoteAccess || account.IsSecuredRemoteAccess || account.NotificationServer != null)
            {
                App.currentActiveAccount.chClientSipDomain = account.USNDomain;
                App.currentActiveAccount.chuSProxy = account.USProxy;
                App.currentActiveAccount.iVoiceServerSubPort = account.VoiceServerSubPort;
                App.currentActiveAccount.iUSNDeploymentType = account.USNDeploymentType;
            }
            else
            {
                App.currentActiveAccount.chClientSipDomain = string.Empty;
                App.currentActiveAccount.chuSProxy = string.Empty;
                App.currentActiveAccount.iVoiceServerSubPort = 0;
                App.currentActiveAccount.iUSNDeploymentType = 0;
            }


            App.currentActiveAccount.chTurnServerOnPrim = account.TurnServerOnPrimIP != string.Empty ? account.TurnServerOnPrimIP : string.Empty;
            App.currentActiveAccount.chTurnServerOffPrim = account.TurnServerOffPrimIP != string.Empty ? account.TurnServerOffPrimIP : string.Empty;

            // Replaces the default local port assigned above.
            App.currentActiveAccount.iSiplocalport = account.ClientSIPPort;
            App.currentActiveAccount.bisActive = account.IsAccountActive;
            App.currentActiveAccount.EnableMultiSession = account.EnableMultiSession;
            App.currentActiveAccount.bEnableDNS = account.IsDNS;
            App.currentActiveAccount.mDNSServer = account.DNSServer;
            App.currentActiveAccount.iRegisterRoute = account.RegisterRoute;
            App.currentActiveAccount.isHideEmergencyButton = account.IsHideEmergencyButton;
            App.currentActiveAccount.bEnableEmergencyCalling = account.EnableEmergencyCalling;
            App.currentActiveAccount.bShareLocation = account.ShareEmergencyLocation;
            App.currentActiveAccount.wifikeepalivetime = account.KeepAliveDurationWiFi;
            App.currentActiveAccount.cellkeepaliveTime = account.KeepAliveDurationCellData;

            Logger.Log(LogLevel.Warning, "account.EmergencyCallList=" + account.EmergencyCallList, "");
            // The list is '$'-separated with a trailing '$', and each entry starts with a prefix
            // before ':'. Only those prefixes are sent, joined by commas. For example,
            // "911:Police$112:EU$" gives "911,112". When the list is empty or emergency calling is
            // off, the earlier value stays.
            if (account.EmergencyCallList != null && (account.EmergencyCallList != string.Empty) && (account.EnableEmergencyCalling))
            {
                string entries = account.EmergencyCallList.Substring(0, account.EmergencyCallList.Length - 1);//removes last $ sign
                string emergencylist = "";
                foreach (var entry in entries.Split('$'))
                {
                    int positionOfPrefix = entry.IndexOf(':');
                    emergencylist = emergencylist + entry.Substring(0, positionOfPrefix) + ",";
                }
                App.currentActiveAccount.chEmergencyList = emergencylist.Substring(0, emergencylist.Length - 1);
                Logger.Log(LogLevel.Warning, "App.currentActiveAccount.chEmergencyList=" + App.currentActiveAccount.chEmergencyList, "");
            }

            //Servivability check
            App.currentActiveAccount.bSurvivability = account.IsSurvivabilityMode;
            // A fresh list on every call, so servers from an earlier account are dropped.
            App.currentActiveAccount.RedundantServer = new List<string>();

            Logger.Log(LogLevel.Debug, "settings IsSurvivabilityMode" + account.IsSurvivabilityMode + "Servers" + account.Servers + "Proxies"+account.Proxies ?? "" ,"setCurrentActiveAccount");

            Logger.Log(LogLevel.Debug, "Proxies"+GlobalVariables.proxy  + "Servers" + GlobalVariables.server , "setCurrentActiveAccount");

            // Servers, Proxies, USNDomains and Transports are parallel comma lists, matched by
            // position and walked by the proxy count. A position becomes
            // "server,proxy,domain,USProxy,transport" only when its server and proxy are both
            // non-empty. For example, Servers "s1,s2" and Proxies "p1," add only the s1 entry.
            if ((account.IsSurvivabilityMode == true) && (account.Proxies != null) && (account.Proxies != String.Empty))
            {
                string[] serverredundant = account.Servers.Split(',');
                string[] proxyredundant = account.Proxies.Split(',');
                Logger.Log(LogLevel.Debug, "RedundantServer", "");

                string[] uconnecturredundant = account.USNDomains.Split(',');
                string[] transportsredundant = account.Transports.Split(',');
                for (int iterator = 0; iterator < proxyredundant.Count(); iterator++)
                {
                    if (serverredundant[iterator] != null && proxyredundant[iterator] != null)
                    {
                        if ((proxyredundant[iterator] != string.Empty) && (serverredundant[iterator] != string.Empty))
                        {
                            App.currentActiveAccount.RedundantServer.Add(serverredundant[iterator] + "," +
                                                                        proxyredundant[iterator] + "," +
                                                                        uconnecturredundant[iterator] + "," +
                                                                        account.USProxy + "," + transportsredundant[iterator]
                                                                        );
                        }
                    }
                }
                Logger.Log(LogLevel.Debug, "servers proxies count : " + App.currentActiveAccount.RedundantServer.Count(), "");
                Console.WriteLine("Servers Proxies count:" + App.currentActiveAccount.RedundantServer.Count());
            }
            // A fresh list here too, so that an account without rules does not keep the rules of
            // an earlier account.
            App.currentActiveAccount.dialRule = new List<string>();
            if (account.AccountId != null)
            {
                List<DialPlanRule> rules = DialPlanRuleViewModel.GetDialPlanRules((int)account.AccountId);
                if (rules != null && rules.Count > 0)
                {
                    List<string> dialrule = new List<string>();
                    string rule = string.Empty;
                    for (int i = 0; i < rules.Count; i++)
                    {
                        // Each rule is sent as its four fields joined by the letter 'S': enable
                        // flag, type, pattern, prefix. With no stored rules, dialRule stays empty.
                        rule = rules[i].EnableRule + "S" + rules[i].Type + "S" + rules[i].Pattern + "S" + rules[i].Prefix;
                        dialrule.Add(rule);
                    }
                    App.currentActiveAccount.dialRule = dialrule;
                }
            }
        }
        /// <summary>
        /// Fills the engine configuration from the account, then decides which activation events to
        /// send. The first-run, activation and site-key checks read App.ActiveAccount and the
        /// settings, not the account passed in. The configuration is filled before any check, so a
        /// run that stops early still leaves it updated.
        /// </summary>
        public void sendCurrentAccountToWrapper(Account account)
        {
            LicenseManager SitkeyObj = new LicenseManager(true);
            setCurrentActiveAccount(account);

            // On the first run, only an alert is shown and no event is sent.
            if (scr.CheckForFirstTime(GlobalVariables.APPREGPATH) == "First")//check first time call
            {
                System.Windows.MessageBox.Show("First time", "Alert", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            if (ZENROVIK.Properties.Settings.Default.IsClientActivated)//client activated
            {
                // An activated client without a site key is deactivated and a trial request is
                // sent. With a site key, the client is deactivated and then activated again.
                if ((App.ActiveAccount.SiteKey == null) || (App.ActiveAccount.SiteKey == string.Empty))  //if activated with sitekey itself then dont send request automatically just pass inside. 
                {
                    Utils.SendEventToWrapper(BizRTC.DEACTIVATE_CLIENT); //deactivate client

                    SitkeyObj.SendTrialRequest("sendCurrentAccountToWrapper");
                }
                else
                {
                    Utils.SendEventToWrapper(BizRTC.DEACTIVATE_CLIENT);
                    Utils.SendEventToWrapper(BizRTC.ACTIVATE_CLIENT);
                }
            }
            else//client deactivated
            {
                // A client that is not activated is deactivated and then activated again while the
                // trial is valid or a site key exists. Otherwise the user is told the trial
                // expired, and only the deactivate event is sent.
                if (scr.CheckForExpiry(GlobalVariables.TRIALPASS, GlobalVariables.APPREGPATH) || (App.ActiveAccount.SiteKey != null && App.ActiveAccount.SiteKey != string.Empty)) //trial not expired
                {
                        Utils.SendEventToWrapper(BizRTC.DEACTIVATE_CLIENT);

                        Utils.SendEventToWrapper(BizRTC.ACTIVATE_CLIENT);
                }
                else//trial has been expired
                {
                    System.Windows.MessageBox.Show("Trial has been expired!", "Alert", MessageBoxButton.OK, MessageBoxImage.Warning);
                    Utils.SendEventToWrapper(BizRTC.DEACTIVATE_CLIENT);
                }


            }
        }


        /// <summary>
        /// The proxy text box follows the checkbox. Locked accounts have the checkbox disabled, so
        /// this only runs for editable ones.
        /// </summary>
        private void chkProxyEnable_Click(object sender, RoutedEventArgs e)
        {
            if (chkProxyEnabled.IsChecked == true)
            {
                txtProxy.IsEnabled = true;
            }
            else
            {
                txtProxy.IsEnabled = false;
            }
        }

        /// <summary>
        /// Opens the audio settings popup modally for the selected account's id. The form is not
        /// reloaded when it closes.
        /// </summary>
        private void btnAudioSettings_Click(object sender, RoutedEventArgs e)
        {
            AudioSettingPopup audioSettingsPopup = new AudioSettingPopup((lvAccounts.SelectedItem as Account).AccountId);
            audioSettingsPopup.ShowInTaskbar = false;
            audioSettingsPopup.Owner = System.Windows.Application.Current.MainWindow;
            audioSettingsPopup.ShowDialog();
        }

        /// <summary>
        /// Opens the survivability window modally for the selected account's id. servivabilityMode
        /// is not rerun afterwards, so any change shows at the next selection change.
        /// </summary>
        private void img_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            SurvivabilityWindow surVivPopup = new SurvivabilityWindow((lvAccounts.SelectedItem as Account).AccountId);

            surVivPopup.ShowInTaskbar = false;
            surVivPopup.Owner = System.Windows.Application.Current.MainWindow;
            surVivPopup.ShowDialog();
        }
    }
}
