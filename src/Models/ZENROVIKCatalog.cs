using System.Data;
using System.Data.Linq;

namespace ZENROVIK.Models
{
    /// <summary>
    /// LINQ to SQL context over the application's SQLite database. Callers create one per
    /// operation on GlobalVariables.Connection. The tables are mapped by the attributes on the
    /// models; the tables themselves are created by Utils.InitilizeBasicCofiguration.
    /// </summary>
    public class ZENROVIKCatalog : DataContext
    {
        public Table<Account> tblAccount;
        public Table<Contact> tblContact;
        public Table<CallHistory> tblCallHistory;
        public Table<DialPlan> tblDialPlan;
        public Table<DialPlanRule> tblDialPlanRule;

        public ZENROVIKCatalog(IDbConnection connection)
            : base(connection)
        {
        }
    }
}
