/*
 * Places a topmost incoming-call window next to the main window, and brings the main window
 * forward when clicked. The constructor puts the window 650 units below the main window's top. It
 * goes 600 units to the right of the main window if there is room on the primary screen, otherwise
 * 600 units to the left.
 */
using ZENROVIK.UserControls;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace ZENROVIK.Views
{
    /// <summary>
    /// Interaction logic for IncomingCall.xaml
    /// </summary>
    public partial class IncomingCall : Window
    {
        public IncomingCall()
        {
            InitializeComponent();
            var popupwindow = Application.Current.Windows.OfType<DialerUC>().LastOrDefault();
            double Screenwidth = SystemParameters.PrimaryScreenWidth;
            double mainWindowLeft = Application.Current.MainWindow.Left;
            double mainWindowWidth = Application.Current.MainWindow.Width;
            // Example: with the main window at left 1000 and width 400, a 400-wide window and a
            // 1920-wide screen, the sum is 1800, so the window goes right; with left at 1200 the
            // sum is 2000 and it goes left.
            if ((Width + mainWindowLeft + mainWindowWidth) > Screenwidth)
            {
                Top = Application.Current.MainWindow.Top + 650;
                Left = Application.Current.MainWindow.Left - 600;
            }
            else
            {
                Top = Application.Current.MainWindow.Top + 650;
                Left = Application.Current.MainWindow.Left + 600;
            }
            Topmost = true;

        }

        /// <summary>
        /// A click restores the main window from minimized, keeps it on top and closes this window.
        /// </summary>
        private void Mouse_Down(object sender, MouseButtonEventArgs e)
        {
            ((MainWindow)Application.Current.MainWindow).Show();
            ((MainWindow)Application.Current.MainWindow).WindowState = WindowState.Normal;
            ((MainWindow)Application.Current.MainWindow).Topmost = true;
            this.Close();
        }


        void Window_Closed(object sender, EventArgs e)
        {
            Close();
        }
    }
}
