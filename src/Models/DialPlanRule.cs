using System.Data.Linq.Mapping;

namespace ZENROVIK.Models
{
    /// <summary>
    /// One row of the DialPlanRule table, belonging to the DialPlan with DialPlanID.
    /// DialPlanRuleId is left null on insert so that SQLite assigns the rowid. Only the key is
    /// checked on UPDATE and DELETE, so a rule read in one context can be attached to another and
    /// deleted by its id.
    /// </summary>
    [Table(Name = "DialPlanRule")]
    public class DialPlanRule
    {
        [Column(IsPrimaryKey = true)]
        public int? DialPlanRuleId { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string DialPlanRuleName { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int EnableRule { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int Type { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Pattern { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Prefix { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int DialPlanID { get; set; }
    }
}
