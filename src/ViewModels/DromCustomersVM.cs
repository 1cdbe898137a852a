/*
 * Lists ADRO rows that at least one active customer references through CusDromologio, through a
 * connection opened and disposed inside the call.
 */
using SalesOrders.DataAccessLayer;
using SalesOrders.Models;
using SQLite;
using System.Collections.Generic;

namespace SalesOrders.ViewModels
{
    public class DromCustomersVM
    {
        public List<ADRO> GetDromCustomers()
        {
            List<ADRO> lstrows = null;

            using (SQLiteConnection dbConn = new SQLiteConnection(SQLiteConnectionString.DBPath, false))
            {
                // Exists yields each DroCode once, and only DroCode and DroDescription are filled.
                lstrows = dbConn.Query<ADRO>("Select DroCode, DroDescription From ADRO Where Exists (Select 'x' From ACUS Where CusDromologio = DroCode And IsActive = '1')");
            }

            return lstrows;
        }
    }
}
