using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using OfficeStandIn;
using SalesOrders.DataAccessLayer;
using SalesOrders.Models;
using SalesOrders.Models.Json;
using SalesOrders.ViewModels;
using Xunit;
using static SalesOrders.Models.Json.JsonModels;

namespace SalesOrders.Tests
{
    /// <summary>
    /// Login, synchronization and sending, against the office stand-in on a free loopback port.
    /// </summary>
    public class OfficeTests : DatabaseTest
    {
        private static readonly string[] Tables = { "ACCU", "ACIT", "ADRO", "APAR", "APRI", "APRS", "APRT", "ASCU", "ATPL", "ACUK", "AITK", "AMMO", "AYPAR" };
        private readonly string data = Directory.CreateTempSubdirectory().FullName;
        private readonly Office office;
        private readonly string url;
        private readonly JsonWebClient web = new JsonWebClient();

        public OfficeTests()
        {
            File.WriteAllText(Path.Combine(data, "users.json"), "[{\"Login\":\"nikos\",\"Password\":\"p&1\"}]");
            File.WriteAllText(Path.Combine(data, "ACUS.json"), "[{\"CusCode\":\"C1\",\"CusDescription\":\"Καφέ Άλφα\",\"CusAfm\":\"099\",\"CusAddress\":\"Οδός 1\",\"CusEkptosiPerCent\":0,\"CusYpoloipo\":12.5,\"IsActive\":\"1\"}]");
            File.WriteAllText(Path.Combine(data, "ASTP.json"), "[{\"StpIteCode\":\"i1\",\"StpIteDescription\":\"Ζάχαρη\",\"StpVatPerCent\":13,\"StpPriceXond\":2,\"StpMonadaA\":\"ΚΙΛ\",\"IsActive\":\"1\"}," +
                                                         "{\"StpIteCode\":\"i2\",\"StpMonadaA\":\"ΤΕΜ\",\"StpMonadaB\":\"ΚΙΒ\",\"IsActive\":\"1\"}]");
            foreach (string table in Tables)
            {
                File.WriteAllText(Path.Combine(data, table + ".json"), "[]");
            }
            office = Office.Start(0, data);
            url = "127.0.0.1:" + office.Port + "/webs/orders/";
        }

        public override void Dispose()
        {
            office.Dispose();
            Directory.Delete(data, true);
            base.Dispose();
        }

        [Fact]
        public async Task LoginAnswerGivesTheOfficeUrlAndSyncKeepsThePairForOfflineLogin()
        {
            string answer = await web.HttpRequestGet("http://" + url + "getete.php?login=nikos&password=" + Uri.EscapeDataString("p&1"));
            List<InitJson> logins = new JsonDeserialization().DeserializeJSon<List<InitJson>>(answer);

            Assert.Equal(url, logins.Single().Url);
            // The sync uses the Url, login and password taken from the login answer. Afterwards
            // the pair is expected to be stored locally in USRTMP.
            Assert.True(await new Synchronization().Synchronize(logins[0].Url, logins[0].Login, logins[0].Password));
            Assert.Equal(1, Read(db => db.Table<USRTMP>().Where(u => u.AppLogin == "nikos" && u.AppPassword == "p&1").Count()));
            // For an unknown login and password pair, getete.php returns an empty JSON array.
            Assert.Equal("[]", await web.HttpRequestGet("http://" + url + "getete.php?login=nikos&password=p"));
        }

