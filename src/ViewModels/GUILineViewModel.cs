/*
 * Keeps the shared App.GUILines collection in step with call-line snapshots, matching entries by
 * CallID. CreateAndCalculateGUILine turns a wrapper's line info into a GUILine and works out its
 * status text and button states from the line state. AddOrUpdateGUILine and UpdateGUILine then
 * merge that object into the collection, either onto the first entry with the same CallID or as a
 * new entry. RemoveGUILine drops a call's entry. Exceptions are logged and not rethrown, and Event
 * is used only in log text.
 */
using ZENROVIK.Helpers;
using ZENROVIK.Models;
using System;
using System.Linq;

namespace ZENROVIK.ViewModels
{
    public class GUILineViewModel
    {
        /// <summary>
        /// The first entry with a matching CallID is overwritten field by field instead of being
        /// swapped out. Any code holding that object sees the new values. Without a match, the
        /// incoming object itself is appended.
        /// </summary>
        public static void AddOrUpdateGUILine(GUILine Line, int Event)
        {
            try
            {
                GUILine line = App.GUILines.Where(o => o.CallID == Line.CallID).FirstOrDefault();
                if (line != null)
                {
                    line.CallID = Line.CallID;
                    line.CallConnectedTime = Line.CallConnectedTime;
                    line.CallDisconnectCode = Line.CallDisconnectCode;
                    line.CallDisconnectReason = Line.CallDisconnectReason;
                    line.TransferCallId = Line.TransferCallId;
                    line.LineNumber = Line.LineNumber;
                    line.LineState = Line.LineState;
                    line.Name = Line.Name;
                    line.Number = Line.Number;
                    line.CallDisplayStatus = Line.CallDisplayStatus;

                    line.MicState = Line.MicState;
                    line.MicButtonState = Line.MicButtonState;
                    line.HoldButtonState = Line.HoldButtonState;
                    line.DTMFButtonState = Line.DTMFButtonState;
                    line.SpeakerButtonState = Line.SpeakerButtonState;
                    line.MoveCallButtonState = Line.MoveCallButtonState;
                    line.DNDButtonState = Line.DNDButtonState;
                    line.ConferenceButtonState = Line.ConferenceButtonState;
                    line.TransferButtonState = Line.TransferButtonState;
                    
                }
                else
                {
                    // Only additions are logged at Info level. Updates to an existing entry leave
                    // no Info entry.
                    App.GUILines.Add(Line);
                    Logger.Log(LogLevel.Info, "Event : " + Event + " GUILine Added Call ID : " + Line.CallID + " Line State : " + Line.LineState + " Number : " + Line.Number, "GUILineViewModel");
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("ADD GUILINE", ex);

            }

            // Runs after the try/catch, so the count is logged even when the merge threw.
            Logger.Log(LogLevel.Debug, "GUILines ::" + App.GUILines.Count);
        }

        public static void RemoveGUILine(int CallId, int Event)
        {
            try
            {
                if (App.GUILines.Count > 0)
                {
                    // The position of the first matching entry is looked up. The range check lets
                    // removal go ahead only when that position is a valid index.
                    int line_index = App.GUILines.IndexOf(App.GUILines.Where(o => o.CallID == CallId).FirstOrDefault());
                    if (line_index > -1 && line_index < App.GUILines.Count)
                    {
                        // The entry is fetched again with the same query, so the entry logged and
                        // removed is the one whose index passed the check.
                        GUILine guiLine = App.GUILines.Where(o => o.CallID == CallId).FirstOrDefault();
                        Logger.Log(LogLevel.Info, "Event : " + Event + " GUILine Removed Call ID : " + guiLine.CallID + " Line State : " + guiLine.LineState + " Number : " + guiLine.Number, "GUILineViewModel");
                        // Only one entry is removed per call. If several entries share the CallID,
                        // the rest remain.
                        App.GUILines.RemoveAt(App.GUILines.IndexOf(guiLine));
                    }
                    
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("REMOVE GUILINE", ex);
            }
        }

        /// <summary>
        /// Copies the wrapper's fields, then derives the display text and button states from mState
        /// alone, plus mMICState for the mic button. For example, with mState equal to
        /// GUI_LINE_STATE_HELD and the mic muted, the result has "Call on hold", Hold selected,
        /// DTMF, Speaker and Transfer normal, MoveCall and Conference disabled, and Mic selected.
        /// </summary>
        public static GUILine CreateAndCalculateGUILine(bizRTCWrapper.LineInfo_Wrapper LineWrapper)
        {
            GUILine GuiLine = new GUILine();

            GuiLine.CallID = LineWrapper.mCallId;
            GuiLine.CallConnectedTime = LineWrapper.mCallConnectedTime;
            GuiLine.CallDisconnectCode = LineWrapper.mCallDisconnectedCode;
            GuiLine.CallDisconnectReason = LineWrapper.mCallDisconnectedReason;
            GuiLine.TransferCallId = LineWrapper.mTransferId;
            GuiLine.LineNumber = LineWrapper.mLineNumber;
            GuiLine.LineState = LineWrapper.mState;
            GuiLine.Name = LineWrapper.mName;
            GuiLine.Number = LineWrapper.mNumber;
            GuiLine.MicState = LineWrapper.mMICState;

            if (Helpers.BizRTC.GUI_LINE_STATE_PROCEEDING == LineWrapper.mState)
            {
                GuiLine.CallDisplayStatus = "Outgoing call";
            }
            else if (Helpers.BizRTC.GUI_LINE_STATE_CONNECTED == LineWrapper.mState)
            {
                GuiLine.CallDisplayStatus = "Call connected";
            }
            else if (Helpers.BizRTC.GUI_LINE_STATE_HELD == LineWrapper.mState)
            {
                GuiLine.CallDisplayStatus = "Call on hold";
            }
            else if (Helpers.BizRTC.GUI_LINE_STATE_INCOMING == LineWrapper.mState)
            {
                GuiLine.CallDisplayStatus = "Incoming call";
            }
            else if (Helpers.BizRTC.GUI_LINE_STATE_WAITING == LineWrapper.mState)
            {
                GuiLine.CallDisplayStatus = "Call Waiting";
            }
            else if (Helpers.BizRTC.GUI_LINE_STATE_DISCONNECTED == LineWrapper.mState)
            {
                GuiLine.CallDisplayStatus = "Call ended";
            }
            else
            {
                // States not listed above get an empty status text, for example holding or
                // resuming.
                GuiLine.CallDisplayStatus = string.Empty;
            }


            // Held shows the hold button as selected. The holding and resuming transitions disable
            // it, and every other state leaves it normal.
            if (Helpers.BizRTC.GUI_LINE_STATE_HELD == LineWrapper.mState)
            {
                GuiLine.HoldButtonState = Helpers.BizRTC.BTSELECTED;
            }
            else if (Helpers.BizRTC.GUI_LINE_STATE_HOLDING == LineWrapper.mState || Helpers.BizRTC.GUI_LINE_STATE_RESUMING == LineWrapper.mState)
            {
                GuiLine.HoldButtonState = Helpers.BizRTC.BTDISABLED;
            }
            else if (Helpers.BizRTC.GUI_LINE_STATE_CONNECTED == LineWrapper.mState)
            {
                GuiLine.HoldButtonState = Helpers.BizRTC.BTNORMAL;
            }
            else
            {
                GuiLine.HoldButtonState = Helpers.BizRTC.BTNORMAL;
            }


            // This block runs after the hold block, so for a proceeding (outgoing) call its
            // disabled hold state overrides the normal one set above.
            if (Helpers.BizRTC.GUI_LINE_STATE_PROCEEDING == LineWrapper.mState)
            {
                GuiLine.HoldButtonState = Helpers.BizRTC.BTDISABLED;
                GuiLine.DTMFButtonState = Helpers.BizRTC.BTDISABLED;
                GuiLine.SpeakerButtonState = Helpers.BizRTC.BTDISABLED;
                GuiLine.MoveCallButtonState = Helpers.BizRTC.BTDISABLED;
                // DNDButtonState is assigned only here. In every other state it keeps whatever
                // value a new GUILine starts with.
                GuiLine.DNDButtonState = Helpers.BizRTC.BTDISABLED;
                GuiLine.ConferenceButtonState = Helpers.BizRTC.BTDISABLED;
                GuiLine.TransferButtonState = Helpers.BizRTC.BTDISABLED;
                GuiLine.MicButtonState = Helpers.BizRTC.BTDISABLED;
            }
            else
            {
                GuiLine.DTMFButtonState = Helpers.BizRTC.BTNORMAL;
                GuiLine.SpeakerButtonState = BizRTC.BTNORMAL;
                GuiLine.MoveCallButtonState = BizRTC.BTDISABLED;
                GuiLine.ConferenceButtonState = BizRTC.BTDISABLED;
                GuiLine.TransferButtonState = BizRTC.BTNORMAL;
                // The mic button is shown selected exactly when the wrapper reports the mute
                // state.
                if (LineWrapper.mMICState == BizRTC.MIC_STATE_MUTE)
                {
                    GuiLine.MicButtonState = BizRTC.BTSELECTED;
                }
                else
                {
                    GuiLine.MicButtonState = BizRTC.BTNORMAL;
                }

            }

            return GuiLine;
        }

        /// <summary>
        /// Unlike AddOrUpdateGUILine, an existing entry only gets its Number refreshed, and every
        /// other field stays as it was. A missing entry is added with all of the incoming object's
        /// fields.
        /// </summary>
        public static void UpdateGUILine(GUILine Line, int Event)
        {
            try
            {
                GUILine line = App.GUILines.Where(o => o.CallID == Line.CallID).FirstOrDefault();
                if (line != null)
                {
                    line.CallID = Line.CallID;
                    line.Number = Line.Number;
                }
                else
                {
                    App.GUILines.Add(Line);
                }

                // On success the count is logged here and again after the try/catch, so it appears
                // twice.
                Logger.Log(LogLevel.Debug, "GUILines Count " + App.GUILines.Count);
            }
            catch (Exception ex)
            {
                Logger.LogException("ADD GUILINE", ex);

            }

            Logger.Log(LogLevel.Debug, "GUILines ::" + App.GUILines.Count);
        }

    }
}
