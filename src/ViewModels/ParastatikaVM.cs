using SQLite;
using SalesOrders.Models;
using SalesOrders.DataAccessLayer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using Windows.UI.Xaml.Data;

namespace SalesOrders.ViewModels
{
    public class ParametersVM
    {
        public APAR GetParameters()
        {
            APAR par = null;

            using (var db = new SQLiteConnection(SQLiteConnectionString.DBPath, false))
            {
                // Reads the whole APAR table and keeps only the first row, or null when the table
                // is empty.
                var result = (from c in db.Query<APAR>("Select * From APAR")
                              select c).FirstOrDefault();
                par = result;

            }
            return par;
        }
    }
    //
    //  Κλάσεις ΒΑΣΗΣ ΔΕΔΟΜΕΝΩΝ
    //
    public class ParastatikaVM
    {
        public List<APRS> GetParastatika()
        {
            List<APRS> PrsList = null;

            using (var db = new SQLiteConnection(SQLiteConnectionString.DBPath, false))
            {

                // Only these four columns are filled; other APRS properties keep their default
                // values.
                PrsList = db.Query<APRS>("Select PrsCode, PrsDescription, PrsSeira, PrsNumber From APRS");

            }
            return PrsList;
        }

        public APRS GetParastatiko(string prsCode)
        {
            APRS item = null;

            using (var db = new SQLiteConnection(SQLiteConnectionString.DBPath, false))
            {
                // A null code is bound as an empty string, so no row matches and the result is
                // null rather than a query on NULL.
                var result = (from c in db.Query<APRS>("Select PrsCode, PrsDescription, PrsSeira, PrsNumber From APRS Where PrsCode = ?", prsCode ?? "")
                              select c).FirstOrDefault();
                item = result;

            }
            return item;
        }

        public string GetParastDescr(string prsCode)
        {
            string parsDescr = "";
            var accConnection = new SQLiteConnection(SQLiteConnectionString.DBPath, false);

            try
            {
                // Unlike GetParastatiko, a null code is passed as is; the comparison against null
                // is then translated by SQLite-net rather than matched as an empty string.
                APRS parastatikoCode = accConnection.Table<APRS>().Where(c => c.PrsCode == prsCode).FirstOrDefault();
                if (parastatikoCode != null)
                {
                    // Label has the form "code: description"; for code "01" and description
                    // "Invoice" it yields "01: Invoice". Empty string when no row matches.
                    parsDescr = parastatikoCode.PrsCode + ": " + parastatikoCode.PrsDescription;
                }
            }
            finally
            {
                if (accConnection != null)
                    ((IDisposable)accConnection).Dispose();
            }

            return parsDescr;
        }
    }

    public class TropPliromisVM
    {
        public List<ATPL> GetTropPliromon()
        {
            List<ATPL> tplList = null;

            using (var db = new SQLiteConnection(SQLiteConnectionString.DBPath, false))
            {
                // Only code and description are filled; other ATPL properties keep their default
                // values.
                tplList = db.Query<ATPL>("Select TplCode, TplDescription From ATPL");
            }
            return tplList;
        }

        public ATPL GetTropPliromis(string tplCode)
        {
            ATPL item = null;

            using (var db = new SQLiteConnection(SQLiteConnectionString.DBPath, false))
            {
                // Null code becomes an empty string; the first match is returned, or null when
                // none.
                var result = (from c in db.Query<ATPL>("Select TplCode, TplDescription From ATPL Where TplCode = ?", tplCode ?? "")
                              select c).FirstOrDefault();
                item = result;

            }
            return item;
        }
    }
}
