/*
 * Drives CallHistoryViewModel the way CallLogUC does. Record turns one engine call report into a
 * CallHistory row and stores it. Each test resets the database, records a few calls at fixed
 * minutes, and then checks listing, merging, missed filtering or deletion. The expected values
 * show how a log is stored: a run of consecutive calls from one number shares one row. In that
 * row, Direction, Duration and Date each hold one comma-separated entry per call, and CallCount
 * gives how many calls there are.
 */
using System;
using System.Linq;
using Xunit;
using ZENROVIK.Helpers;
using ZENROVIK.Models;
using ZENROVIK.ViewModels;

namespace ZENROVIK.Tests
{
    /// <summary>
    /// The call log (J14): a call the engine reports is recorded as CallLogUC.AddCallLog records
    /// it, then listed, filtered to missed calls and deleted as CallLogUC does.
    /// </summary>
    public class CallHistoryTests
    {
        // CallLogUC.AddCallLog, reached from App.HandleUpdateCallLogNotificationOnUI with the
        // engine's (callId, number, name, direction, duration).
        private static bool Record(string number, string name, CallDirection direction, uint duration, DateTime at)
        {
            // Direction is stored as the enum's number in text. The assertions below read Incoming
            // as 1, Missed as 0 and Outcoming as 2. Duration is stored as the plain count in text,
            // so 45 becomes "45".
            var callHistoryData = new CallHistory() { Number = number, Name = name, Direction = Convert.ToString((int)direction), Duration = Convert.ToString(duration) };
            // The date is kept as text in this format, so 9:01 on 1 May 2024 is stored and
            // compared as "2024-05-01 09:01:00".
            callHistoryData.Date = at.ToString(GlobalVariables.TRIALDATEFORMAT);
            return CallHistoryViewModel.AddCallHistory(callHistoryData);
        }

        [Fact]
        public void CallsAreRecordedListedAndDeleted()
        {
            // Starting from an empty database means the ids and logs below come only from this
            // test's calls.
            TestDatabase.Reset();
            var at = new DateTime(2024, 5, 1, 9, 0, 0);

            Assert.True(Record("2001", "Ann", CallDirection.Incoming, 30, at));
            Assert.True(Record("2002", "Bob", CallDirection.Outcoming, 45, at.AddMinutes(1)));

            // CallLogUC.SetCallLogList: newest first.
            var logs = CallHistoryViewModel.GetAllCallLogs().OrderByDescending(c => c.CallHistoryId).ToList();
            // Descending id puts 2002, recorded second, first. The two numbers differ, so each
            // call keeps its own log.
            Assert.Equal(new[] { "2002", "2001" }, logs.Select(c => c.Number));
            Assert.Equal("Bob", logs[0].Name);
            Assert.Equal("2", logs[0].Direction);
            Assert.Equal("45", logs[0].Duration);
            // A log holding one call has a single entry with no comma: at plus one minute gives
            // 09:01.
            Assert.Equal("2024-05-01 09:01:00", logs[0].Date);

            // CallLogUC.btnDelete_MouseLeftButtonUp, for the selected log.
            Assert.True(CallHistoryViewModel.DeleteCallHistoryById(logs[0].CallHistoryId));
            // Only the selected log's row goes. Deleting the same id again finds nothing, so the
            // next assertion expects false.
            Assert.Equal(new[] { "2001" }, CallHistoryViewModel.GetAllCallLogs().Select(c => c.Number));
            // A log already gone.
            Assert.False(CallHistoryViewModel.DeleteCallHistoryById(logs[0].CallHistoryId));
        }

        [Fact]
        public void ConsecutiveCallsFromOneNumberShareALog()
        {
            TestDatabase.Reset();
            var at = new DateTime(2024, 5, 1, 9, 0, 0);

            Record("2001", "Ann", CallDirection.Incoming, 30, at);
            Record("2001", "Ann", CallDirection.Missed, 0, at.AddMinutes(1));
            // The three calls from 2001 come one after another, so they are expected to merge into
            // one log.
            Record("2001", "Ann", CallDirection.Outcoming, 12, at.AddMinutes(2));
            Record("2002", "Bob", CallDirection.Missed, 0, at.AddMinutes(3));
            // Not consecutive with its earlier calls: a new log.
            Record("2001", "Ann", CallDirection.Missed, 0, at.AddMinutes(4));

            // Ascending id puts the earliest log first, so logs[0] is Ann's merged run of three
            // calls.
            var logs = CallHistoryViewModel.GetAllCallLogs().OrderBy(c => c.CallHistoryId).ToList();
            Assert.Equal(new[] { "2001", "2002", "2001" }, logs.Select(c => c.Number));
            Assert.Equal(3, logs[0].CallCount);
            // Each field lists the calls oldest first, at the same position. Incoming 30 at 09:00,
            // Missed 0 at 09:01 and Outcoming 12 at 09:02 give "1,0,2", "30,0,12" and the three
            // dates.
            Assert.Equal("1,0,2", logs[0].Direction);
            Assert.Equal("30,0,12", logs[0].Duration);
            Assert.Equal("2024-05-01 09:00:00,2024-05-01 09:01:00,2024-05-01 09:02:00", logs[0].Date);
        }

        [Fact]
        public void MissedFilterKeepsOnlyTheMissedCallsOfEachLog()
        {
            TestDatabase.Reset();
            var at = new DateTime(2024, 5, 1, 9, 0, 0);

            Record("2001", "Ann", CallDirection.Missed, 0, at);
            Record("2001", "Ann", CallDirection.Incoming, 30, at.AddMinutes(1));
            Record("2001", "Ann", CallDirection.Missed, 5, at.AddMinutes(2));
            Record("2002", "Bob", CallDirection.Outcoming, 45, at.AddMinutes(3));

            // CallLogUC.btnMissed_MouseLeftButtonUp.
            var missed = CallHistoryViewModel.GetMissedCallLogs().OrderByDescending(c => c.CallHistoryId).ToList();
            // Bob's only call is outgoing, so his log is left out of the missed list entirely.
            var ann = Assert.Single(missed);
            Assert.Equal("2001", ann.Number);
            Assert.Equal(2, ann.CallCount);
            // Only Ann's first and third calls are Missed, so just those two entries remain:
            // durations 0 and 5 at 09:00 and 09:02. The incoming call between them drops out of
            // every field, and a missed call with a nonzero duration is still kept.
            Assert.Equal("0,0", ann.Direction);
            Assert.Equal("0,5", ann.Duration);
            Assert.Equal("2024-05-01 09:00:00,2024-05-01 09:02:00", ann.Date);
            // The filter leaves the stored log whole.
            Assert.Equal("0,1,0", CallHistoryViewModel.GetAllCallLogs().First(c => c.Number == "2001").Direction);
        }
    }
}
