using System.Data.Linq.Mapping;

namespace ZENROVIK.Models
{
    /// <summary>
    /// One row of the Contact table. ContactId is left null on insert so that SQLite assigns the
    /// rowid. Only the key is checked on UPDATE and DELETE.
    /// </summary>
    [Table(Name = "Contact")]
    public class Contact
    {
        [Column(IsPrimaryKey = true)]
        public int? ContactId { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string FirstName { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string LastName { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Home { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Mobile { get; set; }

        /// <summary>
        /// Picture URI or file path.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Path { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Work { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Other { get; set; }

        /// <summary>
        /// 1 for a contact imported from another application (ThirdPartyName says which).
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int AddedFromThirdParty { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string ThirdPartyName { get; set; }
    }
}
