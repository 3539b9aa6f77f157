/*
 * Offers three actions about confirming the emergency location on the server. Confirm opens the
 * server's host over HTTPS in the default browser and closes. Don't Ask turns off the
 * EmergencyLocationConfirmation setting, saves it and calls AppSystemTray on the main window.
 * Dismiss only logs and closes.
 */
using ZENROVIK.Helpers;
using ZENROVIK.Properties;
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ZENROVIK.Views
{
    /// <summary>
    /// Interaction logic for LocationConfirmationSv9100.xaml
    /// </summary>
    public partial class LocationConfirmationSv9100 : Window
    {
        public LocationConfirmationSv9100()
        {
            InitializeComponent();
        }

        private void btnConfirm_Click(object sender, RoutedEventArgs e)
        {
            int colonIndex = -1;
            colonIndex = App.currentActiveAccount.chServer.IndexOf(':');

            String serverHost = "";
            if (colonIndex != -1)
            {
                serverHost = App.currentActiveAccount.chServer.Substring(0, colonIndex);
            }
            else
            {
                serverHost = App.currentActiveAccount.chServer;
            }

            string url = "https://" + serverHost;
            Logger.Log(LogLevel.Warning, ("sv9100 URI ::" + url), this.GetType().Name);
            Process.Start(url);
            Close();
        }

        private void btnDontAsk_Click(object sender, RoutedEventArgs e)
        {
            Settings.Default.EmergencyLocationConfirmation = false;
            Settings.Default.Save();
            ((MainWindow)Application.Current.Windows.Cast<Window>().First()).AppSystemTray();
            Close();
        }

        /// <summary>
        /// Leaves the setting untouched, so the prompt can appear again.
        /// </summary>
        private void btnDismiss_Click(object sender, RoutedEventArgs e)
        {
            Logger.Log(LogLevel.Info, "Dismiss selected", GetType().Name);
            Close();
        }
    }
}
