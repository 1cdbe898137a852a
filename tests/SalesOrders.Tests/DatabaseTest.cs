/*
 * Points the process-wide static DBPath at a new temporary file for each test instance and builds
 * the tables there. Dispose deletes that file again. Because the path is shared, the attribute
 * below turns off parallel test runs, so one test's database is never swapped out from under
 * another. Insert and Read each open a short-lived connection to whichever file DBPath names at
 * that moment.
 */
using System;
using System.IO;
using SQLite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SalesOrders.Tests
{
    /// <summary>
    /// Each test gets a new temporary database, with the tables made as the app's launch makes them.
    /// </summary>
    public abstract class DatabaseTest : IDisposable
    {
        protected DatabaseTest()
        {
            SQLiteConnectionString.DBPath = Path.GetTempFileName();
            SQLiteConnectionString.CreateTables();
        }

        protected static void Insert(params object[] rows)
        {
            using (var db = new SQLiteConnection(SQLiteConnectionString.DBPath))
            {
                db.InsertAll(rows);
            }
        }

        protected static T Read<T>(Func<SQLiteConnection, T> query)
        {
            using (var db = new SQLiteConnection(SQLiteConnectionString.DBPath))
            {
                return query(db);
            }
        }

        public virtual void Dispose()
        {
            File.Delete(SQLiteConnectionString.DBPath);
        }
    }
}
