/*
 * Asks the user which emergency location to use before an emergency call. Choosing a location
 * presses a programmable key through the bizRTC wrapper. With entries in EmergencyPKeyList, each
 * comma-separated "index:label" pair becomes a button, and a Dismiss button follows them. With
 * none, a message, a Dial button and a Dismiss button are shown, and Dial calls the first number
 * in EmergencyCallList. When LocationSelectionTimeout is positive, a timer started in the
 * constructor presses the default key on expiry. In the empty-list layout it also dials. The click
 * handlers and the Closing handler stop the timer so that the automatic choice cannot follow a
 * manual one.
 */
using ZENROVIK.Helpers;
using Newtonsoft.Json.Linq;
using System;
using System.Device.Location;
using System.Linq;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using bizRTCWrapper;
using System.Windows.Interop;

namespace ZENROVIK.Views
{
    /// <summary>
    /// Interaction logic for LocationConfirmation.xaml
    /// </summary>
    public partial class LocationConfirmation : Window
    {
        /// <summary>
        /// The interval is read once, in seconds, when the window is created; it is started only
        /// when the timeout is positive.
        /// </summary>
        public DispatcherTimer timer = new DispatcherTimer
        {
            Interval = TimeSpan.FromSeconds(App.ActiveAccount.LocationSelectionTimeout)
        };
        /// <summary>
        /// Set only by locationButton_Click, which also closes the window.
        /// </summary>
        public bool isLocationSelected = false;
        private UIInfo_Wrapper objUIInfo;
        private LineData lineData;
        private CommunicationEngine communicationEngine;

        // The list without its final '$'; an empty list stays empty.
        private string StringEmergencyCallList = App.ActiveAccount.EmergencyCallList.Substring(0, Math.Max(0, App.ActiveAccount.EmergencyCallList.Length - 1));
        /// <summary>
        /// Placeholder until DialUsingIPnetwork splits StringEmergencyCallList into it.
        /// </summary>
        private string[] ArrayStringEmergencyCallList = new string[1] { "" };

        public LocationConfirmation()
        {
            InitializeComponent();

            if (App.ActiveAccount.EmergencyPKeyList.Length > 0)
            {
                int count = App.ActiveAccount.EmergencyPKeyList.Count(f => f == ',');

                // Each entry is "index:label"; for "3:Lobby" the colon is at 1, the label length
                // is 7 - 1 - 1 = 5, so the button shows "Lobby" and its Tag is "3".
                string[] ArrayEmergencyPKeyList = App.ActiveAccount.EmergencyPKeyList.Split(',');
                for (int i = 0; i < ArrayEmergencyPKeyList.Length; i++)
                {
                    RowDefinition rowDef1 = new RowDefinition();
                    rowDef1.Height = new GridLength(1, GridUnitType.Auto);
                    MainGrid.RowDefinitions.Add(rowDef1);

                    Button locationButton = new Button();
                    int colonIndex = ArrayEmergencyPKeyList[i].IndexOf(':');
                    Logger.Log(LogLevel.Debug, "ArrayEmergencyPKeyList[i]" + ArrayEmergencyPKeyList[i]);
                    int length = ArrayEmergencyPKeyList[i].Length - colonIndex - 1;
                    Logger.Log(LogLevel.Debug, "length" + length);
                    Logger.Log(LogLevel.Debug, "colonIndex" + colonIndex);
                    locationButton.Content = ArrayEmergencyPKeyList[i].Substring(colonIndex + 1, length);
                    // The key index is kept as text and converted to an int by
                    // locationButton_Click.
                    locationButton.Tag = ArrayEmergencyPKeyList[i].Substring(0, colonIndex);
                    locationButton.Height = 30;
                    locationButton.Margin = new Thickness(3);
                    locationButton.FontWeight = FontWeights.DemiBold;
                    locationButton.Click += locationButton_Click;
                    MainGrid.Children.Add(locationButton);
                    // Location buttons take rows 1 to n, and the Dismiss button below takes row n
                    // + 1.
                    Grid.SetRow(locationButton, i + 1);
                    Grid.SetColumn(locationButton, 0);
                    Grid.SetColumnSpan(locationButton, 2);
                }
                RowDefinition rowDefd = new RowDefinition();
                rowDefd.Height = new GridLength(1, GridUnitType.Auto);
                MainGrid.RowDefinitions.Add(rowDefd);
                Button dismissButton = new Button();
                dismissButton.Content = "Dismiss";
                dismissButton.Height = 30;
                dismissButton.Margin = new Thickness(3);
                dismissButton.FontWeight = FontWeights.DemiBold;
                dismissButton.Foreground = Brushes.Red;
                dismissButton.Click += Dismissbtn_Click;
                MainGrid.Children.Add(dismissButton);
                Grid.SetRow(dismissButton, ArrayEmergencyPKeyList.Length + 1);
                Grid.SetColumn(dismissButton, 0);
                Grid.SetColumnSpan(dismissButton, 10);

                if (App.ActiveAccount.LocationSelectionTimeout > 0)
                {
                    // The handler is attached right after Start, which is fine because the first
                    // tick comes only after the full interval.
                    timer.Start();
                    // Reaching the tick means no button was clicked, since each click stops the
                    // timer. The default key is pressed, and isLocationSelected is still false, so
                    // the window then closes.
                    timer.Tick += (sender, args) =>
                    {
                        timer.Stop();
                        pressPkey(App.ActiveAccount.DefaultEmergencyPkeyIndex);
                        if(!isLocationSelected)
                        {
                            Close();

                        }

                    };
                }
            }
            else
            {
                // No location keys: both buttons share row 1, and their opposite left and right
                // margins put Dial on the left and Dismiss on the right.
                tbLocationMessage.Text = "No location set for emergency dial. Proceeding with dialing the emergency number set for a default location";
                RowDefinition rowDefd = new RowDefinition();
                rowDefd.Height = new GridLength(1, GridUnitType.Auto);
                MainGrid.RowDefinitions.Add(rowDefd);
                Button Dialbtn = new Button();
                Dialbtn.Content = "Dial";
                Dialbtn.Height = 30;
                Dialbtn.Margin = new Thickness(10, 10, 110, 10);
                Dialbtn.FontWeight = FontWeights.DemiBold;
                Dialbtn.Click += DialBtn_Click;
                Dialbtn.Foreground = new SolidColorBrush(Colors.Blue); ;
                MainGrid.Children.Add(Dialbtn);
                Grid.SetRow(Dialbtn, 1);
                Grid.SetColumn(Dialbtn, 0);
                Grid.SetColumnSpan(Dialbtn, 10);

                Button dismissButton = new Button();
                dismissButton.Content = "Dismiss";
                dismissButton.Height = 30;
                dismissButton.Margin = new Thickness(115, 10, 10, 10);
                dismissButton.FontWeight = FontWeights.DemiBold;
                dismissButton.Click += Dismiss_button_Click;
                dismissButton.Foreground = new SolidColorBrush(Colors.Red);
                MainGrid.Children.Add(dismissButton);
                Grid.SetRow(dismissButton, 1);
                Grid.SetColumn(dismissButton, 0);
                Grid.SetColumnSpan(dismissButton, 10);
                if (App.ActiveAccount.LocationSelectionTimeout > 0)
                {
                    timer.Start();
                    // On timeout this layout both presses the default key and dials the first
                    // emergency number, the same call the Dial button makes.
                    timer.Tick += (sender, args) =>
                    {
                        timer.Stop();
                        pressPkey(App.ActiveAccount.DefaultEmergencyPkeyIndex);
                        if (!isLocationSelected)
                        {
                            DialUsingIPnetwork();
                            Close();
                        }
                    };
                }
            }
        }

