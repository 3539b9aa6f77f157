/*
 * Answers an override prompt: each button sends a yes or no event through Utils.SendEventToWrapper
 * and then closes the window. The "always yes" button also clears IsOverride on the active
 * account, saves the account through AccountViewModel.UpdateAccount and refreshes the settings
 * list.
 */
using System.Windows;
using ZENROVIK.Helpers;
using ZENROVIK.UserControls;
using ZENROVIK.ViewModels;

namespace ZENROVIK.Views
{
    /// <summary>
    /// Interaction logic for OverrideWindow.xaml
    /// </summary>
    public partial class OverrideWindow : Window
    {
        public OverrideWindow()
        {
            InitializeComponent();
        }

        private void btnAlwaysYes_Click(object sender, RoutedEventArgs e)
        {
            // Throws if the main window is not a MainWindow.
            SettingsUC settings = ((MainWindow)Application.Current.MainWindow).ucSettings;
            Utils.SendEventToWrapper(BizRTC.PROMPT_OVERRRIDE_YES);
            App.ActiveAccount.IsOverride = false;
            AccountViewModel.UpdateAccount(App.ActiveAccount);
            // The settings list is refreshed after the update so that it shows the saved flag.
            settings.setList();
            this.Close();
        }

        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            Utils.SendEventToWrapper(BizRTC.PROMPT_OVERRRIDE_YES);
            this.Close();
        }


        private void btnNo_Click(object sender, RoutedEventArgs e)
        {
            Utils.SendEventToWrapper(BizRTC.PROMPT_OVERRRIDE_NO);
            this.Close();
        }
    }
}
