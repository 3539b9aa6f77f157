/*
 * Lets the user choose between activating a license, starting a trial or dismissing. The
 * constructor uses SecureTrialManger and the trial state kept under GlobalVariables.APPREGPATH to
 * decide whether the trial button is usable. It also posts a deactivate event once the trial check
 * fails. Each button logs its choice and closes the window. Trial re-checks expiry before
 * requesting a trial and posting the activate event.
 */
using ZENROVIK.Helpers;
using System.Reflection;
using System.Windows;


namespace ZENROVIK.Views
{
    /// <summary>
    /// Interaction logic for LicenseOptions.xaml
    /// </summary>
    public partial class LicenseOptionsWindow : Window
    {
        private LicenseManager licenseManager;
        private SecureTrialManger stm;
        public LicenseOptionsWindow()
        {
            InitializeComponent();
            // Used here only to send the trial request.
            licenseManager = new LicenseManager(false);
            stm = new SecureTrialManger();

            if (stm.CheckForFirstTime(GlobalVariables.APPREGPATH) == "First")
            {
                btnTrial.IsEnabled = true;
            }
            else
            {
                // On any run but the first, a failed expiry check disables Trial and deactivates
                // the client. When the check passes, the button keeps its state from the XAML.
                if(!stm.CheckForExpiry(GlobalVariables.TRIALPASS, GlobalVariables.APPREGPATH))
                {
                    btnTrial.IsEnabled = false;
                    Utils.SendEventToWrapper(BizRTC.DEACTIVATE_CLIENT);
                }
            }
        }

      private void btnActivate_Click(object sender, RoutedEventArgs e)
        {
            Logger.Log(LogLevel.Info, "Activation selected", this.GetType().Name, MethodBase.GetCurrentMethod().Name, 45);
            // The window closes before the main window switches to its activation layout.
            Close();
            (Application.Current.MainWindow as MainWindow).SetActivationLayout();
        }

      private void btnDismiss_Click(object sender, RoutedEventArgs e)
        {
            Logger.Log(LogLevel.Info, "Dismiss selected", this.GetType().Name, MethodBase.GetCurrentMethod().Name, 53);
            Close();
        }

        private void btnTrial_Click(object sender, RoutedEventArgs e)
        {
            Logger.Log(LogLevel.Info, "Trial selected", this.GetType().Name, MethodBase.GetCurrentMethod().Name, 59);

            // Expiry is checked again at click time. The trial request and activate event go out
            // only if it passes, and the window closes either way.
            if (stm.CheckForExpiry(GlobalVariables.TRIALPASS, GlobalVariables.APPREGPATH))
            {
                licenseManager.SendTrialRequest();
                Utils.SendEventToWrapper(BizRTC.ACTIVATE_CLIENT);

            }
            Close();
        }
    }
}
