/*
 * Collects one new dial plan rule and hands it to the owning AdvancedSettingsWindow, which adds it
 * to its list and refreshes; nothing is saved from here. The rule-type box is filled once in the
 * constructor, and Save checks the trimmed name and pattern before adding the rule.
 */
using ZENROVIK.Helpers;
using ZENROVIK.Models;
using ZENROVIK.ViewModels;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;

namespace ZENROVIK.Views
{
    /// <summary>
    /// Interaction logic for DialPlanRuleWindow.xaml
    /// </summary>
    public partial class DialPlanRuleWindow : Window
    {
        public DialPlanRuleWindow()
        {
            InitializeComponent();
            SetRuleTypeList();
            txtRuleName.Focus();
        }
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DialPlanRule dialRule = new DialPlanRule();

                dialRule.DialPlanRuleName = txtRuleName.Text.Trim();

                // IsChecked is nullable and only true gives 1, so unchecked and indeterminate both
                // give 0.
                if (chkEnabled.IsChecked == true)
                {
                    dialRule.EnableRule = 1;
                }
                else
                {
                    dialRule.EnableRule = 0;
                }
                dialRule.Pattern = txtPattern.Text.Trim();
                if (txtPrefix.Text != null)
                {
                    dialRule.Prefix = txtPrefix.Text.Trim();
                }
                // Read before validation by casting the shown item. With no rule types loaded, the
                // cast fails and the catch only logs it, leaving the window open.
                dialRule.Type = ((KeyValuePair<int, string>)cmbRuleType.SelectionBoxItem).Key;

                // An empty name is reported before an empty pattern, one message at a time, and
                // the window stays open for correction.
                if (dialRule.DialPlanRuleName == "")
                {
                    MessageBox.Show("Please Enter Rule Name");
                }
                else if (dialRule.Pattern == "")
                {
                    MessageBox.Show("Please Enter Pattern");
                }
                else
                {
                    (Owner as AdvancedSettingsWindow).lstDialPlanRules.Add(dialRule);
                    (Owner as AdvancedSettingsWindow).SetCurrentDialPlanRuleList(true);
                    // The rule is in the owner's list at this point, which needs Owner to be an
                    // AdvancedSettingsWindow; the log line calls that list temporary.
                    MessageBox.Show("New Rule Added!", GlobalVariables.APPLICATION_NAME, MessageBoxButton.OK, MessageBoxImage.Information);
                    Logger.Log(LogLevel.Info, String.Format(" New Rule Added To Temporary List! Name: {0} Enable : {1} Type : {2} Pattern : {3} Prefix : {4} ",
                        dialRule.DialPlanRuleName,
                        dialRule.EnableRule,
                        dialRule.Type,
                        dialRule.Pattern,
                        dialRule.Prefix), this.GetType().Name, MethodBase.GetCurrentMethod().Name);
                    this.Close();
                }

            }
            catch (Exception ex)
            {
                Logger.LogException("ADD NEW RULE", ex, MethodBase.GetCurrentMethod().Name);
            }
        }

        private void SetRuleTypeList()
        {
            try
            {
                var ruleTypes = DialPlanRuleViewModel.GetDialPlanRuleType();

                // A null or empty result leaves the box unfilled.
                if (ruleTypes != null && ruleTypes.Count > 0)
                {
                    cmbRuleType.ItemsSource = null;
                    cmbRuleType.ItemsSource = ruleTypes;
                    cmbRuleType.SelectedValuePath = "Key";
                    cmbRuleType.DisplayMemberPath = "Value";
                    // Selecting the first type gives Save a type to read without the user choosing
                    // one.
                    cmbRuleType.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("SET RULE TYPE LIST", ex, MethodBase.GetCurrentMethod().Name);
            }
        }
    }
}
