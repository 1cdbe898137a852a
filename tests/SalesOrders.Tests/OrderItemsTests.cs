/*
 * Tests OrderItemsVM on editing lines (OITMP) and stored lines (ATLI), where lines not yet saved
 * carry negative ids. It checks deleting lines, choosing the next negative id, and edits to a line
 * and to the editing order header.
 */
using System.Linq;
using SalesOrders.Models;
using SalesOrders.ViewModels;
using Xunit;

namespace SalesOrders.Tests
{
    public class OrderItemsTests : DatabaseTest
    {
        private readonly OrderItemsVM orderItems = new OrderItemsVM();

        [Fact]
        public void DeletingAStoredLineMarksItInTheOrderAndRemovesTheEditingLine()
        {
            Insert(new ATLI { TliAutoNumber = 10, ThrAutonumber = 1, TliIteCode = "I1" },
                   new OITMP { TliAutoNumber = 10, ThrAutonumber = 1, TliIteCode = "I1" },
                   new OITMP { TliAutoNumber = -1, ThrAutonumber = 1, TliIteCode = "I2" });

            Assert.Equal("ok", orderItems.DeleteOrderItem(orderItems.GetOrderItem(10)));
            Assert.Equal("ok", orderItems.DeleteOrderItem(orderItems.GetOrderItem(-1)));

            Assert.Equal("d", orderItems.GetOrderItemAtli(10).TliIsDeleted);
            Assert.Empty(orderItems.GetOrderItemsByOrd(1));
            // Deleting a line that is in neither table returns something other than "ok".
            Assert.NotEqual("ok", orderItems.DeleteOrderItem(new OITMP { TliAutoNumber = -5, TliIteCode = "I9" }));
        }

        [Fact]
        public void NewEditingLinesGetNegativeIds()
        {
            // With no lines the next id is -1, and a positive id such as 12 does not change that.
            // After -4 is added, the next id is -5, one below the lowest.
            Assert.Equal(-1, orderItems.GetMinOrderItemId());
            Insert(new OITMP { TliAutoNumber = 12, ThrAutonumber = 1 });
            Assert.Equal(-1, orderItems.GetMinOrderItemId());
            Insert(new OITMP { TliAutoNumber = -4, ThrAutonumber = 1 });
            Assert.Equal(-5, orderItems.GetMinOrderItemId());
        }

        [Fact]
        public void EditedLinesDocumentTypePaymentAndRemarksAreKept()
        {
            Insert(new OTMP { ThrAutonumber = 1 }, new OITMP { TliAutoNumber = -1, ThrAutonumber = 1, TliIteCode = "I1", TliPosotitaA = 1 },
                   new APRS { PrsCode = "02", PrsDescription = "Δελτίο", PrsSeira = "Α", PrsNumber = 3 }, new ATPL { TplCode = "M", TplDescription = "Μετρητά" });

            orderItems.UpdateOrderItem(-1, new OITMP { TliPosotitaA = 6, TliPrice = 2, TliAjia = 12, TliKAjia = 11, TliLineRemark = "x" });
            APRS prs = new ParastatikaVM().GetParastatiko("02");
            // The passed headers carry no ThrAutonumber, yet editing header 1, the only one
            // present, is expected to change. Its document code is also expected on line -1 as
            // TliPrsCode.
            orderItems.UpdateOrderPrs(new OTMP { ThrPrsCode = prs.PrsCode, ThrPrsSeira = prs.PrsSeira, ThrPrsNumber = prs.PrsNumber });
            orderItems.UpdateOrderTpl(new OTMP { ThrTPl = new TropPliromisVM().GetTropPliromis("M").TplCode });
            orderItems.UpdateOrderRemark(new OTMP { ThrRemark = "πρωί" });

            OITMP line = orderItems.GetOrderItem(-1);
            Assert.Equal(new[] { 6m, 11m }, new[] { line.TliPosotitaA, line.TliKAjia });
            Assert.Equal("02", line.TliPrsCode);
            OTMP order = new OrdersVM().GetOrder(1);
            Assert.Equal(new[] { "02", "Α", "M", "πρωί" }, new[] { order.ThrPrsCode, order.ThrPrsSeira, order.ThrTPl, order.ThrRemark });
        }
    }
}
