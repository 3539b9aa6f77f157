using System;
using System.Reflection;
using System.Text;
using System.Windows;
using bizRTCWrapper;
using ZENROVIK.Helpers;
using ZENROVIK.Models;
using ZENROVIK.ViewModels;

namespace ZENROVIK.Views
{
    public partial class LoginWindow : Window
    {

        UIInfo_Wrapper
              objUIInfo;
        LineData
                  lineData;
        CommunicationEngine
            communicationEngine;
        public LoginWindow()
        {
            InitializeComponent();
            objUIInfo = new UIInfo_Wrapper();
            lineData = new LineData();
            communicationEngine = new CommunicationEngine();
            txtLoginID.Focus();
        }

        /// <summary>
        /// Answers the engine's login prompt with the typed login ID and password, for this
        /// prompt only.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            SendLoginToWrapper();
            Logger.Log(LogLevel.Info, string.Format(" PROMPT USER. OK Button Clicked! Event : {0}", objUIInfo.iEvent), this.GetType().Name, MethodBase.GetCurrentMethod().Name);

            Close();
        }

        /// <summary>
        /// Keeps the login ID and password on the active account, so later accounts handed to the
        /// engine carry them, and then answers the prompt as OK does.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The row is read fresh from the database, so UpdateAccount writes back the stored
                // values of every other column.
                Account account = AccountViewModel.GetAccountById(App.ActiveAccount.AccountId);
                account.LoginUsername = txtLoginID.Text.Trim();
                account.LoginPassword = txtPassword.Password.Trim();
                AccountViewModel.UpdateAccount(account);
                // The account object the engine reads (SettingManager) takes them too, as
                // AudioSettingPopup does for the devices.
                App.currentActiveAccount.chLoginUser = account.LoginUsername;
                App.currentActiveAccount.chLoginPassword = account.LoginPassword;
            }
            catch (Exception ex)
            {
                Logger.LogException("SAVE PROMPT USER LOGIN", ex);
            }
            SendLoginToWrapper();
            Logger.Log(LogLevel.Info, string.Format(" PROMPT USER. Save Button Clicked! Event : {0}", objUIInfo.iEvent), this.GetType().Name, MethodBase.GetCurrentMethod().Name);

            Close();
        }

        /// <summary>
        /// Posts PROMPT_USER_OK with the login ID in LineData.Name and the password in
        /// LineData.Number, as AccountViewModel.UpdateUsernamePassword sends them. The event is
        /// posted while both byte arrays are still pinned, so the pointers are valid for the
        /// whole call. Each string ends with a NUL so the engine reads it as a C string.
        /// </summary>
        private void SendLoginToWrapper()
        {
            byte[] loginId = Encoding.ASCII.GetBytes(txtLoginID.Text.Trim() + "\0");
            byte[] password = Encoding.ASCII.GetBytes(txtPassword.Password.Trim() + "\0");
            objUIInfo.iEvent = BizRTC.PROMPT_USER_OK;
            unsafe
            {
                fixed (byte* namePtr = loginId, numberPtr = password)
                {
                    lineData.Name = (sbyte*)namePtr;
                    lineData.Number = (sbyte*)numberPtr;
                    communicationEngine.PostEventToWrapper(objUIInfo, lineData);
                }
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel tells the wrapper the prompt was dismissed before closing, rather than just
            // closing the window.
            objUIInfo.iEvent = BizRTC.PROMPT_USER_CANCEL;
            communicationEngine.PostEventToWrapper(objUIInfo);
            Logger.Log(LogLevel.Info, string.Format(" PROMPT USER. Cancel Button Clicked! Event : {0}", objUIInfo.iEvent), this.GetType().Name, MethodBase.GetCurrentMethod().Name,  97);

            Close();
        }

        private void txtLoginID_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // OK and Save are enabled only while the login ID has non-whitespace text. Both start
            // disabled in XAML. The password is not checked here.
            if (txtLoginID.Text.Trim().Length > 0)
            {
                btnOk.IsEnabled = true;
                btnSave.IsEnabled = true;
            }
            else
            {
                btnOk.IsEnabled = false;
                btnSave.IsEnabled = false;
            }
        }
    }
}
