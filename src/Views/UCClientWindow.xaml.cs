/*
 * Shows a login form for the account's UC server and, once credentials are known, swaps it for an
 * embedded browser that opens the server's login address. The constructor calls
 * checkForUCClientDetails, which navigates at once when the active account already stores both a
 * UC username and password, and otherwise pre-fills the form. Submit_Click either saves the typed
 * credentials and reruns that check, or builds the same kind of address directly from the form.
 * Both paths pick the address shape from BizRTC.serverType_, pass it through ModifyURL and log it
 * through StripQuery, while browser script errors are swallowed and the browser is disposed on
 * closing.
 */
using ZENROVIK.Helpers;
using ZENROVIK.ViewModels;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace ZENROVIK.Views
{
    /// <summary>
    /// Interaction logic for UCClientWindow.xaml
    /// </summary>
    public partial class UCClientWindow : Window
    {
        /// <summary>
        /// Last auto-login address built by checkForUCClientDetails; Submit_Click builds its
        /// address in a local variable instead.
        /// </summary>
        string url = string.Empty;
        /// <summary>
        /// Prefixes that ModifyURL checks case-insensitively; HTTP is also the one prepended when
        /// neither is present.
        /// </summary>
        static string HTTP = "http://";
        static string HTTPS = "https://";
        public UCClientWindow()
        {
            // Controls must exist before checkForUCClientDetails runs, since it writes to the form
            // and the browser; the alert handler and the Closing hook are attached before that
            // call so they are in place if it navigates right away.
            InitializeComponent();
            Logger.Log(LogLevel.Debug, " UCCLIENT WINDOW CONSTRUCTOR.", "UCCLIENTWINDOW", "CONSTRUCTOR");
            WindowsInterop.SecurityAlertDialogWillBeShown += new GenericDelegate<bool, bool>(WindowsInterop_SecurityAlertDialogWillBeShown);
            Closing += UCClientWindow_Closing;
            checkForUCClientDetails();
        }

        /// <summary>
        /// Answers true for every alert, whether or not it is an SSL dialog.
        /// </summary>
        private bool WindowsInterop_SecurityAlertDialogWillBeShown(bool blnIsSSLDialog)
        {
            return true;
        }

        /// <summary>
        /// Disposes the hosted browser as the window closes; a failure is only logged and e.Cancel
        /// is left untouched, so the close still goes ahead.
        /// </summary>
        private void UCClientWindow_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                Logger.Log(LogLevel.Debug, "Dispose browser object started", "UCCLIENTWINDOW", "UCClientWindow_Closing");
                winBrowser.Dispose();
                Logger.Log(LogLevel.Debug, "Dispose browser object end", "UCCLIENTWINDOW", "UCClientWindow_Closing");
            }
            catch (Exception ex)
            {
                Logger.LogException("Clear cash on ucclient window closing", ex);
            }
        }

        /// <summary>
        /// Does nothing without an active account. With Save password checked, the trimmed username
        /// and password are written to the account and checkForUCClientDetails takes over building
        /// the address and navigating. Otherwise only the username is saved and the address is
        /// built here from the form.
        /// </summary>
        private void Submit_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Logger.Log(LogLevel.Debug, "UC CLIENT SUBMIT BUTTON CLICKED.", GetType().Name, "Submit_Click");
                if (App.ActiveAccount != null)
                {
                    if (chkSavePassword.IsChecked == true)
                    {
                        App.ActiveAccount.UCUsername = txtUCUsername.Text.Trim();
                        App.ActiveAccount.UCPassword = txtUCPassword.Password.Trim();
                        AccountViewModel.UpdateAccount(App.ActiveAccount);
                        checkForUCClientDetails();
                    }
                    else
                    {
                        App.ActiveAccount.UCUsername = txtUCUsername.Text.Trim();
                        AccountViewModel.UpdateAccount(App.ActiveAccount);

                        // Navigation needs both fields; a blank username or an empty password
                        // leaves the form showing. The password is hashed exactly as typed here,
                        // while the saved path stores it trimmed.
                        if (txtUCUsername.Text.Trim() != string.Empty && txtUCPassword.Password != string.Empty)
                        {
                            string logonURL = string.Empty;
                            // Same address shapes as checkForUCClientDetails: SV9100 uses an MD5
                            // of the password plus a fixed suffix and ends in #/home, SV9300 and
                            // SV9500 use SHA1Encryption over username and password, and any other
                            // server type opens the bare UC server address.
                            if (BizRTC.serverType_ == BizRTC.SERVER_SV9100)
                            {
                                logonURL = App.ActiveAccount.UCServer + "/UCSuite/iSIPLogin.asp?u=" + txtUCUsername.Text.Trim() + "&p=" + Utils.EncryptToMD5(txtUCPassword.Password + "NECUT880") + "#/home";
                                Logger.Log(LogLevel.Info, "UC Client MD5 Encrypt done", GetType().Name, "Submit_Click");
                            }
                            else if (BizRTC.serverType_ == BizRTC.SERVER_SV9300 || BizRTC.serverType_ == BizRTC.SERVER_SV9500)
                            {
                                logonURL = App.ActiveAccount.UCServer + "/Account/Logon/iSIPLogin.asp?u=" + txtUCUsername.Text.Trim() + "&p=" + SHA1Encryption.GetEncryptedPassword(txtUCUsername.Text, txtUCPassword.Password);
                                Logger.Log(LogLevel.Info, "UC Client SHA Encrypt done", GetType().Name, "Submit_Click");
                            }
                            else
                            {
                                logonURL = App.ActiveAccount.UCServer;
                            }
                            // The form is hidden and the browser host shown before navigating, so
                            // the page loads into a visible host.
                            grdLogin.Visibility = Visibility.Collapsed;
                            winFornHost.Visibility = Visibility.Visible;

                            logonURL = ModifyURL(logonURL);
                            winBrowser.Navigate(logonURL, string.Empty, null, GlobalVariables.HTTPHEADERFORMC550);
                            // StripQuery drops everything from the first '?' on, so the logged
                            // address leaves out the u and p values and the #/home part.
                            Logger.Log(LogLevel.Info, "UC CLIENT NAVIGATED TO URI : " + StripQuery(logonURL), GetType().Name, "Submit_Click");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("SUBMIT UCCLIENT DETAILS", ex);
            }
        }

        /// <summary>
        /// Runs at construction and after a saved submit. Without a UC server it only shows a
        /// configure message. With both a stored UC username and password it navigates at once;
        /// otherwise it pre-fills the form, falling back to the account's main Username when no UC
        /// username is stored, and hides the message.
        /// </summary>
        private void checkForUCClientDetails()
        {
            try
            {
                if (App.ActiveAccount != null)
                {
                    if (string.IsNullOrEmpty(App.ActiveAccount.UCServer))
                    {
                        lblMessage.Text = "Please configure UC Server in account setting";
                        lblMessage.Visibility = Visibility.Visible;
                        Logger.Log(LogLevel.Info, "UC SERVER IS NOT CONFIGURED", "UCCLIENTWINDOW", "checkForUCClientDetails");
                    }
                    else
                    {
                        // Both values stored: build the same server-type-specific login address
                        // that Submit_Click builds, here from the stored values, and keep it in
                        // url.
                        if (string.IsNullOrEmpty(App.ActiveAccount.UCUsername) == false && string.IsNullOrEmpty(App.ActiveAccount.UCPassword) == false)
                        {
                            if (BizRTC.serverType_ == BizRTC.SERVER_SV9100)
                            {
                                url = App.ActiveAccount.UCServer + "/UCSuite/iSIPLogin.asp?u=" + App.ActiveAccount.UCUsername + "&p=" + Utils.EncryptToMD5(App.ActiveAccount.UCPassword + "NECUT880") + "#/home";
                                Logger.Log(LogLevel.Info, "UC Client MD5 Encrypt done", GetType().Name, "checkForUCClientDetails");
                            }
                            else if (BizRTC.serverType_ == BizRTC.SERVER_SV9300 || BizRTC.serverType_ == BizRTC.SERVER_SV9500)
                            {
                                url = App.ActiveAccount.UCServer + "/Account/Logon/iSIPLogin.asp?u=" + App.ActiveAccount.UCUsername + "&p=" + SHA1Encryption.GetEncryptedPassword(App.ActiveAccount.UCUsername, App.ActiveAccount.UCPassword);
                                Logger.Log(LogLevel.Info, "UC Client SHA Encrypt done", GetType().Name, "checkForUCClientDetails");
                            }
                            else
                            {
                                url = App.ActiveAccount.UCServer;
                            }

                            grdLogin.Visibility = Visibility.Collapsed;
                            winFornHost.Visibility = Visibility.Visible;
                            url = ModifyURL(url);
                            winBrowser.Navigate(url, string.Empty, null, GlobalVariables.HTTPHEADERFORMC550);
                            Logger.Log(LogLevel.Info, "UC CLIENT NAVIGATED TO URI : " + StripQuery(url), GetType().Name, "checkForUCClientDetails");
                        }
                        else if (string.IsNullOrEmpty(App.ActiveAccount.UCUsername) == false && string.IsNullOrEmpty(App.ActiveAccount.UCPassword) == true)
                        {
                            txtUCUsername.Text = App.ActiveAccount.UCUsername;
                            txtUCPassword.Password = string.Empty;
                            Logger.Log(LogLevel.Debug, "ACTIVEACCOUNT UC USERNAME NOT BLANK. UC PASSWORD BLANK",GetType().Name,"checkForUCClientDetails");
                        }
                        else if (string.IsNullOrEmpty(App.ActiveAccount.UCUsername) == true && string.IsNullOrEmpty(App.ActiveAccount.UCPassword) == false)
                        {
                            // A stored UC password without a UC username is kept and paired with
                            // the account's main username.
                            txtUCUsername.Text = App.ActiveAccount.Username;
                            txtUCPassword.Password = App.ActiveAccount.UCPassword;
                            Logger.Log(LogLevel.Debug, "ACTIVEACCOUNT UC USERNAME BLANK. UC PASSWORD NOT BLANK.", GetType().Name, "checkForUCClientDetails");
                        }
                        else if (string.IsNullOrEmpty(App.ActiveAccount.UCUsername) == true && string.IsNullOrEmpty(App.ActiveAccount.UCPassword) == true)
                        {
                            txtUCUsername.Text = App.ActiveAccount.Username;
                            txtUCPassword.Password = string.Empty;
                            Logger.Log(LogLevel.Debug, "ACTIVEACCOUNT UC USERNAME BLANK. UC PASSWORD BLANK", GetType().Name, "checkForUCClientDetails");
                        }
                        else
                        {
                            txtUCUsername.Text = txtUCPassword.Password = string.Empty;
                        }
                        lblMessage.Visibility = Visibility.Collapsed;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("CHECK UCCLIENT DETAILS", ex);
            }
        }

        private string ModifyURL(string url)
        {
            try
            {
                if (!string.IsNullOrEmpty(url) && !url.StartsWith(HTTP, StringComparison.OrdinalIgnoreCase) && !url.StartsWith(HTTPS, StringComparison.OrdinalIgnoreCase))
                {
                    url = HTTP + url;
                    Logger.Log(LogLevel.Debug, " Uri did not contain HTTP. Hence added HTTP. Modified URL is :: " + StripQuery(url), "UCClientWindow", "ModifyURL");
                }
            }
            catch (Exception ex)
            {
                url = string.Empty;
                Logger.LogException("Add HTTP if uri does not contain HTTP or HTTPS", ex);
            }
            return url;
        }

        private static string StripQuery(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            int index = value.IndexOf('?');
            return index < 0 ? value : value.Substring(0, index);
        }

        /// <summary>
        /// Fires after each page load; the error handler is attached to the newly loaded document's
        /// window, so it is attached again on every navigation.
        /// </summary>
        private void uc_Navigated(object sender, System.Windows.Forms.WebBrowserNavigatedEventArgs e)
        {
            try
            {
                Logger.Log(LogLevel.Info, "web browser control navigated to :: " + StripQuery(e.Url.ToString()), "UCClientWindow", "uc_Navigated");
                winBrowser.ScriptErrorsSuppressed = true;
                ((System.Windows.Forms.WebBrowser)sender).Document.Window.Error += new HtmlElementErrorEventHandler(Window_Error);
            }
            catch (Exception ex)
            {
                Logger.LogException("url navigation", ex);
            }
        }

        /// <summary>
        /// Marks each script error as handled so no error dialog appears.
        /// </summary>
        void Window_Error(object sender, HtmlElementErrorEventArgs e)
        {
            // Ignore the error and suppress the error dialog box. 
            e.Handled = true;
        }
    }
}
