using SalesOrders.Models;
using SalesOrders.Models.Json;
using SQLite;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace SalesOrders.DataAccessLayer
{
    /// <summary>
    /// Copies the office's tables into the local database.
    /// </summary>
    public class Synchronization
    {
        private JsonWebClient JWC = new JsonWebClient();
        private JsonDeserialization JD = new JsonDeserialization();

        /// <summary>
        /// Downloads every office table from http://{url}gettable.php, then replaces their local rows
        /// in one transaction and keeps the pair as the one USRTMP row; the tablet's orders stay.
        /// Returns false, changing nothing, when the office refuses the pair or an answer is not a
        /// JSON array.
        /// </summary>
        public async Task<bool> Synchronize(string url, string login, string password)
        {
            string query = "http://" + url + "gettable.php?login=" + Uri.EscapeDataString(login) +
                           "&password=" + Uri.EscapeDataString(password) + "&table=";

            List<ACUS> customers = await GetTable<ACUS>(query);
            List<ASTP> items = await GetTable<ASTP>(query);
            var tables = new List<IList> { customers, items, await GetTable<ACCU>(query), await GetTable<ACIT>(query),
                await GetTable<ADRO>(query), await GetTable<APAR>(query), await GetTable<APRI>(query),
                await GetTable<APRS>(query), await GetTable<APRT>(query), await GetTable<ASCU>(query),
                await GetTable<ATPL>(query), await GetTable<ACUK>(query), await GetTable<AITK>(query),
                await GetTable<AMMO>(query), await GetTable<AYPAR>(query) };
            if (tables.Contains(null))
            {
                return false;
            }

            // The search columns that the Customers and Items screens compare against, and the unit boxes
            // that an item's rows show
            foreach (ACUS customer in customers)
            {
                customer.CusDescriptionAfmAddress = customer.CusDescription + " " + customer.CusAfm + " " + customer.CusAddress;
            }
            foreach (ASTP item in items)
            {
                item.IteCodeDescription = (item.StpIteCode + " " + item.StpIteDescription).ToUpper();
                item.UnitAVisibility = string.IsNullOrWhiteSpace(item.StpMonadaA) ? "Collapsed" : "Visible";
                item.UnitBVisibility = string.IsNullOrWhiteSpace(item.StpMonadaB) ? "Collapsed" : "Visible";
            }

            using (var db = new SQLiteConnection(SQLiteConnectionString.DBPath))
            {
                db.RunInTransaction(() =>
                {
                    foreach (IList rows in tables)
                    {
                        Type type = rows.GetType().GetGenericArguments()[0];
                        db.DeleteAll(db.GetMapping(type));
                        db.InsertAll(rows, type, false);
                    }
                    db.DeleteAll<USRTMP>();
                    db.Insert(new USRTMP { AppLogin = login, AppPassword = password });
                });
            }
            return true;
        }

        /// <summary>
        /// The table's rows, or null when the answer is an error text rather than a JSON array.
        /// </summary>
        private async Task<List<T>> GetTable<T>(string query)
        {
            string json = await JWC.HttpRequestGet(query + typeof(T).Name);
            try
            {
                return JD.DeserializeJSon<List<T>>(json);
            }
            catch (SerializationException)
            {
                return null;
            }
        }
    }
}