        [Fact]
        public async Task SyncReplacesOfficeTablesFillsSearchColumnsAndKeepsOrders()
        {
            // These are stale rows: a customer named OLD, a stored order header and an editing
            // header. After the sync only the customer is expected to be gone.
            Insert(new ACUS { CusCode = "OLD" }, new ATHR { ThrAutonumber = 1, ThrCusCode = "OLD" }, new OTMP { ThrAutonumber = 1 });

            Assert.True(await new Synchronization().Synchronize(url, "nikos", "p&1"));

            ACUS customer = new CustomersVM().GetCustomer("C1");
            // The search column is the description, AFM and address joined by single spaces.
            Assert.Equal("Καφέ Άλφα 099 Οδός 1", customer.CusDescriptionAfmAddress);
            Assert.Equal(12.5m, customer.CusYpoloipo);
            Assert.Null(new CustomersVM().GetCustomer("OLD"));
            ASTP item = new ItemsVM().GetItemInfo("i1"), itemWithBoxes = new ItemsVM().GetItemInfo("i2");
            // i1 has only StpMonadaA, so unit B is collapsed. The code and description are joined
            // and uppercased, and the accent is kept in "ΖΆΧΑΡΗ".
            Assert.Equal(new[] { "I1 ΖΆΧΑΡΗ", "Visible", "Collapsed" }, new[] { item.IteCodeDescription, item.UnitAVisibility, item.UnitBVisibility });
            Assert.Equal(new[] { "Visible", "Visible" }, new[] { itemWithBoxes.UnitAVisibility, itemWithBoxes.UnitBVisibility });
            // The stored order header survives the replacement of the office tables.
            Assert.Single(new OrdersVM().GetOrders());
            Assert.Equal(1, Read(db => db.Table<OTMP>().Count()));
        }

        [Fact]
        public async Task SyncChangesNothingWhenTheOfficeRefusesOrATableIsMissing()
        {
            Insert(new ACUS { CusCode = "OLD", IsActive = "1" }, new USRTMP { AppLogin = "a", AppPassword = "b" });

            Assert.False(await new Synchronization().Synchronize(url, "nikos", "wrong"));
            File.Delete(Path.Combine(data, "AMMO.json"));
            Assert.False(await new Synchronization().Synchronize(url, "nikos", "p&1"));

            // After both failed syncs, local data is unchanged: the OLD customer and the USRTMP
            // pair are still there.
            Assert.Equal(new[] { "OLD" }, new CustomersVM().GetCustomers().Select(c => c.CusCode));
            Assert.Equal("a", Read(db => db.Table<USRTMP>().Single().AppLogin));
        }

        [Fact]
        public async Task SentOrderGetsTheOfficeNumberOnItsHeaderAndLines()
        {
            var orders = new OrdersVM();
            Insert(new ASTP { StpIteCode = "i1", StpVatPerCent = 13, IsActive = "1" });
            orders.SaveOrder(0, new OTMP { ThrCusCode = "C1", ThrPrsCode = "01", ThrDate = "01/12/26", ThrTime = "10:00" },
                             new List<OITMP> { new OITMP { TliIteCode = "i1", TliPosotitaA = 2, TliPrice = 2, TliAjia = 4, TliKAjia = 4 } });
            ATHR order = orders.GetLastOrder();
            ATLI line = new OrderItemsVM().GetOrderItemsByOrdAtli(order.ThrAutonumber).Single();

            // The body as Orders.OrderSend_Click builds it
            string jathr = "{\"ThrCusCode\": \"" + order.ThrCusCode + "\",\"ThrItems\": [{\"TliIteCode\": \"" + line.TliIteCode +
                           "\",\"TliPosotitaA\": \"" + line.TliPosotitaA.ToString().Replace(",", ".") + "\",\"TliPosotitaB\": \"0\"}],\"ThrSynolo\": \"" +
                           order.ThrSynolo.ToString().Replace(",", ".") + "\",\"ThrParag\": \"\"}";
            string answer = await web.HttpRequestSend("http://" + url + "sendorders.php", "login=nikos&password=" + Uri.EscapeDataString("p&1") + "&jathr=" + Uri.EscapeDataString(jathr));
            // The answer has 13 characters before the number and 3 after it. For {"ThrParag":"1"}
            // plus a newline, the length is 17, so Substring(13, 1) gives "1".
            string orderNo = answer.Substring(13, answer.Length - 16);
            orders.UpdateOrderNo(order.ThrAutonumber, orderNo);

            Assert.Equal("{\"ThrParag\":\"1\"}\n", answer);
            Assert.Equal("1", orders.GetOrderAthr(order.ThrAutonumber).ThrOrderNo);
            // The office number is expected on the stored line as well as on the header.
            Assert.Equal("1", new OrderItemsVM().GetOrderItemAtli(line.TliAutoNumber).TliOrderNo);
            // A wrong password gets "[]" plus a newline, and Trim drops the newline.
            Assert.Equal("[]", (await web.HttpRequestSend("http://" + url + "sendorders.php", "login=nikos&password=x&jathr=" + Uri.EscapeDataString(jathr))).Trim());
        }
    }
}
