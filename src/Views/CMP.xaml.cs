/*
 * Edits the management portal address. It starts from the main window's activation field, and on
 * OK writes the raw text back there, stores the trimmed text on App.ActiveAccount and saves that
 * account.
 */
using ZENROVIK.ViewModels;
using System.Windows;

namespace ZENROVIK.Views
{
    /// <summary>
    /// Interaction logic for CMP.xaml
    /// </summary>
    public partial class CMP : Window
    {
        public CMP()
        {
            InitializeComponent();
            txtPortalAddress.Focus();
            txtPortalAddress.Text = (Application.Current.MainWindow as MainWindow).ucActivation.txtManagementPortal.Text;
        }

        private void btnOK_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            (Application.Current.MainWindow as MainWindow).ucActivation.txtManagementPortal.Text = txtPortalAddress.Text;
            App.ActiveAccount.ManagementPortal = txtPortalAddress.Text.Trim();
            AccountViewModel.UpdateAccount(App.ActiveAccount);
            this.Close();
        }
    }
}
