using System.Windows;
using System.Windows.Controls;
using ZENROVIK.Properties;

namespace ZENROVIK.Views
{
    /// <summary>
    /// Interaction logic for ProxyCredentialsWindow.xaml
    /// </summary>
    public partial class ProxyCredentialsWindow : Window
    {
        public ProxyCredentialsWindow()
        {
            InitializeComponent();
            // Focus starts in the username box so typing goes there at once.
            txtUsername.Focus();
        }

        /// <summary>
        /// Save is enabled only while the username has a non-whitespace character, so a blank name
        /// cannot be saved.
        /// </summary>
        private void txtUsername_TextChanged(object sender, TextChangedEventArgs e)
        {
            if(txtUsername.Text.Trim().Length > 0)
            {
                btnSave.IsEnabled = true;
            }
            else
            {
                btnSave.IsEnabled = false;
            }
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // The username is saved trimmed, matching the check that enabled Save.
            Settings.Default.ProxyUsername = txtUsername.Text.Trim();
            // The password is stored as typed: spaces at its ends are part of it.
            Settings.Default.ProxyPassword = txtPassword.Password;
            Settings.Default.Save();
            Close();
        }
    }
}
