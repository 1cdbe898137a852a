/*
 * Tests OrdersVM on a database seeded with active customer C1 and inactive customer C2. It also
 * seeds items I1 (VAT 24), I2 (VAT 13) and the inactive I3, plus document type 01. The helpers
 * build stored headers, stored lines and editing lines. The tests cover listing, the sort popups,
 * clearing and filling the editing tables, saving with totals, copying and deleting.
 */
using System.Collections.Generic;
using System.Linq;
using SalesOrders.Models;
using SalesOrders.ViewModels;
using Xunit;

namespace SalesOrders.Tests
{
    public class OrdersTests : DatabaseTest
    {
        private readonly OrdersVM orders = new OrdersVM();

        public OrdersTests()
        {
            Insert(new ACUS { CusCode = "C1", CusDescription = "Άλφα", CusAfm = "1", CusAddress = "Οδός", CusTelefon = "2", IsActive = "1" },
                   new ACUS { CusCode = "C2", CusDescription = "Βήτα", IsActive = "0" },
                   new ASTP { StpIteCode = "I1", StpIteDescription = "Καφές", StpVatPerCent = 24, IsActive = "1" },
                   new ASTP { StpIteCode = "I2", StpIteDescription = "Ζάχαρη", StpVatPerCent = 13, IsActive = "1" },
                   new ASTP { StpIteCode = "I3", StpIteDescription = "Παλαιό", StpVatPerCent = 24, IsActive = "0" },
                   new APRS { PrsCode = "01", PrsDescription = "Τιμολόγιο" });
        }

        /// <summary>
        /// Orders left with the default "0" are expected to list with a null ThrOrderNo.
        /// </summary>
        private static ATHR Order(int id, string cusCode, string orderNo = "0") =>
            new ATHR { ThrAutonumber = id, ThrCusCode = cusCode, ThrOrderNo = orderNo, ThrDate = "01/12/26", ThrTime = "10:00",
                       ThrPrsCode = "01", ThrSynolo = 99 };

        private static ATLI Line(int id, int order, string item, decimal qty, decimal value, decimal net) =>
            new ATLI { TliAutoNumber = id, ThrAutonumber = order, TliIteCode = item, TliPosotitaA = qty, TliAjia = value, TliKAjia = net,
                       TliLineRemark = "" };

        private static OITMP TmpLine(int id, int order, string item, decimal qty, decimal value, decimal net) =>
            new OITMP { TliAutoNumber = id, ThrAutonumber = order, TliIteCode = item, TliPosotitaA = qty, TliAjia = value, TliKAjia = net };

        [Fact]
        public void ListsOrdersNewestFirstForACustomerOrForAll()
        {
            Insert(Order(1, "C1", "A-7"), Order(2, "C2"), Order(3, "C1"));

            // All dates and times are equal, so "newest" here means the higher ThrAutonumber comes
            // first.
            Assert.Equal(new[] { 3, 1 }, orders.GetOrdersByCus("C1").Select(o => o.ThrAutonumber));
            var all = orders.GetOrders();
            Assert.Equal(new[] { 3, 2, 1 }, all.Select(o => o.ThrAutonumber));
            Assert.Equal(new string[] { null, null, "A-7" }, all.Select(o => o.ThrOrderNo));
            // Customer joins description, AFM, address and phone with " - ". ThrDateCmb joins the
            // date and time with a space.
            Assert.Equal("Άλφα - 1 - Οδός - 2", all[0].Customer);
            Assert.Equal("01/12/26 10:00", all[0].ThrDateCmb);
        }

        [Fact]
        public void SortPopupsOfferAnIdForEveryColumnTheButtonsSort()
        {
            var sorting = new SortingModel();
            // ord_single offers ids 1 to 4, ord_multi offers 5 entries and items offers 2. The
            // last entry of orderitems has the id "10".
            Assert.Equal(new[] { "1", "2", "3", "4" }, sorting.getSorting("ord_single").Select(s => s.SortId));
            Assert.Equal(5, sorting.getSorting("ord_multi").Count);
            Assert.Equal(2, sorting.getSorting("items").Count);
            Assert.Equal("10", sorting.getSorting("orderitems").Last().SortId);
        }

        [Fact]
        public void NewOrderEmptiesTheEditingTables()
        {
            // This is a stale editing header 5 with one line. CreateOrder must clear both tables
            // and leave only header 6.
            Insert(new OTMP { ThrAutonumber = 5 }, TmpLine(-1, 5, "I1", 1, 1, 1));

            orders.CreateOrder(new OTMP { ThrAutonumber = 6, ThrCusCode = "C1" });

            Assert.Equal(6, Read(db => db.Table<OTMP>().Single().ThrAutonumber));
            Assert.Equal(0, Read(db => db.Table<OITMP>().Count()));
        }

        [Fact]
        public void OpeningAStoredOrderCopiesHeaderAndLinesForEditing()
        {
            Insert(Order(1, "C1"), Order(2, "C1"), Line(10, 1, "I1", 2, 20, 18), Line(11, 1, "I2", 1, 5, 5), Line(12, 2, "I1", 1, 1, 1),
                   new OTMP { ThrAutonumber = 9 }, TmpLine(-1, 9, "I1", 1, 1, 1));

            OTMP copy = orders.CopyOrderToTmp(1);

            Assert.Equal(1, copy.ThrAutonumber);
            Assert.Equal(1, Read(db => db.Table<OTMP>().Count()));
            Assert.Equal(new[] { 10, 11 }, new OrderItemsVM().GetOrderItemsByOrd(1).Select(l => l.TliAutoNumber).OrderBy(i => i));
            // An order id that does not exist gives null.
            Assert.Null(orders.CopyOrderToTmp(42));
        }

