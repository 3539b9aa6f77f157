using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using ZENROVIK.Helpers;
using ZENROVIK.Models;
using ZENROVIK.ViewModels;

namespace ZENROVIK.Tests
{
    /// <summary>
    /// Dial plans and their rules (J9): the templates in DialPlans\*.txt beside the exe, the plan
    /// AccountWindow and SettingsUC store for an account, the rules AdvancedSettingsWindow edits
    /// and the rules SettingsUC hands to the engine.
    /// </summary>
    public class DialPlanTests
    {
        private const int AccountId = 7;

        [Fact]
        public void TemplateIsStoredForAnAccountThenEdited()
        {
            TestDatabase.Reset();

            // AccountWindow.SetDialPlanList, then btnSave_Click with the first plan selected.
            DialPlan dialPlan = Assert.Single(DialPlanViewModel.GetDialPlanList());
            dialPlan.AccountId = AccountId;
            int dialPlanStatus = DialPlanViewModel.AddDialPlan(dialPlan);
            Assert.True(dialPlanStatus > 0);
            Assert.True(DialPlanRuleViewModel.AddDialPlanRule(dialPlan.DialPlanRules, dialPlanStatus));

            // SettingsUC.setCurrentActiveAccount: the rules that go to the engine.
            var rule = Assert.Single(DialPlanRuleViewModel.GetDialPlanRules(AccountId));
            Assert.Equal(new object[] { "Long Distance", 0, 1, "1800xxx", "9", dialPlanStatus },
                new object[] { rule.DialPlanRuleName, rule.EnableRule, rule.Type, rule.Pattern, rule.Prefix, rule.DialPlanID });

            // AdvancedSettingsWindow loads the stored plan; btnSave_Click, after the template rule
            // was removed (cntxtDelete_Click) and one added (DialPlanRuleWindow), saves copies of
            // the list stamped with the plan's id.
            DialPlan dp = DialPlanViewModel.GetDialPlan(AccountId);
            Assert.Equal("Custom", dp.DialPlanName);
            Assert.Equal("Long Distance", Assert.Single(dp.DialPlanRules).DialPlanRuleName);
            dp.DialPlanRules.Clear();
            dp.DialPlanRules.Add(new DialPlanRule() { DialPlanID = dp.DialPlanID.Value, DialPlanRuleName = "Outside", EnableRule = 1, Pattern = "xxxxxxx", Prefix = "9", Type = 1 });
            Assert.True(DialPlanViewModel.SaveDialPlan(dp));

            rule = Assert.Single(DialPlanRuleViewModel.GetDialPlanRules(AccountId));
            Assert.Equal(new object[] { "Outside", 1, 1, "xxxxxxx", "9" },
                new object[] { rule.DialPlanRuleName, rule.EnableRule, rule.Type, rule.Pattern, rule.Prefix });
            Assert.Equal(dialPlanStatus, DialPlanViewModel.GetDialPlan(AccountId).DialPlanID);
        }

        [Fact]
        public void ChoosingAPlanAgainKeepsTheAccountsOnePlanAndReplacesItsRules()
        {
            TestDatabase.Reset();
            var first = new DialPlan { AccountId = AccountId, DialPlanName = "Custom" };
            int id = DialPlanViewModel.AddDialPlan(first);
            DialPlanRuleViewModel.AddDialPlanRule(new List<DialPlanRule> { new DialPlanRule { DialPlanRuleName = "Old", Pattern = "1xxx", Prefix = "8", Type = 1 } }, id);
            // Another account's plan is left alone.
            int other = DialPlanViewModel.AddDialPlan(new DialPlan { AccountId = AccountId + 1, DialPlanName = "Custom" });
            DialPlanRuleViewModel.AddDialPlanRule(new List<DialPlanRule> { new DialPlanRule { DialPlanRuleName = "Theirs", Pattern = "2xxx", Prefix = "7", Type = 0 } }, other);

            // SettingsUC.btnSave_Click with a plan from the template list.
            DialPlan dial = DialPlanViewModel.GetDialPlanList()[0];
            dial.DialPlanName = "Office";
            dial.AccountId = AccountId;
            Assert.Equal(id, DialPlanViewModel.AddDialPlan(dial));
            Assert.True(DialPlanRuleViewModel.AddDialPlanRule(dial.DialPlanRules, id));

            Assert.Equal("Office", DialPlanViewModel.GetDialPlan(AccountId).DialPlanName);
            Assert.Equal(new[] { "Long Distance" }, DialPlanRuleViewModel.GetDialPlanRules(AccountId).Select(r => r.DialPlanRuleName));
            Assert.Equal(new[] { "Theirs" }, DialPlanRuleViewModel.GetDialPlanRules(AccountId + 1).Select(r => r.DialPlanRuleName));
        }

