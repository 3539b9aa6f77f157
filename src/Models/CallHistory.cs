using System.Data.Linq.Mapping;

namespace ZENROVIK.Models
{
    /// <summary>
    /// One row of the CallHistory table. Date, Direction and Duration are parallel comma-separated
    /// lists, one entry per call from Number. CallHistoryId is left null on insert so that SQLite
    /// assigns the rowid. Only the key is checked on UPDATE and DELETE, so key-only stubs can be
    /// attached and deleted.
    /// </summary>
    [Table(Name = "CallHistory")]
    public class CallHistory
    {
        [Column(IsPrimaryKey = true)]
        public int? CallHistoryId { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Number { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Name { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int CallCount { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Direction { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Date { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Duration { get; set; }
    }
}
