using SalesOrders.Models;
using SQLite;

namespace SalesOrders
{
    /// <summary>
    /// The local database: App sets DBPath at launch and CreateTables makes the tables that are
    /// not there yet.
    /// </summary>
    public static class SQLiteConnectionString
    {
        public static string DBPath;

        public static void CreateTables()
        {
            using (var db = new SQLiteConnection(DBPath))
            {
                db.CreateTables(CreateFlags.None, typeof(ACCU), typeof(ACIT), typeof(ACUK), typeof(ACUS), typeof(ADRO),
                    typeof(AITK), typeof(AMMO), typeof(APAR), typeof(APRI), typeof(APRS), typeof(APRT), typeof(ASCU),
                    typeof(ASTP), typeof(ATHR), typeof(ATLI), typeof(ATPL), typeof(AYPAR), typeof(OITMP), typeof(OTMP),
                    typeof(USRTMP));
            }
        }
    }
}
