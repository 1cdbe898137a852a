/*
 * Lists customer categories that have at least one active customer, through a connection opened
 * and disposed inside the call.
 */
using SalesOrders.DataAccessLayer;
using SalesOrders.Models;
using SQLite;
using System.Collections.Generic;

namespace SalesOrders.ViewModels
{
    public class CategCustomersVM
    {
        public List<ACCU> GetCategCustomers()
        {
            List<ACCU> lstrows = null;

            using (SQLiteConnection dbConn = new SQLiteConnection(SQLiteConnectionString.DBPath, false))
            {
                // Exists returns each category once, however many customers match.
                lstrows = dbConn.Query<ACCU>("Select CcuCode, CcuDescription From ACCU Where Exists (Select 'x' From ACUS Where CusCat = CcuCode And IsActive = '1')");
            }

            return lstrows;
        }
    }
}
