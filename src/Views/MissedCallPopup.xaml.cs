/*
 * Shows a topmost popup next to the application's main window, 650 units below its top and 600
 * units to its left or right depending on whether the popup would fit on the right within the
 * primary screen width. Clicking the window restores the main window and closes the popup.
 * Clicking the label also switches the main window to the call logs tab before closing. Every
 * handler casts Application.Current.MainWindow with `as MainWindow`, so a main window of any other
 * type gives null and the member access throws.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ZENROVIK.Views
{
    /// <summary>
    /// Interaction logic for MissedCallPopup.xaml
    /// </summary>
    public partial class MissedCallPopup : Window
    {
        public MissedCallPopup()
        {
            InitializeComponent();
            // For example, with the main window at Left 1000 and Width 400 and a popup Width of
            // 600, the sum is 2000; on a 1920-wide screen that is more than 1920, so the popup
            // goes to Left 400.
            double screenWidth = SystemParameters.PrimaryScreenWidth;
            double MainWindowLeft= System.Windows.Application.Current.MainWindow.Left;
            double MainWindowWidth= System.Windows.Application.Current.MainWindow.Width;
            // The XAML sets the Width this check reads; left unset it would be NaN, and any
            // comparison with NaN is false.
            if ((this.Width + MainWindowLeft + MainWindowWidth) >  screenWidth)
            {
                // Top is the same in both branches; only Left changes sides.
                Top = System.Windows.Application.Current.MainWindow.Top + 650;
                Left = System.Windows.Application.Current.MainWindow.Left - 600;
            }
            else
            {
                Top = System.Windows.Application.Current.MainWindow.Top + 650;
                // When the popup fits, for example with main window Left 200, it is placed at Left
                // 800.
                Left = System.Windows.Application.Current.MainWindow.Left + 600;
            }
            // Keeps the popup above other windows, including the main window.
            Topmost = true;
        }
        /// <summary>
        /// Show brings back a hidden main window, WindowState.Normal undoes a minimize, and Topmost
        /// brings it to the front.
        /// </summary>
        private void Mouse_Down(object sender, MouseButtonEventArgs e)
        {
            (System.Windows.Application.Current.MainWindow as MainWindow).Show();
            (System.Windows.Application.Current.MainWindow as MainWindow).WindowState = WindowState.Normal;
            (System.Windows.Application.Current.MainWindow as MainWindow).Topmost = true;
            Close();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Marks Logs as the active tab. The contacts, dialer, activation and settings icons are
        /// set to their inactive images, the contacts, dialer and activation labels turn gray, and
        /// the logs label turns black. The settings label is left unchanged. Each panel's
        /// Children[0] must be an Image and Children[1] a TextBlock, or the `as` cast gives null
        /// and the assignment throws. The call logs control is then made visible and its list
        /// reloaded with SetCallLogList.
        /// </summary>
        private void lblText_MouseDown(object sender, MouseButtonEventArgs e)
        {
            (System.Windows.Application.Current.MainWindow as MainWindow).Show();
            (System.Windows.Application.Current.MainWindow as MainWindow).spMisedCall.Visibility = Visibility.Collapsed;
            (System.Windows.Application.Current.MainWindow as MainWindow).isDialerFocused = false;
            // Removing a handler that was never added to this event does nothing and does not
            // throw.
            KeyUp -= (System.Windows.Application.Current.MainWindow as MainWindow).ucDialer_KeyUp;

            #region " // HIDE DIALER PANEL "
            
            ((((System.Windows.Application.Current.MainWindow as MainWindow).spContacts.Children[0] as System.Windows.Controls.Image)).Source) = new BitmapImage(new Uri("/Images/ic_contacts_Inactive.png", UriKind.Relative));
            ((((System.Windows.Application.Current.MainWindow as MainWindow).spContacts.Children[1] as System.Windows.Controls.TextBlock)).Foreground) = System.Windows.Application.Current.Resources["GrayBrush"] as System.Windows.Media.SolidColorBrush;

            (((System.Windows.Application.Current.MainWindow as MainWindow).spDialer.Children[0] as System.Windows.Controls.Image)).Source = new BitmapImage(new Uri("/Images/dialpadicon_Inactive.png", UriKind.Relative));
            (((System.Windows.Application.Current.MainWindow as MainWindow).spDialer.Children[1] as System.Windows.Controls.TextBlock)).Foreground = System.Windows.Application.Current.Resources["GrayBrush"] as System.Windows.Media.SolidColorBrush;

            (((System.Windows.Application.Current.MainWindow as MainWindow).spLogs.Children[0] as System.Windows.Controls.Image)).Source = new BitmapImage(new Uri("/Images/ic_history.png", UriKind.Relative));
            (((System.Windows.Application.Current.MainWindow as MainWindow).spLogs.Children[1] as System.Windows.Controls.TextBlock)).Foreground = System.Windows.Application.Current.Resources["BlackBrush"] as System.Windows.Media.SolidColorBrush;

            ((((System.Windows.Application.Current.MainWindow as MainWindow).spActivation.Children[0] as System.Windows.Controls.Image)).Source) = new BitmapImage(new Uri("/Images/activation_Inactive.png", UriKind.Relative));
            (((System.Windows.Application.Current.MainWindow as MainWindow).spActivation.Children[1] as System.Windows.Controls.TextBlock)).Foreground = System.Windows.Application.Current.Resources["GrayBrush"] as System.Windows.Media.SolidColorBrush;

            ((((System.Windows.Application.Current.MainWindow as MainWindow).spSettings.Children[0] as System.Windows.Controls.Image)).Source) = new BitmapImage(new Uri("/Images/setting_Inactive.png", UriKind.Relative));

            #endregion

            #region " // HIDE UC UNTIL AND UNLESS THEY CLICK THE TAB "

            (System.Windows.Application.Current.MainWindow as MainWindow).ucDialer.Visibility = Visibility.Hidden;
            (System.Windows.Application.Current.MainWindow as MainWindow).ucSettings.Visibility = Visibility.Hidden;
            (System.Windows.Application.Current.MainWindow as MainWindow).ucCallLogs.Visibility = Visibility.Visible;
            (System.Windows.Application.Current.MainWindow as MainWindow).ucContacts.Visibility = Visibility.Hidden;
            (System.Windows.Application.Current.MainWindow as MainWindow).ucActivation.Visibility = Visibility.Hidden;
            (System.Windows.Application.Current.MainWindow as MainWindow).ucCallLogs.SetCallLogList();
            #endregion
            Close();
        }
    }
}
