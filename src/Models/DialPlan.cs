using System.Collections.Generic;
using System.Data.Linq.Mapping;

namespace ZENROVIK.Models
{
    /// <summary>
    /// One row of the DialPlan table, one plan per account. DialPlanID is left null on insert so
    /// that SQLite assigns the rowid; the new id is read back with Max(). Only the key is checked
    /// on UPDATE and DELETE.
    /// </summary>
    [Table(Name = "DialPlan")]
    public class DialPlan
    {
        [Column(IsPrimaryKey = true)]
        public int? DialPlanID { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int AccountId { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string DialPlanName { get; set; }

        /// <summary>
        /// The plan's rules. Not a column: the rules are rows of DialPlanRule, loaded and saved by
        /// DialPlanViewModel. Starts empty so that callers can add to it directly.
        /// </summary>
        public List<DialPlanRule> DialPlanRules { get; set; } = new List<DialPlanRule>();
    }
}
