/*
 * Holds the state of one displayed phone line: its call identifiers, caller name and number, line
 * and mic state, connect time, disconnect code and reason, display text, and an enabled/disabled
 * state for each call-control button. Every property setter stores a new value and calls the
 * inherited NotifyPropertyChanged with the property's name, but only when the value differs from
 * the stored one, so setting an unchanged value raises nothing. The constructor puts every
 * property back to a default through those same setters.
 */
using ZENROVIK.Helpers;

namespace ZENROVIK.Models
{
    /// <summary>
    /// Model to store Line Status
    /// Implements NotifyPropertyChanged
    /// </summary>
    public class GUILine : ModelBase
    {

        #region Private Variables

        /// <summary>
        /// Call identifier; the constructor sets it to BizRTC.NOT_FOUND rather than leaving it at
        /// the int default of 0.
        /// </summary>
        int callID;
        private string name;
        private string number;
        /// <summary>
        /// Identifier of the call used for a transfer; it also starts at BizRTC.NOT_FOUND through
        /// the constructor.
        /// </summary>
        private int transferCallId;
        private int lineNumber;//DisplayLine Number
        /// <summary>
        /// Line and mic states are plain ints; the constructor leaves both at 0, and any other
        /// meaning is decided by whoever sets them.
        /// </summary>
        private int lineState;
        private int micState;
        /// <summary>
        /// Connect time is a long; nothing here fixes its unit, and the constructor keeps it at 0.
        /// </summary>
        private long callConnectedTime = 0;
        private int callDisconnectCode = 0;
        private string callDisconnectReason = string.Empty;
        private string callDisplayStatus = string.Empty;
        /// <summary>
        /// Each button state starts at BizRTC.BTDISABLED here, so a new line has every control
        /// disabled even before the constructor runs.
        /// </summary>
        private int micButtonState = BizRTC.BTDISABLED;
        private int dNDButtonState = BizRTC.BTDISABLED;
        private int moveCallButtonState = BizRTC.BTDISABLED;
        private int transferButtonState = BizRTC.BTDISABLED;
        private int speakerButtonState = BizRTC.BTDISABLED;
        private int holdButtonState = BizRTC.BTDISABLED;
        private int dTMFButtonState = BizRTC.BTDISABLED;
        private int conferenceButtonState = BizRTC.BTDISABLED;

        #endregion

        #region Public Properties

        /// <summary>
        /// Every property below follows this shape: compare, assign, then notify with the property
        /// name. The name passed must match the property exactly, or bound listeners will not see
        /// the change.
        /// </summary>
        public int CallID
        {
            get { return callID; }
            set
            {
                if (value != this.callID)
                {
                    this.callID = value; NotifyPropertyChanged("CallID");
                }
            }
        }

        /// <summary>
        /// For strings, != compares the text, so assigning equal text raises no notification, while
        /// null and string.Empty count as different values.
        /// </summary>
        public string Name
        {
            get { return name; }
            set
            {
                if (value != this.name)
                {
                    this.name = value; NotifyPropertyChanged("Name");
                }
            }
        }
        public string Number
        {
            get { return number; }
            set
            {
                if (value != this.number)
                {
                    this.number = value; NotifyPropertyChanged("Number");
                }
            }
        }

        /// <summary>
        /// This setter compares against the field without this., which reads the same field as the
        /// other setters.
        /// </summary>
        public int TransferCallId
        {
            get { return transferCallId; }
            set
            {
                if (value != transferCallId)
                {
                    this.transferCallId = value; NotifyPropertyChanged("TransferCallId");
                }
            }
        }

        /// <summary>
        /// LineNumber also starts at BizRTC.NOT_FOUND, so code that reads it should treat that
        /// value as "no line assigned".
        /// </summary>
        public int LineNumber
        {
            get { return lineNumber; }
            set
            {
                if (value != this.lineNumber)
                {
                    this.lineNumber = value; NotifyPropertyChanged("LineNumber");
                }
            }
        }
        public int LineState
        {
            get { return lineState; }
            set
            {
                if (value != this.lineState)
                {
                    this.lineState = value; NotifyPropertyChanged("LineState");
                }
            }
        }

        public int MicState
        {
            get { return micState; }
            set
            {
                if (value != this.micState)
                {
                    this.micState = value; NotifyPropertyChanged("MicState");
                }
            }
        }

        /// <summary>
        /// The long comparison means only a real change of the connect time notifies listeners.
        /// </summary>
        public long CallConnectedTime
        {
            get { return callConnectedTime; }
            set
            {
                if (value != this.callConnectedTime)
                {
                    this.callConnectedTime = value;
                    NotifyPropertyChanged("CallConnectedTime");
                }
            }
        }

