using System;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Reflection;
using ZENROVIK.Helpers;
using ZENROVIK.Models;

namespace ZENROVIK.Tests
{
    /// <summary>
    /// The program creates its tables in Utils.InitilizeBasicCofiguration, which cannot run under
    /// Mono (it calls AccountViewModel, a WPF UserControl). The tests create the same tables, in
    /// the program's own database file, from the models' column mapping, and empty them before
    /// each test that uses them.
    /// </summary>
    public static class TestDatabase
    {
        private static bool created;

        public static void Reset()
        {
            var connection = GlobalVariables.Connection;
            if (!created)
            {
                System.IO.Directory.CreateDirectory(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ZENROVIK"));
                foreach (var model in new[] { typeof(Account), typeof(Contact), typeof(CallHistory), typeof(DialPlan), typeof(DialPlanRule) })
                {
                    var columns = model.GetProperties()
                        .Select(p => new { p, column = p.GetCustomAttribute<ColumnAttribute>() })
                        .Where(c => c.column != null)
                        .Select(c => c.p.Name + " " + SqlType(c.p.PropertyType) + (c.column.IsPrimaryKey ? " primary key" : ""));
                    Execute("CREATE TABLE IF NOT EXISTS " + model.GetCustomAttribute<TableAttribute>().Name + " (" + string.Join(", ", columns) + ")");
                }
                created = true;
            }
            foreach (var table in new[] { "DialPlanRule", "DialPlan", "CallHistory", "Contact", "Account" })
            {
                Execute("DELETE FROM " + table);
            }
        }

        private static string SqlType(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type == typeof(string) ? "text" : type == typeof(double) ? "real" : type == typeof(bool) ? "bool" : "integer";
        }

        private static void Execute(string sql)
        {
            using (var db = new ZENROVIKCatalog(GlobalVariables.Connection))
            {
                db.ExecuteCommand(sql);
            }
        }
    }
}
