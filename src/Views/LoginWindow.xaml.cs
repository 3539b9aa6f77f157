using System;
using System.Reflection;
using System.Windows;
using bizRTCWrapper;
using ZENROVIK.Helpers;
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
