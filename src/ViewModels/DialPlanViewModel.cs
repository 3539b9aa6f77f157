/*
 * Dial plans are read from two sources: text files in the dial plan folder, parsed into rule lists
 * for display, and database rows keyed by account. The database entries are looked up by
 * AccountId. Saving only updates a plan that already exists for that account, and it replaces the
 * plan's rules rather than merging them. Every public method catches its own exceptions and logs
 * them. Callers get null, 0 or false on failure instead of an exception.
 */
using ZENROVIK.Models;
using ZENROVIK.Helpers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace ZENROVIK.ViewModels
{
    class DialPlanViewModel
    {
        /// <summary>
        /// Returns an empty list when the folder is missing, and null if any step throws.
        /// </summary>
        public static List<DialPlan> GetDialPlanList()
        {
            List<DialPlan> dialPlanLists = new List<DialPlan>();

            try
            {
                var dialPlanDirectory = new DirectoryInfo(BizRTC.BIZRTC_DIALPLANS);
                if (dialPlanDirectory.Exists)
                {
                    var dialPlanFiles = dialPlanDirectory.GetFiles("*.txt");
                    for (int i = 0; i < dialPlanFiles.Length; i++)
                    {
                        DialPlan dialPlan = new DialPlan();
                        // Replace removes every ".txt" in the name, not only the extension;
                        // "Office.txt" becomes "Office".
                        dialPlan.DialPlanName = dialPlanFiles[i].Name.Replace(".txt",""); //remove the.txt from the dialplan name, while displaying them

                        // A file with no rule lines, or one that fails to parse, leaves
                        // DialPlanRules null rather than empty.
                        List<DialPlanRule> dialPlanRules = ParseDialPlanFile(dialPlanFiles[i].DirectoryName + "\\" + dialPlanFiles[i].Name);

                        dialPlan.DialPlanRules = dialPlanRules;

                        // The plan whose file name matches the configured default, ignoring case,
                        // goes to the front of the list so it appears first.
                        if (string.Equals(dialPlanFiles[i].Name, GlobalVariables.defaultDialPlan + ".txt", StringComparison.OrdinalIgnoreCase))
                            dialPlanLists.Insert(0, dialPlan);
                        else
                            dialPlanLists.Add(dialPlan);
                    }
                }
            }
            catch (System.Exception ex)
            {
                dialPlanLists = null;
                Logger.LogException("GET DIAL PLAN LIST FROM DIALPLAN FOLDER", ex, "GetDialPlanList", 54);
            }

            return dialPlanLists;
        }

        /// <summary>
        /// Reads DP_Exception and DP_Rule lines from the file; other lines are ignored. Any
        /// malformed rule makes the whole file return null, because one exception aborts the loop.
        /// </summary>
        private static List<DialPlanRule> ParseDialPlanFile(string filePath)
        {
            string exceptionRule = "DP_Exception";
            string dialPlanRule = "DP_Rule";

            // The list stays null until the first matching line, so a file with no rules yields
            // null.
            List<DialPlanRule> dialPlanRules = null;

            try
            {
                if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
                {
                    using (var reader = new StreamReader(new FileStream(filePath, FileMode.Open, FileAccess.Read), Encoding.UTF8))
                    {
                        string line = string.Empty;
                        while ((line = reader.ReadLine()) != null)
                        {
                            if (!line.StartsWith("[") && line.EndsWith("]"))
                                break;

                            if (line.StartsWith(exceptionRule))
                            {
                                if (dialPlanRules == null)
                                    dialPlanRules = new List<DialPlanRule>();

                                // Takes only the text between the first and second '='. A line
                                // with no '=' throws here.
                                var exceptionParam = line.Split('=');
                                exceptionParam = exceptionParam[1].Split(',');

                                // Exception lines with any field count other than two are skipped
                                // silently, unlike DP_Rule lines.
                                if (exceptionParam.Length == 2)
                                {
                                    var dialPlanException = new DialPlanRule();
                                    dialPlanException.DialPlanRuleName = "Exception";
                                    dialPlanException.EnableRule = Convert.ToInt32(exceptionParam[0]);
                                    dialPlanException.Pattern = exceptionParam[1];
                                    // Exceptions get the fixed type 3 and an empty prefix; their
                                    // name is always "Exception".
                                    dialPlanException.Type = 3;
                                    dialPlanException.Prefix = string.Empty;
                                    dialPlanRules.Add(dialPlanException);
                                }
                            }

                            if (line.StartsWith(dialPlanRule))
                            {
                                if (dialPlanRules == null)
                                    dialPlanRules = new List<DialPlanRule>();

                                var ruleParam = line.Split('=');
                                // Expected layout is name,enable,type,pattern,prefix. For example,
                                // "DP_Rule=Local,1,2,9XXX,0" gives name Local, enable 1, type 2,
                                // pattern 9XXX and prefix 0. Fewer than five fields or non-numeric
                                // enable/type throws.
                                ruleParam = ruleParam[1].Split(',');
                                var dpRule = new DialPlanRule();

                                dpRule.DialPlanRuleName = ruleParam[0];
                                dpRule.EnableRule = Convert.ToInt32(ruleParam[1]);
                                dpRule.Type = Convert.ToInt32(ruleParam[2]);
                                dpRule.Pattern = ruleParam[3];
                                dpRule.Prefix = ruleParam[4];

                                dialPlanRules.Add(dpRule);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                dialPlanRules = null;
                Logger.LogException("PARSE DIAL PLAN FILE", ex, "ParseDialPlanFile", 135);
            }

            return dialPlanRules;
        }

        //method to add dial plan
        public static int AddDialPlan(DialPlan dialPlan)
        {
            int iDialPlanID = 0;
            try
            {
                var dbCon = new ZENROVIKCatalog(GlobalVariables.Connection);
                // SingleOrDefault throws if the account has more than one plan row, which is
                // caught and returns 0.
                var existingDialPlan = dbCon.tblDialPlan.SingleOrDefault(c => c.AccountId == dialPlan.AccountId);

                // For an existing plan only the name is updated; the rules carried by the argument
                // are not written here.
                if (existingDialPlan != null && existingDialPlan.DialPlanID > 0)
                {
                    existingDialPlan.DialPlanName = dialPlan.DialPlanName;
                    dbCon.SubmitChanges();

                    if (existingDialPlan.DialPlanID != null)
                        iDialPlanID = (int)existingDialPlan.DialPlanID;
                }
                else
                {
                    dbCon.tblDialPlan.InsertOnSubmit(dialPlan);
                    dbCon.SubmitChanges();

                    // The returned ID is the largest DialPlanID in the table after the insert,
                    // taken as the new row's ID.
                    iDialPlanID = (int)dbCon.tblDialPlan.Max(c => c.DialPlanID);
                }
            }
            catch (Exception ex)
            {
                iDialPlanID = 0;
                Logger.LogException("DIALPLAN ADD", ex, "AddDialPlan", 173);
            }

            return iDialPlanID;
        }

        //method to get dial plan from model and return to view

        public static DialPlan GetDialPlan(int accountID)
        {
            DialPlan existingDialPlan = null;

            try
            {
                var dbCon = new ZENROVIKCatalog(GlobalVariables.Connection);
                existingDialPlan = dbCon.tblDialPlan.SingleOrDefault(c => c.AccountId == accountID);

                // Rules are attached only when the plan has a positive ID and at least one rule
                // row exists; otherwise DialPlanRules keeps whatever the loaded row holds.
                if (existingDialPlan != null && existingDialPlan.DialPlanID != null && existingDialPlan.DialPlanID > 0)
                {
                    var dialPlanRules = dbCon.tblDialPlanRule.Where(c => c.DialPlanID == existingDialPlan.DialPlanID);
                    if (dialPlanRules.Any())
                        existingDialPlan.DialPlanRules = dialPlanRules.ToList();
                }
            }
            catch (Exception ex)
            {
                existingDialPlan = null;
                Logger.LogException("GET DIAL PLAN", ex, "GetDialPlan", 205);
            }

            return existingDialPlan;
        }

        //method to save dial plan to model and return to view
        public static bool SaveDialPlan(DialPlan dialPlan)
        {
            bool isSaved = false;
            try
            {
                var dbCon = new ZENROVIKCatalog(GlobalVariables.Connection);
                var existingDialPlan = dbCon.tblDialPlan.SingleOrDefault(c => c.AccountId == dialPlan.AccountId);
                // Nothing is saved and false is returned when the account has no plan yet, so
                // AddDialPlan must create it first.
                if (existingDialPlan != null && existingDialPlan.DialPlanID != null && existingDialPlan.DialPlanID > 0)
                {
                    existingDialPlan.DialPlanName = dialPlan.DialPlanName;
                    // The rename is committed before the rules are touched, so it stays saved even
                    // if the rule replacement below fails.
                    dbCon.SubmitChanges();
                    //update/save all dial plan rules

                    if (DialPlanRuleViewModel.DeleteAllDialPlanRulesByPlanId((int)existingDialPlan.DialPlanID))
                    {
                        isSaved = DialPlanRuleViewModel.SaveAllDialPlanRules(dialPlan.DialPlanRules);
                    }
                }
            }
            catch (Exception ex)
            {
                isSaved = false;
                Logger.LogException("DIALPLAN SAVE", ex, "SaveDialPlan", 239);
            }

            return isSaved;
        }
    }
}
