/*
 * Shows a fixed 911 location warning and closes when the user presses Okay, logging the press
 * first.
 */
using ZENROVIK.Helpers;
using System.Windows;
using System.Windows.Controls;

namespace ZENROVIK.Views
{
    /// <summary>
    /// Interaction logic for Warning911.xaml
    /// </summary>
    public partial class Warning911 : Window
    {
        public Warning911()
        {
            InitializeComponent();
            // The message is set in code, overriding any text the markup gives WarningMessage.
            WarningMessage.Text = "When the MLC Application is used, your location may not be properly displayed to the emergency responder should you dial 911.  In order for emergency responder to find you, the MLC app must be preconfigured for  the emergency location settings  that match the Contoso switch settings for the user so your location will be identified (i.e. home, office, others).";
        }

        /// <summary>
        /// Logs at Info level before closing, so each acknowledgement of the warning is recorded.
        /// </summary>
        private void btnOkay_Click(object sender, RoutedEventArgs e)
        {
            Logger.Log(LogLevel.Info, "911 Warning Okay button press", GetType().Name, "btnOkay_Click");
            Close();
        }
    }
}
