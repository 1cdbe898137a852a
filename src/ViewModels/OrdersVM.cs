/*
 * Reads and writes sales orders in a local SQLite database. Each method opens its own connection
 * on SQLiteConnectionString.DBPath and disposes it before returning. Order headers are ATHR rows
 * and their lines are ATLI rows, linked by ThrAutonumber; OTMP and OITMP hold a single working
 * copy that CreateOrder and CopyOrderToTmp empty and refill. SaveOrder writes an edited header and
 * its lines back and recomputes the header totals from the lines, CopyOrder clones an order under
 * a new id, DeleteOrder removes lines and then the header, and UpdateOrderNo stamps one number on
 * both. SaveOrder, CopyOrder and DeleteOrder commit only when their result string is "ok" and roll
 * back otherwise.
 */
using SalesOrders.DataAccessLayer;
using SalesOrders.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SalesOrders.ViewModels
{
    /// <summary>
    /// Has no fields, so no state passes from one call to the next. Methods can be called in any
    /// order, and one that writes affects the next one that reads only through the database file.
    /// </summary>
    public class OrdersVM
    {
        /// <summary>
        /// Returns every ATHR row, highest ThrAutonumber first. Customer is filled from the ACUS
        /// row whose CusCode equals ThrCusCode: four trimmed fields joined by " - ". With no
        /// matching ACUS row the subquery yields null, and in SQLite a single null part makes the
        /// whole || chain null.
        /// </summary>
        public List<ATHR> GetOrders()
        {
            List<ATHR> atrans = null;

            using (var db = new SQLite.SQLiteConnection(SQLiteConnectionString.DBPath))
            {
                // The Case turns a stored order number of '0' into null, so unnumbered orders show
                // an empty ThrOrderNo. ThrDateCmb is the date and the time joined by one space.
                string sql = "Select ThrAutonumber, Case ThrOrderNo When '0' Then null Else ThrOrderNo End As ThrOrderNo, ThrDate, ThrPrsCode, ThrPrsSeira, ThrPrsNumber, ThrTime, ThrCusCode, ThrCusTrigCode, ThrSynolo, ThrEkptosi, ThrKAjia, ThrRemark, ThrCusMetrPist, ThrDeliveryDate, ThrDromologio, ThrIsGot, ThrRest, ThrTPl, ThrFpa, ThrDate || ' ' || ThrTime As ThrDateCmb, PrsDescription, (Select Trim(CusDescription) || ' - ' || Trim(CusAfm) || ' - ' || Trim(CusAddress) || ' - ' || Trim(CusTelefon) From ACUS Where CusCode = ThrCusCode) As Customer From ATHR Order By ThrAutonumber Desc";
                // Query maps result columns onto ATHR properties by name, so the aliases
                // ThrOrderNo, ThrDateCmb and Customer have to match property names exactly.
                atrans = db.Query<ATHR>(sql);
            }

            return atrans;
        }


        /// <summary>
        /// Uses the same columns as GetOrders without Customer, filtered to one customer code,
        /// highest ThrAutonumber first. The code is passed as a bound parameter, so quotes in it
        /// need no escaping.
        /// </summary>
        public List<ATHR> GetOrdersByCus(string cusCode)
        {
            List<ATHR> orders = null;

            using (var db = new SQLite.SQLiteConnection(SQLiteConnectionString.DBPath))
            {
                string sql = "Select ThrAutonumber, Case ThrOrderNo When '0' Then null Else ThrOrderNo End As ThrOrderNo, ThrDate, ThrPrsCode, ThrPrsSeira, ThrPrsNumber, ThrTime, ThrCusCode, ThrCusTrigCode, ThrSynolo, ThrEkptosi, ThrKAjia, ThrRemark, ThrCusMetrPist, ThrDeliveryDate, ThrDromologio, ThrIsGot, ThrRest, ThrTPl, ThrFpa, ThrDate || ' ' || ThrTime As ThrDateCmb, PrsDescription From ATHR Where ThrCusCode = ? Order By ThrAutonumber Desc";
                // cusCode fills the single ? in the query.
                orders = db.Query<ATHR>(sql, cusCode);
            }

            return orders;
        }


        /// <summary>
        /// Reads the working copy in OTMP, not ATHR, by ThrAutonumber, with the same column shaping
        /// as the ATHR reads. Returns null when OTMP has no row with that id, for example after
        /// CreateOrder inserted a different order.
        /// </summary>
        public OTMP GetOrder(Int32 ordAutonumber)
        {
            OTMP order = null;

            using (var db = new SQLite.SQLiteConnection(SQLiteConnectionString.DBPath))
            {
                // ordAutonumber is an Int32, so the appended text is only digits with an optional
                // minus sign.
                string sql = "Select ThrAutonumber, Case ThrOrderNo When '0' Then null Else ThrOrderNo End As ThrOrderNo, ThrDate, ThrPrsCode, ThrPrsSeira, ThrPrsNumber, ThrTime, ThrCusCode, ThrCusTrigCode, ThrSynolo, ThrEkptosi, ThrKAjia, ThrRemark, ThrCusMetrPist, ThrDeliveryDate, ThrDromologio, ThrIsGot, ThrRest, ThrTPl, ThrFpa, ThrDate || ' ' || ThrTime As ThrDateCmb, PrsDescription From OTMP Where ThrAutonumber = " + ordAutonumber;
                order = db.Query<OTMP>(sql).FirstOrDefault();
            }

            return order;
        }


        /// <summary>
        /// Same as GetOrder but reads the saved header in ATHR. Returns null when the id is not
        /// there.
        /// </summary>
        public ATHR GetOrderAthr(Int32 ordAutonumber)
        {
            ATHR order = null;

            using (var db = new SQLite.SQLiteConnection(SQLiteConnectionString.DBPath))
            {
                string sql = "Select ThrAutonumber, Case ThrOrderNo When '0' Then null Else ThrOrderNo End As ThrOrderNo, ThrDate, ThrPrsCode, ThrPrsSeira, ThrPrsNumber, ThrTime, ThrCusCode, ThrCusTrigCode, ThrSynolo, ThrEkptosi, ThrKAjia, ThrRemark, ThrCusMetrPist, ThrDeliveryDate, ThrDromologio, ThrIsGot, ThrRest, ThrTPl, ThrFpa, ThrDate || ' ' || ThrTime As ThrDateCmb, PrsDescription From ATHR Where ThrAutonumber = " + ordAutonumber;
                order = db.Query<ATHR>(sql).FirstOrDefault();
            }

            return order;
        }


        /// <summary>
        /// Returns the ATHR row with the highest ThrAutonumber, or null when the table is empty.
        /// Limit 1 keeps the query to a single row.
        /// </summary>
        public ATHR GetLastOrder()
        {
            ATHR order = null;

            using (var db = new SQLite.SQLiteConnection(SQLiteConnectionString.DBPath))
            {
                string sql = "Select ThrAutonumber, Case ThrOrderNo When '0' Then null Else ThrOrderNo End As ThrOrderNo, ThrDate, ThrPrsCode, ThrPrsSeira, ThrPrsNumber, ThrTime, ThrCusCode, ThrCusTrigCode, ThrSynolo, ThrEkptosi, ThrKAjia, ThrRemark, ThrCusMetrPist, ThrDeliveryDate, ThrDromologio, ThrIsGot, ThrRest, ThrTPl, ThrFpa, ThrDate || ' ' || ThrTime As ThrDateCmb, PrsDescription From ATHR Order By ThrAutonumber Desc Limit 1";
                order = db.Query<ATHR>(sql).FirstOrDefault();
            }

            return order;
        }


        /// <summary>
        /// Returns the customer's ATHR row with the highest ThrAutonumber, or null when the
        /// customer has no orders.
        /// </summary>
        public ATHR GetLastCustOrder(string cusCode)
        {
            ATHR order = null;

            using (var db = new SQLite.SQLiteConnection(SQLiteConnectionString.DBPath))
            {
                string sql = "Select ThrAutonumber, Case ThrOrderNo When '0' Then null Else ThrOrderNo End As ThrOrderNo, ThrDate, ThrPrsCode, ThrPrsSeira, ThrPrsNumber, ThrTime, ThrCusCode, ThrCusTrigCode, ThrSynolo, ThrEkptosi, ThrKAjia, ThrRemark, ThrCusMetrPist, ThrDeliveryDate, ThrDromologio, ThrIsGot, ThrRest, ThrTPl, ThrFpa, ThrDate || ' ' || ThrTime As ThrDateCmb, PrsDescription From ATHR Where ThrCusCode = ? Order By ThrAutonumber Desc Limit 1";
                order = db.Query<ATHR>(sql, cusCode).FirstOrDefault();
            }

            return order;
        }


        /// <summary>
        /// Starts a fresh working copy. Both working tables are emptied and neworder is inserted,
        /// all inside one RunInTransaction call. That call rolls back when the action throws, so a
        /// failed insert leaves the earlier working copy in place.
        /// </summary>
        public void CreateOrder(OTMP neworder)
        {
            using (var db = new SQLite.SQLiteConnection(SQLiteConnectionString.DBPath))
            {
                db.RunInTransaction(() =>
                {
                    // OITMP is cleared along with OTMP so that lines from an earlier working order
                    // never sit next to the new header.
                    db.DeleteAll<OTMP>();
                    db.DeleteAll<OITMP>();

                    db.Insert(neworder);
                });
            }
        }


        /// <summary>
        /// Loads one saved order into the working tables: its ATHR row into OTMP and its ATLI rows
        /// into OITMP. Returns the copied OTMP row, or null when no ATHR row has that id; in that
        /// case both working tables are left empty.
        /// </summary>
        public OTMP CopyOrderToTmp(Int32 thrAutonumber)
        {
            OTMP order = null;

            using (var db = new SQLite.SQLiteConnection(SQLiteConnectionString.DBPath))
            {
                db.RunInTransaction(() =>
                {
                    db.DeleteAll<OTMP>();
                    db.DeleteAll<OITMP>();

                    // Insert ... Select * needs OTMP to have the same columns in the same order as
                    // ATHR. Query is used here only to run the statement, and the list it returns
                    // is ignored.
                    db.Query<ATHR>("Insert Into OTMP Select * From ATHR Where ThrAutonumber = " + thrAutonumber);
                    // OTMP was emptied just above, so the only row it can hold is the one copied
                    // from ATHR.
                    order = db.Query<OTMP>("Select * From OTMP").FirstOrDefault();

                    // Lines are linked by ThrAutonumber, so every ATLI line of the order is
                    // copied. As with the header, OITMP's columns have to line up with ATLI's.
                    db.Query<ATLI>("Insert Into OITMP Select * From ATLI Where ThrAutonumber = " + thrAutonumber);
                });
            }

            // order is set inside the lambda. RunInTransaction runs the lambda before it returns,
            // so the value is available here.
            return order;
        }


        /// <summary>
        /// Writes an order and its lines to ATHR and ATLI in one transaction and returns "ok" or a
        /// message. If ordAutonumber already exists the header is updated and each line is updated,
        /// inserted or skipped. Otherwise a new header gets an id from GetNewOrderId, and
        /// ordAutonumber is not used. Either way the header's totals are then overwritten with sums
        /// computed here from the lines in orderitems.
        /// </summary>
        public string SaveOrder(Int32 ordAutonumber, OTMP order, List<OITMP> orderitems)
        {
            // itemsmng supplies the first id for new lines. parmng turns ThrPrsCode into the
            // PrsDescription stored on the header.
            var itemsmng = new OrderItemsVM();
            var parmng = new ParastatikaVM();

            string result = "Δεν υπάρχει σύνδεση ...";

            // Athr
            string sqla = "";
            // ret2 is reused for the line updates, the header insert and both totals updates. Each
            // use reads it right after it is set.
            int ret1, ret2 = 0;

            // Atli
            string sqli = "";
            string iteCode = "";
            int ret3, ret4, ret5 = 0;
            // liAutonumber and iteCode are copied from the current item so the LINQ queries below
            // compare against plain local values.
            Int32 liAutonumber = 0;
            // 0 means no new line id has been fetched yet in this call.
            Int32 newliAutonumber = 0;

            // The running totals of this save, shared by both branches. They start at zero, so an
            // empty orderitems list writes zero totals to the header.
            decimal ekptosi = 0, ekptosiax = 0, dapkaltos = 0, sinolo = 0;

            using (var db = new SQLite.SQLiteConnection(SQLiteConnectionString.DBPath))
            {
                // Everything up to the Commit or Rollback at the end belongs to this transaction,
                // including the delete of empty lines.
                db.BeginTransaction();

                // SingleOrDefault throws if two ATHR rows share the id. Null selects the insert
                // branch below.
                var checkathr = db.Table<ATHR>().Where(c => c.ThrAutonumber == ordAutonumber).SingleOrDefault();

                if (checkathr != null) // Update
                {
                    sqla = "Update ATHR Set ThrDate = ?, ThrPrsCode = ?, ThrPrsSeira = ?, ThrPrsNumber = ?, ThrTime = ?, ThrCusCode = ?, " +
                           "ThrCusTrigCode = ?, ThrSynolo = ?, ThrEkptosi = ?, ThrKAjia = ?, ThrRemark = ?, ThrCusMetrPist = ?, ThrDeliveryDate = ?, " +
                           "ThrDromologio = ?, ThrIsGot = ?, ThrRest = ?, ThrTPl = ?, ThrFpa = ?, ThrOrderNo = ?, PrsDescription  = ? Where ThrAutonumber = ?";
                    // Execute returns the number of rows changed. The header fields come from
                    // order, except PrsDescription, which is looked up again from ThrPrsCode. The
                    // four total columns written here are replaced later by the totals update.
                    ret1 = db.Execute(sqla, order.ThrDate, order.ThrPrsCode, order.ThrPrsSeira, order.ThrPrsNumber, order.ThrTime, order.ThrCusCode,
                        order.ThrCusTrigCode, order.ThrSynolo, order.ThrEkptosi, order.ThrKAjia, order.ThrRemark, order.ThrCusMetrPist, order.ThrDeliveryDate,
                        order.ThrDromologio, order.ThrIsGot, order.ThrRest, order.ThrTPl, order.ThrFpa, order.ThrOrderNo, parmng.GetParastDescr(order.ThrPrsCode), order.ThrAutonumber);
                    // Lines are written only when exactly one header row changed. Otherwise result
                    // gets the failure message and the transaction rolls back.
                    if (ret1 == 1)
                    {
                        // orderitems must not be null. Totals are built only from the lines in
                        // this list; ATLI lines of the order that are not in the list are not
                        // read.
                        for (int t = 0; t < orderitems.Count; t++)
                        {
                            liAutonumber = orderitems[t].TliAutoNumber;
                            iteCode = orderitems[t].TliIteCode;

                            // A line whose TliAutoNumber already exists in ATLI is updated in
                            // place, even when its quantities are zero or it is marked 'd'. The
                            // delete after the loop removes such a line.
                            var checkatli = db.Table<ATLI>().Where(c => c.TliAutoNumber == liAutonumber).FirstOrDefault();
                            // The lookup is by TliAutoNumber alone, so a line is matched however
                            // its ThrAutonumber is set.
                            if (checkatli != null)
                            {
                                // fp is the VAT percentage taken from the item's ASTP row. If the
                                // item has no ASTP row, fp stays 0 and the line adds no VAT.
                                // SingleOrDefault throws if two ASTP rows share the code.
                                decimal fp = 0;
                                var checkastp = db.Table<ASTP>().Where(c => c.StpIteCode == iteCode).SingleOrDefault();
                                if (checkastp != null)
                                {
                                    fp = checkastp.StpVatPerCent;
                                }

                                // The discount is TliAjia minus TliKAjia. For example, 100 and 90
                                // give 10. It is negative when TliKAjia is greater than TliAjia.
                                decimal ekpt = orderitems[t].TliAjia - orderitems[t].TliKAjia;
                                // With TliKAjia 90 and fp 24, the VAT is 90 × 0.24 = 21.60.
                                // Decimal Math.Round rounds a midpoint to even, so 0.125 becomes
                                // 0.12.
                                decimal dapkaltl = Math.Round((orderitems[t].TliKAjia * (fp / 100)), 2);
                                // These four running sums become the header totals: discount, net
                                // value, VAT, and net value plus VAT. A line marked 'd' is left out,
                                // as the delete after the loop removes it.
                                if (orderitems[t].TliIsDeleted != "d")
                                {
                                    // With the numbers above, the four sums grow by 10, 90, 21.60
                                    // and 111.60.
                                    ekptosi += ekpt;
                                    ekptosiax += orderitems[t].TliKAjia;
                                    dapkaltos += dapkaltl;
                                    sinolo += (orderitems[t].TliKAjia + dapkaltl);
                                }

                                // Only the columns listed here are rewritten. Columns such as
                                // TliYpoloipoA, TliMonadaA and IteDescription keep their stored
                                // values on update, whereas an insert fills them.
                                sqli = "Update ATLI Set TliPrsCode = ?, TliPrsSeira = ?, TliPrsNumber = ?, TliIteCode = ?, TliPosotitaA = ?, " +
                                       "TliPrice = ?, TliAjia = ?, TliEkptosiPerCent = ?, TliEkptosi = ?, TliKAjia = ?, TliPosotitaB = ?, TliFpa = ?, TliEkptosi2 = ?, " +
                                       "TliLineRemark = ?, TliPosotitaFreeA = ?, TliPosotitaFreeB = ?, TliMonadaFreeA = ?, TliMonadaFreeB = ?, " +
                                       "TliIsDeleted = ?, TliOrderno = ?, ThrAutonumber = ? Where TliAutoNumber = ?";
                                // TliEkptosi and TliFpa receive the discount and VAT computed
                                // above, not the values carried by the item.
                                ret2 = db.Execute(sqli, orderitems[t].TliPrsCode, orderitems[t].TliPrsSeira, orderitems[t].TliPrsNumber, orderitems[t].TliIteCode, orderitems[t].TliPosotitaA,
                                    orderitems[t].TliPrice, orderitems[t].TliAjia, orderitems[t].TliEkptosiPerCent, ekpt, orderitems[t].TliKAjia, orderitems[t].TliPosotitaB, dapkaltl, orderitems[t].TliEkptosi2,
                                    orderitems[t].TliLineRemark, orderitems[t].TliPosotitaFreeA, orderitems[t].TliPosotitaFreeB, orderitems[t].TliMonadaFreeA, orderitems[t].TliMonadaFreeB,
                                    orderitems[t].TliIsDeleted, orderitems[t].TliOrderNo, orderitems[t].ThrAutonumber, orderitems[t].TliAutoNumber);
                                // Exactly one changed row counts as success for this line.
                                if (ret2 == 1)
                                {
                                    result = "ok";
                                }
                                else
                                {
                                    // The message names the item code of the line that failed.
                                    // break stops processing the remaining lines.
                                    result = "Η αποθήκευση της Παραγγελίας (ενημέρωση) απέτυχε με πρόβλημα στο Προϊόν " + orderitems[t].TliIteCode + " για απροσδιόριστους λόγους.";
                                    break;
                                }
                            }
                            else if (orderitems[t].TliPosotitaA > 0 || orderitems[t].TliPosotitaB > 0) // Insert
                            {
                                // The first inserted line takes GetNewOrderItemId and each later
                                // one adds 1. For example, if it returns 57, three new lines get
                                // 57, 58 and 59.
                                if (newliAutonumber > 0)
                                {
                                    newliAutonumber = newliAutonumber + 1;
                                }
                                else
                                {
                                    newliAutonumber = itemsmng.GetNewOrderItemId();
                                }

                                decimal fp = 0;
                                // The same ASTP lookup as in the update branch. iteCode was set at
                                // the top of the loop.
                                var checkastp = db.Table<ASTP>().Where(c => c.StpIteCode == iteCode).SingleOrDefault();
                                if (checkastp != null)
                                {
                                    fp = checkastp.StpVatPerCent;
                                }

                                decimal ekpt = orderitems[t].TliAjia - orderitems[t].TliKAjia;
                                // Same rounding rule as for updated lines: a line with TliKAjia 90
                                // at 24 percent gives 21.60.
                                decimal dapkaltl = Math.Round((orderitems[t].TliKAjia * (fp / 100)), 2);
                                ekptosi += ekpt;
                                ekptosiax += orderitems[t].TliKAjia;
                                dapkaltos += dapkaltl;
                                sinolo += (orderitems[t].TliKAjia + dapkaltl);

                                // The new line is tied to ordAutonumber and starts with TliOrderNo
                                // "0"; UpdateOrderNo later replaces that with a real number.
                                ret4 = db.Insert(new ATLI()
                                {
                                    TliAutoNumber = newliAutonumber,
                                    ThrAutonumber = ordAutonumber,
                                    TliOrderNo = "0",
                                    TliPrsCode = orderitems[t].TliPrsCode,
                                    TliPrsSeira = orderitems[t].TliPrsSeira,
                                    TliPrsNumber = orderitems[t].TliPrsNumber,
                                    TliIteCode = orderitems[t].TliIteCode,
                                    TliPosotitaA = orderitems[t].TliPosotitaA,
                                    TliPrice = orderitems[t].TliPrice,
                                    TliAjia = orderitems[t].TliAjia,
                                    TliEkptosiPerCent = orderitems[t].TliEkptosiPerCent,
                                    TliEkptosi = ekpt,
                                    TliKAjia = orderitems[t].TliKAjia,
                                    TliPosotitaB = orderitems[t].TliPosotitaB,
                                    TliFpa = dapkaltl,
                                    TliEkptosi2 = orderitems[t].TliEkptosi2,
                                    TliLineRemark = orderitems[t].TliLineRemark,
                                    TliPosotitaFreeA = orderitems[t].TliPosotitaFreeA,
                                    TliPosotitaFreeB = orderitems[t].TliPosotitaFreeB,
                                    TliIsDeleted = orderitems[t].TliIsDeleted,
                                    TliYpoloipoA = orderitems[t].TliYpoloipoA,
                                    TliYpoloipoB = orderitems[t].TliYpoloipoB,
                                    TliMonadaA = orderitems[t].TliMonadaA,
                                    TliMonadaB = orderitems[t].TliMonadaB,
                                    TliMonadaFreeA = orderitems[t].TliMonadaFreeA,
                                    TliMonadaFreeB = orderitems[t].TliMonadaFreeB,
                                    IteDescription = orderitems[t].IteDescription,
                                    PriceChangeStr = orderitems[t].PriceChangeStr,
                                    DiscountChangeStr = orderitems[t].DiscountChangeStr,
                                    Discount2ChangeStr = orderitems[t].Discount2ChangeStr,
                                    MinusKey = orderitems[t].MinusKey,
                                    PlusKey = orderitems[t].PlusKey,
                                    UnitAVisibility = orderitems[t].UnitAVisibility,
                                    UnitBVisibility = orderitems[t].UnitBVisibility
                                });
                                // db.Insert returns the number of rows added, so 1 means the line
                                // was stored.
                                if (ret4 == 1)
                                {
                                    result = "ok";
                                }
                                else
                                {
                                    result = "Η αποθήκευση της Παραγγελίας (ενημέρωση) απέτυχε με πρόβλημα στο Προϊόν " + orderitems[t].TliIteCode + " για απροσδιόριστους λόγους.";
                                    break;
                                }
                            }
                        }

                        // Replaces the totals written by the header update with sums over the
                        // lines processed here, so the header's totals come from these lines and
                        // not from the values in order.
                        sqla = "Update ATHR Set ThrEkptosi = ?, ThrKAjia = ?, ThrFpa = ?, ThrSynolo = ? Where ThrAutonumber = ?";
                        // The Where uses order.ThrAutonumber, the same value the header update
                        // used.
                        ret2 = db.Execute(sqla, ekptosi, ekptosiax, dapkaltos, sinolo, order.ThrAutonumber);
                        if (ret2 == 1)
                        {
                            result = "ok";
                        }
                        else
                        {
                            // The header totals update changed no row.
                            result = "Η αποθήκευση της Παραγγελίας (ενημέρωση) απέτυχε με πρόβλημα στα Σύνολα των Αξιών.";
                        }

                        // Runs after the totals update and inside the same transaction, so lines
                        // with both quantities zero or marked 'd' are removed only if the whole
                        // save commits. Lines marked 'd' were left out of the totals above.
                        ret5 = db.Execute("Delete From ATLI Where ((TliPosotitaA = 0 and TliPosotitaB = 0) or TliIsDeleted = 'd') and ThrAutonumber = ?", order.ThrAutonumber);
                    }
                    else
                    {
                        // The header update changed no row, so no lines were touched.
                        result = "Η αποθήκευση της Παραγγελίας (ενημέρωση) απέτυχε για απροσδιόριστους λόγους.";
                    }

                } //checkathr
                else // Insert
                {
                    // For example, if the highest stored ThrAutonumber is 41, the new order gets
                    // 42.
                    var neworderid = GetNewOrderId();

                    // ThrDateCmb is built here as date, space, time, matching the alias used in
                    // the reads. The totals copied from order are replaced by the update after the
                    // lines are inserted.
                    ret2 = db.Insert(new ATHR()
                    {
                        ThrAutonumber = neworderid,
                        ThrOrderNo = order.ThrOrderNo,
                        ThrDate = order.ThrDate,
                        ThrPrsCode = order.ThrPrsCode,
                        ThrPrsSeira = order.ThrPrsSeira,
                        ThrPrsNumber = order.ThrPrsNumber,
                        ThrTime = order.ThrTime,
                        ThrCusCode = order.ThrCusCode,
                        ThrCusTrigCode = order.ThrCusTrigCode,
                        ThrSynolo = order.ThrSynolo,
                        ThrEkptosi = order.ThrEkptosi,
                        ThrKAjia = order.ThrKAjia,
                        ThrRemark = order.ThrRemark,
                        ThrCusMetrPist = order.ThrCusMetrPist,
                        ThrDeliveryDate = order.ThrDeliveryDate,
                        ThrDromologio = order.ThrDromologio,
                        ThrIsGot = order.ThrIsGot,
                        ThrRest = order.ThrRest,
                        ThrTPl = order.ThrTPl,
                        ThrFpa = order.ThrFpa,
                        ThrDateCmb = order.ThrDate + " " + order.ThrTime,
                        PrsDescription = parmng.GetParastDescr(order.ThrPrsCode)
                    });
                    // Lines are inserted only when the header insert added a row.
                    if (ret2 == 1)
                    {
                        for (int t = 0; t < orderitems.Count; t++)
                        {
                            // Only lines with a positive quantity A or B are stored. Lines with
                            // both quantities at zero or below are dropped and add nothing to the
                            // totals.
                            if (orderitems[t].TliPosotitaA > 0 || orderitems[t].TliPosotitaB > 0)
                            {
                                if (newliAutonumber > 0)
                                {
                                    newliAutonumber = newliAutonumber + 1;
                                }
                                else
                                {
                                    // The same id rule as in the update branch: one fetch, then
                                    // add 1 for each further line.
                                    newliAutonumber = itemsmng.GetNewOrderItemId();
                                }

                                decimal fp = 0;
                                // This branch does not set iteCode at the top of the loop, so it
                                // is set here before the ASTP lookup captures it.
                                iteCode = orderitems[t].TliIteCode;
                                var checkastp = db.Table<ASTP>().Where(c => c.StpIteCode == iteCode).SingleOrDefault();
                                if (checkastp != null)
                                {
                                    fp = checkastp.StpVatPerCent;
                                }

                                decimal ekpt = orderitems[t].TliAjia - orderitems[t].TliKAjia;
                                // Same computation as the update branch. For example, TliAjia 100
                                // and TliKAjia 90 at 24 percent give a discount of 10 and VAT of
                                // 21.60.
                                decimal dapkaltl = Math.Round((orderitems[t].TliKAjia * (fp / 100)), 2);
                                ekptosi += ekpt;
                                ekptosiax += orderitems[t].TliKAjia;
                                dapkaltos += dapkaltl;
                                sinolo += (orderitems[t].TliKAjia + dapkaltl);

                                // ThrAutonumber = neworderid ties each line to the header inserted
                                // just above.
                                ret3 = db.Insert(new ATLI()
                                {
                                    TliAutoNumber = newliAutonumber,
                                    ThrAutonumber = neworderid,
                                    TliOrderNo = "0",
                                    TliPrsCode = orderitems[t].TliPrsCode,
                                    TliPrsSeira = orderitems[t].TliPrsSeira,
                                    TliPrsNumber = orderitems[t].TliPrsNumber,
                                    TliIteCode = orderitems[t].TliIteCode,
                                    TliPosotitaA = orderitems[t].TliPosotitaA,
                                    TliPrice = orderitems[t].TliPrice,
                                    TliAjia = orderitems[t].TliAjia,
                                    TliEkptosiPerCent = orderitems[t].TliEkptosiPerCent,
                                    TliEkptosi = ekpt,
                                    TliKAjia = orderitems[t].TliKAjia,
                                    TliPosotitaB = orderitems[t].TliPosotitaB,
                                    TliFpa = dapkaltl,
                                    TliEkptosi2 = orderitems[t].TliEkptosi2,
                                    TliLineRemark = orderitems[t].TliLineRemark,
                                    TliPosotitaFreeA = orderitems[t].TliPosotitaFreeA,
                                    TliPosotitaFreeB = orderitems[t].TliPosotitaFreeB,
                                    TliIsDeleted = orderitems[t].TliIsDeleted,
                                    TliYpoloipoA = orderitems[t].TliYpoloipoA,
                                    TliYpoloipoB = orderitems[t].TliYpoloipoB,
                                    TliMonadaA = orderitems[t].TliMonadaA,
                                    TliMonadaB = orderitems[t].TliMonadaB,
                                    TliMonadaFreeA = orderitems[t].TliMonadaFreeA,
                                    TliMonadaFreeB = orderitems[t].TliMonadaFreeB,
                                    IteDescription = orderitems[t].IteDescription,
                                    PriceChangeStr = orderitems[t].PriceChangeStr,
                                    DiscountChangeStr = orderitems[t].DiscountChangeStr,
                                    Discount2ChangeStr = orderitems[t].Discount2ChangeStr,
                                    MinusKey = orderitems[t].MinusKey,
                                    PlusKey = orderitems[t].PlusKey,
                                    UnitAVisibility = orderitems[t].UnitAVisibility,
                                    UnitBVisibility = orderitems[t].UnitBVisibility
                                });
                                if (ret3 == 1)
                                {
                                    result = "ok";
                                }
                                else
                                {
                                    result = "Η αποθήκευση της Παραγγελίας (ενημέρωση) απέτυχε με πρόβλημα στο Προϊόν " + orderitems[t].TliIteCode + " για απροσδιόριστους λόγους.";
                                    break;
                                }
                            }
                        }

                        sqla = "Update ATHR Set ThrEkptosi = ?, ThrKAjia = ?, ThrFpa = ?, ThrSynolo = ? Where ThrAutonumber = ?";
                        // The sums cover only the lines that passed the quantity check.
                        ret2 = db.Execute(sqla, ekptosi, ekptosiax, dapkaltos, sinolo, neworderid);
                        if (ret2 == 1)
                        {
                            result = "ok";
                        }
                        else
                        {
                            result = "Η αποθήκευση της Παραγγελίας (εισαγωγή) απέτυχε με πρόβλημα στα Σύνολα των Αξιών.";
                        }
                    }
                    else
                    {
                        // The header insert added no row, so no lines were inserted.
                        result = "Η αποθήκευση της Παραγγελίας (εισαγωγή) απέτυχε για απροσδιόριστους λόγους.";
                    }

                } //checkathr

                // "ok" commits everything written since BeginTransaction. Any other text rolls all
                // of it back, header and lines alike.
                if (result == "ok")
                {
                    db.Commit();
                }
                else
                {
                    db.Rollback();
                }
            }

            // Returns "ok" or the message text as it is, for the caller to show.
            return result;
        }


        /// <summary>
        /// Clones a saved order under a new id, with the current date and time, a null order
        /// number, and lines marked TliOrderNo "0" and TliIsDeleted null. The customer must be
        /// active, and lines whose item is not active are skipped. When no line is copied, the
        /// whole copy rolls back.
        /// </summary>
        public string CopyOrder(ATHR order)
        {
            var itemsmng = new OrderItemsVM();
            var custmng = new CustomersVM();
            var itemmng = new ItemsVM();

            ASTP item = null;
            ACUS cust = null;

            // Replaced with "ok" once the connection is open, so the later branches only need to
            // set failure messages.
            var result = "Δεν υπάρχει σύνδεση ...";

            // Athr
            string neworderdt, newordertm;
            // count is the number of lines actually inserted. It is compared with the number of
            // source lines to decide whether totals must be recomputed.
            int neworderid, ret1, ret2, count = 0;

            // Atli
            Int32 newliautonumber = 0;

            // Totals
            decimal disc = 0, ekptosiax = 0, dapkaltos = 0, sinolo = 0;

            using (var db = new SQLite.SQLiteConnection(SQLiteConnectionString.DBPath))
            {
                result = "ok";
                db.BeginTransaction();

                // The new id is taken before the source order is looked up.
                neworderid = GetNewOrderId();
                // In a .NET custom format, "/" is replaced by the current culture's date
                // separator. HH gives 24-hour time.
                neworderdt = String.Format("{0:dd/MM/yy}", DateTime.Now);
                newordertm = String.Format("{0:HH:mm}", DateTime.Now);

                if (neworderid > 0)
                {
                    // The stored row is read again, so the copied values come from the database.
                    // The order argument supplies only the id and the text used in messages.
                    var checkathr = db.Table<ATHR>().Where(c => c.ThrAutonumber == order.ThrAutonumber).FirstOrDefault();
                    if (checkathr != null)
                    {
                        cust = custmng.GetCustomer(checkathr.ThrCusCode);
                        // Only IsActive "1" counts as active. Any other value gives the
                        // inactive-customer message and a rollback.
                        if (cust.IsActive == "1")
                        {

                            // The totals are copied from the source header. They are recomputed
                            // only when some lines are skipped.
                            ret1 = db.Insert(new ATHR()
                            {
                                ThrAutonumber = neworderid,
                                ThrOrderNo = null,
                                ThrDate = neworderdt,
                                ThrPrsCode = checkathr.ThrPrsCode,
                                ThrPrsSeira = checkathr.ThrPrsSeira,
                                ThrPrsNumber = checkathr.ThrPrsNumber,
                                ThrTime = newordertm,
                                ThrCusCode = checkathr.ThrCusCode,
                                ThrCusTrigCode = checkathr.ThrCusTrigCode,
                                ThrSynolo = checkathr.ThrSynolo,
                                ThrEkptosi = checkathr.ThrEkptosi,
                                ThrKAjia = checkathr.ThrKAjia,
                                ThrRemark = checkathr.ThrRemark,
                                ThrCusMetrPist = checkathr.ThrCusMetrPist,
                                ThrDeliveryDate = checkathr.ThrDeliveryDate,
                                ThrDromologio = checkathr.ThrDromologio,
                                ThrIsGot = checkathr.ThrIsGot,
                                ThrRest = checkathr.ThrRest,
                                ThrTPl = checkathr.ThrTPl,
                                ThrFpa = checkathr.ThrFpa,
                                ThrDateCmb = checkathr.ThrDateCmb,
                                PrsDescription = checkathr.PrsDescription
                            });

                            // Insert returning 0 means no header row was added.
                            if (ret1 == 0)
                            {
                                result = "Για την Παραγγελία " + (order.ThrOrderNo + " " + order.ThrDate).Trim() + " η αντιγραφή απέτυχε για απροσδιόριστους λόγους.";
                            }
                            else
                            {
                                result = "ok";

                                // A deferred query. foreach runs it once, and Count() below runs
                                // it again. The lines inserted meanwhile carry neworderid, so
                                // neither run picks them up.
                                var sourceLines = db.Table<ATLI>().Where(c => c.ThrAutonumber == order.ThrAutonumber);
                                foreach (var t in sourceLines)
                                {
                                    item = itemmng.GetItemInfo(t.TliIteCode);
                                    // Lines for inactive items are skipped without a message and
                                    // without using a line id.
                                    if (item.IsActive == "1")
                                    {
                                        if (newliautonumber > 0)
                                        {
                                            newliautonumber = newliautonumber + 1;
                                        }
                                        else
                                        {
                                            // The same numbering rule as in SaveOrder: one fetch,
                                            // then add 1 for each further copied line.
                                            newliautonumber = itemsmng.GetNewOrderItemId();
                                        }

                                        // A line id of 0 or less stops the copy with a message,
                                        // which leads to a rollback.
                                        if (newliautonumber > 0)
                                        {
                                            if (t != null)
                                            {
                                                // Prices, discounts and TliFpa are copied as stored.
                                                // TliIsDeleted is cleared, so a line marked 'd' in
                                                // the source comes across unmarked.
                                                ret2 = db.Insert(new ATLI()
                                                {
                                                    TliAutoNumber = newliautonumber,
                                                    ThrAutonumber = neworderid,
                                                    TliOrderNo = "0",
                                                    TliPrsCode = t.TliPrsCode,
                                                    TliPrsSeira = t.TliPrsSeira,
                                                    TliPrsNumber = t.TliPrsNumber,
                                                    TliIteCode = t.TliIteCode,
                                                    TliPosotitaA = t.TliPosotitaA,
                                                    TliPrice = t.TliPrice,
                                                    TliAjia = t.TliAjia,
                                                    TliEkptosiPerCent = t.TliEkptosiPerCent,
                                                    TliEkptosi = t.TliEkptosi,
                                                    TliKAjia = t.TliKAjia,
                                                    TliPosotitaB = t.TliPosotitaB,
                                                    TliFpa = t.TliFpa,
                                                    TliEkptosi2 = t.TliEkptosi2,
                                                    TliLineRemark = t.TliLineRemark,
                                                    TliPosotitaFreeA = t.TliPosotitaFreeA,
                                                    TliPosotitaFreeB = t.TliPosotitaFreeB,
                                                    TliIsDeleted = null,
                                                    TliYpoloipoA = t.TliYpoloipoA,
                                                    TliYpoloipoB = t.TliYpoloipoB,
                                                    TliMonadaA = t.TliMonadaA,
                                                    TliMonadaB = t.TliMonadaB,
                                                    TliMonadaFreeA = t.TliMonadaFreeA,
                                                    TliMonadaFreeB = t.TliMonadaFreeB,
                                                    IteDescription = t.IteDescription,
                                                    PriceChangeStr = t.PriceChangeStr,
                                                    DiscountChangeStr = t.DiscountChangeStr,
                                                    Discount2ChangeStr = t.Discount2ChangeStr,
                                                    MinusKey = t.MinusKey,
                                                    PlusKey = t.PlusKey,
                                                    UnitAVisibility = t.UnitAVisibility,
                                                    UnitBVisibility = t.UnitBVisibility
                                                });
                                                if (ret2 == 1)
                                                {
                                                    result = "ok";
                                                    count = count + 1;

                                                    // Totals
                                                    decimal fp = 0;
                                                    // The VAT percentage comes from the item returned by
                                                    // GetItemInfo, not from a separate ASTP lookup as in
                                                    // SaveOrder.
                                                    fp = item.StpVatPerCent;

                                                    decimal ekpt = t.TliAjia - t.TliKAjia;
                                                    // The same line formula as in SaveOrder. For
                                                    // example, TliAjia 100 and TliKAjia 90 at 24 percent
                                                    // give a discount of 10, VAT of 21.60 and a line
                                                    // total of 111.60.
                                                    decimal dapkaltl = Math.Round((t.TliKAjia * (fp / 100)), 2);
                                                    disc = disc + ekpt;
                                                    ekptosiax = ekptosiax + t.TliKAjia;
                                                    dapkaltos = dapkaltos + dapkaltl;
                                                    sinolo = sinolo + t.TliKAjia + dapkaltl;
                                                }
                                                else
                                                {
                                                    result = "Η αντιγραφή Παραγγελίας απέτυχε για απροσδιόριστους λόγους. Γραμμή Παραγγελίας Είδος: " + t.TliIteCode + ".";
                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                result = "Η αντιγραφή Παραγγελίας απέτυχε. Η γραμμή Παραγγελίας Είδος: " + t.TliIteCode + " δεν βρέθηκε.";
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            result = "Η αντιγραφή Παραγγελίας απέτυχε για απροσδιόριστους λόγους. Η γραμμή Παραγγελίας Είδος: " + t.TliIteCode + ".";
                                            break;
                                        }
                                    }
                                }

                                // No active item was copied. The message replaces "ok", so the
                                // header inserted above is rolled back.
                                if (count == 0)
                                {
                                    result = "Η Παραγγελία " + (order.ThrOrderNo + " " + order.ThrDate).Trim() + " δεν μπορεί να αντιγραφεί. Δεν βρέθηκε κανένα Προϊόν Ενεργό.";
                                }
                                else if (sourceLines.Count() != count) // Update on Athr totals
                                {
                                    // Runs only when some lines were skipped. For example, if 2 of
                                    // 3 source lines are active, the header gets the sums of those
                                    // 2 lines. When every line is copied, the totals copied from
                                    // the source header stay. ret2 is not checked here.
                                    ret2 = db.Execute("Update ATHR Set ThrEkptosi = ?, ThrKAjia = ?, ThrFpa = ?, ThrSynolo = ? Where ThrAutonumber = ?", disc, ekptosiax, dapkaltos, sinolo, neworderid);
                                }

                            } // ret1

                        } // Customer active
                        else
                        {
                            result = "Ο Πελάτης " + order.ThrCusCode + " της Παραγγελίας που ζητήθηκε να αντιγραφεί δεν είναι Ενεργός.";
                        }

                    } // checkathr
                    else
                    {
                        result = "Η Παραγγελία " + (order.ThrOrderNo + " " + order.ThrDate).Trim() + " που ζητήθηκε να αντιγραφεί δεν βρέθηκε.";
                    }
                }
                else
                {
                    result = "Η Παραγγελία " + (order.ThrOrderNo + " " + order.ThrDate).Trim() + " δεν μπορεί να αντιγραφεί για απροσδιόριστους λόγους.";
                }

                // Commits the header and its lines together, or rolls back both.
                if (result == "ok")
                {
                    db.Commit();
                }
                else
                {
                    db.Rollback();
                }
            }

            return result;
        }


        /// <summary>
        /// Returns 1 for an empty ATHR table, and otherwise the highest ThrAutonumber plus 1. For
        /// example, ids 3, 7 and 12 give 13, and gaps below the highest id are never reused. ATHR
        /// is read through a connection opened here.
        /// </summary>
        public Int32 GetNewOrderId()
        {
            int id = 1;

            using (var db = new SQLite.SQLiteConnection(SQLiteConnectionString.DBPath))
            {
                if (db.Table<ATHR>().Count() > 0)
                {
                    var last = db.Table<ATHR>().OrderByDescending(c => c.ThrAutonumber).First();
                    id = last.ThrAutonumber + 1;
                }
            }

            return id;
        }


        /// <summary>
        /// Deletes each ATLI line of the order one at a time and then the ATHR header, all in one
        /// transaction. A failure at any step rolls back every delete.
        /// </summary>
        public string DeleteOrder(ATHR order)
        {
            int ret1;
            string result = "Δεν υπάρχει σύνδεση ...";

            using (var db = new SQLite.SQLiteConnection(SQLiteConnectionString.DBPath))
            {
                result = "ok";
                db.BeginTransaction();

                // SingleOrDefault throws if two ATHR rows share the id. Null leads to the
                // not-found message.
                var checkathr = db.Table<ATHR>().Where(c => c.ThrAutonumber == order.ThrAutonumber).SingleOrDefault();
                if (checkathr != null)
                {
                    // A Where on a table gives a query object, not null. An order with no lines
                    // skips the loop and its header is still deleted.
                    var checkatli = db.Table<ATLI>().Where(c => c.ThrAutonumber == order.ThrAutonumber);
                    if (checkatli != null)
                    {
                        foreach (var t in checkatli)
                        {
                            // A result of 0 means the line found by the query could not be
                            // deleted. The loop stops and nothing is committed.
                            ret1 = db.Execute("Delete From ATLI Where TliAutoNumber = ?", t.TliAutoNumber);
                            if (ret1 == 0)
                            {
                                result = "Η Διαγραφή δεν έγινε. Για την Παραγγελία " + order.ThrAutonumber + " η Διαγραφή των Ειδών απέτυχε.";
                                break;
                            }
                        }
                    }

                    // The header is deleted only after every line of the order has been deleted.
                    if (result == "ok")
                    {
                        ret1 = db.Execute("Delete From ATHR Where ThrAutonumber = ?", order.ThrAutonumber);
                        if (ret1 == 0)
                        {
                            result = "Για την Παραγγελία " + order.ThrAutonumber + " η Διαγραφή απέτυχε.";
                        }
                    }
                }
                else
                {
                    result = "Η Διαγραφή δεν έγινε. Η Παραγγελία " + order.ThrAutonumber + " δεν βρέθηκε.";
                }

                // "ok" commits. Any other message rolls back the line deletes as well.
                if (result == "ok")
                {
                    db.Commit();
                }
                else
                {
                    db.Rollback();
                }
            }

            return result;
        }


        /// <summary>
        /// Writes OrderNo to the header and to every line of the order in one transaction. The
        /// change counts are not checked and the transaction always commits, so an id with no rows
        /// changes nothing.
        /// </summary>
        public void UpdateOrderNo(Int32 ordAutonumber, string OrderNo)
        {
            using (var db = new SQLite.SQLiteConnection(SQLiteConnectionString.DBPath))
            {
                db.BeginTransaction();

                // Lines are matched by their ThrAutonumber, so every line of the order gets the
                // same number. The reads above show a stored '0' as null.
                db.Execute("Update ATLI Set TliOrderNo = ? Where ThrAutonumber = ?", OrderNo, ordAutonumber);
                db.Execute("Update ATHR Set ThrOrderNo = ? Where ThrAutonumber = ?", OrderNo, ordAutonumber);

                db.Commit();
            }
        }
    }
}
