/*
 * Read-only lookups against the app's SQLite database, each mapping rows to model types. Every
 * method opens its own connection to SQLiteConnectionString.DBPath, runs one query, and closes the
 * connection when the using block ends. No state is shared between calls, so the methods can be
 * called in any order. A lookup that finds no row returns null, or an empty string for the
 * description.
 */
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
                // Only the first row is used, and an empty APAR table yields null.
                par = db.Query<APAR>("Select * From APAR").FirstOrDefault();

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

                // Only these four columns are read, so any other APRS properties keep their
                // default values.
                PrsList = db.Query<APRS>("Select PrsCode, PrsDescription, PrsSeira, PrsNumber From APRS");

            }
            return PrsList;
        }

        public APRS GetParastatiko(string prsCode)
        {
            APRS item = null;

            using (var db = new SQLiteConnection(SQLiteConnectionString.DBPath, false))
            {
                // A null code is bound as an empty string, and a code with no matching row returns
                // null.
                item = db.Query<APRS>("Select PrsCode, PrsDescription, PrsSeira, PrsNumber From APRS Where PrsCode = ?", prsCode ?? "").FirstOrDefault();

            }
            return item;
        }

        public string GetParastDescr(string prsCode)
        {
            string parsDescr = "";
            using (var accConnection = new SQLiteConnection(SQLiteConnectionString.DBPath, false))
            {
                // Goes through the typed table query rather than SQL text, so all mapped columns
                // are loaded.
                APRS parastatiko = accConnection.Table<APRS>().Where(c => c.PrsCode == prsCode).FirstOrDefault();
                if (parastatiko != null)
                {
                    // For example, code "A1" with description "Sale" gives "A1: Sale". With no
                    // match the result stays "".
                    parsDescr = parastatiko.PrsCode + ": " + parastatiko.PrsDescription;
                }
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
                // Only the code and description columns are filled in each returned ATPL.
                tplList = db.Query<ATPL>("Select TplCode, TplDescription From ATPL");
            }
            return tplList;
        }

        public ATPL GetTropPliromis(string tplCode)
        {
            ATPL item = null;

            using (var db = new SQLiteConnection(SQLiteConnectionString.DBPath, false))
            {
                // As in GetParastatiko, a null code becomes an empty string, and no match returns
                // null.
                item = db.Query<ATPL>("Select TplCode, TplDescription From ATPL Where TplCode = ?", tplCode ?? "").FirstOrDefault();

            }
            return item;
        }
    }
}