        [Fact]
        public void SavingANewOrderStoresItWithNewIdsAndTotals()
        {
            Insert(Order(4, "C1"), Line(30, 4, "I1", 1, 1, 1));
            // The zero-quantity line -2 is expected to be dropped. The two remaining lines have
            // values of 12.50 and 1.05 and nets of 12.35 and 1.05.
            var lines = new List<OITMP> { TmpLine(-1, 0, "I1", 2, 12.50m, 12.35m), TmpLine(-2, 0, "I2", 0, 0, 0), TmpLine(-3, 0, "I2", 1, 1.05m, 1.05m) };

            Assert.Equal("ok", orders.SaveOrder(0, new OTMP { ThrAutonumber = 0, ThrCusCode = "C1", ThrPrsCode = "01", ThrDate = "02/12/26" }, lines));

            ATHR saved = Read(db => db.Table<ATHR>().Where(o => o.ThrAutonumber == 5).Single());
            Assert.Equal("01: Τιμολόγιο", saved.PrsDescription);
            // The discount is the sum of values minus the sum of nets: 13.55 - 13.40 = 0.15.
            Assert.Equal(0.15m, saved.ThrEkptosi);
            Assert.Equal(13.40m, saved.ThrKAjia);
            Assert.Equal(2.96m + 0.14m, saved.ThrFpa);   // 2.964 and 0.1365, each rounded on its line
            // The total is net plus VAT: 13.40 + 3.10 = 16.50.
            Assert.Equal(16.50m, saved.ThrSynolo);
            Assert.Equal(new[] { 31, 32 }, Read(db => db.Table<ATLI>().Where(l => l.ThrAutonumber == 5).Select(l => l.TliAutoNumber).ToList()));
        }

        [Fact]
        public void SavingAStoredOrderUpdatesItsLinesAndDropsEmptyOrDeletedOnes()
        {
            Insert(Order(1, "C1"), Line(10, 1, "I1", 2, 20, 18), Line(11, 1, "I2", 1, 5, 5),
                   new ATLI { TliAutoNumber = 12, ThrAutonumber = 1, TliIteCode = "I2", TliPosotitaA = 1, TliIsDeleted = "d" },
                   Line(9, 1, "I2", 1, 5, 5));
            OITMP reopenedDeleted = TmpLine(9, 1, "I2", 1, 5, 5);
            reopenedDeleted.TliIsDeleted = "d";
            var lines = new List<OITMP> { TmpLine(10, 1, "I1", 3, 30, 27), TmpLine(11, 1, "I2", 0, 0, 0), TmpLine(-1, 1, "I2", 2, 10, 10), reopenedDeleted };

            Assert.Equal("ok", orders.SaveOrder(1, new OTMP { ThrAutonumber = 1, ThrCusCode = "C1", ThrPrsCode = "01" }, lines));

            var stored = new OrderItemsVM().GetOrderItemsByOrdAtli(1);
            Assert.Equal(new[] { 10, 13 }, stored.Select(l => l.TliAutoNumber));
            Assert.Equal(3, stored[0].TliPosotitaA);
            // The line discount is value minus net: 30 - 27 = 3.
            Assert.Equal(3, stored[0].TliEkptosi);
            // Net is 27 + 10 = 37. VAT is 27 × 0.24 = 6.48 plus 10 × 0.13 = 1.30, so the total is
            // 44.78.
            Assert.Equal(37 + 6.48m + 1.30m, orders.GetOrderAthr(1).ThrSynolo);
        }

        [Fact]
        public void CopyingAnOrderSkipsInactiveItemsAndRefusesAnInactiveCustomer()
        {
            // Order 1 has an active I1 line and an inactive I3 line. Order 2 belongs to the
            // inactive C2.
            Insert(Order(1, "C1", "A-1"), Line(10, 1, "I1", 1, 10, 10), Line(11, 1, "I3", 1, 50, 50),
                   Order(2, "C2"), Line(20, 2, "I1", 1, 10, 10));

            Assert.Equal("ok", orders.CopyOrder(orders.GetOrderAthr(1)));
            ATHR copy = orders.GetLastOrder();
            // The copy gets the next id, 3, and no office number. It keeps only the I1 line, whose
            // net of 10 plus 24% VAT gives a total of 12.40.
            Assert.Equal(3, copy.ThrAutonumber);
            Assert.Null(copy.ThrOrderNo);
            Assert.Equal(new[] { "I1" }, new OrderItemsVM().GetOrderItemsByOrdAtli(3).Select(l => l.TliIteCode));
            Assert.Equal(12.40m, copy.ThrSynolo);

            // Copying C2's order is refused, and no fourth order appears.
            Assert.NotEqual("ok", orders.CopyOrder(orders.GetOrderAthr(2)));
            Assert.Equal(3, orders.GetOrders().Count);
        }

        [Fact]
        public void DeletingAnOrderRemovesHeaderAndLines()
        {
            Insert(Order(1, "C1"), Line(10, 1, "I1", 1, 1, 1), Line(11, 1, "I2", 1, 1, 1), Order(2, "C1"), Line(20, 2, "I1", 1, 1, 1));

            Assert.Equal("ok", orders.DeleteOrder(orders.GetOrderAthr(1)));
            Assert.Null(orders.GetOrderAthr(1));
            Assert.Equal(new[] { 20 }, Read(db => db.Table<ATLI>().Select(l => l.TliAutoNumber).ToList()));

            // Deleting an order that no longer exists returns something other than "ok".
            Assert.NotEqual("ok", orders.DeleteOrder(new ATHR { ThrAutonumber = 1 }));
        }
    }
}