        [Fact]
        public void NothingIsSavedWithoutAStoredPlanOrRules()
        {
            TestDatabase.Reset();

            // An account with no plan: no rules for the engine, and a save adds nothing.
            Assert.Null(DialPlanRuleViewModel.GetDialPlanRules(AccountId));
            Assert.Null(DialPlanViewModel.GetDialPlan(AccountId));
            var dp = new DialPlan { AccountId = AccountId, DialPlanName = "Custom" };
            dp.DialPlanRules.Add(new DialPlanRule { DialPlanRuleName = "R", Pattern = "1xxx", Prefix = "9", Type = 1 });
            Assert.False(DialPlanViewModel.SaveDialPlan(dp));
            Assert.Null(DialPlanViewModel.GetDialPlan(AccountId));

            // A plan with an empty rule list keeps the rules it has.
            int id = DialPlanViewModel.AddDialPlan(dp);
            DialPlanRuleViewModel.AddDialPlanRule(dp.DialPlanRules, id);
            Assert.False(DialPlanRuleViewModel.AddDialPlanRule(new List<DialPlanRule>(), id));
            Assert.Single(DialPlanRuleViewModel.GetDialPlanRules(AccountId));
        }

        [Fact]
        public void RulesTheDatabaseRefusesAreNotReportedAsSaved()
        {
            TestDatabase.Reset();
            var dp = new DialPlan { AccountId = AccountId, DialPlanName = "Custom" };
            dp.DialPlanRules.Add(new DialPlanRule { DialPlanRuleName = "R", Pattern = "1xxx", Prefix = "9", Type = 1 });
            int id = DialPlanViewModel.AddDialPlan(dp);
            Assert.True(DialPlanRuleViewModel.AddDialPlanRule(dp.DialPlanRules, id));

            // A database error on every rule insert (SettingsUC/AccountWindow, then
            // AdvancedSettingsWindow's save).
            using (var db = new ZENROVIKCatalog(GlobalVariables.Connection))
                db.ExecuteCommand("CREATE TRIGGER RefuseRule BEFORE INSERT ON DialPlanRule BEGIN SELECT RAISE(ABORT, 'refused'); END");
            try
            {
                Assert.False(DialPlanRuleViewModel.AddDialPlanRule(dp.DialPlanRules, id));
                Assert.False(DialPlanViewModel.SaveDialPlan(dp));
            }
            finally
            {
                using (var db = new ZENROVIKCatalog(GlobalVariables.Connection))
                    db.ExecuteCommand("DROP TRIGGER RefuseRule");
            }
        }

        [Fact]
        public void TemplatesAreReadWithTheDefaultPlanFirst()
        {
            // A second template beside the shipped one; "Alpha" sorts before the default "Custom".
            string path = Path.Combine(BizRTC.BIZRTC_DIALPLANS, "Alpha.txt");
            File.WriteAllLines(path, new[]
            {
                "[DialPlan]",
                "DP_Exception=1,911",
                "DP_Exception=1,2,3",
                "DP_Rule1=Local,1,0,9xxxxxxx,9",
                "DP_Rule2=Cut,1,0]",
                "DP_Rule3=Late,1,1,1xxx,0",
            });
            try
            {
                var plans = DialPlanViewModel.GetDialPlanList();

                Assert.Equal(new[] { "Custom", "Alpha" }, plans.Select(p => p.DialPlanName));
                var rules = plans[1].DialPlanRules;
                // An exception is an enabled pattern with no prefix, type 3; one with the wrong
                // number of fields is skipped; reading stops at a line ending in "]".
                Assert.Equal(new[] { "Exception", "Local" }, rules.Select(r => r.DialPlanRuleName));
                Assert.Equal(new object[] { 1, 3, "911", "" }, new object[] { rules[0].EnableRule, rules[0].Type, rules[0].Pattern, rules[0].Prefix });
                Assert.Equal(new object[] { 1, 0, "9xxxxxxx", "9" }, new object[] { rules[1].EnableRule, rules[1].Type, rules[1].Pattern, rules[1].Prefix });
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
