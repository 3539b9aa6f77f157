/*
 * Turns numeric media events into sounds and window changes for incoming and ongoing calls, with
 * HandleTone as the one public entry point that switches on the event code. Most tones are WAV
 * files under BizRTC.BIZRTC_TONES played by System.Media.SoundPlayer objects held in static
 * fields, one per tone kind and shared by every instance. Each play method creates its player when
 * the field is null, and the matching stop method stops it, disposes it and sets it back to null
 * so the next start builds a fresh one. Incoming ringing instead uses an NAudio WaveOutEvent on a
 * chosen output device, restarted from the beginning each time playback ends until stopRingingTone
 * clears isRinging. Tones asked for by number get a file name built from BizRTC.serverType_, which
 * the SET_SERVER_TYPE event sets. Tones asked for by name get fixed files, and patterned tones
 * block the calling thread until their cadence ends.
 */
using ZENROVIK.Properties;
using ZENROVIK.UserControls;
using ZENROVIK.ViewModels;
using ZENROVIK.Views;
using NAudio.Wave;
using Ozeki.Media.MediaHandlers;
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.IO;
using System.Diagnostics;

namespace ZENROVIK.Helpers
{
    /// <summary>
    /// Instances hold only the localization value and the short-tone data, while every player is
    /// static, so one instance can stop a tone that another instance started.
    /// </summary>
    public class ToneHandler
    {
        #region Constant
        /// <summary>
        /// Prefix of every numbered tone file, used for SV9100 and SV9500 and, after table
        /// conversion, for SV9300 as well.
        /// </summary>
        private const string STR_SV9100 = "sv9100";
        /// <summary>
        /// Both localization strings are "usa", so the numbered file name is the same whichever
        /// branch playToneByNumber takes.
        /// </summary>
        private const string DEFAULT_LOCALIZATION = "usa";
        private const string NORTH_AMERICA = "usa";
        #endregion Constant

        #region Constants for player file names - 2024-05-01 NEW-4554-Add local tone generation.
        /// <summary>
        /// playTone compares these names with the whole OTHERTONE string, or with the part before
        /// the colon of a short-tone entry.
        /// </summary>
        private const string NAME_DIAL_TONE = "DT";
        private const string NAME_SPECIAL_DIAL_TONE = "SPDT";
        private const string NAME_RINGBACK_TONE = "RBT";
        private const string NAME_CALL_WAITING_TONE = "CWT";
        private const string NAME_BUSY_TONE = "BT";
        private const string NAME_REORDER_TONE = "ROT";
        private const string NAME_SERVICE_SET_TONE = "SST";
        private const string NAME_SECOND_DIAL_TONE = "SDT";
        private const string NAME_TRG = "TRG";
        private const string NAME_SENDER_TRANSMITING_TONE = "SDTT";
        private const string NAME_CALL_WAITING_RINGBACK_TONE = "CWRBT";
        private const string NAME_INTERCEPTING_TONE = "ICPT";
        private const string NAME_CSDT = "CSDT";
        private const string NAME_TEST_TONE = "TEST";
        private const string NAME_MUSIC = "MUSIC";
        private const string NAME_HT = "HT";
        private const string NAME_NO_TONE = "No-Tone";
        #endregion Constants for player file names - 2024-05-01 NEW-4554-Add local tone generation.

        #region Enumerations
        private enum CALTETIX_TONE_TYPE
        {
            DIAL_TONE = 0,
            SPECIAL_DIAL_TONE = 1,
            RINGBACK_TONE = 2,
            CALL_WAITING_TONE = 3,
            BUSY_TONE = 4,
            REORDER_TONE = 5,
            SERVICE_SET_TONE = 6,
            SECOND_DIAL_TONE = 7,
            TRG = 8,
            SENDER_TRANSMITING_TONE = 9,
            CALL_WAITING_RINGBACK_TONE = 10,
            INTERCEPTING_TONE = 11,
            CSDT = 12,
            TEST_TONE = 13,
            MUSIC = 14,
            HT = 15,
            NO_TONE = 16
        }

        /// <summary>
        /// DEFAULT and NORTH_AMERICA share the value 0, so converting either one gives the same
        /// integer.
        /// </summary>
        private enum TONE_LOCALIZATION
        {
            DEFAULT = 0,
            NORTH_AMERICA = 0,
            GREAT_BRITAIN = 1,
            JAPAN = 2,
            AUSTRILIA = 3
        };

        #endregion Enumerations

        #region Properties
        /// <summary>
        /// Compared in playToneByNumber against DEFAULT converted to an int. Nothing in this class
        /// assigns it again, so that comparison is always true here.
        /// </summary>
        private int toneLocalization_ = Convert.ToInt32(ToneHandler.TONE_LOCALIZATION.DEFAULT);
        #endregion Properties

        #region Variables
        private static Speaker speaker;
        /// <summary>
        /// Each SoundPlayer below serves one tone kind and is created lazily by its play method.
        /// Its stop method disposes it and sets the field to null, and does so only when
        /// SoundLocation is not empty.
        /// </summary>
        private static SoundPlayer ringTonePlayer_;
        private static SoundPlayer waitingTonePlayer;
        private static SoundPlayer disconnectTonePlayer;
        private static SoundPlayer ringbackTonePlayer;
        private static SoundPlayer progressTonePlayer;
        private static SoundPlayer musicOnHoldPlayer_;
        private static SoundPlayer caltetixTonePlayer_;
        private static SoundPlayer ringingTonePlayer_;
        
        /// <summary>
        /// The NAudio output device and file reader for incoming ringing. playRingingTone creates
        /// them and stopRingingTone disposes and clears them together.
        /// </summary>
        private static WaveOutEvent outputDevice;
        private static AudioFileReader audioFile;
        /// <summary>
        /// Keeps a second ringing event from opening another device while one is active. It also
        /// tells the PlaybackStopped handler whether to rewind and play again.
        /// </summary>
        private static bool isRinging = false;

        private UserControls.DialerUC dialeruc;
        public static bool isMusicPause_ = false;
        #endregion

        #region Thread procedure
        /// <summary>
        /// HandleTone sets strData from the event data just before it calls playShortTone, which
        /// reads it back through the instance it is given.
        /// </summary>
        public object strData;
        public string strTone;

        private static void startShortTone(Object data)
        {
            Console.WriteLine("Instance thread procedure. Data='{0}'");

            ToneHandler toneManager = (ToneHandler)data;
        }

