/*
 * Keeps the ASTP table as a working copy of the item list, where each row holds the item's current
 * price, quantities, discounts, remark and the order line it is linked to. It moves those values
 * between the price tables APRI and APRT, the order lines in OITMP and the in-memory list
 * App.itemsListAll. SetupItemsPriceAndUnitsAndDiscounts clears and reprices every active row, so
 * order lines that ShowSelectedOrderItemsInItemsList copies in must come after it or they are
 * wiped. UpdateOrderItemPriceAndUnitsAndDiscounts edits single rows, and UpdateReturnedOrderItems
 * writes the rows back into OITMP. Each method opens its own connection on
 * SQLiteConnectionString.DBPath and closes it on return, so the state they share is the ASTP rows
 * and App.itemsListAll.
 */
using SalesOrders.DataAccessLayer;
using SalesOrders.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SalesOrders.ViewModels
{
    public class ItemsVM
    {
        /// <summary>
        /// Returns every active ASTP row with all columns, including the working price and quantity
        /// values the other methods leave behind.
        /// </summary>
        public List<ASTP> GetItems()
        {
            List<ASTP> itemsList = null;

            using (SQLite.SQLiteConnection conn = new SQLite.SQLiteConnection(SQLiteConnectionString.DBPath, false))
            {
                itemsList = conn.Query<ASTP>("Select * From ASTP Where IsActive = 1");
            }

            return itemsList;
        }

        /// <summary>
        /// Returns the active items whose codes are listed in the customer's ASCU.IteCode, or null
        /// rather than an empty list when the customer is not found or has no codes.
        /// </summary>
        public List<ASTP> GetItemsByCus(string cusCode)
        {
            List<ASTP> itemsList = null;

            using (SQLite.SQLiteConnection conn = new SQLite.SQLiteConnection(SQLiteConnectionString.DBPath, false))
            {
                string WhereIn = "";
                var cusIte = conn.Table<ASCU>().Where(c => c.CusCode == cusCode).FirstOrDefault();
                if (cusIte == null)
                {
                    // A code with a suffix from '~' on is retried without it, so "C01~3" becomes
                    // "C01"; a '~' in the first position is left alone because IndexOf must be
                    // greater than 0.
                    if(cusCode.IndexOf('~')>0)
                    {
                        cusCode = cusCode.Substring(0, cusCode.IndexOf('~'));
                    }
                    cusIte = conn.Table<ASCU>().Where(c => c.CusCode == cusCode).FirstOrDefault();
                }
                if (cusIte != null)
                {
                    WhereIn = cusIte.IteCode ?? "";
                    // The first and last characters are dropped and each comma becomes the quoted
                    // separator, so "(A1,B2)" gives A1','B2; a value of two characters or fewer is
                    // used unchanged.
                    if (WhereIn.Length > 2)
                    {
                        WhereIn = WhereIn.Substring(1, WhereIn.Length - 2).Replace(",", "','");
                    }
                }
                if (WhereIn != "")
                {
                    // Splitting on the separator just added gives the single codes, for example A1
                    // and B2, and one "?" is built per code so each value is bound as a parameter.
                    string[] codes = WhereIn.Split(new[] { "','" }, StringSplitOptions.None);
                    string placeholders = string.Join(", ", codes.Select(x => "?"));
                    // The string[] passes as the params object[] argument through array
                    // covariance, so each code binds to its own placeholder in order.
                    itemsList = conn.Query<ASTP>("Select StpIteCode, StpIteDescription, StpCodeBarcode, StpMMO1, StpMMO2, StpMonadaA, StpMonadaB, StpVatPerCent, StpPriceXond, StpRemarks, StpSyntAB, StpYpoloipoA, StpYpoloipoB, StpEnal, StpIteCat, IteCodeDescription, UnitPrice, DiscountA, DiscountB, UnitsA, UnitsB, TotalPrice, FinalPrice, TliAutoNumber, LineRemark, QtyFreeA, QtyFreeB, StpMonadaFreeA, StpMonadaFreeB, PriceChange, DiscountChange, Discount2Change, Zero, MinusKey, PlusKey, UnitAVisibility, UnitBVisibility From ASTP Where IsActive = '1' And StpIteCode In (" + placeholders + ")", codes);
                }
            }

            return itemsList;
        }

        /// <summary>
        /// Finds an item by code whatever its IsActive value, and returns null when no row matches.
        /// </summary>
        public ASTP GetItemInfo(string itemCode)
        {
            ASTP item = null;

            using (SQLite.SQLiteConnection conn = new SQLite.SQLiteConnection(SQLiteConnectionString.DBPath, false))
            {
                item = conn.Query<ASTP>("Select StpIteCode, StpIteDescription, StpCodeBarcode, StpMMO1, StpMMO2, StpMonadaA, StpMonadaB, StpVatPerCent, StpPriceXond, StpRemarks, StpSyntAB, StpYpoloipoA, StpYpoloipoB, StpEnal, StpIteCat, IsActive, IteCodeDescription, UnitPrice, DiscountA, DiscountB, UnitsA, UnitsB, TotalPrice, FinalPrice, TliAutoNumber, LineRemark, QtyFreeA, QtyFreeB, StpMonadaFreeA, StpMonadaFreeB, PriceChange, DiscountChange, Discount2Change, Zero, MinusKey, PlusKey, UnitAVisibility, UnitBVisibility From ASTP Where StpIteCode = ?", itemCode).FirstOrDefault();
            }

            return item;
        }

        /// <summary>
        /// Clears the working columns of every active item and prices them for this customer;
        /// nothing happens when CusCode is null or empty.
        /// </summary>
        public void SetupItemsPriceAndUnitsAndDiscounts(string CusCode, string CusTimok)
        {
            if (CusCode != null && CusCode != "")
            {
                using (SQLite.SQLiteConnection conn = new SQLite.SQLiteConnection(SQLiteConnectionString.DBPath, false))
                {
                    string commandText = "";

                    conn.BeginTransaction();

                    // The part from '~' on is dropped, as in GetItemsByCus, so the price tables
                    // are searched by the bare customer code.
                    if (CusCode.IndexOf('~') > 0)
                    {
                        CusCode = CusCode.Substring(0, CusCode.IndexOf('~'));
                    }

                    // First pass: price and both discounts come from the customer's APRI row, or 0
                    // when there is none, while quantities, totals, remark and order link are
                    // cleared. When several APRI rows match, SQLite uses the first row the
                    // subquery returns.
                    commandText = "Update ASTP Set UnitPrice = IfNull((Select PriPriceXond From APRI Where PriIteCode = StpIteCode And PriCusCode = ?),0), UnitsA = 0, UnitsB = 0, TotalPrice = 0, DiscountA = IfNull((Select PriEkptosi From APRI Where PriIteCode = StpIteCode And PriCusCode = ?),0), DiscountB = IfNull((Select PriEkptosi2 From APRI Where PriIteCode = StpIteCode And PriCusCode = ?),0), FinalPrice = 0, TliAutoNumber = 0, LineRemark = Null, QtyFreeA = 0, QtyFreeB = 0 Where IsActive = 1";

                    conn.Execute(commandText, CusCode, CusCode, CusCode);

                    if (CusTimok != null && CusTimok != "")
                    {
                        // Only rows still priced at 0 are filled from APRT, so an APRI price wins;
                        // an APRI price of exactly 0 counts as missing and falls through too.
                        commandText = "Update ASTP Set UnitPrice = IfNull((Select PrtPriceXond From APRT Where PrtIteCode = StpIteCode And PrtTimokCode = ?),0) Where IsActive = 1 And UnitPrice = 0";
                        conn.Execute(commandText, CusTimok);
                    }

                    // Last fallback is the item's own StpPriceXond. For example, with no APRI row
                    // and an APRT price of 5 the item gets 5, and with neither row it gets
                    // StpPriceXond. The three updates must keep this order, since each fills only
                    // what the one before left at 0.
                    conn.Execute("Update ASTP Set UnitPrice = StpPriceXond Where IsActive = 1 And UnitPrice = 0");

                    conn.Commit();
                }
            }
        }

        /// <summary>
        /// Copies the lines of order thrAutonumber into the matching ASTP rows, then reloads
        /// App.itemsListAll. Rows not in the order keep their current values.
        /// </summary>
        public void ShowSelectedOrderItemsInItemsList(int thrAutonumber)
        {
            using (SQLite.SQLiteConnection conn = new SQLite.SQLiteConnection(SQLiteConnectionString.DBPath, false))
            {
                string commandText = "";
                string previousIteCode = "";

                conn.BeginTransaction();

                // Lines are read in TliAutoNumber order, and previousIteCode holds the previous line's
                // item code. A line that repeats the code of the line just before it is skipped,
                // so the first of such a run wins. Repeats that are not adjacent still overwrite.
                List<OITMP> myOrderHitem = conn.Query<OITMP>("Select * From OITMP Where ThrAutonumber = ? Order By TliAutoNumber", thrAutonumber).ToList();

                foreach (OITMP hitem in myOrderHitem)
                {
                    if (previousIteCode != hitem.TliIteCode)
                    {
                        // TliAjia goes to TotalPrice and TliKAjia to FinalPrice, the same pairing
                        // UpdateReturnedOrderItems writes back. Storing TliAutoNumber links the
                        // row to its line. There is no IsActive filter here.
                        commandText = "Update ASTP Set UnitPrice = ?, UnitsA = ?, UnitsB = ?, TotalPrice = ?, DiscountA = ?, DiscountB = ?, FinalPrice = ?, TliAutoNumber = ?, LineRemark = ?, QtyFreeA = ?, QtyFreeB = ? Where StpIteCode = ?";
                        conn.Execute(commandText, hitem.TliPrice, hitem.TliPosotitaA, hitem.TliPosotitaB, hitem.TliAjia, hitem.TliEkptosiPerCent, hitem.TliEkptosi2, hitem.TliKAjia, hitem.TliAutoNumber, hitem.TliLineRemark, hitem.TliPosotitaFreeA, hitem.TliPosotitaFreeB, hitem.TliIteCode);
                    }
                    previousIteCode = hitem.TliIteCode;
                }

                conn.Commit();

                // Reloaded after Commit so the list holds the values just written.
                App.itemsListAll = conn.Query<ASTP>("Select * From ASTP Where IsActive = 1");
            }
        }

        /// <summary>
        /// Writes one item's edited values into its ASTP row. TliAutoNumber is not touched, so any
        /// link to an order line stays, and a code with no row changes nothing.
        /// </summary>
        public void UpdateOrderItemPriceAndUnitsAndDiscounts(string IteCode, decimal UnitPrice, decimal UnitsA, decimal UnitsB, decimal TotalPrice, decimal DiscountA, decimal DiscountB, decimal FinalPrice, string LineRemark, decimal QtyFreeA, decimal QtyFreeB)
        {
            using (SQLite.SQLiteConnection conn = new SQLite.SQLiteConnection(SQLiteConnectionString.DBPath, false))
            {
                string commandText = "";

                conn.BeginTransaction();

                commandText = "Update ASTP Set UnitPrice = IfNull(?, 0), UnitsA = IfNull(?, 0), UnitsB = IfNull(?, 0), TotalPrice = IfNull(?, 0), DiscountA = IfNull(?, 0), DiscountB = IfNull(?, 0), FinalPrice = IfNull(?, 0), LineRemark = ?, QtyFreeA = IfNull(?, 0), QtyFreeB = IfNull(?, 0) Where StpIteCode = ?";

                conn.Execute(commandText, UnitPrice, UnitsA, UnitsB, TotalPrice, DiscountA, DiscountB, FinalPrice, LineRemark, QtyFreeA, QtyFreeB, IteCode);

                conn.Commit();

            }
        }

        /// <summary>
        /// Writes ASTP back into OITMP: each qualifying row updates, deletes or inserts an order
        /// line, each in its own transaction.
        /// </summary>
        public void UpdateReturnedOrderItems(OTMP MyOrder)
        {
            using (SQLite.SQLiteConnection conn = new SQLite.SQLiteConnection(SQLiteConnectionString.DBPath, false))
            {
                OrderItemsVM orderItemsVM = new OrderItemsVM();
                string commandText = "";

                // A row qualifies when linked to a line or when UnitsA is above 0, so a linked
                // line whose quantity was set to 0 is still visited and removed.
                List<ASTP> astpLst = conn.Query<ASTP>("Select * From ASTP Where TliAutoNumber <> 0 or UnitsA > 0").ToList();

                foreach (ASTP item in astpLst)
                {
                    conn.BeginTransaction();

                    // Lines are matched by TliAutoNumber alone, not by MyOrder. A row that was
                    // never linked has TliAutoNumber 0, so it reaches the insert branch when no
                    // OITMP line carries 0.
                    var hitem = conn.Table<OITMP>().Where(c => c.TliAutoNumber == item.TliAutoNumber).FirstOrDefault();

                    if (hitem != null)
                    {
                        // Only UnitsA decides between keeping and deleting: a linked row with
                        // UnitsA 0 deletes its line even if UnitsB is set.
                        if (item.UnitsA > 0)
                        {
                            commandText = "Update OITMP Set TliPrice = IfNull(?, 0), TliPosotitaA = IfNull(?, 0), TliPosotitaB = IfNull(?, 0), TliKAjia = IfNull(?, 0), TliEkptosiPerCent = IfNull(?, 0), TliEkptosi2 = IfNull(?, 0), TliAjia = IfNull(?, 0), TliLineRemark = ?, TliPosotitaFreeA = IfNull(?, 0), TliPosotitaFreeB = IfNull(?, 0), TliMonadaFreeA = IfNull(?, 0), TliMonadaFreeB = IfNull(?, 0) Where TliAutoNumber = ?";

                            conn.Execute(commandText, item.UnitPrice, item.UnitsA, item.UnitsB, item.FinalPrice, item.DiscountA, item.DiscountB, item.TotalPrice, item.LineRemark, item.QtyFreeA, item.QtyFreeB, item.StpMonadaFreeA, item.StpMonadaFreeB, item.TliAutoNumber);
                        }
                        else
                        {
                            commandText = "Delete From OITMP Where TliAutoNumber = ?";

                            conn.Execute(commandText, item.TliAutoNumber);
                        }
                    }
                    else
                    {
                        // The new line takes its header values from MyOrder and its id from
                        // OrderItemsVM.GetMinOrderItemId; the ASTP row's TliAutoNumber is left as
                        // it was.
                        OITMP newOitem = new OITMP();

                        newOitem.ThrAutonumber = MyOrder.ThrAutonumber;
                        newOitem.TliAutoNumber = orderItemsVM.GetMinOrderItemId();
                        newOitem.TliOrderNo = "0";
                        newOitem.TliPrsCode = MyOrder.ThrPrsCode;
                        newOitem.TliPrsSeira = MyOrder.ThrPrsSeira;
                        newOitem.TliPrsNumber = MyOrder.ThrPrsNumber;
                        newOitem.TliIteCode = item.StpIteCode;
                        newOitem.TliPosotitaA = item.UnitsA;
                        newOitem.TliPrice = item.UnitPrice;
                        newOitem.TliAjia = item.TotalPrice;
                        newOitem.TliEkptosiPerCent = item.DiscountA;
                        newOitem.TliEkptosi = 0;
                        newOitem.TliKAjia = item.FinalPrice;
                        newOitem.TliPosotitaB = item.UnitsB;
                        newOitem.TliFpa = 0;
                        newOitem.TliEkptosi2 = item.DiscountB;
                        newOitem.TliLineRemark = item.LineRemark;
                        newOitem.TliPosotitaFreeA = item.QtyFreeA;
                        newOitem.TliPosotitaFreeB = item.QtyFreeB;
                        newOitem.TliIsDeleted = null;
                        newOitem.TliYpoloipoA = item.StpYpoloipoA;
                        newOitem.TliYpoloipoB = item.StpYpoloipoB;
                        newOitem.TliMonadaA = item.StpMonadaA;
                        newOitem.TliMonadaB = item.StpMonadaB;
                        newOitem.TliMonadaFreeA = item.StpMonadaFreeA;
                        newOitem.TliMonadaFreeB = item.StpMonadaFreeB;
                        newOitem.IteDescription = item.StpIteDescription;
                        // Change flags are stored as "0^" followed by the ASTP value, so a
                        // PriceChange of 1 gives "0^1".
                        newOitem.PriceChangeStr = "0^" + item.PriceChange;
                        newOitem.DiscountChangeStr = "0^" + item.DiscountChange;
                        newOitem.Discount2ChangeStr = "0^" + item.Discount2Change;
                        newOitem.MinusKey = item.MinusKey;
                        newOitem.PlusKey = item.PlusKey;
                        newOitem.UnitAVisibility = item.UnitAVisibility;
                        newOitem.UnitBVisibility = item.UnitBVisibility;

                        conn.Insert(newOitem);
                    }

                    // Each row commits on its own, so rows handled before a failure stay written.
                    conn.Commit();
                }
            }
        }
    }
}
