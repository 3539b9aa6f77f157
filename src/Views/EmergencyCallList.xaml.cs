/*
 * Builds a window listing the account's emergency numbers and dials the one the user clicks. The
 * constructor splits the '$'-separated EmergencyCallList into entries and adds one grid row per
 * entry, each with a type icon, the number text and a clickable phone icon. The final character of
 * each entry chooses the icon, and the entry minus its last two characters is the number shown.
 * The phone icon's Tag holds the entry's index, and poly_MouseDown re-splits the same string,
 * takes the number at that index, dials it and closes the window.
 */
using ZENROVIK.Helpers;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ZENROVIK.Views
{
    /// <summary>
    /// Interaction logic for EmergencyCallList.xaml
    /// </summary>
    public partial class EmergencyCallList : Window
    {

        /// <summary>
        /// Drops the list's final character before splitting: for "A1$B2$" this yields "A1$B2",
        /// which splits into two entries instead of leaving an empty third entry whose
        /// last-character lookup would fail.
        /// </summary>
        public string StringEmergencyCallList = App.ActiveAccount.EmergencyCallList.Substring(0, App.ActiveAccount.EmergencyCallList.Length - 1);
        public string[] ArrayStringEmergencyCallList = new string[1] { "" };
        public EmergencyCallList()
        {
            InitializeComponent();

            // The loop index is both the grid row and the Tag on the phone icon, so the row order
            // and the order used by poly_MouseDown stay the same.
            ArrayStringEmergencyCallList = StringEmergencyCallList.Split('$');
            for (int i = 0; i < ArrayStringEmergencyCallList.Length; i++)
            {
                Logger.Log(LogLevel.Debug, "arr" + ArrayStringEmergencyCallList[i] + "i" + i, "EmergencyCallList");
                Logger.Log(LogLevel.Debug, "arr" + ArrayStringEmergencyCallList[i][ArrayStringEmergencyCallList[i].Length - 1] .ToString()+ "ArrayStringEmergencyCallList[i].Length" + ArrayStringEmergencyCallList[i].Length, "EmergencyCallList");
                RowDefinition rowDef1 = new RowDefinition();
                rowDef1.Height = new GridLength(1, GridUnitType.Auto);
                MainGrid.RowDefinitions.Add(rowDef1);
                Border border1 = new Border();
                border1.BorderBrush = Brushes.Gray;
                border1.BorderThickness = new Thickness(0, 0, 0, 1);
                StackPanel stackPanel = new StackPanel();
                stackPanel.Orientation = Orientation.Horizontal;
                Image img = new Image();
                string fileName = "ic_emergency_call.png";
                // The last character picks the icon: '1' police, '2' medical, '3' fire, and any
                // other character keeps the generic emergency icon.
                char emergencyType = ArrayStringEmergencyCallList[i][ArrayStringEmergencyCallList[i].Length - 1];
                Logger.Log(LogLevel.Debug, "temp" + emergencyType, "EmergencyCallList");

                if (emergencyType == '1')
                {
                    fileName = "ic_police.png";
                }
                else if (emergencyType == '2')
                {
                    fileName = "ic_medical.png";
                }
                else if (emergencyType == '3')
                {
                    fileName = "ic_fire.png";
                }
                Uri uri = new Uri("/Images/" + fileName, UriKind.Relative);
                BitmapImage stream = new BitmapImage(uri);
                img.Stretch = Stretch.Uniform;
                img.Margin = new Thickness(15, 5, 5, 5);
                img.Height = 30;
                img.Source = stream;
                RenderOptions.SetBitmapScalingMode(img, BitmapScalingMode.HighQuality);

                TextBlock num = new TextBlock
                {
                    Foreground = Brushes.Black,
                    FontWeight = FontWeights.Bold,
                    VerticalAlignment = VerticalAlignment.Center,
                    Margin = new Thickness(35, 5, 35, 5),
                    FontSize = 20
                };
                // Shows the entry without its last two characters, so an entry of length 6 shows
                // only its first 4 characters; the final one is the type digit read above.
                num.Text = ArrayStringEmergencyCallList[i].Substring(0, ArrayStringEmergencyCallList[i].Length - 2);

                Image phoneImg = new Image();
                Uri phoneUri = new Uri("/Images/ic_call_red.png", UriKind.Relative);
                BitmapImage phoneStream = new BitmapImage(phoneUri);
                phoneImg.Stretch = Stretch.Uniform;
                RenderOptions.SetBitmapScalingMode(phoneImg, BitmapScalingMode.HighQuality);
                phoneImg.Margin = new Thickness(15, 5, 5, 5);
                phoneImg.Height = 25;
                phoneImg.Source = phoneStream;
                phoneImg.MouseDown += poly_MouseDown;
                // Stores the row index, which poly_MouseDown casts back to int to find the
                // matching entry.
                phoneImg.Tag = i;
                phoneImg.Cursor = Cursors.Hand;
                stackPanel.Children.Add(img);
                stackPanel.Children.Add(num);
                stackPanel.Children.Add(phoneImg);
                border1.Child = stackPanel;
                MainGrid.Children.Add(border1);
                // Row i is the row definition added earlier in this same iteration.
                Grid.SetRow(border1, i);
                Grid.SetColumn(border1, 0);
            }

        }


        /// <summary>
        /// Handles a click on a phone icon: it re-splits the stored list, strips the last two
        /// characters of the entry at the icon's index and dials the result. The window then
        /// closes, so each opening places at most one call.
        /// </summary>
        private void poly_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ArrayStringEmergencyCallList = StringEmergencyCallList.Split('$');
            int selectedIndex = (int)((Image)sender).Tag;
            Logger.Log(LogLevel.Warning, "index" + selectedIndex);
            string number = ArrayStringEmergencyCallList[selectedIndex].Substring(0, ArrayStringEmergencyCallList[selectedIndex].Length - 2);
            Logger.Log(LogLevel.Info, "Call made to: " + number, GetType().Name);
            ZENROVIK.Helpers.Utils.MakeCall(number);
            Close();
        }
    }
}