        /// <summary>
        /// Plays the sequence in strData of the given instance, which HandleTone sets from the
        /// event's data.
        /// Entries are separated by spaces and each has the form "name:pattern". After each entry
        /// with a positive pattern it waits 32 ms per pattern unit, so pattern 4 waits 128 ms.
        /// Entries without a positive pattern are skipped. Everything runs on the caller's thread.
        /// </summary>
        private void playShortTone(Object data)
        {
            Console.WriteLine("playShortTone");
            ToneHandler toneManager = (ToneHandler)data;

            Thread th;

            // Obtain a reference to the current thread.
            th = Thread.CurrentThread;

            // Display thread info.
            Console.WriteLine("   Background: {0}\n" +
                               "   Thread Pool: {1}\n" +
                               "   Thread ID: {2}\n", th.IsBackground, th.IsThreadPoolThread, th.ManagedThreadId);

            // Convert.ToString of null gives an empty string, so an event with no data fails the
            // length check below and plays nothing.
            string requestedData = Convert.ToString(toneManager.strData);
            // The string is split on single spaces, so a double space yields an empty entry, which
            // fails the two-part test and is skipped.
            string[] requestWordArr = requestedData.Trim().Split(' ');


            Console.WriteLine("Instance thread procedure. Data='{0}' " + requestedData);

            string toneName = "";
            if (requestedData != null && 0 < requestedData.Length)
            {
                // One word goes to the single-entry branch below. Several words are handled one by
                // one in this loop.
                if (requestWordArr.Count() > 1)
                {

                    for (int i = 0; i < requestWordArr.Count(); i++)
                    {
                        // getToneNumber reads only the first word of the whole string, so every
                        // entry of "T12 DT:4 BT:2" tries tone 12, each with its own pattern.
                        int toneNumber = toneManager.getToneNumber(requestedData);
                        bool playTone_ = false;

                        int pattern = -1;
                        string[] toneWordArr = requestWordArr[i].Trim().Split(':');

                        // Three or more parts are accepted and only the first two are used, so
                        // "BT:4:1" plays BT with pattern 4. OTHERTONE in HandleTone instead
                        // requires exactly two parts.
                        if (toneWordArr.Count() >= 2 && toneWordArr[0].Trim() != string.Empty && toneWordArr[1].Trim() != string.Empty)
                        {
                            // A non-numeric pattern makes TryParse write 0, and a missing one
                            // leaves -1. Either value fails the pattern > 0 test, so that entry
                            // plays nothing and adds no wait.
                            int.TryParse(toneWordArr[1].Trim(), out pattern);
                            toneName = toneWordArr[0].Trim();
                        }

                        if (pattern > 0)
                        {
                            if (0 <= toneNumber)
                            {
                                // For a number outside the looping list, this call blocks for a
                                // whole cadence before the wait below starts.
                                playTone_ = toneManager.playToneByNumber(toneNumber, pattern);
                            }

                            if (!playTone_)
                            {
                                // This runs when no number was found or when playToneByNumber
                                // returned false. It uses the name before the colon.
                                playTone_ = toneManager.playTone(toneName);
                            }

                            // The wait starts after the play call returns. A looping tone
                            // therefore keeps sounding through it, until the next entry sets a new
                            // file on the same player or the sequence ends.
                            Thread.Sleep(32 * pattern);
                        }

                    }
                }
                else
                {
                    int toneNumber = toneManager.getToneNumber(requestedData);
                    bool playTone_ = false;

                    int pattern = -1;
                    // Example: "RBT:10" gives the name RBT and pattern 10, so the ringback file
                    // loops and the call returns after 320 ms.
                    string[] toneWordArr = requestedData.Trim().Split(':');

                    if (toneWordArr.Count() >= 2 && toneWordArr[0].Trim() != string.Empty && toneWordArr[1].Trim() != string.Empty)
                    {
                        int.TryParse(toneWordArr[1].Trim(), out pattern);
                        toneName = toneWordArr[0].Trim();
                    }

                    if (toneName != null && pattern > 0)
                    {
                        if (0 <= toneNumber)
                        {
                            playTone_ = toneManager.playToneByNumber(toneNumber, pattern);
                        }

                        if (!playTone_)
                        {
                            playTone_ = toneManager.playTone(toneName);
                        }
                        Thread.Sleep(32 * pattern);
                    }
                }
            }
        }
        #endregion Thread procedure

        #region Public methods
        static ToneHandler()
        {
        }

