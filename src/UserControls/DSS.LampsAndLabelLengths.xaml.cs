/*
 * Drives the key panel of the DSS window in three ways: it marks a pressed key panel with a
 * pressed picture, turns per-key lamp codes into lamp pictures, and shortens key labels while
 * keeping their full text as tooltips. Lamp updates start in UpdateDSSKeys, which converts the two
 * code arrays key by key. updateLamp then picks the onDssN and dssColorN fields that belong to
 * that key number, and setKeyLamp derives the lit LEDs, chooses a picture and writes the state
 * back through ref. Those fields persist between calls, so each update is compared with the state
 * the previous update left behind.
 */
using ZENROVIK.Helpers;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using XamlAnimatedGif;

namespace ZENROVIK.UserControls
{
    /// <summary>
    /// Interaction logic for DSS.xaml
    /// </summary>
    public partial class DSS : Window
    {
        /// <summary>
        /// Handles a mouse press on a key panel. Only a StackPanel whose Name is one of dssKey1 to
        /// dssKey60 gets a new background; any other sender, or a StackPanel with another name, is
        /// left as it is. This handler only sets the pressed picture and never puts the earlier
        /// background back.
        /// </summary>
        private void Control_MouseDown(object sender, MouseButtonEventArgs e) {
            // Only StackPanel senders are considered; a press reported with any other element as
            // sender does nothing.
            if (sender is StackPanel)
            {
                // The as-cast cannot yield null here, because the is-check above has already
                // confirmed the type.
                StackPanel control = sender as StackPanel;
                // Matching is done on the Name given to the panel in markup, so renaming a panel
                // there silently drops it from this handler without any error.
                switch (control.Name)
                {
                    // All sixty names fall through to the same block; a new key panel reacts to
                    // presses only if its name is added to this list.
                    case "dssKey1":
                    case "dssKey2":
                    case "dssKey3":
                    case "dssKey4":
                    case "dssKey5":
                    case "dssKey6":
                    case "dssKey7":
                    case "dssKey8":
                    case "dssKey9":
                    case "dssKey10":
                    case "dssKey11":
                    case "dssKey12":
                    case "dssKey13":
                    case "dssKey14":
                    case "dssKey15":
                    case "dssKey16":
                    case "dssKey17":
                    case "dssKey18":
                    case "dssKey19":
                    case "dssKey20":
                    case "dssKey21":
                    case "dssKey22":
                    case "dssKey23":
                    case "dssKey24":
                    case "dssKey25":
                    case "dssKey26":
                    case "dssKey27":
                    case "dssKey28":
                    case "dssKey29":
                    case "dssKey30":
                    case "dssKey31":
                    case "dssKey32":
                    case "dssKey33":
                    case "dssKey34":
                    case "dssKey35":
                    case "dssKey36":
                    case "dssKey37":
                    case "dssKey38":
                    case "dssKey39":
                    case "dssKey40":
                    case "dssKey41":
                    case "dssKey42":
                    case "dssKey43":
                    case "dssKey44":
                    case "dssKey45":
                    case "dssKey46":
                    case "dssKey47":
                    case "dssKey48":
                    case "dssKey49":
                    case "dssKey50":
                    case "dssKey51":
                    case "dssKey52":
                    case "dssKey53":
                    case "dssKey54":
                    case "dssKey55":
                    case "dssKey56":
                    case "dssKey57":
                    case "dssKey58":
                    case "dssKey59":
                    case "dssKey60":
                        {
                            // The pack URI with the application authority points at a file that
                            // belongs to the application, not at a path on disk, so the picture is
                            // found wherever the program is installed.
                            Uri fileUri = new Uri(@"pack://application:,,,/Images/ic_caltetix_dss_grey_pressed_temp.png", UriKind.Absolute);
                            // Each press builds a fresh BitmapImage and ImageBrush and replaces
                            // whatever Background the panel had, including a pressed brush set by
                            // an earlier press.
                            control.Background = new ImageBrush(new BitmapImage(fileUri));
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Method to Update the Lamp Status of DSS Keys
        /// </summary>
        /// <param name="dssKeysRedLamp">Array of Red Lamp</param>
        /// <param name="dssKeyOtherLamp">Array of Other Lamp</param>
        public void UpdateDSSKeys(ValueType[] dssKeysRedLamp, ValueType[] dssKeyOtherLamp)
        {
            // The debug entry is written once per call, before any conversion, so it appears even
            // when a later conversion throws.
            Logger.Log(LogLevel.Debug, "Update DSS", "", "UpdateDSSKeys");
            // Both arrays are sized by NO_OF_FKEY, not by the input lengths. Each input must hold
            // at least NO_OF_FKEY items; otherwise indexing it throws IndexOutOfRangeException
            // partway through, after the lower keys have already been updated.
            int[] redLampArray = new int[NO_OF_FKEY];
            int[] otherLampArray = new int[NO_OF_FKEY];
            // Keys are updated in ascending order. No exception from the conversions is caught in
            // this method, so one bad element stops the loop, while failures during drawing are
            // caught inside updateLamp and the loop carries on with the next key.
            for (var i = 0; i < NO_OF_FKEY; i++)
            {
                // Convert.ToInt32 accepts any boxed numeric value. For example, a byte 3 becomes
                // 3, a double 2.5 rounds to even and becomes 2, and a null element becomes 0. A
                // value outside the int range throws OverflowException, and a value type that is
                // not IConvertible throws InvalidCastException.
                redLampArray[i] = Convert.ToInt32(dssKeysRedLamp[i]);
                otherLampArray[i] = Convert.ToInt32(dssKeyOtherLamp[i]);

                // Array index i maps to key number i + 1, so index 0 updates key 1 and index 59
                // updates key 60.
                int keyNo = i + 1;

                // Every key is passed on, even when its codes have not changed since the last
                // call; setKeyLamp decides whether anything on screen changes. The red and other
                // codes for a key always come from the same index of the two arrays.
                updateLamp(redLampArray[i], otherLampArray[i], keyNo);
            }
        }

        /// <summary>
        /// Method to Update the Lamp of one DSS Key. Each lamp code is 0 (off), 1 to 6 (a flash
        /// pattern) or 7 (steady). Key keyNo (1 to NO_OF_FKEY) keeps its state in onDssN and
        /// dssColorN; any other key number is ignored.
        /// </summary>
        /// <param name="redLamp">Red lamp code from the engine</param>
        /// <param name="otherLamp">Other (green) lamp code from the engine</param>
        /// <param name="keyNo">Key number, counted from 1</param>
        private void updateLamp(int redLamp, int otherLamp, int keyNo)
        {
            // The try spans the whole dispatch, so a failure while drawing one key is logged and
            // swallowed, and UpdateDSSKeys goes on with the next key.
            try
            {
                // Key state lives in sixty separate field pairs rather than in an array, so this
                // switch is what binds a key number to its fields. A key number outside 1 to 60
                // matches no case and changes nothing.
                switch (keyNo)
                {
                    case 1:
                        // Passing the fields by ref lets setKeyLamp read the previous state and
                        // store the new one in place. For example, key 1 with red code OFF and a
                        // flash code in the other lamp leaves onDss1 true and dssColor1 set to
                        // GreenLED.
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss1, ref dssColor1);
                        break;
                    case 2:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss2, ref dssColor2);
                        break;
                    case 3:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss3, ref dssColor3);
                        break;
                    case 4:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss4, ref dssColor4);
                        break;
                    case 5:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss5, ref dssColor5);
                        break;
                    case 6:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss6, ref dssColor6);
                        break;
                    case 7:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss7, ref dssColor7);
                        break;
                    case 8:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss8, ref dssColor8);
                        break;
                    case 9:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss9, ref dssColor9);
                        break;
                    case 10:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss10, ref dssColor10);
                        break;
                    case 11:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss11, ref dssColor11);
                        break;
                    case 12:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss12, ref dssColor12);
                        break;
                    case 13:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss13, ref dssColor13);
                        break;
                    case 14:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss14, ref dssColor14);
                        break;
                    case 15:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss15, ref dssColor15);
                        break;
                    case 16:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss16, ref dssColor16);
                        break;
                    case 17:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss17, ref dssColor17);
                        break;
                    case 18:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss18, ref dssColor18);
                        break;
                    case 19:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss19, ref dssColor19);
                        break;
                    case 20:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss20, ref dssColor20);
                        break;
                    case 21:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss21, ref dssColor21);
                        break;
                    case 22:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss22, ref dssColor22);
                        break;
                    case 23:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss23, ref dssColor23);
                        break;
                    case 24:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss24, ref dssColor24);
                        break;
                    case 25:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss25, ref dssColor25);
                        break;
                    case 26:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss26, ref dssColor26);
                        break;
                    case 27:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss27, ref dssColor27);
                        break;
                    case 28:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss28, ref dssColor28);
                        break;
                    case 29:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss29, ref dssColor29);
                        break;
                    case 30:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss30, ref dssColor30);
                        break;
                    case 31:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss31, ref dssColor31);
                        break;
                    case 32:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss32, ref dssColor32);
                        break;
                    case 33:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss33, ref dssColor33);
                        break;
                    case 34:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss34, ref dssColor34);
                        break;
                    case 35:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss35, ref dssColor35);
                        break;
                    case 36:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss36, ref dssColor36);
                        break;
                    case 37:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss37, ref dssColor37);
                        break;
                    case 38:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss38, ref dssColor38);
                        break;
                    case 39:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss39, ref dssColor39);
                        break;
                    case 40:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss40, ref dssColor40);
                        break;
                    case 41:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss41, ref dssColor41);
                        break;
                    case 42:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss42, ref dssColor42);
                        break;
                    case 43:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss43, ref dssColor43);
                        break;
                    case 44:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss44, ref dssColor44);
                        break;
                    case 45:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss45, ref dssColor45);
                        break;
                    case 46:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss46, ref dssColor46);
                        break;
                    case 47:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss47, ref dssColor47);
                        break;
                    case 48:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss48, ref dssColor48);
                        break;
                    case 49:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss49, ref dssColor49);
                        break;
                    case 50:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss50, ref dssColor50);
                        break;
                    case 51:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss51, ref dssColor51);
                        break;
                    case 52:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss52, ref dssColor52);
                        break;
                    case 53:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss53, ref dssColor53);
                        break;
                    case 54:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss54, ref dssColor54);
                        break;
                    case 55:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss55, ref dssColor55);
                        break;
                    case 56:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss56, ref dssColor56);
                        break;
                    case 57:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss57, ref dssColor57);
                        break;
                    case 58:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss58, ref dssColor58);
                        break;
                    case 59:
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss59, ref dssColor59);
                        break;
                    case 60:
                        // Supporting a key beyond 60 needs a new case here with its own onDss and
                        // dssColor field pair, plus matching imgLamp, txtKey and dssKey elements
                        // for the names this file builds and checks.
                        setKeyLamp(keyNo, redLamp, otherLamp, ref onDss60, ref dssColor60);
                        break;
                }
            }
            catch (Exception ex)
            {
                // setKeyLamp writes onDss and dssColor only as its last steps. An exception
                // therefore leaves the key's recorded state as it was before the call, and the
                // next update is compared with that older state.
                Logger.LogException("UPDATE DSS LAMP", ex);
            }
        }

        /// <summary>
        /// Shows the lamp picture of key keyNo (the Image imgLampN in DSS.xaml) and records
        /// whether it is lit (onDss) and with which LEDs (dssColor: OFF, RedLED, GreenLED or
        /// RedGreenLED). One lit LED shows the full-lamp pictures (RedFullBlink,
        /// GreenFullBlink). With both lit, the half-lamp pictures (RedBlink, GreenBlink) show the
        /// LED that carries the news: the green pattern over a steady red, otherwise the red
        /// pattern. An unlit lamp that stays unlit is left alone.
        /// </summary>
        private void setKeyLamp(int keyNo, int redLamp, int otherLamp, ref bool onDss, ref int dssColor)
        {
            // The two codes reduce to one of four LED states. Any code other than OFF counts as
            // lit, whatever flash pattern it names.
            int color;
            // Both lit is tested first so that a key with two lit LEDs is never recorded as having
            // just one.
            if (redLamp != OFF && otherLamp != OFF)
            {
                // For example, a red flash code together with an other code of ON gives
                // RedGreenLED.
                color = RedGreenLED;
            }
            else if (redLamp != OFF)
            {
                // For example, red code ON with other code OFF gives RedLED.
                color = RedLED;
            }
            else if (otherLamp != OFF)
            {
                // For example, red code OFF with a flash code in the other lamp gives GreenLED.
                color = GreenLED;
            }
            else
            {
                // Only a call with both codes equal to OFF reaches this branch.
                color = OFF;
            }

            // The return comes before FindName, so the picture and both fields stay untouched.
            // After a call that switched the lamp off, dssColor already holds OFF. A lit lamp that
            // now goes OFF does not return here; it falls through and clears its picture.
            if (!onDss && color == OFF)
            {
                return;
            }

            // A null Uri clears the picture. Setting the Uri the lamp already shows changes
            // nothing, so an unchanged flash pattern keeps running without a restart.
            Uri lampUri = null;
            // Only the raw lamp code is passed on. This method chooses which helper to call, not
            // which flash picture that code maps to.
            if (color == RedLED)
            {
                // Single red LED: the full-lamp picture is chosen from the red code.
                lampUri = RedFullBlink(redLamp);
            }
            else if (color == GreenLED)
            {
                // Single green LED: the other lamp's code, not the red code, selects the full-lamp
                // green picture.
                lampUri = GreenFullBlink(otherLamp);
            }
            else if (color == RedGreenLED)
            {
                // Green takes precedence only when red is steady ON and green is not also ON. For
                // example, red ON with a green flash code gives GreenBlink(green code), while a
                // red flash code with green ON gives RedBlink(red code), and both ON gives
                // RedBlink(ON).
                lampUri = (redLamp == ON && otherLamp != ON) ? GreenBlink(otherLamp) : RedBlink(redLamp);
            }
            // The Image is looked up by a name built from the key number, so key 12 draws into
            // imgLamp12. The cast expects the element with that name to be an Image.
            Image lamp = (Image)FindName("imgLamp" + keyNo);
            // XamlAnimatedGif plays the picture at lampUri on that Image, which is how the flash
            // patterns animate on screen.
            AnimationBehavior.SetSourceUri(lamp, lampUri);

            // State is recorded only after the picture has been set. A lit color leaves onDss
            // true; OFF leaves it false, so the next OFF update for this key takes the early
            // return.
            onDss = color != OFF;
            // dssColor keeps the derived LED state, not the raw codes. Two updates with different
            // flash codes but the same lit LEDs therefore store the same value here.
            dssColor = color;
        }

        /// <summary>
        /// Method to Set Text Length for DSS Keys
        /// </summary>
        public void setTextLengthForDssLabels()
        {
            // strText only holds one label's text during its truncation step. The method assumes
            // each label still holds its full text. On a second call, Recep.. would pass the
            // tooltip test and replace the full-text tooltip, then be cut again to the same
            // Recep.. text.
            string strText = null;
            // First pass: a label whose text is non-empty and not exactly one space gets its
            // trimmed text as tooltip. An empty label, or one holding a single space, keeps
            // whatever tooltip it had before. Two spaces pass the test and give an empty tooltip.
            if (txtKey1.Text.Length > 0 && txtKey1.Text != " ")
            {
                // Trim removes leading and trailing whitespace, so a label holding Desk 1
                // surrounded by spaces gets the tooltip Desk 1 without them.
                txtKey1.ToolTip = txtKey1.Text.Trim();
            }
            // Keys 2 to 60 repeat the same test on their own labels; a new key needs its own block
            // both here and in the second pass.
            if (txtKey2.Text.Length > 0 && txtKey2.Text != " ")
            {
                txtKey2.ToolTip = txtKey2.Text.Trim();
            }
            if (txtKey3.Text.Length > 0 && txtKey3.Text != " ")
            {
                txtKey3.ToolTip = txtKey3.Text.Trim();
            }
            if (txtKey4.Text.Length > 0 && txtKey4.Text != " ")
            {
                txtKey4.ToolTip = txtKey4.Text.Trim();
            }
            if (txtKey5.Text.Length > 0 && txtKey5.Text != " ")
            {
                txtKey5.ToolTip = txtKey5.Text.Trim();
            }
            if (txtKey6.Text.Length > 0 && txtKey6.Text != " ")
            {
                txtKey6.ToolTip = txtKey6.Text.Trim();
            }
            if (txtKey7.Text.Length > 0 && txtKey7.Text != " ")
            {
                txtKey7.ToolTip = txtKey7.Text.Trim();
            }
            if (txtKey8.Text.Length > 0 && txtKey8.Text != " ")
            {
                txtKey8.ToolTip = txtKey8.Text.Trim();
            }
            if (txtKey9.Text.Length > 0 && txtKey9.Text != " ")
            {
                txtKey9.ToolTip = txtKey9.Text.Trim();
            }
            if (txtKey10.Text.Length > 0 && txtKey10.Text != " ")
            {
                txtKey10.ToolTip = txtKey10.Text.Trim();
            }
            if (txtKey11.Text.Length > 0 && txtKey11.Text != " ")
            {
                txtKey11.ToolTip = txtKey11.Text.Trim();
            }
            if (txtKey12.Text.Length > 0 && txtKey12.Text != " ")
            {
                txtKey12.ToolTip = txtKey12.Text.Trim();
            }
            if (txtKey13.Text.Length > 0 && txtKey13.Text != " ")
            {
                txtKey13.ToolTip = txtKey13.Text.Trim();
            }
            if (txtKey14.Text.Length > 0 && txtKey14.Text != " ")
            {
                txtKey14.ToolTip = txtKey14.Text.Trim();
            }
            if (txtKey15.Text.Length > 0 && txtKey15.Text != " ")
            {
                txtKey15.ToolTip = txtKey15.Text.Trim();
            }
            if (txtKey16.Text.Length > 0 && txtKey16.Text != " ")
            {
                txtKey16.ToolTip = txtKey16.Text.Trim();
            }
            if (txtKey17.Text.Length > 0 && txtKey17.Text != " ")
            {
                txtKey17.ToolTip = txtKey17.Text.Trim();
            }
            if (txtKey18.Text.Length > 0 && txtKey18.Text != " ")
            {
                txtKey18.ToolTip = txtKey18.Text.Trim();
            }
            if (txtKey19.Text.Length > 0 && txtKey19.Text != " ")
            {
                txtKey19.ToolTip = txtKey19.Text.Trim();
            }
            if (txtKey20.Text.Length > 0 && txtKey20.Text != " ")
            {
                txtKey20.ToolTip = txtKey20.Text.Trim();
            }
            if (txtKey21.Text.Length > 0 && txtKey21.Text != " ")
            {
                txtKey21.ToolTip = txtKey21.Text.Trim();
            }
            if (txtKey22.Text.Length > 0 && txtKey22.Text != " ")
            {
                txtKey22.ToolTip = txtKey22.Text.Trim();
            }
            if (txtKey23.Text.Length > 0 && txtKey23.Text != " ")
            {
                txtKey23.ToolTip = txtKey23.Text.Trim();
            }
            if (txtKey24.Text.Length > 0 && txtKey24.Text != " ")
            {
                txtKey24.ToolTip = txtKey24.Text.Trim();
            }
            if (txtKey25.Text.Length > 0 && txtKey25.Text != " ")
            {
                txtKey25.ToolTip = txtKey25.Text.Trim();
            }
            if (txtKey26.Text.Length > 0 && txtKey26.Text != " ")
            {
                txtKey26.ToolTip = txtKey26.Text.Trim();
            }
            if (txtKey27.Text.Length > 0 && txtKey27.Text != " ")
            {
                txtKey27.ToolTip = txtKey27.Text.Trim();
            }
            if (txtKey28.Text.Length > 0 && txtKey28.Text != " ")
            {
                txtKey28.ToolTip = txtKey28.Text.Trim();
            }
            if (txtKey29.Text.Length > 0 && txtKey29.Text != " ")
            {
                txtKey29.ToolTip = txtKey29.Text.Trim();
            }
            if (txtKey30.Text.Length > 0 && txtKey30.Text != " ")
            {
                txtKey30.ToolTip = txtKey30.Text.Trim();
            }
            if (txtKey31.Text.Length > 0 && txtKey31.Text != " ")
            {
                txtKey31.ToolTip = txtKey31.Text.Trim();
            }
            if (txtKey32.Text.Length > 0 && txtKey32.Text != " ")
            {
                txtKey32.ToolTip = txtKey32.Text.Trim();
            }
            if (txtKey33.Text.Length > 0 && txtKey33.Text != " ")
            {
                txtKey33.ToolTip = txtKey33.Text.Trim();
            }
            if (txtKey34.Text.Length > 0 && txtKey34.Text != " ")
            {
                txtKey34.ToolTip = txtKey34.Text.Trim();
            }
            if (txtKey35.Text.Length > 0 && txtKey35.Text != " ")
            {
                txtKey35.ToolTip = txtKey35.Text.Trim();
            }
            if (txtKey36.Text.Length > 0 && txtKey36.Text != " ")
            {
                txtKey36.ToolTip = txtKey36.Text.Trim();
            }
            if (txtKey37.Text.Length > 0 && txtKey37.Text != " ")
            {
                txtKey37.ToolTip = txtKey37.Text.Trim();
            }
            if (txtKey38.Text.Length > 0 && txtKey38.Text != " ")
            {
                txtKey38.ToolTip = txtKey38.Text.Trim();
            }
            if (txtKey39.Text.Length > 0 && txtKey39.Text != " ")
            {
                txtKey39.ToolTip = txtKey39.Text.Trim();
            }
            if (txtKey40.Text.Length > 0 && txtKey40.Text != " ")
            {
                txtKey40.ToolTip = txtKey40.Text.Trim();
            }
            if (txtKey41.Text.Length > 0 && txtKey41.Text != " ")
            {
                txtKey41.ToolTip = txtKey41.Text.Trim();
            }
            if (txtKey42.Text.Length > 0 && txtKey42.Text != " ")
            {
                txtKey42.ToolTip = txtKey42.Text.Trim();
            }
            if (txtKey43.Text.Length > 0 && txtKey43.Text != " ")
            {
                txtKey43.ToolTip = txtKey43.Text.Trim();
            }
            if (txtKey44.Text.Length > 0 && txtKey44.Text != " ")
            {
                txtKey44.ToolTip = txtKey44.Text.Trim();
            }
            if (txtKey45.Text.Length > 0 && txtKey45.Text != " ")
            {
                txtKey45.ToolTip = txtKey45.Text.Trim();
            }
            if (txtKey46.Text.Length > 0 && txtKey46.Text != " ")
            {
                txtKey46.ToolTip = txtKey46.Text.Trim();
            }
            if (txtKey47.Text.Length > 0 && txtKey47.Text != " ")
            {
                txtKey47.ToolTip = txtKey47.Text.Trim();
            }
            if (txtKey48.Text.Length > 0 && txtKey48.Text != " ")
            {
                txtKey48.ToolTip = txtKey48.Text.Trim();
            }
            if (txtKey49.Text.Length > 0 && txtKey49.Text != " ")
            {
                txtKey49.ToolTip = txtKey49.Text.Trim();
            }
            if (txtKey50.Text.Length > 0 && txtKey50.Text != " ")
            {
                txtKey50.ToolTip = txtKey50.Text.Trim();
            }
            if (txtKey51.Text.Length > 0 && txtKey51.Text != " ")
            {
                txtKey51.ToolTip = txtKey51.Text.Trim();
            }
            if (txtKey52.Text.Length > 0 && txtKey52.Text != " ")
            {
                txtKey52.ToolTip = txtKey52.Text.Trim();
            }
            if (txtKey53.Text.Length > 0 && txtKey53.Text != " ")
            {
                txtKey53.ToolTip = txtKey53.Text.Trim();
            }
            if (txtKey54.Text.Length > 0 && txtKey54.Text != " ")
            {
                txtKey54.ToolTip = txtKey54.Text.Trim();
            }
            if (txtKey55.Text.Length > 0 && txtKey55.Text != " ")
            {
                txtKey55.ToolTip = txtKey55.Text.Trim();
            }
            if (txtKey56.Text.Length > 0 && txtKey56.Text != " ")
            {
                txtKey56.ToolTip = txtKey56.Text.Trim();
            }
            if (txtKey57.Text.Length > 0 && txtKey57.Text != " ")
            {
                txtKey57.ToolTip = txtKey57.Text.Trim();
            }
            if (txtKey58.Text.Length > 0 && txtKey58.Text != " ")
            {
                txtKey58.ToolTip = txtKey58.Text.Trim();
            }
            if (txtKey59.Text.Length > 0 && txtKey59.Text != " ")
            {
                txtKey59.ToolTip = txtKey59.Text.Trim();
            }
            // Key 60 ends the first pass, so every tooltip is set before any label is shortened.
            if (txtKey60.Text.Length > 0 && txtKey60.Text != " ")
            {
                txtKey60.ToolTip = txtKey60.Text.Trim();
            }



            // Second pass: labels longer than five characters are cut to their first five
            // characters plus two dots. This pass must follow the first one, because the tooltips
            // are taken from the full text that this pass overwrites.
            if (txtKey1.Text.Length > 5)
            {
                strText = txtKey1.Text;
                // For example, the 9-character label Reception becomes Recep.. and keeps the
                // tooltip Reception, while a label of exactly five characters is left whole.
                // Length counts the untrimmed text, so leading spaces use up part of the five
                // characters shown.
                txtKey1.Text = strText.Substring(0, 5) + "..";
            }
            // Keys 2 to 60 follow the same rule. The shortened text is seven characters long,
            // which the layout of each label has to allow for.
            if (txtKey2.Text.Length > 5)
            {
                strText = txtKey2.Text;
                txtKey2.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey3.Text.Length > 5)
            {
                strText = txtKey3.Text;
                txtKey3.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey4.Text.Length > 5)
            {
                strText = txtKey4.Text;
                txtKey4.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey5.Text.Length > 5)
            {
                strText = txtKey5.Text;
                txtKey5.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey6.Text.Length > 5)
            {
                strText = txtKey6.Text;
                txtKey6.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey7.Text.Length > 5)
            {
                strText = txtKey7.Text;
                txtKey7.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey8.Text.Length > 5)
            {
                strText = txtKey8.Text;
                txtKey8.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey9.Text.Length > 5)
            {
                strText = txtKey9.Text;
                txtKey9.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey10.Text.Length > 5)
            {
                strText = txtKey10.Text;
                txtKey10.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey11.Text.Length > 5)
            {
                strText = txtKey11.Text;
                txtKey11.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey12.Text.Length > 5)
            {
                strText = txtKey12.Text;
                txtKey12.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey13.Text.Length > 5)
            {
                strText = txtKey13.Text;
                txtKey13.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey14.Text.Length > 5)
            {
                strText = txtKey14.Text;
                txtKey14.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey15.Text.Length > 5)
            {
                strText = txtKey15.Text;
                txtKey15.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey16.Text.Length > 5)
            {
                strText = txtKey16.Text;
                txtKey16.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey17.Text.Length > 5)
            {
                strText = txtKey17.Text;
                txtKey17.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey18.Text.Length > 5)
            {
                strText = txtKey18.Text;
                txtKey18.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey19.Text.Length > 5)
            {
                strText = txtKey19.Text;
                txtKey19.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey20.Text.Length > 5)
            {
                strText = txtKey20.Text;
                txtKey20.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey21.Text.Length > 5)
            {
                strText = txtKey21.Text;
                txtKey21.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey22.Text.Length > 5)
            {
                strText = txtKey22.Text;
                txtKey22.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey23.Text.Length > 5)
            {
                strText = txtKey23.Text;
                txtKey23.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey24.Text.Length > 5)
            {
                strText = txtKey24.Text;
                txtKey24.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey25.Text.Length > 5)
            {
                strText = txtKey25.Text;
                txtKey25.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey26.Text.Length > 5)
            {
                strText = txtKey26.Text;
                txtKey26.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey27.Text.Length > 5)
            {
                strText = txtKey27.Text;
                txtKey27.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey28.Text.Length > 5)
            {
                strText = txtKey28.Text;
                txtKey28.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey29.Text.Length > 5)
            {
                strText = txtKey29.Text;
                txtKey29.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey30.Text.Length > 5)
            {
                strText = txtKey30.Text;
                txtKey30.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey31.Text.Length > 5)
            {
                strText = txtKey31.Text;
                txtKey31.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey32.Text.Length > 5)
            {
                strText = txtKey32.Text;
                txtKey32.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey33.Text.Length > 5)
            {
                strText = txtKey33.Text;
                txtKey33.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey34.Text.Length > 5)
            {
                strText = txtKey34.Text;
                txtKey34.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey35.Text.Length > 5)
            {
                strText = txtKey35.Text;
                txtKey35.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey36.Text.Length > 5)
            {
                strText = txtKey36.Text;
                txtKey36.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey37.Text.Length > 5)
            {
                strText = txtKey37.Text;
                txtKey37.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey38.Text.Length > 5)
            {
                strText = txtKey38.Text;
                txtKey38.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey39.Text.Length > 5)
            {
                strText = txtKey39.Text;
                txtKey39.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey40.Text.Length > 5)
            {
                strText = txtKey40.Text;
                txtKey40.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey41.Text.Length > 5)
            {
                strText = txtKey41.Text;
                txtKey41.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey42.Text.Length > 5)
            {
                strText = txtKey42.Text;
                txtKey42.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey43.Text.Length > 5)
            {
                strText = txtKey43.Text;
                txtKey43.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey44.Text.Length > 5)
            {
                strText = txtKey44.Text;
                txtKey44.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey45.Text.Length > 5)
            {
                strText = txtKey45.Text;
                txtKey45.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey46.Text.Length > 5)
            {
                strText = txtKey46.Text;
                txtKey46.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey47.Text.Length > 5)
            {
                strText = txtKey47.Text;
                txtKey47.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey48.Text.Length > 5)
            {
                strText = txtKey48.Text;
                txtKey48.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey49.Text.Length > 5)
            {
                strText = txtKey49.Text;
                txtKey49.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey50.Text.Length > 5)
            {
                strText = txtKey50.Text;
                txtKey50.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey51.Text.Length > 5)
            {
                strText = txtKey51.Text;
                txtKey51.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey52.Text.Length > 5)
            {
                strText = txtKey52.Text;
                txtKey52.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey53.Text.Length > 5)
            {
                strText = txtKey53.Text;
                txtKey53.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey54.Text.Length > 5)
            {
                strText = txtKey54.Text;
                txtKey54.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey55.Text.Length > 5)
            {
                strText = txtKey55.Text;
                txtKey55.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey56.Text.Length > 5)
            {
                strText = txtKey56.Text;
                txtKey56.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey57.Text.Length > 5)
            {
                strText = txtKey57.Text;
                txtKey57.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey58.Text.Length > 5)
            {
                strText = txtKey58.Text;
                txtKey58.Text = strText.Substring(0, 5) + "..";
            }
            if (txtKey59.Text.Length > 5)
            {
                strText = txtKey59.Text;
                txtKey59.Text = strText.Substring(0, 5) + "..";
            }
            // Key 60 is the last label shortened; a label of five characters or fewer stays
            // exactly as it was.
            if (txtKey60.Text.Length > 5)
            {
                strText = txtKey60.Text;
                txtKey60.Text = strText.Substring(0, 5) + "..";
            }
        }
    }
}
