/*
 * Stores, reads and deletes call log rows through the ZENROVIKCatalog data context, and each
 * static method opens its own context on GlobalVariables.Connection. A row can hold several calls
 * to one number. Date, Direction and Duration are kept as comma-separated lists with one entry per
 * call at the same position, and CallCount counts them. AddCallHistory builds these lists by
 * folding a new call into the newest row, and GetMissedCallLogs splits them apart again to pick
 * out single positions. Failures are logged through Logger and come back as false or null instead
 * of being thrown.
 */
using ZENROVIK.Helpers;
using ZENROVIK.Models;
using System;
using System.Collections.Generic;
using System.Linq;


namespace ZENROVIK.ViewModels
{
    /// <summary>
    /// The class holds only static methods and no state of its own.
    /// </summary>
    internal class CallHistoryViewModel
    {
        public static bool AddCallHistory(Models.CallHistory callHistory)
        {
            bool isAdded = false;
            try
            {
                ZENROVIKCatalog context = new ZENROVIKCatalog(GlobalVariables.Connection);
                // An empty table goes straight to an insert, since only a non-empty table has a
                // newest row to merge with.
                if (context.tblCallHistory != null && context.tblCallHistory.Count() > 0)
                {
                    // Only the row with the highest CallHistoryId is compared. Calls merge only
                    // when they repeat the number of the most recent row, and a match with an
                    // older row still gets a new row.
                    int? maxCallHistoryId = context.tblCallHistory.Max(c => c.CallHistoryId);
                    Models.CallHistory existingCallHistory = context.tblCallHistory.Where(c => c.CallHistoryId == maxCallHistoryId).Single();

                    if (existingCallHistory != null && existingCallHistory.Number == callHistory.Number)
                    {
                        // Appending keeps the three lists aligned by position. For example, Date
                        // "d1" plus "d2" becomes "d1,d2", while Direction and Duration each grow
                        // by one entry.
                        existingCallHistory.Date = existingCallHistory.Date + "," + callHistory.Date;
                        existingCallHistory.Direction = existingCallHistory.Direction + "," + callHistory.Direction;
                        existingCallHistory.Duration = existingCallHistory.Duration + "," + callHistory.Duration;
                        // A stored count of 0 becomes 2, and any other count rises by 1, so 2
                        // becomes 3.
                        existingCallHistory.CallCount += existingCallHistory.CallCount == 0 ? 2 : 1;
                    }
                    else
                    {
                        context.tblCallHistory.InsertOnSubmit(callHistory);
                    }
                }
                else
                {
                    context.tblCallHistory.InsertOnSubmit(callHistory);
                }
                // Commits either the merged update or the insert; on a merge, callHistory itself
                // is never stored.
                context.SubmitChanges();
                isAdded = true;
            }
            catch (Exception ex)
            {
                isAdded = false;
                Logger.LogException("ADD CALL LOG", ex);
            }
            return isAdded;
        }

        public static List<CallHistory> GetAllCallLogs()
        {
            List<CallHistory> callLogs = new List<CallHistory>();
            try
            {
                callLogs = (from c in new ZENROVIKCatalog(GlobalVariables.Connection).tblCallHistory select c).ToList();
            }
            catch (Exception ex)
            {
                // Callers get null, not an empty list, after a failure, so they must check for it.
                callLogs = null;
                Logger.LogException("CALL LOGS LIST", ex);
            }
            return callLogs;
        }

        public static bool DeleteAllCallHistory()
        {
            bool isDeleted = false;
            try
            {
                var dbAccess = new ZENROVIKCatalog(GlobalVariables.Connection);
                List<CallHistory> callLogs = GetAllCallLogs();

                // Builds new objects that carry only the key; they are attached to this context as
                // unchanged and then deleted. A null from GetAllCallLogs ends in the catch and
                // returns false.
                var query = (from c in callLogs select new CallHistory { CallHistoryId = c.CallHistoryId }).ToList();
                callLogs.Clear();

                dbAccess.tblCallHistory.AttachAll(query);
                dbAccess.tblCallHistory.DeleteAllOnSubmit(query);
                dbAccess.SubmitChanges();
                isDeleted = true;
            }
            catch (Exception ex)
            {
                isDeleted = false;
                Logger.LogException("DELETE ALL CALL LOG", ex);
            }
            return isDeleted;
        }

        public static List<CallHistory> GetMissedCallLogs()
        {
            List<CallHistory> missedCallLogs = new List<CallHistory>();
            try
            {
                List<CallHistory> logs = GetAllCallLogs();
                if (logs != null)
                {
                    // Each row gives at most one result object, holding only the positions whose
                    // Direction entry is exactly "0".
                    for (int i = 0; i < logs.Count; i++)
                    {
                        int count = 0;
                        CallHistory call = null;
                        string[] Direction = logs[i].Direction.Trim().Split(',');
                        call = new CallHistory();
                        for (int k = 0; k < Direction.Length; k++)
                        {
                            // Example: Direction "1,0,0" with Date "d1,d2,d3" gives Date "d2,d3",
                            // Direction "0,0" and CallCount 2. Date and Duration are indexed by
                            // the same k, so all three lists must have the same length.
                            if (string.Equals(Direction[k], "0", StringComparison.OrdinalIgnoreCase))
                            {
                                call.CallHistoryId = logs[i].CallHistoryId;
                                call.Number = logs[i].Number;
                                call.Name = logs[i].Name;
                                count = count + 1;
                                call.CallCount = count;
                                string[] date = logs[i].Date.Trim().Split(',');
                                string[] duration = logs[i].Duration.Trim().Split(',');
                                if (count > 1)
                                {
                                    call.Date = call.Date + "," + date[k];
                                    call.Direction = call.Direction + "," + Direction[k];
                                    call.Duration = call.Duration + "," + duration[k];
                                }
                                else
                                {
                                    call.Date = date[k];
                                    call.Direction = Direction[k];
                                    call.Duration = duration[k];
                                }
                            }
                        }
                        // A row with no matching position leaves CallCount unset and is left out.
                        if (call != null && call.CallCount >= 1)
                        {
                            missedCallLogs.Add(call);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("MISSED CALL LOGS LIST", ex);
                missedCallLogs = null;
            }
            return missedCallLogs;
        }

        public static bool DeleteCallHistoryById(int? CallHistoryId)
        {
            bool isDeleted = false;
            CallHistory query = null;
            try
            {
                using (var ctx = new ZENROVIKCatalog(GlobalVariables.Connection))
                {
                    // Single throws when no row has this id, which ends in the catch and returns
                    // false.
                    query = ctx.tblCallHistory.Where(c => c.CallHistoryId == CallHistoryId).Single();
                }
                // The row read by the first, already disposed context is attached to a fresh one
                // so it can be deleted there.
                using (var ctx = new ZENROVIKCatalog(GlobalVariables.Connection))
                {
                    ctx.tblCallHistory.Attach(query);
                    ctx.tblCallHistory.DeleteOnSubmit(query);
                    ctx.SubmitChanges();
                    isDeleted = true;

                }
            }
            catch (Exception ex)
            {
                isDeleted = false;
                Logger.LogException("DELETE SINGLE CALL LOG", ex);
            }
            return isDeleted;
        }
    }
}