        /// <summary>
        /// Dispatches one media event. The meaning of data depends on the event: a caller number or
        /// path, a tone string, a short-tone sequence, or a server type. toneData is read only for
        /// OTHERTONE. Any exception is logged and not rethrown, and Topmost is reset to false after
        /// every event that completes.
        /// </summary>
        public Object HandleTone(Int32 evnt, object data, string toneData)
        {
            string strName = string.Empty;
            object objData = null;
            try
            {
                switch (evnt)
                {
                    // Stops any earlier second-call tone and then plays the fixed call-waiting
                    // file once.
                    case (Int32)BNBRTCEvent.MEDIA_STARTTONE_SECONDCALL:
                        Logger.Log(LogLevel.Debug, "in MEDIA_STARTTONE_SECONDCALL  ", GetType().Name, "HandleTone", 378);
                        playSecondRingTone();
                        break;

                    case (Int32)BNBRTCEvent.MEDIA_STARTTONE_RINGING:
                        // A null data throws here. The outer catch logs it, and the remaining
                        // ringing steps and the Topmost reset are skipped.
                        string strCallerID = data.ToString();
                        Logger.Log(LogLevel.Debug, "> MEDIA_STARTTONE_RINGING " + strCallerID + " toneData "+ toneData, GetType().Name, "HandleTone", 384);

                        // Without per-account volume control, speaker and microphone are both set
                        // through Utils before ringing starts.
                        if (!App.ActiveAccount.IsVolumeControl)
                        {
                            Utils.amplifySpeaker("1");
                            Utils.amplifyMic("1");
                        }

                        // Hides an open volume panel so it does not cover the dialer during the
                        // incoming call.
                        if (((MainWindow)Application.Current.MainWindow).ucDialer.GridVolumeControl.Visibility == System.Windows.Visibility.Visible)
                        {
                            ((MainWindow)Application.Current.MainWindow).ucDialer.GridVolumeControl.Visibility = System.Windows.Visibility.Hidden;
                            ((MainWindow)Application.Current.MainWindow).ucDialer.brdrVolumeControl.Background = Brushes.White;                            
                        }
                                                                       
                        // When the incoming-call setting is on and the window is hidden or
                        // minimized, the window is brought forward: Topmost is set, the window is
                        // shown and activated, and Topmost is cleared again. Otherwise it is only
                        // made topmost, and the reset after the switch clears that.
                        if (Settings.Default.IncomingCall && (!((MainWindow)Application.Current.MainWindow).IsVisible || ((MainWindow)Application.Current.MainWindow).WindowState == System.Windows.WindowState.Minimized))
                        {
                              ((MainWindow)Application.Current.MainWindow).Topmost = true;
                              ((MainWindow)Application.Current.MainWindow).Show();
                              ((MainWindow)Application.Current.MainWindow).WindowState = WindowState.Normal;
                              ((MainWindow)Application.Current.MainWindow).Activate();
                              ((MainWindow)Application.Current.MainWindow).Topmost = false;
                          
                        }                        
                        else
                        {
                            ((MainWindow)Application.Current.MainWindow).Topmost = true;                            
                        }

                        // The popup is shown only when the notification badge setting is on.
                        // Ringing and flashing continue either way.
                        if (Settings.Default.NotificationBadge)
                        {
                            IncomingCallPopup incomecallPopup = new IncomingCallPopup();
                            if (incomecallPopup != null && incomecallPopup.Visibility == System.Windows.Visibility.Visible)
                            {
                                incomecallPopup.Close();
                            }
                            IncomingCallPopup incomecallPopup_Temp = new IncomingCallPopup();

                            strName = string.Empty;
                            dialeruc = Application.Current.Windows.OfType<UserControls.DialerUC>().LastOrDefault();
                            // The caller number is looked up in contacts. A null or empty result
                            // leads to the raw number, or to a fixed label when the number is
                            // empty too.
                            strName = ContactViewModel.GetNameFromNumber(Convert.ToString(data));

                            string[] lastName = new string[0];
                            if (strName != null && strName.Length > 0)
                            {
                                // Only the text before the first comma is shown, so a contact name
                                // "Sales, Front Desk" is labeled "Sales Calling....".
                                lastName = strName.Split(',');
                            }

                            if (strName != null && strName.Length > 0)
                            {
                                if (lastName != null)
                                {
                                    incomecallPopup_Temp.lblName.Content = lastName[0] + " Calling....";
                                }
                                else
                                {
                                    incomecallPopup_Temp.lblName.Content = data.ToString() + " Calling....";
                                }
                            }
                            else if (data.ToString() != null && data.ToString() != string.Empty)
                            {
                                incomecallPopup_Temp.lblName.Content = data.ToString() + " Calling....";
                            }
                            else
                            {
                                incomecallPopup_Temp.lblName.Content = " MLC User Calling....";
                            }
                            ((MainWindow)Application.Current.MainWindow).Topmost = true;
                            ((MainWindow)Application.Current.MainWindow).Activate();
                            incomecallPopup_Temp.Show();
                        }
                        // The missed-call count is reset on each incoming ring, and the taskbar is
                        // flashed with the largest count the API accepts.
                        App.MissedCallCounter = 0;
                        FlashTaskbarManager.FlashWindow(((MainWindow)Application.Current.MainWindow), UInt32.MaxValue);
                        string strCallerID1 = Convert.ToString(data);
                        #region Check any other window is opened on incoming call.
                        // Closes every window owned by the main window so nothing is left open
                        // over the dialer when it is shown.
                        if (((MainWindow)Application.Current.MainWindow).OwnedWindows.Count > 0)
                        {
                            WindowCollection wc = ((MainWindow)Application.Current.MainWindow).OwnedWindows;
                            for (int popup = 0; popup < wc.Count; popup++)
                            {
                                wc[popup].Close();
                            }
                            wc = null;
                        }
                        #endregion Check any other window is opened on incoming call.
                        Utils.MoveToDialer();
                        Logger.Log(LogLevel.Debug, ">> b4.", GetType().Name, "HandleTone", 467);
                        // The event data also acts as the ringtone path. A caller number such as
                        // "1001" is not an existing file, so ringtone.wav in the tone folder is
                        // played instead, and empty data plays nothing.
                        if (strCallerID1 != null && 0 < strCallerID1.Length)
                        {
                            if (!File.Exists(strCallerID1))
                            {
                                strCallerID1 = BizRTC.BIZRTC_TONES + "ringtone.wav";
                            }
                            playRingingTone(strCallerID1);
                        }
                        else
                        {
                            Logger.Log(LogLevel.Debug, ">> hit else..", GetType().Name, "HandleTone", 483);
                        }
                        break;

                    // Progress, ringback and waiting tones loop until their stop events. The busy
                    // tone blocks this call while its file plays three times.
                    case (Int32)BNBRTCEvent.MEDIA_STARTTONE_PROGRESSTONE:
                        playProgressTone();
                        break;

                    case (Int32)BNBRTCEvent.MEDIA_STARTTONE_RINGBACKTONE:
                        playRingBackTone();
                        break;

                    case (Int32)BNBRTCEvent.MEDIA_STARTTONE_WAITINGTONE:
                        playWaitingTone();
                        break;

                    case (Int32)BNBRTCEvent.MEDIA_STARTTONE_BUSYTONE:
                        playBusyTone();
                        break;

                    case (Int32)BNBRTCEvent.MEDIA_STARTTONE_OTHERTONE:
                        // OTHERTONE carries the tone as data, for example "T12" or a name such as
                        // "BT", and its cadence in toneData as "name:pattern".
                        string strTone = Convert.ToString(data);
                        if (strTone != null && 0 < strTone.Length)
                        {
                            // Stopping first leaves caltetixTonePlayer_ null, so both the numbered and
                            // the named path load a fresh file.
                            stopTone();
                            stopCALTETIXTone();

                            // Only a first word of the form "T<digits>" gives a number here.
                            // Names, including TRG and TEST, go through the named path.
                            int toneNumber = getToneNumber(strTone);
                            bool playTone_ = false;

                            int pattern = -1;
                            // The pattern is used only when toneData has exactly two non-empty
                            // parts, so "X:3" gives 3. Any other form leaves -1, and a non-looping
                            // numbered tone then plays nothing but still counts as played.
                            string[] toneWordArr = toneData.Trim().Split(':');

                            if (toneWordArr.Count() == 2 && toneWordArr[0].Trim() != string.Empty && toneWordArr[1].Trim() != string.Empty)
                            {
                                int.TryParse(toneWordArr[1].Trim(), out pattern);
                            }

                            if (0 <= toneNumber)
                            {
                                playTone_ = playToneByNumber(toneNumber, pattern);
                            }

                            if (!playTone_)
                            {
                                // The named fallback compares the whole data string, so a name
                                // followed by other words matches no tone.
                                playTone_ = playTone(strTone);
                            }
                        }
                        break;
                    case (Int32)BNBRTCEvent.MEDIA_STARTTONE_SHORT:
                        // Plays the sequence the event carries. Blocks until the whole sequence
                        // has played.
                        this.strData = data;
                        playShortTone(this);
                        break;

                    // Stops only the CALTETIX player. Other tones keep playing.
                    case (Int32)BNBRTCEvent.MEDIA_STOPTONE_NECTONE:
                        stopCALTETIXTone();
                        break;

                    case (Int32)BNBRTCEvent.MEDIA_STOPTONE_RINGING:
                        Logger.Log(LogLevel.Debug, "> MEDIA_STOPTONE_RINGING " , GetType().Name, "HandleTone", 616);
                        // The popup is found among the open windows, since the ringing case does
                        // not keep a reference to it.
                        IncomingCallPopup incomingCallPopUp = Application.Current.Windows.OfType<IncomingCallPopup>().LastOrDefault();
                        if (incomingCallPopUp != null && (incomingCallPopUp.Visibility == System.Windows.Visibility.Visible))
                        {
                            incomingCallPopUp.Close();
                        }
                        FlashTaskbarManager.StopFlashingWindow(((MainWindow)Application.Current.MainWindow));
                        if (((MainWindow)Application.Current.MainWindow).WindowState == System.Windows.WindowState.Normal)
                        {
                            FlashTaskbarManager.StopFlashingWindow(((MainWindow)Application.Current.MainWindow));
                        }
                        // Both ring players are stopped, the NAudio ringtone and the second-call
                        // SoundPlayer, because either may be sounding.
                        stopRingingTone();
                        stopRingTone();
                        break;

                    case (Int32)BNBRTCEvent.MEDIA_STOPTONE_PROGRESSTONE:
                        stopProgressTone();
                        break;

                    case (Int32)BNBRTCEvent.MEDIA_STOPTONE_RINGBACKTONE:
                        stopRingBackTone();
                        break;

                    case (Int32)BNBRTCEvent.MEDIA_STOPTONE_WAITINGTONE:
                        stopWaitingTone();
                        break;

                    case (Int32)BNBRTCEvent.MEDIA_STOPTONE_BUSYTONE:
                        stopBusyTone();
                        break;

                    // stopAllTones covers busy, progress, waiting, music-on-hold and ringback. The
                    // CALTETIX player, the NAudio ringtone and the second-call ring each need their own
                    // stop call.
                    case (Int32)BNBRTCEvent.MEDIA_STOPTONE_ALLTONES:
                        stopAllTones();
                        stopCALTETIXTone();
                        stopRingingTone();
                        stopRingTone();
                        break;

                    case (Int32)BNBRTCEvent.SET_SERVER_TYPE:
                        string strData = (string)data;

                        try
                        {
                            // A value that does not parse makes TryParse write 0 into
                            // BizRTC.serverType_, which then matches none of the server branches
                            // in playToneByNumber.
                            int.TryParse(strData, out BizRTC.serverType_);
                            // The tray is refreshed on the first open window after the server type
                            // changes.
                            Application.Current.Windows.Cast<MainWindow>().First().AppSystemTray();
                        }
                        catch (Exception exSVR)
                        {
                            Logger.LogException("SET_SERVER_TYPE Exception", exSVR, "HandleTone", 673);
                        }
                        break;

                    case (Int32)BNBRTCEvent.TRANSFER_CALLINFO:
                        string strData1 = (string)data;
                        break;

                    case (Int32)BNBRTCEvent.PLAY_MUSIC:
                        break;

                    case (Int32)BNBRTCEvent.PAUSE_MUSIC:
                        break;

                    case (Int32)BNBRTCEvent.GETCURRENTPOSITION:
                        string strDataPosi = (string)data;
                        try
                        {
                            Int32 val = 0;
                            Int32.TryParse(strDataPosi, out val);
                        }
                        catch (Exception exSVR)
                        {
                            Logger.LogException("1029 Exception", exSVR, "HandleTone", 722);
                        }                        
                        break;

                    default:
                        break;
                }

                ((MainWindow)Application.Current.MainWindow).Topmost = false;
            }
            catch (Exception exception)
            {
                // Exceptions from any event are logged here and swallowed, so callers only ever
                // see the null result.
                Logger.LogException("For Play tone event received Exception", exception, "HandleTone", 740);
            }
            // Always null, because objData is never assigned after it is declared.
            return objData;
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Returns true exactly when 0 &lt;= deviceIndex &lt; WaveOut.DeviceCount. Example: index 3
        /// with two devices checks 0 and 1 and returns false, and any negative index also returns
        /// false.
        /// </summary>
        bool IsDeviceAvailable(int deviceIndex)
        {
            for (int i = 0; i < WaveOut.DeviceCount; i++)
            {
                if (i == deviceIndex)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Starts looping the given audio file on the ring device unless a ring is already active.
        /// A failed file open is logged, and device setup then goes on with whatever reader
        /// audioFile holds.
        /// </summary>
        private void playRingingTone(string path)
        {

            Logger.Log(LogLevel.Debug, ">> playRingingTone.....isRinging :: " + isRinging.ToString(), GetType().Name, "playRingingTone", 787);
            try
            {
                // This return leaves the method entirely, so a second ringing event neither
                // reopens the file nor replaces the device that is playing.
                if (isRinging) return;
                // A new reader is opened on each call and becomes the shared audioFile that the
                // PlaybackStopped handler rewinds.
                audioFile = new AudioFileReader(path);
                Logger.Log(LogLevel.Debug, "audioFile", GetType().Name, "playRingingTone", 804);
             }

            catch (Exception ex)
            {
                Logger.Log(LogLevel.Debug, ">> Exception in play AudioFileReader" + isRinging.ToString(), GetType().Name, "playRingingTone", 810);
            }

            stopRingingTone();

            // Example: if the configured index is 2 and only two devices exist, the index is not
            // available and playback falls back to the default device.
            int deviceIndex = GetSelectedDeviceIndex();

            if (!IsDeviceAvailable(deviceIndex))
            {
                Logger.Log(LogLevel.Debug, "Selected device not available, falling back to default sound device (system speaker)", GetType().Name, "playRingingTone", 818);
                deviceIndex = -1; // Use default device
            }

            try
            {
                Logger.Log(LogLevel.Debug, "outputDevice", GetType().Name, "playRingingTone", 824);
                // A new device is created on each start, and stopRingingTone disposes it and sets
                // the field to null.
                outputDevice = new WaveOutEvent();
                outputDevice.DeviceNumber = deviceIndex; // Use the valid deviceIndex
                outputDevice.Init(audioFile);

                Logger.Log(LogLevel.Debug, $"Audio playback initialized on device index: {deviceIndex}", GetType().Name, "playRingingTone", 828);
                // When the file reaches its end while isRinging is still true, the reader is
                // rewound and played again, which loops the ring until it is stopped.
                outputDevice.PlaybackStopped += (object s, StoppedEventArgs e) =>
                {
                    if (isRinging)
                    {
                        audioFile.Position = 0;
                        outputDevice.Play();
                    }
                };
                Logger.Log(LogLevel.Debug, "audioFile", GetType().Name, "playRingingTone", 839);
                outputDevice.Play();
                // isRinging is set only after Play succeeds, so an exception before this line
                // leaves it false for the catch below.
                isRinging = true;
                Logger.Log(LogLevel.Debug, "Audio playback started successfully", GetType().Name, "playRingingTone", 842);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Debug, ">> Exception in play " + isRinging.ToString(), GetType().Name, "playRingingTone", 849);
                // isRinging is still false here, and stopRingingTone releases the device and
                // reader only while it is set.
                isRinging = outputDevice != null;
                stopRingingTone();
            }

            Logger.Log(LogLevel.Debug, "<< playRingingTone.....isRinging :: " + isRinging.ToString(), GetType().Name, "playRingingTone", 854);
        }

        /// <summary>
        /// The ring device index is read from GlobalVariables on every ring start, so a changed
        /// selection applies to the next incoming call.
        /// </summary>
        private int GetSelectedDeviceIndex()
        {
            Logger.Log(LogLevel.Debug, $"returning ..... GlobalVariables.RingDeviceIndex {GlobalVariables.RingDeviceIndex}", "", "GetSelectedDeviceIndex", 863);
            return GlobalVariables.RingDeviceIndex;
        }

        /// <summary>
        /// Releases the NAudio ring only when isRinging is set and a device exists. In every other
        /// case it just logs.
        /// </summary>
        private void stopRingingTone()
        {
            Logger.Log(LogLevel.Debug, "isRinging: "+ isRinging.ToString(), GetType().Name, "stopRingingTone", 878);
            Logger.Log(LogLevel.Debug, "outputDevice is " + (outputDevice != null ? "not null" : "null"), GetType().Name, "stopRingingTone", 879);


            Logger.Log(LogLevel.Debug, ">>", "", "stopRingingTone", 881);
            if (isRinging && outputDevice != null)
            {
                // The flag is cleared before Stop so the PlaybackStopped handler sees false and
                // does not restart playback on a device that is about to be disposed.
                isRinging = false;
                outputDevice.Stop();
                audioFile?.Dispose();
                outputDevice?.Dispose();            
                audioFile = null;
                outputDevice = null;
            }
            else
            {
                Logger.Log(LogLevel.Debug, "else hitting... for stop ring", "", "stopRingingTone", 910);
            }

            Logger.Log(LogLevel.Debug, "<<", "", "stopRingingTone", 914);
        }

        /// <summary>
        /// Plays the second-call file once, without looping. stopRingTone runs first, so any
        /// earlier player is disposed and a new one is created.
        /// </summary>
        private void playSecondRingTone()
        {
            stopRingTone();
            if (null == ringTonePlayer_)
            {
                Logger.Log(LogLevel.Debug, "playSecondRingTone", GetType().Name, "playSecondRingTone", 926);
                ringTonePlayer_ = new SoundPlayer();
                ringTonePlayer_.SoundLocation = BizRTC.BIZRTC_TONES + "sv9100_usa_t40.wav";
                ringTonePlayer_.Play();
            }
        }

        /// <summary>
        /// This same stop pattern is repeated for each SoundPlayer below: stop, dispose, then null,
        /// guarded by a non-empty SoundLocation.
        /// </summary>
        private void stopRingTone()
        {
            if (ringTonePlayer_ != null && ringTonePlayer_.SoundLocation != string.Empty)
            {
                ringTonePlayer_.Stop();
                ringTonePlayer_.Dispose();
                ringTonePlayer_ = null;
            }

        }

        #region Player methods

        
        /// <summary>
        /// The player is reused when it exists, its file is set again, and PlayLooping returns at
        /// once while the sound repeats.
        /// </summary>
        private void playProgressTone()
        {
            if (null == progressTonePlayer)
            {
                progressTonePlayer = new SoundPlayer();
            }
            progressTonePlayer.SoundLocation = BizRTC.BIZRTC_TONES + "progresstone.wav";
            progressTonePlayer.PlayLooping();
        }

        private void stopProgressTone()
        {
            if (progressTonePlayer != null && progressTonePlayer.SoundLocation != string.Empty)
            {
                progressTonePlayer.Stop();
                progressTonePlayer.Dispose();
                progressTonePlayer = null;
            }
        }

        /// <summary>
        /// Loops the ringback file until the ringback stop event arrives or stopTone runs.
        /// </summary>
        private void playRingBackTone()
        {
            if (null == ringbackTonePlayer)
            {
                ringbackTonePlayer = new SoundPlayer();
            }
            ringbackTonePlayer.SoundLocation = BizRTC.BIZRTC_TONES + "caltetix_ringback_tone.wav";
            ringbackTonePlayer.PlayLooping();
        }

        private void stopRingBackTone()
        {
            if (ringbackTonePlayer != null && ringbackTonePlayer.SoundLocation != string.Empty)
            {
                ringbackTonePlayer.Stop();
                ringbackTonePlayer.Dispose();
                ringbackTonePlayer = null;
            }
        }

        /// <summary>
        /// PlaySync blocks this thread: the file plays once here and twice more in the loop, three
        /// times in all, before HandleTone returns.
        /// </summary>
        private void playBusyTone()
        {
            if (null == disconnectTonePlayer)
            {
                disconnectTonePlayer = new SoundPlayer();
            }
            disconnectTonePlayer.SoundLocation = BizRTC.BIZRTC_TONES + "busytone.wav";
            disconnectTonePlayer.PlaySync();
            for (int i = 1; i < 3; ++i)
            {
                disconnectTonePlayer.PlaySync();
            }
        }

        private void stopBusyTone()
        {
            if (disconnectTonePlayer != null && disconnectTonePlayer.SoundLocation != string.Empty)
            {
                disconnectTonePlayer.Stop();
                disconnectTonePlayer.Dispose();
                disconnectTonePlayer = null;
            }
        }

        /// <summary>
        /// Loops the waiting file until the waiting-tone stop event arrives or stopAllTones runs.
        /// </summary>
        private void playWaitingTone()
        {
            if (null == waitingTonePlayer)
            {
                waitingTonePlayer = new SoundPlayer();
            }
            waitingTonePlayer.SoundLocation = BizRTC.BIZRTC_TONES + "waitingtone.wav";
            waitingTonePlayer.PlayLooping();
        }

        private void stopWaitingTone()
        {
            if (waitingTonePlayer != null && waitingTonePlayer.SoundLocation != string.Empty)
            {
                waitingTonePlayer.Stop();
                waitingTonePlayer.Dispose();
                waitingTonePlayer = null;
            }
        }

        /// <summary>
        /// Covers busy, progress and waiting directly, and music on hold and ringback through
        /// stopTone.
        /// </summary>
        private void stopAllTones()
        {
            stopBusyTone();
            stopProgressTone();
            stopWaitingTone();
            stopTone();
        }

        /// <summary>
        /// Plays a numbered tone from a file name built from the server type and the number.
        /// Numbers in the looping list loop, and all others play one cadence of the given pattern.
        /// A true result tells callers not to try the named path.
        /// </summary>
        private Boolean playToneByNumber(int toneNumber, int pattern)
        {
            Boolean playResult = false;
            // SV9100 tone 1 and SV9300 tone 16 return true without playing anything, so callers
            // treat them as handled and play no named tone.
            if (BizRTC.SERVER_SV9100 == BizRTC.serverType_ && 1 == toneNumber)
            {
                playResult = true;
                return playResult;
            }
            if (BizRTC.SERVER_SV9300 == BizRTC.serverType_ && 16 == toneNumber)
            {
                playResult = true;
                return playResult;
            }
            StringBuilder toneFileName = new StringBuilder();
            // SV9100 and SV9500 use the number unchanged. SV9300 first converts its number through
            // the table.
            if (BizRTC.SERVER_SV9100 == BizRTC.serverType_ || BizRTC.SERVER_SV9500 == BizRTC.serverType_)
            {
                toneFileName.Append(STR_SV9100).Append(BizRTC.UNDERSCORE);
            }
            else if (BizRTC.SERVER_SV9300 == BizRTC.serverType_)
            {
                // Only indexes 0 through 64 are read from the conversion table, although the table
                // is longer. Any other number is treated as not found.
                if (0 <= toneNumber && 64 >= toneNumber)
                {

                    // The converted number replaces the original, so the file name and the looping
                    // check below both use the converted value.
                    toneNumber = ToneSV9300ToSV9100[toneNumber];
                }
                else
                {
                    toneNumber = BizRTC.NOT_FOUND;
                }

                // This returns before the player is created, so caltetixTonePlayer_ stays null and
                // playCALTETIXTone can still load its own file in the fallback.
                if (BizRTC.NOT_FOUND == toneNumber)
                {
                    return playResult;
                }
                toneFileName.Append(STR_SV9100).Append(BizRTC.UNDERSCORE);
            }
            // Example: on SV9100 with tone 12, the name becomes sv9100, BizRTC.UNDERSCORE, usa,
            // BizRTC.UNDERSCORE and t12, and ".wav" is added when the location is set.
            if (Convert.ToInt32(ToneHandler.TONE_LOCALIZATION.DEFAULT) == this.toneLocalization_)
            {
                toneFileName.Append(DEFAULT_LOCALIZATION).Append(BizRTC.UNDERSCORE);
            }
            else
            {
                toneFileName.Append(NORTH_AMERICA).Append(BizRTC.UNDERSCORE);
            }
            toneFileName.Append("t").Append(toneNumber);
            if (null == caltetixTonePlayer_)
            {
                caltetixTonePlayer_ = new SoundPlayer();
            }

            if (null != caltetixTonePlayer_)
            {
                // Any other server type adds no prefix and plays nothing in this block, yet the
                // method still returns true, so the named fallback is not tried.
                if (BizRTC.SERVER_SV9100 == BizRTC.serverType_ || BizRTC.SERVER_SV9300 == BizRTC.serverType_ || BizRTC.SERVER_SV9500 == BizRTC.serverType_)
                {
                    // Numbers in this list loop until stopped. The comparison uses the number
                    // after SV9300 conversion.
                    if (2 == toneNumber
                        || 3 == toneNumber
                        || 5 == toneNumber
                        || 6 == toneNumber
                        || 7 == toneNumber
                        || 8 == toneNumber
                        || 9 == toneNumber
                        || 10 == toneNumber
                        || 12 == toneNumber
                        || 14 == toneNumber
                        || 16 == toneNumber
                        || 17 == toneNumber
                        || 36 == toneNumber
                        || 37 == toneNumber
                        || 38 == toneNumber
                        || 39 == toneNumber
                        || 44 == toneNumber
                        || 45 == toneNumber
                        || 46 == toneNumber
                        || 47 == toneNumber
                        || 48 == toneNumber
                        || 50 == toneNumber
                        || 51 == toneNumber
                        || 54 == toneNumber
                        || 55 == toneNumber
                        || 57 == toneNumber
                        || 63 == toneNumber
                        || 64 == toneNumber)
                    {
                        caltetixTonePlayer_.SoundLocation = BizRTC.BIZRTC_TONES + toneFileName + ".wav";
                        caltetixTonePlayer_.PlayLooping();
                    }
                    else
                    {
                        caltetixTonePlayer_.SoundLocation = BizRTC.BIZRTC_TONES + toneFileName + ".wav";
                        // Here the file is only assigned, and playTonePattern plays it on this
                        // thread. A pattern outside 0 to 7 leaves the tone silent.
                        playTonePattern(pattern);
                    }
                }

                playResult = true;
            }
            return playResult;
        }

        /// <summary>
        /// Maps a tone name to its ipx_tone01xx file, in the same order as CALTETIX_TONE_TYPE: DT is
        /// 0100 and HT is 0115. Names compare without regard to case, except TEST, which must match
        /// exactly. Unknown names return false. No-Tone stops the CALTETIX, music-on-hold and ringback
        /// players and counts as played.
        /// </summary>
        private Boolean playTone(String tone)
        {
            Boolean playResult = false;

            // Every branch shares caltetixTonePlayer_, so a new named tone replaces the file of
            // the one before it.
            if (tone.Equals(NAME_DIAL_TONE, StringComparison.InvariantCultureIgnoreCase))
            {
                playResult = playCALTETIXTone("ipx_tone0100", true);
            }
            else if (tone.Equals(NAME_SPECIAL_DIAL_TONE, StringComparison.InvariantCultureIgnoreCase))
            {
                playResult = playCALTETIXTone("ipx_tone0101", true);
            }
            else if (tone.Equals(NAME_RINGBACK_TONE, StringComparison.InvariantCultureIgnoreCase))
            {
                playResult = playCALTETIXTone("ipx_tone0102", true);
            }
            else if (tone.Equals(NAME_CALL_WAITING_TONE, StringComparison.InvariantCultureIgnoreCase))
            {
                // Call waiting and service set tones are the only named tones played once. All
                // other named tones loop until they are stopped.
                playResult = playCALTETIXTone("ipx_tone0103", false);
            }
            else if (tone.Equals(NAME_BUSY_TONE, StringComparison.InvariantCultureIgnoreCase))
            {
                playResult = playCALTETIXTone("ipx_tone0104", true);
            }
            else if (tone.Equals(NAME_REORDER_TONE, StringComparison.InvariantCultureIgnoreCase))
            {
                playResult = playCALTETIXTone("ipx_tone0105", true);
            }
            else if (tone.Equals(NAME_SERVICE_SET_TONE, StringComparison.InvariantCultureIgnoreCase))
            {
                playResult = playCALTETIXTone("ipx_tone0106", false);
            }
            else if (tone.Equals(NAME_SECOND_DIAL_TONE, StringComparison.InvariantCultureIgnoreCase))
            {
                playResult = playCALTETIXTone("ipx_tone0107", true);
            }
            else if (tone.Equals(NAME_TRG, StringComparison.InvariantCultureIgnoreCase))
            {
                playResult = playCALTETIXTone("ipx_tone0108", true);
            }
            else if (tone.Equals(NAME_SENDER_TRANSMITING_TONE, StringComparison.InvariantCultureIgnoreCase))
            {
                playResult = playCALTETIXTone("ipx_tone0109", true);
            }
            else if (tone.Equals(NAME_CALL_WAITING_RINGBACK_TONE, StringComparison.InvariantCultureIgnoreCase))
            {
                playResult = playCALTETIXTone("ipx_tone0110", true);
            }
            else if (tone.Equals(NAME_INTERCEPTING_TONE, StringComparison.InvariantCultureIgnoreCase))
            {
                playResult = playCALTETIXTone("ipx_tone0111", true);
            }
            else if (tone.Equals(NAME_CSDT, StringComparison.InvariantCultureIgnoreCase))
            {
                playResult = playCALTETIXTone("ipx_tone0112", true);
            }
            else if (tone.Equals(NAME_TEST_TONE))
            {
                playResult = playCALTETIXTone("ipx_tone0113", true);
            }
            else if (tone.Equals(NAME_MUSIC, StringComparison.InvariantCultureIgnoreCase))
            {
                playResult = playCALTETIXTone("ipx_tone0114", true);
            }
            else if (tone.Equals(NAME_HT, StringComparison.InvariantCultureIgnoreCase))
            {
                playResult = playCALTETIXTone("ipx_tone0115", true);
            }
            else if (tone.Equals(NAME_NO_TONE, StringComparison.InvariantCultureIgnoreCase))
            {
                // Besides stopping the CALTETIX player, stopTone also ends music on hold and
                // ringback.
                stopCALTETIXTone();
                stopTone();
                playResult = true;
            }

            return playResult;
        }

        /// <summary>
        /// The file name is applied on every call, so a player that already exists, as in a
        /// short-tone sequence of several named entries, plays the new file in place of the last.
        /// </summary>
        private Boolean playCALTETIXTone(String toneName, Boolean isLoop)
        {
            Boolean playResult = false;

            if (null == caltetixTonePlayer_)
            {
                caltetixTonePlayer_ = new SoundPlayer();
            }

            if (null != caltetixTonePlayer_)
            {
                // Assigning SoundLocation on every call is what lets the shared player switch
                // files between tones.
                caltetixTonePlayer_.SoundLocation = BizRTC.BIZRTC_TONES + toneName + ".wav";
                if (isLoop)
                {
                    // PlayLooping returns at once and repeats the file until Stop or Dispose is
                    // called on this player.
                    caltetixTonePlayer_.PlayLooping();
                    isLoop = true;
                }
                else
                {
                    // Play also returns at once and sounds the file a single time.
                    caltetixTonePlayer_.Play();
                }
                playResult = true;
            }

            return playResult;
        }

        /// <summary>
        /// Disposing and clearing the player makes the next numbered or named tone create a new
        /// one.
        /// </summary>
        private void stopCALTETIXTone()
        {
            if (caltetixTonePlayer_ != null && caltetixTonePlayer_.SoundLocation != string.Empty)
            {
                caltetixTonePlayer_.Stop();
                caltetixTonePlayer_.Dispose();
                caltetixTonePlayer_ = null;
            }
        }

        private void playMusicOnHold()
        {
            if (null == musicOnHoldPlayer_)
            {
                musicOnHoldPlayer_ = new SoundPlayer(BizRTC.BIZRTC_TONES + "ipx_tone0114.wav");
            }

            if (null != musicOnHoldPlayer_)
            {
                musicOnHoldPlayer_.PlayLooping();
            }
        }

        /// <summary>
        /// The music-on-hold player is disposed here only when it exists and has a file location
        /// set.
        /// </summary>
        private void stopMusicOnHold()
        {
            if (musicOnHoldPlayer_ != null && musicOnHoldPlayer_.SoundLocation != string.Empty)
            {
                musicOnHoldPlayer_.Stop();
                musicOnHoldPlayer_.Dispose();
                musicOnHoldPlayer_ = null;
            }
        }

        #endregion Player methods

        /// <summary>
        /// Public stop used by stopAllTones, by the No-Tone name and by OTHERTONE before it starts
        /// a new tone.
        /// </summary>
        public void stopTone()
        {
            stopMusicOnHold();
            stopRingBackTone();
        }

        /// <summary>
        /// Reads a number from the first whitespace-separated word when that word begins with an
        /// uppercase "T". Example: "T12 BT:4" gives 12. A word without the "T", or an empty string,
        /// gives BizRTC.NOT_FOUND. A "T" followed by non-digits, as in the names TRG and TEST, also
        /// gives BizRTC.NOT_FOUND, so those tones are played by name.
        /// </summary>
        private int getToneNumber(string toneData)
        {
            int toneNumber = BizRTC.NOT_FOUND;
            // A null separator array splits on whitespace, so " T12" with a leading space gives an
            // empty first word and returns BizRTC.NOT_FOUND.
            string[] tokens = toneData.Split((char[])null);

            // The check for "T" is case-sensitive, so "t12" is not read as a number.
            if (tokens[0].StartsWith("T"))
            {
                try
                {
                    // A bare "T" leaves an empty string to parse, and the failed parse is replaced
                    // with BizRTC.NOT_FOUND.
                    if (!int.TryParse(tokens[0].Substring(1).Trim(), out toneNumber))
                    {
                        toneNumber = BizRTC.NOT_FOUND;
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogException("getToneNumber Exception", ex, "getToneNumber", 1449);
                }
            }
            return toneNumber;
        }

        /// <summary>
        /// Plays one cadence of the current CALTETIX player on the calling thread using PlaySync and
        /// Thread.Sleep, so the call returns only when the cadence is over. Patterns outside 0 to 7
        /// play nothing, and that includes -1 from an unparsed pattern. Each loop stops early if
        /// caltetixTonePlayer_ becomes null.
        /// </summary>
        private void playTonePattern(int pattern)
        {
            switch (pattern)
            {
                // Pattern 0 plays the file once and then stays silent for 2048 ms.
                case 0:
                    if (null != caltetixTonePlayer_)
                    {
                        caltetixTonePlayer_.PlaySync();
                    }
                    Thread.Sleep(2048);
                    break;

                // Odd steps play and even steps rest, so pattern 1 plays, rests 1024 ms, plays
                // again, and ends with a further 1024 ms of silence.
                case 1:
                    for (int i = 1; i <= 3; i++)
                    {
                        if (null == caltetixTonePlayer_)
                        {
                            break;
                        }

                        if (0 == i % 2)
                        {
                            Thread.Sleep(1024);
                        }
                        else
                        {
                            if (null != caltetixTonePlayer_)
                            {
                                caltetixTonePlayer_.PlaySync();
                            }
                        }
                    }
                    Thread.Sleep(1024);
                    break;

                // Pattern 2 plays, rests 512 ms, plays again, then rests 2560 ms.
                case 2:
                    for (int i = 1; i <= 3; i++)
                    {
                        if (null == caltetixTonePlayer_)
                        {
                            break;
                        }

                        if (0 == i % 2)
                        {
                            Thread.Sleep(512);
                        }
                        else
                        {
                            if (null != caltetixTonePlayer_)
                            {
                                caltetixTonePlayer_.PlaySync();
                            }
                        }
                    }
                    Thread.Sleep(2560);
                    break;
                // Steps 1, 3, 5 and 7 play and steps 2, 4 and 6 rest 256 ms each. The result is
                // four plays followed by 2304 ms of silence.
                case 3:
                    for (int i = 1; i <= 7; i++)
                    {
                        if (null == caltetixTonePlayer_)
                        {
                            break;
                        }

                        if (0 == i % 2)
                        {
                            Thread.Sleep(256);
                        }
                        else
                        {
                            if (null != caltetixTonePlayer_)
                            {
                                caltetixTonePlayer_.PlaySync();
                            }
                        }
                    }
                    Thread.Sleep(2304);
                    break;
                // Pattern 4 plays twice with a 256 ms gap and then rests 3328 ms.
                case 4:
                    for (int i = 1; i <= 3; i++)
                    {
                        if (null == caltetixTonePlayer_)
                        {
                            break;
                        }

                        if (0 == i % 2)
                        {
                            Thread.Sleep(256);
                        }
                        else
                        {
                            if (null != caltetixTonePlayer_)
                            {
                                caltetixTonePlayer_.PlaySync();
                            }
                        }
                    }
                    Thread.Sleep(3328);
                    break;
                // Pattern 5 plays once and then rests 3328 ms.
                case 5:
                    if (null != caltetixTonePlayer_)
                    {
                        caltetixTonePlayer_.PlaySync();
                    }
                    Thread.Sleep(3328);
                    break;

                // Steps 2 and 6 rest 256 ms and step 4 rests 512 ms. That gives four plays with
                // gaps of 256, 512 and 256 ms, and no silence after the last play.
                case 6:
                    for (int i = 1; i <= 7; i++)
                    {
                        if (null == caltetixTonePlayer_)
                        {
                            break;
                        }

                        if (2 == i || 6 == i)
                        {
                            Thread.Sleep(256);
                        }
                        else if (4 == i)
                        {
                            Thread.Sleep(512);
                        }
                        else
                        {
                            if (null != caltetixTonePlayer_)
                            {
                                caltetixTonePlayer_.PlaySync();
                            }
                        }
                    }
                    break;

                // Pattern 7 follows the same steps as pattern 6 and gives the same four plays and
                // gaps.
                case 7:
                    for (int i = 1; i <= 7; i++)
                    {
                        if (null == caltetixTonePlayer_)
                        {
                            break;
                        }

                        if (2 == i || 6 == i)
                        {
                            Thread.Sleep(256);
                        }
                        else if (4 == i)
                        {
                            Thread.Sleep(512);
                        }
                        else
                        {
                            if (null != caltetixTonePlayer_)
                            {
                                caltetixTonePlayer_.PlaySync();
                            }
                        }
                    }
                    break;
            }
        }
        #endregion Private methods

        #region Tone data
        // Tone conversion sv9300 to sv9100
        private int[] ToneSV9300ToSV9100 =
          {
            -1, 2, 65, 3, 6, 9, 16, 25, -1, 14,
            40, 2, 12, 37, -1, -1, -1, 64, 64, -1,
            -1, -1, -1, -1, -1, -1, -1, -1, -1, -1,
            -1, -1, -1, 19, -1, -1, -1, -1, -1, -1,
            40, -1, -1, -1, -1, -1, -1, -1, -1, -1,
            -1, -1, -1, -1, -1, -1, -1, -1, -1, -1,
            -1, -1, -1, -1, -1, -1, -1, -1, -1, -1
          };
        #endregion Tone data
    }
}
