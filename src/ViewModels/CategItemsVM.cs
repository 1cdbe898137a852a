/*
 * Lists item categories with at least one active ASTP row, through a connection opened and
 * disposed inside the call.
 */
using SalesOrders.DataAccessLayer;
using SalesOrders.Models;
using SQLite;
using System.Collections.Generic;

namespace SalesOrders.ViewModels
{
    public class CategItemsVM
    {
        public List<ACIT> GetCategItems()
        {
            List<ACIT> lstrows = null;

            using (SQLiteConnection dbConn = new SQLiteConnection(SQLiteConnectionString.DBPath, false))
            {
                // Exists returns each category once, however many ASTP rows match; other ACIT
                // properties stay at their defaults.
                lstrows = dbConn.Query<ACIT>("Select CitCode, CitDescription From ACIT Where Exists (Select 'x' From ASTP Where StpIteCat = CitCode And IsActive = '1')");
            }

            return lstrows;
        }
    }
}
