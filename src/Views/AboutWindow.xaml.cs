using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;
using System.Resources;
using Ionic.Zip;


using System.Net.Sockets;

using Microsoft.Win32;
using System.Windows.Threading;
using System.Management;
using System.Timers;
using ZENROVIK.Helpers;

namespace ZENROVIK.Views
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            InitializeComponent();
            //Display the debug version and the current version if debug is enabled
            if (BizRTC.STACKLOGLEVEL > 0)
            {
                // Any log level above zero adds a "Debug" suffix to the title. Both branches build
                // the same published version string, so only the suffix differs.
                lblTitle.Text = "MLC Desktop Client " + Utils.GetPublishedVersion() + " (Zero Touch) Debug";
            }
            else
            {
                lblTitle.Text = "MLC Desktop Client " + Utils.GetPublishedVersion() + " (Zero Touch)";
            }

        }
    }
}
