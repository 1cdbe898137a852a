/*
 * Reads and writes order lines in a local SQLite database through sqlite-net, working on two
 * tables with the same column set, OITMP and ATLI, plus the order header table OTMP. Every method
 * opens its own connection from SQLiteConnectionString.DBPath and disposes it before returning, so
 * calls share no connection or in-memory state and may come in any order. Two id helpers hand out
 * keys: GetMinOrderItemId gives ever-lower negative numbers based on OITMP, while
 * GetNewOrderItemId gives the next positive number after the highest in ATLI. DeleteOrderItem
 * works across both line tables inside one transaction and reports its outcome as a string rather
 * than by throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SalesOrders.Models;
using SalesOrders.DataAccessLayer;
using Windows.UI.Xaml.Controls;
using SQLite;
using SQLitePCL;


namespace SalesOrders.ViewModels
{
    /// <summary>
    /// Declares no fields, so an instance only groups these database calls and can be created
    /// freely or shared.
    /// </summary>
    public class OrderItemsVM 
    {
        /// <summary>
        /// Returns the OITMP lines whose ThrAutonumber matches, in whatever order SQLite yields
        /// them, since no Order By is given.
        /// </summary>
        public List<OITMP> GetOrderItemsByOrd(int thrAutonumber)
        {            
            List<OITMP> items = null;
            // The using block closes the connection even if the query throws, in which case the
            // exception reaches the caller.
            using (SQLiteConnection connection = new SQLiteConnection(SQLiteConnectionString.DBPath))
            {
                // The ? placeholder is bound to thrAutonumber by sqlite-net, and each selected
                // column fills the OITMP property of the same name; no matching rows gives an
                // empty list rather than null.
                items = (connection.Query<OITMP>("Select " +
                                                 "ThrAutonumber, " +
                                                 "TliAutoNumber, " +
                                                 "TliOrderNo, " +
                                                 "TliPrsCode, " +
                                                 "TliPrsSeira, " +
                                                 "TliPrsNumber, " +
                                                 "TliIteCode, " +
                                                 "TliPosotitaA, " +
                                                 "TliPrice, " +
                                                 "TliAjia, " +
                                                 "TliEkptosiPerCent, " +
                                                 "TliEkptosi, " +
                                                 "TliKAjia, " +
                                                 "TliPosotitaB, " +
                                                 "TliFpa, " +
                                                 "TliEkptosi2, " +
                                                 "TliLineRemark, " +
                                                 "TliPosotitaFreeA, " +
                                                 "TliPosotitaFreeB, " +
                                                 "TliIsDeleted, " +
                                                 "TliYpoloipoA, " +
                                                 "TliYpoloipoB, " +
                                                 "TliMonadaA, " +
                                                 "TliMonadaB, " +
                                                 "TliMonadaFreeA, " +
                                                 "TliMonadaFreeB, " +                                                 
                                                 "IteDescription, " +
                                                 "PriceChangeStr, " +
                                                 "DiscountChangeStr, " +
                                                 "Discount2ChangeStr, " +
                                                 "MinusKey, " +
                                                 "PlusKey, " +
                                                 "UnitAVisibility, " +
                                                 "UnitBVisibility " +
                                                 "From OITMP Where ThrAutonumber = ?", thrAutonumber).ToList());

            }
            // Null is returned only if the query threw, and then this line is never reached, so
            // callers get a list on every normal return.
            return items;
        }

        /// <summary>
        /// Reads the same column set as GetOrderItemsByOrd but from ATLI, and sorts by
        /// TliAutoNumber so lines come back in id order.
        /// </summary>
        public List<ATLI> GetOrderItemsByOrdAtli(int thrAutonumber)
        {
            List<ATLI> items = null;
            using (SQLiteConnection connection = new SQLiteConnection(SQLiteConnectionString.DBPath))
            {
                // The leading space before Order By keeps it apart from the placeholder; without
                // it the SQL would read "?Order By" and fail to parse.
                items = (connection.Query<ATLI>("Select " +
                                                "ThrAutonumber, " +
                                                "TliAutoNumber, " +
                                                "TliOrderNo, " +
                                                "TliPrsCode, " +
                                                "TliPrsSeira, " +
                                                "TliPrsNumber, " +
                                                "TliIteCode, " +
                                                "TliPosotitaA, " +
                                                "TliPrice, " +
                                                "TliAjia, " +
                                                "TliEkptosiPerCent, " +
                                                "TliEkptosi, " +
                                                "TliKAjia, " +
                                                "TliPosotitaB, " +
                                                "TliFpa, " +
                                                "TliEkptosi2, " +
                                                "TliLineRemark, " +
                                                "TliPosotitaFreeA, " +
                                                "TliPosotitaFreeB, " +
                                                "TliIsDeleted, " +
                                                "TliYpoloipoA, " +
                                                "TliYpoloipoB, " +
                                                "TliMonadaA, " +
                                                "TliMonadaB, " +
                                                "TliMonadaFreeA, " +
                                                "TliMonadaFreeB, " +
                                                "IteDescription, " +
                                                "PriceChangeStr, " +
                                                "DiscountChangeStr, " +
                                                "Discount2ChangeStr, " +
                                                "MinusKey, " +
                                                "PlusKey, " +
                                                "UnitAVisibility, " +
                                                "UnitBVisibility " +
                                                "From ATLI " +
                                                "Where ThrAutonumber = ?" + 
                                                " Order By TliAutoNumber", thrAutonumber).ToList());

            }
            return items;
        }

        /// <summary>
        /// Fetches one OITMP line by its TliAutoNumber, returning null when no row has that id.
        /// </summary>
        public OITMP GetOrderItem(int tliAutoNumber)
        {
            OITMP orderitem = null;
            using (SQLiteConnection connection = new SQLiteConnection(SQLiteConnectionString.DBPath))
            {
                // FirstOrDefault takes the first row if several share the id and yields null for
                // none, so callers must check for null.
                orderitem = connection.Query<OITMP>("Select " +
                                            "ThrAutonumber, " +
                                            "TliAutoNumber, " +
                                            "TliOrderNo, " +
                                            "TliPrsCode, " +
                                            "TliPrsSeira, " +
                                            "TliPrsNumber, " +
                                            "TliIteCode, " +
                                            "TliPosotitaA, " +
                                            "TliPrice, " +
                                            "TliAjia, " +
                                            "TliEkptosiPerCent, " +
                                            "TliEkptosi, " +
                                            "TliKAjia, " +
                                            "TliPosotitaB, " +
                                            "TliFpa, " +
                                            "TliEkptosi2, " +
                                            "TliLineRemark, " +
                                            "TliPosotitaFreeA, " +
                                            "TliPosotitaFreeB, " +
                                            "TliIsDeleted, " +
                                            "TliYpoloipoA, " +
                                            "TliYpoloipoB, " +
                                            "TliMonadaA, " +
                                            "TliMonadaB, " +
                                            "TliMonadaFreeA, " +
                                            "TliMonadaFreeB, " +
                                            "IteDescription, " +
                                            "PriceChangeStr, " +
                                            "DiscountChangeStr, " +
                                            "Discount2ChangeStr, " +
                                            "MinusKey, " +
                                            "PlusKey, " +
                                            "UnitAVisibility, " +
                                            "UnitBVisibility " +
                                            "From OITMP Where TliAutoNumber = ?", tliAutoNumber).FirstOrDefault();
            }
            return orderitem;
        }

        /// <summary>
        /// Same lookup as GetOrderItem but on ATLI, returning an ATLI object or null.
        /// </summary>
        public ATLI GetOrderItemAtli(int tliAutoNumber)
        {
            ATLI orderitem = null;
            using (SQLiteConnection connection = new SQLiteConnection(SQLiteConnectionString.DBPath))
            {
                orderitem = connection.Query<ATLI>("Select " +
                                            "ThrAutonumber, " +
                                            "TliAutoNumber, " +
                                            "TliOrderNo, " +
                                            "TliPrsCode, " +
                                            "TliPrsSeira, " +
                                            "TliPrsNumber, " +
                                            "TliIteCode, " +
                                            "TliPosotitaA, " +
                                            "TliPrice, " +
                                            "TliAjia, " +
                                            "TliEkptosiPerCent, " +
                                            "TliEkptosi, " +
                                            "TliKAjia, " +
                                            "TliPosotitaB, " +
                                            "TliFpa, " +
                                            "TliEkptosi2, " +
                                            "TliLineRemark, " +
                                            "TliPosotitaFreeA, " +
                                            "TliPosotitaFreeB, " +
                                            "TliIsDeleted, " +
                                            "TliYpoloipoA, " +
                                            "TliYpoloipoB, " +
                                            "TliMonadaA, " +
                                            "TliMonadaB, " +
                                            "TliMonadaFreeA, " +
                                            "TliMonadaFreeB, " +
                                            "IteDescription, " +
                                            "PriceChangeStr, " +
                                            "DiscountChangeStr, " +
                                            "Discount2ChangeStr, " +
                                            "MinusKey, " +
                                            "PlusKey, " +
                                            "UnitAVisibility, " +
                                            "UnitBVisibility " +
                                            "From ATLI Where TliAutoNumber = ?", tliAutoNumber).FirstOrDefault();
            }
            return orderitem;
        }

        /// <summary>
        /// Inserts one new line into OITMP through sqlite-net's mapping of the OITMP type.
        /// </summary>
        public void CreateOrderItem(OITMP neworderitem) 
        {
            using (SQLiteConnection db = new SQLiteConnection(SQLiteConnectionString.DBPath))
            {
                // RunInTransaction commits when the action finishes and rolls back and rethrows if
                // the insert throws, so a failed insert leaves the table unchanged.
                db.RunInTransaction(() =>
                {
                    db.Insert(neworderitem);
                });
            }
        }

        /// <summary>
        /// Overwrites the editable price, quantity, discount, value, remark and free-quantity
        /// columns of the OITMP row whose TliAutoNumber equals the given id; other columns such as
        /// the item code stay as they are.
        /// </summary>
        public void UpdateOrderItem(int tliAutonumber, OITMP orderitem)
        {
            using (SQLiteConnection db = new SQLiteConnection(SQLiteConnectionString.DBPath))
            {
                string qry ="";
                // The transaction is opened by hand here, so the update only becomes permanent at
                // the Commit below.
                db.BeginTransaction();
                // IfNull turns a null parameter into 0, so a line with a null price or quantity is
                // stored as zero; TliLineRemark has no IfNull and so may be stored as null.
                qry = "Update OITMP Set " +
                      "TliPrice = IfNull(?, 0), " +
                      "TliPosotitaA = IfNull(?, 0), " +
                      "TliPosotitaB = IfNull(?, 0), " +
                      "TliKAjia = IfNull(?, 0), " +
                      "TliEkptosiPerCent = IfNull(?, 0), " +
                      "TliEkptosi2 = IfNull(?, 0), " +
                      "TliAjia = IfNull(?, 0), " +
                      "TliLineRemark = ?, " +
                      "TliPosotitaFreeA = IfNull(?, 0), " +
                      "TliPosotitaFreeB = IfNull(?, 0), " +
                      "TliMonadaFreeA = IfNull(?, 0), " +
                      "TliMonadaFreeB = IfNull(?, 0) " +
                      "Where TliAutoNumber = ?";
                // Parameters bind to the ? marks by position, so their order must match the Set
                // list exactly, with tliAutonumber last for the Where clause; if no row has that
                // id the statement changes nothing and raises no error.
                db.Execute(qry, orderitem.TliPrice,
                                orderitem.TliPosotitaA, 
                                orderitem.TliPosotitaB, 
                                orderitem.TliKAjia,
                                orderitem.TliEkptosiPerCent,
                                orderitem.TliEkptosi2,
                                orderitem.TliAjia,
                                orderitem.TliLineRemark,
                                orderitem.TliPosotitaFreeA,
                                orderitem.TliPosotitaFreeB,
                                orderitem.TliMonadaFreeA,
                                orderitem.TliMonadaFreeB,
                                tliAutonumber);
                // Commits the single update; a row count is not checked, so a missing id still
                // commits silently.
                db.Commit();
            }
        }

        /// <summary>
        /// Copies the header's ThrPrsCode, ThrPrsSeira and ThrPrsNumber onto the header table and
        /// onto the line table in one transaction, so both tables end up with the same three
        /// values.
        /// </summary>
        public void UpdateOrderPrs(OTMP order)
        {
            using (SQLiteConnection db = new SQLiteConnection(SQLiteConnectionString.DBPath))
            {
                db.RunInTransaction(() =>
                {
                    // The statement has no Where clause, so every OTMP row gets these values;
                    // Query is used only to run the update, and its result list is discarded.
                    db.Query<OTMP>("Update OTMP Set ThrPrsCode = ?, ThrPrsSeira = ?, ThrPrsNumber = ?", order.ThrPrsCode, order.ThrPrsSeira, order.ThrPrsNumber);
                    // Likewise without a Where clause, every OITMP line gets the same Prs code,
                    // series and number as the header.
                    db.Query<OITMP>("Update OITMP Set TliPrsCode = ?, TliPrsSeira = ?, TliPrsNumber = ?", order.ThrPrsCode, order.ThrPrsSeira, order.ThrPrsNumber);
                });
            }
        }


        /// <summary>
        /// Writes order.ThrTPl into OTMP inside a transaction.
        /// </summary>
        public void UpdateOrderTpl(OTMP order)
        {
            using (SQLiteConnection db = new SQLiteConnection(SQLiteConnectionString.DBPath))
            {
                db.RunInTransaction(() =>
                {
                    // No Where clause, so every row in OTMP receives the value.
                    db.Query<OTMP>("Update OTMP Set ThrTPl = ?", order.ThrTPl);
                });
            }
        }

        /// <summary>
        /// Writes order.ThrRemark into OTMP inside a transaction.
        /// </summary>
        public void UpdateOrderRemark(OTMP order)
        {
            using (SQLiteConnection db = new SQLiteConnection(SQLiteConnectionString.DBPath))
            {
                db.RunInTransaction(() =>
                {
                    // No Where clause, so every row in OTMP receives the remark.
                    db.Query<OTMP>("Update OTMP Set ThrRemark = ?", order.ThrRemark);
                });
            }
        }


        /// <summary>
        /// Produces a negative id for OITMP that is below every negative TliAutoNumber already
        /// there, returning -1 when the table is empty.
        /// </summary>
        public int GetMinOrderItemId()
        {
            int minId = -1;
            using (var connection = new SQLiteConnection(SQLiteConnectionString.DBPath))
            {                
                // Checking the count first keeps Min from running on an empty table, where it
                // would have no value to return.
                if (connection.Table<OITMP>().Count() > 0)
                {
                    minId = connection.Table<OITMP>().Min(m => m.TliAutoNumber);
                    // When the lowest id is already negative, one less is returned; for example
                    // ids -3, -1 and 7 give a minimum of -3 and a result of -4.
                    if (minId < 0)
                    {
                        minId = minId - 1;
                    }
                    else
                    {
                        // When no id is negative (for example ids 2 and 7), the sequence starts at
                        // -1.
                        minId = -1;
                    }
                }
            }
            return minId;
        }


        /// <summary>
        /// Returns one more than the highest TliAutoNumber in ATLI, or 1 when ATLI has no rows.
        /// </summary>
        public int GetNewOrderItemId()
        {
            int newId = 1;
            using (var connection = new SQLiteConnection(SQLiteConnectionString.DBPath))
            {                
                if (connection.Table<ATLI>().Count() > 0)
                {
                    // Sorting descending and taking the first row gives the highest id; for
                    // example ids 5, 12 and 41 give 41 + 1 = 42.
                    newId = connection.Table<ATLI>().OrderByDescending(c => c.TliAutoNumber).First().TliAutoNumber + 1;
                }
            }
            return newId;
        }


        /// <summary>
        /// Removes an order line and returns "ok" on success or a Greek message naming the item
        /// code on failure. When an ATLI row has the same id, it is first marked deleted there;
        /// then the OITMP row is removed. All of this runs in one transaction.
        /// </summary>
        public string DeleteOrderItem(OITMP orderitem)
        {
            string res = "Δεν υπάρχει σύνδεση ...";
            int result = 0;
            using (SQLiteConnection db = new SQLiteConnection(SQLiteConnectionString.DBPath))
            {
              
                    db.BeginTransaction();
                    // Looks for an ATLI row with the same TliAutoNumber as the line passed in;
                    // null means the line exists only in OITMP.
                    ATLI atli = db.Table<ATLI>()
                                .Where(c => c.TliAutoNumber == orderitem.TliAutoNumber)
                                .FirstOrDefault();
                    if (atli != null)
                    {
                        // Marks the ATLI row with 'd' instead of removing it; success requires
                        // exactly one changed row, so any other count leads to the failure
                        // message.
                        result = db.Execute("Update ATLI Set TliIsDeleted = 'd' Where TliAutoNumber = ?", orderitem.TliAutoNumber);
                        if (result == 1)
                        {
                            res = "ok";
                        }
                        else
                        {
                            res = "Για την γραμμή Παραγγελίας με το Είδος " + orderitem.TliIteCode + " η Διαγραφή απέτυχε."; 
                        }
                        if (res == "ok")
                        {
                            // The Delete goes to the table mapped for the object's type, matching
                            // on its primary key, and must report exactly one row removed to count
                            // as success.
                            result = db.Delete(orderitem);
                            if (result == 1)
                            {
                                res = "ok";
                            }
                            else
                            {
                                res = "Για την γραμμή Παραγγελίας με το Είδος " + orderitem.TliIteCode + "  η Διαγραφή απέτυχε."; 
                            }
                        }                        
                    }
                    else
                    {
                        // With no matching ATLI row, only the object's own row is removed, with
                        // the same one-row test.
                        result = db.Delete(orderitem);
                        if (result == 1)
                        {
                            res = "ok";
                        }
                        else
                        {
                            res = "Για την γραμμή Παραγγελίας με το Είδος " + orderitem.TliIteCode + " η Διαγραφή απέτυχε."; 
                        }                        
                    }
                    // Committing only on "ok" means the ATLI mark and the row removal are kept
                    // together or undone together; for example, if the mark succeeds but the
                    // delete removes no row, the Rollback also undoes the 'd' mark.
                    if (res == "ok")
                    {
                        db.Commit();
                    }
                    else
                    {
                        db.Rollback();
                    }
                    

                

            }
            return res;
        }

       

    }
}
