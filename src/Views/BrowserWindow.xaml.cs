/*
 * Hosts a Windows Forms WebBrowser, winBrowser, in a WPF window and opens the given address in it.
 * The constructor subscribes to WindowsInterop's security-alert event and to Closing, stores the
 * Uri, and then navigates only when the browser emulation version can be used. Navigation sends
 * the extra headers taken from GlobalVariables. browser_Navigated hooks the page's script errors,
 * and closing disposes the control.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Forms;
using ZENROVIK.Helpers;

namespace ZENROVIK.Views
{
    /// <summary>
    /// Interaction logic for BrowserWindow.xaml
    /// </summary>
    public partial class BrowserWindow : Window
    {
        Uri uri;
        public BrowserWindow(Uri url)
        {
            InitializeComponent();
            WindowsInterop.SecurityAlertDialogWillBeShown += new GenericDelegate<bool, bool>(WindowsInterop_SecurityAlertDialogWillBeShown);
            this.Closing += BrowserWindow_Closing;
            uri = url;
            checkForBrowserEmulationAndNavigate();
        }

        /// <summary>
        /// DISPOSE BROWSER OBJECT TO AVOID MEMORY SPIKE
        /// </summary>
        void BrowserWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A failed dispose is logged and not rethrown, so the window still closes.
            try
            {

                Logger.Log(LogLevel.Debug, "Dispose browser object started", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
                winBrowser.Dispose();
                Logger.Log(LogLevel.Debug, "Dispose browser object end", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
            }
            catch (Exception ex)
            {
                Logger.LogException("Dispose BrowserWindow window", ex, MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Returns false for SSL alerts and true for any other alert.
        /// </summary>
        bool WindowsInterop_SecurityAlertDialogWillBeShown(bool blnIsSSLDialog)
        {
            return !blnIsSSLDialog;
        }

        private void checkForBrowserEmulationAndNavigate()
        {
            // Below major version 11 the window only shows a warning and does not navigate.
            if (IEVersionManager.GetInternetExplorerMajorVersion() < 11)
            {
                System.Windows.MessageBox.Show("Install Internet Explore 11 to connect to UC Client.",
                    "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else if (IEVersionManager.IsBrowserEmulationSet())
            {
                winBrowser.Navigate(uri, "", null, GlobalVariables.HTTPHEADERFORMC550);
            }
            else if (!IEVersionManager.IsBrowserEmulationSet())
            {
                // When no emulation setting is found, version 11 is set first. Navigation happens
                // only if that succeeds; otherwise the failure is logged with the address and an
                // error is shown.
                bool IsbrowserEmulationSet = IEVersionManager.SetBrowserEmulationVersion(BrowserEmulationVersion.Version11);

                if (IsbrowserEmulationSet)
                {
                    winBrowser.Navigate(uri, "", null, GlobalVariables.HTTPHEADERFORMC550);
                }
                else
                {
                    Logger.LogException("FAIL TO SET EMULATION IE VERSION & URI :" + uri, null, MethodBase.GetCurrentMethod().Name);
                    System.Windows.MessageBox.Show("Navigation failure!", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                winBrowser.Navigate(uri, "", null, GlobalVariables.HTTPHEADERFORMC550);
            }
        }

        private void browser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            try
            {
                Logger.Log(LogLevel.Info, "web browser control navigated to :: " + e.Url.ToString(), this.GetType().Name, MethodBase.GetCurrentMethod().Name);
                // Runs on every navigation together with a new Error handler, because the handler
                // is attached to the window of the current document.
                winBrowser.ScriptErrorsSuppressed = true;
                ((WebBrowser)sender).Document.Window.Error += new HtmlElementErrorEventHandler(Window_Error);
            }
            catch (Exception ex)
            {
                Logger.LogException("url navigation", ex, MethodBase.GetCurrentMethod().Name);
            }
        }

        void Window_Error(object sender, HtmlElementErrorEventArgs e)
        {
            // Marking the error handled keeps the browser from reporting the script error itself.
            e.Handled = true;
        }
    }
}
