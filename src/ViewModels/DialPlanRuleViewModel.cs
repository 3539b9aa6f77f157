/*
 * Keeps dial plan rules in tblDialPlanRule, linked to a plan by DialPlanID, and supplies the two
 * rule types a rule can have. Rules are read per account by first finding that account's plan in
 * tblDialPlan. They are written either by replacing a plan's whole set or by inserting or deleting
 * single rules. Every method opens its own ZENROVIKCatalog context on GlobalVariables.Connection,
 * and several commit step by step, so a failure partway leaves the earlier steps stored. Errors
 * are logged through Logger and returned as false or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;




using ZENROVIK.Helpers;
using ZENROVIK.Models;


namespace ZENROVIK.ViewModels
{
    internal class DialPlanRuleViewModel
    {

        /// <summary>
        /// Pairs a stored Type value with its label: 1 is "Add Prefix" and 0 is "Remove Prefix".
        /// </summary>
        public static List<KeyValuePair<int, string>> GetDialPlanRuleType()
        {
            return new List<KeyValuePair<int, string>>
            {
                new KeyValuePair<int, string>(1, "Add Prefix"),
                new KeyValuePair<int, string>(0, "Remove Prefix")
            };
        }

        /// <summary>
        /// Replaces every rule of the plan with copies of dialRules. A null or empty list changes
        /// nothing and returns false. The delete is committed before any insert. Each insert
        /// commits on its own; a failed one is logged, the rest are still tried, and the result
        /// is false.
        /// </summary>
        public static bool AddDialPlanRule(List<DialPlanRule> dialRules, int dialPlanID)
        {
            bool isAdded = false;
            try
            {
                ZENROVIKCatalog context = new ZENROVIKCatalog(GlobalVariables.Connection);
                if (dialRules != null && dialRules.Count > 0)
                {
                    var query = context.tblDialPlanRule.Where(c => c.DialPlanID == dialPlanID);
                    // The Any check skips the delete and its commit when the plan has no rules
                    // yet.
                    if (query.Any())
                    {
                        context.tblDialPlanRule.DeleteAllOnSubmit(query);
                        context.SubmitChanges();
                    }
                    // The result starts at true and each insert result is combined with &=, so
                    // results true, false, true give false.
                    isAdded = true;
                    for (int i = 0; i < dialRules.Count; i++)
                    {
                        // A new object is built for each rule, copying only five fields and
                        // setting DialPlanID to dialPlanID, so no id on the input rules is carried
                        // over. The call goes to the single-rule overload below.
                        isAdded &= AddDialPlanRule(new DialPlanRule
                        {
                            DialPlanID = dialPlanID,
                            DialPlanRuleName = dialRules[i].DialPlanRuleName,
                            EnableRule = dialRules[i].EnableRule,
                            Type = dialRules[i].Type,
                            Pattern = dialRules[i].Pattern,
                            Prefix = dialRules[i].Prefix
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                isAdded = false;
                Logger.LogException("DIAL PLAN RULE ADD", ex);
            }
            return isAdded;
        }

        public static bool AddDialPlanRule(DialPlanRule rule)
        {
            bool isAdded = false;
            try
            {
                ZENROVIKCatalog context = new ZENROVIKCatalog(GlobalVariables.Connection);
                // Uses its own context and commits at once, so each rule is stored independently
                // of the others.
                context.tblDialPlanRule.InsertOnSubmit(rule);
                context.SubmitChanges();
                isAdded = true;
            }
            catch (Exception ex)
            {
                isAdded = false;
                Logger.LogException("DIAL PLAN RULE ADD", ex);
            }
            return isAdded;
        }

        public static List<DialPlanRule> GetDialPlanRules(int accountID)
        {
            List<DialPlanRule> rules = null;
            try
            {
                ZENROVIKCatalog context = new ZENROVIKCatalog(GlobalVariables.Connection);
                // SingleOrDefault gives null when the account has no plan and throws when it has
                // more than one; the throw ends in the catch and returns null.
                var existingDialPlan = context.tblDialPlan.Where(c => c.AccountId == accountID).SingleOrDefault();
                if (existingDialPlan != null && existingDialPlan.DialPlanID > 0)
                {
                    var query = context.tblDialPlanRule.Where(c => c.DialPlanID == existingDialPlan.DialPlanID);
                    // The method returns null, never an empty list, when there is no plan, no rule
                    // for it, or an error.
                    if (query.Any())
                    {
                        rules = query.ToList();
                    }
                }
            }
            catch (Exception ex)
            {
                rules = null;
                Logger.LogException("GET DIAL PLAN RULES LIST ", ex);
            }
            return rules;
        }


        public static bool DeleteAllDialPlanRulesByPlanId(int DialPlanId)
        {
            bool isDeleted = false;
            List<DialPlanRule> query = null;
            try
            {
                var dbAccess = new ZENROVIKCatalog(GlobalVariables.Connection);
                // Rules are read with this context and deleted through a second one. An empty list
                // commits nothing and returns true.
                query = (from c in dbAccess.tblDialPlanRule where c.DialPlanID == DialPlanId select c).ToList();
                using (var ctx = new ZENROVIKCatalog(GlobalVariables.Connection))
                {
                    ctx.tblDialPlanRule.AttachAll(query);
                    ctx.tblDialPlanRule.DeleteAllOnSubmit(query);
                    ctx.SubmitChanges();
                    isDeleted = true;
                }
                // dbAccess is disposed only after the delete has been committed.
                dbAccess.Dispose();
            }
            catch (Exception ex)
            {
                isDeleted = false;
                Logger.LogException("DELETE ALL DIALPLANRULES BY DIAL PLAN ID", ex);
            }
            return isDeleted;
        }

        public static bool DeleteDialPlanRuleById(int? RuleId)
        {
            bool isDeleted = false;
            DialPlanRule query = null;
            try
            {
                using (var ctx = new ZENROVIKCatalog(GlobalVariables.Connection))
                {
                    // Single throws when no rule has this id, so nothing is deleted and false is
                    // returned.
                    query = ctx.tblDialPlanRule.Where(c => c.DialPlanRuleId == RuleId).Single();
                }
                // The rule read by the disposed first context is attached to a fresh one for the
                // delete.
                using (var ctx = new ZENROVIKCatalog(GlobalVariables.Connection))
                {
                    ctx.tblDialPlanRule.Attach(query);
                    ctx.tblDialPlanRule.DeleteOnSubmit(query);
                    ctx.SubmitChanges();
                    isDeleted = true;
                }
            }
            catch (Exception ex)
            {
                isDeleted = false;
                Logger.LogException("DELETE SINGLE DIALPLAN RULE", ex);
            }
            return isDeleted;
        }

        public static bool SaveAllDialPlanRules(List<DialPlanRule> Rules)
        {
            bool isSaved = false;
            try
            {
                // Each rule is committed in its own context. If one fails, the loop stops, the
                // earlier rules stay stored and false is returned. An empty list returns true.
                foreach (var rule in Rules)
                {
                    using (var ctx = new ZENROVIKCatalog(GlobalVariables.Connection))
                    {
                        ctx.tblDialPlanRule.InsertOnSubmit(rule);
                        ctx.SubmitChanges();
                    }
                }
                isSaved = true;
            }
            catch (Exception ex)
            {
                isSaved = false;
                Logger.LogException("SAVE ALL DIALPLANRULES", ex);
            }
            return isSaved;
        }

    }
}
