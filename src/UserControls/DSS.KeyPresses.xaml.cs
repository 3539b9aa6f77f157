/*
 * Mouse handlers for the sixty StackPanel keys of the DSS window, named dssKey1 through dssKey60.
 * When any mouse button is released over one of these panels, its background is replaced with a
 * grey image. A left-button release builds a UIInfo_Wrapper carrying the key-press event and the
 * key code that matches the panel's number, then hands it to a new CommunicationEngine through
 * PostEventToWrapper. Both handlers read only the sender's type and Name and share no fields, and
 * the mouse-leave handler does nothing.
 */
using bizRTCWrapper;
using ZENROVIK.Helpers;
using ZENROVIK.Models;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ZENROVIK.UserControls
{
    /// <summary>
    /// Interaction logic for DSS.xaml
    /// </summary>
    public partial class DSS : Window
    {
        /// <summary>
        /// Runs for a release of any mouse button, not only the left one. It acts only when the
        /// sender is a StackPanel whose Name is exactly dssKey1 to dssKey60. Any other sender or
        /// name, such as "dssKey0", "dssKey61" or "DssKey1" (the comparison is case-sensitive),
        /// leaves the panel unchanged.
        /// </summary>
        private void Control_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (sender is StackPanel)
            {
                // The "is" check above has passed, so this "as" cast cannot give null here.
                var controlDSS = sender as StackPanel;
                // The names listed here are the same sixty that Control_MouseLeftButtonUp maps to
                // key codes, so a panel that turns grey is also one that sends a key code.
                switch (controlDSS.Name)
                {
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
                        // The pack URI with the ",,," authority points to a resource compiled into
                        // the application assembly under the Images folder. A new BitmapImage and
                        // ImageBrush are built on every release, and the bitmap is not cached
                        // between clicks.
                        Uri resourceUri = new Uri("pack://application:,,,/Images/ic_caltetix_dss_grey_temp.png", UriKind.Absolute);
                        // This replaces whatever Background the panel had, and nothing in this
                        // file puts the earlier one back, since Control_MouseLeave is empty. There
                        // is no try block here, so an exception thrown while loading the image or
                        // building the brush is not caught by this handler.
                        controlDSS.Background = new ImageBrush(new BitmapImage(resourceUri));
                        break;
                }
            }
        }

        /// <summary>
        /// Turns a left-button release on a DSS key panel into a key-press event for the wrapper
        /// layer. The event type is set before the panel is identified, and the key code comes from
        /// the panel's Name. For example, a sender named "dssKey7" gets iKeyCode =
        /// ISIP_DSS_PROGRAM_KEY_BASE_7, which is then posted. PostEventToWrapper is called after
        /// the switch whether or not a case matched. In that case iKeyCode keeps whatever value the
        /// UIInfo_Wrapper constructor gave it.
        /// </summary>
        private void Control_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The try block covers building the object, the name mapping and the post. Any
            // exception from them is logged and then swallowed, so it does not leave the WPF event
            // handler.
            try
            {
                // A fresh event object is made on each click. Nothing from an earlier press can
                // carry over into this one.
                UIInfo_Wrapper obj = new UIInfo_Wrapper();
                // Set before the sender check, so every posted object carries the key-press event
                // type, including when the switch below matches no name.
                obj.iEvent = BizRTC.GUI_EVENT_ISIP_KEY_PRESS;

                // A new engine instance is created for each click rather than kept in a field, so
                // this handler holds no connection or state between presses.
                CommunicationEngine engine = new CommunicationEngine();

                // The same StackPanel check as in Control_MouseUp applies here. A non-StackPanel
                // sender skips the mapping but still reaches the post below.
                if (sender is StackPanel)
                {
                    // The match on the Name string is exact and case-sensitive. The numeric suffix
                    // n of "dssKeyn" selects the constant ISIP_DSS_PROGRAM_KEY_BASE_n, one to one,
                    // for n from 1 to 60.
                    switch ((sender as StackPanel).Name)
                    {
                        // Each case assigns exactly one constant and then breaks. No case falls
                        // through to another, so a name yields only its own code.
                        case "dssKey1":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_1;
                            break;
                        case "dssKey2":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_2;
                            break;
                        case "dssKey3":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_3;
                            break;
                        case "dssKey4":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_4;
                            break;
                        case "dssKey5":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_5;
                            break;
                        case "dssKey6":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_6;
                            break;
                        case "dssKey7":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_7;
                            break;
                        case "dssKey8":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_8;
                            break;
                        case "dssKey9":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_9;
                            break;
                        case "dssKey10":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_10;
                            break;
                        case "dssKey11":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_11;
                            break;
                        case "dssKey12":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_12;
                            break;
                        case "dssKey13":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_13;
                            break;
                        case "dssKey14":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_14;
                            break;
                        case "dssKey15":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_15;
                            break;
                        case "dssKey16":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_16;
                            break;
                        case "dssKey17":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_17;
                            break;
                        case "dssKey18":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_18;
                            break;
                        case "dssKey19":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_19;
                            break;
                        case "dssKey20":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_20;
                            break;
                        case "dssKey21":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_21;
                            break;
                        case "dssKey22":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_22;
                            break;
                        case "dssKey23":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_23;
                            break;
                        case "dssKey24":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_24;
                            break;
                        case "dssKey25":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_25;
                            break;
                        case "dssKey26":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_26;
                            break;
                        case "dssKey27":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_27;
                            break;
                        case "dssKey28":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_28;
                            break;
                        case "dssKey29":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_29;
                            break;
                        case "dssKey30":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_30;
                            break;
                        case "dssKey31":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_31;
                            break;
                        case "dssKey32":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_32;
                            break;
                        case "dssKey33":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_33;
                            break;
                        case "dssKey34":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_34;
                            break;
                        case "dssKey35":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_35;
                            break;
                        case "dssKey36":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_36;
                            break;
                        case "dssKey37":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_37;
                            break;
                        case "dssKey38":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_38;
                            break;
                        case "dssKey39":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_39;
                            break;
                        case "dssKey40":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_40;
                            break;
                        case "dssKey41":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_41;
                            break;
                        case "dssKey42":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_42;
                            break;
                        case "dssKey43":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_43;
                            break;
                        case "dssKey44":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_44;
                            break;
                        case "dssKey45":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_45;
                            break;
                        case "dssKey46":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_46;
                            break;
                        case "dssKey47":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_47;
                            break;
                        case "dssKey48":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_48;
                            break;
                        case "dssKey49":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_49;
                            break;
                        case "dssKey50":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_50;
                            break;
                        case "dssKey51":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_51;
                            break;
                        case "dssKey52":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_52;
                            break;
                        case "dssKey53":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_53;
                            break;
                        case "dssKey54":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_54;
                            break;
                        case "dssKey55":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_55;
                            break;
                        case "dssKey56":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_56;
                            break;
                        case "dssKey57":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_57;
                            break;
                        case "dssKey58":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_58;
                            break;
                        case "dssKey59":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_59;
                            break;
                        case "dssKey60":
                            obj.iKeyCode = BizRTC.ISIP_DSS_PROGRAM_KEY_BASE_60;
                            // dssKey60 is the highest name mapped. A panel with a higher number
                            // would reach the post with iKeyCode unset by this switch.
                            break;
                    }
                }
                // Hands the filled object to the engine. It goes on the same UI thread that raised
                // the mouse event, since nothing here moves the work elsewhere.
                engine.PostEventToWrapper(obj);
            }
            catch (Exception ex)
            {
                // Logged under the fixed tag "DSS KEY PRESS". Nothing is shown to the user and
                // nothing is retried, so a failed press only leaves a log entry.
                Logger.LogException("DSS KEY PRESS", ex);
            }

        }

        /// <summary>
        /// Has an empty body. Leaving a panel does not undo the grey background that
        /// Control_MouseUp set.
        /// </summary>
        private void Control_MouseLeave(object sender, MouseEventArgs e)
        {
        }

    }
}
