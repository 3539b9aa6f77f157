/*
 * Code-behind for a phone-style dialer control. It turns clicks on fixed keys, soft keys, digit
 * keys and program keys into key-press events posted through CommunicationEngine, and swaps each
 * key's picture between pressed, released and lit states. Inbound calls from the call layer
 * (UpdateFKeys, UpdatePKeys, UpdateCustomKeys, UpdateDisplayLines, updateTime, UpdateDisplayTime)
 * set lamp flags, the program-key list and four LCD labels, and the mouse handlers read those
 * flags to pick the picture to restore. Two one-second timers keep the LCD current: one advances
 * the clock received from the core, the other counts talk time in shared GlobalVariables fields
 * and splices it into a display line. Size changes fade the key area out, rebuild grdWrapper as a
 * two-column or one-column grid, and fade it back in.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using bizRTCWrapper;
using Microsoft.Win32;
using ZENROVIK;
using ZENROVIK.Helpers;
using ZENROVIK.Properties;
using ZENROVIK.Views;

namespace ZENROVIK.UserControls
{
    public partial class DialerUC
    {
        /// <summary>
        /// Assigned nowhere in this class; the LCD text is built from displayString and the
        /// GlobalVariables strings instead.
        /// </summary>
        private int displayStr;
        /// <summary>
        /// Positions in the fKeysLamp array that UpdateFKeys reads. Only these indices (1, 4, 5, 6,
        /// 7, 8 and 10) are acted on, so the array must hold at least 11 entries for MIC to be
        /// reached.
        /// </summary>
        private const int TRANSFER = 1;
        private const int HOLD = 4;
        private const int RECALL = 5;
        private const int FEATURE = 6;
        private const int ANSWER = 7;
        private const int SPEAKER = 8;
        private const int MIC = 10;
        /// <summary>
        /// Upper bound of the UpdateFKeys loop; indices that match none of the constants above fall
        /// through the switch untouched.
        /// </summary>
        private const int NO_OF_FKEY = 15;
        /// <summary>
        /// True while the wide two-column layout is in place. UserControl_SizeChanged checks it so
        /// each layout is built once per crossing of the 695 width, not on every size event.
        /// </summary>
        private bool isResized = false;

        /// <summary>
        /// Lamp states written by UpdateFKeys from the core's lamp values. The mouse-down, mouse-up
        /// and mouse-leave handlers read them to choose between the plain and the lit picture, so a
        /// released key keeps showing its lamp.
        /// </summary>
        private bool isSpeakerOn = false;
        private bool isMicOn = false;
        private bool isFeatureOn = false;
        private bool isTransferOn = false;
        private bool isHoldOn = false;
        private bool isRecallOn = false;
        /// <summary>
        /// Set only by UpdateFKeys for lamp values 0 and 1; while the answer key blinks it keeps
        /// its last value.
        /// </summary>
        private bool isAnswerOn = false;

        /// <summary>
        /// Cleared by t_Elapsed; nothing in this class reads it.
        /// </summary>
        private int counter = 0;
        /// <summary>
        /// Ticks once a second from construction on, so the clock line keeps moving even between
        /// core updates.
        /// </summary>
        DispatcherTimer displayLineTimer;
        /// <summary>
        /// Copied from each UpdateDisplayLines call; gates whether displayLineTimer_Tick rewrites
        /// the clock line.
        /// </summary>
        private bool isDisplayTime = false;

        /// <summary>
        /// Runs at 100 ms to blink the answer key; started only when UpdateFKeys sees an answer
        /// lamp value other than 0 or 1.
        /// </summary>
        DispatcherTimer displayAnswerKey;
        public static DialerUC instance = null;

        /// <summary>
        /// Windows app-command codes, already shifted into the high word of lParam as the
        /// WM_APPCOMMAND message expects. The up and down keys send them to this process's main
        /// window so the system volume changes.
        /// </summary>
        const int APPCOMMAND_VOLUME_MUTE = 0x80000;
        const int APPCOMMAND_VOLUME_UP = 0xA0000;
        const int APPCOMMAND_VOLUME_DOWN = 0x90000;
        const int WM_APPCOMMAND = 0x319;

        // For UC Browser
        private Storyboard UCStoryboard;
        /// <summary>
        /// Plain Win32 SendMessageW; it is called with the main window handle as both target and
        /// sender, and its result is ignored.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern IntPtr SendMessageW(IntPtr hWnd, Int32 Msg, IntPtr wParam, IntPtr lParam);

        private string displayString = string.Empty;
        /// <summary>
        /// Width, in characters, that in-call display lines are padded to with trailing spaces, and
        /// the cap on the padding getPosition builds.
        /// </summary>
        private int maxLen = 28;
        /// <summary>
        /// LCD line (1 to 4) that carries the clock; -1 until UpdateDisplayLines picks one, and
        /// both clock switches ignore values outside 1 to 4.
        /// </summary>
        private int dateTimePos = -1;
        /// <summary>
        /// Custom .NET date format string received from the core and passed to DateTime.ToString
        /// for the clock line.
        /// </summary>
        private string strDtFormatFromCore = string.Empty;
        /// <summary>
        /// WinForms timer on a 1000 ms interval that drives inCallTimer_Tick; UpdateDisplayTime
        /// starts it and stopTimer stops it.
        /// </summary>
        private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Stays DateTime.MinValue until updateTime parses a core time; displayLineTimer_Tick adds
        /// one second to it on every tick.
        /// </summary>
        private DateTime dtSysDtFromCore = DateTime.MinValue;
        private DispatcherTimer inCallTimer = new DispatcherTimer();

        /// <summary>
        /// UserControl constructor
        /// </summary>
        public DialerUC()
        {
            // Must run first so the named XAML elements used below exist.
            InitializeComponent();

            // The clock timer starts at once; with isDisplayTime still false its ticks only
            // advance dtSysDtFromCore.
            displayLineTimer = new DispatcherTimer();
            displayLineTimer.Interval = new TimeSpan(0, 0, 1);
            displayLineTimer.Tick += displayLineTimer_Tick;
            displayLineTimer.Start();

            // Render priority keeps the blink frames close to their 100 ms schedule; one full
            // on/off cycle takes two ticks, 200 ms.
            displayAnswerKey = new DispatcherTimer(DispatcherPriority.Render);
            displayAnswerKey.Interval = TimeSpan.FromMilliseconds(100);
            displayAnswerKey.Tick += displayAnswerKey_Tick;

            // Wired here but not started; UpdateDisplayTime starts it when the core reports talk
            // time.
            timer.Interval = 1000;
            timer.Tick += inCallTimer_Tick;

            // Video and volume controls appear only when the global flag or the active account
            // enables them; Hidden keeps the volume button's space in the layout.
            if (GlobalVariables.videoEnable)
                spvideo.Visibility = Visibility.Visible;

            if (App.ActiveAccount.IsVolumeControl)
                brdrVolumeControl.Visibility = Visibility.Visible;
            else
                brdrVolumeControl.Visibility = Visibility.Hidden;

            // Passing false keeps the saved recording choice and only refreshes the button and
            // tells the wrapper the current state.
            if (App.ActiveAccount.IsRecordingFeature)
                setCallRecordingStatus(false);

            // The fourth LCD line starts as one label; the four part-labels stay collapsed.
            lblDisplayLine4_0.Visibility = System.Windows.Visibility.Collapsed;
            lblDisplayLine4_1.Visibility = System.Windows.Visibility.Collapsed;
            lblDisplayLine4_2.Visibility = System.Windows.Visibility.Collapsed;
            lblDisplayLine4_3.Visibility = System.Windows.Visibility.Collapsed;
            lblDisplayLine4.Visibility = System.Windows.Visibility.Visible;

            imgUCclient.Visibility = System.Windows.Visibility.Visible;
            txtUCclient.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Alternates the answer key between its plain and lit pictures on each 100 ms tick, using
        /// index as a two-state counter: 1 shows plain and moves to 2, 2 shows lit and moves back
        /// to 1. Any other index value would stop the blink silently.
        /// </summary>
        void displayAnswerKey_Tick(object sender, EventArgs e)
        {
            // The return keeps the index++ from falling into the second branch in the same tick.
            if (index == 1)
            {
                Uri firstImgSrc = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_middle.png", UriKind.Absolute);
                spAnswerButton.Background = new ImageBrush(new BitmapImage(firstImgSrc));
                index++;
                return;
            }
            else if (index == 2)
            {
                Uri secondImgSrc = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_middle_on.png", UriKind.Absolute);
                spAnswerButton.Background = new ImageBrush(new BitmapImage(secondImgSrc));
                index--;
            }
        }


        /// <summary>
        /// UserControl SizeChanged event updates the grid size accordingly
        /// </summary>
        async void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Below 670 wide the DSS controls follow the account: with DSS enabled the panel shows
            // and its image shows only when no console is open (dssVisibility 0); with DSS
            // disabled both hide, along with the labeling button on the main window's dialer.
            if (e.NewSize.Width < 670)
            {
                if (App.ActiveAccount.MLC_DSS_Enable)
                {
                    dss_window.Visibility = Visibility.Visible;
                    if (GlobalVariables.dssVisibility > 0)
                        imgDss.Visibility = Visibility.Collapsed;
                    else
                        imgDss.Visibility = Visibility.Visible;

                    if (GlobalVariables.DSS_WEBURL)
                        (System.Windows.Application.Current.MainWindow as MainWindow).ucDialer.DssLabeling.Visibility = Visibility.Visible;
                }
                else
                {
                    dss_window.Visibility = Visibility.Collapsed;
                    imgDss.Visibility = Visibility.Collapsed;
                    (System.Windows.Application.Current.MainWindow as MainWindow).ucDialer.DssLabeling.Visibility = Visibility.Collapsed;
                }
            }

            // Runs after the block above, so the DSS image survives only at widths up to 462.
            // Example: at 400 wide with DSS enabled and no console open it stays visible; at 500
            // the first block shows it and this line hides it again.
            if (e.NewSize.Width > 462)
            {
                imgDss.Visibility = Visibility.Collapsed;
            }

            // The wide layout takes widths from 695, where the narrow one below stops, so one
            // width never runs both.
            if (e.NewSize.Width >= 695 && !isResized)
            {
                // Starts the 1 s fade-out; the one-second wait below matches that duration, so the
                // grid is rebuilt while invisible and then faded back in by RunReverseStoryBoard.
                imgDss.Visibility = Visibility.Collapsed;
                RunStoryBoard();

                (System.Windows.Application.Current.MainWindow as MainWindow).HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

                // Control returns to the dispatcher here, so other size events can run before the
                // layout below is applied; isResized is set only afterwards.
                await Task.Delay(1000);
                // Rows are cleared and rebuilt as three auto rows; two fixed 275-wide columns are
                // then added for a 650-wide wrapper.
                grdWrapper.Width = 650;
                grdWrapper.RowDefinitions.Clear();

                RowDefinition rowDefinition1 = new RowDefinition();
                rowDefinition1.Height = GridLength.Auto;
                RowDefinition rowDefinition2 = new RowDefinition();
                rowDefinition2.Height = GridLength.Auto;
                RowDefinition rowDefinition3 = new RowDefinition();
                rowDefinition3.Height = GridLength.Auto;

                grdWrapper.RowDefinitions.Add(rowDefinition1);
                grdWrapper.RowDefinitions.Add(rowDefinition2);
                grdWrapper.RowDefinitions.Add(rowDefinition3);

                ColumnDefinition columnDefinition1 = new ColumnDefinition();
                columnDefinition1.Width = new GridLength(275);
                ColumnDefinition columnDefinition2 = new ColumnDefinition();
                columnDefinition2.Width = new GridLength(275);

                grdWrapper.ColumnDefinitions.Add(columnDefinition1);
                grdWrapper.ColumnDefinitions.Add(columnDefinition2);

                // Logo spans both columns on row 0; the two key groups sit side by side on row 1.
                Grid.SetRow(imgCALTETIXLogo, 0);
                Grid.SetColumn(imgCALTETIXLogo, 0);
                Grid.SetColumnSpan(imgCALTETIXLogo, 2);

                // Exit, Help and LCD
                spGroup1.Margin = new Thickness(5, 70, 0, 0);
                Grid.SetRow(spGroup1, 1);
                Grid.SetColumn(spGroup1, 0);
                spGroup1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

                // Digits, Speaker, Mic, Hold and Transfer
                spGroup2.Margin = new Thickness(0, 70, 0, 0);
                Grid.SetRow(spGroup2, 1);
                Grid.SetColumn(spGroup2, 1);
                grdDigits.Margin = new Thickness(20, 0, 35, 0);
                spGroup2.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;

                // Remaining Fkeys
                grdFKeys2.Margin = new Thickness(5, -75, 5, 0);

                grdHeaderButtons.Margin = new Thickness(0, 0, 0, 5);
                spExitButton.Margin = new Thickness(0, 0, 100, 0);
                lblDisplayLine1.FontSize = lblDisplayLine2.FontSize = lblDisplayLine3.FontSize = lblDisplayLine4.FontSize = 13f;
                // Marks the wide layout as built so further widths at or above 695 skip this
                // block.
                isResized = true;
                RunReverseStoryBoard();
            }

            // Narrowing back below 695 restores the one-column stack: logo, header group, key
            // group, then the remaining fixed keys on rows 0 to 3.
            if (e.NewSize.Width < 695 && isResized)
            {
                RunStoryBoard();

                await Task.Delay(1000);
                grdWrapper.Width = 300;

                // Columns are cleared as well, so the keys fall back into the single default
                // column.
                grdWrapper.RowDefinitions.Clear();
                grdWrapper.ColumnDefinitions.Clear();

                RowDefinition rowDefinition1 = new RowDefinition();
                rowDefinition1.Height = GridLength.Auto;
                RowDefinition rowDefinition2 = new RowDefinition();
                rowDefinition2.Height = GridLength.Auto;
                RowDefinition rowDefinition3 = new RowDefinition();
                rowDefinition3.Height = GridLength.Auto;
                RowDefinition rowDefinition4 = new RowDefinition();
                rowDefinition4.Height = GridLength.Auto;

                grdWrapper.RowDefinitions.Add(rowDefinition1);
                grdWrapper.RowDefinitions.Add(rowDefinition2);
                grdWrapper.RowDefinitions.Add(rowDefinition3);
                grdWrapper.RowDefinitions.Add(rowDefinition4);

                Grid.SetRow(imgCALTETIXLogo, 0);

                // Exit, Help and LCD
                grdHeaderButtons.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                grdHeaderButtons.Margin = new Thickness(0, -40, 9, 5);
                spGroup1.Margin = new Thickness(0, 0, 0, 0);
                Grid.SetRow(spGroup1, 1);

                // Digits, Speaker, Mic, Hold and Transfer
                spGroup2.Margin = new Thickness(0, 0, 0, 0);
                Grid.SetRow(spGroup2, 2);

                // Remaining Fkeys
                grdFKey1.Margin = new Thickness(15, 7, 15, 0);
                grdFKeys2.Margin = new Thickness(15, 1, 15, 0);
                Grid.SetRow(grdFKeys2, 3);

                // LCD
                spExitButton.Margin = new Thickness(0, 0, 130, 0);

                spHelpButton.Margin = new Thickness(0, 0, 0, 0);

                // Restores the larger narrow-layout font and the key paddings that suit a 300-wide
                // wrapper.
                lblDisplayLine1.FontSize = lblDisplayLine2.FontSize = lblDisplayLine3.FontSize = lblDisplayLine4.FontSize = 15f;
                txtHold.Padding = new System.Windows.Thickness(28, 10, 28, 10);
                txtAnswer.Padding = new System.Windows.Thickness(20, 10, 20, 10);
                spAnswerButton.Margin = new Thickness(2, 0, 2, 0);
                txtSpeaker.Padding = new System.Windows.Thickness(28, 10, 28, 10);
                txtFeature.Padding = new System.Windows.Thickness(19, 10, 19, 10);
                txtTransfer.Padding = new System.Windows.Thickness(25, 10, 25, 10);
                txtRecall.Padding = new System.Windows.Thickness(25, 10, 25, 10);
                txtMic.Padding = new System.Windows.Thickness(32, 10, 32, 10);

                // Digits
                imgDigit1.Margin = imgDigit1.Margin = new Thickness(0, 0, 9, 4);
                // Clearing the flag lets the next widening past 695 build the wide layout again.
                isResized = false;
                RunReverseStoryBoard();
            }
        }
        #region Key Press Events
        /// <summary>
        /// On mouse is down on the key (Image changes). Used for Fkeys
        /// </summary>
        private void Control_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Shows the pressed picture for the key under the mouse. Toggle keys with a lamp
            // (hold, speaker, recall, feature, transfer, mic) pick the lit-pressed picture when
            // their lamp flag is on, so the pressed look matches the lamp state.
            if (sender != null && sender is StackPanel)
            {
                StackPanel control = sender as StackPanel;
                switch (control.Name)
                {
                    case "spExitButton":
                        #region >> EXIT BUTTON

                        Uri imgSourceExitHelp = new Uri("pack://application:,,,/Images/ic_caltetix_skey_exit_help_pressed.png", UriKind.Absolute);
                        control.Background = new ImageBrush(new BitmapImage(imgSourceExitHelp));

                        #endregion
                        break;

                    case "spHelpButton":
                        #region >> HELP BUTTON

                        Uri imgSourceHelpPress = new Uri("pack://application:,,,/Images/ic_caltetix_skey_exit_help_pressed.png", UriKind.Absolute);
                        control.Background = new ImageBrush(new BitmapImage(imgSourceHelpPress));
                        #endregion
                        break;
                    case "spHoldButton":
                        #region >> HOLD BUTTON
                        // isHoldOn is set by UpdateFKeys from the hold lamp, not by this click.
                        if (!isHoldOn)
                        {
                            Uri imgSource = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_hold_pressed.png", UriKind.Absolute);
                            control.Background = new ImageBrush(new BitmapImage(imgSource));
                        }
                        else
                        {
                            Uri imgSource = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_hold_on_pressed.png", UriKind.Absolute);
                            control.Background = new ImageBrush(new BitmapImage(imgSource));
                        }
                        #endregion
                        break;
                    // The answer key has no lit-pressed variant here; it always shows the plain
                    // pressed picture on press.
                    case "spAnswerButton":
                        #region >> ANSWER BUTTON
                        Uri answerImgSource = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_middle_pressed.png", UriKind.Absolute);
                        control.Background = new ImageBrush(new BitmapImage(answerImgSource));

                        #endregion
                        break;
                    case "spSpeakerButton":
                        #region >> SPEAKER BUTTON
                        if (!isSpeakerOn)
                        {
                            Uri imgSource = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_right_pressed.png", UriKind.Absolute);
                            control.Background = new ImageBrush(new BitmapImage(imgSource));
                        }
                        else
                        {
                            Uri imgSource = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_right_on_pressed.png", UriKind.Absolute);
                            control.Background = new ImageBrush(new BitmapImage(imgSource));
                        }
                        #endregion
                        break;
                    case "spRecallButton":
                        #region >> RECALL BUTTON
                        if (!isRecallOn)
                        {
                            Uri imgSource = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_left_pressed.png", UriKind.Absolute);
                            control.Background = new ImageBrush(new BitmapImage(imgSource));
                        }
                        else
                        {
                            Uri imgSource = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_left_on_pressed.png", UriKind.Absolute);
                            control.Background = new ImageBrush(new BitmapImage(imgSource));
                        }
                        #endregion
                        break;
                    case "spFeatureButton":
                        #region >> FEATURE BUTTON
                        if (!isFeatureOn)
                        {
                            Uri imgSource = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_middle_pressed.png", UriKind.Absolute);
                            control.Background = new ImageBrush(new BitmapImage(imgSource));
                        }
                        else
                        {
                            Uri imgSource = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_middle_on_pressed.png", UriKind.Absolute);
                            control.Background = new ImageBrush(new BitmapImage(imgSource));
                        }
                        #endregion
                        break;

                    case "spUpButton":
                        #region>> UP BUTTON
                        // The up and down keys change the system volume on press, before the key
                        // code is posted on release.
                        IntPtr hWnd = Process.GetCurrentProcess().MainWindowHandle;
                        SendMessageW(hWnd, WM_APPCOMMAND, hWnd,
                                     (IntPtr)APPCOMMAND_VOLUME_UP);

                        Uri imgSourceUpPress = new Uri("pack://application:,,,/Images/ic_caltetix_jkey_up_pressed.png", UriKind.Absolute);
                        control.Background = new ImageBrush(new BitmapImage(imgSourceUpPress));
                        #endregion
                        break;

                    case "spDownButton":
                        #region >> DOWN BUTTON
                        IntPtr hWnd1 = Process.GetCurrentProcess().MainWindowHandle;
                        SendMessageW(hWnd1, WM_APPCOMMAND, hWnd1,
                                     (IntPtr)APPCOMMAND_VOLUME_DOWN);

                        Uri imgSourceDownPress = new Uri("pack://application:,,,/Images/ic_caltetix_jkey_down_pressed.png", UriKind.Absolute);
                        control.Background = new ImageBrush(new BitmapImage(imgSourceDownPress));
                        #endregion
                        break;

                    case "spTransferButton":
                        #region >> TRANSFER BUTTON
                        if (!isTransferOn)
                        {
                            Uri imgSource = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_left_pressed.png", UriKind.Absolute);
                            control.Background = new ImageBrush(new BitmapImage(imgSource));
                        }
                        else
                        {
                            Uri imgSource = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_left_on_pressed.png", UriKind.Absolute);
                            control.Background = new ImageBrush(new BitmapImage(imgSource));
                        }
                        #endregion
                        break;

                    case "spMicButton":
                        #region >> MIC BUTTON
                        if (!isMicOn)
                        {
                            Uri imgSource = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_middle_pressed.png", UriKind.Absolute);
                            control.Background = new ImageBrush(new BitmapImage(imgSource));
                        }
                        else
                        {
                            Uri imgSource = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_middle_on_pressed.png", UriKind.Absolute);
                            control.Background = new ImageBrush(new BitmapImage(imgSource));
                        }

                        #endregion
                        break;
                }
            }
            else if (sender != null && sender is System.Windows.Controls.Image)
            {
                // Soft keys and digit keys are Image elements, so their Source changes rather than
                // a background brush.
                System.Windows.Controls.Image control = sender as System.Windows.Controls.Image;

                switch (control.Name)
                {
                    case "imgSKey1":
                        #region >> SKEY 1

                        Uri imgSourceSkey1 = new Uri("pack://application:,,,/Images/ic_caltetix_skey_left_pressed.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceSkey1);

                        #endregion
                        break;
                    case "imgSKey2":
                        #region >> SKEY 2

                        Uri imgSourceSkey2 = new Uri("pack://application:,,,/Images/ic_caltetix_skey_middle_pressed.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceSkey2);

                        #endregion
                        break;
                    case "imgSKey3":
                        #region >> SKEY 3

                        Uri imgSourceSkey3 = new Uri("pack://application:,,,/Images/ic_caltetix_skey_middle_pressed.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceSkey3);

                        #endregion
                        break;
                    case "imgSKey4":
                        #region >> SKEY 4
                        Uri imgSourceSkey4 = new Uri("pack://application:,,,/Images/ic_caltetix_skey_right_pressed.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceSkey4);
                        #endregion
                        break;


                    case "imgDigit0":
                        #region >> DIGIT 0
                        Uri imgSourceDigit0Img = new Uri("pack://application:,,,/Images/ic_caltetix_digit0_pressed.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceDigit0Img);
                        #endregion
                        break;

                    case "imgDigit1":
                        #region >> DIGIT 1
                        Uri imgSourceDigit1Img = new Uri("pack://application:,,,/Images/ic_caltetix_digit1_pressed.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceDigit1Img);
                        #endregion
                        break;

                    case "imgDigit2":
                        #region >> DIGIT 2
                        Uri imgSourceDigit2Img = new Uri("pack://application:,,,/Images/ic_caltetix_digit2_pressed.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceDigit2Img);
                        #endregion
                        break;

                    case "imgDigit3":
                        #region >> DIGIT 3
                        Uri imgSourceDigit3Img = new Uri("pack://application:,,,/Images/ic_caltetix_digit3_pressed.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceDigit3Img);
                        #endregion
                        break;

                    case "imgDigit4":
                        #region >> DIGIT 4
                        Uri imgSourceDigit4Img = new Uri("pack://application:,,,/Images/ic_caltetix_digit4_pressed.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceDigit4Img);
                        #endregion
                        break;

                    case "imgDigit5":
                        #region >> DIGIT 5
                        Uri imgSourceDigit5Img = new Uri("pack://application:,,,/Images/ic_caltetix_digit5_pressed.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceDigit5Img);
                        #endregion
                        break;

                    case "imgDigit6":
                        #region >> DIGIT 6
                        Uri imgSourceDigit6Img = new Uri("pack://application:,,,/Images/ic_caltetix_digit6_pressed.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceDigit6Img);
                        #endregion
                        break;

                    case "imgDigit7":
                        #region >> DIGIT 7
                        Uri imgSourceDigit7Img = new Uri("pack://application:,,,/Images/ic_caltetix_digit7_pressed.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceDigit7Img);
                        #endregion
                        break;

                    case "imgDigit8":
                        #region >> DIGIT 8
                        Uri imgSourceDigit8Img = new Uri("pack://application:,,,/Images/ic_caltetix_digit8_pressed.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceDigit8Img);
                        #endregion
                        break;

                    case "imgDigit9":
                        #region >> DIGIT 9
                        Uri imgSourceDigit9Img = new Uri("pack://application:,,,/Images/ic_caltetix_digit9_pressed.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceDigit9Img);
                        #endregion
                        break;

                    case "imgDigitStar":
                        #region >> DIGIT *
                        Uri imgSourceDigitsImg = new Uri("pack://application:,,,/Images/ic_caltetix_digit_star_pressed.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceDigitsImg);
                        #endregion
                        break;

                    case "imgDigitHash":
                        #region >> DIGIT #
                        Uri imgSourceDigithImg = new Uri("pack://application:,,,/Images/ic_caltetix_digit_pound_pressed.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceDigithImg);
                        #endregion
                        break;
                }
            }
        }

        /// <summary>
        /// On mouse is Up on the key (Image changes back to normal). Used for Fkeys
        /// </summary>
        private void Control_MouseUp(object sender, MouseButtonEventArgs e)
        {
            #region Mouse UP Event
            // Restores the released picture for the key, again choosing the lit version for keys
            // whose lamp flag is on. Control_MouseLeave does the same so a press dragged off a key
            // does not stay drawn as pressed.
            if (sender is StackPanel)
            {
                StackPanel control = sender as StackPanel;
                switch (control.Name)
                {
                    case "spExitButton":
                        #region >> EXIT BUTTON

                        Uri imgSourceExitHelp = new Uri("pack://application:,,,/Images/ic_caltetix_skey_exit_help.png", UriKind.Absolute);
                        (sender as StackPanel).Background = new ImageBrush(new BitmapImage(imgSourceExitHelp));

                        #endregion
                        break;

                    case "spHelpButton":
                        #region >> HELP BUTTON

                        Uri imgSourceHelpPress = new Uri("pack://application:,,,/Images/ic_caltetix_skey_exit_help.png", UriKind.Absolute);
                        (sender as StackPanel).Background = new ImageBrush(new BitmapImage(imgSourceHelpPress));
                        #endregion
                        break;
                    case "spHoldButton":
                        #region >> HOLD BUTTON
                        if (!isHoldOn)
                        {
                            Uri imgSource = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_hold.png", UriKind.Absolute);
                            control.Background = new ImageBrush(new BitmapImage(imgSource));
                        }
                        else
                        {
                            Uri imgSource = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_hold_on.png", UriKind.Absolute);
                            control.Background = new ImageBrush(new BitmapImage(imgSource));
                        }
                        #endregion
                        break;
                    case "spAnswerButton":
                        #region >> ANSWER BUTTON
                        // Unlike the press handler, release honours isAnswerOn so a lit answer key
                        // returns lit.
                        if (!isAnswerOn)
                        {
                            Uri imgSource = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_middle.png", UriKind.Absolute);
                            control.Background = new ImageBrush(new BitmapImage(imgSource));
                        }
                        else
                        {
                            Uri imgSource = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_middle_on.png", UriKind.Absolute);
                            control.Background = new ImageBrush(new BitmapImage(imgSource));
                        }
                        #endregion
                        break;
                    case "spSpeakerButton":
                        #region >> SPEAKER BUTTON
                        if (!isSpeakerOn)
                        {
                            Uri imgSource = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_right.png", UriKind.Absolute);
                            control.Background = new ImageBrush(new BitmapImage(imgSource));
                        }
                        else
                        {
                            Uri imgSource = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_right_on.png", UriKind.Absolute);
                            control.Background = new ImageBrush(new BitmapImage(imgSource));
                        }
                        #endregion
                        break;
                    case "spRecallButton":
                        #region >> RECALL BUTTON
                        if (!isRecallOn)
                        {
                            Uri imgSource = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_left.png", UriKind.Absolute);
                            control.Background = new ImageBrush(new BitmapImage(imgSource));
                        }
                        else
                        {
                            Uri imgSource = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_left_on.png", UriKind.Absolute);
                            control.Background = new ImageBrush(new BitmapImage(imgSource));
                        }
                        #endregion
                        break;
                    case "spFeatureButton":
                        #region >> FEATURE BUTTON
                        if (!isFeatureOn)
                        {
                            Uri imgSource = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_middle.png", UriKind.Absolute);
                            control.Background = new ImageBrush(new BitmapImage(imgSource));
                        }
                        else
                        {
                            Uri imgSource = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_middle_on.png", UriKind.Absolute);
                            control.Background = new ImageBrush(new BitmapImage(imgSource));
                        }
                        #endregion
                        break;

                    case "spUpButton":
                        #region>> UP BUTTON
                        Uri imgSourceUp = new Uri("pack://application:,,,/Images/ic_caltetix_jkey_up.png", UriKind.Absolute);
                        control.Background = new ImageBrush(new BitmapImage(imgSourceUp));
                        break;
                    #endregion

                    case "spDownButton":
                        #region >> DOWN BUTTON
                        Uri imgSourceDown = new Uri("pack://application:,,,/Images/ic_caltetix_jkey_down.png", UriKind.Absolute);
                        control.Background = new ImageBrush(new BitmapImage(imgSourceDown));
                        break;
                    #endregion

                    case "spTransferButton":
                        #region >> TRANSFER BUTTON
                        if (!isTransferOn)
                        {
                            Uri imgSource = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_left.png", UriKind.Absolute);
                            control.Background = new ImageBrush(new BitmapImage(imgSource));
                        }
                        else
                        {
                            Uri imgSource = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_left_on.png", UriKind.Absolute);
                            control.Background = new ImageBrush(new BitmapImage(imgSource));
                        }
                        #endregion
                        break;

                    case "spMicButton":
                        #region >> MIC BUTTON
                        if (!isMicOn)
                        {
                            Uri imgSource = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_middle.png", UriKind.Absolute);
                            control.Background = new ImageBrush(new BitmapImage(imgSource));
                        }
                        else
                        {
                            Uri imgSource = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_middle_on.png", UriKind.Absolute);
                            control.Background = new ImageBrush(new BitmapImage(imgSource));
                        }
                        #endregion
                        break;
                }
            }
            else if (sender != null && sender is System.Windows.Controls.Image)
            {
                System.Windows.Controls.Image control = sender as System.Windows.Controls.Image;
                switch (control.Name)
                {
                    case "imgSKey1":
                        #region >> SKEY 1
                        Uri imgSourceSkey1 = new Uri("pack://application:,,,/Images/ic_caltetix_skey_left.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceSkey1);
                        #endregion
                        break;
                    case "imgSKey2":
                        #region >> SKEY 2
                        Uri imgSourceSkey2 = new Uri("pack://application:,,,/Images/ic_caltetix_skey_middle.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceSkey2);
                        #endregion
                        break;
                    case "imgSKey3":
                        #region >> SKEY 3
                        Uri imgSourceSkey3 = new Uri("pack://application:,,,/Images/ic_caltetix_skey_middle.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceSkey3);
                        #endregion
                        break;
                    case "imgSKey4":
                        #region >> SKEY 4
                        Uri imgSourceSkey4 = new Uri("pack://application:,,,/Images/ic_caltetix_skey_right.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceSkey4);
                        #endregion
                        break;

                    case "imgDigit0":
                        #region >> DIGIT 0
                        Uri imgSourceDigit0Img = new Uri("pack://application:,,,/Images/ic_caltetix_digit0.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceDigit0Img);
                        #endregion
                        break;

                    case "imgDigit1":
                        #region >> DIGIT 1
                        Uri imgSourceDigit1Img = new Uri("pack://application:,,,/Images/ic_caltetix_digit1.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceDigit1Img);
                        #endregion
                        break;

                    case "imgDigit2":
                        #region >> DIGIT 2
                        Uri imgSourceDigit2Img = new Uri("pack://application:,,,/Images/ic_caltetix_digit2.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceDigit2Img);
                        #endregion
                        break;

                    case "imgDigit3":
                        #region >> DIGIT 3
                        Uri imgSourceDigit3Img = new Uri("pack://application:,,,/Images/ic_caltetix_digit3.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceDigit3Img);
                        #endregion
                        break;

                    case "imgDigit4":
                        #region >> DIGIT 4
                        Uri imgSourceDigit4Img = new Uri("pack://application:,,,/Images/ic_caltetix_digit4.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceDigit4Img);
                        #endregion
                        break;

                    case "imgDigit5":
                        #region >> DIGIT 5
                        Uri imgSourceDigit5Img = new Uri("pack://application:,,,/Images/ic_caltetix_digit5.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceDigit5Img);
                        #endregion
                        break;

                    case "imgDigit6":
                        #region >> DIGIT 6
                        Uri imgSourceDigit6Img = new Uri("pack://application:,,,/Images/ic_caltetix_digit6.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceDigit6Img);
                        #endregion
                        break;

                    case "imgDigit7":
                        #region >> DIGIT 7
                        Uri imgSourceDigit7Img = new Uri("pack://application:,,,/Images/ic_caltetix_digit7.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceDigit7Img);
                        #endregion
                        break;

                    case "imgDigit8":
                        #region >> DIGIT 8
                        Uri imgSourceDigit8Img = new Uri("pack://application:,,,/Images/ic_caltetix_digit8.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceDigit8Img);
                        #endregion
                        break;

                    case "imgDigit9":
                        #region >> DIGIT 9
                        Uri imgSourceDigit9Img = new Uri("pack://application:,,,/Images/ic_caltetix_digit9.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceDigit9Img);
                        #endregion
                        break;

                    case "imgDigitStar":
                        #region >> DIGIT *
                        Uri imgSourceDigitsImg = new Uri("pack://application:,,,/Images/ic_caltetix_digit_star.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceDigitsImg);
                        #endregion
                        break;

                    case "imgDigitHash":
                        #region >> DIGIT #
                        Uri imgSourceDigithImg = new Uri("pack://application:,,,/Images/ic_caltetix_digit_pound.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceDigithImg);
                        #endregion
                        break;

                }
            }
            #endregion
        }

        /// <summary>
        /// Sends the event to bizRTC wrapper
        /// </summary>
        private void Control_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Posts one key-press event per release: the sender type and its Name select the key
            // code, and any exception from building or posting is logged rather than thrown.
            try
            {
                // A fresh event object is built per click; if no case below matches, it is still
                // posted with the key code it holds by default.
                UIInfo_Wrapper uiEventInfo = new UIInfo_Wrapper();
                uiEventInfo.iEvent = BizRTC.GUI_EVENT_ISIP_KEY_PRESS;

                // A new engine is created per click; only PostEventToWrapper is used on it.
                CommunicationEngine engine = new CommunicationEngine();

                // Fixed keys are StackPanels, soft and digit keys are Images, and the mute key is
                // a Border; the three branches map each family's names to key codes.
                if (sender is StackPanel)
                {
                    StackPanel control = sender as StackPanel;
                    Logger.Log(LogLevel.Info, "Key Pressed : " + control.Name, this.GetType().Name); 
                    switch (control.Name) 
                    {
                        case "spExitButton":
                            uiEventInfo.iKeyCode = BizRTC.ISIP_KEY_CODE_SOFTKEY_EXIT;
                            break;
                        case "spHelpButton":
                            uiEventInfo.iKeyCode = BizRTC.ISIP_KEY_CODE_SOFTKEY_HELP;
                            break;
                        case "spHoldButton":
                            uiEventInfo.iKeyCode = BizRTC.ISIP_KEY_CODE_HOLD;
                            break;
                        case "spAnswerButton":
                            uiEventInfo.iKeyCode = BizRTC.ISIP_KEY_CODE_ANSWER;
                            break;
                        case "spSpeakerButton":
                            uiEventInfo.iKeyCode = BizRTC.ISIP_KEY_CODE_SPEAKER;
                            Logger.Log(LogLevel.Info, "Key Pressed spSpeakerButton : ");
                            break;
                        case "spRecallButton":
                            uiEventInfo.iKeyCode = BizRTC.ISIP_KEY_CODE_RECALL;
                            break;
                        case "spFeatureButton":
                            uiEventInfo.iKeyCode = BizRTC.ISIP_KEY_CODE_FEATURE;
                            break;
                        case "spUpButton":
                            uiEventInfo.iKeyCode = BizRTC.ISIP_KEY_CODE_JKEY_UP;
                            break;
                        case "spDownButton":
                            uiEventInfo.iKeyCode = BizRTC.ISIP_KEY_CODE_JKEY_DOWN;
                            break;
                        case "spTransferButton":
                            uiEventInfo.iKeyCode = BizRTC.ISIP_KEY_CODE_TRANSFER;
                            break;
                        case "spMicButton":
                            uiEventInfo.iKeyCode = BizRTC.ISIP_KEY_CODE_MIC;
                            break;
                    }
                }
                else if (sender != null && sender is System.Windows.Controls.Image)
                {
                    System.Windows.Controls.Image control = sender as System.Windows.Controls.Image;
                    Logger.Log(LogLevel.Info, "Key Pressed : " + control.Name, this.GetType().Name);
                    switch (control.Name)
                    {
                        case "imgSKey1":
                            uiEventInfo.iKeyCode = BizRTC.ISIP_KEY_CODE_SOFTKEY_1;
                            break;
                        case "imgSKey2":
                            uiEventInfo.iKeyCode = BizRTC.ISIP_KEY_CODE_SOFTKEY_2;
                            break;
                        case "imgSKey3":
                            uiEventInfo.iKeyCode = BizRTC.ISIP_KEY_CODE_SOFTKEY_3;
                            break;
                        case "imgSKey4":
                            uiEventInfo.iKeyCode = BizRTC.ISIP_KEY_CODE_SOFTKEY_4;
                            break;

                        case "imgDigit0":
                            uiEventInfo.iKeyCode = BizRTC.KEY_CODE_0;
                            break;
                        case "imgDigit1":
                            uiEventInfo.iKeyCode = BizRTC.KEY_CODE_1;
                            break;
                        case "imgDigit2":
                            uiEventInfo.iKeyCode = BizRTC.KEY_CODE_2;
                            break;
                        case "imgDigit3":
                            uiEventInfo.iKeyCode = BizRTC.KEY_CODE_3;
                            break;
                        case "imgDigit4":
                            uiEventInfo.iKeyCode = BizRTC.KEY_CODE_4;
                            break;
                        case "imgDigit5":
                            uiEventInfo.iKeyCode = BizRTC.KEY_CODE_5;
                            break;
                        case "imgDigit6":
                            uiEventInfo.iKeyCode = BizRTC.KEY_CODE_6;
                            break;
                        case "imgDigit7":
                            uiEventInfo.iKeyCode = BizRTC.KEY_CODE_7;
                            break;
                        case "imgDigit8":
                            uiEventInfo.iKeyCode = BizRTC.KEY_CODE_8;
                            break;
                        case "imgDigit9":
                            uiEventInfo.iKeyCode = BizRTC.KEY_CODE_9;
                            break;
                        case "imgDigitStar":
                            uiEventInfo.iKeyCode = BizRTC.KEY_CODE_STAR;
                            break;
                        case "imgDigitHash":
                            uiEventInfo.iKeyCode = BizRTC.KEY_CODE_HASH;
                            break;
                    }
                }
                else if (sender != null && sender is System.Windows.Controls.Border)
                {
                    System.Windows.Controls.Border control = sender as System.Windows.Controls.Border;
                    Logger.Log(LogLevel.Info, "Key Pressed : " + control.Name, this.GetType().Name);
                    switch (control.Name)
                    {
                        case "bgMuteButton":
                            uiEventInfo.iKeyCode = BizRTC.ISIP_KEY_CODE_MUTE_UNMUTE;
                            break;
                    }
                }
                // Sent after the switch, so every sender type reaches this call.
                engine.PostEventToWrapper(uiEventInfo);
            }
            catch (Exception ex)
            {
                ZENROVIK.Helpers.Logger.LogException("CLICK EVENT OF ALL KEYS", ex);
            }
        }

        /// <summary>
        /// Mouse leave event for fkeys when mouse is moved out
        /// </summary>
        private void Control_MouseLeave(object sender, MouseEventArgs e)
        {

            // Same restore logic as Control_MouseUp, run when the pointer leaves a key without a
            // release on it.
            if (sender is StackPanel)
            {
                StackPanel control = sender as StackPanel;
                switch (control.Name)
                {
                    case "spExitButton":
                        #region >> EXIT BUTTON

                        Uri imgSourceExitHelp = new Uri("pack://application:,,,/Images/ic_caltetix_skey_exit_help.png", UriKind.Absolute);
                        (sender as StackPanel).Background = new ImageBrush(new BitmapImage(imgSourceExitHelp));

                        #endregion
                        break;

                    case "spHelpButton":
                        #region >> HELP BUTTON

                        Uri imgSourceHelpPress = new Uri("pack://application:,,,/Images/ic_caltetix_skey_exit_help.png", UriKind.Absolute);
                        (sender as StackPanel).Background = new ImageBrush(new BitmapImage(imgSourceHelpPress));
                        #endregion
                        break;
                    case "spHoldButton":
                        #region >> HOLD BUTTON
                        if (!isHoldOn)
                        {
                            Uri imgSource = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_hold.png", UriKind.Absolute);
                            control.Background = new ImageBrush(new BitmapImage(imgSource));
                        }
                        else
                        {
                            Uri imgSource = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_hold_on.png", UriKind.Absolute);
                            control.Background = new ImageBrush(new BitmapImage(imgSource));
                        }
                        #endregion
                        break;
                    case "spAnswerButton":
                        #region >> ANSWER BUTTON
                        if (!isAnswerOn)
                        {
                            Uri imgSource = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_middle.png", UriKind.Absolute);
                            control.Background = new ImageBrush(new BitmapImage(imgSource));
                        }
                        else
                        {
                            Uri imgSource = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_middle_on.png", UriKind.Absolute);
                            control.Background = new ImageBrush(new BitmapImage(imgSource));
                        }
                        #endregion
                        break;
                    case "spSpeakerButton":
                        #region >> SPEAKER BUTTON
                        if (!isSpeakerOn)
                        {
                            Uri imgSource = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_right.png", UriKind.Absolute);
                            control.Background = new ImageBrush(new BitmapImage(imgSource));
                        }
                        else
                        {
                            Uri imgSource = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_right_on.png", UriKind.Absolute);
                            control.Background = new ImageBrush(new BitmapImage(imgSource));
                        }
                        #endregion
                        break;
                    case "spRecallButton":
                        #region >> RECALL BUTTON
                        if (!isRecallOn)
                        {
                            Uri imgSource = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_left.png", UriKind.Absolute);
                            control.Background = new ImageBrush(new BitmapImage(imgSource));
                        }
                        else
                        {
                            Uri imgSource = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_left_on.png", UriKind.Absolute);
                            control.Background = new ImageBrush(new BitmapImage(imgSource));
                        }
                        #endregion
                        break;
                    case "spFeatureButton":
                        #region >> FEATURE BUTTON
                        if (!isFeatureOn)
                        {
                            Uri imgSource = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_middle.png", UriKind.Absolute);
                            control.Background = new ImageBrush(new BitmapImage(imgSource));
                        }
                        else
                        {
                            Uri imgSource = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_middle_on.png", UriKind.Absolute);
                            control.Background = new ImageBrush(new BitmapImage(imgSource));
                        }
                        #endregion
                        break;

                    case "spUpButton":
                        #region>> UP BUTTON
                        Uri imgSourceUp = new Uri("pack://application:,,,/Images/ic_caltetix_jkey_up.png", UriKind.Absolute);
                        control.Background = new ImageBrush(new BitmapImage(imgSourceUp));
                        break;
                    #endregion

                    case "spDownButton":
                        #region >> DOWN BUTTON
                        Uri imgSourceDown = new Uri("pack://application:,,,/Images/ic_caltetix_jkey_down.png", UriKind.Absolute);
                        control.Background = new ImageBrush(new BitmapImage(imgSourceDown));
                        break;
                    #endregion

                    case "spTransferButton":
                        #region >> TRANSFER BUTTON
                        if (!isTransferOn)
                        {
                            Uri imgSource = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_left.png", UriKind.Absolute);
                            control.Background = new ImageBrush(new BitmapImage(imgSource));
                        }
                        else
                        {
                            Uri imgSource = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_left_on.png", UriKind.Absolute);
                            control.Background = new ImageBrush(new BitmapImage(imgSource));
                        }
                        #endregion
                        break;

                    case "spMicButton":
                        #region >> MIC BUTTON
                        if (!isMicOn)
                        {
                            Uri imgSource = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_middle.png", UriKind.Absolute);
                            control.Background = new ImageBrush(new BitmapImage(imgSource));
                        }
                        else
                        {
                            Uri imgSource = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_middle_on.png", UriKind.Absolute);
                            control.Background = new ImageBrush(new BitmapImage(imgSource));
                        }
                        #endregion
                        break;
                }
            }
            else if (sender != null && sender is System.Windows.Controls.Image)
            {
                System.Windows.Controls.Image control = sender as System.Windows.Controls.Image;

                switch (control.Name)
                {
                    case "imgSKey1":
                        #region >> SKEY 1

                        Uri imgSourceSkey1 = new Uri("pack://application:,,,/Images/ic_caltetix_skey_left.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceSkey1);

                        #endregion
                        break;
                    case "imgSKey2":
                        #region >> SKEY 2

                        Uri imgSourceSkey2 = new Uri("pack://application:,,,/Images/ic_caltetix_skey_middle.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceSkey2);

                        #endregion
                        break;
                    case "imgSKey3":
                        #region >> SKEY 3

                        Uri imgSourceSkey3 = new Uri("pack://application:,,,/Images/ic_caltetix_skey_middle.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceSkey3);

                        #endregion
                        break;
                    case "imgSKey4":
                        #region >> SKEY 4
                        Uri imgSourceSkey4 = new Uri("pack://application:,,,/Images/ic_caltetix_skey_right.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceSkey4);
                        #endregion
                        break;

                    case "imgDigit0":
                        #region >> DIGIT 0
                        Uri imgSourceDigit0Img = new Uri("pack://application:,,,/Images/ic_caltetix_digit0.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceDigit0Img);
                        #endregion
                        break;

                    case "imgDigit1":
                        #region >> DIGIT 1
                        Uri imgSourceDigit1Img = new Uri("pack://application:,,,/Images/ic_caltetix_digit1.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceDigit1Img);
                        #endregion
                        break;

                    case "imgDigit2":
                        #region >> DIGIT 2
                        Uri imgSourceDigit2Img = new Uri("pack://application:,,,/Images/ic_caltetix_digit2.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceDigit2Img);
                        #endregion
                        break;

                    case "imgDigit3":
                        #region >> DIGIT 3
                        Uri imgSourceDigit3Img = new Uri("pack://application:,,,/Images/ic_caltetix_digit3.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceDigit3Img);
                        #endregion
                        break;

                    case "imgDigit4":
                        #region >> DIGIT 4
                        Uri imgSourceDigit4Img = new Uri("pack://application:,,,/Images/ic_caltetix_digit4.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceDigit4Img);
                        #endregion
                        break;

                    case "imgDigit5":
                        #region >> DIGIT 5
                        Uri imgSourceDigit5Img = new Uri("pack://application:,,,/Images/ic_caltetix_digit5.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceDigit5Img);
                        #endregion
                        break;

                    case "imgDigit6":
                        #region >> DIGIT 6
                        Uri imgSourceDigit6Img = new Uri("pack://application:,,,/Images/ic_caltetix_digit6.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceDigit6Img);
                        #endregion
                        break;

                    case "imgDigit7":
                        #region >> DIGIT 7
                        Uri imgSourceDigit7Img = new Uri("pack://application:,,,/Images/ic_caltetix_digit7.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceDigit7Img);
                        #endregion
                        break;

                    case "imgDigit8":
                        #region >> DIGIT 8
                        Uri imgSourceDigit8Img = new Uri("pack://application:,,,/Images/ic_caltetix_digit8.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceDigit8Img);
                        #endregion
                        break;

                    case "imgDigit9":
                        #region >> DIGIT 9
                        Uri imgSourceDigit9Img = new Uri("pack://application:,,,/Images/ic_caltetix_digit9.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceDigit9Img);
                        #endregion
                        break;

                    case "imgDigitStar":
                        #region >> DIGIT *
                        Uri imgSourceDigitsImg = new Uri("pack://application:,,,/Images/ic_caltetix_digit_star.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceDigitsImg);
                        #endregion
                        break;

                    case "imgDigitHash":
                        #region >> DIGIT #
                        Uri imgSourceDigithImg = new Uri("pack://application:,,,/Images/ic_caltetix_digit_pound.png", UriKind.Absolute);
                        control.Source = new BitmapImage(imgSourceDigithImg);
                        #endregion
                        break;
                }
            }
        }
        #endregion
        
        
        /// <summary>
        /// Sends the event to bizRTC wrapper when user clicks on Pkeys
        /// </summary>
        private void lvPKeys_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            #region On Program key clicked event
            // Guards for events raised while the list is not yet built or after the selection is
            // reset to -1.
            if (lvPKeys == null)
            {
                return;
            }
            // lvPKeys_PreviewMouseDown resets the selection to -1 before each click; that reset
            // raises this event and returns here without posting.
            if (lvPKeys.SelectedIndex == -1)
            {
                return;
            }
            try
            {
                // Only a single newly selected item posts a key, so a deselection or bulk change
                // posts nothing.
                if (e.AddedItems.Count == 1)
                {
                    /* Update the bizRTC wrapper */
                    UIInfo_Wrapper uiEventInfo = new UIInfo_Wrapper();
                    uiEventInfo.iEvent = BizRTC.GUI_EVENT_ISIP_KEY_PRESS;
                    // Program keys are numbered from 1 above the base code. Example: the third row
                    // (SelectedIndex 2) sends base + 3.
                    uiEventInfo.iKeyCode = BizRTC.ISIP_KEY_CODE_PROGRAM_KEY_BASE + (lvPKeys.SelectedIndex + 1);
                    Logger.Log(LogLevel.Info, " PKey Pressed : " + uiEventInfo.iKeyCode, this.GetType().Name);
                    CommunicationEngine engine = new CommunicationEngine();
                    engine.PostEventToWrapper(uiEventInfo);
                }
                // Marks the change handled so it does not route further; any exception is
                // swallowed.
                e.Handled = true;
            }
            catch (Exception)
            {
            }
            #endregion
        }

        /// <summary>
        /// Launch the UC Client
        /// </summary>
        private void brdrUCClientButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Logger.Log(LogLevel.Debug, " UC CLIENT BUTTON IS CLICKED.", this.GetType().Name);
            //Check for IE version
            if (IEVersionManager.GetInternetExplorerMajorVersion() < 11)
            {
                MessageBox.Show("Install Internet Explore 11 to connect to UC Client.", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // Three outcomes: emulation already set opens the client, setting it to version 11
            // succeeding opens the client, and a failed set shows an error. SetInitialLayout runs
            // before OpenUCClient in both success paths.
            if (IEVersionManager.IsBrowserEmulationSet() == true)
            {
                //Browser emulation is already enabled
                (System.Windows.Application.Current.MainWindow as MainWindow).SetInitialLayout();
                (System.Windows.Application.Current.MainWindow as MainWindow).OpenUCClient();
                return;
            }
            else if(IEVersionManager.IsBrowserEmulationSet() == false)
            {
                if (IEVersionManager.SetBrowserEmulationVersion(BrowserEmulationVersion.Version11))
                {
                    (System.Windows.Application.Current.MainWindow as MainWindow).SetInitialLayout();
                    (System.Windows.Application.Current.MainWindow as MainWindow).OpenUCClient();
                    return;
                }
                else
                {
                    MessageBox.Show("UC Client failure!", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }

            (System.Windows.Application.Current.MainWindow as MainWindow).SetInitialLayout();

            (System.Windows.Application.Current.MainWindow as MainWindow).OpenUCClient();
        }

        /// <summary>
        /// Loads the speaker and mic sliders: with volume control off the account gets neutral
        /// level 1 for both, otherwise the last values saved in Settings.
        /// </summary>
        public void setDefaultMediaAmplificationValue()
        {
            if (!App.ActiveAccount.IsVolumeControl)
            {
                speakeramplifier.Value = 1;
                micamplifier.Value = 1;
                return;
            }

            speakeramplifier.Value = Settings.Default.SpeakerVol;
            micamplifier.Value = Settings.Default.MicVol;
        }
        
        /// <summary>
        /// Updates the Pkeys list view
        /// </summary>
        public void UpdatePKeys(string[] pKeys, ValueType[] pKeysLamp, ValueType[] pKeysIcon)
        {
            // A new collection is built for each update instead of changing the existing one.
            ObservableCollection<PKey> switchKeys = new ObservableCollection<PKey>();
            try
            {
                // Null or empty key names leave the list as it was.
                if (pKeys != null && pKeys.Length > 0)
                {
                    Logger.Log(LogLevel.Debug, "UpdatePKeys", this.GetType().Name);
                    // The list is emptied before the loop, so an exception inside it leaves the
                    // list with no items.
                    lvPKeys.ItemsSource = null;
                    for (int i = 0; i <= pKeys.Length - 1; i++)
                    {
                        PKey pKey = new PKey();
                        // pKeysLamp and pKeysIcon are read in step with pKeys and need at least as
                        // many entries; a shorter array throws IndexOutOfRangeException, which is
                        // caught and logged below. The (int)-style conversion accepts any
                        // IConvertible value type.
                        pKey.PKeyLamp = Convert.ToInt32(pKeysLamp[i]);
                        pKey.PKeyIcon = Convert.ToInt32(pKeysIcon[i]);
                        pKey.PKeyName = pKeys[i];

                        switchKeys.Add(pKey);

                    }
                    lvPKeys.ItemsSource = switchKeys;
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("UPDATE PKEYS", ex);
            }
        }

        /// <summary>
        /// Updates the Fkeys state
        /// </summary>
        public void UpdateFKeys(string fixLampStatus, ValueType[] fKeysLamp)
        {
            // Applies the core's lamp values to the fixed keys' pictures and lamp flags. Transfer,
            // hold and recall treat 0 as off and any other value as on; feature, speaker and mic
            // accept only 0 and 1 and leave the key unchanged for other values; the answer key
            // blinks on any other value.
            try
            {
                #region FKEYS All
                // Walks 0 to 14 but only the indices named by the constants do anything, each
                // reading its own slot of fKeysLamp.
                for (int i = 0; i < NO_OF_FKEY; i++)
                {
                    switch (i)
                    {
                        case TRANSFER:
                            Uri fTransferImage;
                            // (int) unboxes the ValueType, so each slot must hold a boxed int;
                            // another boxed type throws InvalidCastException, caught and logged,
                            // and keys already handled in this pass keep their new state.
                            if ((int)fKeysLamp[TRANSFER] == 0)
                            {
                                fTransferImage = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_left.png", UriKind.Absolute);
                                spTransferButton.Background = new ImageBrush(new BitmapImage(fTransferImage));
                                isTransferOn = false;
                            }
                            else
                            {
                                fTransferImage = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_left_on_pressed.png", UriKind.Absolute);
                                spTransferButton.Background = new ImageBrush(new BitmapImage(fTransferImage));
                                isTransferOn = true;
                            }
                            break;
                        case HOLD:
                            Uri fHoldImage;
                            if ((int)fKeysLamp[HOLD] == 0)
                            {
                                fHoldImage = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_hold.png", UriKind.Absolute);
                                spHoldButton.Background = new ImageBrush(new BitmapImage(fHoldImage));
                                isHoldOn = false;
                            }
                            else
                            {
                                fHoldImage = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_hold_on_pressed.png", UriKind.Absolute);
                                spHoldButton.Background = new ImageBrush(new BitmapImage(fHoldImage));
                                isHoldOn = true;
                            }
                            break;
                        case RECALL:
                            Uri fRecallKeyImage;
                            if ((int)fKeysLamp[RECALL] == 0)
                            {
                                fRecallKeyImage = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_left.png", UriKind.Absolute);
                                spRecallButton.Background = new ImageBrush(new BitmapImage(fRecallKeyImage));
                                isRecallOn = false;
                            }
                            else
                            {
                                fRecallKeyImage = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_left_on_pressed.png", UriKind.Absolute);
                                spRecallButton.Background = new ImageBrush(new BitmapImage(fRecallKeyImage));
                                isRecallOn = true;
                            }
                            break;
                        case FEATURE:

                            Uri fFeatureKeyImage;
                            // A value other than 0 or 1 falls through both branches, leaving the
                            // picture and isFeatureOn as they were.
                            if ((int)fKeysLamp[FEATURE] == 0)
                            {
                                fFeatureKeyImage = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_middle.png", UriKind.Absolute);
                                spFeatureButton.Background = new ImageBrush(new BitmapImage(fFeatureKeyImage));
                                isFeatureOn = false;
                            }
                            else if ((int)fKeysLamp[FEATURE] == 1)
                            {
                                fFeatureKeyImage = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_middle_on.png", UriKind.Absolute);
                                spFeatureButton.Background = new ImageBrush(new BitmapImage(fFeatureKeyImage));
                                isFeatureOn = true;
                            }

                            break;
                        case ANSWER:
                            // The blink is stopped on every update so a steady 0 or 1 ends it and
                            // a new blink value restarts it.
                            displayAnswerKey.Stop();
                            Uri fAnsweImage;
                            if ((int)fKeysLamp[ANSWER] == 0)
                            {
                                fAnsweImage = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_middle.png", UriKind.Absolute);
                                spAnswerButton.Background = new ImageBrush(new BitmapImage(fAnsweImage));
                                isAnswerOn = false;

                            }
                            else if ((int)fKeysLamp[ANSWER] == 1)
                            {
                                fAnsweImage = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_middle_on.png", UriKind.Absolute);
                                spAnswerButton.Background = new ImageBrush(new BitmapImage(fAnsweImage));
                                isAnswerOn = true;

                            }
                            else
                            {
                                // isAnswerOn keeps its previous value while blinking, so a
                                // mouse-up during the blink restores whichever picture that old
                                // value picks.
                                displayAnswerKey.Start();
                            }
                            break;
                        case SPEAKER:
                            Uri fSpeakerKeyImage;
                            if ((int)fKeysLamp[SPEAKER] == 0)
                            {
                                fSpeakerKeyImage = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_right.png", UriKind.Absolute);
                                spSpeakerButton.Background = new ImageBrush(new BitmapImage(fSpeakerKeyImage));
                                isSpeakerOn = false;
                            }
                            else if ((int)fKeysLamp[SPEAKER] == 1)
                            {
                                fSpeakerKeyImage = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_right_on.png", UriKind.Absolute);
                                spSpeakerButton.Background = new ImageBrush(new BitmapImage(fSpeakerKeyImage));
                                isSpeakerOn = true;
                            }

                            break;
                        case MIC:
                            Uri fMikImage;
                            if ((int)fKeysLamp[MIC] == 0)
                            {
                                fMikImage = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_middle.png", UriKind.Absolute);
                                spMicButton.Background = new ImageBrush(new BitmapImage(fMikImage));
                                isMicOn = false;
                            }
                            else if ((int)fKeysLamp[MIC] == 1)
                            {
                                fMikImage = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_middle_on.png", UriKind.Absolute);
                                spMicButton.Background = new ImageBrush(new BitmapImage(fMikImage));
                                isMicOn = true;
                            }
                            break;
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                Logger.LogException("UPDATE FKEYS", ex);
            }
        }

        /// <summary>
        /// Updates the mute key's state: lit on CALL_MUTE (827), unlit on CALL_UNMUTE (828), in
        /// the same on and off pictures as the mic key in UpdateFKeys. Other events are ignored.
        /// </summary>
        public void UpdateCustomKeys(int iEvent)
        {
            try
            {
                Uri muteImage;
                switch (iEvent)
                {
                    case BizRTC.CALL_MUTE:
                        muteImage = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_middle_on.png", UriKind.Absolute);
                        bgMuteButton.Background = new ImageBrush(new BitmapImage(muteImage));
                        break;
                    case BizRTC.CALL_UNMUTE:
                        muteImage = new Uri("pack://application:,,,/Images/ic_caltetix_fkey_middle.png", UriKind.Absolute);
                        bgMuteButton.Background = new ImageBrush(new BitmapImage(muteImage));
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("UPDATE CUSTOM KEYS", ex);
            }
        }

        #region Storyboard methods
        /// <summary>
        /// Runs the storyboard smooth animation to make sure UC client pops up smoothly
        /// </summary>
        private void RunStoryBoard()
        {
            // Fades grdWrapper from fully visible to invisible over one second. The animation
            // holds its end value, so the grid stays invisible until RunReverseStoryBoard animates
            // it back.
            Storyboard storyboard = new Storyboard();
            storyboard.Duration = new Duration(TimeSpan.FromSeconds(1));
            DoubleAnimation doubleAnimationStart = new DoubleAnimation()
            {
                From = 1.0,
                To = 0,
                BeginTime = TimeSpan.FromSeconds(0),
                Duration = storyboard.Duration,
            };
            Storyboard.SetTarget(doubleAnimationStart, grdWrapper);
            Storyboard.SetTargetProperty(doubleAnimationStart, new PropertyPath("Opacity"));

            storyboard.Children.Add(doubleAnimationStart);

            storyboard.Begin();
        }

        /// <summary>
        /// Reverse the storyboard smooth animation to make sure UC client pops up smoothly
        /// </summary>
        private void RunReverseStoryBoard()
        {
            // Fades grdWrapper from invisible back to full opacity over one second, taking over
            // from the hold left by RunStoryBoard.
            Storyboard storyboard = new Storyboard();
            storyboard.Duration = new Duration(TimeSpan.FromSeconds(1));
            DoubleAnimation doubleAnimationStart = new DoubleAnimation()
            {
                From = 0.0,
                To = 1,
                BeginTime = TimeSpan.FromSeconds(0),
                Duration = storyboard.Duration,
            };
            Storyboard.SetTarget(doubleAnimationStart, grdWrapper);
            Storyboard.SetTargetProperty(doubleAnimationStart, new PropertyPath("Opacity"));

            storyboard.Children.Add(doubleAnimationStart);

            storyboard.Begin();
        }

        /// <summary>
        /// Pause or start the storyboard animation to make sure UC client pops up smoothly
        /// </summary>
        public void RunStroyBoardForUCBrowser(Color color)
        {
            // Colours the UC client button, then starts a blink on it.
            brdrUCClientButton.Background = new SolidColorBrush(color);

            // Stops any blink already running so the new storyboard replaces it instead of running
            // alongside it.
            if (UCStoryboard != null)
            {
                UCStoryboard.Stop();
            }
            UCStoryboard = new Storyboard();
            // Each 0.7 s cycle fades opacity from 1 to 0 and restarts at 1, which gives a
            // repeating blink until StopStroyBoardForUCBrowser is called.
            UCStoryboard.RepeatBehavior = RepeatBehavior.Forever;
            UCStoryboard.Duration = new Duration(TimeSpan.FromSeconds(.70));
            DoubleAnimation doubleAnimationStart = new DoubleAnimation()
            {
                From = 1.0,
                To = 0,
                BeginTime = TimeSpan.FromSeconds(0),
                Duration = UCStoryboard.Duration,
            };
            Storyboard.SetTarget(doubleAnimationStart, brdrUCClientButton);
            Storyboard.SetTargetProperty(doubleAnimationStart, new PropertyPath("Opacity"));

            UCStoryboard.Children.Add(doubleAnimationStart);

            UCStoryboard.Begin();
        }

        /// <summary>
        /// Stops the blinking animation of the UC client button
        /// </summary>
        public void StopStroyBoardForUCBrowser(Color color)
        {
            // Sets the final colour and stops the blink if one was started; with no blink started
            // only the colour changes.
            brdrUCClientButton.Background = new SolidColorBrush(color);

            if (UCStoryboard != null)
            {
                UCStoryboard.Stop();
            }
        }
        #endregion

        /// <summary>
        /// Handler shaped for a System.Timers.Timer Elapsed event; it only clears counter.
        /// </summary>
        private void t_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            counter = 0;
        }

        /// <summary>
        /// Stops the in-call timer and resets the talk time
        /// </summary>
        public void stopTimer()
        {
            // Stops the talk-time ticks and zeroes the shared time state. Setting line to -1 also
            // makes any tick that still arrives skip the display update, since inCallTimer_Tick
            // only writes for line > 0.
            timer.Stop();
            App.counter = 0;
            GlobalVariables.hours = 0;
            GlobalVariables.miniute = 0;
            GlobalVariables.seconds = 0;
            GlobalVariables.position = 0;
            GlobalVariables.line = -1;
            Logger.Log(LogLevel.Debug, "Stop Sucessfully");
            GlobalVariables.talkTimeWithoutHours = false;
        }

        /// <summary>
        /// Stops the talk-time text from being written: the clear flag makes inCallTimer_Tick skip
        /// its label update. The label disabled is chosen by the shared GlobalVariables.line value.
        /// </summary>
        public void clearLine(int line)
        {
            GlobalVariables.clear = true;
            switch (GlobalVariables.line)
            {
                case 1:
                    lblDisplayLine1.IsEnabled = false;
                    break;
                case 2:
                    lblDisplayLine2.IsEnabled = false;
                    break;
                case 3:
                    lblDisplayLine3.IsEnabled = false;
                    break;
                case 4:
                    lblDisplayLine4.IsEnabled = false;
                    break;
            }

        }

        #region Display LCD and Time Update Methods
        /// <summary>
        /// Update time based on the time received from bizrtc core
        /// </summary>
        public void updateTime(iSIPDetails_Wrapper iSIPDataToUI)
        {
            try
            {
                Logger.Log(LogLevel.Debug, "Update Time     ::::::: ");
                // Stores the format first, so the clock switches to it even if parsing the time
                // below fails.
                strDtFormatFromCore = iSIPDataToUI.mDateTimeFormat;
                // An empty or too-short core string comes back as an empty string, and
                // Convert.ToDateTime then throws FormatException; it is caught below, and
                // dtSysDtFromCore keeps its old value.
                dtSysDtFromCore = Convert.ToDateTime(ConvertSysDtFromCoreIntoDotNetCompatible(iSIPDataToUI.mSysDateTime));
                Logger.Log(LogLevel.Debug, "Update Time   ===== " + dtSysDtFromCore);
            }
            catch (Exception ex)
            {
                Logger.LogException("UPDATE TIME ", ex);
            }
        }

        /// <summary>
        /// Start the timer for new line opened in the call
        /// </summary>
        public void AppendString(iSIPDetails_Wrapper iSIPDataToUI)
        {
            // Records which LCD line holds the call and snapshots that label's current text into
            // the shared string inCallTimer_Tick uses as the prefix before the talk time.
            GlobalVariables.line = iSIPDataToUI.line;
            switch (GlobalVariables.line)
            {
                case 1:
                    GlobalVariables.displayString_Line1 = lblDisplayLine1.Text;
                    GlobalVariables.displayString_Line1 = GlobalVariables.displayString_Line1.Trim();
                    break;
                case 2:
                    GlobalVariables.displayString_Line2 = lblDisplayLine2.Text;
                    GlobalVariables.displayString_Line2 = GlobalVariables.displayString_Line2.Trim();
                    break;
                case 3:
                    GlobalVariables.displayString_Line3 = lblDisplayLine3.Text;
                    GlobalVariables.displayString_Line3 = GlobalVariables.displayString_Line3.Trim();
                    break;
                case 4:
                    GlobalVariables.displayString_Line4 = lblDisplayLine4.Text;
                    break;
            }
        }

        /// <summary>
        /// Update time based on the time received from bizrtc core
        /// </summary>
        public void UpdateDisplayTime(iSIPDetails_Wrapper iSIPDataToUI)
        {
            Logger.Log(LogLevel.Debug, "Update DisplayTime :: " + iSIPDataToUI.mTalkTime);
            GlobalVariables.clear = false;
            // Talk time arrives colon-separated. The exact text "0:0" is read as minutes and
            // seconds and switches the display to mm:ss; any other value is read as hours, minutes
            // and seconds.
            string[] time = iSIPDataToUI.mTalkTime.Split(':');
            Logger.Log(LogLevel.Debug, "time ::" + time[0]);
            // Only this exact string selects the minutes-only format; talkTimeWithoutHours stays
            // true until stopTimer clears it.
            if (iSIPDataToUI.mTalkTime == "0:0")
            {
                GlobalVariables.hours = 0;
                GlobalVariables.talkTimeWithoutHours = true;
                GlobalVariables.miniute = Convert.ToInt16(time[0]);
                GlobalVariables.seconds = Convert.ToInt16(time[1]);
            }
            else
            {
                // Needs three fields; a two-field value other than "0:0" makes time[2] throw
                // IndexOutOfRangeException, and nothing in this method catches it.
                GlobalVariables.hours = Convert.ToInt16(time[0]);
                GlobalVariables.miniute = Convert.ToInt16(time[1]);
                GlobalVariables.seconds = Convert.ToInt16(time[2]);
            }
            // Starts the per-second ticks; calling it again while running keeps the same timer
            // going.
            timer.Start();
        }

        /// <summary>
        /// Get the position i.e. when to insert the time in the available string in the line
        /// </summary>
        private void getPosition(int pos, int line)
        {
            // Builds GlobalVariables.strPos, the run of spaces placed between the line's text and
            // the talk time. It appends, so the caller clears strPos first.
            int length = 0;
            if (line == 1)
            {
                GlobalVariables.displayString_Line1.Trim();
                length = GlobalVariables.displayString_Line1.Length;
            }
            if (line == 2)
            {
                GlobalVariables.displayString_Line2.Trim();
                length = GlobalVariables.displayString_Line2.Length;
            }
            if (line == 3)
            {
                GlobalVariables.displayString_Line3.Trim();
                length = GlobalVariables.displayString_Line3.Length;
            }
            if (line == 4)
            {
                GlobalVariables.displayString_Line4.Trim();
                length = GlobalVariables.displayString_Line4.Length;
            }
            Logger.Log(LogLevel.Debug, "Display Line text lenght" + length);
            // For a non-empty line the gap is |pos - length| - 1 spaces, with |pos - length|
            // capped at maxLen. Example: pos 12 and a 10-character line give |12 - 10| = 2, so one
            // space; pos 0 and a 40-character line give 40, capped to 28, so 27 spaces.
            if (length > 0)
            {
                int space = 0;
                length = pos - length;
                length = Math.Abs(length);
                // Caps the distance at 28, so the padding never exceeds 27 spaces.
                if (length > maxLen)
                {
                    space = length - maxLen;
                    length = length - space;
                }
                for (int i = 1; i < length; i++)
                {
                    GlobalVariables.strPos = GlobalVariables.strPos + " ";
                }
            }
            else
            {
                // For an empty line, or a line number outside 1 to 4 (length stays 0), the gap is
                // pos - 1 spaces; pos 0 or 1 gives none.
                for (int i = 1; i < pos; i++)
                {
                    GlobalVariables.strPos = GlobalVariables.strPos + " ";
                }
            }
        }

        /// <summary>
        /// Runs once a second while a call is timed. It advances the shared talk-time fields,
        /// formats them, and rewrites the call's LCD line as prefix text, padding and time, padded
        /// to maxLen characters.
        /// </summary>
        private void inCallTimer_Tick(object sender, EventArgs e)
        {
            string displayOnLine = string.Empty;
            int remainingSpaces = 0;
            // Padding is rebuilt from scratch each tick because getPosition only appends.
            GlobalVariables.strPos = string.Empty;
            getPosition(GlobalVariables.position, GlobalVariables.line);
            // Line -1 (set by stopTimer) or 0 skips all counting and display.
            if (GlobalVariables.line > 0)
            {
                if (GlobalVariables.seconds == 59)
                    GlobalVariables.seconds = 0;

                // Talk time wraps to zero after 9:59:59.
                if (GlobalVariables.hours == 9 && GlobalVariables.miniute == 59 && GlobalVariables.seconds == 59)
                {
                    GlobalVariables.hours = 0;
                    GlobalVariables.miniute = 0;
                    GlobalVariables.seconds = 0;
                }

                // Seconds come from App.counter, not from the seconds value parsed in
                // UpdateDisplayTime, so the first tick replaces that value. Example: counter 59
                // becomes 60, passes 59, resets to 0 and adds one minute; minute 60 likewise rolls
                // into the next hour.
                App.counter++;
                if (App.counter > 59)
                {
                    App.counter = 0;
                    GlobalVariables.miniute++;
                    if (GlobalVariables.miniute > 59)
                    {
                        GlobalVariables.miniute = 0;
                        GlobalVariables.hours++;
                    }
                    GlobalVariables.seconds = App.counter;
                }
                else
                {
                    GlobalVariables.seconds = App.counter;
                }
                string strDisplayTime;
                // The fields are joined as "h:m:s" and parsed as a time of day so they can be
                // zero-padded. Example: 0 hours, 5 minutes, 7 seconds shows "05:07" in the
                // minutes-only format and "0:05:07" otherwise.
                if (GlobalVariables.talkTimeWithoutHours)
                {
                    strDisplayTime = DateTime.Parse(GlobalVariables.hours + ":" + GlobalVariables.miniute + ":" + GlobalVariables.seconds).ToString("mm:ss");
                }
                else
                {
                    strDisplayTime = System.DateTime.Parse(GlobalVariables.hours + ":" + GlobalVariables.miniute + ":" + GlobalVariables.seconds).ToString("H:mm:ss");
                }
                // clearLine sets this flag to stop updates; UpdateDisplayTime clears it again.
                if (GlobalVariables.clear == false)
                {
                    int line = GlobalVariables.line;
                    switch (line)
                    {
                        case 1:
                            lblDisplayLine1.Text = "";
                            // When the stored text is longer than the position, it is cut to its
                            // first position characters before the padding and time. Example:
                            // "ABCDEFGHIJ" with position 12 is kept whole, gets one space from
                            // getPosition and "01:05", giving 16 characters.
                            if (GlobalVariables.displayString_Line1.Length > 0 && GlobalVariables.displayString_Line1.Length > GlobalVariables.position)
                            {
                                lblDisplayLine1.Text = GlobalVariables.displayString_Line1.Remove(GlobalVariables.position) + GlobalVariables.strPos + strDisplayTime;
                            }
                            else
                            {
                                lblDisplayLine1.Text = GlobalVariables.displayString_Line1 + GlobalVariables.strPos + strDisplayTime;
                            }
                            // Short results are padded to 28 characters; the 16-character example
                            // above gets 12 trailing spaces. displayOnLine starts empty each tick,
                            // so only one line's padding is built.
                            if (lblDisplayLine1.Text.Length < maxLen)
                            {
                                remainingSpaces = maxLen - lblDisplayLine1.Text.Length;
                                for (int i = 0; i < remainingSpaces; i++)
                                {
                                    displayOnLine += " ";
                                }
                                lblDisplayLine1.Text += displayOnLine;
                            }
                            break;
                        case 2:
                            lblDisplayLine2.Text = "";
                            if (GlobalVariables.displayString_Line2.Length > 0 && GlobalVariables.displayString_Line2.Length > GlobalVariables.position)
                            {
                                lblDisplayLine2.Text = GlobalVariables.displayString_Line2.Remove(GlobalVariables.position) + GlobalVariables.strPos + strDisplayTime;
                            }
                            else
                            {
                                lblDisplayLine2.Text = GlobalVariables.displayString_Line2 + GlobalVariables.strPos + strDisplayTime;
                            }
                            if (lblDisplayLine2.Text.Length < maxLen)
                            {
                                remainingSpaces = maxLen - lblDisplayLine2.Text.Length;
                                for (int i = 0; i < remainingSpaces; i++)
                                {
                                    displayOnLine += " ";
                                }
                                lblDisplayLine2.Text += displayOnLine;
                            }
                            break;
                        case 3:
                            lblDisplayLine3.Text = "";
                            if (GlobalVariables.displayString_Line3.Length > 0 && GlobalVariables.displayString_Line3.Length > GlobalVariables.position)
                            {
                                lblDisplayLine3.Text = GlobalVariables.displayString_Line3.Remove(GlobalVariables.position) + GlobalVariables.strPos + strDisplayTime;
                            }
                            else
                            {
                                lblDisplayLine3.Text = GlobalVariables.displayString_Line3 + GlobalVariables.strPos + strDisplayTime;
                            }
                            if (lblDisplayLine3.Text.Length < maxLen)
                            {
                                remainingSpaces = maxLen - lblDisplayLine3.Text.Length;
                                for (int i = 0; i < remainingSpaces; i++)
                                {
                                    displayOnLine += " ";
                                }
                                lblDisplayLine3.Text += displayOnLine;
                            }
                            break;
                        case 4:
                            // The fourth line shows the time alone, without prefix or padding.
                            lblDisplayLine4.Text = strDisplayTime;
                            break;
                    }
                }
            }
        }
        #endregion

        #region Display Lines
        /// <summary>
        /// Tick method for timer called every second
        /// </summary>
        void displayLineTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                TimeSpan second = TimeSpan.FromSeconds(1);                              // Get 1 second
                dtSysDtFromCore = dtSysDtFromCore + second;                             // Advance the time received from core by the tick's 1 second.

                // The core time is advanced even when the clock is not shown, so it stays current
                // for when display time is switched on. A format string DateTime.ToString rejects
                // throws FormatException, which is logged below.
                if (isDisplayTime)
                {
                    switch (dateTimePos)
                    {
                        case 1: lblDisplayLine1.Text = dtSysDtFromCore.ToString(strDtFormatFromCore).ToUpper();
                            break;
                        case 2: lblDisplayLine2.Text = dtSysDtFromCore.ToString(strDtFormatFromCore).ToUpper();
                            break;
                        case 3: lblDisplayLine3.Text = dtSysDtFromCore.ToString(strDtFormatFromCore).ToUpper();
                            break;
                        case 4: lblDisplayLine4.Text = dtSysDtFromCore.ToString(strDtFormatFromCore).ToUpper();
                            break;
                    }
                    
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("UPDATE DSIPLAY LINE FOR SV91 ON TIMER TICK", ex);
            }
        }

        /// <summary>
        /// Update the display lines and set the time in the given positions
        /// </summary>
        public void UpdateDisplayLines(iSIPDetails_Wrapper iSIPDataToUI)
        {
            try
            {
                Logger.Log(LogLevel.Debug, "Disppayl line data::" + iSIPDataToUI.line);                         //Debugging
                // Taken from every update, so an update without display time stops the clock line
                // from being rewritten each tick.
                isDisplayTime = iSIPDataToUI.mIsDisplayTime;
                // Needs at least four entries; a shorter array throws IndexOutOfRangeException at
                // the first missing index, which is caught below, leaving the earlier labels
                // already changed.
                if (iSIPDataToUI.mDisplayLines != null && iSIPDataToUI.mDisplayLines.Length > 0)
                {
                    // Set Display line text
                    lblDisplayLine1.Text = iSIPDataToUI.mDisplayLines[0];
                    GlobalVariables.displayString_Line1 = lblDisplayLine1.Text.Trim();
                    Logger.Log(LogLevel.Debug, "DisplayLine_1=::" + GlobalVariables.displayString_Line1);        //Debugging

                    lblDisplayLine2.Text = iSIPDataToUI.mDisplayLines[1];
                    GlobalVariables.displayString_Line2 = lblDisplayLine2.Text.Trim();
                    Logger.Log(LogLevel.Debug, "DisplayLine_2::" + GlobalVariables.displayString_Line2);        //Debugging

                    lblDisplayLine3.Text = iSIPDataToUI.mDisplayLines[2];
                    GlobalVariables.displayString_Line3 = lblDisplayLine3.Text.Trim();
                    Logger.Log(LogLevel.Debug, "DisplayLine_3::" + GlobalVariables.displayString_Line3);        //Debugging

                    lblDisplayLine4.Text = iSIPDataToUI.mDisplayLines[3];
                    GlobalVariables.displayString_Line4 = lblDisplayLine4.Text;

                    // Check display option for datetime status
                    if (isDisplayTime)
                    {
                        strDtFormatFromCore = iSIPDataToUI.mDateTimeFormat;                         // For example:  Hh:mm:ss
                        // The event's line number is reused as the clock line.
                        dateTimePos = iSIPDataToUI.line;

                        // Validate Date time position event ... it should be within range of 1 to 4.
                        if (dateTimePos < 1 || dateTimePos > 4)
                        {
                            if (BizRTC.serverType_ == BizRTC.SERVER_SV9500)
                            {
                                dateTimePos = 3;
                            }
                            else
                            {
                                dateTimePos = 1;
                            }
                        }

                        Logger.Log(LogLevel.Debug, "System Date from Core::: Position:" + dtSysDtFromCore + ":: " + dateTimePos);      //Debugging

                        // The clock is drawn at once so it appears without waiting up to a second
                        // for the next tick, and it replaces the text just set on that label.
                        switch (dateTimePos)
                        {
                            case 1: lblDisplayLine1.Text = dtSysDtFromCore.ToString(strDtFormatFromCore).ToUpper();
                                break;
                            case 2: lblDisplayLine2.Text = dtSysDtFromCore.ToString(strDtFormatFromCore).ToUpper();
                                break;
                            case 3: lblDisplayLine3.Text = dtSysDtFromCore.ToString(strDtFormatFromCore).ToUpper();
                                break;
                            case 4: lblDisplayLine4.Text = dtSysDtFromCore.ToString(strDtFormatFromCore).ToUpper();
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("UPDATE DSIPLAY LINES", ex);
            }
        }

        /// <summary>
        /// Convert the system time received from bizpro core into a display format
        /// </summary>
        private string ConvertSysDtFromCoreIntoDotNetCompatible(string mSysDateTime)
        {
            string strDateTemp = string.Empty;
            try
            {
                // Null or empty input returns an empty string.
                if (!string.IsNullOrEmpty(mSysDateTime))
                {
                    Logger.Log(LogLevel.Debug, "mSysDateTime from Core :" + mSysDateTime, "DialerUC.xmal");
                    // Takes the first ten characters as the date and the eight characters starting
                    // at index 13 as the time, skipping the three characters between them. Input
                    // shorter than 21 characters throws ArgumentOutOfRangeException, which is
                    // logged below and returns an empty string.
                    strDateTemp = mSysDateTime.Substring(0, 10);
                    string strTimeTemp = mSysDateTime.Substring(13, 8);
                    // Colons in the date part become dashes so Convert.ToDateTime can read it; the
                    // result is the date, a space, and the time.
                    strDateTemp = strDateTemp.Replace(':', '-');
                    strDateTemp = strDateTemp + " " + strTimeTemp;
                    Logger.Log(LogLevel.Debug, "mSysDateTime from Core :" + mSysDateTime, "DialerUC.xmal");
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("Parse System Date Time From Core Into .NET compatible format", ex);
                return string.Empty;
            }
            return strDateTemp;
        }
        #endregion

        /// <summary>
        /// The video key only shows an information message; nothing is posted to the wrapper.
        /// </summary>
        private void Control_VideoMouseUp(object sender, MouseButtonEventArgs e)
        {
            System.Windows.MessageBox.Show("This feature will be available in next release",
                                                "Information",
                                                     MessageBoxButton.OK,
                                                         MessageBoxImage.Information);

        }

        /// <summary>
        /// Opens the DSS console or brings an open one to the front. GlobalVariables.dssVisibility
        /// decides which: above 0 means a console is open.
        /// </summary>
        private void imgDss_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Handled first so the click does not route on to parent elements.
            e.Handled = true;

            dss_window.Visibility = Visibility.Collapsed;

            // An open console is raised; a new one is built only when none is open.
            if (GlobalVariables.dssVisibility > 0)
            {
                // Setting Topmost true and then straight back to false raises the most recently
                // opened console above other windows without leaving it pinned on top.
                Window lastOpened = Application.Current.Windows.OfType<DSS>().LastOrDefault();
                lastOpened.Topmost = true;
                if (lastOpened.Topmost == true)
                {
                    lastOpened.Topmost = false;
                }
            }
            else
            {
                // A new console receives the stored lamp states before it is shown, when at least
                // one of the two lamp sets exists.
                DSS dss = new DSS();
                if (GlobalVariables.Redlamp != null || GlobalVariables.Otherlamp != null)
                {
                    dss.UpdateDSSKeys(GlobalVariables.Redlamp, GlobalVariables.Otherlamp);
                }
                Logger.Log(LogLevel.Debug, "DSS Visibility Set 1");
                // Marks a console as open so the next click raises it instead of opening another.
                GlobalVariables.dssVisibility = 1;
                dss.ShowInTaskbar = true;
                dss.Show();
            }
        }

        /// <summary>
        /// Slide opens up the left menu (Transfer, Hold etc) on button click
        /// </summary>
        private void upArrow_KeyDown(object sender, MouseButtonEventArgs e)
        {
            // Shows the services panel and shrinks the program-key list from 479 to 290 so both
            // fit; downArrow_KeyDown reverses the height.
            GridServices.Visibility = Visibility.Visible;
            imgDownArrow.Visibility = Visibility.Visible;
            imgUpArrow.Visibility = Visibility.Collapsed;
            lvPKeys.Height = 290;
            if (App.ActiveAccount.IsVolumeControl)
                brdrVolumeControl.Visibility = Visibility.Visible;
            else
                brdrVolumeControl.Visibility = Visibility.Hidden;

            // With emergency calling enabled both emergency buttons follow the hide setting;
            // disabled accounts show only the plain button, wired to the disabled handler, with
            // the disabled colour.
            if (App.ActiveAccount.EnableEmergencyCalling)
            {
                if (!App.ActiveAccount.IsHideEmergencyButton)
                {
                    brdrEmergencyCallButton.Visibility = Visibility.Visible;
                    brdrEmergencyCallButtonEnable.Visibility = Visibility.Visible;
                }
                else
                {
                    brdrEmergencyCallButton.Visibility = Visibility.Collapsed;
                    brdrEmergencyCallButtonEnable.Visibility = Visibility.Collapsed;
                }
                // Removing the handler before adding it keeps one subscription however often the
                // panel is opened.
                brdrEmergencyCallButtonEnable.MouseLeftButtonUp -= brdrEmergencyCallButton_MouseLeftButtonUp;
                brdrEmergencyCallButtonEnable.MouseLeftButtonUp += brdrEmergencyCallButton_MouseLeftButtonUp;
                txtEmergencyCallEnable.Foreground = Brushes.Red;
            }
            else
            {
                // With emergency calling disabled and the button not hidden, only the plain button
                // is made visible; the enable button keeps its current visibility.
                if (!App.ActiveAccount.IsHideEmergencyButton)
                    brdrEmergencyCallButton.Visibility = Visibility.Visible;
                else
                {
                    brdrEmergencyCallButton.Visibility = Visibility.Collapsed;
                    brdrEmergencyCallButtonEnable.Visibility = Visibility.Collapsed;
                }
                // Same remove-then-add pattern, so repeated opening does not stack the disabled
                // handler.
                brdrEmergencyCallButton.MouseLeftButtonUp -= brdrEmergencyCallButtonDisabled_MouseLeftButtonUp;
                brdrEmergencyCallButton.MouseLeftButtonUp += brdrEmergencyCallButtonDisabled_MouseLeftButtonUp;
                txtEmergencyCall.Foreground = Application.Current.Resources["EmergencyDisabledBrush"] as SolidColorBrush;
                txtEmergencyCall.FontWeight = FontWeights.Bold;
            }
        }

        /// <summary>
        /// Slide closes the left menu (Transfer, Hold etc) on button click
        /// </summary>
        private void downArrow_KeyDown(object sender, MouseButtonEventArgs e)
        {
            // Collapses the services panel, gives the program-key list its full 479 height, and
            // hides the volume popup if it was open.
            GridServices.Visibility = Visibility.Collapsed;
            imgUpArrow.Visibility = Visibility.Visible;
            lvPKeys.Height = 479;
            if (GridVolumeControl.Visibility == Visibility.Visible)
                GridVolumeControl.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Opens the DSS labeling page in the default browser
        /// </summary>
        private void brdrDssLabeling_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                string platformStr = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ProductName", "").ToString();
                Logger.Log(LogLevel.Debug, "ProductName ::" + System.Environment.OSVersion.ToString());
                
                    // The flag is set and the restart notice shown before the browser opens.
                    GlobalVariables.dssLabeling = true;
                    MessageBox.Show("Please restart MLC application after submitting the DSS labels on default browser.", "Information", MessageBoxButton.OK, MessageBoxImage.Information);

                    // Builds the labeling URL from the account's web address with site key, user
                    // name and password, each passed through WebUtility.UrlEncode so reserved
                    // characters survive, plus fixed product and device values.
                    string uri = App.ActiveAccount.DSS_WEBURL + "?site_key=" + System.Net.WebUtility.UrlEncode(App.ActiveAccount.SiteKey) + "&product_code=mlc&sip_username=" + System.Net.WebUtility.UrlEncode(App.ActiveAccount.Username) + "&sip_password=" + System.Net.WebUtility.UrlEncode(App.ActiveAccount.Password) + "&device_type=tablet";
                    Logger.Log(LogLevel.Debug, "URI ::" + App.ActiveAccount.DSS_WEBURL);
                    // Starting a URL opens it with the system's default handler for it; a failure
                    // is logged at debug level and not shown to the user.
                    Process.Start(uri);
                
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Debug, "DSS Labeliing" +ex);
            }
        }

        /// <summary>
        /// Swallows every key press so the keyboard cannot move the selection and post program
        /// keys.
        /// </summary>
        private void lvPKeys_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// To deselect the Pkey when it was selected to make a call back
        /// </summary>
        private void lvPKeys_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (lvPKeys == null)
            {
                return;
            }
            if (lvPKeys.SelectedIndex == -1)
            {
                return;
            }
            try
            {
                // Clearing the selection before the click lands lets the same program key raise
                // SelectionChanged again when clicked twice in a row.
                lvPKeys.SelectedIndex = -1;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Volume Control popup
        /// </summary>
        private void brdrVolumeControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Reloads the slider values first so the popup opens with the saved or default levels.
            setDefaultMediaAmplificationValue();
            // Toggles the popup, and the button background shows whether it is open.
            if (GridVolumeControl.Visibility == Visibility.Visible)
            {
                GridVolumeControl.Visibility = Visibility.Collapsed;
                brdrVolumeControl.Background = Brushes.White;
            }
            else
            {
                GridVolumeControl.Visibility = Visibility.Visible;
                brdrVolumeControl.Background = Brushes.LightSteelBlue;
            }
        }

        /// <summary>
        /// Updating the speakeramplifier related value into settings file
        /// and sending event to the BYODcore
        /// </summary>
        private void SpeakerSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Convert.ToInt16 rounds a fractional slider value to the nearest integer, halves to
            // even (2.5 saves as 2), while the unrounded value is passed on below. Settings are
            // saved on every change.
            Settings.Default.SpeakerVol = Convert.ToInt16(e.NewValue);
            Settings.Default.Save();
            // Passes the slider value on as text, unrounded.
            Utils.amplifySpeaker(e.NewValue.ToString());
        }

        /// <summary>
        /// Updating the micamplifier related value into settings file
        /// and sending event to the BYODcore
        /// </summary>
        private void MICSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Same rounding and save as the speaker slider, applied to the mic level.
            Settings.Default.MicVol = Convert.ToInt16(e.NewValue);
            Settings.Default.Save();
            Utils.amplifyMic(e.NewValue.ToString());
        }

        /// <summary>
        /// Refreshes the recording button from the account's recording option and the saved choice,
        /// then tells the wrapper whether recording is on. Passing true first clears the saved
        /// choice.
        /// </summary>
        public void setCallRecordingStatus(bool bReset)
        {
            bool isCallRecordingOn = false;

            // A reset is saved before the checks below, so it always ends with OFF sent.
            if (bReset)
            {
                Settings.Default.IsCallRecording = false;
                Settings.Default.Save();
            }

            // No button is shown for the none and automatic options; isCallRecordingOn stays false
            // for both, so OFF is sent.
            if (App.ActiveAccount.recOptions == (int)Utils.RecOptions.RECORDING_METHOD_NONE || App.ActiveAccount.recOptions == (int)Utils.RecOptions.RECORDING_METHOD_AUTOMATIC)
            {
                brdrCallRecording.Visibility = Visibility.Collapsed;
            }
            else
            {
                brdrCallRecording.Visibility = Visibility.Visible;

                // For other options the button shows the saved choice, and ON is sent only when
                // that choice is on.
                if (Settings.Default.IsCallRecording == true)
                {
                    imgRecordingOn.Visibility = Visibility.Visible;
                    imgRecordingOff.Visibility = Visibility.Hidden;
                    isCallRecordingOn = true;
                }
                else
                {
                    imgRecordingOn.Visibility = Visibility.Hidden;
                    imgRecordingOff.Visibility = Visibility.Visible;
                }
            }

            if (isCallRecordingOn)
                Utils.SendEventToWrapper(BizRTC.CLIENT_CALLRECORDING_ON);
            else
                Utils.SendEventToWrapper(BizRTC.CLIENT_CALLRECORDING_OFF);
        }

        private void brdrCallRecording_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Logger.Log(LogLevel.Info, " Mouse Down On Visible", this.GetType().Name);
            // The choice cannot change while any call line exists; the click is logged and
            // ignored.
            if (App.GUILines.Count > 0)
            {
                Logger.Log(LogLevel.Info, "Cannot change the Call Recording Status in call :: " + App.GUILines.Count, this.GetType().Name);
                return;
            }

            // Only the manual option toggles; clicks under any other option do nothing.
            if (App.ActiveAccount.recOptions == (int)Utils.RecOptions.RECORDING_METHOD_MANUAL)
            {
                Logger.Log(LogLevel.Info, "Recording Option ::  " + App.ActiveAccount.recOptions, this.GetType().Name);
                // Each toggle flips the images, sends the matching event and saves the new choice,
                // so the next setCallRecordingStatus(false) restores it.
                if (Settings.Default.IsCallRecording == false)
                {
                    Logger.Log(LogLevel.Info, "Is Call Recording  ::  False", this.GetType().Name);
                    imgRecordingOn.Visibility = Visibility.Visible;
                    imgRecordingOff.Visibility = Visibility.Hidden;
                    Utils.SendEventToWrapper(BizRTC.CLIENT_CALLRECORDING_ON);
                    Settings.Default.IsCallRecording = true; Settings.Default.Save();
                }
                else
                {
                    Logger.Log(LogLevel.Info, "Is Call Recording  ::  True", this.GetType().Name);
                    imgRecordingOff.Visibility = Visibility.Visible;
                    imgRecordingOn.Visibility = Visibility.Hidden;
                    Utils.SendEventToWrapper(BizRTC.CLIENT_CALLRECORDING_OFF);
                    Settings.Default.IsCallRecording = false; Settings.Default.Save();
                }
            }
        }
        private void brdrCallRecording_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Emergency Call Button event
        /// </summary>
        /// <param name="e"></param>
        private void brdrEmergencyCallButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
                // A new check911 object is created on every click and EmergencyCheck is called on
                // it.
                check911 emergencyCheck = new check911();
                emergencyCheck.EmergencyCheck();
        }

        /// <summary>
        /// Emergency Call Button Disabled event
        /// </summary>
        /// <param name="e"></param>
        private void brdrEmergencyCallButtonDisabled_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }
        /// <summary>
        /// Blink phase for displayAnswerKey_Tick; starts at 1 so the first tick shows the plain
        /// picture.
        /// </summary>
        int index = 1;
    }
}