        /// <summary>
        /// Posts a key-press event whose code is the programmable-key base plus the index, so index
        /// 2 sends base + 2. A new wrapper object and engine are made for each press. It also stops
        /// the timer, so any press, manual or automatic, cancels the pending automatic one.
        /// </summary>
        void pressPkey(int index)
        {
            Logger.Log(LogLevel.Warning, "index" + index);
            UIInfo_Wrapper objUIInfo = new UIInfo_Wrapper();
            objUIInfo.iEvent = Helpers.BizRTC.GUI_EVENT_ISIP_KEY_PRESS;
            objUIInfo.iKeyCode = Helpers.BizRTC.ISIP_KEY_CODE_PROGRAM_KEY_BASE + index;
            Logger.Log(LogLevel.Warning, " PKey Pressed : " + objUIInfo.iKeyCode, this.GetType().Name);
            CommunicationEngine communicationEngine = new CommunicationEngine();
            communicationEngine.PostEventToWrapper(objUIInfo);
            if (App.ActiveAccount.LocationSelectionTimeout > 0)
            {
                timer.Stop();
            }
        }
        private void locationButton_Click(object sender, RoutedEventArgs e)
        {
            // The Tag holds the text before the colon, e.g. "3", which becomes key index 3.
            int bId = Convert.ToInt32(((Button)sender).Tag);
            pressPkey(bId);
            isLocationSelected = true;
            Close();
        }
        /// <summary>
        /// Handler for the Dismiss button in the layout with location keys: it stops the timer and
        /// closes without pressing any key.
        /// </summary>
        private void Dismissbtn_Click(object sender, RoutedEventArgs e)
        {
            Logger.Log(LogLevel.Info, "Dismiss selected", GetType().Name);
            if (App.ActiveAccount.LocationSelectionTimeout > 0)
            {
                timer.Stop();
            }
            Close();
        }
        /// <summary>
        /// Same behavior as Dismissbtn_Click; this one is wired to the Dismiss button of the layout
        /// without location keys.
        /// </summary>
        private void Dismiss_button_Click(object sender, RoutedEventArgs e)
        {
            Logger.Log(LogLevel.Info, "Dismiss selected", GetType().Name);
            if (App.ActiveAccount.LocationSelectionTimeout > 0)
            {
                timer.Stop();
            }
            Close();
        }
        /// <summary>
        /// Dials before stopping the timer and closing, so the call is placed even though the
        /// window goes away at once.
        /// </summary>
        private void DialBtn_Click(object sender, RoutedEventArgs e)
        {
            DialUsingIPnetwork();
            if (App.ActiveAccount.LocationSelectionTimeout > 0)
            {
                timer.Stop();
            }
            Close();
        }

        /// <summary>
        /// Takes only the first entry of the list and drops its last two characters, the last being
        /// the type digit. Math.Max keeps entries shorter than two characters from giving a
        /// negative length. With an empty list the number is empty, so no call is made.
        /// </summary>
        public void DialUsingIPnetwork()
        {
            ArrayStringEmergencyCallList = StringEmergencyCallList.Split('$');
            string number = ArrayStringEmergencyCallList[0].Substring(0, Math.Max(0, ArrayStringEmergencyCallList[0].Length - 2));
            Logger.Log(LogLevel.Info, "Call made to:" + number, GetType().Name);
            if (number.Length > 0)
            {
                ZENROVIK.Helpers.Utils.MakeCall(number);
            }
        }

        /// <summary>
        /// Stops the timer however the window closes, so a pending tick cannot press a key or dial
        /// after the window is gone.
        /// </summary>
        private void myWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (App.ActiveAccount.LocationSelectionTimeout > 0)
            {
                timer.Stop();
            }
        }

    }
}
