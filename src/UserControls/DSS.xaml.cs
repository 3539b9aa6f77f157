/*
 * A WPF window that places itself beside the application's main window, on the right if there is
 * room on the primary screen and otherwise on the left, and shows the matching arrow element. The
 * constructor does all setup: it positions the window, splits the active account's key-name string
 * on commas for the labels, and sets the shared animation to repeat forever. Per-key state lives
 * in sixty flag fields and sixty colour fields, all starting at false or zero. Moving the window
 * closes it and opens a fresh instance, so that position and all per-key state come from the
 * constructor again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace ZENROVIK.UserControls
{
    /// <summary>
    /// Interaction logic for DSS.xaml
    /// </summary>
    public partial class DSS : Window
    {
        /// <summary>
        /// Sixty keys, matching the sixty onDss flags and the sixty dssColor fields below.
        /// </summary>
        private const int NO_OF_FKEY = 60;
        private int OFF = 0;
        private bool dsskey = true;

        /// <summary>
        /// LED code values; RedGreenLED (3) is RedLED (1) and GreenLED (2) combined bitwise, and ON
        /// is 7.
        /// </summary>
        private int RedLED = 1;
        private int GreenLED = 2;
        private int RedGreenLED = 3;
        private int ON = 7;

        #region Variables

        /// <summary>
        /// One flag per key, numbered 1 to 60 to match the dssColor fields; each starts false in
        /// every new instance.
        /// </summary>
        private bool onDss1 = false;
        private bool onDss2 = false;
        private bool onDss3 = false;
        private bool onDss4 = false;
        private bool onDss5 = false;
        private bool onDss6 = false;
        private bool onDss7 = false;
        private bool onDss8 = false;
        private bool onDss9 = false;
        private bool onDss10 = false;
        private bool onDss11 = false;
        private bool onDss12 = false;
        private bool onDss13 = false;
        private bool onDss14 = false;
        private bool onDss15 = false;
        private bool onDss16 = false;
        private bool onDss17 = false;
        private bool onDss18 = false;
        private bool onDss19 = false;
        private bool onDss20 = false;

        private bool onDss21 = false;
        private bool onDss22 = false;
        private bool onDss23 = false;
        private bool onDss24 = false;
        private bool onDss25 = false;
        private bool onDss26 = false;
        private bool onDss27 = false;
        private bool onDss28 = false;
        private bool onDss29 = false;
        private bool onDss30 = false;
        private bool onDss31 = false;
        private bool onDss32 = false;
        private bool onDss33 = false;
        private bool onDss34 = false;
        private bool onDss35 = false;
        private bool onDss36 = false;
        private bool onDss37 = false;
        private bool onDss38 = false;
        private bool onDss39 = false;
        private bool onDss40 = false;

        private bool onDss41 = false;
        private bool onDss42 = false;
        private bool onDss43 = false;
        private bool onDss44 = false;
        private bool onDss45 = false;
        private bool onDss46 = false;
        private bool onDss47 = false;
        private bool onDss48 = false;
        private bool onDss49 = false;
        private bool onDss50 = false;
        private bool onDss51 = false;
        private bool onDss52 = false;
        private bool onDss53 = false;
        private bool onDss54 = false;
        private bool onDss55 = false;
        private bool onDss56 = false;
        private bool onDss57 = false;
        private bool onDss58 = false;
        private bool onDss59 = false;
        private bool onDss60 = false;

        /// <summary>
        /// A single animation and key frame shared by the whole window instead of one per key.
        /// </summary>
        private System.Windows.Media.Animation.ObjectAnimationUsingKeyFrames animation = new System.Windows.Media.Animation.ObjectAnimationUsingKeyFrames();
        private System.Windows.Media.Animation.DiscreteObjectKeyFrame frame = new System.Windows.Media.Animation.DiscreteObjectKeyFrame();
        /// <summary>
        /// Per-key colour values, one for each onDss flag; all start at 0, the same value as OFF.
        /// </summary>
        private int dssColor1 = 0; private int dssColor2 = 0; private int dssColor3 = 0; private int dssColor4 = 0; private int dssColor5 = 0; private int dssColor6 = 0; private int dssColor7 = 0; private int dssColor8 = 0; private int dssColor9 = 0; private int dssColor10 = 0;
        private int dssColor11 = 0; private int dssColor12 = 0; private int dssColor13 = 0; private int dssColor14 = 0; private int dssColor15 = 0; private int dssColor16 = 0; private int dssColor17 = 0; private int dssColor18 = 0; private int dssColor19 = 0; private int dssColor20 = 0;
        private int dssColor21 = 0; private int dssColor22 = 0; private int dssColor23 = 0; private int dssColor24 = 0; private int dssColor25 = 0; private int dssColor26 = 0; private int dssColor27 = 0; private int dssColor28 = 0; private int dssColor29 = 0; private int dssColor30 = 0;
        private int dssColor31 = 0; private int dssColor32 = 0; private int dssColor33 = 0; private int dssColor34 = 0; private int dssColor35 = 0; private int dssColor36 = 0; private int dssColor37 = 0; private int dssColor38 = 0; private int dssColor39 = 0; private int dssColor40 = 0;
        private int dssColor41 = 0; private int dssColor42 = 0; private int dssColor43 = 0; private int dssColor44 = 0; private int dssColor45 = 0; private int dssColor46 = 0; private int dssColor47 = 0; private int dssColor48 = 0; private int dssColor49 = 0; private int dssColor50 = 0;
        private int dssColor51 = 0; private int dssColor52 = 0; private int dssColor53 = 0; private int dssColor54 = 0; private int dssColor55 = 0; private int dssColor56 = 0; private int dssColor57 = 0; private int dssColor58 = 0; private int dssColor59 = 0; private int dssColor60 = 0;
        #endregion

        /// <summary>
        /// Main window position and size are read here, so a main window must already exist when
        /// this runs.
        /// </summary>
        public DSS()
        {
            InitializeComponent();

            double screenWidth = SystemParameters.PrimaryScreenWidth;
            double mainLeft = Application.Current.MainWindow.Left;
            double mainWidth = Application.Current.MainWindow.Width;

            // The check is whether a window of this width still fits past the main window's right
            // edge. Example: screen 1920, main left 1200, main width 450, this width 400 gives
            // 2050, which is more than 1920, so the left placement is used.
            if ((this.Width + mainLeft + mainWidth) > screenWidth)
            {
                RightDSS.Visibility = System.Windows.Visibility.Hidden; //Set Arrow Left
              //Setting Position of DSS
                this.Top = Application.Current.MainWindow.Top + 56;
                // A fixed offset rather than this.Width; with main left 1200 the window's left
                // becomes 795, and 56 below the main window's top.
                this.Left = Application.Current.MainWindow.Left - 405;
                this.LeftDSS.Visibility = System.Windows.Visibility.Visible;

            }
            else
            {
                LeftDSS.Visibility = System.Windows.Visibility.Hidden; //Set Arrow Right
                //Setting Position of DSS
                this.Top = Application.Current.MainWindow.Top + 56;
                // A fixed offset rather than mainWidth; with main left 300 the window's left
                // becomes 759.
                this.Left = Application.Current.MainWindow.Left + 459;
                this.RightDSS.Visibility = System.Windows.Visibility.Visible;
            }
            // MLC_DSS_Key_Name holds the names as one comma-separated string; empty entries
            // between commas are kept as empty names.
            string[] keyNames = App.ActiveAccount.MLC_DSS_Key_Name.Split(',');
            setLabelText(keyNames);
            //Trim text for DSS Labels
            setTextLengthForDssLabels();
          

            // Set once per instance, so any storyboard that uses this animation loops until it is
            // stopped.
            animation.RepeatBehavior = System.Windows.Media.Animation.RepeatBehavior.Forever;
        }

        /// <summary>
        /// Moving the window does not keep the new position: the replacement instance's constructor
        /// places it next to the main window again.
        /// </summary>
        public void Window_LocationChanged(object sender, EventArgs e)
        {
            Close();
            // The replacement starts with all flags false and all colours zero, so any key state
            // held by this instance is not carried over.
            DSS dsswindow = new DSS() { ShowInTaskbar = true };
            dsswindow.Show();

        }
    }
}
