/*
 * Reads active customers from the local SQLite database as lists or by code, opening a fresh
 * sqlite-net connection per call and disposing it before returning. The list queries fill only
 * five columns and overwrite CusAddress with the address and phone joined for display. GetCustomer
 * fills the wider set of fields it selects.
 */
using SalesOrders.DataAccessLayer;
using SalesOrders.Models;
using SQLite;
using System.Collections.Generic;
using System.Linq;

namespace SalesOrders.ViewModels
{
    public class CustomersVM
    {
        public List<ACUS> GetCustomers()
        {
            List<ACUS> lstrows = null;

            using (SQLiteConnection dbConn = new SQLiteConnection(SQLiteConnectionString.DBPath, false))
            {
                // CusAddress is replaced by the address, four spaces, then the phone for display.
                // A NULL part counts as empty, so the other part still shows.
                lstrows = dbConn.Query<ACUS>("Select CusCode, CusDescription, CusAfm, IfNull(CusAddress, '') || '    ' || IfNull(CusTelefon, '') As CusAddress, CusDescriptionAfmAddress From ACUS Where IsActive = '1' Order By CusDescription");
            }

            return lstrows;
        }

        public ACUS GetCustomer(string customerCode)
        {
            ACUS lstrow = null;

            using (SQLiteConnection dbConn = new SQLiteConnection(SQLiteConnectionString.DBPath, false))
            {
                // A null code is bound as the empty string, so it matches only a customer whose
                // code is empty; FirstOrDefault returns null when no customer matches.
                lstrow = dbConn.Query<ACUS>("Select CusCode, CusDescription, CusProfesion, CusAddress, CusTelefon, CusAfm, CusDoy, CusMetrPist, CusYpoloipo, CusTimok, CusEkptosiPerCent, CusRemarks, IsActive, CusDescriptionAfmAddress " + "From ACUS Where CusCode = ?", customerCode ?? string.Empty).FirstOrDefault();
            }

            return lstrow;
        }

        public List<ACUS> GetCategoryCustomers(string categoryCode)
        {
            List<ACUS> lstrows = null;

            using (SQLiteConnection dbConn = new SQLiteConnection(SQLiteConnectionString.DBPath, false))
            {
                // Unlike GetCustomers, this join has no IfNull, and in SQLite a NULL operand makes
                // || yield NULL. Address 'Main 1' with a NULL phone gives a null CusAddress here
                // but 'Main 1    ' there.
                lstrows = dbConn.Query<ACUS>("Select CusCode, CusDescription, CusAfm, CusAddress || '    ' || CusTelefon As CusAddress, CusDescriptionAfmAddress From ACUS " + "Where IsActive = '1' And CusCat = ? Order By CusDescription", categoryCode ?? string.Empty);
            }

            return lstrows;
        }

        public List<ACUS> GetDromologioCustomers(string dromologioCode)
        {
            List<ACUS> lstrows = null;

            using (SQLiteConnection dbConn = new SQLiteConnection(SQLiteConnectionString.DBPath, false))
            {
                // Same shape as the category query, filtered on CusDromologio instead; a null code
                // matches only customers whose CusDromologio is the empty string.
                lstrows = dbConn.Query<ACUS>("Select CusCode, CusDescription, CusAfm, CusAddress || '    ' || CusTelefon As CusAddress, CusDescriptionAfmAddress From ACUS " + "Where IsActive = '1' And CusDromologio = ? Order By CusDescription", dromologioCode ?? string.Empty);
            }

            return lstrows;
        }
    }
}
