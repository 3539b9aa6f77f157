/*
 * Guards the advanced settings window with a password that is compared with the
 * AdvancedSettingsPassword application setting. A correct entry closes this window and opens
 * AdvancedSettingsWindow as a modal dialog owned by the main window.
 */
using System;
using System.Reflection;
using System.Windows;
using ZENROVIK.Helpers;

namespace ZENROVIK.Views
{
    /// <summary>
    /// Interaction logic for PasswordWindow.xaml
    /// </summary>
    public partial class PasswordWindow : Window
    {
        /// <summary>
        /// Null is allowed; the value is passed on unchanged to AdvancedSettingsWindow.
        /// </summary>
        int? accountId;
        public PasswordWindow(int? AccountId)
        {
            InitializeComponent();
            txtPassword.Focus();
            accountId = AccountId;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            Logger.Log(LogLevel.Info, " Open Advanced Settings.", GetType().Name, MethodBase.GetCurrentMethod().Name);
            // Empty or whitespace-only input is ignored without any message, and the window stays
            // open.
            if (!string.IsNullOrEmpty(txtPassword.Password.Trim()))
            {
                // Compared untrimmed and case-sensitive, so surrounding spaces make a match fail.
                // The password is the application setting AdvancedSettingsPassword, which the
                // exe's .config can override.
                if (txtPassword.Password.Equals(ZENROVIK.Properties.Settings.Default.AdvancedSettingsPassword))
                {
                    // The window closes before the dialog opens, so the dialog is the only window
                    // left.
                    this.Close();
                    try
                    {
                        AdvancedSettingsWindow window = new AdvancedSettingsWindow(accountId);
                        window.ShowInTaskbar = false;
                        window.Owner = Application.Current.MainWindow;
                        // ShowDialog blocks until the advanced settings window closes. Any
                        // exception from creating or showing it is logged and not rethrown.
                        window.ShowDialog();
                    }
                    catch (Exception ex)
                    {
                        Logger.LogException("OPEN ADVANCED SETTINGS", ex, MethodBase.GetCurrentMethod().Name);
                    }
                }
                else
                {
                    // A wrong password clears the box and puts focus back in it before the alert
                    // appears.
                    txtPassword.Clear();
                    txtPassword.Focus();
                    MessageBox.Show("   Invalid Password   ", "Alert", MessageBoxButton.OK);
                }
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
