/*
 * Runs the status bar user control. It shows whether the account is online, offline or inactive
 * through text and a dot image. It opens the About dialog when the info image is clicked. It turns
 * lamp-status strings into a background color, with a blinking opacity animation for flashing
 * states. Its two recording buttons swap the recording indicators. The one storyboard is kept in a
 * field, so each new lamp update stops the previous animation before starting its own.
 */
using ZENROVIK.Helpers;
using ZENROVIK.Views;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;

namespace ZENROVIK.UserControls
{
    /// <summary>
    /// Interaction logic for StatusBarUC.xaml
    /// </summary>
    public partial class StatusBarUC : UserControl
    {
        /// <summary>
        /// Holds the most recent lamp animation so that the next UpdateFixLampStatus call can stop
        /// it; it stays null until the first non-empty lamp update.
        /// </summary>
        Storyboard statusStoryboard;
        ContactUC contactuc;

        private int CallRecording;
        private int optionalCallRecording = 1;
        /// <summary>
        /// Compared against App.ActiveAccount.recOptions; only the value 2 lets the recording
        /// buttons swap the indicators.
        /// </summary>
        private int InCallRecording = 2;

        public StatusBarUC()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Opens the About window modally, owned by the main window and hidden from the taskbar;
        /// any exception while opening it is logged under "OPEN ABOUT" rather than passed on.
        /// </summary>
        private void imgInfo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                AboutWindow aboutWindow = new AboutWindow();
                aboutWindow.ShowInTaskbar = false;
                aboutWindow.Owner = Application.Current.MainWindow;
                aboutWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                Logger.LogException("OPEN ABOUT", ex);
            }
        }

        /// <summary>
        /// Sets the username label, the status text and the dot image from a single flag. Only the
        /// online branch also calls back into the main window.
        /// </summary>
        public void UpdateStatus(bool Status, string Username = "")
        {
            try
            {
                // A null name becomes a single space, which the Trim below turns into an empty
                // label instead of throwing.
                if (Username == null)
                {
                    Username = " ";
                }
                // Online also calls updateUser(0) on the main window. If the main window is not a
                // MainWindow, the cast throws and the error is logged under "UPDATE STATUS" after
                // the label, text and image have already changed.
                if (Status == true)
                {
                    lblUsername.Text = Username.Trim();
                    lblStatus.Text = BizRTC.STATUS_ONLINE;
                    imgStatus.Source = new BitmapImage(new Uri("pack://application:,,,/Images/green_dot.png", UriKind.Absolute));
                    ((MainWindow)Application.Current.MainWindow).updateUser(0);
                }
                else
                {
                    // The offline branch keeps the given name but shows the grey dot and the
                    // offline text.
                    lblUsername.Text = Username.Trim();
                    lblStatus.Text = BizRTC.STATUS_OFFLINE;
                    imgStatus.Source = new BitmapImage(new Uri("pack://application:,,,/Images/grey_dot.png", UriKind.Absolute));
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("UPDATE STATUS", ex);
            }
        }

        /// <summary>
        /// Clears the username rather than keeping the last one, and shows the inactive text and
        /// image; failures are logged, not thrown.
        /// </summary>
        public void SetInActive()
        {
            try
            {
                lblUsername.Text = "";
                lblStatus.Text = BizRTC.STATUS_INACTIVE;
                imgStatus.Source = new BitmapImage(new Uri("pack://application:,,,/Images/inactive.png", UriKind.Absolute));
            }
            catch (Exception ex)
            {
                Logger.LogException("SET INACTIVE STATUS", ex);
            }
        }

        /// <summary>
        /// Expects "type:state" or "type:state:color", with each part an integer. The state and
        /// server type pick a blink period and a color, and the period then chooses blinking,
        /// steady or off. Example on SV9100: "1:3:2" gives state 3 → period 0.1, color 2 → green
        /// with black text. The background becomes solid green and its opacity fades from 1 to 0
        /// again and again.
        /// </summary>
        public void UpdateFixLampStatus(string FixLampStatus)
        {
            try
            {
                // A null or empty status returns with nothing changed, so any running animation
                // keeps going.
                if (!String.IsNullOrEmpty(FixLampStatus))
                {
                    Logger.Log(LogLevel.Info, "Fix Lamp Status From CORE :: " + FixLampStatus, this.GetType().Name);
                    // Non-numeric parts make Convert.ToInt32 throw, and a string with no colon
                    // makes ColorPattern[1] throw; the catch below passes either one to the
                    // caller.
                    String[] ColorPattern = FixLampStatus.Split(':');
                    Int32 LampType = Convert.ToInt32(ColorPattern[0]);
                    Int32 LampStateSV9 = Convert.ToInt32(ColorPattern[1]);
                    // 8 matches no color case, so a status without a color part falls into the
                    // default color branch on SV9100/SV9300.
                    Int32 LampColorCode = 8;

                    if (ColorPattern.Count() > 2)
                    {
                        LampColorCode = Convert.ToInt32(ColorPattern[2]);
                    }
                    // The period only picks a branch below: 0 means off, 500 means steady, and any
                    // other positive value means blinking.
                    double period = 0;
                    #region StatusBar Background
                    // White is the fallback color when no case sets one, for example an SV9100
                    // state above 0 with color code 8.
                    Color color = (Color)ColorConverter.ConvertFromString("#FFFFFFFF");
                    // On SV9100 and SV9300 the state chooses only the period, and the third part
                    // chooses the color. If the server type matches none of the branches, period
                    // stays 0 and only the text turns white.
                    if (BizRTC.serverType_ == BizRTC.SERVER_SV9100 || BizRTC.serverType_ == BizRTC.SERVER_SV9300)
                    {
                        #region SV9100
                        // States 3, 4 and 6 share a period of 0.1; unknown states are treated as
                        // off.
                        switch (LampStateSV9)
                        {
                            case 0:
                                //Off
                                period = 0;
                                break;
                            case 1:
                                //Fast-On
                                period = 0.5;
                                break;
                            case 2:
                                //Fast-Flicker
                                period = 0.25;
                                break;
                            case 3:
                                //Slow-Flash
                            case 4:
                                //Slow-Flicker
                            case 6:
                                //Single-Flash
                                period = 0.1;
                                break;
                            case 5:
                                //Slow-On
                                period = 0.9;
                                break;
                            case 7:
                                //Steady-On
                                period = 500;
                                break;
                            default:
                                //Off
                                period = 0;
                                break;
                        }

                        // State 0 restores the gradient background and skips the color, because
                        // period 0 leads to the off branch below.
                        if (LampStateSV9 == 0)
                        {
                            grdMain.Background = Application.Current.Resources["WhiteBlackGradientBrush"] as LinearGradientBrush;
                        }
                        else
                        {
                            // Only a non-zero state reaches this color lookup.
                            switch (LampColorCode)
                            {
                                case 0:
                                    //CYAN
                                    color = (Color)ColorConverter.ConvertFromString(BizRTC.COLOR_CYAN);
                                    break;
                                case 1:
                                    //RED
                                    color = (Color)ColorConverter.ConvertFromString(BizRTC.COLOR_RED);
                                    break;
                                case 2:
                                    //GREEN
                                    color = (Color)ColorConverter.ConvertFromString(BizRTC.COLOR_GREEN);
                                    // Green is the only color that also switches the labels to
                                    // black; they return to white only when a later update ends in
                                    // the off branch.
                                    lblStatus.Foreground = Application.Current.Resources["BlackBrush"] as SolidColorBrush;
                                    lblUsername.Foreground = Application.Current.Resources["BlackBrush"] as SolidColorBrush;
                                    break;
                                case 3:
                                    //YELLOW
                                    color = (Color)ColorConverter.ConvertFromString(BizRTC.COLOR_YELLOW);
                                    break;
                                case 4:
                                    //BLUE
                                    color = (Color)ColorConverter.ConvertFromString(BizRTC.COLOR_BLUE);
                                    break;
                                case 5:
                                    //GRAY
                                    color = (Color)ColorConverter.ConvertFromString(BizRTC.COLOR_GRAY);
                                    break;
                                case 6:
                                    //MAGENTA
                                    color = (Color)ColorConverter.ConvertFromString(BizRTC.COLOR_MAGENTA);
                                    break;
                                case 7:
                                    //WHITE
                                    color = (Color)ColorConverter.ConvertFromString(BizRTC.COLOR_WHITE);
                                    break;
                                // The gradient set here is replaced below by a solid brush of the
                                // white fallback, because the state is non-zero and so the period
                                // is positive.
                                default:
                                    grdMain.Background = Application.Current.Resources["WhiteBlackGradientBrush"] as LinearGradientBrush;
                                    break;
                            }
                        }
                        #endregion
                    }
                    else if (BizRTC.serverType_ == BizRTC.SERVER_SV9500)
                    {
                        #region SV9500
                        // On SV9500 the state alone fixes both period and color, and any color
                        // part is ignored. For example, state 9 gives period 0.1 in red.
                        switch (LampStateSV9)
                        {
                            case 0:
                                //OFF
                                period = 0;
                                grdMain.Background = Application.Current.Resources["WhiteBlackGradientBrush"] as LinearGradientBrush;
                                break;
                            case 1:
                                //Steady-red
                                period = 500;
                                color = (Color)ColorConverter.ConvertFromString(BizRTC.COLOR_RED);
                                break;
                            case 2:
                            //2-flash-red
                            case 9:
                            case 11:
                                period = 0.1;
                                color = (Color)ColorConverter.ConvertFromString(BizRTC.COLOR_RED);
                                break;
                            case 3:
                                //Fast-flash-red
                                period = 0.5;
                                color = (Color)ColorConverter.ConvertFromString(BizRTC.COLOR_RED);
                                break;
                            case 4:
                            //2-flash-green
                            case 6:
                            case 13:
                                period = 0.1;
                                color = (Color)ColorConverter.ConvertFromString(BizRTC.COLOR_GREEN);
                                break;
                            case 5:
                                //Fast-flash-green
                                period = 0.5;
                                color = (Color)ColorConverter.ConvertFromString(BizRTC.COLOR_GREEN);
                                break;
                            case 7:
                                //Steady-green
                                period = 500;
                                color = (Color)ColorConverter.ConvertFromString(BizRTC.COLOR_GREEN);
                                break;
                            case 8:
                                //Slow-Flicker-red
                                period = 0.25;
                                color = (Color)ColorConverter.ConvertFromString(BizRTC.COLOR_RED);
                                break;
                            case 10:
                                //Strobe-red
                                period = 0.9;
                                color = (Color)ColorConverter.ConvertFromString(BizRTC.COLOR_RED);
                                break;
                            case 12:
                                //flicker-green
                                period = 0.25;
                                color = (Color)ColorConverter.ConvertFromString(BizRTC.COLOR_GREEN);
                                break;
                            case 14:
                                //Strobe-green
                                period = 0.9;
                                color = (Color)ColorConverter.ConvertFromString(BizRTC.COLOR_GREEN);
                                break;
                            default:
                                grdMain.Background = Application.Current.Resources["WhiteBlackGradientBrush"] as LinearGradientBrush;
                                break;
                        }
                        #endregion
                    }

                    // Stops the previous animation before a new storyboard replaces it in the
                    // field.
                    if (statusStoryboard != null)
                    {
                        statusStoryboard.Stop();
                    }

                    statusStoryboard = new Storyboard();
                    // Blinking: a solid background whose opacity is animated from 1 to 0 in a
                    // loop.
                    if (period > 0 && period != 500)
                    {
                        grdMain.Background = new SolidColorBrush(color);
                        statusStoryboard.RepeatBehavior = RepeatBehavior.Forever;
                        // The cycle is always 0.7 seconds, whatever blink period was chosen above.
                        statusStoryboard.Duration = new Duration(TimeSpan.FromSeconds(0.7));

                        DoubleAnimation opacityAnimation = new DoubleAnimation
                        {
                            From = 1,
                            To = 0,
                            BeginTime = TimeSpan.FromSeconds(0),
                            Duration = statusStoryboard.Duration
                        };

                        Storyboard.SetTarget(opacityAnimation, grdMain);
                        Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath("Opacity"));
                        statusStoryboard.Children.Add(opacityAnimation);
                        statusStoryboard.Begin();
                    }
                    else if (period == 500)
                    {
                        // Steady state: a solid color with no animation.
                        grdMain.Background = new SolidColorBrush(color);
                    }
                    else
                    {
                        // Period 0 (off, unknown state or unknown server type): stop the animation
                        // and reset the labels to white.
                        if (statusStoryboard != null)
                            statusStoryboard.Stop();
                        lblStatus.Foreground = Application.Current.Resources["WhiteBrush"] as SolidColorBrush;
                        lblUsername.Foreground = Application.Current.Resources["WhiteBrush"] as SolidColorBrush;
                    }
                    #endregion
                }
            }
            catch (Exception)
            {
                // Exceptions are re-thrown here, not logged, unlike the other methods in this
                // control.
                throw;
            }
        }


        /// <summary>
        /// Switches the indicators to "off" only when recording options equal InCallRecording and
        /// the recording feature is enabled; otherwise the click does nothing.
        /// </summary>
        private void tbRecording_Click(object sender, RoutedEventArgs e)
        {
            if (App.ActiveAccount.recOptions == InCallRecording && App.ActiveAccount.IsRecordingFeature == true)
            {
                imgRecordingStatusON.Visibility = Visibility.Hidden;
                imgRecordingStatusOFF.Visibility = Visibility.Visible;
                tbRecording.Visibility = Visibility.Hidden;
                tbRecordingOFF.Visibility = Visibility.Visible;
                return;
            }
        }

        /// <summary>
        /// Switches the indicators back to "on" when recording options equal InCallRecording;
        /// unlike the other handler, it does not check IsRecordingFeature.
        /// </summary>
        private void tbRecordingOff_Click(object sender, RoutedEventArgs e)
        {
            if (App.ActiveAccount.recOptions == InCallRecording)
            {
                imgRecordingStatusON.Visibility = Visibility.Visible;
                imgRecordingStatusOFF.Visibility = Visibility.Hidden;
                tbRecording.Visibility = Visibility.Visible;
                tbRecordingOFF.Visibility = Visibility.Hidden;
                return;
            }
        }

        
    }
}
