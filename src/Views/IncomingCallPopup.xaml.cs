/*
 * Positions an incoming-call popup beside the main window and restores the main window on a double
 * click. Placement matches IncomingCall, but the popup sits 630 units below the main window's top
 * and is not set topmost. The double click does not close the popup.
 */
using System.Windows;
using System.Windows.Input;

namespace ZENROVIK.Views
{
    /// <summary>
    /// Interaction logic for IncomingCallPopup.xaml
    /// </summary>
    public partial class IncomingCallPopup : Window
    {
        public IncomingCallPopup()
        {
            InitializeComponent();
            double Screenwidth = SystemParameters.PrimaryScreenWidth;
            double mainWindowLeft = Application.Current.MainWindow.Left;
            double mainWindowWidth = Application.Current.MainWindow.Width;
            // Goes left when this window, placed past the main window's right edge, would run
            // beyond the primary screen's width.
            if ((Width + mainWindowLeft + mainWindowWidth) > Screenwidth)
            {
                Top = Application.Current.MainWindow.Top + 630;
                Left = Application.Current.MainWindow.Left - 600;
            }
            else
            {
                Top = Application.Current.MainWindow.Top + 630;
                Left = Application.Current.MainWindow.Left + 600;
            }
        }

        /// <summary>
        /// Topmost is set before Show and the state change, so the restored main window appears in
        /// front.
        /// </summary>
        private void CallPopUp_DoubleClick(object sender, MouseEventArgs e)
        {
            ((MainWindow)Application.Current.MainWindow).Topmost = true;
            ((MainWindow)Application.Current.MainWindow).Show();
            ((MainWindow)Application.Current.MainWindow).WindowState = WindowState.Normal;
        }
    }
}
