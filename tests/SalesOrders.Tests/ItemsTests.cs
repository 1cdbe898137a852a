/*
 * Tests ItemsVM on a fresh database with items I1, I2 and I3 active and I4 inactive. It checks
 * where a new order's unit prices and discounts come from, and how a customer's item list is
 * looked up. It also checks how picked items are written back as editing lines of an order.
 */
using System.Linq;
using SalesOrders.Models;
using SalesOrders.ViewModels;
using Xunit;

namespace SalesOrders.Tests
{
    public class ItemsTests : DatabaseTest
    {
        /// <summary>
        /// Each test calls its setup methods and then GetItemInfo on this one instance.
        /// </summary>
        private readonly ItemsVM items = new ItemsVM();

        public ItemsTests()
        {
            Insert(new ASTP { StpIteCode = "I1", StpIteDescription = "Καφές", StpPriceXond = 5, IsActive = "1" },
                   new ASTP { StpIteCode = "I2", StpIteDescription = "Ζάχαρη", StpPriceXond = 2, IsActive = "1" },
                   new ASTP { StpIteCode = "I3", StpIteDescription = "Γάλα", StpPriceXond = 1, IsActive = "1" },
                   new ASTP { StpIteCode = "I4", StpIteDescription = "Παλαιό", StpPriceXond = 9, IsActive = "0" });
        }

        /// <summary>
        /// Shortcut to the unit price that the shared ItemsVM reports for one item code.
        /// </summary>
        private decimal Price(string code) => items.GetItemInfo(code).UnitPrice;

        [Fact]
        public void NewOrderPricesComeFromTheCustomerThenThePriceListThenTheItem()
        {
            // I1 has a customer price of 4.5 for C1 and a list price of 4.8 in list T1. I2 has
            // only the list price of 1.8, above its item price of 2. I3 has only its item price of
            // 1.
            Insert(new APRI { PriAutoNumber = "1", PriCusCode = "C1", PriIteCode = "I1", PriPriceXond = 4.5m, PriEkptosi = 10, PriEkptosi2 = 2 },
                   new APRT { PrtAutoNumber = "1", PrtTimokCode = "T1", PrtIteCode = "I1", PrtPriceXond = 4.8m },
                   new APRT { PrtAutoNumber = "2", PrtTimokCode = "T1", PrtIteCode = "I2", PrtPriceXond = 1.8m });

            // The code "C1~1" is expected to match the APRI row for "C1", since I1 must come out
            // at 4.5.
            items.SetupItemsPriceAndUnitsAndDiscounts("C1~1", "T1");

            Assert.Equal(new[] { 4.5m, 1.8m, 1m }, new[] { Price("I1"), Price("I2"), Price("I3") });
            Assert.Equal(10, items.GetItemInfo("I1").DiscountA);
            Assert.Equal(2, items.GetItemInfo("I1").DiscountB);
            // The inactive I4 is expected to report a price of 0.
            Assert.Equal(0, Price("I4"));
        }

        [Fact]
        public void CustomerItemListFallsBackToTheCodeBeforeTheTilde()
        {
            // "C1~5" has no row of its own, so it falls back to C1's list, and I4 drops out as
            // inactive. "C2~1" matches its own row. C3's row has no item list, so like the unknown
            // C9 it gives null.
            Insert(new ASCU { CusCode = "C1", IteCode = "[I1,I3,I4]" }, new ASCU { CusCode = "C2~1", IteCode = "[I2]" }, new ASCU { CusCode = "C3" });

            Assert.Equal(new[] { "I1", "I3" }, items.GetItemsByCus("C1~5").Select(i => i.StpIteCode).OrderBy(c => c));
            Assert.Equal(new[] { "I2" }, items.GetItemsByCus("C2~1").Select(i => i.StpIteCode));
            Assert.Null(items.GetItemsByCus("C9"));
            Assert.Null(items.GetItemsByCus("C3"));
        }

        [Fact]
        public void PickedItemsBecomeOrderLinesAndZeroedLinesGo()
        {
            var orderItems = new OrderItemsVM();
            // Order 7 already has two editing lines with the negative ids -1 and -2.
            Insert(new OITMP { TliAutoNumber = -1, ThrAutonumber = 7, TliIteCode = "I2", TliPosotitaA = 5, TliPrice = 2, TliAjia = 10, TliKAjia = 9 },
                   new OITMP { TliAutoNumber = -2, ThrAutonumber = 7, TliIteCode = "I3", TliPosotitaA = 1, TliPrice = 1 });
            items.ShowSelectedOrderItemsInItemsList(7);
            ASTP shown = items.GetItemInfo("I2");
            // The shown I2 takes its editing line's id (-1), value (10) and net value (9).
            Assert.Equal(new[] { -1m, 10m, 9m }, new[] { shown.TliAutoNumber, shown.TotalPrice, shown.FinalPrice });

            // I1 is a new pick with quantity 3, I2 changes to 4, and I3 is set to all zeros.
            items.UpdateOrderItemPriceAndUnitsAndDiscounts("I1", 5, 3, 0, 15, 0, 0, 15, "πρωί", 0, 0);
            items.UpdateOrderItemPriceAndUnitsAndDiscounts("I2", 2, 4, 0, 8, 10, 0, 7.2m, null, 0, 0);
            items.UpdateOrderItemPriceAndUnitsAndDiscounts("I3", 1, 0, 0, 0, 0, 0, 0, null, 0, 0);
            items.UpdateReturnedOrderItems(new OTMP { ThrAutonumber = 7, ThrPrsCode = "01" });

            var lines = orderItems.GetOrderItemsByOrd(7).OrderBy(l => l.TliIteCode).ToList();
            // The zeroed I3 line is removed. The new I1 line gets -3, one below the lowest
            // existing id of -2.
            Assert.Equal(new[] { "I1", "I2" }, lines.Select(l => l.TliIteCode));
            Assert.Equal(-3, lines[0].TliAutoNumber);
            Assert.Equal("πρωί", lines[0].TliLineRemark);
            Assert.Equal(new[] { 4m, 8m, 7.2m }, new[] { lines[1].TliPosotitaA, lines[1].TliAjia, lines[1].TliKAjia });
        }
    }
}