        /// <summary>
        /// Disconnect code and reason are separate properties, so setting both raises two
        /// notifications, one after the other.
        /// </summary>
        public int CallDisconnectCode
        {
            get { return callDisconnectCode; }
            set
            {
                if (value != this.callDisconnectCode)
                {
                    this.callDisconnectCode = value;
                    NotifyPropertyChanged("CallDisconnectCode");
                }
            }
        }

        public string CallDisconnectReason
        {
            get { return callDisconnectReason; }
            set
            {
                if (value != this.callDisconnectReason)
                {
                    this.callDisconnectReason = value;
                    NotifyPropertyChanged("CallDisconnectReason");
                }
            }
        }

        public string CallDisplayStatus
        {
            get { return callDisplayStatus; }
            set
            {
                if (value != this.callDisplayStatus)
                {
                    this.callDisplayStatus = value;
                    NotifyPropertyChanged("CallDisplayStatus");
                }
            }
        }

        /// <summary>
        /// The button-state properties hold ints such as BizRTC.BTDISABLED, and each one raises its
        /// own notification when it changes.
        /// </summary>
        public int MicButtonState
        {
            get { return micButtonState; }
            set
            {
                if (value != this.micButtonState)
                {
                    this.micButtonState = value;
                    NotifyPropertyChanged("MicButtonState");
                }
            }
        }

        public int DNDButtonState
        {
            get { return dNDButtonState; }
            set
            {
                if (value != this.dNDButtonState)
                {
                    this.dNDButtonState = value;
                    NotifyPropertyChanged("DNDButtonState");
                }
            }
        }

        public int MoveCallButtonState
        {
            get { return moveCallButtonState; }
            set
            {
                if (value != moveCallButtonState)
                {
                    this.moveCallButtonState = value;
                    NotifyPropertyChanged("MoveCallButtonState");
                }
            }
        }

        public int TransferButtonState
        {
            get { return transferButtonState; }
            set
            {
                if (value != this.transferButtonState)
                {
                    this.transferButtonState = value;
                    NotifyPropertyChanged("TransferButtonState");
                }
            }
        }

        public int SpeakerButtonState
        {
            get { return speakerButtonState; }
            set
            {
                if (value != this.speakerButtonState)
                {
                    this.speakerButtonState = value;
                    NotifyPropertyChanged("SpeakerButtonState");
                }
            }
        }
        public int HoldButtonState
        {
            get { return holdButtonState; }
            set
            {
                if (value != this.holdButtonState)
                {
                    this.holdButtonState = value;
                    NotifyPropertyChanged("HoldButtonState");
                }
            }
        }

        public int DTMFButtonState
        {
            get { return dTMFButtonState; }
            set
            {
                if (value != this.dTMFButtonState)
                {
                    this.dTMFButtonState = value;
                    NotifyPropertyChanged("DTMFButtonState");
                }
            }
        }

        public int ConferenceButtonState
        {
            get { return conferenceButtonState; }
            set
            {
                if (value != this.conferenceButtonState)
                {
                    this.conferenceButtonState = value;
                    NotifyPropertyChanged("ConferenceButtonState");
                }
            }
        }

        #endregion

        /// <summary>
        /// These assignments go through the property setters, so a notification is raised only
        /// where the default differs from the field's initial value. No outside subscriber can be
        /// attached while the constructor runs.
        /// </summary>
        public GUILine()
        {
            //Set default values
            this.CallID = BizRTC.NOT_FOUND;
            // Number and Name fields start as null, so these two assignments do change the value
            // and raise notifications.
            this.Number = string.Empty;
            this.Name = string.Empty;
            this.TransferCallId = BizRTC.NOT_FOUND;
            this.LineNumber = BizRTC.NOT_FOUND;
            // LineState, MicState, CallConnectedTime and CallDisconnectCode already hold 0, so
            // these lines change nothing and raise nothing.
            this.LineState = 0;
            this.MicState = 0;
            this.CallConnectedTime = 0;
            this.CallDisconnectCode = 0;
            // The reason and display-status fields are already string.Empty from their
            // initializers, so these assignments are no-ops.
            this.CallDisconnectReason = string.Empty;
            this.CallDisplayStatus = string.Empty;
            // The button fields already hold BizRTC.BTDISABLED, so these lines only restate the
            // initial state and raise no notifications.
            this.MicButtonState = BizRTC.BTDISABLED;
            this.DNDButtonState = BizRTC.BTDISABLED;
            this.MoveCallButtonState = BizRTC.BTDISABLED;
            this.TransferButtonState = BizRTC.BTDISABLED;
            this.SpeakerButtonState = BizRTC.BTDISABLED;
            this.HoldButtonState = BizRTC.BTDISABLED;
            this.DTMFButtonState = BizRTC.BTDISABLED;
            this.ConferenceButtonState = BizRTC.BTDISABLED;
        }
    }
}
