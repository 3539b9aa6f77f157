/*
 * Maintains the DSS key names stored on the active account as one comma-separated string, and
 * handles the closing of the DSS window. dssLabel rewrites a single entry of that string. Both
 * handlers set the shared dssOpen and dssVisibility flags and change the visibility of the
 * dialer's DSS panel and icon on the main window.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static ZENROVIK.Helpers.GlobalVariables;
using ZENROVIK.Views;

namespace ZENROVIK.UserControls
{
    public partial class DSS : Window
    {
        /// <summary>
        /// Replaces entry number labelNo in the key names, counting from 0, e.g. "a,b,c" with
        /// labelNo 2 and "X" gives "a,b,X". Entry 0 is never changed.
        /// </summary>
        public static void dssLabel(int labelNo, string labelName)
        {
            // MLC_DSS_Key_Name must be non-null here, since Split is called on it directly.
            String[] words = App.ActiveAccount.MLC_DSS_Key_Name.Split(',');
            String sentance = null;
            // A labelNo outside 1..NO_OF_FKEY leaves the list as it was; the list must hold more
            // than labelNo entries or the write throws.
            for (int i = 1; i <= NO_OF_FKEY; i++)
            {
                if (i == labelNo)
                {
                    // A null name is stored as " ", the same as a single space, so the slot stays
                    // in the list.
                    if (labelName == " " || labelName == null)
                    {
                        words[i] = " ";
                    }
                    else
                    {
                        words[i] = labelName;
                    }
                }
                // If NO_OF_FKEY is below 1, the loop never runs, sentance stays null and the key
                // names are set to null.
                sentance = String.Join(",", words);
              

            }
            if (App.ActiveAccount.MLC_DSS_Key_Name != null)
            {
                App.ActiveAccount.MLC_DSS_Key_Name = null;
            }
            App.ActiveAccount.MLC_DSS_Key_Name = sentance;
        }

        /// <summary>
        /// Clicking the image always hides the dialer's DSS panel and icon, then closes this
        /// window.
        /// </summary>
        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            dssOpen = true;
            dssVisibility=0;

            StackPanel dss_window = ((MainWindow)Application.Current.MainWindow).ucDialer.dss_window;
            Image dss_image = ((MainWindow)Application.Current.MainWindow).ucDialer.imgDss;
            dss_window.Visibility = Visibility.Hidden;
            dss_image.Visibility = Visibility.Hidden;
            Close();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            dssOpen = true;
            dssVisibility=0;      
            StackPanel dss_window = ((MainWindow)Application.Current.MainWindow).ucDialer.dss_window;
            Image dss_image = ((MainWindow)Application.Current.MainWindow).ucDialer.imgDss;
            
            // The panel and icon are hidden only when the dialer's actual width is exactly 704.
            // Any other width shows them.
            if (((MainWindow)Application.Current.MainWindow).ucDialer.ActualWidth == 704)
            {
                dss_window.Visibility = Visibility.Hidden;
                dss_image.Visibility = Visibility.Hidden;
            }
            else
            {
                dss_window.Visibility = Visibility.Visible;
                dss_image.Visibility = Visibility.Visible;
            }          
            Close();
        }
    }
}
